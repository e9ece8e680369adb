/*
 * Abstract gain-control shape: a position plus a gain and its allowed range.
 */
namespace EVTEVO.P306Tool.SupportFiles
{
    public abstract class PAControlWrapper
    {
        public abstract int Position { get; set; }

        public abstract int Gain { get; set; }

        public abstract int GainMax { get; set; }

        public abstract int GainMin { get; set; }
    }
}
