using System;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 external control configuration.
    /// </summary>
    [Serializable]
    public class P412ExternalControl
    {
        /// <summary>
        /// Serial control settings held in device byte form.
        /// </summary>
        private P412ExternalControlStruct mStruct;

        /// <summary>
        /// Gets or sets a value indicating whether the external control is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if external control is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool ExternalControlEnable
        {
            get
            {
                return mStruct.ExternalControlEnable == 1 ? true : false;
            }
            set
            {
                mStruct.ExternalControlEnable = value ? (byte)1 : (byte)0;
            }
        }
        /// <summary>
        /// Gets or sets the external control baud rate.
        /// </summary>
        /// <value>
        /// External control baud rate.
        /// </value>
        public ExternalControlBaudRate BaudRate
        {
            get
            {
                // The byte is cast straight to the enum; unknown bytes give a value outside the
                // named members.
                return (ExternalControlBaudRate)mStruct.BaudRate;
            }
            set
            {
                mStruct.BaudRate = (byte)value;
            }
        }
        /// <summary>
        /// Gets or sets the external RS232 protocol major version.
        /// </summary>
        /// <value>
        /// The external RS232 protocol major version.
        /// </value>
        public int ExternalRS232ProtocolMajor
        {
            get
            {
                // Byte 0 of the protocol array is the major version and byte 1 the minor.
                return mStruct.ExternalRS232Protocol[0];
            }
            set
            {
                // The check covers the full byte range, so only values outside 0 to 255 are
                // ignored.
                if ((0 <= value) && (value <= 255))
                    mStruct.ExternalRS232Protocol[0] = (byte)value;
            }
        }
        /// <summary>
        /// Gets or sets the external RS232 protocol minor version.
        /// </summary>
        /// <value>
        /// The external RS232 protocol minor version.
        /// </value>
        public int ExternalRS232ProtocolMinor
        {
            get
            {
                return mStruct.ExternalRS232Protocol[1];
            }
            set
            {
                if ((0 <= value) && (value <= 255))
                    mStruct.ExternalRS232Protocol[1] = (byte)value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the checksum for external control is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if checksum for external control is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool ChecksumEnable
        {
            get
            {
                return mStruct.ChecksumEnable == 1 ? true : false;
            }
            set
            {
                mStruct.ChecksumEnable = value ? (byte)1 : (byte)0;
            }
        }

        internal P412ExternalControl(P412ExternalControlStruct theStruct)
        {
            mStruct = theStruct;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412ExternalControl"/> class.
        /// </summary>
        public P412ExternalControl()
            : this(P412ExternalControlStruct.GetDefault())
        {
        }

        internal P412ExternalControlStruct GetStruct()
        {
            return mStruct;
        }
    }
}
