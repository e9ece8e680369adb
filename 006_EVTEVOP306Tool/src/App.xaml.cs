using Caliburn.Micro;
using EVTEVO.P306Tool.ViewModels;
using Microsoft.Shell;
using System;
using System.Collections.Generic;
using System.Windows;

namespace EVTEVO.P306Tool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        // #### Public methods
        
        /// <summary>
        ///     Main entry point for our application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Only the first instance builds and runs the App; a second launch falls through and
            // exits, and its arguments go to SignalExternalCommandLineArgs on the running
            // instance.
            if (SingleInstance<App>.InitializeAsFirstInstance("AdvancedJumpList"))
            {

                var application = new App();
                // Init must run before Run, because it loads the resources declared in App.xaml.
                application.Init(); // Invokes the implicitly generated InitializeComponent
                application.Run();

                // Allow single instance code to perform cleanup operations
                SingleInstance<App>.Cleanup();
            }
        }

        public void Init()
        {
            InitializeComponent();

            // The root view-model is activated, which connects to the mixer, and shown in its
            // MainView; closing the window asks its CanClose.
            new WindowManager().ShowWindowAsync(new MainViewModel());
        }
        // #### ISingleInstanceApp 

        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            // Arguments from a second launch are ignored and always reported as accepted.
            return true;
        }
    }
}
