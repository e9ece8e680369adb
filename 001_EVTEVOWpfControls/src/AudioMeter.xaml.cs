/*
 * Draws an audio level meter whose bar length is the Level property, taken as a fraction of the
 * control's width (horizontal) or height (vertical or circular). Each Level change goes through
 * LevelChanged to SetAudioMeterLevel, which sets the pixel size MeterSize, raises PeakSize and
 * restarts the peak hold. When the hold ends, PeakRolloffTimer lowers the peak in steps. With
 * EnforceRolloff on, drops in Level are shown as a fall of RollingLevel driven by
 * LevelRolloffTimer rather than a jump. OnRenderSizeChanged picks the orientation from the aspect
 * ratio and sets the step sizes and ThresholdSize, and all timers tick on the UI dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace EVTEVO.Wpf.Controls
{
    public class AudioMeter : Control
    {
        /// <summary>
        /// Clears Clipped two seconds after it was last set true.
        /// </summary>
        DispatcherTimer ClipTimer = new DispatcherTimer();
        /// <summary>
        /// Lowers PeakSize every 33 ms, but only after the peak hold has ended.
        /// </summary>
        DispatcherTimer PeakRolloffTimer = new DispatcherTimer();
        /// <summary>
        /// Keeps the peak marker still for one second after the peak last rose.
        /// </summary>
        DispatcherTimer PeakTimer = new DispatcherTimer();
        DispatcherTimer LevelRolloffTimer = new DispatcherTimer();
        /// <summary>
        /// Pixels taken off PeakSize per rolloff tick, one twentieth of the meter length, so a
        /// full-length peak falls in 20 ticks.
        /// </summary>
        double _peakRolloffStep = 0;
        double _levelRolloffStep = 0;
        /// <summary>
        /// Fraction of full scale dropped per fall tick, about 0.069, so a fall from 1.0 to 0 takes
        /// 15 ticks (58 / 4 = 14.5).
        /// </summary>
        const double LevelRolloffStep = 4.0/58.0;
        /// <summary>
        /// Level actually drawn; during an enforced fall it sits above Level until the fall catches
        /// up.
        /// </summary>
        float _rollingLevel = 0;

        static AudioMeter()
        {
            // Makes the control take its look from the theme style keyed on AudioMeter.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AudioMeter), new FrameworkPropertyMetadata(typeof(AudioMeter)));
        }

        public AudioMeter()
        {
            // Clip indicator timer
            ClipTimer.Interval = new TimeSpan(0, 0, 2);
            ClipTimer.Tick += new EventHandler(ClipTimer_Tick);

            // Peak level rolloff timer
            PeakRolloffTimer.Interval = new TimeSpan(0, 0, 0, 0, 33);
            PeakRolloffTimer.Tick += new EventHandler(PeakRolloffTimer_Tick);

            // Peak level hold timer
            PeakTimer.Interval = new TimeSpan(0, 0, 1);
            PeakTimer.Tick += new EventHandler(PeakTimer_Tick);

            // Level rolloff timer
            LevelRolloffTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
            LevelRolloffTimer.Tick += new EventHandler(LevelRolloffTImer_Tick);

            // Temporary threshold default
            ThresholdDecibles = -18;
        }

        #region DependencyProperty and Properties

        /// <summary>
        /// Fraction of full scale: SetAudioMeterLevel multiplies it by the meter length, and values
        /// above 0.99 set Clipped.
        /// </summary>
        public static DependencyProperty LevelProperty = DependencyProperty.Register("Level", typeof(float), typeof(AudioMeter), new PropertyMetadata(new PropertyChangedCallback(LevelChanged)));
        public float Level
        {
            get { return (float)GetValue(LevelProperty); }
            set { SetValue(LevelProperty, value); }
        }

        /// <summary>
        /// Plain field with no change notification; only MeterSize shows its effect on screen.
        /// </summary>
        public float RollingLevel
        {
            get { return _rollingLevel; }
            set { _rollingLevel = value; }
        }

        /// <summary>
        /// Fraction subtracted from RollingLevel per fall tick; stays 0 until OnRenderSizeChanged
        /// or the EnforceRolloff callback sets it.
        /// </summary>
        public double RollingOffset
        {
            get { return _levelRolloffStep; }
            set { _levelRolloffStep = value; }
        }

        public static DependencyProperty EnforceRolloffProperty = DependencyProperty.Register("EnforceRolloff", typeof(bool), typeof(AudioMeter), new PropertyMetadata(false, OnEnforceRolloffPropertyChanged));
        public bool EnforceRolloff
        {
            get { return (bool)GetValue(EnforceRolloffProperty); }
            set { SetValue(EnforceRolloffProperty, value); }
        }

        /// <summary>
        /// Example with EnforceRolloff on: RollingLevel 0.8 and Level drops to 0.5, so the fall
        /// timer starts and MeterSize stays at 0.8 until the ticks bring it down.
        /// </summary>
        private static void LevelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var meter = sender as AudioMeter;
            // A rise, an equal value or rolloff being off jumps straight to Level and cancels any
            // fall in progress.
            if (!meter.EnforceRolloff || meter.RollingLevel <= meter.Level)
            {
                meter.RollingLevel = meter.Level;
                meter.LevelRolloffTimer.Stop();
            }
            else if (!meter.LevelRolloffTimer.IsEnabled)
            {
                // The first step of a fall waits 50 ms. Later ticks shorten the interval, so it
                // has to be reset here, but only when no fall is running: setting Interval on a
                // running timer restarts its wait, and updates faster than that stop the fall.
                meter.LevelRolloffTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                meter.LevelRolloffTimer.Start();
            }
            // Redraws in both branches; during a fall this repaints the old RollingLevel, which
            // can still raise the peak.
            meter.SetAudioMeterLevel(meter.RollingLevel);
        }

        public static DependencyProperty MeterSizeProperty = DependencyProperty.Register("MeterSize", typeof(double), typeof(AudioMeter), new PropertyMetadata(new PropertyChangedCallback(MeterSizeChanged)));
        public double MeterSize
        {
            get { return (double)GetValue(MeterSizeProperty); }
            private set { SetValue(MeterSizeProperty, value); }
        }

        /// <summary>
        /// Centres the level circle vertically: height 100 and size 60 give an offset of 20. Only
        /// circular meters use it.
        /// </summary>
        private static void MeterSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var meter = sender as AudioMeter;
            if (meter.MeterOrientation == MeterOrientation.Circular)
            {
                meter.MeterEllipseOffset = (meter.ActualHeight - (double)e.NewValue) / 2;
            }
        }

        public static DependencyProperty MeterEllipseOffsetProperty = DependencyProperty.Register("MeterEllipseOffset", typeof(double), typeof(AudioMeter));
        public double MeterEllipseOffset
        {
            get { return (double)GetValue(MeterEllipseOffsetProperty); }
            private set { SetValue(MeterEllipseOffsetProperty, value); }
        }

        /// <summary>
        /// Read only in OnRenderSizeChanged, so a new value changes ThresholdSize after the next
        /// size change.
        /// </summary>
        public double ThresholdDecibles { get; set; }

        public static DependencyProperty ThresholdSizeProperty = DependencyProperty.Register("ThresholdSize", typeof(double), typeof(AudioMeter));
        public double ThresholdSize
        {
            get { return (double)GetValue(ThresholdSizeProperty); }
            set { SetValue(ThresholdSizeProperty, value); }
        }

        public static DependencyProperty PeakBrushProperty = DependencyProperty.Register("PeakBrush", typeof(Brush), typeof(AudioMeter));

        public static DependencyProperty PeakSizeProperty = DependencyProperty.Register("PeakSize", typeof(double), typeof(AudioMeter), new PropertyMetadata(new PropertyChangedCallback(PeakSizeChanged)));
        public double PeakSize
        {
            get { return (double)GetValue(PeakSizeProperty); }
            private set { SetValue(PeakSizeProperty, value); }
        }

        private static void PeakSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var meter = sender as AudioMeter;
            if (meter.MeterOrientation == MeterOrientation.Circular)
            {
                meter.PeakEllipseOffset = (meter.ActualHeight - (double)e.NewValue) / 2;
            }
        }

        public static DependencyProperty PeakEllipseOffsetProperty = DependencyProperty.Register("PeakEllipseOffset", typeof(double), typeof(AudioMeter));
        public double PeakEllipseOffset
        {
            get { return (double)GetValue(PeakEllipseOffsetProperty); }
            private set { SetValue(PeakEllipseOffsetProperty, value); }
        }

        public static DependencyProperty ClippedProperty = DependencyProperty.Register("Clipped", typeof(bool), typeof(AudioMeter));
        /// <summary>
        /// Setting true calls Stop and then Start, so each clip restarts the two-second wait. A
        /// binding writing the property directly skips this setter and its timer.
        /// </summary>
        public bool Clipped
        {
            get { return (bool)GetValue(ClippedProperty); }
            set
            {
                SetValue(ClippedProperty, value);
                if (value)
                {
                    ClipTimer.Stop();
                    ClipTimer.Start();
                }
            }
        }

        public static DependencyProperty ClippedBrushProperty = DependencyProperty.Register("ClippedBrush", typeof(Brush), typeof(AudioMeter));
        public Brush ClippedBrush
        {
            get { return (Brush)GetValue(ClippedBrushProperty); }
            set { SetValue(ClippedBrushProperty, value); }
        }

        public Brush PeakBrush
        {
            get { return (Brush)GetValue(PeakBrushProperty); }
            set { SetValue(PeakBrushProperty, value); }
        }

        public static DependencyProperty MeterOrientationProperty = DependencyProperty.Register("MeterOrientation", typeof(MeterOrientation), typeof(AudioMeter), new PropertyMetadata(MeterOrientation.Horizontal));
        public MeterOrientation MeterOrientation
        {
            get { return (MeterOrientation)GetValue(MeterOrientationProperty); }
            private set { SetValue(MeterOrientationProperty, value); }
        }

        /// <summary>
        /// Square gives Circular, wider gives Horizontal, taller gives Vertical. Example: 200 x 20
        /// becomes Horizontal with a peak step of 10 pixels.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            if (ActualWidth == ActualHeight)
            {
                MeterOrientation = MeterOrientation.Circular;
            }
            else if (ActualWidth > ActualHeight)
            {
                MeterOrientation = MeterOrientation.Horizontal;
            }
            else if (ActualWidth < ActualHeight)
            {
                MeterOrientation = MeterOrientation.Vertical;
            }

            if (MeterOrientation == MeterOrientation.Horizontal)
            {
                _peakRolloffStep = ActualWidth / 20;
            }
            else
            {
                // Vertical and circular meters both measure along the height.
                _peakRolloffStep = ActualHeight / 20;
            }

            // Threshold marker position in pixels: the linear factor for ThresholdDecibles times
            // the meter length.
            ThresholdSize = Decibels.DecibelsToLinear(ThresholdDecibles) * (MeterOrientation == MeterOrientation.Horizontal ? ActualWidth : ActualHeight);
            if (EnforceRolloff)
            {
                // Restores the fall step whenever the layout changes while rolloff is enforced.
                RollingOffset = LevelRolloffStep;
            }
            base.OnRenderSizeChanged(sizeInfo);
        }

        #endregion

        #region Class Members

        private void ClipTimer_Tick(object sender, System.EventArgs e)
        {
            // If we hit the Clip Timer Tick event it means the clip timer has expires and should be reset
            ClipTimer.Stop();
            Clipped = false;
        }

        private void PeakTimer_Tick(object sender, System.EventArgs e)
        {
            // If we hit the Peak Hold Timer tick then the peak hold timer has expires and we should start rolling off the peak indicator
            PeakTimer.Stop();
            PeakRolloffTimer.Start();
        }

        /// <summary>
        /// Example: step 10 and peak 25 go to 15, then 5, then 5 is below the step, so the peak
        /// snaps to 0 and the timer stops.
        /// </summary>
        private void PeakRolloffTimer_Tick(object sender, System.EventArgs e)
        {
            if (PeakSize < _peakRolloffStep)
            {
                PeakRolloffTimer.Stop();
                PeakSize = 0;
            }
            else
            {
                PeakSize -= _peakRolloffStep;
            }
        }

        /// <summary>
        /// Stops first, so each tick acts once and only the else branch re-arms the timer, with a 4
        /// ms interval for the rest of the fall. Example: offset 0.069, RollingLevel 0.5, Level 0.3
        /// go to 0.431, then 0.362, then 0.293 would pass Level, so it snaps to 0.3.
        /// </summary>
        private void LevelRolloffTImer_Tick(object sender, System.EventArgs e)
        {
            LevelRolloffTimer.Stop();
            // Ends the fall if Level has risen to the drawn level, or if one more step would go
            // past it.
            if (Level >= RollingLevel || RollingLevel - RollingOffset <= Level)
            {
                RollingLevel = Level;
            }
            else
            {
                LevelRolloffTimer.Interval = new TimeSpan(0, 0, 0, 0, 4);
                RollingLevel = (float)(RollingLevel - RollingOffset);
                LevelRolloffTimer.Start();
            }
            SetAudioMeterLevel(RollingLevel);
        }

        /// <summary>
        /// The pixel size comes from useLevel, but the clip test reads Level itself.
        /// </summary>
        public void SetAudioMeterLevel(float useLevel)
        {
            var levelSize = 0.0;
            if (MeterOrientation == MeterOrientation.Horizontal)
            {
                levelSize = useLevel * ActualWidth;
            }
            else
            {
                levelSize = useLevel * ActualHeight;
            }

            MeterSize = levelSize;

            // The peak only rises here; it falls only through the rolloff timer after the hold.
            if (levelSize > PeakSize)
            {
                // Set the peak level to the new level and restart the peak rolloff
                PeakSize = levelSize;
                PeakRolloffTimer.Stop();
                // Start alone leaves a running hold as it is, so Stop first restarts it.
                PeakTimer.Stop();
                PeakTimer.Start();
            }

            if (Level > 0.99)
            {
                Clipped = true;
            }
        }
        #endregion

        /// <summary>
        /// Kept in step with the property by the framework on every change, including ones made in
        /// XAML or by binding.
        /// </summary>
        public static void OnEnforceRolloffPropertyChanged(DependencyObject doj, DependencyPropertyChangedEventArgs dp)
        {
            AudioMeter _this = (AudioMeter)doj;
            _this.EnforceRolloff = (bool)dp.NewValue;
            // Turned on after layout, the step that OnRenderSizeChanged sets would stay 0.
            if (_this.EnforceRolloff)
            {
                _this.RollingOffset = LevelRolloffStep;
            }
        }
    }

}
