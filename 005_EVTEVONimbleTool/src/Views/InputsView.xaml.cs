namespace EVTEVO.NimbleTool.Views
{
    /// <summary>
    /// A level meter and an enable switch for each input, bound to InputsViewModel.
    /// </summary>
    public partial class InputsView
    {
        public InputsView()
        {
            InitializeComponent();
        }
    }
}
