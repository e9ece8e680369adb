using System.Xml.Serialization;
using System;

namespace EVTEVO.Licensing
{
    /// <summary>
    /// An object that contains release information about a specific version.
    /// </summary>
    [System.Serializable]
    public class SoftwareInformation
    {
        //Constructors
        public SoftwareInformation()
        {
        }
        /// <summary>
        /// XmlSerializer needs the empty constructor above. ReleaseDate is written as xs:dateTime,
        /// so its Kind decides whether an offset or Z is added.
        /// </summary>
        public SoftwareInformation(string versionNumber, string releaseNotes, DateTime releaseDate)
        {
            VersionNumber = versionNumber;
            ReleaseNotes = releaseNotes;
            ReleaseDate = releaseDate;
        }

        /// <summary>
        /// A version number for the software in the format of Major.Minor.Revision
        /// </summary>
        public string VersionNumber { get; set; }

        /// <summary>
        /// Notes describing what is changing and/or what is new for this version of software.
        /// </summary>
        public string ReleaseNotes { get; set; }

        /// <summary>
        /// The date that the software is planning to be available or was made available.
        /// </summary>
        public DateTime ReleaseDate { get; set; }
    }
}
