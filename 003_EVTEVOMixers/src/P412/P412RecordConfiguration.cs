/*
 * Exposes the record stream outputs as wrappers over an array of output records. The array is
 * filled with defaults on first access when it is null or empty.
 */
using System;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 record configuration.
    /// </summary>
    [Serializable]
    public class P412RecordConfiguration
    {
        private P412RecordConfigurationStruct mStruct;

        [System.Xml.Serialization.XmlIgnore]
        internal P412StreamOutputsStruct[] StreamOutputArray
        {
            get
            {
                // The defaults come from the backup configuration's helper, so record and backup
                // outputs start from the same set of output records.
                if ((mStruct.RecordOut == null) || (mStruct.RecordOut.Length == 0))
                    mStruct.RecordOut = P412BackupConfigurationStruct.GetOutputsDefaultStructs();
                return mStruct.RecordOut;
            }
        }

        /// <summary>
        /// Gets or sets the record outputs.
        /// </summary>
        /// <value>
        /// The record outputs.
        /// </value>
        public P412StreamOutputs[] RecordOutputs
        {
            get
            {
                // Reading StreamOutputArray first guarantees that RecordOut is filled before the
                // loop reads mStruct.RecordOut.Length.
                P412StreamOutputs[] ret = new P412StreamOutputs[StreamOutputArray.Length];
                for (int i = 0; i < mStruct.RecordOut.Length; i++)
                {
                    ret[i] = new P412StreamOutputs(StreamOutputArray[i]);
                }
                return ret;
            }
            set
            {
                // value must hold at least as many items as the array; any extra items are
                // ignored.
                for (int i = 0; i < StreamOutputArray.Length; i++)
                {
                    // Writes into the array held by the record, so the change shows up in what
                    // GetStruct returns.
                    StreamOutputArray[i] = value[i].GetStruct();
                }
            }
        }

        internal P412RecordConfiguration(P412RecordConfigurationStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412RecordConfiguration"/> class.
        /// </summary>
        public P412RecordConfiguration()
            : this(P412RecordConfigurationStruct.GetDefault())
        {
        }

        internal P412RecordConfigurationStruct GetStruct()
        {
            return mStruct;
        }
    }
}
