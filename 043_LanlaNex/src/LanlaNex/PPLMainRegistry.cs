using System;

namespace LanlaNex
{
    public partial class PPLMain
    {
        /// <summary>
        /// Every setting of the program lives under this key of HKEY_CURRENT_USER. 026's
        /// Viewport3DtoBitmap reads ReportBackground from the same place.
        /// </summary>
        public static readonly string cRegistryBase = @"Software\OBRAVO\";

        /// <summary>
        /// Registry access for the program and its plug-ins. It mirrors the Microsoft.Win32 names
        /// and hands every call on to them, wrapping each key so a missing key comes back as null.
        /// </summary>
        public class PPLRegistry
        {
            protected PPLRegistry() { }

            public static string GetValueString(string pPath, string pKey, string pDefaultValue)
            {
                using (PPLRegistryHelper lHelper = new PPLRegistryHelper(pPath, pKey))
                {
                    return lHelper.GetValueString(pDefaultValue);
                }
            }

            public static int GetValueInt(string pPath, string pKey, int pDefaultValue)
            {
                using (PPLRegistryHelper lHelper = new PPLRegistryHelper(pPath, pKey))
                {
                    return lHelper.GetValueInt(pDefaultValue);
                }
            }

            public static bool GetValueBool(string pPath, string pKey, bool pDefaultValue)
            {
                using (PPLRegistryHelper lHelper = new PPLRegistryHelper(pPath, pKey))
                {
                    return lHelper.GetValueBool(pDefaultValue);
                }
            }

            public static void SetValue(string pPath, string pKey, object pValue)
            {
                using (PPLRegistryHelper lHelper = new PPLRegistryHelper(pPath, pKey))
                {
                    lHelper.SetValue(pValue);
                }
            }

            public static class Registry
            {
                public static readonly Hive CurrentUser = new Hive(Microsoft.Win32.Registry.CurrentUser);
                public static readonly Hive ClassesRoot = new Hive(Microsoft.Win32.Registry.ClassesRoot);
            }

            /// <summary>
            /// One root of the registry (HKEY_CURRENT_USER, HKEY_CLASSES_ROOT).
            /// </summary>
            public class Hive
            {
                private readonly Microsoft.Win32.RegistryKey cRoot;

                public Hive(Microsoft.Win32.RegistryKey pRoot)
                {
                    cRoot = pRoot;
                }

                public RegistryKey OpenSubKey(string pName)
                {
                    return RegistryKey.Wrap(cRoot.OpenSubKey(pName));
                }

                public RegistryKey OpenSubKey(string pName, bool pWritable)
                {
                    return RegistryKey.Wrap(cRoot.OpenSubKey(pName, pWritable));
                }

                /// <summary>
                /// Opens an existing key with write access, or creates it.
                /// </summary>
                public RegistryKey CreateSubKey(string pName)
                {
                    return RegistryKey.Wrap(cRoot.CreateSubKey(pName));
                }
            }

            /// <summary>
            /// Thin wrapper over a platform key. Dispose releases the handle.
            /// </summary>
            public class RegistryKey : IDisposable
            {
                public Microsoft.Win32.RegistryKey cKey;

                internal static RegistryKey Wrap(Microsoft.Win32.RegistryKey pKey)
                {
                    if (pKey == null) return null;
                    RegistryKey lReturnKey = new RegistryKey();
                    lReturnKey.cKey = pKey;
                    return lReturnKey;
                }

                public void Dispose()
                {
                    Close();
                }

                public void Close()
                {
                    if (cKey != null) cKey.Close();
                    cKey = null;
                }

                public void SetValue(string pKey, object pValue)
                {
                    cKey.SetValue(pKey, pValue);
                }

                public void SetValue(string pKey, object pValue, RegistryValueKind pType)
                {
                    cKey.SetValue(pKey, pValue, (Microsoft.Win32.RegistryValueKind)pType);
                }

                /// <summary>
                /// Returns null when the value does not exist.
                /// </summary>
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
                    return Wrap(cKey.CreateSubKey(pName));
                }

                public void DeleteValue(string pKey, bool pThrowOnMissingValue)
                {
                    cKey.DeleteValue(pKey, pThrowOnMissingValue);
                }

                public enum RegistryValueKind
                {
                    String = 1,
                    DWord = 4,
                }
            }
        }

        /// <summary>
        /// The name the OBRAVO half of the code gives the same registry access.
        /// </summary>
        public class OBRAVORegistry : PPLRegistry { }

        /// <summary>
        /// The registry helper 041 holds (one value named by Key under HKCU, at cRegistryBase plus
        /// Path), with the typed reads PPLMain uses.
        /// </summary>
        public class PPLRegistryHelper : OCalcLE_ServerControl.OBRAVORegistryHelper
        {
            public PPLRegistryHelper(string pPath, string pKey) : base(pPath, pKey) { }

            public int GetValueInt(int pDefaultValue)
            {
                try
                {
                    return Convert.ToInt32(GetValue(pDefaultValue));
                }
                catch
                {
                    return pDefaultValue;
                }
            }

            public double GetValueDouble(double pDefaultValue)
            {
                try
                {
                    return Convert.ToDouble(GetValue(pDefaultValue), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    return pDefaultValue;
                }
            }

            public bool GetValueBool(bool pDefaultValue)
            {
                try
                {
                    return Convert.ToBoolean(GetValue(pDefaultValue));
                }
                catch
                {
                    return pDefaultValue;
                }
            }
        }

        public string GetRegistryValueString(string pPath, string pKey, string pDefaultValue)
        {
            return PPLRegistry.GetValueString(pPath, pKey, pDefaultValue);
        }

        public int GetRegistryValueInt(string pPath, string pKey, int pDefaultValue)
        {
            return PPLRegistry.GetValueInt(pPath, pKey, pDefaultValue);
        }

        public bool GetRegistryValueBool(string pPath, string pKey, bool pDefaultValue)
        {
            return PPLRegistry.GetValueBool(pPath, pKey, pDefaultValue);
        }

        public double GetRegistryValueDouble(string pPath, string pKey, double pDefaultValue)
        {
            using (PPLRegistryHelper lHelper = new PPLRegistryHelper(pPath, pKey))
            {
                return lHelper.GetValueDouble(pDefaultValue);
            }
        }

        /// <summary>
        /// The value is kept as "Yes" or "No", as the checked states are.
        /// </summary>
        public bool GetRegistryValueYesNo(string pPath, string pKey, bool pDefaultValue)
        {
            return PPLRegistry.GetValueString(pPath, pKey, pDefaultValue ? "Yes" : "No") == "Yes";
        }

        public void SetRegistryValue(string pPath, string pKey, object pValue)
        {
            PPLRegistry.SetValue(pPath, pKey, pValue);
        }
    }
}
