/*
 * Holds a drive's total and free space as two 64-bit counts and serializes them through an
 * IBasicTypeStream as a custom type. Read must consume the fields in the same order that Write
 * emits them.
 */
namespace EVTEVO.Protocol.Recording
{
    public class DriveInfo : ICustomType
    {
        #region Members
        long totalSpace;
        long freeSpace;

        public long TotalSpace
        {
            get { return totalSpace; }
            set { 
                if (totalSpace != value)
                {
                    totalSpace = value;
                }
            }
        }

        public long FreeSpace
        {
            get { return freeSpace; }
            set { 
                if (freeSpace != value)
                {
                    freeSpace = value;
                }
            }
        }
        #endregion

        #region Constructors
        public DriveInfo()
        {
        }
        #endregion
        #region Data
        /// <summary>
        /// Total space goes first, then free space; Read relies on this exact order.
        /// </summary>
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(totalSpace);
            stream.Write(freeSpace);
        }

        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out totalSpace);
            stream.Read(out freeSpace);
        }
        #endregion
    }
}
