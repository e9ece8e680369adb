/*
 * Turns raw incoming registration messages into typed events. HandleMessage switches on the
 * message's type byte, wraps the bytes from GetMessage in the matching typed message class, and
 * then raises an event only if the message's Class is one this type accepts: Request, Response or
 * Event. For AdditionalServices, SystemIPAddress and RemoveServices one type byte serves both
 * directions, and the same parsed object goes to a request or a response event depending on Class.
 * Subscribers attach to the events, and the sender given to HandleMessage is passed on with each
 * event. HandleMessage is virtual, so a subclass can replace or extend the routing.
 */
using System;
using EVTEVO.Protocol.Registration;

namespace EVTEVO.Protocol.Registration
{
	/// <summary>
	/// This class represents a message switch for incomming messages from a connected 
	/// server. It contains an event delegate for each possible event that can occur when
	/// a message is received.
	/// </summary>
	public class MessageSwitch : EVTEVO.IO.MessageSwitchBase, IRegistrationClientEvents, IRegistrationServerEvents
	{
		// Instantiate an EventHandler for each possible message type
		#region IRegistrationClientEvents Members

		public event EventHandler<ProtocolMessageArgs<RegisterRequestMessage>> RegisterRequestReceived;

		/// <summary>
		/// Raised only for a RegistrationAccepted whose Class is Response; the same type with any
		/// other Class is parsed and then dropped.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<RegistrationAcceptedMessage>> RegistrationAcceptedResponseReceived;

		public event EventHandler<ProtocolMessageArgs<ClientListRequestMessage>> ClientListRequestReceived;

		/// <summary>
		/// Fed by the ClientList type, not by ClientListRequest. Request and response here differ
		/// by type byte as well as by Class.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<ClientListMessage>> ClientListResponseReceived;

		/// <summary>
		/// This event and the next share one message class and one type byte; HandleMessage tells
		/// them apart by Class alone.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<AdditionalServicesMessage>> AdditionalServicesRequestReceived;

		public event EventHandler<ProtocolMessageArgs<AdditionalServicesMessage>> AdditionalServicesResponseReceived;

		/// <summary>
		/// ClientConnected and ClientDisconnected are only passed on when their Class is Event, not
		/// Request or Response.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<ClientConnectedMessage>> ClientConnectedEventReceived;

		public event EventHandler<ProtocolMessageArgs<ClientDisconnectedMessage>> ClientDisconnectedEventReceived;

		public event EventHandler<ProtocolMessageArgs<SystemIPAddressMessage>> SystemIPAddressRequestReceived;

		public event EventHandler<ProtocolMessageArgs<SystemIPAddressMessage>> SystemIPAddressResponseReceived;

		public event EventHandler<ProtocolMessageArgs<RemoveServicesMessage>> RemoveServicesRequestReceived;

		public event EventHandler<ProtocolMessageArgs<RemoveServicesMessage>> RemoveServicesResponseReceived;

		/// <summary>
		/// Unregistering uses two separate type values for request and response, unlike
		/// RemoveServices, which uses one type and splits on Class.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<UnregisterRequestMessage>> UnregisterRequestReceived;

		public event EventHandler<ProtocolMessageArgs<UnregisterResponseMessage>> UnregisterResponseReceived;

		/// <summary>
		/// TestConnection has only a request event; a TestConnection marked Response is parsed and
		/// ignored.
		/// </summary>
		public event EventHandler<ProtocolMessageArgs<TestConnectionMessage>> TestConnectionRequestReceived;

		#endregion
		// Send the incoming messages to their EventHandlers based on their MessageType
		// and Class
		#region IRegistrationClientEvents Members

		public virtual void HandleMessage(object sender, Message message)
		{
			// There is no default case, so a type byte not listed below is dropped with no event
			// and no error.
			switch (message.MessageType)
			{
				// Message identifiers are compared as bytes, so every MessageTypes value used here
				// must fit in a single byte.
				case (byte)MessageTypes.RegisterRequest:
					// The typed message is built from the full bytes before Class is checked, so
					// its constructor runs even when no event follows.
					RegisterRequestMessage regMessage = new RegisterRequestMessage(message.GetMessage());
					if (message.Class == Classes.Request)
						FireEvent(RegisterRequestReceived, new ProtocolMessageArgs<RegisterRequestMessage>(regMessage), sender);
					break;
				case (byte)MessageTypes.RegistrationAccepted:
					RegistrationAcceptedMessage ackMessage = new RegistrationAcceptedMessage(message.GetMessage());
					if (message.Class == Classes.Response)
						FireEvent(RegistrationAcceptedResponseReceived, new ProtocolMessageArgs<RegistrationAcceptedMessage>(ackMessage), sender);
					break;
				case (byte)MessageTypes.ClientListRequest:
					ClientListRequestMessage clientListRequestMessage = new ClientListRequestMessage(message.GetMessage());
					if (message.Class == Classes.Request)
						FireEvent(ClientListRequestReceived, new ProtocolMessageArgs<ClientListRequestMessage>(clientListRequestMessage), sender);
					break;
				case (byte)MessageTypes.ClientList:
					ClientListMessage clientListMessage = new ClientListMessage(message.GetMessage());
					if (message.Class == Classes.Response)
						FireEvent(ClientListResponseReceived, new ProtocolMessageArgs<ClientListMessage>(clientListMessage), sender);
					break;
				case (byte)MessageTypes.AdditionalServices:
					AdditionalServicesMessage servicesNeededMessage = new AdditionalServicesMessage(message.GetMessage());
					// These are two separate ifs rather than if/else, but Class holds a single
					// value, so at most one fires. For example, an AdditionalServices message with
					// Class Response skips the first test and raises
					// AdditionalServicesResponseReceived; with Class Event it raises neither.
					if (message.Class == Classes.Request)
						FireEvent(AdditionalServicesRequestReceived, new ProtocolMessageArgs<AdditionalServicesMessage>(servicesNeededMessage), sender);
					if (message.Class == Classes.Response)
						FireEvent(AdditionalServicesResponseReceived, new ProtocolMessageArgs<AdditionalServicesMessage>(servicesNeededMessage), sender);
					break;
				case (byte)MessageTypes.ClientConnected:
					ClientConnectedMessage clientConnectedMessage = new ClientConnectedMessage(message.GetMessage());
					if (message.Class == Classes.Event)
						FireEvent(ClientConnectedEventReceived, new ProtocolMessageArgs<ClientConnectedMessage>(clientConnectedMessage), sender);
					break;
				case (byte)MessageTypes.ClientDisconnected:
					ClientDisconnectedMessage clientDisconnectedMessage = new ClientDisconnectedMessage(message.GetMessage());
					if (message.Class == Classes.Event)
						FireEvent(ClientDisconnectedEventReceived, new ProtocolMessageArgs<ClientDisconnectedMessage>(clientDisconnectedMessage), sender);
					break;
				case (byte)MessageTypes.SystemIPAddress:
					SystemIPAddressMessage systemIPAddressMessage = new SystemIPAddressMessage(message.GetMessage());
					// A SystemIPAddress with Class Request raises only
					// SystemIPAddressRequestReceived, and the same bytes with Class Response raise
					// only the response event.
					if (message.Class == Classes.Request)
						FireEvent(SystemIPAddressRequestReceived, new ProtocolMessageArgs<SystemIPAddressMessage>(systemIPAddressMessage), sender);
					if (message.Class == Classes.Response)
						FireEvent(SystemIPAddressResponseReceived, new ProtocolMessageArgs<SystemIPAddressMessage>(systemIPAddressMessage), sender);
					break;
				case (byte)MessageTypes.RemoveServices:
					RemoveServicesMessage removeServicesMessage = new RemoveServicesMessage(message.GetMessage());
					// RemoveServices follows the same pattern: one parsed RemoveServicesMessage,
					// with Class choosing between the request and the response event.
					if (message.Class == Classes.Request)
						FireEvent(RemoveServicesRequestReceived, new ProtocolMessageArgs<RemoveServicesMessage>(removeServicesMessage), sender);
					if (message.Class == Classes.Response)
						FireEvent(RemoveServicesResponseReceived, new ProtocolMessageArgs<RemoveServicesMessage>(removeServicesMessage), sender);
					break;
				case (byte)MessageTypes.UnregisterRequest:
					UnregisterRequestMessage unregReqMessage = new UnregisterRequestMessage(message.GetMessage());
					if (message.Class == Classes.Request)
						FireEvent(UnregisterRequestReceived, new ProtocolMessageArgs<UnregisterRequestMessage>(unregReqMessage), sender);
					break;
				case (byte)MessageTypes.UnregisterResponse:
					UnregisterResponseMessage unregRespMessage = new UnregisterResponseMessage(message.GetMessage());
					// Only Class Response is passed on; an UnregisterResponse marked Request is
					// parsed and dropped.
					if (message.Class == Classes.Response)
						FireEvent(UnregisterResponseReceived, new ProtocolMessageArgs<UnregisterResponseMessage>(unregRespMessage), sender);
					break;
				case (byte)MessageTypes.TestConnection:
					TestConnectionMessage testConnMessage = new TestConnectionMessage(message.GetMessage());
					// Only a TestConnection whose Class is Request reaches subscribers, together
					// with the original sender.
					if (message.Class == Classes.Request)
						FireEvent(TestConnectionRequestReceived, new ProtocolMessageArgs<TestConnectionMessage>(testConnMessage), sender);
					break;
			}
		}

		#endregion
	}
}
