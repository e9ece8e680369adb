/*
 * Turns incoming recording-service messages into their typed classes and raises the matching
 * event. HandleMessage switches on the message's type byte and builds the typed object from
 * message.GetMessage(). It then checks the message class and passes the matching event, the
 * wrapped message and the original sender to FireEvent. Each type code is accepted only with
 * certain classes; a message whose class does not fit is built, but no event is raised for it.
 * Type codes that have no case are ignored without error.
 */
using System;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Recording
{
    public class MessageSwitch : MessageSwitchBase, IRecordingClientEvents, IRecordingServerEvents
    {
        #region IRecordingClientEvents Members

        /// <summary>
        /// Each event matches one pair of type code and class that HandleMessage accepts;
        /// RecordStatusMessage feeds two of these events.
        /// </summary>
        public event EventHandler<ProtocolMessageArgs<RecordStatusRequestMessage>> RecordStatusRequestReceived;
        public event EventHandler<ProtocolMessageArgs<RecordStatusMessage>> RecordStatusEventReceived;
        public event EventHandler<ProtocolMessageArgs<RecordStatusMessage>> RecordStatusResponseReceived;
        public event EventHandler<ProtocolMessageArgs<StartRecordMessage>> StartRecordCommandReceived;
        public event EventHandler<ProtocolMessageArgs<StartRecordWithAttributesMessage>> StartRecordWithAttributesCommandReceived;
        public event EventHandler<ProtocolMessageArgs<StopRecordMessage>> StopRecordCommandReceived;
        public event EventHandler<ProtocolMessageArgs<NewFileMessage>> NewFileCommandReceived;
        public event EventHandler<ProtocolMessageArgs<ErrorMessage>> ErrorEventReceived;
        public event EventHandler<ProtocolMessageArgs<FileStartedMessage>> FileStartedEventReceived;
        public event EventHandler<ProtocolMessageArgs<FileCompletedMessage>> FileCompletedEventReceived;
        public event EventHandler<ProtocolMessageArgs<WarningMessage>> WarningEventReceived;
        #endregion

        #region IRecordingServerEvents Members

        /// <summary>
        /// Only the type byte and the class are inspected; the service number of the message is not
        /// checked here.
        /// </summary>
        public virtual void HandleMessage(object sender, Message message)
        {
            // The case labels repeat the values in MessageTypes, for example 0x07 is
            // MessageTypes.Error; changing a constant there does not change this switch.
            switch (message.MessageType)
            {
                case 0x01:
                    {
                        // The typed message is built before the class check, so its construction
                        // runs even when no event is raised.
                        RecordStatusRequestMessage msg = new RecordStatusRequestMessage(message.GetMessage());
                        if (message.Class == Classes.Request)
                        {
                            FireEvent(RecordStatusRequestReceived, new ProtocolMessageArgs<RecordStatusRequestMessage>(msg), sender);
                        }
                    } break;
                case 0x02:
                    {
                        // The RecordStatus type arrives either as an Event or as a Response, and
                        // the class decides which event fires. For example, a Response goes only
                        // to RecordStatusResponseReceived, and a Request with this type raises
                        // nothing.
                        RecordStatusMessage msg = new RecordStatusMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                        {
                            FireEvent(RecordStatusEventReceived, new ProtocolMessageArgs<RecordStatusMessage>(msg), sender);
                        }
                        if (message.Class == Classes.Response)
                        {
                            FireEvent(RecordStatusResponseReceived, new ProtocolMessageArgs<RecordStatusMessage>(msg), sender);
                        }
                    } break;
                // Types 0x03 to 0x06 are commands and are dispatched only when the class is
                // Command.
                case 0x03:
                    {
                        StartRecordMessage msg = new StartRecordMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                        {
                            FireEvent(StartRecordCommandReceived, new ProtocolMessageArgs<StartRecordMessage>(msg), sender);
                        }
                    } break;
                case 0x04:
                    {
                        StartRecordWithAttributesMessage msg = new StartRecordWithAttributesMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                        {
                            FireEvent(StartRecordWithAttributesCommandReceived, new ProtocolMessageArgs<StartRecordWithAttributesMessage>(msg), sender);
                        }
                    } break;
                case 0x05:
                    {
                        StopRecordMessage msg = new StopRecordMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                        {
                            FireEvent(StopRecordCommandReceived, new ProtocolMessageArgs<StopRecordMessage>(msg), sender);
                        }
                    } break;
                case 0x06:
                    {
                        NewFileMessage msg = new NewFileMessage(message.GetMessage());
                        if (message.Class == Classes.Command)
                        {
                            FireEvent(NewFileCommandReceived, new ProtocolMessageArgs<NewFileMessage>(msg), sender);
                        }
                    } break;
                // Types 0x07 to 0x0A are dispatched only as Events; a Warning that arrives with
                // class Request, for instance, is dropped without notice.
                case 0x07:
                    {
                        ErrorMessage msg = new ErrorMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                        {
                            FireEvent(ErrorEventReceived, new ProtocolMessageArgs<ErrorMessage>(msg), sender);
                        }
                    } break;
                case 0x08:
                    {
                        FileStartedMessage msg = new FileStartedMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                        {
                            FireEvent(FileStartedEventReceived, new ProtocolMessageArgs<FileStartedMessage>(msg), sender);
                        }
                    } break;
                case 0x09:
                    {
                        FileCompletedMessage msg = new FileCompletedMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                        {
                            FireEvent(FileCompletedEventReceived, new ProtocolMessageArgs<FileCompletedMessage>(msg), sender);
                        }
                    } break;
                case 0x0A:
                    {
                        WarningMessage msg = new WarningMessage(message.GetMessage());
                        if (message.Class == Classes.Event)
                        {
                            FireEvent(WarningEventReceived, new ProtocolMessageArgs<WarningMessage>(msg), sender);
                        }
                    } break;
            }
        }
        #endregion
    }

}
