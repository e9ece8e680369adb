/*
 * Chat response carrying a single user name under the PeopleResponse type code. The setter sets
 * the inherited dirty flag only when the name changes. BuildData and ParseData write and read that
 * one string through a ProtocolStream.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Chat
{
    public class PeopleResponseMessage : MessageTypeBase
    {
        private string user = "";
        public string User
        {
            get { return user; }
            set { if (user != value) { user = value; dirty = true; } }
        }

        public PeopleResponseMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Chat.Service.Number, MessageTypes.PeopleResponse)
        {
        }

        public PeopleResponseMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            stream.Write(user);

            SetData(tempData);
        }
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            // Reads back the single string that BuildData wrote; nothing else follows it in the
            // payload.
            stream.Read(out user);
        }

    }
}
