/*
 * Declares update events, each delivering one typed message; UpdateStatusMessage serves both the
 * status response and the status event, so handlers tell them apart by event.
 */
using System;

namespace EVTEVO.Protocol.Update
{
    public interface IUpdateClientEvents
    {
        event EventHandler<ProtocolMessageArgs<RunJUFResponseMessage>> RunJUFResponseReceived;
        event EventHandler<ProtocolMessageArgs<UpdateStatusMessage>> UpdateStatusResponseReceived;
        event EventHandler<ProtocolMessageArgs<UpdateStatusMessage>> UpdateStatusEventReceived;
        event EventHandler<ProtocolMessageArgs<UpdateFilesResponseMessage>> UpdateFilesResponseReceived;
    }
}
