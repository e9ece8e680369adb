/*
 * Declares the discovery events a server handles: two kinds of lookup Request and a begin and end
 * pair of identify Commands, each with its own class.
 */
using System;

namespace EVTEVO.Protocol.Discovery
{
    public interface IDiscoveryServerEvents
    {
        event EventHandler<ProtocolMessageArgs<AnybodyOutThereMessage>> AnybodyOutThereRequestReceived;
        event EventHandler<ProtocolMessageArgs<AnyAtLocationMessage>> AnyAtLocationRequestReceived;
        event EventHandler<ProtocolMessageArgs<DeviceIdentifyBeginMessage>> DeviceIdentifyBeginCommandReceived;
        event EventHandler<ProtocolMessageArgs<DeviceIdentifyEndMessage>> DeviceIdentifyEndCommandReceived;
    }
}
