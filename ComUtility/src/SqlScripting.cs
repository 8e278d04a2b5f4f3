/*
 * Connects to SQL Server and runs the administration and setup scripts for a company database: it
 * creates, attaches, detaches, restores, drops and uninstalls databases and creates logins. One of
 * the BuildStringAndInitConnection overloads or InitConnection has to succeed first, because it
 * stores the shared static connection string that the database methods then use to open their own
 * short-lived connections. Most script methods format a Resource script with the database name and
 * split it into batches at lines beginning with GO. They then run every non-empty batch in order
 * on one open connection. On failure some methods log and return false or "", and others log and
 * throw a wrapped exception.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using eProjectLib;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using Telerik.Windows.Zip;
using System.IO;
using System.Windows.Forms;

namespace ComUtility
{
    public static class SqlScripting
    {
       #region "Database Module"

        /// <summary>
        /// Placeholders are {0} server, {1} catalog and {2} the authentication part, so
        /// BuildStringAndInitConnection("srv") gives "Data Source=srv;Initial
        /// Catalog=master;Integrated Security=True".
        /// </summary>
        private static string _connectionStringFormat = "Data Source={0};Initial Catalog={1};{2}";
        private static string _connectionString = null;
        /// <summary>
        /// Holds the last connection string that InitConnection proved usable, or one assigned
        /// through ConnectionString. Being static, it is one value for the whole process and is
        /// shared by every caller.
        /// </summary>
        private static string CurrentconnectionString = null;

         /// <summary>
         /// Windows authentication against master. The other overloads add a catalog name and/or
         /// SQL login credentials in place of Integrated Security.
         /// </summary>
         public static bool BuildStringAndInitConnection(string dataSource)
        {
            return InitConnection(string.Format(_connectionStringFormat, dataSource, "master", "Integrated Security=True"));
        }
         public static bool BuildStringAndInitConnection(string dataSource,string DbName)
         {
             return InitConnection(string.Format(_connectionStringFormat, dataSource, DbName, "Integrated Security=True"));
         }
         public static bool BuildStringAndInitConnection(string dataSource, string user, string password)
         {
             // The credentials become "UID=user;PWD=password" in the third placeholder, without
             // any escaping.
             return InitConnection(string.Format(_connectionStringFormat, dataSource, "master", "UID=" + user + ";PWD=" + password));
         }
         public static bool BuildStringAndInitConnection(string dataSource,string DbName, string user, string password)
         {
             return InitConnection(string.Format(_connectionStringFormat, dataSource, DbName, "UID=" + user + ";PWD=" + password));
         }

        /// <summary>
        /// The setter stores a value without testing it, unlike InitConnection.
        /// </summary>
        public static string ConnectionString
        {
            get { return CurrentconnectionString; }
            set { CurrentconnectionString = value; }
        }

        /// <summary>
        /// Produces a loggable form of a connection string, with any password replaced by *****.
        /// For example "Data Source=s;UID=u;PWD=p" comes back with PWD masked. A string the builder
        /// cannot parse yields "", so the log line then carries no connection details.
        /// </summary>
        private static string SafeConnectionString(string connectionString)
        {
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                if (!string.IsNullOrEmpty(builder.Password))
                    builder.Password = "*****";
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Doubles closing brackets so that a name can sit inside [ ] that the caller adds. For
        /// example a]b becomes a]]b. Null passes through as null.
        /// </summary>
        private static string QuoteName(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes so that a value can sit inside '...' that the caller adds. For
        /// example O'Brien becomes O''Brien. Null passes through.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Tests a connection string by opening it and running a trivial query against sys.objects.
        /// Only when both succeed does the string become the shared ConnectionString and the method
        /// return true. The connection is closed in finally whether or not the test works.
        /// </summary>
        public static bool InitConnection(string connectionString)
        {
            string commandText = "SELECT TOP 1 * FROM sys.objects";
            SqlCommand comm = new SqlCommand();
            comm.CommandText  = commandText;
            comm.CommandType  = CommandType.Text;
            comm.Connection = new SqlConnection(connectionString);
            try
            {
                comm.Connection.Open();
                // ExecuteNonQuery returns -1 for a SELECT, so the logged number is only a marker
                // that the query ran.
                int res = comm.ExecuteNonQuery();
                LogHandler.Write("Command Connected :" + SafeConnectionString(connectionString) + " " +res);
                // A failed test never reaches this line, so the previously stored string stays in
                // effect.
                ConnectionString = connectionString;
                return true;
            }
            catch (Exception ep)
            {
                LogHandler.Write("Connection Failed : " + SafeConnectionString(connectionString));
                return false;
            }
            finally
            {
                comm.Connection.Close();
                comm.Dispose();
            }
        }
        /// <summary>
        /// Forces the database into single-user mode, rolling back other sessions, so that
        /// sp_detach_db is not blocked by open connections. Then it detaches the database. It
        /// returns false after logging on any failure of the detach.
        /// </summary>
        public static bool DetachDB(string DataBaseName)
        {
            // The name is trimmed and bracket-escaped here, while the detach below passes it
            // untrimmed as a parameter.
            string commandText = "ALTER DATABASE [" + QuoteName(DataBaseName.Trim()) + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
            SqlCommand comm = new SqlCommand();
            comm.CommandText = commandText;
            comm.CommandType = CommandType.Text;
            comm.Connection = new SqlConnection(ConnectionString);
            try
            {
                comm.Connection.Open();
                // A failure to switch to single-user mode is ignored and the detach is still
                // tried. If the database does not exist, the detach then fails and the method
                // returns false.
                try
                {
                    comm.ExecuteScalar();
                }
                catch (Exception ep)
                {
                }
                commandText = "EXEC MASTER.dbo.sp_detach_db @dbname = @dbname";
                comm.CommandText = commandText;
                // The ALTER statement had no parameters, so reusing the same command object only
                // adds @dbname for the second statement.
                comm.Parameters.AddWithValue("@dbname", DataBaseName);
                comm.ExecuteScalar();
                return true;
            }
            catch (Exception ep)
            {
                LogHandler.Write("Detach Error" + ep.Message);
                return false;
            }
            finally
            {
                comm.Connection.Close();
                comm.Dispose();
            }
        }

        /// <summary>
        /// Attaches files that must follow the naming NewFullPath\Name_data.mdf and
        /// NewFullPath\Name_log.ldf. For example, "D:\Data" and "Acc" attach D:\Data\Acc_data.mdf
        /// and D:\Data\Acc_log.ldf as database Acc. It returns false after logging if the files are
        /// missing or the name is taken.
        /// </summary>
        public static bool AttachDB(string DataBaseName, string NewFullPath)
        {
            string commandText = "CREATE DATABASE [" + QuoteName(DataBaseName.Trim()) + "] ON  ( FILENAME = N'" + SqlLiteral(NewFullPath) + "\\" + SqlLiteral(DataBaseName.Trim()) + "_data.mdf' ),    ( FILENAME = N'" + SqlLiteral(NewFullPath) + "\\" + SqlLiteral(DataBaseName.Trim()) + "_log.ldf' )  FOR ATTACH";
            SqlCommand comm = new SqlCommand();
            comm.CommandText = commandText;
            comm.CommandType = CommandType.Text;
            comm.Connection = new SqlConnection(ConnectionString);
            try
            {
                comm.Connection.Open();
                comm.ExecuteScalar();
                return true;
            }
            catch (Exception ep)
            {
                LogHandler.Write("Detach Error" + ep.Message);
                return false;
            }
            finally
            {
                comm.Connection.Close();
                comm.Dispose();
            }
        }
        /// <summary>
        /// Runs the Resource.CreateUser script, with the user name escaped for both quotes and
        /// brackets, the password escaped for quotes, and the database name unescaped. It then
        /// returns a connection string for that login. Given the current string "Data
        /// Source=srv;Initial Catalog=master;Integrated Security=True", user u, password p and
        /// database Acc, it returns "Data Source=srv;Initial Catalog=Acc;UID=u;PWD=p". It returns
        /// "" on any failure.
        /// </summary>
        public static string CreateIntUser(string UserName,string Password, string DatabaseName)
        {
            // With Multiline, ^ matches at every line start and IgnoreCase accepts go or Go. Any
            // line that begins with those two letters therefore ends a batch. The letters
            // themselves are dropped from the resulting pieces.
            Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string cmdRtxt = string.Format(Resource.CreateUser, QuoteName(SqlLiteral(UserName)), SqlLiteral(Password), DatabaseName);
            string[] clauses = pattern.Split(cmdRtxt);
            SqlCommand comm = null;
            string ErrTxt = "";
            try
            {
                comm = new SqlCommand();
                comm.CommandType = CommandType.Text;
                comm.Connection = new SqlConnection(ConnectionString);
                comm.Connection.Open();
                foreach (string txt in clauses)
                {
                    // Split yields empty pieces, for example when GO is the last line. These are
                    // skipped, but pieces holding only whitespace are still sent.
                    if (txt.Length > 0)
                    {
                        ErrTxt = txt;
                        comm.CommandText = txt;
                        comm.ExecuteNonQuery();
                    }
                }
                // conarr[0] is the Data Source part only when Data Source comes first, as it does
                // in strings built from the format above.
                var conarr = ConnectionString.Split(';');
                string ConStr = string.Format("{0};Initial Catalog={3};UID={1};PWD={2}", conarr[0], UserName, 
                    Password, DatabaseName);
                return ConStr;

            }
            catch (Exception ep)
            {
                // Logs the batch that failed, with the password masked when one was given.
                LogHandler.Write("P0: " + (string.IsNullOrEmpty(Password) ? ErrTxt : ErrTxt.Replace(Password, "*****")));
                return "";
            }
            finally
            {
                comm.Connection.Close();
                comm.Dispose();

            }
        }
       /// <summary>
       /// Counts the databases with the given name through a parameter, so the name needs no
       /// escaping. A null name is sent as DBNull and matches nothing, giving false. Any exception
       /// also gives false, so false can mean either absent or not checked.
       /// </summary>
       public static bool DataBaseExist(string DataBaseName)    
       {
            string commandText = "SELECT Count(name) FROM sys.databases WHERE name = @name";
            SqlCommand comm = new SqlCommand();
            comm.CommandText = commandText;
            comm.CommandType = CommandType.Text;
            comm.Parameters.AddWithValue("@name", (object)DataBaseName ?? DBNull.Value);
            comm.Connection = new SqlConnection(ConnectionString);
            try
            {
                comm.Connection.Open();
                object resVal = comm.ExecuteScalar();
                if(resVal != null)
                {
                    if (int.Parse(resVal.ToString()) > 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
                
            }
            catch (Exception ep)
            {
                LogHandler.Write("DataBase Exist" + ep.Message);
                return false;
            }
            finally
            {
                comm.Connection.Close();
                comm.Dispose();
            }
        }
       /// <summary>
       /// Runs two scripts in sequence, each on its own connection: Resource.UpdateMaster, then
       /// Resource.UpdateLogic. If the first script throws, the second never runs. Both failures
       /// surface as exceptions, and success returns the shared ConnectionString.
       /// </summary>
       public static string UpdateDataBase(string DataBaseName,string FyrStartDate,string FyrEndDate)
       {
           Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);

           string cmdRtxt = string.Format(Resource.UpdateMaster, DataBaseName);
           string[] clauses = pattern.Split(cmdRtxt);
           SqlCommand comm =null;
           string ErrTxt = "";

           try
           {
               comm = new SqlCommand();
               comm.CommandType = CommandType.Text;
               comm.Connection = new SqlConnection(ConnectionString);
               comm.Connection.Open();
               foreach (string txt in clauses)
               {
                   if (txt.Length > 0)
                   {
                       ErrTxt = txt;
                       comm.CommandText = txt;
                       comm.ExecuteNonQuery();
                   }
               }
           }
           catch (Exception ep)
           {
               LogHandler.Write("UPdateDatabae");
               LogHandler.Write(ErrTxt);
               throw new Exception("Error in Updation : " + ep.Message);
           }
           finally
           {
               comm.Connection.Close();
               comm.Dispose();
           }

           clauses = null;
           // Placeholders are {0} database, {1} and {2} the fiscal-year start and end strings as
           // given, and {3} the client code. ResourceEntity.CurrentClient must be non-null here,
           // or a NullReferenceException is raised outside any try.
           cmdRtxt = string.Format(Resource.UpdateLogic, DataBaseName, FyrStartDate, FyrEndDate,ResourceEntity.CurrentClient.ClientCode);
           clauses = pattern.Split(cmdRtxt);
           ErrTxt = "";
           try
           {

               comm = new SqlCommand();
               comm.CommandType = CommandType.Text;
               comm.Connection = new SqlConnection(ConnectionString);
               comm.Connection.Open();
              
               foreach (string txt in clauses)
               {
                   if (txt.Length > 0)
                   {
                       ErrTxt = txt;
                       comm.CommandText = txt;
                       comm.ExecuteNonQuery();
                       
                   }
               }
               return ConnectionString;
           }
           
           catch (Exception ep)
           {
               LogHandler.Write(ErrTxt);
               // The message carries the failing batch text as well as the SQL error.
               throw new Exception("Error in Updation Logic : " + ep.Message + " ------ " + ErrTxt);
           }
           finally
           {
               comm.Connection.Close();
               comm.Dispose();
           }
       }

       /// <summary>
       /// Returns "" without using Cmp or touching the database.
       /// </summary>
       public static string SetDefaultSetup(Company Cmp)
       {
           

           return "";
       }

       /// <summary>
       /// Installs the Resource.SqlStoredProcedures batches on the target database and returns the
       /// shared ConnectionString. Any failure is rethrown.
       /// </summary>
       public static string InstallSpOperaton(string DataBaseName)
       {
                Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                string cmdRtxt = string.Format(Resource.SqlStoredProcedures, DataBaseName);
                string[] clauses = pattern.Split(cmdRtxt);
                SqlCommand comm = null;
                string ErrTxt = "";
                try
                {

                    comm = new SqlCommand();
                    comm.CommandType = CommandType.Text;
                    comm.Connection = new SqlConnection(ConnectionString);
                    comm.Connection.Open();
                    foreach (string txt in clauses)
                    {
                        if (txt.Length > 0)
                        {
                           // Turns the commented-out "--WITH ENCRYPTION" into a live option, so
                           // the procedures are created encrypted. The rewritten text is also what
                           // the catch block logs.
                           ErrTxt = txt.Replace("--WITH ENCRYPTION", " WITH ENCRYPTION ");
                           comm.CommandText = ErrTxt;
                           comm.ExecuteNonQuery();

                        }
                    }

                    return ConnectionString;
                }
                catch (Exception ep)
                {
                    LogHandler.Write(ErrTxt);
                    throw new Exception("Epic Eror In Sp: " + ep.Message);
                }
                finally
                {
                    comm.Connection.Close();
                    comm.Dispose();
                }
       }
       /// <summary>
       /// Runs the Resource.DropDataBase script for the name and reports success as true, or false
       /// after logging.
       /// </summary>
       public static bool DropDataBase(string DataBaseName)
       {
           Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
           string cmdRtxt = string.Format(Resource.DropDataBase, DataBaseName);
           string[] clauses = pattern.Split(cmdRtxt);
           SqlCommand comm = null;
           string ErrTxt = "";
           try
           {
               comm = new SqlCommand();
               comm.CommandType = CommandType.Text;
               comm.Connection = new SqlConnection(ConnectionString);
               comm.Connection.Open();
               foreach (string txt in clauses)
               {
                   if (txt.Length > 0)
                   {
                       ErrTxt = txt;
                       comm.CommandText = txt;
                       comm.ExecuteNonQuery();
                   }
               }
               return true;
           }
           catch (Exception ep)
           {
               LogHandler.Write("DataBase:" + ep.Message);
               return false;
           }
           finally
           {
               comm.Connection.Close();
               comm.Dispose();     
           }
       }
      /// <summary>
      /// Connects to master with Windows authentication, or if that fails with the company's SQL
      /// credentials. It returns false if neither works. It then reads the backup's file list,
      /// drops the existing database and restores it with its files moved under Cmp.DataBasePath.
      /// </summary>
      public static bool ResotreDataBase(Company Cmp, string ResoterPath)
      {
          if (!BuildStringAndInitConnection(Cmp.ServerIp, "master"))
          {
              if (!BuildStringAndInitConnection(Cmp.ServerIp, "master", Cmp.ServerUserName, Cmp.ServerPassword)) 
              return false;
          }

              // The backup is read before the database is dropped, so a bad path leaves the data in place.
              string commandText = "RESTORE FILELISTONLY FROM DISK = N'" + SqlLiteral(ResoterPath) + "'";
              SqlCommand comm = null;
              string ErrTxt = "";
              string LogicalData = "";
              string LogicalLog = "";
              int i = 0;

              try
              {

                    comm = new SqlCommand();
                    comm.CommandType = CommandType.Text;
                    comm.Connection = new SqlConnection(ConnectionString);
                    comm.Connection.Open();
                    comm.CommandText  = commandText;
                    // RESTORE FILELISTONLY returns one row per file in the backup. The first row
                    // is taken as the data file and the second as the log file. A backup listing
                    // fewer than two files returns false before anything is dropped.
                    SqlDataReader drSD = comm.ExecuteReader();
                    if (drSD.Read())
                        LogicalData = (System.Convert.ToString(drSD["LogicalName"])); 
                    else 
                        return false;

                    if (drSD.Read())
                        LogicalLog = (System.Convert.ToString(drSD["LogicalName"])); 
                    else 
                        return false;
              }
                              
              catch (Exception ep)
              {
                  LogHandler.Write("DataBase:" + ep.Message);
                  return false;
              }
              finally
              {
                 comm.Connection.Close();
              }

              // DropDataBase uses the master connection set above. If the drop fails, the restore
              // is not attempted.
              if (!DropDataBase(Cmp.DataBaseName))
                  return false;
              Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                  // With DataBasePath D:\Data and DataBaseName Acc, the files go to
                  // D:\Data\Acc.mdf and D:\Data\Acc_1.ldf. FILE = 1 picks the first backup set on
                  // the media, and STATS = 10 reports progress in steps of ten percent.
                  commandText = "RESTORE DATABASE ["+ QuoteName(Cmp.DataBaseName) +"] FROM  DISK = N'"+ SqlLiteral(ResoterPath) +"' WITH  FILE = 1,  MOVE N'" + SqlLiteral(LogicalData)
                      + "' TO N'" + SqlLiteral(Cmp.DataBasePath)+ "\\"+ SqlLiteral(Cmp.DataBaseName) +".mdf',  MOVE N'"+ SqlLiteral(LogicalLog) +"' TO N'" + SqlLiteral(Cmp.DataBasePath)+ "\\" + SqlLiteral(Cmp.DataBaseName) + "_1.ldf',  NOUNLOAD,  STATS = 10";

                  // The command is a single statement, so the split normally leaves it as one
                  // batch.
                  string[] clauses = pattern.Split(commandText);

              try
              {
                  comm = new SqlCommand();
                  comm.CommandType = CommandType.Text;
                  comm.Connection = new SqlConnection(ConnectionString);
                  comm.Connection.Open();
                  foreach (string txt in clauses)
                  {
                      if (txt.Length > 0)
                      {
                          ErrTxt = txt;
                          comm.CommandText = txt;
                          comm.ExecuteNonQuery();
                      }
                  }
                  return true;
              }
              catch (Exception ep)
              {
                  LogHandler.Write("DataBase:" + ep.Message);
                  return false;
              }
              finally
              {
                  comm.Connection.Close();
              }
      }
      /// <summary>
      /// Runs Resource.CreateDataBase with {0} the database name and {1} the file path, returning
      /// true on success or false after logging.
      /// </summary>
      public static bool CreateDatabase(string DataBaseName,string DbPath)
      {
          Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
          string cmdRtxt = string.Format(Resource.CreateDataBase, DataBaseName,DbPath);
          string[] clauses = pattern.Split(cmdRtxt);
          SqlCommand comm = null;
          string ErrTxt = "";
          try
          {
              comm = new SqlCommand();
              comm.CommandType = CommandType.Text;
              comm.Connection = new SqlConnection(ConnectionString);
              comm.Connection.Open();
              foreach (string txt in clauses)
              {
                  if (txt.Length > 0)
                  {
                      ErrTxt = txt;
                      comm.CommandText = txt;
                      comm.ExecuteNonQuery();
                  }
              }
              return true;
          }
          catch (Exception ep)
          {
              LogHandler.Write("DataBase:" + ep.Message );
              return false;
          }
          finally
          {
              comm.Connection.Close();
              comm.Dispose();
          }
      }
      /// <summary>
      /// Returns false without using Cmp or the database.
      /// </summary>
      public static bool CreateDemoData(Company Cmp)
      {
          return false;
      }

      /// <summary>
      /// Writes DataContent to DemoDb.xml in the application folder and reads it back as a
      /// serialized string. It Base64-decodes that string, unzips it through ZipInputStream and
      /// returns the result as UTF-8 text. An existing DemoDb.xml is overwritten. If any step
      /// throws, the file is left in place, because the delete comes last.
      /// </summary>
      public static string GetDecriptedData(string DataContent)
      {
          string strRes = "";

          StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory.ToString() + "/DemoDb.xml");
          sw.Write(DataContent);
          sw.Close();

          using (FileStream pStream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory.ToString() + "/DemoDb.xml"))
          {
              DataContractSerializer ser = new DataContractSerializer(typeof(string));
              strRes = (string)ser.ReadObject(pStream);
              pStream.Close();
             
              MemoryStream strmInput = new MemoryStream(Convert.FromBase64String(strRes));
              ZipInputStream zis = new ZipInputStream(strmInput);
              StreamReader reader = new StreamReader(zis, Encoding.UTF8);
              // Resets the decoded stream to its start before the reader consumes the zip content.
              zis.BaseStream.Position = 0;
              strRes = reader.ReadToEnd();
              reader.Dispose();
              
          }

          if (File.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "/DemoDb.xml"))
              File.Delete(AppDomain.CurrentDomain.BaseDirectory.ToString() + "/DemoDb.xml");

          return strRes;
      }

       #region "For Epic Setup"
      /// <summary>
      /// Maps BusinessType to a company type code and checks the rules in this order: exactly
      /// TRANSPORT gives TRANS, then text containing crm gives CRM, ply-lam gives PLY, adverti
      /// gives PRESS, and lpg gives LPG. Anything else gives COMMAN. For example, "Advertising
      /// Agency" becomes PRESS. A null BusinessType throws before any SQL runs.
      /// </summary>
      public static string UpdateCompany(Company Cmp)
      {
          Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);

          string CompType = "COMMAN";
          if (Cmp.BusinessType.ToUpper().Trim() == "TRANSPORT")
              CompType = "TRANS";
          else if (Cmp.BusinessType.ToLower().Trim().ToLower().Contains("crm"))
              CompType = "CRM";
          else if (Cmp.BusinessType.ToLower().Trim().Contains("ply-lam"))
              CompType = "PLY";
          else if (Cmp.BusinessType.ToLower().Trim().Contains("adverti"))
              CompType = "PRESS";
          else if (Cmp.BusinessType.ToLower().Trim().Contains("lpg"))
              CompType = "LPG";
          // The code is written back into the caller's Company object as well as into the script.
          Cmp.CompanyType = CompType;

          // Placeholders are {0} database, {1} type code, {2}–{7} name and address lines, {8}
          // first user, {9} password and {10} IsLoginReq. The text fields are quote-escaped, while
          // the database name and flag are not.
          string cmdRtxt = string.Format(Resource.CompanyUpdates, Cmp.DataBaseName,CompType, SqlLiteral(Cmp.CompanyName), SqlLiteral(Cmp.Line1), SqlLiteral(Cmp.Line2), SqlLiteral(Cmp.Line3), SqlLiteral(Cmp.Line4),
              SqlLiteral(Cmp.Line5),SqlLiteral(Cmp.FirstUserName),SqlLiteral(Cmp.UserPassword),Cmp.IsLoginReq);
          string[] clauses = pattern.Split(cmdRtxt);
          SqlCommand comm = null ;
          string ErrTxt = "";
          try
          {
              comm = new SqlCommand();
              comm.CommandType = CommandType.Text;
              comm.Connection = new SqlConnection(ConnectionString);
              comm.Connection.Open();
              foreach (string txt in clauses)
              {
                  if (txt.Length > 0)
                  {
                      ErrTxt = txt;
                      comm.CommandText = txt;
                      comm.ExecuteNonQuery();
                      
                  }
              }
              return ConnectionString;
          }
          catch (Exception ep)
          {
              LogHandler.Write("DataBase:" + ep.Message);
              throw new Exception("Error in Company Update : " + ep.Message);
          }
          finally
          {
              comm.Connection.Close();
              comm.Dispose();
          }
      }
      /// <summary>
      /// Switches the connection to the target database with USE, which stays in effect for every
      /// later batch. It then reads the active fiscal-year id and runs Resource.FirstData. Any
      /// batch that names T011ABAL is rewritten to the active year's table, so FyrId 012 gives
      /// T012ABAL.
      /// </summary>
      public static string InstallFirstData(string DataBaseName)
      {
            Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string cmdRtxt = string.Format(Resource.FirstData, DataBaseName);
            string[] clauses = pattern.Split(cmdRtxt);
            SqlCommand comm = null;
            string ErrTxt = "";
            string FyrId = "";
            try
            {

                comm = new SqlCommand();
                comm.CommandType = CommandType.Text;
                comm.Connection = new SqlConnection(ConnectionString);
                comm.Connection.Open();
                comm.CommandText = "Use [" + QuoteName(DataBaseName) + "]";
                comm.ExecuteNonQuery();

                comm.CommandText = "select ISNULL(Fyrid,'011') from Fyrmst where Active = 'True'";
                // ISNULL covers a null Fyrid with '011'. If no row is active, ExecuteScalar
                // returns null and ToString throws, which surfaces as the wrapped exception.
                FyrId = comm.ExecuteScalar().ToString();

                foreach (string txt in clauses)
                {
                    ErrTxt = txt;
                    if (txt.Length > 0)
                    {
                        if (txt.Contains("T011ABAL"))
                        {
                            ErrTxt = txt.Replace("T011ABAL", "T" + FyrId + "ABAL");
                        }
                        comm.CommandText = ErrTxt;
                        comm.ExecuteNonQuery();

                    }
                }

                return ConnectionString;
            }
            catch (Exception ep)
            {
                LogHandler.Write("DataBase:" + ep.Message);
                throw new Exception("Error in First Data : " + ep.Message);
            }
            finally
            {
               comm.Connection.Close();
               comm.Dispose();

            }
      }
      /// <summary>
      /// Same as the other overload, except that the {#CompanyTypeData#} token in the script is
      /// replaced by CompanyType first.
      /// </summary>
      public static string InstallFirstData(string DataBaseName,string CompanyType)
      {
            Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            
            string TxtData = Resource.FirstData;
            // The replacement has to come before string.Format, which throws a FormatException on
            // a brace followed by #. Braces inside CompanyType are then read as format items.
            TxtData = TxtData.Replace("{#CompanyTypeData#}",CompanyType);

            string cmdRtxt = string.Format(TxtData, DataBaseName);
            string[] clauses = pattern.Split(cmdRtxt);
            SqlCommand comm = null;
            string ErrTxt = "";
            string FyrId = "";
            try
            {

                comm = new SqlCommand();
                comm.CommandType = CommandType.Text;
                comm.Connection = new SqlConnection(ConnectionString);
                comm.Connection.Open();
                comm.CommandText = "Use [" + QuoteName(DataBaseName) + "]";
                comm.ExecuteNonQuery();

                comm.CommandText = "select ISNULL(Fyrid,'011') from Fyrmst where Active = 'True'";
                FyrId = comm.ExecuteScalar().ToString();

                foreach (string txt in clauses)
                {
                    ErrTxt = txt;
                    if (txt.Length > 0)
                    {
                        if (txt.Contains("T011ABAL"))
                        {
                            ErrTxt = txt.Replace("T011ABAL", "T" + FyrId + "ABAL");
                        }
                        comm.CommandText = ErrTxt;
                        comm.ExecuteNonQuery();

                    }
                }

                return ConnectionString;
            }
            catch (Exception ep)
            {
                LogHandler.Write("DataBase:" + ep.Message);
                throw new Exception("Error in First Data : " + ep.Message);
            }
            finally
            {
                comm.Connection.Close();
                comm.Dispose();

            }
      }

      /// <summary>
      /// Runs Resource.DefaultData. The connection is opened before the try block, so a failure to
      /// open propagates unwrapped and unlogged. Script failures are logged and rethrown.
      /// </summary>
      public static string InstallDefaultData(string DataBaseName)
      {
          Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);

          string cmdRtxt = string.Format(Resource.DefaultData, DataBaseName);
          string[] clauses = pattern.Split(cmdRtxt);
          SqlCommand comm = new SqlCommand();
          comm.CommandType = CommandType.Text;
          comm.Connection = new SqlConnection(ConnectionString);
          comm.Connection.Open();
          try
          {
              foreach (string txt in clauses)
              {
                  if (txt.Length > 0)
                  {
                      comm.CommandText = txt;
                      string TxtTest = txt;
                      comm.ExecuteNonQuery();

                  }
              }

              return ConnectionString;
          }
          catch (Exception ep)
          {
              LogHandler.Write("DataBase:" + ep.Message);
              throw new Exception("Error in Default Data : " + ep.Message);
          }
          finally
          {
              comm.Connection.Close();
              comm.Dispose();

          }

      }

      /// <summary>
      /// Runs Resource.DisplayFormat batch by batch on the shared connection string, returning that
      /// string on success and throwing a wrapped exception after logging on a batch failure.
      /// </summary>
      public static string InstallDisplayFormat(string DataBaseName)
      {
        Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        string cmdRtxt = string.Format(Resource.DisplayFormat, DataBaseName);
        string[] clauses = pattern.Split(cmdRtxt);
        SqlCommand comm = new SqlCommand();
        comm.CommandType = CommandType.Text;
        comm.Connection = new SqlConnection(ConnectionString);
        comm.Connection.Open();
        try
        {
            foreach (string txt in clauses)
            {
                if (txt.Length > 0)
                {
                    comm.CommandText = txt;
                    string TxtTest = txt;
                    comm.ExecuteNonQuery();

                }
            }

            return ConnectionString;
        }
        catch (Exception ep)
        {
            LogHandler.Write("DataBase:" + ep.Message);
            throw new Exception("Error in Display Format : " + ep.Message);
        }
        finally
        {
            comm.Connection.Close();
            comm.Dispose();

        }
       }

      /// <summary>
      /// Runs Resource.eDataGrid in the same batch-by-batch pattern. An open failure escapes
      /// directly, while batch failures are logged and rethrown as "Error in Grid Data".
      /// </summary>
      public static string InstalleGridData(string DataBaseName)
      {
            Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            string cmdRtxt = string.Format(Resource.eDataGrid, DataBaseName);
            string[] clauses = pattern.Split(cmdRtxt);
            SqlCommand comm = new SqlCommand();
            comm.CommandType = CommandType.Text;
            comm.Connection = new SqlConnection(ConnectionString);
            comm.Connection.Open();
            try
            {
                foreach (string txt in clauses)
                {
                    if (txt.Length > 0)
                    {
                        comm.CommandText = txt;
                        string TxtTest = txt;
                        comm.ExecuteNonQuery();

                    }
                }

                return ConnectionString;
            }
            catch (Exception ep)
            {
                LogHandler.Write("DataBase:" + ep.Message);
                throw new Exception("Error in Grid Data : " + ep.Message);
            }
            finally
            {
                comm.Connection.Close();
                comm.Dispose();

            }

      }

       #endregion

      #region "for Tax"
      /// <summary>
      /// Runs Resource.DefaultTaxAccounts for the database in the same pattern, returning the
      /// shared ConnectionString or throwing after logging.
      /// </summary>
      public static string CreateTaxAccountsData(string DataBaseName)
      {
          Regex pattern = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);

          string cmdRtxt = string.Format(Resource.DefaultTaxAccounts, DataBaseName);
          string[] clauses = pattern.Split(cmdRtxt);
          SqlCommand comm = new SqlCommand();
          comm.CommandType = CommandType.Text;
          comm.Connection = new SqlConnection(ConnectionString);
          comm.Connection.Open();
          try
          {
              foreach (string txt in clauses)
              {
                  if (txt.Length > 0)
                  {
                      comm.CommandText = txt;
                      comm.ExecuteNonQuery();

                  }
              }

              return ConnectionString;
          }
          catch (Exception ep)
          {
              LogHandler.Write("DataBase:" + ep.Message);
              throw new Exception("Error in Tax Accounts : " + ep.Message);
          }
          finally
          {
              comm.Connection.Close();
              comm.Dispose();

          }

      }

       #endregion

      #region "Uninstallar"
      /// <summary>
      /// Sends the whole Resource.SqlScriptUninstall text as one command, with no GO splitting.
      /// Errors are not rethrown. They are shown in a message box along with the masked connection
      /// string and written to the console.
      /// </summary>
      public static void UninstallDatabase(string DataBaseName)  
      {
          string commandText = string.Format(Resource.SqlScriptUninstall, DataBaseName);
          SqlCommand comm = new SqlCommand();
          comm.CommandText = commandText;
          comm.CommandType = CommandType.Text;
          comm.Connection = new SqlConnection(ConnectionString);
          try
          {
              comm.Connection.Open();
              comm.ExecuteNonQuery();
          }
          catch (Exception ep)
          {
              MessageBox.Show("Error : ep " + ep.Message + SafeConnectionString(ConnectionString));
              Console.Write(ep);
          }
          finally
          {
              comm.Connection.Close();
              comm.Dispose();
          }
      }
      #endregion

      #endregion
    }
}
