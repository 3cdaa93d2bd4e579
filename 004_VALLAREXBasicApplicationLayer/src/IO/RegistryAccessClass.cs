using System;
using Microsoft.Win32;

namespace VALLAREX.BasicApplicationLayer.IO
{
    /// <summary>
    /// Reads and writes the application's values under HKEY_CURRENT_USER\Software\&lt;application name&gt;.
    /// </summary>
    public class RegistryAccessClass
    {
        #region Fields

        private readonly string strApplicationName;

        #endregion

        #region Constructor

        /// <summary>
        /// The application name is the key below HKEY_CURRENT_USER\Software that holds all sections.
        /// </summary>
        public RegistryAccessClass(string applicationName)
        {
            this.strApplicationName = applicationName;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the string value valueName under Software\&lt;application name&gt;\section, creating
        /// the keys when missing. Returns false when the registry refuses the write.
        /// </summary>
        public bool SetRegistrySValue(string value, string valueName, string section)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + this.strApplicationName + @"\" + section))
                {
                    key.SetValue(valueName, value, RegistryValueKind.String);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
