/*
 * Holds one member, ErrorResponse, at 0, which is also the default value.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ErrorsMessageType : byte {
        ErrorResponse = 0
    }
}
