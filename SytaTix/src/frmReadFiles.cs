/*
 * Finds supported files, either under a start folder or in a dropped list, and passes each to
 * clsTaggedMediaFile.AddUpdateFile. All of the work runs in timer ticks on the UI thread. OnShown
 * fills a folder stack and a file list, opens the tag reader on the connection and starts the
 * timer. Each tick first drains the folder stack into mFiles, depth-first in sorted order, then
 * reads files in order. Completion, errors, Cancel and closing all end in StopWork, which stops
 * the timer and disposes the reader. Callers read SomethingChanged and CancelPressed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using KS.Common;
using KS.VisualStyles;

namespace SytaTix
{
    /// <summary>
    /// Scans a folder with its subfolders, or dropped files and folders, for supported files and
    /// adds or updates their catalogue rows. The work runs in timer slices on the UI thread, so the
    /// dialog works modal and modeless alike; it closes itself when done or cancelled.
    /// </summary>
    public class frmReadFiles : VistaWindow
    {
        private OleDbConnection mConn;
        private string mDirectory = "";
        /// <summary>
        /// When not null, OnShown uses this list instead of mDirectory.
        /// </summary>
        private string[] mFileList;
        private bool mIsWechsel;
        /// <summary>
        /// Computed once from mDirectory in OnShown and given to every file while mIsWechsel is
        /// set.
        /// </summary>
        private string mMedium = "";
        private bool mSomethingChanged;
        private bool mCancelPressed;
        /// <summary>
        /// Once true, pending ticks return at once and Finish does nothing.
        /// </summary>
        private bool mDone;
        /// <summary>
        /// Folders still to scan; the stack gives a depth-first walk.
        /// </summary>
        private readonly Stack<string> mDirs = new Stack<string>();
        /// <summary>
        /// Files found so far, in the order they were found; mIndex is the next one to read.
        /// </summary>
        private readonly List<string> mFiles = new List<string>();
        private int mIndex;
        /// <summary>
        /// Counts FileError and FileNotFound results, for the status text.
        /// </summary>
        private int mErrors;
        private clsTaggedMediaFile mTagFile;

        private System.ComponentModel.IContainer components = null;
        private Timer timer1;
        private Label lblStatus;
        private Label lblFile;
        private Janus.Windows.EditControls.UIProgressBar uiProgressBar1;
        private Janus.Windows.EditControls.UIButton cmdCancel;

        public frmReadFiles()
        {
            InitializeComponent();
        }

        public OleDbConnection DBConn { set { mConn = value; } }

        /// <summary>The folder to scan with its subfolders.</summary>
        public string Directory { set { mDirectory = value ?? ""; } }

        /// <summary>Dropped files and folders, scanned instead of Directory.</summary>
        public string[] FileList { set { mFileList = value; } }

        /// <summary>A removable medium (CD) is scanned: every file gets the medium of Directory's drive.</summary>
        public bool IsWechsel { set { mIsWechsel = value; } }

        /// <summary>
        /// True when a row was added or updated, including a file stored despite a FileError.
        /// </summary>
        public bool SomethingChanged { get { return mSomethingChanged; } }

        public bool CancelPressed { get { return mCancelPressed; } }

        public void Cancel()
        {
            mCancelPressed = true;
            Finish();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.uiProgressBar1 = new Janus.Windows.EditControls.UIProgressBar();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Searching for files...";
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Location = new System.Drawing.Point(12, 34);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(436, 18);
            this.uiProgressBar1.Location = new System.Drawing.Point(12, 58);
            this.uiProgressBar1.Name = "uiProgressBar1";
            this.uiProgressBar1.Size = new System.Drawing.Size(436, 20);
            this.cmdCancel.Location = new System.Drawing.Point(368, 88);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(80, 24);
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(460, 124);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.uiProgressBar1);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReadFiles";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Read files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            KS.Common.DriveInfo.DetectDrives();
            // A dropped folder goes on the stack and is walked like a start folder. A dropped file
            // is kept only if its extension is supported and it exists. Because the stack is
            // last-in, first-out, the last dropped folder is scanned first.
            if (mFileList != null)
            {
                foreach (string f in mFileList)
                {
                    if (System.IO.Directory.Exists(f))
                        mDirs.Push(f);
                    else if (IsSupported(f) && File.Exists(f))
                        mFiles.Add(f);
                }
            }
            else if (mDirectory != "")
            {
                mDirs.Push(mDirectory);
                if (mIsWechsel)
                    mMedium = KS.Common.DriveInfo.DriveLetter2Medium(mDirectory);
            }
            // The reader is bound to mConn before the timer starts, so the first tick can already
            // store rows.
            mTagFile = new clsTaggedMediaFile();
            mTagFile.InitDB(mConn);
            timer1.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the window while the scan runs cancels it.
            if (!mDone)
            {
                // StopWork disposes the reader and stops the timer before the window goes away. A
                // normal end never gets here, because Finish sets mDone before calling Close.
                mCancelPressed = true;
                StopWork();
            }
            base.OnFormClosing(e);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private static bool IsSupported(string path)
        {
            // The extension is lower-cased before the lookup, so its letter case does not matter.
            return Program.IsSupportedExtension(Strings.GetExtension(path).ToLower());
        }

        /// <summary>Each tick works for about 100 ms: first the folders are walked, then the files read.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped for the length of a slice so ticks cannot overlap, for example
            // while a message box is open. It is restarted at the end only if work remains, giving
            // a 10 ms pause between slices.
            timer1.Stop();
            if (mDone)
                return;
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                // The clock is checked only between steps, so one step always runs, and a single
                // slow file can stretch a tick past 100 ms.
                while (sw.ElapsedMilliseconds < 100)
                {
                    if (mDirs.Count > 0)
                    {
                        ScanFolder(mDirs.Pop());
                    }
                    else if (mIndex < mFiles.Count)
                    {
                        ReadFile(mFiles[mIndex++]);
                    }
                    else
                    {
                        Finish();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // ScanFolder handles its own errors, so this catches failures from reading a file;
                // such an error ends the whole scan.
                Program.ErrMsgBox(ex.Message);
                Finish();
                return;
            }
            if (mDirs.Count > 0)
            {
                lblStatus.Text = string.Format(Properties.Resources.ReadFilesSearching, mFiles.Count);
            }
            else
            {
                lblStatus.Text = string.Format(Properties.Resources.ReadFilesReading, mIndex, mFiles.Count, mErrors);
                // For example, 37 of 200 files gives 18%; Max guards against dividing by zero when
                // no files were found.
                uiProgressBar1.Value = mIndex * 100 / Math.Max(mFiles.Count, 1);
            }
            timer1.Start();
        }

        private void ScanFolder(string folder)
        {
            lblFile.Text = folder;
            try
            {
                string[] files = System.IO.Directory.GetFiles(folder);
                // Case-insensitive sorting makes files within a folder be read in name order.
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string f in files)
                {
                    if (IsSupported(f))
                        mFiles.Add(f);
                }
                string[] dirs = System.IO.Directory.GetDirectories(folder);
                Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
                // Pushed backwards so they are read in order; links are not followed (no loops).
                for (int i = dirs.Length - 1; i >= 0; i--)
                {
                    // Junctions and symbolic links carry the ReparsePoint attribute and are
                    // skipped.
                    if ((File.GetAttributes(dirs[i]) & FileAttributes.ReparsePoint) == 0)
                        mDirs.Push(dirs[i]);
                }
            }
            catch (Exception ex)
            {
                // An unreadable subfolder is skipped; only a bad start folder is reported.
                if (folder == mDirectory)
                    Program.ErrMsgBox(ex.Message);
            }
        }

        private void ReadFile(string path)
        {
            lblFile.Text = path;
            // With mIsWechsel, the medium taken from the start folder's drive is used; otherwise
            // each file's own path decides.
            string medium = mIsWechsel ? mMedium : KS.Common.DriveInfo.DriveLetter2Medium(path);
            switch (mTagFile.AddUpdateFile(path, medium, 0))
            {
                case AddUpdateFileReturnResults.Added:
                case AddUpdateFileReturnResults.Updated:
                    mSomethingChanged = true;
                    break;
                case AddUpdateFileReturnResults.FileError:
                    // A file without a row is still added, with the title from its name.
                    mSomethingChanged = true;
                    mErrors++;
                    break;
                case AddUpdateFileReturnResults.FileNotFound:
                    // A missing file counts as an error but changes nothing.
                    mErrors++;
                    break;
            }
        }

        private void StopWork()
        {
            // Set before anything else, so a tick that is already queued returns without working.
            mDone = true;
            timer1.Stop();
            if (mTagFile != null)
            {
                // Set to null, so a second StopWork skips the dispose.
                mTagFile.Dispose();
                mTagFile = null;
            }
        }

        private void Finish()
        {
            // Only the first call stops the work and closes the window. StopWork runs before
            // Close, so OnFormClosing does not mark the end as a cancel.
            if (!mDone)
            {
                StopWork();
                Close();
            }
        }
    }
}
