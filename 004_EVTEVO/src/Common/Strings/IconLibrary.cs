/*
 * Holds the mode icon prefix string, which ends in an underscore.
 */
namespace EVTEVO.Common.Strings
{
    public class IconLibrary
    {
        public static readonly string Modes = "EVTEVO.Mode_";
    }
}
