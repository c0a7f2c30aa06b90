/*
 * Small shared helpers for the UI: MakeDir makes sure a folder exists and reports a failure in an
 * error box, PrevInstance counts running processes that share this program's process name, and
 * DoEvents lets the form message queue drain.
 */
using KS.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SytaTix
{
    sealed class Helpers
    {
        /// <summary>
        /// Verzeichnis erstellen
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public static bool MakeDir(string strPath)
        {
            // Null or empty paths fail at once; a path that already exists counts as success
            // without touching the disk.
            if (strPath == null)
                return false;
            // ---
            if (strPath.Length == 0)
                return false;
            // ---
            strPath = KS.Common.Strings.BackSlash(strPath);
            // ---
            if (HelperFunctions.DirExists(strPath))
                return true;
            // ---

            try
            {
                Directory.CreateDirectory(strPath);
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Vorherige Instanz suchen
        /// </summary>
        /// <returns></returns>
        public static bool PrevInstance()
        {
            Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            // A count above one means another process with the same name runs besides this one.
            return (processes.Length > 1);
        }

        public static void DoEvents()
        {
            Application.DoEvents();
        }
    }
}
