/*
 * Wires each options-page button to MasterOptionsViewModel. Every class passes one view-model
 * method as the action and a lambda that reads one Can* property as the guard. The guard is read
 * again whenever WPF requeries commands, not fixed at construction. Nothing else is stored, so the
 * command depends on the view-model instance passed to its constructor.
 */
using EVTEVO.P306Tool.ViewModels;

namespace EVTEVO.P306Tool.Commands
{
    public class OptionsAdvancedResetCommand : OptionsCommand
    {
        public OptionsAdvancedResetCommand(MasterOptionsViewModel vm) : base(vm.SaveResetAdvanced, () => vm.CanResetAdvanced) { }
    }

    public class OptionsBrowseFirmwareCommand : OptionsCommand
    {
        /// <summary>
        /// The browse commands only pick a path (SetFirmwarePath, SetOpenPath, SetSavePath); the
        /// matching update, open and save commands act on it, each with its own guard.
        /// </summary>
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
        /// <summary>
        /// Demo mode and the default profile share the CanUseDemoOrReset guard, so both buttons
        /// enable and disable together.
        /// </summary>
        public OptionsDemoModeCommand(MasterOptionsViewModel vm) : base(vm.SetDemoMode, () => vm.CanUseDemoOrReset) { }
    }

    public class OptionsDefaultProfileCommand : OptionsCommand
    {
        public OptionsDefaultProfileCommand(MasterOptionsViewModel vm) : base(vm.SetDefaultUserProfile, () => vm.CanUseDemoOrReset) { }
    }
}
