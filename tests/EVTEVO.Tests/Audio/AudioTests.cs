/*
 * Runs the EVTEVO.Audio classes end to end against a device list that each test puts into the
 * EVTEVO_AUDIO_DEVICES environment variable. Every test gets its own temporary directory, which
 * the constructor creates and Dispose deletes with its contents. Two helpers make real input: Wav
 * writes a 48 kHz 16-bit sine tone, and Ogg converts that tone through the Transcoder. Tests that
 * record, play or run a device sleep first, then poll with SpinWait for results that arrive on
 * other threads, giving up after five seconds. The "Audio" collection keeps the classes in it from
 * running in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using EVTEVO.Audio;
using Xunit;

namespace EVTEVO.Tests.Audio
{
    /// <summary>
    /// 002's classes over the stand-in engine, with the device list the tools look for.
    /// </summary>
    [Collection("Audio")]
    public class AudioTests : IDisposable
    {
        /// <summary>
        /// Entries are split by ';' and fields by '|' as driver type, name, inputs and outputs. The
        /// Nimble assertion below confirms this: ASIO, 6 inputs, 2 outputs. An entry's position
        /// gives its Index, so Nimble is 1 and Speakers is 2.
        /// </summary>
        public const string Devices = "ASIO|EVTEVO P306 ASIO Driver|6|4;ASIO|EVTEVO Nimble ASIO Driver|6|2;DirectSound|Speakers|0|2";
        /// <summary>
        /// xUnit makes a new instance for each test, so the Guid gives every test a separate
        /// directory.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "evtevo-audio-" + Guid.NewGuid().ToString("N"));

        public AudioTests()
        {
            // The variable belongs to the whole process. It is set again before each test because
            // the constructor runs once per test.
            Environment.SetEnvironmentVariable("EVTEVO_AUDIO_DEVICES", Devices);
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the WAV, Ogg, WMA and M4A files the tests leave
            // behind.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A 16-bit PCM WAV of a 440 Hz tone, left channel only when stereo.
        /// </summary>
        string Wav(string name, double seconds, int channels)
        {
            // The frame count is truncated. For example, 0.5 s gives 48000 × 0.5 = 24000 frames,
            // which ReadersDecodeIntoBuffersAndSeek relies on.
            int rate = 48000, frames = (int)(rate * seconds);
            string path = Path.Combine(dir, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size is 36 plus the data bytes: 4 for "WAVE", 24 for the fmt chunk and
                // 8 for the data header.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + frames * channels * 2); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // This is the fmt chunk: 16 bytes long, format 1 (PCM), byte rate = rate ×
                // channels × 2, block align = channels × 2, and 16 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)channels); w.Write(rate); w.Write(rate * channels * 2); w.Write((short)(channels * 2)); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(frames * channels * 2);
                // Frames are interleaved. Channel 0 carries a sine of amplitude 16000 (about 0.49
                // of full scale) and any other channel is zero.
                for (int i = 0; i < frames; i++)
                    for (int c = 0; c < channels; c++)
                        w.Write(c == 0 ? (short)(16000 * Math.Sin(2 * Math.PI * 440 * i / rate)) : (short)0);
            }
            return path;
        }

        /// <summary>
        /// The WAV is passed to WMAToOgg and the result must be Ok, so a failed conversion fails
        /// the test that asked for the file.
        /// </summary>
        string Ogg(string name, double seconds, int channels)
        {
            string ogg = Path.Combine(dir, name);
            Assert.Equal(TranscodeResult.Ok, Transcoder.WMAToOgg(Wav(name + ".wav", seconds, channels), ogg, null));
            return ogg;
        }

        [Fact]
        public void DeviceInfoListsAndFindsDevices()
        {
            List<DeviceInfo> devices = DeviceInfo.GetDevices();
            // Names come back in the order the environment entries list them.
            Assert.Equal(new[] { "EVTEVO P306 ASIO Driver", "EVTEVO Nimble ASIO Driver", "Speakers" }, devices.Select(d => d.Name).ToArray());
            DeviceInfo nimble = DeviceInfo.FindInput("ASIO", "EVTEVO Nimble ASIO Driver");
            Assert.Equal(new object[] { 1, 6, 2, "ASIO" }, new object[] { nimble.Index, nimble.NumberInputs, nimble.NumberOutputs, nimble.DriverType });
            // Speakers lists zero inputs, so it is not found as an input, though FindOutput below
            // finds it.
            Assert.Null(DeviceInfo.FindInput("DirectSound", "Speakers"));
            Assert.Equal(2, DeviceInfo.FindOutput("DirectSound", "Speakers").Index);
            // The default output is the first entry in the list.
            Assert.Equal("EVTEVO P306 ASIO Driver", DeviceInfo.GetDefaultOutput().Name);
            // Of the three entries, only the DirectSound one is offered for playback.
            Assert.Equal(new[] { "Speakers" }, Player.GetSupportedOutputDevices().Select(d => d.Name).ToArray());
        }

        [Fact]
        public void RecorderWritesTheInputSignalAndReportsItsEvents()
        {
            Recorder recorder = new Recorder();
            List<string> events = new List<string>();
            List<float[]> levels = new List<float[]>();
            // The handlers lock because the SpinUntil predicate reads the same lists on the test
            // thread.
            recorder.RecorderEvent += (s, e) => { lock (events) events.Add(e.EventType + ":" + e.Status); };
            recorder.LevelsEvent += (s, e) => { lock (levels) levels.Add(e.Levels.Peaks); };
            int monitored = 0;
            recorder.DataEvent += (s, e) => monitored = e.AudioData.NumberChannels;
            // Selecting P306 gives six input channels, which the next two assertions check.
            recorder.SetInputDevice("EVTEVO P306 ASIO Driver");
            Assert.Equal("ASIO", recorder.AudioDriverType);
            Assert.Equal(6, recorder.InputChannelsCount);
            recorder.SetOutputFormat(AudioCodec.Vorbis, MediaContainer.Ogg);
            // Assert.Throws requires exactly System.Exception, so a derived exception type would
            // fail this check.
            Assert.Throws<Exception>(() => recorder.SetOutputFormat(AudioCodec.AAC, MediaContainer.MP4));
            recorder.Filename = Path.Combine(dir, "take.ogg");
            // Only channels 0 and 1 stay enabled. That is why the peaks, the monitored data and
            // the recorded file each show 2 channels.
            for (int c = 2; c < 6; c++)
                recorder.EnableChannel(c, false);
            Assert.False(recorder.IsChannelEnabled(3));
            recorder.Quality = 0.5f;
            Assert.Equal(0.5f, recorder.Quality);
            recorder.Prepare();
            Assert.Equal(RecorderStatus.PREPARED, recorder.Status);
            recorder.Start();
            Thread.Sleep(1000);
            recorder.Stop();
            // Both final events must arrive before the exact sequence is compared. Otherwise the
            // comparison could run while the stop is still in progress.
            Assert.True(SpinWait.SpinUntil(() => { lock (events) return events.Contains("FILE_COMPLETE:RECORDING") && events.Contains("STATUS_CHANGED:STOPPED"); }, 5000));
            Assert.Equal(new[] { "STATUS_CHANGED:PREPARED", "FILE_START:PREPARED", "STATUS_CHANGED:RECORDING", "FILE_COMPLETE:RECORDING", "STATUS_CHANGED:STOPPED" }, events.ToArray());
            // The bound is loose against a one-second take, which leaves room for a slow start.
            Assert.True(recorder.SampleCount >= 24000);
            Assert.NotEmpty(levels);
            Assert.All(levels, peaks => Assert.Equal(2, peaks.Length));
            // The last level report puts channel 0 near 0.25.
            Assert.InRange(levels.Last()[0], 0.24f, 0.26f);
            Assert.Equal(2, monitored);

            Reader reader = new Reader(AudioCodec.Vorbis, MediaContainer.Ogg);
            Assert.Equal(0, reader.OpenFile(recorder.Filename));
            Assert.Equal(2, reader.Channels);
            Assert.InRange(reader.Duration, 0.5, 2.0);
            // The "missing" folder does not exist, so Start fails with an Exception.
            recorder.Filename = Path.Combine(dir, "missing", "take.ogg");
            Assert.Throws<Exception>(() => recorder.Start());
            recorder.Dispose();
        }

        [Fact]
        public void PlayerPlaysPausesSeeksAndReportsItsStatus()
        {
            Player player = new Player();
            List<PlayerStatus> statuses = new List<PlayerStatus>();
            player.StatusChanged += (s, e) => { lock (statuses) statuses.Add(e.Status); };
            // An unknown driver name throws.
            Assert.Throws<Exception>(() => player.SetOutputDevice("ASIO", "No such driver"));
            player.SetOutputDevice("Speakers");
            // OpenFile returns 0 on success and a non-zero code on failure, as the next line shows
            // for a missing file.
            Assert.Equal(0, player.OpenFile(Ogg("song.ogg", 0.6, 2)));
            Assert.NotEqual(0, player.OpenFile(Path.Combine(dir, "missing.ogg")));
            Assert.InRange(player.Duration, 0.55, 0.65);
            Assert.Equal(2, player.NumberInputChannels);
            player.Volume = 0.5f;
            Assert.Equal(0.5f, player.Volume);
            player.Mix = Mix.Mono;
            Assert.Equal(Mix.Mono, player.Mix);
            // Channel 1 is the silent channel the Wav helper writes.
            player.EnableInputChannel(1, false);

            Assert.Equal(0, player.Play());
            Thread.Sleep(200);
            Assert.Equal(0, player.Pause());
            double paused = player.Position;
            // Pausing after about 200 ms of play must leave the position between 0.05 and 0.5 s.
            Assert.InRange(paused, 0.05, 0.5);
            Thread.Sleep(100);
            // Exact equality after another 100 ms shows the position stays fixed while paused.
            Assert.Equal(paused, player.Position);
            // Seek returns the new position, which is compared to two decimal places.
            Assert.Equal(0.5, player.Seek(0.5), 2);
            // Only about 0.1 s remains after the seek, so playback soon reaches the end of the
            // file.
            player.Play();
            Assert.True(SpinWait.SpinUntil(() => { lock (statuses) return statuses.Contains(PlayerStatus.EndOfFile); }, 5000));
            Assert.Equal(PlayerStatus.EndOfFile, player.Status);
            player.CloseFiles();
            // Status is polled rather than read once, because NoFiles may be reported after
            // CloseFiles returns.
            Assert.True(SpinWait.SpinUntil(() => player.Status == PlayerStatus.NoFiles, 5000));
        }

        [Fact]
        public void ReadersDecodeIntoBuffersAndSeek()
        {
            // 0.5 s of stereo at 48 kHz is 24000 frames.
            string wav = Wav("tone.wav", 0.5, 2);
            Reader reader = new Reader(AudioCodec.RAW, MediaContainer.WAV);
            Assert.NotEqual(0, reader.OpenFile(Path.Combine(dir, "none.wav")));
            Assert.Equal(0, reader.OpenFile(wav));
            // The rate and channel count come from the WAV header the helper wrote.
            Assert.Equal(new object[] { 2, 48000, true }, new object[] { reader.Channels, reader.SampleRate, reader.Seekable });
            EVTEVO.Audio.Buffer first = reader.Read(480);
            Assert.Equal(480, first.NumberSamples);
            // The decoded float equals the written short divided by 32768. Three decimal places
            // absorb the truncation to short.
            Assert.Equal(16000.0 / 32768 * Math.Sin(2 * Math.PI * 440 * 10 / 48000), first.Data[0][10], 3);
            Assert.Equal(0f, first.Data[1][10]);
            Assert.True(reader.SeekTime(0.4));
            Assert.Equal(0.4, reader.GetTime(), 3);
            // After seeking to 0.4 s (frame 19200), only 24000 − 19200 = 4800 frames remain, so
            // asking for 10000 returns 4800.
            Assert.Equal(4800, reader.Read(10000).NumberSamples);
            // Reading past the end returns null and sets EOF.
            Assert.Null(reader.Read(10));
            Assert.True(reader.EOF);
            Assert.True(reader.SeekTime(0.4));
            // Seeking back clears EOF.
            Assert.False(reader.EOF);
            reader.Close();
            reader.Dispose();

            VorbisFileReader vorbis = new VorbisFileReader();
            vorbis.Open(Ogg("tone.ogg", 0.5, 1));
            Assert.Equal(1, vorbis.NumberChannels);
            Assert.InRange(vorbis.DurationSeconds, 0.45, 0.55);
            AudioBuffer buffer = vorbis.Read(1000);
            Assert.Equal(1000, buffer.BufferSize);
            // The peak should sit near 16000/32768 ≈ 0.49, and the wide range allows for lossy
            // encoding.
            Assert.InRange(buffer.Channels[0].Buffer.Max(), 0.4f, 0.6f);
            vorbis.PositionSeconds = 0.25;
            Assert.Equal(0.25, vorbis.PositionSeconds, 3);
            // Read to the end as a caller loops on EOF: every sample, then an empty end buffer.
            int samples = 0;
            AudioBuffer last = null;
            while (!vorbis.EOF)
                samples += (last = vorbis.Read(1000)).BufferSize;
            // The seek to 0.25 s leaves 0.25 × 48000 = 12000 samples, all returned before EOF.
            Assert.Equal(12000, samples);
            Assert.True(last.EndOfStream);
            vorbis.Close();
            Assert.Throws<Exception>(() => new VorbisFileReader().Open(Path.Combine(dir, "none.ogg")));
        }

        [Fact]
        public void DeviceCallbackGetsInputBuffers()
        {
            Device device = new Device();
            // An unknown device name makes OpenInput return false rather than throw.
            Assert.False(device.OpenInput("ASIO", "Nothing"));
            Assert.True(device.OpenInput("ASIO", "EVTEVO Nimble ASIO Driver"));
            int calls = 0;
            float peak = 0;
            device.DeviceDataCallback += (s, e) =>
            {
                calls++;
                // Index 5 is the sixth and last input of the Nimble device.
                peak = Math.Max(peak, e.Input.Data[5].Max());
                e.Output.Data[0][0] = 1;
            };
            Assert.True(device.Start());
            Assert.True(SpinWait.SpinUntil(() => calls >= 5, 5000));
            device.Stop();
            int stopped = calls;
            Thread.Sleep(100);
            // The count must stay fixed after Stop, which shows no callbacks run after it returns.
            Assert.Equal(stopped, calls);
            Assert.Equal(6, device.Info.NumberInputs);
            Assert.InRange(peak, 0.2f, 0.26f);
            device.Close();
        }

        [Fact]
        public void TranscoderConvertsWithProgressAndRefusesAMissingInput()
        {
            List<TranscodeProgress> progress = new List<TranscodeProgress>();
            string mono = Ogg("mono.ogg", 1.0, 1), stereo = Path.Combine(dir, "stereo.ogg");
            // Progress is the local class below, so each report is added as soon as it is made.
            Assert.Equal(TranscodeResult.Ok, Transcoder.OggToStereo(mono, stereo, new Progress(progress)));
            Assert.Equal(TranscodeStep.Initializing, progress.First().Step);
            Assert.Equal(new object[] { TranscodeStep.Completed, 100 }, new object[] { progress.Last().Step, progress.Last().Progress });
            Reader reader = new Reader(AudioCodec.Vorbis, MediaContainer.Ogg);
            reader.OpenFile(stereo);
            Assert.Equal(2, reader.Channels);

            string wma = Path.Combine(dir, "song.wma"), back = Path.Combine(dir, "back.ogg"), aac = Path.Combine(dir, "song.m4a");
            Assert.Equal(TranscodeResult.Ok, Transcoder.OggToWMA(mono, wma, null));
            Assert.Equal(TranscodeResult.Ok, Transcoder.WMAToOgg(wma, back, null));
            Assert.Equal(TranscodeResult.Ok, Transcoder.OggToAAC(mono, aac, null));
            // Bytes 4 to 7 of an MP4-family file hold the type of its first box, "ftyp".
            Assert.Equal("ftyp", Encoding.ASCII.GetString(File.ReadAllBytes(aac), 4, 4));
            reader.OpenFile(back);
            // Converting Ogg to WMA and back keeps the one-second length.
            Assert.InRange(reader.Duration, 0.9, 1.1);
            // A missing input gives InputFileError, not an exception.
            Assert.Equal(TranscodeResult.InputFileError, Transcoder.OggToAAC(Path.Combine(dir, "none.ogg"), aac, null));
        }

        /// <summary>
        /// Unlike System.Progress&lt;T&gt;, which may post reports through a
        /// SynchronizationContext, Report here adds to the list on the caller's thread. The list is
        /// therefore complete as soon as the transcode call returns.
        /// </summary>
        class Progress : IProgress<TranscodeProgress>
        {
            readonly List<TranscodeProgress> reports;
            public Progress(List<TranscodeProgress> reports) { this.reports = reports; }
            public void Report(TranscodeProgress value) { reports.Add(value); }
        }

        [Fact]
        public void VorbisMetadataWritesCommentsThatReadBack()
        {
            string ogg = Ogg("tagged.ogg", 0.3, 1), output = Path.Combine(dir, "tagged-out.ogg");
            using (VorbisMetadata metadata = new VorbisMetadata(ogg))
            {
                metadata.AddComment("ARTIST", "Court Recorder");
                metadata.AddComment("CASE", "42-B");
                // C# evaluates arguments left to right. The output file does not exist yet, so
                // Write runs first and its return value is compared with the file's length read
                // afterwards. This shows Write returns the number of bytes it wrote.
                Assert.Equal(new FileInfo(output).Exists ? 0 : metadata.Write(output), new FileInfo(output).Length);
            }
            // The comments are found as plain KEY=value text in the file's bytes decoded as UTF-8.
            string text = Encoding.UTF8.GetString(File.ReadAllBytes(output));
            Assert.Contains("ARTIST=Court Recorder", text);
            Assert.Contains("CASE=42-B", text);
            Assert.Throws<FileNotFoundException>(() => new VorbisMetadata(Path.Combine(dir, "none.ogg")));
            // An existing file that is not Ogg gives FileLoadException rather than
            // FileNotFoundException.
            Assert.Throws<FileLoadException>(() => new VorbisMetadata(Wav("plain.wav", 0.1, 1)));
        }

        [Fact]
        public void CuttingKeepsTheTimeSpan()
        {
            // A name holding "time" must not be taken for ffmpeg's time= progress field.
            string ogg = Ogg("overtime.ogg", 3.0, 1), cut = Path.Combine(dir, "cut.ogg");
            double start;
            // Cutting 1.0 to 2.0 s from a 3 s file should leave about one second.
            Assert.True(VorbisOgg.Cut(ogg, cut, 1.0, 2.0, out start));
            Reader reader = new Reader(AudioCodec.Vorbis, MediaContainer.Ogg);
            reader.OpenFile(cut);
            Assert.InRange(reader.Duration, 0.9, 1.2);
            // Cut reports a missing input through its false return, not an exception.
            Assert.False(VorbisOgg.Cut(Path.Combine(dir, "none.ogg"), cut, 1.0, 2.0, out start));

            string wma = Path.Combine(dir, "long.wma"), wmaCut = Path.Combine(dir, "cut.wma");
            Assert.Equal(TranscodeResult.Ok, Transcoder.OggToWMA(ogg, wma, null));
            // WindowsMedia.Cut puts exactly the requested start, 0.5, into its out parameter.
            Assert.True(WindowsMedia.Cut(wma, wmaCut, 0.5, 1.5, out start));
            Assert.Equal(0.5, start);
            string back = Path.Combine(dir, "cut-back.ogg");
            // The WMA cut is converted back to Ogg so that Reader can measure its length.
            Assert.Equal(TranscodeResult.Ok, Transcoder.WMAToOgg(wmaCut, back, null));
            reader.OpenFile(back);
            Assert.InRange(reader.Duration, 0.8, 1.3);
            Assert.False(WindowsMedia.Cut(Path.Combine(dir, "none.wma"), wmaCut, 0.5, 1.5, out start));
        }
    }
}
