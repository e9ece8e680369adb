namespace EVTEVO.Protocol.Database {
	/// <summary>
	/// Identifier that every message in this namespace passes to its base class.
	/// </summary>
	public class Service
	{
		/// <summary>
		/// Identifies messages from the database
		/// </summary>
		public const byte Number = 10;
	}
}
