/*
 * Exposes connection settings stored in the current WPF application's resource dictionary,
 * returning false or an empty string when a key is missing.
 */
using System;
using System.Windows;
namespace TalmeRix.Receiver
{
    public static class Resource
    {
        /// <summary>
        /// Read by the ADO constructor to choose between the web service and local access.
        /// </summary>
        public static bool IsOnlineServer
        {
            get
            {
                // Convert.ToBoolean accepts a stored bool or a string such as "True", so either
                // form reads as true.
                if (Application.Current.Resources.Contains("IsOnlineServer"))
                    return Convert.ToBoolean(Application.Current.Resources["IsOnlineServer"]);
                else
                    return false;
            }
            set
            {
                // Removing any existing entry first means the Add below never meets the key
                // already present.
                if (Application.Current.Resources.Contains("IsOnlineServer"))
                    Application.Current.Resources.Remove("IsOnlineServer");
                Application.Current.Resources.Add("IsOnlineServer", value);
            }
        }
        public static string FullDataCenter
        {
            get
            {
                if (Application.Current.Resources.Contains("FullDataCenter"))
                    return Application.Current.Resources["FullDataCenter"].ToString();
                else
                    return "";
            }
        }
        public static string ServerPinCode
        {
            get
            {
                if (Application.Current.Resources.Contains("ServerPinCode"))
                    return Application.Current.Resources["ServerPinCode"].ToString();
                else
                    return "";
            }
        }
        /// <summary>
        /// Passed to every web-service call ADO makes; a missing key yields an empty string.
        /// </summary>
        public static string ServerPassword
        {
            get
            {
                if (Application.Current.Resources.Contains("ServerPassword"))
                    return Application.Current.Resources["ServerPassword"].ToString();
                else
                    return "";
            }
        }
    }
}
