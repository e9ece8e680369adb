/*
 * Text block that raises its own MouseDoubleClick event on the second click of a sequence and can
 * mark later clicks handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTEVO.Wpf.Controls
{
    public class TextBlockExtended : TextBlock
    {
        public event MouseButtonEventHandler MouseDoubleClick ;

        public bool SupressConsecutiveClicks { get; set; }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // A triple click is marked handled but, with ClickCount 3, raises no double-click
            // event.
            if (e.ClickCount > 1 && SupressConsecutiveClicks)
                e.Handled = true;
            if (e.ClickCount == 2 && MouseDoubleClick != null)
                MouseDoubleClick(this, e);

            base.OnMouseDown(e);
        }
    }
}
