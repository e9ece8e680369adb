/*
 * Holds the headphone output's four on/off settings as booleans and turns them into the device's
 * HeadphonesOutputSettings record, where each flag becomes a byte of 1 or 0.
 */
using System;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// Editable settings of the headphone output.
    /// </summary>
    [Serializable]
    public class Headphone
    {
        public bool OutputEnabled { get; set; }
        public bool GlobalMuteEnabled { get; set; }
        public bool USBLeftChannelMixEnabled { get; set; }
        public bool USBRightChannelMixEnabled { get; set; }

        public HeadphonesOutputSettings ConvertToDataStructure()
        {
            // The record starts as the default object, so any of its fields not set below keep
            // whatever that object holds.
            HeadphonesOutputSettings settings = HeadphonesOutputSettings.GetDefaultObject();
            settings.OutputEnable = (byte)(OutputEnabled ? 0x01 : 0x00);
            settings.GlobalMuteEnable = (byte)(GlobalMuteEnabled ? 0x01 : 0x00);
            settings.USBChannelLMixEnable = (byte)(USBLeftChannelMixEnabled ? 0x01 : 0x00);
            settings.USBChannelRMixEnable = (byte)(USBRightChannelMixEnabled ? 0x01 : 0x00);
            return settings;
        }
    }
}
