/*
 * Supplies fixed settings for the license code. These are the key passed to Encrypting for every
 * stored copy, the main record's path in the system folder, and the two mirror paths, one in the
 * system folder and one in the Windows folder. It also holds the demo limits that ValidateClient
 * applies.
 */
using System;
using System.Windows;
namespace eProjectLib.LIC
{
    public class ResourceLIC
    {
        private static string UniFileName1 = "uicenat.dll";
        private static string UniFileName2 = "uiwanet.dll";
        public static string PK
        {
            get
            {
                return "LICENSE_FILE_KEY_PLACEHOLDER";
            }
        }
        public static string FullPath
        {
            get
            {
                return FilePath + FileName;

            }
        }
        private static string FileName
        {
            get
            {
                return "bascnat.tv";

            }
        }
        private static string FilePath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\";
            }
        }
        /// <summary>
        /// Number of days after IntDate at which ValidateClient stops accepting a demo record.
        /// </summary>
        public static int DemoDayLimit
        {
            get
            {
                return 7;
            }
        }
        /// <summary>
        /// Highest Counter value that ValidateClient still accepts for a demo record.
        /// </summary>
        public static int DemoCounterLimit
        {
            get
            {
                return 20;
            }
        }

        public static string UnInsFilePath1 { get { return Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\" + UniFileName1; } }
        public static string UnInsFilePath2 { get { return Environment.GetFolderPath(Environment.SpecialFolder.Windows) + "\\" + UniFileName2; } }

    }
}
