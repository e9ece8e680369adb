using System;
using System.Threading;
using EVTEVO.Networking;
using EVTEVO.Protocol;
using EVTEVO.Protocol.Chat;
using EVTEVO.StandIn;

namespace EVTEVO.Examples.Chat
{
    /// <summary>
    /// Starts a SystemServer on loopback (inside the stand-in event manager), connects two clients
    /// and sends a chat line from one to the other.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 16110;
            using (StandInEventManager manager = new StandInEventManager(port))
            {
                SystemConnection ann = Join("ann", port), bob = Join("bob", port);
                Console.WriteLine("ann is {0}, bob is {1}", ann.Address, bob.Address);

                ManualResetEvent arrived = new ManualResetEvent(false);
                MessageSwitch chat = new MessageSwitch();
                chat.MessageEventReceived += (sender, e) =>
                {
                    Console.WriteLine("bob got from {0} ({1}) at {2:HH:mm:ss}: {3}", e.Message.User, e.Message.Source, e.Message.Time, e.Message.Text);
                    arrived.Set();
                };
                bob.MessageReceived += (sender, e) =>
                {
                    // Only Chat-service messages reach the switch, whose MessageEventReceived
                    // prints the line and releases the wait.
                    if (e.Args.Service == Services.Chat)
                        chat.HandleMessage(sender, e.Args);
                };

                MessageMessage line = new MessageMessage(Classes.Event) { Text = "Hello bob", User = "ann", Time = DateTime.Now, Destination = bob.Address };
                Console.WriteLine("ann sends: {0}", line.Text);
                ann.SendMessage(line);
                bool ok = arrived.WaitOne(5000);
                ann.Disconnect();
                bob.Disconnect();
                return ok ? 0 : 1;
            }
        }

        static SystemConnection Join(string label, int port)
        {
            SystemConnection client = new SystemConnection { Label = label };
            client.ServicesSubscribed.Add(Services.Chat);
            if (!client.Connect("127.0.0.1", port))
                throw new InvalidOperationException("Cannot connect to port " + port);
            // Polls IsRegistered every 20 ms for at most 250 tries, about five seconds. The client
            // is returned even if registration never happens, so that failure shows up later as
            // the message not arriving.
            for (int i = 0; i < 250 && !client.IsRegistered; i++)
                Thread.Sleep(20);
            return client;
        }
    }
}
