/*
 * Wraps an HID command message received from a mixer in typed event-argument classes. Each class
 * decodes fixed positions of the message's Parameters and Data into values such as success codes,
 * version strings, per-input flags, gains and enum settings. Every class has a constructor taking
 * the raw HIDCommandMessage and one that re-wraps an existing MessageReceivedArgs, so a generic
 * receive event can be turned into the specific type once the command is known. Decoding happens
 * on each property read rather than in the constructor. No class checks the payload length, so a
 * property is only meaningful for a message of the matching command.
 */
using System;
using System.Collections.Generic;
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.HIDMixers
{
    /// <summary>
    /// Reads a command acknowledgement whose status sits in the first data element.
    /// </summary>
    public class SuccessResponseReceivedArgs : MessageReceivedArgs
    {
        public SuccessResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Re-wraps a generic argument object by taking over its Message without parsing anything;
        /// all decoding is left to the property getters, as in every class below.
        /// </summary>
        public SuccessResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public SuccessCodes SuccessCode
        {
            get 
            { 
                // The enum cast is unchecked: a byte with no matching SuccessCodes member still
                // yields that numeric value rather than an error.
                return (SuccessCodes)Message.Data[0]; 
            }
        }
    }

    /// <summary>
    /// Decodes an eight-element payload in two identical halves: a factory flag and three version
    /// numbers for the firmware at Data[0..3], then the same layout for the data file at
    /// Data[4..7].
    /// </summary>
    public class FirmwareVersionResponseReceivedArgs : MessageReceivedArgs
    {
        public FirmwareVersionResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public FirmwareVersionResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public bool IsFactoryVersion
        {
            get
            {
                // Only the ASCII character 'f' marks a factory build; any other value, including
                // zero, gives false.
                if (Message.Data[0] == (byte)'f')
                    return true;
                else
                    return false;
            }
        }

        public string Version
        {
            get 
            { 
                // Each element is printed as a plain decimal number, so Data[1..3] of 1, 4, 12
                // gives "1.4.12" with no padding.
                return String.Format("{0}.{1}.{2}", Message.Data[1], Message.Data[2], Message.Data[3]); 
            }
        }

        public bool IsFactoryDataFileVersion
        {
            get 
            {
                if (Message.Data[4] == (byte)'f')
                    return true;
                else
                    return false;
            }
        }

        public string DataFileVersion
        {
            get 
            { 
                // Same dotted format as Version, shifted four elements on.
                return String.Format("{0}.{1}.{2}", Message.Data[5], Message.Data[6], Message.Data[7]); 
            }
        }
    }

    public class ProfileVersionResponseReceivedArgs : MessageReceivedArgs
    {
        public ProfileVersionResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public ProfileVersionResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        /// <summary>
        /// There is no flag byte in this reply, so the three version numbers start at Data[0].
        /// </summary>
        public string Version
        {
            get
            {
                return String.Format("{0}.{1}.{2}", Message.Data[0], Message.Data[1], Message.Data[2]);
            }
        }
    }

    public class BooleanResponseReceivedArgs : MessageReceivedArgs
    {
        public BooleanResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public BooleanResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public bool BooleanValue
        {
            get 
            { 
                // Any nonzero value counts as true, not only 1.
                if (Message.Data[0] == 0)
                    return false;
                else
                    return true; 
            }
        }
    }

    public class IntegerResponseReceivedArgs : MessageReceivedArgs
    {
        public IntegerResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public IntegerResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public int IntegerValue
        {
            get 
            { 
                // Only the first data element is used; multi-element values are not assembled, so
                // the result is the single element the device sent.
                return Message.Data[0]; 
            }
        }
    }

    /// <summary>
    /// Describes a failed command: the first parameter identifies the command and the first data
    /// element holds the returned status.
    /// </summary>
    public class CommandErrorReceivedArgs : MessageReceivedArgs
    {
        public CommandErrorReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public CommandErrorReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public HIDCommandIDs Command
        {
            get 
            { 
                // The command ID is taken from the first parameter rather than from
                // Message.Command.
                return (HIDCommandIDs)Message.Parameters[0]; 
            }
        }

        public SuccessCodes ErrorMessage
        {
            get 
            { 
                return (SuccessCodes)Message.Data[0]; 
            }
        }
    }

    /// <summary>
    /// Reports an input's enable state, with the input index from the first parameter and the flag
    /// from the first data element.
    /// </summary>
    public class InputEnableResponseReceivedArgs : MessageReceivedArgs
    {
        /// <summary>
        /// The parameterless form wraps a freshly constructed message, so Input and Enabled read
        /// whatever that message holds by default.
        /// </summary>
        public InputEnableResponseReceivedArgs()
        {
            this.Message = new HIDCommandMessage();
        }

        public InputEnableResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public InputEnableResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public int Input
        {
            get 
            { 
                return Message.Parameters[0]; 
            }
        }

        public bool Enabled
        {
            get 
            {
                // Zero means disabled; any other value means enabled.
                if (Message.Data[0] == 0)
                    return false;
                else
                    return true; 
            }
        }
    }

    public class GainResponseReceivedArgs : MessageReceivedArgs
    {
        public GainResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public GainResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public int Input
        {
            get 
            { 
                return Message.Parameters[0]; 
            }
        }

        /// <summary>
        /// The gain's position depends on which command produced the message, which lets one class
        /// serve several replies: input-enable replies carry it at Data[3], input-type replies at
        /// Data[2], preamp-gain replies at Data[1], and every other command at Data[0]. For example
        /// a SetPreampGain reply with Data {7, 35} yields 35, while the same bytes under an
        /// unlisted command yield 7.
        /// </summary>
        public int Gain
        {
            get
            {
                if (Message.Command == HIDCommandIDs.GetInputEnable ||
                        Message.Command == HIDCommandIDs.SetInputEnable)
                    return Message.Data[3];
                else if (Message.Command == HIDCommandIDs.GetInputType ||
                        Message.Command == HIDCommandIDs.SetInputType)
                    return Message.Data[2];
                else if (Message.Command == HIDCommandIDs.GetPreampGain ||
                        Message.Command == HIDCommandIDs.SetPreampGain)
                    return Message.Data[1];
                else
                    return Message.Data[0];
            }
        }
    }

    public class ButtonActionResponseReceivedArgs : MessageReceivedArgs
    {
        public ButtonActionResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public ButtonActionResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public int Input
        {
            get 
            { 
                return Message.Parameters[0]; 
            }
        }

        public MicActions ButtonAction
        {
            get 
            { 
                // The cast targets the HID-layer MicActions, not the Nimble profile's
                // NimbleMicActions; undefined values pass through unchanged.
                return (MicActions)Message.Data[0]; 
            }
        }
    }

    /// <summary>
    /// Same Input and Data[0] layout as the enable reply, decoded as a pickup pattern; the
    /// parameterless constructor again wraps a new empty message.
    /// </summary>
    public class MicrophonePickupPatternResponseReceivedArgs : MessageReceivedArgs
    {
        public MicrophonePickupPatternResponseReceivedArgs()
        {
            this.Message = new HIDCommandMessage();
        }

        public MicrophonePickupPatternResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public MicrophonePickupPatternResponseReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public int Input
        {
            get 
            { 
                return Message.Parameters[0]; 
            }
        }

        public PickupPatterns Pattern
        {
            get 
            { 
                return (PickupPatterns)Message.Data[0]; 
            }
        }
    }

    public class HighPassFilterReceivedArgs : MessageReceivedArgs
    {
        public HighPassFilterReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public HighPassFilterReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        /// <summary>
        /// Returned as the raw parameter byte, unlike the int Input of the other classes.
        /// </summary>
        public byte input
        {
            get 
            { 
                return Message.Parameters[0];
            }
        }

        public HighPassFilterValues Value
        {
            get 
            { 
                return (HighPassFilterValues)Message.Data[0]; 
            }
        }
    }

    public class LowPassFilterReceivedArgs : MessageReceivedArgs
    {
        public LowPassFilterReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public LowPassFilterReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public byte input
        {
            get 
            { 
                return Message.Parameters[0]; 
            }
        }

        public LowPassFilterValues Value
        {
            get
            {
                return (LowPassFilterValues)Message.Data[0];
            }
        }
    }

    public class MicFailuresReceivedArgs : MessageReceivedArgs
    {
        public MicFailuresReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public MicFailuresReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        /// <summary>
        /// Builds a new list on every read from the first twelve data elements, pairing them two at
        /// a time into six entries; each Key and Value is true when its element is nonzero. For
        /// Data starting {0, 1, 1, 0}, entry 0 is (false, true) and entry 1 is (true, false).
        /// Within a pair the order matches the Data[0]/Data[1] order that MicFailureEventArgs reads
        /// for a single input.
        /// </summary>
        public List<KeyValuePair<bool, bool>> MicFailures
        {
            get 
            {
                List<KeyValuePair<bool, bool>> micFailures = new List<KeyValuePair<bool, bool>>();
                // The index runs 0, 2, …, 10, so index+1 reaches 11 and the payload must hold at
                // least twelve elements.
                for (int index = 0; index < 12; index+=2)
                {
                    micFailures.Add(new KeyValuePair<bool, bool>(Message.Data[index]==0?false:true, 
                        Message.Data[index+1]==0?false:true));
                }
                return micFailures;
            }
        }
    }

    /// <summary>
    /// Single-input notice: the input index from the first parameter and two independent flags from
    /// Data[0] and Data[1], each true when nonzero.
    /// </summary>
    public class MicFailureEventArgs : MessageReceivedArgs
    {
        public MicFailureEventArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public MicFailureEventArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public int Input
        {
            get 
            { 
                return Message.Parameters[0]; 
            }
        }

        public bool IsHardwareFailure
        {
            get
            {
                if (Message.Data[0] == 0)
                    return false;
                else
                    return true;
            }
        }

        public bool IsSerialFailure
        {
            get
            {
                if (Message.Data[1] == 0)
                    return false;
                else
                    return true;
            }
        }
    }

    /// <summary>
    /// Decodes exactly the same positions as MicFailureEventArgs.
    /// </summary>
    public class InStatusChangeEventArgs : MessageReceivedArgs
    {
        public InStatusChangeEventArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public InStatusChangeEventArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public int Input
        {
            get 
            { 
                return Message.Parameters[0]; 
            }
        }

        public bool IsHardwareFailure
        {
            get
            {
                if (Message.Data[0] == 0)
                    return false;
                else
                    return true;
            }
        }

        public bool IsSerialFailure
        {
            get
            {
                if (Message.Data[1] == 0)
                    return false;
                else
                    return true;
            }
        }
    }

    /// <summary>
    /// Takes the channel setting from Data[0] as a P412BackupRecordingChannels value, with the same
    /// unchecked enum cast as the other classes.
    /// </summary>
    public class BackupChannelsAmountReceivedArgs : MessageReceivedArgs
    {
        public BackupChannelsAmountReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public BackupChannelsAmountReceivedArgs(MessageReceivedArgs messageArgs)
        {
            this.Message = messageArgs.Message;
        }

        public EVTEVO.Mixers.P412.P412BackupRecordingChannels Channels
        {
            get
            {
                return (EVTEVO.Mixers.P412.P412BackupRecordingChannels)Message.Data[0];
            }
        }
    }
}
