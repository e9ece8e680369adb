/*
 * Type codes for remote messages; each request and its reply use consecutive values, and KeepAlive
 * takes 255, the top of the byte range, apart from the rest.
 */
namespace EVTEVO.Protocol.Remote
{
	public class MessageTypes
	{
		public const byte RequestRemoteInfo				= 1;
		public const byte RemoteInfo					= 2;
		public const byte RequestRemoteCapabilities		= 3;
		public const byte RemoteCapabilities			= 4;
		public const byte RequestButtonEvents			= 5;
		public const byte RequestButtonEventsResponse	= 6;
		public const byte ButtonEvent					= 7;
		public const byte SetIndicators					= 8;
		public const byte SetIndicatorsResponse			= 9;

		public const byte KeepAlive						= 255;
	}
}
