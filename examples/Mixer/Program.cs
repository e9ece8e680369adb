/*
 * Talks to a P306 mixer through P306Mixer's events. The profile response prints the format
 * version, the LED brightness and every input and output, and the attenuation response confirms
 * the change. Each handler signals the same AutoResetEvent, so each WaitOne consumes exactly one
 * reply. The exit code is 0 only if both replies arrive, each within five seconds.
 */
using System;
using System.Threading;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.P306;

namespace EVTEVO.Examples.Mixer
{
    /// <summary>
    /// Connects to a P306 mixer (the stand-in one when EVTEVO_STANDIN_MIXER=P306), reads its
    /// profile, sets an output attenuation and prints the replies.
    /// </summary>
    class Program
    {
        static int Main()
        {
            P306Mixer mixer = new P306Mixer();
            AutoResetEvent replied = new AutoResetEvent(false);
            mixer.CommunicationStarted += (s, e) => Console.WriteLine("Connected to the P306");
            mixer.GetProfileResponseReceived += (s, e) =>
            {
                P306Profile profile = e.Profile;
                Console.WriteLine("Profile format {0}.{1}.{2}, front panel LED brightness {3}", profile.ProfileFormatVersionMajor,
                    profile.ProfileFormatVersionMinor, profile.ProfileFormatVersionRevision, profile.FrontPanelLEDBrightness);
                foreach (AudioInput input in profile.AudioInputs)
                    Console.WriteLine("  input {0}: {1}, gain {2}, {3}, HPF {4}, LPF {5}", input.Position, input.IsEnabled ? "on" : "off",
                        input.Gain, input.Type, input.HighPassFilter, input.LowPassFilter);
                // Outputs are counted from zero in the profile but printed from one, so index 0 is
                // shown as output 1.
                for (int o = 0; o < profile.AudioOutputs.Count; o++)
                    Console.WriteLine("  output {0}: {1}, attenuation {2} dB", o + 1, profile.AudioOutputs[o].OutputEnabled ? "on" : "off",
                        profile.AudioOutputs[o].OutputAttenuation);
                replied.Set();
            };
            mixer.SetOutputAttenuationResponseReceived += (s, e) =>
            {
                Console.WriteLine("Output {0} attenuation set to {1}", e.Message.Parameters[0] + 1, e.IntegerValue);
                replied.Set();
            };
            mixer.CommandErrorResponseReceived += (s, e) => Console.WriteLine("Mixer error {0} for {1}", e.ErrorMessage, e.Command);

            // If Connect returns false, the run ends with exit code 1 before any request is sent.
            if (!mixer.Connect())
            {
                Console.WriteLine("No P306 found (set EVTEVO_STANDIN_MIXER=P306 to use the stand-in)");
                return 1;
            }
            mixer.GetProfile().Wait();
            bool ok = replied.WaitOne(5000);
            // Sets output index 2 to -9. If the reply carries that index in Parameters[0], the
            // handler prints it as output 3.
            mixer.SetOutputAttenuation(2, -9).Wait();
            ok &= replied.WaitOne(5000);
            mixer.Disconnect(true);
            return ok ? 0 : 1;
        }
    }
}
