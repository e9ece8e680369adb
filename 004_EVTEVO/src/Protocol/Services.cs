/*
 * Gathers each service's Number constant under one name, so code can compare a header's service
 * byte with Services members. These are C# const values copied in at compile time, so an assembly
 * using them keeps the old number until it is rebuilt after a Service.Number changes.
 */
using System;

namespace EVTEVO.Protocol {
    /// <summary>
    /// Service numbers, carried in the header byte at HeaderIndex.Service; each is its service's
    /// Service.Number.
    /// </summary>
    public class Services {
        /// <summary>
        /// Each entry must be a const in its own service namespace; two services sharing a number
        /// could not be told apart by the header byte.
        /// </summary>
        public const Byte Registration = Protocol.Registration.Service.Number;
        public const Byte DeviceRegistration = Protocol.DeviceRegistration.Service.Number;
        public const Byte Device = Protocol.Device.Service.Number;
        public const Byte Time = Protocol.Time.Service.Number;
        public const Byte Discovery = Protocol.Discovery.Service.Number;
        public const Byte Monitoring = Protocol.Monitoring.Service.Number;
        public const Byte Recording = Protocol.Recording.Service.Number;
        public const Byte Session = Protocol.Session.Service.Number;
        public const Byte Logging = Protocol.Logging.Service.Number;
        public const Byte Database = Protocol.Database.Service.Number;
        public const Byte Mixer = Protocol.Mixer.Service.Number;
        public const Byte MixerLevel = Protocol.MixerLevel.Service.Number;
        public const Byte MediaDevice = Protocol.MediaDevice.Service.Number;
        public const Byte RecordLight = Protocol.RecordLight.Service.Number;
        public const Byte DigitalSignage = Protocol.DigitalSignage.Service.Number;
        public const Byte Chat = Protocol.Chat.Service.Number;
        public const Byte Update = Protocol.Update.Service.Number;
        public const Byte Watchdog = Protocol.Watchdog.Service.Number;
        public const Byte Centro = Protocol.Centro.Service.Number;
        public const Byte RecordingLevels = Protocol.RecordingLevels.Service.Number;
        public const Byte Battery = Protocol.Battery.Service.Number;
        public const Byte Remote = Protocol.Remote.Service.Number;
    }
}
