/*
 * Drives a P306 mixer over the HID command channel provided by HIDMixerBase. Each async request
 * method builds a fresh HIDCommandMessage with a command ID, two parameter bytes and a payload,
 * then hands it to SendCommand. The parameter bytes are channel indexes, a length, or zero when
 * unused. Replies come back separately through HandleMessage, which picks an argument wrapper by
 * command ID and raises the matching event, so a caller should subscribe to the answering event
 * before sending the request. The two argument classes at the end read fixed byte offsets of a
 * reply payload.
 */
using EVTEVO.Mixers.HIDMixers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace EVTEVO.Mixers.P306
{
    public class P306Mixer : HIDMixerBase
    {
        /// <summary>
        /// The getter returns the live list instance, so items added through it change _devices
        /// directly, while the setter swaps in a whole new list.
        /// </summary>
        public override List<KeyValuePair<int,int>> Devices
        {
            get { return _devices; }
            set { _devices = value; }
        }

        /// <summary>
        /// Starts with exactly one pair, whose numbers are used as given.
        /// </summary>
        private List<KeyValuePair<int,int>> _devices = new List<KeyValuePair<int,int>>() { new KeyValuePair<int,int>(10472, 2) };

        public event EventHandler<FirmwareVersionResponseReceivedArgs> GetFirmwareVersionResponseReceived;
        public event EventHandler<MicFailuresReceivedArgs> MicrophoneFailuresEventReceived;
        /// <summary>
        /// Raised for MicrophoneFailureEvent messages, which are kept apart from replies to
        /// GetMicrophoneFailures; those replies go to MicrophoneFailuresEventReceived.
        /// </summary>
        public event EventHandler<MicFailureEventArgs> MicrophoneFailureEventRecieved;
        public event EventHandler<P306ProfileReceivedArgs> GetProfileResponseReceived;
        /// <summary>
        /// Raised for replies to SetProfile, whose payload is wrapped as a profile version rather
        /// than a full profile.
        /// </summary>
        public event EventHandler<ProfileVersionResponseReceivedArgs> SetProfileResponseReceived;
        public event EventHandler<UpgradeStatusReceivedArgs> UpgradeStatusReceived;
        /// <summary>
        /// Raised when a SetGlobalMute reply arrives, with its payload read as a boolean.
        /// </summary>
        public event EventHandler<BooleanResponseReceivedArgs> GlobalMuteEventReceived;
        public event EventHandler<BooleanResponseReceivedArgs> SetPlaybackModeResponseReceived;
        
        public event EventHandler<HighPassFilterReceivedArgs> SetHighPassFilterResponseReceived;
        public event EventHandler<HighPassFilterReceivedArgs> GetHighPassFilterResponseReceived;
        public event EventHandler<LowPassFilterReceivedArgs> SetLowPassFilterResponseReceived;
        public event EventHandler<LowPassFilterReceivedArgs> getLowPassFilterResponseReceived;
        public event EventHandler<IntegerResponseReceivedArgs> SetOutputAttenuationResponseReceived;
        public event EventHandler<BooleanResponseReceivedArgs> SetOutputChannelInputEnableResponseReceived;
        public event EventHandler<IntegerResponseReceivedArgs> SetOutputChannelInputAttenuationResponseReceived;
        public event EventHandler<BooleanResponseReceivedArgs> SetUSBInputOutputEnableResponseReceived;
        public event EventHandler<BooleanResponseReceivedArgs> SetHeadphonesMutingResponseReceived;
        public event EventHandler<BooleanResponseReceivedArgs> GetHeadphonesMutingResponseReceived;
        public event EventHandler<BooleanResponseReceivedArgs> SetUSBInputHeadphonesEnableResponseReceived;

        /// <summary>
        /// Maps each reply's command ID to one wrapper type and one event, so adding a new reply
        /// means adding a case here as well as declaring the event. The wrapper is built before
        /// FireEvent is called, whether or not anyone has subscribed.
        /// </summary>
        public override void HandleMessage(HIDCommandMessage message)
        {
            switch (message.Command)
            {
                case HIDCommandIDs.GetFirmwareVersion:
                    FireEvent(GetFirmwareVersionResponseReceived, new FirmwareVersionResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.GetHeadphonesMuting:
                    FireEvent(GetHeadphonesMutingResponseReceived, new BooleanResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.GetProfile:
                    FireEvent(GetProfileResponseReceived, new P306ProfileReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetGlobalMute:
                    FireEvent(GlobalMuteEventReceived, new BooleanResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.GetMicrophoneFailuresStatus:
                    FireEvent(MicrophoneFailuresEventReceived, new MicFailuresReceivedArgs(message));
                    break;
                case HIDCommandIDs.MicrophoneFailureEvent:
                    FireEvent(MicrophoneFailureEventRecieved, new MicFailureEventArgs(message));
                    break;
                case HIDCommandIDs.SetHeadphonesMuting:
                    FireEvent(SetHeadphonesMutingResponseReceived, new BooleanResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetInputOutputAttenuation:
                    FireEvent(SetOutputChannelInputAttenuationResponseReceived, new IntegerResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetInputOutputEnable:
                    FireEvent(SetOutputChannelInputEnableResponseReceived, new BooleanResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetOutputAttenuation:
                    FireEvent(SetOutputAttenuationResponseReceived, new IntegerResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetProfile:
                    FireEvent(SetProfileResponseReceived, new ProfileVersionResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetUSBInputHeadphonesEnable:
                    FireEvent(SetUSBInputHeadphonesEnableResponseReceived, new BooleanResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetUSBInputOutputEnable:
                    FireEvent(SetUSBInputOutputEnableResponseReceived, new BooleanResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetPlaybackMode:
                    FireEvent(SetPlaybackModeResponseReceived, new BooleanResponseReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetHPF:
                    FireEvent(SetHighPassFilterResponseReceived, new HighPassFilterReceivedArgs(message));
                    break;
                case HIDCommandIDs.GetHPF:
                    FireEvent(GetHighPassFilterResponseReceived, new HighPassFilterReceivedArgs(message));
                    break;
                case HIDCommandIDs.SetLPF:
                    FireEvent(SetLowPassFilterResponseReceived, new LowPassFilterReceivedArgs(message));
                    break;
                case HIDCommandIDs.GetLPF:
                    FireEvent(getLowPassFilterResponseReceived, new LowPassFilterReceivedArgs(message));
                    break;
                case HIDCommandIDs.GetUpgradeStatus:
                    FireEvent(UpgradeStatusReceived, new UpgradeStatusReceivedArgs(message));
                    break;
                default:
                    // Any command ID without a case here, including replies to
                    // SetFrontPanelLEDBrightness, SetCommonModeRejection and
                    // SetMicrophoneActivationLevel, is left to the base class, and no P306 event
                    // is raised for it.
                    base.HandleMessage(message);
                    break;
            }
        }

        /// <summary>
        /// Sends the request with zero parameters and an empty payload; the profile itself arrives
        /// later through GetProfileResponseReceived.
        /// </summary>
        public async Task GetProfile()
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.GetProfile;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            message.Data = new byte[0];
            await SendCommand(message);
        }
        /// <summary>
        /// Sends the whole profile as one payload, with its byte length packed into the two
        /// parameter bytes.
        /// </summary>
        public async Task SetProfile(P306Profile profile)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetProfile;
            // Serialises the profile only to learn its byte count, then turns that int into four
            // bytes.
            byte[] length = BitConverter.GetBytes(P306DataStructure.GetBytes(profile.ConvertToDataStructure()).Length);
            if (BitConverter.IsLittleEndian)
            {
                // Reversing on little-endian hosts puts the most significant byte first, so the
                // byte order is the same on any machine.
                Array.Reverse(length);
            }
            // Only the two low-order bytes of the length are sent, high byte first. For example, a
            // length of 300 (0x0000012C) gives Parameters[0] = 0x01 and Parameters[1] = 0x2C.
            message.Parameters[0] = length[2];
            message.Parameters[1] = length[3];
            // Converts and serialises the profile again to get the payload bytes themselves.
            message.Data = P306DataStructure.GetBytes(profile.ConvertToDataStructure());
            await SendCommand(message); 
        }

        /// <summary>
        /// The payload is a single byte, 1 for muted and 0 otherwise. The device's answer is raised
        /// as GlobalMuteEventReceived.
        /// </summary>
        public async Task SetGlobalMute(bool muted)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetGlobalMute;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            message.Data = new byte[1];
            message.Data[0] = (muted ? (byte)1 : (byte)0);
            await SendCommand(message); 
        }
        /// <summary>
        /// Carries the flag as one byte, 1 or 0. The answer is raised as
        /// SetPlaybackModeResponseReceived.
        /// </summary>
        public async Task SetPlaybackMode(bool enabled)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetPlaybackMode;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            message.Data = new byte[1];
            message.Data[0] = (enabled ? (byte)1 : (byte)0);
            await SendCommand(message); 
        }
        /// <summary>
        /// The value is clamped before sending, so the device only ever receives 1 to 100.
        /// </summary>
        public async Task SetFrontPanelLEDBrightness(int brightness)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetFrontPanelLEDBrightness;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            int localBrightness = brightness;
            // For example, 0 or a negative value becomes 1, and 150 becomes 100. Without the
            // clamp, the byte cast would wrap larger numbers instead.
            if (localBrightness < 1) { localBrightness = 1; }
            if (localBrightness > 100) { localBrightness = 100; }
            message.Data = new byte[1];
            message.Data[0] = (byte)localBrightness;
            await SendCommand(message);
        }
        /// <summary>
        /// Sends a single byte kept within 1 to 10. HandleMessage has no case for its reply, so any
        /// answer goes to the base class.
        /// </summary>
        public async Task SetCommonModeRejection(int Value)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetCommonModeRejection;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            int localValue = Value;
            // For example, -3 becomes 1 and 25 becomes 10.
            if (localValue < 1) { localValue = 1; }
            if (localValue > 10) { localValue = 10; }
            message.Data = new byte[1];
            message.Data[0] = (byte)localValue;
            await SendCommand(message);
        }
        /// <summary>
        /// Sends a single byte kept within 10 to 30. Replies fall through to the base handler.
        /// </summary>
        public async Task SetMicrophoneActivationLevel(int Value)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetMicrophoneActivationLevel;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            int localValue = Value;
            // For example, 5 becomes 10 and 40 becomes 30.
            if (localValue < 10) { localValue = 10; }
            if (localValue > 30) { localValue = 30; }
            message.Data = new byte[1];
            message.Data[0] = (byte)localValue;
            await SendCommand(message);
        }

        /// <summary>
        /// Carries no payload. The status reply is decoded by UpgradeStatusReceivedArgs when
        /// UpgradeStatusReceived is raised.
        /// </summary>
        public async Task GetUpgradeStatus()
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.GetUpgradeStatus;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            message.Data = new byte[0];
            await SendCommand(message);
        }

        /// <summary>
        /// Carries no payload. The answer is raised through MicrophoneFailuresEventReceived.
        /// </summary>
        public async Task GetMicrophoneFailures()
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.GetMicrophoneFailuresStatus;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            message.Data = new byte[0];
            await SendCommand(message);
        }

        /// <summary>
        /// Parameters[0] selects the input and Parameters[1] is unused. The enum's underlying
        /// number becomes the single payload byte.
        /// </summary>
        public async Task SetHighPassFilter(int input,HighPassFilterValues value)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetHPF;
            // The cast keeps only the low 8 bits of input, so for example 257 would address input
            // 1.
            message.Parameters[0] = (byte)input;
            message.Parameters[1] = 0;
            message.Data = new byte[1];
            message.Data[0] = (byte)value;
            await SendCommand(message);
        }

        /// <summary>
        /// Asks for one input's high-pass setting. The answer comes back through
        /// GetHighPassFilterResponseReceived.
        /// </summary>
        public async Task GetHighPassFilter(int input)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.GetHPF;
            message.Parameters[0] = (byte)input;
            message.Parameters[1] = 0;
            message.Data = new byte[0];
            await SendCommand(message);
        }

        /// <summary>
        /// Uses the same layout as SetHighPassFilter: the input index goes in Parameters[0] and the
        /// enum value in the one-byte payload.
        /// </summary>
        public async  Task SetLowPassFilter(int input,LowPassFilterValues value)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetLPF;
            message.Parameters[0] = (byte)input;
            message.Parameters[1] = 0;
            message.Data = new byte[1];
            message.Data[0] = (byte)value;
            await SendCommand(message);
        }

        /// <summary>
        /// Asks for one input's low-pass setting. The answer is raised through
        /// getLowPassFilterResponseReceived.
        /// </summary>
        public async Task GetLowPassFilter(int input)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.GetLPF;
            message.Parameters[0] = (byte)input;
            message.Parameters[1] = 0;
            message.Data = new byte[0];
            await SendCommand(message);
        }

        /// <summary>
        /// Sends the size of the attenuation for one output. The sign is dropped, so -12 and 12
        /// produce the same byte.
        /// </summary>
        public async Task SetOutputAttenuation(int output, int attenuation)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetOutputAttenuation;
            message.Parameters[0] = (byte)output;
            message.Parameters[1] = 0;
            message.Data = new byte[1];
            byte[] length;
            // Negating turns a negative attenuation into its magnitude before conversion.
            if (attenuation < 0)
            {
                length = BitConverter.GetBytes(0 - attenuation);
            }
            else
            {
                length = BitConverter.GetBytes(attenuation);
            }
            // On a little-endian host this is the low-order byte, so only magnitudes up to 255
            // pass through unchanged; for example, 300 arrives as 44.
            message.Data[0] = length[0];
            await SendCommand(message);
        }

        /// <summary>
        /// Parameters[0] is the output and Parameters[1] is the input being routed to it. The
        /// payload byte is 1 to enable and 0 to disable.
        /// </summary>
        public async Task SetOutputInputEnable(int output, int input, bool enabled)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetInputOutputEnable;
            message.Parameters[0] = (byte)output;
            message.Parameters[1] = (byte)input;
            message.Data = new byte[1];
            message.Data[0] = (enabled ? (byte)1 : (byte)0);
            await SendCommand(message);
        }
        /// <summary>
        /// Sends the attenuation of one input's feed into one output as a single byte from 0 to 15.
        /// </summary>
        public async Task SetOutputInputAttenuation(int output, int input, int attenuation)
        {
            int Attenuation = attenuation;
            // The sign is dropped first, so -6 is treated as 6.
            if(Attenuation < 0)
                Attenuation = 0 - Attenuation;

            // Values above 0x0F are capped, so for example -20 becomes 20 and then 15.
            if(Attenuation > 0x0F)
                Attenuation = 0x0F;

            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetInputOutputAttenuation;
            message.Parameters[0] = (byte)output;
            message.Parameters[1] = (byte)input;
            message.Data = new byte[1];
            byte[] length;
            if (Attenuation < 0)
            {
                length = BitConverter.GetBytes(0 - Attenuation);
            }
            else
            {
                length = BitConverter.GetBytes(Attenuation);
            }
            // After the cap the value fits in the low byte, which sits at index 0 on a
            // little-endian host.
            message.Data[0] = length[0];
            await SendCommand(message);
        }
        /// <summary>
        /// Parameters[0] is the output and Parameters[1] is the USB channel. The payload byte is 1
        /// or 0.
        /// </summary>
        public async Task SetUSBInputOutputEnable(int output, int usbChannel, bool enabled)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetUSBInputOutputEnable;
            message.Parameters[0] = (byte)output;
            message.Parameters[1] = (byte)usbChannel;
            message.Data = new byte[1];
            message.Data[0] = (enabled ? (byte)1 : (byte)0);
            await SendCommand(message);
        }

        /// <summary>
        /// Carries the mute flag as one byte. The answer is raised through
        /// SetHeadphonesMutingResponseReceived.
        /// </summary>
        public async Task SetHeadphonesMuting(bool muted)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetHeadphonesMuting;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            message.Data = new byte[1];
            message.Data[0] = (muted ? (byte)1 : (byte)0);
            await SendCommand(message);
        }

        /// <summary>
        /// Carries no payload. The current state comes back as a boolean through
        /// GetHeadphonesMutingResponseReceived.
        /// </summary>
        public async Task GetHeadphonesMuting()
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.GetHeadphonesMuting;
            message.Parameters[0] = 0;
            message.Parameters[1] = 0;
            message.Data = new byte[0];
            await SendCommand(message);
        }

        /// <summary>
        /// Only the USB channel is addressed, in Parameters[0]. The enable flag is the single
        /// payload byte.
        /// </summary>
        public async Task SetUSBInputHeadphonesEnable(int usbChannel, bool enabled)
        {
            HIDCommandMessage message = new HIDCommandMessage();
            message.Command = HIDCommandIDs.SetUSBInputHeadphonesEnable;
            message.Parameters[0] = (byte)usbChannel;
            message.Parameters[1] = 0;
            message.Data = new byte[1];
            message.Data[0] = (enabled ? (byte)1 : (byte)0);
            await SendCommand(message);
        }

        /// <summary>
        /// These three overrides fix the base class switches for this device: continuous reading is
        /// on, and automatic connection and detection are off.
        /// </summary>
        public override bool ReadContinuousEnabled
        {
            get { return true; }
        }

        public override bool AutoConnectEnabled
        {
            get { return false; }
        }

        public override bool AutoDetectionEnabled
        {
            get { return false; }
        }

        public P306Mixer()
            : base(null)
        {

        }

        /// <summary>
        /// Byte-backed with implicit values 0 to 3 in declaration order, so reordering the members
        /// changes the number each one stands for. The Description attributes hold the display
        /// text.
        /// </summary>
        [Serializable]
        public enum P306AudioInputTypes:byte
        {
            [System.ComponentModel.Description("EVTEVO Device (Mic,A3B,TicB,TocB")]
            EVTEVOMic,
            [System.ComponentModel.Description("Standard Microphone")]
            OtherMic,
            [System.ComponentModel.Description("Line Input")]
            Line,
            [System.ComponentModel.Description("Temp Holder")]
            TempHolder
        };
    }

    /// <summary>
    /// Wraps a GetUpgradeStatus reply and decodes fields from fixed payload offsets. The payload
    /// needs at least 14 bytes for every property to be readable.
    /// </summary>
    public class UpgradeStatusReceivedArgs : MessageReceivedArgs
    {
        public UpgradeStatusReceivedArgs(HIDCommandMessage message)
        {
            Message = message;
        }

        /// <summary>
        /// Lets an existing generic argument be reinterpreted as an upgrade status, sharing the
        /// same message.
        /// </summary>
        public UpgradeStatusReceivedArgs(MessageReceivedArgs messageArgs)
        {
            Message = messageArgs.Message;
        }

        /// <summary>
        /// True only when byte 0 equals the None member of UpgradeStatus; any other status value
        /// gives false.
        /// </summary>
        public bool IsStatusOK
        {
            get
            {
                if (Message.Data[0] != (byte)UpgradeStatus.None)
                    return false;
                return true;
            }
        }

        public UpgradeStatus UpgradeStatus
        {
            get
            {
                return (UpgradeStatus)Message.Data[0];
            }
        }


        /// <summary>
        /// Byte 1 is compared with 0x66, and only that exact value gives true.
        /// </summary>
        public bool IsFactoryVersion
        {
            get
            {
                if (Message.Data[1] != 0x66)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Formats bytes 2 to 4 as dotted decimals; for example, bytes 1, 4, 0 give "1.4.0".
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                return string.Format("{0}.{1}.{2}",
                    Message.Data[2],
                    Message.Data[3],
                    Message.Data[4]);
            }
        }

        /// <summary>
        /// Formats bytes 5 to 7 the same way as FirmwareVersion.
        /// </summary>
        public string ProfileVersion
        {
            get
            {
                return string.Format("{0}.{1}.{2}",
                    Message.Data[5],
                    Message.Data[6],
                    Message.Data[7]);
            }
        }

        /// <summary>
        /// Builds a new list on each read, with one entry for each of the six payload bytes 8 to
        /// 13, in order.
        /// </summary>
        public List<MicUpdateStatus> MicUpdateStatuses
        {
            get
            {
                List<MicUpdateStatus> statuses = new List<MicUpdateStatus>();
                for (int i = 0; i < 6; i++)
                {
                    statuses.Add((MicUpdateStatus)Message.Data[i + 8]);
                }
                return statuses;
            }
        }
    }

    /// <summary>
    /// Turns a GetProfile reply payload back into a P306Profile.
    /// </summary>
    public class P306ProfileReceivedArgs : MessageReceivedArgs
    {
        public P306ProfileReceivedArgs(HIDCommandMessage message)
        {
            Message = message;
        }

        public P306ProfileReceivedArgs(MessageReceivedArgs messageArgs)
        {
            Message = messageArgs.Message;
        }

        /// <summary>
        /// Rebuilds a new profile on every access instead of caching one.
        /// </summary>
        public P306Profile Profile
        {
            get
            {
                // The buffer is sized to the marshalled size of P306DataStructure. Array.Copy
                // throws if the payload is shorter, and any bytes past that size are ignored.
                byte[] data = new byte[Marshal.SizeOf(typeof(P306DataStructure))];
                Array.Copy(Message.Data, data, Marshal.SizeOf(typeof(P306DataStructure)));
                // The copied bytes are first loaded into the structure, then translated into the
                // object model.
                return P306DataStructure.TranslateToProfile(P306DataStructure.LoadBytes(data));
            }
        }            
    }
}
