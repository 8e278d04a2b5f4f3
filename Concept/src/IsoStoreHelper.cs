/*
 * Saves and loads objects with DataContractSerializer in isolated storage scoped to the current
 * user and application domain. SaveList and LoadList handle lists of one element type, while Store
 * and Retrieve handle a single object. Every write replaces any existing file. Store and Retrieve
 * swallow errors, while the list methods let them propagate.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Resources;
using Telerik.Windows.Controls.GridView;
using System.Windows.Data;


namespace Concept
{
    public class IsoStoreHelper
    {
        public static ListCollectionView AutoDataBoxStorage;
        private static IsolatedStorageFile _isoStore;

        /// <summary>
        /// Each access asks for the store again rather than caching one instance.
        /// </summary>
        public static IsolatedStorageFile IsoStore
        {
            get
            {
                return IsolatedStorageFile.GetUserStoreForDomain();
            }
        }
        /// <summary>
        /// Every element of dataList is written as a List&lt;T&gt;, the same form LoadList reads back.
        /// </summary>
        public static void SaveList<T>(string filename, List<object> dataList) where T : class
        {
            using (IsolatedStorageFileStream iso = new IsolatedStorageFileStream(filename, System.IO.FileMode.Create, IsoStore))
            {
                var serializer = new DataContractSerializer(typeof(List<T>));
                // Each element is cast to T. One that is not a T throws InvalidCastException after
                // FileMode.Create has already emptied the file.
                serializer.WriteObject(iso, dataList.ConvertAll(o => (T)o));
                iso.Close();
            }
        }
        public static List<T> LoadList<T>(string filename) where T : class
        {
            List<T> result = new List<T>();
            // OpenOrCreate makes a missing file look like an empty one, so a first load returns an
            // empty list. If the stored data is not a List<T>, the as cast yields null.
            using (IsolatedStorageFileStream iso = new IsolatedStorageFileStream(filename, System.IO.FileMode.OpenOrCreate, IsoStore))
            {
                if (iso.Length > 0)
                {
                    var serializer = new DataContractSerializer(typeof(List<T>));
                    result = serializer.ReadObject(iso) as List<T>;
                    iso.Close();
                }
            }
            return result;
        }
        public static void Store<T>(string filename, T obj)
        {
            try
            {
                // FileMode.Create replaces any earlier content. Exceptions are swallowed, so
                // callers cannot tell whether the object was saved.
                using (IsolatedStorageFileStream iso = new IsolatedStorageFileStream(filename, System.IO.FileMode.Create, IsoStore))
                {
                    var serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(iso, obj);
                    iso.Close();
                }
            }
            catch (System.Exception)
            { }
        }
        public static T Retrieve<T>(string filename)
        {
            T result = default(T);
            // A missing file, or any read or deserialization error, leaves the result at
            // default(T), which is null for reference types.
            if (IsoStore.FileExists(filename))
            {
                try
                {
                    using (IsolatedStorageFileStream iso = IsoStore.OpenFile(filename, FileMode.Open))
                    {
                        var serializer = new DataContractSerializer(typeof(T));
                        result = (T)serializer.ReadObject(iso);
                        iso.Close(); IsoStore.Close();
                    }
                }
                catch
                {
                }}
            return result;
        }
    }
}
