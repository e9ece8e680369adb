/*
 * Turns each incoming generic Message into a typed protocol message and raises the matching .NET
 * event. HandleMessage first chooses a message type by MessageType and builds that type from the
 * bytes returned by GetMessage. It then chooses which event to raise by the message's Class, which
 * is Request, Response, Command or Event. Any Class not listed for a given type is dropped after
 * parsing, and nothing is raised for it. The event is raised through the inherited FireEvent, with
 * the original sender passed along. One instance can be wired to either end of a session, since it
 * implements both the client and the server event interfaces.
 */
using System;
using System.Collections.Generic;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Session
{
	/// <summary>
	/// Holds no state of its own besides the event handler lists, so HandleMessage keeps nothing
	/// between calls and every message is handled on its own.
	/// </summary>
	public class MessageSwitch : MessageSwitchBase, ISessionClientEvents, ISessionServerEvents
	{
		/// <summary>
		/// Only a StatusRequest message with Class Request raises this event. A status request with
		/// any other class is parsed and then discarded.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<StatusRequestMessage>> StatusRequestReceived;
		/// <summary>
		/// Status messages arrive under two classes that share one payload type. Response raises
		/// this event and Event raises the next, so a subscriber listens to one or both.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusResponseReceived;
		public event EventHandler<ProtocolMessageArgs<StatusMessage>> StatusEventReceived;

		/// <summary>
		/// Session-control types (load, start, stop, pause, resume, private mode) each have a
		/// Command event and an Event event. Which one fires depends only on message.Class.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<LoadSessionMessage>> LoadSessionCommandReceived;
		public event EventHandler<ProtocolMessageArgs<LoadSessionMessage>> LoadSessionEventReceived;

		public event EventHandler<ProtocolMessageArgs<StartSessionMessage>> StartSessionCommandReceived;
		public event EventHandler<ProtocolMessageArgs<StartSessionMessage>> StartSessionEventReceived;
		public event EventHandler<ProtocolMessageArgs<StopSessionMessage>> StopSessionCommandReceived;
		public event EventHandler<ProtocolMessageArgs<StopSessionMessage>> StopSessionEventReceived;
		public event EventHandler<ProtocolMessageArgs<PauseSessionMessage>> PauseSessionCommandReceived;
		public event EventHandler<ProtocolMessageArgs<PauseSessionMessage>> PauseSessionEventReceived;
		public event EventHandler<ProtocolMessageArgs<ResumeSessionMessage>> ResumeSessionCommandReceived;
		public event EventHandler<ProtocolMessageArgs<ResumeSessionMessage>> ResumeSessionEventReceived;
		public event EventHandler<ProtocolMessageArgs<SetPrivateModeMessage>> SetPrivateModeCommandReceived;
		public event EventHandler<ProtocolMessageArgs<SetPrivateModeMessage>> SetPrivateModeEventReceived;

		/// <summary>
		/// The four session error types below are raised only for Class Event. The same holds for
		/// the availability warning, override and suppression types.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<SessionStartErrorMessage>> SessionStartErrorEventReceived;

		public event EventHandler<ProtocolMessageArgs<SessionStopErrorMessage>> SessionStopErrorEventReceived;

		public event EventHandler<ProtocolMessageArgs<SessionLoadErrorMessage>> SessionLoadErrorEventReceived;

		public event EventHandler<ProtocolMessageArgs<SessionGeneralErrorMessage>> SessionGeneralErrorEventReceived;
		public event EventHandler<ProtocolMessageArgs<RecordAvailabilityWarningMessage>> RecordAvailabilityWarningEventReceived;
		public event EventHandler<ProtocolMessageArgs<OverrideAvailabilityMessage>> OverrideAvailabilityEventReceived;
		public event EventHandler<ProtocolMessageArgs<SuppressAvailabilityWarningsMessage>> SuppressAvailabilityWarningsEventReceived;
		/// <summary>
		/// The availability-hours pair mirrors the status pair: the request fires only for Class
		/// Request and the response only for Class Response.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<AvailabilityHoursRequestMessage>> AvailabilityHoursRequestReceived;
		public event EventHandler<ProtocolMessageArgs<AvailabilityHoursResponseMessage>> AvailabilityHoursResponseReceived;
		

		/// <summary>
		/// Being virtual lets a subclass add or replace message types while reusing this routing.
		/// The sender argument is not inspected here; it is handed unchanged to FireEvent for
		/// whichever event is chosen.
		/// </summary>
		public virtual void HandleMessage(object sender, Message message)
		{
            // A MessageType with no case below falls through the switch silently. Nothing is
            // parsed, nothing is raised and no exception comes from the switch itself.
            switch (message.MessageType)
            {
                    // 1 - Status Request
				case (MessageTypes.StatusRequest):
					// The typed message is built before the class is checked, so the payload is
					// parsed even when no event ends up fired. The result of GetMessage is cast to
					// IList<byte>, and the cast throws at run time if it is not one. Any exception
					// from the cast or a message constructor is not caught here and leaves
					// HandleMessage.
					StatusRequestMessage Request = new StatusRequestMessage((IList<byte>)message.GetMessage());
					// Only Request is acted on for this type. For example, a StatusRequest
					// arriving with Class Event is parsed into Request and then ignored.
					switch (message.Class)
					{
						case (Classes.Request):
							FireEvent(StatusRequestReceived, new ProtocolMessageArgs<StatusRequestMessage>(Request), sender);
							break;
					}
					break;

                    // 2 - Status
				case (MessageTypes.Status):
					// Each local gets its own name (Request, Status, LoadSession, and so on)
					// because every case section of a C# switch shares one declaration space.
					// Reusing a name in another case would not compile.
					StatusMessage Status = new StatusMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						// Worked case: MessageType Status with Class Response builds one
						// StatusMessage and raises StatusResponseReceived. The same bytes with
						// Class Command build the same object but raise nothing.
						case (Classes.Response):
							FireEvent(StatusResponseReceived, new ProtocolMessageArgs<StatusMessage>(Status), sender);
							break;
						case (Classes.Event):
							FireEvent(StatusEventReceived, new ProtocolMessageArgs<StatusMessage>(Status), sender);
							break;
					}
					break;

                    // 3 - Load Session
				case (MessageTypes.LoadSession):
					// Commands and events carry the same LoadSessionMessage type, so a handler can
					// read the payload the same way whichever direction it came from.
					LoadSessionMessage LoadSession = new LoadSessionMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Command):
							FireEvent(LoadSessionCommandReceived, new ProtocolMessageArgs<LoadSessionMessage>(LoadSession), sender);
							break;
						case (Classes.Event):
							FireEvent(LoadSessionEventReceived, new ProtocolMessageArgs<LoadSessionMessage>(LoadSession), sender);
							break;
					}
					break;

                    // 4 - Start Session
				case (MessageTypes.StartSession):
					// Start, stop, pause and resume follow the load pattern exactly: parse once,
					// then pick the Command or Event handler list.
					StartSessionMessage StartSession = new StartSessionMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Command):
							FireEvent(StartSessionCommandReceived, new ProtocolMessageArgs<StartSessionMessage>(StartSession), sender);
							break;
						case (Classes.Event):
							FireEvent(StartSessionEventReceived, new ProtocolMessageArgs<StartSessionMessage>(StartSession), sender);
							break;
					}
					break;

                    // 5 - Stop Session
				case (MessageTypes.StopSession):
					StopSessionMessage StopSession = new StopSessionMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Command):
							FireEvent(StopSessionCommandReceived, new ProtocolMessageArgs<StopSessionMessage>(StopSession), sender);
							break;
						case (Classes.Event):
							FireEvent(StopSessionEventReceived, new ProtocolMessageArgs<StopSessionMessage>(StopSession), sender);
							break;
					}
					break;

                    // 6 - Pause Session
				case (MessageTypes.PauseSession):
					PauseSessionMessage PauseSession = new PauseSessionMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Command):
							FireEvent(PauseSessionCommandReceived, new ProtocolMessageArgs<PauseSessionMessage>(PauseSession), sender);
							break;
						case (Classes.Event):
							FireEvent(PauseSessionEventReceived, new ProtocolMessageArgs<PauseSessionMessage>(PauseSession), sender);
							break;
					}
					break;

                    // 7 - Resume Session
				case (MessageTypes.ResumeSession):
					ResumeSessionMessage ResumeSession = new ResumeSessionMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Command):
							FireEvent(ResumeSessionCommandReceived, new ProtocolMessageArgs<ResumeSessionMessage>(ResumeSession), sender);
							break;
						case (Classes.Event):
							FireEvent(ResumeSessionEventReceived, new ProtocolMessageArgs<ResumeSessionMessage>(ResumeSession), sender);
							break;
					}
					break;

                    // 8 - Set Private Mode
                case (MessageTypes.SetPrivateMode):
                    // Same Command/Event split as the other session-control cases, although the
                    // indentation differs here.
                    SetPrivateModeMessage SetPrivateMode = new SetPrivateModeMessage((IList<byte>)message.GetMessage());
                    switch (message.Class)
                    {
                        case (Classes.Command):
                            FireEvent(SetPrivateModeCommandReceived, new ProtocolMessageArgs<SetPrivateModeMessage>(SetPrivateMode), sender);
                            break;
                        case (Classes.Event):
                            FireEvent(SetPrivateModeEventReceived, new ProtocolMessageArgs<SetPrivateModeMessage>(SetPrivateMode), sender);
                            break;
                    }
                    break;

                    // 9 - Session Start Error
				case (MessageTypes.SessionStartError):
					// Error types accept only Class Event. A Command, Request or Response of this
					// type is parsed and then dropped without notice.
					SessionStartErrorMessage SessionStartErrorEvent = new SessionStartErrorMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Event):
							FireEvent(SessionStartErrorEventReceived, new ProtocolMessageArgs<SessionStartErrorMessage>(SessionStartErrorEvent), sender);
							break;
					}
					break;

                    // 10 - Session Stop Error
				case (MessageTypes.SessionStopError):
					// Stop errors use the same single-class rule as start errors.
					SessionStopErrorMessage SessionStopErrorEvent = new SessionStopErrorMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Event):
							FireEvent(SessionStopErrorEventReceived, new ProtocolMessageArgs<SessionStopErrorMessage>(SessionStopErrorEvent), sender);
							break;
					}
					break;

                    // 11 - Session Load Error
				case (MessageTypes.SessionLoadError):
					// Load errors use the same single-class rule.
					SessionLoadErrorMessage SessionLoadErrorEvent = new SessionLoadErrorMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Event):
							FireEvent(SessionLoadErrorEventReceived, new ProtocolMessageArgs<SessionLoadErrorMessage>(SessionLoadErrorEvent), sender);
							break;
					}
					break;

                    // 12 - Session General Error
				case (MessageTypes.SessionGeneralError):
					// General session errors use the same single-class rule.
					SessionGeneralErrorMessage SessionGeneralErrorEvent = new SessionGeneralErrorMessage((IList<byte>)message.GetMessage());
					switch (message.Class)
					{
						case (Classes.Event):
							FireEvent(SessionGeneralErrorEventReceived, new ProtocolMessageArgs<SessionGeneralErrorMessage>(SessionGeneralErrorEvent), sender);
							break;
					}
					break;

                    // 13 - Record Availability Warning
                    case (MessageTypes.RecordAvailabilityWarning):
                    // The availability warning is accepted only as an Event.
                    RecordAvailabilityWarningMessage Warning = new RecordAvailabilityWarningMessage((IList<byte>)message.GetMessage());
                    switch(message.Class)
                    {
                        case(Classes.Event):
                            FireEvent(RecordAvailabilityWarningEventReceived, new ProtocolMessageArgs<RecordAvailabilityWarningMessage>(Warning), sender);
                            break;
                    }
                    break;

                    // 14 - Record Overridden.
                    case (MessageTypes.OverrideAvailability):
                        // The override message is also accepted only as an Event, even though its
                        // type name reads like an action. Any other class is discarded after
                        // parsing.
                        OverrideAvailabilityMessage Overridden = new OverrideAvailabilityMessage((IList<byte>)message.GetMessage());
                        switch(message.Class)
                        {
                            case(Classes.Event):
                                FireEvent(OverrideAvailabilityEventReceived, new ProtocolMessageArgs<OverrideAvailabilityMessage>(Overridden), sender);
                                break;
                        }
                        break;

                    // 15 - Record Availability Warning Suppression
                    case (MessageTypes.SuppressAvailabilityWarnings):
                        // The suppression message follows the same single-Event rule as the
                        // warning and override messages.
                        SuppressAvailabilityWarningsMessage Suppressed = new SuppressAvailabilityWarningsMessage((IList<byte>)message.GetMessage());
                        switch(message.Class)
                        {
                            case(Classes.Event):
                                FireEvent(SuppressAvailabilityWarningsEventReceived, new ProtocolMessageArgs<SuppressAvailabilityWarningsMessage>(Suppressed), sender);
                                break;
                        }
                        break;

                    // 16 - Availability Hours Request
                    case (MessageTypes.AvailabilityHoursRequest):
                        // Only Request is honoured for this type, matching the StatusRequest case.
                        AvailabilityHoursRequestMessage HoursRequest = new AvailabilityHoursRequestMessage((IList<byte>)message.GetMessage());
                        switch(message.Class)
                        {
                            case(Classes.Request):
                                FireEvent(AvailabilityHoursRequestReceived, new ProtocolMessageArgs<AvailabilityHoursRequestMessage>(HoursRequest), sender);
                                break;
                        }
                        break;

                    // 17 - Availability Hours Response
                    case (MessageTypes.AvailabilityHoursResponse):
                        // The local is named Response, which is distinct from Request at the top
                        // of the switch. That keeps it valid within the shared switch scope.
                        AvailabilityHoursResponseMessage Response = new AvailabilityHoursResponseMessage((IList<byte>)message.GetMessage());
                        switch(message.Class)
                        {
                            // Only Response raises this event; the hours response has no Event
                            // form here.
                            case(Classes.Response):
                                FireEvent(AvailabilityHoursResponseReceived, new ProtocolMessageArgs<AvailabilityHoursResponseMessage>(Response), sender);
                                break;
                        }
                        // The break ends the last section; C# requires every non-empty section to
                        // end this way, so removing it would not compile.
                        break;
            }
		}
	}
}
