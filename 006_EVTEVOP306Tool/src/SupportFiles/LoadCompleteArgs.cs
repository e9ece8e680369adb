using System;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Raised when the device model has finished loading a profile.
    /// </summary>
    public class LoadCompleteArgs : EventArgs
    {
    }
}
