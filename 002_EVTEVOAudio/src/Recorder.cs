/*
 * Wraps one native recorder handle and pushes its callbacks back into managed events. Setup runs
 * Initialize, then a device choice (SetInputDevice), channel choices, Prepare and Start; the
 * prepared flag gates Start, and device or channel changes clear it. Native event callbacks update
 * status at once and are queued to an EventQueue, whose own thread raises RecorderEvent and
 * LevelsEvent. Audio data callbacks skip the queue: DataEvent handlers run directly inside the
 * native callback, on the calling thread. RecorderEventData, AudioLevels and the EventArgs classes
 * carry the copied native values to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace EVTEVO.Audio {
    /// <summary>
    /// Primary class for audio recording.
    /// </summary>
    public class Recorder : IDisposable {
        internal delegate void DoTask();
        /// <summary>
        /// Holds the last value given to Filename; the native recorder gets its own copy through
        /// the setter.
        /// </summary>
        string filename = "";
        string secondaryFilename = "";
        /// <summary>
        /// Replaced by each Initialize call, so handlers added through RecorderEvent or LevelsEvent
        /// before a later Initialize stay on the stopped queue.
        /// </summary>
        EventQueue eventQueue;
        AudioCodec codec = AudioCodec.Vorbis;
        MediaContainer container = MediaContainer.Ogg;

        /// <summary>
        /// Sequential layout so the field order matches the record the native code passes by
        /// reference to OnRecorderEvent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct javsaudio_recorder_event_data
        {
            public UInt64 sample_count;
            public int event_type;
            public int new_status;
            public int error;
            /// <summary>
            /// Points at native memory that AudioLevels reads as frame statistics when the raw
            /// event type is 4.
            /// </summary>
            public IntPtr data;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int javsaudio_recorder_event(IntPtr recorder, ref javsaudio_recorder_event_data data, IntPtr user_data);


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int javsaudio_buffer_callback(ref javsaudio_buffer buffer, IntPtr data);

        HandleRef recorderHandle;
        /// <summary>
        /// Keeping the delegates in fields keeps them reachable for as long as the Recorder is, so
        /// the pointers handed to native code stay valid.
        /// </summary>
        javsaudio_recorder_event eventCallback;
        javsaudio_buffer_callback dataCallback;

        string audioDriverType;
        string audioDeviceName;

        /// <summary>
        /// True only after Prepare succeeded and before the next SetInputDevice, EnableChannel or
        /// Initialize; Start checks it.
        /// </summary>
        bool prepared = false;

        bool disposed = false;

        // used for marshalling data to C#
        Buffer monitorBuffer = null;
        /// <summary>
        /// Set by Prepare and Initialize, and overwritten from native status events in
        /// OnRecorderEvent.
        /// </summary>
        RecorderStatus status;
        /// Return Type: void*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_create", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr javsaudio_recorder_create();


        /// Return Type: void
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_delete", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_recorder_delete(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: int
        ///recorder: RecorderHandle
        ///driver_type: char*
        ///device_name: char*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_set_input", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_set_input(System.Runtime.InteropServices.HandleRef recorder, [MarshalAs(UnmanagedType.LPStr)] string driver_type, [MarshalAs(UnmanagedType.LPStr)] string device_name);


        /// Return Type: int
        ///recorder: RecorderHandle
        ///codec: AudioCodec
        ///container: MediaContainer
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_set_format", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_set_format(System.Runtime.InteropServices.HandleRef recorder, int codec, int container);


        /// Return Type: void
        ///recorder: RecorderHandle
        ///filename: char*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_set_filename", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_recorder_set_filename(System.Runtime.InteropServices.HandleRef recorder, [MarshalAs(UnmanagedType.LPStr)] string filename);

        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_set_backup_filename", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_recorder_set_backup_filename(System.Runtime.InteropServices.HandleRef recorder, [MarshalAs(UnmanagedType.LPStr)] string filename);


        /// Return Type: RecorderStatus
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_get_status", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_get_status(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: int
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_get_sample_rate", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_get_sample_rate(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: unsigned __int64
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_get_sample_count", CallingConvention = CallingConvention.Cdecl)]
        private static extern ulong javsaudio_recorder_get_sample_count(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: int
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_prepare", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_prepare(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: int
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_start", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_start(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: int
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_stop", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_stop(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: void
        ///recorder: RecorderHandle
        ///callback: javsaudio_buffer_callback
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_add_monitor", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_recorder_add_monitor(System.Runtime.InteropServices.HandleRef recorder, javsaudio_buffer_callback callback);


        /// Return Type: int
        ///recorder: RecorderHandle
        ///channel: int
        ///enable: int
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_enable_channel", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_enable_channel(System.Runtime.InteropServices.HandleRef recorder, int channel, int enable);


        /// Return Type: int
        ///recorder: RecorderHandle
        ///channel: int
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_is_channel_enabled", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_is_channel_enabled(System.Runtime.InteropServices.HandleRef recorder, int channel);


        /// Return Type: int
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_get_number_input_channels", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_recorder_get_number_input_channels(System.Runtime.InteropServices.HandleRef recorder);


        /// Return Type: void
        ///recorder: RecorderHandle
        ///quality: float
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_set_quality", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_recorder_set_quality(System.Runtime.InteropServices.HandleRef recorder, float quality);


        /// Return Type: float
        ///recorder: RecorderHandle
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_get_quality", CallingConvention = CallingConvention.Cdecl)]
        private static extern float javsaudio_recorder_get_quality(System.Runtime.InteropServices.HandleRef recorder);


        /// <summary>
        /// Called by Reset and Dispose.
        /// </summary>
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_cleanup", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_cleanup();
        /// Return Type: void
        ///reader: void*
        ///callback: javsaudio_recorder_event
        ///user_data: void*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_recorder_set_event_callback", CallingConvention = CallingConvention.Cdecl)]
        static private extern void javsaudio_recorder_set_event_callback(HandleRef recorder, javsaudio_recorder_event callback, System.IntPtr user_data);


        /// <summary>
        /// Initializes a new instance of the <see cref="Recorder"/> class.
        /// </summary>
        public Recorder() {
            // The constructor does all setup through Initialize, so a new Recorder already has a
            // native handle, a running event thread and registered callbacks.
            Initialize();
        }

        /// <summary>
        /// Initialize the object.  This is also a way to reset the event queue, if the application was interrupted.
        /// </summary>
        public void Initialize() {
            // Re-initializing frees the previous native recorder before a new one is created; on
            // first use the handle is zero and this is skipped.
            if (recorderHandle.Handle != System.IntPtr.Zero) {
                javsaudio_recorder_delete(recorderHandle);
            }

            // Signals the old queue's thread to leave its loop; events still queued there are not
            // moved to the new queue.
            if (eventQueue != null) {
                eventQueue.Stop();
            }

            // Ensures the shared native setup has run before any recorder is created.
            Initialization.Initialize();

            // The queue starts its worker thread in its constructor, so a thread is running from
            // here on.
            eventQueue = new EventQueue(this);

            IntPtr ptr = javsaudio_recorder_create();
            recorderHandle = new HandleRef(this, ptr);

            // Method group conversion creates the delegate objects that are both stored and passed
            // to native code.
            eventCallback = OnRecorderEvent;
            // dataCallback is created here and registered with
            // javsaudio_recorder_add_monitor below.
            dataCallback = OnDataCallback;

            // IntPtr.Zero is passed as user data; OnRecorderEvent finds its Recorder through the
            // delegate's target instead.
            javsaudio_recorder_set_event_callback(recorderHandle, eventCallback, IntPtr.Zero);
            javsaudio_recorder_add_monitor(recorderHandle, dataCallback);
            // A fresh recorder is NOT_READY and unprepared until Prepare succeeds.
            status = RecorderStatus.NOT_READY;
            prepared = false;
        }

        public void SetOutputFormat(AudioCodec codec, MediaContainer container) {
            // Only Vorbis in Ogg is accepted; any other pair throws and leaves the stored format
            // unchanged. The stored values reach native code only in Prepare.
            if (codec != AudioCodec.Vorbis || container != MediaContainer.Ogg) {
                throw new Exception("Output format not supported");
            }
            this.codec = codec;
            this.container = container;
        }

        public void SetInputDevice(string name) {
            // Collects every enumerated device whose name matches exactly; the same name can
            // appear once per driver type.
            IEnumerable<DeviceInfo> di = (from d in DeviceInfo.GetDevices() where d.Name == name select d);
            DeviceInfo device = null;

            // Earlier entries win: ASIO over WASAPI over DirectSound. Driver types matching none
            // of them are never chosen.
            string[] preferredDriverList = new string[] { "ASIO", "WASAPI", "DirectSound" };
            // Starts above every valid index (3 + 1 = 4), so the first matching device always
            // replaces it.
            int i = preferredDriverList.Length + 1;
            foreach (var d in di) {
                if (d.NumberInputs > 0) {
                    for (int e = 0; e < preferredDriverList.Length; e++) {
                        // Contains is a substring test, so a driver type that includes one of
                        // these words also counts. Example: matches under WASAPI (index 1) then
                        // ASIO (index 0) give i = 1, then i = 0, and the ASIO device is kept.
                        if (d.DriverType.Contains(preferredDriverList[e])) {
                            // Strict less-than keeps the first device found when two share the
                            // same preferred driver.
                            if (e < i) {
                                i = e;
                                device = d;
                            }
                        }
                    }
                }
            }

            // If no matching device has inputs or a preferred driver, nothing changes and no
            // exception is thrown.
            if (device != null) {
                SetInputDevice(device.DriverType, device.Name);
            }
        }

        /// <summary>
        /// Set the input device to use.  Use the C#-friendly DeviceInfo class to enumerate devices, if necessary.
        /// </summary>
        /// <param name="driverType">Driver type. See the DeviceList class.</param>
        /// <param name="deviceName">Device name.</param>
        public void SetInputDevice(string driverType, string deviceName) {
            // Zero from native code means success; the managed fields change only then.
            int err = javsaudio_recorder_set_input(recorderHandle, driverType, deviceName);

            if (err == 0) {
                audioDriverType = driverType;
                audioDeviceName = deviceName;
                // Clearing the monitor buffer makes OnDataCallback allocate one sized for the new
                // device's first callback.
                monitorBuffer = null;
                prepared = false;
            } else {
                throw new Exception("Unable to set device");
            }
        }

        /// <summary>
        /// Start recording.
        /// </summary>
        public void Start() {
            // Start does nothing unless Prepare has succeeded since the last device or channel
            // change. A native failure throws, as in Prepare.
            if (prepared) {
                int err = javsaudio_recorder_start(recorderHandle);
                if (err != 0) {
                    throw new Exception("Unable to start recording");
                }
            }
        }

        /// <summary>
        /// Stop recording.
        /// </summary>
        public void Stop() {
            // The native return value is not checked, so Stop never throws from here.
            javsaudio_recorder_stop(recorderHandle);
        }

        /// <summary>
        /// Prepare to record.
        /// </summary>
        public void Prepare() {
            // A second Prepare while prepared is a no-op, so calling it again does not resend the
            // format.
            if (!prepared) {
                int err = 0;
                // Format goes first because the native prepare step uses it; a failure here stops
                // before prepare and marks the status ERROR.
                err = javsaudio_recorder_set_format(recorderHandle, (int)codec, (int)container);
                if (err != 0) {
                    prepared = false;
                    status = RecorderStatus.ERROR;
                    throw new Exception("Unable to set output format");
                }
                err = javsaudio_recorder_prepare(recorderHandle);
                if (err != 0) {
                    prepared = false;
                    status = RecorderStatus.ERROR;
                    throw new Exception("Unable to prepare for recording");
                }
                // Both steps returned zero, so Start may now reach native code.
                prepared = true;
                status = RecorderStatus.PREPARED;
            }
        }

        /// <summary>
        /// Enables the channel.
        /// </summary>
        /// <param name="channelNumber">Channel number.</param>
        /// <param name="enable">Set to false to disable.</param>
        public void EnableChannel(int channelNumber, bool enable) {
            // The bool becomes the 1 or 0 the native call expects.
            if (enable) {
                javsaudio_recorder_enable_channel(recorderHandle, channelNumber, 1);
            } else {
                javsaudio_recorder_enable_channel(recorderHandle, channelNumber, 0);
            }
            // prepared is cleared whatever the native call returns, so a new Prepare is needed
            // before Start records again.
            prepared = false;
        }

        /// <summary>
        /// Determines whether is channel enabled.
        /// </summary>
        /// <returns><c>true</c> if is channel enabled; otherwise, <c>false</c>.</returns>
        /// <param name="channelNumber">Channel number.</param>
        public bool IsChannelEnabled(int channelNumber) {
            int result = javsaudio_recorder_is_channel_enabled(recorderHandle, channelNumber);
            // Any positive native result counts as enabled; zero and negative values give false.
            return (result > 0);
        }

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        public string Filename {
            get {
                return filename;
            }
            set {
                // The managed copy is stored first, then handed to native code as an ANSI string.
                filename = value;
                // Needs to call to unmanaged code
                javsaudio_recorder_set_filename(recorderHandle, value);
            }
        }

        /// <summary>
        /// Gets or sets the secondary filename.
        /// </summary>
        /// <value>The secondary filename.</value>
        public string SecondaryFilename
        {
            get
            {
                return secondaryFilename;
            }
            set
            {
                // Works like Filename but sends the value to the native backup filename setting.
                secondaryFilename = value;
                // Needs to call to unmanaged code
                javsaudio_recorder_set_backup_filename(recorderHandle, value);
            }
        }

        /// <summary>
        /// Gets the type of the audio driver.
        /// </summary>
        /// <value>The type of the audio driver.</value>
        public string AudioDriverType {
            get {
                return audioDriverType;
            }
        }

        /// <summary>
        /// Gets the audio device.
        /// </summary>
        /// <value>The audio device.</value>
        public string AudioDevice {
            get {
                return audioDeviceName;
            }
        }

        /// <summary>
        /// Gets the status of the recorder
        /// </summary>
        /// <value>The status.</value>
        public RecorderStatus Status {
            // Returns the cached value rather than asking native code, so it reflects the last
            // Prepare, Initialize or native status event.
            get {
                return status;
            }
        }

        /// <summary>
        /// Gets the current sample rate of the recorder
        /// </summary>
        /// <value>The sample rate.</value>
        public int SampleRate {
            get {
                // Queried from native code on each read; nothing here caches it.
                return javsaudio_recorder_get_sample_rate(recorderHandle);
            }
        }

        /// <summary>
        /// Gets the sample count of how much is recorded.
        /// </summary>
        /// <value>The sample count.</value>
        public ulong SampleCount {
            get {
                // Read from native code on every access, so it can change while recording.
                return javsaudio_recorder_get_sample_count(recorderHandle);
            }
        }

        /// <summary>
        /// Gets the number of input channels.
        /// </summary>
        /// <value>The input channels count.</value>
        public int InputChannelsCount {
            get {
                return javsaudio_recorder_get_number_input_channels(recorderHandle);
            }
        }

        /// <summary>
        /// Gets or sets the monitor flag of this <see cref="Recorder"/>.
        /// </summary>
        /// <value><c>true</c> if monitor; otherwise, <c>false</c>.</value>
        public bool Monitor {
            get;
            set;
        }

        public bool Prepared {
            get {
                return prepared;
            }
        }

        /// <summary>
        /// Passed straight through to native code in both directions, with no range check here.
        /// </summary>
        public float Quality {
            get {
                return javsaudio_recorder_get_quality(recorderHandle);
            }

            set {
                javsaudio_recorder_set_quality(recorderHandle, value);
            }
        }

        /// <summary>
        /// Occurs when recorder status changes
        /// </summary>
        public event EventHandler<RecorderEventArgs> RecorderEvent {

            // Forwards to the current EventQueue, so handlers run on that queue's worker thread,
            // not on the native callback thread.
            add {
                eventQueue.RecorderEvent += value;
            }

            remove {
                eventQueue.RecorderEvent -= value;
            }
        }
        EventHandler<DataEventArgs> eventDataEvent;
        public event EventHandler<DataEventArgs> DataEvent {
            add {
                // Lock-free add: read the field, build the combined delegate, then swap it in only
                // if the field still holds what was read.
                EventHandler<DataEventArgs> handler = eventDataEvent;
                EventHandler<DataEventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<DataEventArgs> combine = (EventHandler<DataEventArgs>)Delegate.Combine(assumed, value);
                    // CompareExchange returns the field's value before the call; if another thread
                    // changed it in between, the loop retries with that newer value, so neither
                    // update is lost.
                    handler = Interlocked.CompareExchange<EventHandler<DataEventArgs>>(ref eventDataEvent, combine, assumed);
                } while (handler != assumed);
            }

            remove {
                // Same compare-and-retry pattern as add, with Delegate.Remove; removing a handler
                // never added leaves the list unchanged.
                EventHandler<DataEventArgs> handler = eventDataEvent;
                EventHandler<DataEventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<DataEventArgs> combine = (EventHandler<DataEventArgs>)Delegate.Remove(assumed, value);
                    handler = Interlocked.CompareExchange<EventHandler<DataEventArgs>>(ref eventDataEvent, combine, assumed);
                } while (handler != assumed);
            }
        }

        public event EventHandler<AudioLevelsEventArgs> LevelsEvent {
            add {
                eventQueue.LevelsEvent += value;
            }

            remove {
                eventQueue.LevelsEvent -= value;
            }
        }
        /// <summary>
        /// Runs on whatever thread native code uses to deliver events, so it does only quick work
        /// and hands the rest to the queue.
        /// </summary>
        private int OnRecorderEvent(IntPtr recorder, ref javsaudio_recorder_event_data data, IntPtr user_data) {
            // Raw type 0 updates status right away, so Status is current even before the queued
            // event reaches subscribers.
            if (data.event_type == 0) {
                status = (RecorderStatus)data.new_status;
            }
            // The record is copied into a managed object before queuing, since the ref parameter
            // is valid only during this call.
            eventQueue.ParseAndAdd(data);

            return 0;
        }

        /// <summary>
        /// Runs inside the native callback thread; DataEvent handlers run here directly, unlike the
        /// queued recorder events.
        /// </summary>
        private int OnDataCallback(ref javsaudio_buffer buffer, IntPtr data) {
            // Fire DataEvent
            var handler = eventDataEvent;
            // With no subscriber, native data is not copied at all.
            if (handler != null) {
                // The buffer is allocated once from the first callback's channel and sample counts
                // and then reused.
                if (monitorBuffer == null) {
                    // Initialize
                    monitorBuffer = new Buffer(buffer.number_channels, buffer.number_samples);
                }

                // This is in the OnDataCallback so that the unmanaged memory is still active when copying it
                monitorBuffer.MarshalDataFromNative(ref buffer);

                // Every call passes the same monitorBuffer, which the next callback overwrites, so
                // a handler that keeps data must copy it before returning.
                handler(this, new DataEventArgs() {
                    AudioData = monitorBuffer
                });
            }

            return 0;
        }

        public void Reset() {
            // Calls the library-wide native cleanup rather than anything tied to this recorder's
            // handle.
            javsaudio_cleanup();
        }

        public void Dispose() {
               // The disposed flag makes a second Dispose do nothing; order is native delete,
               // global cleanup, then stopping the event thread.
               if (!disposed) {
                if (recorderHandle.Handle != System.IntPtr.Zero) {
                    javsaudio_recorder_delete(recorderHandle);
                }
                Reset();
                if (eventQueue != null) {
                    eventQueue.Stop();
                }
                disposed = true;
               }
        }
    };

    /// <summary>
    /// Event queue handles events from callbacks so that the application is notified by the main thread (or at least not the realtime thread).
    /// </summary>
    internal class EventQueue
    {
        /// <summary>
        /// Passed as the sender of every event raised, so subscribers see the Recorder rather than
        /// the queue.
        /// </summary>
        object parent;
        Thread eventThread;
        /// <summary>
        /// Shared between the native callback thread (Add) and the worker thread (Process);
        /// dequeues and enqueues both lock on it.
        /// </summary>
        Queue<RecorderEventData> eventQueue;
        System.Threading.AutoResetEvent eventQueueStopEvent;
        System.Threading.AutoResetEvent eventQueueAddedEvent;

        /// <summary>
        /// Both events start unsignaled, and the worker thread starts at once and waits on them.
        /// </summary>
        public EventQueue(object parent) {
            this.parent = parent;
            eventQueue = new Queue<RecorderEventData>();
            eventQueueStopEvent = new AutoResetEvent(false);
            eventQueueAddedEvent = new AutoResetEvent(false);

            eventThread = new Thread(Process);
            eventThread.Start();
        }

        public void ParseAndAdd(Recorder.javsaudio_recorder_event_data data) {
            // Conversion happens on the caller's thread, before the item enters the queue.
            RecorderEventData eventData = new RecorderEventData(data);
            Add(eventData);
        }

        public void Add(RecorderEventData eventItem) {
            // Enqueue and signal happen under the same lock, so the worker cannot dequeue a
            // half-added item.
            lock(eventQueue) {
                eventQueue.Enqueue(eventItem);
                // An AutoResetEvent holds one pending signal, so several Adds before the worker
                // wakes collapse into one wake-up; the drain loop in Process then handles all of
                // them.
                eventQueueAddedEvent.Set();
            }
        }

        /// <summary>
        /// Only signals; it does not wait for the thread to finish, so Stop returns at once.
        /// </summary>
        public void Stop() {
            if (eventThread != null) {
                eventQueueStopEvent.Set();
            }
        }

        private void Process() {
            while (true) {
                // WaitAny returns the lowest signaled index, so when data and stop are both
                // signaled, index 0 wins and queued items are handled first; the stop signal stays
                // set and ends the loop on the next pass.
                int n = WaitHandle.WaitAny(new WaitHandle[] { eventQueueAddedEvent, eventQueueStopEvent });
                // Index 1 is the stop event; leaving the loop ends the thread.
                if (n != 0) {
                    break;   // Stop
                }

                // Drains every item queued so far, including any added while handlers run.
                while (eventQueue.Count > 0) {
                    RecorderEventData eventData;
                    // Only the dequeue is locked, so handlers run without holding the lock and Add
                    // is never blocked by a slow subscriber.
                    lock (eventQueue) {
                        eventData = eventQueue.Dequeue();
                    }
                    HandleEvent(eventData);
                }
            }
        }

        /// <summary>
        /// Four event kinds go to RecorderEvent and STATS goes to LevelsEvent; any other value is
        /// dropped.
        /// </summary>
        private void HandleEvent(RecorderEventData eventData) {
            try {
                switch (eventData.EventType) {
                    case Audio.RecorderEvent.STATUS_CHANGED:
                    case Audio.RecorderEvent.FILE_START:
                    case Audio.RecorderEvent.FILE_COMPLETE:
                    case Audio.RecorderEvent.ERROR:
                        FireRecorderEvent(eventData);
                        break;
                    case Audio.RecorderEvent.STATS:
                        FireRecorderStatsEvent(eventData.Stats);
                        break;
                }
            } catch {
                // A handler's exception is traced and swallowed, so the worker thread keeps
                // processing later events.
                System.Diagnostics.Trace.TraceError("Exception firing recorder event");
            }
        }

        EventHandler<RecorderEventArgs> eventRecorderEvent;
        /// <summary>
        /// Same compare-and-retry add and remove as Recorder.DataEvent; Recorder.RecorderEvent
        /// forwards here.
        /// </summary>
        public event EventHandler<RecorderEventArgs> RecorderEvent {
            add {
                EventHandler<RecorderEventArgs> handler = eventRecorderEvent;
                EventHandler<RecorderEventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<RecorderEventArgs> combine = (EventHandler<RecorderEventArgs>)Delegate.Combine(assumed, value);
                    handler = Interlocked.CompareExchange<EventHandler<RecorderEventArgs>>(ref eventRecorderEvent, combine, assumed);
                } while (handler != assumed);
            }

            remove {
                EventHandler<RecorderEventArgs> handler = eventRecorderEvent;
                EventHandler<RecorderEventArgs> assumed;

                do {
                    assumed = handler;
                    EventHandler<RecorderEventArgs> combine = (EventHandler<RecorderEventArgs>)Delegate.Remove(assumed, value);
                    handler = Interlocked.CompareExchange<EventHandler<RecorderEventArgs>>(ref eventRecorderEvent, combine, assumed);
                } while (handler != assumed);
            }
        }

        EventHandler<AudioLevelsEventArgs> eventLevelsEvent;
        public event EventHandler<AudioLevelsEventArgs> LevelsEvent {
            add {
                EventHandler<AudioLevelsEventArgs> handler = eventLevelsEvent;
                EventHandler<AudioLevelsEventArgs> assumed;
                do {
                    assumed = handler;
                    EventHandler<AudioLevelsEventArgs> combine = (EventHandler<AudioLevelsEventArgs>)Delegate.Combine(assumed, value);
                    handler = Interlocked.CompareExchange<EventHandler<AudioLevelsEventArgs>>(ref eventLevelsEvent, combine, assumed);
                } while (handler != assumed);
            }
            remove {
                EventHandler<AudioLevelsEventArgs> handler = eventLevelsEvent;
                EventHandler<AudioLevelsEventArgs> assumed;
                do {
                    assumed = handler;
                    EventHandler<AudioLevelsEventArgs> combine = (EventHandler<AudioLevelsEventArgs>)Delegate.Remove(assumed, value);
                    handler = Interlocked.CompareExchange<EventHandler<AudioLevelsEventArgs>>(ref eventLevelsEvent, combine, assumed);
                } while (handler != assumed);
            }
        }

        /// <summary>
        /// Runs on the worker thread; the args copy the event fields but not Stats.
        /// </summary>
        private void FireRecorderEvent(RecorderEventData eventData) {
            if (eventRecorderEvent != null) {
                eventRecorderEvent(parent, new RecorderEventArgs(eventData));
            }
        }

        private void FireRecorderStatsEvent(AudioLevels stats) {
            if (eventLevelsEvent != null) {
                eventLevelsEvent(parent, new AudioLevelsEventArgs(stats));
            }
        }
    }

    /// <summary>
    /// Managed copy of one native event record, made in the callback so it outlives the native
    /// memory.
    /// </summary>
    internal class RecorderEventData {
        public RecorderEventData(Recorder.javsaudio_recorder_event_data eventData) {
            SampleCount = eventData.sample_count;
            EventType = (RecorderEvent)eventData.event_type;
            Status = (RecorderStatus)eventData.new_status;
            Error = (RecorderError)eventData.error;

            // Only raw event type 4 carries frame statistics behind data, so only then is the
            // pointer read; otherwise Stats stays null.
            if (eventData.event_type == 4) {
                Stats = new AudioLevels(eventData);
            }
        }

        public UInt64 SampleCount {
            get;
            set;
        }

        public RecorderEvent EventType {
            get;
            set;
        }

        public RecorderStatus Status {
            get;
            set;
        }

        public RecorderError Error {
            get;
            set;
        }

        public AudioLevels Stats {
            get;
            set;
        }
    }

    /// <summary>
    /// Per-channel peak levels, copied out of native frame statistics into a managed array sized by
    /// the channel count.
    /// </summary>
    public class AudioLevels {

        public AudioLevels(Recorder.javsaudio_recorder_event_data eventData) {

            // Reads the native statistics from the event's data pointer; this works only while the
            // callback that supplied it is still running.
            Interop.javsaudio_frame_stats frame = (Interop.javsaudio_frame_stats)Marshal.PtrToStructure(eventData.data, typeof(Interop.javsaudio_frame_stats));
            SampleCount = eventData.sample_count;
            NumberChannels = frame.num_channels;
            // The array length equals num_channels; with zero channels it is empty and the loop
            // does not run.
            Peaks = new float[frame.num_channels];
            for (int i = 0; i < NumberChannels; i++) {
                Peaks[i] = frame.peaks[i];
            }
        }

        /// <summary>
        /// Builds levels from a statistics struct already in managed form; SampleCount is left at
        /// its default of zero.
        /// </summary>
        public AudioLevels(Interop.javsaudio_frame_stats stats) {
            NumberChannels = stats.num_channels;
            Peaks = new float[stats.num_channels];
            for (int i = 0; i < NumberChannels; i++) {
                Peaks[i] = stats.peaks[i];
            }
        }

        public UInt64 SampleCount {
            get;
            set;
        }

        public int NumberChannels {
            get;
            set;
        }

        public float[] Peaks {
            get;
            set;
        }
    }

    /// <summary>
    /// Public view of a queued recorder event: sample count, event type, status and error, without
    /// the level data.
    /// </summary>
    public class RecorderEventArgs : EventArgs {

        /// <summary>
        /// Internal, so only this assembly creates these, always from a RecorderEventData.
        /// </summary>
        internal RecorderEventArgs(RecorderEventData eventData) {
            SampleCount = eventData.SampleCount;
            EventType = eventData.EventType;
            Status = eventData.Status;
            Error = eventData.Error;
        }

        public UInt64 SampleCount {
            get;
            set;
        }

        public RecorderEvent EventType {
            get;
            set;
        }

        public RecorderStatus Status {
            get;
            set;
        }

        public RecorderError Error {
            get;
            set;
        }
    };

    /// <summary>
    /// Wraps the AudioLevels built from a statistics event; the same object is handed to each
    /// LevelsEvent subscriber.
    /// </summary>
    public class AudioLevelsEventArgs : EventArgs {
        public AudioLevelsEventArgs(AudioLevels stats) {
            Levels = stats;
        }
        public AudioLevels Levels {
            get;
            set;
        }

    };

    /// <summary>
    /// AudioData is the Recorder's reused monitor buffer, so its contents change on the next data
    /// callback.
    /// </summary>
    public class DataEventArgs : EventArgs {
        public Buffer AudioData {
            get;
            set;
        }
    }

    /// <summary>
    /// Progress and Step have internal setters, so only code in this assembly can update them.
    /// </summary>
    public class TranscodeProgress
    {
        public int Progress
        {
            get;
            internal set;
        }

        public TranscodeStep Step
        {
            get;
            internal set;
        }
    }
}
