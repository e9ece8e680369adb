/*
 * Defines the watchdog service's messages, each built with the literal service number 18 and its
 * own type number from 1 to 4. Classes with fields write them through a ProtocolStream in
 * BuildData and read them back in ParseData in the same order. They mark the message dirty only
 * when a setter receives a different value. DisableWatchdogRequestMessage has no payload; the
 * others carry two or three strings.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Watchdog
{
    /// <summary>
    /// Has no fields, so BuildData and ParseData are empty and nothing is written or read here.
    /// </summary>
    public class DisableWatchdogRequestMessage : MessageTypeBase
    {
        /// <summary>
        /// The service and type numbers are literals in every constructor of this file. The four
        /// classes differ only in the type number, 1 to 4.
        /// </summary>
        public DisableWatchdogRequestMessage(Classes messageClass)
            : base(messageClass, 18, 1)
        {
        }

        public DisableWatchdogRequestMessage(IList<byte> data)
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

    public class RestartServiceRequestMessage : MessageTypeBase
    {
        private string restartServiceName = "";
        public string RestartServiceName
        {
            get { return restartServiceName; }
            set
            {
                // As with every setter here, the comparison leaves dirty unchanged when the same
                // string is assigned again.
                if (restartServiceName != value)
                {
                    restartServiceName = value;
                    dirty = true;
                }
            }
        }

        private string restartServiceDescription = "";
        public string RestartServiceDescription
        {
            get { return restartServiceDescription; }
            set
            {
                if (restartServiceDescription != value)
                {
                    restartServiceDescription = value;
                    dirty = true;
                }
            }
        }

        public RestartServiceRequestMessage(Classes messageClass)
            : base(messageClass, 18, 2)
        {
        }

        public RestartServiceRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            // A fresh list for each build means nothing from an earlier build is carried into
            // workData.
            List<byte> workData = new List<byte>();

            ProtocolStream s = new ProtocolStream(workData);

            // Writes the name and then the description. ParseData reads them in this same order,
            // so reordering one side swaps the two values on receipt.
            s.Write(restartServiceName);
            s.Write(restartServiceDescription);

            SetData(workData);
        }
        protected override void ParseData()
        {
            ProtocolStream s = new ProtocolStream(data);

            s.Read(out restartServiceName);
            s.Read(out restartServiceDescription);
        }
    }

    public class RestartApplicationRequestMessage : MessageTypeBase
    {
        private string restartApplicationName = "";
        public string RestartApplicationName
        {
            get { return restartApplicationName; }
            set
            {
                if (restartApplicationName != value)
                {
                    restartApplicationName = value;
                    dirty = true;
                }
            }
        }

        private string restartApplicationPath = "";
        public string RestartApplicationPath
        {
            get { return restartApplicationPath; }
            set
            {
                if (restartApplicationPath != value)
                {
                    restartApplicationPath = value;
                    dirty = true;
                }
            }
        }

        private string restartApplicationDescription = "";
        public string RestartApplicationDescription
        {
            get { return restartApplicationDescription; }
            set
            {
                if (restartApplicationDescription != value)
                {
                    restartApplicationDescription = value;
                    dirty = true;
                }
            }
        }

        public RestartApplicationRequestMessage(Classes messageClass)
            : base(messageClass, 18, 3)
        {
        }

        public RestartApplicationRequestMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> workData = new List<byte>();

            ProtocolStream s = new ProtocolStream(workData);

            // Three strings are written in wire order: name, path, description. An extra or
            // missing Write here misaligns every later Read in ParseData.
            s.Write(restartApplicationName);
            s.Write(restartApplicationPath);
            s.Write(restartApplicationDescription);

            SetData(workData);
        }
        protected override void ParseData()
        {
            // Reads straight into the backing fields, so no setter runs and dirty is not touched
            // while parsing.
            ProtocolStream s = new ProtocolStream(data);

            s.Read(out restartApplicationName);
            s.Read(out restartApplicationPath);
            s.Read(out restartApplicationDescription);
        }
    }

    /// <summary>
    /// Type 4 carries softwareFailName and moreInfo as two strings.
    /// </summary>
    public class SoftwareFailEventMessage : MessageTypeBase
    {
        private string softwareFailName = "";
        public string SoftwareFailName
        {
            get { return softwareFailName; }
            set
            {
                if (softwareFailName != value)
                {
                    softwareFailName = value;
                    dirty = true;
                }
            }
        }

        private string moreInfo = "";
        public string MoreInfo
        {
            get { return moreInfo; }
            set
            {
                if (moreInfo != value)
                {
                    moreInfo = value;
                    dirty = true;
                }
            }
        }

        public SoftwareFailEventMessage(Classes messageClass)
            : base(messageClass, 18, 4)
        {
        }

        public SoftwareFailEventMessage(IList<byte> data)
            : base(data)
        {
        }

        protected override void BuildData()
        {
            List<byte> workData = new List<byte>();

            ProtocolStream s = new ProtocolStream(workData);

            // Follows the same pattern as the request messages: a fresh list, two writes, then
            // SetData. ParseData mirrors the two reads in the same order.
            s.Write(softwareFailName);
            s.Write(moreInfo);

            SetData(workData);
        }
        protected override void ParseData()
        {
            ProtocolStream s = new ProtocolStream(data);

            s.Read(out softwareFailName);
            s.Read(out moreInfo);
        }
    }
}
