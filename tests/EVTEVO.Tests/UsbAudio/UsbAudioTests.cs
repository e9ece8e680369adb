/*
 * Tests ThesyconSDKWrapper and the two channel controls against one device. The device count comes
 * from the EVTEVO_USB_AUDIO_DEVICES environment variable. xUnit builds a new instance for each
 * test, so each test enumerates, opens device 0 in the constructor and closes it in Dispose. The
 * "UsbAudio" collection keeps these tests from running in parallel with each other, which matters
 * because they share the environment variable and the device settings. Tests that change clock
 * source, sample rate, stream format, buffer size or streaming modes set them back at the end, so
 * the next test starts from the same values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EVTEVO.Audio.ThesyconManaged;
using EVTEVO.Audio.ThesyconManaged.Controls;
using Xunit;

namespace EVTEVO.Tests.UsbAudio
{
    /// <summary>
    /// ThesyconSDKWrapper as the tools call it, over the stand-in driver API with one device.
    /// </summary>
    [Collection("UsbAudio")]
    public class UsbAudioTests : IDisposable
    {
        /// <summary>
        /// Each test works through this one wrapper; the firmware tests also create their own.
        /// </summary>
        readonly ThesyconSDKWrapper wrapper = new ThesyconSDKWrapper();
        readonly int handle;

        /// <summary>
        /// The environment variable must be set before EnumerateDevices, because enumeration reads
        /// the device count from it.
        /// </summary>
        public UsbAudioTests()
        {
            Environment.SetEnvironmentVariable("EVTEVO_USB_AUDIO_DEVICES", "1");
            wrapper.EnumerateDevices();
            // Index 0 is the only valid index while one device is present. Opening it a second
            // time throws, as the next test checks.
            handle = wrapper.OpenDeviceByIndex(0);
        }

        public void Dispose()
        {
            // Closing here lets the next test's constructor open index 0 again without getting
            // ALREADY_OPEN.
            wrapper.CloseDevice(handle);
        }

        [Fact]
        public void ApiVersion()
        {
            Assert.Equal("4.1", wrapper.GetAPIVersion());
            Assert.True(wrapper.CheckAPIVersion());
        }

        [Fact]
        public void DevicesAreEnumeratedOpenedAndClosed()
        {
            // Each error gets its own status code: reopening gives ALREADY_OPEN, index 3 is past
            // the single device and gives INVALID_INDEX, and handle+1 was never issued and gives
            // INVALID_HANDLE.
            Assert.Equal(1, wrapper.GetDeviceCount());
            TUsbAudioDeviceProperties properties = wrapper.GetDeviceProperties(handle);
            // Boxing the three fields into object arrays lets one assertion compare the uint
            // vendor id and both strings.
            Assert.Equal(new object[] { 0x28E8u, "EVTEVO USB Audio", "EVTEVO" }, new object[] { properties.usbVendorId, properties.productString, properties.manufacturerString });
            Assert.Equal(TSTATUS_Codes.TSTATUS_ALREADY_OPEN, Assert.Throws<TSTATUS_Exception>(() => wrapper.OpenDeviceByIndex(0)).StatusCode);
            Assert.Equal(TSTATUS_Codes.TSTATUS_INVALID_INDEX, Assert.Throws<TSTATUS_Exception>(() => wrapper.OpenDeviceByIndex(3)).StatusCode);
            Assert.Equal(TSTATUS_Codes.TSTATUS_INVALID_HANDLE, Assert.Throws<TSTATUS_Exception>(() => wrapper.GetDeviceProperties(handle + 1)).StatusCode);
        }

        [Fact]
        public void ClockSourcesSampleRatesAndStreamFormats()
        {
            List<TUsbAudioClockSource> clocks = wrapper.GetSupportedClockSources(handle);
            Assert.Equal(new[] { "Internal", "External S/PDIF" }, clocks.Select(c => c.clockNameString).ToArray());
            // A clock source can be set from the listed struct or by its numeric id. Id 7 matches
            // no listed source and throws.
            wrapper.SetCurrentClockSource(handle, clocks[1]);
            Assert.Equal(1u, wrapper.GetCurrentClockSource(handle).clockSourceId);
            wrapper.SetCurrentClockSource(handle, 0);
            Assert.Throws<TSTATUS_Exception>(() => wrapper.SetCurrentClockSource(handle, 7));

            IntPtr rates = IntPtr.Zero;
            int count = 0;
            // The raw call is asked for at most 2 rates and returns 0 on success.
            Assert.Equal(0, ThesyconSDKWrapper.TUSBAUDIO_GetSupportedSampleRates(handle, 2, ref rates, ref count));
            // The test reads both rates out of the single returned 64-bit value: the low 32 bits
            // give the first rate (44100) and the high 32 bits give the second (48000).
            Assert.Equal(new object[] { 2, 44100L, 48000L }, new object[] { count, rates.ToInt64() & 0xFFFFFFFF, rates.ToInt64() >> 32 });
            Assert.Equal(0, ThesyconSDKWrapper.TUSBAUDIO_SetSampleRate(handle, 96000));
            Assert.Equal(96000, wrapper.GetCurrentSampleRate(handle));
            // The raw call reports a refused rate as the status code's integer value instead of
            // throwing.
            Assert.Equal((int)TSTATUS_Codes.TSTATUS_INVALID_PARAMETER, ThesyconSDKWrapper.TUSBAUDIO_SetSampleRate(handle, 12345));
            // The rate goes back to 48000, the rate that the ASIO minimum-buffer test also uses.
            ThesyconSDKWrapper.TUSBAUDIO_SetSampleRate(handle, 48000);

            // The true argument selects the input direction, which lists 24-bit before 16-bit.
            List<TUsbAudioStreamFormat> formats = wrapper.GetSupportedStreamFormats(handle, true);
            Assert.Equal(new[] { 24u, 16u }, formats.Select(f => f.bitsPerSample).ToArray());
            wrapper.SetCurrentStreamFormat(handle, true, formats[1]);
            Assert.Equal(16u, wrapper.GetCurrentStreamFormat(handle, true).bitsPerSample);
            // Switching the input to 16-bit leaves the output at 24-bit, so each direction keeps
            // its own current format.
            Assert.Equal(24u, wrapper.GetCurrentStreamFormat(handle, false).bitsPerSample);
            wrapper.SetCurrentStreamFormat(handle, true, 0);
        }

        [Fact]
        public void ChannelVolumesAndMutesAreKeptAndARefusedValueThrows()
        {
            List<TUsbAudioChannelProperty> inputs = wrapper.GetChannels(handle, true);
            Assert.Equal(6, inputs.Count);
            // Channel names are one-based, so list index 2 is "Input 3".
            Assert.Equal("Input 3", inputs[2].channelNameString);
            Assert.Equal(new[] { -127, 0 }, new[] { wrapper.GetTranslatedVolumeMinimum(inputs[2]), wrapper.GetTranslatedVolumeMax(inputs[2]) });
            wrapper.SetTranslatedVolume(handle, inputs[2], -30);
            Assert.Equal(-30, wrapper.GetTranslatedVolume(handle, inputs[2]));
            // An input channel nobody has set reads -20, which is also the starting slider value
            // the control test expects.
            Assert.Equal(-20, wrapper.GetTranslatedVolume(handle, inputs[1]));
            wrapper.SetChannelMute(handle, inputs[2], true);
            Assert.True(wrapper.GetChannelMute(handle, inputs[2]));
            Assert.False(wrapper.GetChannelMute(handle, inputs[1]));
            wrapper.SetChannelMute(handle, inputs[2], false);

            TUsbAudioChannelProperty output = wrapper.GetChannels(handle, false)[0];
            // Master volume takes raw units. At 256 per translated step (see the master slider
            // check below), -0x0A00 = -2560 is -10.
            wrapper.SetMasterVolume(handle, output.featureUnitId, -0x0A00);
            Assert.Equal(-0x0A00, wrapper.GetMasterVolume(handle, output.featureUnitId));

            // Raw 0x0500 = 1280 would be +5 translated steps, above the maximum of 0 reported for
            // these channels, so the device refuses it.
            TSTATUS_Exception refused = Assert.Throws<TSTATUS_Exception>(() => wrapper.SetChannelVolume(handle, inputs[0], 0x0500));
            Assert.Equal(TSTATUS_Codes.TSTATUS_INVALID_PARAMETER, refused.StatusCode);
            // The exception's message is the text that GetCodeMessage gives for its status code.
            Assert.Equal(TSTATUS_Exception.GetCodeMessage(TSTATUS_Codes.TSTATUS_INVALID_PARAMETER), refused.Message);
        }

        [Fact]
        public void AsioBufferSize()
        {
            // The size can be passed as an ASIOBufferSizes member or as a plain int, as the later
            // calls do.
            wrapper.SetCurrentASIOBufferSize(ThesyconSDKWrapper.ASIOBufferSizes.Samples256);
            Assert.Equal(256, wrapper.GetCurrentASIOBufferSize());
            Assert.Equal(TSTATUS_Codes.TSTATUS_INVALID_PARAMETER, Assert.Throws<TSTATUS_Exception>(() => wrapper.SetCurrentASIOBufferSize(5)).StatusCode);
            // A refused size leaves the previous size in place.
            Assert.Equal(256, wrapper.GetCurrentASIOBufferSize());
            // The minimum doubles from 64 to 128 when the rate doubles from 48000 to 96000.
            Assert.Equal(64, wrapper.GetMinimumASIOBufferSize(handle, 48000));
            Assert.Equal(128, wrapper.GetMinimumASIOBufferSize(handle, 96000));
            // The buffer is left at 512 for later tests.
            wrapper.SetCurrentASIOBufferSize(512);
        }

        [Fact]
        public void StreamingModes()
        {
            wrapper.SetCurrentUSBStreamingMode(TUsbAudioUsbStreamingMode.UsbStreamingMode_Safe);
            Assert.Equal(TUsbAudioUsbStreamingMode.UsbStreamingMode_Safe, wrapper.GetCurrentUSBStreamingMode());
            wrapper.SetCurrentUSBStreamingMode(TUsbAudioUsbStreamingMode.UsbStreamingMode_Standard);
            // Casting 3 to the enum gives a mode the wrapper refuses.
            Assert.Throws<TSTATUS_Exception>(() => wrapper.SetCurrentUSBStreamingMode((TUsbAudioUsbStreamingMode)3));

            // Device streaming mode starts at PowerSaver. The last call puts it back so other
            // tests see the same start.
            Assert.Equal(TUsbAudioDeviceStreamingMode.DeviceStreamingMode_PowerSaver, wrapper.GetDeviceStreamingMode(handle));
            wrapper.SetDeviceStreamingMode(handle, TUsbAudioDeviceStreamingMode.DeviceStreamingMode_AlwaysOn, true);
            Assert.Equal(TUsbAudioDeviceStreamingMode.DeviceStreamingMode_AlwaysOn, wrapper.GetDeviceStreamingMode(handle));
            wrapper.SetDeviceStreamingMode(handle, TUsbAudioDeviceStreamingMode.DeviceStreamingMode_PowerSaver, false);
        }

        /// <summary>
        /// Runs one firmware upload and returns "completed" or "cancelled", depending on which end
        /// event fires first. Progress handlers may run on another thread, so the list is locked
        /// and the result is waited for on the event, for up to 20 seconds. Each call is given a
        /// fresh wrapper, so handlers from earlier uploads do not stay attached.
        /// </summary>
        static string Upload(ThesyconSDKWrapper wrapper, string file, List<DFUOperationStatus> progress)
        {
            string outcome = null;
            ManualResetEvent done = new ManualResetEvent(false);
            wrapper.FirmwareUploadProgress += (s, e) => { lock (progress) progress.Add(e.OperationStatus); };
            wrapper.FirmwareUploadCompleted += (s, e) => { outcome = "completed"; done.Set(); };
            wrapper.FirmwareUploadCancelled += (s, e) => { outcome = "cancelled"; done.Set(); };
            wrapper.UploadFirmware(file);
            Assert.True(done.WaitOne(20000));
            return outcome;
        }

        [Fact]
        public void FirmwareUploadRunsToCompletionOrIsCancelledWithoutADevice()
        {
            string file = Path.GetTempFileName();
            // 3000 bytes, counting 0 to 255 and wrapping. Every progress report must show that
            // total.
            File.WriteAllBytes(file, Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
            try
            {
                List<DFUOperationStatus> progress = new List<DFUOperationStatus>();
                Assert.Equal("completed", Upload(new ThesyconSDKWrapper(), file, progress));
                Assert.Equal(TUsbAudioDfuProcState.DfuProcState_Finished, progress.Last().ProcessState);
                Assert.Equal(100.0, progress.Last().GetPercentage());
                // Besides the final 100% report, at least one report must show the upload in
                // progress below 100%.
                Assert.Contains(progress, p => p.ProcessState == TUsbAudioDfuProcState.DfuProcState_InProgress && p.GetPercentage() < 100);
                Assert.All(progress, p => Assert.Equal(3000, p.TotalBytes));
                // A file that does not exist ends the upload as cancelled, not with an exception.
                Assert.Equal("cancelled", Upload(new ThesyconSDKWrapper(), file + ".missing", new List<DFUOperationStatus>()));

                // With zero devices enumerated, the upload has nothing to write to and is also
                // cancelled.
                Environment.SetEnvironmentVariable("EVTEVO_USB_AUDIO_DEVICES", "0");
                wrapper.EnumerateDevices();
                Assert.Equal("cancelled", Upload(new ThesyconSDKWrapper(), file, new List<DFUOperationStatus>()));
            }
            finally
            {
                File.Delete(file);
                // The device count is put back to one and re-enumerated even if an assertion
                // failed, so later tests find their device.
                Environment.SetEnvironmentVariable("EVTEVO_USB_AUDIO_DEVICES", "1");
                wrapper.EnumerateDevices();
            }
        }

        [Fact]
        public void ControlsShowTheChannelsAndSetVolumeAndMute()
        {
            // Uses output channel index 1, which is named "Output 2".
            TUsbAudioChannelProperty channel = wrapper.GetChannels(handle, false)[1];
            using (Form form = new Form())
            {
                ChannelControl control = new ChannelControl(handle, channel);
                MasterChannelControl master = new MasterChannelControl(handle, channel);
                form.Controls.Add(control);
                form.Controls.Add(master);
                form.Show();
                Assert.Equal("Output 2", control.Controls.Find("lblChannelLabel", true)[0].Text);
                TrackBar gain = (TrackBar)control.Controls.Find("tbGain", true)[0];
                // The slider shows the translated range -127 to 0 and the channel's current value
                // of -20.
                Assert.Equal(new[] { -127, 0, -20 }, new[] { gain.Minimum, gain.Maximum, gain.Value });
                // Setting the slider's Value writes straight through to the device's channel
                // volume.
                gain.Value = -42;
                Assert.Equal(-42, wrapper.GetTranslatedVolume(handle, channel));
                ((Button)control.Controls.Find("btnMute", true)[0]).PerformClick();
                Assert.True(wrapper.GetChannelMute(handle, channel));
                // While the channel is muted, its gain slider is disabled.
                Assert.False(gain.Enabled);
                ((Button)control.Controls.Find("btnMute", true)[0]).PerformClick();
                Assert.False(wrapper.GetChannelMute(handle, channel));

                TrackBar masterGain = (TrackBar)master.Controls.Find("tbGain", true)[0];
                masterGain.Value = -7;
                // The master slider converts translated steps to raw units at 256 each, so -7
                // becomes -1792.
                Assert.Equal(-7 * 256, wrapper.GetMasterVolume(handle, channel.featureUnitId));
                Button masterMute = (Button)master.Controls.Find("btnMute", true)[0];
                Assert.Equal("Mute", masterMute.Text);
                masterMute.PerformClick();
                // The button label switches between "Mute" and "Unmute" to show the master mute
                // state.
                Assert.Equal("Unmute", masterMute.Text);
                TUsbAudioChannelProperty masterChannel = channel;
                // Logical channel 0 on the same feature unit carries the master mute. The
                // channel's own mute must stay off when the master is muted.
                masterChannel.featureUnitLogicalChannel = 0;
                Assert.True(wrapper.GetChannelMute(handle, masterChannel));
                Assert.False(wrapper.GetChannelMute(handle, channel));
                masterMute.PerformClick();
                Assert.False(wrapper.GetChannelMute(handle, masterChannel));
            }
        }
    }
}
