/*
 * Tests each client-side networking service over a loopback SystemConnection to
 * StandInEventManager, which lists one recorder device and one mixer device. StandInServices
 * registers as the recorder and answers database, session and recording requests, so the services
 * under test reach it through the event manager. Each test builds its service on the shared client
 * and attaches handlers, and only then calls Connect, which waits until the client is registered
 * and holds both devices. Loopback.Until polls for every asynchronous result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVTEVO.Common.Guids;
using EVTEVO.Networking;
using EVTEVO.Networking.Services;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Device;
using EVTEVO.Protocol.Recording;
using EVTEVO.Recording;
using EVTEVO.StandIn;
using Xunit;

namespace EVTEVO.Tests.Networking
{
    /// <summary>
    /// Each client service over a connection to the stand-in event manager, with the stand-in
    /// database, session and recording services joined to it.
    /// </summary>
    [Collection("Network")]
    public class ClientServiceTests : IDisposable
    {
        readonly StandInEventManager manager;
        readonly StandInServices services;
        /// <summary>
        /// This ID is shared by the recorder's device-list entry and by StandInServices, so the
        /// services answer as that device.
        /// </summary>
        readonly Guid recorderId = Guid.NewGuid();
        readonly SystemConnection client = new SystemConnection();

        public ClientServiceTests()
        {
            // The manager's device list gets two entries: a recorder offering the recording
            // service and a mixer at address 9. Connect later waits for exactly these two.
            manager = new StandInEventManager(Loopback.EventManagerPort);
            DeviceInfo recorder = new DeviceInfo { ID = recorderId, DeviceAddress = 0, Available = true, IP = "127.0.0.1", DeviceTypeId = DeviceType.DigitalRecorder };
            recorder.ServicesProvided.Add(Services.Recording);
            manager.Devices.Add(recorder);
            manager.Devices.Add(new DeviceInfo { ID = Guid.NewGuid(), DeviceAddress = 9, Available = true, DeviceTypeId = DeviceType.Mixer });
            services = new StandInServices(recorderId);
            Assert.True(services.Connect("127.0.0.1", Loopback.EventManagerPort));
            Assert.True(Loopback.Until(() => services.IsRegistered));
            // The subscriptions are added before the client connects.
            foreach (byte service in new[] { Services.Recording, Services.Session, Services.Database, Services.Registration })
                client.ServicesSubscribed.Add(service);
        }

        /// <summary>
        /// Closes the client first, then the services, then the manager they connect through.
        /// </summary>
        public void Dispose()
        {
            client.Disconnect();
            services.Disconnect();
            manager.Dispose();
        }

        void Connect()
        {
            // Connect returning true does not mean registration has finished, so the wait covers
            // registration and the arrival of the two-device list.
            Assert.True(client.Connect("127.0.0.1", Loopback.EventManagerPort));
            Assert.True(Loopback.Until(() => client.IsRegistered && client.Devices.Count == 2));
        }

        [Fact]
        public void DatabaseServiceSendsRequestsAndReturnsTheAnswers()
        {
            DatabaseService database = new DatabaseService(client);
            // A request throws while the client is not connected.
            Assert.ThrowsAny<Exception>(() => database.RequestDatabaseStatus());
            Connect();

            Assert.True(database.RequestDatabaseStatus().IsConnected);
            EVTEVO.Protocol.Database.Session saved = database.NewSession(new EVTEVO.Protocol.Database.Session { Title = "Case 1", MasterName = "Court A" });
            Assert.NotEqual(Guid.Empty, saved.SessionId);
            Assert.Equal("Case 1", database.RequestSession(saved.SessionId).Title);
            saved.Title = "Case 1b";
            database.SaveSession(saved);
            Assert.Equal("Case 1b", database.RequestSession(saved.SessionId).Title);
            // An unknown session ID raises a DatabaseErrorException whose message contains "No
            // session".
            DatabaseErrorException error = Assert.Throws<DatabaseErrorException>(() => database.RequestSession(Guid.NewGuid()));
            Assert.Contains("No session", error.Message);

            // The mixer configuration sent by sync is echoed back and is then returned by a plain
            // request.
            Assert.Equal("Court", database.SyncMixerConfiguration(new EVTEVO.Protocol.Database.MixerSyncData { Name = "Court" }).Name);
            Assert.Equal("Court", database.RequestMixerConfiguration().Name);
        }

        [Fact]
        public void EventManagerRecorderStartsAndStopsTheRecorder()
        {
            EventManagerRecorder recorder = new EventManagerRecorder(client, recorderId);
            List<EVTEVO.Recording.RecorderStatus> statuses = new List<EVTEVO.Recording.RecorderStatus>();
            // Handlers are attached before Connect so that no status or file event can be missed.
            recorder.RecordStatusChanged += (s, e) => statuses.Add(e.Status);
            FileEventArgs started = null, completed = null;
            recorder.FileStarted += (s, e) => started = e;
            recorder.FileCompleted += (s, e) => completed = e;
            Connect();
            Assert.True(Loopback.Until(() => recorder.Online));

            recorder.Start(new List<RecordingAttribute> { new RecordingAttribute { Name = "SessionId", Value = "S1" } });
            Assert.True(Loopback.Until(() => started != null && recorder.RecordStatus == EVTEVO.Recording.RecorderStatus.recording));
            Assert.Equal("S1", started.Attributes["SessionId"]);
            // The file name is an sftp path on the recorder's IP that contains the SessionId
            // attribute value.
            Assert.StartsWith("sftp://127.0.0.1/.EVTEVO/Sessions/S1/", started.Filename);

            recorder.Stop();
            Assert.True(Loopback.Until(() => completed != null && recorder.RecordStatus == EVTEVO.Recording.RecorderStatus.stopped));
            Assert.Equal(started.Filename, completed.Filename);
            // There are exactly two status changes, in order: recording, then stopped.
            Assert.Equal(new[] { EVTEVO.Recording.RecorderStatus.recording, EVTEVO.Recording.RecorderStatus.stopped }, statuses.ToArray());
        }

        [Fact]
        public void RecorderManagerAddsTheRecordersOfTheDeviceList()
        {
            RecorderManager recorders = new RecorderManager(client);
            List<EventManagerRecorder> added = new List<EventManagerRecorder>();
            recorders.RecorderAdded += (s, e) => added.Add(e.Recorder);
            Connect();
            // Only one listed device offers recording, so exactly one recorder is added.
            Assert.True(Loopback.Until(() => added.Count == 1));
            Assert.True(Loopback.Until(() => added[0].Online));
            // Gives any further device-list updates time to arrive, so Single fails if one of them
            // adds the recorder again.
            System.Threading.Thread.Sleep(200);
            Assert.Single(recorders.Recorders);
        }

        [Fact]
        public void EventManagerSessionControlLoadsStartsAndEndsSessions()
        {
            EventManagerSessionControl control = new EventManagerSessionControl(client);
            int loaded = 0, ended = 0;
            control.SessionLoaded += (s, e) => loaded++;
            control.SessionEnded += (s, e) => ended++;
            Connect();
            // The test waits for Available before sending any request, and at that point no
            // session is loaded yet.
            Assert.True(Loopback.Until(() => control.Available));
            Assert.False(control.Loaded);

            control.LoadSession("M-1", "Hearing", true);
            // Loading waits for loaded, started and recording together, and SessionLoaded fires
            // once.
            Assert.True(Loopback.Until(() => control.Loaded && control.Started && control.IsRecording));
            Assert.Equal("M-1", control.CurrentSession.MasterName);
            Assert.Equal(1, loaded);

            control.SetPrivateMode(true);
            Assert.True(Loopback.Until(() => control.IsPrivate));

            control.EndSession();
            // Ending a session raises SessionEnded once and clears loaded and recording.
            Assert.True(Loopback.Until(() => ended == 1 && !control.Loaded && !control.IsRecording));
        }

        [Fact]
        public void SystemCommFollowsTheSessionTheDatabaseAndTheRecorder()
        {
            SystemComm comm = new SystemComm(client);
            List<string> files = new List<string>();
            comm.RecorderFileStarted += (s, e) => files.Add("started");
            comm.RecorderFileCompleted += (s, e) => files.Add("completed");
            Connect();
            // Start is called after Connect, and the Stop in the finally runs even when an
            // assertion fails.
            comm.Start();
            try
            {
                Assert.True(Loopback.Until(() => comm.DatabaseOnline && comm.RecorderOnline));
                // The system starts in public mode.
                Assert.True(comm.IsPublic);

                comm.StartRecord("M-2");
                Assert.True(Loopback.Until(() => comm.MasterID == "M-2" && comm.SystemRecording && comm.MasterStarted && comm.LocalRecording));

                comm.StopRecord();
                Assert.True(Loopback.Until(() => !comm.SystemRecording && !comm.LocalRecording));
                // The file events arrive on their own, so their count is awaited separately before
                // their order is checked.
                Assert.True(Loopback.Until(() => files.Count == 2));
                Assert.Equal(new[] { "started", "completed" }, files.ToArray());
            }
            finally
            {
                comm.Stop();
            }
        }

        [Fact]
        public void MessageQueueHandsOnMessagesInOrder()
        {
            MessageQueue queue = new MessageQueue();
            List<byte> types = new List<byte>();
            // The lock guards the list against the handler adding to it from a thread other than
            // the test's.
            queue.MessageAvailable += (s, e) => { lock (types) types.Add(e.Args.MessageType); };
            queue.Start();
            for (byte i = 1; i <= 20; i++)
                queue.Enqueue(client, new Message(Classes.Event, Services.Chat, i));
            Assert.True(Loopback.Until(() => types.Count == 20));
            Assert.Equal(Enumerable.Range(1, 20).Select(i => (byte)i), types);
            queue.Stop();
            // After Stop, the single-argument Enqueue given null throws an ArgumentException.
            Assert.Throws<ArgumentException>(() => queue.Enqueue(null));
        }
    }
}
