using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

// The data layer opens fixed files (Data\BackUp.db, Data\Concept.db) beside the program, so
// the tests that make them run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Concept.Tests
{
    /// <summary>Makes the SQLite files a test needs from SQL of its own.</summary>
    internal static class TestDb
    {
        /// <summary>The key the data layer opens its own databases with.</summary>
        public const string Password = "<sqlite-password>";

        public static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), "concept-" + Guid.NewGuid().ToString("N") + ".db");
        }

        /// <summary>A file the program's own code names, in the folder it looks in.</summary>
        public static string ProgramFile(string Name)
        {
            return AppDomain.CurrentDomain.BaseDirectory + "Data\\" + Name;
        }

        /// <summary>A database the program ships in its Data folder.</summary>
        public static string Shipped(string Name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", Name);
        }

        /// <summary>
        /// A school database as the program makes one: the shipped template copied, with the
        /// template where valdaZa reads it, and indexed to its MasterTable.
        /// </summary>
        public static string School(string FilePath)
        {
            SQLiteConnection.ClearAllPools();
            File.Copy(Shipped("Concept.db"), ProgramFile("Concept.db"), true);
            File.Copy(Shipped("Concept.db"), FilePath, true);
            string Cs = "Data Source=" + FilePath + ";Version=3;Password=" + Password;
            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(Cs);
            Sp.LiteIndexing(null);
            Sp.Dispose();
            return Cs;
        }

        public static string Create(string FilePath, string Password, string Sql)
        {
            SQLiteConnection.ClearAllPools();
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.Delete(FilePath);
            string Cs = "Data Source=" + FilePath + ";Version=3;" + (Password == null ? "" : "Password=" + Password);
            using (SQLiteConnection Conn = new SQLiteConnection(Cs))
            {
                Conn.Open();
                new SQLiteCommand(Sql, Conn).ExecuteNonQuery();
            }
            return Cs;
        }

        public static object Scalar(string Cs, string Sql)
        {
            using (SQLiteConnection Conn = new SQLiteConnection(Cs))
            {
                Conn.Open();
                return new SQLiteCommand(Sql, Conn).ExecuteScalar();
            }
        }
    }
}
