/*
 * Holds a P306 profile as editable objects: versions, input and output lists, headphone, advanced,
 * colour and brightness settings. ConvertToDataStructure flattens it into the fixed
 * P306DataStructure layout that SetProfile serialises. That layout has exactly six input slots and
 * four output slots, with defaults filling any slots the lists do not cover. GetDefaultProfile
 * goes the other way, translating the structure's default into this model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.P306
{
    [Serializable]
    public class P306Profile
    {
        int profileVersionMajor;
        int profileVersionMinor;
        int profileVersionRevision;
        List<AudioInput> audioInputs;
        List<AudioOutput> audioOutputs;
        Headphone headphoneOutput;
        Advanced advancedConfiguration;
        byte checksum;
        MicrophoneColorSettings micColors;
        int frontPanelLEDBrightness;
        /// <summary>
        /// The lists and sub-objects are created empty, so ConvertToDataStructure can run at once
        /// and fills every slot with defaults. Brightness stays 0 here and becomes 1 when
        /// converted.
        /// </summary>
        public P306Profile()
        {
            audioInputs = new List<AudioInput>();
            audioOutputs = new List<AudioOutput>();
            headphoneOutput = new Headphone();
            advancedConfiguration = new Advanced();
            micColors = new MicrophoneColorSettings();
        }

        /// <summary>
        /// The given lists and objects are stored by reference, not copied, so later changes to
        /// them show up in this profile. Checksum and brightness keep their zero defaults.
        /// </summary>
        public P306Profile(int _profileVersionMajor, int _profileVersionMinor, int _profileVersionRevision,
                           List<AudioInput> _audioInputs, List<AudioOutput> _audioOutputs, Headphone _headphoneOutput, Advanced _advancedConfiguration, MicrophoneColorSettings _microphoneColors)
        {
            profileVersionMajor = _profileVersionMajor;
            profileVersionMinor = _profileVersionMinor;
            profileVersionRevision = _profileVersionRevision;
            audioInputs = _audioInputs;
            audioOutputs = _audioOutputs;
            headphoneOutput = _headphoneOutput;
            advancedConfiguration = _advancedConfiguration;
            micColors = _microphoneColors;
        }

        public int ProfileFormatVersionMajor
        {
            get { return profileVersionMajor; }
            set { profileVersionMajor = value; }
        }
        public int ProfileFormatVersionMinor
        {
            get { return profileVersionMinor; }
            set { profileVersionMinor = value; }  
        }
        public int ProfileFormatVersionRevision
        {
            get { return profileVersionRevision; }
            set { profileVersionRevision = value; }  
        }
        /// <summary>
        /// Converting reads this list, so it must not be set to null; a null list would fail at the
        /// Count check.
        /// </summary>
        public List<AudioInput> AudioInputs
        {
            set { audioInputs = value; }
            get { return audioInputs; }
        }
        public List<AudioOutput> AudioOutputs
        {
            set { audioOutputs = value; }
            get { return audioOutputs; }
        }
        public Headphone HeadphoneOutput
        {
            set { headphoneOutput = value; }
            get { return headphoneOutput; }  
        }
        public Advanced AdvancedConfiguration
        {
            get { return advancedConfiguration; }
            set { advancedConfiguration = value; }  
        }
        public byte Checksum
        {
            get { return checksum; }
            set { checksum = value;}
        }
        public MicrophoneColorSettings MicrophoneColors
        {
            get { return micColors; }
            set { micColors = value; }
        }

        /// <summary>
        /// The setter clamps into 1 to 100; for example, 0 becomes 1 and 250 becomes 100.
        /// </summary>
        public int FrontPanelLEDBrightness
        {
            get
            {
                return frontPanelLEDBrightness;
            }
            set
            {
                if (value > 0 && value < 101)
                {
                    frontPanelLEDBrightness = value;
                }
                else
                {
                    if (value < 1)
                    {
                        frontPanelLEDBrightness = 1;
                    }
                    else
                    {
                        frontPanelLEDBrightness = 100;
                    }
                }
            }
        }

        public static P306Profile GetDefaultProfile()
        {
            return P306DataStructure.TranslateToProfile(P306DataStructure.GetDefaultProfile());
        }

        /// <summary>
        /// Only the low 8 bits of each version number survive the byte casts.
        /// </summary>
        public P306DataStructure ConvertToDataStructure()
        {
            P306DataStructure dataStructure = new P306DataStructure();
            dataStructure.ProfileFormatVersionMajor = (byte)profileVersionMajor;
            dataStructure.ProfileFormatVersionMinor = (byte)profileVersionMinor;
            dataStructure.ProfileFormatVersionRevision = (byte)profileVersionRevision;
            dataStructure.Headphones = headphoneOutput.ConvertToDataStructure();
            dataStructure.Advanced = advancedConfiguration.ConvertToDataStructure();
            dataStructure.Checksum = checksum;
            dataStructure.MicColorSettings = micColors.ConvertToDataStructure();

            // Clamps again, because the constructors can leave the field at 0 without passing
            // through the property.
            if (frontPanelLEDBrightness > 0 && frontPanelLEDBrightness < 101)
            {
                dataStructure.FrontPanelLEDBrightness = (byte)frontPanelLEDBrightness;
            }
            else
            {
                if (frontPanelLEDBrightness < 1)
                {
                    dataStructure.FrontPanelLEDBrightness = 1;
                }
                if (frontPanelLEDBrightness > 100)
                {
                    dataStructure.FrontPanelLEDBrightness = 100;
                }
            }

            // The fixed marker 0x55 is written on every conversion, whatever the profile holds.
            dataStructure.validation55 = 0x55;

            dataStructure.AudioInputs = new AudioInputSettings[6];
            dataStructure.MicSettings = new MicrophoneSettings[6];
            // With four inputs, for example, slots 0 to 3 are converted and slots 4 and 5 get
            // defaults. Inputs beyond the sixth are never written.
            for (int i = 0; i < dataStructure.AudioInputs.Length; i++)
            {
                if (audioInputs.Count <= i)
                {
                    dataStructure.AudioInputs[i] = AudioInputSettings.GetDefaultObject();
                    dataStructure.MicSettings[i] = MicrophoneSettings.GetDefaultObject();
                }
                else
                {
                    // Each input fills both its input settings and its microphone settings at the
                    // same index.
                    audioInputs[i].ConvertToDataStructures(out dataStructure.AudioInputs[i], out dataStructure.MicSettings[i]);
                }
            }

            dataStructure.AudioOutputs = new AudioOutputsSettings[4];
            // Works like the input loop, but with four output slots.
            for (int i = 0; i < dataStructure.AudioOutputs.Length; i++)
            {
                if (audioOutputs.Count <= i)
                {
                    dataStructure.AudioOutputs[i] = AudioOutputsSettings.GetDefaultObject();
                }
                else
                {
                    dataStructure.AudioOutputs[i] = audioOutputs[i].ConvertToDataStructure();
                }
            }
            return dataStructure;
        }
    }
}
