/*
 * Wraps a microphone's stored settings struct. It maps the pickup pattern and action enums to
 * bytes and turns the indicator-enable byte array into booleans. Each single indicator property
 * reads one fixed slot from 0 to 8, in the same slot order used by the pattern list in
 * P412MicrophoneColors. GetStruct returns the struct to internal callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public class P412MicrophoneSettings
    {
        P412MicrophoneSettingsStruct mStruct;

        public PickupPatterns PickupPattern
        {
            get { return (PickupPatterns)mStruct.PickupPattern; }
            set { mStruct.PickupPattern = (byte)value; }
        }

        public MicActions Action
        {
            get { return (MicActions)mStruct.Action; }
            set { mStruct.Action = (byte)value; }
        }

        public int StopHoldTime
        {
            get { return mStruct.StopHoldTime; }
            set
            {
                // Only 1, 2 or 3 are stored. A value such as 0 or 4 leaves the previous byte in
                // place.
                if ((1 <= value) && (value <= 3))
                {
                    mStruct.StopHoldTime = (byte)value;
                }
            }
        }

        /// <summary>
        /// A slot reads true only when its byte is exactly 1, so a stored 2 reads false. The
        /// setters always write 0 or 1.
        /// </summary>
        public bool RecordIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[0] == 1; }
            set { mStruct.IndicatorEnable[0] = value ? (byte)1 : (byte)0; }
        }

        public bool MuteIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[1] == 1; }
            set { mStruct.IndicatorEnable[1] = value ? (byte)1 : (byte)0; }
        }

        public bool TalkIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[2] == 1; }
            set { mStruct.IndicatorEnable[2] = value ? (byte)1 : (byte)0; }
        }

        public bool DisconnectedIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[3] == 1; }
            set { mStruct.IndicatorEnable[3] = value ? (byte)1 : (byte)0; }
        }

        public bool PrivateIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[4] == 1; }
            set { mStruct.IndicatorEnable[4] = value ? (byte)1 : (byte)0; }
        }

        public bool DemoIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[5] == 1; }
            set { mStruct.IndicatorEnable[5] = value ? (byte)1 : (byte)0; }
        }

        public bool NotifyIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[6] == 1; }
            set { mStruct.IndicatorEnable[6] = value ? (byte)1 : (byte)0; }
        }

        public bool DisableIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[7] == 1; }
            set { mStruct.IndicatorEnable[7] = value ? (byte)1 : (byte)0; }
        }

        public bool GlobalMuteIndicatorEnable
        {
            get { return mStruct.IndicatorEnable[8] == 1; }
            set { mStruct.IndicatorEnable[8] = value ? (byte)1 : (byte)0; }
        }

        /// <summary>
        /// The getter builds a fresh list, so changing that list has no effect until it is assigned
        /// back. The setter replaces the array with one of the list's length, and the single-slot
        /// properties above expect it to keep at least nine entries.
        /// </summary>
        public List<bool> IndicatorEnables
        {
            get { return mStruct.IndicatorEnable.Select(b => b == 1).ToList(); }
            set { mStruct.IndicatorEnable = value.Select(b => b ? (byte)1 : (byte)0).ToArray(); }
        }

        internal P412MicrophoneSettings(P412MicrophoneSettingsStruct theStruct)
        {
            mStruct = theStruct;

        }

        public P412MicrophoneSettings()
            : this(P412MicrophoneSettingsStruct.GetDefault())
        {
        }

        /// <summary>
        /// Returns a copy of the struct, but the indicator array inside it is shared by reference.
        /// Later per-slot property sets therefore still show in the returned struct's array.
        /// </summary>
        internal P412MicrophoneSettingsStruct GetStruct()
        {
            return mStruct;
        }
    }
}
