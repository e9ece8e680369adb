using EVTEVO.IO;

namespace EVTEVO.Protocol.Mixer
{
    /// <summary>
    /// Represents an auxiliary mode's on/off status
    /// </summary>
    public class AuxiliaryModeStatus : ICustomType
    {
        /// <summary>
        /// The number of the Mode
        /// </summary>
        private byte number;
        /// <summary>
        /// the auxiliary mode number
        /// </summary>
        public byte Number
        {
            get
            {
                return number;
            }
            set
            {
                if (number != value)
                {
                    number = value;
                }
            }
        }

        /// <summary>
        /// Defaults to off until a value is set or read from a stream.
        /// </summary>
        private bool on = false;
        /// <summary>
        /// whether the mode is on
        /// </summary>
        public bool On
        {
            get
            {
                return on;
            }
            set
            {
                if (on != value)
                {
                    on = value;
                }
            }
        }
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AuxiliaryModeStatus()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            // Fields are written in a fixed order, number then on-state, and Read must consume
            // them in the same order or every later field in the stream shifts.
            stream.Write(number);
            stream.Write(on);
        }
        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            // Reads in the same order Write emits them, so a value round-trips through Write then
            // Read unchanged.
            stream.Read(out number);
            stream.Read(out on);
        }
    }

    /// <summary>
    /// Represents a Switch's status
    /// </summary>
    public class SwitchStatus : ICustomType
    {
        /// <summary>
        /// The number of the switch
        /// </summary>
        private byte number;
        /// <summary>
        /// the switch number
        /// </summary>
        public byte Number
        {
            get
            {
                return number;
            }
            set
            {
                if (number != value)
                {
                    number = value;
                }
            }
        }

        /// <summary>
        /// Status is carried as a raw byte, so the class places no limit on which values are
        /// accepted.
        /// </summary>
        private byte status;
        /// <summary>
        /// the status of the switch
        /// </summary>
        public byte Status
        {
            get
            {
                return status;
            }
            set
            {
                if (status != value)
                {
                    status = value;
                }
            }
        }
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public SwitchStatus()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            // Wire layout is number then status, two bytes in total if the stream writes a byte as
            // one byte; Read mirrors this order.
            stream.Write(number);
            stream.Write(status);
        }
        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            // Must stay in step with Write; swapping these two reads would silently exchange
            // number and status.
            stream.Read(out number);
            stream.Read(out status);
        }
    }
    /// <summary>
    /// Represents an auxiliary mode
    /// </summary>
    public class AuxiliaryModeInfo : ICustomType
    {
        /// <summary>
        /// The number of the Mode
        /// </summary>
        private byte number;
        /// <summary>
        /// the auxiliary mode number
        /// </summary>
        public byte Number 
        {
            get
            {
                return number;
            }
            set
            {
                if (number != value)
                {
                    number = value;
                }
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so Write has a value to encode on a fresh
        /// instance.
        /// </summary>
        private string name = "";
        /// <summary>
        /// The name of the auxiliary mode
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// The group
        /// </summary>
        private byte group;
        /// <summary>
        /// the group of the auxiliary mode
        /// </summary>
        public byte Group
        {
            get
            {
                return group;
            }
            set
            {
                if (group != value)
                {
                    group = value;
                }
            }
        }


        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AuxiliaryModeInfo()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            // The name sits between two byte fields, so changing how the stream encodes strings
            // changes where the group byte is found.
            stream.Write(number);
            stream.Write(name);
            stream.Write(group);
        }
        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            // The order number, name, group must match Write exactly for the fields after the
            // string to line up.
            stream.Read(out number);
            stream.Read(out name);
            stream.Read(out group);
        }
    }
    /// <summary>
    /// A single Mode
    /// </summary>
    public class ModeInfo : ICustomType
    {
        /// <summary>
        /// The number of the Mode
        /// </summary>
        private byte number;
        /// <summary>
        /// The number of the Mode
        /// </summary>
        public byte Number
        {
            get
            {
                return number;
            }
            set
            {
                if (number != value)
                {
                    number = value;
                }
            }
        }

        /// <summary>
        /// Empty by default so a freshly built instance can be written without setting a name.
        /// </summary>
        private string name = "";
        /// <summary>
        /// The name of the mode
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// The privacy settings
        /// </summary>
        private byte privacy;
        /// <summary>
        /// The privacy settings
        /// </summary>
        public byte Privacy
        {
            get
            {
                return privacy;
            }
            set
            {
                if (privacy != value)
                {
                    privacy = value;
                }
            }
        }

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ModeInfo()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            // Same layout as the auxiliary mode info, except the trailing byte is the privacy
            // setting rather than a group.
            stream.Write(number);
            stream.Write(name);
            stream.Write(privacy);
        }
        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            // Reads back in the order Write produced: number, name, privacy.
            stream.Read(out number);
            stream.Read(out name);
            stream.Read(out privacy);
        }
    }
    /// <summary>
    /// A single item name
    /// </summary>
    public class ItemName : ICustomType
    {
        /// <summary>
        /// The new name for the Item
        /// </summary>
        private string name = "";
        /// <summary>
        /// The number or index of the item
        /// </summary>
        private byte number;
        /// <summary>
        /// The number or index of the item
        /// </summary>
        public byte Number
        {
            get
            {
                return number;
            }
            set
            {
                if (number != value)
                {
                    number = value;
                }
            }
        }

        /// <summary>
        /// the name of the item
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ItemName()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            // The number is written before the name, even though the name field is declared first;
            // the declaration order does not decide the wire order.
            stream.Write(number);
            stream.Write(name);
        }
        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            // Must read the number before the name to match Write.
            stream.Read(out number);
            stream.Read(out name);
        }
    }
    /// <summary>
    /// Pairs a channel number with its muted flag; both default to zero and false.
    /// </summary>
    public class MuteStatus : ICustomType
    {

        /// <summary>
        /// The Channel that was changed
        /// </summary>
        private byte number = 0;
        /// <summary>
        /// The Channel that was changed
        /// </summary>
        public byte Number
        {
            get { return number; }
            set
            {
                if (number != value)
                {
                    number = value;
                }
            }
        }
        /// <summary>
        /// The muted state of the Channel
        /// </summary>
        private bool muted = false;
        /// <summary>
        /// The muted state of the channel
        /// </summary>
        public bool Muted
        {
            get { return muted; }
            set
            {
                if (muted != value)
                {
                    muted = value;
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MuteStatus()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            // The channel number is written first, then the muted flag.
            stream.Write(number);
            stream.Write(muted);
        }

        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            // Read mirrors Write: channel number, then muted flag.
            stream.Read(out number);
            stream.Read(out muted);
        }
    }
    /// <summary>
    /// Pairs an item number with a raw failure code byte; both default to zero.
    /// </summary>
    public class FailureStatus : ICustomType
    {
        /// <summary>
        /// The number or index of the item
        /// </summary>
        private byte number = 0;
        /// <summary>
        /// The number or index of the item
        /// </summary>
        public byte Number
        {
            get { return number; }
            set
            {
                if (number != value)
                {
                    number = value;
                }
            }
        }
        /// <summary>
        /// The failure code for the item
        /// </summary>
        private byte failureCode = 0;
        /// <summary>
        /// The failure code for the item
        /// </summary>
        public byte FailureCode
        {
            get { return failureCode; }
            set
            {
                if (failureCode != value)
                {
                    failureCode = value;
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FailureStatus()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            // The number is written first and the failure code second; the code byte is passed
            // through unchanged.
            stream.Write(number);
            stream.Write(failureCode);
        }

        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            // The order must match Write so that the number and code are not swapped.
            stream.Read(out number);
            stream.Read(out failureCode);
        }
    }
}
