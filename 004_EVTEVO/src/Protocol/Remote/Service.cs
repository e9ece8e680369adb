/*
 * Holds the service number that each remote message passes to its base constructor.
 */
namespace EVTEVO.Protocol.Remote
{
	public class Service
	{
		public const byte Number = 0x16;
	}
}
