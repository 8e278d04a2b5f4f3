/*
 * Extends the WPF date picker for dd/MM/yyyy entry. Typed text is completed and parsed when focus
 * leaves the control. Selected dates are rewritten in that format and shown in red on Sundays. An
 * optional financial-year mode limits the calendar to the range held in Comman and clears any date
 * outside it. The focus handlers work on the inner TextBox (the second TextBox among the control's
 * children): they select its text, move focus on Enter and attach the lost-focus parser to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using SL_EAL;
using TalmeRix.Validation;

namespace TalmeRix
{
    public class DatePicker : System.Windows.Controls.DatePicker
    {
        string _ColumnName;
        public string ColumnName
        {
            set
            {
                _ColumnName = value;
                // The path is resolved against the DataContext. OneTime copies the value into
                // SelectedDate once, so later edits are not written back to the source.
                Binding b = new Binding(_ColumnName);
                b.Mode = BindingMode.OneTime;
                this.SetBinding(DatePicker.SelectedDateProperty, b);
            }
            get { return _ColumnName; }
        }

        /// <summary>
        /// Reading this returns the displayed text, not the value that was set.
        /// </summary>
        public object FallbackValue
        {
            get { return this.Text; }
            // The value must be convertible by Convert.ToDateTime. The new binding replaces the
            // OneTime binding from ColumnName and uses the property's default mode. Setting
            // ColumnName afterwards brings back the OneTime binding without the fallback.
            set
            {
                this.SelectedDate = Convert.ToDateTime(value);
                Binding b = new Binding(_ColumnName);
                b.FallbackValue = (value);
                this.SetBinding(DatePicker.SelectedDateProperty, b);
            }
        }

        public bool IsFincialYearDate
        {
            get { return _IsFincialYearDate; }
            // Setting false leaves IsRequired and the display range as they are; only true applies
            // them.
            set
            {
                _IsFincialYearDate = value;
                if (value == true)
                {
                    IsRequired = true;
                    this.DisplayDateStart = Comman.DispalyStartDateForFyrmst.Date;
                    this.DisplayDateEnd = Comman.DispalyEndDateForFyrmst.Date;                    
                }
            }
        }

        public bool NotForSave { get; set; }

        public bool IsRequired { get; set; } = false;

        private string _ValidateMessage = "Date Field Required";
        public string ValidateMessage { get { return _ValidateMessage; } set { _ValidateMessage = value; } }

        
        public bool FirstFoucsOnMe { get; set; }

        public bool NoResetMe { get; set; }

        /// <summary>
        /// SelectedDateFormat Short together with the dd/MM/yyyy rewriting in the handlers keeps
        /// the text in a day-first form.
        /// </summary>
        public DatePicker()
            : base()
        {
            this.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(DatePicker_SelectedDateChanged);
            this.SelectedDateFormat = DatePickerFormat.Short;
            this.GotFocus += new RoutedEventHandler(DatePicker_GotFocus);
            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(DatePicker_GotKeyboardFocus);
           
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The same inner TextBox is fetched again for each call, so every call walks the child
            // tree.
            if ((this as UIElement).GetChildrenByType<TextBox>().Count > 1)
            {
                (this as UIElement).GetChildrenByType<TextBox>()[1].Focus();
                (this as UIElement).GetChildrenByType<TextBox>()[1].SelectAll();
            }
        }

        private void DatePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            if ((this as UIElement).GetChildrenByType<TextBox>().Count > 1)
            {
                TextBox t = (this as UIElement).GetChildrenByType<TextBox>()[1];
                t.Focus();
                // These handlers are attached on every GotFocus, each time to the inner TextBox
                // that is found at that moment.
                t.LostFocus += new RoutedEventHandler(txtDatePicker_LostFocus);
                t.PreviewKeyDown += new KeyEventHandler(DatePicker_PreviewKeyDown);
                // Empty text is not selected, so the caret simply sits in the empty box.
                if (t.Text.Trim() != "")
                    t.SelectAll();
            }
        }

        void DatePicker_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                (sender as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
            }
        }

        void txtDatePicker_LostFocus(object sender, RoutedEventArgs e)
        {
            // The text is parsed only when focus has left the whole control and the calendar is
            // closed. Clicking the drop-down button or the calendar therefore does not parse
            // half-typed text.
            if (!this.IsKeyboardFocusWithin)
            {
                if (this.IsDropDownOpen)
                { }
                else
                {
                    var val = (sender as TextBox).Text;
                    DateTime m;
                    if (val.ToStringE() != "")
                    {
                        // Dots are accepted as separators, so "2.10.24" is treated like "2/10/24".
                        val = val.Replace(".", "/");
                        if (val.Length <= 3 && !val.TrimEnd('/').Contains("/")) /// only day enter 2/ 
                        {                            
                            // "2/" splits into "2" and "", and the day becomes "02". A bare "5"
                            // skips this step and becomes "5/MM/YYYY", using DisplayDate's month
                            // and year. The next step pads it to "05/MM/YYYY".
                            if (val.Contains("/"))
                            {
                                string[] vals = val.Split('/');
                                int dd = 0;
                                Int32.TryParse(vals[0],out dd);
                                val = dd.ToString("00");
                            }
                            val = val + "/" + DisplayDate.Month.ToString("00") + "/" + DisplayDate.Year.ToStringE();
                        }
                        else if (val.Length <= 6) /// only day & month enter 2/10 
                        {
                            // "2/10" gives day 2 and month 10. Months 4 to 12 take the year of the
                            // range start and months 1 to 3 the year of the range end, so the
                            // entry falls inside the financial year.
                            if (val.Contains("/") && val.TrimEnd('/').Split('/').Length < 3)
                            {
                                string[] vals = val.Split('/');
                                int mm = DisplayDate.Month;
                                int yy = DisplayDate.Year;
                                int dd = 1;
                                Int32.TryParse(vals[0],out dd);
                                Int32.TryParse(vals[1],out mm);
                                if (mm >= 4 && mm <= 12)
                                    yy = Comman.DispalyStartDateForFyrmst.Year;
                                else
                                    yy = Comman.DispalyEndDateForFyrmst.Year;
                                val = dd.ToString("00") + "/" + mm.ToString("00") + "/" + yy.ToString();
                            }
                        }
                    }

                    // A full dd/MM/yyyy string is exactly 10 characters, so only shorter text is
                    // normalised here. A year of fewer than four digits gets "20" in front, so
                    // "2/10/24" becomes "02/10/2024". Text with fewer than three parts throws on
                    // vals[2]; the catch then leaves val as it was.
                    if (val.Length < 10)
                    {
                        try
                        {
                            if (val.Contains("/"))
                            {
                                string[] vals = val.Split('/');
                                int mm = DisplayDate.Month;
                                int yy = DisplayDate.Year;
                                int dd = 1;
                                Int32.TryParse(vals[0],out dd);
                                Int32.TryParse(vals[1],out mm);
                                if (vals[2].Length < 4)
                                    vals[2] = "20" + vals[2];
                                Int32.TryParse(vals[2],out yy);
                                val = dd.ToString("00") + "/" + mm.ToString("00") + "/" + yy.ToString();
                            }
                        }
                        catch (Exception ex)
                        { }
                    }

                    // If the parse fails, the typed text stays as it is and SelectedDate does not
                    // change.
                    if (DateTime.TryParseExact(val, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out m))
                    {
                        (sender as TextBox).Text = val;
                        this.Text = val;
                        this.SelectedDate = m;
                        eValidate.ClearValidationError(this);
                    }
                }

            }
        }

        /// <summary>
        /// This is false only when IsRequired is set and no date is selected. An unrequired empty
        /// picker counts as valid.
        /// </summary>
        public bool IsValidate
        {
            get
            {
                if (IsRequired)
                {
                    if (this.SelectedDate.HasValue == false) return false;
                }
                return true;
            }
        }

        #region ===  event  ====

        void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler detaches itself because it writes SelectedDate and Text below, which
            // would raise this event again. Both exit paths attach it again.
            this.SelectedDateChanged -= new EventHandler<SelectionChangedEventArgs>(DatePicker_SelectedDateChanged);
            // DateTime.MinValue, or text that shows year 0001, stands for no date. The text is
            // blanked, and on the next calendar opening the calendar is moved to today.
            if (this.SelectedDate == System.DateTime.MinValue)
            {
                this.Text = "";
                this.CalendarOpened += new RoutedEventHandler(DatePicker_CalendarOpened);
            }
            if (this.Text.Contains("0001"))
            {
                this.Text = "";
                this.CalendarOpened += new RoutedEventHandler(DatePicker_CalendarOpened);
            }

            if (this.SelectedDate.HasValue)
            {
                if ((this as UIElement).GetChildrenByType<TextBox>().Count > 1)
                {
                    TextBox t = (this as UIElement).GetChildrenByType<TextBox>()[1];
                    t.Text = this.Text = SelectedDate.Value.ToString("dd/MM/yyyy");
                }
            }

                       
            if (this.SelectedDate.HasValue)
            {
                if (_IsFincialYearDate == true)
                {
                    // A date outside the financial-year range is cleared in full: the selected
                    // date, the picker text and the inner TextBox.
                    if (this.SelectedDate.Value.Date.IsBetweenOrEquals(Comman.DispalyStartDateForFyrmst.Date,Comman.DispalyEndDateForFyrmst.Date) == false)
                    {
                        this.SelectedDate = null;
                        this.Text = "";
                        if ((this as UIElement).GetChildrenByType<TextBox>().Count > 1)
                        {
                            (this as UIElement).GetChildrenByType<TextBox>()[1].Text =this.Text = "";
                        }
                        this.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(DatePicker_SelectedDateChanged);
                        return;
                    }
                }
                // Assigning the property to itself applies the display range again when
                // financial-year mode is on.
                IsFincialYearDate = _IsFincialYearDate;
                // Sunday dates are shown in red and all other dates in black, both on the picker
                // and on its first TextBlock child.
                if (this.SelectedDate.Value.DayOfWeek == DayOfWeek.Sunday)
                {
                    this.Foreground = new SolidColorBrush(Colors.Red);
                    if ((this as UIElement).GetChildrenByType<TextBlock>().Count > 0)
                    {
                        (this as UIElement).GetChildrenByType<TextBlock>()[0].Foreground = new SolidColorBrush(Colors.Red);
                        (this as UIElement).GetChildrenByType<TextBlock>()[0].UpdateLayout();
                    }
                }
                else
                {
                    this.Foreground = new SolidColorBrush(Colors.Black);
                    if ((this as UIElement).GetChildrenByType<TextBlock>().Count > 0)
                    {
                        (this as UIElement).GetChildrenByType<TextBlock>()[0].Foreground = new SolidColorBrush(Colors.Black);
                        (this as UIElement).GetChildrenByType<TextBlock>()[0].UpdateLayout();
                    }
                }
            }

            this.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(DatePicker_SelectedDateChanged);
        }

        void DatePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            IsFincialYearDate = _IsFincialYearDate;
            // Without this, the calendar would open at the MinValue date that was just cleared.
            this.DisplayDate = DateTime.Now;
        }

        #endregion

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // The focus colour comes from Comman and is replaced by white when focus is lost.
            this.Background = new SolidColorBrush(Comman.BackGroundColor);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            this.Background = new SolidColorBrush(Colors.White);
            base.OnLostFocus(e);
        }

        private bool _IsFincialYearDate = false;
    }
}
