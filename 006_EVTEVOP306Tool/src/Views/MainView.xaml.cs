using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using EVTEVO.P306Tool.SupportFiles;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace EVTEVO.P306Tool.Views
{
    /// <summary>
    ///     This sets the DWM options for the window. Fairly simple.
    /// </summary>
    public partial class MainView
    {
        #region Private Members

        /// <summary>
        /// Lock and flag together make the shutdown sequence run only once; any later close request
        /// is cancelled.
        /// </summary>
        private readonly object _closeLock = new object();
        private bool alreadyClosed;

        #endregion

        #region Public Methods

        public MainView()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Sets up the Window Chrome options for our window.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            #region DWM

            if (NativeMethods.DwmIsCompositionEnabled())
            {
                //Checks if the DWM service is running. If it is, set the extend of the glass and sets the HWND window to redraw.
                var hWnd = new WindowInteropHelper(this).Handle;
                var options = new DWM.WTA_OPTIONS
                {
                    Flags = DWM.WTNCA_NODRAWCAPTION | DWM.WTNCA_NODRAWICON,
                    Mask = DWM.WTNCA_NODRAWCAPTION | DWM.WTNCA_NODRAWICON
                };

                NativeMethods.SetWindowThemeAttribute(hWnd, DWM.WindowThemeAttributeType.WTA_NONCLIENT, ref options,
                    (uint)Marshal.SizeOf(typeof(DWM.WTA_OPTIONS)));
            }

            #endregion //DWM
            
            #region Version/Icon stuff

            //Set our icon
            Window.GetWindow(Application.Current.MainWindow).Icon =
                Icon = BitmapFrame.Create(
                    new Uri("pack://application:,,,/P306ConfigurationTool.ico", UriKind.RelativeOrAbsolute));
            #endregion //version/icon

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            lock (_closeLock)
            {
                if (!alreadyClosed)
                {
                    alreadyClosed = true;
                    
                    //Show the finalizing box as a seperate window, to indicate we're saving and closeing down
                    
                    var transitionWindow = new EVTEVO.P306Tool.Views.Finalizing();
                    // Centres the progress window over the main window, e.g. Top 100, Height 600,
                    // progress Height 100 gives 100 + 300 - 50 = 350.
                    transitionWindow.Top = this.Top + (((this.Height) / 2) - (transitionWindow.Height / 2));
                    transitionWindow.Left = this.Left + (((this.Width) / 2) - (transitionWindow.Width / 2));
                    // Topmost keeps the progress window in front of the main window while it
                    // closes.
                    transitionWindow.Topmost = true;
                    transitionWindow.Show();

                    //Turn off logging, save the log
                    bool status;
                    // DataContext must be a MainViewModel here, or the cast throws before the base
                    // closing logic runs.
                    status = ((EVTEVO.P306Tool.ViewModels.MainViewModel)this.DataContext).CloseConnection();

                    //let the window render the progress bar.
                    if (status == true) {
                        try
                        {
                            // Forty steps of 2.5 with a 100 ms pause each fill the bar to 100 in
                            // about four seconds; DoEvents pumps messages so the bar repaints
                            // while this handler blocks the UI thread.
                            int n = 40;
                            double step = 100.0 / n;
                            for (int i = 0; i < n; ++i)
                            {
                                transitionWindow.MyProgress.Value += step;
                                transitionWindow.UpdateLayout();
                                System.Windows.Forms.Application.DoEvents();
                                Thread.Sleep(100);
                            }
                        }
                        catch (Exception) { }
                    
                    }

                    // The progress window is closed even when CloseConnection returns false, in
                    // which case the bar is skipped entirely.
                    transitionWindow.Close();
                    base.OnClosing(e);
                    
                }
                else
                {
                    // A second close request while one is already under way is refused.
                    e.Cancel = true;
                }
            }
        }

        #endregion
    }
}
