/*
 * Interactivity trigger that fires its attached actions when a keyboard or mouse gesture matches.
 * On attach it points the supplied InputBinding's command at itself and adds the binding to the
 * element, so WPF input handling calls Execute, which runs the actions with the command parameter.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace EVTEVO.P306Tool.SupportFiles
{
    public class InputBindingTrigger : TriggerBase<FrameworkElement>, ICommand
    {
        public static readonly DependencyProperty InputBindingProperty = DependencyProperty.Register("InputBinding",
       typeof(InputBinding), typeof(InputBindingTrigger),
       new UIPropertyMetadata(null));

        private EventHandler canExecute = delegate { };

        public InputBinding InputBinding
        {
            get { return (InputBinding)GetValue(InputBindingProperty); }
            set { SetValue(InputBindingProperty, value); }
        }

        /// <summary>
        /// InputBinding must be set before the trigger is attached; a binding assigned later is
        /// never registered with the element.
        /// </summary>
        protected override void OnAttached()
        {
            if (InputBinding != null)
            {
                InputBinding.Command = this;
                AssociatedObject.InputBindings.Add(InputBinding);
            }

            base.OnAttached();
        }

        public bool CanExecute(object parameter)
        {
            // Always true, so the gesture is never disabled.
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { canExecute += value; }
            remove { canExecute -= value; }
        }

        public void Execute(object parameter)
        {
            InvokeActions(parameter);
        }
    }
}
