/*
 * Constants and structures used with Desktop Window Manager and theme calls: flag bits for the
 * non-client theme attribute, the attribute kind, and the margins passed when extending a window
 * frame into the client area.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace EVTEVO.P306Tool.SupportFiles
{
    public class DWM
    {
        /// <summary>
        /// Each flag is a separate bit, so several can be OR-ed together into WTA_OPTIONS.Flags.
        /// </summary>
        public static uint WTNCA_NODRAWCAPTION = 0x00000001;
        public static uint WTNCA_NODRAWICON = 0x00000002;
        public static uint WTNCA_NOSYSMENU = 0x00000004;
        public static uint WTNCA_NOMIRRORHELP = 0x00000008;

        public struct WTA_OPTIONS
        {
            /// <summary>
            /// Mask selects which bits of Flags the theme call applies.
            /// </summary>
            public uint Flags;
            public uint Mask;
        }

        public enum WindowThemeAttributeType : int
        {
            WTA_NONCLIENT = 1
        }

        public struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }
    }
}
