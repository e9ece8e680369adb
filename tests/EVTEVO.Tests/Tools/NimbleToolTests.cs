/*
 * Checks that a Nimble profile written by WriteXML and read back by ReadXML keeps a changed
 * input's enable flag and preamp gain.
 */
using System.IO;
using EVTEVO.Mixers.Nimble;
using EVTEVO.NimbleTool.SupportFiles;
using Xunit;

namespace EVTEVO.Tests.Tools
{
    public class NimbleToolTests
    {
        [Fact]
        public void NimbleProfileFileRoundTripsThroughItsOwnTemporaryFile()
        {
            // A fresh, randomly named directory holds nothing else, so the later file listing can
            // demand exactly one file.
            var dir = Path.Combine(Path.GetTempPath(), "evtevo-nimble-" + Path.GetRandomFileName());
            var path = Path.Combine(dir, "mine.nimble");
            var profile = NimbleProfile.GetDefaultProfile();
            // Flipping the flag makes the assertion meaningful whatever the default is.
            profile.AudioInputs[4].IsEnabled = !profile.AudioInputs[4].IsEnabled;
            profile.AudioInputs[4].PreampGain = NimblePreampGains._28dB;

            new WriteXML(profile, path);

            Assert.Equal(new[] { path }, Directory.GetFiles(dir));
            var read = new ReadXML().ReadIn(path);
            Assert.Equal(profile.AudioInputs[4].IsEnabled, read.AudioInputs[4].IsEnabled);
            Assert.Equal(NimblePreampGains._28dB, read.AudioInputs[4].PreampGain);
            Directory.Delete(dir, true);
        }
    }
}
