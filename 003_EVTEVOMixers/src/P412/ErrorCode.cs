/*
 * Names byte error codes: 1 through 32 run without gaps, and 128 and 129 sit apart with the top
 * bit set. No member has the value 0, so an unset field of this type holds a value that matches no
 * name.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ErrorCode : byte
    {
        SyncByteMissing = 1,
        InvalidServiceByte = 2,
        InvalidClassByte = 3,
        InvalidTypeByte = 4,
        InvalidMessageLength = 5,
        InvalidProfileLength = 6,
        InvalidProfileVersion = 7,
        InvalidSegmentNumber = 8,
        InvalidProfileSize = 9,
        InvalidCrc = 10,
        InvalidRotatingChecksum = 11,
        ProfileNotInitialized = 12,
        ProfileSavingError = 13,
        DefaultProfileDataError = 14,
        DfuFailed = 15,
        ReportOutOfRange = 16,
        EnableNotBoolean = 17,
        InputOutOfRange = 18,
        OutputOutOfRange = 19,
        DataOutOfRange = 20,
        InputDisabled = 21,
        OutputDisabled = 22,
        StringLengthOutOfRange = 23,
        NonCharDataInString = 24,
        StringTermMissing = 25,
        VideoSwitchNotConfigured = 26,
        ValueInvalid = 27,
        InvalidCommand = 28,
        TBD = 29,
        NotEvtevoMicrophone = 30,
        InvalidLicense = 31,
        Undefined = 32,
        /// <summary>
        /// These two values are 0x80 and 0x81, well past the run that ends at 32, so codes 33 to
        /// 127 have no name.
        /// </summary>
        SystemDisconnect = 128,
        SystemConnect = 129
    }
}
