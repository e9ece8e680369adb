using System;
using System.Xml.Serialization;



namespace EVTEVO.Configuration
{
    /// <summary>
    /// Serialized with root element Config; each section is written as a Section element.
    /// </summary>
    [XmlRoot("Config")]
    [Serializable]
    public class Config
    {
        private SectionCollection _sections;

        /// <summary>
        /// Excluded from XML, so it is false again after loading.
        /// </summary>
        private bool isDirty;

        public Config()
        {
            _sections = new SectionCollection();
        }

        [XmlElement("Section")]
        public SectionCollection Sections
        {
            get { return _sections; }
            set { _sections = value; }
        }

        [XmlIgnore()]
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Strongly typed retrieval of a setting's value
        /// </summary>
        /// <typeparam name="T">Strong type hint to retrieve</typeparam>
        /// <param name="section">Section name setting resides in</param>
        /// <param name="group">Setting grouping</param>
        /// <param name="key">Setting's key</param>
        /// <param name="defaultValue">Value to use if the setting doesn't exist.</param>
        /// <returns>The requested setting's value</returns>
        /// <exception cref="SettingTypeMisMatchException"></exception>
        public T GetSetting<T>(string section, string group, string key, T defaultValue) where T : IConvertible
        {
            // Default our return value
            T result = defaultValue;

            // Check our tree to ensure everything exists before we attempt to retrieve the value.
            if (Sections.Contains(section) && Sections[section].GroupedSettings.Contains(group) && Sections[section].GroupedSettings[group].Settings.Contains(key))
            {
                // The value is stored as text and converted to T on each read.
                string settingValue = Sections[section].GroupedSettings[group].Settings[key].Value;
                try
                {
                    // Uses the type's converter on the stored text; for example "42" with T as int
                    // gives 42, while "abc" throws.
                    result = (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(settingValue);
                    // If the conversion fails, we will never reach the return statement...which is perfect
                    return result;
                }
                catch (Exception)
                {
                    // A stored value that does not convert raises a SettingTypeMisMatchException
                    // carrying the type, the default and the raw text, instead of falling back to
                    // the default.
                    throw new SettingTypeMisMatchException(typeof(T), defaultValue, settingValue);
                }
            }

            // Getting here means our tree doesn't have the value...so return the default that was passed in & don't throw an exception
            return result;
        }

        /// <summary>
        /// Sets the value of a specific setting in this config file, creating the section,
        /// group and setting as needed.
        /// </summary>
        /// <typeparam name="T">Strongly typed value to set</typeparam>
        /// <param name="section">Section the setting resides in</param>
        /// <param name="group">Setting group</param>
        /// <param name="key">Setting key</param>
        /// <param name="newValue">The new setting's value to set</param>
        public void SetSetting<T>(string section, string group, string key, T newValue) where T : IConvertible
        {
            // Check to see if this config file has the section
            if (Sections.Contains(section))
            {
                // Check to see if this section has our group
                if (Sections[section].GroupedSettings.Contains(group))
                {
                    // An existing setting keeps its editor type; only its text changes.
                    if (Sections[section].GroupedSettings[group].Settings.Contains(key))
                    {
                        Sections[section].GroupedSettings[group].Settings[key].Value = newValue.ToString();
                    }
                    else
                    {
                        // The setting doesn't exist...create it and add it to the group.
                        Sections[section].GroupedSettings[group].Settings.Add(createNewSetting<T>(key, newValue));
                    }
                }
                else
                {
                    // The group doesn't exist...create it and assign it.
                    Section newGroup = new Section();
                    // Groups reuse the Section type, so a group is a Section whose Settings hold
                    // the values.
                    newGroup.Name = group;

                    // The setting doesn't exist, so...create it
                    newGroup.Settings.Add(createNewSetting<T>(key, newValue));
                    
                    // Add the group (with the new setting) to the section
                    Sections[section].GroupedSettings.Add(newGroup);
                }
            }
            else
            {
                // Since we couldn't find the section, we create both and add them to the tree...
                Section newSection = new Section();
                newSection.Name = section;

                Section newGroup = new Section();
                // A missing section and group are created together, so the first write to a new
                // section always succeeds.
                newGroup.Name = group;

                // The setting doesn't exist, so...create it
                newGroup.Settings.Add(createNewSetting<T>(key, newValue));

                // Add the group (with the new setting) to the section
                newSection.GroupedSettings.Add(newGroup);

                // Add the section to the tree
                Sections.Add(newSection);
            }

            // Marked dirty on every call, even if the value was unchanged.
            isDirty = true;
        }

        /// <summary>
        /// This is a helper function that creates a setting
        /// </summary>
        /// <typeparam name="T">Strong typeing hint for setting's type</typeparam>
        /// <param name="settingName">Setting's KEY</param>
        /// <param name="value">strongly typed value to set</param>
        /// <returns>A new setting to add to the tree</returns>
        private Setting createNewSetting<T>(string settingName, T value)
        {
            Setting result = new Setting();
            result.Name = settingName;
            // The value is stored through ToString, so the text depends on the current culture for
            // dates and numbers.
            result.Value = value.ToString();

            // Check for a few common types to narrow the schema editor dialog's available options
            if (typeof(T) == typeof(Boolean))
            {
                // The editor type only decides which editor is offered for the setting; the stored
                // value is always text.
                result.EditorType = SettingEditorType.Checkbox;
            }
            else if (typeof(T) == typeof(Int32))
            {
                result.EditorType = SettingEditorType.Numeric;
            }
            else if (typeof(T) == typeof(DateTime))
            {
                result.EditorType = SettingEditorType.DateTime;
            }
            else
            {
                // We don't know what it is at this point...but defaulting to text is a pretty good bet
                result.EditorType = SettingEditorType.Text;
            }

            return result;
        }

    }
}
