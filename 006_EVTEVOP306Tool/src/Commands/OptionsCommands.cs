using EVTEVO.P306Tool.ViewModels;
using System;
using System.Windows.Input;

namespace EVTEVO.P306Tool.Commands
{
    /// <summary>
    /// A command of the options page: Execute calls a method of the MasterOptionsViewModel and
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

    public class OptionsAdvancedResetCommand : OptionsCommand
    {
        public OptionsAdvancedResetCommand(MasterOptionsViewModel vm) : base(vm.SaveResetAdvanced, () => vm.CanResetAdvanced) { }
    }

    public class OptionsBrowseFirmwareCommand : OptionsCommand
    {
        public OptionsBrowseFirmwareCommand(MasterOptionsViewModel vm) : base(vm.SetFirmwarePath, () => vm.CanBrowseForFirmware) { }
    }

    public class OptionsUpdateFirmwareCommand : OptionsCommand
    {
        public OptionsUpdateFirmwareCommand(MasterOptionsViewModel vm) : base(vm.UpdateFirmware, () => vm.CanUpdateFirmware) { }
    }

    public class OptionsBrowseOpenProfileCommand : OptionsCommand
    {
        public OptionsBrowseOpenProfileCommand(MasterOptionsViewModel vm) : base(vm.SetOpenPath, () => vm.CanBrowseForOpenProfile) { }
    }

    public class OptionsOpenProfileCommand : OptionsCommand
    {
        public OptionsOpenProfileCommand(MasterOptionsViewModel vm) : base(vm.OpenUserProfile, () => vm.CanOpenProfile) { }
    }

    public class OptionsBrowseSaveProfileCommand : OptionsCommand
    {
        public OptionsBrowseSaveProfileCommand(MasterOptionsViewModel vm) : base(vm.SetSavePath, () => vm.CanBrowseForSaveProfile) { }
    }

    public class OptionsSaveProfileCommand : OptionsCommand
    {
        public OptionsSaveProfileCommand(MasterOptionsViewModel vm) : base(vm.SaveUserProfile, () => vm.CanSaveProfile) { }
    }

    public class OptionsDemoModeCommand : OptionsCommand
    {
        public OptionsDemoModeCommand(MasterOptionsViewModel vm) : base(vm.SetDemoMode, () => vm.CanUseDemoOrReset) { }
    }

    public class OptionsDefaultProfileCommand : OptionsCommand
    {
        public OptionsDefaultProfileCommand(MasterOptionsViewModel vm) : base(vm.SetDefaultUserProfile, () => vm.CanUseDemoOrReset) { }
    }
}
