namespace EVTEVO.NimbleTool.Views
{
    /// <summary>
    /// The tool's window: the active page, the options and reload buttons and the about box; the device is closed when MainViewModel is deactivated.
    /// </summary>
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
