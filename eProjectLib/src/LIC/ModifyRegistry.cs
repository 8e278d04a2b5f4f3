using Microsoft.Win32;

namespace eProjectLib.LIC
{
    /// <summary>Values of the program's own key in the current user's registry, where the licence keeps a copy.</summary>
    public class ModifyRegistry
    {
        private const string SubKey = "SOFTWARE\\Concept";

        /// <summary>Null when the value is not there.</summary>
        public string Read(string KeyName)
        {
            using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(SubKey))
                return Key == null ? null : (string)Key.GetValue(KeyName);
        }

        public bool Write(string KeyName, object Value)
        {
            using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(SubKey))
                Key.SetValue(KeyName, Value);
            return true;
        }

        public bool DeleteKey(string KeyName)
        {
            using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(SubKey, true))
            {
                if (Key != null)
                    Key.DeleteValue(KeyName, false);
            }
            return true;
        }
    }
}
