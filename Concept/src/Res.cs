/*
 * Holds the file location and connection-string templates the application uses, and loads and
 * saves data with DataContractSerializer in files next to the executable. TestAndIntConnection
 * prepares a school's SQLite database. It makes sure the file opens with the password, setting one
 * if needed, and publishes the working connection string as the application resource
 * "ConnectionString".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Resources;
using System.IO;
using System.Data.SQLite;
using System.Data;
using System.Data.OleDb;
using SL_EAL;
 
namespace Concept
{
    public static class Res
    {
        private static string _FileName = "ComUti.db";
        /// <summary>
        /// Built by plain concatenation, which relies on BaseDirectory ending in a directory
        /// separator.
        /// </summary>
        public static string FileName { get { return AppDomain.CurrentDomain.BaseDirectory + _FileName; } }
        /// <summary>
        /// These templates are for string.Format: {0} is the server, {1} the database, and {2} and
        /// {3} the user name and password where present.
        /// </summary>
        public static string OnlineFormat = "Data Source={0};Initial Catalog={1};UID={2};PWD={3};Max Pool Size=1024;Pooling=true;";
        public static string MasterCSFormat = "Data Source={0};Initial Catalog={1};Integrated security=true;Max Pool Size=1024;Pooling=true;";
        public static string MasterCSFormatWithUP = "Data Source={0};Initial Catalog={1};UID={2};PWD={3};Max Pool Size=1024;Pooling=true;";
        public static string CsLANFormat = "Data Source={0};Initial Catalog={1};UID={2};PWD={3};Max Pool Size=1024;Pooling=true;";
        public static string CsIntegratedFormat = "Data Source={0};Initial Catalog={1};Integrated security=true;Max Pool Size=1024;Pooling=true;";
        public static T Retrieve<T>(string filename)
        {
            T result = default(T);
            // Unlike IsoStoreHelper.Retrieve, nothing is caught here: a missing or unreadable file
            // throws to the caller.
            using (FileStream iso = File.OpenRead(filename))
            {
                var serializer = new DataContractSerializer(typeof(T));
                result = (T)serializer.ReadObject(iso);
                iso.Close();
            }
            return result;
        }
        public static bool TestAndIntConnection(School Cmp)
        {
            bool isopen = false;
            string conString = "";
            // A missing database file returns false and leaves any existing resource untouched.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + Cmp.DataBasePath))
            {
                conString = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + Cmp.DataBasePath + "" + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                var conn1 = new SQLiteConnection(conString);
                try
                {
                    conn1.Open();
                    conn1.Close();
                    conn1.Dispose();
                }
                catch (Exception)
                {
                    // The password-protected open failed, so the file is opened without a password
                    // and ChangePassword sets one; the password-bearing string is then restored.
                    // If this open fails too, the exception leaves the method.
                    conString = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + Cmp.DataBasePath + "" + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;";
                    conn1 = new SQLiteConnection(conString);
                    conn1.Open();
                    conn1.ChangePassword("<sqlite-password>");
                    conn1.Close();
                    conString = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + Cmp.DataBasePath + "" + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                }
                isopen = true;
            }
            if (isopen)
            {
                // ResourceDictionary.Add throws on an existing key, so any earlier value is
                // removed first.
                if (Application.Current.Resources.Contains("ConnectionString")) Application.Current.Resources.Remove("ConnectionString");
                Application.Current.Resources.Add("ConnectionString", conString);
            }
            return isopen;
        }
        public static bool Store<T>(string filename, T obj)
        {
            try
            {
                using (FileStream iso = File.Open(filename, FileMode.Create))
                {
                    var serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(iso, obj);
                    iso.Close();
                }
                return true;
            }
            catch (System.Exception)
            { return false; }
        }   
        public static bool ResportDatabase(string DbName, string ResportPath)
        {
            List<School> CompanyList = LoadList();
            // If no school has this DataBaseName, cmp is null and nothing is tested.
            School cmp = CompanyList.Where(p => p.DataBaseName == DbName).FirstOrDefault();
            if (cmp == null) return false;
            // Only the side effect of TestAndIntConnection matters here. Its return value is
            // ignored, and the method returns false on both paths.
            TestAndIntConnection(cmp);
            return false;
        }
        
        public static List<School> LoadList()
        {
            List<School> list = new List<School>();
            // With no settings file, an empty list is returned; a file that exists but cannot be
            // read throws from Retrieve.
            if (File.Exists(Res.FileName))
            {
                list = Retrieve<List<School>>(Res.FileName);
            }
            return list;
        }
    }
}
