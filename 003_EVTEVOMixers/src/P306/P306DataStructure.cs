using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EVTEVO.BitMangling;
using System.Runtime.InteropServices;
using EVTEVO.Mixers.HIDMixers;
using System.Diagnostics;
using System.IO;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// Profile as laid out on the device. Fields are packed with no padding and in declaration
    /// order, so the order and the array sizes set the byte layout and must match the device.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct P306DataStructure
    {
        public byte ProfileFormatVersionMajor;
        public byte ProfileFormatVersionMinor;
        public byte ProfileFormatVersionRevision;
        /// <summary>
        /// Exactly 6 inputs; an array of another length does not match this declared size when the
        /// struct is marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.Struct)]
        public AudioInputSettings[] AudioInputs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.Struct)]
        public MicrophoneSettings[] MicSettings;
        public ColorSettings MicColorSettings;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public AudioOutputsSettings[] AudioOutputs;
        public HeadphonesOutputSettings Headphones;
        public AdvancedSettings Advanced;
        public byte FrontPanelLEDBrightness;
        public byte Reserved1;
        public byte Reserved2;
        public byte validation55;
        /// <summary>
        /// Must stay the last field, because CalculateChecksum leaves out the final byte of the
        /// marshalled data.
        /// </summary>
        public byte Checksum;

        /// <summary>
        /// Gets a default profile data structure.
        /// </summary>
        /// <returns>A default profile data structure.</returns>
        public static P306DataStructure GetDefaultProfile()
        {
            // Builds the factory defaults. Checksum is left at 0 here and is only filled in by
            // GetBytes.
            P306DataStructure configData = new P306DataStructure();

            //Set the data structure to the format version.
            configData.ProfileFormatVersionMajor = 2;
            configData.ProfileFormatVersionMinor = 0;
            configData.ProfileFormatVersionRevision = 0;

            //The microphone inputs.
            AudioInputSettings[] micInputSettingsArray = new AudioInputSettings[6];
            for (int i = 0; i < 6; i++)
            {
                AudioInputSettings micInputSettings = AudioInputSettings.GetDefaultObject();
                // Each input gets the color whose enum value equals its index, so input 0 gets
                // color 0, input 1 gets color 1, and so on.
                micInputSettings.DefaultColor = (DefaultColors)(byte)i;
                micInputSettingsArray[i] = micInputSettings;
            }
            configData.AudioInputs = micInputSettingsArray;

            //The microphone settings.
            MicrophoneSettings[] micSettingsArray = new MicrophoneSettings[6];
            for (int i = 0; i < 6; i++)
            {
                micSettingsArray[i] = MicrophoneSettings.GetDefaultObject();
            }
            configData.MicSettings = micSettingsArray;


            //The microphone colors.
            configData.MicColorSettings = ColorSettings.GetDefaultObject();

            //The audio outputs.
            AudioOutputsSettings[] audioOutputArray = new AudioOutputsSettings[4];
            for (int i = 0; i < 4; i++)
            {
                AudioOutputsSettings settings = AudioOutputsSettings.GetDefaultObject();
                settings.EnableAudioDevelopment = (byte)((i < 2) ? 1 : 0);//Enabled for the first two outputs only.
                audioOutputArray[i] = settings;//Default audio output settings.
            }
            configData.AudioOutputs = audioOutputArray;

            //The headphones.
            configData.Headphones = HeadphonesOutputSettings.GetDefaultObject();

            //The global/advanced settings.
            configData.Advanced = AdvancedSettings.GetDefaultObject();

            //The front panel LED brightness.
            configData.FrontPanelLEDBrightness = 10;

            configData.Reserved1 = 0x00;
            configData.Reserved2 = 0x00;

            // Fixed 0x55 marker byte placed just before the checksum.
            configData.validation55 = 0x55;

            return configData;
        }

        /// <summary>
        /// Creates a data structure from a byte array. 
        /// </summary>
        /// <param name="configData">A byte array</param>
        /// <returns>An object.</returns>
        public static P306DataStructure LoadBytes(byte[] configData)
        {
            return DeMangleObject(configData);
        }

        /// <summary>
        /// Converts an raw data into a data structure.
        /// </summary>
        /// <param name="configData">The raw data.</param>
        /// <returns>An object</returns>
        public static P306DataStructure DeMangleObject(byte[] configData)
        {
            //A try block just in case anything goes wrong.
            try
            {
                // The array is passed by ref to the marshalling helper; its length is expected to
                // match the struct size.
                return (P306DataStructure)ObjectMangle.RawDataToObject(ref configData, typeof(P306DataStructure));
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                // The exception is logged and then rethrown to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Creates a byte array from the data structure. 
        /// </summary>
        /// <param name="configData">The configuration data struct.</param>
        /// <returns>A byte array.</returns>
        public static byte[] GetBytes(P306DataStructure configData)
        {

            // Before saving, each microphone's indicator flags are made to match its button
            // action. Any action other than the four listed is treated like a talk action.
            for (int i = 0; i < configData.MicSettings.Length; i++)
            {
                switch (configData.MicSettings[i].ButtonAction)
                {
                    case MicActions.PushToMute:
                    case MicActions.HoldToMute:
                        configData.MicSettings[i].MuteIndicatorEnable = 1;
                        configData.MicSettings[i].TalkIndicatorEnable = 0;
                        break;

                    case MicActions.PushToTalk:
                    case MicActions.HoldToTalk:
                        configData.MicSettings[i].MuteIndicatorEnable = 0;
                        configData.MicSettings[i].TalkIndicatorEnable = 1;
                        break;

                    default:
                        configData.MicSettings[i].MuteIndicatorEnable = 0;
                        configData.MicSettings[i].TalkIndicatorEnable = 1;
                        break;
                }
            }

            // The checksum has to be computed after the indicator flags are changed, because it
            // covers those bytes.
            configData.Checksum = CalculateChecksum(configData);

            return MangleObject(configData);
        }        

        /// <summary>
        /// Determines if the checksum in a data structure is valid.
        /// </summary>
        /// <param name="configData">The data structure to validate.</param>
        /// <returns>True if the checksum is valid. False if the checksum is invalid.</returns>
        public static bool IsCecksumValid(P306DataStructure configData)
        {
            // Recomputes the checksum over the marshalled data and compares it with the stored
            // byte.
            byte checksum = CalculateChecksum(configData);
            if (checksum != configData.Checksum)
            {
                return false;
            }
            return true;
        }        

        /// <summary>
        /// Calculates the checksum from a data structure. Leaves the checksum byte out of the calculation.
        /// </summary>
        /// <param name="configData">The data structure.</param>
        /// <returns>The checksum.</returns>
        public static byte CalculateChecksum(P306DataStructure configData)
        {
            //Calculates the checksum of the byte array.
            byte[] bytes = MangleObject(configData);
            RotatedChecksum checksum = new RotatedChecksum();
            // The loop stops one byte short of the end, so the stored checksum never feeds into
            // its own calculation. The order of bytes matters because the sum is rotated.
            for (int i = 0; i < bytes.Length - 1; i++)
                checksum.AddAndRotate(bytes[i]);
            return checksum.Checksum;
        }
                
        /// <summary>
        /// Converts the data structure into a raw data that can be sent to a device.
        /// </summary>
        /// <param name="configData">The data structure.</param>
        /// <returns>The raw data.</returns>
        public static byte[] MangleObject(P306DataStructure configData)
        {
            try
            {
                return ObjectMangle.ObjectToRawData(configData, typeof(P306DataStructure));
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
                throw e;
            }
        }

        /// <summary>
        /// Translates a profile object into a data structure. This functions makes
        /// it possible to convert the new, easier, friendlier profile object into
        /// the data structure before sending it to a device.
        /// </summary>
        /// <param name="profile">A profile object.</param>
        /// <returns>A data structure</returns>
        public static P306DataStructure TranslateFromProfile(P306Profile profile)
        {
            return profile.ConvertToDataStructure();
        }

        /// <summary>
        /// Translates a data structurte into a profile object. This function makes
        /// it possible to convert the data structure into a new profile object.
        /// </summary>
        /// <param name="configData">A data structure.</param>
        /// <returns>A profile object.</returns>
        public static P306Profile TranslateToProfile(P306DataStructure configData)
        {
            P306Profile profile = new P306Profile();
            // Inputs are paired by index with MicSettings, so both arrays must have at least as
            // many entries as AudioInputs.
            profile.ProfileFormatVersionMajor = configData.ProfileFormatVersionMajor;
            profile.ProfileFormatVersionMinor = configData.ProfileFormatVersionMinor;
            profile.ProfileFormatVersionRevision = configData.ProfileFormatVersionRevision;
            for (int i = 0; i < configData.AudioInputs.Length; i++)
            {
                AudioInput obj = configData.AudioInputs[i].ConvertToClass();
                // Positions are 1-based, so array index 0 becomes position 1.
                obj.Position = i + 1;
                obj.MicrophoneInfo = configData.MicSettings[i].ConvertToClass();
                profile.AudioInputs.Add(obj);
            }
            profile.MicrophoneColors = configData.MicColorSettings.ConvertToClass();
            for (int i = 0; i < configData.AudioOutputs.Length; i++)
            {
                profile.AudioOutputs.Add(configData.AudioOutputs[i].ConvertToClass());
            }
            profile.HeadphoneOutput = configData.Headphones.ConvertToClass();
            profile.AdvancedConfiguration = configData.Advanced.ConvertToClass();
            // The stored checksum is copied as it is, without being checked here.
            profile.Checksum = configData.Checksum;
            profile.FrontPanelLEDBrightness = configData.FrontPanelLEDBrightness;
            return profile;
        }


        /// <summary>
        /// Saves the mixer profile to a local binary file. There is a three byte header in the
        /// file. The first byte is the report ID 0x04. The next 2 bytes are the size of the
        /// data array, most significant byte first. The remaining data is the profile byte array.
        /// </summary>
        /// <param name="_FileName">The name of the file to save the profile to.</param>
        public bool SaveByteArrayToFile(string _FileName)
        {
            byte[] byteArray = GetBytes(this);
            byte[] saveDataArray = new byte[byteArray.Length + 3];
            // The length is converted to big-endian so that the most significant byte comes first.
            byte[] lengthBytes = BitConverter.GetBytes(byteArray.Length);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(lengthBytes);
            byte[] theBytes = lengthBytes;
            saveDataArray[0] = 0x04;
            if (theBytes.Length < 2)
            {
                saveDataArray[1] = 0x00;
                saveDataArray[2] = theBytes[4];
            }
            else
            {
                // Copies the lowest two bytes of the big-endian length, for example 0x00 0x00 0x01
                // 0x2C becomes 0x01 0x2C. A length over 65535 would lose its high bytes.
                Array.Copy(theBytes, 2, saveDataArray, 1, theBytes.Length - 2);
            }

            //This copy the bytes to the end of the array. 
            byteArray.CopyTo(saveDataArray, 3);

            //Saves the data to a file to the local machine.
            try
            {
                // FileMode.Create overwrites any existing file with the same name.
                FileStream fs = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
                fs.Write(saveDataArray, 0, saveDataArray.Length);
                fs.Close();
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Exception caught in process: {0}", ex.ToString());
                throw ex;
            }
        }


        /// <summary>
        /// Loads a binary file that contains a P306 Mixer Profile. The binary file.
        /// MUST BE BINARY!
        /// </summary>
        /// <param name="_FileName">The name (or path) to the file to be loaded.</param>
        public static bool LoadBytesFromFile(string _FileName, out P306DataStructure configData)
        {
            try
            {
                FileStream fs = new FileStream(_FileName, FileMode.Open, FileAccess.Read);
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                fs.Close();

                // Files shorter than 3 bytes give a negative size here and throw an exception. The
                // length in the header is not checked against the data.
                byte[] configDataArray = new byte[data.Length - 3];

                //Skip the header. Only copy the data from 3rd byte to the end.
                Array.Copy(data, 3, configDataArray, 0, configDataArray.Length);
                configData = LoadBytes(configDataArray); ;
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Exception caught in process: {0}", ex.ToString());
                throw ex;
            }
        }
    }
}
