/*
 * Extends Config with one custom payload of any type, serialized as a Custom element beside the
 * sections.
 */
using System;
using System.Xml.Serialization;



namespace EVTEVO.Configuration
{
    [XmlRoot("Config")]
    [Serializable()]
    public class ConfigExtended<T>:Config
    {
        private T custom;

        [XmlElement("Custom")]
        public T Custom
        {
            get { return custom; }
            set { custom = value; }
        }
    }
}
