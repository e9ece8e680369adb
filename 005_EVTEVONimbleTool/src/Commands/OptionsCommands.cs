using EVTEVO.NimbleTool.ViewModels;
using System;
using System.Windows.Input;

namespace EVTEVO.NimbleTool.Commands
{
    /// <summary>
    /// A command of the options page: Execute calls a method of the OptionsViewModel and
    /// CanExecute reads the Can* property beside it.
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

    public class OptionsBrowseFirmwareCommand : OptionsCommand
    {
        public OptionsBrowseFirmwareCommand(OptionsViewModel vm) : base(vm.SetFirmwarePath, () => vm.CanBrowseForFirmware) { }
    }

    public class OptionsUpdateFirmwareCommand : OptionsCommand
    {
        public OptionsUpdateFirmwareCommand(OptionsViewModel vm) : base(vm.UpdateFirmware, () => vm.CanUpdateFirmware) { }
    }

    public class OptionsBrowseOpenProfileCommand : OptionsCommand
    {
        public OptionsBrowseOpenProfileCommand(OptionsViewModel vm) : base(vm.SetOpenPath, () => vm.CanBrowseForOpenProfile) { }
    }

    public class OptionsOpenProfileCommand : OptionsCommand
    {
        public OptionsOpenProfileCommand(OptionsViewModel vm) : base(vm.OpenUserProfile, () => vm.CanOpenProfile) { }
    }

    public class OptionsBrowseSaveProfileCommand : OptionsCommand
    {
        public OptionsBrowseSaveProfileCommand(OptionsViewModel vm) : base(vm.SetSavePath, () => vm.CanBrowseForSaveProfile) { }
    }

    public class OptionsSaveProfileCommand : OptionsCommand
    {
        public OptionsSaveProfileCommand(OptionsViewModel vm) : base(vm.SaveUserProfile, () => vm.CanSaveProfile) { }
    }

    public class OptionsDefaultProfileCommand : OptionsCommand
    {
        public OptionsDefaultProfileCommand(OptionsViewModel vm) : base(vm.SetDefaultUserProfile, () => vm.CanUseReset) { }
    }
}
