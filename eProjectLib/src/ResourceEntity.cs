/*
 * Holds session-wide settings for the rest of the program, each one an entry in the application
 * resource dictionary and mostly keyed by the property's own name. When a key is absent, a read
 * falls back in one of three ways: a fixed default, another member (CurrentBID and its siblings to
 * BID, CurrentFID to FID, CurrentDate to the Fyrfrdt..Fyrtodt range, OnlyLanMod to CurrentClient),
 * or an exception for values that must be stored before their first read. Read-only members that
 * read a key can only get it from code writing into the dictionary directly. Every member shares
 * the one dictionary, so a key written under one name is seen by any member reading that key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TalmeRix;

namespace eProjectLib
{
   /// <summary>
   /// Static facade over Application.Current.Resources, so every value is shared by the whole
   /// application and needs a running WPF Application. Setters store the typed value, but most
   /// getters read it back through ToString() and parse it. A value written as a string by other
   /// code therefore still reads correctly, as long as the text parses.
   /// </summary>
   public static class ResourceEntity
    {
       /// <summary>
       /// The only member held in a plain static field rather than in the resource dictionary. It
       /// feeds OnlyLanMod.
       /// </summary>
       public static LIC.Client CurrentClient { get; set; }

       /// <summary>
       /// A stored false and an absent key both read as false, so this property cannot tell a
       /// caller whether the setting was ever written. The same holds for every flag below whose
       /// fallback is false. Only the flags whose getters return true when absent can show that
       /// nothing was stored, and only while their default differs from the stored value.
       /// </summary>
       public static bool AutoImport
       {
           get
           {
               // Contains runs before the indexer because the indexer gives null for a missing
               // key, and ToString on null would throw. The stored bool prints as "True" or
               // "False" in every culture, and Convert.ToBoolean parses that back. Text written
               // here by other code also parses when it reads "true" or "false" in any letter
               // case, with surrounding spaces allowed. Text such as "1" or "yes" throws a
               // FormatException from this getter.
               if (Application.Current.Resources.Contains("AutoImport"))
                   return Convert.ToBoolean(Application.Current.Resources["AutoImport"].ToString());
               else
                   return false;
           }
           // Every setter removes the key before adding it, because ResourceDictionary.Add throws
           // when the key already exists. Dropping the Remove would make a second assignment fail.
           set
           {
               if (Application.Current.Resources.Contains("AutoImport"))
                   Application.Current.Resources.Remove("AutoImport");
               // The boxed bool is what the dictionary holds, so code reading
               // Application.Current.Resources["AutoImport"] directly gets a bool, not text, and
               // has to cast it rather than parse it. The same applies to every typed setter in
               // this class: ints, floats and DateTimes are stored as those types and only turned
               // into text by the getters.
               Application.Current.Resources.Add("AutoImport", value);
           }
       }

        /// <summary>
        /// Read-only and derived from CurrentClient. False when no client is loaded.
        /// </summary>
        public static bool OnlyLanMod
        {
            get
            {

                // Example: ClientCode "K$201" with ProductCode "5" returns false at the "$" test,
                // "K201" with "5" returns true, and "K201" with "3" returns false. Nothing is
                // cached, so each read reflects whichever client CurrentClient holds at that
                // moment, and assigning a new client changes the answer at once. Assigning null to
                // CurrentClient brings the result back to false.
                if (CurrentClient != null)
                {
                    // A "$" in the client code forces false even when the product code is "5", so
                    // this check must stay ahead of the product-code check.
                    if (CurrentClient.ClientCode.Contains("$"))
                        return false;

                   

                    // Only the exact text "5" turns the mode on. The string comparison is ordinal
                    // and case-sensitive, so product codes such as "05" or " 5" give false, as
                    // does any other code.
                    if (CurrentClient.ProductCode == "5")
                        return true;
                    else 
                        return false;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the dictionary entry as is, with no Contains check and no default, unlike the
        /// other members.
        /// </summary>
        public static object CurrentCompany
        {
            get
            {
                // Typed as object, so each caller casts the value back to whatever type was
                // stored. A mismatch shows up at the caller's explicit cast as an
                // InvalidCastException, not inside this getter, which does no conversion at all.
                return Application.Current.Resources["CurrentCompany"];
            }
            set
            {
                // There is no null check before Add here, unlike ReportSetup, UFOSetup and
                // EmailSetup, where assigning null only removes the entry. Whatever value is
                // given, including null, is passed on to Add.
                if (Application.Current.Resources.Contains("CurrentCompany"))
                    Application.Current.Resources.Remove("CurrentCompany");
                Application.Current.Resources.Add("CurrentCompany", value);
            }
        }


        public static bool IsOnlineServer
        {
            get
            {
                // False when absent. Whatever sits under this key must print as "True" or "False".
                // A bool from the setter always does, while a number or other text written
                // straight into the dictionary makes this getter throw a FormatException.
                if (Application.Current.Resources.Contains("IsOnlineServer"))
                    return Convert.ToBoolean(Application.Current.Resources["IsOnlineServer"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsOnlineServer"))
                    Application.Current.Resources.Remove("IsOnlineServer");
                Application.Current.Resources.Add("IsOnlineServer", value);
            }
        }

        public static string FullDataCenter
        {
            get
            {
                // Returned exactly as stored, with no trimming. An empty result can mean either
                // that the key is absent or that "" was stored, and callers cannot tell the two
                // cases apart from this property alone.
                if (Application.Current.Resources.Contains("FullDataCenter"))
                    return Application.Current.Resources["FullDataCenter"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("FullDataCenter"))
                    Application.Current.Resources.Remove("FullDataCenter");
                Application.Current.Resources.Add("FullDataCenter", value);
            }
        }

        public static string ServerPinCode
        {
            get
            {
                // ToString turns whatever is stored into text, so a number written under this key
                // by other code reads back as its digits, for example 4021 gives "4021". The
                // setter itself only accepts a string, so values set through it return unchanged.
                if (Application.Current.Resources.Contains("ServerPinCode"))
                    return Application.Current.Resources["ServerPinCode"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("ServerPinCode"))
                    Application.Current.Resources.Remove("ServerPinCode");
                Application.Current.Resources.Add("ServerPinCode", value);
            }
        }

        public static string ServerPassword
        {
            get
            {
                // Returned as stored, with no call to Encrypting, unlike ServicePassword further
                // down, which passes its composed value through Encrypting.EncryptObject before
                // returning it. An absent key gives the empty string here, not an exception.
                if (Application.Current.Resources.Contains("ServerPassword"))
                    return Application.Current.Resources["ServerPassword"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("ServerPassword"))
                    Application.Current.Resources.Remove("ServerPassword");
                Application.Current.Resources.Add("ServerPassword", value);
            }
        }

        public static bool IsDemo
        {
            get
            {
                // IsDemo, IsDemoClient and IsDemoUser read three different keys. With nothing
                // stored, IsDemo and IsDemoUser give false while IsDemoClient gives true, so the
                // three can disagree until each one is set. Setting one of them never changes the
                // others.
                if (Application.Current.Resources.Contains("IsDemo"))
                    return Convert.ToBoolean(Application.Current.Resources["IsDemo"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsDemo"))
                    Application.Current.Resources.Remove("IsDemo");
                Application.Current.Resources.Add("IsDemo", value);
            }
        }

        public static bool ShowSPAc
        {
            get
            {
                // Keys are compared as exact strings, so a writer must use "ShowSPAc" with this
                // capitalisation. A key such as "ShowSpac" would be a separate entry that this
                // getter never finds, and the getter would keep returning false.
                if (Application.Current.Resources.Contains("ShowSPAc"))
                    return Convert.ToBoolean(Application.Current.Resources["ShowSPAc"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("ShowSPAc"))
                    Application.Current.Resources.Remove("ShowSPAc");
                Application.Current.Resources.Add("ShowSPAc", value);
            }
        }


        /// <summary>
        /// Fixed user-facing permission messages. They are not stored in the resources.
        /// </summary>
        public static string NoPermission { get { return "You Don't Have Enough Permission to Perform Your Operaiton"; } }
        public static string NoPermissionForAdd { get { return "You Don't Have Enough Permission to Add New Item"; } }
        public static string NoPermissionForDelete { get { return "You Don't Have Enough Permission to Delete this Item"; } }
        public static string NoPermissionForEdit { get { return "You Don't Have Enough Permission to Edit this Item"; } }


        public static bool DiscPriceList
        {
            get
            {
                // DiscPriceList and DiscOnCombination are separate keys, each false until true is
                // stored. Neither getter looks at the other, so any combination of the two can be
                // active at once.
                if (Application.Current.Resources.Contains("DiscPriceList"))
                    return Convert.ToBoolean(Application.Current.Resources["DiscPriceList"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DiscPriceList"))
                    Application.Current.Resources.Remove("DiscPriceList");
                Application.Current.Resources.Add("DiscPriceList", value);
            }
        }


        public static bool DiscOnCombination
        {
            get
            {
                if (Application.Current.Resources.Contains("DiscOnCombination"))
                    return Convert.ToBoolean(Application.Current.Resources["DiscOnCombination"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DiscOnCombination"))
                    Application.Current.Resources.Remove("DiscOnCombination");
                Application.Current.Resources.Add("DiscOnCombination", value);
            }
        }

        /// <summary>
        /// Throws when SetupId has never been set, so it must be assigned before any code reads it.
        /// </summary>
        public static string SetupId
        {
            get
            {
                if (Application.Current.Resources.Contains("SetupId"))
                    return Application.Current.Resources["SetupId"].ToString();
                else
                    throw new Exception("SetupId Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("SetupId"))
                    Application.Current.Resources.Remove("SetupId");
                // Any string counts as set, including "", so after SetupId = "" the getter returns
                // "" rather than throwing. Only a key that was never added raises the error. The
                // exception is a plain System.Exception, so a caller has to catch Exception itself
                // to handle it.
                Application.Current.Resources.Add("SetupId", value);
            }
        }

        /// <summary>
        /// SMS and template ids default to the text "0", not the empty string, when missing.
        /// </summary>
        public static string SmsId
        {
            get
            {
                // Example: after SmsId = "12" the getter returns "12", and with the key absent it
                // returns "0". The result is text either way, so a caller that needs a number
                // parses it itself, and the "0" fallback parses to the integer 0.
                if (Application.Current.Resources.Contains("SmsId"))
                    return Application.Current.Resources["SmsId"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("SmsId"))
                    Application.Current.Resources.Remove("SmsId");
                Application.Current.Resources.Add("SmsId", value);
            }
        }
        public static string RoleType
        {
            get
            {
                // Returns "" when absent, so any comparison made against a non-empty role name is
                // false for a session with no role stored. The stored text is returned with its
                // case unchanged.
                if (Application.Current.Resources.Contains("RoleType"))
                    return Application.Current.Resources["RoleType"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("RoleType"))
                    Application.Current.Resources.Remove("RoleType");
                Application.Current.Resources.Add("RoleType", value);
            }
        }

        public static string StockMethod
        {
            get
            {
                // Falls back to the text "None", as AmountFormula does. An explicitly stored
                // "None" reads exactly like an absent key, so the two cases cannot be told apart
                // from this getter.
                if (Application.Current.Resources.Contains("StockMethod"))
                    return Application.Current.Resources["StockMethod"].ToString();
                else
                    return "None";
            }
            set
            {
                if (Application.Current.Resources.Contains("StockMethod"))
                    Application.Current.Resources.Remove("StockMethod");
                Application.Current.Resources.Add("StockMethod", value);
            }
        }

        public static string TSmsId
        {
            get
            {
                // TSmsId, DSmsId and RSmsId each read their own key and each fall back to "0" on
                // its own. Storing one of them leaves the other two at "0" until they are set as
                // well.
                if (Application.Current.Resources.Contains("TSmsId"))
                    return Application.Current.Resources["TSmsId"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("TSmsId"))
                    Application.Current.Resources.Remove("TSmsId");
                Application.Current.Resources.Add("TSmsId", value);
            }
        }

        public static string DSmsId
        {
            get
            {
                if (Application.Current.Resources.Contains("DSmsId"))
                    return Application.Current.Resources["DSmsId"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("DSmsId"))
                    Application.Current.Resources.Remove("DSmsId");
                Application.Current.Resources.Add("DSmsId", value);
            }
        }

        public static string RSmsId
        {
            get
            {
                if (Application.Current.Resources.Contains("RSmsId"))
                    return Application.Current.Resources["RSmsId"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("RSmsId"))
                    Application.Current.Resources.Remove("RSmsId");
                Application.Current.Resources.Add("RSmsId", value);
            }
        }
        public static string UserMobile
        {
            get
            {
                // The key is "Mobile", not the property name, so code that reads or writes the
                // dictionary directly must use "Mobile". An absent key gives an empty string.
                if (Application.Current.Resources.Contains("Mobile"))
                    return Application.Current.Resources["Mobile"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("Mobile"))
                    Application.Current.Resources.Remove("Mobile");
                Application.Current.Resources.Add("Mobile", value);
            }
        }
        public static string OTemplateId
        {
            get
            {
                // OTemplateId, RTemplateId and TemplateId are three separate keys, all with the
                // text "0" as fallback, matching the SMS ids above. Setting TemplateId does not
                // fill either of the other two.
                if (Application.Current.Resources.Contains("OTemplateId"))
                    return Application.Current.Resources["OTemplateId"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("OTemplateId"))
                    Application.Current.Resources.Remove("OTemplateId");
                Application.Current.Resources.Add("OTemplateId", value);
            }
        }
        public static string RTemplateId
        {
            get
            {
                if (Application.Current.Resources.Contains("RTemplateId"))
                    return Application.Current.Resources["RTemplateId"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("RTemplateId"))
                    Application.Current.Resources.Remove("RTemplateId");
                Application.Current.Resources.Add("RTemplateId", value);
            }
        }
        public static string TemplateId
        {
            get
            {
                if (Application.Current.Resources.Contains("TemplateId"))
                    return Application.Current.Resources["TemplateId"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("TemplateId"))
                    Application.Current.Resources.Remove("TemplateId");
                Application.Current.Resources.Add("TemplateId", value);
            }
        }
        /// <summary>
        /// The exception text names "Fyrmst", not the key "Fyrid". Search for the key when tracing
        /// where it is set.
        /// </summary>
        public static string Fyrid
        {
            get
            {
                if (Application.Current.Resources.Contains("Fyrid"))
                    return Application.Current.Resources["Fyrid"].ToString();
                else
                    throw new Exception("Fyrmst Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("Fyrid"))
                    Application.Current.Resources.Remove("Fyrid");
                // Storing "" still adds the key, so the getter then returns "" instead of
                // throwing. Only an absent key raises the exception.
                Application.Current.Resources.Add("Fyrid", value);
            }
        }

        public static string Qtrid
        {
            get
            {
                // Unlike Fyrid just above, an absent Qtrid does not throw. It reads as the text
                // "0".
                if (Application.Current.Resources.Contains("Qtrid"))
                    return Application.Current.Resources["Qtrid"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("Qtrid"))
                    Application.Current.Resources.Remove("Qtrid");
                Application.Current.Resources.Add("Qtrid", value);
            }
        }

        /// <summary>
        /// An empty stored name falls back to "Qty." the same way a missing key does, so a blank
        /// label never reaches the UI.
        /// </summary>
        public static string QtyName
        {
            get
            {
                if (Application.Current.Resources.Contains("QtyName"))
                {
                    // Example: stored "" gives "Qty." and stored "Pcs" gives "Pcs". Only the exact
                    // empty string is replaced. A stored single space is not trimmed and comes
                    // back as the space itself.
                    string Name = Application.Current.Resources["QtyName"].ToString();

                    if (Name == null || Name == "")
                        Name = "Qty.";

                    return Name;
                }
                else
                    return "Qty.";
            }
            set
            {
                if (Application.Current.Resources.Contains("QtyName"))
                    Application.Current.Resources.Remove("QtyName");
                Application.Current.Resources.Add("QtyName", value);
            }
        }

        /// <summary>
        /// An empty or missing value gives "Year Start". EndDateOp does the same with "Year End".
        /// </summary>
        public static string StartDateOp
        {
            get
            {
                if (Application.Current.Resources.Contains("StartDateOp"))
                {
                    // Whitespace is not trimmed, so a stored " " is returned as is. Any other
                    // text, such as "Month Start", passes through unchanged, because the getter
                    // never checks the value against a list of known options.
                    string dt = Application.Current.Resources["StartDateOp"].ToString();
                    if (dt == null || dt == "")
                        dt = "Year Start";
                    return dt;
                }
                else
                    return "Year Start";
            }
            set
            {
                if (Application.Current.Resources.Contains("StartDateOp"))
                    Application.Current.Resources.Remove("StartDateOp");
                Application.Current.Resources.Add("StartDateOp", value);
            }
        }

        public static string EndDateOp
        {
            get
            {
                if (Application.Current.Resources.Contains("EndDateOp"))
                {
                    string dt = Application.Current.Resources["EndDateOp"].ToString();
                    if (dt == null || dt == "")
                        dt = "Year End";

                    return dt;
                }
                else
                    return "Year End";
            }
            set
            {
                if (Application.Current.Resources.Contains("EndDateOp"))
                    Application.Current.Resources.Remove("EndDateOp");
                Application.Current.Resources.Add("EndDateOp", value);
            }
        }
        /// <summary>
        /// Convert.ToBoolean is applied to the stored object itself, not to its ToString(). A
        /// stored bool or a "True"/"False" string both work, and a null entry gives false.
        /// </summary>
        public static bool OnlyParty
        {
            get
            {
                if (Application.Current.Resources.Contains("OnlyParty"))
                {
                    // The local copy is read but never used. The return line reads the dictionary
                    // again.
                    object Name = Application.Current.Resources["OnlyParty"];
                    // Because the stored object goes straight to Convert.ToBoolean, a stored
                    // number also converts: 0 gives false and any other value gives true. The
                    // ToString-based getters such as AutoImport would see the text "1" and throw a
                    // FormatException instead.
                    return Convert.ToBoolean(Application.Current.Resources["OnlyParty"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("OnlyParty"))
                    Application.Current.Resources.Remove("OnlyParty");
                Application.Current.Resources.Add("OnlyParty", value);
            }
        }

        public static bool FinReq
        {
            get
            {
                if (Application.Current.Resources.Contains("FinReq"))
                {
                    object Name = Application.Current.Resources["FinReq"];
                    // Same object-based read as OnlyParty. A stored bool comes back directly, and
                    // text is parsed as "True" or "False". A stored value with no boolean meaning,
                    // such as a DateTime, throws an InvalidCastException here rather than the
                    // FormatException the text-based getters raise.
                    return Convert.ToBoolean(Application.Current.Resources["FinReq"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("FinReq"))
                    Application.Current.Resources.Remove("FinReq");
                Application.Current.Resources.Add("FinReq", value);
            }
        }

        public static bool ZeroAmtExp
        {
            get
            {
                if (Application.Current.Resources.Contains("ZeroAmtExp"))
                {
                    object Name = Application.Current.Resources["ZeroAmtExp"];
                    return Convert.ToBoolean(Application.Current.Resources["ZeroAmtExp"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("ZeroAmtExp"))
                    Application.Current.Resources.Remove("ZeroAmtExp");
                Application.Current.Resources.Add("ZeroAmtExp", value);
            }
        }



        /// <summary>
        /// Read-only here, and it throws when missing, so this key must be added elsewhere before
        /// first use.
        /// </summary>
        public static string GUIDCMP
        {
            get
            {
                // If a Guid object is stored, ToString gives its default hyphenated 36-character
                // form, so callers always receive text, not a Guid. A missing key throws a plain
                // System.Exception that names the key.
                if (Application.Current.Resources.Contains("GUIDCMP"))
                    return Application.Current.Resources["GUIDCMP"].ToString();
                else
                    throw new Exception("GUIDCMP Not Set");
            }
        }

        public static bool IsCarting
        {
            get
            {
                // IsCarting, Form402, ChallanOn, RoundOffAmount, DashPermision and DisTypeReq use
                // the object-based read of OnlyParty, while OrderFormOn, placed among them, uses
                // the ToString-based read. A stored integer 1 therefore reads as true in the first
                // group and throws a FormatException in OrderFormOn.
                if (Application.Current.Resources.Contains("IsCarting"))
                {
                    object Cart = Application.Current.Resources["IsCarting"];
                    return Convert.ToBoolean(Application.Current.Resources["IsCarting"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsCarting"))
                    Application.Current.Resources.Remove("IsCarting");
                Application.Current.Resources.Add("IsCarting", value);
            }
        }

        public static bool Form402
        {
            get
            {
                if (Application.Current.Resources.Contains("Form402"))
                {
                    object Cart = Application.Current.Resources["Form402"];
                    return Convert.ToBoolean(Application.Current.Resources["Form402"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("Form402"))
                    Application.Current.Resources.Remove("Form402");
                Application.Current.Resources.Add("Form402", value);
            }
        }

        public static bool OrderFormOn
        {
            get
            {
                // Example: a stored bool true prints "True" and gives true. A stored integer 1
                // prints "1", which Convert.ToBoolean rejects with a FormatException. ChallanOn
                // below would read that same integer 1 as true.
                if (Application.Current.Resources.Contains("OrderFormOn"))
                    return Convert.ToBoolean(Application.Current.Resources["OrderFormOn"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("OrderFormOn"))
                    Application.Current.Resources.Remove("OrderFormOn");
                Application.Current.Resources.Add("OrderFormOn", value);
            }
        }

        public static bool ChallanOn
        {
            get
            {
                if (Application.Current.Resources.Contains("ChallanOn"))
                {
                    object Cart = Application.Current.Resources["ChallanOn"];
                    return Convert.ToBoolean(Application.Current.Resources["ChallanOn"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("ChallanOn"))
                    Application.Current.Resources.Remove("ChallanOn");
                Application.Current.Resources.Add("ChallanOn", value);
            }
        }

        public static bool RoundOffAmount
        {
            get
            {
                if (Application.Current.Resources.Contains("RoundOffAmount"))
                {
                    object Round = Application.Current.Resources["RoundOffAmount"];
                    // A stored floating-point number also converts through the object overload,
                    // where only zero maps to false. For example 0.0 gives false, while 0.5 or
                    // -2.0 gives true.
                    return Convert.ToBoolean(Application.Current.Resources["RoundOffAmount"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("RoundOffAmount"))
                    Application.Current.Resources.Remove("RoundOffAmount");
                Application.Current.Resources.Add("RoundOffAmount", value);
            }
        }


        public static bool DashPermision
        {
            get
            {
                if (Application.Current.Resources.Contains("DashPermision"))
                {
                    object Round = Application.Current.Resources["DashPermision"];
                    // The key keeps the property's spelling with a single "s". Keys match exactly,
                    // so a writer using any other spelling creates a separate entry that this
                    // getter never sees, and the getter keeps falling back to false.
                    return Convert.ToBoolean(Application.Current.Resources["DashPermision"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DashPermision"))
                    Application.Current.Resources.Remove("DashPermision");
                Application.Current.Resources.Add("DashPermision", value);
            }
        }

        public static bool DisTypeReq
        {
            get
            {
                if (Application.Current.Resources.Contains("DisTypeReq"))
                {
                    object Round = Application.Current.Resources["DisTypeReq"];
                    return Convert.ToBoolean(Application.Current.Resources["DisTypeReq"]);
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DisTypeReq"))
                    Application.Current.Resources.Remove("DisTypeReq");
                Application.Current.Resources.Add("DisTypeReq", value);
            }
        }

        /// <summary>
        /// Defaults to true when missing, unlike most flags. A client counts as demo until told
        /// otherwise.
        /// </summary>
        public static bool IsDemoClient
        {
            get
            {
                if (Application.Current.Resources.Contains("IsDemoClient"))
                    return Convert.ToBoolean(Application.Current.Resources["IsDemoClient"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsDemoClient"))
                    Application.Current.Resources.Remove("IsDemoClient");
                // Storing false is the only way to make IsDemoClient read false. Removing the key
                // again brings back the true fallback, and this setter cannot do that because it
                // always adds an entry after removing the old one.
                Application.Current.Resources.Add("IsDemoClient", value);
            }
        }

        public static bool IsOutSideGujarat
        {
            get
            {
                // False when absent. The key is "IsOutSideGujarat" with a capital S in "OutSide",
                // and only that exact form is found.
                if (Application.Current.Resources.Contains("IsOutSideGujarat"))
                    return Convert.ToBoolean(Application.Current.Resources["IsOutSideGujarat"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsOutSideGujarat"))
                    Application.Current.Resources.Remove("IsOutSideGujarat");
                Application.Current.Resources.Add("IsOutSideGujarat", value);
            }
        }


        public static bool AutoExp
        {
            get
            {
                // AutoExp and ZeroAmtExp read different keys with different conversions. AutoExp
                // parses the ToString text, so it throws on a stored number, while ZeroAmtExp
                // passes the stored object itself to Convert.ToBoolean and accepts numbers.
                if (Application.Current.Resources.Contains("AutoExp"))
                    return Convert.ToBoolean(Application.Current.Resources["AutoExp"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AutoExp"))
                    Application.Current.Resources.Remove("AutoExp");
                Application.Current.Resources.Add("AutoExp", value);
            }
        }

        public static bool ProductOnCode
        {
            get
            {
                // ProductOnCode and AccountOnCode are independent keys, each false until set.
                // Neither getter consults the other, so one can be on while the other stays off.
                if (Application.Current.Resources.Contains("ProductOnCode"))
                    return Convert.ToBoolean(Application.Current.Resources["ProductOnCode"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("ProductOnCode"))
                    Application.Current.Resources.Remove("ProductOnCode");
                Application.Current.Resources.Add("ProductOnCode", value);
            }
        }


        public static bool AccountOnCode
        {
            get
            {
                if (Application.Current.Resources.Contains("AccountOnCode"))
                    return Convert.ToBoolean(Application.Current.Resources["AccountOnCode"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AccountOnCode"))
                    Application.Current.Resources.Remove("AccountOnCode");
                Application.Current.Resources.Add("AccountOnCode", value);
            }
        }

        public static bool PaidBillReq
        {
            get
            {
                if (Application.Current.Resources.Contains("PaidBillReq"))
                    return Convert.ToBoolean(Application.Current.Resources["PaidBillReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("PaidBillReq"))
                    Application.Current.Resources.Remove("PaidBillReq");
                Application.Current.Resources.Add("PaidBillReq", value);
            }
        }


        public static bool MfgDateReq
        {
            get
            {
                // MfgDateReq and ExpDateReq are read separately, so one date can be required
                // without the other. Both fall back to false and both need "True" or "False" text
                // when present.
                if (Application.Current.Resources.Contains("MfgDateReq"))
                    return Convert.ToBoolean(Application.Current.Resources["MfgDateReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("MfgDateReq"))
                    Application.Current.Resources.Remove("MfgDateReq");
                Application.Current.Resources.Add("MfgDateReq", value);
            }
        }

        public static bool ExpDateReq
        {
            get
            {
                if (Application.Current.Resources.Contains("ExpDateReq"))
                    return Convert.ToBoolean(Application.Current.Resources["ExpDateReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("ExpDateReq"))
                    Application.Current.Resources.Remove("ExpDateReq");
                Application.Current.Resources.Add("ExpDateReq", value);
            }
        }

        public static bool PriceListOnAccount
        {
            get
            {
                // PriceListOnAccount is independent of PriceListOn and IsPriceListOnRate further
                // down. Those two throw when absent, while this one falls back to false, so
                // reading it never depends on company setup having run.
                if (Application.Current.Resources.Contains("PriceListOnAccount"))
                    return Convert.ToBoolean(Application.Current.Resources["PriceListOnAccount"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("PriceListOnAccount"))
                    Application.Current.Resources.Remove("PriceListOnAccount");
                Application.Current.Resources.Add("PriceListOnAccount", value);
            }
        }

        /// <summary>
        /// Uses TryParse, so any text that does not parse, such as "1", reads as false instead of
        /// throwing as the Convert.ToBoolean getters do.
        /// </summary>
        public static bool SeperateAccount
        {
            get
            {
                // ValSeperate starts false, so an absent key and a failed parse both end in false.
                // TryParse sets its out value to false when it fails, so no earlier value can leak
                // through. Example: "True" gives true, " false " gives false, and "yes" gives
                // false, none of them throwing.
                bool ValSeperate = false;
                if (Application.Current.Resources.Contains("SeperateAccount"))
                    bool.TryParse(Application.Current.Resources["SeperateAccount"].ToString(), out ValSeperate);

                return ValSeperate;
            }
            set
            {
                if (Application.Current.Resources.Contains("SeperateAccount"))
                    Application.Current.Resources.Remove("SeperateAccount");
                Application.Current.Resources.Add("SeperateAccount", value);
            }
        }

        public static bool GroupWiseFormula
        {
            get
            {
                // Read with the plain ToString parse. A stored "TRUE" or "true" gives true, an
                // absent key gives false, and any text other than a boolean word throws a
                // FormatException.
                if (Application.Current.Resources.Contains("GroupWiseFormula"))
                    return Convert.ToBoolean(Application.Current.Resources["GroupWiseFormula"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("GroupWiseFormula"))
                    Application.Current.Resources.Remove("GroupWiseFormula");
                Application.Current.Resources.Add("GroupWiseFormula", value);
            }
        }

        public static bool LiveStock
        {
            get
            {
                // LiveStockInBal is read independently of LiveStock. This class does not make one
                // depend on the other, so LiveStockInBal can read true while LiveStock reads
                // false.
                if (Application.Current.Resources.Contains("LiveStock"))
                    return Convert.ToBoolean(Application.Current.Resources["LiveStock"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("LiveStock"))
                    Application.Current.Resources.Remove("LiveStock");
                Application.Current.Resources.Add("LiveStock", value);
            }
        }

        public static bool LiveStockInBal
        {
            get
            {
                if (Application.Current.Resources.Contains("LiveStockInBal"))
                    return Convert.ToBoolean(Application.Current.Resources["LiveStockInBal"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("LiveStockInBal"))
                    Application.Current.Resources.Remove("LiveStockInBal");
                Application.Current.Resources.Add("LiveStockInBal", value);
            }
        }

        public static bool BarcodeReq
        {
            get
            {
                if (Application.Current.Resources.Contains("BarcodeReq"))
                    return Convert.ToBoolean(Application.Current.Resources["BarcodeReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("BarcodeReq"))
                    Application.Current.Resources.Remove("BarcodeReq");
                Application.Current.Resources.Add("BarcodeReq", value);
            }
        }

        public static bool GroupFilter
        {
            get
            {
                if (Application.Current.Resources.Contains("GroupFilter"))
                    return Convert.ToBoolean(Application.Current.Resources["GroupFilter"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("GroupFilter"))
                    Application.Current.Resources.Remove("GroupFilter");
                Application.Current.Resources.Add("GroupFilter", value);
            }
        }

        public static bool RateSheetReq
        {
            get
            {
                if (Application.Current.Resources.Contains("RateSheetReq"))
                    return Convert.ToBoolean(Application.Current.Resources["RateSheetReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("RateSheetReq"))
                    Application.Current.Resources.Remove("RateSheetReq");
                Application.Current.Resources.Add("RateSheetReq", value);
            }
        }

        /// <summary>
        /// Defaults to true when missing.
        /// </summary>
        public static bool NegCash
        {
            get
            {
                if (Application.Current.Resources.Contains("NegCash"))
                    return Convert.ToBoolean(Application.Current.Resources["NegCash"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("NegCash"))
                    Application.Current.Resources.Remove("NegCash");
                Application.Current.Resources.Add("NegCash", value);
            }
        }
        public static bool AcOnUser
        {
            get
            {
                if (Application.Current.Resources.Contains("AcOnUser"))
                    return Convert.ToBoolean(Application.Current.Resources["AcOnUser"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AcOnUser"))
                    Application.Current.Resources.Remove("AcOnUser");
                Application.Current.Resources.Add("AcOnUser", value);
            }
        }

        public static bool PriceOnFormula
        {
            get
            {
                // PriceOnFormula is a plain flag. It does not look at AmountFormula, so a formula
                // text can be stored while this flag stays false, and the reverse.
                if (Application.Current.Resources.Contains("PriceOnFormula"))
                    return Convert.ToBoolean(Application.Current.Resources["PriceOnFormula"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("PriceOnFormula"))
                    Application.Current.Resources.Remove("PriceOnFormula");
                Application.Current.Resources.Add("PriceOnFormula", value);
            }
        }

        public static bool UpdateOnCha
        {
            get
            {
                if (Application.Current.Resources.Contains("UpdateOnCha"))
                    return Convert.ToBoolean(Application.Current.Resources["UpdateOnCha"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("UpdateOnCha"))
                    Application.Current.Resources.Remove("UpdateOnCha");
                Application.Current.Resources.Add("UpdateOnCha", value);
            }
        }
        public static bool VatPaid
        {
            get
            {
                if (Application.Current.Resources.Contains("VatPaid"))
                    return Convert.ToBoolean(Application.Current.Resources["VatPaid"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("VatPaid"))
                    Application.Current.Resources.Remove("VatPaid");
                Application.Current.Resources.Add("VatPaid", value);
            }
        }
        public static bool IsBrokerageOn
        {
            get
            {
                // IsBrokerageOn uses the ToString parse, while AutoBrokerage further down reads
                // its own key. Storing one leaves the other at false.
                if (Application.Current.Resources.Contains("IsBrokerageOn"))
                    return Convert.ToBoolean(Application.Current.Resources["IsBrokerageOn"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsBrokerageOn"))
                    Application.Current.Resources.Remove("IsBrokerageOn");
                Application.Current.Resources.Add("IsBrokerageOn", value);
            }
        }

        public static bool HeightReq
        {
            get
            {
                // HeightReq and SqFtReq are independent flags, each false when absent. Neither
                // getter checks the other.
                if (Application.Current.Resources.Contains("HeightReq"))
                    return Convert.ToBoolean(Application.Current.Resources["HeightReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("HeightReq"))
                    Application.Current.Resources.Remove("HeightReq");
                Application.Current.Resources.Add("HeightReq", value);
            }
        }

        public static bool SqFtReq
        {
            get
            {
                if (Application.Current.Resources.Contains("SqFtReq"))
                    return Convert.ToBoolean(Application.Current.Resources["SqFtReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("SqFtReq"))
                    Application.Current.Resources.Remove("SqFtReq");
                Application.Current.Resources.Add("SqFtReq", value);
            }
        }

        public static bool DescReq
        {
            get
            {
                if (Application.Current.Resources.Contains("DescReq"))
                    return Convert.ToBoolean(Application.Current.Resources["DescReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DescReq"))
                    Application.Current.Resources.Remove("DescReq");
                Application.Current.Resources.Add("DescReq", value);
            }
        }

        public static bool AllowUser
        {
            get
            {
                if (Application.Current.Resources.Contains("AllowUser"))
                    return Convert.ToBoolean(Application.Current.Resources["AllowUser"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AllowUser"))
                    Application.Current.Resources.Remove("AllowUser");
                Application.Current.Resources.Add("AllowUser", value);
            }
        }

        public static bool BillOnDelivery
        {
            get
            {
                if (Application.Current.Resources.Contains("BillOnDelivery"))
                    return Convert.ToBoolean(Application.Current.Resources["BillOnDelivery"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("BillOnDelivery"))
                    Application.Current.Resources.Remove("BillOnDelivery");
                Application.Current.Resources.Add("BillOnDelivery", value);
            }
        }


        public static bool CenSalesAcc
        {
            get
            {
                if (Application.Current.Resources.Contains("CenSalesAcc"))
                    return Convert.ToBoolean(Application.Current.Resources["CenSalesAcc"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("CenSalesAcc"))
                    Application.Current.Resources.Remove("CenSalesAcc");
                Application.Current.Resources.Add("CenSalesAcc", value);
            }
        }
        /// <summary>
        /// Throws when missing, and Convert.ToInt32 throws if the stored text is not an integer.
        /// </summary>
        public static Int32 CentralBID
        {
            get
            {
                if (Application.Current.Resources.Contains("CentralBID"))
                    return Convert.ToInt32(Application.Current.Resources["CentralBID"].ToString());
                else
                    throw new Exception("CentralBID Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("CentralBID"))
                    Application.Current.Resources.Remove("CentralBID");
                // Stores an Int32, whose ToString is plain digits, so 7 round-trips as "7" and
                // back to 7, and -1 round-trips as well. Text stored directly by other code must
                // be a whole number within the Int32 range, or the getter throws.
                Application.Current.Resources.Add("CentralBID", value);
            }
        }

        public static bool LocationStock
        {
            get
            {
                // LocationStock and SubLocationStock are independent keys. SubLocationStock can be
                // true while LocationStock is false, because neither getter looks at the other.
                if (Application.Current.Resources.Contains("LocationStock"))
                    return Convert.ToBoolean(Application.Current.Resources["LocationStock"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("LocationStock"))
                    Application.Current.Resources.Remove("LocationStock");
                Application.Current.Resources.Add("LocationStock", value);
            }
        }

        public static bool SubLocationStock
        {
            get
            {
                if (Application.Current.Resources.Contains("SubLocationStock"))
                    return Convert.ToBoolean(Application.Current.Resources["SubLocationStock"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("SubLocationStock"))
                    Application.Current.Resources.Remove("SubLocationStock");
                Application.Current.Resources.Add("SubLocationStock", value);
            }
        }

        /// <summary>
        /// The date is stored as a DateTime but parsed back from its ToString() text with
        /// DateTime.Parse, so the round trip depends on the current culture's date format. Throws
        /// when missing.
        /// </summary>
        public static DateTime Fyrfrdt
        {
            get
            {
                // The default DateTime.ToString pattern keeps seconds but drops fractions, so a
                // stored 10:15:30.750 reads back as 10:15:30. A date stored at midnight loses
                // nothing in the round trip.
                if (Application.Current.Resources.Contains("Fyrfrdt"))
                    return DateTime.Parse(Application.Current.Resources["Fyrfrdt"].ToString());
                else
                    throw new Exception("Fyrfrdt Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("Fyrfrdt"))
                    Application.Current.Resources.Remove("Fyrfrdt");
                Application.Current.Resources.Add("Fyrfrdt", value);
            }
        }

        public static DateTime Fyrtodt
        {
            get
            {
                // CurrentDate compares this bound with a date at midnight. Example: with Fyrtodt
                // stored as 2025-03-31 00:00 and today 2025-03-31, Dt equals Fyrtodt, the <= test
                // holds, and today itself is returned.
                if (Application.Current.Resources.Contains("Fyrtodt"))
                    return DateTime.Parse(Application.Current.Resources["Fyrtodt"].ToString());
                else
                    throw new Exception("Fyrtodt Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("Fyrtodt"))
                    Application.Current.Resources.Remove("Fyrtodt");
                Application.Current.Resources.Add("Fyrtodt", value);
            }
        }

        /// <summary>
        /// Stored under the key "Descr", not under the property name.
        /// </summary>
        public static string FyrDiscription
        {
            get
            {
                if (Application.Current.Resources.Contains("Descr"))
                    return Application.Current.Resources["Descr"].ToString();
                else
                    throw new Exception("Descr Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("Descr"))
                    Application.Current.Resources.Remove("Descr");
                Application.Current.Resources.Add("Descr", value);
            }
        }

        public static string CompanyName
        {
            get
            {
                // An empty stored name is returned as "", not replaced by the built-in fallback.
                // Only an absent key yields that fallback.
                if (Application.Current.Resources.Contains("CompanyName"))
                    return Application.Current.Resources["CompanyName"].ToString();
                else
                    return "Samplesoft Solutions";
            }
            set
            {
                if (Application.Current.Resources.Contains("CompanyName"))
                    Application.Current.Resources.Remove("CompanyName");
                Application.Current.Resources.Add("CompanyName", value);
            }
        }

        /// <summary>
        /// Stored under "CurrentDateTime". When none is stored, today's date is clamped into the
        /// financial year Fyrfrdt..Fyrtodt. Both bounds must then be set, or this getter throws.
        /// </summary>
        public static DateTime CurrentDate
        {
            get
            {
                // A date stored by the setter reads back through its ToString text in the current
                // culture and is returned even when it lies outside Fyrfrdt..Fyrtodt. Clamping
                // applies only when the key is absent. A stored time of day is kept to the second,
                // unlike the default path, which drops it.
                if (Application.Current.Resources.Contains("CurrentDateTime"))
                    return Convert.ToDateTime(Application.Current.Resources["CurrentDateTime"].ToString());
                else
                {
                    // Formatting to a short date and parsing back drops the time of day, so the
                    // range comparison below works on whole dates.
                    DateTime Dt = DateTime.Parse(DateTime.Now.ToShortDateString());
                    // Example with a year from 2024-04-01 to 2025-03-31: today 2024-10-05 is
                    // returned as is. Today 2025-06-10 lies after Fyrtodt, so 2025-03-31 is
                    // returned. Today 2023-12-01 gives Fyrfrdt, 2024-04-01.
                    if (Dt >= ResourceEntity.Fyrfrdt && Dt <= ResourceEntity.Fyrtodt)
                        return Dt;
                    else if (Dt > ResourceEntity.Fyrtodt)
                        return ResourceEntity.Fyrtodt;
                    else
                        return ResourceEntity.Fyrfrdt;
                }
            }
            set
            {
                if (Application.Current.Resources.Contains("CurrentDateTime"))
                    Application.Current.Resources.Remove("CurrentDateTime");
                // Once this is set, CurrentDate no longer follows the clock or the financial year.
                // Removing the key directly from the dictionary is the only way back to the
                // clamped default, because this setter always adds an entry.
                Application.Current.Resources.Add("CurrentDateTime", value);
            }
        }

        /// <summary>
        /// Throws when missing, and float.Parse follows the current culture's decimal separator.
        /// </summary>
        public static float CalculationAmount
        {
            get
            {
                if (Application.Current.Resources.Contains("CalculationAmount"))
                    return float.Parse(Application.Current.Resources["CalculationAmount"].ToString());
                else
                    throw new Exception("CalculationAmount Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("CalculationAmount"))
                    Application.Current.Resources.Remove("CalculationAmount");
                Application.Current.Resources.Add("CalculationAmount", value);
            }
        }
        /// <summary>
        /// float.Parse reads the ToString() text of the stored float, so the current culture is
        /// used for both writing and reading it.
        /// </summary>
        public static float BookRate
        {
            get
            {
                if (Application.Current.Resources.Contains("BookRate"))
                    return float.Parse(Application.Current.Resources["BookRate"].ToString());
                else
                    return 0;
            }
            set
            {
                if (Application.Current.Resources.Contains("BookRate"))
                    Application.Current.Resources.Remove("BookRate");
                Application.Current.Resources.Add("BookRate", value);
            }
        }
        public static float STPercentage
        {
            get
            {
                // Falls back to 0, while STPer further down falls back to 10.3. The two read
                // different keys, and neither getter falls back to the other. Text written by
                // other code in a different culture can misread: "12.5" parsed under a culture
                // that uses the point as a group separator gives 125.
                if (Application.Current.Resources.Contains("STPercentage"))
                    return float.Parse(Application.Current.Resources["STPercentage"].ToString());
                else
                    return 0;
            }
            set
            {
                if (Application.Current.Resources.Contains("STPercentage"))
                    Application.Current.Resources.Remove("STPercentage");
                Application.Current.Resources.Add("STPercentage", value);
            }
        }
        public static bool AutoSTCalculate
        {
            get
            {
                // AutoSTCalculate is a plain flag. It does not check whether STPercentage or STPer
                // holds a value.
                if (Application.Current.Resources.Contains("AutoSTCalculate"))
                    return Convert.ToBoolean(Application.Current.Resources["AutoSTCalculate"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AutoSTCalculate"))
                    Application.Current.Resources.Remove("AutoSTCalculate");
                Application.Current.Resources.Add("AutoSTCalculate", value);
            }
        }

        public static bool HideBranch
        {
            get
            {
                if (Application.Current.Resources.Contains("HideBranch"))
                    return Convert.ToBoolean(Application.Current.Resources["HideBranch"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("HideBranch"))
                    Application.Current.Resources.Remove("HideBranch");
                Application.Current.Resources.Add("HideBranch", value);
            }
        }


        /// <summary>
        /// The price list flags, ChallanEffectOnQty, DefaultCashAccount, BillByBillOn, MonthZoom
        /// and DataDays all throw when missing rather than defaulting. Company setup must load them
        /// before any screen reads them.
        /// </summary>
        public static bool PriceListOn
        {
            get
            {
                if (Application.Current.Resources.Contains("PriceListOn"))
                    return Convert.ToBoolean(Application.Current.Resources["PriceListOn"].ToString());
                else
                    throw new Exception("Price List Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("PriceListOn"))
                    Application.Current.Resources.Remove("PriceListOn");
                Application.Current.Resources.Add("PriceListOn", value);
            }
        }



        public static bool IsPriceListOnRate
        {
            get
            {
                // The exception text "Price On Rate Not Set" differs from the key, so search for
                // "IsPriceListOnRate" when tracing where it is stored. Like PriceListOn, it raises
                // a plain System.Exception.
                if (Application.Current.Resources.Contains("IsPriceListOnRate"))
                    return Convert.ToBoolean(Application.Current.Resources["IsPriceListOnRate"].ToString());
                else
                    throw new Exception("Price On Rate Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("IsPriceListOnRate"))
                    Application.Current.Resources.Remove("IsPriceListOnRate");
                Application.Current.Resources.Add("IsPriceListOnRate", value);
            }
        }

        public static bool DualDisc
        {
            get
            {
                // Unlike PriceListOn and IsPriceListOnRate around it, DualDisc falls back to false
                // instead of throwing.
                if (Application.Current.Resources.Contains("DualDisc"))
                    return Convert.ToBoolean(Application.Current.Resources["DualDisc"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DualDisc"))
                    Application.Current.Resources.Remove("DualDisc");
                Application.Current.Resources.Add("DualDisc", value);
            }
        }

        public static bool ChallanEffectOnQty
        {
            get
            {
                // ChallanEffectOnQty is separate from ChallanOn. ChallanOn falls back to false and
                // accepts stored numbers, while this one throws when absent and needs "True" or
                // "False" text when present.
                if (Application.Current.Resources.Contains("ChallanEffectOnQty"))
                    return Convert.ToBoolean(Application.Current.Resources["ChallanEffectOnQty"].ToString());
                else
                    throw new Exception("ChallanEffectOnQty Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("ChallanEffectOnQty"))
                    Application.Current.Resources.Remove("ChallanEffectOnQty");
                Application.Current.Resources.Add("ChallanEffectOnQty", value);
            }
        }

        public static int DefaultCashAccount
        {
            get
            {
                // Convert.ToInt32 on text allows surrounding spaces, so "12 " converts to 12,
                // while "12.0" or "12a" throws a FormatException. A stored int always prints as
                // plain digits, so values from the setter round-trip.
                if (Application.Current.Resources.Contains("DefaultCashAccount"))
                    return Convert.ToInt32(Application.Current.Resources["DefaultCashAccount"].ToString());
                else
                    throw new Exception("DefaultCashAccount Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("DefaultCashAccount"))
                    Application.Current.Resources.Remove("DefaultCashAccount");
                Application.Current.Resources.Add("DefaultCashAccount", value);
            }
        }

        /// <summary>
        /// Read-only, and 0 when missing.
        /// </summary>
        public static int DefaultAccGroup
        {
            get
            {
                if (Application.Current.Resources.Contains("DefaultAccGroup"))
                    return Convert.ToInt32(Application.Current.Resources["DefaultAccGroup"].ToString());
                else
                    return 0;
            }
        }


        /// <summary>
        /// Stored under the key "BillByBill".
        /// </summary>
        public static bool BillByBillOn
        {
            get
            {
                if (Application.Current.Resources.Contains("BillByBill"))
                    return Convert.ToBoolean(Application.Current.Resources["BillByBill"].ToString());
                else
                    throw new Exception("Bill By Bill Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("BillByBill"))
                    Application.Current.Resources.Remove("BillByBill");
                Application.Current.Resources.Add("BillByBill", value);
            }
        }

        public static bool MonthZoom
        {
            get
            {
                // The message "Monthly Zoom Not Set" differs from the key "MonthZoom". Search for
                // the key when tracing where it is stored.
                if (Application.Current.Resources.Contains("MonthZoom"))
                    return Convert.ToBoolean(Application.Current.Resources["MonthZoom"].ToString());
                else
                    throw new Exception("Monthly Zoom Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("MonthZoom"))
                    Application.Current.Resources.Remove("MonthZoom");
                Application.Current.Resources.Add("MonthZoom", value);
            }
        }

        public static int DataDays
        {
            get
            {
                // Besides the FormatException for non-numeric text, a number outside the Int32
                // range, such as "3000000000", throws an OverflowException.
                if (Application.Current.Resources.Contains("DataDays"))
                    return Convert.ToInt32(Application.Current.Resources["DataDays"].ToString());
                else
                    throw new Exception("DataDays Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("DataDays"))
                    Application.Current.Resources.Remove("DataDays");
                Application.Current.Resources.Add("DataDays", value);
            }
        }

        /// <summary>
        /// Both decimal-place settings default to 2 when missing.
        /// </summary>
        public static int UnitDecimalPostion
        {
            get
            {
                if (Application.Current.Resources.Contains("UnitDecimalPostion"))
                    return Convert.ToInt32(Application.Current.Resources["UnitDecimalPostion"].ToString());
                else
                    return 2;
            }
            set
            {
                if (Application.Current.Resources.Contains("UnitDecimalPostion"))
                    Application.Current.Resources.Remove("UnitDecimalPostion");
                Application.Current.Resources.Add("UnitDecimalPostion", value);
            }
        }

        public static int DecimalPostion
        {
            get
            {
                // Each decimal setting reads its own key, so setting UnitDecimalPostion to 3
                // leaves DecimalPostion at its stored value or at 2. No range check is applied, so
                // a stored -1 or 20 is returned as is.
                if (Application.Current.Resources.Contains("DecimalPostion"))
                    return Convert.ToInt32(Application.Current.Resources["DecimalPostion"].ToString());
                else
                    return 2;
            }
            set
            {
                if (Application.Current.Resources.Contains("DecimalPostion"))
                    Application.Current.Resources.Remove("DecimalPostion");
                Application.Current.Resources.Add("DecimalPostion", value);
            }
        }



        public static string DefaultAlphabet
        {
            get
            {
                // Falls back to the text "0", the same fallback as the SMS and template ids, not
                // an empty string.
                if (Application.Current.Resources.Contains("DefaultAlphabet"))
                    return Application.Current.Resources["DefaultAlphabet"].ToString();
                else
                    return "0";
            }
            set
            {
                if (Application.Current.Resources.Contains("DefaultAlphabet"))
                    Application.Current.Resources.Remove("DefaultAlphabet");
                Application.Current.Resources.Add("DefaultAlphabet", value);
            }
        }

        public static int FreeWhousingDays
        {
            get
            {
                // Throws when absent, unlike DefaultDayInReport just below, which falls back to
                // 30. The two are read from separate keys.
                if (Application.Current.Resources.Contains("FreeWhousingDays"))
                    return Convert.ToInt32(Application.Current.Resources["FreeWhousingDays"].ToString());
                else
                    throw new Exception("FreeWhousingDays Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("FreeWhousingDays"))
                    Application.Current.Resources.Remove("FreeWhousingDays");
                Application.Current.Resources.Add("FreeWhousingDays", value);
            }
        }

        /// <summary>
        /// Defaults to 30 when missing.
        /// </summary>
        public static int DefaultDayInReport
        {
            get
            {
                if (Application.Current.Resources.Contains("DefaultDayInReport"))
                    return Convert.ToInt32(Application.Current.Resources["DefaultDayInReport"].ToString());
                else
                    return 30;
            }
            set
            {
                if (Application.Current.Resources.Contains("DefaultDayInReport"))
                    Application.Current.Resources.Remove("DefaultDayInReport");
                Application.Current.Resources.Add("DefaultDayInReport", value);
            }
        }

        public static int DefaultWHousingAccount
        {
            get
            {
                // Throws with the key name in its message when absent. When present, the id is
                // read as a whole number through Convert.ToInt32.
                if (Application.Current.Resources.Contains("DefaultWHousingAccount"))
                    return Convert.ToInt32(Application.Current.Resources["DefaultWHousingAccount"].ToString());
                else
                    throw new Exception("DefaultWHousingAccount Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("DefaultWHousingAccount"))
                    Application.Current.Resources.Remove("DefaultWHousingAccount");
                Application.Current.Resources.Add("DefaultWHousingAccount", value);
            }
        }

        /// <summary>
        /// Throws when missing, while BranchCode defaults to an empty string.
        /// </summary>
        public static string CompanyCode
        {
            get
            {
                if (Application.Current.Resources.Contains("CompanyCode"))
                    return Application.Current.Resources["CompanyCode"].ToString();
                else
                    throw new Exception("Company Code Not Set");
            }
            set
            {
                if (Application.Current.Resources.Contains("CompanyCode"))
                    Application.Current.Resources.Remove("CompanyCode");
                Application.Current.Resources.Add("CompanyCode", value);
            }
        }

        public static string BranchCode
        {
            get
            {
                if (Application.Current.Resources.Contains("BranchCode"))
                    return Application.Current.Resources["BranchCode"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("BranchCode"))
                    Application.Current.Resources.Remove("BranchCode");
                Application.Current.Resources.Add("BranchCode", value);
            }
        }

        /// <summary>
        /// Falls back to 10.3 when missing. AbatementPer falls back to 75.
        /// </summary>
        public static float STPer
        {
            get
            {
                // Example: STPer = 12.5f stores the float. ToString gives "12.5" in a culture with
                // a point decimal separator, and float.Parse restores 12.5. With nothing stored,
                // the literal 10.3f is returned.
                if (Application.Current.Resources.Contains("STPer"))
                    return float.Parse(Application.Current.Resources["STPer"].ToString());
                else
                    return 10.3f;
            }
            set
            {
                if (Application.Current.Resources.Contains("STPer"))
                    Application.Current.Resources.Remove("STPer");
                Application.Current.Resources.Add("STPer", value);
            }
        }
        public static float AbatementPer
        {
            get
            {
                // The fallback 75 is an integer literal, widened to the float 75.0 by the return
                // type.
                if (Application.Current.Resources.Contains("AbatementPer"))
                    return float.Parse(Application.Current.Resources["AbatementPer"].ToString());
                else
                    return 75;
            }
            set
            {
                if (Application.Current.Resources.Contains("AbatementPer"))
                    Application.Current.Resources.Remove("AbatementPer");
                Application.Current.Resources.Add("AbatementPer", value);
            }
        }
        public static bool FormulaReq
        {
            get
            {
                if (Application.Current.Resources.Contains("FormulaReq"))
                    return Convert.ToBoolean(Application.Current.Resources["FormulaReq"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("FormulaReq"))
                    Application.Current.Resources.Remove("FormulaReq");
                Application.Current.Resources.Add("FormulaReq", value);
            }
        }

        public static string OtherChargeName
        {
            get
            {
                // OtherChargeName falls back to "Other Charge" and OtherChargeName2 to "Insurance"
                // when absent. An empty stored label is returned empty, without the replacement
                // that QtyName applies.
                if (Application.Current.Resources.Contains("OtherChargeName"))
                    return Application.Current.Resources["OtherChargeName"].ToString();
                else
                    return "Other Charge";
            }
            set
            {
                if (Application.Current.Resources.Contains("OtherChargeName"))
                    Application.Current.Resources.Remove("OtherChargeName");
                Application.Current.Resources.Add("OtherChargeName", value);
            }
        }

        public static string OtherChargeName2
        {
            get
            {
                if (Application.Current.Resources.Contains("OtherChargeName2"))
                    return Application.Current.Resources["OtherChargeName2"].ToString();
                else
                    return "Insurance";
            }
            set
            {
                if (Application.Current.Resources.Contains("OtherChargeName2"))
                    Application.Current.Resources.Remove("OtherChargeName2");
                Application.Current.Resources.Add("OtherChargeName2", value);
            }
        }

        public static bool SmsOnStartUp
        {
            get
            {
                if (Application.Current.Resources.Contains("SmsOnStartUp"))
                    return Convert.ToBoolean(Application.Current.Resources["SmsOnStartUp"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("SmsOnStartUp"))
                    Application.Current.Resources.Remove("SmsOnStartUp");
                Application.Current.Resources.Add("SmsOnStartUp", value);
            }
        }

        public static bool CrossingInOutInLr
        {
            get
            {
                // CrossingInOutInLr and CrossingTransport are independent flags with separate
                // keys, each false until set.
                if (Application.Current.Resources.Contains("CrossingInOutInLr"))
                    return Convert.ToBoolean(Application.Current.Resources["CrossingInOutInLr"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("CrossingInOutInLr"))
                    Application.Current.Resources.Remove("CrossingInOutInLr");
                Application.Current.Resources.Add("CrossingInOutInLr", value);
            }
        }


        public static bool CrossingTransport
        {
            get
            {
                if (Application.Current.Resources.Contains("CrossingTransport"))
                    return Convert.ToBoolean(Application.Current.Resources["CrossingTransport"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("CrossingTransport"))
                    Application.Current.Resources.Remove("CrossingTransport");
                Application.Current.Resources.Add("CrossingTransport", value);
            }
        }

        public static bool AccOnMobile
        {
            get
            {
                if (Application.Current.Resources.Contains("AccOnMobile"))
                    return Convert.ToBoolean(Application.Current.Resources["AccOnMobile"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AccOnMobile"))
                    Application.Current.Resources.Remove("AccOnMobile");
                Application.Current.Resources.Add("AccOnMobile", value);
            }
        }

        public static bool DailySummary
        {
            get
            {
                if (Application.Current.Resources.Contains("DailySummary"))
                    return Convert.ToBoolean(Application.Current.Resources["DailySummary"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DailySummary"))
                    Application.Current.Resources.Remove("DailySummary");
                Application.Current.Resources.Add("DailySummary", value);
            }
        }


        public static bool AllowDuplicate
        {
            get
            {
                if (Application.Current.Resources.Contains("AllowDuplicate"))
                    return Convert.ToBoolean(Application.Current.Resources["AllowDuplicate"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AllowDuplicate"))
                    Application.Current.Resources.Remove("AllowDuplicate");
                Application.Current.Resources.Add("AllowDuplicate", value);
            }
        }


        /// <summary>
        /// Holds the last composed value between calls. It is overwritten on every successful get.
        /// </summary>
        private static string serPassword;
        public static string ServicePassword
        {
            get
            {
                // Throws "Session Expire" when the key is absent. The composed text is passed
                // through Encrypting.EncryptObject before it is returned.
                if (Application.Current.Resources.Contains("74530laicafea03487489hyap"))
                    serPassword = "<SERVICE_PASSWORD_PREFIX>" + Application.Current.Resources["74530laicafea03487489hyap"].ToString();
                else
                    throw new Exception("Session Expire");

                // serPassword is assigned just before this line on every read that gets this far,
                // so the value passed to Encrypting.EncryptObject always comes from the current
                // dictionary entry. A read that throws leaves the field holding its earlier value.
                return Encrypting.EncryptObject(serPassword);
            }
        }

        public static bool LiteMode
        {
            get
            {
                if (Application.Current.Resources.Contains("LiteMode"))
                    return Convert.ToBoolean(Application.Current.Resources["LiteMode"].ToString());
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("LiteMode"))
                    Application.Current.Resources.Remove("LiteMode");
                Application.Current.Resources.Add("LiteMode", value);
            }
        }

        /// <summary>
        /// Falls back to BID, which itself falls back to "0". DefaultBID, TotalBID and FirstBID
        /// share this chain.
        /// </summary>
        public static string CurrentBID
        {
            get
            {
                // Example: CurrentBID absent and BID stored as "4" gives "4". CurrentBID stored as
                // "7" gives "7" whatever BID holds. Both absent gives "0".
                if (Application.Current.Resources.Contains("CurrentBID"))
                    return Application.Current.Resources["CurrentBID"].ToString();
                else
                    return BID;
            }
            set
            {
                if (Application.Current.Resources.Contains("CurrentBID"))
                    Application.Current.Resources.Remove("CurrentBID");
                Application.Current.Resources.Add("CurrentBID", value);
            }
        }

        public static string FirstName
        {
            get
            {
                // Returns "" when absent, unlike UserName further down, which reads the lowercase
                // key "username" and has a text fallback of its own.
                if (Application.Current.Resources.Contains("FirstName"))
                    return Application.Current.Resources["FirstName"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("FirstName"))
                    Application.Current.Resources.Remove("FirstName");
                Application.Current.Resources.Add("FirstName", value);
            }
        }

        public static string SmsSenderId
        {
            get
            {
                // SmsSenderId and SmsProvider fall back to "", unlike the SMS ids, which fall back
                // to "0".
                if (Application.Current.Resources.Contains("SmsSenderId"))
                    return Application.Current.Resources["SmsSenderId"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("SmsSenderId"))
                    Application.Current.Resources.Remove("SmsSenderId");
                Application.Current.Resources.Add("SmsSenderId", value);
            }
        }

        public static string SmsProvider
        {
            get
            {
                if (Application.Current.Resources.Contains("SmsProvider"))
                    return Application.Current.Resources["SmsProvider"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("SmsProvider"))
                    Application.Current.Resources.Remove("SmsProvider");
                Application.Current.Resources.Add("SmsProvider", value);
            }
        }
        /// <summary>
        /// A stored value must read as "True" or "False", ignoring case. Any other text, such as
        /// "1", makes Convert.ToBoolean throw.
        /// </summary>
        public static bool IsAdmin
        {
            get
            {
                if (Application.Current.Resources.Contains("IsAdmin"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("IsAdmin")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["IsAdmin"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsAdmin"))
                    Application.Current.Resources.Remove("IsAdmin");
                Application.Current.Resources.Add("IsAdmin", value);
            }
        }

        public static bool AutoBillToBill
        {
            get
            {
                // Reads like IsAdmin: a present key is parsed as "True" or "False" text through
                // Convert.ToBoolean, and an absent key gives false.
                if (Application.Current.Resources.Contains("AutoBillToBill"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("AutoBillToBill")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["AutoBillToBill"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AutoBillToBill"))
                    Application.Current.Resources.Remove("AutoBillToBill");
                Application.Current.Resources.Add("AutoBillToBill", value);
            }
        }

        public static bool IsDemoUser
        {
            get
            {
                // A third demo flag with its own key, separate from IsDemo and IsDemoClient,
                // falling back to false.
                if (Application.Current.Resources.Contains("IsDemoUser"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("IsDemoUser")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["IsDemoUser"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsDemoUser"))
                    Application.Current.Resources.Remove("IsDemoUser");
                Application.Current.Resources.Add("IsDemoUser", value);
            }
        }

        public static bool DispNetQty
        {
            get
            {
                if (Application.Current.Resources.Contains("DispNetQty"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("DispNetQty")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["DispNetQty"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("DispNetQty"))
                    Application.Current.Resources.Remove("DispNetQty");
                Application.Current.Resources.Add("DispNetQty", value);
            }
        }

        public static string DefaultBID
        {
            get
            {
                if (Application.Current.Resources.Contains("DefaultBID"))
                    return Application.Current.Resources["DefaultBID"].ToString();
                else
                    return BID;
            }
            set
            {
                if (Application.Current.Resources.Contains("DefaultBID"))
                    Application.Current.Resources.Remove("DefaultBID");
                Application.Current.Resources.Add("DefaultBID", value);
            }
        }

        public static string TotalBID
        {
            get
            {
                // TotalBID falls back to the same single BID as CurrentBID, DefaultBID and
                // FirstBID. With only BID stored, all four of these getters return that one id.
                if (Application.Current.Resources.Contains("TotalBID"))
                    return Application.Current.Resources["TotalBID"].ToString();
                else
                    return BID;
            }
            set
            {
                if (Application.Current.Resources.Contains("TotalBID"))
                    Application.Current.Resources.Remove("TotalBID");
                Application.Current.Resources.Add("TotalBID", value);
            }
        }

        /// <summary>
        /// Defaults to 2 when missing, and int.Parse throws on non-numeric text.
        /// </summary>
        public static int BranchCount
        {
            get
            {
                if (Application.Current.Resources.Contains("BranchCount"))
                    return int.Parse(Application.Current.Resources["BranchCount"].ToString());
                else
                    return 2;
            }
            set
            {
                if (Application.Current.Resources.Contains("BranchCount"))
                    Application.Current.Resources.Remove("BranchCount");
                Application.Current.Resources.Add("BranchCount", value);
            }
        }

        public static string FirstBID
        {
            get
            {
                if (Application.Current.Resources.Contains("FirstBID"))
                    return Application.Current.Resources["FirstBID"].ToString();
                else
                    return BID;
            }
            set
            {
                if (Application.Current.Resources.Contains("FirstBID"))
                    Application.Current.Resources.Remove("FirstBID");
                Application.Current.Resources.Add("FirstBID", value);
            }
        }

        public static int CenterId
        {
            get
            {
                // CenterId and BranchCenterId parse with int.Parse and fall back to 0. Example:
                // "5" gives 5, while "5a" throws a FormatException.
                if (Application.Current.Resources.Contains("CenterId"))
                    return int.Parse(Application.Current.Resources["CenterId"].ToString());
                else
                    return 0;
            }
            set
            {
                if (Application.Current.Resources.Contains("CenterId"))
                    Application.Current.Resources.Remove("CenterId");
                Application.Current.Resources.Add("CenterId", value);
            }
        }

        public static int BranchCenterId
        {
            get
            {
                if (Application.Current.Resources.Contains("BranchCenterId"))
                    return int.Parse(Application.Current.Resources["BranchCenterId"].ToString());
                else
                    return 0;
            }
            set
            {
                if (Application.Current.Resources.Contains("BranchCenterId"))
                    Application.Current.Resources.Remove("BranchCenterId");
                Application.Current.Resources.Add("BranchCenterId", value);
            }
        }


        public static int cityid
        {
            get
            {
                // cityid and city are separate keys. Setting one does not update the other.
                if (Application.Current.Resources.Contains("cityid"))
                    return int.Parse(Application.Current.Resources["cityid"].ToString());
                else
                    return 0;
            }
            set
            {
                if (Application.Current.Resources.Contains("cityid"))
                    Application.Current.Resources.Remove("cityid");
                Application.Current.Resources.Add("cityid", value);
            }
        }

        public static string city
        {
            get
            {
                if (Application.Current.Resources.Contains("city"))
                    return Application.Current.Resources["city"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("city"))
                    Application.Current.Resources.Remove("city");
                Application.Current.Resources.Add("city", value);
            }
        }

        public static int SelfAccountId
        {
            get
            {
                // SelfAccountId and ProfitAccountId read 0 when absent, the same as a stored 0, so
                // these getters cannot tell the two apart.
                if (Application.Current.Resources.Contains("SelfAccountId"))
                    return int.Parse(Application.Current.Resources["SelfAccountId"].ToString());
                else
                    return 0;
            }
            set
            {
                if (Application.Current.Resources.Contains("SelfAccountId"))
                    Application.Current.Resources.Remove("SelfAccountId");
                Application.Current.Resources.Add("SelfAccountId", value);
            }
        }

        public static int ProfitAccountId
        {
            get
            {
                if (Application.Current.Resources.Contains("ProfitAccountId"))
                    return int.Parse(Application.Current.Resources["ProfitAccountId"].ToString());
                else
                    return 0;
            }
            set
            {
                if (Application.Current.Resources.Contains("ProfitAccountId"))
                    Application.Current.Resources.Remove("ProfitAccountId");
                Application.Current.Resources.Add("ProfitAccountId", value);
            }
        }

        /// <summary>
        /// Assigning null only removes the entry, so the getter then returns null. The same holds
        /// for UFOSetup, stored under "UFO", and for EmailSetup.
        /// </summary>
        public static object ReportSetup
        {
            get
            {
                if (Application.Current.Resources.Contains("ReportSetup"))
                    return Application.Current.Resources["ReportSetup"];
                else
                    return null;
            }
            set
            {
                if (Application.Current.Resources.Contains("ReportSetup"))
                    Application.Current.Resources.Remove("ReportSetup");

                if (value != null)
                    Application.Current.Resources.Add("ReportSetup", value);
            }
        }

        public static object UFOSetup
        {
            get
            {
                if (Application.Current.Resources.Contains("UFO"))
                    return Application.Current.Resources["UFO"];
                else
                    return null;
            }
            set
            {
                if (Application.Current.Resources.Contains("UFO"))
                    Application.Current.Resources.Remove("UFO");

                if (value != null)
                    Application.Current.Resources.Add("UFO", value);
            }
        }

        public static object EmailSetup
        {
            get
            {
                if (Application.Current.Resources.Contains("EmailSetup"))
                    return Application.Current.Resources["EmailSetup"];
                else
                    return null;
            }
            set
            {
                if (Application.Current.Resources.Contains("EmailSetup"))
                    Application.Current.Resources.Remove("EmailSetup");

                if (value != null)
                    Application.Current.Resources.Add("EmailSetup", value);
            }
        }

        /// <summary>
        /// Read-only. Returns "COMMAN" when missing.
        /// </summary>
        public static string CompanyType
        {
            get
            {
                if (Application.Current.Resources.Contains("CompanyType"))
                    return Application.Current.Resources["CompanyType"].ToString();
                else
                    return "COMMAN";
            }
        }

        /// <summary>
        /// Read-only base branch id, "0" when missing. Other BID getters fall back to it.
        /// </summary>
        public static string BID
        {
            get
            {
                if (Application.Current.Resources.Contains("BID"))
                    return Application.Current.Resources["BID"].ToString();
                else
                    return "0";
            }
        }

        /// <summary>
        /// Falls back to FID, then to "0".
        /// </summary>
        public static string CurrentFID
        {
            get
            {
                // Example: CurrentFID absent and FID stored as "2" gives "2". Both absent gives
                // "0". CurrentFID stored as "5" gives "5" whatever FID holds.
                if (Application.Current.Resources.Contains("CurrentFID"))
                    return Application.Current.Resources["CurrentFID"].ToString();
                else
                    return FID;
            }
            set
            {
                if (Application.Current.Resources.Contains("CurrentFID"))
                    Application.Current.Resources.Remove("CurrentFID");
                Application.Current.Resources.Add("CurrentFID", value);
            }
        }

        public static string FID
        {
            get
            {
                // Neither FID nor BID has a setter, so both can only be written straight into the
                // dictionary under those keys. The CurrentFID and CurrentBID setters never change
                // them.
                if (Application.Current.Resources.Contains("FID"))
                    return Application.Current.Resources["FID"].ToString();
                else
                    return "0";
            }
        }
        /// <summary>
        /// Returns the text "Not Found" when missing, not an empty string.
        /// </summary>
        public static string BranchName
        {
            get
            {
                if (Application.Current.Resources.Contains("BranchName"))
                    return Application.Current.Resources["BranchName"].ToString();
                else
                    return "Not Found";
            }
            set
            {
                if (Application.Current.Resources.Contains("BranchName"))
                    Application.Current.Resources.Remove("BranchName");
                Application.Current.Resources.Add("BranchName", value);
            }
        }

        public static string BackUpPath
        {
            get
            {
                // BackUpPath and SecondBackupPath fall back to "". AutoBackUp and SecondBackup are
                // separate flags, so a path can be stored while its flag stays false.
                if (Application.Current.Resources.Contains("BackUpPath"))
                    return Application.Current.Resources["BackUpPath"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("BackUpPath"))
                    Application.Current.Resources.Remove("BackUpPath");
                Application.Current.Resources.Add("BackUpPath", value);
            }
        }

        public static bool AutoBackUp
        {
            get
            {
                if (Application.Current.Resources.Contains("AutoBackUp"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("AutoBackUp")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["AutoBackUp"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AutoBackUp"))
                    Application.Current.Resources.Remove("AutoBackUp");
                Application.Current.Resources.Add("AutoBackUp", value);
            }
        }

        public static bool SecondBackup
        {
            get
            {
                if (Application.Current.Resources.Contains("SecondBackup"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("SecondBackup")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["SecondBackup"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("SecondBackup"))
                    Application.Current.Resources.Remove("SecondBackup");
                Application.Current.Resources.Add("SecondBackup", value);
            }
        }

        public static string SecondBackupPath
        {
            get
            {
                if (Application.Current.Resources.Contains("SecondBackupPath"))
                    return Application.Current.Resources["SecondBackupPath"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("SecondBackupPath"))
                    Application.Current.Resources.Remove("SecondBackupPath");
                Application.Current.Resources.Add("SecondBackupPath", value);
            }
        }

        public static string TABLE_CATALOG
        {
            get
            {
                // Returns "" when absent. The key is the property name exactly, underscore and
                // capitals included.
                if (Application.Current.Resources.Contains("TABLE_CATALOG"))
                    return Application.Current.Resources["TABLE_CATALOG"].ToString();
                else
                    return "";
            }
            set
            {
                if (Application.Current.Resources.Contains("TABLE_CATALOG"))
                    Application.Current.Resources.Remove("TABLE_CATALOG");
                Application.Current.Resources.Add("TABLE_CATALOG", value);
            }
        }

        public static bool TDSReq
        {
            get
            {
                if (Application.Current.Resources.Contains("TDSReq"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("TDSReq")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["TDSReq"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("TDSReq"))
                    Application.Current.Resources.Remove("TDSReq");
                Application.Current.Resources.Add("TDSReq", value);
            }
        }

        public static bool AutoTDS
        {
            get
            {
                // AutoTDS and TDSReq are independent keys. Storing true in AutoTDS does not make
                // TDSReq read true.
                if (Application.Current.Resources.Contains("AutoTDS"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("AutoTDS")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["AutoTDS"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AutoTDS"))
                    Application.Current.Resources.Remove("AutoTDS");
                Application.Current.Resources.Add("AutoTDS", value);
            }
        }

        public static bool AutoBrokerage
        {
            get
            {
                // AutoBrokerage reads its own key, separate from IsBrokerageOn further up. Each
                // falls back to false.
                if (Application.Current.Resources.Contains("AutoBrokerage"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("AutoBrokerage")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["AutoBrokerage"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("AutoBrokerage"))
                    Application.Current.Resources.Remove("AutoBrokerage");
                Application.Current.Resources.Add("AutoBrokerage", value);
            }
        }

        /// <summary>
        /// Read-only. UID falls back to an empty string, while RID falls back to "0".
        /// </summary>
        public static string UID
        {
            get
            {
                if (Application.Current.Resources.Contains("UID"))
                    return Application.Current.Resources["UID"].ToString();
                else
                    return "";
            }
        }
        public static string RID
        {
            get
            {
                if (Application.Current.Resources.Contains("RID"))
                    return Application.Current.Resources["RID"].ToString();
                else
                    return "0";
            }
        }

        public static bool OnlyTrans
        {
            get
            {
                if (Application.Current.Resources.Contains("OnlyTrans"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("OnlyTrans")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["OnlyTrans"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("OnlyTrans"))
                    Application.Current.Resources.Remove("OnlyTrans");
                Application.Current.Resources.Add("OnlyTrans", value);
            }
        }

        public static bool LoginReq
        {
            get
            {
                if (Application.Current.Resources.Contains("LoginReq"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("LoginReq")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["LoginReq"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("LoginReq"))
                    Application.Current.Resources.Remove("LoginReq");
                Application.Current.Resources.Add("LoginReq", value);
            }
        }

        /// <summary>
        /// Stored under the key "IsContactInReminder".
        /// </summary>
        public static bool IsContactRequiredInContact
        {
            get
            {
                if (Application.Current.Resources.Contains("IsContactInReminder"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("IsContactInReminder")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["IsContactInReminder"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsContactInReminder"))
                    Application.Current.Resources.Remove("IsContactInReminder");
                Application.Current.Resources.Add("IsContactInReminder", value);
            }
        }

        public static bool BranchWiseAcc
        {
            get
            {
                if (Application.Current.Resources.Contains("BranchWiseAcc"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("BranchWiseAcc")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["BranchWiseAcc"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("BranchWiseAcc"))
                    Application.Current.Resources.Remove("BranchWiseAcc");
                Application.Current.Resources.Add("BranchWiseAcc", value);
            }
        }

        /// <summary>
        /// Read-only, stored under the lowercase key "username". Returns "UnKnown" when missing.
        /// </summary>
        public static string UserName
        {
            get
            {
                if (Application.Current.Resources.Contains("username"))
                    return Application.Current.Resources["username"].ToString();
                else
                    return "UnKnown";
            }
        }

        public static string AmountFormula
        {
            get
            {
                if (Application.Current.Resources.Contains("AmountFormula"))
                    return Application.Current.Resources["AmountFormula"].ToString();
                else
                    return "None";
            }
            set
            {
                if (Application.Current.Resources.Contains("AmountFormula"))
                    Application.Current.Resources.Remove("AmountFormula");
                Application.Current.Resources.Add("AmountFormula", value);
            }
        }

        /// <summary>
        /// Defaults to "Kg". Unlike QtyName, an empty stored value is returned as is.
        /// </summary>
        public static string QtyName2
        {
            get
            {
                if (Application.Current.Resources.Contains("QtyName2"))
                    return Application.Current.Resources["QtyName2"].ToString();
                else
                    return "Kg";
            }
            set
            {
                if (Application.Current.Resources.Contains("QtyName2"))
                    Application.Current.Resources.Remove("QtyName2");
                Application.Current.Resources.Add("QtyName2", value);
            }
        }

        public static bool ManualTrip
        {
            get
            {
                if (Application.Current.Resources.Contains("ManualTrip"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("ManualTrip")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["ManualTrip"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("ManualTrip"))
                    Application.Current.Resources.Remove("ManualTrip");
                Application.Current.Resources.Add("ManualTrip", value);
            }
        }

        public static bool BatchWise
        {
            get
            {
                if (Application.Current.Resources.Contains("BatchWise"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("BatchWise")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["BatchWise"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("BatchWise"))
                    Application.Current.Resources.Remove("BatchWise");
                Application.Current.Resources.Add("BatchWise", value);
            }
        }

        public static bool SrNoReq
        {
            get
            {
                if (Application.Current.Resources.Contains("SrNoReq"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("SrNoReq")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["SrNoReq"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("SrNoReq"))
                    Application.Current.Resources.Remove("SrNoReq");
                Application.Current.Resources.Add("SrNoReq", value);
            }
        }
        public static bool Qty2Req
        {
            get
            {
                // Qty2Req is read apart from QtyName2. The label falls back to "Kg" whether or not
                // this flag is on.
                if (Application.Current.Resources.Contains("Qty2Req"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("Qty2Req")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["Qty2Req"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("Qty2Req"))
                    Application.Current.Resources.Remove("Qty2Req");
                Application.Current.Resources.Add("Qty2Req", value);
            }
        }

        public static bool IsOwner
        {
            get
            {
                if (Application.Current.Resources.Contains("IsOwner"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("IsOwner")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["IsOwner"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsOwner"))
                    Application.Current.Resources.Remove("IsOwner");
                Application.Current.Resources.Add("IsOwner", value);
            }
        }

        public static bool IsPlan
        {
            get
            {
                if (Application.Current.Resources.Contains("IsPlan"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("IsPlan")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["IsPlan"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsPlan"))
                    Application.Current.Resources.Remove("IsPlan");
                Application.Current.Resources.Add("IsPlan", value);
            }
        }

        /// <summary>
        /// The reminder switches from here to IsDuePayment default to true. Their day offsets
        /// default to 1.
        /// </summary>
        public static bool IsBirthDay
        {
            get
            {
                if (Application.Current.Resources.Contains("IsBirthDay"))
                    return Convert.ToBoolean(Application.Current.Resources["IsBirthDay"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsBirthDay"))
                    Application.Current.Resources.Remove("IsBirthDay");
                Application.Current.Resources.Add("IsBirthDay", value);
            }
        }

        public static bool DashboardInStartUp
        {
            get
            {
                if (Application.Current.Resources.Contains("DashboardInStartUp"))
                    return Convert.ToBoolean(Application.Current.Resources["DashboardInStartUp"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("DashboardInStartUp"))
                    Application.Current.Resources.Remove("DashboardInStartUp");
                Application.Current.Resources.Add("DashboardInStartUp", value);
            }
        }

        public static bool IsAnniversary
        {
            get
            {
                if (Application.Current.Resources.Contains("IsAnniversary"))
                    return Convert.ToBoolean(Application.Current.Resources["IsAnniversary"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsAnniversary"))
                    Application.Current.Resources.Remove("IsAnniversary");
                Application.Current.Resources.Add("IsAnniversary", value);
            }
        }

        public static bool IsToDo
        {
            get
            {
                if (Application.Current.Resources.Contains("IsToDo"))
                    return Convert.ToBoolean(Application.Current.Resources["IsToDo"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsToDo"))
                    Application.Current.Resources.Remove("IsToDo");
                Application.Current.Resources.Add("IsToDo", value);
            }
        }

        public static bool IsTourPlan
        {
            get
            {
                if (Application.Current.Resources.Contains("IsTourPlan"))
                    return Convert.ToBoolean(Application.Current.Resources["IsTourPlan"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsTourPlan"))
                    Application.Current.Resources.Remove("IsTourPlan");
                Application.Current.Resources.Add("IsTourPlan", value);
            }
        }

        public static bool IsDuePayment
        {
            get
            {
                if (Application.Current.Resources.Contains("IsDuePayment"))
                    return Convert.ToBoolean(Application.Current.Resources["IsDuePayment"].ToString());
                else
                    return true;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsDuePayment"))
                    Application.Current.Resources.Remove("IsDuePayment");
                Application.Current.Resources.Add("IsDuePayment", value);
            }
        }

        /// <summary>
        /// Read-only, and 0 when missing.
        /// </summary>
        public static int RemId
        {
            get
            {
                if (Application.Current.Resources.Contains("RemId"))
                    return int.Parse(Application.Current.Resources["RemId"].ToString());
                else
                    return 0;
            }
        }

        public static int BirthDayBefore
        {
            get
            {
                // Example: BirthDayBefore = 3 stores the int 3, which ToString and int.Parse
                // return as 3. With nothing stored the offset is 1. No range check is applied, so
                // a negative value is returned as is.
                if (Application.Current.Resources.Contains("BirthDayBefore"))
                    return int.Parse(Application.Current.Resources["BirthDayBefore"].ToString());
                else
                    return 1;
            }
            set
            {
                if (Application.Current.Resources.Contains("BirthDayBefore"))
                    Application.Current.Resources.Remove("BirthDayBefore");
                Application.Current.Resources.Add("BirthDayBefore", value);
            }
        }

        public static int ToDoBefore
        {
            get
            {
                if (Application.Current.Resources.Contains("ToDo"))
                    return int.Parse(Application.Current.Resources["ToDo"].ToString());
                else
                    return 1;
            }
            set
            {
                if (Application.Current.Resources.Contains("ToDo"))
                    Application.Current.Resources.Remove("ToDo");
                Application.Current.Resources.Add("ToDo", value);
            }
        }

        public static int AnniversaryBefore
        {
            get
            {
                if (Application.Current.Resources.Contains("AnniversaryBefore"))
                    return int.Parse(Application.Current.Resources["AnniversaryBefore"].ToString());
                else
                    return 1;
            }
            set
            {
                if (Application.Current.Resources.Contains("AnniversaryBefore"))
                    Application.Current.Resources.Remove("AnniversaryBefore");
                Application.Current.Resources.Add("AnniversaryBefore", value);
            }
        }

        public static int TourPlanBefore
        {
            get
            {
                if (Application.Current.Resources.Contains("TourPlanBefore"))
                    return int.Parse(Application.Current.Resources["TourPlanBefore"].ToString());
                else
                    return 1;
            }
            set
            {
                if (Application.Current.Resources.Contains("TourPlanBefore"))
                    Application.Current.Resources.Remove("TourPlanBefore");
                Application.Current.Resources.Add("TourPlanBefore", value);
            }
        }

        public static int DuePaymentBefore
        {
            get
            {
                if (Application.Current.Resources.Contains("DuePaymentBefore"))
                    return int.Parse(Application.Current.Resources["DuePaymentBefore"].ToString());
                else
                    return 1;
            }
            set
            {
                if (Application.Current.Resources.Contains("DuePaymentBefore"))
                    Application.Current.Resources.Remove("DuePaymentBefore");
                Application.Current.Resources.Add("DuePaymentBefore", value);
            }
        }

        public static int DuePaymentAfter
        {
            get
            {
                // DuePaymentBefore and DuePaymentAfter are separate keys, each 1 when absent.
                // Setting one leaves the other at its own value.
                if (Application.Current.Resources.Contains("DuePaymentAfter"))
                    return int.Parse(Application.Current.Resources["DuePaymentAfter"].ToString());
                else
                    return 1;
            }
            set
            {
                if (Application.Current.Resources.Contains("DuePaymentAfter"))
                    Application.Current.Resources.Remove("DuePaymentAfter");
                Application.Current.Resources.Add("DuePaymentAfter", value);
            }
        }

        /// <summary>
        /// The visitor members read the "Current..." keys and return "Desktop" when a key is
        /// missing.
        /// </summary>
        public static string VIP
        {
            get
            {
                if (Application.Current.Resources.Contains("CurrentIp"))
                    return Application.Current.Resources["CurrentIp"].ToString();
                else
                    return "Desktop";
            }
        }
        public static string VCity
        {
            get
            {
                if (Application.Current.Resources.Contains("CurrentCity"))
                    return Application.Current.Resources["CurrentCity"].ToString();
                else
                    return "Desktop";
            }
        }
        public static string VState
        {
            get
            {
                if (Application.Current.Resources.Contains("CurrentState"))
                    return Application.Current.Resources["CurrentState"].ToString();
                else
                    return "Desktop";
            }
        }
        public static string VCountry
        {
            get
            {
                if (Application.Current.Resources.Contains("CurrentCountry"))
                    return Application.Current.Resources["CurrentCountry"].ToString();
                else
                    return "Desktop";
            }
        }
        public static string VBrowser
        {
            get
            {
                if (Application.Current.Resources.Contains("CurrentBrowser"))
                    return Application.Current.Resources["CurrentBrowser"].ToString();
                else
                    return "Desktop";
            }
        }
        public static string VOs
        {
            get
            {
                if (Application.Current.Resources.Contains("CurrentOs"))
                    return Application.Current.Resources["CurrentOs"].ToString();
                else
                    return "Desktop";
            }
        }

        /// <summary>
        /// Read-only. Returns "samplesoft" when missing.
        /// </summary>
        public static string SiteOwner
        {
            get
            {
                if (Application.Current.Resources.Contains("SiteOwner"))
                    return Application.Current.Resources["SiteOwner"].ToString();
                else
                    return "samplesoft";
            }
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public static string WebPath
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Stored under the key "IsEstimate".
        /// </summary>
        public static bool EstimateReq
        {
            get
            {
                if (Application.Current.Resources.Contains("IsEstimate"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("IsEstimate")).Trim() == "")
                        return false;
                    else
                        return Convert.ToBoolean(Application.Current.Resources["IsEstimate"].ToString());
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("IsEstimate"))
                    Application.Current.Resources.Remove("IsEstimate");
                Application.Current.Resources.Add("IsEstimate", value);
            }
        }

        public static bool BranchAsCompany
        {
            get
            {
                if (Application.Current.Resources.Contains("BranchAsCompany"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("BranchAsCompany")).Trim() == "")
                        return false;
                    else
                    {
                        // "1" and "0" are handled before Convert.ToBoolean, which throws on them.
                        // Values stored as numeric text still read correctly. The same handling is
                        // used in ProductImgReq, FullLoadEffectReq and MemoEffectReq.
                        if (Application.Current.Resources["BranchAsCompany"].ToString() == "1")
                            return true;
                        else if (Application.Current.Resources["BranchAsCompany"].ToString() == "0")
                            return false;
                        else
                            return Convert.ToBoolean(Application.Current.Resources["BranchAsCompany"].ToString());
                    }
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("BranchAsCompany"))
                    Application.Current.Resources.Remove("BranchAsCompany");
                // The setter stores a bool, which prints as "True" or "False", so the "1" and "0"
                // branches only match values written straight into the dictionary, such as the
                // integer 1 or the text "0".
                Application.Current.Resources.Add("BranchAsCompany", value);
            }
        }

        public static bool ProductImgReq
        {
            get
            {
                if (Application.Current.Resources.Contains("ProductImgReq"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("ProductImgReq")).Trim() == "")
                        return false;
                    else
                    {
                        // Example: "1" gives true and "0" gives false without any parsing. "TRUE"
                        // gives true through Convert.ToBoolean. "2" throws a FormatException
                        // because it is neither one of the two digits nor boolean text.
                        if (Application.Current.Resources["ProductImgReq"].ToString() == "1")
                            return true;
                        else if (Application.Current.Resources["ProductImgReq"].ToString() == "0")
                            return false;
                        else
                            return Convert.ToBoolean(Application.Current.Resources["ProductImgReq"].ToString());
                    }
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("ProductImgReq"))
                    Application.Current.Resources.Remove("ProductImgReq");
                Application.Current.Resources.Add("ProductImgReq", value);
            }
        }

        public static bool FullLoadEffectReq
        {
            get
            {
                if (Application.Current.Resources.Contains("FullLoadEffectReq"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("FullLoadEffectReq")).Trim() == "")
                        return false;
                    else
                    {
                        // The digit checks are exact text matches, so " 1" with a leading space
                        // skips both of them and reaches Convert.ToBoolean, which trims it to "1"
                        // and then throws.
                        if (Application.Current.Resources["FullLoadEffectReq"].ToString() == "1")
                            return true;
                        else if (Application.Current.Resources["FullLoadEffectReq"].ToString() == "0")
                            return false;
                        else
                            return Convert.ToBoolean(Application.Current.Resources["FullLoadEffectReq"].ToString());
                    }
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("FullLoadEffectReq"))
                    Application.Current.Resources.Remove("FullLoadEffectReq");
                Application.Current.Resources.Add("FullLoadEffectReq", value);
            }
        }

        public static bool MemoEffectReq
        {
            get
            {
                if (Application.Current.Resources.Contains("MemoEffectReq"))
                {
                    if (Convert.ToString(Application.Current.Resources.Contains("MemoEffectReq")).Trim() == "")
                        return false;
                    else
                    {
                        // A stored integer 0 prints "0" and returns false at the second check,
                        // without reaching Convert.ToBoolean.
                        if (Application.Current.Resources["MemoEffectReq"].ToString() == "1")
                            return true;
                        else if (Application.Current.Resources["MemoEffectReq"].ToString() == "0")
                            return false;
                        else
                            return Convert.ToBoolean(Application.Current.Resources["MemoEffectReq"].ToString());
                    }
                }
                else
                    return false;
            }
            set
            {
                if (Application.Current.Resources.Contains("MemoEffectReq"))
                    Application.Current.Resources.Remove("MemoEffectReq");
                Application.Current.Resources.Add("MemoEffectReq", value);
            }
        }
    }
}
