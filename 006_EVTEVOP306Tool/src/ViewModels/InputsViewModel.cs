/*
 * A Caliburn.Micro conductor that exposes the six input level controls of one AudioDevice for
 * binding. The constructor stores the device and builds one AudioInputSource per input, for
 * indexes 0 through 5, each given that same device. The six properties hand these wrappers to the
 * view. Disposing the view model disposes the device itself, so the device is treated as owned
 * here.
 */
using System;
using Caliburn.Micro;
using EVTEVO.Mixers.HIDMixers;
using EVTEVO.P306Tool.Models;
using EVTEVO.P306Tool.SupportFiles;
using System.Windows;

namespace EVTEVO.P306Tool.ViewModels
{
    public class InputsViewModel : Conductor<Object>, IDisposable
    {
        #region Data Members
        private LevelControlInputWrapper control1, control2, control3;
        private LevelControlInputWrapper control4, control5, control6;

        /// <summary>
        /// Set only by the constructor and cleared by Dispose; all six wrappers are built on this
        /// one instance.
        /// </summary>
        AudioDevice device;
        #endregion
        #region Constructor
        public InputsViewModel(AudioDevice _device)
        {
            device   = _device;

            CreateWrappers();
        }
        #endregion
        #region Public Properties
        public LevelControlInputWrapper LevelControlWrapper1
        {
            get { return control1; }
            set { control1 = value; }
        }
        public LevelControlInputWrapper LevelControlWrapper2
        {
            get { return control2; }
            set { control2 = value; }
        }
        public LevelControlInputWrapper LevelControlWrapper3
        {
            get { return control3; }
            set { control3 = value; }
        }
        public LevelControlInputWrapper LevelControlWrapper4
        {
            get { return control4; }
            set { control4 = value; }
        }
        public LevelControlInputWrapper LevelControlWrapper5
        {
            get { return control5; }
            set { control5 = value; }
        }
        public LevelControlInputWrapper LevelControlWrapper6
        {
            get { return control6; }
            set { control6 = value; }
        }
        /// <summary>
        /// Read straight from the device each time, and writes from the view are ignored. The
        /// device is null after Dispose, so this must not be read then.
        /// </summary>
        public System.Windows.Visibility AudioBlockMarkerVisibility
        {
            get { return device.AudioBlockMarkerEnable; }
            set { } 
        }
        #endregion 
        #region Private Methods
        /// <summary>
        /// Index n goes to control n+1, so LevelControlWrapper1 drives input 0 and
        /// LevelControlWrapper6 drives input 5.
        /// </summary>
        private void CreateWrappers()
        {
            control1 = new AudioInputSource(device, 0);
            control2 = new AudioInputSource(device, 1);
            control3 = new AudioInputSource(device, 2);
            control4 = new AudioInputSource(device, 3);
            control5 = new AudioInputSource(device, 4);
            control6 = new AudioInputSource(device, 5);
        }
        #endregion  

        #region Deconstructors
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the device is released, and the field is cleared so a second Dispose does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (device != null)
                {
                    device.Dispose();
                    device = null;
                }
 
            }
        }
        #endregion
    }
}
