/*
 * Holds one company's settings (identity, tax and licence numbers, address, print lines, financial
 * year, login and database location) and a static class with a local file path and
 * connection-string templates. A Company's Mode names how its data is reached, and its ServerIp,
 * DataBaseName, ServerUserName and ServerPassword match the server, catalog, user and password
 * placeholders of the templates.
 */
#region Using Directives
using System;
#endregion

namespace ComUtility
{
    #region Enumerations
    public class Company
    {
        #region enums
        /// <summary>
        /// Internet shares value 2 with OnlineValdazaServer, and Intranet and LAN share 3 with
        /// OnLocalAreaNetwork, so comparisons cannot tell aliases apart, and one switch cannot list
        /// both LAN and Intranet as cases.
        /// </summary>
        public enum CompanyMode
        {
            OfflineLocalSystem = 1,
            OnlineValdazaServer = 2,
            OnLocalAreaNetwork = 3,
            LiteMode = 4,
            Internet = OnlineValdazaServer,
            Intranet = OnLocalAreaNetwork,
            LAN = OnLocalAreaNetwork
        }
        #endregion enums
        #region Properties
        public int ServiceStatus { get; set; }
        public int Index { get; set; }
        public bool ShowOnInternet { get; set; }
        public string CompanyNo { get; set; }
        public string CompanyName { get; set; }
        public bool CreateTaxAccounts { get; set; }
        public string ShortName { get; set; }
        public string CompanyState { get; set; }
        /// <summary>
        /// No member has value 0, so a new Company holds 0 here, which matches no named mode until
        /// it is set.
        /// </summary>
        public CompanyMode Mode { get; set; }
        public string DataBasePath { get; set; }
        public string ServerIp { get; set; }
        public string DataBaseName { get; set; }
        public string ServerUserName { get; set; }
        public string ServerPassword { get; set; }
        public string BusinessType { get; set; }
        public string Constitution { get; set; }
        public string CompanyType { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime FStartDate { get; set; }
        public DateTime FEndDate { get; set; }
        public bool IsLoginReq { get; set; }
        public string FirstUserName { get; set; }
        public string UserPassword { get; set; }
        public string ContactPerson { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string Pincode { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string TINNO { get; set; }
        public string CSTNO { get; set; }
        public string PANNO { get; set; }
        public string TANNO { get; set; }
        public string ECCNO { get; set; }
        public string ServiceTaxNo { get; set; }
        public string VATRegNo { get; set; }
        public string OtherLicNo { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string Line4 { get; set; }
        public string Line5 { get; set; }
        public string Line6 { get; set; }
        public string ImagePath { get; set; }
        public string GUIDC { get; set; }
        #endregion pproperties
    }

    #endregion Enumerations

    public static class Res
    {
        public static string FileName
        {
            get
            {
                // Plain concatenation relies on BaseDirectory ending in a separator: a base of
                // App\ gives App\ComUti.db beside the executable.
                return AppDomain.CurrentDomain.BaseDirectory + _FileName;
            }
        }
        private static string _FileName = "ComUti.db";
        /// <summary>
        /// Used with string.Format: {0} server, {1} catalog, {2} user ID, {3} password, with
        /// pooling capped at 1024 connections.
        /// </summary>
        public static string OnlineFormat = "Data Source={0};Initial Catalog={1};UID={2};PWD={3};Max Pool Size=1024;Pooling=true;";
        /// <summary>
        /// Integrated-security templates use only {0} and {1}, so any user or password arguments
        /// passed to Format are ignored.
        /// </summary>
        public static string MasterCSFormat = "Data Source={0};Initial Catalog={1};Integrated security=true;Max Pool Size=1024;Pooling=true;";
        /// <summary>
        /// Same text as OnlineFormat and CsLANFormat, but each is a separate public field, so
        /// changing one leaves the others as they are.
        /// </summary>
        public static string MasterCSFormatWithUP = "Data Source={0};Initial Catalog={1};UID={2};PWD={3};Max Pool Size=1024;Pooling=true;";
        public static string CsLANFormat = "Data Source={0};Initial Catalog={1};UID={2};PWD={3};Max Pool Size=1024;Pooling=true;";
        public static string CsIntegratedFormat = "Data Source={0};Initial Catalog={1};Integrated security=true;Max Pool Size=1024;Pooling=true;";

    }
}
