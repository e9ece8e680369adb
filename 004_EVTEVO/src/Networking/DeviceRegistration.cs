/*
 * Blocking registration calls against a device at a given IP address. Each one creates a
 * DeviceRegisterHelper for that address, starts one request (location, another device, database,
 * or unregister), and returns the bool from WaitAndGetResult, so the caller's thread waits for the
 * outcome. The combined database-and-location call runs two of these in sequence.
 */
using System;
using System.Net;

namespace EVTEVO.Networking
{
    public static class  DeviceRegistration
    {
        public static bool RegisterDeviceToLocation(IPAddress ipAddress, Guid locationID, bool initialDevice) 
        {
            DeviceRegisterHelper helper = new DeviceRegisterHelper(ipAddress);
            helper.RegisterWithLocation(locationID, initialDevice);
            return helper.WaitAndGetResult();
        }

        public static bool RegisterDeviceToDevice(IPAddress ipOfDevice, IPAddress ipOfDeviceToRegisterWith) 
        {
            DeviceRegisterHelper helper = new DeviceRegisterHelper(ipOfDevice);
            helper.RegisterWithDevice(ipOfDeviceToRegisterWith);
            return helper.WaitAndGetResult();
        }

        public static bool RegisterDeviceToDatabase(IPAddress ipAddress,IPAddress databaseIP, ushort databasePort, string databaseName, string instance, string userName, string password) 
        {
            DeviceRegisterHelper helper = new DeviceRegisterHelper(ipAddress);
            helper.RegisterDeviceWithDatabase(databaseIP, databasePort, databaseName, instance, userName, password);
            return helper.WaitAndGetResult();
        }

        public static bool RegisterDeviceToDatabaseAndLocation(IPAddress ipAddress, IPAddress databaseIP, ushort databasePort, string databaseName, string instance, string userName, string password, Guid locationId, bool initialDevice)
        {
            // The database step runs first, and the location step runs only if it succeeded; a
            // false from either step is returned unchanged.
            bool result = RegisterDeviceToDatabase(ipAddress, databaseIP, databasePort, databaseName, instance, userName, password);
            if (result)
            {
                // Blocks the calling thread for 5 seconds between the two registration steps.
                System.Threading.Thread.Sleep(5000);
                result = RegisterDeviceToLocation(ipAddress, locationId, initialDevice);
            }
            return result;
        }

        public static bool UnRegisterDevice(IPAddress ipAddress, Guid deviceID)
        {
            DeviceRegisterHelper helper = new DeviceRegisterHelper(ipAddress);
            helper.UnRegisterDevice(deviceID);
            return helper.WaitAndGetResult();
        }
    }
}
