/*
 * Carries recording-level snapshots on service 20 and dispatches received ones as events.
 * RecorderLevelsMessage wraps a single RecordingLevelData, writing it through ProtocolStream in
 * BuildData and recreating it in ParseData. MessageSwitch checks an incoming message's type and
 * rebuilds the typed message from its raw bytes. It raises RecorderLevelsEventReceived when the
 * message's class is Event.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.RecordingLevels
{
    #region Nested type: RecorderLevelsMessage

    public class RecorderLevelsMessage : MessageTypeBase
    {
        #region Fields

        private RecordingLevelData levels;

        #endregion 

        #region Construction

        public RecorderLevelsMessage(Classes messageClass)
            : base(messageClass, EVTEVO.Protocol.RecordingLevels.Service.Number, MessageTypes.RecorderLevels)
        {
            levels = new RecordingLevelData();
        }

        public RecorderLevelsMessage(IList<byte> data)
            : base(data)
        { }
        
        #endregion 

        #region Properties

        /// <summary>
        /// The dirty flag tracks only the replacement of the whole RecordingLevelData. Edits to the
        /// existing object's fields or to its LevelData list do not set it.
        /// </summary>
        public RecordingLevelData Levels
        {
            get { return levels; }
            set
            {
                if (levels != value)
                {
                    levels = value;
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
            stream.Write(levels);
            SetData(messageData);
        }

        /// <summary>
        /// Each parse creates a new RecordingLevelData, so any object a caller got from the Levels
        /// getter before parsing is not modified.
        /// </summary>
        protected override void ParseData()
        {
            levels = new RecordingLevelData();
            ProtocolStream stream = new ProtocolStream(data);
            stream.Read(levels);
        }
        #endregion 
    }

    #endregion

    #region Nested type: MessageTypes

    public class MessageTypes
    {
        #region Constants

        public const byte RecorderLevels = 1;

        #endregion 
    }

    #endregion

    #region Nested type: Service

    public class Service
    {
        #region Constants

        public const byte Number = 20;

        #endregion 
    }

    #endregion

    #region Nested type: MessageSwitch

    public class MessageSwitch : EVTEVO.IO.MessageSwitchBase, IRecordingLevelsClientEvents, IRecordingLevelsServerEvents
    {
        #region Events

        public event EventHandler<ProtocolMessageArgs<RecorderLevelsMessage>> RecorderLevelsEventReceived;
        
        #endregion 

        #region Methods

        /// <summary>
        /// Unknown type codes match no case and are ignored. A RecorderLevels message whose class
        /// is not Event is parsed and then dropped. For an Event, the original sender is passed to
        /// FireEvent along with the parsed message.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            switch (message.MessageType)
            {
                case MessageTypes.RecorderLevels:
                {
                    RecorderLevelsMessage messageData = new RecorderLevelsMessage(message.GetMessage());
                    if (message.Class == Classes.Event)
                    {
                        FireEvent(RecorderLevelsEventReceived, new ProtocolMessageArgs<RecorderLevelsMessage>(messageData), sender);
                    }
                    break;
                }
            }
        }
        #endregion 
    }

    #endregion
}
