/*
 * Saves and loads objects and lists in isolated storage scoped to the user and domain, using
 * DataContractSerializer. SaveList and Store write the named file, and LoadList and Retrieve read
 * it back with a serializer built for the same type, so a file must be read as the type it was
 * written as. The methods share no state, and each one gets its store through IsoStore. Failures
 * are handled differently: Store logs them, Retrieve returns default(T), and SaveList and LoadList
 * let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Data;

namespace eProjectLib
{
    public class IsoStoreHelper
    {
        public static ListCollectionView AutoDataBoxStorage;
        /// <summary>
        /// Each access calls GetUserStoreForDomain and returns a new store object, scoped to the
        /// user and domain.
        /// </summary>
        public static IsolatedStorageFile IsoStore
        {
            get
            {
                return IsolatedStorageFile.GetUserStoreForDomain();
            }
        }
        private static IsolatedStorageFile _isoStore;

        // Save list to IsolatedStorage
        public static void SaveList<T>(string filename, List<object> dataList) where T : class
        {
            // FileMode.Create truncates any existing file, so the saved list replaces the previous
            // contents entirely.
            using (IsolatedStorageFileStream isoStream =
                new IsolatedStorageFileStream(filename, System.IO.FileMode.Create, IsoStore))
            {
                DataContractSerializer settingsDCS =
                new DataContractSerializer(typeof(List<T>));
                // Cast throws InvalidCastException if any element is not a T, and the serialized
                // type is List<T>, which matches what LoadList expects.
                settingsDCS.WriteObject(isoStream, dataList.Cast<T>().ToList());
                isoStream.Close();
            }
        }

        // Load list from IsolatedStorage
        public static List<T> LoadList<T>(string filename) where T : class
        {
            List<T> dataList = new List<T>();
            // OpenOrCreate creates an empty file when none exists, so a first load returns the
            // empty list made above instead of throwing.
            using (IsolatedStorageFileStream isoStream =
                new IsolatedStorageFileStream(filename, System.IO.FileMode.OpenOrCreate, IsoStore))
            {
                if (isoStream.Length > 0)
                {
                    DataContractSerializer settingsDCS =
                        new DataContractSerializer(typeof(List<T>));
                    // The as cast yields null rather than throwing if the deserialized object is
                    // not a List<T>.
                    dataList = settingsDCS.ReadObject(isoStream) as List<T>;
                    isoStream.Close();
                }
            }
            return dataList;
        }

        // this save the object to IsolatedStorage
        public static void Store<T>(string filename, T obj)
        {
            try
            {
                using (IsolatedStorageFileStream isoStream =
                                                new IsolatedStorageFileStream(filename, System.IO.FileMode.Create, IsoStore))
                {
                    DataContractSerializer settingsDCS =
                                                new DataContractSerializer(typeof(T));
                    settingsDCS.WriteObject(isoStream, obj);
                    isoStream.Close();
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, so the caller gets no sign that the file was not
                // written.
                LogHandler.Write("PO: 89 " + ex.Message);
            }
        }

        // this retrieve the object from the IsolatedStorage
        public static T Retrieve<T>(string filename)
        {
            T obj = default(T);
            // A missing file or any read failure leaves obj at default(T), for example null for a
            // class or 0 for an int.
            if (IsoStore.FileExists(filename))
            {
                try
                {
                    using (IsolatedStorageFileStream isoStream = IsoStore.OpenFile(filename, System.IO.FileMode.Open))
                    {
                        DataContractSerializer settingsDCS =
                                                    new DataContractSerializer(typeof(T));
                        obj = (T)settingsDCS.ReadObject(isoStream);
                        isoStream.Close();
                        IsoStore.Close();
                    }
                }
                catch
                {

                }
            }
            return obj;
        }
    }
}
