namespace EVTEVO.Networking
{
    /// <summary>
    /// Why a connection ended: Forced on purpose, SocketClosed by a local Disconnect, or
    /// LostConnection when the other end closed it or a read failed.
    /// </summary>
    public enum DisconnectedReason
    {
        Forced,
        SocketClosed,
        LostConnection
    }
}
