using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System;

namespace EVTEVO.Licensing
{
    /// <summary>
    /// Model that contains the results of a GetProductVersions request.
    /// </summary>
    [System.Serializable]
    public class GetProductVersionsResultModel
    {
        //Constructors
        public GetProductVersionsResultModel()
        {

        }
        /// <summary>
        /// Versions is not set here and starts null. ToXml then writes no Versions element, so
        /// callers must assign the list before serializing it.
        /// </summary>
        public GetProductVersionsResultModel(string productid)
        {
            ProductID = productid;
        }

        /// <summary>
        /// The ID of hte product requested.
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// The list of all versions for the specific product that the activation key is authorized for.
        /// </summary>
        public List<SoftwareInformation> Versions { get; set; }

        /// <summary>
        /// Converts the object into an XML string.
        /// </summary>
        /// <param name="Obj">The object to convert to XML</param>
        /// <returns>Object converted to XML</returns>
        public static string ToXml(GetProductVersionsResultModel Obj)
        {
            XmlSerializer xs = new XmlSerializer(typeof(GetProductVersionsResultModel), "http://www.w3.org/2001/XMLSchema");

            MemoryStream ms = new MemoryStream();
            XmlTextWriter tw = new XmlTextWriter(ms, Encoding.UTF8);
            tw.Namespaces = true;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("xs", "http://www.w3.org/2001/XMLSchema");
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            xs.Serialize(tw, Obj, ns);

            tw.Close();
            ms.Close();

            // The result must be trimmed, because GetBuffer can return more bytes than were
            // written and the writer emits a byte-order mark first.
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
        public static GetProductVersionsResultModel FromXml(string Xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(GetProductVersionsResultModel), "http://www.w3.org/2001/XMLSchema");

            StringReader sr = new StringReader(Xml);
            XmlTextReader tr = new XmlTextReader(sr);
            // Reading stops with an exception if the XML holds a DTD.
            tr.DtdProcessing = DtdProcessing.Prohibit;

            GetProductVersionsResultModel obj = (GetProductVersionsResultModel)xs.Deserialize(tr);

            tr.Close();
            sr.Close();

            return obj;
        }
    }
}
