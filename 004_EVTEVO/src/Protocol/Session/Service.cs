/*
 * Session service number 8, which each session message passes to its base constructor.
 */
namespace EVTEVO.Protocol.Session
{
	public class Service
	{
		public const byte Number = 8;
	}
}
