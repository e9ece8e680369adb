/*
 * Setting is one named configuration value, kept as a string, plus hints for editing it: an editor
 * type, minimum and maximum values, an edit flag and an optional list of allowed values. All of
 * these are serialized as XML attributes, except the value list, which is serialized as an
 * element. Alias falls back to Name whenever it is empty.
 */
using System;
using System.Xml.Serialization;

namespace EVTEVO.Configuration
{
    [Serializable]
    public class Setting
    {

        # region  Private Fields 

        private string _name;
        private string _description;
        private string _value;
        private bool _allowuseredit;
        private string _alias;
        private SettingEditorType _type;
        private ValueListItemCollection _valuelist;
        private int _minvalue;
        private int _maxvalue;

        # endregion

        /// <summary>
        /// Strings start empty rather than null, a setting is editable with a Text editor by
        /// default, and ValueList stays null until assigned.
        /// </summary>
        public Setting()
        {
            _name = "";
            _description = "";
            _value = "";
            _allowuseredit = true;
            _alias = "";
            _type = SettingEditorType.Text;
            _maxvalue = 0;
            _minvalue = 0;
        }

        # region Xml Serialized Properties

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set 
            { 
                // Because the constructor leaves _alias empty, the first name assigned also
                // becomes the alias; a later rename keeps that alias.
                _name = value;

                // if alias is not set, set it to same value as name
                if ((_alias == null) || (_alias == string.Empty))
                {
                    _alias = value;
                }
            }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [XmlAttribute("Value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        
        [XmlAttribute("Alias")]
        public string Alias
        {
            get 
            { 
                // An empty stored alias makes this return the name instead.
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
            set { _alias = value; }
        }

        /// <summary>
        /// Null unless assigned, so callers must check it before reading items.
        /// </summary>
        [XmlElement("ValueList")]
        public ValueListItemCollection ValueList
        {
            get { return _valuelist; }
            set { _valuelist = value; }
        }

        [XmlAttribute("AllowUserEdit")]
        public bool AllowUserEdit
        {
            get { return _allowuseredit; }
            set { _allowuseredit = value; }
        }

        [XmlAttribute("EditorType")]
        public SettingEditorType EditorType
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Both bounds default to 0; nothing in this class checks that MinValue is at most MaxValue
        /// or that Value lies between them.
        /// </summary>
        [XmlAttribute("MinValue")]
        public int MinValue
        {
            get { return _minvalue; }
            set { _minvalue = value; }
        }

        [XmlAttribute("MaxValue")]
        public int MaxValue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }

        # endregion

    }
}
