/*
 * Wraps a RecordingData record as the payload of a FileStarted message, which has the same layout
 * as FileCompleted. The record is written through a ProtocolStream into a byte list for SetData
 * and read back into a fresh record from the inherited data.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Recording
{
    public class FileStartedMessage : MessageTypeBase
    {
        #region Members
        private RecordingData recordingData;

        public RecordingData RecordingData
        {
            get { return recordingData; }
            set
            {
                // Because this compares references, changing FilePath or other fields of the
                // existing record leaves dirty untouched; only replacing the record sets it.
                if (recordingData != value)
                {
                    recordingData = value;
                    dirty = true;
                }
            }
        }
        #endregion

        #region Constructors
        public FileStartedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Recording.Service.Number, MessageTypes.FileStarted)
        {
            recordingData = new RecordingData();
        }

        public FileStartedMessage(IList<byte> data)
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
            // The record is replaced before parsing, so values decoded earlier cannot leak into
            // this one.
            recordingData = new RecordingData();

            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(recordingData);
        }
        #endregion
    }
}
