using System;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// An error from the device model: Type names what failed and Message is the text shown.
    /// </summary>
    public class GeneralErrorArgs : EventArgs
    {
        public GeneralErrorArgs(string type, string message)
        {
            Type = type;
            Message = message;
        }

        public string Type { get; private set; }

        public string Message { get; private set; }
    }
}
