using System;

namespace EVTEVO.Audio
{
    public class PlayerStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the status from the callback that raised the event.
        /// </summary>
        public PlayerStatus Status { get; set; }
    }
}
