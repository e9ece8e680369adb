using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Microsoft.Shell
{
    /// <summary>
    ///     Lets only the first instance of an application run. A named mutex tells the first
    ///     instance from later ones, and a later one sends its command line over a named pipe to
    ///     the first, which hands it to SignalExternalCommandLineArgs on its UI thread.
    /// </summary>
    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;
        private static CancellationTokenSource listening;

        /// <summary>
        ///     Returns true for the first instance, which then listens for later ones; a later
        ///     instance sends its arguments and gets false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            string name = uniqueName + Environment.UserName;
            singleInstanceMutex = new Mutex(true, name, out bool firstInstance);
            if (firstInstance)
            {
                listening = new CancellationTokenSource();
                Task.Run(() => Listen(name, listening.Token));
            }
            else
            {
                SignalFirstInstance(name, Environment.GetCommandLineArgs());
            }
            return firstInstance;
        }

        public static void Cleanup()
        {
            listening?.Cancel();
            singleInstanceMutex?.Close();
            singleInstanceMutex = null;
        }

        private static async Task Listen(string name, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                using (var pipe = new NamedPipeServerStream(name, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
                {
                    try
                    {
                        await pipe.WaitForConnectionAsync(token);
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }
                    var args = new List<string>();
                    using (var reader = new StreamReader(pipe))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            args.Add(line);
                        }
                    }
                    Application.Current?.Dispatcher.Invoke(() => ((TApplication)Application.Current).SignalExternalCommandLineArgs(args));
                }
            }
        }

        private static void SignalFirstInstance(string name, IEnumerable<string> args)
        {
            using (var pipe = new NamedPipeClientStream(".", name, PipeDirection.Out))
            {
                pipe.Connect(5000);
                using (var writer = new StreamWriter(pipe))
                {
                    foreach (var arg in args)
                    {
                        writer.WriteLine(arg);
                    }
                }
            }
        }
    }
}
