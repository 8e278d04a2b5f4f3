/*
 * Extends the WPF list box with a click-timing double-click event and an Enter-key callback. It
 * also holds a query string and a list of named parameters that callers build up, change and read
 * back as an ObservableCollection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Collections.ObjectModel;
using SL_EAL;

namespace TalmeRix
{
    public class ListBox : System.Windows.Controls.ListBox
    {
        public delegate void EnterKeyCall();
        /// <summary>
        /// When this is set, Enter calls it and the key goes no further. When it is null, Enter
        /// reaches the base list box as usual.
        /// </summary>
        public EnterKeyCall EnterKeyFun = null;
        public string Query { get; private set; }
        List<EAL> ObjE = new List<EAL>();
        #region === SPECIAL DOUBLE CLICK ===
        public event EventHandler<DataEventArgs> DoubleClick;

        private long m_lastTick = 0;

        /// <summary>
        /// Each left-button release is timed against the one before it. m_lastTick is updated on
        /// every release, so three quick clicks raise DoubleClick twice.
        /// </summary>
        void CustomGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (DateTime.Now.Ticks - m_lastTick < 2310000) // 231 ms, in ticks
            {
                if (DoubleClick != null)
                    DoubleClick(this, new DataEventArgs(e.OriginalSource));
            }
            m_lastTick = DateTime.Now.Ticks;
        }
        #endregion

        public ListBox()            
        {                    
            this.MouseLeftButtonUp += new MouseButtonEventHandler(CustomGrid_MouseLeftButtonUp);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return && EnterKeyFun!=null)
            {
                EnterKeyFun();
                e.Handled = true;
            }
            else
                base.OnKeyDown(e);
        }

        public void SetQuery(string eQuery, QueryFormat QueryType)
        {            
            // The formatted text comes from Comman.SetQuery and is only stored here; this class
            // does not run it.
            Query = Comman.SetQuery(eQuery, QueryType);
        }

        public void AddSpPara(string ParameterName, object ParamneterValue)
        {
            ObjE.Add(new EAL(ParameterName, ParamneterValue));
        }

        public void AddSpPara(string ParameterName, object ParamneterValue, EntityDataType ParameterType)
        {
            ObjE.Add(new EAL(ParameterName, ParamneterValue, ParameterType));
        }

        public void RemoveAllSpPara()
        {
            if (ObjE != null)
                while (ObjE.Count > 0)
                {
                    ObjE.Remove(ObjE[0]);
                }
        }

        /// <summary>
        /// Only the first parameter whose ColumnName matches is changed. A name that is not found
        /// changes nothing.
        /// </summary>
        public void ModiSpPara(string ColumnName, string ModifyColumnValue)
        {
            for (int i = 0; i < ObjE.Count; i++)
            {
                if (ObjE[i].ColumnName == ColumnName)
                {
                    ObjE[i].ModifyColumnValue(ModifyColumnValue);
                    break;
                }
            }
        }

        /// <summary>
        /// The result is a new collection holding the same EAL objects. An empty list gives null
        /// rather than an empty collection.
        /// </summary>
        public ObservableCollection<EAL> GetEntityOfSpPara()
        {
            if (ObjE == null)
                return null;
            else
                if (ObjE.Count > 0)
                {
                    ObservableCollection<EAL> _E = new ObservableCollection<EAL>();
                    for (int i = 0; i < ObjE.Count; i++)
                    {
                        _E.Add(ObjE[i]);
                    }
                    return _E;
                }
                else
                    return null;
        }
    }
}
