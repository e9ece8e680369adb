using System;
using System.Collections.Generic;


namespace EVTEVO.Configuration
{
    /// <summary>
    /// This object allows you to Read and Write to your specific File
    /// </summary>
    public class CFL
    {
        /// <summary>
        /// Every property and method here reads or writes through this object, so replacing it
        /// through Config redirects them all to the new file.
        /// </summary>
        private ConfigFile config;

        public ConfigFile Config
        {
            get { return config; }
            set { config = value; }
        }

        /// <summary>
        /// Sets the Service Name of to Services Config Name in the config file
        /// </summary>
        public string Name
        {
            get
            {
                // An absent value reads as an empty string, not null.
                return config.GetSetting<string>("General", "ConfigFile", "ServiceName", string.Empty);
            }
            set
            {
                // Writing only on change keeps an unchanged assignment from adding the setting or
                // changing the stored file.
                if (this.Name != value)
                    config.SetSetting<string>("General", "ConfigFile", "ServiceName", value);
            }
        }

        /// <summary>
        /// Sets the Service Configs Version in the config file
        /// </summary>
        public string Version
        {
            get
            {
                return config.GetSetting<string>("General", "ConfigFile", "ServiceVersion", string.Empty);
            }
            set
            {
                if (this.Version != value)
                    config.SetSetting<string>("General", "ConfigFile", "ServiceVersion", value);
            }
        }

        /// <summary>
        /// Sets the Services Config File Display Location in the config file
        /// </summary>
        public string FileLocation
        {
            get
            {
                return config.GetSetting<string>("General", "ConfigFile", "FileLocation", string.Empty);
            }
            set
            {
                if (this.FileLocation != value)
                    config.SetSetting<string>("General", "ConfigFile", "FileLocation", value);
            }
        }

        /// <summary>
        /// Write the services Provided in the Config File
        /// </summary>
        public string ServicesProvided
        {
            get
            {
                return config.GetSetting<string>("General", "Communication", "ServicesProvided", string.Empty);
            }
            set
            {
                if (this.ServicesProvided != value)
                    config.SetSetting<string>("General", "Communication", "ServicesProvided", value);
            }
        }

        /// <summary>
        /// Constructor which Read's the specified File. 
        /// If the Config file does not exist, then will generate it and save it.
        /// </summary>
        public CFL(string path)
        {
            // The handler must be attached before LoadFile, otherwise a missing file is not
            // created.
            config = new ConfigFile();
            config.FileNotFound += new EventHandler<ConfigFileDoesNotExistEventArgs>(config_FileNotFound);
            config.LoadFile(path);
        }

        /// <summary>
        /// Lets you call Config.Save uninhibited through BeginUpdate and EndUpdate
        /// </summary>
        public void BeginUpdate()
        {
            config.BeginUpdate();
        }

        /// <summary>
        /// Lets you call Config.Save uninhibited through BeginUpdate and EndUpdate
        /// </summary>
        public void EndUpdate()
        {
            config.EndUpdate();
        }

        /// <summary>
        /// Method used to handle a null File object 
        /// If the config file does not exist, then will generate it and save it.
        /// </summary>
        private void config_FileNotFound(object sender, ConfigFileDoesNotExistEventArgs e)
        {
            // Asks the loader to write a new file when the path does not exist.
            e.WriteFile = true;
        }
        #region CustomConfig

        /// <summary>
        /// This will get all the Custom configurations from this Config file
        /// </summary>
        public List<Setting> GetCustomConfigurations()
        {
            List<Setting> results = new List<Setting>();
            // Walks every section named General, and every group named CustomConfigs in it, so
            // duplicate sections or groups all contribute their settings.
            for(int secIndex = 0; secIndex < config.Configuration.Sections.Count; secIndex++)
            {
                if(config.Configuration.Sections[secIndex].Name == "General")
                {
                    for(int groupIndex = 0; groupIndex < config.Configuration.Sections[secIndex].GroupedSettings.Count; groupIndex++)
                    {
                        if(config.Configuration.Sections[secIndex].GroupedSettings[groupIndex].Name == "CustomConfigs")
                        {
                            for(int customConfigIndex = 0; customConfigIndex < config.Configuration.Sections[secIndex].GroupedSettings[groupIndex].Settings.Count; customConfigIndex++)
                            {
                                results.Add(config.Configuration.Sections[secIndex].GroupedSettings[groupIndex].Settings[customConfigIndex]);
                            }
                        }
                    }
                }
            }
            // Empty when no General section or CustomConfigs group exists.
            return results;
        }

        /// <summary>
        /// This will set a custom Configuration
        /// </summary>
        /// <returns>True on Success else False</returns>
        /// <param name="configName">This is the Name of the Configuration</param>
        /// <param name="filePath">This is the File path of the configuration</param>
        public bool SetCustomConfig(string configName, string filePath)
        {
            // Any exception from the write is swallowed and reported as false.
            bool success = false;
            try
            {
                config.SetSetting<string>("General", "CustomConfigs", configName, filePath);
                success = true;
            }
            catch
            {
                success = false;
            }            
            return success;
        }

        /// <summary>
        /// This will get the Path to the Custom Config you are looking for
        /// </summary>
        /// <returns>Returns the Path to the Configuration File</returns>
        /// <param name="customConfigName">This is the name of the Configuration, if this is not found it will return an empty string.</param>
        public string GetCustomConfig(string customConfigName)
        {
            string result = "";            
            // An unknown name yields an empty string.
            result = config.GetSetting<string>("General", "CustomConfigs", customConfigName,"",true);            
            return result;
        }

        #endregion
    }
}
