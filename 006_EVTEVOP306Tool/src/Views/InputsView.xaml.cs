namespace EVTEVO.P306Tool.Views
{
    /// <summary>
    /// Six input rows with their levels, bound to InputsViewModel.
    /// </summary>
    public partial class InputsView
    {
        public InputsView()
        {
            InitializeComponent();
        }
    }
}
