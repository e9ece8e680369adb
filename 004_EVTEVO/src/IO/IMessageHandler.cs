using System;
using System.Collections.Generic;

namespace EVTEVO.IO
{
    /// <summary>
    /// Cuts messages out of received bytes and turns messages into bytes to send.
    /// </summary>
    public interface IMessageHandler<MessageType>
    {
        event EventHandler<GenericEventArgs<MessageType>> MessageReceived;
        event EventHandler<GenericEventArgs<Exception>> ParseError;

        void Append(byte[] data, int startIndex, int count);
        IList<byte> GetBytes(MessageType message);
    }
}
