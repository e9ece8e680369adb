using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using EVTEVO.Common.Guids;
using EVTEVO.Networking;
using EVTEVO.Networking.WebServer;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Chat;
using EVTEVO.Protocol.Device;
using EVTEVO.StandIn;
using Xunit;

namespace EVTEVO.Tests.Networking
{
    /// <summary>
    /// All these tests bind the same event manager port, so xUnit has to run them one after another
    /// in a single collection instead of in parallel.
    /// </summary>
    [Collection("Network")]
    public class ServerTests
    {
        public ServerTests()
        {
            // The body is empty; the call exists to trigger Loopback's static constructor, which
            // sets the broadcast address before any datagram is sent.
            Loopback.Use();
        }

        /// <summary>
        /// Connects a client subscribed to the given services and blocks until it has registered,
        /// failing the test if it does not register within Until's ten-second default.
        /// </summary>
        static SystemConnection Client(string label, params byte[] services)
        {
            SystemConnection client = new SystemConnection { Label = label };
            foreach (byte service in services)
                client.ServicesSubscribed.Add(service);
            Assert.True(client.Connect("127.0.0.1", Loopback.EventManagerPort));
            Assert.True(Loopback.Until(() => client.IsRegistered));
            return client;
        }

        [Fact]
        public void ServerGivesAddressesAndRoutesToOneClientOrToAllButTheSender()
        {
            using (StandInEventManager manager = new StandInEventManager(Loopback.EventManagerPort))
            {
                SystemConnection a = Client("a", Services.Chat), b = Client("b", Services.Chat), c = Client("c", Services.Chat);
                // Each client must be given its own component address.
                Assert.Equal(3, new[] { a, b, c }.Select(x => x.Address.Component).Distinct().Count());
                Assert.Equal(3, manager.Server.Connections.Count);

                List<string> got = new List<string>();
                foreach (SystemConnection x in new[] { a, b, c })
                {
                    string name = x.Label;
                    // Handlers run on the connections' receive threads, which is why the shared
                    // list is locked.
                    x.MessageReceived += (s, e) =>
                    {
                        if (e.Args.Service == Services.Chat)
                            lock (got) got.Add(name + ":" + new MessageMessage(e.Args.GetMessage()).Text);
                    };
                }

                a.SendMessage(new MessageMessage(Classes.Event) { Text = "to b", Destination = b.Address });
                Assert.True(Loopback.Until(() => got.Count == 1));
                a.SendMessage(new MessageMessage(Classes.Event) { Text = "to all", Destination = Addresses.SystemBroadcast });
                Assert.True(Loopback.Until(() => got.Count == 3));
                System.Threading.Thread.Sleep(200);
                // "to b" reaches only b, and the broadcast reaches b and c but not the sender a.
                // The list is sorted because the arrival order between threads is not fixed. The
                // 200 ms sleep gives any extra delivery time to arrive, so the exact comparison
                // can catch it.
                Assert.Equal(new[] { "b:to all", "b:to b", "c:to all" }, got.OrderBy(x => x).ToArray());
                foreach (SystemConnection x in new[] { a, b, c }) x.Disconnect();
            }
        }

        [Fact]
        public void ClientRegistersGetsTheDeviceListAndHearsTheServerDrop()
        {
            // There is no using block, because the manager is disposed partway through the test to
            // drop the connection.
            StandInEventManager manager = new StandInEventManager(Loopback.EventManagerPort);
            Guid deviceId = Guid.NewGuid();
            manager.Devices.Add(new DeviceInfo { ID = deviceId, DeviceAddress = 0, Available = true, IP = "127.0.0.1", Port = 6110 });
            SystemConnection client = new SystemConnection();
            List<DeviceInfo> available = new List<DeviceInfo>();
            client.DeviceAvailable += (s, e) => available.Add(e.Device);
            DisconnectedReason? reason = null;
            client.Disconnected += (s, e) => reason = e.Reason;

            Assert.True(client.Connect("127.0.0.1", Loopback.EventManagerPort));
            Assert.True(Loopback.Until(() => available.Count == 1));
            Assert.True(client.IsRegistered);
            // The first and only client on a fresh server is given component 1.
            Assert.Equal(1, client.Address.Component);
            Assert.Equal(deviceId, client.Devices.Single().ID);
            Assert.Equal(deviceId, client.ConnectedDevice.ID);

            manager.Dispose();
            Assert.True(Loopback.Until(() => reason != null));
            // Shutting down the server must be reported as LostConnection, and the client's
            // registration has to be cleared.
            Assert.Equal(DisconnectedReason.LostConnection, reason);
            Assert.False(client.IsRegistered);
        }

        [Fact]
        public void ClientFindsTheSystemByDiscoveryAndReconnectsAfterARestart()
        {
            Guid location = Guid.NewGuid(), deviceId = Guid.NewGuid();
            // The manager is reassigned after the restart, so it is disposed in the finally block
            // rather than by using.
            StandInEventManager manager = new StandInEventManager(Loopback.EventManagerPort) { LocationID = location };
            manager.Devices.Add(new DeviceInfo { ID = deviceId, Available = true, IP = "127.0.0.1", Port = 6110 });
            manager.AnswerDiscovery("recorder", deviceId, DeviceType.DigitalRecorder);
            ClientSystemConnection client = new ClientSystemConnection();
            int registrations = 0;
            client.Registered += (s, e) => registrations++;
            try
            {
                // The client gets no device list, so it has to find the system by location ID
                // through the discovery answer set up above.
                client.ConnectToSystem(location, new List<DeviceInfo>());
                Assert.True(Loopback.Until(() => registrations == 1));
                Assert.Equal(location, client.LocationID);

                manager.Dispose();
                Assert.True(Loopback.Until(() => !client.IsConnected));
                manager = new StandInEventManager(Loopback.EventManagerPort) { LocationID = location };
                // The wait here is longer than the default, to cover the time the client needs to
                // reconnect to the new manager and register a second time.
                Assert.True(Loopback.Until(() => registrations == 2, 30000));
            }
            finally
            {
                // Turns monitoring off before disconnecting, and disposes whichever manager is
                // current, even when an assertion has failed.
                client.MonitorConnection = false;
                client.Disconnect();
                manager.Dispose();
            }
        }

        [Fact]
        public void DeviceDiscoveryAndUdpGetTheAnswersOfADevice()
        {
            Guid deviceId = Guid.NewGuid();
            using (StandInEventManager manager = new StandInEventManager(Loopback.EventManagerPort))
            {
                manager.AnswerDiscovery("mixer", deviceId, DeviceType.Mixer);
                DeviceDiscovery discovery = new DeviceDiscovery();
                List<DiscoveryResponse> answers = new List<DiscoveryResponse>();
                discovery.ResponseReceived += (s, e) => answers.Add(e.Response);
                discovery.Enabled = true;
                try
                {
                    discovery.DiscoverDevices();
                    Assert.True(Loopback.Until(() => answers.Any(a => a.Message.ID == deviceId)));
                    Assert.Equal("mixer", answers.First(a => a.Message.ID == deviceId).Message.Name);
                    // Every answer comes from the loopback address, so checking the first one is
                    // enough.
                    Assert.Equal(IPAddress.Loopback, answers.First().Ipaddress);
                }
                finally
                {
                    discovery.CancelDiscovery();
                    discovery.Enabled = false;
                }
            }

            UdpEasyButton udp = new UdpEasyButton();
            List<string> heard = new List<string>();
            udp.MessageReceived += (s, e) => heard.Add(e.Port + ":" + e.MessageString);
            udp.AddPortToListen(18201);
            try
            {
                // The empty datagram must not raise an event: only "direct" and "hello" are
                // expected, and the sorted comparison fails on a third entry.
                new UdpEasyButton().SendMessage(new byte[0], "127.0.0.1", 18201);
                // The broadcast reaches the local listener only because Loopback pointed the
                // broadcast address at the configured discovery address.
                udp.BroadcastMessage("hello", 18201);
                new UdpEasyButton().SendMessage("direct", "127.0.0.1", 18201);
                Assert.True(Loopback.Until(() => heard.Count == 2));
                Assert.Equal(new[] { "18201:direct", "18201:hello" }, heard.OrderBy(h => h).ToArray());
            }
            finally
            {
                udp.RemoveAllPortsFromListen();
            }
        }

        [Fact]
        public void DeviceRegistrationRegistersAndUnregistersThroughTheServer()
        {
            Guid location = Guid.NewGuid(), deviceId = Guid.NewGuid();
            using (StandInEventManager manager = new StandInEventManager(Loopback.EventManagerPort))
            {
                manager.Devices.Add(new DeviceInfo { ID = deviceId, Available = true, IP = "127.0.0.1" });
                SystemConnection client = new SystemConnection();
                List<DeviceInfo> gone = new List<DeviceInfo>();
                client.DeviceUnavailable += (s, e) => gone.Add(e.Device);
                Assert.True(client.Connect("127.0.0.1", Loopback.EventManagerPort));
                Assert.True(Loopback.Until(() => client.Devices.Count == 1));
                Assert.True(DeviceRegistration.RegisterDeviceToLocation(IPAddress.Loopback, location, true));
                // A successful location registration must update the manager's LocationID.
                Assert.Equal(location, manager.LocationID);
                Assert.True(DeviceRegistration.RegisterDeviceToDevice(IPAddress.Loopback, IPAddress.Parse("127.0.0.2")));
                // One helper runs a second exchange after the first has ended.
                DeviceRegisterHelper helper = new DeviceRegisterHelper(IPAddress.Loopback);
                for (int i = 0; i < 2; i++)
                {
                    helper.RegisterWithDevice(IPAddress.Parse("127.0.0.2"));
                    Assert.True(helper.WaitAndGetResult());
                }
                Assert.True(DeviceRegistration.RegisterDeviceToDatabase(IPAddress.Loopback, IPAddress.Loopback, 1433, "EVTEVO", "", "sa", "pw"));
                // The same request with an empty database name must be refused.
                Assert.False(DeviceRegistration.RegisterDeviceToDatabase(IPAddress.Loopback, IPAddress.Loopback, 1433, "", "", "sa", "pw"));
                Assert.True(DeviceRegistration.UnRegisterDevice(IPAddress.Loopback, deviceId));
                // Unregistering removes the device from the manager's list.
                Assert.Empty(manager.Devices);
                // A client made with the default subscriptions hears the list without the device.
                Assert.True(Loopback.Until(() => gone.Count == 1));
                Assert.Equal(deviceId, gone[0].ID);
                Assert.Empty(client.Devices);
                // A second unregister of the same ID fails, because the device is already gone.
                Assert.False(DeviceRegistration.UnRegisterDevice(IPAddress.Loopback, deviceId));
                client.Disconnect();
            }
        }

        [Fact]
        public void FirewallPuncherReturnsThroughItsErrorPath()
        {
            List<string> traced = new List<string>();
            TraceListener listener = new DelegateListener(traced);
            Trace.Listeners.Add(listener);
            try
            {
                // These calls are expected to return normally; the assertions below check only
                // what they traced.
                FirewallPuncher.OpenPortTCP(6110);
                FirewallPuncher.OpenPortUDP(8200);
                FirewallPuncher.ExceptionToFirewall("/bin/true", "test");
            }
            finally
            {
                // The listener is removed in finally so later trace output does not go into this
                // list.
                Trace.Listeners.Remove(listener);
            }
            // The traced lines must name the protocol and port of each request.
            Assert.Contains(traced, t => t.Contains("TCP port 6110"));
            Assert.Contains(traced, t => t.Contains("UDP port 8200"));
        }

        class DelegateListener : TraceListener
        {
            readonly List<string> lines;
            public DelegateListener(List<string> lines) { this.lines = lines; }
            /// <summary>
            /// Only WriteLine output is collected, so each traced message is one list entry.
            /// </summary>
            public override void Write(string message) { }
            public override void WriteLine(string message) { lines.Add(message); }
        }

        [Fact]
        public void ByteParserSplitsLines()
        {
            ByteParser parser = new ByteParser(System.Text.Encoding.ASCII.GetBytes("GET / HTTP/1.1\r\n\r\nlast"));
            Assert.Equal("GET / HTTP/1.1", parser.ReadLine().ToString());
            // The offset is 16: the 14 characters of the request line plus the two bytes of CRLF.
            Assert.Equal(16, parser.CurrentOffset);
            // The blank CRLF line is returned as an empty line, not as the end of input.
            Assert.Equal("", parser.ReadLine().ToString());
            // The trailing "last" has no line terminator and is still returned as a line; after
            // it, ReadLine returns null.
            Assert.Equal("last", parser.ReadLine().ToString());
            Assert.Null(parser.ReadLine());
        }
    }
}
