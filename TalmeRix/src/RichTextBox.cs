/*
 * Extends the WPF rich text box with plain-text and RTF access to its whole document, appending of
 * formatted text, and font lookups for a few named faces. It also adds focus and key behavior for
 * form entry. The plain-text view (FallbackValue) and the RTF view (Text) both read or replace the
 * entire document. AppendText, AddText and AddNewLine only add content at the document end. The
 * key and lost-focus handlers are attached in the Loaded handler rather than in the constructor.
 */
using TalmeRix.Filter;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text;
using System.IO;
using System;

namespace TalmeRix
{
    public class RichTextBox : System.Windows.Controls.RichTextBox
    {
        private string eColumnName;
        public string ColumnName
        {
            get { return eColumnName; }
            set { eColumnName = value; }
        }
        public string FallbackValue
        {

            get
            {
                
                // Reads the whole document as plain text, paragraph breaks included, so the result
                // ends with the last paragraph's break.
                return new TextRange(Document.ContentStart, Document.ContentEnd).Text;
            }
            set
            {
                // Clearing the blocks first means the setter replaces all content and formatting
                // with one unformatted paragraph holding the value.
                this.Document.Blocks.Clear();
                this.Document.Blocks.Add(new Paragraph(new Run(value)));
            }

        }
        public string Text
        {
            get
            {
                string rtfText = "";
                TextRange range = new TextRange(Document.ContentStart, Document.ContentEnd);
                using (MemoryStream ms = new MemoryStream())
                {
                    // Serializes the entire document, formatting included, to RTF; the setter
                    // below reads the same ASCII-encoded RTF back.
                    range.Save(ms, DataFormats.Rtf);
                    rtfText = Encoding.ASCII.GetString(ms.ToArray());
                }
                return rtfText;

            }
            set
            {
                TextRange range = null;
                MemoryStream mem_stream = new MemoryStream(Encoding.ASCII.GetBytes(value));
                range = new TextRange(this.Document.ContentStart, this.Document.ContentEnd);
                // Loading into a range that spans the whole document replaces all existing content
                // with the parsed RTF.
                range.Load(mem_stream, DataFormats.Rtf);
            }
        }
        public bool IsRequriedField { get; set; }
        public bool NotForSave { get; set; }
        public bool NotResetMe { get; set; }
        public bool FirstFoucsOnMe { get; set; }
        public RichTextBox()
        {
            // Keeps at most three undo units, so only the last three edits can be undone.
            this.UndoLimit = 3;
            this.AutoWordSelection = true;
            this.HorizontalContentAlignment = HorizontalAlignment.Left;
            this.VerticalContentAlignment = VerticalAlignment.Top;
            this.Loaded += RichTextBox_Loaded;

        }
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Changes the background while focused and selects all content, so typing replaces the
            // existing text.
            Background = new System.Windows.Media.SolidColorBrush(Comman.BackGroundColor);
            SelectAll();
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // Restores a white background, undoing the focus color.
            Background = new System.Windows.Media.SolidColorBrush(Colors.White);
            base.OnLostFocus(e);
        }
        public enum SelectFont
        {
            Default = 0,
            English = 1,
            Gujrati = 2,
            Hindi = 3,
            Sanskrit = 4,
            /// <summary>
            /// Aliases share values with the base names, so HindiItalic and HindiShree both equal
            /// Hindi (3) and cannot be told apart in a switch.
            /// </summary>
            EnglishFont = English,
            GujaratiDRSUNI = Gujrati,
            HindiItalic = Hindi,
            HindiShree = Hindi
        }
        public FontFamily GetFontFamily(SelectFont FontFace)
        {

            // Only English and Gujrati have their own case; Hindi, Sanskrit and Default all fall
            // to the default and get Arial.
            switch (FontFace)
            {
                case SelectFont.English:

                    return new FontFamily("Arial");
                case SelectFont.Gujrati:
                    return new FontFamily("NILKANTH");

                default:
                    return new FontFamily("Arial");


            }
        }
        public FontFamily GetFontFamilyFromSteam(string Stream, SelectFont FontFace = SelectFont.Default)
        {
            // Checks the text for known font names in this fixed order and returns the first
            // match; if none appears, it falls back to GetFontFamily for the given face, so a
            // Default face yields Arial.
            if (Stream.Contains("Hindi Saral-1"))
                return new FontFamily("Hindi Saral-1");
            else if (Stream.Contains("Hindi Saral-2"))
                return new FontFamily("Hindi Saral-2");
            else if (Stream.Contains("Hindi Saral-3"))
                return new FontFamily("Hindi Saral-3");
            else if (Stream.Contains("Hindi Saral-4"))
                return new FontFamily("Hindi Saral-4");
            else if (Stream.Contains("Amiga Girdhar"))
                return new FontFamily("Amiga Girdhar");
            else if (Stream.Contains("NILKANTH"))
                return new FontFamily("NILKANTH");
            else
                return GetFontFamily(FontFace);
        }
        public void AppendText(string text, SelectFont FontFace = SelectFont.Default, bool Bold = false, int FontSize = 0)
        {
            // An empty range at the document end; setting its Text inserts the new text there, and
            // the formatting below is applied through this same range.
            TextRange range = new TextRange(Document.ContentEnd, Document.ContentEnd);
            BlockCollection bc = Document.Blocks;
            range.Text += text;
            BlockCollection bc1 = Document.Blocks;
            // Formatting failures are caught and ignored, so the text stays appended even if a
            // property cannot be applied.
            try
            {
                range.ApplyPropertyValue(TextElement.FontFamilyProperty, GetFontFamily(FontFace));
                // Weight is always set: false applies Regular rather than leaving the inherited
                // weight.
                if (Bold)
                    range.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Bold);
                else
                    range.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Regular);
                // Any size of zero or less gives 15; FontSize 0 yields 15, FontSize 12 yields 12.
                if (FontSize > 0)
                    range.ApplyPropertyValue(TextElement.FontSizeProperty, (double)FontSize);
                else
                    range.ApplyPropertyValue(TextElement.FontSizeProperty, (double)15);
            }
            catch (Exception) { }
        }
        public void AddText(string _Stream, SelectFont FontFace = SelectFont.Default)
        {
            TextRange range = null;
            range = new TextRange(Document.ContentEnd, Document.ContentEnd);
            // Unlike the Text setter, the RTF string is encoded as UTF-8 and loaded at the
            // document end, adding to the content instead of replacing it.
            MemoryStream mem_stream = new MemoryStream(Encoding.UTF8.GetBytes(_Stream));
            range.Load(mem_stream, DataFormats.Rtf);
        }
        /// <summary>
        /// Call this function while save the Data
        /// </summary>
        public void Finishing()
        {
            TextRange range = new TextRange(Document.ContentStart, Document.ContentEnd);
            // Removes every CR LF from the plain text and writes the result back over the whole
            // document as plain text, dropping the line breaks.
            range.Text = range.Text.Replace(Environment.NewLine, "");
        }
        public void AddNewLine()
        {
            var sValue = this.FallbackValue;
            // The whole-document text always ends with the last paragraph's break, so that break
            // is set aside first. A newline is appended only when the remaining text is not empty
            // and does not already end in CR LF.
            if (sValue.EndsWith("\r\n"))
                sValue = sValue.Substring(0, sValue.Length - 2);
            // For "ab\r\n" the trimmed value is "ab", so one newline is appended; an empty box
            // trims to "" and gets nothing; "ab\r\n\r\n" still ends in CR LF after trimming, so
            // nothing is appended.
            if (sValue.Length > 0 && !sValue.EndsWith("\r\n"))
            {
                this.AppendText(Environment.NewLine);
            }
        }
        void RichTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // AcceptsReturn is read only when the control loads; changing it later does not change
            // the value set here.
            if (AcceptsReturn)
            {
                this.SetValue(EnterKeyTraversal.IsIgnoreProperty, true);


            }
            this.LostFocus += TextBox_LostFocus;
            this.PreviewKeyDown += TextBox_KeyDown;

        }

        /// <summary>
        /// Runs as a PreviewKeyDown handler, so it sees keys before the box itself processes them.
        /// </summary>
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // If the current focused element is a multiline box, pressing escape
            // should move focus to the next element
            if (AcceptsReturn && e.Key == Key.Escape)
            {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                // Marking the key handled stops the Escape from reaching the box after focus has
                // moved.
                e.Handled = true;
                return;
            }
            else
            {
                if (TextBoxFilterService.IsValidOtherKey(e.Key))
                {
                    return;
                }
                RichTextBox tb = sender as RichTextBox;
                if (tb == null)
                {
                    tb = e.OriginalSource as RichTextBox;
                }
            }
        }
        void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }
        ~RichTextBox()
        {
            // Calls Dispose, which only suppresses further finalization of this instance.
            Dispose();
        }
        protected virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
