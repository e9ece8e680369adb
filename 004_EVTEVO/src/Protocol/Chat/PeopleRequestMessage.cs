/*
 * Chat request with no payload, built under the chat service number with the PeopleRequest type
 * code. BuildData and ParseData are empty because there are no fields to write or read.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Chat
{
    public class PeopleRequestMessage : MessageTypeBase
    {
        public PeopleRequestMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Chat.Service.Number, MessageTypes.PeopleRequest)
        {
        }

        public PeopleRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
        }
        protected override void ParseData()
        {
        }

    }
}
