/*
 * Static helpers that read and write per-user settings under the current-user registry hive.
 * GetValueString and SetValue each create a short-lived OBRAVORegistryHelper for a path and value
 * name and hand the work to it. The nested Registry and RegistryKey types wrap the Microsoft.Win32
 * registry API with the same call shapes, so the helper can use them in its place.
 */
using System;
using Microsoft.Win32;

namespace OCalcLE_ServerControl
{
    public static class OBRAVORegistry
    {
        /// <summary>
        /// Re-exposes the helper's base path so both classes share one root.
        /// </summary>
        public static readonly string cRegistryBase = OBRAVORegistryHelper.cRegistryBase;

        public static string GetValueString(string pPath, string pKey, string pDefaultValue)
        {
            using (OBRAVORegistryHelper lHelper = new OBRAVORegistryHelper(pPath, pKey))
            {
                return lHelper.GetValueString(pDefaultValue);
            }
        }

        public static void SetValue(string pPath, string pKey, object pValue)
        {
            using (OBRAVORegistryHelper lHelper = new OBRAVORegistryHelper(pPath, pKey))
            {
                lHelper.SetValue(pValue);
            }
        }

        public static class Registry
        {
            public static class CurrentUser
            {
                public static RegistryKey OpenSubKey(string pName)
                {
                    RegistryKey lReturnKey = new RegistryKey();

                    lReturnKey.cKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pName);
                    // The platform returns null for a missing key. The wrapper then returns null
                    // too, rather than an object with an empty cKey, so callers can test for null.
                    if (lReturnKey.cKey == null) return null;

                    return lReturnKey;
                }

                /// <summary>
                /// With pWritable true, the key is opened for writing; the one-argument overload
                /// opens it read-only.
                /// </summary>
                public static RegistryKey OpenSubKey(string pName, bool pWritable)
                {
                    RegistryKey lReturnKey = new RegistryKey();

                    lReturnKey.cKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pName, pWritable);
                    if (lReturnKey.cKey == null) return null;

                    return lReturnKey;
                }

                /// <summary>
                /// Opens the key writable if it exists and creates it otherwise.
                /// </summary>
                public static RegistryKey CreateSubKey(string pName)
                {
                    RegistryKey lReturnKey = new RegistryKey();

                    lReturnKey.cKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(pName);
                    if (lReturnKey.cKey == null) return null;

                    return lReturnKey;
                }
            }
        }

        public class RegistryKey : IDisposable
        {
            /// <summary>
            /// The wrapped platform key; every member below forwards to it and assumes it is
            /// non-null.
            /// </summary>
            public Microsoft.Win32.RegistryKey cKey;

            /// <summary>
            /// Dispose only clears this reference; Close is the member that calls Close on the
            /// wrapped key.
            /// </summary>
            public void Dispose()
            {
                cKey = null;
            }

            public void SetValue(string pKey, object pValue)
            {
                cKey.SetValue(pKey, pValue);
            }

            /// <summary>
            /// Writes only when the kind is DWord, this enum's single member; any other value of
            /// the enum type writes nothing.
            /// </summary>
            public void SetValue(string pKey, object pValue, RegistryValueKind pType)
            {
                if (pType == RegistryValueKind.DWord)
                {
                    cKey.SetValue(pKey, pValue, Microsoft.Win32.RegistryValueKind.DWord);
                }
            }

            public object GetValue(string pKey)
            {
                return cKey.GetValue(pKey);
            }

            public object GetValue(string pKey, object pDefaultValue)
            {
                return cKey.GetValue(pKey, pDefaultValue);
            }

            public RegistryKey CreateSubKey(string pName)
            {
                RegistryKey lReturnKey = new RegistryKey();

                lReturnKey.cKey = cKey.CreateSubKey(pName);
                if (lReturnKey.cKey == null) return null;

                return lReturnKey;
            }

            public void Close()
            {
                cKey.Close();
            }

            public void DeleteValue(string pKey, bool pThrowOnMissingValue)
            {
                cKey.DeleteValue(pKey, pThrowOnMissingValue);
            }

            public enum RegistryValueKind
            {
                DWord = 0,
            }
        }
    }
}
