using System.Windows;
using TalmeRix.ComponentModel;

namespace TalmeRix{
    /// <summary>
    /// Mode a form is currently in.
    /// </summary>
    public enum PageOn
    {
        Add,
        Edit,
        View,
        Delete,
        Export,
        Report,
        Initialization,
        None
    }
    public enum QueryFormat
    {
        None,
        Table,
        /// <summary>
        /// The member name is used as it stands in code that refers to it.
        /// </summary>
        StoredProcudre,
        SQL,
        SQLSP
    }
    /// <summary>
    /// Grid cell edit completed notification.
    /// </summary>
    public delegate void CellCompletedHandler(object o, DataGridCellEditEndedEventArgs e); //class event handler
    public delegate void CompletedHandler(object o, DataGridRowEditEndedEventArgs e); //class event handler
    public delegate void OnClick(object o, OnClickArgs e);
}

namespace TalmeRix.ComponentModel
{
    #region Class Event
    /// <summary>
    /// Raised with the changed item and the name of the changed property.
    /// </summary>
    public delegate void ChangeItemHandler(BaseObject item, string PropertyName);
    public delegate void OnItemChangeHandler(BaseObject item, string PropertyName);
    public delegate void OnCollectionAddHandler(BaseObject Item);
    public delegate void OnCollectionRemoveHandler(BaseObject item);
    public delegate void OnCollectionClearHandler();
    #endregion
}
