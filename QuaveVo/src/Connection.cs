/*
 * Opens one database connection, either SQLite or SQL Server, and can open a transaction on it,
 * which CallDb then reads through the public fields. Callers construct it, run CallDb methods
 * against it, then call Commit or RollBack and finally Dispose. Only one of AccessConnection or
 * SqlConnection is set per instance, and CallDb routes on whether AccessConnection is null.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Configuration;
using SL_EAL;

namespace QuaveVo
{
    public class Connection
    {
        private bool CommitRequired = false;        
        public string ConnectionString;
        public SqlTransaction SqlTrans = null;
        public SQLiteTransaction LiteTrans = null;
        public SQLiteConnection AccessConnection = null;
        public SqlConnection SqlConnection = null;

        public Connection(bool _CommitRequired, string CsName = "ConnectionString")
        {
            CommitRequired = _CommitRequired;

            // Application resources are checked before the config file, so a resource with the
            // same name overrides the configured connection string.
            if (Application.Current.Resources.Contains(CsName))
                ConnectionString = Application.Current.Resources[CsName].ToString();
            else
                ConnectionString = ConfigurationManager.ConnectionStrings[CsName].ConnectionString;

            // Reset before the branch so that a SQLite connection always reports false.
            IsOnelineServer = false;

            // Any string containing ".db" selects SQLite. For example, "Data Source=app.db" opens
            // SQLite, while "Server=x;Database=y" opens SQL Server.
            if (ConnectionString.Contains(".db"))
            {
                AccessConnection = new SQLiteConnection(ConnectionString);
                AccessConnection.Open();
                IsLiteConnection = true;
                // Only one of LiteTrans or SqlTrans is ever started, matching the backend that was
                // opened.
                if (CommitRequired)
                {
                    LiteTrans = AccessConnection.BeginTransaction();
                }
            }
            else
            {
                SqlConnection = new SqlConnection(ConnectionString);
                SqlConnection.Open();
                IsLiteConnection = false;
                // Without an "IsOnlineServer" resource, the value stays false.
                if (Application.Current.Resources.Contains("IsOnlineServer"))
                {
                    bool IsOnline = Application.Current.Resources["IsOnlineServer"].ToBool();
                    IsOnelineServer = IsOnline;
                }
                if (CommitRequired)
                {
                    SqlTrans = SqlConnection.BeginTransaction();
                }
            }
        }

        /// <summary>
        /// Treats the argument as a SQLite connection string, opens it with no transaction, and
        /// leaves the flags at their defaults.
        /// </summary>
        public Connection(string Path)
        {
            AccessConnection = new SQLiteConnection(Path);
            AccessConnection.Open();
        }

        public bool IsLiteConnection { get; set; }

        public bool IsOnelineServer { get; set; }

        /// <summary>
        /// Both checks are safe on every instance, since an unset transaction is skipped, so
        /// calling this without a transaction does nothing.
        /// </summary>
        public void RollBack()
        {
            if (SqlTrans != null) SqlTrans.Rollback();
            if (LiteTrans != null) LiteTrans.Rollback();
        }

        public void Commit()
        {
            if (SqlTrans != null) SqlTrans.Commit();
            if (LiteTrans != null) LiteTrans.Commit();
        }

        /// <summary>
        /// Setting the field to null makes a second call a no-op for that connection.
        /// </summary>
        public void Dispose()
        {
            if (AccessConnection != null)
            {
                AccessConnection.Close();
                AccessConnection.Dispose();
                AccessConnection = null;
            }
            else if (SqlConnection != null)
            {
                SqlConnection.Close();
                SqlConnection.Dispose();
                SqlConnection = null;
            }
        }
    }
}
