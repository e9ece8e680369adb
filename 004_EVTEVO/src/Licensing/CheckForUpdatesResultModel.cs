using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System;

namespace EVTEVO.Licensing
{
    /// <summary>
    /// Model that contains the results of a CheckForUpdates request.
    /// </summary>
    [System.Serializable]
    public class CheckForUpdatesResultModel
    {
        //Constructors
        public CheckForUpdatesResultModel()
        {

        }
        /// <summary>
        /// UpdateAvailable is stored as given. Nothing here compares InstalledVersion with the two
        /// version objects, which may be null.
        /// </summary>
        public CheckForUpdatesResultModel(string licenseKey,
            string installedVersion,
            bool updateAvailable,
            SoftwareInformation currentVersion,
            SoftwareInformation availableVersion)
        {
            LicenseKey = licenseKey;
            InstalledVersion = installedVersion;
            UpdateAvailable = updateAvailable;
            CurrentVersion = currentVersion;
            AvailableVersion = availableVersion;
        }

        /// <summary>
        /// The license key used.
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// The version number of the software provided by the installed license.
        /// </summary>
        public string InstalledVersion { get; set; }

        /// <summary>
        /// Indicates if an update is available for the installed license.
        /// </summary>
        public bool UpdateAvailable { get; set; }

        /// <summary>
        /// Release details for the version for the installed license.
        /// </summary>
        public SoftwareInformation CurrentVersion { get; set; }

        /// <summary>
        /// Release details for the version that is available for update.
        /// </summary>
        public SoftwareInformation AvailableVersion { get; set; }

        /// <summary>
        /// Converts the object into an XML string.
        /// </summary>
        /// <param name="Obj">The object to convert to XML</param>
        /// <returns>Object converted to XML</returns>
        public static string ToXml(CheckForUpdatesResultModel Obj)
        {
            // Null SoftwareInformation properties are left out of the XML instead of being written
            // as empty elements.
            XmlSerializer xs = new XmlSerializer(typeof(CheckForUpdatesResultModel), "http://www.w3.org/2001/XMLSchema");

            MemoryStream ms = new MemoryStream();
            XmlTextWriter tw = new XmlTextWriter(ms, Encoding.UTF8);
            tw.Namespaces = true;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("xs", "http://www.w3.org/2001/XMLSchema");
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            xs.Serialize(tw, Obj, ns);

            tw.Close();
            ms.Close();

            // The UTF-8 writer puts a byte-order mark first, and GetBuffer can return unused bytes
            // past the end. Those decode as NUL chars, which the next two lines strip.
            string xml = System.Text.Encoding.UTF8.GetString(ms.GetBuffer());
            xml = xml.Substring(xml.IndexOf(Convert.ToChar(60)));
            xml = xml.Substring(0, (xml.LastIndexOf(Convert.ToChar(62)) + 1));

            return xml;
        }

        /// <summary>
        /// Converts an XML string into an object of this type
        /// </summary>
        /// <param name="Xml">The XML to convert</param>
        /// <returns>XMl converted to this type</returns>
        public static CheckForUpdatesResultModel FromXml(string Xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(CheckForUpdatesResultModel), "http://www.w3.org/2001/XMLSchema");

            StringReader sr = new StringReader(Xml);
            XmlTextReader tr = new XmlTextReader(sr);
            // Prohibit makes any DOCTYPE in the incoming XML raise an exception during the read.
            tr.DtdProcessing = DtdProcessing.Prohibit;

            CheckForUpdatesResultModel obj = (CheckForUpdatesResultModel)xs.Deserialize(tr);

            tr.Close();
            sr.Close();

            return obj;
        }
    }
}
