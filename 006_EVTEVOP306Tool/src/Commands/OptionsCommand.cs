using System;
using System.Windows.Input;

namespace EVTEVO.P306Tool.Commands
{
    /// <summary>
    /// A command of an options page, in either tool: Execute calls a method of the options
    /// view-model and CanExecute reads the Can* property beside it.
    /// </summary>
    public abstract class OptionsCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        protected OptionsCommand(Action _execute, Func<bool> _canExecute)
        {
            execute = _execute;
            canExecute = _canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute();
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }
}
