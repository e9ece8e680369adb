/*
 * Byte codes passed to the base constructor by the device messages: Service.Number is the same for
 * every message in this group, and a MessageTypes value says which message it is.
 */
namespace EVTEVO.Protocol.Device
{
	public class MessageTypes
	{
		public const byte RegisterWithDevice			= 0x01;
		public const byte RegisterWithLocation			= 0x02;
		public const byte RegistrationStatus			= 0x03;
		public const byte UnregisterDevice				= 0x04;
		public const byte UnregisterDeviceStatus		= 0x05;
		public const byte DeviceListRequest				= 0x06;
		public const byte DeviceList					= 0x07;
		public const byte DeviceInfoRequest				= 0x08;
		public const byte DeviceInfo					= 0x09;
		public const byte RegisterWithDatabase			= 0x0a;
		public const byte RegisterWithDatabaseStatus	= 0x0b;
	}

	public class Service
	{
		public const byte Number						= 0x03;
	}
}
