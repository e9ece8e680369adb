namespace EVTEVO.P306Tool.Models
{
    /// <summary>
    /// Results of a firmware upload as MasterOptionsViewModel.SetFirmwareStatus reads them: 0 is a
    /// failure, anything else a completed update.
    /// </summary>
    public static class FirmwareState
    {
        public const int Faulted = 0;
        public const int OldWorking = 1;
    }
}
