/*
 * Reads a profile initialized event as the major, minor and revision bytes of the version,
 * followed by a status byte cast to StatusResponse; fewer than four bytes throws and marks the
 * args invalid.
 */
namespace EVTEVO.Mixers.P412
{
    public class ProfileInitializedEventArgs : MessageArgs
    {
        public byte VersionMajor { get; }
        public byte VersionMinor { get; }
        public byte VersionRevision { get; }
        public StatusResponse Status { get; }


        public ProfileInitializedEventArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.VersionMajor = msg.Data[0];
                this.VersionMinor = msg.Data[1];
                this.VersionRevision = msg.Data[2];
                this.Status = (StatusResponse) msg.Data[3];
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
