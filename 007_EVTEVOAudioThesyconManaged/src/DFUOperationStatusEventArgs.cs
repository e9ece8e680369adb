using System;

namespace EVTEVO.Audio.ThesyconManaged
{
    /// <summary>
    /// Provides data to be used for the DFUOperationStatus event,
    /// which is raised by the ThesyconSDKWrapper class during
    /// a DFU operation.
    /// </summary>
    public class DFUOperationStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new DFUOperationStatusEventArgs, with the
        /// current supplied operation status.
        /// </summary>
        /// <param name="status"></param>
        public DFUOperationStatusEventArgs (DFUOperationStatus status)
        {
            // Stores the reference passed in, so later changes to that status object are visible
            // through these event args.
            OperationStatus = status;
        }

        /// <summary>
        /// Gets or sets the operation status.
        /// </summary>
        public DFUOperationStatus OperationStatus { get; set; }
    }
}
