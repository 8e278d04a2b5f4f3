/*
 * Keeps a list of company records in an XML data-contract file and prepares the database each
 * company uses. For the local SQLite file under the Data folder beside the executable, the code
 * first tries a keyed connection string and proves it with a real read. If that fails, it reopens
 * the file with no key, sets the key and hands back the keyed string. TestAndIntConnection chooses
 * between the online ADO route and that SQLite route, and on success publishes the string in
 * application resources under "ConnectionString". For SQL Server, FindServer finds a reachable
 * instance, and CreateDataBase and UpdateDataBase run the SqlScripting install steps in a fixed
 * order.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;
using System.Windows;
using eProjectLib;
using QuaveVo;
using System.Security.Cryptography;
using System;
using System.Data.SQLite;
using System.Data;

namespace ComUtility
{
     /// <summary>
     /// Holds no fields of its own; the only shared state it touches is
     /// Application.Current.Resources and the TalmeRix.Receiver.Resource.IsOnlineServer flag.
     /// </summary>
     public static class Utility
     {
         /// <summary>
         /// Returns an empty list when Res.FileName does not exist. When the file exists, errors
         /// from reading or deserializing it pass straight to the caller, because nothing here
         /// catches them.
         /// </summary>
         public static List<Company> LoadList()
         {
             List<Company> lstCmp = new List<Company>();
             if (File.Exists(Res.FileName))
             {
                 lstCmp = Retrieve<List<Company>>(Res.FileName);
             }
             return lstCmp;
         }

         /// <summary>
         /// Opens the file with the key, then calls ChangePassword with an empty string, which in
         /// System.Data.SQLite removes the encryption.
         /// </summary>
         public static bool ResetPassword(String DbName="Concept.db")
         {
             bool Tested = false;
             string cs = "";
             LogHandler.Write("GO FOR TEST CMP");
             if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DbName))
             {
                 cs = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DbName + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                 SQLiteConnection cn = new SQLiteConnection(cs);
                 try
                 {
                     cn.Open();
                     cn.ChangePassword(string.Empty);
                     cn.Close();
                     cn.Dispose();
                 }
                 catch (Exception)
                 {
                    
                 }
                 // Set outside the try, so the result only says whether the file exists: it is
                 // true even when opening or rekeying threw and the error was swallowed.
                 Tested = true;
             }

             return Tested;
         }

         /// <summary>
         /// Only an OnlineValdazaServer company that has ShowOnInternet set gets a real connection
         /// test; every other mode or flag combination returns true without connecting.
         /// </summary>
         public static bool TestOnlineCompany(Company Cmp)
         {
           
             if (Cmp.Mode == Company.CompanyMode.OnlineValdazaServer && Cmp.ShowOnInternet)
             {
                 // Res.OnlineFormat is filled positionally with server IP, database name, user
                 // name and password, in that order.
                 string connetionString = string.Format(Res.OnlineFormat, Cmp.ServerIp, Cmp.DataBaseName, Cmp.ServerUserName, Cmp.ServerPassword);
                 return SqlScripting.InitConnection(connetionString);
             }
             else
                 return true;
         }

         /// <summary>
         /// Returns an empty string when the file is missing; otherwise returns a connection string
         /// for DbName, defaulting to Concept.db.
         /// </summary>
         public static string GetOfflineString(String DbName="Concept.db")
         {
             string cs = "";
             if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DbName))
             {
                 cs = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\"+DbName+";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                 SQLiteConnection cn = new SQLiteConnection(cs);
                 try
                 {
                     cn.Open();
                     // Opening doesn't read the file; a key the file doesn't have shows at the first read.
                     new SQLiteCommand("select count(*) from sqlite_master", cn).ExecuteScalar();
                     cn.Close();
                     cn.Dispose();
                 }
                 catch (Exception)
                 {
                     // Reached when the keyed read fails; the code treats the file as unencrypted,
                     // opens it with no key and sets the key. If this also throws before the
                     // string is reassigned at the end, the caller gets back the keyless string
                     // from the next line.
                     try
                     {
                         cs = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DbName + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;";
                         cn = new SQLiteConnection(cs);
                         cn.Open();
                         cn.ChangePassword("<sqlite-password>");
                         cn.Close();
                         cs = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DbName + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                     }
                     catch (Exception)
                     {
                         
                     }
                   
                 }
              
             }

             return cs;
         }

         /// <summary>
         /// Returns true only when the chosen route proves it can read. The IsOnlineServer flag is
         /// set before any query, so the ADO call below runs with the flag already matching the
         /// mode.
         /// </summary>
         public static bool TestAndIntConnection(Company.CompanyMode Mode)
         {

             bool Tested=false;
             string cs="";
             LogHandler.Write("GO FOR TEST CMP");
            
             if (Mode == Company.CompanyMode.OnlineValdazaServer)
             {
                   TalmeRix.Receiver.Resource.IsOnlineServer = true;
                   try
                   {
                       var _ado = new ADO();

                       var psudocode = "select LoginReq from ResourceMst";
                       // Runs the pseudo-code query with an empty parameter list. Tested is then
                       // the stored LoginReq value converted to bool, so a reachable server whose
                       // value is false still gives false here.
                       WorkCompleted obj = _ado.ExecuteScalar(new List<EAL>(), psudocode, QueryFormat.PseudoCode);
                       if (obj.Result != null)

                           Tested =Convert.ToBoolean( obj.Result);

                       else
                           Tested =false;

                   }
                   catch (Exception)
                   {
                       Tested = false;
                       
                   }
             }
             else
             {
                 TalmeRix.Receiver.Resource.IsOnlineServer = false;
                 // The offline route always uses Data\Concept.db; unlike GetOfflineString it takes
                 // no database name. It repeats the same keyed-then-rekey sequence but also
                 // records success.
                 if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db"))
                 {
                     cs = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                     SQLiteConnection cn = new SQLiteConnection(cs);
                     try
                     {
                         cn.Open();
                         // The read is needed because opening alone does not check the key, as the
                         // comment in GetOfflineString notes.
                         new SQLiteCommand("select count(*) from sqlite_master", cn).ExecuteScalar();
                         cn.Close();
                         cn.Dispose();
                         Tested = true;
                     }
                     catch (Exception)
                     {
                         // Fallback for an unencrypted file: open with no key, apply the key, and
                         // return the keyed string. Tested becomes true only if all three steps
                         // succeed.
                         try
                         {
                             cs = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;";
                             cn = new SQLiteConnection(cs);
                             cn.Open();
                             cn.ChangePassword("<sqlite-password>");
                             cn.Close();
                             cs = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                             Tested = true;
                          
                         }
                         catch (Exception)
                         {
                             Tested = false;
                         }

                     }

                 }

             }

             // On the online route cs is never assigned, so a successful online test publishes an
             // empty string as "ConnectionString".
             if (Tested)
             {
                 // The old entry is removed first because ResourceDictionary.Add throws when the
                 // key already exists.
                 if (Application.Current.Resources.Contains("ConnectionString"))
                     Application.Current.Resources.Remove("ConnectionString");

                 Application.Current.Resources.Add("ConnectionString", cs);
             }

           
             return Tested;
         }

         /// <summary>
         /// For any mode other than OnlineValdazaServer, this reapplies the update scripts and
         /// returns true or throws. Online companies always get false with no work done.
         /// </summary>
         public static bool Indexing(Company Cmp)
         {
             bool conn = false;
             if (Cmp.Mode != Company.CompanyMode.OnlineValdazaServer)
             {
                 conn = UpdateDataBase(Cmp);
             }

             return conn;
         }

         /// <summary>
         /// Retrieves an object from an xml file
         /// </summary>
         /// <typeparam name="T">Type of an object</typeparam>
         /// <param name="filename">Filename to load from</param>
         /// <returns>The object of the retrieved data</returns>
         private static T Retrieve<T>(string filename)
         {
             T item;
             item = default(T);
             // Any exception from opening or ReadObject, or an invalid cast of the result, goes to
             // the caller.
             using (var stream = File.OpenRead(filename))
             {
                 var serializer = new DataContractSerializer(typeof(T));
                 item = (T)serializer.ReadObject(stream);
                 stream.Close();
             }

             return item;
         }

         /// <summary>
         /// Stores an object to an xml file
         /// </summary>
         /// <typeparam name="T"> Type of an object</typeparam>
         /// <param name="filename"> filename to store in</param>
         /// <param name="obj">the object to store</param>
         /// <returns>true if sucessful else false</returns>
         public static bool Store<T>(string filename, T obj)
         {

             try
             {
                 // FileMode.Create truncates an existing file before writing. If serialization
                 // throws, the method returns false and the file may be left empty or partly
                 // written.
                 using (var stream = File.Open(filename, FileMode.Create))
                 {
                     var serializer = new DataContractSerializer(typeof(T));
                     serializer.WriteObject(stream, obj);
                     stream.Close();
                 }
                 return true;
             }
             catch (Exception)
             {
                 return false;
             }
           
         }

         /// <summary>
         /// Tries candidates in this order: a local named instance, the instances the network
         /// enumeration lists, .\SQLEXPRESS, the machine name, and machine name\SQLEXPRESS. It
         /// returns the first one that connects and throws if none does.
         /// </summary>
         public static String FindServer(String IntServerName)
         {
            
             bool tested = false;

             // A blank or whitespace-only name becomes ".", so the first attempt is ".\." A null
             // name throws at Trim.
             if (IntServerName.Trim() == "") IntServerName = ".";
           
             string sName= IntServerName ; 
             if (SqlScripting.BuildStringAndInitConnection( ".\\" + IntServerName, Resource.DefaultUserName, Resource.DefaultPassword))
             {
                 sName = ".\\" + IntServerName;
                 LogHandler.Write("Connnected with valdaZaSQL");
                 tested = true;

             }

             if (!tested)
             {

                 // Column 0 of the enumeration is the server name and column 1 the instance name.
                 // Only the instance name is used, always prefixed with ".\" for the local
                 // machine. A row with an empty instance name gives just ".\".
                 DataTable dt = Microsoft.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();
                 if (dt == null)
                 {
                     // A null table throws at once, so the SQLEXPRESS and machine-name fallbacks
                     // below are skipped in that case.
                     throw new Exception("Epic : Instance Not Found ");

                 }
                 else
                 {
                     #region Find Server
                     for (int i = 0; i < dt.Rows.Count; i++)
                     {
                         sName = Convert.ToString(dt.Rows[i][0]);
                         IntServerName = Convert.ToString(dt.Rows[i][1]);

                         // Each instance is tried first with the default credentials, then with
                         // the overload that takes no credentials. The loop stops at the first
                         // success.
                         if (SqlScripting.BuildStringAndInitConnection(".\\" + IntServerName, Resource.DefaultUserName, Resource.DefaultPassword))
                         {

                             sName = ".\\" + IntServerName;
                             LogHandler.Write("Connnected with " + IntServerName);

                             tested = true;
                             break;

                         }
                         if (SqlScripting.BuildStringAndInitConnection(  ".\\" + IntServerName))
                         {
                             sName= ".\\" + IntServerName;
                             LogHandler.Write("Connnected with " + IntServerName);

                             tested = true;
                             break;
                         }



                     }
                     #endregion
                 }
             }

             if (!tested)
             {
                 sName = ".\\SQLEXPRESS";
                 tested = SqlScripting.BuildStringAndInitConnection(sName);
             }
             if (!tested)
             {
                 // Tries the machine name as it stands first; only if that fails does it add
                 // "\SQLEXPRESS". For example, with a machine named HOST it tries HOST, then
                 // HOST\SQLEXPRESS.
                 sName = Convert.ToString(Environment.MachineName);
                 if (!SqlScripting.BuildStringAndInitConnection(sName))
                 {
                     sName = sName + "\\SQLEXPRESS";
                     tested = SqlScripting.BuildStringAndInitConnection(sName);
                 }
                 else
                     tested = true;
             }
             if (!tested)
             {
                 throw new Exception("Epic : Server Not Found");
             }

             return sName;
         }

         /// <summary>
         /// Only OfflineLocalSystem companies get a database user. Any other mode returns false and
         /// leaves Cmp unchanged.
         /// </summary>
         private static bool CreateDataBaseUser(ref Company Cmp)
         {
             bool conn = false;
            
             if (Cmp.Mode == Company.CompanyMode.OfflineLocalSystem)
             {
                 LogHandler.Write("Go for User Create");
                   string connetionString = SqlScripting.CreateIntUser("ecountu", "<user-password>",Cmp.DataBaseName);
                   if(connetionString!="")   LogHandler.Write("Get CS");
                conn = SqlScripting.InitConnection(connetionString);
                if (conn)
                {
                    LogHandler.Write("CS Connected");
                    // The user's credentials are written back to the company only when the
                    // connection test succeeds; on failure both are cleared to empty strings.
                    Cmp.ServerUserName = "ecountu";
                    Cmp.ServerPassword = "<user-password>";
                }
                else
                {
                    Cmp.ServerUserName = "";
                    Cmp.ServerPassword = "";
                    LogHandler.Write("WIN CONNETION" );
                }

             }

             return conn;
         }

         private static bool CreateDataBase(ref Company Cmp)
         {
             try
             {
                 // A server is looked up only when ServerIp is null or empty, and FindServer
                 // throws if it finds nothing.
                 if (Cmp.ServerIp == null || Cmp.ServerIp == "")
                     Cmp.ServerIp = FindServer("valdaZaSQL");
                 Cmp.ServerUserName = "sa";
                 Cmp.ServerPassword = "<sa-password>";
                 // Builds the name as "E" + CompanyNo + the first five characters of the
                 // upper-cased, space-free company name + Index. For example, "Acme Traders" with
                 // number 3 and index 0 gives "E3ACMET0". If that database exists, Index rises to
                 // 1, giving "E3ACMET1", and so on until the name is unused.
                 string shortName = Cmp.CompanyName.Replace(" ", "").Trim().ToUpper();
                 if (shortName.Length > 5) shortName = shortName.Remove(5);
                 Cmp.DataBaseName = "E" + Cmp.CompanyNo + shortName + Cmp.Index;
                 while (SqlScripting.DataBaseExist(Cmp.DataBaseName))
                 {
                     Cmp.Index++;
                     Cmp.DataBaseName = "E" + Cmp.CompanyNo + shortName + Cmp.Index;
                 }
                 LogHandler.Write("DataBase:" + Cmp.DataBaseName);
                 // The database must exist before the update and install scripts below run against
                 // it by name.
                 SqlScripting.CreateDatabase(Cmp.DataBaseName, Cmp.DataBasePath);
                 LogHandler.Write("Created Database" );
                 SqlScripting.UpdateDataBase(Cmp.DataBaseName, Cmp.FStartDate.ToString("yyyy-MM-dd"), Cmp.FEndDate.ToString("yyyy-MM-dd"));
                 LogHandler.Write("Updated DB");
                 
                 // "COMMAN" is the default. Checks run in order and the first match wins: exact
                 // "TRANSPORT" in any case, then substrings "crm", "ply-lam", "adverti" and "lpg".
                 // A null BusinessType throws here.
                 string CompanyType = "COMMAN";
                 if (Cmp.BusinessType.ToUpper().Trim() == "TRANSPORT")
                     CompanyType = "TRANS";
                 else if (Cmp.BusinessType.ToLower().Trim().ToLower().Contains("crm"))
                     CompanyType = "CRM";
                 else if (Cmp.BusinessType.ToLower().Trim().Contains("ply-lam"))
                     CompanyType = "PLY";
                 else if (Cmp.BusinessType.ToLower().Trim().Contains("adverti"))
                     CompanyType = "PRESS";
                 else if (Cmp.BusinessType.ToLower().Trim().Contains("lpg"))
                     CompanyType = "LPG";

                 Cmp.CompanyType = CompanyType;

                 // First data is installed with the derived company type before default data, grid
                 // data and display formats. Tax accounts are added only when CreateTaxAccounts is
                 // set, and stored procedures go in last, after UpdateCompany.
                 SqlScripting.InstallFirstData(Cmp.DataBaseName, CompanyType);
                LogHandler.Write("Install First Data" );
                 SqlScripting.InstallDefaultData(Cmp.DataBaseName);
                LogHandler.Write("Install DefaultData" );
                 SqlScripting.InstalleGridData(Cmp.DataBaseName);
                LogHandler.Write("Updated Company" );
                 SqlScripting.InstallDisplayFormat(Cmp.DataBaseName);
                LogHandler.Write("Updated Display Format" );
                 if (Cmp.CreateTaxAccounts)
                 {
                     SqlScripting.CreateTaxAccountsData(Cmp.DataBaseName);
                     LogHandler.Write("Default Tax Accounts" );
                     
                 }
                 SqlScripting.UpdateCompany(Cmp);
                 LogHandler.Write("Install Sp" );
                 SqlScripting.InstallSpOperaton(Cmp.DataBaseName);
                 LogHandler.Write("Insatll User" );
                 return true;
             }
             catch (Exception ex)
             {
                 // The caller gets a plain Exception carrying only the original message; the
                 // original exception type and stack trace are not kept.
                 throw new Exception(ex.Message);
             }


         }

         /// <summary>
         /// Reapplies schema and data scripts to an existing database. Unlike creation, it installs
         /// stored procedures right after the update, before default, grid and display-format data,
         /// and it never runs first-data or tax-account steps.
         /// </summary>
         private static bool UpdateDataBase(Company Cmp)
         {
             try
             {
                 
                 SqlScripting.UpdateDataBase(Cmp.DataBaseName, Cmp.FStartDate.ToString("yyyy-MM-dd"), Cmp.FEndDate.ToString("yyyy-MM-dd"));
                 SqlScripting.InstallSpOperaton(Cmp.DataBaseName);
                 SqlScripting.InstallDefaultData(Cmp.DataBaseName);
                 SqlScripting.InstalleGridData(Cmp.DataBaseName);
                 SqlScripting.InstallDisplayFormat(Cmp.DataBaseName);

                 return true;
             }
             catch (Exception ex)
             {
                 throw  new Exception (ex.Message);
             }


         }



         private static bool UpdateDataYearEnd()
         {
             try
             {
                 // The `as` cast gives null when "CurrentCompany" is missing or is not a Company.
                 // The next line then throws, and the catch below rethrows that error as a plain
                 // Exception.
                 Company Cmp = Application.Current.Resources["CurrentCompany"] as Company;
                 // Only the update step is rerun, using the current company's financial start and
                 // end dates formatted as yyyy-MM-dd.
                 SqlScripting.UpdateDataBase(Cmp.DataBaseName, Cmp.FStartDate.ToString("yyyy-MM-dd"), Cmp.FEndDate.ToString("yyyy-MM-dd"));

                 return true;
             }
             catch (Exception ex)
             {
                 throw new Exception(ex.Message);
             }


         }



     }
}
