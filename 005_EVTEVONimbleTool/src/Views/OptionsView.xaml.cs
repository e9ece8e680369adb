namespace EVTEVO.NimbleTool.Views
{
    /// <summary>
    /// Microphone settings, sound notification, audio-block marker, buffer size, firmware and profile files, bound to OptionsViewModel.
    /// </summary>
    public partial class OptionsView
    {
        public OptionsView()
        {
            InitializeComponent();
        }
    }
}
