using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Media.Animation;


namespace TalmeRix.Receiver
{
    public class WorkCompleted : EventArgs 
	{
        public object Result;
        public bool HasError;
        public string ErrorMessage;
        public object ResultFirstRow;
        public bool Flag;
        /// <summary>The result of a data-set query as it came, from which the rows are built.</summary>
        public SL_EAL.DataSetData DataObject;
		
        /// <summary>
        /// ErrorMessage starts as an empty string, not null. ResultFirstRow is left null.
        /// </summary>
        public WorkCompleted()
        {
			Flag = false;
            HasError   = false;
            ErrorMessage = "";
            Result = null;
        }
    }
}
