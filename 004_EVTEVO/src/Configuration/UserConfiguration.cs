using System;
using System.Text;
using System.IO;
using Nini.Config;

namespace EVTEVO.Configuration
{
    /// <summary>
    /// Manages access to user settings for EVTEVO
    /// </summary>
    public class UserConfiguration
    {
        /// <summary>
        /// Holds one preferences file, read from disk only when a value is first read or written.
        /// </summary>
        private string configFilePath;
        private DotNetConfigSource config;

        /// <summary>
        /// Creates a new configuration object
        /// </summary>
        /// <param name="ConfigurationName">The name of the configuration to load/create</param>
        public UserConfiguration(string ConfigurationName)
        {
            // The file lives under the local application data folder at
            // EVTEVO\<name>\preferences.xml; nothing is read or created until first use.
            configFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + string.Format("\\EVTEVO\\{0}\\preferences.xml", ConfigurationName);
        }

        /// <summary>
        /// Gets the path and filename to the settings file
        /// </summary>
        public string ConfigFilePath
        {
            get { return configFilePath; }
        }

        /// <summary>
        /// Gets or sets whether or not the program should prompt for confirmation before stopping a case
        /// </summary>
        public bool StopCaseConfirmation
        {
            // Missing or unreadable values fall back to false.
            get { return GetBoolean("Logging", "StopCaseConfirmation", false); }
            set { Set("Logging", "StopCaseConfirmation", value); }
        }

        /// <summary>
        /// Gets a string value from the preferences
        /// </summary>
        /// <param name="section">The section of the value to get</param>
        /// <param name="key">The key of the value to get</param>
        /// <returns></returns>
        public string GetString(string section, string key)
        {
            // No catch here: a missing section makes Configs[section] null, so the call throws.
            CheckAndLoadFile();
            return config.Configs[section].GetString(key);
        }

        /// <summary>
        /// Gets a string value from the preferences
        /// </summary>
        /// <param name="section">The section of the value to get</param>
        /// <param name="key">The key of the value to get</param>
        /// <param name="defaultValue">The default value to use if the setting is not found</param>
        /// <returns></returns>
        public string GetString(string section, string key, string defaultValue)
        {
            string value = defaultValue;

            try
            {
                CheckAndLoadFile();
                // Any failure, such as a missing section or a load error, returns defaultValue.
                value = config.Configs[section].GetString(key, defaultValue);
            }
            catch { }
            
            return value;
        }

        /// <summary>
        /// Gets a Boolean setting from the preferences
        /// </summary>
        /// <param name="section">The section of the value to get</param>
        /// <param name="key">The key of the value to get</param>
        /// <param name="defaultValue">The default value to use if the setting is not found</param>
        public bool GetBoolean(string section, string key, bool defaultValue)
        {
            bool value = defaultValue;

            try
            {
                CheckAndLoadFile();
                value = config.Configs[section].GetBoolean(key);
            }
            catch { }
            
            return value;
        }

        /// <summary>
        /// Sets a setting in the preferences
        /// </summary>
        /// <param name="section">The section of the value to get</param>
        /// <param name="key">The key of the value to get</param>
        /// <param name="value">The value to set the setting to</param>
        public void Set(string section, string key, object value)
        {
            // Every call writes the whole file to disk straight away.
            CheckAndLoadFile();
            
            // make sure the section exists before trying to write to it
            bool sectionExists = false;
            // Configs[section] returns null for an unknown name, so the section is added first to
            // make the Set call below work.
            foreach (ConfigBase cb in config.Configs)
            {
                if (cb.Name == section)
                {
                    sectionExists = true;
                    break;
                }
            }

            if (!sectionExists)
                config.Configs.Add(section);

            config.Configs[section].Set(key, value);
            config.Save();
        }

        private void LoadUserSettings()
        {
        }

        private void SaveUserSettings()
        {
        }

        private void CheckAndLoadFile()
        {
            // The file is loaded only once; later changes to it on disk are not seen by this
            // object.
            if (config == null)
            {
                if (File.Exists(configFilePath))
                {
                    try
                    {
                        // load the file, and make sure true and false are handled automatically as bools
                        config = new DotNetConfigSource(this.configFilePath);
                        // The aliases let stored "True" and "False" be read back as booleans by
                        // GetBoolean.
                        config.Alias.AddAlias("True", true);
                        config.Alias.AddAlias("False", false);
                    }
                    catch
                    {
                        // preserve this code!  I'd rather have the settings reset than have to tell users
                        //  to manually edit a config file to fix corruption
                        
                        config = new DotNetConfigSource();
                        // A file that cannot be loaded is overwritten with an empty one, so every
                        // saved setting goes back to its default. No aliases are added on this
                        // path.
                        config.Save(this.configFilePath);
                    }
                }
                else
                {
                    // The folder has to exist before Save can write the new file.
                    Directory.CreateDirectory(Path.GetDirectoryName(this.configFilePath));

                    // create a new config
                    config = new DotNetConfigSource();
                    // add aliases for boolean values to make sure they are used properly
                    config.Alias.AddAlias("True", true);
                    config.Alias.AddAlias("False", false);
                    config.Save(this.configFilePath);
                }
            }
        }
    }
}
