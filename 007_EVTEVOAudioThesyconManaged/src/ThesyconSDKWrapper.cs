/*
 * Wraps the native tusbaudioapi.dll USB audio API for managed callers. Static P/Invoke
 * declarations mirror the native functions. Most instance methods call one of them, turn the
 * returned int into TSTATUS_Codes through GetStatusCode, and throw TSTATUS_Exception for anything
 * but TSTATUS_SUCCESS, so a status-returning wrapper only ever returns success. Per-device calls
 * take the int handle that OpenDeviceByIndex hands out. Array queries copy structures out of
 * unmanaged buffers sized for 64 entries, and a firmware update runs on a BackgroundWorker that
 * polls the DFU state every 500 ms and reports back through events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace EVTEVO.Audio.ThesyconManaged
{
    /// <summary>
    /// Static members form the raw native binding; an instance adds the wrapper methods and owns
    /// the firmware-upload worker and its three events, and it starts a new upload only while its
    /// current worker is idle.
    /// </summary>
    public class ThesyconSDKWrapper
    {
        
        /// <summary>
        /// Returns the API version packed into one int, major in the high 16 bits and minor in the
        /// low 16; GetAPIVersion turns it into text through GetVersionNumberString.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetApiVersion();

        /// <summary>
        /// Receives the major and minor version pair declared just below; CheckAPIVersion treats a
        /// return of exactly 1 as compatible and any other value as a mismatch.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_CheckApiVersion([In, MarshalAs(UnmanagedType.I4)] int majorVersion
        , [In, MarshalAs(UnmanagedType.I4)] int minorVersion);
        /// <summary>
        /// Version pair 4.1 that CheckAPIVersion passes to TUSBAUDIO_CheckApiVersion; it describes
        /// the API level these declarations are written against.
        /// </summary>
        public const int TUSBAUDIO_API_VERSION_MJ = 4;
        public const int TUSBAUDIO_API_VERSION_MN = 1;
        /// <summary>
        /// Flag value SetDeviceStreamingMode sends when its persist argument is true; false sends
        /// 0.
        /// </summary>
        public const uint TUSBAUDIO_STREAMING_MODE_PERSISTENT = 1;
        public const int TUSBAUDIO_MIN_ASIO_BUFFER_SIZE_SMP = 16;
        public const int TUSBAUDIO_MAX_ASIO_BUFFER_SIZE_SMP = 65536;

        /// <summary>
        /// Get and set of the current value share code 1 because the direction comes from calling
        /// TUSBAUDIO_AudioControlRequestGet or TUSBAUDIO_AudioControlRequestSet, not from this
        /// byte.
        /// </summary>
        private const byte TUSBAUDIO_CONTROL_MESSAGE_GET_CUR = 1;
        private const byte TUSBAUDIO_CONTROL_MESSAGE_SET_CUR = 1;
        /// <summary>
        /// Range request used only by GetMasterVolumeRanges, whose reply is read as a
        /// T_UsbClsAudio20_AC_RangeBlock2ByteS.
        /// </summary>
        private const byte TUSBAUDIO_CONTROL_MESSAGE_GET_RANGE = 2;
        private const byte TUSBAUDIO_CONTROL_SELECTOR_MUTE_CHANNEL = 1;
        /// <summary>
        /// VOLUME_CHANNEL and VOLUME hold the same value; the channel methods use the first
        /// together with a feature-unit logical channel, while the master methods use the second
        /// with channel 0.
        /// </summary>
        private const byte TUSBAUDIO_CONTROL_SELECTOR_VOLUME_CHANNEL = 2;
        private const byte TUSBAUDIO_CONTROL_SELECTOR_VOLUME = 2;
        /// <summary>
        /// Timeout in milliseconds passed to every audio control request, get or set, in this
        /// class.
        /// </summary>
        private const uint TUSBAUDIO_COMMON_TIMEOUT_MS = 500;

        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_RegisterPnPNotification(IntPtr deviceArrivalEvent
        , IntPtr deviceRemovalEvent
        , IntPtr windowHandle
        , [In, MarshalAs(UnmanagedType.I4)] int windowMsgCode
        , [In, MarshalAs(UnmanagedType.I4)] int flags);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void TUSBAUDIO_UnregisterPnpNotification();

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_EnumerateDevices();

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetDeviceCount();

        /// <summary>
        /// The native call writes the new handle into deviceHandle; OpenDeviceByIndex returns it,
        /// and every per-device method takes it back as its first argument.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_OpenDeviceByIndex([In, MarshalAs(UnmanagedType.I4)] int deviceIndex, [In, Out, MarshalAs(UnmanagedType.I4)] ref int deviceHandle);
        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_CloseDevice([In, MarshalAs(UnmanagedType.I4)] int deviceHandle);

        /// <summary>
        /// The structure is marshalled by reference in both directions, so its managed layout must
        /// match the native structure for the fields to land in the right places.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetDeviceProperties(
                                [In, MarshalAs(UnmanagedType.I4)] int deviceHandle, 
                                [In, Out, MarshalAs(UnmanagedType.Struct)] ref TUsbAudioDeviceProperties properties);

        /// <summary>
        /// The marshaller sizes the native buffer from the StringBuilder's capacity and copies the
        /// ANSI text back into it, so stringBufferMaxChars should not exceed that capacity.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetDeviceInstanceIdString(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder stringBuffer
            , [In, MarshalAs(UnmanagedType.I4)]int stringBufferMaxChars);


        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_RegisterDeviceNotification([In, MarshalAs(UnmanagedType.I4)] int deviceHandle, [In, MarshalAs(UnmanagedType.I4)] int categoryFilter, IntPtr sharedEvent, [In, MarshalAs(UnmanagedType.I4)] int flags);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_ReadDeviceNotification([In, MarshalAs(UnmanagedType.I4)] int deviceHandle, [In, Out, MarshalAs(UnmanagedType.I4)] ref TUsbAudioNotifyEvent eventType, IntPtr dataBuffer, [In, MarshalAs(UnmanagedType.I4)] int dataBufferSize, [In, Out, MarshalAs(UnmanagedType.I4)] ref int dataBytesReturned);


        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetSupportedSampleRates(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.I4)] uint sampleRateMaxCount
            , ref IntPtr sampleRateArray
            , [In, Out, MarshalAs(UnmanagedType.I4)]ref int sampleRateCount);


        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetCurrentSampleRate(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, Out, MarshalAs(UnmanagedType.I4)]ref int sampleRate);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_SetSampleRate(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.I4)]int sampleRate);

        
        /// <summary>
        /// clockSourceArray points to caller-allocated unmanaged memory with room for
        /// clockSourceMaxCount entries; clockSourceCount comes back with the number
        /// GetSupportedClockSources then copies out.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetSupportedClockSources(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.I4)]int clockSourceMaxCount
            , IntPtr clockSourceArray
            , [In, Out, MarshalAs(UnmanagedType.I4)]ref uint clockSourceCount);

        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetCurrentClockSource(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, Out, MarshalAs(UnmanagedType.Struct)]ref TUsbAudioClockSource clockSource);


        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_SetCurrentClockSource(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.I4)]UInt32 clockSourceId);


        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetSupportedStreamFormats(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.I4)]int inputStream
            , [In, MarshalAs(UnmanagedType.I4)]int formatMaxCount
            , IntPtr formatArray
            , [In, Out, MarshalAs(UnmanagedType.I4)]ref int formatCount);

        /// <summary>
        /// Declared out, so nothing the caller initialised is passed in; the native function
        /// supplies the whole structure.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetCurrentStreamFormat(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle,
            [In, MarshalAs(UnmanagedType.I4)] int inputStream
            , [Out, MarshalAs(UnmanagedType.Struct)]out TUsbAudioStreamFormat format);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_SetCurrentStreamFormat(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.I4)]int inputStream
            , [In, MarshalAs(UnmanagedType.I4)]uint formatId);




        /// <summary>
        /// Same buffer-and-count pattern as the clock query; inputChannels is 1 for input channels
        /// and 0 for output, as GetChannels passes it.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetChannelProperties(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.I4)]int inputChannels
            , [In, MarshalAs(UnmanagedType.I4)]int channelMaxCount
            , IntPtr channelArray
            , [In, Out, MarshalAs(UnmanagedType.I4)] ref int channelCount);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetUsbConfigDescriptor(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , IntPtr descBuffer
            , [In, MarshalAs(UnmanagedType.I4)]int bufferSize
            , [In, Out, MarshalAs(UnmanagedType.I4)]ref int bytesReturned);


        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetUsbStringDescriptorString(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.U1)]byte stringIndex
            , [In, MarshalAs(UnmanagedType.I4)]int languageId
            , IntPtr descString
            , [In, MarshalAs(UnmanagedType.I4)]int descStringMaxChars);
        
        /// <summary>
        /// This overload passes the address of the caller's IntPtr variable, so the variable's own
        /// bytes serve as the parameter block; the volume and mute setters rely on this for their
        /// 1- and 2-byte values.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_AudioControlRequestSet(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.U1)]byte entityID
            , [In, MarshalAs(UnmanagedType.U1)]byte request
            , [In, MarshalAs(UnmanagedType.U1)]byte controlSelector
            , [In, MarshalAs(UnmanagedType.U1)]byte channelOrMixerControl
            , [In,Out]ref IntPtr paramBlock
            , [In, MarshalAs(UnmanagedType.U4)]uint paramBlockLength
            , [In, Out,  MarshalAs(UnmanagedType.U4)]ref uint bytesTransferred
            , [In, MarshalAs(UnmanagedType.U4)]uint timeoutMillisecs);

        /// <summary>
        /// Public get counterpart of the set call above; C# tells it apart from the private
        /// overload below only by the ref on paramBlock.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_AudioControlRequestGet(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.U1)]byte entityID
            , [In, MarshalAs(UnmanagedType.U1)]byte request
            , [In, MarshalAs(UnmanagedType.U1)]byte controlSelector
            , [In, MarshalAs(UnmanagedType.U1)]byte channelOrMixerControl
            , [In,Out]ref IntPtr paramBlock
            , [In, MarshalAs(UnmanagedType.U4)]uint paramBlockLength
            , [In, Out,  MarshalAs(UnmanagedType.U4)]ref uint bytesTransferred
            , [In, MarshalAs(UnmanagedType.U4)]uint timeoutMillisecs);

        /// <summary>
        /// Private overload that passes the pointer value itself, so the parameter block is the
        /// unmanaged buffer it points to; GetMasterVolumeRanges selects it by passing p without
        /// ref, for a block sized to a whole structure.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int TUSBAUDIO_AudioControlRequestGet(
            [In, MarshalAs(UnmanagedType.I4)]int deviceHandle
            , [In, MarshalAs(UnmanagedType.U1)]byte entityID
            , [In, MarshalAs(UnmanagedType.U1)]byte request
            , [In, MarshalAs(UnmanagedType.U1)]byte controlSelector
            , [In, MarshalAs(UnmanagedType.U1)]byte channelOrMixerControl
            , IntPtr paramBlock
            , [In, MarshalAs(UnmanagedType.U4)]uint paramBlockLength
            , [In, Out,  MarshalAs(UnmanagedType.U4)]ref uint bytesTransferred
            , [In, MarshalAs(UnmanagedType.U4)]uint timeoutMillisecs);

        /// <summary>
        /// This call and the streaming-mode and ASIO buffer calls below take no device handle and
        /// act on the driver as a whole.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetDriverInfo([In, Out, MarshalAs(UnmanagedType.Struct)] ref TUsbAudioDriverInfo driverInfo);

        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetUsbStreamingMode([In, Out, MarshalAs(UnmanagedType.I4)] ref TUsbAudioUsbStreamingMode usbStreamingMode);
        
        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_SetUsbStreamingMode([In, MarshalAs(UnmanagedType.I4)]TUsbAudioUsbStreamingMode usbStreamingMode);

        /// <summary>
        /// Each value is the sample count that SetCurrentASIOBufferSize passes on as an int; Auto
        /// is sent as 0.
        /// </summary>
        public enum ASIOBufferSizes
        {
            Auto = 0,
            Samples64 = 64,
            Samples128 = 128,
            Samples256 = 256,
            Samples512 = 512,
            Samples1024 = 1024,
            Samples2048 = 2048,
            Samples4096 = 4096,
            Samples8192 = 8192
        }

        
        /// <summary>
        /// The buffer size comes back through the ref argument; GetCurrentASIOBufferSize returns
        /// it.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetASIOBufferSize([In, Out, MarshalAs(UnmanagedType.I4)] ref int bufferSize);

        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_SetASIOBufferSize([In, MarshalAs(UnmanagedType.I4)] int bufferSize);


        /// <summary>
        /// Takes only a sample rate and no device handle; the minimum comes back through
        /// minBufferSize.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetMinimumASIOBufferSize([In, MarshalAs(UnmanagedType.I4)] int sampleRate, [In, Out, MarshalAs(UnmanagedType.I4)] ref int minBufferSize);

        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetDeviceUsbMode([In, MarshalAs(UnmanagedType.I4)] int deviceHandle, [In, Out, MarshalAs(UnmanagedType.I4)] ref TUsbAudioDeviceRunMode runMode);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetDeviceStreamingMode([In, MarshalAs(UnmanagedType.I4)] int deviceHandle, [In, Out, MarshalAs(UnmanagedType.I4)] ref TUsbAudioDeviceStreamingMode streamingMode);
        
        /// <summary>
        /// flags is 0 or TUSBAUDIO_STREAMING_MODE_PERSISTENT, as chosen in SetDeviceStreamingMode.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_SetDeviceStreamingMode([In, MarshalAs(UnmanagedType.I4)] int deviceHandle, [In, MarshalAs(UnmanagedType.I4)] TUsbAudioDeviceStreamingMode streamingMode, [In, MarshalAs(UnmanagedType.U4)] uint flags);
        
        /// <summary>
        /// Returns a pointer to a native UTF-16 string, which Marshal.PtrToStringUni can read.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TUSBAUDIO_StatusCodeStringW([In, MarshalAs(UnmanagedType.I4)] int statusCode);

        
        /// <summary>
        /// ANSI counterpart of the call above, readable with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TUSBAUDIO_StatusCodeStringA([In, MarshalAs(UnmanagedType.I4)] int statusCode);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_LoadFirmwareImageFromBuffer([In, MarshalAs(UnmanagedType.LPStr)] string buffer, [In, MarshalAs(UnmanagedType.I4)] int numberOfBytes, [In, MarshalAs(UnmanagedType.I4)] int flags);

        /// <summary>
        /// The file name goes out as a UTF-16 string; LoadFirmwareFromFile calls this with flags 0.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_LoadFirmwareImageFromFile([In, MarshalAs(UnmanagedType.LPWStr)] string fileName, [In, MarshalAs(UnmanagedType.I4)] int flags);
        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetFirmwareImageSize([In, Out, MarshalAs(UnmanagedType.I4)] ref int numberOfBytes, [In, MarshalAs(UnmanagedType.I4)] int flags);
        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_UnloadFirmwareImage();
        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetFirmwareImage(IntPtr buffer, [In, MarshalAs(UnmanagedType.I4)] int bufferSize, [In, Out, MarshalAs(UnmanagedType.I4)] ref int bytesReturned, [In, MarshalAs(UnmanagedType.I4)] int flags);
        
        /// <summary>
        /// After an image is loaded, the upload worker starts this download, polls
        /// TUSBAUDIO_GetDfuStatus until a terminal state, then calls TUSBAUDIO_EndDfuProc.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_StartDfuDownload([In, MarshalAs(UnmanagedType.I4)] int deviceIndex, [In, MarshalAs(UnmanagedType.I4)] int targetIndex, [In, MarshalAs(UnmanagedType.I4)] int flags);
        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_StartDfuUpload([In, MarshalAs(UnmanagedType.I4)] int deviceIndex, [In, MarshalAs(UnmanagedType.I4)] int targetIndex, [In, MarshalAs(UnmanagedType.I4)] int flags);
        
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_StartDfuRevertToFactoryImage([In, MarshalAs(UnmanagedType.I4)] int deviceIndex, [In, MarshalAs(UnmanagedType.I4)] int flags);
        
        /// <summary>
        /// State, byte counts and completion status all come back through ref arguments;
        /// completionStatus is a second status code, separate from the call's own return value.
        /// </summary>
        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_GetDfuStatus([In, Out, MarshalAs(UnmanagedType.I4)] ref TUsbAudioDfuProcState downloadState, [In, Out, MarshalAs(UnmanagedType.I4)] ref int currentBytes, [In, Out, MarshalAs(UnmanagedType.I4)] ref int totalBytes, [In, Out, MarshalAs(UnmanagedType.I4)] ref int completionStatus);

        [DllImport("tusbaudioapi.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int TUSBAUDIO_EndDfuProc();


        #region Common Functions
        private string GetVersionNumberString(int ver)
        {
            //Extracts and formats the two number (major/minor) from the single int type value
            string asString = "";
            // Example: a packed value of 0x00040001 gives 4 here and 1 below, so the text is
            // "4.1"; the mask after the shift keeps the major part within 0 to 65535 even for a
            // negative input.
            asString += (ver >> 16) & 0xFFFF;
            asString += ".";
            asString += (ver) & 0xFFFF;
            return asString;
        }

        /// <summary>
        /// Replaced by a fresh worker each time UploadFirmware starts an upload; this first
        /// instance gives the initial IsBusy check an object to test.
        /// </summary>
        private BackgroundWorker bwUploadFirmware = new BackgroundWorker();
        private DFUOperationStatus dfuOpStatus = new DFUOperationStatus();

        
        /// <summary>
        /// The cast accepts any int, so a status with no named TSTATUS_Codes member comes back as
        /// its raw number, which still differs from TSTATUS_SUCCESS and so still makes callers
        /// throw.
        /// </summary>
        public static TSTATUS_Codes GetStatusCode(int status)
        {
            TSTATUS_Codes returnValue = TSTATUS_Codes.Unknown;
            try
            {
                returnValue = (TSTATUS_Codes)status;
            }
            catch { }

            return returnValue;
        }


        /// <summary>
        /// Reports the version of the DLL that is actually loaded, not the 4.1 pair that
        /// CheckAPIVersion sends for the DLL to judge.
        /// </summary>
        public string GetAPIVersion()
        {
            int i = TUSBAUDIO_GetApiVersion();
            return GetVersionNumberString(i);
        }

        public bool CheckAPIVersion()
        {
            int i;
            i = TUSBAUDIO_CheckApiVersion(TUSBAUDIO_API_VERSION_MJ, TUSBAUDIO_API_VERSION_MN);
            //TUSBAUDIO_CheckApiVersion function returns 0 if the compatibility is broken, 
            //i.e. one or more parameters of the calling application do not match the API DLL.            
            if (1 != i)
                return false;
            return true;
        }        

        /// <summary>
        /// Returns only TSTATUS_SUCCESS, since any other status throws; the status-returning
        /// wrappers below all follow this pattern.
        /// </summary>
        public TSTATUS_Codes EnumerateDevices()
        {
            int result = TUSBAUDIO_EnumerateDevices();
            TSTATUS_Codes resultCode = GetStatusCode(result);
            if (resultCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return resultCode;
        }

        /// <summary>
        /// Returns the native count directly, with none of the status mapping the other wrappers
        /// apply; the upload worker treats 0 as no device to update.
        /// </summary>
        public int GetDeviceCount()
        {
            return TUSBAUDIO_GetDeviceCount();
        }
        #endregion

        #region ASIO specific functions
        /// <summary>
        /// Reads the driver-wide ASIO buffer size; a failed read throws instead of returning the
        /// initial 0.
        /// </summary>
        public int GetCurrentASIOBufferSize()
        {
            int bufferSize = 0;
            int i;
            i = TUSBAUDIO_GetASIOBufferSize(ref bufferSize);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            return bufferSize;
        }

        public TSTATUS_Codes SetCurrentASIOBufferSize(int bufferSize)
        {
            int result = TUSBAUDIO_SetASIOBufferSize(bufferSize);
            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);
            return sCode;
        }

        /// <summary>
        /// The enum value is the sample count, so Samples256 sends 256 and Auto sends 0.
        /// </summary>
        public TSTATUS_Codes SetCurrentASIOBufferSize(ASIOBufferSizes bufferSize)
        {
            return SetCurrentASIOBufferSize((int)bufferSize);
        }
        #endregion

        #region USB Streaming Mode
        /// <summary>
        /// The Standard value only seeds the ref argument for the native call; a failed call throws
        /// instead of returning it.
        /// </summary>
        public TUsbAudioUsbStreamingMode GetCurrentUSBStreamingMode()
        {
            TUsbAudioUsbStreamingMode mode = TUsbAudioUsbStreamingMode.UsbStreamingMode_Standard;
            int i;
            i = TUSBAUDIO_GetUsbStreamingMode(ref mode);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);


            return mode;
        }

        public TSTATUS_Codes SetCurrentUSBStreamingMode(TUsbAudioUsbStreamingMode mode)
        {
            int result = TUSBAUDIO_SetUsbStreamingMode(mode);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }
        #endregion

        #region Open / Close Device
        /// <summary>
        /// A failed open throws, so this method never returns the initial handle value 0 from a
        /// failed call.
        /// </summary>
        public int OpenDeviceByIndex(int index)
        {
            int deviceHandle = 0;
            int i;
            i = TUSBAUDIO_OpenDeviceByIndex(index, ref deviceHandle);
            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            return deviceHandle;
        }

        /// <summary>
        /// A failed close throws instead of returning its status, so code that must clean up after
        /// closing needs its own exception handling.
        /// </summary>
        public TSTATUS_Codes CloseDevice(int handle)
        {
            int result = TUSBAUDIO_CloseDevice(handle);
            TSTATUS_Codes resultCode = GetStatusCode(result);
            if (resultCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return resultCode;
        }
        #endregion

        /// <summary>
        /// Fills a fresh structure through the by-reference native call and returns that value.
        /// </summary>
        public TUsbAudioDeviceProperties GetDeviceProperties(int handle)
        {
            TUsbAudioDeviceProperties properties = new TUsbAudioDeviceProperties();
            int i;
            i = TUSBAUDIO_GetDeviceProperties(handle, ref properties);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            return properties;
        }

        #region Channels and Volume/Mute Settings
        public List<TUsbAudioChannelProperty> GetChannels(int handle, bool returnInputs)
        {
            List<TUsbAudioChannelProperty> list = new List<TUsbAudioChannelProperty>();

            // Unmanaged room for 64 channel structures; the native call is told the same limit of
            // 64 and reports how many it filled in streamFormCount.
            IntPtr channelPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TUsbAudioChannelProperty)) * 64);
            int streamFormCount = 0;
            int i = TUSBAUDIO_GetChannelProperties(handle, returnInputs ? 1 : 0, 64, channelPtr, ref streamFormCount);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            

            for (int j = 0; j < streamFormCount; j++)
            {
                // Entry j sits at the buffer base plus j times the structure size; if that size
                // were 40 bytes, entry 2 would start 80 bytes in, and PtrToStructure copies it
                // into a managed value.
                IntPtr ptr = new System.IntPtr((channelPtr.ToInt64() + (Marshal.SizeOf(typeof(TUsbAudioChannelProperty)) * j)));
                TUsbAudioChannelProperty m = (TUsbAudioChannelProperty)Marshal.PtrToStructure(ptr, typeof(TUsbAudioChannelProperty));
                list.Add(m);
            }

            return list;
        }

        /// <summary>
        /// Reads one channel's current volume, addressed by the feature unit and logical channel
        /// stored in the channel property, requesting a 2-byte block.
        /// </summary>
        public short GetChannelVolume(int handle, TUsbAudioChannelProperty channel)
        {
            IntPtr p = Marshal.AllocHGlobal(2);
            uint volume = 0;
            // Because p goes by ref, the reply is written into the variable p itself, and the
            // volume is then taken from the low bits of its value.
            int result = TUSBAUDIO_AudioControlRequestGet(handle, channel.featureUnitId, TUSBAUDIO_CONTROL_MESSAGE_GET_CUR, TUSBAUDIO_CONTROL_SELECTOR_VOLUME_CHANNEL
                                        , channel.featureUnitLogicalChannel
                                        , ref p
                                        , 2
                                        , ref volume
                                        , TUSBAUDIO_COMMON_TIMEOUT_MS);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            //Note: We take only the low word of the volume setting, as the range for one channel is 16bit
            return (short)p.ToInt64();
        }

        /// <summary>
        /// Divides the raw value by the channel's step with integer division, which truncates
        /// toward zero: raw -2560 with step 256 gives -10, and raw -300 gives -1; a step of 0
        /// throws DivideByZeroException.
        /// </summary>
        public int GetTranslatedVolume(int handle, TUsbAudioChannelProperty channel)
        {
            short vol = GetChannelVolume(handle, channel);

            return vol / channel.volumeRangeStep;
        }

        /// <summary>
        /// The short is sign-extended into the IntPtr and passed by ref with a length of 2, so only
        /// the low 16 bits are meant to reach the device; -512 keeps the pattern 0xFE00 there.
        /// </summary>
        public TSTATUS_Codes SetChannelVolume(int handle, TUsbAudioChannelProperty channel, short value)
        {
            IntPtr v = new IntPtr((System.Int32)value);
            uint s = 0;
            int result = TUSBAUDIO_AudioControlRequestSet(handle, channel.featureUnitId, TUSBAUDIO_CONTROL_MESSAGE_SET_CUR, TUSBAUDIO_CONTROL_SELECTOR_VOLUME_CHANNEL
                                        , channel.featureUnitLogicalChannel
                                        , ref v
                                        , 2
                                        , ref s
                                        , TUSBAUDIO_COMMON_TIMEOUT_MS);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        public TSTATUS_Codes SetTranslatedVolume(int handle, TUsbAudioChannelProperty channel, int value)
        {
            // Inverse of GetTranslatedVolume: both operands are cast to short, multiplied as int,
            // and the product is cast back to short, which wraps outside 16 bits; -10 times step
            // 256 gives -2560, but 200 times 256 (51200) becomes -14336.
            short vol = (short)((short)value * ((short)channel.volumeRangeStep));
            return SetChannelVolume(handle, channel, vol);
        }

        public int GetTranslatedVolumeMax(TUsbAudioChannelProperty channel)
        {
            // A raw maximum of 0 returns 0 without dividing; otherwise this uses the same
            // truncating division as GetTranslatedVolume, so a maximum of 3072 with step 256 gives
            // 12.
            return channel.volumeRangeMax != 0 ? channel.volumeRangeMax / channel.volumeRangeStep : 0;
        }

        public int GetTranslatedVolumeMinimum(TUsbAudioChannelProperty channel)
        {
            // Same rule for the minimum: -32512 with step 256 gives -127, and a raw minimum of 0
            // gives 0 without touching the step.
            return channel.volumeRangeMin != 0 ? channel.volumeRangeMin / channel.volumeRangeStep : 0;
        }

        /// <summary>
        /// Reads the one-byte mute state; as with the volume read, the reply lands in the variable
        /// m, and any nonzero low byte counts as muted.
        /// </summary>
        public bool GetChannelMute(int handle, TUsbAudioChannelProperty channel)
        {
            IntPtr m = Marshal.AllocHGlobal(1);
            uint blength = 0;
            int result = TUSBAUDIO_AudioControlRequestGet(handle, channel.featureUnitId, TUSBAUDIO_CONTROL_MESSAGE_GET_CUR
                                        , TUSBAUDIO_CONTROL_SELECTOR_MUTE_CHANNEL
                                        , channel.featureUnitLogicalChannel
                                        , ref m
                                        , 1
                                        , ref blength
                                        , TUSBAUDIO_COMMON_TIMEOUT_MS);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            if ((byte)m.ToInt64() == 0)
                return false;

            return true;
        }

        public TSTATUS_Codes SetChannelMute(int handle, TUsbAudioChannelProperty channel, bool isMuted)
        {
            // Muted becomes 1 and unmuted becomes 0, and the set call sends it as a one-byte block
            // taken from m.
            IntPtr m = new IntPtr(isMuted ? 1 : 0);
            uint blength = 0;
            int result = TUSBAUDIO_AudioControlRequestSet(handle, channel.featureUnitId, TUSBAUDIO_CONTROL_MESSAGE_SET_CUR
                                        , TUSBAUDIO_CONTROL_SELECTOR_MUTE_CHANNEL
                                        , channel.featureUnitLogicalChannel
                                        , ref m
                                        , 1
                                        , ref blength
                                        , TUSBAUDIO_COMMON_TIMEOUT_MS);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        /// <summary>
        /// Requests the range of the master volume, addressed as channel 0, into an unmanaged
        /// buffer sized to the range structure, then converts that buffer into the returned value.
        /// </summary>
        public T_UsbClsAudio20_AC_RangeBlock2ByteS GetMasterVolumeRanges(int handle, byte featureUnitId)
        {
            uint bytesTransferred = 0;
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T_UsbClsAudio20_AC_RangeBlock2ByteS)));
            int result = TUSBAUDIO_AudioControlRequestGet(handle, featureUnitId, TUSBAUDIO_CONTROL_MESSAGE_GET_RANGE, TUSBAUDIO_CONTROL_SELECTOR_VOLUME
            , 0
            , p //Makes only sense if channelOrMixerControl is used as a mixer control
            , (uint)(Marshal.SizeOf(typeof(T_UsbClsAudio20_AC_RangeBlock2ByteS)))
            , ref bytesTransferred
            , TUSBAUDIO_COMMON_TIMEOUT_MS);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            // PtrToStructure copies the native bytes into a managed value, so the returned
            // structure does not point into p.
            T_UsbClsAudio20_AC_RangeBlock2ByteS returnStruct = (T_UsbClsAudio20_AC_RangeBlock2ByteS)Marshal.PtrToStructure(p, typeof(T_UsbClsAudio20_AC_RangeBlock2ByteS));

            return returnStruct;
        }

        /// <summary>
        /// Master counterpart of GetChannelVolume: the same 2-byte read into the variable p,
        /// addressed by the feature unit and channel 0.
        /// </summary>
        public short GetMasterVolume(int handle, byte featureUnitId)
        {
            IntPtr p = Marshal.AllocHGlobal(2);
            uint volume = 0;
            int result = TUSBAUDIO_AudioControlRequestGet(handle, featureUnitId, TUSBAUDIO_CONTROL_MESSAGE_GET_CUR, TUSBAUDIO_CONTROL_SELECTOR_VOLUME
                                        , 0
                                        , ref p
                                        , 2
                                        , ref volume
                                        , TUSBAUDIO_COMMON_TIMEOUT_MS);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            //Note: We take only the low word of the volume setting, as the range for one channel is 16bit
            return (short)p.ToInt64();
        }

        /// <summary>
        /// Master counterpart of SetChannelVolume: the low 16 bits of the short go to channel 0 of
        /// the given feature unit.
        /// </summary>
        public TSTATUS_Codes SetMasterVolume(int handle, byte featureUnitId, short value)
        {
            IntPtr v = new IntPtr((System.Int32)value);
            uint s = 0;
            int result = TUSBAUDIO_AudioControlRequestSet(handle, featureUnitId, TUSBAUDIO_CONTROL_MESSAGE_SET_CUR, TUSBAUDIO_CONTROL_SELECTOR_VOLUME
                                        , 0
                                        , ref v
                                        , 2
                                        , ref s
                                        , TUSBAUDIO_COMMON_TIMEOUT_MS);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        #endregion

        #region Clock Settings
        /// <summary>
        /// Fills a new clock-source structure through the by-reference native call; a failed call
        /// throws.
        /// </summary>
        public TUsbAudioClockSource GetCurrentClockSource(int handle)
        {
            TUsbAudioClockSource returnValue = new TUsbAudioClockSource();
            int i;
            i = TUSBAUDIO_GetCurrentClockSource(handle, ref returnValue);
            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            return returnValue;
        }

        public TSTATUS_Codes SetCurrentClockSource(int handle, uint clockSourceId)
        {
            int result = TUSBAUDIO_SetCurrentClockSource(handle, clockSourceId);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        /// <summary>
        /// Only clockSourceId is taken from the given structure; its other fields play no part in
        /// the request.
        /// </summary>
        public TSTATUS_Codes SetCurrentClockSource(int handle, TUsbAudioClockSource clockSource)
        {
            return SetCurrentClockSource(handle, clockSource.clockSourceId);
        }

        public List<TUsbAudioClockSource> GetSupportedClockSources(int handle)
        {
            List<TUsbAudioClockSource> returnList = new List<TUsbAudioClockSource>();

            // Same 64-entry buffer pattern as GetChannels; the native call receives the matching
            // limit of 64.
            IntPtr sourcePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TUsbAudioClockSource)) * 64); //Max 64 Sources
            uint sourceCount = 0;
            int i;
            i = TUSBAUDIO_GetSupportedClockSources(handle, 64, sourcePtr, ref sourceCount);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            
            for (int j = 0; j < sourceCount; j++)
            {
                IntPtr ptr = new System.IntPtr((sourcePtr.ToInt64() + (Marshal.SizeOf(typeof(TUsbAudioClockSource)) * j)));

                TUsbAudioClockSource clock = (TUsbAudioClockSource)Marshal.PtrToStructure(ptr, typeof(TUsbAudioClockSource));
                returnList.Add(clock);
            }
            // Each entry was copied into a managed value inside the loop, so the list stays valid
            // after the unmanaged block is released here.
            Marshal.FreeHGlobal(sourcePtr);

            return returnList;
        }
        #endregion

        #region Buffer Settings
        /// <summary>
        /// handle is not passed on; the native call receives only the sample rate and returns the
        /// minimum through minimumBufferSize.
        /// </summary>
        public int GetMinimumASIOBufferSize(int handle, int SampleRate)
        {
            int minimumBufferSize = 0;
            int result;
            result = TUSBAUDIO_GetMinimumASIOBufferSize(SampleRate, ref minimumBufferSize);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return minimumBufferSize;
        }

        public TUsbAudioDeviceStreamingMode GetDeviceStreamingMode(int handle)
        {
            // PowerSaver only seeds the ref argument; a failed call throws instead of returning
            // it.
            TUsbAudioDeviceStreamingMode mode = TUsbAudioDeviceStreamingMode.DeviceStreamingMode_PowerSaver;

            int result = TUSBAUDIO_GetDeviceStreamingMode(handle, ref mode);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return mode;
        }

        public TSTATUS_Codes SetDeviceStreamingMode(int handle, TUsbAudioDeviceStreamingMode mode, bool persist)
        {
            // persist true sends the flag value 1 (TUSBAUDIO_STREAMING_MODE_PERSISTENT), and false
            // sends 0.
            int result = TUSBAUDIO_SetDeviceStreamingMode(handle, mode, (uint)(persist ? ThesyconSDKWrapper.TUSBAUDIO_STREAMING_MODE_PERSISTENT : 0));

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }
        #endregion

        public TUsbAudioStreamFormat GetCurrentStreamFormat(int handle, bool returnInput)
        {
            TUsbAudioStreamFormat format = new TUsbAudioStreamFormat();
            int i;
            // Input is selected by 1 and output by 0; because the parameter is out, the native
            // call supplies the whole returned structure.
            i = TUSBAUDIO_GetCurrentStreamFormat(handle, returnInput ? 1 : 0, out format);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            return format;
        }

        public TSTATUS_Codes SetCurrentStreamFormat(int handle, bool isInput, uint formatID)
        {
            int result = TUSBAUDIO_SetCurrentStreamFormat(handle,isInput ? 1 : 0, formatID);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        /// <summary>
        /// Only formatId is taken from the given structure and passed to the id-based overload
        /// above.
        /// </summary>
        public TSTATUS_Codes SetCurrentStreamFormat(int handle, bool isInput, TUsbAudioStreamFormat format)
        {
            return SetCurrentStreamFormat(handle, isInput, format.formatId);
        }

        /// <summary>
        /// Same 64-entry buffer pattern as GetSupportedClockSources, for the input (1) or output
        /// (0) direction; the buffer is released once the entries are copied.
        /// </summary>
        public List<TUsbAudioStreamFormat> GetSupportedStreamFormats(int handle, bool returnInputs)
        {
            List<TUsbAudioStreamFormat> returnList = new List<TUsbAudioStreamFormat>();

            IntPtr streamPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TUsbAudioStreamFormat)) * 64);
            int streamFormCount = 0;
            int i = TUSBAUDIO_GetSupportedStreamFormats(handle, returnInputs ? 1 : 0, 64, streamPtr, ref streamFormCount);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            
            for (int j = 0; j < streamFormCount; j++)
            {
                IntPtr ptr = new System.IntPtr((streamPtr.ToInt64() + (Marshal.SizeOf(typeof(TUsbAudioStreamFormat)) * j)));
                TUsbAudioStreamFormat m = (TUsbAudioStreamFormat)Marshal.PtrToStructure(ptr, typeof(TUsbAudioStreamFormat));
                returnList.Add(m);
            }
            Marshal.FreeHGlobal(streamPtr);
            

            return returnList;
        }

        public int GetCurrentSampleRate(int handle)
        {
            int samplerate = 0;
            int i  = TUSBAUDIO_GetCurrentSampleRate(handle, ref samplerate);

            TSTATUS_Codes sCode = GetStatusCode(i);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(i);

            return samplerate;
        }
       
        /// <summary>
        /// Flags are fixed at 0; a failed load throws, which ends the upload worker with an error.
        /// </summary>
        public TSTATUS_Codes LoadFirmwareFromFile(string FileName)
        {
            int result = TUSBAUDIO_LoadFirmwareImageFromFile(FileName, 0);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        /// <summary>
        /// Flags are fixed at 0; the upload worker calls this with device index 0 and target index
        /// 0.
        /// </summary>
        public TSTATUS_Codes StartDFUDownload(int deviceIndex, int targetIndex)
        {
            int result = TUSBAUDIO_StartDfuDownload(deviceIndex, targetIndex, 0);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        public TSTATUS_Codes GetDFUStatus(ref TUsbAudioDfuProcState downloadState, ref int currentBytes, ref int totalBytes, ref TSTATUS_Codes completionStatus)
        {
            // Starts at -1, so if the native call leaves it unchanged the caller receives -1
            // passed through GetStatusCode.
            int tempresult = -1;
            int result = TUSBAUDIO_GetDfuStatus(ref downloadState, ref currentBytes, ref totalBytes, ref tempresult);
            // The completion status is stored before the call's own result is checked, so the
            // caller's ref arguments are already updated even when the method then throws.
            completionStatus = GetStatusCode(tempresult);

            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        /// <summary>
        /// Ends the DFU process the worker started; the worker calls it once polling stops, whether
        /// the state is Finished or Failed.
        /// </summary>
        public TSTATUS_Codes EndDFUOperation()
        {
            int result = TUSBAUDIO_EndDfuProc();
            TSTATUS_Codes sCode = GetStatusCode(result);
            if (sCode != TSTATUS_Codes.TSTATUS_SUCCESS)
                throw new TSTATUS_Exception(result);

            return sCode;
        }

        /// <summary>
        /// Starts an upload only while no upload runs; a call during a running upload is ignored
        /// without notice. BackgroundWorker raises ProgressChanged and RunWorkerCompleted through
        /// the synchronization context captured by RunWorkerAsync, so a call from a Windows Forms
        /// UI thread receives the events on that thread.
        /// </summary>
        public void UploadFirmware(string FileName)
        {
            if (!bwUploadFirmware.IsBusy)
            {
                bwUploadFirmware = new BackgroundWorker();
                bwUploadFirmware.DoWork += new DoWorkEventHandler(this.bwUploadFirmware_DoWork);
                bwUploadFirmware.ProgressChanged += new ProgressChangedEventHandler(this.bwUploadFirmware_ProgressChanged);
                bwUploadFirmware.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwUploadFirmware_RunWorkerCompleted);
                bwUploadFirmware.WorkerReportsProgress = true;
                bwUploadFirmware.WorkerSupportsCancellation = true;

                // The file name travels as the DoWork argument.
                bwUploadFirmware.RunWorkerAsync(FileName);
            }
        }

        /// <summary>
        /// Only Failed and Finished end the polling loop; Idle and every other state count as
        /// running, which lets the loop start right after StartDFUDownload while state still holds
        /// the Idle read earlier.
        /// </summary>
        private bool dfuOperationIsRunning(TUsbAudioDfuProcState state)
        {
            if (state == TUsbAudioDfuProcState.DfuProcState_Failed || state == TUsbAudioDfuProcState.DfuProcState_Finished)
                return false;
            return true;
        }

        #region Notification Functions
        /// <summary>
        /// Raised by the completion handler for a cancelled run, a run that ended with an
        /// exception, or a run whose result is false.
        /// </summary>
        public event EventHandler FirmwareUploadCancelled;
        void OnFirmwareUploadCancelled()
        {
            if (FirmwareUploadCancelled != null)
                FirmwareUploadCancelled(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Raised only when the worker ended without cancellation or error and with Result true.
        /// </summary>
        public event EventHandler FirmwareUploadCompleted;
        void OnFirmwareUploadCompleted()
        {
            if (FirmwareUploadCompleted != null)
                FirmwareUploadCompleted(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Each report carries the DFUOperationStatus snapshot built in one polling step.
        /// </summary>
        public event EventHandler<DFUOperationStatusEventArgs> FirmwareUploadProgress;
        void OnFirmwareUploadProgress(DFUOperationStatus status)
        {
            if (FirmwareUploadProgress != null)
                FirmwareUploadProgress(this, new DFUOperationStatusEventArgs(status));
        }
        #endregion

        #region DoWork Functions
        /// <summary>
        /// The completion handler reports cancellation for a cancelled run, for a run that ended in
        /// an error (such as a firmware file that fails to load) and for a run that returned false,
        /// so listeners get either Cancelled or Completed, but never both.
        /// </summary>
        void bwUploadFirmware_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Cancelled and Error must be checked before Result is read, because
            // RunWorkerCompletedEventArgs.Result throws when the work was cancelled or failed.
            if (e.Cancelled || e.Error != null)
            {
                OnFirmwareUploadCancelled();
                return;
            }

            // Result is the bool the worker assigned before returning.
            if (false == (bool)e.Result)
            {
                OnFirmwareUploadCancelled();
                return;
            }

            OnFirmwareUploadCompleted();

        }

        void bwUploadFirmware_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is the DFUOperationStatus passed as the second argument to ReportProgress
            // in DoWork.
            OnFirmwareUploadProgress((DFUOperationStatus)e.UserState);

        }

        /// <summary>
        /// Runs on a thread-pool thread. It loads the image, reads the DFU state, and starts a
        /// download only when that state is Idle and at least one device is counted; a state that
        /// is not Idle counts as failure. The wrapper methods throw on any status other than
        /// success, so such a failure ends the work and reaches the completion handler as e.Error.
        /// </summary>
        void bwUploadFirmware_DoWork(object sender, DoWorkEventArgs e)
        {
            TUsbAudioDfuProcState state = TUsbAudioDfuProcState.DfuProcState_Idle;
            int currentBytes = 0;
            int totalBytes = 0;
            ThesyconManaged.TSTATUS_Codes completionStatus = ThesyconManaged.TSTATUS_Codes.Unknown;

            // LoadFirmwareFromFile throws instead of returning a failure code, so a load error
            // ends the work here with an exception.
            ThesyconManaged.TSTATUS_Codes result = LoadFirmwareFromFile((string)e.Argument);
            if (ThesyconManaged.TSTATUS_Codes.TSTATUS_SUCCESS != result)
            {
                e.Cancel = true;
                e.Result = false;
            }

            result = GetDFUStatus(ref state, ref currentBytes, ref totalBytes, ref completionStatus);
            if (ThesyconManaged.TSTATUS_Codes.TSTATUS_SUCCESS != result)
            {
                e.Cancel = true;
                e.Result = false;
            }

            //Start the process if not already running...
            if (TUsbAudioDfuProcState.DfuProcState_Idle == state)
            {
                // With no device counted there is nothing at index 0 to update, so the run ends as
                // a failure before any download starts.
                if (GetDeviceCount() == 0)
                {
                    e.Cancel = true;
                    e.Result = false;
                    return;
                }
                // Targets the first enumerated device and target 0; a failed start throws from
                // StartDFUDownload.
                StartDFUDownload(0, 0);
                while (dfuOperationIsRunning(state))
                {

                    GetDFUStatus(ref state, ref currentBytes, ref totalBytes, ref completionStatus);
                    
                    // The percentage is currentBytes divided by totalBytes, times 100, rounded:
                    // 3000 of 12000 bytes reports 25. A new status object is built for each
                    // report.
                    bwUploadFirmware.ReportProgress((int)Math.Round((double)currentBytes / (double)totalBytes * 100), new DFUOperationStatus(state, currentBytes, totalBytes, completionStatus));
                    // Polls twice a second; the sleep blocks only the worker thread.
                    System.Threading.Thread.Sleep(500);
                }
                // Reached after every poll loop, whichever terminal state ended it.
                EndDFUOperation();

                if (TUsbAudioDfuProcState.DfuProcState_Failed == state)
                {
                    e.Cancel = true;
                    e.Result = false;
                    return;
                }

                // Idle is accepted as success alongside Finished.
                if ((TUsbAudioDfuProcState.DfuProcState_Finished == state) || (TUsbAudioDfuProcState.DfuProcState_Idle == state))
                {
                    e.Result = true;
                    return;
                }

                // Any other final state is reported as a failure.
                e.Cancel = true;
                e.Result = false;
            }
            else
            {
                // A DFU process that was not Idle when the worker started is left alone, and the
                // run reports failure.
                e.Cancel = true;
                e.Result = false;
            }
        }
        #endregion
    }
}
