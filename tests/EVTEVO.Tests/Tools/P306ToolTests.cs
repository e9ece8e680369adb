/*
 * Checks the P306 profile file tools: a write-then-read round trip keeps the changed settings, the
 * written text does not contain the profile's type name, no "Temp" sibling file is left behind, a
 * missing file reads as a profile and a foreign file reads as null. It also checks enum
 * descriptions.
 */
using System.IO;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.P306;
using EVTEVO.P306Tool.SupportFiles;
using Xunit;

namespace EVTEVO.Tests.Tools
{
    public class P306ToolTests
    {
        [Fact]
        public void ProfileFileRoundTripsEncryptedAndLeavesNoPlainCopy()
        {
            var dir = Path.Combine(Path.GetTempPath(), "evtevo-p306-" + Path.GetRandomFileName());
            var path = Path.Combine(dir, "mine.p306");
            var profile = P306Profile.GetDefaultProfile();
            profile.FrontPanelLEDBrightness = 7;
            profile.AudioInputs[2].Gain = 33;
            profile.AudioOutputs[1].OutputAttenuation = -12;

            // The empty using block disposes the writer at once, so the checks after it see the
            // state that disposal leaves.
            using (new WriteXML(profile, path)) { }

            Assert.False(File.Exists(Path.Combine(dir, "mineTemp.p306")));
            // If the profile's type name showed up in the file, the profile would have been stored
            // as readable XML.
            Assert.DoesNotContain("P306Profile", File.ReadAllText(path));
            using (var reader = new ReadXML())
            {
                var read = reader.ReadIn(path);
                Assert.Equal(7, read.FrontPanelLEDBrightness);
                Assert.Equal(33, read.AudioInputs[2].Gain);
                Assert.Equal(-12, read.AudioOutputs[1].OutputAttenuation);
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ReadingAMissingFileGivesAnEmptyProfileAndAForeignFileGivesNone()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".p306");
            // As MasterOptionsViewModel.OpenUserProfile uses it: the reader is not disposed.
            var reader = new ReadXML();
            // A path that does not exist still gives a non-null profile.
            Assert.NotNull(reader.ReadIn(path));
            File.WriteAllText(path, "not a profile");
            Assert.Null(reader.ReadIn(path));
            // The temporary name puts "Temp" before the extension, so "abc.p306" becomes
            // "abcTemp.p306".
            Assert.False(File.Exists(path.Replace(".p306", "Temp.p306")));
            File.Delete(path);
        }

        [Fact]
        public void EnumDescriptionFallsBackToTheName()
        {
            // The second assertion expects the bare enum name, which is the fallback the test's
            // name describes.
            Assert.Equal("200Hz", HighPassFilterValues.HighPass_200hz.GetDescription());
            Assert.Equal("Line", AudioInputTypes.Line.GetDescription());
        }
    }
}
