using System;

namespace TalmeRix
{
    /// <summary>Raised when a list's row is opened, with the element it came from.</summary>
    public class DataEventArgs : EventArgs
    {
        public DataEventArgs(object OriginalSource)
        {
            this.OriginalSource = OriginalSource;
        }

        public object OriginalSource { get; private set; }
    }

    /// <summary>Raised when one of a box's own buttons is clicked, telling which.</summary>
    public class OnClickArgs : EventArgs
    {
        public enum ClickOn { Refresh, Extra, Edit, Add }

        public OnClickArgs(ClickOn Clicked)
        {
            this.Clicked = Clicked;
        }

        public ClickOn Clicked { get; private set; }
    }
}
