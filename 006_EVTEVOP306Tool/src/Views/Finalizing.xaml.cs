/*
 * Shows a window without a title-bar system menu: once loaded, it clears the WS_SYSMENU bit from
 * the native window style through user32 interop.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;


namespace EVTEVO.P306Tool.Views
{
    /// <summary>
    /// Interaction logic for Finalizing.xaml
    /// </summary>
    public partial class Finalizing : Window
    {

        private const int GWL_STYLE = -16; //WPF's Magic number
        private const int WS_SYSMENU = 0x00080000; //Turn on the title bar's system menu
        // Interop signatures
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        public Finalizing()
        {
            InitializeComponent();
            // The style change waits for Loaded, by which time the window's native handle exists.
            Loaded += ToolWindow_Loaded;
        }

        private void ToolWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            // Reads the current style and clears only the system-menu bit, keeping every other
            // style bit as it was.
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }
    }
}
