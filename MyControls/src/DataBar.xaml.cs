/*
 * A WPF user control that narrows a list either by a first-letter group or by a date range, and
 * turns that choice into SQL text. BarOnDate picks the mode and swaps which of the two panels is
 * visible. The letter buttons store a quoted letter list in CharacterSet, while the two date
 * pickers supply StartDate and EndDate; on first read these fill in defaults from
 * ResourceEntity.CurrentDate, DataDays and the Fyrfrdt to Fyrtodt range. A click on a letter
 * button or Go invokes the RefershData callback, and SetQuery appends the current filter and an
 * ordering to a caller's query. The three static values live in Application.Current.Resources, so
 * all instances share them, and they must be set before a date default is computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Globalization;
using eProjectLib;

namespace MyControls
{
    public partial class DataBar : UserControl
    {
        /// <summary>
        /// Takes no arguments and returns nothing; the host assigns one to RefershData to be called
        /// whenever the filter changes.
        /// </summary>
        public delegate void RefereshGrid();

        private bool _BarOnDate = false;
        /// <summary>
        /// The setter only swaps panel visibility; it leaves CharacterSet and the pickers alone, so
        /// switching modes keeps the other mode's last choice.
        /// </summary>
        public bool BarOnDate
        {
            get
            {
                return _BarOnDate;
            }
            set
            {
                _BarOnDate = value;
                if (_BarOnDate)
                {
                    stkDateBar.Visibility = Visibility.Visible;
                    stkABCDbar.Visibility = Visibility.Hidden;
                }
                else
                {
                    stkABCDbar.Visibility = Visibility.Visible;
                    stkDateBar.Visibility = Visibility.Hidden;
                }
            }
        }

        private int _DataBaraMode = 0;

        public int DataBaraMode
        {
            get { return _DataBaraMode; }
            set { _DataBaraMode = value; }
        }
        

        /// <summary>
        /// A comma-separated list of single-quoted letters that SetQuery pastes into an IN clause,
        /// or "0" for no letter filter; the constructor may replace this start value through
        /// SetDefaultValue.
        /// </summary>
        private String _CharacterSet = "'a','b','c','d','e'";
        public String CharacterSet
        {
            get { return _CharacterSet; }
            set { _CharacterSet = value; }
        }

        /// <summary>
        /// The getter parses the stored value's text back into a DateTime and throws when the key
        /// is absent; the setter removes any old entry first because ResourceDictionary.Add rejects
        /// a duplicate key. Fyrtodt and DataDays follow the same pattern.
        /// </summary>
        public static DateTime Fyrfrdt
        {
            get
            {
                if (Application.Current.Resources.Contains("Fyrfrdt"))
                    return DateTime.Parse(Application.Current.Resources["Fyrfrdt"].ToString());
                else
                    throw new Exception("Fyrfrdt Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("Fyrfrdt"))
                    Application.Current.Resources.Remove("Fyrfrdt");
                Application.Current.Resources.Add("Fyrfrdt", value);
            }
        }

        public static DateTime Fyrtodt
        {
            get
            {
                if (Application.Current.Resources.Contains("Fyrtodt"))
                    return DateTime.Parse(Application.Current.Resources["Fyrtodt"].ToString());
                else
                    throw new Exception("Fyrtodt Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("Fyrtodt"))
                    Application.Current.Resources.Remove("Fyrtodt");
                Application.Current.Resources.Add("Fyrtodt", value);
            }
        }

        /// <summary>
        /// Number of days back from the current date used for the default start; the value 365 is
        /// handled specially by both StartDate and EndDate.
        /// </summary>
        public static int DataDays
        {
            get
            {
                if (Application.Current.Resources.Contains("DataDays"))
                    return Convert.ToInt32(Application.Current.Resources["DataDays"].ToString());
                else
                    throw new Exception("DataDays Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("DataDays"))
                    Application.Current.Resources.Remove("DataDays");
                Application.Current.Resources.Add("DataDays", value);
            }
        }


        public String StartDate
        {
            set
            {
                datStart.SelectedDate = DateTime.ParseExact(value, "yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
            }
            get
            {
                // The default is computed only while nothing is selected and is written into the
                // picker, so later reads return that same date until the user picks another.
                if (!datStart.SelectedDate.HasValue)
                {
                    DateTime dt = ResourceEntity.CurrentDate.Subtract(new TimeSpan(DataDays, 0, 0, 0));

                    // Only when the picker's IsFincialYearDate flag is set is the default clamped
                    // to the Fyrfrdt to Fyrtodt range. Example: with DataDays 30 and today 20 days
                    // past Fyrtodt, dt is after Fyrtodt, so the start becomes Fyrtodt minus 30
                    // days.
                    if (datStart.IsFincialYearDate)
                    {
                        if (dt < Fyrfrdt)
                            datStart.SelectedDate = Fyrfrdt;
                        else if (dt > Fyrtodt)
                        {
                            // With 365, a start outside the range falls back to Fyrfrdt, pairing
                            // with EndDate's Fyrtodt default so the whole range is covered.
                            if (DataDays != 365)
                                datStart.SelectedDate = Fyrtodt.AddDays(-1 * DataDays);
                            else
                                datStart.SelectedDate = Fyrfrdt;
                        }
                        else
                            datStart.SelectedDate = dt;
                    }
                    else
                        datStart.SelectedDate = dt;
                }
                // Always yyyy-MM-dd, the form SetQuery embeds and DStartDate parses back.
                return datStart.SelectedDate.Value.ToString("yyyy-MM-dd");
            }
        }

        public String EndDate
        {
            set
            {
                datEnd.SelectedDate = DateTime.ParseExact(value, "yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
            }
            get
            {
                if (!datEnd.SelectedDate.HasValue)
                {
                    // With DataDays 365 the end is Fyrtodt whatever today is; otherwise the
                    // current date is formatted and parsed back, which drops its time of day.
                    if (DataDays == 365)
                        datEnd.SelectedDate = Fyrtodt;
                    else
                        datEnd.SelectedDate = Convert.ToDateTime(ResourceEntity.CurrentDate.ToString("yyyy-MM-dd"));

                }
                return datEnd.SelectedDate.Value.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Round-trips through the string form, so reading it also triggers the default filling in
        /// StartDate, and setting it discards the time of day.
        /// </summary>
        public DateTime DStartDate
        {
            get
            {
                 return DateTime.ParseExact(this.StartDate, "yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
            }
            set
            {
                 this.StartDate = value.ToString("yyyy-MM-dd");
            }
        }

        public DateTime DEndDate
        {
            get
            {
                return DateTime.ParseExact(this.EndDate, "yyyy-MM-dd", System.Globalization.CultureInfo.CurrentCulture);
            }
            set
            {
                this.EndDate = value.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Caption of the last clicked letter button; only hy_Click sets it, so it stays null until
        /// a click and FilterTitle then shows [A-E].
        /// </summary>
        private String CharcterFilterPostion { get; set; }

        public String FilterTitle
        {
            get
            {
                if (_BarOnDate)
                {
                    return "From " + this.DStartDate.ToString("dd/MM/yyyy") + " To " + this.DEndDate.ToString("dd/MM/yyyy");
                }
                else
                {
                    // "0" is the All button's parameter, meaning no letter filter.
                    if (CharacterSet.Trim() != "0")
                    {
                        if (CharcterFilterPostion == null)
                            return "Filter List [A-E]";
                        else
                            return "Filter List [" + CharcterFilterPostion.ToUpper() + "]";
                    }
                    else
                    {
                        return "[ALL]";
                    }
                }
            }
        }

        public RefereshGrid RefershData { get; set; }

        /// <summary>
        /// Write-only; sets the same flag on both pickers, which StartDate's default logic reads
        /// from datStart.
        /// </summary>
        public bool IsFincialYearDate
        {
            set
            {
                datEnd.IsFincialYearDate = datStart.IsFincialYearDate = value;
            }
        }

        public DataBar()
        {
            InitializeComponent();
            // Click handlers are attached on Loaded, so clicks made before the control loads do
            // nothing; a control loaded more than once does not attach them twice.
            this.Loaded += new RoutedEventHandler(DataBar_Loaded);
            // Order matters: the parameters must exist before SetDefaultValue copies one into
            // _CharacterSet, and all buttons are painted blue before the default one is painted
            // orange.
            SetHyParaMeters();
            ResetAllHyLinks();
            SetDefaultValue();
        }

        /// <summary>
        /// Each letter button carries its own quoted list, with the last group holding six letters
        /// so z is included; hyALL carries "0".
        /// </summary>
        private void SetHyParaMeters()
        {
            hyAE.CommandParameter = "'a','b','c','d','e'";
            hyFJ.CommandParameter = "'f','g','h','i','j'";
            hyKO.CommandParameter = "'k','l','m','n','o'";
            hyPT.CommandParameter = "'p','q','r','s','t'";
            hyUZ.CommandParameter = "'u','v','w','x','y','z'";
            hyALL.CommandParameter = "0";
        }

        /// <summary>
        /// Adds " and" when "where" appears anywhere in the query text, case-insensitively, else "
        /// where". Example: "select * from T" with field Name and set "'a','b'" gives "select *
        /// from T where Substring(Name,1,1) IN ('a','b') Order By Name".
        /// </summary>
        public string SetQuery(string Query,string FieldName)
        {
            if (!BarOnDate)
            {
                if (CharacterSet.Trim() != "0")
                {
                    if (Query.ToLower().Contains("where"))
                        Query = Query + " and Substring(" + FieldName + ",1,1) IN (" + CharacterSet + ")";
                    else
                        Query = Query + " where Substring(" + FieldName + ",1,1) IN (" + CharacterSet + ")";
                }
            }
            else
            {
                // The range is half-open: the upper bound is the day after the end date, so rows
                // stamped at any time on the end date still match.
                if (Query.ToLower().Contains("where"))
                    Query = Query + " and " + FieldName + " >= '" + StartDate + "' and " + FieldName + " < '" + DEndDate.AddDays(1).ToString("yyyy-MM-dd")+"' ";
                else
                    Query = Query + " where " + FieldName + " >= '" + StartDate + "' and " + FieldName + " < '" + DEndDate.AddDays(1).ToString("yyyy-MM-dd") + "' ";                    
            }

            // Ordering is always appended, so the incoming query must end where a filter and an
            // Order By can follow.
            Query = Query + " Order By " + FieldName;

            // Sorts descending whenever the field name contains "date" anywhere, in any case.
            if (FieldName.ToLower().Contains("date"))
                Query += " desc";

            return Query;
        }

        /// <summary>
        /// Matches ResourceEntity.DefaultAlphabet to a button and marks it orange; if nothing
        /// matches, _CharacterSet keeps its a to e start value and no button is highlighted.
        /// </summary>
        private void SetDefaultValue()
        {
            if (ResourceEntity.DefaultAlphabet == "AE")
            {
                hyAE.Foreground = new SolidColorBrush(Colors.Orange);
                _CharacterSet = hyAE.CommandParameter.ToString();
            }
            else if (ResourceEntity.DefaultAlphabet == "FJ")
            {
                hyFJ.Foreground = new SolidColorBrush(Colors.Orange);
                _CharacterSet = hyFJ.CommandParameter.ToString();
            }
            else if (ResourceEntity.DefaultAlphabet == "KO")
            {
                hyKO.Foreground = new SolidColorBrush(Colors.Orange);
                _CharacterSet = hyKO.CommandParameter.ToString();
            }
            else if (ResourceEntity.DefaultAlphabet == "PT")
            {
                hyPT.Foreground = new SolidColorBrush(Colors.Orange);
                _CharacterSet = hyPT.CommandParameter.ToString();
            }
            else if (ResourceEntity.DefaultAlphabet == "UZ")
            {
                hyUZ.Foreground = new SolidColorBrush(Colors.Orange);
                _CharacterSet = hyUZ.CommandParameter.ToString();
            }

            else if (ResourceEntity.DefaultAlphabet == "0")
            {
                hyALL.Foreground = new SolidColorBrush(Colors.Orange);
                _CharacterSet = hyALL.CommandParameter.ToString();
            }


            
        }

        void DataBar_Loaded(object sender, RoutedEventArgs e)
        {
            btnGo.Click -= new RoutedEventHandler(btnGo_Click);
            hyAE.Click -= new RoutedEventHandler(hy_Click);
            hyALL.Click -= new RoutedEventHandler(hy_Click);
            hyFJ.Click -= new RoutedEventHandler(hy_Click);
            hyKO.Click -= new RoutedEventHandler(hy_Click);
            hyPT.Click -= new RoutedEventHandler(hy_Click);
            hyUZ.Click -= new RoutedEventHandler(hy_Click);
            btnGo.Click += new RoutedEventHandler(btnGo_Click);
                        
            hyAE.Click += new RoutedEventHandler(hy_Click);
            hyALL.Click += new RoutedEventHandler(hy_Click);
            hyFJ.Click += new RoutedEventHandler(hy_Click);
            hyKO.Click += new RoutedEventHandler(hy_Click);
            hyPT.Click += new RoutedEventHandler(hy_Click);
            hyUZ.Click += new RoutedEventHandler(hy_Click);
        }

        /// <summary>
        /// In date mode this only focuses the start picker; in letter mode it resets the filter to
        /// All, marks that button red and refreshes the host.
        /// </summary>
        public void SetFocus()
        {
            if (_BarOnDate)
            {
                datStart.Focus();
            }
            else
            {
                hyALL.Focus();
                ResetAllHyLinks();
                hyALL.Foreground = new SolidColorBrush(Colors.Red); ;
                _CharacterSet = hyALL.CommandParameter.ToString();

                if (RefershData != null)
                    RefershData();
            }
        }

        /// <summary>
        /// Shared by all six letter buttons: resets every colour, marks the clicked one red, stores
        /// its list and caption, then calls the host so its next SetQuery sees the new set.
        /// </summary>
        void hy_Click(object sender, RoutedEventArgs e)
        {
            
            Button hy = sender as Button;
            ResetAllHyLinks();
            hy.Foreground = new SolidColorBrush(Colors.Red);
            _CharacterSet = hy.CommandParameter.ToString();
            CharcterFilterPostion = hy.Content.ToString();
            if (RefershData != null)
                RefershData();
        }

        /// <summary>
        /// One new blue brush is shared by all six buttons on each call.
        /// </summary>
        private void ResetAllHyLinks()
        {
            SolidColorBrush bl = new SolidColorBrush(Colors.Blue);
            hyAE.Foreground = hyALL.Foreground = hyFJ.Foreground = hyKO.Foreground = hyPT.Foreground = hyUZ.Foreground = bl;
        }

        /// <summary>
        /// Go only calls the host; the date filter is read from the pickers when the host next
        /// builds its query.
        /// </summary>
        void btnGo_Click(object sender, RoutedEventArgs e)
        {
            if (RefershData != null)
                RefershData();
        }

    }
}
