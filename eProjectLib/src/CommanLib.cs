/*
 * Small UI helpers: one builds a path-only binding, two move file contents between streams and
 * Base64 text (using isolated storage for the return trip), and one copies a list into an
 * observable collection.
 */
using System;
using System.Windows.Data;
using System.IO;
using System.IO.IsolatedStorage;
using System.Collections.Generic;
using SL_EAL;
using System.Collections.ObjectModel;

namespace eProjectLib
{
    public static class CommanLib
    {

        public static Binding SetBinding(string PropertyPathColumnName)
        {
            // Only the path is set; source and mode are left unset on the binding.
            Binding bind = new Binding();
            bind.Path = new System.Windows.PropertyPath(PropertyPathColumnName);//bind with bindable property.
            return bind;

        }

        /// <summary>
        /// Method to Convert stream to string
        /// </summary>
        public static string StreamToString(Stream File)
        {
            // Reads the whole stream in one Read sized by Length, then closes it, so the caller
            // cannot reuse the stream afterwards.
            byte[] contents = new byte[File.Length];

            File.Read(contents, 0, (int)File.Length);
            File.Close();
            return Convert.ToBase64String(contents);
        }


        public static Stream StringToStream(string FileConent)
        {
            byte[] contents = new byte[FileConent.Length];
            contents = Convert.FromBase64String(FileConent);

            //---write a new file.
            IsolatedStorageFile savefile = IsolatedStorageFile.GetUserStoreForDomain();
            // Every call writes to the same isolated-storage file name and replaces its earlier
            // contents. The stream is rewound to 0 and given to the caller, who must close it.
            IsolatedStorageFileStream savestream = savefile.CreateFile("foo.txt");
            savestream.Write(contents, 0, contents.Length);
            savestream.Position = 0;
            return savestream;
        }



        /// <summary>
        /// Method to convert a list to an observable collection
        /// </summary>
        public static ObservableCollection<EAL> ConvertListToCollection(List<EAL> ObjE)
        {
            // Both null and an empty list return null, so callers never receive an empty
            // collection.
            if (ObjE == null)
                return null;
            else if (ObjE.Count > 0)
            {
                ObservableCollection<EAL> objEAL = new ObservableCollection<EAL>();
                for (int Item = 0; Item < ObjE.Count; Item++)
                {
                    objEAL.Add(ObjE[Item]);
                }
                return objEAL;
            }
            else
                return null;
        }


    }
}
