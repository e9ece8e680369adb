/*
 * Sends database requests over a SystemConnection and blocks the caller until a matching reply
 * arrives, the database answers with an error, or the timeout passes. Every message from the
 * connection goes into a MessageQueue, started in the constructor, whose MessageAvailable handler
 * forwards Database-service messages to a message switch that raises one event per message type.
 * Reply handlers queue a message only when its type equals messageTypeWaitingOn, which
 * WaitForResponseOrError sets before waiting and resets to -1 afterwards; QueueResponse then
 * signals the AutoResetEvent the caller waits on. Status events from this connection's own device
 * are raised again as DatabaseConnectedChanged on a thread-pool thread. All requests share a
 * single waiting type, reply queue and event, so only one wait can be tracked at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using EVTEVO.Protocol;
using EVTEVO.IO;

namespace EVTEVO.Networking.Services
{
    /// <summary>
    /// Callers of the request methods stay blocked in WaitForResponseOrError until a reply handler,
    /// run from the message queue's event, signals messageEvent.
    /// </summary>
    public class DatabaseService
    {
        // Connection to the system
        private SystemConnection system;

        // Message switch for database messages
        private EVTEVO.Protocol.Database.MessageSwitch databaseSwitch;

        // Flag indicating if the server is available right now
        private bool available;

        // Event for awaiting messages of a particular type
        private AutoResetEvent messageEvent;
        /// <summary>
        /// Holds replies accepted for the current wait. Access is guarded by locking on the queue
        /// object itself, both here and in QueueResponse.
        /// </summary>
        private Queue<object> responses;
        /// <summary>
        /// Holds the message type the current caller expects, or -1 when no one is waiting. Reply
        /// handlers compare their own type against it, and the error handler accepts any value of 0
        /// or more.
        /// </summary>
        private int messageTypeWaitingOn = -1;
        /// <summary>
        /// Buffers messages raised by the connection so that they are dispatched from
        /// messageQueue_MessageAvailable rather than inside system_MessageReceived.
        /// </summary>
        private MessageQueue messageQueue;

        // Request timeout
        private int timeout;

        /// <summary>
        /// Wires the chain connection → message queue → database switch → reply handlers and sets
        /// the default wait to 10000 ms. The queue is started last, after every switch handler has
        /// been attached.
        /// </summary>
        public DatabaseService(SystemConnection system)
        {
            available = false;
            messageEvent = new AutoResetEvent(false);
            timeout = 10000;

            this.system = system;
            // Every message from the connection, whatever its service, enters through this
            // handler.
            this.system.MessageReceived += new EventHandler<GenericEventArgs<EVTEVO.Protocol.Message>>(system_MessageReceived);

            databaseSwitch = new EVTEVO.Protocol.Database.MessageSwitch();

            // Each switch event maps to one handler below. The response handlers filter by
            // messageTypeWaitingOn, while the status event handler raises DatabaseConnectedChanged
            // instead.
            databaseSwitch.SessionDataResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Database.SessionDataMessage>>(databaseSwitch_SessionDataResponseReceived);
            databaseSwitch.DatabaseErrorResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Database.DatabaseErrorMessage>>(databaseSwitch_DatabaseErrorResponseReceived);
            databaseSwitch.MixerConfigurationResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Database.MixerConfigurationMessage>>(databaseSwitch_MixerConfigurationResponseReceived);
            databaseSwitch.DatabaseStatusEventReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Database.DatabaseStatusMessage>>(databaseSwitch_DatabaseStatusEventReceived);
            databaseSwitch.DatabaseStatusResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Database.DatabaseStatusMessage>>(databaseSwitch_DatabaseStatusResponseReceived);
            databaseSwitch.UpdateSessionMediaInfoDurationResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Database.UpdateSessionMediaInfoDurationMessage>>(databaseSwitch_UpdateSessionMediaInfoDurationResponseReceived);
            databaseSwitch.UpdateSessionMediaInfoStatusResponseReceived += new EventHandler<ProtocolMessageArgs<EVTEVO.Protocol.Database.UpdateSessionMediaInfoStatusMessage>>(databaseSwitch_UpdateSessionMediaInfoStatusResponseReceived);

            responses = new Queue<object>();

            messageQueue = new MessageQueue();
            messageQueue.MessageAvailable += new EventHandler<GenericEventArgs<EVTEVO.Protocol.Message>>(messageQueue_MessageAvailable);
            messageQueue.Start();
        }

        /// <summary>
        /// Stops the message queue when the instance is finalized; the class offers no other member
        /// that stops it.
        /// </summary>
        ~DatabaseService()
        {
            messageQueue.Stop();
        }

        /// <summary>
        /// Gets and sets the amount of time to wait in milliseconds for a server response
        /// </summary>
        public int Timeout
        {
            get { return timeout; }
            // Takes effect on the next wait. The value goes straight to WaitOne, so -1 waits
            // without limit.
            set { timeout = value; }
        }

        /// <summary>
        /// Broadcasts a status request and blocks for a DatabaseStatus reply. A database error or a
        /// timeout comes out as an exception from WaitForResponseOrError.
        /// </summary>
        public EVTEVO.Protocol.Database.DatabaseStatusMessage RequestDatabaseStatus()
        {
            // Every public request checks the link first and throws IOException instead of sending
            // while disconnected.
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.RequestDatabaseStatusMessage req = new EVTEVO.Protocol.Database.RequestDatabaseStatusMessage(EVTEVO.Protocol.Classes.Request);
            // Every request goes to the local broadcast address rather than to a particular
            // device.
            req.Destination = Addresses.LocalBroadcast;
            system.SendMessage(req);

            object response = WaitForResponseOrError((int)EVTEVO.Protocol.Database.MessageTypes.DatabaseStatus);
            return response as EVTEVO.Protocol.Database.DatabaseStatusMessage;
        }

        /// <summary>
        /// Retrieves a session from the system
        /// </summary>
        /// <param name="sessionID">Session ID to retrieve</param>
        /// <returns>Session with the specified ID, if found</returns>
        public EVTEVO.Protocol.Database.Session RequestSession(Guid sessionID)
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.RequestSessionMessage req = new EVTEVO.Protocol.Database.RequestSessionMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;
            req.SessionId = sessionID;

            system.SendMessage(req);

            object response = WaitForResponseOrError((int)EVTEVO.Protocol.Database.MessageTypes.SessionData);
            return (response as EVTEVO.Protocol.Database.SessionDataMessage).Session;
        }

        /// <summary>
        /// Saves a session to the database, overwriting the existing session with the same id, if one exists.
        /// </summary>
        /// <param name="session">Session to save</param>
        /// <returns>The saved session as the database returns it</returns>
        public EVTEVO.Protocol.Database.Session SaveSession(EVTEVO.Protocol.Database.Session session)
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.SaveSessionMessage req = new EVTEVO.Protocol.Database.SaveSessionMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;
            req.Session = session;
            
            system.SendMessage(req);

            object response = WaitForResponseOrError((int)EVTEVO.Protocol.Database.MessageTypes.SessionData);
            return (response as EVTEVO.Protocol.Database.SessionDataMessage).Session;
        }

        /// <summary>
        /// Saves a session as a new session, regardless of whether or not a session with the same ID already exists
        /// </summary>
        /// <param name="session">Session to save</param>
        /// <returns>The saved session as the database returns it</returns>
        public EVTEVO.Protocol.Database.Session NewSession(EVTEVO.Protocol.Database.Session session)
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.SaveNewSessionMessage req = new EVTEVO.Protocol.Database.SaveNewSessionMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;
            req.Session = session;

            system.SendMessage(req);

            object response = WaitForResponseOrError((int)EVTEVO.Protocol.Database.MessageTypes.SessionData);
            return (response as EVTEVO.Protocol.Database.SessionDataMessage).Session;
        }

        /// <summary>
        /// Saves all media infos that aren't already in the database to the database.
        /// If a media info is already in the database, it is replaced by the specified media info
        /// </summary>
        /// <param name="mediaInfo">Media info to save</param>
        public void SaveMediaInfo(EVTEVO.Protocol.Database.MediaInfo mediaInfo)
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.SaveMediaInfoMessage req = new EVTEVO.Protocol.Database.SaveMediaInfoMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;
            req.Media = mediaInfo;

            system.SendMessage(req);
        }

        /// <summary>
        /// Sends the duration for one device's media within a session and returns without waiting.
        /// replaceDuration is passed through in the request unchanged.
        /// </summary>
        public void UpdateMediaInfoDuration(Guid sessionId, Guid deviceId, int duration, bool replaceDuration)
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.UpdateSessionMediaInfoDurationMessage req = new EVTEVO.Protocol.Database.UpdateSessionMediaInfoDurationMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;
            req.SessionId = sessionId;
            req.DeviceId = deviceId;
            req.Duration = duration;
            req.ReplaceDuration = replaceDuration;

            system.SendMessage(req);
        }

        /// <summary>
        /// Like UpdateMediaInfoDuration, this sends without waiting; errorMessage and incomplete
        /// are copied into the request as given.
        /// </summary>
        public void UpdateMediaInfoStatus(Guid sessionId, Guid deviceId, string errorMessage, bool incomplete)
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.UpdateSessionMediaInfoStatusMessage req = new EVTEVO.Protocol.Database.UpdateSessionMediaInfoStatusMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;
            req.SessionId = sessionId;
            req.DeviceId = deviceId;
            req.ErrorMessage = errorMessage;
            req.Incomplete = incomplete;

            system.SendMessage(req);
        }

        /// <summary>
        /// Blocks for a MixerConfiguration reply and returns the Configuration it carries.
        /// </summary>
        public EVTEVO.Protocol.Database.MixerConfiguration RequestMixerConfiguration()
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.RequestMixerConfigurationMessage req = new EVTEVO.Protocol.Database.RequestMixerConfigurationMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;

            system.SendMessage(req);

            object response = WaitForResponseOrError((int)EVTEVO.Protocol.Database.MessageTypes.MixerConfiguration);
            return (response as EVTEVO.Protocol.Database.MixerConfigurationMessage).Configuration;
        }

        /// <summary>
        /// Sends MixerSyncData but waits for the same MixerConfiguration reply type as
        /// RequestMixerConfiguration, and returns the configuration the server sends back.
        /// </summary>
        public EVTEVO.Protocol.Database.MixerConfiguration SyncMixerConfiguration(EVTEVO.Protocol.Database.MixerSyncData mixerConfig)
        {
            if (!system.IsConnected)
            {
                ThrowNotConnectedException();
            }

            EVTEVO.Protocol.Database.SyncMixerConfigurationMessage req = new EVTEVO.Protocol.Database.SyncMixerConfigurationMessage(EVTEVO.Protocol.Classes.Request);
            req.Destination = Addresses.LocalBroadcast;
            req.Configuration = mixerConfig;

            system.SendMessage(req);

            object response = WaitForResponseOrError((int)EVTEVO.Protocol.Database.MessageTypes.MixerConfiguration);
            return (response as EVTEVO.Protocol.Database.MixerConfigurationMessage).Configuration;
        }

        /// <summary>
        /// Waits for the specified message type or a database error response.  Throws the DatabaseErrorException if a database error
        /// response is received, TimeoutException if neither are recieved.
        /// </summary>
        /// <param name="messageType">Message type of the expected response</param>
        /// <returns>Database response message</returns>
        private object WaitForResponseOrError(int messageType)
        {
            lock (responses)
            {
                // Drops any reply still queued from an earlier wait before the new waiting type is
                // published.
                responses.Clear();
            }
            // Published only after the queue is cleared, so handlers start accepting this type
            // once the queue is empty.
            messageTypeWaitingOn = messageType;

            // The event is cleared before waiting, so a Set left over from an earlier reply does
            // not end this wait early. Any earlier reply was removed from the queue above, so
            // Dequeue returns this call's reply.
            messageEvent.Reset();
            if (messageEvent.WaitOne(timeout))
            {
                // Stops further replies from being queued as soon as this caller is woken.
                messageTypeWaitingOn = -1;

                object result;

                lock (responses)
                {
                    // Takes the first queued reply, so if both an error and a normal reply were
                    // queued, whichever came first decides the outcome.
                    result = responses.Dequeue();
                }

                // A DatabaseError reply becomes a DatabaseErrorException carrying the server's
                // error text and number.
                if (result is EVTEVO.Protocol.Database.DatabaseErrorMessage)
                {
                    EVTEVO.Protocol.Database.DatabaseErrorMessage msg = (EVTEVO.Protocol.Database.DatabaseErrorMessage)result;
                    throw new DatabaseErrorException(msg.ErrorMessage, msg.ErrorNumber);
                }
                else if (result is EVTEVO.Protocol.Message)
                {
                    // A protocol message of any other type than the requested one ends in
                    // UnexpectedResponseException instead of being returned.
                    if ((result as EVTEVO.Protocol.Message).MessageType == messageType)
                    {
                        return result;
                    }
                    else
                    {
                        throw new UnexpectedResponseException();
                    }
                }
                else
                {
                    // A queued item that is not a protocol message is also rejected.
                    throw new UnexpectedResponseException();
                }
            }
            else
            {
                // Timed out waiting for response
                messageTypeWaitingOn = -1;
                // The text reports whole seconds from integer division; for example, the default
                // 10000 ms gives 10.
                throw new TimeoutException(string.Format("No response from database service after {0} seconds", timeout / 1000));
            }
        }

        /// <summary>
        /// Enqueue and Set happen under the same lock the waiter takes for Dequeue, so by the time
        /// WaitOne returns the reply is already queued. With an AutoResetEvent, a second Set before
        /// the waiter runs gives no second wake-up, and the extra item stays queued until the next
        /// wait clears it.
        /// </summary>
        private void QueueResponse(object response)
        {
            lock (responses)
            {
                responses.Enqueue(response);
                messageEvent.Set();
            }
        }

        /// <summary>
        /// This is the shared failure for every public request made while system.IsConnected is
        /// false.
        /// </summary>
        private static void ThrowNotConnectedException()
        {
            throw new IOException("Connection to system not established");
        }

        /// <summary>
        /// Runs for each message the queue hands out. Only messages whose Service is Database reach
        /// the switch, and the sender is passed along unchanged.
        /// </summary>
        private void messageQueue_MessageAvailable(object sender, GenericEventArgs<Message> e)
        {
            if (e.Args.Service == (int)EVTEVO.Protocol.Services.Database)
            {
                databaseSwitch.HandleMessage(sender, e.Args);
            }
        }

        /// <summary>
        /// Only enqueues the message, so handling happens later when the queue raises
        /// MessageAvailable. If the sender is not a SystemConnection, the `as` cast passes null
        /// instead.
        /// </summary>
        private void system_MessageReceived(object sender, GenericEventArgs<Message> e)
        {
            messageQueue.Enqueue(sender as SystemConnection, e.Args);
        }

        /// <summary>
        /// Every response handler follows the same rule: queue the message only when a caller is
        /// waiting on exactly this type, and drop it otherwise.
        /// </summary>
        private void databaseSwitch_SessionDataResponseReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Database.SessionDataMessage> e)
        {
            if (messageTypeWaitingOn == (int)EVTEVO.Protocol.Database.MessageTypes.SessionData)
            {
                QueueResponse(e.Message);
            }
        }

        private void databaseSwitch_UpdateSessionMediaInfoDurationResponseReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Database.UpdateSessionMediaInfoDurationMessage> e)
        {
            if (messageTypeWaitingOn == (int)EVTEVO.Protocol.Database.MessageTypes.UpdateSessionMediaInfoDuration)
            {
                QueueResponse(e.Message);
            }
        }

        private void databaseSwitch_UpdateSessionMediaInfoStatusResponseReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Database.UpdateSessionMediaInfoStatusMessage> e)
        {
            if (messageTypeWaitingOn == (int)EVTEVO.Protocol.Database.MessageTypes.UpdateSessionMediaInfoStatus)
            {
                QueueResponse(e.Message);
            }
        }

        private void databaseSwitch_MixerConfigurationResponseReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Database.MixerConfigurationMessage> e)
        {
            if (messageTypeWaitingOn == (int)EVTEVO.Protocol.Database.MessageTypes.MixerConfiguration)
            {
                QueueResponse(e.Message);
            }
        }

        /// <summary>
        /// Errors are not tied to a reply type, so any active wait (messageTypeWaitingOn of 0 or
        /// more) receives them. When no wait is active, the error is dropped.
        /// </summary>
        private void databaseSwitch_DatabaseErrorResponseReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Database.DatabaseErrorMessage> e)
        {
            if (messageTypeWaitingOn >= 0)
            {
                QueueResponse(e.Message);
            }
        }

        /// <summary>
        /// Raised with the connected flag from status events whose source device is this
        /// connection's device.
        /// </summary>
        public event EventHandler<DatabaseConnectionEventArgs> DatabaseConnectedChanged;

        /// <summary>
        /// Handles unsolicited status messages. They are filtered to the local device and then
        /// raised through the thread pool, so subscribers run on a pool thread rather than on the
        /// thread dispatching messages.
        /// </summary>
        private void databaseSwitch_DatabaseStatusEventReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Database.DatabaseStatusMessage> e) {
            if (DatabaseConnectedChanged != null) {
                if (e.Message.Source.Device == system.Address.Device) {
                    // this message is from the device this connection belongs to

                    ThreadPool.QueueUserWorkItem(new WaitCallback((state) => {
                        // FireDatabaseStatusEvent checks the handler again, because subscribers
                        // may have been removed by the time the work item runs.
                        FireDatabaseStatusEvent(e.Message.IsConnected);
                    }));
                }
            }

        }

        private void FireDatabaseStatusEvent(bool connected) {
            if (DatabaseConnectedChanged != null) {
                DatabaseConnectedChanged(this, new DatabaseConnectionEventArgs { Connected = connected });
            }
        }

        /// <summary>
        /// Unlike the status event above, a solicited status reply goes to the waiting
        /// RequestDatabaseStatus caller rather than to DatabaseConnectedChanged.
        /// </summary>
        private void databaseSwitch_DatabaseStatusResponseReceived(object sender, ProtocolMessageArgs<EVTEVO.Protocol.Database.DatabaseStatusMessage> e) {
            if (messageTypeWaitingOn == (int)EVTEVO.Protocol.Database.MessageTypes.DatabaseStatus) {
                QueueResponse(e.Message);
            }
        }
    }

    /// <summary>
    /// Carries the connected flag taken from a DatabaseStatus event.
    /// </summary>
    public class DatabaseConnectionEventArgs : EventArgs {
        public Boolean Connected {
            get;
            set;
        }
    }

    /// <summary>
    /// Thrown by WaitForResponseOrError when the server answers with a DatabaseError. ErrorCode
    /// holds that reply's number, or 0 when the parameterless constructor is used.
    /// </summary>
    public class DatabaseErrorException : Exception
    {
        private int errorCode;

        public DatabaseErrorException()
        {
        }

        public DatabaseErrorException(string message, int errorCode)
            : base(message)
        {
            this.errorCode = errorCode;
        }

        public int ErrorCode
        {
            get { return errorCode; }
        }
    }

    /// <summary>
    /// Thrown when the reply taken for a wait is not a protocol message, or has a different message
    /// type than the one requested.
    /// </summary>
    public class UnexpectedResponseException : Exception
    {
        public UnexpectedResponseException()
        {
        }

        public UnexpectedResponseException(string message)
            : base(message)
        {
        }
    }
}
