using EVTEVO.Mixers.HIDMixers;
using System;
using System.Collections.Generic;
using System.Linq;
using hid = System.IO;
using HidLibrary;
using System.Management;
using System.Windows.Forms;

namespace EVTEVO.Mixers.Nimble
{
	/// <summary>
	/// Part of Nimble.HID, holds status response received arguments.
	/// </summary>
	public class StatusReceivedArgs : MessageReceivedArgs
	{
		/// <summary>
		/// Initializes a new instance of the StatusReceivedArgs class.
		/// </summary>
		/// <param name="message">Message received from Nimble</param>
		public StatusReceivedArgs(HIDCommandMessage message)
		{
			this.Message = message;
		}
		/// <summary>
		/// Initializes a new instance of the StatusReceivedArgs class.
		/// </summary>
		/// <param name="messageArgs">Message received from HID device</param>
		public StatusReceivedArgs(MessageReceivedArgs messageArgs)
		{
			this.Message = messageArgs.Message;
		}

		/// <summary>
		/// Gets whether the status value is OK.
		/// </summary>
		public Boolean IsStatusOK
		{
			get
			{
				// Byte 0 is read both as the OK flag and as UpgradeStatus, so any upgrade in
				// progress makes IsStatusOK false.
				if (Message.Data[0] != 0x00)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Gets the value of the current upgrade status.
		/// <c>0x00</c> means no upgrade is in progress.
		/// </summary>
		public Int32 UpgradeStatus
		{
			get
			{
				return Message.Data[0x00];
			}
		}

		/// <summary>
		/// Gets whether the current firmware is the factory version. False
		/// means it is the application version.
		/// </summary>
		public Boolean IsFactoryVersion
		{
			get
			{
					// The value 102 in byte 1 marks the factory firmware. Any other value is
					// treated as the application firmware.
					if (Message.Data[0x01] != 102)
						return false;
					else
						return true;
			}
		}

		/// <summary>
		/// Gets the current firmware version. Returns (int)Fourth Revision = Message.Data[0x02], (int)First Revision = Message.Data[0x03], (int)Second Revision = Message.Data[0x04].
		/// </summary>
		public String FirmwareVersion
		{
			get
			{
				// The version is printed in byte order 2.3.4, so the string reads
				// fourth.first.second revision as the doc comment describes. For example, bytes
				// {1, 4, 7} give "1.4.7".
				return String.Format("{0}.{1}.{2}", Message.Data[0x02], Message.Data[0x03], Message.Data[0x04]);
			}
		}

		/// <summary>
		/// Gets the current profile version. Returns (int)Major Version = Message.Data[0x05], (int)Minor Version = Message.Data[0x06], (int)Bug Version = Message.Data[0x07].
		/// </summary>
		public String ProfileVersion
		{
			get
			{
				return String.Format("{0}.{1}.{2}", Message.Data[0x05], Message.Data[0x06], Message.Data[0x07]);
			}
		}

		/// <summary>
		/// Retrieves a List of the current microphone statuses.
		/// </summary>
		public List<AudioInputTypes> MicStatuses
		{
			get
			{
				List<AudioInputTypes> statuses = new List<AudioInputTypes>();
				// Bytes 8 to 13 are read as the six input types. They follow the upgrade,
				// firmware and profile bytes read by the other properties.
				for (Int32 x = 0; x < 6; x++)
				{
					statuses.Add((AudioInputTypes)Message.Data[0x08 + x]);
				}
				return statuses;
			}
		}
	}

	/// <summary>
	/// Part of Nimble.HID, holds preamp gain response received arguments.
	/// </summary>
	public class PreampGainResponseReceivedArgs : MessageReceivedArgs
	{
		/// <summary>
		/// Initializes a new instance of the PreampGainResponseReceivedArgs class.
		/// </summary>
		/// <param name="message">Message received from Nimble</param>
		public PreampGainResponseReceivedArgs(HIDCommandMessage message)
		{
			this.Message = message;
		}
		/// <summary>
		/// Initializes a new instance of the PreampGainResponseReceivedArgs class.
		/// </summary>
		/// <param name="messageArgs">Message received from HID device</param>
		public PreampGainResponseReceivedArgs(MessageReceivedArgs messageArgs)
		{
			this.Message = messageArgs.Message;
		}

		/// <summary>
		/// Gets the input that this response regards.
		/// </summary>
		public Int32 Input
		{
			get
			{
				return Message.Parameters[0];
			}
		}

		/// <summary>
		/// Gets the selected preamp gain value.
		/// </summary>
		public NimblePreampGains PreampGain
		{
			get
			{
				// The byte layout depends on the reply command. An enable reply is enable, type,
				// preamp, gain; a type reply is type, preamp, gain; a preamp reply is preamp,
				// gain. These offsets must stay in step with the fan-out in HandleMessage.
				if (Message.Command == HIDCommandIDs.GetInputEnable || Message.Command == HIDCommandIDs.SetInputEnable) return (NimblePreampGains)Message.Data[0x02];
				if (Message.Command == HIDCommandIDs.GetInputType || Message.Command == HIDCommandIDs.SetInputType) return (NimblePreampGains)Message.Data[0x01];
				return (NimblePreampGains)Message.Data[0x00];
			}
		}

		/// <summary>
		/// Gets the selected gain value.
		/// </summary>
		public Int32 Gain
		{
			get
			{
				// Gain sits one byte after the preamp byte in each layout, so the offsets are 3, 2
				// and 1.
				if (Message.Command == HIDCommandIDs.GetInputEnable || Message.Command == HIDCommandIDs.SetInputEnable) return Message.Data[0x03];
				if (Message.Command == HIDCommandIDs.GetInputType || Message.Command == HIDCommandIDs.SetInputType) return Message.Data[0x02];
				return Message.Data[0x01];
			}
		}
	}
}
