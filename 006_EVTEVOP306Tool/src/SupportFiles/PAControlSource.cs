/*
 * Exposes one output's attenuation as a PA gain control. Gain reads and writes
 * device.Profile.AudioOutputs, then sends the value to the mixer on a background task when it
 * differs from the last sent value, is at least -60, and the mixer is present and connected.
 * Position is the output number counted from 1.
 */
using EVTEVO.P306Tool.Models;
using System.Threading.Tasks;

namespace EVTEVO.P306Tool.SupportFiles
{
    public class PAControlSource : PAControlWrapper
    {
        private int outputNumber;
        /// <summary>
        /// Last value sent to the mixer; it starts at 0, so a first Gain of 0 is not sent.
        /// </summary>
        private int previousGain;
        private AudioDevice device;

        public PAControlSource(AudioDevice _device, int _outputNumber)
        {
            device = _device;
            outputNumber = _outputNumber;
        }

        public override int Position
        {
            get { return outputNumber + 1; }
            // Setting Position 3 makes outputNumber 2, retargeting both the profile entry and the
            // mixer calls.
            set { outputNumber = value - 1; }
        }

        public override int Gain
        {
            get
            {
                return device.Profile.AudioOutputs[outputNumber].OutputAttenuation;
            }

            set
            {
                device.Profile.AudioOutputs[outputNumber].OutputAttenuation = value;
                SetAttenuation(value);
            }
        }

        public override int GainMax
        {
            get { return 0; }
            set { value = 0; }
        }

        public override int GainMin
        {
            get { return -60; }
            set { value = -60; }
        }

        public void SetAttenuation(int value)
        {
            // The profile already holds the value even when this check skips the mixer, for
            // example -70 is stored but not sent.
            if (previousGain != value && value >= -60 && device.Mixer != null && device.Mixer.IsConnected)
            {
                Task.Run(() => device.Mixer.SetOutputAttenuation(outputNumber, value));
                previousGain = value;
            }
        }
    }
}
