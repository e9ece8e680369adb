namespace EVTEVO.P306Tool.Views
{
    /// <summary>
    /// One output's mix-minus rows and its PA level, bound to OutputViewModel.
    /// </summary>
    public partial class OutputView
    {
        public OutputView()
        {
            InitializeComponent();
        }
    }
}
