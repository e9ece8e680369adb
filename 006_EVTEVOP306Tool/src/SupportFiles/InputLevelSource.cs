using EVTEVO.Audio;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// A level row for one mixer input, in either tool: its meter follows the recorder's peak for
    /// that input and its gain runs from -60 to 0; each tool's AudioInputSource reads the rest
    /// from its own profile.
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
