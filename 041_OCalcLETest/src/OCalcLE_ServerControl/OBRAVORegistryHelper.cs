/*
 * Reads and writes one named value under Software\OBRAVO\ plus a caller-given path in the
 * current-user hive. GetValue returns the stored value or, when the key or value is missing,
 * writes the default there and returns it. GetValueString and SetValue swallow every exception, so
 * registry failures never reach callers. Callers use it through OBRAVORegistry.
 */
using System;

namespace OCalcLE_ServerControl
{
    public class OBRAVORegistryHelper : IDisposable
    {
        /// <summary>
        /// Prefix joined directly to cPath, so cPath should not start with a backslash.
        /// </summary>
        public static readonly string cRegistryBase = @"Software\OBRAVO\";
        string cPath;
        string cKey;

        public OBRAVORegistryHelper(string pPath, string pKey)
        {
            cPath = pPath;
            cKey = pKey;
        }

        public string Path
        {
            get { return cPath; }
            set { cPath = value; }
        }

        public string Key
        {
            get { return cKey; }
            set { cKey = value; }
        }

        /// <summary>
        /// Only clears the fields; the helper holds no registry handle between calls.
        /// </summary>
        public void Dispose()
        {
            cPath = null;
            cKey = null;
        }

        /// <summary>
        /// Converts through ToString. If the value or the default is null, ToString throws, and the
        /// catch returns pDefaultValue, null in that case.
        /// </summary>
        public string GetValueString(string pDefaultValue)
        {
            try
            {
                return GetValue(pDefaultValue).ToString();
            }
            catch
            {
                return pDefaultValue;
            }
        }

        /// <summary>
        /// Slashes become backslashes and the path is trimmed. For example, "LoadCalcConfigPath"
        /// maps to Software\OBRAVO\LoadCalcConfigPath. A missing key or value gets the default
        /// written and returned, and any exception also returns the default.
        /// </summary>
        public object GetValue(object pDefaultValue)
        {
            try
            {
                string lPath = cRegistryBase + cPath.Replace(@"/", @"\").Trim();
                OBRAVORegistry.RegistryKey lRegSubKey = OBRAVORegistry.Registry.CurrentUser.OpenSubKey(lPath);
                string lKeyName = cKey;

                if (lRegSubKey == null)
                {
                    // Creating the key both makes it exist and gives a writable handle for storing
                    // the default.
                    lRegSubKey = OBRAVORegistry.Registry.CurrentUser.CreateSubKey(lPath);
                    lRegSubKey.SetValue(lKeyName, pDefaultValue);
                    return pDefaultValue;
                }

                object lReturn = lRegSubKey.GetValue(lKeyName);
                if (lReturn != null) return lReturn;

                // The key exists but lacks the value. The key from OpenSubKey is read-only, so
                // CreateSubKey reopens it writable before the default is stored.
                lRegSubKey = OBRAVORegistry.Registry.CurrentUser.CreateSubKey(lPath);
                lRegSubKey.SetValue(lKeyName, pDefaultValue);
                return pDefaultValue;
            }
            catch
            {
                return pDefaultValue;
            }
        }

        public void SetValue(object pValue)
        {
            try
            {
                string lPath = cRegistryBase + cPath.Replace(@"/", @"\").Trim();
                OBRAVORegistry.RegistryKey lRegSubKey = OBRAVORegistry.Registry.CurrentUser.OpenSubKey(lPath);
                string lKeyName = cKey;

                // CreateSubKey opens or creates the key writable, so the value can be set whether
                // or not the path already existed.
                lRegSubKey = OBRAVORegistry.Registry.CurrentUser.CreateSubKey(lPath);
                lRegSubKey.SetValue(lKeyName, pValue);
            }
            catch
            {
                ;
            }
        }
    }
}
