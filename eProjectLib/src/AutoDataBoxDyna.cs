/*
 * Reads the shared ListCollectionView in IsoStoreHelper.AutoDataBoxStorage, either whole or as the
 * single row whose BindName field matches a given name.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Data;
using SL_EAL;

namespace eProjectLib
{
    public class AutoDataBoxDyna
    {
        IsolatedStorageFile IsoStoreage = IsoStoreHelper.IsoStore;

        

        public object GetAllRows()
        {
            ListCollectionView lstCV = IsoStoreHelper.AutoDataBoxStorage;
            return lstCV;
        }

        public object SetupOf(string BindName)
        {
            ListCollectionView lstCV = IsoStoreHelper.AutoDataBoxStorage;
            if (lstCV == null) return null;
            // The scan is linear and case-insensitive. The first match wins, and null is returned
            // when nothing matches or the view is null.
            for (int i = 0; i < lstCV.Count; i++)
            {
                if (SelfDataObject.GetFieldValue(lstCV.GetItemAt(i), "BindName").ToString().Equals(BindName, StringComparison.OrdinalIgnoreCase)) return lstCV.GetItemAt(i);
            }
            return null;
        }
    }
}
