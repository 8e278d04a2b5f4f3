/*
 * A WPF TextBox subclass that binds its text one time to a named column, filters keystrokes by a
 * chosen input type, and checks its content when it loses focus. Validation first normalizes the
 * text, then applies a length limit, a required rule and an optional email, number, range or
 * mobile check, and reports through eValidate. When the check passes, rows of the shared
 * Comman.UFOSetup view for the current page are examined. Each formula that mentions this box's
 * column is filled with values from sibling boxes and evaluated, and the result is written into
 * the target box. ColumnName, SetFilter and FallbackValue each rebuild the text binding, choosing
 * a decimal converter from the filter type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TalmeRix.Validation;
using System.Windows.Data;
using System.Collections.Generic;
using TalmeRix.Filter;
using SL_EAL;
using System.Linq;



namespace TalmeRix
{
    public class TextBox  : System.Windows.Controls.TextBox 
    {
        public List<EAL> UniqKeyPara = new List<EAL>();
        /// <summary>
        /// Chooses the type check CheckValidation runs after the required and blank handling; None
        /// adds no check, and RangeValidator passes the whole box to eValidate.IsRangeValidate.
        /// </summary>
        public enum ValidationType
        {
            None,
            /// <summary>
            /// Validation For Email
            /// </summary>
            Email,
            /// <summary>
            /// Validate for number
            /// </summary>
            Number,
            RangeValidator,
            /// <summary>
            /// Validation For Mobile No
            /// </summary>
            Mobile
        }

        /// <summary>
        /// Binding path reused by the FallbackValue and SetFilter setters, and the name sibling
        /// boxes look up when formulas are filled in.
        /// </summary>
        private string eColumnName;
        public SL_EAL.EntityDataType ColumnType { get; set; }
        public string ColumnName
        {
            get { return eColumnName; }
            // Each assignment replaces the Text binding. Decimal and PositiveDecimal get
            // DecimalConverter, UnitDecimal gets UnitDecimalConverter, and other filters get no
            // converter.
            set
            {
                eColumnName = value;
                    Binding B = new Binding(eColumnName);
                    if (_SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Decimal, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveDecimal))
                        B.Converter = new DecimalConverter();

                    
                    if (_SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.UnitDecimal))
                        B.Converter = new UnitDecimalConverter();

                   
                    // OneTime reads the value from the source but never writes typed text back
                    // through this binding.
                    B.Mode = BindingMode.OneTime;
                    this.SetBinding(TextBox.TextProperty, B);
            }

        }
        /// <summary>
        /// The getter returns the current Text, not the stored fallback; the setter rebinds so that
        /// the value is shown when the path yields nothing.
        /// </summary>
        public string FallbackValue
        {
            get { return this.Text; }
            set
            {
                // The binding set below replaces this local value; the FallbackValue on it is what
                // keeps the text visible.
                this.Text = value;

                Binding B = new Binding(eColumnName);

                B.Mode = BindingMode.OneTime;
                if (_SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Decimal, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveDecimal))
                    B.Converter = new DecimalConverter();


                if (_SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.UnitDecimal))
                    B.Converter = new UnitDecimalConverter();
                B.FallbackValue = value;
                this.SetBinding(TextBox.TextProperty, B);
            }
        }
        /// <summary>
        /// Default limit of 100 characters, enforced only when SetFilter is None.
        /// </summary>
        private int _TextLength = 100;
        public int TextLength 
        {
            get { return _TextLength; }
            set
            {
                _TextLength = value;
            }
        }
        public string MaxValueForRangeValidator { get; set; }
        public string MinValueForRangeValidator { get; set; }

        public ValidationType ValidateWith { get; set; }
        public string ValidateMessage { get; set; }
        public bool IsRequriedField { get; set; }
        public bool NotForSave { get; set; }
        private TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType _SetFilter ;
        public TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType SetFilter 
        {
            get { return _SetFilter; }
            // Numeric filters right-align the text and, once ColumnName is known, rebuild the
            // binding so its converter matches the new filter. Other filters leave the alignment
            // and binding as they are, so switching from Decimal back to None keeps right
            // alignment and the converter.
            set
            {
                _SetFilter = value;
                if (_SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Decimal, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Integer, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveDecimal, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveInteger, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.UnitDecimal))
                {
                    this.TextAlignment = TextAlignment.Right;
                    if (eColumnName != null)
                    {

                        Binding B = new Binding(eColumnName);
                        B.Mode = BindingMode.OneTime;
                         if (_SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Decimal, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveDecimal))
                        {
                            B.Converter = new DecimalConverter();
                        } 
                        if (_SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.UnitDecimal))
                            B.Converter = new UnitDecimalConverter();

                        this.SetBinding(TextBox.TextProperty, B);

                    }
                }
            }
        }
        public string TableName { get; set; }
        /// <summary>
        /// Snapshot of Text taken at Loaded.
        /// </summary>
        private string _EditText { get; set; }
        public bool NotResetMe { get; set; }
        private bool _IsAutoIncrement ;
        /// <summary>
        /// Read-only here; it is turned on by the AutoIncrementQuery setter or SetAutoIncrementPara
        /// and is never turned off in this class.
        /// </summary>
        public bool IsAutoIncrement 
        {
            get { return _IsAutoIncrement; }
        }
        public List<EAL> AutoIncrementPara;
        public object Storage { get; set; }
        private string _AutoQuery ;
        public string AutoIncrementQuery
        {
            get { return _AutoQuery; }
            set
            {
                // Any assignment, even null, marks the box as auto-increment.
                _IsAutoIncrement = true;
                _AutoQuery = value;
            }
        }
        private bool _IsUniqueKey;
        public bool IsUniqueKey
        {
            get { return _IsUniqueKey; }
            set
            {
                _IsUniqueKey = value;
            }
        }
        private string _UniqueKeyConditions;
        public string UniqueKeyConditions
        {
            get { return _UniqueKeyConditions; }
            set
            {
                // Setting conditions also sets IsUniqueKey to true, even for null; clearing
                // IsUniqueKey later keeps the conditions.
                _UniqueKeyConditions = value;
                IsUniqueKey = true;
            }
        }


        public bool FirstFoucsOnMe { get; set; }

        /// <summary>
        /// Applies DefaultTextBoxStyle from application resources when it exists; key and focus
        /// handlers are attached later, in Loaded.
        /// </summary>
        public TextBox()
        {
            this.UndoLimit = 3;
            this.AutoWordSelection = true;
            

            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            this.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
            if (Application.Current.Resources .Contains("DefaultTextBoxStyle"))
                this.Style = Application.Current.Resources["DefaultTextBoxStyle"] as Style;

            this.Loaded += new RoutedEventHandler(TextBox_Loaded);


}
        protected override void OnGotFocus(RoutedEventArgs e)
        {

            // Focus paints the Comman.BackGroundColor highlight and selects all text, so typing
            // replaces the old value.
            this.Background = new SolidColorBrush(Comman.BackGroundColor);
            this.SelectAll();
            
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Leaving focus always resets to white, whatever background the box had before focus.
            this.Background = new SolidColorBrush(Colors.White);
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Builds a fresh list on each call: BID and Vch_id always, Fyrid only when that
        /// application resource exists, and vchtype only when it is not blank. vchtype must not be
        /// null, because Trim is called on it.
        /// </summary>
        public void SetAutoIncrementPara(string BID, string Vch_id,  string vchtype)
        {
            AutoIncrementPara = new List<EAL>();
            AutoIncrementPara.Clear();
            _IsAutoIncrement = true;
            AutoIncrementPara.Add(new EAL("BID", BID));
            AutoIncrementPara.Add(new EAL("Vch_id", Vch_id));
            if(Application.Current .Resources.Contains ("Fyrid"))
             AutoIncrementPara.Add(new EAL("Fyrid", Application.Current.Resources["Fyrid"].ToString  ()));

            if (vchtype.Trim() != "")
                AutoIncrementPara.Add(new EAL("vchtype", vchtype));
        }

        #region RawCode

        /// <summary>
        /// Validate All Controls
        /// Email Validation
        /// Required Field Validation
        /// Quantity Check For Decimal
        /// </summary>
        /// <returns></returns>
        public bool IsValidate()
        {
            // Same check that LostFocus runs, but without the formula step that follows a pass.
            return CheckValidation ();
        }
        private bool CheckValidation()
        {
                // Text is rewritten by TextBoxFilterService.ValidateValue for the current filter
                // first, so every later check sees the normalized text, and the box keeps it even
                // when validation fails.
                Text = TalmeRix.Filter.TextBoxFilterService.ValidateValue(SetFilter, Text, 0d, 0d);

            #region Text Length CheckFor Text Type -- None
            if (SetFilter == TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.None)
            {
                if (Text.Length > TextLength)
                {
                    // E.g. with TextLength 100, a 101-character entry gets "Only 100 Characters
                    // Allowed". ValidateMessage keeps that text afterwards, and since defaults
                    // below apply only to an empty message, later failures reuse it.
                    ValidateMessage = "Only " + TextLength.ToString() + " Characters Allowed";
                    eValidate.SetValidation(this, ValidateMessage);

                    eValidate.RaiseValidationError(this);
                    return false;
                }
                else
                {
                    eValidate.ClearValidationError(this);
                }
            }


            #endregion
         
            #region Required Field Validation
            if (IsRequriedField)
            {
                
                // Fails when eValidate.IsTextValid rejects the text or it is blank; the default
                // RequiredField message is used only if no message is set.
                if (!TalmeRix.Validation.eValidate.IsTextValid(Text) || Text.Trim() == "")
                {
                    if (ValidateMessage == "" || ValidateMessage == null)
                        ValidateMessage = ValidationMessage.RequiredField;

                    eValidate.SetValidation(this, ValidateMessage);
                    eValidate.RaiseValidationError(this);
                    return false;


                }
                else
                    eValidate.ClearValidationError(this);
            }
            #endregion
            #region Value Control validation
            else
            {


                // An optional box left blank passes at once and skips the type checks, so an empty
                // optional email field is accepted.
                if (Text.Trim() == "")
                {
                    eValidate.ClearValidationError(this);
                    return true;
                }
            }


            #endregion
          
            // Each type check sets its default message only when none is set, raises the error and
            // returns false; a passing check breaks out to clear any earlier error.
            switch (ValidateWith)
            {
               
                case ValidationType.None:
                    break;
                #region Email Validation
                case ValidationType.Email:
                    if (!eValidate.IsEmailValid(Text) || Text == "")
                    {
                        if (ValidateMessage == "" || ValidateMessage == null)
                            ValidateMessage = ValidationMessage.EmailValidation;

                        eValidate.SetValidation(this, ValidateMessage);
                        eValidate.RaiseValidationError(this);
                        return false;
                    }
                    break;
                #endregion
                #region Number Validate
                case ValidationType.Number:
                    if (!eValidate.IsNumberValid(Text) || Text == "")
                    {
                        if (ValidateMessage == "" || ValidateMessage == null)
                            ValidateMessage = ValidationMessage.NumberValidation;

                        eValidate.SetValidation(this, ValidateMessage);
                        eValidate.RaiseValidationError(this);
                        return false;
                    }
                    break;
                #endregion
                #region Range Validation
                case ValidationType.RangeValidator:
                    if (!eValidate.IsRangeValidate(Text, this) || Text == "")
                    {
                        if (ValidateMessage == "" || ValidateMessage == null)
                            ValidateMessage = ValidationMessage.RangeValidation;

                        eValidate.SetValidation(this, ValidateMessage);
                        eValidate.RaiseValidationError(this);
                        return false;
                    }
                    break;
                #endregion
                #region Mobile Validation
                case ValidationType.Mobile:
                    if (!eValidate.IsMobileValidate(Text) || Text == "")
                    {
                        if (ValidateMessage == "" || ValidateMessage == null)
                            ValidateMessage = ValidationMessage.MobileValidation;

                        eValidate.SetValidation(this, ValidateMessage);
                        eValidate.RaiseValidationError(this);
                        return false;
                    }
                    break;
                #endregion
                    default:
                     return true;
            }
             
            
            // Reached only after a passing type check or None, so an error left from an earlier
            // failed attempt is removed here.
            eValidate.ClearValidationError(this);
            return true;


        }

        #endregion
        /// <summary>
        /// UnitDecimalPostion
        /// </summary>
        public int UnitDecimalPostion
        {
            get
            {
                // Read from application resources, so every box shares it; it is capped at 4 and
                // defaults to 2, e.g. a stored 6 reads as 4.
                if (Application.Current.Resources.Contains("UnitDecimalPostion"))
                {
                    int iv = Application.Current.Resources["UnitDecimalPostion"].ToInt();
                    if (iv > 4)
                        iv = 4;
                    return iv;
                }
                else
                    return 2;
            }
            set
            {
                // Replaces the shared resource for all boxes; the value is stored uncapped, and
                // the cap applies only on read.
                if (Application.Current.Resources.Contains("UnitDecimalPostion"))
                    Application.Current.Resources.Remove("UnitDecimalPostion");
                Application.Current.Resources.Add("UnitDecimalPostion", value);
            }
        }
        /// <summary>
        /// DecimalPostion
        /// </summary>
        public int DecimalPostion
        {
            get
            {
                // Same shared lookup as UnitDecimalPostion, capped at 4 with a default of 2, but
                // under its own resource key.
                if (Application.Current.Resources.Contains("DecimalPostion"))
                {
                    int iv = Application.Current.Resources["DecimalPostion"].ToInt();
                    if (iv > 4)
                        iv = 4;
                    return iv;
                }
                else
                    return 2;
            }
            set
            {
                if (Application.Current.Resources.Contains("DecimalPostion"))
                    Application.Current.Resources.Remove("DecimalPostion");
                Application.Current.Resources.Add("DecimalPostion", value);
            }
        }

        public void CallUFOPostEquation()
        {
            // Runs only when Comman.UFOSetup is a ListCollectionView, the box lies inside a
            // ChildWindow whose CurrentPageName is not empty, and that window has a Grid named
            // LayoutRoot; in any other case nothing is changed.
            if (Comman.UFOSetup != null)
            {
                ChildWindow FormParent = this.FindParentOfType<ChildWindow>();
                
                if (FormParent != null)
                {
                    // Stored in a field so the SelectSetup filter predicate can read it.
                    CurrentPageName = FormParent.CurrentPageName;

                    if (CurrentPageName != "")
                    {
                        List<object> UFOItems = new List<object>();
                        ListCollectionView UFOSetupItems = (Comman.UFOSetup   as ListCollectionView);
                        if (UFOSetupItems != null)
                        {
                            // The view is refiltered to rows whose pagename equals this page and
                            // is left filtered afterwards, so other users of Comman.UFOSetup see
                            // this page's rows.
                            UFOSetupItems.Filter = null;
                            UFOSetupItems.Filter = SelectSetup;
                            foreach (var UFOSingle in UFOSetupItems )
	                        {
                                UFOItems.Add(UFOSingle);
	                        }
                        }


                        
                        if (UFOItems.Count > 0)
                        {
                            Grid ParentCon = FormParent.FindName ("LayoutRoot") as Grid;
                            if (ParentCon != null)
                            {
                                
                                for (int i = 0; i < UFOItems.Count; i++)
                                {
                                    // Only rows whose PreEquation text contains this box's
                                    // ColumnName are evaluated, so editing one box recomputes only
                                    // the formulas that mention it.
                                    if (this.ColumnName != null && SelfDataObject.GetFieldValue(UFOItems[i], "PreEquation", "").ToString().Contains(this.ColumnName))
                                    {

                                        List<TextBox> AllBoxes = ParentCon.GetChildrenByType<TextBox>();
                                        string PreEqua = SelfDataObject.GetFieldValue(UFOItems[i], "PreEquation", "").ToString();
                                        while (PreEqua.Contains("#"))
                                        {
                                            // Takes the name between the first # and the first @.
                                            // E.g. "#Qty@*#Rate@" with Qty showing "2" and Rate
                                            // blank becomes "2*0". Each pass replaces every copy
                                            // of that token, so the loop ends once no # remains.
                                            // Tokens must be written as #Name@, with no stray @
                                            // ahead of them.
                                            string ColumnName = PreEqua.Substring(PreEqua.IndexOf("#") + 1, PreEqua.IndexOf("@") - PreEqua.IndexOf("#") - 1);
                                            // Names match case-insensitively; a box whose
                                            // ColumnName is null is skipped.
                                            TextBox ColumnValue = AllBoxes.Where(tt => tt.ColumnName != null && tt.ColumnName.ToLower() == ColumnName.ToLower()).FirstOrDefault ();
                                            // A missing box or blank text counts as 0, so the
                                            // formula can still be evaluated.
                                            string GetColumnvalue = "0";
                                            if (ColumnValue != null)
                                            {
                                                if (ColumnValue.Text.Trim() != "")
                                                    GetColumnvalue = ColumnValue.Text.Trim();
                                            }
                                            PreEqua = PreEqua.Replace("#" + ColumnName + "@", GetColumnvalue);
                                        }
                                        // The target is the box whose ColumnName matches the row's
                                        // FieldName, ignoring case; if there is none, nothing is
                                        // written.
                                        TextBox TextColumnName = AllBoxes.Where(tt => tt.ColumnName != null && tt.ColumnName.ToLower() == SelfDataObject.GetFieldValue(UFOItems[i], "FieldName").ToString().ToLower()).FirstOrDefault ();


                                         if (TextColumnName != null)
                                         {
                                             // UnitDecimal targets are formatted with
                                             // UnitDecimalPostion digits, Decimal and
                                             // PositiveDecimal targets with DecimalPostion, and
                                             // all others with plain ToString. Writing Text does
                                             // not move focus, so the target's own formulas run
                                             // only when that box next loses focus.
                                             if (TextColumnName.SetFilter == TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.UnitDecimal)
                                                 TextColumnName.Text = new EvaluteFormula().Eval(PreEqua).ToDecimal().ToStringD(UnitDecimalPostion);
                                             else if (TextColumnName.SetFilter.In(TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Decimal, TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveDecimal))
                                                 TextColumnName.Text = new EvaluteFormula().Eval(PreEqua).ToDecimal().ToStringD(DecimalPostion);
                                             else
                                                 TextColumnName.Text = new EvaluteFormula().Eval(PreEqua).ToString ();
                                         }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        string CurrentPageName = "";
        /// <summary>
        /// Exact, case-sensitive match on the row's pagename; a row without that field reads as "",
        /// which never matches because an empty page name stops evaluation earlier.
        /// </summary>
        private bool SelectSetup(object obj)
        {
            if (CurrentPageName  == (SelfDataObject.GetFieldValue(obj, "pagename","")).ToString())
                return true;
            return false;
        }



        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.AcceptsReturn)
            {
                // Multi-line boxes opt out of EnterKeyTraversal, so Enter inserts a new line
                // instead of moving focus.
                this.SetValue(EnterKeyTraversal.IsIgnoreProperty, true);
            }
            
            _EditText = Text;

            this.LostFocus += new RoutedEventHandler(TextBox_LostFocus);
            this.PreviewKeyDown += new KeyEventHandler(TextBox_KeyDown);

        }
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.AcceptsReturn)
            {
                // In a multi-line box, Escape stands in for Enter traversal and moves focus to the
                // next control.
                if (e.Key == Key.Escape)
                {
                    this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    e.Handled = true;
                    return;
                }
            }

            // Keys approved by IsValidOtherKey always pass, before any filter is applied.
            if (TalmeRix.Filter.TextBoxFilterService.IsValidOtherKey(e.Key))
            {
                return;
            }

            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                tb = e.OriginalSource as TextBox;
            }
            // Handled set to true blocks the key. Integer and decimal filters pass the box so the
            // current text can be considered, and the bool argument permits negatives. Alpha and
            // Charter judge the key alone, and other filters accept every key.
            switch (SetFilter)
            {
                case TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveInteger:
                    e.Handled = !TalmeRix.Filter.TextBoxFilterService.IsValidIntegerKey(tb, e.Key, false);
                    break;
                case TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Integer:
                    e.Handled = !TalmeRix.Filter.TextBoxFilterService.IsValidIntegerKey(tb, e.Key, true);
                    break;
                case TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.PositiveDecimal:
                    e.Handled = !TalmeRix.Filter.TextBoxFilterService.IsValidDecmialKey(tb, e.Key, false);
                    break;
                case TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Decimal:
                    e.Handled = !TalmeRix.Filter.TextBoxFilterService.IsValidDecmialKey(tb, e.Key, true);
                    break;
                case TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Alpha:
                    e.Handled = !TalmeRix.Filter.TextBoxFilterService.IsValidAlphaKey(e.Key);
                    break;
                case TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType.Charter:
                    e.Handled = !TalmeRix.Filter.TextBoxFilterService.IsValidCharterKey(e.Key);
                    break;
                default:
                    break;
            }
        }

        void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Formulas run only after a passing check, so a rejected entry never feeds into other
            // boxes.
            if (CheckValidation())
            {
                CallUFOPostEquation();
            }

        }
        #region Dispose & Dtor
        ~TextBox()
        {
            Dispose();
        }

        /// <summary>
        /// Releases the auto-increment parameters and the Storage object, and suppresses
        /// finalization.
        /// </summary>
        protected virtual void Dispose()
        {
            AutoIncrementPara = null;
            Storage = null;
            GC.SuppressFinalize(this);


        }
        #endregion
    }
}
