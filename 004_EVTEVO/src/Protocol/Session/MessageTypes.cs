/*
 * Numbers each message kind within the session service. Every message class passes one of these
 * bytes, together with the service number, to its base constructor, so each value must stay unique
 * for the kinds to be told apart.
 */
namespace EVTEVO.Protocol.Session
{
	public class MessageTypes
	{
		public const byte StatusRequest = 1;
		public const byte Status = 2;
		public const byte LoadSession = 3;
		public const byte StartSession = 4;
		public const byte StopSession = 5;
		public const byte PauseSession = 6;
		public const byte ResumeSession = 7;
		public const byte SetPrivateMode = 8;
		public const byte SessionStartError = 9;
		public const byte SessionStopError = 10;
		public const byte SessionLoadError = 11;
		public const byte SessionGeneralError = 12;
		public const byte RecordAvailabilityWarning = 13;
		public const byte OverrideAvailability = 14;
		public const byte SuppressAvailabilityWarnings = 15;
		public const byte AvailabilityHoursRequest = 16;
		public const byte AvailabilityHoursResponse = 17;
	}
}
