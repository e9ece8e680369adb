using System;

namespace EVTEVO.Protocol.Battery
{
    /// <summary>
    /// Requests a battery server receives.
    /// </summary>
    public interface IBatteryServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RequestPowerStatusMessage>> RequestPowerStatusRequestReceived;
    }
}
