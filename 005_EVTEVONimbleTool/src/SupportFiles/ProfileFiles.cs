using EVTEVO.Mixers.Nimble;

namespace EVTEVO.NimbleTool.SupportFiles
{
    /// <summary>
    /// Reads an encrypted Nimble profile file (*.nimble).
    /// </summary>
    public class ReadXML : ReadXML<NimbleProfile>
    {
        protected override void ConvertToDataStructure(NimbleProfile _profile)
        {
            _profile.ConvertToDataStructure();
        }
    }

    /// <summary>
    /// Writes a Nimble profile to an encrypted file (*.nimble).
    /// </summary>
    public class WriteXML : WriteXML<NimbleProfile>
    {
        public WriteXML(NimbleProfile _profile, string _filepath) : base(_profile, _filepath)
        {
        }
    }
}
