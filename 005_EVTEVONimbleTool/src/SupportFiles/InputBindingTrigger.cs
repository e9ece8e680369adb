// For binding to the key board shortcuts without tying them into the viewModel.

using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace EVTEVO.NimbleTool.SupportFiles
{
    /// <summary>
    /// The trigger is its own ICommand, so pressing the bound key gesture runs the trigger's
    /// actions without any view-model command.
    /// </summary>
    public class InputBindingTrigger : TriggerBase<FrameworkElement>, ICommand
    {
        public static readonly DependencyProperty InputBindingProperty =
            DependencyProperty.Register("InputBinding", typeof(InputBinding), typeof(InputBindingTrigger),
                                        new UIPropertyMetadata(null));

        public InputBinding InputBinding
        {
            get { return (InputBinding)GetValue(InputBindingProperty); }
            set { SetValue(InputBindingProperty, value); }
        }

        /// <summary>
        /// InputBinding is read only here, so it must be set before the trigger attaches, and any
        /// Command already on the binding is replaced by this trigger.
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

        /// <summary>
        /// The trigger is always executable, and CanExecuteChanged is never raised.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The empty delegate keeps the event non-null.
        /// </summary>
        public event System.EventHandler CanExecuteChanged = delegate { };

        public void Execute(object parameter)
        {
            // The parameter passed to every action is the binding's CommandParameter.
            InvokeActions(parameter);
        }
    }
}
