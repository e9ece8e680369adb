/*
 * Defines the monitoring service's messages and the switch that turns incoming Message objects
 * into typed events. Each message passes 6, the value of Service.Number, and its type number from
 * MessageTypes to the base constructor. StatusMessage carries a counted list of StatusProperty
 * name/value pairs, and LogMessageMessage carries a timestamp, a level byte and a text.
 * HandleMessage chooses the class by MessageType, parses the raw bytes and raises the matching
 * event only when the message has the expected class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Monitoring
{
    //StatusRequest : 1
    //Status : 2
    //LogMessage : 3
    #region StatusProperty
    public class StatusProperty : ICustomType
    {
        /// <summary>
        /// Both strings start empty so that Write has a value to emit even if the setters are never
        /// called.
        /// </summary>
        private string name = "";
        private string value = "";

        public string Name
        {
            get { return name; }
            set 
            { 
                if(name!=value)
                {
                    name = value;
                }
            }
        }

        public string Value
        {
            get { return value; }
            set 
            {
                // Inside a setter the bare value is the incoming argument, so the field has to be
                // written as this.value.
                if (this.value != value)
                {
                    this.value = value;
                }
            }
        }

        public StatusProperty()
        {
        }

        /// <summary>
        /// Writes the name and then the value; Read consumes them in the same order, so the two
        /// methods must change together.
        /// </summary>
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(name);
            stream.Write(value);
        }

        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out name);
            stream.Read(out value);
        }
    }
    #endregion

    #region StatusRequestMessage
    public class StatusRequestMessage : MessageTypeBase
    {
        /// <summary>
        /// The base arguments 6 and 1 equal Service.Number and MessageTypes.StatusRequest.
        /// </summary>
        public StatusRequestMessage(Classes messageClass) : base(messageClass, 6, 1)
        {
        }

        public StatusRequestMessage(IList<byte> data) : base(data)
        {
        }

        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }
    #endregion

    #region StatusMessage
    public class StatusMessage : MessageTypeBase
    {
        /// <summary>
        /// A BindingList, so adds, removals and clears through Properties raise ListChanged and set
        /// dirty.
        /// </summary>
        private BindingList<StatusProperty> properties;
        public IList<StatusProperty> Properties { get { return properties; } }

        public StatusMessage(Classes messageClass)
            : base(messageClass, 6, 2)
        {
            properties = new BindingList<StatusProperty>();
            properties.ListChanged+=new ListChangedEventHandler(properties_ListChanged);
        }

        public StatusMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// Wire layout is an Int16 count followed by each property's name and value strings; for
        /// example, two properties give count 2 and then four strings.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 PropertiesCount = (System.Int16)properties.Count;
            stream.Write(PropertiesCount);
            for (int j = 0; j < PropertiesCount; j++)
            {
                stream.Write(Properties[j]);
            }

            SetData(data);
        }

        protected override void ParseData()
        {
            // A new hooked list replaces the old one, so a reparse does not keep earlier
            // properties.
            properties = new BindingList<StatusProperty>();
            properties.ListChanged += new ListChangedEventHandler(properties_ListChanged);
            ProtocolStream stream = new ProtocolStream(data);
            System.Int16 PropertiesCount = 0;
            stream.Read(out PropertiesCount);
            Properties.Clear();
            for (int j = 0; j < PropertiesCount; j++)
            {
                StatusProperty t = new StatusProperty();
                stream.Read(t);
                Properties.Add(t);
            }
        }

        private void properties_ListChanged(object sender, ListChangedEventArgs e)
        {
            dirty = true;
        }
    }
    #endregion


    #region LogMessageMessage
    public class LogMessageMessage : MessageTypeBase
    {
        private string text = "";
        private DateTime timestamp;
        private byte level;

        /// <summary>
        /// The new modifier hides an inherited Timestamp member. Code holding this object as a
        /// MessageTypeBase reaches the base member, not this log timestamp, which is the one
        /// BuildData writes.
        /// </summary>
        public new DateTime Timestamp
        {
            get { return timestamp; }
            set 
            {
                if(timestamp!=value)
                {
                    timestamp = value;
                    dirty = true;
                }
            }
        }

        public byte Level
        {
            get { return level; }
            set 
            {
                if(level!=value)
                {
                    level = value;
                    dirty = true;
                }
            }
        }

        public string Text
        {
            get { return text; }
            set 
            {
                // String != compares contents, so assigning an equal string from another source
                // does not set dirty.
                if(text!=value)
                {
                    text = value;
                    dirty = true;
                }
            }
        }

        public LogMessageMessage(Classes messageClass)
            : base(messageClass, 6, 3)
        {
        }

        public LogMessageMessage(IList<byte> data)
            : base(data)
        {
        }

        /// <summary>
        /// Wire order is timestamp, level, text, which differs from the order the fields are
        /// declared; ParseData reads in this same order.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> data = new List<byte>();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Write(timestamp);
            stream.Write(level);
            stream.Write(text);
            SetData(data);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(out timestamp);
            stream.Read(out level);
            stream.Read(out text);
        }
    }
    #endregion
    /// <summary>
    /// These values equal the literal case values in HandleMessage and the type numbers the message
    /// classes pass to their base.
    /// </summary>
    public class MessageTypes
    {
        public const byte StatusRequest = 1;
        public const byte Status = 2;
        public const byte LogMessage = 3;
    }

    public class Service
    {
        /// <summary>
        /// Equals the service value that every message class here passes to its base constructor.
        /// </summary>
        public const byte Number = 6;
    }

    /// <summary>
    /// Exposes the events of both the client and the server interface.
    /// </summary>
    public class MessageSwitch :
        MessageSwitchBase,
        IMonitoringClientEvents,
        IMonitoringServerEvents
    {
        public event EventHandler<ProtocolMessageArgs<StatusRequestMessage>> StatusRequestReceived;
        public event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusResponseReceived;
        public event EventHandler<ProtocolMessageArgs<LogMessageMessage>> LogMessageEventReceived;

        /// <summary>
        /// Each message is parsed from GetMessage before its class is checked, so a message with an
        /// unexpected class is still constructed but raises no event. MessageType values other than
        /// 1 to 3 match no case and have no effect.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            switch (message.MessageType)
            {
                case 1: //StatusRequest
                    StatusRequestMessage statusRequestMessage = new StatusRequestMessage(message.GetMessage());
                    // StatusRequest raises its event only for the Request class, Status only for
                    // Response, and LogMessage only for Event.
                    if (message.Class == Classes.Request)
                        FireEvent(StatusRequestReceived, new ProtocolMessageArgs<StatusRequestMessage>(statusRequestMessage), sender);
                    break;
                case 2: //Status
                    StatusMessage statusMessage = new StatusMessage(message.GetMessage());
                    if (message.Class == Classes.Response)
                        FireEvent(StatusResponseReceived, new ProtocolMessageArgs<StatusMessage>(statusMessage), sender);
                    break;
                case 3: //LogMessage
                    LogMessageMessage logMessageMessage = new LogMessageMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                        FireEvent(LogMessageEventReceived, new ProtocolMessageArgs<LogMessageMessage>(logMessageMessage), sender);
                    break;
            }
        }
    }

}
