using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Documents;

namespace TalmeRix
{
    /// <summary>
    /// An attached property that binds an RTF string to the document of this project's RichTextBox.
    /// It binds two-way by default.
    /// </summary>
    public class RichTextBoxHelper : DependencyObject
    {
        public static string GetDocumentXaml(DependencyObject obj)
        {
            return (string)obj.GetValue(DocumentXamlProperty);
        }

        public static void SetDocumentXaml(DependencyObject obj, string value)
        {
            obj.SetValue(DocumentXamlProperty, value);
        }

        // True while a document edit is being written back to the property.
        private static bool isUpdatingSource;

        // Using a DependencyProperty as the backing store for DocumentXaml.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DocumentXamlProperty = DependencyProperty.RegisterAttached("DocumentXaml", typeof(string), typeof(RichTextBoxHelper), new FrameworkPropertyMetadata
        {
            BindsTwoWayByDefault = true,
            PropertyChangedCallback = new PropertyChangedCallback((obj, e) =>
            {
                if (isUpdatingSource)
                    return;
                // Throws if the property is attached to any other element type.
                RichTextBox richTextBox = (RichTextBox)obj;

                // Parse the RTF to a document
                string sdoc = GetDocumentXaml(richTextBox);
                
                var doc = new FlowDocument();
                TextRange range = new TextRange(doc.ContentStart, doc.ContentEnd);
                // A null value leaves the current document as it is.
                if (sdoc != null)
                {
                    range.Load(new MemoryStream(Encoding.UTF8.GetBytes(sdoc)),
                                        DataFormats.Rtf);
                    // Each new value builds a fresh FlowDocument and replaces the old one.
                    richTextBox.Document = doc;
                    
                    // When the document changes update the source
                    range.Changed += (obj2, e2) =>
                    {
                        // Handlers on replaced documents stay attached, so only the current
                        // document writes back. Writing a changed string raises this callback
                        // again, which leaves the current document in place.
                        if (richTextBox.Document == doc)
                        {
                            MemoryStream buffer = new MemoryStream();
                            range.Save(buffer, DataFormats.Rtf);
                            isUpdatingSource = true;
                            try
                            {
                                SetDocumentXaml(richTextBox, Encoding.UTF8.GetString(buffer.ToArray()));
                            }
                            finally
                            {
                                isUpdatingSource = false;
                            }
                        }
                    };
                }
            })
        });
    }
}
