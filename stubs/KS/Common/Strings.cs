// Stand-in for KS.Common.Strings (outside KS library that can't be had): VB6-style string and path helpers.
using System;
using System.Globalization;
using System.IO;

namespace KS.Common
{
    public static class Strings
    {
        private static readonly char[] mSeparators = { '\\', '/' };

        public static string StrLeft(string s, int n)
        {
            if (s == null || n <= 0)
                return "";
            return n >= s.Length ? s : s.Substring(0, n);
        }

        public static string StrMid(string s, int start)
        {
            return StrMid(s, start, int.MaxValue);
        }

        public static string StrMid(string s, int start, int len)
        {
            if (s == null || len <= 0)
                return "";
            if (start < 1)
                start = 1;
            if (start > s.Length)
                return "";
            return s.Substring(start - 1, Math.Min(len, s.Length - start + 1));
        }

        public static int InStr(string s, string find)
        {
            if (s == null || string.IsNullOrEmpty(find))
                return 0;
            return s.IndexOf(find, StringComparison.Ordinal) + 1;
        }

        public static string GetExtension(string path)
        {
            return GetExtension(path, false);
        }

        public static string GetExtension(string path, bool withDot)
        {
            string name = GetFilename(path);
            int i = name.LastIndexOf('.');
            if (i < 0)
                return "";
            return withDot ? name.Substring(i) : name.Substring(i + 1);
        }

        public static string GetFilename(this string path)
        {
            if (path == null)
                return "";
            return path.Substring(path.LastIndexOfAny(mSeparators) + 1);
        }

        public static string GetPathName(string path)
        {
            if (path == null)
                return "";
            return path.Substring(0, path.LastIndexOfAny(mSeparators) + 1);
        }

        public static string BackSlash(this string path, bool add = true)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            bool has = path.EndsWith("\\") || path.EndsWith("/");
            if (add)
                return has ? path : path + Path.DirectorySeparatorChar;
            return has && path.Length > 1 ? path.Substring(0, path.Length - 1) : path;
        }

        public static string GetSafeString(object o)
        {
            return o == null || o is DBNull ? "" : o.ToString();
        }

        public static int GetSafeInteger(object o, int def)
        {
            return o.SafeInt(def);
        }

        public static bool FileExists(this string path)
        {
            try
            {
                return !string.IsNullOrEmpty(path) && File.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string ApplicationPath(bool withBackslash)
        {
            return AppDomain.CurrentDomain.BaseDirectory.BackSlash(withBackslash);
        }

        public static int Bool2Int(this bool b)
        {
            return b ? 1 : 0;
        }

        public static string FixURL(string url)
        {
            if (string.IsNullOrEmpty(url))
                return "";
            if (url.IndexOf("://", StringComparison.Ordinal) < 0 && !url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
                url = "http://" + url;
            return url;
        }

        public static bool IsNumeric(string s)
        {
            double d;
            return double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d);
        }

        public static string Replace(string s, string find, string repl)
        {
            if (s == null)
                return "";
            return string.IsNullOrEmpty(find) ? s : s.Replace(find, repl ?? "");
        }

        public static string[] SplitLines(string s)
        {
            if (s == null)
                return new string[0];
            return s.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }

        public static string FormatSekunden2hms(double seconds)
        {
            int t = double.IsNaN(seconds) || seconds < 0 ? 0 : (int)Math.Round(Math.Min(seconds, 359999));
            return string.Format("{0}:{1:00}:{2:00}", t / 3600, t / 60 % 60, t % 60);
        }
    }
}
