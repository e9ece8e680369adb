namespace EVTEVO.Protocol.RecordingLevels
{
    /// <summary>
    /// Raised on the server side; the service has no requests, so there are no events yet.
    /// </summary>
    public interface IRecordingLevelsServerEvents
    {
    }
}
