/*
 * Shows a row of single-month calendars that grows or shrinks with the control's width and pages
 * through months together, keeping one selected date across them. Each calendar shows startDate
 * plus its list index in months, or minus it when reverseOrder is set, and the arrow buttons shift
 * startDate and re-lay every calendar. A date picked in one calendar clears the others and raises
 * SelectedDateChanged. ValidDays is pushed into ImportantDayConverter's static list, which the
 * day-button style reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace EVTEVO.Wpf.Controls
{
    public partial class MultiMonthControl : UserControl
    {
        public event EventHandler<SelectedDateChangedEventArgs> SelectedDateChanged;

        /// <summary>
        /// Calendars in on-screen order, leftmost first, since each new one is docked left after
        /// the existing ones; index x shows startDate shifted by x months.
        /// </summary>
        private IList<Calendar> list;
        private DateTime startDate;
        private bool reverseOrder;
        /// <summary>
        /// The one date selected across all calendars; it survives paging and calendar removal even
        /// when no visible month contains it.
        /// </summary>
        private DateTime? selectedDate;
        /// <summary>
        /// Set while the control itself changes calendar selections, so the handler ignores the
        /// events those changes raise.
        /// </summary>
        private bool ignoreSelectedDatesChanged;
        private Style calendarItemStyle;
        /// <summary>
        /// Stays null until ValidDays is first set, so calendars added before that get no
        /// day-button style.
        /// </summary>
        private Style calendarDayButtonStyle;
        
        public static readonly DependencyProperty ValidDaysProperty =
            DependencyProperty.Register("ValidDays", typeof(IList<DateTime>), typeof(MultiMonthControl),
            new PropertyMetadata(ValidDaysChanged));
                
        // how wide are the calendars on YOUR screens... this only effects WHEN more calendars are added
        private int calendarSize = 164;

        public MultiMonthControl()
        {
            InitializeComponent();
            this.list = new List<Calendar>();
            this.startDate = DateTime.Now;
            // FindResource throws when the key cannot be found from this control, so
            // CalendarItemStyle must be reachable; the as-cast yields null only if the resource is
            // not a Style.
            calendarItemStyle = FindResource("CalendarItemStyle") as Style;
            // Re-shares ValidDays on each load because Unloaded may have cleared the static list;
            // with several of these controls, the one loaded last owns the shared list.
            this.Loaded += (s, e) =>
            {
                if (this.ValidDays != null)
                {
                    ImportantDayConverter.ImportantDayList = this.ValidDays;
                }
            };
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

			if (sizeInfo.WidthChanged)
			{
				// Width needed for the current calendars plus both arrow buttons with their
				// margins; for example 2 calendars and buttons taking 30 each give 2*164+60 = 388.
				var minWidth = (int)((this.list.Count * this.calendarSize) + (this.btnLeft.RenderSize.Width + this.btnLeft.Margin.Left + this.btnLeft.Margin.Right) + (this.btnRight.RenderSize.Width + this.btnRight.Margin.Left + this.btnRight.Margin.Right));
				if (sizeInfo.NewSize.Width < minWidth)
				{
					// Only one calendar is removed per size change, even if the width dropped by
					// several calendar widths.
					this.RemoveLastCalendar();
				}
				else
				{
					// add calendars as widen
					while (sizeInfo.NewSize.Width >= (minWidth + this.calendarSize))
					{
						// Adds as many as fit: at width 600 from minWidth 388 one calendar is
						// added (600 >= 552), then 600 < 716 stops the loop.
						this.AddNewCalendar();
						minWidth += this.calendarSize;
					}
				}
			}
        }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            // release DatePicker mouse capture, if any
            if (Mouse.Captured is CalendarItem)
            {
                Mouse.Capture(null);
            }
        }

        private void AddNewCalendar()
        {
            var calendar = new Calendar();
            calendar.Margin = new Thickness(2, 0, 2, 0);
            calendar.SnapsToDevicePixels = true;

			var bind = new Binding("FontSize");
			bind.Source = this;
			calendar.SetBinding(FontSizeProperty, bind);

            calendar.CalendarItemStyle = this.calendarItemStyle;
            calendar.CalendarDayButtonStyle = this.calendarDayButtonStyle;
            
            DockPanel.SetDock(calendar, Dock.Left);
            this.dpCalendars.Children.Add(calendar);

            if (this.reverseOrder)
            {
                // In reverse order each added calendar goes one month further back; the third one
                // (index 2) shows startDate minus two months.
                calendar.DisplayDate = this.startDate.AddMonths(-1 * this.list.Count);
            }
            else
            {
                calendar.DisplayDate = this.startDate.AddMonths(this.list.Count);
            }
            // Pinning the range to the month keeps the calendar on it; a display date of 15 March
            // gives 1 March to 31 March (1 April minus one day).
            calendar.DisplayDateStart = new DateTime(calendar.DisplayDate.Year, calendar.DisplayDate.Month, 1);
            calendar.DisplayDateEnd = calendar.DisplayDateStart.Value.AddMonths(1).AddDays(-1);

            calendar.SelectedDatesChanged += calendar_SelectedDatesChanged;

            UpdateBlackoutDates(calendar);            

            // Added to the list only after the display date is computed, so list.Count above is
            // this calendar's index.
            this.list.Add(calendar);
        }
        
        private void RemoveLastCalendar()
        {
            if (this.list.Count > 0)
            {
                var calendar = this.list[(this.list.Count - 1)];
                // Unhooked so the detached calendar can no longer change selectedDate or raise
                // SelectedDateChanged; nothing happens when the list is empty.
                calendar.SelectedDatesChanged -= this.calendar_SelectedDatesChanged;

                this.dpCalendars.Children.Remove(calendar);
                this.list.Remove(calendar);
            }
        }

        private void calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            var calendar = sender as Calendar;
            // Clearing the other calendars raises this same event for each of them; the flag makes
            // those nested calls return at once, so selectedDate keeps the clicked calendar's
            // value.
            if (!this.ignoreSelectedDatesChanged)
            {
                this.ignoreSelectedDatesChanged = true;
                this.selectedDate = calendar.SelectedDate;

                foreach (var cal in list)
                {
                    if (cal != calendar)
                    {
                        cal.SelectedDates.Clear();
                    }
                }

                if (SelectedDateChanged != null)
                {
                    SelectedDateChanged(this, new SelectedDateChangedEventArgs() { SelectedDate = this.selectedDate });
                }

                this.ignoreSelectedDatesChanged = false;
            }
        }

        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            if (this.reverseOrder)
            {
                // In reverse order the calendars run back in time from left to right, so the left
                // button moves startDate forward a month.
                this.startDate = this.startDate.AddMonths(1);
            }
            else
            {
                this.startDate = this.startDate.AddMonths(-1);
            }
            UpdateCalendars();
        }

        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            if (this.reverseOrder)
            {
                this.startDate = this.startDate.AddMonths(-1);
            }
            else
            {
                this.startDate = this.startDate.AddMonths(1);
            }
            UpdateCalendars();
        }

        private void UpdateCalendars()
        {
            // The flag keeps the Clear and re-select calls below from reaching the selection
            // handler, so paging neither changes selectedDate nor raises SelectedDateChanged.
            ignoreSelectedDatesChanged = true;
            for (int x = 0; x < (this.list.Count); x++)
            {
                DateTime newDate;
                if(this.reverseOrder)
                {
                    newDate = this.startDate.AddMonths(-1 * x);
                }
                else
                {
                    newDate = startDate.AddMonths(x);
                }

                var calendar = this.list[x];
                // The old month's selection is cleared before the range moves; the shared date is
                // put back below only if it lies in the new month.
                calendar.SelectedDates.Clear();
                calendar.DisplayDateStart = new DateTime(newDate.Year, newDate.Month, 1);
                calendar.DisplayDateEnd = calendar.DisplayDateStart.Value.AddMonths(1).AddDays(-1);

                if (this.selectedDate.HasValue && (calendar.DisplayDateStart <= this.selectedDate) && (this.selectedDate <= calendar.DisplayDateEnd))
                {
                    calendar.SelectedDate = this.selectedDate;
                }

                UpdateBlackoutDates(calendar);
            }
            ignoreSelectedDatesChanged = false;
        }

        private void UpdateBlackoutDates(Calendar calendar)
        {
        }

        public bool ReverseOrder
        {
            get { return reverseOrder; }
            // Changing this does not re-lay existing calendars; it applies to calendars added
            // later and to the next arrow-button update.
            set { this.reverseOrder = value; }
        }

        public DateTime? SelectedDate
        {
            set
            {
                // Setting the same value does nothing and raises no event; a changed value raises
                // SelectedDateChanged even though it came from code.
                if (this.selectedDate != value)
                {
                    this.selectedDate = value;
                    this.ignoreSelectedDatesChanged = true;

                    foreach (var cal in list)
                    {
                        cal.SelectedDates.Clear();
                        if (this.selectedDate.HasValue && (cal.DisplayDateStart <= this.selectedDate) && (this.selectedDate <= cal.DisplayDateEnd))
                        {
                            cal.SelectedDate = this.selectedDate;
                        }
                    }

                    if (SelectedDateChanged != null)
                    {
                        SelectedDateChanged(this, new SelectedDateChangedEventArgs() { SelectedDate = this.selectedDate });
                    }

                    this.ignoreSelectedDatesChanged = false;
                }
            }
            get { return this.selectedDate; }
        }
        
        private static void ValidDaysChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as MultiMonthControl;

            // To keep the base style for calendar and use the new style for important days, we save off the "new style"
            // Then we always set the style to null so the XAML style isn't used. The style gets NULLed out in the xaml so that the 
            // Control.XXproperty values never get set and converter style base values wont' work
            if (control.calendarDayButtonStyle == null)
            {
                // The style is fetched once, on the first ValidDays change, and reused for every
                // calendar from then on, including calendars added later.
                control.calendarDayButtonStyle = control.FindResource("CalendarDayButtonStyle") as Style;
            }

            // This replaces the list for every ImportantDayConverter, so another
            // MultiMonthControl's days are replaced too; a null value makes the converter return
            // false.
            ImportantDayConverter.ImportantDayList = (IList<DateTime>)e.NewValue;

            // Update all calendar
            foreach (Calendar calendar in control.list)
            {
                // Assigning the same style again would not count as a change, so clearing to null
                // first forces the day buttons to be restyled against the new list.
                calendar.CalendarDayButtonStyle = null;
                calendar.CalendarDayButtonStyle = control.calendarDayButtonStyle;
                control.UpdateBlackoutDates(calendar);
            }
        }

        public IList<DateTime> ValidDays
        {
            set { SetValue(ValidDaysProperty, value); }
            get { return (IList<DateTime>)GetValue(ValidDaysProperty); }
        }

        /// <summary>
        /// Releases the shared list only when it is this control's ValidDays; the list object that
        /// was passed in is left intact and is shared again when the control is loaded.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Release the static list
            if (ImportantDayConverter.ImportantDayList != null && ReferenceEquals(ImportantDayConverter.ImportantDayList, this.ValidDays))
            {
                ImportantDayConverter.ImportantDayList = null;
            }
        }
    }

    #region Supporting Types

    public class SelectedDateChangedEventArgs : EventArgs
    {
        public DateTime? SelectedDate { get; set; }
    }

    #endregion
}
