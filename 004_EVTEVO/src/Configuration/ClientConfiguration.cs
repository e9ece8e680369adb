/*
 * Wraps a ConfigFile loaded from a given path and exposes typed client settings as properties:
 * roaming, locations, security server and login details. Every getter reads through to the file
 * and every setter writes through. Each setter then raises PropertyChanged with its own property
 * name. The constructor attaches the file's event handlers before calling LoadFile, so a not-found
 * event raised during loading clears FileExists. The password is kept encrypted in the file and
 * decrypted on each read.
 */
using System;
using System.ComponentModel;
using EVTEVO.Security;

namespace EVTEVO.Configuration
{
    public class ClientConfiguration : INotifyPropertyChanged
    {
        ConfigFile globalConfig;
        
        bool loaded;
        bool fileExists = false;

        #region Properties
       
        public ConfigFile GlobalConfig
        {
            get { return globalConfig; }
            set { globalConfig = value; }
        }
        #endregion

        public ClientConfiguration(string path)
        {
            // Assumed true until globalConfig_FileNotFound sets it false, so it must be set before
            // LoadFile runs.
            fileExists = true;

            globalConfig = new ConfigFile();
            globalConfig.FileNotFound += new EventHandler<ConfigFileDoesNotExistEventArgs>(globalConfig_FileNotFound);
            globalConfig.ErrorLoadingConfiguration += new EventHandler(globalConfig_ErrorLoadingConfiguration);

            // The handlers are attached before this call so that events raised while loading reach
            // this instance.
            globalConfig.LoadFile(path);
        }

        void globalConfig_ErrorLoadingConfiguration(object sender, EventArgs e)
        {
        }

        void globalConfig_FileNotFound(object sender, ConfigFileDoesNotExistEventArgs e)
        {
            fileExists = false;
        }

        #region Properties

        public bool FileExists
        {
            get { return fileExists; }
        }
        public bool Loaded
        {
            get { return loaded; }
        }
        

        public bool AllowRoaming
        {
            
            // The last argument of GetSetting is the fallback value, here true.
            get { return globalConfig.GetSetting<bool>("General", "Location", "AllowRoaming", true); }
            set 
            {
                globalConfig.SetSetting<bool>("General", "Location", "AllowRoaming", value);
                OnPropertyChanged("AllowRoaming"); 
            }
        }
        public Guid DefaultLocation
        {
            get {
                // The Guid is stored as text, and the fallback is the text of Guid.Empty.
                string loc = globalConfig.GetSetting<string>("General", "Location", "DefaultLocation", Guid.Empty.ToString());

                // Any text that does not parse returns Guid.Empty instead of throwing; for
                // example, "abc" yields Guid.Empty.
                try
                {
                    return new Guid(loc);
                }
                catch
                {
                    return Guid.Empty;
                }
            }
            set 
            { 
                globalConfig.SetSetting<string>("General", "Location", "DefaultLocation", value.ToString());
                OnPropertyChanged("DefaultLocation");
            }
        }
        public string SecurityServer
        {
            get { return globalConfig.GetSetting<string>("General", "Security", "SecurityServer", ""); }
            set 
            { 
                globalConfig.SetSetting<string>("General", "Security", "SecurityServer", value);
                OnPropertyChanged("SecurityServer");
            }
        }
        public string UserName
        {
            get { return globalConfig.GetSetting<string>("General", "Login", "UserName", ""); }
            set
            {
                globalConfig.SetSetting<string>("General", "Login", "UserName", value);
                OnPropertyChanged("UserName");
            }
        }
        public string Password
        {
            // The file holds the output of EncryptPassword, and each read decrypts it again.
            get { return SecurePassword.DecryptPassword(globalConfig.GetSetting<string>("General", "Login", "Password", "")); }
            set 
            {
                // The plain value is never written; only its encrypted form is stored.
                globalConfig.SetSetting<string>("General", "Login", "Password", SecurePassword.EncryptPassword(value)); 
                OnPropertyChanged("Password");
            }
        }
        public Guid Location
        {
            get
            {
                // This reads the setting up to three times. An empty value gives Guid.Empty, but
                // non-empty text that is not a valid Guid makes the Guid constructor throw a
                // FormatException, unlike DefaultLocation.
                if(globalConfig.GetSetting<string>("General", "Login", "Location", "") != null && globalConfig.GetSetting<string>("General", "Login", "Location", "").Length > 0)
                    return new Guid(globalConfig.GetSetting<string>("General", "Login", "Location", ""));
                else
                    return Guid.Empty;
            }
            set 
            { 
                // Guid.ToString writes the hyphenated form, which the getter parses back.
                globalConfig.SetSetting<string>("General", "Login", "Location", value.ToString());
                OnPropertyChanged("Location");
            }
        }
        public string LocationName
        {
            get { return globalConfig.GetSetting<string>("General", "Login", "LocationName", ""); }
            set
            {
                globalConfig.SetSetting<string>("General", "Login", "LocationName", value);
                OnPropertyChanged("LocationName");
            }
        }
        #endregion

        /// <summary>
        /// The name passed in must match the property name exactly, or bound listeners will not
        /// match it to the property.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The event is null when no handler is subscribed, so the check avoids a
            // NullReferenceException.
            if(PropertyChanged != null){
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
