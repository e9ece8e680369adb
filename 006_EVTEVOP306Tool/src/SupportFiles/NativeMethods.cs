using System.Runtime.InteropServices;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// P/Invoke declarations for desktop composition and window theming used to style the window
    /// frame.
    /// </summary>
    public class NativeMethods
    {
        /// <summary>
        /// Extends the window frame into the client area.
        /// </summary>
        /// <param name="hWnd">The handle to the window in which the frame will be extended into the client area.</param>
        /// <param name="Margins">A pointer to a MARGINS structure that describes the margins to use when extending the frame into the client area.</param>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        internal static extern void DwmExtendFrameIntoClientArea(
                                    System.IntPtr hWnd,
                                    ref DWM.MARGINS Margins);

        /// <summary>
        /// With PreserveSig false, a failing HRESULT is thrown as an exception instead of being
        /// returned.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        internal static extern bool DwmIsCompositionEnabled();

        /// <summary>
        /// The size argument is the byte size of WTA_OPTIONS; the return value is the raw HRESULT,
        /// so the caller must check it.
        /// </summary>
        [DllImport("UxTheme.dll")]
        internal static extern int SetWindowThemeAttribute(
                                            System.IntPtr hWnd,
                                            DWM.WindowThemeAttributeType wtype,
                                            ref DWM.WTA_OPTIONS attributes, uint size);
    }
}
