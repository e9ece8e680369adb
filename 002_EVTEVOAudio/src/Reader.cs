using System;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    public class ReaderEventArgs : EventArgs
    {
        public ReaderEvent EventType
        {
            get;
            set;
        }
        public ReaderStatus Status
        {
            get;
            set;
        }
        public ReaderError Error
        {
            get;
            set;
        }
    };

    /// <summary>
    /// Wraps one native reader handle created in the constructor. Read, SeekTime and SeekAhead take
    /// stateLock, while GetTime and Close call the native reader without it.
    /// </summary>
    public class Reader : IDisposable
    {
        public delegate void ReaderEventHandler(object sender, ReaderEventArgs args);

        [StructLayout(LayoutKind.Sequential)]
        private struct javsaudio_reader_event_data
        {
            public int event_type;
            public int new_status;
            public int error;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int javsaudio_buffer_callback(ref javsaudio_buffer buffer, IntPtr data);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int javsaudio_reader_event(IntPtr recorder, ref javsaudio_reader_event_data data, IntPtr user_data);

        /// Return Type: void*
        ///codec_type: AudioCodec
        ///container_type: MediaContainer
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_create_auto", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr javsaudio_reader_create_auto(int codecType, int containerType);

        /// Return Type: void
        ///reader: javsaudio_reader*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_delete", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_reader_delete(HandleRef readerHandle);


        /// Return Type: int
        ///reader: javsaudio_reader*
        ///filename: char*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_open", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_reader_open(HandleRef readerHandle, [MarshalAs(UnmanagedType.LPStr)] string filename);

        /// Return Type: int
        ///reader: javsaudio_reader*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_close", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_reader_close(HandleRef readerHandle);

        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_read", CallingConvention = CallingConvention.Cdecl)]
        private static extern long javsaudio_reader_read(HandleRef readerHandle, HandleRef bufferHandle);

        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_seek_time", CallingConvention = CallingConvention.Cdecl)]
        private static extern long javsaudio_reader_seek_time(HandleRef readerHandle, double s);

        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_get_position_time", CallingConvention = CallingConvention.Cdecl)]
        private static extern double javsaudio_reader_get_position_time(HandleRef readerHandle);
        
        /// Return Type: void*
        ///channels: int
        ///samples: int
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_buffer_create", CallingConvention = CallingConvention.Cdecl)]
        private static extern System.IntPtr javsaudio_buffer_create(int channels, int samples);

        /// Return Type: void
        ///buffer: javsaudio_buffer*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_buffer_delete", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_buffer_delete(HandleRef buffer);

        /// Return Type: void
        ///reader: void*
        ///callback: javsaudio_reader_event
        ///user_data: void*
        [DllImportAttribute("javsaudio.dll", EntryPoint = "javsaudio_reader_set_event_callback", CallingConvention = CallingConvention.Cdecl)]
        static private extern void javsaudio_reader_set_event_callback(HandleRef reader, javsaudio_reader_event callback, System.IntPtr user_data);

        /// <summary>
        /// Guards Read, SeekTime and SeekAhead, so a read and a time seek never reach the native
        /// reader at the same moment.
        /// </summary>
        object stateLock = new object();

        HandleRef readerHandle;
        /// <summary>
        /// Managed copy of the native reader struct, taken only in OpenFile. Channels, SampleRate,
        /// Duration and Seekable keep the values from that moment; only eof is changed later, by
        /// Read.
        /// </summary>
        javsaudio_reader reader;
        HandleRef bufferHandle;
        javsaudio_buffer buffer;

        bool disposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="Reader"/> class.
        /// </summary>
        /// <param name="codec">Codec to use for decoding.</param>
        /// <param name="container">Container to use for decoding.</param>
        public Reader(AudioCodec codec, MediaContainer container) {
            Initialization.Initialize();
            // The codec and container enums are passed as their integer values, so their numbering
            // has to match what the native library expects.
            IntPtr ptr = javsaudio_reader_create_auto((int)codec, (int)container);
            // HandleRef keeps this Reader reachable for the length of each native call that takes
            // the handle.
            readerHandle = new HandleRef(this, ptr);
        }

        /// <summary>
        /// Builds an empty reader structure.
        /// </summary>
        /// <returns>Always zero.</returns>
        internal int InitStruct() {
            // The struct is filled and then dropped, so this method changes nothing and always
            // returns 0.
            javsaudio_reader initial = new javsaudio_reader();
            initial.duration = 0;
            initial.eof = 0;
            initial.number_channels = 0;
            initial.sample_rate = 0;
            initial.seekable = 0;
            return 0;
        }

        /// <summary>
        /// Open the file with the specified filename.
        /// </summary>
        /// <param name="filename">Name of file.</param>
        /// <returns>>Return value from unmanaged code.</returns>
        public int OpenFile(string filename) {
            int rv = javsaudio_reader_open(readerHandle, filename);
            // Reads the native reader struct straight from the handle pointer. This relies on the
            // handle pointing at that struct, and it runs even when open returned an error.
            reader = (javsaudio_reader)Marshal.PtrToStructure(readerHandle.Handle, typeof(javsaudio_reader));
            return rv;
        }

        /// <summary>
        /// Closes the current file.
        /// </summary>
        /// <returns>>Return value from unmanaged code.</returns>
        public int Close() {
         return javsaudio_reader_close(readerHandle);   
        }

        public Buffer Read(int samplesToRead) {
            lock (stateLock) {
                Buffer ret = null;
                // A new native buffer is made on every call, sized by the channel count from the
                // last OpenFile and by samplesToRead. Before any file is opened the channel count
                // is 0.
                IntPtr pointer = javsaudio_buffer_create(reader.number_channels, samplesToRead);
                bufferHandle = new HandleRef(this, pointer);

                // The 64-bit sample count is cut down to int. Zero or a negative value is treated
                // as end of file.
                int sampleCountRead = (int)(javsaudio_reader_read(readerHandle, bufferHandle));

                if (sampleCountRead <= 0) {
                    // End of file is recorded only on the managed copy, so EOF turns true once a
                    // read returns nothing and stays true until a later seek clears it. In that
                    // case Read returns null.
                    reader.eof = 1;
                } else {
                    // Samples must be copied into managed memory here, before the native buffer is
                    // deleted just below.
                    buffer = (javsaudio_buffer)Marshal.PtrToStructure(bufferHandle.Handle, typeof(javsaudio_buffer));
                    // The managed buffer is sized to the samples actually read, not the samples
                    // requested. For example, asking for 4096 at the end of a file may give a
                    // 1000-sample buffer.
                    ret = new Buffer(reader.number_channels, sampleCountRead);
                    ret.MarshalDataFromNative(ref buffer);
                }
                // The buffer is deleted on both paths, so the Buffer that is returned never points
                // at native memory.
                javsaudio_buffer_delete(bufferHandle);

                return ret;
            }
        }

        /// <summary>
        /// Seek to specified time.
        /// </summary>
        /// <param name="s">Time in seconds</param>
        /// <returns>True if the unmanaged seek returned a non-zero value.</returns>
        public bool SeekTime(double s) {
            lock (stateLock) {
                reader.eof = 0;
                return (javsaudio_reader_seek_time(readerHandle, s) != 0);
            }
        }

        public bool SeekAhead(double s) {
            // Seeks relative to the position the native side reports. For example, at 12.5 s,
            // SeekAhead(2) asks for 14.5 s. The read and the seek are two separate calls, made
            // together under stateLock.
            lock (stateLock) {
                reader.eof = 0;
                double currentTime = javsaudio_reader_get_position_time(readerHandle);
                return (javsaudio_reader_seek_time(readerHandle, currentTime + s) != 0);
            }
        }

        public double GetTime() {
            return javsaudio_reader_get_position_time(readerHandle);
        }

        private int OnDataCallback(ref javsaudio_buffer buffer, IntPtr data) {
            return 0;
        }


        /// <summary>
        /// Number of audio channels in the file
        /// </summary>
        public int Channels {
            get {
                return reader.number_channels;
            }
        }

        /// <summary>
        /// True if file is at end
        /// </summary>
        public bool EOF {
            get {
                // Any non-zero native eof value counts as true.
                return !(reader.eof == 0);
            }
        }

        /// <summary>
        /// Audio sample rate in file
        /// </summary>
        public int SampleRate {
            get {
                return reader.sample_rate;
            }
        }

        /// <summary>
        /// Duration of file in seconds
        /// </summary>
        public double Duration {
            get {
                return reader.duration;
            }
        }

        /// <summary>
        /// True if the reader supports time-based seeking
        /// </summary>
        public bool Seekable {
            get {
                // Any non-zero native seekable value counts as true.
                return !(reader.seekable == 0);
            }
        }


        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose() {
            // Sets the flag and deletes the native reader handle once.
            lock (stateLock) {
                if (!disposed) {
                    disposed = true;
                    javsaudio_reader_delete(readerHandle);
                    GC.SuppressFinalize(this);
                }
            }
        }

        ~Reader() {
            Dispose();
        }

    };

}
