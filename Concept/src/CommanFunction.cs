/*
 * Keeps application-wide session values, such as language, school, standard, user, connection
 * strings and an admin flag, as entries in the WPF application's resource dictionary and exposes
 * them as static properties on ResourceEntity. It also provides a recursive folder search for a
 * video file. Getters return a fallback when their key is absent: usually "0", an empty string for
 * OfflineString and MSQString, and false for the admin flag. The exceptions are GUIDCMP, which
 * throws, and LanguageName, which stores "English" on first read. ResourceEntity.lstAsyAutoData is
 * a shared list that AutoDataBoxDyna reads back, either whole or by a case-insensitive BindName
 * lookup. Every property needs Application.Current to exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using alleVel;
using System.IO;
using System.Windows;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;


namespace Concept
{
    public static class CommanFunction
    {
        #region Video Path
        /// <summary>
        /// Looks in the subfolders of the start folder, not in the start folder itself, for a file
        /// whose name contains VideoPath, and returns that subfolder joined to VideoPath with "/".
        /// The start folder is FullPath when it is non-blank, otherwise the base directory plus
        /// _Path. The search is depth-first: a folder's own files are checked, then its subfolders,
        /// before the next sibling. Example: VideoPath "intro.swf" with a file at
        /// Video/Sci/intro.swf gives "&lt;base&gt;/Video/Sci/intro.swf". If nothing matches
        /// anywhere, VideoPath comes back unchanged.
        /// </summary>
        public static string GetVideoPath(string _Path, string VideoPath, string FullPath)
        {
            // The base folder is listed even when FullPath is given, so it must exist in both
            // cases; Directory.GetDirectories throws DirectoryNotFoundException for a missing
            // folder.
            List<string> folders = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory + "/" + _Path).ToList();
            if (FullPath.Trim() != "")
                folders = Directory.GetDirectories(FullPath).ToList();
            foreach (string folder in folders)
            {
                DirectoryInfo d = new DirectoryInfo(folder);
                List<FileInfo> Files = d.GetFiles().OrderByDescending(o => o.CreationTime).ToList();
                foreach (var item in Files)
                {
                    string fileNamewithExt = item.Name;
                    // Contains is a substring test, so "intro.swf" also matches "old_intro.swf".
                    // The returned path still ends in VideoPath, not in the name of the file that
                    // matched.
                    if (fileNamewithExt.Contains(VideoPath))
                    {
                        return folder + "/" + VideoPath;
                    }
                }
                // The nested search's result is carried forward in VideoPath; when nothing below
                // matched, it is the same name that went in.
                VideoPath = GetVideoPath(_Path, VideoPath, folder);
            }
            return VideoPath;
        }
        #endregion
    }
/// <summary>
/// Static facade over Application.Current.Resources. Each property reads and writes one resource
/// key, so values last as long as the application and are shared by every caller.
/// </summary>
public static class ResourceEntity
{

    /// <summary>
    /// Maps LanguageName to a RichTextBox font. Either Gujarati spelling gives GujaratiDRSUNI,
    /// "Hindi" gives HindiShree, and any other value, English included, falls back to
    /// GujaratiDRSUNI. Reading it goes through the LanguageName getter, so it can store the
    /// "English" default as a side effect.
    /// </summary>
    public static TalmeRix.RichTextBox.SelectFont CurrentLanguage
    {
        get
        {
                if ( LanguageName.In("Gujarati", "Gujrati"))
                    return TalmeRix.RichTextBox.SelectFont.GujaratiDRSUNI;
                else if (LanguageName == "Hindi")
                    return TalmeRix.RichTextBox.SelectFont.HindiShree;
                else return TalmeRix.RichTextBox.SelectFont.GujaratiDRSUNI;

        }
    }

    /// <summary>
    /// One downloader window created during the type's static initialisation and shared by every
    /// caller through this field.
    /// </summary>
    public static frmDownloader Downloader = new frmDownloader();
    /// <summary>
    /// Has no fallback: reading it before a "GUIDCMP" resource exists throws. There is no setter,
    /// so this class never creates that key.
    /// </summary>
    public static string GUIDCMP
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("GUIDCMP"))
                return (System.Windows.Application.Current).Resources["GUIDCMP"].ToString();
            else
                throw new Exception("GUIDCMP Not Set");
        }



    }

    /// <summary>
    /// When the key is absent, reading adds "English" to the resources, so a plain getter call can
    /// change application state.
    /// </summary>
    public static string LanguageName
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("LanguageName"))
                return (System.Windows.Application.Current).Resources["LanguageName"].ToString();
            else
            {
                (System.Windows.Application.Current).Resources.Add("LanguageName", "English");
                return (System.Windows.Application.Current).Resources["LanguageName"].ToString();
            }
        }

        // Remove comes before Add because ResourceDictionary.Add throws on a key that already
        // exists. Every setter in this class uses this pair to overwrite the value.
        set
        {
            if (System.Windows.Application.Current.Resources.Contains("LanguageName"))
                System.Windows.Application.Current.Resources.Remove("LanguageName");
            System.Windows.Application.Current.Resources.Add("LanguageName", value);
        }

    }
    /// <summary>
    /// The setter stores a bool. The getter turns it into text and parses it back with
    /// Convert.ToBoolean, so "True" and "False" round-trip, and an absent key reads as false.
    /// </summary>
    public static bool IsAdminLogin
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("IsAdminLogin"))
                return Convert.ToBoolean((System.Windows.Application.Current).Resources["IsAdminLogin"].ToString());
            else
                return false;
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("IsAdminLogin"))
                System.Windows.Application.Current.Resources.Remove("IsAdminLogin");
            System.Windows.Application.Current.Resources.Add("IsAdminLogin", value);
        }

    }

    /// <summary>
    /// An absent key reads as the string "0", here and in the string properties that follow, except
    /// OfflineString and MSQString, which default to empty.
    /// </summary>
    public static string SchoolId
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("SchoolId"))
                return (System.Windows.Application.Current).Resources["SchoolId"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("SchoolId"))
                System.Windows.Application.Current.Resources.Remove("SchoolId");
            System.Windows.Application.Current.Resources.Add("SchoolId", value);
        }

    }

    public static string StandardId
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("StandardId"))
                return (System.Windows.Application.Current).Resources["StandardId"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("StandardId"))
                System.Windows.Application.Current.Resources.Remove("StandardId");
            System.Windows.Application.Current.Resources.Add("StandardId", value);
        }

    }

    /// <summary>
    /// Although this holds a name, an unset value still reads as "0", not as an empty string.
    /// </summary>
    public static string StandardName
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("StandardName"))
                return (System.Windows.Application.Current).Resources["StandardName"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("StandardName"))
                System.Windows.Application.Current.Resources.Remove("StandardName");
            System.Windows.Application.Current.Resources.Add("StandardName", value);
        }

    }

    public static string DBName
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("DBName"))
                return (System.Windows.Application.Current).Resources["DBName"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("DBName"))
                System.Windows.Application.Current.Resources.Remove("DBName");
            System.Windows.Application.Current.Resources.Add("DBName", value);
        }

    }

    public static string Switch
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("Switch"))
                return (System.Windows.Application.Current).Resources["Switch"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("Switch"))
                System.Windows.Application.Current.Resources.Remove("Switch");
            System.Windows.Application.Current.Resources.Add("Switch", value);
        }

    }

    public static string SchoolCode
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("SchoolCode"))
                return (System.Windows.Application.Current).Resources["SchoolCode"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("SchoolCode"))
                System.Windows.Application.Current.Resources.Remove("SchoolCode");
            System.Windows.Application.Current.Resources.Add("SchoolCode", value);
        }

    }

    public static string UID
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("UID"))
                return (System.Windows.Application.Current).Resources["UID"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("UID"))
                System.Windows.Application.Current.Resources.Remove("UID");
            System.Windows.Application.Current.Resources.Add("UID", value);
        }

    }

    public static string SchoolName
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("SchoolName"))
                return (System.Windows.Application.Current).Resources["SchoolName"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("SchoolName"))
                System.Windows.Application.Current.Resources.Remove("SchoolName");
            System.Windows.Application.Current.Resources.Add("SchoolName", value);
        }

    }

    public static string UserName
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("UserName"))
                return (System.Windows.Application.Current).Resources["UserName"].ToStringE();
            else
                return "0";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("UserName"))
                System.Windows.Application.Current.Resources.Remove("UserName");
            System.Windows.Application.Current.Resources.Add("UserName", value);
        }

    }

    /// <summary>
    /// Defaults to an empty string rather than "0".
    /// </summary>
    public static string OfflineString
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("OfflineString"))
                return (System.Windows.Application.Current).Resources["OfflineString"].ToStringE();
            else
                return "";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("OfflineString"))
                System.Windows.Application.Current.Resources.Remove("OfflineString");
            System.Windows.Application.Current.Resources.Add("OfflineString", value);
        }

    }

    /// <summary>
    /// Stored under the resource key "ConnectionString", not under the property's own name, so any
    /// code that reads that key shares this value.
    /// </summary>
    public static string MSQString
    {

        get
        {

            if ((System.Windows.Application.Current).Resources.Contains("ConnectionString"))
                return (System.Windows.Application.Current).Resources["ConnectionString"].ToStringE();
            else
                return "";
        }

        set
        {
            if (System.Windows.Application.Current.Resources.Contains("ConnectionString"))
                System.Windows.Application.Current.Resources.Remove("ConnectionString");
            System.Windows.Application.Current.Resources.Add("ConnectionString", value);
        }

    }

    #region Download
    /// <summary>
    /// Static list that AutoDataBoxDyna reads. Entries need a BindName field for SetupOf to find
    /// them.
    /// </summary>
    public static List<Object> lstAsyAutoData = new List<Object>();
    #endregion

}

/// <summary>
/// Holds no state of its own; both methods read ResourceEntity.lstAsyAutoData, so every instance
/// sees the same data.
/// </summary>
public class AutoDataBoxDyna
{
    /// <summary>
    /// Returns the shared list itself, typed as Object, so later changes to the list show through
    /// to the caller.
    /// </summary>
    public Object GetAllRows()
    {
        return ResourceEntity.lstAsyAutoData;
    }

    /// <summary>
    /// Scans the list in order and returns the first entry whose BindName field equals BindName
    /// ignoring case; for example "Standard" matches "STANDARD". Returns null for a null list, an
    /// empty list or no match, so callers must check for null.
    /// </summary>
    public Object SetupOf(string BindName)
    {
        if (ResourceEntity.lstAsyAutoData == null)
            return null;
        else if (ResourceEntity.lstAsyAutoData.Count == 0)
            return null;
        for (int i = 0; i < ResourceEntity.lstAsyAutoData.Count; i++)
        {
            if (ResourceEntity.lstAsyAutoData[i].GetFieldValue("BindName").ToString().Equals(BindName, StringComparison.OrdinalIgnoreCase))
            {
                return ResourceEntity.lstAsyAutoData[i];
            }

        }
        return null;
    }



}
}
