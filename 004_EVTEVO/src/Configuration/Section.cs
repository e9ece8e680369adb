/*
 * Section is one XML-serializable group of configuration, holding a flat list of Setting objects
 * and nested Section groups along with display and type options. The constructor creates both
 * collections, so Settings and GroupedSettings are not null unless a caller assigns null. Alias
 * falls back to Name whenever it is empty.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace EVTEVO.Configuration
{
    [Serializable]
    [DefaultProperty("Name")]
    public class Section
    {

        # region  Private Fields 

        private string _name;
        private string _alias;
        private string _description;
        private SettingCollection _settings;
        private bool _visible;
        private SettingSectionType _sectiontype;
        private SettingDisplayMode _displaymode;
        private bool _allowadd;
        private string _settingnamealias;
        private string _settingvaluealias;
        private SectionCollection _groupedsettings;
        /// <summary>
        /// Exposed through SettingsChanged, which has only a getter, so XmlSerializer does not
        /// write it.
        /// </summary>
        private bool _settingchanged = false;
        # endregion

        /// <summary>
        /// A new section is visible, horizontal, of type Normal and does not allow adding settings.
        /// </summary>
        public Section()
        {
            // Instantiate Setting element
            _settings = new SettingCollection();
            _groupedsettings = new SectionCollection();
            _sectiontype = SettingSectionType.Normal;
            _displaymode = SettingDisplayMode.Horizontal;
            _allowadd = false;
            _visible = true;
        }

        # region Xml Serialized Properties

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set 
            {
                // The alias is filled only while it is null or empty, so the first name becomes
                // the alias: setting Name to "Video" and then "Audio" leaves Alias "Video".
                _name = value;
                // if alias is not set, set it to same value as name
                if ((_alias == null) || (_alias == string.Empty))
                {
                    _alias = value;
                }
            }
        }

        [XmlAttribute("Alias")]
        public string Alias
        {
            // Returns the name whenever no alias is stored, so Alias is never empty unless Name is
            // too.
            get {
                string returnVal = _alias; 
                if ((returnVal != null) && (returnVal != string.Empty))
                {
                    return returnVal;
                }
                else
                {
                    return _name;
                }
            
            }
            // Assigning null or "" here makes the getter fall back to Name again.
            set { _alias = value; }
        }

        [XmlAttribute("SettingNameAlias")]
        public string SettingNameAlias
        {
            get { return _settingnamealias; }
            set { _settingnamealias = value; }
        }

        [XmlAttribute("SettingValueAlias")]
        public string SettingValueAlias
        {
            get { return _settingvaluealias; }
            set { _settingvaluealias = value; }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [XmlAttribute("VisibleInSiteManager")]
        public bool VisibleInSiteManager
        {
            get { return _visible; }
            set { _visible = value; }
        }

        [XmlAttribute("SectionType")]
        public SettingSectionType SectionType
        {
            get { return _sectiontype; }
            set { _sectiontype = value; }
        }

        [XmlAttribute("DisplayMode")]
        public SettingDisplayMode DisplayMode
        {
            get { return _displaymode; }
            set { _displaymode = value; }
        }

        /// <summary>
        /// With XmlElement on a collection, each setting is written as its own Setting element
        /// directly inside the section, with no wrapping element.
        /// </summary>
        [XmlElement("Setting")]
        public SettingCollection Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        [XmlAttribute("AllowAddSetting")]
        public bool AllowAddSetting
        {
            get { return _allowadd; }
            set { _allowadd = value; }
        }

        [XmlAttribute("SettingsChanged")]
        public bool SettingsChanged
        {
            get { return _settingchanged; }
        }

        /// <summary>
        /// Each nested section is written as a repeated GroupedSettings element, each holding a
        /// full Section.
        /// </summary>
        [XmlElement("GroupedSettings")]
        public SectionCollection GroupedSettings
        {
            get { return _groupedsettings; }
            set { _groupedsettings = value; }
        }

        # endregion

        /// <summary>
        /// Compares lowered names, so "Port" and "port" match; the first hit ends the search.
        /// </summary>
        public bool ContainsSetting(string SettingName)
        {
            foreach(Setting setting in this.Settings)
            {
                if (setting.Name.ToLower() == SettingName.ToLower())
                    return true;
            }
            return false;
        }


    }
}
