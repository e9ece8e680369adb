/*
 * Builds a WinForms window for the first device the SDK wrapper finds. It adds one
 * MasterChannelControl made from the first channel of GetChannels(handle, false), then one
 * ChannelControl for each channel of GetChannels(handle, false) and of GetChannels(handle, true).
 * All controls share the device handle, which is closed only after the window's message loop ends.
 */
using System;
using System.Collections.Generic;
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
            // Devices are enumerated before they are counted, and the count must be nonzero before
            // index 0 is opened.
            wrapper.EnumerateDevices();
            if (wrapper.GetDeviceCount() == 0)
            {
                Console.WriteLine("No USB audio device");
                return 1;
            }
            int handle = wrapper.OpenDeviceByIndex(0);
            TUsbAudioDeviceProperties properties = wrapper.GetDeviceProperties(handle);
            Console.WriteLine("Opened {0} {1} (API {2})", properties.manufacturerString, properties.productString, wrapper.GetAPIVersion());

            Form form = new Form { Text = properties.productString, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            form.Controls.Add(panel);
            var outputs = wrapper.GetChannels(handle, false);
            List<Control> controls = new List<Control> { new MasterChannelControl(handle, outputs[0]) };
            foreach (TUsbAudioChannelProperty channel in outputs)
                controls.Add(new ChannelControl(handle, channel));
            foreach (TUsbAudioChannelProperty channel in wrapper.GetChannels(handle, true))
                controls.Add(new ChannelControl(handle, channel));
            // Each control keeps its designed size: Mono's auto-size would stretch it to the row.
            foreach (Control control in controls)
            {
                control.AutoSize = false;
                panel.Controls.Add(control);
            }
            // The master control is not counted: with two channels in each list, the panel holds
            // five controls and four are reported.
            Console.WriteLine("Showing the master and {0} channel controls", panel.Controls.Count - 1);

            if (args.Length > 0)
            {
                // Interval is in milliseconds, so an argument of 3 gives 3000. The WinForms timer
                // ticks on the UI thread, and closing the form ends Application.Run.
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
