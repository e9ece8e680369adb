/*
 * Gives read-only access to one external video switcher's settings held in a byte record: counts,
 * baud rate, parity, stop bits, byte arrays for addresses and port, and multiview details. No
 * property has a setter. A switcher changes only when P412VideoSwitcherOverrideStruct swaps in
 * another record or a new wrapper is built.
 */
namespace EVTEVO.Mixers.P412
{
    public class P412VideoSwitcher
    {
        private P412VideoSwitcherStruct mStruct;

        public int ExternalVideoSwitcherEnumeration
        {
            get
            {
                return mStruct.ExternalSwitcherEnumeration;
            }
        }
        public string SwitcherName
        {
            get
            {
                // Converts the fixed name bytes through the profile's shared name helper.
                return P412Profile.GetNameString(mStruct.SwitcherName);
            }
        }
        public int InputsAmount
        {
            get
            {
                return mStruct.InputsAmount;
            }
        }
        public int OutputsAmount
        {
            get
            {
                return mStruct.OutputsAmount;
            }
        }
        public bool SwitcherControl
        {
            get
            {
                // Only a byte of exactly 1 reads as true.
                return mStruct.SwitcherControl == 1 ? true : false;
            }
        }
        public byte StopBits
        {
            get
            {
                return mStruct.StopBits;
            }
        }
        public ExternalVideoBaudRate RS232BaudRate
        {
            get
            {
                return (ExternalVideoBaudRate)mStruct.RS232BaudRate;
            }
        }
        public ExternalVideoParity RS232Parity
        {
            get
            {
                return (ExternalVideoParity)mStruct.RS232Parity;
            }
        }
        /// <summary>
        /// This property and the three array properties after it return the record's own arrays,
        /// not copies. Writing into a returned array therefore changes the stored settings, even
        /// though no setter exists.
        /// </summary>
        public byte[] IP
        {
            get
            {
                return mStruct.IP;
            }
        }
        public byte[] SubnetMask
        {
            get
            {
                return mStruct.SubnetMask;
            }
        }
        public byte[] DefaultGateway
        {
            get
            {
                return mStruct.DefaultGateway;
            }
        }
        public byte[] AccessPort
        {
            get
            {
                return mStruct.AccessPort;
            }
        }
        public bool MultiviewSwitchingCapable
        {
            get
            {
                return mStruct.MultiviewSwitchingCapable == 1 ? true : false;
            }
        }
        public byte MultiviewOutput
        {
            get
            {
                return mStruct.MultiviewOutput;
            }
        }

        /// <summary>
        /// Keeps the given record as is; P412ExternalVideo builds one wrapper per switcher entry
        /// this way.
        /// </summary>
        internal P412VideoSwitcher(P412VideoSwitcherStruct theStruct)
        {
            mStruct = theStruct;
        }
        public P412VideoSwitcher()
            : this(P412VideoSwitcherStruct.GetDefault())
        {
        }

        /// <summary>
        /// Returns only simple struct to save video switcher config and restore it. To be use only by P412Profile.
        /// </summary>
        /// <returns></returns>
        internal P412VideoSwitcherStruct GetStruct()
        {
            return mStruct;
        }
        public void P412VideoSwitcherOverrideStruct(P412VideoSwitcher theSwitcher)
        {
            // Replaces the whole record with the other switcher's record, so both wrappers then
            // share the same arrays.
            mStruct = theSwitcher.GetStruct();
        }
    }
}
