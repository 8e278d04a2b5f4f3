/*
 * Turns role permission rows into per-page flags and answers whether a page operation is allowed.
 * GetRoleClassForRID filters the shared view pcv to one role and report kind, keeping the criteria
 * in static fields that SearchRole reads. SetPageObjects then walks the filtered view and rebuilds
 * PageSet, keyed by lower-cased page name. IsEnableOnRole looks up a page and operation in
 * PageSet. All state is static, so only one role filter is in effect at a time.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using SL_EAL;
using TalmeRix;
using System.Windows.Data;
using TalmeRix.Receiver;
namespace eProjectLib
{
    public static class RoleClass
    {
        public static ListCollectionView pcv;
        private static string eRID;
        private static bool eIsForReport;

        public static void SetPageObjects()
        {
            // PageSet is rebuilt from scratch, and enumerating pcv yields only the rows that pass
            // its current Filter.
            PageSet.Clear();
            foreach (MyDataObject di in  pcv)
            {
                if (di != null)
                {
                    Dictionary<string, bool> allowInner = new Dictionary<string, bool>();
                    // Each field must hold text that Convert.ToBoolean accepts, such as "True" or
                    // "False". Otherwise a FormatException stops the rebuild partway.
                    allowInner.Add("oAdd",Convert.ToBoolean(SelfDataObject.GetFieldValue(di, "oAdd").ToString()));
                    allowInner.Add("oEdit", Convert.ToBoolean(SelfDataObject.GetFieldValue(di, "oEdit").ToString()));
                    allowInner.Add("oView", Convert.ToBoolean(SelfDataObject.GetFieldValue(di, "oView").ToString())); 
                    allowInner.Add("oDelete", Convert.ToBoolean(SelfDataObject.GetFieldValue(di, "oDelete").ToString()));  
                    allowInner.Add("oCSV", Convert.ToBoolean(SelfDataObject.GetFieldValue(di, "oCSV").ToString())); 
					allowInner.Add("IsEnable", Convert.ToBoolean(SelfDataObject.GetFieldValue(di, "IsEnable").ToString())); 

                    // The first row for a page name wins and later duplicates are skipped. Keys
                    // are stored lower-cased, matching how IsEnableOnRole looks them up.
                    string pageKey = SelfDataObject.GetFieldValue(di, "PageName", "").ToString().ToLower();
                    if (!PageSet.ContainsKey(pageKey)) PageSet.Add(pageKey, allowInner);
                }
            }
        }

        public static ListCollectionView GetRoleClassForRID(string RID,bool IsForReport)
        {
            eRID = RID;
            eIsForReport = IsForReport;

            if (pcv != null)
            {
                // The old filter is cleared before the new criteria take effect, and assigning the
                // new Predicate makes the view re-run SearchRole over every row.
                pcv.Filter = null;
                if (pcv.CanFilter)
                {
                    pcv.Filter = new Predicate<object>(SearchRole);
                    return pcv;
                }
                else return null;
            }
            return null;
        }

       
        private static bool SearchRole(object Obj)
        {
            bool retValue = false;
            MyDataObject md = Obj as MyDataObject;
            if (md != null)
            {
                // RID is compared as an exact, case-sensitive string. IsReport goes through
                // bool.Parse, which ignores case but throws on anything other than true or false.
                if (SelfDataObject.GetFieldValue(md, "RID").ToString() == eRID && bool.Parse(SelfDataObject.GetFieldValue(md, "IsReport").ToString()) == eIsForReport) return true;
            }
            return retValue;
        }
        public static Dictionary<string, Dictionary<string, bool>> PageSet = new Dictionary<string, Dictionary<string, bool>>();
       
        public static bool IsEnableOnRole(PageName PageFor,PageOn State)
        {
            // When login is not required, every operation is allowed before PageSet is checked at
            // all.
            if (ResourceEntity.LoginReq == false) return true;
            if (PageSet != null)
            {
                // An empty PageSet is treated as settings still loading: the user sees a message,
                // and the call throws an Exception whose message is "##valid##".
                if (PageSet.Count == 0)
                {
                    MessageBox.Show("Please Wait for Moment, Application is Downloading Your Settings");
                    throw new Exception("##valid##");
                }
            }
            if (PageFor == PageName.None) return false;


            // For example, PageName.SalesInvoice with PageOn.Edit looks up the key "salesinvoice"
            // and then the flag "oEdit".
            string pageName = GetPageName(PageFor);
            if (pageName.Trim() == "") return false;

            Dictionary<string, bool> Innner = new Dictionary<string, bool>();
            if (!PageSet.ContainsKey(pageName))
            {
                throw new Exception("Page Not Set On Role/Page Operation");
            }

            Innner = PageSet[pageName];
            if (Innner.HasValue())
            {
                if (Innner.Count > 0)
                {
                    string StateName = GetOpperationName(State);
                    if (StateName.Trim() != "")
                    {
                        // Dictionaries built by SetPageObjects hold all six keys, so any name
                        // GetOpperationName returns is found. An unmapped PageOn gives an empty
                        // name and false.
                        return Innner[StateName];
                    }
                }
            }
            return false;
        }

        private static string GetOpperationName(PageOn State)
        {
            string retValue = "";
            switch (State)
            {
                case PageOn.Add:
                    retValue = "oAdd";
                    break;
                case PageOn.Edit:
                    retValue = "oEdit";
                    break;
                case PageOn.View:
                    retValue = "oView";
                    break;
                case PageOn.Delete:
                    retValue = "oDelete";
                    break;
                case PageOn.Excel:
                    retValue = "oCSV";
                    break;
                case PageOn.IsEnable:
                    retValue = "IsEnable";
                    break;
                default:
                    retValue = "";
                    break;
            }
            return retValue;
        }

        public static string GetPageName(PageName PageFor)
        {
            return PageFor.ToString().ToLower().Trim();
        }

        public static PageName GetPageName(string PageFor)
        {
            try
            {
                // Matching ignores case. Null, empty or unknown text returns PageName.None through
                // the catch, while a numeric string parses to that value even if no member has it.
                return (PageName)Enum.Parse(typeof(PageName), PageFor, true);

            }
            catch (Exception)
            {                
                return PageName.None;
            }
        }
    }
}
