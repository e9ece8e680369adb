using Caliburn.Micro;
using EVTEVO.NimbleTool.ViewModels;
using Microsoft.Shell;
using System;
using System.Collections.Generic;
using System.Windows;

namespace EVTEVO.NimbleTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        /// <summary>
        ///     Main entry point: only the first instance runs, as in the P306 tool.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            if (SingleInstance<App>.InitializeAsFirstInstance("EVTEVONimbleTool"))
            {
                var application = new App();
                application.Init();
                application.Run();

                SingleInstance<App>.Cleanup();
            }
        }

        public void Init()
        {
            InitializeComponent();

            // The root view-model is activated, which connects to the mixer, and shown in its
            // MainView; closing the window asks its CanClose and deactivating it closes the device.
            new WindowManager().ShowWindowAsync(new MainViewModel());
        }

        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            return true;
        }
    }
}
