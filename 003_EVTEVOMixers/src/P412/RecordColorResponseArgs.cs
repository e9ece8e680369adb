/*
 * Reads a record colour response as its first data byte cast to RecordColors; an empty Data array
 * throws and marks the args invalid.
 */
namespace EVTEVO.Mixers.P412
{
    public class RecordColorResponseArgs : MessageArgs
    {
        public RecordColors RecordColor { get; set; }


        public RecordColorResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.RecordColor = (RecordColors) msg.Data[0];
            }
            catch
            {
                this.Valid = false;
            }

        }
    }
}
