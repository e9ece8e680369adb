using EVTEVO.NimbleTool.Models;

namespace EVTEVO.NimbleTool.SupportFiles
{
    /// <summary>
    /// Binds one Nimble input of the profile to a level row, with the recorder's peak for that input as
    /// its meter level.
    /// </summary>
    public class AudioInputSource : InputLevelSource
    {
        private AudioDevice device;

        public AudioInputSource(AudioDevice _device, int _inputNumber) : base(_device.AudioLevels, _inputNumber)
        {
            device = _device;
        }

        public override int Position
        {
            get { return device.Profile.AudioInputs[inputNumber].Position; }
            set { device.Profile.AudioInputs[inputNumber].Position = value; }
        }

        public override bool InputEnabled
        {
            get { return device.Profile.AudioInputs[inputNumber].IsEnabled; }
            set { device.Profile.AudioInputs[inputNumber].IsEnabled = value; }
        }

        public override int Gain
        {
            get { return device.Profile.AudioInputs[inputNumber].Gain; }
            set { device.Profile.AudioInputs[inputNumber].Gain = value; }
        }
    }
}
