namespace EVTEVO.P306Tool.Views
{
    /// <summary>
    /// Microphone, output, advanced and profile settings, bound to MasterOptionsViewModel.
    /// </summary>
    public partial class MasterOptionsView
    {
        public MasterOptionsView()
        {
            InitializeComponent();
        }
    }
}
