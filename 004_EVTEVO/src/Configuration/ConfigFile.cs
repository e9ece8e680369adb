using System;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;

namespace EVTEVO.Configuration
{
    /// <summary>
    /// The config file class provides an extended implementation of the base config file 
    /// (and the ConfigManager class).  This class has the responsibility of caching the
    /// values that have been access within the file.  It can also monitor the file for
    /// changes and update the cache when the file changes.  This class also can also be
    /// notified when the setting type misMatches the actual type of the setting in the config.
    /// </summary>
    public class ConfigFile
    {
        ///<summary>
        /// Stores all configuration options for this <see cref="ConfigFile"/>
        ///</summary>
        private Config _configuration;
        ///<summary>
        /// Indicates wheather a file has been loaded from a file
        ///</summary>
        private bool _fileLoaded;
        ///<summary>
        /// What file path was this config file loaded from
        ///</summary>
        private string _filePath;
        ///<summary>
        /// A Mutex to manage access to the file watcher for the config file
        ///</summary>
        private Mutex _fileWatcherMutex = new Mutex();
        ///<summary>
        /// File watcher is responsible for watching for changes to the config file.
        ///</summary>
        private FileSystemWatcher _fileWatcher;
        ///<summary>
        /// last time the file changed
        ///</summary>
        private DateTime _lastFileChange;
        ///<summary>
        /// if the file does not exist when loaded what should we do
        ///</summary>
        private bool _writeFile;
        /// <summary>
        /// Should we ever save the config file
        /// </summary>
        private bool _absolutelyDoNotSave;
        /// <summary>
        /// Delegate the synchronizing to a wpf thread
        /// </summary>
        private DispatcherObject wpfSyncObject;
        /// <summary>
        /// Indicates if the file has any unsaved changes
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Indicates if we are waiting for a bulk setting update, to return the setting until we are done
        /// </summary>
        private bool waitForEndUpdate;
        ///<summary>
        /// Should we fore everything to the main thread when firing events
        ///</summary>
        private ISynchronizeInvoke syncObject;
        ///<summary>
        /// Last exception thrown by the save method
        ///</summary>
        private Exception lastException;

        /// <summary>
        /// The configuration held by this file
        /// </summary>
        public Config Configuration
        {
            get { return _configuration; }
            set
            {
                _configuration = value;
                _fileLoaded = true;
            }
        }
        /// <summary>
        /// Path to the file on disk
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        /// <summary>
        /// Last Exception thrown when saving the file
        /// </summary>
        public Exception LastException
        {
            get { return lastException; }
            set { lastException = value; }
        }
        /// <summary>
        /// Delegate the synchronizing to a wpf thread
        /// </summary>
        public DispatcherObject WpfSyncObject
        {
            get { return wpfSyncObject; }
            set { wpfSyncObject = value; }
        }
        ///<summary>
        /// Should we fore everything to the main thread when firing events
        ///</summary>
        public ISynchronizeInvoke SyncObject
        {
            get { return syncObject; }
            set { syncObject = value; }
        }

        /// <summary>
        /// Call this first when you want to do bulk settings updates, to defer the saves
        /// until later.  Use when there are lots of setting to update, it saves for each change
        /// by default
        /// </summary>
        public void BeginUpdate()
        {
            waitForEndUpdate = true;
        }
        /// <summary>
        /// Call this to stop defering saves, to wait for the file isDirty, 
        /// and save the file, if there are updates pending
        /// </summary>
        public void EndUpdate()
        {
            if (isDirty) SaveChanges();
            waitForEndUpdate = false;
        }
        ///<summary>
        /// indicate if we should watch for changes to the file.
        ///</summary>
        public bool WatchFile
        {
            get { return _fileWatcher != null && _fileWatcher.EnableRaisingEvents; }
            set { if (_fileWatcher != null) _fileWatcher.EnableRaisingEvents = value; }
        }
        /// <summary>
        /// Event to notify that a setting type misMatch occured.
        /// </summary>
        public event EventHandler<SettingTypeMisMatchEventArgs> SettingTypeMisMatch;
        /// <summary>
        /// Event to notify that the file has changed.
        /// </summary>
        public event EventHandler<ConfigFileChangedEventArgs> ConfigFileChanged;
        /// <summary>
        /// Event to notify that the files was not found
        /// </summary>
        public event EventHandler ErrorLoadingConfiguration;
        /// <summary>
        /// The Config File does not exists so a file will be created when the first settings is access.
        /// Write a specific scheama, Throw and Exception to abort the write and revert to default, or just
        /// return.
        /// </summary>
        public event EventHandler<ConfigFileDoesNotExistEventArgs> FileNotFound;

        ///<summary>
        /// Standard contructor to create a new config object
        ///</summary>
        public ConfigFile()
        {
            _fileLoaded = false;
            _configuration = new Config();
            _writeFile = false;
        }

        ///<summary>
        /// Based on a known location for config files, load the config file from that location.
        ///</summary>
        ///<returns>true when the file was loaded, or when a new file is to be written</returns>
        public bool LoadFile(string path)
        {
            _filePath = path;
            if (File.Exists(path))
            {
                bool retry = true;
                int count = 0;
                // Retries up to 20 times, 50 ms apart, so a file still being written by another
                // process gets about one second to become readable. Only the last failure is kept
                // in lastException.
                while (retry && count < 20)
                {
                    try
                    {
                        _configuration = new ConfigManager(path).AppConfig;
                        retry = false; //exit when we are done.
                    }
                    catch (Exception e)
                    {
                        Thread.Sleep(50);
                        count++;
                        lastException = e; //remember the exception and try again.
                    }
                }
                // Reaching this point with retry still true means all 20 attempts failed. The
                // cached configuration is left as it was before the call.
                if (retry)
                {
                    FireEventHandler(ErrorLoadingConfiguration, EventArgs.Empty);
                    return false;
                }
                _fileLoaded = true;
                isDirty = false;
                // The watcher is created only once. Reloads triggered by the watcher call back
                // into this method and reuse it.
                SetupFileWatcher();
                return true;
            }
            else
            {
                isDirty = false;
                ConfigFileDoesNotExistEventArgs eArgs = new ConfigFileDoesNotExistEventArgs();
                // With a sync object set, the handler runs asynchronously, so eArgs.WriteFile is
                // read before the handler can set it. Only a handler invoked directly can ask for
                // a new file.
                FireEventHandler<ConfigFileDoesNotExistEventArgs>(FileNotFound, eArgs);
                if (eArgs.WriteFile) 
                {
                    // _fileLoaded stays false, so every GetSetting call takes the add-if-missing
                    // path and writes defaults into the new file.
                    _writeFile = true;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Uses the configuration of an already loaded ConfigManager. Such a configuration is never saved.
        /// </summary>
        /// <param name="mgr">The manager that holds the configuration</param>
        /// <returns>Success </returns>
        public bool LoadConfigManager(ConfigManager mgr)
        {
            try
            {
                _configuration = mgr.AppConfig;
                _writeFile = false;
                isDirty = false;
                _fileLoaded = true;
                // A configuration taken from a manager has no file path, so SaveChanges must never
                // try to write it.
                _absolutelyDoNotSave = true;
            }
            catch (Exception e)
            {
                lastException = e;
                FireEventHandler(ErrorLoadingConfiguration, EventArgs.Empty);
                return false;
            }
            return true;
        }

        ///<summary>
        /// This method will setup and start up the file watcher for the config file.
        ///</summary>
        private void SetupFileWatcher()
        {
            if (_fileWatcher == null)
            {
                // Filters on the file name alone, so changes to other files in the same directory
                // do not trigger a reload.
                _fileWatcher = new FileSystemWatcher(Path.GetDirectoryName(_filePath), Path.GetFileName(_filePath));
                // Only last-write changes raise events. Renames and deletes of the file are not
                // reported.
                _fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                _fileWatcher.Changed += new FileSystemEventHandler(_fileWatcher_Changed);
                _fileWatcher.EnableRaisingEvents = true;
                _fileLoaded = true;
            }
        }

        ///<summary>
        /// This event handler is responsible for handling events from the file watcher.
        ///</summary>
        private void _fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            //every time we save the file, the file watcher is notified. if we play
            //nice by disabling the watcher, then this wont occur.
            _fileWatcherMutex.WaitOne();
            // A single save can raise several Changed events in a row. Events closer than 50 ms to
            // the previous one are treated as duplicates and do not reload. _lastFileChange is
            // updated on every event, so a steady burst keeps suppressing reloads.
            if (Math.Abs((_lastFileChange - DateTime.Now).TotalMilliseconds) > 50)
            {
                // Keeps the previous configuration so a ConfigFileChanged handler can roll back by
                // setting RevertToOld.
                Config temp = _configuration;
                LoadFile(_filePath);
                ConfigFileChangedEventArgs eArgs = new ConfigFileChangedEventArgs();
                FireEventHandler<ConfigFileChangedEventArgs>(ConfigFileChanged, eArgs);
                //setup a rollback if needed
                if (eArgs.RevertToOld) _configuration = temp;
            }
            _lastFileChange = DateTime.Now;
            _fileWatcherMutex.ReleaseMutex();
        }

        ///<summary>
        /// This method is responsible for retrieving settings from the config file..
        ///</summary>
        ///<remarks>Given that the value of defaultValue is set to null, the system should ensure that
        ///generic types that cant be null are not forced.</remarks>
        ///<param name="section">Section to retrieve the setting from</param>
        ///<param name="group">Group that the setting belongs to.  If you do not wish groups to discriminate,
        /// leave the value blank</param>
        ///<param name="key">key or name of the setting to retrieve</param>
        ///<param name="defaultValue">The default value to use if this method cant find the correct value.
        /// T must be a type of IConvertible to be usefull</param>
        ///<returns>The requested value</returns>
        public T GetSetting<T>(string section, string group, string key,  T defaultValue)
            where T : IConvertible
        {
            // A new file is being written, so a missing setting is added with its default and
            // saved instead of just returning the default.
            if (!_fileLoaded && _writeFile)
                return GetSetting<T>(section, group, key, defaultValue,true); // auto add the setting if the file was not loaded, and we are writing a new file.
            
            T returnValue = defaultValue;
            if (_fileLoaded)
            {
                try
                {
                    // Only a SettingTypeMisMatchException is caught. Any other exception from the
                    // lookup goes to the caller.
                    returnValue = _configuration.GetSetting<T>(section, group, key, defaultValue);
                }
                catch (SettingTypeMisMatchException mme)
                {
                    FireEventHandler<SettingTypeMisMatchEventArgs>(SettingTypeMisMatch, new SettingTypeMisMatchEventArgs(mme.ExpectedType, mme.DefaultValue, mme.ActualValue));
                }
            }
            return returnValue;
        }

        ///<summary>
        /// This method is responsible for retrieving settings from the config file..
        ///</summary>
        ///<remarks>Given that the value of defaultValue is set to null, the system should ensure that
        ///generic types that cant be null are not forced.</remarks>
        ///<param name="section">Section to retrieve the setting from</param>
        ///<param name="group">Group that the setting belongs to.  If you do not wish groups to discriminate,
        /// leave the value blank</param>
        ///<param name="key">key or name of the setting to retrieve</param>
        ///<param name="defaultValue">The default value to use if this method cant find the correct value.
        /// T must be a type of IConvertible to be usefull</param>
        ///<param name="addIfMissing">Add the setting with the default value and save when it is missing</param>
        ///<returns>The requested value</returns>
        public T GetSetting<T>(string section, string group, string key, T defaultValue, bool addIfMissing)
            where T : IConvertible
        {
            // Lookups go section, then group, then key. A missing level returns defaultValue and
            // adds nothing unless addIfMissing is true.
            T returnValue = defaultValue;
            if (_configuration.Sections.Contains(section))
            {
                if (_configuration.Sections[section].GroupedSettings.Contains(group))
                {
                    if (_configuration.Sections[section].GroupedSettings[group].Settings.Contains(key))
                    {
                        string returningValue = _configuration.Sections[section].GroupedSettings[group].Settings[key].Value;
                        try
                        {
                            // The stored string is converted with the TypeDescriptor converter for
                            // T. If conversion fails, the event is raised and defaultValue is
                            // returned.
                            returnValue = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(returningValue);
                        }
                        catch (Exception)
                        {
                            FireEventHandler<SettingTypeMisMatchEventArgs>(SettingTypeMisMatch,
                                new SettingTypeMisMatchEventArgs(typeof(T), defaultValue, returningValue));
                        }
                    }
                    else if (addIfMissing)
                    {
                        // Saves immediately and ignores waitForEndUpdate, so adding a missing
                        // default during a bulk update still writes the file.
                        _configuration.Sections[section].GroupedSettings[group].Settings.Add(createNewSetting<T>(key,
                                                                                                               defaultValue));
                        isDirty = true;
                        SaveChanges();
                    }
                }
                else if (addIfMissing)
                {
                    // Groups are stored as Section objects nested in GroupedSettings, named after
                    // the group.
                    Section newSection = new Section();
                    newSection.Name = group;
                    newSection.Settings.Add(createNewSetting<T>(key, defaultValue));
                    _configuration.Sections[section].GroupedSettings.Add(newSection);
                    isDirty = true;
                    SaveChanges();
                }
            }
            else if (addIfMissing)
            {
                Section newSection = new Section();
                newSection.Name = section;
                Section newGroup = new Section();
                newGroup.Name = group;
                newGroup.Settings.Add(createNewSetting<T>(key, defaultValue));
                newSection.GroupedSettings.Add(newGroup);
                _configuration.Sections.Add(newSection);
                isDirty = true;
                SaveChanges();
            }
            return returnValue;
        }

        ///<summary>
        /// This method allows you to update a particular setting.
        ///</summary>
        ///<remarks>This method should also set the isDirty flag to true to indicate
        ///that the configfile needs to be saved.</remarks>
        ///<param name="section">Section to retrieve the setting from</param>
        ///<param name="group">Group that the setting belongs to.  If you do not wish groups to discriminate,
        /// leave the value blank</param>
        ///<param name="key">key to set the value of</param>
        ///<param name="newValue">The value to set the setting to.  Note the newValue should be a type of T.</param>
        public void SetSetting<T>(string section, string group, string key, T newValue)
            where T : IConvertible
        {
            if (_configuration.Sections.Contains(section))
            {
                if (_configuration.Sections[section].GroupedSettings.Contains(group))
                {
                    if (_configuration.Sections[section].GroupedSettings[group].Settings.Contains(key))
                    {
                        // Stored as ToString, which uses the current culture. A value written
                        // under one culture may not convert back under another.
                        _configuration.Sections[section].GroupedSettings[group].Settings[key].Value =
                            newValue.ToString();
                    }
                    else
                    {
                        _configuration.Sections[section].GroupedSettings[group].Settings.Add(createNewSetting<T>(key,
                                                                                                               newValue));
                    }
                }
                else
                {
                    Section newSection = new Section();
                    newSection.Name = group;
                    newSection.Settings.Add(createNewSetting<T>(key, newValue));
                    _configuration.Sections[section].GroupedSettings.Add(newSection);
                }
            }
            else
            {
                Section newSection = new Section();
                newSection.Name = section;
                Section newGroup = new Section();
                newGroup.Name = group;
                newGroup.Settings.Add(createNewSetting<T>(key, newValue));
                newSection.GroupedSettings.Add(newGroup);
                _configuration.Sections.Add(newSection);
            }
            // Every set marks the file dirty. Between BeginUpdate and EndUpdate the save is
            // deferred until EndUpdate.
            isDirty = true;
            if( !waitForEndUpdate ) SaveChanges();
        }

        private void SaveChanges()
        {
            // Skips saving when nothing changed or when the configuration came from
            // LoadConfigManager.
            if (isDirty  && !_absolutelyDoNotSave )
            {
                if (_fileWatcher != null )
                {
                    // Disables the watcher during the write so this process's own save does not
                    // trigger a reload. If SaveAppConfig throws, the watcher stays disabled and
                    // isDirty stays true.
                    _fileWatcher.EnableRaisingEvents = false;
                    ConfigManager mgr = new ConfigManager(_configuration);
                    mgr.SaveAppConfig(_filePath);
                    _fileWatcher.EnableRaisingEvents = true;
                }
                else
                {
                    ConfigManager mgr = new ConfigManager(_configuration);
                    mgr.SaveAppConfig(_filePath);
                    // The first save of a newly created file starts watching it from then on.
                    SetupFileWatcher();
                }
                isDirty = false;
            }
        }

        /// <summary>
        /// Provided to allow users of the configFile class to stop invalidating the cache when each item is set.
        /// </summary>
        public void Save()
        {
            // Forces a write even when no change was recorded.
            isDirty = true;
            SaveChanges();
        }

        ///<summary>
        /// This method creates a new setting using the provided settingName and value.  YOu need to pass the generic
        /// type to get the correct setting editor type.
        ///</summary>
        private Setting createNewSetting<T>(string settingName, T value)
        {
            Setting s = new Setting();
            s.Name = settingName;
            s.Value = value == null ? null : value.ToString();
            // The editor type is picked from T. Every type other than bool, int and DateTime is
            // edited as text.
            if (typeof(T) == typeof(bool)) s.EditorType = SettingEditorType.Checkbox;
            else if (typeof(T) == typeof(int)) s.EditorType = SettingEditorType.Numeric;
            else if (typeof(T) == typeof(DateTime)) s.EditorType = SettingEditorType.DateTime;
            else s.EditorType = SettingEditorType.Text;
            return s;
        }

        /// <summary>
        /// Helper function to ensure that the event handler is called in the correct manner.
        /// </summary>
        /// <typeparam name="T">the eventargs that will be included in the event. this should be the same for each event.</typeparam>
        /// <param name="eventToFire">the name of the event.</param>
        /// <param name="args">the arguments to be passed to the event handler.</param>
        protected void FireEventHandler<T>(EventHandler<T> eventToFire, T args) where T : EventArgs
        {
            if (eventToFire != null)
            {
                // syncObject takes precedence over wpfSyncObject. Either one makes delivery
                // asynchronous, so handler changes to args are not seen by the caller.
                if (syncObject != null)
                    syncObject.BeginInvoke(eventToFire, new object[] {this, args});
                else if (wpfSyncObject != null)
                    wpfSyncObject.Dispatcher.BeginInvoke(eventToFire, new object[] {this, args});
                else
                    eventToFire(this, args);
            }
        }

        /// <summary>
        /// Helper function to ensure that the event handler is called in the correct manner.
        /// This method supports empty event args!
        /// </summary>
        /// <param name="eventToFire">The Event to fire</param>
        /// <param name="args">The value for args</param>
        protected void FireEventHandler(EventHandler eventToFire, EventArgs args)
        {
            if (eventToFire != null)
            {
                if (syncObject != null)
                    syncObject.BeginInvoke(eventToFire, new object[] { this, args });
                else if (wpfSyncObject != null)
                    wpfSyncObject.Dispatcher.BeginInvoke(eventToFire, new object[] { this, args });
                else
                    eventToFire(this, args);
            }
        }

    }
}
