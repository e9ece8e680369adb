/*
 * Wraps a single RecordingData record as the payload of a FileCompleted message. BuildData writes
 * the record through a ProtocolStream into a byte list for SetData, and ParseData reads it into a
 * new record from the inherited data.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class FileCompletedMessage : MessageTypeBase
    {
        #region Members
        private RecordingData recordingData;

        public RecordingData RecordingData
        {
            get { return recordingData; }
            set
            {
                // This compares references, so editing fields of the current record in place does
                // not set dirty; only assigning a different instance does.
                if (recordingData != value)
                {
                    recordingData = value;
                    dirty = true;
                }
            }
        }
        #endregion

        #region Constructors
        public FileCompletedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.FileCompleted)
        {
            recordingData = new RecordingData();
        }

        public FileCompletedMessage(IList<byte> data)
            : base(data)
        {
        }
        #endregion

        #region Data
        protected override void BuildData()
        {
            List<byte> builder = new List<byte>();
            ProtocolStream stream = new ProtocolStream(builder);

            stream.Write(recordingData);

            SetData(builder);
        }

        protected override void ParseData()
        {
            // A new record is created before reading, so a parsed message never shares its record
            // with an earlier one.
            recordingData = new RecordingData();

            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(recordingData);
        }
        #endregion
    }
}
