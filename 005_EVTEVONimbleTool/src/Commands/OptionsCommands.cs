/*
 * Binds each options-page action to an OptionsCommand, pairing an OptionsViewModel method with the
 * view-model property that says whether the action can run now. Each class only fixes that pair in
 * its constructor, so a view can create the command from the view-model alone.
 */
using EVTEVO.NimbleTool.ViewModels;
using EVTEVO.P306Tool.Commands;

namespace EVTEVO.NimbleTool.Commands
{
    public class OptionsBrowseFirmwareCommand : OptionsCommand
    {
        /// <summary>
        /// The lambda reads the property on each call, so the command follows later changes in the
        /// view-model.
        /// </summary>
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
        /// <summary>
        /// Resetting to the default profile is gated by CanUseReset, not by a property named after
        /// the action.
        /// </summary>
        public OptionsDefaultProfileCommand(OptionsViewModel vm) : base(vm.SetDefaultUserProfile, () => vm.CanUseReset) { }
    }
}
