// Stand-in for KS.Common.KSRegistry (outside KS library that can't be had): one value under HKEY_CURRENT_USER.
using System;
using Microsoft.Win32;

namespace KS.Common
{
    public class KSRegistry
    {
        public string sectionKey { get; set; }
        public string valueKey { get; set; }
        public object defaultValue { get; set; }

        /// <summary>Reads the stored value (DWORD as int, string as string), or defaultValue; writing creates the key.</summary>
        public object value
        {
            get
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(sectionKey))
                    {
                        object o = key == null ? null : key.GetValue(valueKey);
                        return o ?? defaultValue;
                    }
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
            set
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(sectionKey))
                        key.SetValue(valueKey, value);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
