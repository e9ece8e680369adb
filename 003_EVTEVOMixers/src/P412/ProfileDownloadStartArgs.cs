/*
 * Reads the start of a profile download: a two-byte big-endian profile length, followed by the
 * major, minor and revision bytes of the version.
 */
namespace EVTEVO.Mixers.P412
{
    public class ProfileDownloadStartArgs : MessageArgs
    {
        public int ProfileLength { get; }
        public byte VersionMajor { get; }
        public byte VersionMinor { get; }
        public byte VersionRevision { get; }

        public ProfileDownloadStartArgs(P412Message msg) : base(msg)
        {
            try
            {
                // High byte first: Data {0x01, 0x2C, ...} gives 256 + 44 = 300.
                this.ProfileLength = 256*msg.Data[0] + msg.Data[1];
                this.VersionMajor = msg.Data[2];
                this.VersionMinor = msg.Data[3];
                this.VersionRevision = msg.Data[4];
            }
            catch
            {
                Valid = false;
            }
        }
    }
}
