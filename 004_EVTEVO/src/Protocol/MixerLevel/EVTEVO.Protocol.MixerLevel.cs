using System;
using System.Collections.Generic;
using System.ComponentModel;
using EVTEVO.IO;

namespace EVTEVO.Protocol.MixerLevel
{
    /// <summary>
    /// Sends a command to a mixer to either Start or Stop the levels being monitored.  If levels are
    /// disabled, then no levels/tally data will be sent automatically.
    /// </summary>

    public class LevelsEnableMessage : MessageTypeBase
    {
        #region Private Items
        /// <summary>
        /// Variable to store if the client wants to enable the levels from getting sent
        /// automatically
        /// </summary>
        private bool enableLevels = false;
        /// <summary>
        /// Variable to store if the client wants to enable the talles from getting sent
        /// automatically.
        /// </summary>
        private bool enableTallies = false;
        #endregion
        #region Public Items
        /// <summary>
        /// Public accessor to enabling the levels automatically
        /// Set to true if the client wants to get Levels messages automatically at the
        /// specified time interval, false otherwise
        /// </summary>
        public bool EnableLevels
        {
            get
            {
                return this.enableLevels;
            }
            set
            {
                if (this.enableLevels != value)
                {
                    this.enableLevels = value;
                    // Only a real change marks the message dirty, so setting the same value again
                    // triggers no rebuild.
                    base.dirty = true;
                }
            }
        }
        /// <summary>
        /// Public accessor to enabling tallie automatically.
        /// Set to true if the client wants to get Tallie messages automatically at the
        /// specified time interval, false otherwise
        /// </summary>
        public bool EnableTallies
        {
            get
            {
                return this.enableTallies;
            }
            set
            {
                if (this.enableTallies != value)
                {
                    this.enableTallies = value;
                    base.dirty = true;
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor to build a message to send
        /// </summary>
        /// <param name="messageClass">The class of the message being sent</param>
        public LevelsEnableMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.MixerLevel.Service.Number, MessageTypes.LevelsEnable)
        {
        }
        /// <summary>
        /// Constructor to parse a message that came in.
        /// </summary>
        /// <param name="data">the incoming message</param>
        public LevelsEnableMessage(IList<byte> data)
            :
            base(data)
        {
        }
        #endregion
        /// <summary>
        /// Payload is the two flags in a fixed order, levels then tallies; ParseData reads them
        /// back in that order.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> dataOut = new List<byte>();
            IBasicTypeStream stream = new ProtocolStream(dataOut);
            stream.Write(this.enableLevels);
            stream.Write(this.enableTallies);
            // Hands the fresh payload to the base message, replacing any earlier data.
            this.SetData(dataOut);
        }
        /// <summary>
        /// Performs the steps to parse the data in the object,
        /// after the object has been constructed.
        /// </summary>
        protected override void ParseData()
        {
            // Parses the payload the base captured from the incoming bytes; flags beyond the two
            // read here are ignored.
            IBasicTypeStream _dataStream = new ProtocolStream(data);
            _dataStream.Read(out enableLevels);
            _dataStream.Read(out enableTallies);
        }
    }
    /// <summary>
    /// Request for the meter setup; it carries no payload, so BuildData and ParseData do nothing.
    /// </summary>
    public class LevelsInfoRequestMessage : MessageTypeBase
    {
        public LevelsInfoRequestMessage(Classes messageClass)
            :
            base(messageClass, EVTEVO.Protocol.MixerLevel.Service.Number, MessageTypes.LevelsInfoRequest)
        {
        }
        /// <summary>
        /// Constructor to parse an incoming message
        /// </summary>
        /// <param name="data">the incoming message</param>
        public LevelsInfoRequestMessage(IList<byte> data)
            :
            base(data)
        {
        }

        /// <summary>
        /// Builds the data portion of the class.
        /// </summary>
        protected override void BuildData()
        {

        }


        /// <summary>
        /// Parses the data portion of the message into the 
        /// message class.
        /// </summary>
        protected override void ParseData()
        {
        }
    }
    /// <summary>
    /// Describes the meter ranges, the units and the named input and output meters; a receiver uses
    /// it to interpret level values.
    /// </summary>
    public class LevelsInfoMessage : MessageTypeBase
    {

        #region Private Fields
        byte inputLevelMaximum = 0;
        byte inputLevelMinimum = 0;
        byte inputLevelDisplayMaximum = 0;
        byte inputLevelDisplayMinimum = 0;
        string inputLevelUnits = "";
        byte outputLevelMaximum = 0;
        byte outputLevelMinimum = 0;
        byte outputLevelDisplayMaximum = 0;
        byte outputLevelDisplayMinimum = 0;
        string outputLevelUnits = "";
        BindingList<LevelInfo> inputLevels;
        BindingList<LevelInfo> outputLevels;
        #endregion
        #region Public Fields
        public byte InputLevelMaximum
        {
            get
            {
                return inputLevelMaximum;
            }
            set
            {
                if (inputLevelMaximum != value)
                {
                    inputLevelMaximum = value;
                    dirty = true;
                }
            }
        }
        public byte InputLevelMinimum
        {
            get
            {
                return inputLevelMinimum;
            }
            set
            {
                if (inputLevelMinimum != value)
                {
                    inputLevelMinimum = value;
                    dirty = true;
                }
            }
        }
        public byte InputLevelDisplayMaximum
        {
            get
            {
                return inputLevelDisplayMaximum;
            }
            set
            {
                if (inputLevelDisplayMaximum != value)
                {
                    inputLevelDisplayMaximum = value;
                    dirty = true;
                }
            }
        }
        public byte InputLevelDisplayMinimum
        {
            get
            {
                return inputLevelDisplayMinimum;
            }
            set
            {
                if (inputLevelDisplayMinimum != value)
                {
                    inputLevelDisplayMinimum = value;
                    dirty = true;
                }
            }
        }
        public string InputLevelUnits
        {
            get
            {
                return inputLevelUnits;
            }
            set
            {
                if (inputLevelUnits != value)
                {
                    inputLevelUnits = value;
                    dirty = true;
                }
            }
        }
        public byte OutputLevelMaximum
        {
            get
            {
                return outputLevelMaximum;
            }
            set
            {
                if (outputLevelMaximum != value)
                {
                    outputLevelMaximum = value;
                    dirty = true;
                }
            }
        }
        public byte OutputLevelMinimum
        {
            get
            {
                return outputLevelMinimum;
            }
            set
            {
                if (outputLevelMinimum != value)
                {
                    outputLevelMinimum = value;
                    dirty = true;
                }
            }
        }
        public byte OutputLevelDisplayMaximum
        {
            get
            {
                return outputLevelDisplayMaximum;
            }
            set
            {
                if (outputLevelDisplayMaximum != value)
                {
                    outputLevelDisplayMaximum = value;
                    dirty = true;
                }
            }
        }
        public byte OutputLevelDisplayMinimum
        {
            get
            {
                return outputLevelDisplayMinimum;
            }
            set
            {
                if (outputLevelDisplayMinimum != value)
                {
                    outputLevelDisplayMinimum = value;
                    dirty = true;
                }
            }
        }
        public string OutputLevelUnits
        {
            get
            {
                return outputLevelUnits;
            }
            set
            {
                if (outputLevelUnits != value)
                {
                    outputLevelUnits = value;
                    dirty = true;
                }
            }
        }
        public IList<LevelInfo> InputLevels
        {
            get
            {
                return (IList<LevelInfo>)inputLevels;
            }
        }
        public IList<LevelInfo> OutputLevels
        {
            get
            {
                return (IList<LevelInfo>)outputLevels;
            }
        }
        #endregion
        #region Constructors
        public LevelsInfoMessage(Classes messageClass)
            :
            base(messageClass, EVTEVO.Protocol.MixerLevel.Service.Number, MessageTypes.LevelsInfo)
        {
            // The lists are only created here for the outgoing constructor; the parsing
            // constructor relies on ParseData to create them.
            inputLevels = new BindingList<LevelInfo>();
            // Any add, remove or item change in the list marks the message dirty so it is rebuilt
            // before sending.
            inputLevels.ListChanged += new ListChangedEventHandler(inputLevels_ListChanged);
            outputLevels = new BindingList<LevelInfo>();
            outputLevels.ListChanged += new ListChangedEventHandler(outputLevels_ListChanged);
        }
        /// <summary>
        /// Leaves the lists unset; InputLevels and OutputLevels are null until ParseData runs.
        /// </summary>
        public LevelsInfoMessage(IList<byte> data)
            :
            base(data)
        {
        }
        #endregion
        /// <summary>
        /// Layout: input range, display range and units, then the same block for outputs, then each
        /// list as a 16-bit count followed by its items.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> dataOut = new List<byte>();
            IBasicTypeStream stream = new ProtocolStream(dataOut);
            stream.Write(inputLevelMaximum);
            stream.Write(inputLevelMinimum);
            stream.Write(inputLevelDisplayMaximum);
            stream.Write(inputLevelDisplayMinimum);
            stream.Write(inputLevelUnits);
            stream.Write(outputLevelMaximum);
            stream.Write(outputLevelMinimum);
            stream.Write(outputLevelDisplayMaximum);
            stream.Write(outputLevelDisplayMinimum);
            stream.Write(outputLevelUnits);
            // The count is cast to Int16, so a list longer than Int16.MaxValue would wrap to a
            // wrong count. For example, 32768 items become -32768, and the loop then writes
            // nothing.
            Int16 inputListCount = (Int16)inputLevels.Count;
            stream.Write(inputListCount);
            for (int loop = 0; loop < inputListCount; loop++)
                stream.Write(InputLevels[loop]);
            Int16 outputListCount = (Int16)outputLevels.Count;
            stream.Write(outputListCount);
            for (int loop = 0; loop < outputListCount; loop++)
                stream.Write(OutputLevels[loop]);
            SetData(dataOut);
        }
        /// <summary>
        /// Performs the steps to parse the data in the object,
        /// after the object has been constructed.
        /// </summary>
        protected override void ParseData()
        {
            // The lists are recreated and rewired here because the parsing constructor does not
            // create them.
            inputLevels = new BindingList<LevelInfo>();
            inputLevels.ListChanged += new ListChangedEventHandler(inputLevels_ListChanged);
            outputLevels = new BindingList<LevelInfo>();
            outputLevels.ListChanged += new ListChangedEventHandler(outputLevels_ListChanged);
            IBasicTypeStream stream = new ProtocolStream(data);
            stream.Read(out inputLevelMaximum);
            stream.Read(out inputLevelMinimum);
            stream.Read(out inputLevelDisplayMaximum);
            stream.Read(out inputLevelDisplayMinimum);
            stream.Read(out inputLevelUnits);
            stream.Read(out outputLevelMaximum);
            stream.Read(out outputLevelMinimum);
            stream.Read(out outputLevelDisplayMaximum);
            stream.Read(out outputLevelDisplayMinimum);
            stream.Read(out outputLevelUnits);
            // The count is signed, so a negative value read from the stream makes the loop read no
            // items.
            Int16 inputListCount = 0;
            stream.Read(out inputListCount);
            // The list was just created, so this Clear only raises a reset that marks the message
            // dirty.
            InputLevels.Clear();
            for (int loop = 0; loop < inputListCount; loop++)
            {
                // Each item is filled in place from the stream in the same order LevelInfo.Write
                // produced it.
                LevelInfo item = new LevelInfo();
                stream.Read(item);
                InputLevels.Add(item);
            }
            Int16 outputListCount = 0;
            stream.Read(out outputListCount);
            OutputLevels.Clear();
            for (int loop = 0; loop < outputListCount; loop++)
            {
                LevelInfo item = new LevelInfo();
                stream.Read(item);
                OutputLevels.Add(item);
            }
        }
        #region Private Event Handling
        void inputLevels_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
        void outputLevels_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
        #endregion
    }
    /// <summary>
    /// Carries current meter readings: an input list then an output list, each a 16-bit count
    /// followed by number and value pairs.
    /// </summary>
    public class LevelsMessage : MessageTypeBase
    {
        BindingList<Level> inputs;
        BindingList<Level> outputs;

        #region Public Accessors

        public IList<Level> Inputs
        {
            get { return (IList<Level>)inputs; }
        }
        public IList<Level> Outputs
        {
            get { return (IList<Level>)outputs; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Outgoing messages start with empty, watched lists; the parsing constructor leaves them
        /// for ParseData to build.
        /// </summary>
        public LevelsMessage(Classes messageClass)
            :
            base(messageClass, EVTEVO.Protocol.MixerLevel.Service.Number, MessageTypes.Levels)
        {
            inputs = new BindingList<Level>();
            inputs.ListChanged += new ListChangedEventHandler(inputs_ListChanged);
            outputs = new BindingList<Level>();
            outputs.ListChanged += new ListChangedEventHandler(outputs_ListChanged);
        }
        public LevelsMessage(IList<byte> data)
            :
            base(data)
        {
        }
        #endregion

        #region Private Event Handlers
        void inputs_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
        void outputs_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
        #endregion
        protected override void BuildData()
        {
            List<byte> dataOut = new List<byte>();
            IBasicTypeStream stream = new ProtocolStream(dataOut);
            // The same Int16 count limit applies as in LevelsInfoMessage; lists longer than
            // Int16.MaxValue wrap to a wrong count.
            Int16 inputsCount = (Int16)inputs.Count;
            stream.Write(inputsCount);
            for (int loop = 0; loop < inputsCount; loop++)
                stream.Write(this.Inputs[loop]);
            Int16 outputsCount = (Int16)outputs.Count;
            stream.Write(outputsCount);
            for (int loop = 0; loop < outputsCount; loop++)
                stream.Write(this.Outputs[loop]);
            SetData(dataOut);
        }
        /// <summary>
        /// Performs the steps to parse the data in the object,
        /// after the object has been constructed.
        /// </summary>
        protected override void ParseData()
        {
            // The lists are rebuilt on every parse, so previously read readings are dropped rather
            // than merged.
            inputs = new BindingList<Level>();
            inputs.ListChanged += new ListChangedEventHandler(inputs_ListChanged);
            outputs = new BindingList<Level>();
            outputs.ListChanged += new ListChangedEventHandler(outputs_ListChanged);
            IBasicTypeStream stream = new ProtocolStream(data);
            Int16 inputsCount = 0;
            stream.Read(out inputsCount);
            Inputs.Clear();
            for (int loop = 0; loop < inputsCount; loop++)
            {
                Level item = new Level();
                stream.Read(item);
                Inputs.Add(item);
            }
            Int16 outputsCount = 0;
            stream.Read(out outputsCount);
            Outputs.Clear();
            for (int loop = 0; loop < outputsCount; loop++)
            {
                Level item = new Level();
                stream.Read(item);
                Outputs.Add(item);
            }
        }
    }
    /// <summary>
    /// Carries on/off tally points as a 16-bit count followed by number and state pairs.
    /// </summary>
    public class TalliesMessage : MessageTypeBase
    {
        #region Private Fields
        BindingList<Tally> tallies;
        #endregion
        #region Public Properties
        /// <summary>
        /// Access to the list of tallies read.
        /// </summary>
        public IList<Tally> Tallies
        {
            get
            {
                return (IList<Tally>)tallies;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Construct a message using the values provided
        /// </summary>
        /// <param name="messageClass">The message class</param>
        public TalliesMessage(Classes messageClass)
            :
            base(messageClass, EVTEVO.Protocol.MixerLevel.Service.Number, MessageTypes.Tallies)
        {
            tallies = new BindingList<Tally>();
            tallies.ListChanged += new ListChangedEventHandler(tallies_ListChanged);
        }
        /// <summary>
        /// Construct a message from the incoming data stream.
        /// </summary>
        /// <param name="data">the incoming data stream</param>
        public TalliesMessage(IList<byte> data)
			:
			base(data)
		{
		}
		#endregion
        protected override void BuildData()
        {
            List<byte> dataOut = new List<byte>();
            IBasicTypeStream stream = new ProtocolStream(dataOut);
            // The count is cast to Int16, so more than Int16.MaxValue tallies would wrap to a
            // wrong count.
            Int16 itemsCount = (Int16)tallies.Count;
            stream.Write(itemsCount);
            for (int loop = 0; loop < itemsCount; loop++)
                stream.Write(this.Tallies[loop]);
            SetData(dataOut);
        }
        /// <summary>
        /// Performs the steps to parse the data in the object,
        /// after the object has been constructed.
        /// </summary>
        protected override void ParseData()
        {
            // Created here because the parsing constructor leaves the list unset.
            tallies = new BindingList<Tally>();
            tallies.ListChanged += new ListChangedEventHandler(tallies_ListChanged);
            IBasicTypeStream stream = new ProtocolStream(data);
            Int16 itemsCount = 0;
            stream.Read(out itemsCount);
            Tallies.Clear();
            for (int loop = 0; loop < itemsCount; loop++)
            {
                Tally item = new Tally();
                stream.Read(item);
                Tallies.Add(item);
            }
        }
        void tallies_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    /// <summary>
    /// Message type codes within this service; HandleMessage switches on them.
    /// </summary>
    public class MessageTypes
    {
        public const byte LevelsEnable = 0x02;
        public const byte LevelsInfoRequest = 0x06;
        public const byte LevelsInfo = 0x07;
        public const byte Levels = 0x08;
        public const byte Tallies = 0x09;
    }
    public class Service
    {
        /// <summary>
        /// Service identifier stamped on every message built in this namespace.
        /// </summary>
        public const byte Number = 0x0C;
    }
    public class MessageSwitch : MessageSwitchBase, IMixerLevelClientEvents, IMixerLevelServerEvents
    {
        #region IMixerLevelClientEvents Members
        /// <summary>
        /// Event raised when a LevelsEnable command is received
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<LevelsEnableMessage>>
            LevelsEnableCommandReceived;
        /// <summary>
        /// Event raise when a LevelsInfoRequest command is received
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<LevelsInfoRequestMessage>>
            LevelsInfoRequestReceived;

        /// <summary>
        /// Event raised when a LevelsInfoMessage is received
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<LevelsInfoMessage>>
            LevelsInfoResponseReceived;
        /// <summary>
        /// Event raised when a LevelsMessage is received
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<LevelsMessage>>
            LevelsEventReceived;
        /// <summary>
        /// Event raised when a TalliesMessage is received
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<TalliesMessage>>
            TalliesEventReceived;

        #endregion

        #region MessageSwitch Members

        /// <summary>
        /// Takes a message and fires the appropriate event if the class and
        /// message type match the conditions.
        /// </summary>
        /// <param name="sender">the sender of the message originally from the transport layer</param>
        /// <param name="message">the incoming message</param>
        public virtual void HandleMessage(object sender, Message message)
        {
            // Each message is parsed before its class is checked, so a mismatched class costs a
            // parse but raises no event. Types not listed here are ignored.
            switch(message.MessageType)
            {
                case MessageTypes.LevelsEnable:
                    // Only Command class messages raise this event; a LevelsEnable message of any
                    // other class is dropped.
                    LevelsEnableMessage levelsEnable = new LevelsEnableMessage(message.GetMessage());
                    if (message.Class == Classes.Command)
                        FireEvent<ProtocolMessageArgs<LevelsEnableMessage>>(LevelsEnableCommandReceived,
                            new ProtocolMessageArgs<LevelsEnableMessage>(levelsEnable), sender);
                    break;
                case MessageTypes.LevelsInfoRequest:
                    LevelsInfoRequestMessage levelsInfoRequest = new
                        LevelsInfoRequestMessage(message.GetMessage());
                    // The info request is accepted only as a Request, and the info itself only as
                    // a Response.
                    if (message.Class == Classes.Request)
                        FireEvent<ProtocolMessageArgs<LevelsInfoRequestMessage>>(LevelsInfoRequestReceived,
                            new ProtocolMessageArgs<LevelsInfoRequestMessage>
                            (levelsInfoRequest), sender);
                    break;
                case MessageTypes.LevelsInfo:
                    LevelsInfoMessage levelsInfo = new LevelsInfoMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                        FireEvent<ProtocolMessageArgs<LevelsInfoMessage>>(LevelsInfoResponseReceived,
                            new ProtocolMessageArgs<LevelsInfoMessage>(levelsInfo), sender);
                    break;
                case MessageTypes.Levels:
                    LevelsMessage levels = new LevelsMessage(message.GetMessage());
                    // Levels and Tallies are raised only when sent as Event class messages.
                    if (message.Class == Classes.Event)
                        FireEvent<ProtocolMessageArgs<LevelsMessage>>(LevelsEventReceived,
                            new ProtocolMessageArgs<LevelsMessage>(levels), sender);
                    break;
                case MessageTypes.Tallies:
                    TalliesMessage tallies = new TalliesMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent<ProtocolMessageArgs<TalliesMessage>>(TalliesEventReceived,
                            new ProtocolMessageArgs<TalliesMessage>(tallies), sender);
                    break;
            }
        }

        #endregion
    }
    /// <summary>
    /// This class is for the level meter names
    /// </summary>
    public class LevelInfo : ICustomType
    {
        /// <summary>
        /// The number of the item
        /// </summary>
        private byte number;
        /// <summary>
        /// Where we store the label on the item
        /// </summary>
        private string name = "";

        #region Public Accessors
        /// <summary>
        /// the value associated with the item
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
        /// The label on the item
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
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public LevelInfo()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(number);
            stream.Write(name);
        }
        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out number);
            stream.Read(out name);
        }
    }
    /// <summary>
    /// A class to store the meter reading for a single input
    /// </summary>
    public class Level : ICustomType
    {
        /// <summary>
        /// The meter number
        /// </summary>
        private byte number;
        /// <summary>
        /// The value of the item.
        /// </summary>
        private byte value;

        #region Public Accessors
        /// <summary>
        /// The meter number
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
        /// The value of the item.
        /// </summary>
        public byte Value
        {
            get
            {
                return value;
            }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Level()
        {
        }
        #endregion

        /// <summary>
        /// Writes the object to a stream
        /// </summary>
        /// <param name="stream">the stream to write to</param>
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(number);
            stream.Write(value);
        }
        /// <summary>
        /// Reads the object from the stream
        /// </summary>
        /// <param name="stream">the stream to read from</param>
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out number);
            stream.Read(out value);
        }
    }
    /// <summary>
    /// Represents a single Tally point.
    /// </summary>
    public class Tally : ICustomType
    {
        /// <summary>
        /// Number representing the index of the meter returned
        /// </summary>
        private byte number = 0;
        /// <summary>
        /// a value representing the on/off state of the meter
        /// </summary>
        private bool on = false;

        #region Public Properties
        /// <summary>
        /// Number representing the index of the meter returned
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
        /// a value representing the on/off state of the meter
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
        #endregion

        #region Constructors
        public Tally()
        {
        }
        #endregion

        /// <summary>
        /// Number then on-state; Read must mirror this order.
        /// </summary>
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(number);
            stream.Write(on);
        }
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out number);
            stream.Read(out on);
        }
    }
}
