/*
 * Covers the EVTEVO configuration, security, logging, language and licensing classes. WriteConfig
 * builds a Config with a boolean, an integer and a value-list setting and saves it into a per-test
 * temporary directory. Most tests start from that file and read it back through ConfigFile,
 * ConfigManager or the typed configuration classes. Other tests load fixtures from the Data folder
 * next to the test assembly, or round-trip models through XML. The class is in the "Trace"
 * collection because the logger test adds and clears process-wide trace listeners.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using EVTEVO.Configuration;
using EVTEVO.Languages;
using EVTEVO.Licensing;
using EVTEVO.Logger;
using EVTEVO.Security;
using Xunit;

namespace EVTEVO.Tests.Core
{
    // The logger's test reads what reaches the process-wide trace listeners, so no other test
    // may trace meanwhile.
    [CollectionDefinition("Trace", DisableParallelization = true)]
    public class TraceCollection { }

    [Collection("Trace")]
    public class ConfigurationTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "evtevo-" + Guid.NewGuid().ToString("N"));

        public ConfigurationTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// This is the Data folder beside the test assembly, which holds small.prx and
        /// Language-fr-FR.resx.
        /// </summary>
        static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        string WriteConfig(string name)
        {
            Config config = new Config();
            config.SetSetting("General", "Location", "AllowRoaming", false);
            config.SetSetting("General", "Discovery", "DiscoveryPort", 9300);
            // Mode is added by hand because it needs a value list, which SetSetting takes no
            // argument for. It goes into the Location group made by the SetSetting call above.
            Setting mode = new Setting { Name = "Mode", Value = "b", ValueList = new ValueListItemCollection() };
            mode.ValueList.Add(new ValueListItem("First", "a"));
            mode.ValueList.Add(new ValueListItem("Second", "b"));
            config.Sections["General"].GroupedSettings["Location"].Settings.Add(mode);
            string path = Path.Combine(dir, name);
            new ConfigManager(config).SaveAppConfig(path);
            return path;
        }

        [Fact]
        public void ConfigFileReadsChangesAndSavesSettings()
        {
            string path = WriteConfig("app.config.xml");
            ConfigFile file = new ConfigFile();
            Assert.True(file.LoadFile(path));
            // The stored false wins over the default true.
            Assert.False(file.GetSetting("General", "Location", "AllowRoaming", true));
            Assert.Equal(9300, file.GetSetting("General", "Discovery", "DiscoveryPort", 1));
            // A key that is not in the file gives the default.
            Assert.Equal(7, file.GetSetting("General", "Discovery", "Missing", 7));

            file.SetSetting("General", "Discovery", "DiscoveryPort", 9400);
            file.SetSetting("Other", "Group", "Name", "x");

            // A separate ConfigManager reads the file. This shows ConfigFile.SetSetting wrote both
            // changes to disk, including the new "Other" section, with no explicit save.
            Config reread = new ConfigManager(path).AppConfig;
            Assert.Equal(9400, reread.GetSetting("General", "Discovery", "DiscoveryPort", 1));
            Assert.Equal("x", reread.GetSetting("Other", "Group", "Name", ""));
            Setting mode = reread.Sections["General"].GroupedSettings["Location"].Settings["Mode"];
            // The value list survives saving and reloading in its original order.
            Assert.Equal(new[] { "First:a", "Second:b" }, mode.ValueList.Cast<ValueListItem>().Select(i => i.Name + ":" + i.Value));
            // The integer saved by WriteConfig reloads with a Numeric editor type.
            Assert.Equal(SettingEditorType.Numeric, reread.Sections["General"].GroupedSettings["Discovery"].Settings["DiscoveryPort"].EditorType);
        }

        [Fact]
        public void SettingOfTheWrongTypeRaisesMismatchAndGivesTheDefault()
        {
            ConfigFile file = new ConfigFile();
            file.LoadFile(WriteConfig("mismatch.xml"));
            file.SetSetting("General", "Location", "Count", "many");
            SettingTypeMisMatchEventArgs mismatch = null;
            file.SettingTypeMisMatch += (s, e) => mismatch = e;
            // "many" cannot be read as an int, so the default 3 comes back and SettingTypeMisMatch
            // reports the stored string.
            Assert.Equal(3, file.GetSetting("General", "Location", "Count", 3));
            Assert.Equal("many", mismatch.ActualValue);
        }

        [Fact]
        public void ChangedFileRaisesItsEvent()
        {
            string path = WriteConfig("watched.xml");
            ConfigFile file = new ConfigFile();
            file.LoadFile(path);
            ManualResetEvent changed = new ManualResetEvent(false);
            file.ConfigFileChanged += (s, e) => changed.Set();

            // The change comes from another ConfigManager writing the same file, not from the
            // watched ConfigFile.
            Config other = new ConfigManager(path).AppConfig;
            other.SetSetting("General", "Discovery", "DiscoveryPort", 9500);
            Thread.Sleep(100);
            new ConfigManager(other).SaveAppConfig(path);
            // The wait allows up to 15 s for the change to be noticed. Once the event has fired,
            // GetSetting already returns the new value.
            Assert.True(changed.WaitOne(15000));
            Assert.Equal(9500, file.GetSetting("General", "Discovery", "DiscoveryPort", 1));
        }

        [Fact]
        public void ConfigurationClassesLoadTheirSettings()
        {
            string path = WriteConfig("global.xml");
            GlobalConfigurations global = GlobalConfigurations.LoadFile(path);
            // Discovery_Port comes from General/Discovery/DiscoveryPort in the saved file.
            Assert.Equal(9300, global.Discovery_Port);
            global.Database_Server = "dbhost";
            global.Database_Port = 1500;
            // The password is stored encrypted, and GetConnectionString puts the decrypted text
            // into the connection string.
            global.Database_DatabasePassword = SecurePassword.EncryptPassword("s3cret");
            string connection = global.GetConnectionString();
            Assert.Contains("Data Source=dbhost,1500", connection);
            Assert.Contains("Password=s3cret", connection);
            Assert.Contains("Initial Catalog=EVTEVO", connection);
            // A missing file is an error for GlobalConfigurations. ClientConfiguration below
            // instead reports it through FileExists.
            Assert.Throws<InvalidOperationException>(() => GlobalConfigurations.LoadFile(Path.Combine(dir, "none.xml")));

            ClientConfiguration client = new ClientConfiguration(path);
            Assert.False(client.AllowRoaming);
            client.Password = "pa55";
            Assert.Equal("pa55", new ClientConfiguration(path).Password);
            // A new instance reads the password back as plain text, while the raw value in the
            // file differs from it.
            Assert.NotEqual("pa55", new ConfigManager(path).AppConfig.GetSetting("General", "Login", "Password", ""));
            Assert.False(new ClientConfiguration(Path.Combine(dir, "none.xml")).FileExists);

            string cflPath = Path.Combine(dir, "service.cfl");
            CFL cfl = new CFL(cflPath);
            cfl.Name = "Recorder";
            Assert.True(cfl.SetCustomConfig("Cameras", "cams.xml"));
            // A second CFL on the same path shows that the name and the custom entry were saved.
            CFL reloaded = new CFL(cflPath);
            Assert.Equal("Recorder", reloaded.Name);
            Assert.Equal("cams.xml", reloaded.GetCustomConfig("Cameras"));
            Assert.Equal(new[] { "Cameras" }, reloaded.GetCustomConfigurations().Select(s => s.Name));
        }

        [Fact]
        public void UserConfigurationReadsAndSavesPreferences()
        {
            // The Guid gives a name unique to this run. The file lives outside the temporary
            // directory, so the test deletes it at the end.
            string name = "test-" + Guid.NewGuid().ToString("N");
            UserConfiguration user = new UserConfiguration(name);
            Assert.False(user.StopCaseConfirmation);
            user.StopCaseConfirmation = true;
            user.Set("Window", "Title", "Main");

            UserConfiguration again = new UserConfiguration(name);
            Assert.True(again.StopCaseConfirmation);
            Assert.Equal("Main", again.GetString("Window", "Title"));
            // A default is returned both for a missing section and, on the next line, for a
            // missing key.
            Assert.Equal("none", again.GetString("Missing", "Key", "none"));
            Assert.Equal("none", again.GetString("Window", "Missing", "none"));
            Assert.True(File.Exists(user.ConfigFilePath));
            File.Delete(user.ConfigFilePath);
        }

        [Fact]
        public void PrxInfoReadsAProfileAndGivesItsHours()
        {
            // Single requires the fixture to hold exactly one profile.
            PRXInfo info = PRXInfo.ReadPRXFile(DataFile("small.prx")).Single();
            Assert.Equal("Small video", info.Name);
            Assert.Equal(32000, info.AudioBitRate);
            Assert.Equal(500000, info.VideoBitRate);
            Assert.Equal(320, info.OutputSize.Width);
            Assert.True(info.IsForRecorder(RecorderType.Recorder7_Standard, VideoQuality.StandardDef));
            Assert.False(info.IsForRecorder(RecorderType.Recorder7_Audio, VideoQuality.StandardDef));
            // The HD recorder takes a 4:3 profile only when standard definition is asked for.
            Assert.False(info.IsForRecorder(RecorderType.Recorder7_HD, VideoQuality.HiDef));
            Assert.True(info.IsForRecorder(RecorderType.Recorder7_HD, VideoQuality.StandardDef));
            // 100 GiB at 532 kbit/s: 104857.6 MB / 233.8 MB an hour.
            Assert.Equal("449", info.GetHourString(100d * 1024 * 1024 * 1024, info.AudioBitRate + info.GetVideoBitRate()));
        }

        [Fact]
        public void LoggerWritesThroughItsListenersWithTheLevelFilter()
        {
            // The warning level is meant to keep information messages out of the log file.
            Logger.Logger.LogLevel = LogLevels.warning;
            // Mono has no Windows event log: InitLog reports it through LogError here and still
            // adds the file writer.
            Logger.Logger.InitLog("EVTEVOTests", dir, true, "test");
            Logger.Logger.AddConsoleWriter();
            LogBufferTraceListener buffer = Logger.Logger.BufferLog;
            Trace.Listeners.Add(buffer);
            try
            {
                Trace.TraceInformation("quiet");
                Trace.TraceWarning("loud");
                Trace.TraceError("error " + new string('e', 200));
                // The buffer keeps all three messages, information included, even though the file
                // below drops "quiet".
                Assert.Equal(new[] { LogLevels.information, LogLevels.warning, LogLevels.error }, buffer.LogBuffer.Select(m => m.Level).ToArray());
                // A message's text form parses back to the same level and text.
                LogMessage parsed = LogMessage.Parse(buffer.LogBuffer[1].ToString());
                Assert.Equal(LogLevels.warning, parsed.Level);
                Assert.Equal("loud", parsed.Message);

                // Flushing makes the file writer put its lines on disk before the file is read.
                Trace.Flush();
                string log = File.ReadAllText(Path.Combine(dir, "test.log"));
                Assert.DoesNotContain("quiet", log);
                Assert.Contains("loud", log);

                // Each line is well over 100 characters, so 2600 lines far exceed the 50 KiB cap
                // and fill test.log plus the numbered backups.
                for (int i = 0; i < 2600; i++)
                    Trace.TraceError("filler line " + i + " " + new string('x', 100));
                Trace.Flush();
                // Backups stop at test.log.5, and the current file stays within 50 KiB.
                Assert.True(File.Exists(Path.Combine(dir, "test.log.5")));
                Assert.False(File.Exists(Path.Combine(dir, "test.log.6")));
                Assert.True(new FileInfo(Path.Combine(dir, "test.log")).Length <= 50 * 1024);
                // The buffer stops growing at its maximum size.
                Assert.Equal(buffer.BufferMaximumSize, buffer.LogBuffer.Count);
            }
            finally
            {
                // Clearing the listeners and closing the file writer releases test.log before
                // Dispose deletes the directory.
                Trace.Listeners.Clear();
                Logger.Logger.FileLog.Close();
            }
        }

        [Fact]
        public void TranslatorGivesTheTranslationOrThePhrase()
        {
            // The translator loads its resources from the Data folder.
            Translator.Translators.Add(new ResourceTranslator(Path.GetDirectoryName(DataFile("Language-fr-FR.resx"))));
            Assert.Equal("Enregistrer", Translator.GetString("Record", "fr-FR"));
            // A phrase the resources do not change comes back as it is, and an unknown culture
            // also returns the phrase.
            Assert.Equal("Stop", Translator.GetString("Stop", "fr-FR"));
            Assert.Equal("Record", Translator.GetString("Record", "de-DE"));
        }

        [Fact]
        public void LicensingModelsRoundTripThroughXml()
        {
            // Status, key and validator all survive a round trip through XML.
            ActivationResultModel activation = ActivationResultModel.FromXml(ActivationResultModel.ToXml(new ActivationResultModel(ActivationResult.InvalidKey, "KEY-1", "sig")));
            Assert.Equal(ActivationResult.InvalidKey, activation.ActivationStatus);
            Assert.Equal("KEY-1", activation.ActivationKey);
            Assert.Equal("sig", activation.Validator);

            SoftwareInformation current = new SoftwareInformation("1.2", "notes", new DateTime(2020, 1, 2));
            CheckForUpdatesResultModel updates = CheckForUpdatesResultModel.FromXml(CheckForUpdatesResultModel.ToXml(
                new CheckForUpdatesResultModel("KEY-2", "1.2", true, current, new SoftwareInformation("1.3", "more", new DateTime(2021, 3, 4)))));
            Assert.True(updates.UpdateAvailable);
            Assert.Equal("1.3", updates.AvailableVersion.VersionNumber);
            Assert.Equal(new DateTime(2020, 1, 2), updates.CurrentVersion.ReleaseDate);

            GetProductVersionsResultModel versions = new GetProductVersionsResultModel("prod") { Versions = new System.Collections.Generic.List<SoftwareInformation> { current } };
            // The version list survives XML with its single entry.
            Assert.Equal("1.2", GetProductVersionsResultModel.FromXml(GetProductVersionsResultModel.ToXml(versions)).Versions.Single().VersionNumber);

            SystemIDResultModel system = SystemIDResultModel.FromXml(SystemIDResultModel.ToXml(new SystemIDResultModel("KEY-3", "SYS")));
            Assert.Equal("SYS", system.SystemID);
        }
    }
}
