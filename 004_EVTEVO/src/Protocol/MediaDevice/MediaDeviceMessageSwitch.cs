/*
 * Turns raw MEDIA protocol messages into typed .NET events. HandleMessage reads the numeric
 * MessageType (1 to 16) and wraps the payload from GetMessage in the matching message class. It
 * then raises the event chosen by the message's Class (Command, Event, Request or Response)
 * through FireEvent from MessageSwitchBase, passing the original sender along. A client-side and a
 * server-side interface declare the same event set, split into partial blocks per message type.
 * MessageSwitch implements both with one set of public events, and declares no state besides those
 * events.
 */
#pragma warning disable 219
#pragma warning restore 219
using System;
using System.IO.Ports;
using System.Net.Sockets;
using EVTEVO.IO;
using EVTEVO;
using EVTEVO.Protocol.MediaDevice;

namespace EVTEVO.Protocol.MediaDevice
{
	#region Event interfaces
    
    
    
    // message MediaLoadMediaMessage of type 1
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// Each message type gets one event per message class it can arrive as. Type 1 arrives as
        /// Command or Event, and HandleMessage raises LoadMediaCommandReceived or
        /// LoadMediaEventReceived from the same parsed LoadMediaMessage, depending on that class.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<LoadMediaMessage>> LoadMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<LoadMediaMessage>> LoadMediaEventReceived;
    }
    
    
    // message MediaPlayMediaMessage of type 2
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// Type 2 keeps the same Command/Event pair. A PlayMedia message of any other class is
        /// parsed by HandleMessage but raises nothing, because no Request or Response member exists
        /// for it.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<PlayMediaMessage>> PlayMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<PlayMediaMessage>> PlayMediaEventReceived;
    }
    
    
    // message MediaPauseMediaMessage of type 3
    public partial interface IMediaDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<PauseMediaMessage>> PauseMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<PauseMediaMessage>> PauseMediaEventReceived;
    }
    
    
    // message MediaSeekMessage of type 4
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// Seek (type 4) and SeekToTimeStamp (type 5) are separate message types with separate
        /// events and payload classes, so a handler on one never receives the other.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<SeekMessage>> SeekCommandReceived;
        event EventHandler<ProtocolMessageArgs<SeekMessage>> SeekEventReceived;
    }
    
    
    // message MediaSeekToTimeStampMediaMessage of type 5
    public partial interface IMediaDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<SeekToTimeStampMessage>> SeekToTimeStampCommandReceived;
        event EventHandler<ProtocolMessageArgs<SeekToTimeStampMessage>> SeekToTimeStampEventReceived;
    }
    
    
    // message MediaRewindMessage of type 6
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// Rewind (type 6) has Command and Event members, while MediaRewound (type 11) is a
        /// different type with only an Event member. Each has its own events.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<RewindMessage>> RewindCommandReceived;
        event EventHandler<ProtocolMessageArgs<RewindMessage>> RewindEventReceived;
    }
    
    
    // message MediaFastForwardMediaMessage of type 7
    public partial interface IMediaDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<FastForwardMessage>> FastForwardCommandReceived;
        event EventHandler<ProtocolMessageArgs<FastForwardMessage>> FastForwardEventReceived;
    }
    
    
    // message MediaCloseMediaMessage of type 8
    public partial interface IMediaDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<CloseMediaMessage>> CloseMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<CloseMediaMessage>> CloseMediaEventReceived;
    }
    
    
    // message MediaMediaEndedMessage of type 9
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// MediaEnded (type 9) has only an Event member. HandleMessage parses a type 9 message of
        /// any class, but raises MediaEndedEventReceived only when the class is Classes.Event.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MediaEndedMessage>> MediaEndedEventReceived;
    }
    
    
    // message MediaVolumeMessage of type 10
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// Volume (type 10) is one of the two types that use all four classes. The four events
        /// share VolumeMessage as payload and differ only in which Class value selected them.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeCommandReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeEventReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeRequestReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeResponseReceived;
    }
    
    
    // message MediaMediaRewoundMessage of type 11
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// Type 11 is Event-only, like type 9, so a MediaRewound message of any other class is
        /// dropped after parsing.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MediaRewoundMessage>> MediaRewoundEventReceived;
    }
    
    
    // message MediaShowMessageMessage of type 12
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// ShowMessage (type 12) is the only command-only type. An incoming type 12 message of any
        /// other class is parsed and then discarded.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ShowMessageMessage>> ShowMessageCommandReceived;
    }
    
    
    // message MediaCreateNewFileMessage of type 13
    public partial interface IMediaDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<CreateNewFileMessage>> CreateNewFileCommandReceived;
        event EventHandler<ProtocolMessageArgs<CreateNewFileMessage>> CreateNewFileEventReceived;
    }
    
    
    // message MediaStepBackMessage of type 14
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// StepBack (type 14) and StepForward (type 15) are two distinct types, each with its own
        /// Command/Event pair.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<StepBackMessage>> StepBackCommandReceived;
        event EventHandler<ProtocolMessageArgs<StepBackMessage>> StepBackEventReceived;
    }
    
    
    // message MediaStepForwardMessage of type 15
    public partial interface IMediaDeviceClientEvents
    {
        event EventHandler<ProtocolMessageArgs<StepForwardMessage>> StepForwardCommandReceived;
        event EventHandler<ProtocolMessageArgs<StepForwardMessage>> StepForwardEventReceived;
    }
    
    
    // message MediaCurrentStateMessage of type 16
    public partial interface IMediaDeviceClientEvents
    {
        /// <summary>
        /// CurrentState (type 16) is the other four-class type. Request and Response are raised on
        /// separate events even though both carry a CurrentStateMessage.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateCommandReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateEventReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateRequestReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateResponseReceived;
    }
    
    
    // message MediaLoadMediaMessage of type 1
    public partial interface IMediaDeviceServerEvents
    {
        /// <summary>
        /// The server-side interface repeats the client-side event set member for member.
        /// MessageSwitch declares each event once as public, and that one event implicitly
        /// implements the same-named member of both interfaces. Raising it therefore reaches
        /// handlers added through either interface.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<LoadMediaMessage>> LoadMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<LoadMediaMessage>> LoadMediaEventReceived;
    }
    
    
    // message MediaPlayMediaMessage of type 2
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<PlayMediaMessage>> PlayMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<PlayMediaMessage>> PlayMediaEventReceived;
    }
    
    
    // message MediaPauseMediaMessage of type 3
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<PauseMediaMessage>> PauseMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<PauseMediaMessage>> PauseMediaEventReceived;
    }
    
    
    // message MediaSeekMessage of type 4
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<SeekMessage>> SeekCommandReceived;
        event EventHandler<ProtocolMessageArgs<SeekMessage>> SeekEventReceived;
    }
    
    
    // message MediaSeekToTimeStampMediaMessage of type 5
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<SeekToTimeStampMessage>> SeekToTimeStampCommandReceived;
        event EventHandler<ProtocolMessageArgs<SeekToTimeStampMessage>> SeekToTimeStampEventReceived;
    }
    
    
    // message MediaRewindMessage of type 6
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<RewindMessage>> RewindCommandReceived;
        event EventHandler<ProtocolMessageArgs<RewindMessage>> RewindEventReceived;
    }
    
    
    // message MediaFastForwardMediaMessage of type 7
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<FastForwardMessage>> FastForwardCommandReceived;
        event EventHandler<ProtocolMessageArgs<FastForwardMessage>> FastForwardEventReceived;
    }
    
    
    // message MediaCloseMediaMessage of type 8
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<CloseMediaMessage>> CloseMediaCommandReceived;
        event EventHandler<ProtocolMessageArgs<CloseMediaMessage>> CloseMediaEventReceived;
    }
    
    
    // message MediaMediaEndedMessage of type 9
    public partial interface IMediaDeviceServerEvents
    {
        /// <summary>
        /// As on the client side, type 9 is Event-only here, so this interface also has a single
        /// MediaEnded member.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<MediaEndedMessage>> MediaEndedEventReceived;
    }
    
    
    // message MediaVolumeMessage of type 10
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeCommandReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeEventReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeRequestReceived;
        event EventHandler<ProtocolMessageArgs<VolumeMessage>> VolumeResponseReceived;
    }
    
    
    // message MediaMediaRewoundMessage of type 11
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<MediaRewoundMessage>> MediaRewoundEventReceived;
    }
    
    
    // message MediaShowMessageMessage of type 12
    public partial interface IMediaDeviceServerEvents
    {
        /// <summary>
        /// ShowMessage is Command-only on the server side too, matching case 12 in HandleMessage.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<ShowMessageMessage>> ShowMessageCommandReceived;
    }
    
    
    // message MediaCreateNewFileMessage of type 13
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<CreateNewFileMessage>> CreateNewFileCommandReceived;
        event EventHandler<ProtocolMessageArgs<CreateNewFileMessage>> CreateNewFileEventReceived;
    }
    
    
    // message MediaStepBackMessage of type 14
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<StepBackMessage>> StepBackCommandReceived;
        event EventHandler<ProtocolMessageArgs<StepBackMessage>> StepBackEventReceived;
    }
    
    
    // message MediaStepForwardMessage of type 15
    public partial interface IMediaDeviceServerEvents
    {
        event EventHandler<ProtocolMessageArgs<StepForwardMessage>> StepForwardCommandReceived;
        event EventHandler<ProtocolMessageArgs<StepForwardMessage>> StepForwardEventReceived;
    }
    
    
    // message MediaCurrentStateMessage of type 16
    public partial interface IMediaDeviceServerEvents
    {
        /// <summary>
        /// Last server-side block. Types 1 to 16 are all declared on both interfaces, matching the
        /// sixteen cases in HandleMessage.
        /// </summary>
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateCommandReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateEventReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateRequestReceived;
        event EventHandler<ProtocolMessageArgs<CurrentStateMessage>> CurrentStateResponseReceived;
    }
    
    #endregion

	#region MessageSwitch

	/// <summary>
	///  MessageSwitch for protocol MEDIA
	/// </summary>
    /// <remarks>This file was generated. All manual changes to this file will be lost.</remarks>
	public class MessageSwitch : EVTEVO.IO.MessageSwitchBase, IMediaDeviceClientEvents, IMediaDeviceServerEvents
	{
		#region Members

		/// <summary>CommandReceived event for message type 1, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<LoadMediaMessage> > LoadMediaCommandReceived;
		/// <summary>EventReceived event for message type 1, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<LoadMediaMessage> > LoadMediaEventReceived;
		/// <summary>CommandReceived event for message type 2, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<PlayMediaMessage> > PlayMediaCommandReceived;
		/// <summary>EventReceived event for message type 2, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<PlayMediaMessage> > PlayMediaEventReceived;
		/// <summary>CommandReceived event for message type 3, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<PauseMediaMessage> > PauseMediaCommandReceived;
		/// <summary>EventReceived event for message type 3, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<PauseMediaMessage> > PauseMediaEventReceived;
		/// <summary>CommandReceived event for message type 4, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<SeekMessage> > SeekCommandReceived;
		/// <summary>EventReceived event for message type 4, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<SeekMessage> > SeekEventReceived;
		/// <summary>CommandReceived event for message type 5, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<SeekToTimeStampMessage> > SeekToTimeStampCommandReceived;
		/// <summary>EventReceived event for message type 5, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<SeekToTimeStampMessage> > SeekToTimeStampEventReceived;
		/// <summary>CommandReceived event for message type 6, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<RewindMessage> > RewindCommandReceived;
		/// <summary>EventReceived event for message type 6, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<RewindMessage> > RewindEventReceived;
		/// <summary>CommandReceived event for message type 7, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<FastForwardMessage> > FastForwardCommandReceived;
		/// <summary>EventReceived event for message type 7, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<FastForwardMessage> > FastForwardEventReceived;
		/// <summary>CommandReceived event for message type 8, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<CloseMediaMessage> > CloseMediaCommandReceived;
		/// <summary>EventReceived event for message type 8, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<CloseMediaMessage> > CloseMediaEventReceived;
		/// <summary>EventReceived event for message type 9, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<MediaEndedMessage> > MediaEndedEventReceived;
		/// <summary>CommandReceived event for message type 10, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<VolumeMessage> > VolumeCommandReceived;
		/// <summary>EventReceived event for message type 10, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<VolumeMessage> > VolumeEventReceived;
		/// <summary>RequestReceived event for message type 10, class Request</summary>
		public event EventHandler< ProtocolMessageArgs<VolumeMessage> > VolumeRequestReceived;
		/// <summary>ResponseReceived event for message type 10, class Response</summary>
		public event EventHandler< ProtocolMessageArgs<VolumeMessage> > VolumeResponseReceived;
		/// <summary>EventReceived event for message type 11, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<MediaRewoundMessage> > MediaRewoundEventReceived;
		/// <summary>CommandReceived event for message type 12, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<ShowMessageMessage> > ShowMessageCommandReceived;
		/// <summary>CommandReceived event for message type 13, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<CreateNewFileMessage> > CreateNewFileCommandReceived;
		/// <summary>EventReceived event for message type 13, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<CreateNewFileMessage> > CreateNewFileEventReceived;
		/// <summary>CommandReceived event for message type 14, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<StepBackMessage> > StepBackCommandReceived;
		/// <summary>EventReceived event for message type 14, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<StepBackMessage> > StepBackEventReceived;
		/// <summary>CommandReceived event for message type 15, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<StepForwardMessage> > StepForwardCommandReceived;
		/// <summary>EventReceived event for message type 15, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<StepForwardMessage> > StepForwardEventReceived;
		/// <summary>CommandReceived event for message type 16, class Command</summary>
		public event EventHandler< ProtocolMessageArgs<CurrentStateMessage> > CurrentStateCommandReceived;
		/// <summary>EventReceived event for message type 16, class Event</summary>
		public event EventHandler< ProtocolMessageArgs<CurrentStateMessage> > CurrentStateEventReceived;
		/// <summary>RequestReceived event for message type 16, class Request</summary>
		public event EventHandler< ProtocolMessageArgs<CurrentStateMessage> > CurrentStateRequestReceived;
		/// <summary>ResponseReceived event for message type 16, class Response</summary>
		public event EventHandler< ProtocolMessageArgs<CurrentStateMessage> > CurrentStateResponseReceived;
		#endregion

		#region Constructor
		#endregion

		/// <summary>Handles a MEDIA protocol message.</summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="message">EVTEVO.IO.Message to convert to a protocol message and handle.</param>
		public virtual void HandleMessage(object sender, Message message)
		{
			// Dispatch goes by MessageType first and Class second. A null message throws
			// NullReferenceException here. A type outside 1 to 16 matches no case and the switch
			// has no default, so nothing is parsed and no event is raised.
			switch(message.MessageType)
			{
			    // Example: MessageType 1 with Class Command builds a LoadMediaMessage and passes
			    // the first check, so LoadMediaCommandReceived fires. The Event check then fails,
			    // so only one event fires.
			    case 1:
			    {
			        // The typed message is built before any Class check, so it is constructed even
			        // when its class has no event for this type. If the constructor throws, the
			        // exception leaves HandleMessage and no event is raised.
			        LoadMediaMessage __1 = new LoadMediaMessage(message.GetMessage());
			        // The class checks are separate ifs rather than else-if. Each compares Class
			        // with a different member, so one message selects at most one event.
			        if( message.Class == Classes.Command ) 
			            FireEvent(LoadMediaCommandReceived, new ProtocolMessageArgs<LoadMediaMessage>(__1), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(LoadMediaEventReceived, new ProtocolMessageArgs<LoadMediaMessage>(__1), sender);
			        }
			        // The case block's brace closes before this break, but the break still ends
			        // case 1 because it sits in the same switch section.
			        break;
			    case 2:
			    {
			        // The same EVTEVO.IO.Message is passed to every handler through a fresh
			        // ProtocolMessageArgs, so handlers of one event see one shared typed instance.
			        PlayMediaMessage __2 = new PlayMediaMessage(message.GetMessage());
			        // Only Command and Event are handled for PlayMedia. A Request or Response of
			        // type 2 stops after parsing.
			        if( message.Class == Classes.Command ) 
			            FireEvent(PlayMediaCommandReceived, new ProtocolMessageArgs<PlayMediaMessage>(__2), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(PlayMediaEventReceived, new ProtocolMessageArgs<PlayMediaMessage>(__2), sender);
			        }
			        break;
			    case 3:
			    {
			        // Each FireEvent call passes on the sender given to HandleMessage, not this
			        // switch. Handlers therefore see whatever object delivered the raw message.
			        PauseMediaMessage __3 = new PauseMediaMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(PauseMediaCommandReceived, new ProtocolMessageArgs<PauseMediaMessage>(__3), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(PauseMediaEventReceived, new ProtocolMessageArgs<PauseMediaMessage>(__3), sender);
			        }
			        break;
			    case 4:
			    {
			        // Cases 4 to 8 repeat the two-class pattern; only the payload class and the
			        // Command/Event pair change.
			        SeekMessage __4 = new SeekMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(SeekCommandReceived, new ProtocolMessageArgs<SeekMessage>(__4), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(SeekEventReceived, new ProtocolMessageArgs<SeekMessage>(__4), sender);
			        }
			        break;
			    case 5:
			    {
			        SeekToTimeStampMessage __5 = new SeekToTimeStampMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(SeekToTimeStampCommandReceived, new ProtocolMessageArgs<SeekToTimeStampMessage>(__5), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(SeekToTimeStampEventReceived, new ProtocolMessageArgs<SeekToTimeStampMessage>(__5), sender);
			        }
			        break;
			    case 6:
			    {
			        RewindMessage __6 = new RewindMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(RewindCommandReceived, new ProtocolMessageArgs<RewindMessage>(__6), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(RewindEventReceived, new ProtocolMessageArgs<RewindMessage>(__6), sender);
			        }
			        break;
			    case 7:
			    {
			        FastForwardMessage __7 = new FastForwardMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(FastForwardCommandReceived, new ProtocolMessageArgs<FastForwardMessage>(__7), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(FastForwardEventReceived, new ProtocolMessageArgs<FastForwardMessage>(__7), sender);
			        }
			        break;
			    case 8:
			    {
			        // CloseMedia (type 8) is the last of the plain Command/Event types before the
			        // Event-only type 9.
			        CloseMediaMessage __8 = new CloseMediaMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(CloseMediaCommandReceived, new ProtocolMessageArgs<CloseMediaMessage>(__8), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(CloseMediaEventReceived, new ProtocolMessageArgs<CloseMediaMessage>(__8), sender);
			        }
			        break;
			    case 9:
			    {
			        // Example: type 9 with Class Command still builds a MediaEndedMessage here.
			        // The single Event check then fails, and the method returns without raising
			        // anything.
			        MediaEndedMessage __9 = new MediaEndedMessage(message.GetMessage());
			        if( message.Class == Classes.Event ) 
			            FireEvent(MediaEndedEventReceived, new ProtocolMessageArgs<MediaEndedMessage>(__9), sender);
			        }
			        break;
			    case 10:
			    {
			        // Example: type 10 with Class Request builds one VolumeMessage, fails the
			        // Command and Event checks, and fires VolumeRequestReceived. The Response
			        // check then fails as well.
			        VolumeMessage __10 = new VolumeMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(VolumeCommandReceived, new ProtocolMessageArgs<VolumeMessage>(__10), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(VolumeEventReceived, new ProtocolMessageArgs<VolumeMessage>(__10), sender);
			        if( message.Class == Classes.Request ) 
			            FireEvent(VolumeRequestReceived, new ProtocolMessageArgs<VolumeMessage>(__10), sender);
			        // Response is checked last, but the order of these four ifs does not matter,
			        // because at most one of them can match a given class.
			        if( message.Class == Classes.Response ) 
			            FireEvent(VolumeResponseReceived, new ProtocolMessageArgs<VolumeMessage>(__10), sender);
			        }
			        break;
			    case 11:
			    {
			        // Type 11 is Event-only, like type 9, so only Classes.Event reaches
			        // MediaRewoundEventReceived.
			        MediaRewoundMessage __11 = new MediaRewoundMessage(message.GetMessage());
			        if( message.Class == Classes.Event ) 
			            FireEvent(MediaRewoundEventReceived, new ProtocolMessageArgs<MediaRewoundMessage>(__11), sender);
			        }
			        break;
			    case 12:
			    {
			        // Type 12 has a single Command check. Any other class is parsed into a
			        // ShowMessageMessage and discarded.
			        ShowMessageMessage __12 = new ShowMessageMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(ShowMessageCommandReceived, new ProtocolMessageArgs<ShowMessageMessage>(__12), sender);
			        }
			        break;
			    case 13:
			    {
			        // Cases 13 to 15 return to the Command/Event pair, each with its own payload
			        // class.
			        CreateNewFileMessage __13 = new CreateNewFileMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(CreateNewFileCommandReceived, new ProtocolMessageArgs<CreateNewFileMessage>(__13), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(CreateNewFileEventReceived, new ProtocolMessageArgs<CreateNewFileMessage>(__13), sender);
			        }
			        break;
			    case 14:
			    {
			        StepBackMessage __14 = new StepBackMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(StepBackCommandReceived, new ProtocolMessageArgs<StepBackMessage>(__14), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(StepBackEventReceived, new ProtocolMessageArgs<StepBackMessage>(__14), sender);
			        }
			        break;
			    case 15:
			    {
			        StepForwardMessage __15 = new StepForwardMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(StepForwardCommandReceived, new ProtocolMessageArgs<StepForwardMessage>(__15), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(StepForwardEventReceived, new ProtocolMessageArgs<StepForwardMessage>(__15), sender);
			        }
			        break;
			    case 16:
			    {
			        // CurrentState mirrors case 10: four classes, each routed to its own event,
			        // all sharing the one parsed __16.
			        CurrentStateMessage __16 = new CurrentStateMessage(message.GetMessage());
			        if( message.Class == Classes.Command ) 
			            FireEvent(CurrentStateCommandReceived, new ProtocolMessageArgs<CurrentStateMessage>(__16), sender);
			        if( message.Class == Classes.Event ) 
			            FireEvent(CurrentStateEventReceived, new ProtocolMessageArgs<CurrentStateMessage>(__16), sender);
			        if( message.Class == Classes.Request ) 
			            FireEvent(CurrentStateRequestReceived, new ProtocolMessageArgs<CurrentStateMessage>(__16), sender);
			        if( message.Class == Classes.Response ) 
			            FireEvent(CurrentStateResponseReceived, new ProtocolMessageArgs<CurrentStateMessage>(__16), sender);
			        }
			        // Adding a message type means a new case here plus matching events on
			        // MessageSwitch and on both interfaces. A type left out of this switch is
			        // ignored without any error.
			        break;
			}
		}
	};

	#endregion
}
