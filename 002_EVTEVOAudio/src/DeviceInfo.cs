/*
 * Lists audio devices from the native library and turns their native descriptors into immutable
 * managed DeviceInfo objects. Every lookup, whether by position, by input name, by output name or
 * for the default output, produces a native device index and then goes through Create, which reads
 * the native struct at that index. The Index value is what Device.Open later passes back to native
 * code to open the stream.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    public class DeviceInfo
    {
        /// <summary>
        /// Sequential field layout that must match the native device descriptor, because Create
        /// copies it straight from the native pointer.
        /// </summary>
        struct javsaudio_device_info
        {
            public IntPtr name;
            public IntPtr driver_type;
            public Int32 number_inputs;
            public Int32 number_outputs;
            public Int32 default_sample_rate;
            public Int32 has_control_panel;
        }

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_device_get_count();

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr javsaudio_device_get(Int32 deviceNumber);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_device_find_input_by_name(string driver_type, string name);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_device_find_output_by_name(string driver_type, string name);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_device_get_default_output();

        int index;
        string name;
        string driverType;
        int numberInputs;
        int numberOutputs;
        int defaultSampleRate;

        internal int InitStruct()
        {
            var s = new javsaudio_device_info();
            s.default_sample_rate = 44100;
            s.driver_type = IntPtr.Zero;
            s.has_control_panel = 0;
            s.name = IntPtr.Zero;
            s.number_inputs = 0;
            s.number_outputs = 0;
            return 0;
        }

        /// <summary>
        /// Initializes the native library first, then asks Create for indexes 0 to count-1; a slot
        /// that Create cannot read is added to the list as null.
        /// </summary>
        public static List<DeviceInfo> GetDevices()
        {
            Initialization.Initialize();
            var devices = new List<DeviceInfo>();
            var count = javsaudio_device_get_count();
            for (int i = 0; i < count; ++i)
            {
                var dev = Create(i);
                devices.Add(dev);
            }
            return devices;
        }

        /// <summary>
        /// Returns null when native code gives no descriptor for the index; otherwise the name and
        /// driver type are copied as ANSI strings, so the result does not point into native memory.
        /// </summary>
        private static DeviceInfo Create(Int32 index)
        {
            var ptr = javsaudio_device_get(index);
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            // PtrToStructure copies the fields, so later changes to the native descriptor do not
            // affect this DeviceInfo.
            var d = (javsaudio_device_info)Marshal.PtrToStructure(ptr, typeof (javsaudio_device_info));
                
            var audioDevice = new DeviceInfo()
            { 
                name = Marshal.PtrToStringAnsi(d.name),
                driverType = Marshal.PtrToStringAnsi(d.driver_type),
                numberInputs = d.number_inputs,
                numberOutputs = d.number_outputs,
                defaultSampleRate = d.default_sample_rate,
                index = index
            };

            return audioDevice;
        }

        /// <summary>
        /// A negative native result means no match and is returned as null, which Device.Open then
        /// reports as false.
        /// </summary>
        public static DeviceInfo FindInput(string driverType, string name)
        {
            var index = javsaudio_device_find_input_by_name(driverType, name);
            if (index < 0)
            {
                return null;
            }
            return Create(index);
        }

        public static DeviceInfo FindOutput(string driverType, string name)
        {
            var index = javsaudio_device_find_output_by_name(driverType, name);
            if (index < 0)
            {
                return null;
            }
            return Create(index);
        }

        /// <summary>
        /// Uses the same negative-means-none convention as the name lookups.
        /// </summary>
        public static DeviceInfo GetDefaultOutput()
        {
            var index = javsaudio_device_get_default_output();
            if (index < 0)
            {
                return null;
            }
            return Create(index);
        }

        public int Index
        {
            get { return index; }
        }

        public string Name
        {
            get { return name; }
        }

        public string DriverType
        {
            get { return driverType; }
        }

        public int NumberInputs
        {
            get { return numberInputs;  }
        }

        public int NumberOutputs
        {
            get { return numberOutputs; }
        }

        public int DefaultSampleRate
        {
            get { return defaultSampleRate; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
