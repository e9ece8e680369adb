/*
 * Content panel that opens and closes by animating its Width between ClosedWidth and PanelWidth
 * while animating its opacity, driven by changes to IsExpanded. Setting ClosedWidth also sets
 * Width at once; both widths default to 5.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EVTEVO.Wpf.Controls
{
    using Utility;

    public class SlidePanel : ContentControl
    {
        public static readonly DependencyProperty PanelWidthProperty = DependencyProperty.Register("PanelWidth", 
            typeof(double), typeof(SlidePanel), new UIPropertyMetadata(5.0));

        public static readonly DependencyProperty ClosedWidthProperty = DependencyProperty.Register("ClosedWidth", 
            typeof(double), typeof(SlidePanel), new UIPropertyMetadata(5.0, OnClosedWidthChange));

        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded",
            typeof(bool), typeof(SlidePanel), new UIPropertyMetadata(false, OnExpandedChanged));

        public double PanelWidth
        {
            get { return (double)GetValue(PanelWidthProperty); }
            set { SetValue(PanelWidthProperty, value); }
        }

        public double ClosedWidth
        {
            get { return (double)GetValue(ClosedWidthProperty); }
            set { SetValue(ClosedWidthProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private static void OnExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == e.OldValue) return;

            var sp = d as SlidePanel;
            if (sp == null) return;
            var newExpandedVal = (bool)e.NewValue;
            // Inside the change callback this reads back the new value, so currentState equals
            // newExpandedVal.
            var currentState = (bool)sp.GetValue(IsExpandedProperty);

            // The first setup runs from ClosedWidth to PanelWidth and the second from the present
            // Width back to ClosedWidth, so that one starts wherever the width currently is; both
            // target WidthProperty over 175 ms, and currentState goes to the helper with them.
            var storyboard = 
                AnimationHelper.CreateDoubleAnimation<SlidePanel>(sp, currentState,
                    (p, a) =>
                    {
                        a.From = (double)p.GetValue(ClosedWidthProperty);
                        a.To = (double)p.GetValue(PanelWidthProperty);
                    }, 
                    (p, a) =>
                    {
                        a.From = (double)p.GetValue(WidthProperty);
                        a.To = (double)p.GetValue(ClosedWidthProperty);
                    }, TimeSpan.FromMilliseconds(175), WidthProperty);
            // Opacity runs between 0 and 1 over the same 175 ms as the width, again with
            // currentState passed to the helper.
            var opacityAnim = AnimationHelper.DoubleAnimation(0.0, 1.0, currentState, TimeSpan.FromMilliseconds(175), OpacityProperty);
            // Targeting the panel object directly does not require a Name.
            Storyboard.SetTarget(opacityAnim, sp);
            Storyboard.SetTargetProperty(opacityAnim, new PropertyPath(OpacityProperty));

            // Added to the same storyboard so width and opacity start together in the single Begin
            // call.
            storyboard.Children.Add(opacityAnim);

            storyboard.Begin(sp);
        }

        private static void OnClosedWidthChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as SlidePanel;
            if (control != null)
            {
                // Setting ClosedWidth resizes the panel immediately, without animation, whatever
                // IsExpanded is.
                control.Width = (double)e.NewValue;
            }
        }

        static SlidePanel()
        {
           
        }

        public SlidePanel()
        {
        }

        private static void SetExpanded(object sender, bool expanded)
        {
            SlidePanel sp = sender as SlidePanel;
            if (sp != null)
            {
                sp.IsExpanded = expanded;
                if (expanded)
                {
                    sp.Focus();
                }
            }
        }
    }
}
