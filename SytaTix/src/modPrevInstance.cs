using System;
using System.IO;
using System.Windows.Forms;

namespace SytaTix
{
    /// <summary>
    /// One running SytaTix per user: the first instance holds a lock on a file in the user's
    /// application data folder and watches that folder; a second instance finds the lock taken
    /// and touches the file "raise", which makes the first one bring its main window forward.
    /// </summary>
    internal static class modPrevInstance
    {
        private static FileStream mLockFile;
        private static FileSystemWatcher mWatcher;

        private static string InstanceFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SytaTix"); }
        }

        public static bool IsProcessAlreadyRunning()
        {
            string folder = InstanceFolder;
            Directory.CreateDirectory(folder);
            FileStream fs = new FileStream(Path.Combine(folder, "instance.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                // The lock lasts as long as this process; it is released by the system when the
                // process ends, also after a crash.
                fs.Lock(0, 1);
            }
            catch (IOException)
            {
                fs.Dispose();
                return true;
            }
            mLockFile = fs;
            mWatcher = new FileSystemWatcher(folder, "raise");
            mWatcher.Created += new FileSystemEventHandler(mWatcher_Raise);
            mWatcher.Changed += new FileSystemEventHandler(mWatcher_Raise);
            mWatcher.EnableRaisingEvents = true;
            return false;
        }

        public static void RaiseOtherProcess()
        {
            try
            {
                File.WriteAllText(Path.Combine(InstanceFolder, "raise"), DateTime.Now.Ticks.ToString());
            }
            catch (Exception)
            {
            }
        }

        private static void mWatcher_Raise(object sender, FileSystemEventArgs e)
        {
            // The watcher runs on a pool thread; the window is raised on its own thread.
            Form f = Program.fMainForm;
            if (f == null || f.IsDisposed || !f.IsHandleCreated)
                return;
            f.BeginInvoke((MethodInvoker)delegate
            {
                if (f.WindowState == FormWindowState.Minimized)
                    f.WindowState = FormWindowState.Normal;
                f.Activate();
                f.BringToFront();
            });
        }
    }
}
