/*
 * Drives a Nimble HID mixer. Each API method builds an HIDCommandMessage from a command ID, two
 * parameter bytes and a data payload, then hands it to SendCommand from HIDMixerBase. Replies come
 * back through HandleMessage. It picks the event for the reply's command, wraps the message in the
 * matching args class and raises the event; commands it does not handle go to the base class.
 * Awaiting a request only awaits SendCommand, and the answer reaches callers only as an event, so
 * handlers must be subscribed before the call.
 */
using EVTEVO.Mixers.HIDMixers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using hid = System.IO;
using HidLibrary;
using System.Management;
using System.Windows.Forms;

namespace EVTEVO.Mixers.Nimble
{
	public class NimbleMixer : HIDMixerBase
	{
		#region DELEGATES AND WHATNOT

		#region Events

		/// <summary>
		/// Each event is raised only from HandleMessage, when a reply with the matching command ID
		/// comes in. The Get and Set events for one setting share an args type, so one handler can
		/// serve both.
		/// </summary>
		public event EventHandler<FirmwareVersionResponseReceivedArgs> GetFirmwareVersionResponseReceived;
		public event EventHandler<NimbleProfileReceivedArgs> GetProfileResponseReceived;
		public event EventHandler<ProfileVersionResponseReceivedArgs> SetProfileResponseReceived;
		public event EventHandler<StatusReceivedArgs> GetStatusReceived;
		public event EventHandler<NimbleInputEnableResponseReceivedArgs> GetInputEnableReceived;
		public event EventHandler<NimbleInputEnableResponseReceivedArgs> SetInputEnableReceived;
		public event EventHandler<GainResponseReceivedArgs> GetInputGainReceived;
		public event EventHandler<NimbleInputTypeResponseReceivedArgs> GetInputTypeReceived;
		public event EventHandler<NimbleInputTypeResponseReceivedArgs> SetInputTypeReceived;
		public event EventHandler<PreampGainResponseReceivedArgs> GetPreampGainReceived;
		public event EventHandler<PreampGainResponseReceivedArgs> SetPreampGainReceived;
		public event EventHandler<NimbleButtonActionResponseReceivedArgs> GetButtonActionReceived;
		public event EventHandler<NimbleButtonActionResponseReceivedArgs> SetButtonActionReceived;
		public event EventHandler<BooleanResponseReceivedArgs> GetIndicatorEnableReceived;
		public event EventHandler<BooleanResponseReceivedArgs> SetIndicatorEnableReceived;
		public event EventHandler<MicLEDPatternResponseReceivedArgs> GetMicLEDPatternReceived;
		public event EventHandler<MicLEDPatternResponseReceivedArgs> SetMicLEDPatternReceived;
		public event EventHandler<BooleanResponseReceivedArgs> GetBuzzerEnableReceived;
		public event EventHandler<BooleanResponseReceivedArgs> SetBuzzerEnableReceived;
		public event EventHandler<BuzzerPatternResponseReceivedArgs> GetBuzzerPatternReceived;
		public event EventHandler<BuzzerPatternResponseReceivedArgs> SetBuzzerPatternReceived;

		#endregion Events

		/// <summary>
		/// Populates the list of generic HID device Product and Vendor IDs.
		/// Add additional devices as they become available.
		/// </summary>
		private List<KeyValuePair<int, int>> _devices = new List<KeyValuePair<int, int>>() {
			new KeyValuePair<int, int>(0x28E8, 0x0003) //Nimble HID Mixer
		};

		/// <summary>
		/// Passes null to the base constructor and sets nothing else here; the device list is kept
		/// in _devices and exposed through Devices.
		/// </summary>
		public NimbleMixer()
			: base(null)
		{
		}

		/// <summary>
		/// Handles calling the proper handler for a given command response
		/// </summary>
		/// <param name="message">Data of message received from processor.</param>
		public override void HandleMessage(HIDCommandMessage message)
		{
			// Dispatch goes by command ID alone, and within a case every args instance is built
			// around the same message object.
			switch (message.Command)
			{
				case HIDCommandIDs.GetFirmwareVersion:
					this.FireEvent<FirmwareVersionResponseReceivedArgs>(GetFirmwareVersionResponseReceived, new FirmwareVersionResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.GetProfile:
					this.FireEvent<NimbleProfileReceivedArgs>(GetProfileResponseReceived, new NimbleProfileReceivedArgs(message));
					break;
				case HIDCommandIDs.SetProfile:
					this.FireEvent<ProfileVersionResponseReceivedArgs>(SetProfileResponseReceived, new ProfileVersionResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.GetStatus:
					this.FireEvent<StatusReceivedArgs>(GetStatusReceived, new StatusReceivedArgs(message));
					break;
				case HIDCommandIDs.GetInputEnable:
					// Parameters[0] holds the input index. A reply for an index of 6 or more
					// raises no event at all, which matches the 0 to 5 range the request methods
					// clamp to.
					if (message.Parameters[0] < 6)
					{
						// One input-enable reply also carries the input's type, preamp gain and
						// gain, so it raises four events. For GetInputEnable and SetInputEnable,
						// PreampGainResponseReceivedArgs reads the preamp gain at Data[2] and the
						// gain at Data[3].
						this.FireEvent<NimbleInputEnableResponseReceivedArgs>(GetInputEnableReceived, new NimbleInputEnableResponseReceivedArgs(message));
						this.FireEvent<NimbleInputTypeResponseReceivedArgs>(GetInputTypeReceived, new NimbleInputTypeResponseReceivedArgs(message));
						this.FireEvent<PreampGainResponseReceivedArgs>(GetPreampGainReceived, new PreampGainResponseReceivedArgs(message));
						this.FireEvent<GainResponseReceivedArgs>(GetInputGainReceived, new GainResponseReceivedArgs(message));
					}
					break;
				case HIDCommandIDs.SetInputEnable:
					if (message.Parameters[0] < 6)
					{
						this.FireEvent<NimbleInputEnableResponseReceivedArgs>(SetInputEnableReceived, new NimbleInputEnableResponseReceivedArgs(message));
						// The follow-on fields of a Set reply are raised on the Get events.
						// Subscribers to GetInputTypeReceived, GetPreampGainReceived and
						// GetInputGainReceived therefore also see changes made through
						// SetInputEnable.
						this.FireEvent<NimbleInputTypeResponseReceivedArgs>(GetInputTypeReceived, new NimbleInputTypeResponseReceivedArgs(message));
						this.FireEvent<PreampGainResponseReceivedArgs>(GetPreampGainReceived, new PreampGainResponseReceivedArgs(message));
						this.FireEvent<GainResponseReceivedArgs>(GetInputGainReceived, new GainResponseReceivedArgs(message));
					}
					break;
				case HIDCommandIDs.GetInputGain:
					// No method in this class sends a gain-setting command, so this is the only
					// case that raises GetInputGainReceived on its own.
					if (message.Parameters[0] < 6) this.FireEvent<GainResponseReceivedArgs>(GetInputGainReceived, new GainResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.GetInputType:
					if (message.Parameters[0] < 6)
					{
						// Type replies carry the preamp gain and the gain after the type byte; for
						// GetInputType and SetInputType the preamp args read them at Data[1] and
						// Data[2].
						this.FireEvent<NimbleInputTypeResponseReceivedArgs>(GetInputTypeReceived, new NimbleInputTypeResponseReceivedArgs(message));
						this.FireEvent<PreampGainResponseReceivedArgs>(GetPreampGainReceived, new PreampGainResponseReceivedArgs(message));
						this.FireEvent<GainResponseReceivedArgs>(GetInputGainReceived, new GainResponseReceivedArgs(message));
					}
					break;
				case HIDCommandIDs.SetInputType:
					if (message.Parameters[0] < 6)
					{
						this.FireEvent<NimbleInputTypeResponseReceivedArgs>(SetInputTypeReceived, new NimbleInputTypeResponseReceivedArgs(message));
						this.FireEvent<PreampGainResponseReceivedArgs>(GetPreampGainReceived, new PreampGainResponseReceivedArgs(message));
						this.FireEvent<GainResponseReceivedArgs>(GetInputGainReceived, new GainResponseReceivedArgs(message));
					}
					break;
				case HIDCommandIDs.GetPreampGain:
					if (message.Parameters[0] < 6)
					{
						// For preamp commands the preamp args use their default offsets: Data[0]
						// for the preamp gain and Data[1] for the gain.
						this.FireEvent<PreampGainResponseReceivedArgs>(GetPreampGainReceived, new PreampGainResponseReceivedArgs(message));
						this.FireEvent<GainResponseReceivedArgs>(GetInputGainReceived, new GainResponseReceivedArgs(message));
					}
					break;
				case HIDCommandIDs.SetPreampGain:
					if (message.Parameters[0] < 6)
					{
						this.FireEvent<PreampGainResponseReceivedArgs>(SetPreampGainReceived, new PreampGainResponseReceivedArgs(message));
						this.FireEvent<GainResponseReceivedArgs>(GetInputGainReceived, new GainResponseReceivedArgs(message));
					}
					break;
				case HIDCommandIDs.GetButtonAction:
					// Button action and indicator replies are range-checked on the input index
					// like the audio settings. The LED and buzzer cases below raise their events
					// for any Parameters[0], which in those requests is a pattern ID or zero.
					if (message.Parameters[0] < 6) this.FireEvent<NimbleButtonActionResponseReceivedArgs>(GetButtonActionReceived, new NimbleButtonActionResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.SetButtonAction:
					if (message.Parameters[0] < 6) this.FireEvent<NimbleButtonActionResponseReceivedArgs>(SetButtonActionReceived, new NimbleButtonActionResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.GetIndicatorEnable:
					if (message.Parameters[0] < 6) this.FireEvent<BooleanResponseReceivedArgs>(GetIndicatorEnableReceived, new BooleanResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.SetIndicatorEnable:
					if (message.Parameters[0] < 6) this.FireEvent<BooleanResponseReceivedArgs>(SetIndicatorEnableReceived, new BooleanResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.GetMicLEDPattern:
					this.FireEvent<MicLEDPatternResponseReceivedArgs>(GetMicLEDPatternReceived, new MicLEDPatternResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.SetMicLEDPattern:
					this.FireEvent<MicLEDPatternResponseReceivedArgs>(SetMicLEDPatternReceived, new MicLEDPatternResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.GetBuzzerEnable:
					this.FireEvent<BooleanResponseReceivedArgs>(GetBuzzerEnableReceived, new BooleanResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.SetBuzzerEnable:
					this.FireEvent<BooleanResponseReceivedArgs>(SetBuzzerEnableReceived, new BooleanResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.GetBuzzerPattern:
					this.FireEvent<BuzzerPatternResponseReceivedArgs>(GetBuzzerPatternReceived, new BuzzerPatternResponseReceivedArgs(message));
					break;
				case HIDCommandIDs.SetBuzzerPattern:
					this.FireEvent<BuzzerPatternResponseReceivedArgs>(SetBuzzerPatternReceived, new BuzzerPatternResponseReceivedArgs(message));
					break;
				// Commands not listed above fall through to HIDMixerBase.HandleMessage unchanged.
				default:
					base.HandleMessage(message);
					break;
			}
		}

		#endregion DELEGATES AND WHATNOT

		#region API


		/// <summary>
		/// Asks for the full profile; the reply arrives as GetProfileResponseReceived, whose args
		/// rebuild a NimbleProfile from Data.
		/// </summary>
		public async Task GetProfile()
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetProfile;
			// Requests with no target send both parameter bytes as zero and an empty, non-null
			// Data array; the other untargeted requests follow the same pattern.
			message.Parameters[0] = 0x00;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		/// <summary>
		/// Sends the whole profile in one message: the payload is the serialized
		/// NimbleDataStructure and the two parameter bytes carry its length.
		/// </summary>
		public async Task SetProfile(NimbleProfile profile)
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetProfile;
			// BitConverter returns the Int32 length in machine order. Reversing it on
			// little-endian hosts gives big-endian order on any host, so index 2 holds the high
			// byte and index 3 the low byte of the length's low 16 bits. A 300-byte payload
			// (0x0000012C) becomes 00 00 01 2C, so Parameters[0] is 0x01 and Parameters[1] is
			// 0x2C. Bytes 0 and 1 are not sent, so the length field covers 0 to 65535.
			Byte[] lengthBytes = BitConverter.GetBytes(NimbleDataStructure.GetBytes(profile.ConvertToDataStructure()).Length);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(lengthBytes);
			}
			message.Parameters[0] = lengthBytes[2];
			message.Parameters[1] = lengthBytes[3];
			// The payload comes from the same conversion used for the length above; the two stay
			// equal as long as that conversion yields the same bytes each time.
			message.Data = NimbleDataStructure.GetBytes(profile.ConvertToDataStructure());
			await this.SendCommand(message);
		}

		public async Task GetStatus()
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetStatus;
			message.Parameters[0] = 0x00;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		public async Task GetInputEnable(Int32 input)
		{
			// Input indexes are clamped rather than rejected: 9 becomes 5 and -2 becomes 0, so an
			// out-of-range call targets the nearest end input. Every per-input method below
			// repeats this clamp, which matches the < 6 check in HandleMessage.
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetInputEnable;
			// Parameters[0] carries the input index for each per-input command, and the args
			// classes read it back from the reply's Parameters[0].
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		public async Task SetInputEnable(Int32 input, Boolean Enabled)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetInputEnable;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			// Set commands send a one-byte payload, with booleans encoded as 1 for true and 0 for
			// false.
			message.Data = new Byte[1];
			message.Data[0] = (Byte)(Enabled ? 1 : 0);
			await this.SendCommand(message);
		}

		public async Task GetInputGain(Int32 input)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetInputGain;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message); 
		}

		public async Task GetInputType(Int32 input)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetInputType;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		public async Task SetInputType(Int32 input, AudioInputTypes type)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetInputType;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[1];
			// The enum is narrowed to a byte, so only underlying values from 0 to 255 reach the
			// device unchanged; the same holds for the gain and action casts below.
			message.Data[0] = (Byte)type;
			await this.SendCommand(message);
		}

		public async Task GetInputPreampGain(Int32 input)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetPreampGain;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message); 
		}

		public async Task SetInputPreampGain(Int32 input, NimblePreampGains gain)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetPreampGain;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[1];
			message.Data[0] = (Byte)gain;
			await this.SendCommand(message);
		}

		public async Task GetButtonAction(Int32 input)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetButtonAction;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		public async Task SetButtonAction(Int32 input, NimbleMicActions action)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetButtonAction;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[1];
			message.Data[0] = (Byte)action;
			await this.SendCommand(message);
		}

		/// <summary>
		/// Indicator commands address one indicator on one input. Parameters[0] is the input and
		/// Parameters[1] the indicator ID; these are the only per-input requests that fill the
		/// second parameter.
		/// </summary>
		public async Task GetIndicatorEnable(Int32 input, MicrophoneIndicatorIDs indicator)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetIndicatorEnable;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = (Byte)indicator;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		public async Task SetIndicatorEnable(Int32 input, MicrophoneIndicatorIDs indicator, Boolean Enabled)
		{
			if (input > 5) input = 5;
			else if (input < 0) input = 0;
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetIndicatorEnable;
			message.Parameters[0] = (Byte)input;
			message.Parameters[1] = (Byte)indicator;
			message.Data = new Byte[1];
			message.Data[0] = (Byte)(Enabled ? 1 : 0);
			await this.SendCommand(message);
		}

		/// <summary>
		/// LED patterns are addressed by pattern ID in Parameters[0], not by input, so no clamp
		/// applies.
		/// </summary>
		public async Task GetLEDPattern(MicLEDPatternIDs PatternID)
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetMicLEDPattern;
			message.Parameters[0] = (Byte)PatternID;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		/// <summary>
		/// Converts the higher-level LEDPattern to its NimbleLEDPattern form and sends it through
		/// the overload below.
		/// </summary>
		public async Task SetLEDPattern(MicLEDPatternIDs PatternID, LEDPattern pattern)
		{
			await this.SetLEDPattern(PatternID, pattern.ConvertToDataStructure());
		}

		public async Task SetLEDPattern(MicLEDPatternIDs PatternID, NimbleLEDPattern pattern)
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetMicLEDPattern;
			message.Parameters[0] = (Byte)PatternID;
			message.Parameters[1] = 0x00;
			// The payload is the byte image produced by NimbleLEDPattern.GetBytes, so its length
			// follows that structure's layout.
			message.Data = NimbleLEDPattern.GetBytes(pattern);
			await this.SendCommand(message);
		}

		public async Task GetBuzzerEnable()
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetBuzzerEnable;
			message.Parameters[0] = 0x00;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		/// <summary>
		/// Buzzer enable is one device-wide setting: both parameters are zero and only the data
		/// byte changes.
		/// </summary>
		public async Task SetBuzzerEnable(Boolean Enabled)
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetBuzzerEnable;
			message.Parameters[0] = 0x00;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[1];
			message.Data[0] = (Byte)(Enabled ? 1 : 0);
			await this.SendCommand(message);
		}

		public async Task GetBuzzerPattern(BuzzerPatternIDs PatternID)
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.GetBuzzerPattern;
			message.Parameters[0] = (Byte)PatternID;
			message.Parameters[1] = 0x00;
			message.Data = new Byte[0];
			await this.SendCommand(message);
		}

		/// <summary>
		/// Uses the same convert-then-delegate step as SetLEDPattern, applied to buzzer patterns.
		/// </summary>
		public async Task SetBuzzerPattern(BuzzerPatternIDs PatternID, BuzzerPattern pattern)
		{
			await this.SetBuzzerPattern(PatternID, pattern.ConvertToDataStructure());
		}

		public async Task SetBuzzerPattern(BuzzerPatternIDs PatternID, NimbleBuzzerPattern pattern)
		{
			HIDCommandMessage message = new HIDCommandMessage();
			message.Command = HIDCommandIDs.SetBuzzerPattern;
			message.Parameters[0] = (Byte)PatternID;
			message.Parameters[1] = 0x00;
			message.Data = NimbleBuzzerPattern.GetBytes(pattern);
			await this.SendCommand(message);
		}
		#endregion

		#region Properties
		/// <summary>
		/// These overrides of base-class switches are fixed for this device: continuous reading is
		/// on, while automatic connection and detection are off.
		/// </summary>
		public override Boolean ReadContinuousEnabled
		{
			get { return true; }
		}

		public override Boolean AutoConnectEnabled
		{
			get { return false; }
		}

		public override Boolean AutoDetectionEnabled
		{
			get { return false; }
		}

		/// <summary>
		/// Exposes _devices, which starts with one ID pair. The setter stores the given list
		/// itself, so later changes to that list are shared with this mixer.
		/// </summary>
		public override List<KeyValuePair<Int32, Int32>> Devices
		{
			get
			{
				return this._devices;
			}
			set
			{
				this._devices = value;
			}
		}
		#endregion
	}
}
