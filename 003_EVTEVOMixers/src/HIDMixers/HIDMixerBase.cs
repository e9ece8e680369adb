using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using HidLibrary;

namespace EVTEVO.Mixers.HIDMixers
{
    /// <summary>
    /// Base of the USB HID mixers. It finds and opens the first device of Devices, writes commands
    /// as output reports, reads replies on a background thread and hands each one to HandleMessage.
    /// Events are raised on the thread of SyncObject when one is set.
    /// </summary>
    public abstract class HIDMixerBase
    {
        private const int ReadTimeout = 200;

        private HidDevice device;
        private Thread reader;
        private volatile bool reading;
        private SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
        private Timer notificationTimer;

        protected HIDMixerBase(Dispatcher syncObject)
        {
            SyncObject = syncObject;
        }

        public event EventHandler<EventArgs> CommunicationStarted;
        public event EventHandler<EventArgs> CommunicationClosed;
        public event EventHandler<EventArgs> DeviceAdded;
        public event EventHandler<CommandErrorReceivedArgs> CommandErrorResponseReceived;
        public event EventHandler<BooleanResponseReceivedArgs> GetInputMutingResponseReceived;

        public Dispatcher SyncObject { get; set; }

        /// <summary>
        /// The vendor and product IDs of the devices this mixer drives.
        /// </summary>
        public virtual List<KeyValuePair<int, int>> Devices { get; set; }

        public virtual bool ReadContinuousEnabled
        {
            get { return true; }
        }

        public virtual bool AutoConnectEnabled
        {
            get { return false; }
        }

        public virtual bool AutoDetectionEnabled
        {
            get { return false; }
        }

        public bool IsConnected
        {
            get { return device != null && device.IsOpen; }
        }

        /// <summary>
        /// Opens the first device found and raises CommunicationStarted; false when none is found.
        /// </summary>
        public bool Connect()
        {
            if (IsConnected)
                return true;
            device = Devices.SelectMany(d => HidDevices.Enumerate(d.Key, d.Value)).FirstOrDefault();
            if (device == null)
                return false;
            device.OpenDevice();
            if (!device.IsOpen)
            {
                device = null;
                return false;
            }
            if (ReadContinuousEnabled)
            {
                reading = true;
                reader = new Thread(ReadLoop) { IsBackground = true, Name = "HID reader" };
                reader.Start();
            }
            FireEvent(CommunicationStarted, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Closes the device; raises CommunicationClosed when raiseEvent is set.
        /// </summary>
        public void Disconnect(bool raiseEvent)
        {
            HidDevice closing = device;
            reading = false;
            device = null;
            if (closing == null)
                return;
            if (reader != null && reader != Thread.CurrentThread)
                reader.Join(2 * ReadTimeout);
            closing.CloseDevice();
            if (raiseEvent)
                FireEvent(CommunicationClosed, EventArgs.Empty);
        }

        /// <summary>
        /// Watches for the mixer: DeviceAdded when one appears while disconnected, and
        /// CommunicationClosed when the connected one goes away.
        /// </summary>
        public void StartDeviceNotification()
        {
            if (notificationTimer != null)
                return;
            notificationTimer = new Timer(state =>
            {
                HidDevice current = device;
                if (current != null && !current.IsConnected)
                    Disconnect(true);
                else if (current == null && Devices.Any(d => HidDevices.Enumerate(d.Key, d.Value).Any()))
                    FireEvent(DeviceAdded, EventArgs.Empty);
            }, null, 1000, 1000);
        }

        public async Task GetFirmwareVersion()
        {
            await SendCommand(new HIDCommandMessage { Command = HIDCommandIDs.GetFirmwareVersion });
        }

        /// <summary>
        /// Stores the current settings in the mixer's profile slot.
        /// </summary>
        public async Task Save(int slot)
        {
            HIDCommandMessage message = new HIDCommandMessage { Command = HIDCommandIDs.Save };
            message.Parameters[0] = (byte)slot;
            await SendCommand(message);
        }

        public async Task EnableDemoMode(bool enabled)
        {
            HIDCommandMessage message = new HIDCommandMessage { Command = HIDCommandIDs.EnableDemoMode };
            message.Data = new byte[] { (byte)(enabled ? 1 : 0) };
            await SendCommand(message);
        }

        /// <summary>
        /// Writes the command's reports; one command at a time, from any thread.
        /// </summary>
        public async Task SendCommand(HIDCommandMessage message)
        {
            await sendLock.WaitAsync();
            try
            {
                HidDevice target = device;
                if (target == null)
                    throw new InvalidOperationException("The mixer is not connected");
                await Task.Run(() =>
                {
                    foreach (byte[] report in message.GetReports())
                    {
                        if (!target.Write(report))
                            throw new InvalidOperationException("Writing to the mixer failed");
                    }
                });
            }
            finally
            {
                sendLock.Release();
            }
        }

        /// <summary>
        /// Handles the replies every mixer shares; subclasses pass on the IDs they do not handle.
        /// </summary>
        public virtual void HandleMessage(HIDCommandMessage message)
        {
            switch (message.Command)
            {
                case HIDCommandIDs.CommandError:
                    FireEvent(CommandErrorResponseReceived, new CommandErrorReceivedArgs(message));
                    break;
                case HIDCommandIDs.GetInputMuting:
                    FireEvent(GetInputMutingResponseReceived, new BooleanResponseReceivedArgs(message));
                    break;
            }
        }

        protected void FireEvent<T>(EventHandler<T> handler, T args)
        {
            if (handler == null)
                return;
            if (SyncObject != null && !SyncObject.CheckAccess())
                SyncObject.BeginInvoke(handler, this, args);
            else
                handler(this, args);
        }

        private void ReadLoop()
        {
            List<byte> received = new List<byte>();
            while (reading)
            {
                HidDevice source = device;
                if (source == null)
                    break;
                HidDeviceData data = source.Read(ReadTimeout);
                if (data.Status == HidDeviceData.ReadStatus.NotConnected)
                {
                    Disconnect(true);
                    break;
                }
                if (data.Status != HidDeviceData.ReadStatus.Success || data.Data.Length < 2)
                    continue;
                received.AddRange(data.Data.Skip(1));
                HIDCommandMessage message = HIDCommandMessage.Parse(received);
                if (message != null)
                {
                    received.Clear();
                    HandleMessage(message);
                }
            }
        }
    }
}
