/*
 * None is 0, so an unset field of this type reads as None.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ExternalVideoParity : byte
    {
        None = 0,
        Odd = 1,
        Even = 2
    }
}
