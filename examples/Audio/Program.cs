/*
 * Runs the Recorder and Player end to end. After printing every device, it records from the first
 * device with inputs into the file named by the first argument, or else a temp Ogg file, and then
 * plays that file on the default output. The exit code is 0 only when playback reports end of file
 * within ten seconds; it is 1 when no suitable device exists or end of file is not reached.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using EVTEVO.Audio;

namespace EVTEVO.Examples.Audio
{
    /// <summary>
    /// Lists the audio devices, records two seconds from the first input to an Ogg file and plays
    /// it back, printing the status and the levels.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "evtevo-example.ogg");
            foreach (DeviceInfo device in DeviceInfo.GetDevices())
                Console.WriteLine("Device {0}: {1} ({2}), {3} in, {4} out", device.Index, device.Name, device.DriverType, device.NumberInputs, device.NumberOutputs);
            DeviceInfo input = DeviceInfo.GetDevices().FirstOrDefault(d => d.NumberInputs > 0);
            DeviceInfo output = DeviceInfo.GetDefaultOutput();
            if (input == null || output == null)
            {
                Console.WriteLine("No input or output device");
                return 1;
            }

            Recorder recorder = new Recorder();
            int levelCount = 0;
            recorder.RecorderEvent += (s, e) => Console.WriteLine("Recorder {0}: {1}", e.EventType, e.Status);
            recorder.LevelsEvent += (s, e) =>
            {
                // Prints one levels event in twenty (the 1st, 21st, 41st and so on), because
                // levelCount is tested before it is incremented.
                if (levelCount++ % 20 == 0)
                    Console.WriteLine("Levels: {0}", string.Join(" ", e.Levels.Peaks.Select(p => p.ToString("0.00"))));
            };
            recorder.SetInputDevice(input.DriverType, input.Name);
            recorder.SetOutputFormat(AudioCodec.Vorbis, MediaContainer.Ogg);
            recorder.Filename = file;
            recorder.Prepare();
            recorder.Start();
            Thread.Sleep(2000);
            recorder.Stop();
            // Waits 200 ms after Stop before Dispose; the file is opened for playback only after
            // the recorder is disposed.
            Thread.Sleep(200);
            recorder.Dispose();

            Player player = new Player();
            ManualResetEvent ended = new ManualResetEvent(false);
            player.StatusChanged += (s, e) =>
            {
                Console.WriteLine("Player {0}", e.Status);
                if (e.Status == PlayerStatus.EndOfFile)
                    ended.Set();
            };
            player.SetOutputDevice(output.DriverType, output.Name);
            player.OpenFile(file);
            Console.WriteLine("Playing {0}: {1:0.00} s, {2} channels", file, player.Duration, player.NumberInputChannels);
            player.Play();
            // The StatusChanged handler sets ended on EndOfFile. WaitOne returns false if that has
            // not happened within 10000 ms, and Position then shows how far playback got.
            bool ok = ended.WaitOne(10000);
            Console.WriteLine("Played to {0:0.00} s", player.Position);
            player.CloseFiles();
            return ok ? 0 : 1;
        }
    }
}
