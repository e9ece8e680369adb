/*
 * Builds, for one output of an audio device, six level-control wrappers and one PA-control
 * wrapper, and exposes each as a property. The constructor stores the device and output number,
 * then calls CreateWrappers, which builds every wrapper from those two values.
 */
using Caliburn.Micro;
using EVTEVO.P306Tool.Models;
using EVTEVO.P306Tool.SupportFiles;
using EVTEVO.P306Tool.Views;

namespace EVTEVO.P306Tool.ViewModels
{
    public class OutputViewModel : Conductor<object>
    {
        private AudioDevice device;
        /// <summary>
        /// Passed unchanged to all seven wrappers, so they all target the same output.
        /// </summary>
        private int outputNumber;
        private LevelControlInputWrapper control1;
        private LevelControlInputWrapper control2;
        private LevelControlInputWrapper control3;
        private LevelControlInputWrapper control4;
        private LevelControlInputWrapper control5;
        private LevelControlInputWrapper control6;

        private PAControlWrapper paControl1;

        /// <summary>
        /// A setter only replaces the stored wrapper; nothing else is rebuilt or notified.
        /// </summary>
        public LevelControlInputWrapper LevelControlWrapper1 { get { return control1; } set { control1 = value; } }
        public LevelControlInputWrapper LevelControlWrapper2 { get { return control2; } set { control2 = value; } }
        public LevelControlInputWrapper LevelControlWrapper3 { get { return control3; } set { control3 = value; } }
        public LevelControlInputWrapper LevelControlWrapper4 { get { return control4; } set { control4 = value; } }
        public LevelControlInputWrapper LevelControlWrapper5 { get { return control5; } set { control5 = value; } }
        public LevelControlInputWrapper LevelControlWrapper6 { get { return control6; } set { control6 = value; } }

        public PAControlWrapper PAControlWrapper1 { get { return paControl1; } set { paControl1 = value; } }

        public OutputViewModel(AudioDevice _device, int _outputNumber)
        {
            device = _device;
            outputNumber = _outputNumber;

            // Must come after both assignments, because CreateWrappers reads device and
            // outputNumber.
            CreateWrappers();
        }

        private void CreateWrappers()
        {
            // The third argument runs 0 to 5, so LevelControlWrapper1 gets index 0 and
            // LevelControlWrapper6 gets index 5.
            control1 = new AudioOutputSource(device, outputNumber, 0);
            control2 = new AudioOutputSource(device, outputNumber, 1);
            control3 = new AudioOutputSource(device, outputNumber, 2);
            control4 = new AudioOutputSource(device, outputNumber, 3);
            control5 = new AudioOutputSource(device, outputNumber, 4);
            control6 = new AudioOutputSource(device, outputNumber, 5);
            // The PA wrapper takes no index, only the device and output number.
            paControl1 = new PAControlSource(device, outputNumber);
        }
    }
}
