using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace EVTEVO.Wpf.Utility
{
    /// <summary>
    /// Builds the storyboards that expand and collapse a control.
    /// </summary>
    public static class AnimationHelper
    {
        /// <summary>
        /// A storyboard with one animation of property on target, set up by onExpand when expand
        /// is true and by onCollapse otherwise.
        /// </summary>
        public static Storyboard CreateDoubleAnimation<T>(T target, bool expand, Action<T, DoubleAnimation> onExpand,
            Action<T, DoubleAnimation> onCollapse, TimeSpan duration, DependencyProperty property) where T : FrameworkElement
        {
            DoubleAnimation animation = new DoubleAnimation { Duration = new Duration(duration) };
            if (expand)
                onExpand(target, animation);
            else
                onCollapse(target, animation);
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(property));
            Storyboard storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            return storyboard;
        }

        /// <summary>
        /// An animation of property from one value to the other, or back when forward is false.
        /// </summary>
        public static DoubleAnimation DoubleAnimation(double from, double to, bool forward, TimeSpan duration, DependencyProperty property)
        {
            DoubleAnimation animation = new DoubleAnimation(forward ? from : to, forward ? to : from, new Duration(duration));
            Storyboard.SetTargetProperty(animation, new PropertyPath(property));
            return animation;
        }
    }
}
