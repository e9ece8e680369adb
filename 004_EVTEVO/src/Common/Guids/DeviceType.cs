using System;
using System.Linq;
using System.Collections.Generic;

namespace EVTEVO.Common.Guids
{
    /// <summary>
    /// Device type identifiers, compared by value; the hex case and braces in the strings make no
    /// difference to the parsed Guid.
    /// </summary>
    public class DeviceType
    {
        #region Fields (14)
        public static readonly Guid Mixer = new Guid("1058c32d-8a82-43f3-a66d-6430b38c1fda");
        public static readonly Guid DigitalRecorder = new Guid("1216C736-1D5A-47C1-9725-85D67B4A887B");

        public static readonly Guid EvtevoAvStreamingDevice = new Guid("ACD5FA14-2D08-47B4-B0C2-6C8AB84EB191");
        public static readonly Guid AxisStreamingDevice = new Guid("7510BD01-CC6E-4B40-8751-1CE5AA811F35");
        /// <summary>
        /// The braces are accepted by the Guid constructor, so this parses like the other
        /// identifiers.
        /// </summary>
        public static readonly Guid SamsungStreamingDevice = new Guid("{1E93E278-9EA0-4673-A4C0-C99A2CE2056A}");
        public static readonly Guid WindowsMediaStream = new Guid("88980F81-41C1-4745-A4F8-B6FEC2CFF9D9");

        public static readonly Guid Review = new Guid("33db686d-d454-42ba-8220-4b39a455209e");
        public static readonly Guid ControlCenter = new Guid("CE7F37EA-F65D-4354-9AB4-443E55CD5B08");
        public static readonly Guid Signage = new Guid("E4222AB0-2616-4050-AA62-13AE64133D76");
        public static readonly Guid Bookshelf = new Guid("408B6F0A-30CC-4a24-BA8E-9DFDFE4B4F0B");

        public static readonly Guid Server7 = new Guid("9ae7c805-dc2b-403c-8acc-238968b86dc0");
        public static readonly Guid RecordLight = new Guid("43b1a004-a6de-4088-81aa-55fb2b9a1270");

        public static readonly Guid RC7Remote = new Guid("761dc10e-703f-4812-a5f8-c30b52ad09cc");

        public static readonly Guid AvixMcu = new Guid("119B678C-87D5-4222-A533-C33B1B20155F");
        #endregion

        /// <summary>
        /// Only the types listed here have a display name; any other identifier, such as
        /// SamsungStreamingDevice, WindowsMediaStream or AvixMcu's neighbours not listed, falls
        /// back to an empty string in GetDeviceName.
        /// </summary>
        internal static Dictionary<Guid, string> DeviceNamesLookup = new Dictionary<Guid, string>()
        {
            {DigitalRecorder, "Digital Recorder"},
            {Mixer, "Mixer"},
            {Review, "Advanced Review"},
            {ControlCenter, "Control Center"},
            {Signage, "Digital Signage"},
            {RecordLight, "Record Light"},
            {Bookshelf, "Bookshelf"},
            {EvtevoAvStreamingDevice, "EVTEVO AV Streamer"},
            {AxisStreamingDevice, "Axis Streamer"},
            {RC7Remote, "EVTEVO RC7 Remote Control"},
            {Server7, "EVTEVO Server 7"},
            {AvixMcu, "AVIX MCU"},
        };

        /// <summary>
        /// Given a GUID of a device type return the device name.
        /// </summary>
        /// <param name="deviceType">A GUID of a valid device.</param>
        /// <returns>The name of the device if valid, otherwise returns a blank string.</returns>
        public static string GetDeviceName(Guid deviceType)
        {
            // An unknown or Guid.Empty device type returns an empty string instead of throwing, so
            // callers must handle a blank name.
            if (DeviceNamesLookup.Keys.Contains(deviceType))
                return DeviceNamesLookup[deviceType];
            else
                return "";
        }
    }

    /// <summary>
    /// Access mode modifiers attached to recordings and logged events.
    /// </summary>
    public class AccessModeModifierType
    {
        // A private recording can only be listened to or viewed by EVTEVO professionals.  For certification XML removed, so CIP will remove
        public static readonly Guid Private = new Guid("640b31da-3a4d-46f0-8e68-6537c0a15999");

        // This is the opposite of a private recording. This event does not have any restrictions due to certification.
        public static readonly Guid Public = new Guid("57807b81-3d9e-4435-88d8-e310e2b4cc54");

        // This enum is used for viewing logs correctly in the detail log grid and for some pre set filters
        // An example of ignore is the official transcript.  
        // The recording mode would be an OfficialTranscript (Mode type, Private?,XML data), 
        // while the event from the log would be an (event type, Public,hashed document data )
        public static readonly Guid Ignore = new Guid("045ddff3-9c9a-49ed-bb68-fe4acf5c75bf");
    }

    /// <summary>
    /// Category identifiers used to group event types.
    /// </summary>
    public class EventTypeCategory
    {
        public static readonly Guid PrivatePublic = new Guid("97023353-71b3-46a6-8276-0d13e880a134");
        public static readonly Guid Recording = new Guid("27a82cbe-4618-4259-8053-4e8df9be2431");
        public static readonly Guid SystemModes = new Guid("58666acf-42e7-4932-b9e8-842c4621b432");
        public static readonly Guid AuxiliaryModes = new Guid("c5270cf0-6969-434a-af39-d16fb400bfc8");
        public static readonly Guid Review = new Guid("8cda7e01-98dd-42a4-9784-b55b60e8fdfc");
        public static readonly Guid CameraLock = new Guid("0b722ba3-1417-4ea3-842c-d0222754839e");
        public static readonly Guid LogEvents = new Guid("e85c14d1-c298-4687-a3c9-d63b9fed7d75");
    }

    /// <summary>
    /// Identifiers for saved grid layouts.
    /// </summary>
    public class GUILayout
    {
        public static readonly Guid LoggedTodayGrid = new Guid("364ff570-1e30-4213-ac04-8fba5923c02c");
    }

    /// <summary>
    /// Identifiers for on-screen display item types.
    /// </summary>
    public class OSDType
    {
        public static readonly Guid Location = new Guid("156be7db-dd5a-4bcc-8be4-15e449a1ab0e");
        public static readonly Guid MasterGroup = new Guid("4412a3ca-f0db-4efc-b18c-5796a02a86e2");
        public static readonly Guid UserDefined = new Guid("f9f7a798-0280-472e-b794-85c32ec250c8");
        public static readonly Guid Id = new Guid("e2b5361b-f149-4898-85e0-e1c60a653d11");
        public static readonly Guid Title = new Guid("4a8c631e-7279-4251-b2a0-f5456e00539c");
    }

    /// <summary>
    /// Identifiers for version records; Database marks the database version entry.
    /// </summary>
    public class VersionType
    {
        public static readonly Guid Database = new Guid("A9B842BE-BB5C-4ddb-9E79-206A9E927FEE");
    }

    /// <summary>
    /// Identifiers for built-in user accounts that are not ordinary users.
    /// </summary>
    public class UserGuid
    {
        /// <summary>
        /// When authenticating, if this user is used then switch to Safe Mode.
        /// </summary>
        public static readonly Guid SafeModeUserID = new Guid("E98D6288-6DB8-4227-920E-FAC571302817");
        /// <summary>
        /// Built-in user identifier kept alongside the safe mode and administrative users.
        /// </summary>
        public static readonly Guid XMLUserID = new Guid("80EC0BF7-024E-4445-B511-7799A24C84B5");
        /// <summary>
        /// User ID for the administrative user used to authenticate EVTEVO Server web service.
        /// </summary>
        public static readonly Guid AdministrativeUserID = new Guid("6CC6F494-4728-4B7F-AF97-4881670C4335");
    }

    /// <summary>
    /// Identifiers for mixer types.
    /// </summary>
    public class MixerType
    {
        /// <summary>
        /// Using the GUI you can change modes, which is part of the JPL IDS protocol.
        /// </summary>
        public static readonly Guid CT4Default = new Guid("9c4ecc38-a789-4d58-95ab-16f7b8f09585");
        /// <summary>
        /// Application only allows one audio device.  If recorder or mixer is selected and another already is there, this guid is selected instead.
        /// </summary>
        public static readonly Guid GenericMixerDefault = new Guid("f9bf2301-6536-4832-ad4f-7c5ff348bfa6");
    }

    /// <summary>
    /// Identifiers for the kind of change an audit entry records.
    /// </summary>
    public class AuditType
    {
        public static readonly Guid Update = new Guid("04ca58fd-f0ca-46f3-98f7-ed703a4dc7c1");
        public static readonly Guid Delete = new Guid("808765ba-1df3-4ef5-a64d-0a16cbd9e7f5");
        public static readonly Guid Archive = new Guid("30597f03-534b-4b3f-96be-51577529112c");
        public static readonly Guid PublishTracking = new Guid("67742dbd-c604-4463-a38a-2bb3e66a6110");
    }

    /// <summary>
    /// Identifiers for the status of a queued item, from New through InProgress to Completed.
    /// </summary>
    public class QueueStatusType
    {
        public static readonly Guid New = new Guid("37b2370e-c773-4680-9ecb-d7ab20e616fe");
        public static readonly Guid InProgress = new Guid("96862336-0b17-47cb-b97a-3b4a07df45e9");
        public static readonly Guid Completed = new Guid("288313be-4e78-46d3-a7f3-c2cd4368dfa6");
    }
}
