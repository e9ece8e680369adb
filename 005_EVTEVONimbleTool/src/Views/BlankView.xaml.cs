namespace EVTEVO.NimbleTool.Views
{
    /// <summary>
    /// Shows BlankViewModel's message in place of the pages while no mixer is usable.
    /// </summary>
    public partial class BlankView
    {
        public BlankView()
        {
            InitializeComponent();
        }
    }
}
