/*
 * Presents the external video switching settings. The scalar flags map straight onto a byte
 * record. The per-output control flags and the switcher entries are copied into lists when the
 * object is built. Callers edit those lists, and GetStruct writes them back into the record before
 * returning it, so changes made through the lists reach the record only when GetStruct is called.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    /// <summary>
    /// Represents P412 external video configuration.
    /// </summary>
    [Serializable]
    public class P412ExternalVideo
    {
        private P412ExternalVideoStruct mStruct;
        /// <summary>
        /// Built from the record's switcher entries in the constructor; GetStruct expects at least
        /// 10 items.
        /// </summary>
        private List<P412VideoSwitcher> mSwitchers;
        /// <summary>
        /// Holds one bool per byte of the record's output control array; GetStruct reads the first
        /// 12.
        /// </summary>
        private List<bool> mVideoOutputControl;

        public int ConfiguredVideoSwitchersAmount
        {
            get
            {
                return mStruct.ConfiguredVideoSwitchersAmount;
            }
            set
            {
                // Cast to byte without a range check, so 256 stores 0.
                mStruct.ConfiguredVideoSwitchersAmount = (byte)value;
            }
        }
        public int SwitcherID
        {
            get
            {
                return mStruct.SwitcherID;
            }
            set
            {
                mStruct.SwitcherID = (byte)value;
            }
        }
        public bool MultiviewOutputMode
        {
            get
            {
                return mStruct.MultiviewOutputMode == 1 ? true : false;
            }
            set
            {
                mStruct.MultiviewOutputMode = value ? (byte)1 : (byte)0;
            }
        }
        public bool ExtControlDirectSwitchingEnable
        {
            get
            {
                return mStruct.ExtControlDirectSwitchingEnable == 1 ? true : false;
            }
            set
            {
                mStruct.ExtControlDirectSwitchingEnable = value ? (byte)1 : (byte)0;
            }
        }
        public bool PCDirectSwitchingEnable
        {
            get
            {
                return mStruct.PCDirectSwitchingEnable == 1 ? true : false;
            }
            set
            {
                mStruct.PCDirectSwitchingEnable = value ? (byte)1 : (byte)0;
            }
        }
        public bool P412VideoSwitchingEnable
        {
            get
            {
                return mStruct.P412VideoSwitchingEnable == 1 ? true : false;
            }
            set
            {
                mStruct.P412VideoSwitchingEnable = (byte)(value ? 1 : 0);
            }
        }

        //12 video output control flags.
        public List<bool> VideoOutputControl
        {
            get { return mVideoOutputControl; }
            // Replacing the list swaps only the reference; nothing is copied into the record until
            // GetStruct runs.
            set { mVideoOutputControl = value; }
        }

        ///10 P412VideoSwitcher video switchers.
        public List<P412VideoSwitcher> Switchers
        {
            get { return mSwitchers; }
            set { mSwitchers = value; }
        }

        public P412VideoSwitcher SelectedSwitcher
        {
            // SwitcherID indexes the list directly, so an ID at or above the list count throws
            // ArgumentOutOfRangeException.
            get { return Switchers[SwitcherID]; }
        }

        internal P412ExternalVideo(P412ExternalVideoStruct theStruct)
        {
            mStruct = theStruct;

            mSwitchers = new List<P412VideoSwitcher>();
            mVideoOutputControl = new List<bool>();

            foreach (P412VideoSwitcherStruct vs in mStruct.Switcher)
            {
                mSwitchers.Add(new P412VideoSwitcher(vs));
            }
            foreach (byte b in mStruct.VideoOutputControl)
            {

                // Only a byte of exactly 1 becomes true; a byte of 2 reads as false.
                mVideoOutputControl.Add((b == 1) ? true : false);
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="P412ExternalVideo"/> class.
        /// </summary>
        public P412ExternalVideo()
            : this(P412ExternalVideoStruct.GetDefault())
        {
        }

        internal P412ExternalVideoStruct GetStruct()
        {
            // The fixed counts of 12 and 10 assume that the lists, whether built here or replaced
            // through the setters, hold at least that many items.
            for (int i = 0; i < 12; i++)
            {
                mStruct.VideoOutputControl[i] = (mVideoOutputControl[i] ? (byte)1 : (byte)0);
            }
            for (int i = 0; i < 10; i++)
            {
                // Each switcher entry is written back from that wrapper's own record.
                mStruct.Switcher[i] = Switchers[i].GetStruct();
            }
            return mStruct;
        }
    }
}
