using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SytaTix
{
    /// <summary>
    /// The UI languages the program has resources for: English (the neutral resources) and every
    /// culture folder beside the program that holds a SytaTix.resources.dll.
    /// </summary>
    public class clsLanguageSelection
    {
        public List<string> LanguageCodes = new List<string>();
        public Dictionary<string, string> LanguageNames = new Dictionary<string, string>();

        public clsLanguageSelection()
        {
            AddLanguage("en");
            foreach (string dir in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
            {
                if (File.Exists(Path.Combine(dir, "SytaTix.resources.dll")))
                    AddLanguage(Path.GetFileName(dir));
            }
        }

        private void AddLanguage(string code)
        {
            if (LanguageCodes.Contains(code))
                return;
            try
            {
                LanguageNames.Add(code, new CultureInfo(code).NativeName);
                LanguageCodes.Add(code);
            }
            catch (ArgumentException)
            {
                // A folder whose name is no culture is not a language.
            }
        }
    }
}
