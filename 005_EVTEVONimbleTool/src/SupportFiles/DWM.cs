/*
 * Holds the interop structures, enum and flag constants used to talk to the Desktop Window Manager
 * and the visual-theme API, and NativeMethods declares the native calls that take them. A caller
 * fills MARGINS or WTA_OPTIONS and passes it by reference to the matching P/Invoke signature.
 */
using System;
using System.Runtime.InteropServices;

namespace EVTEVO.NimbleTool.SupportFiles
{
    public class DWM
    {
        public DWM()
        { }

        #region Structs

        /// <summary>
        /// Sequential layout keeps the field order Left, Right, Top, Bottom when the struct is
        /// marshalled by reference to DwmExtendFrameIntoClientArea.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        /// <summary>
        /// Flags carries the WTNCA bits to turn on, and Mask picks which of those bits the call is
        /// allowed to change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WTA_OPTIONS
        {
            public uint Flags;
            public uint Mask;
        }

        #endregion

        #region Enums

        //Not all possible enum values are represented. Just the most usful ones. See
        //  http://msdn.microsoft.com/en-us/library/aa969518.aspx for a full list of possible values
        public enum WindowThemeAttributeType : int
        {
            WTA_NONCLIENT = 1
        }

        #endregion

        #region Constants

        // from http://msdn.microsoft.com/en-us/library/aa969518.aspx
        public static uint WTNCA_NODRAWCAPTION = 0x00000001;
        /// <summary>
        /// Each constant is a single bit, so they combine with OR; for example, NODRAWCAPTION |
        /// NODRAWICON gives 0x3 for both Flags and Mask.
        /// </summary>
        public static uint WTNCA_NODRAWICON = 0x00000002;
        public static uint WTNCA_NOSYSMENU = 0x00000004;
        public static uint WTNCA_NOMIRRORHELP = 0x00000008;

        #endregion
    }

    public class NativeMethods
    {
        #region PInvoke Signatures

        /// <summary>
        /// With PreserveSig false, the marshaller turns a failing HRESULT into a thrown exception
        /// instead of returning it.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        internal static extern void DwmExtendFrameIntoClientArea(IntPtr hWnd, ref DWM.MARGINS Margins);

        /// <summary>
        /// With PreserveSig false, the native out-parameter holding the answer becomes this
        /// method's return value.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        internal static extern bool DwmIsCompositionEnabled();

        /// <summary>
        /// Keeps the default signature, so the HRESULT comes back as an int for the caller to
        /// check, and size should be the marshalled size of WTA_OPTIONS.
        /// </summary>
        [DllImport("UxTheme.dll")]
        internal static extern int SetWindowThemeAttribute(IntPtr hWnd, DWM.WindowThemeAttributeType wtype,
                                                           ref DWM.WTA_OPTIONS attributes, uint size);

        #endregion
    }
}
