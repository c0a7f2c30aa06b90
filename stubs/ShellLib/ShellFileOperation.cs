// Stand-in for ShellLib.ShellFileOperation (the shell's SHFileOperation wrapper, outside code): copy and delete done
// with System.IO. FOF_ALLOWUNDO deletes go to the freedesktop trash ($XDG_DATA_HOME/Trash or ~/.local/share/Trash).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ShellLib
{
    public class ShellFileOperation
    {
        public enum FileOperations
        {
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003
        }

        [Flags]
        public enum ShellFileOperationFlags
        {
            FOF_ALLOWUNDO = 0x0040
        }

        public IntPtr OwnerWindow;
        public string ProgressTitle = "";
        public FileOperations Operation = FileOperations.FO_COPY;
        public ShellFileOperationFlags OperationFlags;
        public string[] SourceFiles = new string[0];
        public string[] DestFiles = new string[0];

        /// <summary>
        /// Copies SourceFiles[i] to DestFiles[i] (asking before it replaces a file), or deletes SourceFiles after asking.
        /// Returns false when the user cancelled; I/O errors are thrown.
        /// </summary>
        public bool DoOperation()
        {
            IWin32Window owner = OwnerWindow == IntPtr.Zero ? null : Control.FromHandle(OwnerWindow);
            string title = string.IsNullOrEmpty(ProgressTitle) ? Application.ProductName : ProgressTitle;
            bool undo = (OperationFlags & ShellFileOperationFlags.FOF_ALLOWUNDO) != 0;
            if (Operation == FileOperations.FO_DELETE)
            {
                if (SourceFiles.Length == 0)
                    return true;
                string question = SourceFiles.Length == 1
                    ? string.Format(undo ? "Move \"{0}\" to the trash?" : "Delete \"{0}\" permanently?", Path.GetFileName(SourceFiles[0]))
                    : string.Format(undo ? "Move these {0} files to the trash?" : "Delete these {0} files permanently?", SourceFiles.Length);
                if (MessageBox.Show(owner, question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return false;
                foreach (string file in SourceFiles)
                {
                    // On Windows MoveToTrash always returns false, so an undoable delete there
                    // removes the file for good, unlike SHFileOperation, which puts it in the
                    // Recycle Bin. Elsewhere, a file that cannot be moved to the trash is also
                    // deleted for good.
                    if (!undo || !MoveToTrash(file))
                        File.Delete(file);
                }
                return true;
            }
            for (int i = 0; i < SourceFiles.Length; i++)
            {
                // Per-file destinations are used whenever DestFiles has as many entries as
                // SourceFiles, and no flag is checked. SHFileOperation reads several destinations
                // only with FOF_MULTIDESTFILES set; otherwise it treats the destination as one
                // target folder.
                string dest = DestFiles.Length == SourceFiles.Length ? DestFiles[i] : Path.Combine(DestFiles[0], Path.GetFileName(SourceFiles[i]));
                // Mono's File.Copy empties a file copied onto itself before it fails.
                if (Path.GetFullPath(dest) == Path.GetFullPath(SourceFiles[i]))
                    throw new IOException(string.Format("Cannot copy \"{0}\": the source and destination file names are the same.", SourceFiles[i]));
                if (File.Exists(dest))
                {
                    DialogResult res = MessageBox.Show(owner, string.Format("\"{0}\" already exists. Replace it?", dest), title,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Cancel)
                        return false;
                    if (res == DialogResult.No)
                        continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dest)));
                // File.Copy takes a single file path, so folders and wildcard patterns, which
                // SHFileOperation copies, throw here instead.
                File.Copy(SourceFiles[i], dest, true);
            }
            return true;
        }

        // Moves the file into the home trash (files/ plus info/<name>.trashinfo); false where no trash can be made.
        private static bool MoveToTrash(string file)
        {
            if (Path.DirectorySeparatorChar != '/')
                return false;
            string made = null;
            try
            {
                string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(data))
                    data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share");
                string trash = Path.Combine(data, "Trash");
                Directory.CreateDirectory(Path.Combine(trash, "files"));
                Directory.CreateDirectory(Path.Combine(trash, "info"));
                string full = Path.GetFullPath(file);
                string name = Path.GetFileName(full);
                string baseName = Path.GetFileNameWithoutExtension(name), ext = Path.GetExtension(name);
                FileStream stream = null;
                for (int n = 1; stream == null; n++)
                {
                    if (n > 1)
                        name = baseName + "." + n + ext;
                    string info = Path.Combine(trash, "info", name + ".trashinfo");
                    try
                    {
                        if (!File.Exists(Path.Combine(trash, "files", name)))
                        {
                            stream = new FileStream(info, FileMode.CreateNew, FileAccess.Write);
                            made = info;
                        }
                    }
                    catch (IOException) when (File.Exists(info))
                    {
                    }
                }
                string path = string.Concat(Encoding.UTF8.GetBytes(full).Select(b =>
                    (b >= 'a' && b <= 'z') || (b >= 'A' && b <= 'Z') || (b >= '0' && b <= '9') || "/-_.~".IndexOf((char)b) >= 0
                        ? ((char)b).ToString() : "%" + b.ToString("X2")));
                using (var w = new StreamWriter(stream, new UTF8Encoding(false)))
                    w.Write("[Trash Info]\nPath=" + path + "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "\n");
                File.Move(full, Path.Combine(trash, "files", name));
                return true;
            }
            catch (Exception)
            {
                try
                {
                    if (made != null)
                        File.Delete(made);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }
    }
}
