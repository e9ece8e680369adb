/*
 * Defines the battery service's message set: ten message classes on service number 21, each tied
 * to one type code from MessageTypes. Six of them carry a single PowerStatus payload and four
 * carry no payload at all. To send a message, build it with the class-taking constructor, set its
 * Status, and let BuildData write the status through a ProtocolStream into a byte list that it
 * hands to SetData. A received message is built from raw bytes instead, and ParseData rebuilds the
 * status by reading the same stream layout. The round trip depends on PowerStatus writing and
 * reading its fields in the same order.
 */
using System.Collections.Generic;

namespace EVTEVO.Protocol.Battery
{
    #region Nested type: PowerStatusResponseMessage

    /// <summary>
    /// Carries a PowerStatus under type code 1. SwitchedTo, SwitchedFrom, LowBattery,
    /// CriticalBattery and Charging below repeat this layout exactly and differ only in the type
    /// code passed to the base.
    /// </summary>
    public class PowerStatusResponseMessage : MessageTypeBase
    {
        #region Fields

        /// <summary>
        /// This class never changes the payload object in place. ParseData and the Status setter
        /// each replace it with a whole new object.
        /// </summary>
        private PowerStatus status;

        #endregion 

        #region Construction

        /// <summary>
        /// Used when composing a message to send. The caller picks the message class, while service
        /// 21 and type code 1 are fixed, and an empty PowerStatus is ready to fill.
        /// </summary>
        public PowerStatusResponseMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.PowerStatusResponse)
        {
            status = new PowerStatus();
        }

        /// <summary>
        /// Used for received bytes. This constructor creates no status itself; the payload comes
        /// from ParseData, which allocates a fresh PowerStatus before reading.
        /// </summary>
        public PowerStatusResponseMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Properties

        public PowerStatus Status
        {
            get { return status; }
            set
            {
                // The dirty flag is raised only when the assigned value compares unequal to the
                // current one, so assigning the same object again leaves it as it was. Changes
                // made to the object returned by the getter do not set it either.
                if (status != value)
                {
                    status = value;
                    dirty = true;
                }
            }
        }
        
        #endregion 

        #region Methods

        /// <summary>
        /// The status is written into a brand-new list, so no bytes from an earlier build carry
        /// over. The finished list is then passed to SetData as the message body.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> messageData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(messageData);

            stream.Write(status);

            SetData(messageData);
        }

        /// <summary>
        /// Parsing starts from a new PowerStatus, so fields from an earlier parse or from a status
        /// set by a caller are not mixed into the result.
        /// </summary>
        protected override void ParseData()
        {
            status = new PowerStatus();

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(status);
        }

        #endregion 
    }

    #endregion

    #region Nested type: RequestPowerStatusMessage

    /// <summary>
    /// Type code 2, with no payload fields: both its build and parse steps are empty.
    /// </summary>
    public class RequestPowerStatusMessage : MessageTypeBase
    {
        #region Construction

        public RequestPowerStatusMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.RequestPowerStatus)
        { }

        public RequestPowerStatusMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Methods

        /// <summary>
        /// Writes no bytes, so nothing beyond what the base constructor received identifies the
        /// message.
        /// </summary>
        protected override void BuildData()
        { }

        protected override void ParseData()
        { }

        #endregion 
    }

    #endregion

    #region Nested type: SwitchedToBatteryMessage

    /// <summary>
    /// Same PowerStatus layout and dirty-tracking setter as PowerStatusResponseMessage, sent under
    /// type code 3.
    /// </summary>
    public class SwitchedToBatteryMessage : MessageTypeBase
    {
        #region Fields

        private PowerStatus status;

        #endregion 

        #region Construction

        public SwitchedToBatteryMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.SwitchedToBattery)
        {
            status = new PowerStatus();
        }

        public SwitchedToBatteryMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Properties

        public PowerStatus Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    dirty = true;
                }
            }
        }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        {
            List<byte> messageData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(messageData);

            stream.Write(status);

            SetData(messageData);
        }

        protected override void ParseData()
        {
            status = new PowerStatus();

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(status);
        }

        #endregion 
    }

    #endregion

    #region Nested type: SwitchedFromBatteryMessage

    /// <summary>
    /// Same PowerStatus layout and dirty-tracking setter as PowerStatusResponseMessage, under type
    /// code 4.
    /// </summary>
    public class SwitchedFromBatteryMessage : MessageTypeBase
    {
        #region Fields

        private PowerStatus status;

        #endregion 

        #region Construction

        public SwitchedFromBatteryMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.SwitchedFromBattery)
        {
            status = new PowerStatus();
        }

        public SwitchedFromBatteryMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Properties

        public PowerStatus Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    dirty = true;
                }
            }
        }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        {
            List<byte> messageData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(messageData);

            stream.Write(status);

            SetData(messageData);
        }

        protected override void ParseData()
        {
            status = new PowerStatus();

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(status);
        }
        #endregion 
    }

    #endregion

    #region Nested type: LowBatteryAlarmMessage

    /// <summary>
    /// Same PowerStatus layout and dirty-tracking setter as PowerStatusResponseMessage, under type
    /// code 5.
    /// </summary>
    public class LowBatteryAlarmMessage : MessageTypeBase
    {
        #region Fields

        private PowerStatus status;

        #endregion 

        #region Construction

        public LowBatteryAlarmMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.LowBatteryAlarm)
        {
            status = new PowerStatus();
        }

        public LowBatteryAlarmMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Properties

        public PowerStatus Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    dirty = true;
                }
            }
        }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        {
            List<byte> messageData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(messageData);

            stream.Write(status);

            SetData(messageData);
        }

        protected override void ParseData()
        {
            status = new PowerStatus();

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(status);
        }
        #endregion 
    }

    #endregion

    #region Nested type: CriticalBatteryAlarmMessage

    /// <summary>
    /// Same PowerStatus layout and dirty-tracking setter as PowerStatusResponseMessage, under type
    /// code 6.
    /// </summary>
    public class CriticalBatteryAlarmMessage : MessageTypeBase
    {
        #region Fields

        private PowerStatus status;

        #endregion 

        #region Construction

        public CriticalBatteryAlarmMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.CriticalBatteryAlarm)
        {
            status = new PowerStatus();
        }

        public CriticalBatteryAlarmMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Properties

        public PowerStatus Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    dirty = true;
                }
            }
        }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        {
            List<byte> messageData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(messageData);

            stream.Write(status);

            SetData(messageData);
        }

        protected override void ParseData()
        {
            status = new PowerStatus();

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(status);
        }
        #endregion 
    }

    #endregion

    #region Nested type: ChargingMessage

    /// <summary>
    /// Same PowerStatus layout and dirty-tracking setter as PowerStatusResponseMessage, under type
    /// code 7.
    /// </summary>
    public class ChargingMessage : MessageTypeBase
    {
        #region Fields

        private PowerStatus status;

        #endregion 

        #region Construction

        public ChargingMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.Charging)
        {
            status = new PowerStatus();
        }

        public ChargingMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Properties

        public PowerStatus Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    dirty = true;
                }
            }
        }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        {
            List<byte> messageData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(messageData);

            stream.Write(status);

            SetData(messageData);
        }

        protected override void ParseData()
        {
            status = new PowerStatus();

            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(status);
        }
        #endregion 
    }

    #endregion

    #region Nested type: ResumedMessage

    /// <summary>
    /// Carries no payload, like RequestPowerStatusMessage, under type code 8; its BuildData and
    /// ParseData do nothing.
    /// </summary>
    public class ResumedMessage : MessageTypeBase
    {
        #region Construction

        public ResumedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.Resumed)
        { }

        public ResumedMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        { }

        protected override void ParseData()
        { }

        #endregion 
    }

    #endregion

    #region Nested type: SuspendedMessage

    /// <summary>
    /// Carries no payload under type code 9; building and parsing are empty.
    /// </summary>
    public class SuspendedMessage : MessageTypeBase
    {
        #region Construction

        public SuspendedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.Suspended)
        { }

        public SuspendedMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        { }

        protected override void ParseData()
        { }

        #endregion 
    }
    #endregion

    #region Nested type: PowerStatusChangedMessage

    /// <summary>
    /// Carries no PowerStatus body under type code 10; building and parsing are empty.
    /// </summary>
    public class PowerStatusChangedMessage : MessageTypeBase
    {
        #region Construction

        public PowerStatusChangedMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.Battery.Service.Number, MessageTypes.PowerStatusChanged)
        { }

        public PowerStatusChangedMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Methods

        protected override void BuildData()
        { }

        protected override void ParseData()
        { }
        #endregion 
    }

    #endregion

    #region Nested type: MessageTypes

    /// <summary>
    /// Type codes for service 21, one for each message class above, numbered 1 to 10. The
    /// RecordingLevels namespace reuses the class name MessageTypes with its own codes, so a code
    /// means something only together with its service number.
    /// </summary>
    public class MessageTypes
    {
        #region Constants

        public const byte PowerStatusResponse = 1;
        public const byte RequestPowerStatus = 2;
        public const byte SwitchedToBattery = 3;
        public const byte SwitchedFromBattery = 4;
        public const byte LowBatteryAlarm = 5;
        public const byte CriticalBatteryAlarm = 6;
        public const byte Charging = 7;
        public const byte Resumed = 8;
        public const byte Suspended = 9;
        public const byte PowerStatusChanged = 10;

        #endregion 
    }

    #endregion

    #region Nested type: Service

    /// <summary>
    /// Service number 21 marks battery messages; RecordingLevels uses 20.
    /// </summary>
    public class Service
    {
        #region Constants

        public const byte Number = 21;

        #endregion 
    }
    #endregion
}
