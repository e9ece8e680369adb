/*
 * Packs six headphone-output bytes in marshalling order: four on/off flags followed by two
 * reserved bytes. GetDefaultObject turns every flag on, and ConvertToClass maps each flag to a
 * bool that is true only for exactly 0x01, leaving the reserved bytes behind.
 */
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Mixers.P306
{
    /// <summary>
    /// This struct is for the headphone output.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct HeadphonesOutputSettings
    {
        public byte OutputEnable;
        public byte GlobalMuteEnable;
        public byte USBChannelLMixEnable;
        public byte USBChannelRMixEnable;
        public byte Reserved1;
        public byte Reserved2;

        public static HeadphonesOutputSettings GetDefaultObject()
        {
            return new HeadphonesOutputSettings
            {
                OutputEnable = 0x01,
                GlobalMuteEnable = 0x01,
                USBChannelLMixEnable = 0x01,
                USBChannelRMixEnable = 0x01,
                Reserved1 = 0x00,
                Reserved2 = 0x00
            };
        }

        public Headphone ConvertToClass()
        {
            // Any byte other than 0x01, including 0x02, converts to false.
            return new Headphone()
            {
                OutputEnabled = this.OutputEnable == 0x01 ? true : false,
                GlobalMuteEnabled = this.GlobalMuteEnable == 0x01 ? true : false,
                USBLeftChannelMixEnabled = this.USBChannelLMixEnable == 0x01 ? true : false,
                USBRightChannelMixEnabled = this.USBChannelRMixEnable == 0x01 ? true : false
            };

        }
    }
}
