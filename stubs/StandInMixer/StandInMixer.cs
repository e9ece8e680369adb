// Stand-in for a P306 or Nimble USB mixer, which cannot be had here. HidLibrary's Enumerate finds
// it when the setting EVTEVO_STANDIN_MIXER names its model. It reads commands from the output
// reports written to it and answers each one the way the mixers' reply classes read it: the same
// command ID, Parameters[0] echoed, and the data of that reply. Set commands and SetProfile
// change its profile, and Get and GetProfile answer from it; the mutes and playback mode, which
// no profile holds, are kept apart. A command it cannot take gets a CommandError reply.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.Nimble;
using EVTEVO.Mixers.P306;
using HidLibrary;

namespace EVTEVO.StandIn
{
    public class StandInMixer : HidDevice
    {
        public const int VendorId = 0x28E8;
        /// <summary>
        /// The firmware the stand-in reports; its major version is the tools' major version.
        /// </summary>
        public static readonly byte[] FirmwareVersion = { 3, 0, 0 };

        private static readonly Dictionary<string, StandInMixer> mixers = new Dictionary<string, StandInMixer>(StringComparer.OrdinalIgnoreCase);

        private readonly int productId;
        private readonly int profileSize;
        private byte[] profile;
        private readonly Dictionary<int, byte[]> settings = new Dictionary<int, byte[]>();
        private readonly byte[] micFailures = new byte[12];
        private readonly List<byte> received = new List<byte>();
        private readonly BlockingCollection<byte[]> replies = new BlockingCollection<byte[]>();
        private bool open;

        private StandInMixer(int productId, byte[] defaultProfile)
        {
            this.productId = productId;
            profile = defaultProfile;
            profileSize = defaultProfile.Length;
        }

        /// <summary>
        /// The stand-in of the model the setting names, if it matches the IDs asked for; none for a
        /// model it does not know. There is one per model, so it keeps its settings from one
        /// connection to the next.
        /// </summary>
        public static StandInMixer Find(string model, int vendorId, int[] productIds)
        {
            lock (mixers)
            {
                StandInMixer mixer;
                if (!mixers.TryGetValue(model, out mixer))
                {
                    if (string.Equals(model, "P306", StringComparison.OrdinalIgnoreCase))
                        mixer = new StandInMixer(2, P306DataStructure.GetBytes(P306DataStructure.GetDefaultProfile()));
                    else if (string.Equals(model, "Nimble", StringComparison.OrdinalIgnoreCase))
                        mixer = new StandInMixer(3, NimbleDataStructure.GetBytes(NimbleDataStructure.GetDefaultProfile()));
                    else
                        return null;
                    mixers[model] = mixer;
                }
                return vendorId == VendorId && productIds.Contains(mixer.productId) ? mixer : null;
            }
        }

        public bool DemoMode { get; private set; }

        public int SavedSlot { get; private set; }

        public override bool IsOpen
        {
            get { return open; }
        }

        public override bool IsConnected
        {
            // HidLibrary's IsConnected checks whether the device path is still present. This stub
            // always returns true, even before OpenDevice and after CloseDevice.
            get { return true; }
        }

        public override void OpenDevice()
        {
            // HidLibrary's OpenDevice opens a handle to the device path. This stub opens nothing
            // and only sets the flag that IsOpen, Write and Read check.
            open = true;
        }

        public override void CloseDevice()
        {
            open = false;
        }

        public override bool Write(byte[] data)
        {
            if (!open || data.Length != HIDCommandMessage.ReportLength || data[0] != HIDCommandMessage.ReportId)
                return false;
            lock (received)
            {
                received.AddRange(data.Skip(1));
                HIDCommandMessage command = HIDCommandMessage.Parse(received);
                if (command != null)
                {
                    received.Clear();
                    Answer(command);
                }
            }
            return true;
        }

        public override HidDeviceData Read(int timeout)
        {
            byte[] report;
            if (!open)
                return new HidDeviceData(new byte[0], HidDeviceData.ReadStatus.NotConnected);
            if (replies.TryTake(out report, timeout))
                return new HidDeviceData(report, HidDeviceData.ReadStatus.Success);
            return new HidDeviceData(new byte[0], HidDeviceData.ReadStatus.WaitTimedOut);
        }

        /// <summary>
        /// Reports a microphone failure as the mixer does, unasked.
        /// </summary>
        public void ReportMicrophoneFailure(int input, bool hardware, bool serial)
        {
            micFailures[input * 2] = (byte)(hardware ? 1 : 0);
            micFailures[input * 2 + 1] = (byte)(serial ? 1 : 0);
            Reply(HIDCommandIDs.MicrophoneFailureEvent, (byte)input, micFailures[input * 2], micFailures[input * 2 + 1]);
        }

        private void Answer(HIDCommandMessage command)
        {
            if (productId == 3 ? AnswerNimble(command) : AnswerP306(command))
                return;
            string name = command.Command.ToString();
            switch (command.Command)
            {
                case HIDCommandIDs.GetFirmwareVersion:
                    Reply(command.Command, 0, 0, FirmwareVersion[0], FirmwareVersion[1], FirmwareVersion[2], 0, 1, 0, 0);
                    return;
                case HIDCommandIDs.GetUpgradeStatus:
                    Reply(command.Command, 0, StatusFollowedBy(new byte[6]));
                    return;
                case HIDCommandIDs.GetProfile:
                    Reply(command.Command, 0, profile);
                    return;
                case HIDCommandIDs.SetProfile:
                    int length = (command.Parameters[0] << 8) | command.Parameters[1];
                    if (length != command.Data.Length || length != profileSize)
                        Error(command, SuccessCodes.INVALID_PROFILE_SIZE);
                    else if (!ChecksumValid(command.Data))
                        Error(command, SuccessCodes.INVALID_CHECKSUM);
                    else
                    {
                        profile = command.Data;
                        Reply(command.Command, 0, profile[0], profile[1], profile[2]);
                    }
                    return;
                case HIDCommandIDs.GetMicrophoneFailuresStatus:
                    Reply(command.Command, 0, micFailures);
                    return;
                case HIDCommandIDs.Save:
                    SavedSlot = command.Parameters[0];
                    Reply(command.Command, command.Parameters[0], (byte)SuccessCodes.Success);
                    return;
                case HIDCommandIDs.EnableDemoMode:
                    if (command.Data.Length != 1 || command.Data[0] > 1)
                    {
                        Error(command, SuccessCodes.INVALID_PARAMETER);
                        return;
                    }
                    DemoMode = command.Data[0] == 1;
                    Reply(command.Command, 0, command.Data);
                    return;
            }
            if (!Enum.IsDefined(typeof(HIDCommandIDs), command.Command) || !(name.StartsWith("Set") || name.StartsWith("Get")))
            {
                Error(command, SuccessCodes.INVALID_COMMAND);
                return;
            }
            int key = Key(name.Substring(3), command.Parameters);
            byte[] data;
            lock (settings)
            {
                if (name.StartsWith("Set"))
                {
                    if (command.Data.Length == 0)
                    {
                        Error(command, SuccessCodes.INVALID_PARAMETER);
                        return;
                    }
                    data = settings[key] = command.Data;
                }
                else if (!settings.TryGetValue(key, out data))
                {
                    data = new byte[1];
                }
            }
            Send(command.Command, command.Parameters, data);
        }

        /// <summary>
        /// The P306 keeps its filters, output and headphone mixing, LED brightness and advanced
        /// settings in its profile, so these commands read and write the profile, laid out as
        /// P306DataStructure. An input or output it does not have gets a CommandError reply.
        /// </summary>
        private bool AnswerP306(HIDCommandMessage command)
        {
            bool set = command.Command.ToString().StartsWith("Set");
            if (set && command.Data.Length == 0)
                return false;
            P306DataStructure data = P306DataStructure.LoadBytes(profile);
            int first = command.Parameters[0], second = command.Parameters[1];
            byte value = set ? command.Data[0] : (byte)0;
            bool input = first < data.AudioInputs.Length, output = first < data.AudioOutputs.Length;
            switch (command.Command)
            {
                case HIDCommandIDs.SetHPF:
                case HIDCommandIDs.GetHPF:
                    if (!input) return Refuse(command);
                    if (set) data.AudioInputs[first].HPF = (HighPassFilterValues)value;
                    value = (byte)data.AudioInputs[first].HPF;
                    break;
                case HIDCommandIDs.SetLPF:
                case HIDCommandIDs.GetLPF:
                    if (!input) return Refuse(command);
                    if (set) data.AudioInputs[first].LPF = (LowPassFilterValues)value;
                    value = (byte)data.AudioInputs[first].LPF;
                    break;
                case HIDCommandIDs.SetOutputAttenuation:
                    if (!output) return Refuse(command);
                    data.AudioOutputs[first].OutputAttenuation = value;
                    break;
                case HIDCommandIDs.SetInputOutputEnable:
                    if (!output || second >= data.AudioInputs.Length) return Refuse(command);
                    data.AudioOutputs[first].AudioInputEnables[second] = value;
                    break;
                case HIDCommandIDs.SetInputOutputAttenuation:
                    if (!output || second >= data.AudioInputs.Length) return Refuse(command);
                    data.AudioOutputs[first].AudioInputAttenuations[second] = value;
                    break;
                case HIDCommandIDs.SetUSBInputOutputEnable:
                    if (!output || second > 1) return Refuse(command);
                    if (second == 0) data.AudioOutputs[first].USBChannelLMixEnable = value;
                    else data.AudioOutputs[first].USBChannelRMixEnable = value;
                    break;
                case HIDCommandIDs.SetUSBInputHeadphonesEnable:
                    if (first > 1) return Refuse(command);
                    if (first == 0) data.Headphones.USBChannelLMixEnable = value;
                    else data.Headphones.USBChannelRMixEnable = value;
                    break;
                case HIDCommandIDs.SetFrontPanelLEDBrightness:
                    data.FrontPanelLEDBrightness = value;
                    break;
                case HIDCommandIDs.SetCommonModeRejection:
                    data.Advanced.CommonModeRejection = value;
                    break;
                case HIDCommandIDs.SetMicrophoneActivationLevel:
                    data.Advanced.MicrophoneActivationLevel = value;
                    break;
                default:
                    return false;
            }
            if (set)
                profile = P306DataStructure.GetBytes(data);
            Send(command.Command, command.Parameters, new[] { value });
            return true;
        }

        private bool Refuse(HIDCommandMessage command)
        {
            Error(command, SuccessCodes.INVALID_PARAMETER);
            return true;
        }

        /// <summary>
        /// The Nimble keeps its input, microphone, LED and buzzer settings in its profile, so
        /// these commands read and write the profile bytes, laid out as NimbleDataStructure.
        /// </summary>
        private bool AnswerNimble(HIDCommandMessage command)
        {
            const int ledsAt = 3 + 6 * 6 + 6 * 9, buzzerAt = ledsAt + 7 * 5 + 2;
            int inputAt = 3 + 6 * Math.Min((int)command.Parameters[0], 5);
            int micAt = 3 + 6 * 6 + 9 * Math.Min((int)command.Parameters[0], 5);
            bool set = command.Command.ToString().StartsWith("Set");
            if (set && command.Data.Length == 0)
                return false;
            byte value = set ? command.Data[0] : (byte)0;
            switch (command.Command)
            {
                case HIDCommandIDs.GetStatus:
                    Reply(command.Command, 0, StatusFollowedBy(Enumerable.Range(0, 6).Select(i => profile[3 + 6 * i + 2])));
                    return true;
                case HIDCommandIDs.SetInputEnable:
                case HIDCommandIDs.GetInputEnable:
                    if (set) profile[inputAt] = value;
                    Reply(command.Command, command.Parameters[0], profile[inputAt], profile[inputAt + 2], profile[inputAt + 3], profile[inputAt + 1]);
                    break;
                case HIDCommandIDs.SetInputType:
                case HIDCommandIDs.GetInputType:
                    if (set) profile[inputAt + 2] = value;
                    Reply(command.Command, command.Parameters[0], profile[inputAt + 2], profile[inputAt + 3], profile[inputAt + 1]);
                    break;
                case HIDCommandIDs.SetPreampGain:
                case HIDCommandIDs.GetPreampGain:
                    if (set) profile[inputAt + 3] = value;
                    Reply(command.Command, command.Parameters[0], profile[inputAt + 3], profile[inputAt + 1]);
                    break;
                case HIDCommandIDs.GetInputGain:
                    Reply(command.Command, command.Parameters[0], profile[inputAt + 1]);
                    break;
                case HIDCommandIDs.SetButtonAction:
                case HIDCommandIDs.GetButtonAction:
                    if (set) profile[micAt] = value;
                    Reply(command.Command, command.Parameters[0], profile[micAt]);
                    break;
                case HIDCommandIDs.SetIndicatorEnable:
                case HIDCommandIDs.GetIndicatorEnable:
                    if (!Enum.IsDefined(typeof(MicrophoneIndicatorIDs), command.Parameters[1])) return Refuse(command);
                    if (set) profile[micAt + 1 + command.Parameters[1]] = value;
                    Send(command.Command, command.Parameters, new[] { profile[micAt + 1 + command.Parameters[1]] });
                    break;
                case HIDCommandIDs.SetMicLEDPattern:
                case HIDCommandIDs.GetMicLEDPattern:
                    return Pattern(command, typeof(MicLEDPatternIDs), ledsAt + 5 * command.Parameters[0], 5);
                case HIDCommandIDs.SetBuzzerEnable:
                case HIDCommandIDs.GetBuzzerEnable:
                    if (set) profile[buzzerAt] = value;
                    Reply(command.Command, 0, profile[buzzerAt]);
                    break;
                case HIDCommandIDs.SetBuzzerPattern:
                case HIDCommandIDs.GetBuzzerPattern:
                    return Pattern(command, typeof(BuzzerPatternIDs), buzzerAt + 1 + 6 * command.Parameters[0], 6);
                default:
                    return false;
            }
            profile = NimbleDataStructure.GetBytes(NimbleDataStructure.LoadBytes(profile));
            return true;
        }

        /// <summary>
        /// A pattern of the kind the ID enum names, at its place in the profile.
        /// </summary>
        private bool Pattern(HIDCommandMessage command, Type ids, int at, int length)
        {
            if (!Enum.IsDefined(ids, command.Parameters[0]))
                return Refuse(command);
            if (command.Command.ToString().StartsWith("Set"))
            {
                if (command.Data.Length != length)
                    return Refuse(command);
                command.Data.CopyTo(profile, at);
                profile = NimbleDataStructure.GetBytes(NimbleDataStructure.LoadBytes(profile));
            }
            Reply(command.Command, command.Parameters[0], profile.Skip(at).Take(length).ToArray());
            return true;
        }

        private static int Key(string setting, byte[] parameters)
        {
            return (setting.GetHashCode() * 31 + parameters[0]) * 31 + parameters[1];
        }

        private bool ChecksumValid(byte[] data)
        {
            if (productId == 2)
                return P306DataStructure.IsCecksumValid(P306DataStructure.LoadBytes(data));
            return NimbleDataStructure.IsCecksumValid(NimbleDataStructure.LoadBytes(data));
        }

        /// <summary>
        /// A status reply: no upgrade, the firmware and profile versions, then a byte per input.
        /// </summary>
        private byte[] StatusFollowedBy(IEnumerable<byte> inputs)
        {
            return new byte[] { (byte)UpgradeStatus.None, 0, FirmwareVersion[0], FirmwareVersion[1], FirmwareVersion[2], profile[0], profile[1], profile[2] }.Concat(inputs).ToArray();
        }

        private void Error(HIDCommandMessage command, SuccessCodes code)
        {
            Reply(HIDCommandIDs.CommandError, (byte)command.Command, (byte)code);
        }

        private void Reply(HIDCommandIDs id, byte parameter, params byte[] data)
        {
            Send(id, new byte[] { parameter, 0 }, data);
        }

        private void Send(HIDCommandIDs id, byte[] parameters, byte[] data)
        {
            HIDCommandMessage reply = new HIDCommandMessage { Command = id, Parameters = parameters, Data = data };
            foreach (byte[] report in reply.GetReports())
                replies.Add(report);
        }
    }
}
