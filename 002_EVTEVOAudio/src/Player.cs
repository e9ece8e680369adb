/*
 * Wraps a native file player: the constructor creates it and registers status and stats callbacks,
 * and most members then forward directly to native calls through the stored handle. The class
 * keeps its own list of opened files and the last reported status, which Seek uses to reopen the
 * files and restore playback. Status changes arrive on a native thread and are raised to
 * subscribers on the thread pool. Dispose frees the native player once; the finalizer frees it
 * only when Dispose was never called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    public class Player : IDisposable
    {
        /// <summary>
        /// Holds only files whose native open succeeded, in the order they were opened, so Seek can
        /// reopen the same set in the same order.
        /// </summary>
        List<string> files = new List<string>();

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr javsaudio_player_create();

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_player_delete(System.Runtime.InteropServices.HandleRef playerHandle);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_player_set_output(System.Runtime.InteropServices.HandleRef playerHandle, [MarshalAs(UnmanagedType.LPStr)] string driver_type, [MarshalAs(UnmanagedType.LPStr)] string device_name);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_player_play(System.Runtime.InteropServices.HandleRef readerHandle);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_player_pause(System.Runtime.InteropServices.HandleRef readerHandle);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_player_set_volume(System.Runtime.InteropServices.HandleRef readerHandle, float volume);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern float javsaudio_player_get_volume(System.Runtime.InteropServices.HandleRef readerHandle);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double javsaudio_player_seek(System.Runtime.InteropServices.HandleRef readerHandle, double position);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double javsaudio_player_get_duration(System.Runtime.InteropServices.HandleRef readerHandle);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double javsaudio_player_get_position(System.Runtime.InteropServices.HandleRef readerHandle);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_player_get_status(System.Runtime.InteropServices.HandleRef player);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_player_open_file(System.Runtime.InteropServices.HandleRef readerHandle, string filename);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_player_close_files(System.Runtime.InteropServices.HandleRef readerHandle);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 javsaudio_player_get_number_input_channels(System.Runtime.InteropServices.HandleRef player);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_player_enable_input_channel(System.Runtime.InteropServices.HandleRef player, Int32 channel, Int32 enable);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Mix javsaudio_player_get_out_mix(System.Runtime.InteropServices.HandleRef player);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_player_set_out_mix(System.Runtime.InteropServices.HandleRef player, Mix mixdown_type);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_player_set_status_callback(System.Runtime.InteropServices.HandleRef player, javsaudio_player_status_event callback, IntPtr user_data);

        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void javsaudio_player_set_stats_callback(System.Runtime.InteropServices.HandleRef player, javsaudio_player_frame_stats callback, IntPtr user_data);

        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        delegate void javsaudio_player_status_event(IntPtr player, Int32 new_status, IntPtr user_data);

        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        delegate void javsaudio_player_frame_stats(IntPtr player, ref Interop.javsaudio_frame_stats stats, IntPtr user_data);

        /// <summary>
        /// Every native call goes through this handle; after Dispose it holds a zero pointer.
        /// </summary>
        System.Runtime.InteropServices.HandleRef playerHandle;
        /// <summary>
        /// Both callback delegates are kept in fields so they stay reachable while native code
        /// holds their function pointers.
        /// </summary>
        javsaudio_player_status_event playerStatusCallback;
        javsaudio_player_frame_stats playerStatsCallback;
        PlayerStatus status;

        string audioDriverType;
        string audioDeviceName;

        /// <summary>
        /// The library is initialized before the native player is created, and both callbacks are
        /// registered right away, so status changes are seen from the start.
        /// </summary>
        public Player()
        {
            Initialization.Initialize();
            var handle = javsaudio_player_create();
            playerHandle = new System.Runtime.InteropServices.HandleRef(this, handle);
            playerStatusCallback = new javsaudio_player_status_event(OnPlayerStatusCallback);
            javsaudio_player_set_status_callback(playerHandle, playerStatusCallback, IntPtr.Zero);
            playerStatsCallback = new javsaudio_player_frame_stats(OnPlayerStatsCallback);
            javsaudio_player_set_stats_callback(playerHandle, playerStatsCallback, IntPtr.Zero);
        }

        /// <summary>
        /// The native player is freed here in the finalizer unless Dispose has already released it.
        /// </summary>
        ~Player()
        {
            javsaudio_player_delete(playerHandle);
        }

        public event EventHandler<PlayerStatusEventArgs> StatusChanged;

        public Int32 Play()
        {
            return javsaudio_player_play(playerHandle);
        }

        public Int32 Pause()
        {
            return javsaudio_player_pause(playerHandle);
        }

        public double PlayRate
        {
            get { return 1.0; }
            set { }
        }

        public float Volume
        {
            get { return javsaudio_player_get_volume(playerHandle); }

            set { javsaudio_player_set_volume(playerHandle, value); }
        }

        public Mix Mix
        {
            get
            {
                return javsaudio_player_get_out_mix(playerHandle);
            }

            set
            {
                javsaudio_player_set_out_mix(playerHandle, value);
            }
        }

        public double Duration
        {
            get { return javsaudio_player_get_duration(playerHandle); }
        }

        public double Position
        {
            get { return javsaudio_player_get_position(playerHandle); }
        }

        public int NumberInputChannels
        {
            get { return javsaudio_player_get_number_input_channels(playerHandle); }
        }

        /// <summary>
        /// Pairs every device with every preferred driver entry, keeps pairs where the device has
        /// outputs and its driver type contains that entry's name, and sorts by preference index.
        /// With one entry, a device whose driver type contains it and which has 2 outputs is kept
        /// once, and a device with 0 outputs is dropped.
        /// </summary>
        public static DeviceInfo[] GetSupportedOutputDevices()
        {
            // the following are sorted preference order
            var preferred = new[]{
                    new { Index = 0, Type ="DirectSound"},
               };

            return DeviceInfo.GetDevices().SelectMany(d =>
                preferred,
                        (d, p) => new { d, p })
                                .Where(d => d.d.NumberOutputs > 0 && d.d.DriverType.Contains(d.p.Type))
                                .OrderBy(d => d.p.Index)
                                .Select(d => d.d).ToArray();
        }

        /// <summary>
        /// Matches on exact name among the supported devices only; if nothing matches, it returns
        /// without changing anything or throwing.
        /// </summary>
        public void SetOutputDevice(string name)
        {
            var device = GetSupportedOutputDevices().Where(d => d.Name == name).FirstOrDefault();
            if (device != null)
            {
                SetOutputDevice(device.DriverType, device.Name);
            }
        }

        /// <summary>
        /// The chosen driver and device name are stored only when the native call returns 0; any
        /// other result throws and leaves the previous values.
        /// </summary>
        public void SetOutputDevice(string driverType, string deviceName)
        {
            var result = javsaudio_player_set_output(playerHandle, driverType, deviceName);
            if (result == 0)
            {
                audioDriverType = driverType;
                audioDeviceName = deviceName;
            }
            else
            {
                throw new Exception("Unable to set device");
            }
        }

        /// <summary>
        /// When the target lies past the current duration, the player is paused, its files are
        /// closed and reopened, and playback resumes if it was playing; after that, or straight
        /// away, the native seek runs and its result is returned.
        /// </summary>
        public double Seek(double position)
        {
            // workaround is to reload the file
            if (javsaudio_player_get_duration(playerHandle) < position)
            {
                // The status is saved before Pause, because the pause may trigger a callback that
                // overwrites status.
                var prevState = status;
                Pause();
                // Copied first because CloseFiles empties files and each successful OpenFile adds
                // to it again, so looping over the live list would not work.
                var prevFiles = new List<string>(files);
                CloseFiles();
                foreach (var filename in prevFiles)
                {
                    OpenFile(filename);
                } 
                // Playback restarts only if it was playing before the reload; a paused or stopped
                // player stays that way.
                if (prevState == PlayerStatus.Playing)
                {
                    Play();
                }
            }
            return javsaudio_player_seek(playerHandle, position);
        }

        public PlayerStatus Status
        {
            get { return status; }
        }

        /// <summary>
        /// Returns the native result as is, and records the name only on 0, so the file list
        /// matches what native code actually opened.
        /// </summary>
        public Int32 OpenFile(string filename)
        {
            var result = javsaudio_player_open_file(playerHandle, filename);
            if (result == 0)
            {
                files.Add(filename);
            }
            return result;
        }

        /// <summary>
        /// Clears the managed list before closing natively, so Seek must copy the list before
        /// calling this.
        /// </summary>
        public void CloseFiles()
        {
            files.Clear();
            javsaudio_player_close_files(playerHandle);
        }

        public void EnableInputChannel(int channel, bool enable)
        {
            // The bool is mapped to the native integer flag: 1 to enable, 0 to disable.
            javsaudio_player_enable_input_channel(playerHandle, channel, enable == true ? 1 : 0);
        }

        /// <summary>
        /// Runs on a native thread: it saves the new status right away and queues the event, so
        /// native code is not held up by subscribers.
        /// </summary>
        private void OnPlayerStatusCallback(IntPtr player, Int32 new_status, IntPtr user_data)
        {
            status = (PlayerStatus)new_status;
            // The queued work reads status when it runs, not when it was queued, so if two changes
            // arrive quickly, both events may report the later status.
            System.Threading.ThreadPool.QueueUserWorkItem((param) =>
            {
                if (StatusChanged != null)
                {
                    StatusChanged(this, new PlayerStatusEventArgs() { Status = status });
                }
            });
        }

        private void OnPlayerStatsCallback(IntPtr player, ref Interop.javsaudio_frame_stats stats, IntPtr user_data)
        {

        }

        public void Dispose()
        {
            // The zero-handle check makes repeated calls harmless; after the first call the handle
            // is replaced with a zero pointer and the finalizer is suppressed.
            if (playerHandle.Handle != IntPtr.Zero)
            {
                javsaudio_player_delete(playerHandle);
                playerHandle = new System.Runtime.InteropServices.HandleRef(this, IntPtr.Zero);
            }
            GC.SuppressFinalize(this);
        }
    }
}
