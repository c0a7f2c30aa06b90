// Stand-in for KS.Common.HelperFunctions (outside KS library that can't be had): file system checks that never throw.
using System;
using System.IO;
using System.Threading;

namespace KS.Common
{
    public static class HelperFunctions
    {
        public static bool DirExists(string path)
        {
            try
            {
                return !string.IsNullOrEmpty(path) && Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool FileExists(string path)
        {
            return Strings.FileExists(path);
        }

        public static void Sleep(int ms)
        {
            Thread.Sleep(ms);
        }
    }
}
