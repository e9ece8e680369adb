using Caliburn.Micro;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Interface for one row of a level control: its input, whether it is on, its gain and range,
    /// and the meter level.
    /// </summary>
    public abstract class LevelControlInputWrapper : PropertyChangedBase
    {
        public abstract int Position { get; set; }

        public abstract bool InputEnabled { get; set; }

        public abstract int Gain { get; set; }

        public abstract int GainMax { get; }

        public abstract int GainMin { get; }

        public abstract float Level { get; }
    }
}
