/*
 * A time message of the time service carrying one DateTime: BuildData writes it into a new byte
 * list and passes that to SetData, and ParseData reads it back from the inherited data.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Time
{
    public class TimeMessage : MessageTypeBase
    {

        #region Public properties

        public DateTime CurrentTime
        {
            get
            {
                return currentTime;
            }
            set
            {
                if (currentTime != value)
                {
                    currentTime = value;
                    // Set only when the time actually changes.
                    dirty = true;
                }
            }
        }

        private DateTime currentTime;

        #endregion

        #region Construction

        public TimeMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Time.Service.Number, MessageTypes.Time)
        {
        }

        /// <summary>
        /// Hands received bytes to the base constructor unchanged.
        /// </summary>
        public TimeMessage(IList<byte> data)
            : base(data)
        {
        }

        #endregion

        #region Reading from and writing to a data stream

        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Write(currentTime);


            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            // The only value read, so the byte layout is just the one DateTime as the protocol
            // stream encodes it.
            stream.Read(out currentTime);

        }

        #endregion
    }
}
