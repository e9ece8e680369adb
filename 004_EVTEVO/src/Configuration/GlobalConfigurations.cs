/*
 * Exposes the settings of one XML config file as typed properties, each mapped to the fixed
 * section "General", a group and a key with a default. Getters go through ConfigFile.GetSetting,
 * which returns the given default when the key is absent. Setters go through SetSetting, which
 * adds any missing section, group or key and saves at once unless a bulk update was begun on
 * GlobalFile. Instances are meant to come from LoadFile, which sets GlobalFile; every property
 * dereferences it.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;

namespace EVTEVO.Configuration
{
    public class GlobalConfigurations
    {
        /// <summary>
        /// Shared by every property below, so replacing it sends all later reads and writes to
        /// another file.
        /// </summary>
        public ConfigFile GlobalFile { get; set; }
        #region Global Config
        public int Discovery_Port
        {
            get { return GlobalFile.GetSetting<int>("General", "Discovery", "DiscoveryPort", 8200); }
        }
        public string Discovery_Address
        {
            // Where discovery requests go: the broadcast address unless set otherwise.
            get { return GlobalFile.GetSetting<string>("General", "Discovery", "DiscoveryAddress", "255.255.255.255"); }
        }
        public string CommonConfig_CFLPath
        {
            get { return GlobalFile.GetSetting<string>("General", "CommonConfig", "CFLPath", @"..\"); }
        }
        /// <summary>
        /// The default is an empty string, so an unset name cannot be told apart from one set to
        /// empty.
        /// </summary>
        public string CommonConfig_DeviceName
        {
            set { GlobalFile.SetSetting<string>("General", "CommonConfig", "DeviceName", value); }
            get { return GlobalFile.GetSetting<string>("General", "CommonConfig", "DeviceName", ""); }
        }
        /// <summary>
        /// Stored as text rather than as a Guid because GetSetting and SetSetting require an
        /// IConvertible type. The default is the empty Guid's text, so an absent key parses to
        /// Guid.Empty.
        /// </summary>
        public Guid CommonConfig_DeviceID
        {
            set { GlobalFile.SetSetting<string>("General", "CommonConfig", "DeviceID", value.ToString()); }
            get
            {
                Guid deviceId;
                // Text that is not a valid Guid makes the constructor throw. The failure is traced
                // as a warning and Guid.Empty is returned, so callers get no exception from this
                // getter.
                try
                {
                    deviceId = new Guid(GlobalFile.GetSetting<string>("General", "CommonConfig", "DeviceID", Guid.Empty.ToString()));
                }
                catch (Exception e)
                {
                    Trace.TraceWarning("Error reading DeviceID from Global configurarion file. " + Environment.NewLine + e.Message+
                        Environment.NewLine + e.StackTrace);
                    deviceId = Guid.Empty;
                }
                return deviceId;
            }
        }
        public Guid CommonConfig_DeviceTypeID
        {
            set { GlobalFile.SetSetting<string>("General", "CommonConfig", "DeviceTypeID", value.ToString()); }
            get
            {
                Guid deviceTypeId;
                // Parses the same way as DeviceID, but a malformed value falls back to Guid.Empty
                // silently, with no trace.
                try
                {
                    deviceTypeId = new Guid(GlobalFile.GetSetting<string>("General", "CommonConfig", "DeviceTypeID", Guid.Empty.ToString()));
                }
                catch
                {
                    deviceTypeId = Guid.Empty;
                }
                return deviceTypeId;
            }
        }
        public string Connection_LocalEventManagerIP
        {
            get { return GlobalFile.GetSetting<string>("General", "Connection", "LocalEventManagerIP", "127.0.0.1"); }
        }
        public int Connection_LocalEventManagerPort
        {
            get { return GlobalFile.GetSetting<int>("General", "Connection", "LocalEventManagerPort", 6110); }
        }
        public int Connection_EventManagerPollInterval
        {
            get { return GlobalFile.GetSetting<int>("General", "Connection", "EventManagerPollInterval", 15); }
        }
        public string Database_Server
        {
            get { return GlobalFile.GetSetting<string>("General", "Database", "DatabaseServer", "127.0.0.1"); }
            set { GlobalFile.SetSetting<string>("General", "Database", "DatabaseServer", value); }
        }
        public ushort Database_Port
        {
            // The value is read as an int and cast to ushort, while the setter writes it as a
            // ushort. Both forms go through the same decimal text, e.g. 1433.
            get { return (ushort)GlobalFile.GetSetting<int>("General", "Database", "DatabasePort", 1433); }
            set { GlobalFile.SetSetting<ushort>("General", "Database", "DatabasePort", value); }
        }
        public string Database_DatabaseType
        {
            get { return GlobalFile.GetSetting<string>("General", "Database", "DatabaseType", @"\evtevo"); }
            set { GlobalFile.SetSetting<string>("General", "Database", "DatabaseType", value); }
        }
        public string Database_DatabaseName
        {
            get { return GlobalFile.GetSetting<string>("General", "Database", "DatabaseName", @"EVTEVO"); }
            set { GlobalFile.SetSetting<string>("General", "Database", "DatabaseName", value); }
        }
        public string Database_DatabaseUserName
        {
            get { return GlobalFile.GetSetting<string>("General", "Database", "DatabaseUserName", "sa"); }
            set { GlobalFile.SetSetting<string>("General", "Database", "DatabaseUserName", value); }
        }
        public string Database_DatabasePassword
        {
            get { return GlobalFile.GetSetting<string>("General", "Database", "DatabasePassword", "<ENCRYPTED_DATABASE_PASSWORD>"); }
            set { GlobalFile.SetSetting<string>("General", "Database", "DatabasePassword", value); }
        }
        public Guid Location_LocationID
        {
            set { GlobalFile.SetSetting<string>("General", "Location", "LocationID", value.ToString()); }
            get
            {
                Guid locationId;
                try
                {
                    // A missing or malformed LocationID yields Guid.Empty without a trace, as
                    // DeviceTypeID does.
                    locationId = new Guid(GlobalFile.GetSetting<string>("General", "Location", "LocationID", Guid.Empty.ToString()));
                }
                catch
                {
                    locationId = Guid.Empty;
                }
                return locationId;
            }
        }
        public string Location_LocationName
        {
            set { GlobalFile.SetSetting<string>("General", "Location", "LocationName", value); }
            get { return GlobalFile.GetSetting<string>("General", "Location", "LocationName", ""); }
        }

        public string Media_MediaDatabasePath
        {
            set { GlobalFile.SetSetting<string>("General", "Media", "MediaDatabasePath", value); }
            get { return GlobalFile.GetSetting<string>("General", "Media", "MediaDatabasePath", @"D:\Program Files\EVTEVO\Recoder Service\recorder.db"); }
        }
        public string Media_MediaThumbnailPath
        {
            set { GlobalFile.SetSetting<string>("General", "Media", "MediaThumbnailPath", value); }
            get { return GlobalFile.GetSetting<string>("General", "Media", "MediaThumbnailPath", @"D:\data\thumbnails"); }
        }

        /// <summary>
        /// Builds the wrapper around a freshly loaded ConfigFile. No FileNotFound handler is
        /// attached before LoadFile runs, so WriteFile stays false and a missing file returns
        /// false. A file that still fails to parse after 20 attempts, 50 ms apart, also returns
        /// false. Both cases surface as an InvalidOperationException naming the path.
        /// </summary>
        public static GlobalConfigurations LoadFile(string file)
        {
            GlobalConfigurations retVal = new GlobalConfigurations();
            ConfigFile temp = new ConfigFile();
            if (temp.LoadFile(file))
            {
                retVal.GlobalFile = temp;
            }
            else
            {
                throw new InvalidOperationException("Unable to Load Config File " + file);
            }
            return retVal;
        }

        /// <summary>
        /// Reads the five database properties in turn, each of which may fall back to its default,
        /// and hands them to DatabaseConnectionInfo to format the string.
        /// </summary>
        public string GetConnectionString()
        {
            EVTEVO.Security.DatabaseConnectionInfo connectionInfo = new Security.DatabaseConnectionInfo(this.Database_Server, this.Database_Port, this.Database_DatabaseUserName,
                this.Database_DatabasePassword, this.Database_DatabaseName);
            return connectionInfo.GetConnectionString();
        }
        #endregion //Global Config
    }
}
