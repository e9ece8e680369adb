// Stand-in for the Nini configuration library, which is not served. It holds only the members
// that UserConfiguration calls, and keeps its settings in an XML file:
// <configuration><Section><add key="..." value="..." /></Section></configuration>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Nini.Config
{
    /// <summary>
    /// Words that GetBoolean reads as true or false.
    /// </summary>
    public class AliasText
    {
        private Dictionary<string, bool> booleans = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public void AddAlias(string alias, bool value)
        {
            booleans[alias] = value;
        }

        internal bool GetBoolean(string text)
        {
            bool value;
            if (text == null || !booleans.TryGetValue(text, out value))
                throw new ArgumentException("Alias value not found: " + text);
            return value;
        }
    }

    /// <summary>
    /// One named section of keys and values.
    /// </summary>
    public class ConfigBase
    {
        private AliasText alias;
        internal Dictionary<string, string> Keys = new Dictionary<string, string>();

        internal ConfigBase(string name, AliasText alias)
        {
            Name = name;
            this.alias = alias;
        }

        public string Name { get; private set; }

        public string GetString(string key)
        {
            return GetString(key, null);
        }

        public string GetString(string key, string defaultValue)
        {
            string value;
            return Keys.TryGetValue(key, out value) ? value : defaultValue;
        }

        public bool GetBoolean(string key)
        {
            return alias.GetBoolean(GetString(key));
        }

        public void Set(string key, object value)
        {
            // A null value is stored here as an empty string, while Nini's own Set throws an
            // ArgumentNullException for a null value.
            Keys[key] = value == null ? "" : value.ToString();
        }
    }

    /// <summary>
    /// The sections of a source, in the order they were added.
    /// </summary>
    public class ConfigCollection : IEnumerable
    {
        private List<ConfigBase> configs = new List<ConfigBase>();
        private AliasText alias;

        internal ConfigCollection(AliasText alias)
        {
            this.alias = alias;
        }

        public ConfigBase this[string name]
        {
            get { return configs.Find(c => c.Name == name); }
        }

        public ConfigBase Add(string name)
        {
            ConfigBase config = new ConfigBase(name, alias);
            configs.Add(config);
            return config;
        }

        public IEnumerator GetEnumerator()
        {
            return configs.GetEnumerator();
        }
    }

    /// <summary>
    /// Settings kept in an XML file.
    /// </summary>
    public class DotNetConfigSource
    {
        private string savePath;

        public DotNetConfigSource()
        {
            Alias = new AliasText();
            Configs = new ConfigCollection(Alias);
        }

        public DotNetConfigSource(string path) : this()
        {
            savePath = path;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode section in doc.DocumentElement.ChildNodes)
            {
                if (section.NodeType != XmlNodeType.Element)
                    continue;
                ConfigBase config = Configs.Add(section.Name);
                foreach (XmlElement add in section.SelectNodes("add"))
                {
                    config.Set(add.GetAttribute("key"), add.GetAttribute("value"));
                }
            }
        }

        public ConfigCollection Configs { get; private set; }

        public AliasText Alias { get; private set; }

        public void Save()
        {
            if (savePath == null)
                throw new InvalidOperationException("The source has no file to save to");
            Save(savePath);
        }

        public void Save(string path)
        {
            savePath = path;
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("configuration");
            doc.AppendChild(root);
            foreach (ConfigBase config in Configs)
            {
                XmlElement section = doc.CreateElement(config.Name);
                foreach (KeyValuePair<string, string> pair in config.Keys)
                {
                    XmlElement add = doc.CreateElement("add");
                    add.SetAttribute("key", pair.Key);
                    add.SetAttribute("value", pair.Value);
                    section.AppendChild(add);
                }
                root.AppendChild(section);
            }
            doc.Save(path);
        }
    }
}
