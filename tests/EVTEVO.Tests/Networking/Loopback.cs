using System;
using System.IO;
using System.Net;
using System.Threading;
using EVTEVO.Configuration;
using EVTEVO.Networking;

namespace EVTEVO.Tests.Networking
{
    /// <summary>
    /// Points discovery at the loopback network, from the tests' global configuration, before any
    /// test sends a datagram; and waits for things that arrive on other threads.
    /// </summary>
    static class Loopback
    {
        public const int EventManagerPort = 6110;

        static Loopback()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "global.config.xml");
            UdpEasyButton.BroadcastAddress = IPAddress.Parse(GlobalConfigurations.LoadFile(file).Discovery_Address);
        }

        public static void Use()
        {
        }

        public static bool Until(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
