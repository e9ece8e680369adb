/*
 * Opens a native audio stream on a chosen device and exposes each block of audio as managed
 * buffers through an event. Open must succeed before Start, Stop or Close are called, because it
 * sets the handle and allocates the input and output buffers they rely on. On every native
 * callback the input samples are copied into a managed Buffer, the subscribers fill the output
 * Buffer, and the result is copied back to native memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    /// <summary>
    /// Passes the device's two shared Buffer objects to handlers; the same instances are reused on
    /// every callback, so handlers should not keep them past the call.
    /// </summary>
    public class DeviceDataArgs
    {
        public DeviceDataArgs(Buffer input, Buffer output)
        {
            this.Input = input;
            this.Output = output;
        }

        public Buffer Input { get; set; }
        public Buffer Output { get; set; }
    }

    public class Device
    {
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int javsaudio_device_open(out IntPtr stream, int device_num, int sampleRate, javsaudio_device_buffer_callback callback, IntPtr data);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_device_close(System.Runtime.InteropServices.HandleRef stream);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_device_start(System.Runtime.InteropServices.HandleRef stream);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_device_stop(System.Runtime.InteropServices.HandleRef stream);

        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        delegate Int32 javsaudio_device_buffer_callback(IntPtr device, ref javsaudio_buffer input_buffer, ref javsaudio_buffer output_buffer, IntPtr data);
        
        /// <summary>
        /// Wraps the native stream pointer together with this object, so this Device stays
        /// reachable for the length of each native call that uses the handle.
        /// </summary>
        System.Runtime.InteropServices.HandleRef streamHandle;
        javsaudio_device streamStruct;
        /// <summary>
        /// The delegate handed to native code is kept in a field so the garbage collector cannot
        /// reclaim it while the native stream may still call it.
        /// </summary>
        javsaudio_device_buffer_callback deviceCallback;
        Buffer inputBuffer;
        Buffer outputBuffer;
        DeviceInfo deviceInfo;

        public delegate void DeviceDataHandler(object sender, DeviceDataArgs args);
        DeviceDataHandler deviceDataHandler;

        internal int InitStruct()
        {
            var s = new javsaudio_device();
            s.input_buffer_size = 0;
            s.open = 0;
            s.output_buffer_size = 0;
            s.sample_rate = 0;
            return 0;
        }

        public bool OpenOutput(string driverType, string name)
        {
            return Open(DeviceInfo.FindOutput(driverType, name));
        }

        public bool OpenInput(string driverType, string name)
        {
            return Open(DeviceInfo.FindInput(driverType, name));
        }

        /// <summary>
        /// Returns false for a null device, so OpenInput and OpenOutput report a failed name lookup
        /// in the same way as a failed native open.
        /// </summary>
        public bool Open(DeviceInfo device)
        {
            if (device == null)
            {
                return false;
            }

            deviceCallback = new javsaudio_device_buffer_callback(OnDeviceCallback);
            var success = false;
            IntPtr p;
            // The stream is opened at the device's default sample rate; only a status of 0 counts
            // as success, and any other value leaves the previous state unchanged.
            var status = javsaudio_device_open(out p, device.Index, device.DefaultSampleRate, deviceCallback, IntPtr.Zero);
            if (status == 0)
            {
                streamStruct = (javsaudio_device) Marshal.PtrToStructure(p, typeof (javsaudio_device));
                // Buffer sizes come from the native stream struct, and channel counts from
                // DeviceInfo, so a device with no inputs gets a zero-channel input buffer that the
                // callback skips.
                inputBuffer = new Buffer(device.NumberInputs, streamStruct.input_buffer_size);
                outputBuffer = new Buffer(device.NumberOutputs, streamStruct.output_buffer_size);
                streamHandle = new System.Runtime.InteropServices.HandleRef(this, p);
                deviceInfo = device;
                success = true;
            }
            return success;
        }

        public DeviceInfo Info { get { return deviceInfo; } }

        public bool Start()
        {
            var result = javsaudio_device_start(streamHandle);
            return result == 0;
        }

        public void Stop()
        {
            javsaudio_device_stop(streamHandle);
        }

        public void Close()
        {
            javsaudio_device_close(streamHandle);
        }

        /// <summary>
        /// Custom accessors change the handler list without a lock, so handlers can be added or
        /// removed while the audio callback is running.
        /// </summary>
        public event DeviceDataHandler DeviceDataCallback
        {
            add
            {
                DeviceDataHandler prevHandler;
                DeviceDataHandler newHandler;

                // Retries whenever another thread replaced the handler between the read and
                // CompareExchange, so no concurrent add or remove is lost.
                do
                {
                    prevHandler = deviceDataHandler;
                    newHandler = (DeviceDataHandler)Delegate.Combine(prevHandler, value);
                } while (System.Threading.Interlocked.CompareExchange(ref deviceDataHandler, newHandler, prevHandler) != prevHandler);
            }

            remove
            {
                DeviceDataHandler prevHandler;
                DeviceDataHandler newHandler;

                do
                {
                    prevHandler = deviceDataHandler;
                    newHandler = (DeviceDataHandler)Delegate.Remove(prevHandler, value);
                } while (System.Threading.Interlocked.CompareExchange(ref deviceDataHandler, newHandler, prevHandler) != prevHandler);
            }

        }

        /// <summary>
        /// Runs on the native audio thread for each block, in this order: copy input in, invoke
        /// handlers, copy output out; if there are no handlers, no copying happens.
        /// </summary>
        private Int32 OnDeviceCallback(IntPtr device, ref javsaudio_buffer input_buffer, ref javsaudio_buffer output_buffer, IntPtr data)
        {
            // Reading the field once means a handler removed during the callback cannot turn the
            // value to null between the check and the call.
            var handler = deviceDataHandler;
            if (handler != null)
            {
                var args = new DeviceDataArgs(inputBuffer, outputBuffer);

                // Skipped when there are no channels, so a device without inputs never reads the
                // native input pointer table.
                if (inputBuffer.NumberChannels > 0)
                {
                    inputBuffer.MarshalDataFromNative(ref input_buffer);
                }

                handler(this, args);

                // Only the output that handlers wrote into outputBuffer reaches the device,
                // because the copy happens after they return.
                if (outputBuffer.NumberChannels > 0)
                {
                    outputBuffer.MarshalDataToNative(ref output_buffer);
                }

            }
            // The callback always returns 0 to native code, whatever the handlers did.
            return 0;
        }
    }
}
