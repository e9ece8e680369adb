using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System;

namespace EVTEVO.Licensing
{
    /// <summary>
    /// Model that contains the results of an activation request.
    /// </summary>
    [System.Serializable]
    public class ActivationResultModel
    {
        //Constructors
        public ActivationResultModel()
        {

        }
        /// <summary>
        /// Validator stays null with this constructor; ToXml then writes no Validator element.
        /// </summary>
        public ActivationResultModel(ActivationResult activationstatus, string activationkey)
        {
            ActivationKey = activationkey;
            ActivationStatus = activationstatus;
        }
        public ActivationResultModel(ActivationResult activationstatus, string activationkey, string validator)
        {
            ActivationKey = activationkey;
            ActivationStatus = activationstatus;
            Validator = validator;
        }

        /// <summary>
        /// A license key that is used to start validated features within the application.
        /// </summary>
        public string ActivationKey { get; set; }

        /// <summary>
        /// Indicates if the activation was successful or unsuccessful.
        /// </summary>
        public ActivationResult ActivationStatus { get; set; }

        /// <summary>
        /// A signature that can be used to check the validity of the result at a later time.
        /// </summary>
        public string Validator { get; set; }

        /// <summary>
        /// Converts the object into an XML string.
        /// </summary>
        /// <param name="Obj">The object to convert to XML</param>
        /// <returns>Object converted to XML</returns>
        public static string ToXml(ActivationResultModel Obj)
        {
            XmlSerializer xs = new XmlSerializer(typeof(ActivationResultModel), "http://www.w3.org/2001/XMLSchema");

            MemoryStream ms = new MemoryStream();
            XmlTextWriter tw = new XmlTextWriter(ms, Encoding.UTF8);
            tw.Namespaces = true;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("xs", "http://www.w3.org/2001/XMLSchema");
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            xs.Serialize(tw, Obj, ns);

            tw.Close();
            ms.Close();

            // GetBuffer returns the whole internal buffer, which can be longer than what was
            // written. The decoded text may therefore end in NUL chars, and it starts with the
            // byte-order mark that the UTF-8 writer emits.
            string xml = System.Text.Encoding.UTF8.GetString(ms.GetBuffer());
            // Drops everything before the first char with code 60, such as that byte-order mark.
            xml = xml.Substring(xml.IndexOf(Convert.ToChar(60)));
            // Drops everything after the last char with code 62, such as the unused tail of the
            // buffer.
            xml = xml.Substring(0, (xml.LastIndexOf(Convert.ToChar(62)) + 1));

            return xml;
        }

        /// <summary>
        /// Converts an XML string into an object of this type
        /// </summary>
        /// <param name="Xml">The XML to convert</param>
        /// <returns>XMl converted to this type</returns>
        public static ActivationResultModel FromXml(string Xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(ActivationResultModel), "http://www.w3.org/2001/XMLSchema");

            StringReader sr = new StringReader(Xml);
            XmlTextReader tr = new XmlTextReader(sr);
            // A DOCTYPE in the input makes Deserialize throw instead of being processed.
            tr.DtdProcessing = DtdProcessing.Prohibit;

            ActivationResultModel obj = (ActivationResultModel)xs.Deserialize(tr);

            tr.Close();
            sr.Close();

            return obj;
        }
    }
}
