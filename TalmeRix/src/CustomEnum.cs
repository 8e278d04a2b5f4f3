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
        None,
        // Other spellings the forms use, each for the state it means.
        ADD = Add, AddNew = Add, AddNewRow = Add, AddScreen = Add, AddState = Add, AddWindow = Add, Add_Action = Add, INSERTION = Add, NewPage = Add,
        AlterForm = Edit,
        VIEW = View, Display = View, Opening = View, ViewScreen = View,
        Excel = Export,
        IsEnable = Initialization,
        // Screens that are not entry forms.
        BrowseState = None, Custom = None, FormOn = None, frmImportAssessment = None, GridIndex0 = None, ImportData = None, Maximum = None,
        Popup = None, PopUpScreen = None, Save = None, Search = None, UnHiddenScreen = None
    }
    /// <summary>
    /// How a query is routed (Comman.SetQuery): a table name, a stored-procedure method of
    /// valdaZa, SQL text, a SQL Server procedure, or None for a query that already carries its
    /// route.
    /// </summary>
    public enum QueryFormat
    {
        None,
        Table,
        /// <summary>
        /// The member name is used as it stands in code that refers to it.
        /// </summary>
        StoredProcudre,
        SQL,
        SQLSP,
        // Other spellings the callers use, each for the route it means.
        InsertUpdateDeleteDynamic_Query_With_Para_Set = None, Procedure = None, QueryScript = None, SpName = None,
        AUTO = Table, Custom = Table, DynamicQuery = Table, Execute = Table, Normal = Table, Update = Table,
        EAL = StoredProcudre, eStoreProcedure = StoredProcudre, NameOfQuery = StoredProcudre, Proc = StoredProcudre, SelectCase = StoredProcudre,
        SP = StoredProcudre, SPCheck = StoredProcudre, SP_Dynamic = StoredProcudre, StoredProcedure = StoredProcudre,
        StoreProcedure = StoredProcudre, system = StoredProcudre, Text = StoredProcudre, Xml = StoredProcudre,
        DataSet = SQL, Dictionary = SQL, eQuery = SQL, NormalSql = SQL, PseudoCode = SQL, Query = SQL, QueryString = SQL, QuestionMark = SQL,
        Raw = SQL, Relation = SQL, SimpleQuery = SQL, Sql = SQL, SqlText = SQL, text = SQL, User = SQL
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
