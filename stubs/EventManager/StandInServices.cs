// Stand-in for the database, session and recording services, which are other programs. It joins
// a SystemServer as a client that provides and subscribes to those three services, keeps what the
// requests and commands store, and answers each request from its values with the reply messages
// of 004's protocol.
using System;
using System.Collections.Generic;
using EVTEVO.IO;
using EVTEVO.Networking;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Database;
using EVTEVO.Protocol.Recording;
using EVTEVO.Protocol.Session;

namespace EVTEVO.StandIn
{
    public class StandInServices : SystemConnection
    {
        private EVTEVO.Protocol.Database.MessageSwitch database = new EVTEVO.Protocol.Database.MessageSwitch();
        private EVTEVO.Protocol.Session.MessageSwitch session = new EVTEVO.Protocol.Session.MessageSwitch();
        private EVTEVO.Protocol.Recording.MessageSwitch recording = new EVTEVO.Protocol.Recording.MessageSwitch();
        private Dictionary<Guid, EVTEVO.Protocol.Database.Session> sessions = new Dictionary<Guid, EVTEVO.Protocol.Database.Session>();
        private MixerConfiguration mixerConfiguration = new MixerConfiguration();
        private StatusMessage status = new StatusMessage(Classes.Response);
        private EVTEVO.Protocol.Recording.RecorderStatus recorder = new EVTEVO.Protocol.Recording.RecorderStatus();
        private RecordingData file;

        /// <param name="recorderID">The device ID the recorder reports its status under.</param>
        public StandInServices(Guid recorderID)
        {
            recorder.DeviceDBID = recorderID;
            Label = "StandInServices";
            byte[] services = { Services.Database, Services.Session, Services.Recording };
            ServicesSubscribed = new HashSet<byte>(services);
            foreach (byte service in services)
                ServicesProvided.Add(service);
            MessageReceived += (sender, e) =>
            {
                if (e.Args.Service == Services.Database) database.HandleMessage(sender, e.Args);
                else if (e.Args.Service == Services.Session) session.HandleMessage(sender, e.Args);
                else if (e.Args.Service == Services.Recording) recording.HandleMessage(sender, e.Args);
            };

            database.RequestDatabaseStatusRequestReceived += (s, e) => Reply(e.Message, new DatabaseStatusMessage(Classes.Response) { IsConnected = true, ServerName = "stand-in" });
            database.RequestSessionRequestReceived += (s, e) =>
            {
                EVTEVO.Protocol.Database.Session found;
                lock (sessions)
                {
                    if (!sessions.TryGetValue(e.Message.SessionId, out found))
                    {
                        Reply(e.Message, new DatabaseErrorMessage(Classes.Response) { ErrorNumber = 404, ErrorMessage = "No session " + e.Message.SessionId });
                        return;
                    }
                }
                Reply(e.Message, new SessionDataMessage(Classes.Response) { Session = found });
            };
            database.SaveSessionRequestReceived += (s, e) => Reply(e.Message, new SessionDataMessage(Classes.Response) { Session = Store(e.Message.Session) });
            database.SaveNewSessionRequestReceived += (s, e) =>
            {
                e.Message.Session.SessionId = Guid.NewGuid();
                Reply(e.Message, new SessionDataMessage(Classes.Response) { Session = Store(e.Message.Session) });
            };
            database.RequestMixerConfigurationRequestReceived += (s, e) => Reply(e.Message, new MixerConfigurationMessage(Classes.Response) { Configuration = mixerConfiguration });
            database.SyncMixerConfigurationRequestReceived += (s, e) =>
            {
                MixerConfiguration synced = new MixerConfiguration { Name = e.Message.Configuration.Name };
                foreach (MixerMode mode in e.Message.Configuration.Modes)
                    synced.Modes.Add(mode);
                mixerConfiguration = synced;
                Reply(e.Message, new MixerConfigurationMessage(Classes.Response) { Configuration = synced });
            };

            session.StatusRequestReceived += (s, e) => Reply(e.Message, status);
            session.LoadSessionCommandReceived += (s, e) =>
            {
                status.CurrentMasterDBID = e.Message.MasterDBID;
                status.CurrentSessionDBID = e.Message.SessionDBID;
                status.CurrentMasterIdentifier = e.Message.MasterIdentifier;
                status.CurrentMasterTitle = e.Message.MasterTitle;
                status.SessionLoaded = true;
                LoadSessionMessage loaded = new LoadSessionMessage(e.Message.GetMessage());
                loaded.Class = Classes.Event;
                Announce(loaded);
                if (e.Message.StartNow)
                    StartSession();
            };
            session.StartSessionCommandReceived += (s, e) => StartSession();
            session.StopSessionCommandReceived += (s, e) =>
            {
                status.SessionLoaded = status.SessionStarted = false;
                Announce(new StopSessionMessage(Classes.Event));
                SetRecording(false);
            };
            session.PauseSessionCommandReceived += (s, e) => SetRecording(false);
            session.ResumeSessionCommandReceived += (s, e) => SetRecording(true);
            session.SetPrivateModeCommandReceived += (s, e) =>
            {
                status.IsPrivate = e.Message.Private;
                Announce(new SetPrivateModeMessage(Classes.Event) { Private = e.Message.Private });
                AnnounceStatus();
            };

            recording.RecordStatusRequestReceived += (s, e) => Reply(e.Message, new RecordStatusMessage(Classes.Response) { Status = recorder });
            recording.StartRecordWithAttributesCommandReceived += (s, e) =>
            {
                recorder.RecordingAttributes.Clear();
                foreach (RecordingAttribute attribute in e.Message.Attributes)
                    recorder.RecordingAttributes.Add(attribute);
                StartFile();
            };
            recording.StopRecordCommandReceived += (s, e) => StopFile();
            recording.NewFileCommandReceived += (s, e) =>
            {
                if (recorder.Recording)
                {
                    StopFile();
                    StartFile();
                }
            };
        }

        private EVTEVO.Protocol.Database.Session Store(EVTEVO.Protocol.Database.Session saved)
        {
            lock (sessions)
            {
                sessions[saved.SessionId] = saved;
            }
            return saved;
        }

        private void StartSession()
        {
            status.SessionStarted = true;
            Announce(new StartSessionMessage(Classes.Event));
            SetRecording(true);
        }

        /// <summary>
        /// The session's recording drives the stand-in recorder, as a session manager commands
        /// the recorders of its system.
        /// </summary>
        private void SetRecording(bool isRecording)
        {
            status.IsRecording = isRecording;
            if (isRecording && !recorder.Recording)
                StartFile();
            else if (!isRecording)
                StopFile();
            AnnounceStatus();
        }

        private void AnnounceStatus()
        {
            StatusMessage changed = new StatusMessage(status.GetMessage());
            changed.Class = Classes.Event;
            Announce(changed);
        }

        private void StartFile()
        {
            recorder.Recording = true;
            recorder.RecordingID = Guid.NewGuid();
            recorder.FilePath = recorder.RecordingID.ToString("N") + ".wma";
            file = new RecordingData { RecordingID = recorder.RecordingID, FilePath = recorder.FilePath, StartTime = DateTime.Now };
            foreach (RecordingAttribute attribute in recorder.RecordingAttributes)
                file.RecordingAttributes.Add(attribute);
            Announce(new RecordStatusMessage(Classes.Event) { Status = recorder });
            Announce(new FileStartedMessage(Classes.Event) { RecordingData = file });
        }

        private void StopFile()
        {
            if (file == null)
                return;
            recorder.Recording = false;
            file.Duration = (int)(DateTime.Now - file.StartTime).TotalSeconds;
            Announce(new RecordStatusMessage(Classes.Event) { Status = recorder });
            Announce(new FileCompletedMessage(Classes.Event) { RecordingData = file });
            file = null;
        }

        private void Reply(Message request, Message reply)
        {
            reply.Destination = request.Source;
            SendMessage(reply);
        }

        private void Announce(Message message)
        {
            message.Destination = Addresses.SystemBroadcast;
            SendMessage(message);
        }
    }
}
