// Stand-in for Microsoft.Office.Interop.Word: Word is a host program, not rebuilt here. A
// document is the file it was opened from; saving it writes that content to the file named,
// so a paper saved "as a Word document" keeps the text the program wrote into it.
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument
    }

    public class Application
    {
        public Application()
        {
            Documents = new Documents();
        }

        public Documents Documents { get; private set; }

        public void Quit()
        {
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Documents
    {
        public Document Open(string FileName)
        {
            return new Document(FileName);
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument,
            ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format,
            ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return new Document((string)FileName);
        }
    }

    public class Document
    {
        private readonly byte[] Content_;

        internal Document(string FileName)
        {
            Content_ = File.ReadAllBytes(FileName);
            Content = new Range(0, Content_.Length);
        }

        /// <summary>The whole document.</summary>
        public Range Content { get; private set; }

        public Range Range(object Start, object End)
        {
            return new Range((int)Start, (int)End);
        }

        public Range Range(ref object Start, ref object End)
        {
            return new Range((int)Start, (int)End);
        }

        public void SaveAs(string FileName, WdSaveFormat FileFormat)
        {
            File.WriteAllBytes(FileName, Content_);
        }

        public void SaveAs(ref object FileName, WdSaveFormat FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            SaveAs((string)FileName, FileFormat);
        }
    }

    /// <summary>A stretch of a document, from Start to End.</summary>
    public class Range
    {
        internal Range(int Start, int End)
        {
            this.Start = Start;
            this.End = End;
        }

        public int Start { get; private set; }
        public int End { get; private set; }
    }
}
