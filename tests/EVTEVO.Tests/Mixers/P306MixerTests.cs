using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.P306;
using EVTEVO.StandIn;
using HidLibrary;
using Xunit;

namespace EVTEVO.Tests.Mixers
{
    /// <summary>
    /// P306Mixer as the P306 tool drives it, against the stand-in P306 that the setting chooses.
    /// </summary>
    [Collection("Mixer")]
    public class P306MixerTests : IDisposable
    {
        readonly P306Mixer mixer = new P306Mixer();

        public P306MixerTests()
        {
            // The setting is made before Connect because the device search reads it. One test
            // clears it, and the next test's constructor sets it again.
            Environment.SetEnvironmentVariable(HidDevices.StandInSetting, "P306");
            Assert.True(mixer.Connect());
        }

        public void Dispose()
        {
            mixer.Disconnect(false);
        }

        static StandInMixer Device
        {
            get { return StandInMixer.Find("P306", StandInMixer.VendorId, new[] { 2 }); }
        }

        /// <summary>
        /// Subscribes before sending, then waits up to 5000 ms. Unlike the Nimble helper, it
        /// overwrites got on each event, so it returns the args of the last event raised before it
        /// returns. The handler is never removed.
        /// </summary>
        static T Await<T>(Action<EventHandler<T>> subscribe, Func<System.Threading.Tasks.Task> send) where T : EventArgs
        {
            T got = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            subscribe((s, e) => { got = e; arrived.Set(); });
            send().Wait();
            Assert.True(arrived.WaitOne(5000), typeof(T).Name + " did not arrive");
            return got;
        }

        [Fact]
        public void ConnectStartsAndDisconnectClosesCommunication()
        {
            // A second mixer, separate from the one the constructor connected, lets its events be
            // counted from connect to disconnect.
            P306Mixer other = new P306Mixer();
            int started = 0, closed = 0;
            other.CommunicationStarted += (s, e) => started++;
            other.CommunicationClosed += (s, e) => closed++;
            Assert.True(other.Connect());
            Assert.True(other.IsConnected);
            other.Disconnect(true);
            Assert.False(other.IsConnected);
            // Each event fired exactly once across one connect and one disconnect.
            Assert.Equal(new[] { 1, 1 }, new[] { started, closed });
            // Once the mixer is disconnected, a request's task faults and Wait wraps the error in
            // an AggregateException.
            Assert.Throws<AggregateException>(() => other.GetProfile().Wait());

            Environment.SetEnvironmentVariable(HidDevices.StandInSetting, null);
            Assert.False(new P306Mixer().Connect());
        }

        [Fact]
        public void UpgradeStatusGivesTheFirmwareAndMicrophoneStatuses()
        {
            UpgradeStatusReceivedArgs status = Await<UpgradeStatusReceivedArgs>(h => mixer.UpgradeStatusReceived += h, mixer.GetUpgradeStatus);
            Assert.True(status.IsStatusOK);
            Assert.Equal("3.0.0", status.FirmwareVersion);
            // All six microphones report MicUpdateStatus.None.
            Assert.Equal(6, status.MicUpdateStatuses.Count(m => m == MicUpdateStatus.None));
            Assert.Equal("3.0.0", Await<FirmwareVersionResponseReceivedArgs>(h => mixer.GetFirmwareVersionResponseReceived += h, mixer.GetFirmwareVersion).Version);
        }

        [Fact]
        public void ChangedProfileWrittenToTheMixerComesBackChanged()
        {
            P306Profile profile = Await<P306ProfileReceivedArgs>(h => mixer.GetProfileResponseReceived += h, mixer.GetProfile).Profile;
            Assert.Equal(6, profile.AudioInputs.Count);
            // Four values in different parts of the profile are changed: the front panel, one
            // input, one output and the advanced settings.
            profile.FrontPanelLEDBrightness = 42;
            profile.AudioInputs[3].HighPassFilter = HighPassFilterValues.EightyHz;
            profile.AudioOutputs[1].OutputAttenuation = -7;
            profile.AdvancedConfiguration.NoiseFloor = -20;
            ProfileVersionResponseReceivedArgs saved = Await<ProfileVersionResponseReceivedArgs>(h => mixer.SetProfileResponseReceived += h, () => mixer.SetProfile(profile));
            // The save reply carries profile version 2.0.0.
            Assert.Equal("2.0.0", saved.Version);

            P306Profile back = Await<P306ProfileReceivedArgs>(h => mixer.GetProfileResponseReceived += h, mixer.GetProfile).Profile;
            Assert.Equal(42, back.FrontPanelLEDBrightness);
            Assert.Equal(HighPassFilterValues.EightyHz, back.AudioInputs[3].HighPassFilter);
            // The input at index 3 reports position 4, one above its index, and keeps it through
            // the write.
            Assert.Equal(4, back.AudioInputs[3].Position);
            Assert.Equal(-7, back.AudioOutputs[1].OutputAttenuation);
            Assert.Equal(-20, back.AdvancedConfiguration.NoiseFloor);
        }

        [Fact]
        public void OutputMixingAndHeadphonesRaiseTheirReplies()
        {
            // The reply to an attenuation of -12 carries 12, the value without its sign.
            Assert.Equal(12, Await<IntegerResponseReceivedArgs>(h => mixer.SetOutputAttenuationResponseReceived += h, () => mixer.SetOutputAttenuation(1, -12)).IntegerValue);
            BooleanResponseReceivedArgs enable = Await<BooleanResponseReceivedArgs>(h => mixer.SetOutputChannelInputEnableResponseReceived += h, () => mixer.SetOutputInputEnable(1, 4, true));
            Assert.True(enable.BooleanValue);
            // The enable reply's parameters echo the output and input numbers, 1 and 4.
            Assert.Equal(new byte[] { 1, 4 }, enable.Message.Parameters);
            Assert.Equal(15, Await<IntegerResponseReceivedArgs>(h => mixer.SetOutputChannelInputAttenuationResponseReceived += h, () => mixer.SetOutputInputAttenuation(1, 4, -20)).IntegerValue);
            Assert.False(Await<BooleanResponseReceivedArgs>(h => mixer.SetUSBInputOutputEnableResponseReceived += h, () => mixer.SetUSBInputOutputEnable(2, 1, false)).BooleanValue);
            Assert.True(Await<BooleanResponseReceivedArgs>(h => mixer.SetUSBInputHeadphonesEnableResponseReceived += h, () => mixer.SetUSBInputHeadphonesEnable(0, true)).BooleanValue);
            Assert.True(Await<BooleanResponseReceivedArgs>(h => mixer.SetHeadphonesMutingResponseReceived += h, () => mixer.SetHeadphonesMuting(true)).BooleanValue);
            Assert.True(Await<BooleanResponseReceivedArgs>(h => mixer.GetHeadphonesMutingResponseReceived += h, mixer.GetHeadphonesMuting).BooleanValue);
        }

        [Fact]
        public void FiltersAndGlobalSettings()
        {
            Assert.Equal(LowPassFilterValues.SevenKHz, Await<LowPassFilterReceivedArgs>(h => mixer.SetLowPassFilterResponseReceived += h, () => mixer.SetLowPassFilter(5, LowPassFilterValues.SevenKHz)).Value);
            // The high-pass write's reply is only awaited. The read that follows checks both the
            // input number, as a byte, and the stored value.
            Await<HighPassFilterReceivedArgs>(h => mixer.SetHighPassFilterResponseReceived += h, () => mixer.SetHighPassFilter(5, HighPassFilterValues.HighPass_315hz));
            HighPassFilterReceivedArgs hpf = Await<HighPassFilterReceivedArgs>(h => mixer.GetHighPassFilterResponseReceived += h, () => mixer.GetHighPassFilter(5));
            Assert.Equal(new object[] { (byte)5, HighPassFilterValues.HighPass_315hz }, new object[] { hpf.input, hpf.Value });
            // Reads back the low-pass value set on input 5 at the start of the test.
            Assert.Equal(LowPassFilterValues.SevenKHz, Await<LowPassFilterReceivedArgs>(h => mixer.getLowPassFilterResponseReceived += h, () => mixer.GetLowPassFilter(5)).Value);
            // Global mute is answered through GlobalMuteEventReceived rather than through a
            // Set...Response event.
            Assert.True(Await<BooleanResponseReceivedArgs>(h => mixer.GlobalMuteEventReceived += h, () => mixer.SetGlobalMute(true)).BooleanValue);
            Assert.True(Await<BooleanResponseReceivedArgs>(h => mixer.SetPlaybackModeResponseReceived += h, () => mixer.SetPlaybackMode(true)).BooleanValue);

            // Each call sends an out-of-range value without waiting for a reply event; Wait only
            // makes sure the send has completed.
            mixer.SetFrontPanelLEDBrightness(250).Wait();
            mixer.SetCommonModeRejection(0).Wait();
            mixer.SetMicrophoneActivationLevel(5).Wait();
            // The values are clamped before they are sent, and the mixer keeps them in its profile.
            P306Profile profile = Await<P306ProfileReceivedArgs>(h => mixer.GetProfileResponseReceived += h, mixer.GetProfile).Profile;
            // 250 is clamped to 100 and 0 to 1.
            Assert.Equal(100, profile.FrontPanelLEDBrightness);
            Assert.Equal(1, profile.AdvancedConfiguration.CommonModeRejection);
            // The activation level 5 comes back as 10 - 50, that is -40.
            Assert.Equal(10 - 50, profile.AdvancedConfiguration.MicrophoneActivationLevel);
        }

        [Fact]
        public void MicrophoneFailuresOnRequestAndUnasked()
        {
            // The device reports a failure on input 2 without being asked. The send step only
            // triggers the device and returns a finished task, since the mixer itself sends
            // nothing.
            MicFailureEventArgs failure = Await<MicFailureEventArgs>(h => mixer.MicrophoneFailureEventRecieved += h, () => { Device.ReportMicrophoneFailure(2, true, false); return System.Threading.Tasks.Task.FromResult(0); });
            Assert.Equal(new object[] { 2, true, false }, new object[] { failure.Input, failure.IsHardwareFailure, failure.IsSerialFailure });
            // Asked afterwards, the mixer gets six entries, and the Key for input 2 is true,
            // matching the hardware flag reported above.
            List<KeyValuePair<bool, bool>> failures = Await<MicFailuresReceivedArgs>(h => mixer.MicrophoneFailuresEventReceived += h, mixer.GetMicrophoneFailures).MicFailures;
            Assert.Equal(6, failures.Count);
            Assert.True(failures[2].Key);
            // Clears the failure reported above.
            Device.ReportMicrophoneFailure(2, false, false);
        }

        [Fact]
        public void SaveDemoModeAndErrorReplies()
        {
            // These calls wait only for the sends. SpinUntil then polls the device for up to 5000
            // ms until it has stored slot 3 and entered demo mode.
            mixer.Save(3).Wait();
            mixer.EnableDemoMode(true).Wait();
            Assert.True(SpinWait.SpinUntil(() => Device.SavedSlot == 3 && Device.DemoMode, 5000));
            mixer.EnableDemoMode(false).Wait();

            // Flipping every bit of byte 10 keeps the length but breaks the checksum.
            byte[] corrupt = P306DataStructure.GetBytes(P306DataStructure.GetDefaultProfile());
            corrupt[10] ^= 0xFF;
            HIDCommandMessage bad = new HIDCommandMessage { Command = HIDCommandIDs.SetProfile, Data = corrupt };
            // The length goes into the first two parameters, high byte first: for 334 bytes that
            // is 1 and 78.
            bad.Parameters[0] = (byte)(corrupt.Length >> 8);
            bad.Parameters[1] = (byte)corrupt.Length;
            // The error reply names the failed command and InvalidChecksum.
            CommandErrorReceivedArgs error = Await<CommandErrorReceivedArgs>(h => mixer.CommandErrorResponseReceived += h, () => mixer.SendCommand(bad));
            Assert.Equal(new object[] { HIDCommandIDs.SetProfile, SuccessCodes.InvalidChecksum }, new object[] { error.Command, error.ErrorMessage });
            // A command ID the device does not handle is answered with INVALID_COMMAND.
            Assert.Equal(SuccessCodes.INVALID_COMMAND, Await<CommandErrorReceivedArgs>(h => mixer.CommandErrorResponseReceived += h, () => mixer.SendCommand(new HIDCommandMessage { Command = (HIDCommandIDs)0x6E })).ErrorMessage);
        }

        [Fact]
        public void DefaultProfileTurnsIntoBytesAndFilesAndBack()
        {
            // The default profile gives input 5 the fifth default colour and a release time of
            // 200.
            P306Profile profile = P306Profile.GetDefaultProfile();
            Assert.Equal(DefaultColors.Five, profile.AudioInputs[5].Color);
            Assert.Equal(200, profile.AdvancedConfiguration.AudioReleaseTime);
            byte[] bytes = P306DataStructure.GetBytes(profile.ConvertToDataStructure());
            // The default profile takes 334 bytes and has a valid checksum, and loading and
            // re-encoding it gives the same bytes.
            Assert.Equal(334, bytes.Length);
            Assert.True(P306DataStructure.IsCecksumValid(P306DataStructure.LoadBytes(bytes)));
            Assert.Equal(bytes, P306DataStructure.GetBytes(P306DataStructure.LoadBytes(bytes)));

            // A changed brightness is saved to a temp file and read back through
            // TranslateToProfile; the finally removes the file even if an assertion fails.
            P306DataStructure structure = P306DataStructure.LoadBytes(bytes);
            structure.FrontPanelLEDBrightness = 77;
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(structure.SaveByteArrayToFile(file));
                byte[] saved = File.ReadAllBytes(file);
                Assert.Equal(new byte[] { 0x04, 0x01, 0x4E }, saved.Take(3).ToArray());
                P306DataStructure loaded;
                Assert.True(P306DataStructure.LoadBytesFromFile(file, out loaded));
                Assert.Equal(77, P306DataStructure.TranslateToProfile(loaded).FrontPanelLEDBrightness);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
