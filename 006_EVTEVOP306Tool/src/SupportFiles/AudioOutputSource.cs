/*
 * Presents one cell of an output's mix-minus, chosen by output and input index, as a level-control
 * row. The enable flag and attenuation live in the device's profile, and each change is also sent
 * to the mixer when one is connected. Every read goes back to device.Profile, so loading another
 * profile into the device changes what the row shows without rebuilding it.
 */
using EVTEVO.P306Tool.Models;
using System.Threading.Tasks;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Binds one input of an output's mix-minus to a level control and forwards changes to the
    /// connected mixer.
    /// </summary>
    public class AudioOutputSource : LevelControlInputWrapper
    {
        private AudioDevice device;
        private int outputNumber;
        private int inputNumber;

        public AudioOutputSource(AudioDevice _device, int _outputNumber, int _inputNumber)
        {
            device = _device;
            outputNumber = _outputNumber;
            inputNumber = _inputNumber;
        }

        public override int Position
        {
            get { return device.Profile.AudioOutputs[outputNumber].MixMinusAttenuations[inputNumber].Position; }
            set { device.Profile.AudioOutputs[outputNumber].MixMinusAttenuations[inputNumber].Position = value; }
        }

        public override bool InputEnabled
        {
            get { return device.Profile.AudioOutputs[outputNumber].MixMinusAttenuations[inputNumber].IsEnabled; }
            set
            {
                device.Profile.AudioOutputs[outputNumber].MixMinusAttenuations[inputNumber].IsEnabled = value;
                // The profile is always written first, and the mixer call follows only while a
                // mixer is connected. A value set while disconnected therefore stays in the
                // profile only. Task.Run keeps the setter from waiting on the device.
                if (device.Mixer != null && device.Mixer.IsConnected)
                {
                    Task.Run(() => device.Mixer.SetOutputInputEnable(outputNumber, inputNumber, value));
                }
            }
        }

        public override int Gain
        {
            get { return device.Profile.AudioOutputs[outputNumber].MixMinusAttenuations[inputNumber].Attenuation; }
            set
            {
                device.Profile.AudioOutputs[outputNumber].MixMinusAttenuations[inputNumber].Attenuation = value;
                if (device.Mixer != null && device.Mixer.IsConnected)
                {
                    Task.Run(() => device.Mixer.SetOutputInputAttenuation(outputNumber, inputNumber, value));
                }
            }
        }

        /// <summary>
        /// Gain here is the attenuation, ranging from GainMin -15 up to 0, instead of the full byte
        /// range that InputLevelSource uses.
        /// </summary>
        public override int GainMax
        {
            get { return 0; }
        }

        public override int GainMin
        {
            get { return -15; }
        }

        public override float Level
        {
            get { return 0; }
        }
    }
}
