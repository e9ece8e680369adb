using System;

namespace EVTEVO.Configuration
{
    ///<summary>
    /// This EventArgs is passed when handling the case of the type of the settings does not match
    ///</summary>
    public class SettingTypeMisMatchEventArgs : EventArgs
    {
        ///<summary>
        /// This is the default value that was passed to the ConfigFileHelper
        ///</summary>
        private object _defaultValue;
        ///<summary>
        /// Gets or Sets the default value that was passed to the ConfigFileHelper.
        ///</summary>
        public object DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        ///<summary>
        /// The actual type expected by the system.
        ///</summary>
        private Type _expectedType;
        ///<summary>
        /// Actual type expected by the system
        ///</summary>
        public Type ExpectedType
        {
            get { return _expectedType; }
            set { _expectedType = value; }
        }

        ///<summary>
        /// The actual value in the configfile, as a string.
        ///</summary>
        private string _actualValue;
        ///<summary>
        /// Gets or Sets the actual value as known by the config file.
        ///</summary>
        public string ActualValue
        {
            get { return _actualValue; }
            set { _actualValue = value; }
        }

        ///<summary>
        /// Initialize a new instance of SettingTypeMisMatchEventArgs
        ///</summary>
        ///<param name="expectedType">The expected type</param>
        ///<param name="defaultValue">The default value</param>
        ///<param name="actualValue">The actual value as a string.</param>
        public SettingTypeMisMatchEventArgs(Type expectedType, object defaultValue, string actualValue)
        {
            _expectedType = expectedType;
            _defaultValue = defaultValue;
            _actualValue = actualValue;
        }
    }

    /// <summary>
    /// Provide details on a config file changed event.
    /// When the file changes, the file watched should be updated, and a allow for the user to
    /// revert if the change is not acceptable (that is rollback to the old setting).
    /// </summary>
    public class ConfigFileChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Should we rollback and use the old setting, instead of the new settings 
        /// that were loaded from the updated file.
        /// </summary>
        private bool _revertToOld;
        /// <summary>
        /// Should we revert to the old settings, instead of the options loaded from 
        /// the updated file?
        /// </summary>
        public bool RevertToOld
        {
            get { return _revertToOld; }
            set { _revertToOld = value; }
        }
    }
    /// <summary>
    /// This class is sent to the handler of the file not found event.  By creating a new value for
    /// writeFile, the failure to find the file will be ignored and a new configuration will be 
    /// saved in the place of the intended configuration file.
    /// </summary>
    public class ConfigFileDoesNotExistEventArgs : EventArgs
    {
        ///<summary>
        /// Should we ignore that the file is not found and save a new config file/.
        ///</summary>
        private bool _writeFile;
        ///<summary>
        /// should we ignore that the file is not found and save a new config file?
        ///</summary>
        public bool WriteFile
        {
            get { return _writeFile; }
            set { _writeFile = value; }
        }
    }
}
