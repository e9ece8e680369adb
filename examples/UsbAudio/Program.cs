using System;
using System.Windows.Forms;
using EVTEVO.Audio.ThesyconManaged;
using EVTEVO.Audio.ThesyconManaged.Controls;

namespace EVTEVO.Examples.UsbAudio
{
    /// <summary>
    /// Opens the first USB audio device and shows its master control and a control for each
    /// channel. An optional argument closes the window after that many seconds.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            ThesyconSDKWrapper wrapper = new ThesyconSDKWrapper();
            wrapper.EnumerateDevices();
            if (wrapper.GetDeviceCount() == 0)
            {
                Console.WriteLine("No USB audio device");
                return 1;
            }
            int handle = wrapper.OpenDeviceByIndex(0);
            TUsbAudioDeviceProperties properties = wrapper.GetDeviceProperties(handle);
            Console.WriteLine("Opened {0} {1} (API {2})", properties.manufacturerString, properties.productString, wrapper.GetAPIVersion());

            Form form = new Form { Text = properties.productString, AutoSize = true };
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            var outputs = wrapper.GetChannels(handle, false);
            panel.Controls.Add(new MasterChannelControl(handle, outputs[0]));
            foreach (TUsbAudioChannelProperty channel in outputs)
                panel.Controls.Add(new ChannelControl(handle, channel));
            foreach (TUsbAudioChannelProperty channel in wrapper.GetChannels(handle, true))
                panel.Controls.Add(new ChannelControl(handle, channel));
            Console.WriteLine("Showing the master and {0} channel controls", panel.Controls.Count - 1);

            if (args.Length > 0)
            {
                Timer close = new Timer { Interval = int.Parse(args[0]) * 1000 };
                close.Tick += (s, e) => form.Close();
                close.Start();
            }
            Application.Run(form);
            wrapper.CloseDevice(handle);
            return 0;
        }
    }
}
