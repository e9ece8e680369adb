namespace EVTEVO.Protocol.Database
{
    /// <summary>
    /// Type codes sit within Service.Number; values already in use must not be renumbered, because
    /// both ends match on them.
    /// </summary>
    public class MessageTypes
    {
        /// <summary>
        /// Requests the current state of the database. This is used to verify database connection status
        /// </summary>
        public const byte RequestDatabaseStatus = 1;

        /// <summary>
        /// Status of the database
        /// </summary>
        public const byte DatabaseStatus = 2;

        /// <summary>
        /// Indicates that the database has been updated and all clients need to request new data
        /// </summary>
        public const byte MasterUpdated = 3;

        /// <summary>
        /// Indicates that the session data has been updated and all clients who manage sessions need to reload their session data
        /// </summary>
        public const byte SessionUpdated = 4;

        /// <summary>
        /// Indicates that the schedule has been updated and all clients need to request new scheudle data
        /// </summary>
        public const byte ScheduleUpdated = 5;

        /// <summary>
        /// Requests a session and all of its attached media
        /// </summary>
        public const byte RequestSession = 6;

        /// <summary>
        /// Change the options associated with a session
        /// </summary>
        public const byte SaveSession = 7;

        /// <summary>
        /// Create a new session in the database
        /// </summary>
        public const byte SaveNewSession = 8;

        /// <summary>
        /// Contains session data
        /// </summary>
        public const byte SessionData = 9;

        /// <summary>
        /// Indicates that an error has occured in the database such as the inability to connect to the database.
        /// Disconnect the link and re-verify connectivity with the database.
        /// </summary>
        public const byte DatabaseError = 10;

        /// <summary>
        /// Saves media information in the database
        /// </summary>
        public const byte SaveMediaInfo = 11;

        /// <summary>
        /// Request that the database reply with the current mixer configuration
        /// </summary>
        public const byte RequestMixerConfiguration = 12;

        /// <summary>
        /// Mixer configuration back into the database
        /// </summary>
        public const byte MixerConfiguration = 13;

        /// <summary>
        /// Delete information about a session media entry (Used when a rollover takes place, and all audio files must match)
        /// </summary>
        public const byte DeleteSessionMediaInfo = 14;

        /// <summary>
        /// Saves a device into the database
        /// </summary>
        public const byte SaveDevice = 15;

        /// <summary>
        /// Updates a session media info duration
        /// </summary>
        public const byte UpdateSessionMediaInfoDuration = 16;

        /// <summary>
        /// Update the status of a sessionmediainfo
        /// </summary>
        public const byte UpdateSessionMediaInfoStatus = 17;

        /// <summary>
        /// Synchronize the current mixer configuration between agents that are using the same configuration but do not share a database (Cough cough, serial data for audio multicasting!)
        /// </summary>
        public const byte SyncMixerConfiguration = 18;
    }
}
