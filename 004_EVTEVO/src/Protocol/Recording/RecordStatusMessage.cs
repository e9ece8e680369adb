/*
 * Carries a RecorderStatus as the payload of a RecordStatus message. The status is written through
 * a ProtocolStream into a byte list for SetData and read back into a fresh RecorderStatus from the
 * inherited data. MessageSwitch accepts this type either as an Event or as a Response.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class RecordStatusMessage : MessageTypeBase
    {
        #region Members
        private RecorderStatus status;

        public RecorderStatus Status
        {
            get { return status; }
            set { 
                if (status != value)
                {
                    status = value;
                    dirty = true;
                }
            }
        }
        #endregion

        #region Constructors
        public RecordStatusMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.RecordStatus)
        {
            status = new RecorderStatus();
        }

        public RecordStatusMessage(IList<byte> data)
            : base(data)
        {
        }
        #endregion

        #region Data
        protected override void BuildData()
        {
            List<byte> builder = new List<byte>();
            ProtocolStream stream = new ProtocolStream(builder);

            stream.Write(status);

            SetData(builder);
        }

        protected override void ParseData()
        {
            // The status is replaced before reading, so the decoded values are never merged into a
            // previous status object.
            status = new RecorderStatus();

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(status);
        }
        #endregion
    }
}
