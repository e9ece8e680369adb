/*
 * Names byte codes 0 through 18. Two names share the value 8, so twenty names cover nineteen
 * values.
 */
namespace EVTEVO.Mixers.P412
{
    public enum SystemMessageType : byte
    {
        VersionRequest = 0,
        GeneralStatus = 1,
        SystemStatus = 2,
        ProfileUploadStart = 3,
        ProfileSegmentUpload = 4,
        ProfileUploadEnd = 5,
        ProfileInitialized = 6,
        ProfileDownloadStart = 7,
        /// <summary>
        /// ProfileDownloadNextSegment and ProfileSegmentDownload are both 8, so converting 8 back
        /// to a name may return either one; compare these members by value, not by name.
        /// </summary>
        ProfileDownloadNextSegment = 8,
        ProfileSegmentDownload = 8,
        ProfileSegmentDownloadResend = 9,
        ProfileDownloadEnd = 10,
        LoadDefaultProfile = 11,
        SaveLiveProfile = 12,
        SystemReboot = 13,
        FirmwareUpdate = 14,
        OperationPending = 15,
        KeepAlivePeriod = 16,
        IAmReady = 17,
        KeepAlive = 18
    }
}
