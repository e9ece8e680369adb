namespace EVTEVO.Networking
{
    /// <summary>
    /// Why a connection ended: closed on purpose, closed by the other end, or lost.
    /// </summary>
    public enum DisconnectedReason
    {
        Forced,
        SocketClosed,
        LostConnection
    }
}
