using System;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 backup configuration.
    /// </summary>
    [Serializable]
    public class P412BackupConfiguration
    {
        private P412BackupConfigurationStruct mStruct;

        /// <summary>
        /// Gets or sets a value indicating whether the backup output is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if backup output is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool BackupEnable
        {
            get
            {
                return mStruct.BackupEnable == 1 ? true : false;
            }
            set
            {
                mStruct.BackupEnable = value ? (byte)1 : (byte)0;
            }
        }

        /// <summary>
        /// A null or empty output array is filled with the shared default outputs on first read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        internal P412StreamOutputsStruct[] StreamOutputArray
        {
            get
            {
                if ((mStruct.BackupOut == null) || (mStruct.BackupOut.Length == 0))
                    mStruct.BackupOut = P412BackupConfigurationStruct.GetOutputsDefaultStructs();
                return mStruct.BackupOut;
            }
        }

        /// <summary>
        /// Gets or sets the backup outputs.
        /// </summary>
        /// <value>
        /// The backup outputs.
        /// </value>
        public P412StreamOutputs[] BackupOut
        {
            get
            {
                // Wraps copies of each struct; changes made to the returned items only apply after
                // the array is assigned back.
                P412StreamOutputs[] ret = new P412StreamOutputs[StreamOutputArray.Length];
                for(int i=0; i<mStruct.BackupOut.Length; i++)
                {
                    ret[i] = new P412StreamOutputs(StreamOutputArray[i]);
                }
                return ret;
            }
            set
            {
                // Copies back by position; a shorter value array throws.
                for (int i = 0; i < StreamOutputArray.Length; i++)
                {
                    StreamOutputArray[i] = value[i].GetStruct();
                }
            }
        }

        internal P412BackupConfiguration(P412BackupConfigurationStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412BackupConfiguration"/> class.
        /// </summary>
        public P412BackupConfiguration()
            : this(P412BackupConfigurationStruct.GetDefault())
        {
        }

        internal P412BackupConfigurationStruct GetStruct()
        {
            return mStruct;
        }
    }
}
