/*
 * Shows an audio meter built on RangeBase: Value is mapped onto Minimum..Maximum and scaled to the
 * control's longer side to give LevelSize and PeakSize in pixels. OnValueChanged only raises these
 * sizes. A 33 ms timer that runs from construction lowers the level on every tick and lowers the
 * peak once the one-second peakTimer has stopped. The size setters also work out the top-left
 * corner of centred ellipses from the half-width and half-height stored at resize. Orientation,
 * threshold position and the rolloff step are all recomputed from the new size in
 * OnRenderSizeChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;

namespace EVTEVO.Wpf.Controls
{
    public class AudioMeterOld : RangeBase
    {
        /// <summary>
        /// Half the height and half the width: the centre the level and peak ellipses are placed
        /// around.
        /// </summary>
        double _HeightCoefficient = 0;
        double _WidthCoeefficient = 0;
        /// <summary>
        /// Maximum minus Minimum, kept current by the range-change overrides.
        /// </summary>
        double _ValueRange = 0;
        /// <summary>
        /// Longer side of the control; a Value at Maximum maps to this many pixels.
        /// </summary>
        double _MaxSize = 0;
        protected internal static DependencyProperty LevelSizeProperty = DependencyProperty.Register("LevelSize", typeof(double), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty PeakSizeProperty = DependencyProperty.Register("PeakSize", typeof(double), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty PeakBrushProperty = DependencyProperty.Register("PeakBrush", typeof(Brush), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty EllipseTopProperty = DependencyProperty.Register("EllipseTop", typeof(double), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty EllipseLeftProperty = DependencyProperty.Register("EllipseLeft", typeof(double), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty PeakEllipseTopProperty = DependencyProperty.Register("PeakEllipseTop", typeof(double), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty PeakEllipseLeftProperty = DependencyProperty.Register("PeakEllipseLeft", typeof(double), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty ClippedProperty = DependencyProperty.Register("Clipped", typeof(bool), typeof(AudioMeterOld));
        protected internal static readonly DependencyProperty MeterOrientationProperty = DependencyProperty.Register("MeterOrientation", typeof(MeterOrientation), typeof(AudioMeterOld));
        /// <summary>
        /// Nullable so that having no threshold gives no marker position.
        /// </summary>
        protected internal static readonly DependencyProperty AudioThresholdPositionProperty = DependencyProperty.Register("AudioThresholdPosition", typeof(double?), typeof(AudioMeterOld));

        static AudioMeterOld()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AudioMeterOld), new FrameworkPropertyMetadata(typeof(AudioMeterOld)));
        }

        DispatcherTimer rolloffTimer = new DispatcherTimer();
        DispatcherTimer peakTimer = new DispatcherTimer();
        DispatcherTimer clipTimer = new DispatcherTimer();
        double _RolloffStep;
        private double? _AudioThreshold = null;
        double _CurrentSize;

        public AudioMeterOld()
        {
            this.Focusable = false;
            // Computed from the RangeBase defaults here so the mapping works before any range is
            // set.
            _ValueRange = Maximum - Minimum;
            rolloffTimer.Interval = new TimeSpan(0, 0, 0, 0, 33);
            // Runs for the control's whole life; the first tick comes only after the constructor
            // returns, so attaching the handler afterwards still catches it.
            rolloffTimer.Start();
            rolloffTimer.Tick += new EventHandler(rolloffTimer_Tick);

            peakTimer.Interval = new TimeSpan(0, 0, 0, 1);
            peakTimer.Tick += new EventHandler(peakTimer_Tick);

            Clipped = false;
            clipTimer.Interval = new TimeSpan(0, 0, 1);
            clipTimer.Tick += new EventHandler(clipTimer_Tick);
        }

        /// <summary>
        /// Setting it moves the ellipse so its centre stays at the control's centre: 100 x 100 with
        /// size 60 gives top and left of 20.
        /// </summary>
        protected internal double LevelSize
        {
            get { return (double)GetValue(LevelSizeProperty); }
            set { SetValue(LevelSizeProperty, value);
            EllipseTop = _HeightCoefficient - LevelSize / 2;
            EllipseLeft = _WidthCoeefficient - LevelSize / 2;
            }
        }

        /// <summary>
        /// Centres the peak ellipse the same way as LevelSize.
        /// </summary>
        protected internal double PeakSize
        {
            get { return (double)GetValue(PeakSizeProperty); }
            set
            {
                // Only a rise restarts the hold, so the falling steps from the rolloff timer leave
                // it alone. Start alone leaves a running hold as it is, so Stop first restarts it.
                if (value > PeakSize)
                {
                    peakTimer.Stop();
                    peakTimer.Start();
                }
                SetValue(PeakSizeProperty, value); PeakEllipseTop = _HeightCoefficient - PeakSize / 2; PeakEllipseLeft = _WidthCoeefficient - PeakSize / 2;
            }
        }
        public Brush PeakBrush
        {
            get { return (Brush)GetValue(PeakBrushProperty); }
            set { SetValue(PeakBrushProperty, value); }
        }

        protected internal double EllipseTop
        {
            get { return (double)GetValue(EllipseTopProperty); }
            set { SetValue(EllipseTopProperty, value); }
        }

        protected internal double EllipseLeft
        {
            get { return (double)GetValue(EllipseLeftProperty); }
            set { SetValue(EllipseLeftProperty, value); }
        }

        protected internal double PeakEllipseTop
        {
            get { return (double)GetValue(PeakEllipseTopProperty); }
            set { SetValue(PeakEllipseTopProperty, value); }
        }

        protected internal double PeakEllipseLeft
        {
            get { return (double)GetValue(PeakEllipseLeftProperty); }
            set { SetValue(PeakEllipseLeftProperty, value); }
        }

        protected internal bool Clipped
        {
            get { return (bool)GetValue(ClippedProperty); }
            // Starting the timer here, with no Stop first, lets a running timer keep its original
            // deadline.
            set { SetValue(ClippedProperty, value); if (value) clipTimer.Start(); }
        }

        public MeterOrientation MeterOrientation
        {
            get { return (MeterOrientation)GetValue(MeterOrientationProperty); }
            set { SetValue(MeterOrientationProperty, value); }
        }

        /// <summary>
        /// Example: Minimum 0, Maximum 100, threshold 75 and _MaxSize 200 give a position of 150;
        /// null gives null through the lifted arithmetic.
        /// </summary>
        public double? AudioThreshold
        {
            get { return _AudioThreshold; }
            set
            {
                _AudioThreshold = value;
                // Calculate Position from the threshold setting
                AudioThresholdPosition = ((value - Minimum) / _ValueRange) * _MaxSize;
            }
        }

        public double? AudioThresholdPosition
        {
            get { return (double?)GetValue(AudioThresholdPositionProperty); }
            set
            {
                SetValue(AudioThresholdPositionProperty, value);
            }
        }

        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            _ValueRange = Maximum - Minimum;
            base.OnMinimumChanged(oldMinimum, newMinimum);
        }

        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            _ValueRange = Maximum - Minimum;
            base.OnMaximumChanged(oldMaximum, newMaximum);
        }

        /// <summary>
        /// Example: 200 x 20 gives _MaxSize 200, centre (100, 10), a step of about 13.3 pixels, and
        /// Horizontal.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            _MaxSize = Math.Max(sizeInfo.NewSize.Height, sizeInfo.NewSize.Width);
            _HeightCoefficient = sizeInfo.NewSize.Height / 2;
            _WidthCoeefficient = sizeInfo.NewSize.Width / 2;
            _RolloffStep = _MaxSize / 15;

            // The three comparisons cover every case, so exactly one orientation is set.
            if (sizeInfo.NewSize.Height == sizeInfo.NewSize.Width)
                MeterOrientation = EVTEVO.Wpf.Controls.MeterOrientation.Circular;
            if (sizeInfo.NewSize.Height > sizeInfo.NewSize.Width)
                MeterOrientation = EVTEVO.Wpf.Controls.MeterOrientation.Vertical;
            if (sizeInfo.NewSize.Height < sizeInfo.NewSize.Width)
                MeterOrientation = EVTEVO.Wpf.Controls.MeterOrientation.Horizontal;

            // Assigning it to itself recomputes AudioThresholdPosition against the new _MaxSize.
            AudioThreshold = AudioThreshold;

            base.OnRenderSizeChanged(sizeInfo);
        }

        /// <summary>
        /// Example: range 0..1, Value 0.5 and _MaxSize 200 give 100; smaller results change
        /// nothing, because falls come only from the rolloff timer.
        /// </summary>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            var currentValue = (Value - Minimum) / _ValueRange;
            if (_MaxSize * currentValue > PeakSize)
                PeakSize = _MaxSize * currentValue;
            if (_MaxSize * currentValue > LevelSize)
                LevelSize = _MaxSize * currentValue;

            // Values within 0.01% of Maximum count as clipping.
            if (newValue >= Maximum * .9999)
            { Clipped = true; }
        }
        private void clipTimer_Tick(object sender, EventArgs e)
        {
            clipTimer.Stop();
            Clipped = false;
        }
        private void peakTimer_Tick(object sender, EventArgs e)
        {
            // Stopping here is what lets the rolloff tick start lowering the peak, since it checks
            // IsEnabled.
            peakTimer.Stop();
        }
        /// <summary>
        /// The level falls on every tick, by one fifteenth of _MaxSize, so a full bar empties in 15
        /// ticks. The peak follows only after its hold.
        /// </summary>
        private void rolloffTimer_Tick(object sender, EventArgs e)
        {
            if (LevelSize > 0)
                LevelSize = Math.Max(0, LevelSize - _RolloffStep);

            if (!peakTimer.IsEnabled && PeakSize > 0)
            {
                if (PeakSize >= _RolloffStep)
                    PeakSize -= _RolloffStep;
                else
                    PeakSize = 0;
            }
        }
    }
}
