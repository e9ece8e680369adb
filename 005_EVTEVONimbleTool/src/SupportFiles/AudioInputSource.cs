using EVTEVO.Audio;
using EVTEVO.NimbleTool.Models;

namespace EVTEVO.NimbleTool.SupportFiles
{
    /// <summary>
    /// Binds one Nimble input to a level row, with the recorder's peak for that input as its
    /// meter level.
    /// </summary>
    public class AudioInputSource : LevelControlInputWrapper
    {
        private AudioDevice device;
        private int inputNumber;
        private float level;

        public AudioInputSource(AudioDevice _device, int _inputNumber)
        {
            device = _device;
            inputNumber = _inputNumber;
            if (device.AudioLevels != null)
            {
                device.AudioLevels.LevelsEvent += AudioLevels_LevelsEvent;
            }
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

        public override int GainMax
        {
            get { return 0; }
        }

        public override int GainMin
        {
            get { return -60; }
        }

        public override float Level
        {
            get { return level; }
        }

        private void AudioLevels_LevelsEvent(object sender, AudioLevelsEventArgs e)
        {
            if (inputNumber < e.Levels.NumberChannels)
            {
                level = e.Levels.Peaks[inputNumber];
                NotifyOfPropertyChange(nameof(Level));
            }
        }
    }
}
