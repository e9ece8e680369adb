using System;
using System.Collections.Generic;

namespace EVTEVO.Protocol.Database
{
    /// <summary>
    /// Requests a session and all of its attached media
    /// </summary>
    public class RequestSessionMessage : MessageTypeBase
    {
        /// <summary>
        /// Packed as the only field, so the payload of this message is just the session id.
        /// </summary>
        Guid sessionId;

        /// <summary>
        /// Session if of the requested session. This value is ignorered when sent from the server.
        /// </summary>
        public Guid SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                // Marks the message dirty only on a real change, so assigning the same id again
                // does not force the payload to be rebuilt.
                if (sessionId != value)
                {
                    sessionId = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Create a new message instance
        /// </summary>
        /// <param name="messageClass"></param>
        public RequestSessionMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.RequestSession) { }

        /// <summary>
        /// Create a message instance from the given data
        /// </summary>
        /// <param name="data"></param>
        public RequestSessionMessage(IList<byte> data) : base(data) { }

        /// <summary>
        /// Writes the session id alone; ParseData reads it back in the same position, so both sides
        /// must change together.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(sessionId);

            SetData(outData);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            // Overwrites the field directly without going through the property, so parsing does
            // not mark the message dirty.
            stream.Read(out sessionId);
        }
    }

    /// <summary>
    /// Change the saved data associated with a session
    /// </summary>
    public class SaveSessionMessage : MessageTypeBase
    {
        /// <summary>
        /// Starts as a new Session when built for sending, and is replaced by a fresh Session on
        /// every parse.
        /// </summary>
        Session session;

        /// <summary>
        /// Session to save. The session must have an existing session Id. You can create a new session id by generating a new guid.
        /// </summary>
        public Session Session
        {
            get
            {
                return session;
            }
            set
            {
                // Compares references, not contents, so changing fields inside the current Session
                // does not mark the message dirty.
                if (session != value)
                {
                    session = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Create a new instance of the class
        /// </summary>
        /// <param name="messageClass"></param>
        public SaveSessionMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.SaveSession)
        {
            // Gives senders an empty Session to fill in, so BuildData has an object to write even
            // if Session is never assigned.
            session = new Session();
            
        }

        /// <summary>
        /// Create a new instance of the class
        /// </summary>
        /// <param name="data"></param>
        public SaveSessionMessage(IList<byte> data): base(data) {}

        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(session);

            SetData(outData);
        }

        protected override void ParseData()
        {
            // A fresh Session is created before reading, so nothing from an earlier parse carries
            // over into this one.
            session = new Session();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(session);
        }
    }

    /// <summary>
    /// Create a new session in the database
    /// </summary>
    public class SaveNewSessionMessage : MessageTypeBase
    {
        /// <summary>
        /// Carries the same payload as SaveSessionMessage; only the message type tells the receiver
        /// to create rather than update.
        /// </summary>
        Session session;

        /// <summary>
        /// Session to save. The session must have an existing session Id. You can create a new session id by generating a new guid.
        /// </summary>
        public Session Session
        {
            get
            {
                return session;
            }
            set
            {
                // Reference comparison: editing the existing Session in place does not mark the
                // message dirty.
                if (session != value)
                {
                    session = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Create a new instance of the class
        /// </summary>
        /// <param name="messageClass"></param>
        public SaveNewSessionMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.SaveNewSession)
        {
            session = new Session();

        }

        /// <summary>
        /// Create a new instance of the class
        /// </summary>
        /// <param name="data"></param>
        public SaveNewSessionMessage(IList<byte> data) : base(data) { }

        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(session);

            SetData(outData);
        }

        protected override void ParseData()
        {
            // Parsing always fills a new Session rather than the one a caller may still hold.
            session = new Session();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(session);
        }
    }

    /// <summary>
    /// Carries one Session, packed in the same layout as the save messages.
    /// </summary>
    public class SessionDataMessage : MessageTypeBase
    {
        Session session;

        public Session Session
        {
            get
            {
                return session;
            }
            set
            {
                // Only a different Session reference sets the dirty flag.
                if (session != value)
                {
                    session = value;
                    dirty = true;
                }
            }
        }

        public SessionDataMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.SessionData)
        {
            session = new Session();
        }
        public SessionDataMessage(IList<byte> data) : base(data) { }

        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(session);

            SetData(outData);
        }

        protected override void ParseData()
        {
            // Replaced on each parse so an earlier Session object is never changed by incoming
            // data.
            session = new Session();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(session);
        }
    }

    /// <summary>
    /// Represents any errors that occured while saving or loading data
    /// </summary>
    public class DatabaseErrorMessage : MessageTypeBase
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a message sent without setting
        /// ErrorMessage still has a value to write.
        /// </summary>
        string errorMessage = "";
        int errorNumber;

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    dirty = true;
                }
            }
        }

        public int ErrorNumber
        {
            get
            {
                return this.errorNumber;
            }
            set
            {
                if (errorNumber != value)
                {
                    this.errorNumber = value;
                    dirty = true;
                }
            }
        }

        public DatabaseErrorMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.DatabaseError) { }
        public DatabaseErrorMessage(IList<byte> data) : base(data) { }

        /// <summary>
        /// The message text is written before the number; ParseData must read them in the same
        /// order or both fields come out wrong.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(this.errorMessage);
            stream.Write(this.errorNumber);

            SetData(outData);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(this.data);

            // Read order matches BuildData: the string first, then the int.
            stream.Read(out errorMessage);
            stream.Read(out this.errorNumber);
        }
    }

    /// <summary>
    /// Saves media info in the database
    /// </summary>
    public class SaveMediaInfoMessage : MessageTypeBase
    {
        /// <summary>
        /// Defaults to an empty MediaInfo for outgoing messages and is rebuilt on each parse.
        /// </summary>
        MediaInfo media;

        /// <summary>
        /// Media info to save
        /// </summary>
        public MediaInfo Media
        {
            get
            {
                return media;
            }
            set
            {
                // Reference comparison, so changes made inside the current MediaInfo do not set
                // dirty.
                if (media != value)
                {
                    media = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="messageClass"></param>
        public SaveMediaInfoMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.SaveMediaInfo)
        {
            media = new MediaInfo();
        }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="data"></param>
        public SaveMediaInfoMessage(IList<byte> data) : base(data) { }

        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(media);

            SetData(outData);
        }

        protected override void ParseData()
        {
            // A new MediaInfo is filled on each parse, leaving any earlier instance untouched.
            media = new MediaInfo();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(media);
        }
    }

    /// <summary>
    /// Request current mixer configuration
    /// </summary>
    public class RequestMixerConfigurationMessage : MessageTypeBase
    {
        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="messageClass"></param>
        public RequestMixerConfigurationMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.RequestMixerConfiguration) { }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="data"></param>
        public RequestMixerConfigurationMessage(IList<byte> data) : base(data) { }

        /// <summary>
        /// The message type alone carries the request, so the payload stays empty on both sides.
        /// </summary>
        protected override void BuildData()
        {
        }

        protected override void ParseData()
        {
        }
    }

    /// <summary>
    /// Mixer configuration data, or empty
    /// </summary>
    public class MixerConfigurationMessage : MessageTypeBase
    {
        /// <summary>
        /// A message built for sending starts with an empty configuration; a parsed one always
        /// holds a new instance after ParseData.
        /// </summary>
        MixerConfiguration configuration;

        /// <summary>
        /// Returns last recorded configuration, or null if no configuration has yet been recorded
        /// </summary>
        public MixerConfiguration Configuration
        {
            get
            {
                return configuration;
            }
            set
            {
                // Only a different configuration reference marks the message dirty.
                if (configuration != value)
                {
                    configuration = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="messageClass"></param>
        public MixerConfigurationMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.MixerConfiguration)
        {

            configuration = new MixerConfiguration();
        }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="data"></param>
        public MixerConfigurationMessage(IList<byte> data) : base(data) { }

        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(configuration);

            SetData(outData);
        }

        protected override void ParseData()
        {
            // Rebuilt before reading so each parse fills its own instance.
            configuration = new MixerConfiguration();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(configuration);
        }
    }

    /// <summary>
    /// The same message carries the delete request and the server's reply, told apart by
    /// DeletedSuccessfully.
    /// </summary>
    public class DeleteSessionMediaInfoMessage : MessageTypeBase
    {
        Guid sessionId;
        Guid deviceId;
        /// <summary>
        /// Stays false unless set, so a request sent by a client always reads as not yet deleted.
        /// </summary>
        bool deletedSuccessfully;

        /// <summary>
        /// Session of the media to delete
        /// </summary>
        public Guid SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                if (sessionId != value)
                {
                    sessionId = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Device Id of the media to delete
        /// </summary>
        public Guid DeviceId
        {
            get
            {
                return deviceId;
            }
            set
            {
                if (deviceId != value)
                {
                    deviceId = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Set to true by the server if the entry was succesfully deleted
        /// </summary>
        public bool DeletedSuccessfully
        {
            get
            {
                return deletedSuccessfully;
            }
            set
            {
                if (deletedSuccessfully != value)
                {
                    deletedSuccessfully = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="messageClass"></param>
        public DeleteSessionMediaInfoMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.DeleteSessionMediaInfo) { }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="data"></param>
        public DeleteSessionMediaInfoMessage(IList<byte> data) : base(data) { }

        /// <summary>
        /// Field order is session id, device id, then the result flag; ParseData reads them back in
        /// that order.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(sessionId);
            stream.Write(deviceId);
            stream.Write(deletedSuccessfully);

            SetData(outData);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            // Reads in the same order BuildData writes them; reordering either side shifts every
            // later field.
            stream.Read(out sessionId);
            stream.Read(out deviceId);
            stream.Read(out deletedSuccessfully);
        }
    }

    /// <summary>
    /// Request save a Device info in the database
    /// </summary>
    public class SaveDeviceMessage : MessageTypeBase
    {
        /// <summary>
        /// Starts as an empty Device for sending and is replaced by a new one on each parse.
        /// </summary>
        Device device;

        /// <summary>
        /// Device to save
        /// </summary>
        public Device Device
        {
            get
            {
                return device;
            }
            set
            {
                if (device != value)
                {
                    device = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Create an instance of the class
        /// </summary>
        /// <param name="messageClass"></param>
        public SaveDeviceMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.SaveDevice)
        {
            device = new Device();
        }

        /// <summary>
        /// Create an instance of the class
        /// </summary>
        /// <param name="data"></param>
        public SaveDeviceMessage(IList<byte> data) : base(data) { }

        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(device);

            SetData(outData);
        }

        protected override void ParseData()
        {
            // A fresh Device is created before reading so earlier data never mixes with the new.
            device = new Device();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(device);
        }
    }

    /// <summary>
    /// Updates a session media info duration
    /// </summary>
    public class UpdateSessionMediaInfoDurationMessage : MessageTypeBase
    {
        Guid sessionId;
        Guid deviceId;
        /// <summary>
        /// Counted in seconds and added to the stored value unless replaceDuration is set. For
        /// example, a stored 120 plus a message carrying 30 gives 150, while with replaceDuration
        /// set it becomes 30.
        /// </summary>
        int duration;
        /// <summary>
        /// Defaults to false, so a message that never sets it adds to the stored duration.
        /// </summary>
        bool replaceDuration;

        /// <summary>
        /// Session of the media to update
        /// </summary>
        public Guid SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                if (sessionId != value)
                {
                    sessionId = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Device Id of the media to update
        /// </summary>
        public Guid DeviceId
        {
            get
            {
                return deviceId;
            }
            set
            {
                if (deviceId != value)
                {
                    deviceId = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Duration in seconds
        /// </summary>
        public int Duration
        {
            get
            {
                return duration;
            }
            set
            {
                if (duration != value)
                {
                    duration = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// If set to true, replaces the duration for the medai info. If set to false (default), adds to the duration.
        /// </summary>
        public bool ReplaceDuration
        {
            get
            {
                return replaceDuration;
            }
            set
            {
                if (replaceDuration != value)
                {
                    replaceDuration = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="messageClass"></param>
        public UpdateSessionMediaInfoDurationMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.UpdateSessionMediaInfoDuration) { }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="data"></param>
        public UpdateSessionMediaInfoDurationMessage(IList<byte> data) : base(data) { }

        /// <summary>
        /// Wire order is session id, device id, duration, then the replace flag; ParseData must
        /// read them back in that order.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(sessionId);
            stream.Write(deviceId);
            stream.Write(duration);
            stream.Write(replaceDuration);

            SetData(outData);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out sessionId);
            stream.Read(out deviceId);
            stream.Read(out duration);
            stream.Read(out replaceDuration);
        }
    }

    /// <summary>
    /// Update the status code of a sessionm media info. This can be used to mark a recording as complete
    /// </summary>
    public class UpdateSessionMediaInfoStatusMessage : MessageTypeBase
    {
        Guid sessionId;
        Guid deviceId;
        /// <summary>
        /// Empty rather than null by default, so the status message always has a string to write.
        /// </summary>
        string errorMessage = "";
        /// <summary>
        /// Defaults to false, so only senders that set it mark the record as incomplete.
        /// </summary>
        bool incomplete;

        /// <summary>
        /// Session of the media to update
        /// </summary>
        public Guid SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                if (sessionId != value)
                {
                    sessionId = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Device Id of the media to update
        /// </summary>
        public Guid DeviceId
        {
            get
            {
                return deviceId;
            }
            set
            {
                if (deviceId != value)
                {
                    deviceId = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Sets the error message of the media info. Typically this is recorded when a problem has been observed by the farm agent.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Whether the record is incomplete (A recording process never shut down properly!)
        /// </summary>
        public bool Incomplete
        {
            get
            {
                return incomplete;
            }
            set
            {
                if (incomplete != value)
                {
                    incomplete = value;
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// Creates an instance ofthe class
        /// </summary>
        /// <param name="messageClass"></param>
        public UpdateSessionMediaInfoStatusMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.UpdateSessionMediaInfoStatus) { }

        public UpdateSessionMediaInfoStatusMessage(IList<byte> data) : base(data) { }

        /// <summary>
        /// Wire order is session id, device id, error text, then the incomplete flag; ParseData
        /// must read them back in that order.
        /// </summary>
        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(sessionId);
            stream.Write(deviceId);
            stream.Write(errorMessage);
            stream.Write(incomplete);

            SetData(outData);
        }

        protected override void ParseData()
        {
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(out sessionId);
            stream.Read(out deviceId);
            stream.Read(out errorMessage);
            stream.Read(out incomplete);
        }
    }

    /// <summary>
    /// Synchronizes the mixer configuration with other agents. 
    /// The receiving agent will overwrite its internal mixer configuration with the data in the message
    /// </summary>
    public class SyncMixerConfigurationMessage : MessageTypeBase
    {
        /// <summary>
        /// Starts as an empty MixerSyncData for sending and is rebuilt on each parse.
        /// </summary>
        MixerSyncData configuration;

        /// <summary>
        /// Current maximum mixer configuration in use
        /// </summary>
        public MixerSyncData Configuration
        {
            get
            {
                return configuration;
            }
            set
            {
                // Reference comparison, so edits made in place do not mark the message dirty.
                if (configuration != value)
                {
                    configuration = value;
                    dirty = true;
                }
            }
        }

        public SyncMixerConfigurationMessage(Classes messageClass) : base(messageClass, EVTEVO.Protocol.Database.Service.Number, MessageTypes.SyncMixerConfiguration)
        {

            configuration = new MixerSyncData();
        }
        public SyncMixerConfigurationMessage(IList<byte> data) : base(data) { }

        protected override void BuildData()
        {
            List<byte> outData = new List<byte>();
            ProtocolStream stream = new ProtocolStream(outData);

            stream.Write(configuration);

            SetData(outData);
        }

        /// <summary>
        /// A receiver overwrites its own mixer setup with this data, so the parse always builds a
        /// new instance.
        /// </summary>
        protected override void ParseData()
        {
            configuration = new MixerSyncData();
            ProtocolStream stream = new ProtocolStream(data);

            stream.Read(configuration);
        }
    }
}
