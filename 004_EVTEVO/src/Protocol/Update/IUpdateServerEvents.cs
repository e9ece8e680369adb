/*
 * Declares update events for a RunJUF command and for update status and update files requests,
 * each typed.
 */
using System;

namespace EVTEVO.Protocol.Update
{
    public interface IUpdateServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RunJUFMessage>> RunJUFCommandReceived;
        event EventHandler<ProtocolMessageArgs<UpdateStatusRequestMessage>> UpdateStatusRequestReceived;
        event EventHandler<ProtocolMessageArgs<UpdateFilesRequestMessage>> UpdateFilesRequestReceived;
    }
}
