using System;
using System.IO;
using System.Linq;
using System.Threading;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.Nimble;
using HidLibrary;
using Xunit;

namespace EVTEVO.Tests.Mixers
{
    /// <summary>
    /// NimbleMixer as the Nimble tool drives it, against the stand-in Nimble that the setting
    /// chooses.
    /// </summary>
    [Collection("Mixer")]
    public class NimbleMixerTests : IDisposable
    {
        /// <summary>
        /// There is one mixer per test, since xUnit builds a new instance of the class for each
        /// test.
        /// </summary>
        readonly NimbleMixer mixer = new NimbleMixer();

        public NimbleMixerTests()
        {
            // The variable is process-wide and is read when the mixer connects, so it must be set
            // before Connect. The Mixer collection keeps the test classes that set it to other
            // values from running at the same time.
            Environment.SetEnvironmentVariable(HidDevices.StandInSetting, "Nimble");
            Assert.True(mixer.Connect());
        }

        /// <summary>
        /// Releases the connection made in the constructor.
        /// </summary>
        public void Dispose()
        {
            mixer.Disconnect(false);
        }

        /// <summary>
        /// Subscribes first and sends second so a fast reply cannot be missed, then waits up to
        /// 5000 ms for the event. Only the first args raised are kept; later ones still set the
        /// signal but are dropped. The handler is not removed afterwards.
        /// </summary>
        static T Await<T>(Action<EventHandler<T>> subscribe, Func<System.Threading.Tasks.Task> send) where T : EventArgs
        {
            T got = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            subscribe((s, e) => { if (got == null) got = e; arrived.Set(); });
            send().Wait();
            Assert.True(arrived.WaitOne(5000), typeof(T).Name + " did not arrive");
            return got;
        }

        [Fact]
        public void FindsAndConnectsANimbleOnly()
        {
            Assert.True(mixer.IsConnected);
            // The only device found is a single pair, and a P306Mixer finds nothing to connect to
            // while the setting selects Nimble.
            Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<int, int>(0x28E8, 3) }, mixer.Devices);
            Assert.False(new EVTEVO.Mixers.P306.P306Mixer().Connect());
        }

        [Fact]
        public void FirmwareVersionAndStatus()
        {
            Assert.Equal("3.0.0", Await<FirmwareVersionResponseReceivedArgs>(h => mixer.GetFirmwareVersionResponseReceived += h, mixer.GetFirmwareVersion).Version);
            StatusReceivedArgs status = Await<StatusReceivedArgs>(h => mixer.GetStatusReceived += h, mixer.GetStatus);
            Assert.True(status.IsStatusOK);
            Assert.Equal("3.0.0", status.FirmwareVersion);
            // The status holds one mic status per profile audio input, in the same order as the
            // input types.
            Assert.Equal(Await<NimbleProfileReceivedArgs>(h => mixer.GetProfileResponseReceived += h, mixer.GetProfile).Profile.AudioInputs.Select(i => i.Type), status.MicStatuses);
        }

        [Fact]
        public void ProfileRoundTripsThroughTheMixerAndThroughBytesAndFiles()
        {
            NimbleProfile profile = Await<NimbleProfileReceivedArgs>(h => mixer.GetProfileResponseReceived += h, mixer.GetProfile).Profile;
            // The profile holds six audio inputs; index 2 and the buzzer error pattern are changed
            // so the read back below shows the write reached the device.
            Assert.Equal(6, profile.AudioInputs.Count);
            profile.AudioInputs[2].Gain = 55;
            profile.AudioInputs[2].MicrophoneInfo.MicrophoneAction = NimbleMicActions.PushToTalk;
            profile.Buzzer.BuzzerErrorPattern.CyclesAmount = 9;
            // SetProfile answers with a profile version expected to be 2.2.0, which is separate
            // from the 3.0.0 firmware version.
            Assert.Equal("2.2.0", Await<ProfileVersionResponseReceivedArgs>(h => mixer.SetProfileResponseReceived += h, () => mixer.SetProfile(profile)).Version);
            NimbleProfile back = Await<NimbleProfileReceivedArgs>(h => mixer.GetProfileResponseReceived += h, mixer.GetProfile).Profile;
            Assert.Equal(55, back.AudioInputs[2].Gain);
            Assert.Equal(NimbleMicActions.PushToTalk, back.AudioInputs[2].MicrophoneInfo.MicrophoneAction);
            Assert.Equal(9, back.Buzzer.BuzzerErrorPattern.CyclesAmount);

            // The default profile converted to a data structure yields 161 bytes, the same bytes
            // that the data structure's own default gives, so the two default sources agree.
            NimbleProfile defaults = NimbleProfile.GetDefaultProfile();
            Assert.Equal(NimblePreampGains._28dB, defaults.AudioInputs[0].PreampGain);
            Assert.True(defaults.Buzzer.BuzzerEnabled);
            byte[] bytes = NimbleDataStructure.GetBytes(defaults.ConvertToDataStructure());
            Assert.Equal(161, bytes.Length);
            Assert.Equal(bytes, NimbleDataStructure.GetBytes(NimbleDataStructure.GetDefaultProfile()));
            // The bytes are saved to a temp file, loaded back, checked for a valid checksum and
            // compared; the finally removes the file even when an assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(NimbleDataStructure.LoadBytes(bytes).SaveByteArrayToFile(file));
                NimbleDataStructure loaded;
                Assert.True(NimbleDataStructure.LoadBytesFromFile(file, out loaded));
                Assert.True(NimbleDataStructure.IsCecksumValid(loaded));
                Assert.Equal(bytes, NimbleDataStructure.GetBytes(loaded));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void InputSettingsAreKeptAndAnInputOutsideTheRangeIsClamped()
        {
            // Input 9 is out of range and the reply names input 5, the last of the six inputs, so
            // the mixer clamps the input number rather than rejecting it.
            NimbleInputEnableResponseReceivedArgs disabled = Await<NimbleInputEnableResponseReceivedArgs>(h => mixer.SetInputEnableReceived += h, () => mixer.SetInputEnable(9, false));
            Assert.Equal(5, disabled.Input);
            Assert.False(Await<NimbleInputEnableResponseReceivedArgs>(h => mixer.GetInputEnableReceived += h, () => mixer.GetInputEnable(5)).Enabled);
            // Re-enables input 5, waiting for the send to finish.
            mixer.SetInputEnable(5, true).Wait();

            // Input -1 is clamped up to 0, and switching it to Line is answered with a gain of 40
            // alongside the new type.
            NimbleInputTypeResponseReceivedArgs type = Await<NimbleInputTypeResponseReceivedArgs>(h => mixer.SetInputTypeReceived += h, () => mixer.SetInputType(-1, AudioInputTypes.Line));
            Assert.Equal(new object[] { 0, AudioInputTypes.Line, 40 }, new object[] { type.Input, type.Type, type.Gain });
            Assert.Equal(AudioInputTypes.Line, Await<NimbleInputTypeResponseReceivedArgs>(h => mixer.GetInputTypeReceived += h, () => mixer.GetInputType(0)).Type);
            Assert.Equal(40, Await<GainResponseReceivedArgs>(h => mixer.GetInputGainReceived += h, () => mixer.GetInputGain(0)).Gain);
            Assert.Equal(NimblePreampGains._0dB, Await<PreampGainResponseReceivedArgs>(h => mixer.SetPreampGainReceived += h, () => mixer.SetInputPreampGain(1, NimblePreampGains._0dB)).PreampGain);
            Assert.Equal(NimblePreampGains._0dB, Await<PreampGainResponseReceivedArgs>(h => mixer.GetPreampGainReceived += h, () => mixer.GetInputPreampGain(1)).PreampGain);
            Assert.Equal(NimbleMicActions.HoldToTalk, Await<NimbleButtonActionResponseReceivedArgs>(h => mixer.SetButtonActionReceived += h, () => mixer.SetButtonAction(3, NimbleMicActions.HoldToTalk)).Action);
            Assert.Equal(NimbleMicActions.HoldToTalk, Await<NimbleButtonActionResponseReceivedArgs>(h => mixer.GetButtonActionReceived += h, () => mixer.GetButtonAction(3)).Action);
            // Sets input 0's type, input 1's preamp gain and input 3's button action to these
            // values, awaiting each send before the test ends.
            mixer.SetInputType(0, AudioInputTypes.EVTEVOMic).Wait();
            mixer.SetInputPreampGain(1, NimblePreampGains._28dB).Wait();
            mixer.SetButtonAction(3, NimbleMicActions.HoldToMute).Wait();
        }

        [Fact]
        public void IndicatorsLedPatternsAndTheBuzzer()
        {
            // Turning off the notify indicator of input 2 leaves its combined indicator on, as the
            // two reads below show.
            Assert.False(Await<BooleanResponseReceivedArgs>(h => mixer.SetIndicatorEnableReceived += h, () => mixer.SetIndicatorEnable(2, MicrophoneIndicatorIDs.NotifyIndicator, false)).BooleanValue);
            Assert.False(Await<BooleanResponseReceivedArgs>(h => mixer.GetIndicatorEnableReceived += h, () => mixer.GetIndicatorEnable(2, MicrophoneIndicatorIDs.NotifyIndicator)).BooleanValue);
            Assert.True(Await<BooleanResponseReceivedArgs>(h => mixer.GetIndicatorEnableReceived += h, () => mixer.GetIndicatorEnable(2, MicrophoneIndicatorIDs.CombinedIndicator)).BooleanValue);

            // The Demo pattern is written and read back, and the Talk pattern still reads its own
            // on time of 3, so writing one pattern leaves the others alone.
            MicLEDPatternResponseReceivedArgs led = Await<MicLEDPatternResponseReceivedArgs>(h => mixer.SetMicLEDPatternReceived += h, () => mixer.SetLEDPattern(MicLEDPatternIDs.Demo, new LEDPattern { CyclesAmount = 4, OnTime = 7, OffTime = 1 }));
            Assert.Equal(MicLEDPatternIDs.Demo, led.PatternID);
            Assert.Equal(7, Await<MicLEDPatternResponseReceivedArgs>(h => mixer.GetMicLEDPatternReceived += h, () => mixer.GetLEDPattern(MicLEDPatternIDs.Demo)).Pattern.OnTime);
            Assert.Equal(3, Await<MicLEDPatternResponseReceivedArgs>(h => mixer.GetMicLEDPatternReceived += h, () => mixer.GetLEDPattern(MicLEDPatternIDs.Talk)).Pattern.OnTime);

            Assert.False(Await<BooleanResponseReceivedArgs>(h => mixer.SetBuzzerEnableReceived += h, () => mixer.SetBuzzerEnable(false)).BooleanValue);
            Assert.False(Await<BooleanResponseReceivedArgs>(h => mixer.GetBuzzerEnableReceived += h, mixer.GetBuzzerEnable).BooleanValue);
            // A buzzer pattern with four different numbers is written for RecordStop, so reading
            // it back shows that each field lands in its own place.
            Await<BuzzerPatternResponseReceivedArgs>(h => mixer.SetBuzzerPatternReceived += h, () => mixer.SetBuzzerPattern(BuzzerPatternIDs.RecordStop, new BuzzerPattern { CyclesAmount = 2, OnTime = 4, OffTime = 6, PauseTime = 8 }));
            BuzzerPattern stop = Await<BuzzerPatternResponseReceivedArgs>(h => mixer.GetBuzzerPatternReceived += h, () => mixer.GetBuzzerPattern(BuzzerPatternIDs.RecordStop)).Pattern;
            Assert.Equal(new[] { 2, 4, 6, 8 }, new[] { stop.CyclesAmount, stop.OnTime, stop.OffTime, stop.PauseTime });
            // Turns the buzzer and the notify indicator back on.
            mixer.SetBuzzerEnable(true).Wait();
            mixer.SetIndicatorEnable(2, MicrophoneIndicatorIDs.NotifyIndicator, true).Wait();
        }
    }
}
