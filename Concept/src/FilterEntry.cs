/*
 * Read-only pair of a display label and an extension string, both set once by the constructor.
 */
namespace Concept
{
    public class FilterEntry
    {
        public string Display
        {
            get { return display; }
        }
        public string Extention
        {
            get { return extention; }
        }
        private string display;
        private string extention;
        public FilterEntry(string display, string extension)
        {
            this.display = display;
            this.extention = extension;
        }
    }
}
