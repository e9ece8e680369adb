using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace EVTEVO.Mixers.P412
{
    #region Profile

    [Serializable]
    public class P412Profile
    {
        private P412ProfileStruct_412 mProfile; /// Binary representation of this profile, for temporary use
        /// General Settings
        private P412SystemSettings mSystem;   /// Represents the System Settings
        private P412PCReports mReports;   /// Represents the PC Report/Query Settings
        /// Audio Input
        private List<P412AudioInputs> mAudioIn;   /// 12 Audio Input Settings (0 to 11)
        private List<P412MicrophoneSettings> mMics;   /// 12 Microphone Settings (0 to 11)
        private P412MicrophoneColors mColors; /// Represents the Microphone Color Settings
        /// Audio Output
        private List<P412AudioOutputs> mAudioOut; /// 12 Audio Output Settings (0 to 11)

        /// Conference
        private P412ConferenceConfiguration mConference;  /// Represents the Conference Settings
        /// Record/Playback
        private P412RecordConfiguration mRecord;  /// Represents the Recording Settings
        /// Backup
        private P412BackupConfiguration mBackup;  /// Represents the File Backup Setting
        /// External Control
        private P412ExternalControl mExternal;    /// Represents the External Control Settings
        /// External Video
        private P412ExternalVideo mExtVideo;  /// represents the External Video settings;
        /// Video In
        private List<P412VideoInputs> mVideoIn;   /// 12 Video Input Settings (0 to 11)
        /// Video Out
        private List<P412VideoOutputs> mVideoOut; /// 12 Video Output settings (0 to 11);
        /// Advanced V2
        private P412AdvancedAudioConfiguration mAdvancedAudio;    /// Represents the Advanced settings (V2)
        private P412AdvancedVideoConfiguration mAdvancedVideo;    /// Represents the Advanced settings (V2)

        private P412FrontPanelLED mFrontLEDS;    /// Represents the Front Panel LEDs color

        /// Version of this Profile
        public Version ProfileVersion {
            // Each get returns a new copy, so setting Major on the returned value does not change
            // the profile; assign a whole Version instead. The setter writes into the existing
            // array, which must already hold three bytes.
            get { return new Version { Major = mProfile.ProfileVersion[0], Minor = mProfile.ProfileVersion[1], Revision = mProfile.ProfileVersion[2] }; }
            set { mProfile.ProfileVersion[0] = value.Major; mProfile.ProfileVersion[1] = value.Minor; mProfile.ProfileVersion[2] = value.Revision; }
        }
        [XmlIgnore]
        public byte ProfileVersionMinor { get { return mProfile.ProfileVersion[1]; } set { mProfile.ProfileVersion[1] = value; } }
        [XmlIgnore]
        public byte ProfileRevision { get { return mProfile.ProfileVersion[2]; } set { mProfile.ProfileVersion[2] = value; } }
        /// Licence ID (no version informatin like P412, P412+, ectonly)
        public byte LicenseID { get { return mProfile.LicenseID; } set { mProfile.LicenseID = value; } }
        /// <summary>
        /// Only license ID 1 counts as enabled; any other value, including 0, reads as false.
        /// </summary>
        public bool P412PlusEnabled { get { return mProfile.LicenseID == 1; } }
        /// Audio Inputs and Outputs Enabled
        public bool[] AudioInputEnables {
            // Any nonzero byte is taken as enabled when reading, whereas the index setters below
            // always write 1 or 0.
            get { return PUV.ConvertByteToBool(mProfile.AudioInputsEnable); }
            // The array is created only when it is empty, so a non-empty array keeps its existing
            // length and any flags the given value does not cover.
            set { if (mProfile.AudioInputsEnable.Length == 0) { mProfile.AudioInputsEnable = new byte[12]; } PUV.ConvertBoolToByte(value, mProfile.AudioInputsEnable); }
        }
        public bool[] AudioOutputEnables {
            get { return PUV.ConvertByteToBool(mProfile.AudioOutputsEnable); }
            set { if (mProfile.AudioOutputsEnable.Length == 0) { mProfile.AudioOutputsEnable = new byte[12]; } PUV.ConvertBoolToByte(value, mProfile.AudioOutputsEnable); }
        }
        /// Video Inputs and Outputs Enabled
        public bool VideoDevelopmentEnable { get { return mProfile.VideoDevelopmentEnable == 1; } set { mProfile.VideoDevelopmentEnable = value ? (byte)1 : (byte)0; } }
        public bool[] VideoInputEnables {
            get { return PUV.ConvertByteToBool(mProfile.VideoInputsEnable); }
            set { if (mProfile.VideoInputsEnable.Length == 0) { mProfile.VideoInputsEnable = new byte[12]; } PUV.ConvertBoolToByte(value, mProfile.VideoInputsEnable); }
        }
        public bool[] VideoOutputEnables {
            get { return PUV.ConvertByteToBool(mProfile.VideoOutputsEnable); }
            set { if (mProfile.VideoOutputsEnable.Length == 0) { mProfile.VideoOutputsEnable = new byte[12]; } PUV.ConvertBoolToByte(value, mProfile.VideoOutputsEnable); }
        }

        /// Main Sections
        public P412SystemSettings System { get { return mSystem; } set { mSystem = value; } }
        public P412PCReports Reports { get { return mReports; } set { mReports = value; } }
        public List<P412AudioInputs> AudioIn { get { return mAudioIn; } set { mAudioIn = value; } }
        public List<P412MicrophoneSettings> Mics { get { return mMics; } set { mMics = value; } }
        public P412MicrophoneColors Colors { get { return mColors; } set { mColors = value; } }
        public List<P412AudioOutputs> AudioOut { get { return mAudioOut; } set { mAudioOut = value; } }
        public P412ConferenceConfiguration Conference { get { return mConference; } set { mConference = value; } }
        public P412RecordConfiguration Record { get { return mRecord; } set { mRecord = value; } }
        public P412BackupConfiguration Backup { get { return mBackup; } set { mBackup = value; } }
        public P412ExternalControl External { get { return mExternal; } set { mExternal = value; } }
        public P412ExternalVideo ExtVideo { get { return mExtVideo; } set { mExtVideo = value; } }
        public List<P412VideoInputs> VideoIn { get { return mVideoIn; } set { mVideoIn = value; } }
        public List<P412VideoOutputs> VideoOut { get { return mVideoOut; } set { mVideoOut = value; } }
        public P412AdvancedAudioConfiguration AdvancedAudio { get { return mAdvancedAudio; } set { mAdvancedAudio = value; } }
        public P412AdvancedVideoConfiguration AdvancedVideo { get { return mAdvancedVideo; } set { mAdvancedVideo = value; } }
        public P412FrontPanelLED FrontLEDS { get { return mFrontLEDS; } set { mFrontLEDS = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="P412Profile"/> class.
        /// </summary>
        /// <param name="forceEmpty">Whether the channel lists stay empty.</param>
        public P412Profile(bool forceEmpty = false)
            : this(P412ProfileStruct_412.GetDefault(), forceEmpty)
        { 
        }
        public P412Profile(byte[] profileBytes, bool forceEmpty = false)
            : this(P412ProfileStruct_412.GetStruct(profileBytes), forceEmpty)
        {
        }
        /// <summary>
        /// The struct is kept so that the license, version and enable arrays, which have no section
        /// object of their own, can be read and written through it later. With forceEmpty the five
        /// channel lists are left empty and must be filled to 12 before GetStruct is called.
        /// </summary>
        internal P412Profile(P412ProfileStruct_412 theProfile, bool forceEmpty = false)
        {
            /// Set Backup of Profile
            mProfile = theProfile;

            /// General Settings
            mSystem = new P412SystemSettings(mProfile.System);
            mReports = new P412PCReports(mProfile.PCExt_Reports);

            /// Audio Input (0 to 11)
            mAudioIn = new List<P412AudioInputs>();
            if (!forceEmpty)
            {
                for (int i = 0; i < 12; i++)
                    mAudioIn.Add(new P412AudioInputs(mProfile.AudioIn[i]));
            }

            /// Microphone (0 to 11)
            mMics = new List<P412MicrophoneSettings>();
            if (!forceEmpty)
            {
                for (int i = 0; i < 12; i++)
                    mMics.Add(new P412MicrophoneSettings(mProfile.Mics[i]));
            }

            mColors = new P412MicrophoneColors(mProfile.Colors);

            /// Audio Output (0 to 11)
            mAudioOut = new List<P412AudioOutputs>();
            if (!forceEmpty)
            {
                for (int i = 0; i < 12; i++)
                    mAudioOut.Add(new P412AudioOutputs(mProfile.AudioOut[i]));
            }

            ///Conference 
            mConference = new P412ConferenceConfiguration(mProfile.Conference);
            /// Record
            mRecord = new P412RecordConfiguration(mProfile.Record);
            /// Backup
            mBackup = new P412BackupConfiguration(mProfile.Backup);
            /// External
            mExternal = new P412ExternalControl(mProfile.External);
            /// Ext Video
            mExtVideo = new P412ExternalVideo(mProfile.ExtVideo);

            /// Video In (0 to 11)
            mVideoIn = new List<P412VideoInputs>();
            if (!forceEmpty)
            {
                for (int i = 0; i < 12; i++)
                    mVideoIn.Add(new P412VideoInputs(mProfile.VideoIn[i]));
            }

            /// Video Out (0 to 11)
            mVideoOut = new List<P412VideoOutputs>();
            if (!forceEmpty)
            {
                for (int i = 0; i < 12; i++)
                    mVideoOut.Add(new P412VideoOutputs(mProfile.VideoOut[i]));
            }

            mAdvancedAudio = new P412AdvancedAudioConfiguration(mProfile.AdvancedAudio);
            mAdvancedVideo = new P412AdvancedVideoConfiguration(mProfile.AdvancedVideo);

            mFrontLEDS = new P412FrontPanelLED(mProfile.FrontLEDS);
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="P412Profile"/> class from being created.
        /// Required for deserialization
        /// </summary>
        private P412Profile()
            : this(P412ProfileStruct_412.GetDefault(), true)
        {
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            P412ProfileStruct_412 theStruct = this.GetStruct();

            // The header is filled only here, after GetStruct has zeroed it, so the size written
            // is that of the finished struct. The size is split little byte first; for example
            // 0x1A34 bytes gives Lower = 0x34 and Upper = 0x1A. Sizes above 0xFFFF lose their
            // upper bits.
            theStruct.HeaderProfileCommandID = 0x04;
            Int32 sizeOfStruct = Marshal.SizeOf(theStruct);
            theStruct.HeaderProfileSizeLower = (byte)(sizeOfStruct & 0xFF);
            theStruct.HeaderProfileSizeUpper = (byte)((sizeOfStruct >> 8) & 0xFF);

            return P412ProfileStruct_412.GetBytes(theStruct);
        }

        /// <summary>
        /// Rebuilds a fresh binary struct from the section objects rather than returning mProfile,
        /// so edits made through the section properties reach the output. The enable flags and
        /// license still come from mProfile, the only place they are kept.
        /// </summary>
        internal P412ProfileStruct_412 GetStruct()
        {
            P412ProfileStruct_412 output = new P412ProfileStruct_412();
            // Any failure here, such as a channel list with fewer than 12 entries (the case for a
            // profile built with forceEmpty and never filled), is shown in a message box and then
            // rethrown, so a partly filled struct is never returned.
            try
            {
                /// assemble output struct
                output = new P412ProfileStruct_412
                {
                    HeaderProfileCommandID = 0,
                    HeaderProfileSizeUpper = 0,
                    HeaderProfileSizeLower = 0,
                    Validation55 = 0x55,
                    ProfileVersion = this.ProfileVersion.ToBytes(),
                    LicenseID = mProfile.LicenseID,
                    AudioInputsEnable = new byte[12],
                    AudioOutputsEnable = new byte[12],
                    VideoDevelopmentEnable = mProfile.VideoDevelopmentEnable,
                    VideoInputsEnable = new byte[12],
                    VideoOutputsEnable = new byte[12],

                    /// General Settings
                    System = mSystem.GetStruct(),
                    PCExt_Reports = mReports.GetStruct(),

                    /// Audio Input
                    AudioIn = new P412AudioInputsStruct[12], /// 12 Audio Input Settings (0 to 11)
                    Mics = new P412MicrophoneSettingsStruct[12], /// 12 Microphone Settings (0 to 11)
                    Colors = mColors.GetStruct(),

                    /// Audio Output
                    AudioOut = new P412AudioOutputsStruct[12], /// 12 Audio Output Settings (0 to 11)

                    /// Conference
                    Conference = mConference.GetStruct(),
                    /// Record
                    Record = mRecord.GetStruct(),
                    /// Backup
                    Backup = mBackup.GetStruct(),
                    /// External
                    External = mExternal.GetStruct(),
                    /// External Video
                    ExtVideo = mExtVideo.GetStruct(),

                    /// Video In
                    VideoIn = new P412VideoInputsStruct[12], /// 12 Video Input Settings (0 to 11)

                    /// Video Out
                    VideoOut = new P412VideoOutputsStruct[12], /// 12 Video Output settings (0 to 11)

                    AdvancedAudio = mAdvancedAudio.GetStruct(),
                    AdvancedVideo = mAdvancedVideo.GetStruct(),
                    FrontLEDS = mFrontLEDS.GetStruct()
                };

                // Each channel list must hold at least 12 items; index i is read directly, so a
                // shorter list throws inside the try block above.
                for (int i = 0; i < 12; i++)
                {
                    output.AudioInputsEnable[i] = mProfile.AudioInputsEnable[i];
                    output.AudioOutputsEnable[i] = mProfile.AudioOutputsEnable[i];

                    output.AudioIn[i] = mAudioIn[i].GetStruct();
                    output.Mics[i] = mMics[i].GetStruct();
                    output.AudioOut[i] = mAudioOut[i].GetStruct();
                }

                for (int i = 0; i < 12; i++)
                {
                    output.VideoInputsEnable[i] = mProfile.VideoInputsEnable[i];
                    output.VideoOutputsEnable[i] = mProfile.VideoOutputsEnable[i];

                    output.VideoIn[i] = mVideoIn[i].GetStruct();
                    output.VideoOut[i] = mVideoOut[i].GetStruct();
                }
            }
            catch (Exception ex) { MessageBox.Show(new Form() { TopMost = true }, ex.ToString()); throw; }

            return output;
        }

        /// <summary>
        /// Get/Set if the analog Audio Input is Enabled or not
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool AudioInputEnable(int index) { return mProfile.AudioInputsEnable[index] != 0 ? true : false; }
        /// <summary>
        /// index must be 0 to 11 for the arrays created in GetStruct; other values throw from the
        /// array access.
        /// </summary>
        public void AudioInputEnable(int index, bool value) { mProfile.AudioInputsEnable[index] = (byte)(value ? 1 : 0); }
        /// <summary>
        /// Get/Set if the analog Audio Output is Enabled or not
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool AudioOutputEnable(int index) { return mProfile.AudioOutputsEnable[index] != 0 ? true : false; }
        public void AudioOutputEnable(int index, bool value) { mProfile.AudioOutputsEnable[index] = (byte)(value ? 1 : 0); }
        /// <summary>
        /// Get/Set if the analog VideoInput Output is Enabled or not
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool VideoInputsEnable(int index) { return mProfile.VideoInputsEnable[index] != 0 ? true : false; }
        public void VideoInputsEnable(int index, bool value) { mProfile.VideoInputsEnable[index] = (byte)(value ? 1 : 0); }
        /// <summary>
        /// Get/Set if the analog VideoOutput Output is Enabled or not
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool VideoOutputsEnable(int index) { return mProfile.VideoOutputsEnable[index] != 0 ? true : false; }
        public void VideoOutputsEnable(int index, bool value) { mProfile.VideoOutputsEnable[index] = (byte)(value ? 1 : 0); }

        /// <summary>
        /// Gets the default profile.
        /// </summary>
        /// <returns></returns>
        public static P412Profile GetDefault() { return new P412Profile(P412ProfileStruct_412.GetDefault()); }

        public static P412Profile FromBytes(byte[] data) { return new P412Profile(P412ProfileStruct_412.GetStruct(data)); }

        public static string GetNameString(byte[] data)
        {
            // Reverses GetNameBytes: the trailing zero bytes decode as '\0' characters and are
            // trimmed. A field that is all zero gives an empty string.
            return global::System.Text.Encoding.BigEndianUnicode.GetString(data).TrimEnd(new char[] { '\0' });
        }
        public static byte[] GetNameBytes(string name)
        {
            // Names are stored in a fixed 52-byte field as big-endian UTF-16, two bytes per
            // character, so at most 25 characters plus a terminating null fit (26 × 2 = 52).
            // Longer names are cut to 25 first. A 3-character name fills 8 bytes and the remaining
            // 44 stay zero.
            string temp = name.Length <= 25 ? name + "\0" : name.Remove(25) + "\0";
            byte[] temp1 = global::System.Text.Encoding.BigEndianUnicode.GetBytes(temp);
            byte[] temp2 = new byte[52];
            // temp1 is never longer than 52 bytes because of the 25-character cap above, so the
            // copy cannot overrun temp2. Unused tail bytes keep their zero value, which
            // GetNameString strips again.
            Array.Copy(temp1, temp2, temp1.Length);
            return temp2;
        }
    }

    /// <summary>
    /// Serialized in the order Major, Minor, Revision, which is the same order used for the three
    /// version bytes in the profile.
    /// </summary>
    public struct Version
    {
        public byte Major { get; set; }
        public byte Minor { get; set; }
        public byte Revision { get; set; }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", Major, Minor, Revision);
        }

        public byte[] ToBytes()
        {
            return new byte[] { Major, Minor, Revision };
        }
    }
    #endregion

    #region System Settings

    [Serializable]
    public class P412SystemSettings
    {
        private P412SystemSettingsStruct mStruct;  /// Binary representation of this profile, for temporary use

        /// <summary>
        /// Only a stored 1 reads as true; any other byte that comes in from the device reads as
        /// false.
        /// </summary>
        public bool GlobalMuteEnable { get { return mStruct.GlobalMuteEnable == 1 ? true : false; } set { mStruct.GlobalMuteEnable = value ? (byte)1 : (byte)0; } }
        public bool VideoLockEnable { get { return mStruct.VideoLockEnable == 1; } set { mStruct.VideoLockEnable = value ? (byte)1 : (byte)0; } }
        /// <summary>
        /// Values outside 0 to 5 are ignored silently, with no exception, and the previous period
        /// is kept.
        /// </summary>
        public int KeepAlivePeriod { get { return mStruct.KeepAlivePeriod; } set { if (0 <= value && value <= 5) { mStruct.KeepAlivePeriod = (byte)value; } } }

        internal P412SystemSettings(P412SystemSettingsStruct theStruct)
        {
            mStruct = theStruct;
        }
        public P412SystemSettings()
            : this(P412SystemSettingsStruct.GetDefault())
        {
        }

        /// <summary>
        /// The struct is a value type, so the caller gets a copy and changes to it do not affect
        /// this object.
        /// </summary>
        internal P412SystemSettingsStruct GetStruct() { return mStruct; }
    }

    #endregion
}
