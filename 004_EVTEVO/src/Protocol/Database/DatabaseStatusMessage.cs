/*
 * Database status report carrying a connected flag and a server name. It is passed to its base as
 * service 10, type 2, and service 10 is shared by the other database messages. The setters set the
 * inherited dirty flag only on a real change.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Database
{
    public class DatabaseStatusMessage : MessageTypeBase
    {
        private bool isConnected;
        public bool IsConnected
        {
            get { return isConnected; }
            set { if (isConnected != value) { isConnected = value; dirty = true; } }
        }

        private string serverName = "";
        public string ServerName
        {
            get { return serverName; }
            set { if (serverName != value) { serverName = value; dirty = true; } }
        }

        public DatabaseStatusMessage(Classes messageClass)
            : base(messageClass, 10, 2)
        {
        }

        public DatabaseStatusMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> tempData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(tempData);

            // Written as the bool, then the string, and ParseData reads them back in the same
            // order.
            stream.Write(isConnected);
            stream.Write(serverName);

            SetData(tempData);
        }
        protected override void ParseData()
        {

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out isConnected);
            stream.Read(out serverName);
        }

    }
}
