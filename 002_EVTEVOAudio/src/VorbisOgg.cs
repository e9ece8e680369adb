/*
 * Cuts a time range from a media file by running the ffmpeg command-line tool with stream copy,
 * and reports success by its exit code.
 */
using System;
using System.Globalization;

using System.Diagnostics;

namespace EVTEVO.Audio {
	public class VorbisOgg {
		public static bool Cut(string inputFile, string outputFile, double startSeconds, double endSeconds, out double actualStartSeconds) {
			// Stays equal to the requested start on every path, including failure.
			actualStartSeconds = startSeconds;

			Process process = new Process();
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.UseShellExecute = false;

			process.StartInfo.FileName = Environment.OSVersion.Platform == PlatformID.Unix ? "ffmpeg" : "ffmpeg.exe";
			// Invariant culture keeps decimals like 12.5 from becoming 12,5; the duration is end
			// minus start, so cutting 10 to 25 passes -t 15, and -y overwrites any existing
			// output.
			process.StartInfo.Arguments = string.Format(CultureInfo.InvariantCulture, "-ss {0} -i \"{1}\" -t {2} -codec copy \"{3}\" -y", startSeconds, inputFile, endSeconds - startSeconds, outputFile);

			process.StartInfo.RedirectStandardError = true;

            try
            {
                process.Start();

                string output = null;
                // Draining stderr line by line until it closes keeps the child from blocking on a
                // full pipe before WaitForExit.
                while ((output = process.StandardError.ReadLine()) != null)
                {
                    int idx = output.IndexOf("time=");
                    if (idx > 0)
                    {                        
                        // Any exception here, from the child start or reading, falls
                        // through to returning false.
                        string[] parts = output.Substring(idx, Math.Min(16, output.Length - idx)).Split('=');
                        TimeSpan parsed;
                        if (parts.Length > 1)
                            TimeSpan.TryParse(parts[1], out parsed);
                    }
                }

                process.WaitForExit();

                // Only exit code zero counts as success; any other code returns false.
                if (process.ExitCode == 0)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
		}
	}
}
