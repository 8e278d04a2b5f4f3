/*
 * Appends lines to eLog.db in the current directory, or deletes that file.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows;
namespace eProjectLib
{
    public static class LogHandler
    {
        private const string LogPath = "eLog.db";
        public static void Write(string Message)
        {
            try
            {
                // Opens and closes the file on each call. Any write error is discarded, though
                // Delete can still throw.
                using (StreamWriter sw = File.AppendText(LogPath))
                {
                    sw.WriteLine(Message);
                }
            }
            catch (Exception)
            {
            }
        }
        public static void Delete()
        {
            if (File.Exists(LogPath)) File.Delete(LogPath);
        }
    }

}
