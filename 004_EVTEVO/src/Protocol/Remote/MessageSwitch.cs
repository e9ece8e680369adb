/*
 * HandleMessage takes a parsed Message and its sender and selects a case by MessageType, then
 * checks the message class. It builds the typed message from message.GetMessage() and raises the
 * matching event through the inherited FireEvent, passing on the original sender. Because it
 * implements both the client and the server event interfaces, one switch can serve either side.
 */
using System;
using EVTEVO.IO;

namespace EVTEVO.Protocol.Remote
{
	/// <summary>
	/// Turns incoming remote messages into typed events. Each message type is accepted with one
	/// class only; other types are ignored.
	/// </summary>
	public class MessageSwitch : MessageSwitchBase, IRemoteClientEvents, IRemoteServerEvents
	{
		/// <summary>
		/// These four are the client-side events, for replies and button events coming from a
		/// remote.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<RemoteInfoMessage>> RemoteInfoResponseReceived;
		public event EventHandler<ProtocolMessageArgs<RequestButtonEventsResponseMessage>> RequestButtonEventsResponseReceived;
		public event EventHandler<ProtocolMessageArgs<ButtonEventMessage>> ButtonEventReceived;
		public event EventHandler<ProtocolMessageArgs<SetIndicatorsResponseMessage>> SetIndicatorsResponseReceived;

		public event EventHandler<ProtocolMessageArgs<RequestRemoteInfoMessage>> RequestRemoteInfoRequestReceived;
		public event EventHandler<ProtocolMessageArgs<RequestRemoteCapabilitiesMessage>> RequestRemoteCapabilitiesRequestReceived;
		/// <summary>
		/// Raised for RemoteCapabilities messages of class Response; see the matching case below.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<RemoteCapabilitiesMessage>> RemoteCapabilitiesRequestReceived;
		public event EventHandler<ProtocolMessageArgs<RequestButtonEventsMessage>> RequestButtonEventsRequestReceived;
		public event EventHandler<ProtocolMessageArgs<SetIndicatorsMessage>> SetIndicatorsRequestReceived;
		public event EventHandler<ProtocolMessageArgs<KeepAliveMessage>> KeepAliveRequestReceived;

		/// <summary>
		/// Virtual, so a subclass can add message types or change the class checks. A message whose
		/// class does not match its case is dropped without notice, as is any MessageType not
		/// listed.
		/// </summary>
		public virtual void HandleMessage(object sender, Message message)
		{
			switch (message.MessageType)
			{
				case MessageTypes.RequestRemoteInfo:
					// The payload is parsed into the typed message only after the class check
					// passes, so a mismatched message is never parsed.
					if (message.Class == Classes.Request) FireEvent(RequestRemoteInfoRequestReceived, new ProtocolMessageArgs<RequestRemoteInfoMessage>(new RequestRemoteInfoMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.RemoteInfo:
					if (message.Class == Classes.Response) FireEvent(RemoteInfoResponseReceived, new ProtocolMessageArgs<RemoteInfoMessage>(new RemoteInfoMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.RequestRemoteCapabilities:
					if (message.Class == Classes.Request) FireEvent(RequestRemoteCapabilitiesRequestReceived, new ProtocolMessageArgs<RequestRemoteCapabilitiesMessage>(new RequestRemoteCapabilitiesMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.RemoteCapabilities:
					if (message.Class == Classes.Response) FireEvent(RemoteCapabilitiesRequestReceived, new ProtocolMessageArgs<RemoteCapabilitiesMessage>(new RemoteCapabilitiesMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.RequestButtonEvents:
					if (message.Class == Classes.Request) FireEvent(RequestButtonEventsRequestReceived, new ProtocolMessageArgs<RequestButtonEventsMessage>(new RequestButtonEventsMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.RequestButtonEventsResponse:
					if (message.Class == Classes.Response) FireEvent(RequestButtonEventsResponseReceived, new ProtocolMessageArgs<RequestButtonEventsResponseMessage>(new RequestButtonEventsResponseMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.ButtonEvent:
					// ButtonEvent is the only case that accepts class Event.
					if (message.Class == Classes.Event) FireEvent(ButtonEventReceived, new ProtocolMessageArgs<ButtonEventMessage>(new ButtonEventMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.SetIndicators:
					if (message.Class == Classes.Request) FireEvent(SetIndicatorsRequestReceived, new ProtocolMessageArgs<SetIndicatorsMessage>(new SetIndicatorsMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.SetIndicatorsResponse:
					if (message.Class == Classes.Response) FireEvent(SetIndicatorsResponseReceived, new ProtocolMessageArgs<SetIndicatorsResponseMessage>(new SetIndicatorsResponseMessage(message.GetMessage())), sender);
					break;
				case MessageTypes.KeepAlive:
					// Like every case, this only raises an event; any reply is left to the
					// subscriber.
					if (message.Class == Classes.Request) FireEvent(KeepAliveRequestReceived, new ProtocolMessageArgs<KeepAliveMessage>(new KeepAliveMessage(message.GetMessage())), sender);
					break;
			}
		}
	}
}
