using EVTEVO.Mixers.P306;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Reads an encrypted P306 profile file (*.p306).
    /// </summary>
    public class ReadXML : ReadXML<P306Profile>
    {
        protected override void ConvertToDataStructure(P306Profile _profile)
        {
            _profile.ConvertToDataStructure();
        }
    }

    /// <summary>
    /// Writes a P306 profile to an encrypted file (*.p306).
    /// </summary>
    public class WriteXML : WriteXML<P306Profile>
    {
        public WriteXML(P306Profile _profile, string _filepath) : base(_profile, _filepath)
        {
        }
    }
}
