/*
 * Builds one AudioInputSource for each input index 0 to 5 over a single shared AudioDevice, so
 * each row reads and writes that input's settings in the device's profile. The class also exposes
 * the device's block-marker visibility, and disposing it disposes the device itself.
 */
using System;
using EVTEVO.NimbleTool.Models;
using EVTEVO.NimbleTool.SupportFiles;

namespace EVTEVO.NimbleTool.ViewModels
{
    /// <summary>
    /// The inputs page: one level row for each of the Nimble's six inputs.
    /// </summary>
    public class InputsViewModel : Conductor<object>, IDisposable
    {
        private AudioDevice device;

        public InputsViewModel(AudioDevice _device)
        {
            device = _device;
            // Indexes are zero-based while the property names count from 1, so
            // LevelControlWrapper1 is input 0.
            LevelControlWrapper1 = new AudioInputSource(device, 0);
            LevelControlWrapper2 = new AudioInputSource(device, 1);
            LevelControlWrapper3 = new AudioInputSource(device, 2);
            LevelControlWrapper4 = new AudioInputSource(device, 3);
            LevelControlWrapper5 = new AudioInputSource(device, 4);
            LevelControlWrapper6 = new AudioInputSource(device, 5);
        }

        public LevelControlInputWrapper LevelControlWrapper1 { get; private set; }
        public LevelControlInputWrapper LevelControlWrapper2 { get; private set; }
        public LevelControlInputWrapper LevelControlWrapper3 { get; private set; }
        public LevelControlInputWrapper LevelControlWrapper4 { get; private set; }
        public LevelControlInputWrapper LevelControlWrapper5 { get; private set; }
        public LevelControlInputWrapper LevelControlWrapper6 { get; private set; }

        public System.Windows.Visibility AudioBlockMarkerVisibility
        {
            get { return device.AudioBlockMarkerEnable; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The device is shared with every wrapper built above. After the first dispose the
            // field is null, so a second Dispose does nothing.
            if (disposing && device != null)
            {
                device.Dispose();
                device = null;
            }
        }
    }
}
