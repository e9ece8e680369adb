namespace EVTEVO.Audio.ThesyconManaged
{
    /// <summary>
    /// Provides status information about a DFU operation performed via
    /// the ThesyconSDKWrapper class.
    /// </summary>

    public class DFUOperationStatus
    {
        /// <summary>
        /// Progress snapshot for one DFU run; the fields are plain values with no checks, so
        /// CurrentBytes may exceed TotalBytes and both may be negative.
        /// </summary>
        private TUsbAudioDfuProcState procState;
        private int currentBytes;
        private int totalBytes;
        /// <summary>
        /// Starts as Unknown so a status that has not been given a final code reads as still in
        /// progress rather than as success, which is zero.
        /// </summary>
        private TSTATUS_Codes completionStatus = TSTATUS_Codes.Unknown;

        /// <summary>
        /// Initializes a new DFUOperationStatus.
        /// </summary>
        public DFUOperationStatus()
        {
        }

        /// <summary>
        /// Initializes a new DFUOperationStatus with the specified state.
        /// </summary>
        /// <param name="processState">Specifies the current DFU process state.</param>
        /// <param name="currBytes">Specifies the current number of bytes processed.</param>
        /// <param name="totBytes">Specifies the total number of bytes in the operation.</param>
        /// <param name="complStatus">Specifies the final TSTATUS_Codes.</param>
        public DFUOperationStatus(TUsbAudioDfuProcState processState, int currBytes, int totBytes, TSTATUS_Codes complStatus)
        {
            this.procState = processState;
            this.currentBytes = currBytes;
            this.totalBytes = totBytes;
            this.completionStatus = complStatus;
        }

        /// <summary>
        /// Gets or sets the current process state.
        /// </summary>
        public TUsbAudioDfuProcState ProcessState
        {
            get { return procState; }
            set { procState = value; }
        }

        /// <summary>
        /// Gets or sets the current number of bytes processed in the operation.
        /// </summary>
        public int CurrentBytes
        {
            get { return currentBytes; }
            set { currentBytes = value; }
        }

        /// <summary>
        /// Gets or sets the total number of bytes to process in the operation.
        /// </summary>
        public int TotalBytes
        {
            get { return totalBytes; }
            set { totalBytes = value; }
        }

        /// <summary>
        /// Gets or sets the completion status of the operation (value equals
        /// TSTATUS_Codes.Unknown, if the operation is in process).
        /// </summary>
        public TSTATUS_Codes CompletionStatus
        {
            get { return completionStatus; }
            set { completionStatus = value; }
        }

        /// <summary>
        /// Gets the percentage of the operation that has been completed.
        /// If TotalBytes is less than 1, returns 0.0.
        /// </summary>
        public double GetPercentage()
        {
            // Guards the division: a zero or negative total would give NaN or infinity, so an
            // unknown size reports 0 percent.
            if (totalBytes < 1)
                return (double)0.0;
            // Casting both operands before dividing avoids integer division; 512 of 2048 bytes
            // gives 0.25 * 100 = 25.0. No clamp is applied, so a count above the total yields more
            // than 100.
            return ((double)currentBytes / (double)totalBytes) * 100.0;
        }
    }
}
