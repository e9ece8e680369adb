/*
 * Chat message carrying a text, a user name and a time, built under the chat service number with
 * the Message type code. Each setter sets the inherited dirty flag only when the new value differs
 * from the stored one. BuildData and ParseData move the three fields through a ProtocolStream.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Chat
{
    public class MessageMessage : MessageTypeBase
    {
        private string text = "";
        public string Text
        {
            get { return text; }
            set { if (text != value) { text = value; dirty = true; } }
        }

        private string user = "";
        public string User
        {
            get { return user; }
            set { if (user != value) { user = value; dirty = true; } }
        }

        private DateTime time;
        public DateTime Time
        {
            get { return time; }
            set { if (time != value) { time = value; dirty = true; } }
        }

        public MessageMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Chat.Service.Number, MessageTypes.Message)
        {
        }

        public MessageMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            // The stream carries no field names, so ParseData must read in exactly this order:
            // text, then user, then time.
            stream.Write(text);
            stream.Write(user);
            stream.Write(time);

            SetData(tempData);
        }
        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out text);
            stream.Read(out user);
            stream.Read(out time);
        }
    }
}
