using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System;

namespace EVTEVO.Licensing
{
    /// <summary>
    /// Model that contains the results of the GetSystemID.
    /// </summary>
    [System.Serializable]
    public class SystemIDResultModel
    {
        //Constructors
        public SystemIDResultModel()
        {

        }
        public SystemIDResultModel(string licensekey, string systemid)
        {
            LicenseKey = licensekey;
            SystemID = systemid;
        }

        /// <summary>
        /// A license key that is used to start validated features within the application.
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// The System ID of the current system.
        /// </summary>
        public string SystemID { get; set; }

        /// <summary>
        /// Converts the object into an XML string.
        /// </summary>
        /// <param name="Obj">The object to convert to XML</param>
        /// <returns>Object converted to XML</returns>
        public static string ToXml(SystemIDResultModel Obj)
        {
            // The prefixes added below are declared on the root element, so the output carries
            // them even when no value needs them.
            XmlSerializer xs = new XmlSerializer(typeof(SystemIDResultModel), "http://www.w3.org/2001/XMLSchema");

            MemoryStream ms = new MemoryStream();
            XmlTextWriter tw = new XmlTextWriter(ms, Encoding.UTF8);
            tw.Namespaces = true;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("xs", "http://www.w3.org/2001/XMLSchema");
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            xs.Serialize(tw, Obj, ns);

            tw.Close();
            ms.Close();

            // The buffer may be longer than the data written, and the text begins with a
            // byte-order mark. The two trims below cut both off.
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
        public static SystemIDResultModel FromXml(string Xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(SystemIDResultModel), "http://www.w3.org/2001/XMLSchema");

            StringReader sr = new StringReader(Xml);
            XmlTextReader tr = new XmlTextReader(sr);
            // Input carrying a DTD fails with an exception rather than being expanded.
            tr.DtdProcessing = DtdProcessing.Prohibit;

            SystemIDResultModel obj = (SystemIDResultModel)xs.Deserialize(tr);

            tr.Close();
            sr.Close();

            return obj;
        }
    }
}
