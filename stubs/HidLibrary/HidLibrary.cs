// Stand-in for the HidLibrary package, which is not served. It holds only the members that
// HIDMixerBase calls and hands a real USB HID device on to HidSharp. When the setting
// EVTEVO_STANDIN_MIXER (an environment variable) names a mixer model, Enumerate also finds the
// stand-in mixer of stubs/StandInMixer, which stands in for a device that cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HidLibrary
{
    public class HidDeviceData
    {
        public enum ReadStatus
        {
            Success,
            WaitTimedOut,
            NotConnected,
            ReadError
        }

        public HidDeviceData(byte[] data, ReadStatus status)
        {
            Data = data;
            Status = status;
        }

        public byte[] Data { get; private set; }

        public ReadStatus Status { get; private set; }
    }

    /// <summary>
    /// A HID device: reports are written and read whole, report ID first.
    /// </summary>
    public class HidDevice
    {
        private HidSharp.HidDevice device;
        private HidSharp.HidStream stream;

        protected HidDevice()
        {
        }

        internal HidDevice(HidSharp.HidDevice device)
        {
            this.device = device;
        }

        public virtual bool IsOpen
        {
            get { return stream != null; }
        }

        public virtual bool IsConnected
        {
            get { return HidSharp.DeviceList.Local.GetHidDevices(device.VendorID, device.ProductID).Any(d => d.DevicePath == device.DevicePath); }
        }

        public virtual void OpenDevice()
        {
            if (stream == null && !device.TryOpen(out stream))
                stream = null;
        }

        public virtual void CloseDevice()
        {
            if (stream != null)
                stream.Close();
            stream = null;
        }

        public virtual bool Write(byte[] data)
        {
            try
            {
                stream.Write(data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public virtual HidDeviceData Read(int timeout)
        {
            try
            {
                stream.ReadTimeout = timeout;
                return new HidDeviceData(stream.Read(), HidDeviceData.ReadStatus.Success);
            }
            catch (TimeoutException)
            {
                return new HidDeviceData(new byte[0], HidDeviceData.ReadStatus.WaitTimedOut);
            }
            catch (Exception)
            {
                return new HidDeviceData(new byte[0], IsConnected ? HidDeviceData.ReadStatus.ReadError : HidDeviceData.ReadStatus.NotConnected);
            }
        }
    }

    public static class HidDevices
    {
        public const string StandInSetting = "EVTEVO_STANDIN_MIXER";
        private const string StandInType = "EVTEVO.StandIn.StandInMixer, EVTEVO.StandIn.Mixer";

        /// <summary>
        /// The devices with this vendor ID and one of these product IDs that are plugged in.
        /// </summary>
        public static IEnumerable<HidDevice> Enumerate(int vendorId, params int[] productIds)
        {
            List<HidDevice> found = new List<HidDevice>();
            string model = Environment.GetEnvironmentVariable(StandInSetting);
            if (!string.IsNullOrEmpty(model))
            {
                Type standIn = Type.GetType(StandInType, true);
                HidDevice mixer = (HidDevice)standIn.GetMethod("Find").Invoke(null, new object[] { model, vendorId, productIds });
                if (mixer != null)
                    found.Add(mixer);
            }
            foreach (int productId in productIds)
            {
                foreach (HidSharp.HidDevice device in HidSharp.DeviceList.Local.GetHidDevices(vendorId, productId))
                    found.Add(new HidDevice(device));
            }
            return found;
        }
    }
}
