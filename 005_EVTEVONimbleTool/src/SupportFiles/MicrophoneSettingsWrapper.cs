/*
 * Exposes the settings of one audio input in a device profile. Each setter writes the profile and,
 * when the mixer is connected and the value changed, sends the value to the hardware on a
 * background task. The mixer addresses inputs by the profile's Position minus one. Changing the
 * input type raises the mandatedChange flag, which holds back preamp-gain sends until the mixer
 * answers through SetInputTypeReceived. That answer's gains are then copied into the profile.
 * Setting Dispose detaches the event handler.
 */
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.Mixers.Nimble;
using EVTEVO.NimbleTool.Models;
using System;
using System.Threading.Tasks;

namespace EVTEVO.NimbleTool.SupportFiles
{
    /// <summary>
    /// Abstract settings surface for one microphone input; Dispose is a property whose setter ends
    /// the object's event subscription.
    /// </summary>
    public abstract class MicrophoneSettingsWrapper
    {
        public abstract bool IsEnabled { get; set; }

        public abstract int Position { get; set; }

        public abstract AudioInputTypes InputType { get; set; }

        public abstract NimbleMicActions ButtonAction { get; set; }

        public abstract NimblePreampGains PreAmpSetting { get; set; }

        public abstract bool ShowRecordStatus { get; set; }

        public abstract bool Dispose { get; set; }
    }

    public class MicrophoneSettingsSource : MicrophoneSettingsWrapper
    {
        #region Private Members 

        /// <summary>
        /// position indexes AudioInputs and is fixed, unlike the input's own Position property,
        /// which is the value sent to the mixer.
        /// </summary>
        AudioDevice device;
        int position;
        bool mandatedChange;

        #endregion

        public MicrophoneSettingsSource(AudioDevice _device, int _position)
        {
            device = _device;
            position = _position;

            // device.Mixer must be non-null here, and this subscription keeps the object reachable
            // from the mixer until Dispose is set.
            device.Mixer.SetInputTypeReceived += Mixer_SetInputTypeReceived;
        }

        #region Public Propeties
        public override bool IsEnabled
        {
            get
            {
                return device.Profile.AudioInputs[position].IsEnabled;
            }
            set
            {
                device.Profile.AudioInputs[position].IsEnabled = value;
                // Unlike the other setters, this one sends the value to the mixer even when it is
                // unchanged.
                SetEnable(value);
            }
        }

        public override int Position
        {
            get
            {
                return device.Profile.AudioInputs[position].Position;
            }
            set
            {
                // Only the profile is updated; later mixer calls read this new Position when they
                // run.
                device.Profile.AudioInputs[position].Position = value;
            }
        }

        public override AudioInputTypes InputType
        {
            get
            {
                return device.Profile.AudioInputs[position].Type;
            }
            set
            {
                if (device.Profile.AudioInputs[position].Type != value)
                {
                    device.Profile.AudioInputs[position].Type = value;
                    // The flag is set before SetMicType, so a preamp gain arriving before the
                    // mixer's type response is not sent back to the mixer.
                    mandatedChange = device.Mixer != null && device.Mixer.IsConnected;
                    SetMicType(value);
                }
            }
        }

        public override NimbleMicActions ButtonAction
        {
            get
            {
                return device.Profile.AudioInputs[position].MicrophoneInfo.MicrophoneAction;
            }
            set
            {
                if (device.Profile.AudioInputs[position].MicrophoneInfo.MicrophoneAction != value)
                {
                    device.Profile.AudioInputs[position].MicrophoneInfo.MicrophoneAction = value;
                    SetButtonAction(value);
                }
            }
        }

        public override NimblePreampGains PreAmpSetting
        {
            get
            {
                return device.Profile.AudioInputs[position].PreampGain;
            }
            set
            {
                if (device.Profile.AudioInputs[position].PreampGain != value)
                {
                    device.Profile.AudioInputs[position].PreampGain = value;
                    SetPreAmpGain(value);
                }
            }
        }

        public override bool ShowRecordStatus
        {
            get
            {
                return device.Profile.AudioInputs[position].MicrophoneInfo.RecordIndicatorEnabled;
            }
            set
            {
                if (device.Profile.AudioInputs[position].MicrophoneInfo.RecordIndicatorEnabled != value)
                {
                    device.Profile.AudioInputs[position].MicrophoneInfo.RecordIndicatorEnabled = value;
                    SetShowRecordStatus(value);
                }
            }
        }

        #endregion

        #region Private Methods

        private void SetEnable(bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
            {
                // Task.Run is not awaited, and Position is read when the task runs; Position 3
                // addresses mixer input 2.
                Task.Run(() => device.Mixer.SetInputEnable(device.Profile.AudioInputs[position].Position - 1, value));
            }
        }

        private void SetMicType(AudioInputTypes value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
            {
                Task.Run(() => device.Mixer.SetInputType(device.Profile.AudioInputs[position].Position - 1, value));
            }
        }

        private void SetButtonAction(NimbleMicActions value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
            {
                Task.Run(() => device.Mixer.SetButtonAction(device.Profile.AudioInputs[position].Position - 1, value));
            }
        }

        private void SetPreAmpGain(NimblePreampGains value)
        {
            // Preamp sends are skipped while a type change is waiting on the mixer's response.
            if (device.Mixer != null && device.Mixer.IsConnected && !mandatedChange)
            {
                Task.Run(() => device.Mixer.SetInputPreampGain(device.Profile.AudioInputs[position].Position - 1, value));
            }
        }

        private void SetShowRecordStatus(bool value)
        {
            if (device.Mixer != null && device.Mixer.IsConnected)
            {
                Task.Run(() => device.Mixer.SetIndicatorEnable(device.Profile.AudioInputs[position].Position - 1, MicrophoneIndicatorIDs.CombinedIndicator, value));
            }
        }

        /// <summary>
        /// Ignores responses for other inputs, where e.Input is not Position - 1.
        /// </summary>
        private void Mixer_SetInputTypeReceived(object sender, NimbleInputTypeResponseReceivedArgs e)
        {
            if (e.Input == (device.Profile.AudioInputs[position].Position - 1))
            {
                // Because mandatedChange is still true here, setting PreAmpSetting stores the
                // mixer's own gain without echoing it back. Clearing the flag afterwards lets
                // later user changes through.
                PreAmpSetting = e.PreAmpGain;
                device.Profile.AudioInputs[position].Gain = e.Gain;
                mandatedChange = false;
            }
        }
        #endregion

        /// <summary>
        /// The getter always returns false, and setting any value, true or false, unsubscribes;
        /// device.Mixer must still be non-null.
        /// </summary>
        public override bool Dispose
        {
            get
            {
                return false;
            }

            set
            {
                device.Mixer.SetInputTypeReceived -= Mixer_SetInputTypeReceived;
            }
        }
    }
}
