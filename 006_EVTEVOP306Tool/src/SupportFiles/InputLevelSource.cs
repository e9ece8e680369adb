using EVTEVO.Audio;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// A level row for one mixer input, in either tool: its meter follows the recorder's peak for
    /// that input and its gain is the profile's raw gain byte (40 shows as 0 dB); each tool's
    /// AudioInputSource reads the rest from its own profile.
    /// </summary>
    public abstract class InputLevelSource : LevelControlInputWrapper
    {
        protected readonly int inputNumber;
        private float level;

        protected InputLevelSource(Recorder recorder, int _inputNumber)
        {
            inputNumber = _inputNumber;
            if (recorder != null)
            {
                recorder.LevelsEvent += AudioLevels_LevelsEvent;
            }
        }

        public override int GainMax
        {
            get { return byte.MaxValue; }
        }

        public override int GainMin
        {
            get { return byte.MinValue; }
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
