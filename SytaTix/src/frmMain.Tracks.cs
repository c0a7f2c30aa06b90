/*
 * Opens the track database, shows it in the grid, starts folder or drive scans into it, sends
 * selected tracks to the built-in playlist or an outside player, and applies selection filters.
 * timer_load_Tick makes sure a database file and a search path exist, then calls OpenDB, which
 * opens the shared Program.DbConn, loads the Tracks table into GRD and sets up its columns.
 * ReopenDatabase calls OpenDB again in refetch mode, which reloads the data without reopening the
 * connection. Scans run in a single frmReadFiles held in DlgReadFiles, whose close handler
 * requeries the grid and keeps the active filter. Playback runs from PlayTracks, which walks the
 * selected rows, through PlayFile, which records the listen and dispatches on the configured
 * player.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using DriveInfo = KS.Common.DriveInfo;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;

using KS.Common;
using KS.VisualStyles;
using VALSANO.DBQuery;
using KS.GridMain;

namespace SytaTix
{
    public partial class frmMain : VistaWindow, IVisualStyleMenuHandler
    {
        // ================================= private methods =========================================

        private bool OpenDB(string Filename, bool Refetch)
        {
            // Shows a busy status while opening; both the failure return and the normal end call
            // ShowStatus() with no arguments to clear it again.
            ShowStatus(Properties.Resources.StatusOpeningDatabase, true);
            // A refetch skips reconnecting, schema inspection and column setup, and only reloads
            // the Tracks query into the existing grid, as ReopenDatabase does.
            if (!Refetch)
            {
                //-------Open Database---------
                if (Program.DbConn.State != ConnectionState.Closed)
                {
                    Program.DbConn.Close();
                }
                DataTable dt = null;
                Program.DbConn.ConnectionString = modDatabaseHelpers.GetAccessConnectionString(Filename, 20L);
                try
                {
                    Program.DbConn.Open();
                    // Reset before the scan so that a value from a previously opened database
                    // never survives when no Remark column is found.
                    Program.RemarkIsMemo = false;
                    // GetSchema("Columns") lists the columns of every table; the loop stops at the
                    // first row named Remark in any table, and a reported maximum length of 0
                    // marks it as a memo column rather than a sized text field.
                    dt = Program.DbConn.GetSchema("Columns");
                    foreach (System.Data.DataRow r in dt.Rows)
                    {
                        if (r["COLUMN_NAME"].ToString() == "Remark")
                        {
                            Program.RemarkIsMemo = r["CHARACTER_MAXIMUM_LENGTH"].SafeInt() == 0;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Open or schema failures show the message and return false before the grid is
                    // touched.
                    Program.ErrMsgBox(ex.Message);
                    ShowStatus();
                    return false;
                }
                finally
                {
                    // dt is still null when Open itself failed, hence the check before disposing.
                    if (dt != null)
                    {
                        dt.Dispose();
                    }
                }
                //-------Open and Fill Table---------
                GRD.ConnectionType = KSGridMain.ConnectionTypes.OleDb;
                // The grid is handed the shared connection only on a fresh open; a refetch keeps
                // whatever connection the grid already holds.
                GRD.OLEDBConn = Program.DbConn;
                GRD.GRD.SuspendLayout();
            }
            // Runs on both paths with the Refetch flag passed through; ID is the key column that
            // PlayFile, PlayTracks and SetLastListened later read back from the rows.
            GRD.OpenSQL(MainSQLSelect(), "Tracks", "ID", Refetch);
            GRD.Title2 = Filename;

            if (!Refetch)
            {
                // Called once per fresh open with the connection and the grid's newly filled
                // DataSet, before any column formatting.
                clsDB cDB = new clsDB();
                cDB.UpdateDB(Program.DbConn, GRD.DS);
                //-------Formatting and Groups---------
                GRD.GRD.SuspendLayout();
                try
                {
                    // Columns are looked up by name in the root table; if one is missing, the
                    // resulting exception lands in the catch below, which reports the file as
                    // corrupted.
                    GridEXColumn clm;
                    // ID
                    clm = GRD.GRD.RootTable.Columns["ID"];
                    // Positions 0 to 10 set the left-to-right order of the leading columns: ID,
                    // Icon, Medium, Path, Extension, Title, Artist, Album, Genre, Track, Year.
                    clm.Caption = "ID";
                    clm.Width = 54;
                    clm.Visible = true;
                    clm.TextAlignment = TextAlignment.Far;
                    clm.Position = 0;

                    // Icon
                    clm = GRD.GRD.RootTable.Columns["Icon"];
                    // An image column whose ImageIndex GRD_FormattingRow sets for each record; it
                    // is fixed at 24 pixels with sizing disabled.
                    clm.ColumnType = ColumnType.Image;
                    clm.Width = 24;
                    clm.Position = 0;
                    clm.Visible = true;
                    clm.TextAlignment = TextAlignment.Center;
                    clm.HeaderAlignment = TextAlignment.Center;
                    clm.LeftMargin = 3;
                    clm.AllowSize = false;
                    clm.Caption = "*";
                    clm.Position = 1;

                    // Medium
                    clm = GRD.GRD.RootTable.Columns["Medium"];
                    clm.Caption = Properties.Resources.ColumnTitleMedium;
                    // Medium gets a multi-column drop-down editor and a combo filter backed by a
                    // value list; UpdateMediaNames runs right after HasValueList is switched on,
                    // and the column starts hidden.
                    clm.EditType = EditType.MultiColumnDropDown;
                    clm.FilterEditType = FilterEditType.Combo;
                    clm.HasValueList = true;
                    UpdateMediaNames();
                    clm.Visible = false;
                    clm.Width = 80;
                    clm.Position = 2;
                    // Path
                    clm = GRD.GRD.RootTable.Columns["Path"];
                    clm.Caption = Properties.Resources.ColumnTitlePath;
                    // Path and Extension start hidden, but their cells are still read by
                    // GRD_FormattingRow and PlayTracks, so they must stay in the query.
                    clm.Visible = false;
                    clm.Position = 3;
                    // Extension
                    clm = GRD.GRD.RootTable.Columns["Extension"];
                    clm.Caption = Properties.Resources.ColumnTitleExtension;
                    clm.Visible = false;
                    clm.Position = 4;
                    // Title
                    clm = GRD.GRD.RootTable.Columns["Title"];
                    clm.Caption = Properties.Resources.ColumnTitleTitle;
                    clm.Width = 300;
                    clm.Position = 5;
                    // Artist
                    clm = GRD.GRD.RootTable.Columns["Artist"];
                    clm.Caption = Properties.Resources.ColumnTitleArtist;
                    clm.Width = 200;
                    clm.Position = 6;
                    // Album
                    clm = GRD.GRD.RootTable.Columns["Album"];
                    clm.Caption = Properties.Resources.ColumnTitleAlbum;
                    clm.Width = 200;
                    clm.Position = 7;
                    // Genre
                    clm = GRD.GRD.RootTable.Columns["Genre"];
                    clm.Caption = Properties.Resources.ColumnTitleGenre;
                    clm.Width = 80;
                    clm.Position = 8;
                    // Track
                    clm = GRD.GRD.RootTable.Columns["Track"];
                    clm.Caption = Properties.Resources.ColumnTitleTrack;
                    clm.Width = 40;
                    clm.TextAlignment = TextAlignment.Far;
                    clm.Position = 9;
                    // Year
                    clm = GRD.GRD.RootTable.Columns["Year"];
                    clm.Caption = Properties.Resources.ColumnTitleYear;
                    clm.TextAlignment = TextAlignment.Center;
                    clm.Width = 60;
                    clm.Position = 10;
                    // Composer
                    GRD.GRD.RootTable.Columns["Composer"].Caption = Properties.Resources.ColumnTitleComposer;
                    // Conductor
                    GRD.GRD.RootTable.Columns["Conductor"].Caption = Properties.Resources.ColumnTitleConductor;
                    // Remark
                    GRD.GRD.RootTable.Columns["Remark"].Caption = Properties.Resources.ColumnTitleRemark;
                    // Orchestra
                    GRD.GRD.RootTable.Columns["Orchestra"].Caption = Properties.Resources.ColumnTitleOrchestra;
                    // OrigArtist
                    GRD.GRD.RootTable.Columns["OrigArtist"].Caption = Properties.Resources.ColumnTitleOrigArtist;
                    // EncodedBy
                    GRD.GRD.RootTable.Columns["EncodedBy"].Caption = Properties.Resources.ColumnTitleEncodedBy;
                    // Copyright
                    GRD.GRD.RootTable.Columns["Copyright"].Caption = Properties.Resources.ColumnTitleCopyright;
                    // FileSize
                    clm = GRD.GRD.RootTable.Columns["FileSize"];
                    clm.TextAlignment = TextAlignment.Far;
                    clm.Caption = Properties.Resources.ColumnTitleFileSize;
                    // "n0" shows whole numbers with group separators and no decimals, so 1234567
                    // bytes appears as 1,234,567 under an English culture.
                    clm.FormatString = "n0";
                    // Length
                    clm = GRD.GRD.RootTable.Columns["Length"];
                    clm.TextAlignment = TextAlignment.Center;
                    clm.Caption = Properties.Resources.ColumnTitleLength;
                    // Frames
                    clm = GRD.GRD.RootTable.Columns["Frames"];
                    clm.TextAlignment = TextAlignment.Far;
                    clm.Caption = Properties.Resources.ColumnTitleFrames;
                    // StereoMode
                    GRD.GRD.RootTable.Columns["StereoMode"].Caption = Properties.Resources.ColumnTitleStereoMode;
                    // SampleRate
                    clm = GRD.GRD.RootTable.Columns["SampleRate"];
                    clm.TextAlignment = TextAlignment.Far;
                    clm.Caption = Properties.Resources.ColumnTitleSampleRate;
                    // Copyrighted
                    GRD.GRD.RootTable.Columns["Copyrighted"].Caption = Properties.Resources.ColumnTitleCopyrighted;
                    // Created
                    clm = GRD.GRD.RootTable.Columns["Created"];
                    clm.TextAlignment = TextAlignment.Center;
                    clm.Caption = Properties.Resources.ColumnTitleCreated;
                    // Changed
                    clm = GRD.GRD.RootTable.Columns["Changed"];
                    clm.TextAlignment = TextAlignment.Center;
                    clm.Caption = Properties.Resources.ColumnTitleChanged;
                    // Random
                    clm = GRD.GRD.RootTable.Columns["Random"];
                    clm.TextAlignment = TextAlignment.Far;
                    clm.Caption = Properties.Resources.ColumnTitleRandom;
                    // NumListened
                    clm = GRD.GRD.RootTable.Columns["NumListened"];
                    clm.TextAlignment = TextAlignment.Far;
                    clm.Caption = Properties.Resources.ColumnTitleNumListened;
                    // LastListened
                    clm = GRD.GRD.RootTable.Columns["LastListened"];
                    clm.TextAlignment = TextAlignment.Center;
                    clm.Caption = Properties.Resources.ColumnTitleLastListened;
                    // FileTime
                    clm = GRD.GRD.RootTable.Columns["FileTime"];
                    clm.TextAlignment = TextAlignment.Center;
                    clm.Caption = Properties.Resources.ColumnTitleFileTime;
                    // Bitrate
                    clm = GRD.GRD.RootTable.Columns["Bitrate"];
                    clm.Width = 80;
                    clm.TextAlignment = TextAlignment.Far;

                    //read design

                    GRD.ReadINI();

                    // Title and sort order are set after the column defaults and ReadINI, so every
                    // fresh open starts with the all-tracks caption.
                    GRD.Title = Properties.Resources.AllTracks;
                    GRD.GRD.SuspendBinding();
                    // Both sort keys are added between SuspendBinding and ResumeBinding; rows
                    // order by Medium first and then by Path within a medium, so all files of one
                    // medium appear together in path order.
                    GRD.GRD.RootTable.SortKeys.Add("Medium", Janus.Windows.GridEX.SortOrder.Ascending);
                    GRD.GRD.RootTable.SortKeys.Add("Path", Janus.Windows.GridEX.SortOrder.Ascending);
                    GRD.GRD.ResumeBinding();

                    //---------------
                    Program.Project.DBPath = Filename;
                }
                catch (Exception)
                {
                    // Any failure while setting up columns is reported as a damaged database, but
                    // OpenDB still returns true, and Program.Project.DBPath stays unchanged
                    // because its assignment is the last step of the try.
                    Program.ErrMsgBox(string.Format(Properties.Resources.DatabaseCorrupted, Filename));
                }
                finally
                {
                    // Always runs, so the two SuspendLayout calls above are balanced even when
                    // formatting fails.
                    GRD.GRD.ResumeLayout(false);
                    GRD.GRD.ResumeLayout();
                    // Runs whether or not formatting succeeded, so selection setup and collapsed
                    // grouping are applied in both cases.
                    GRD.SetSelectable();
                    GRD.GRD.GroupMode = Janus.Windows.GridEX.GroupMode.Collapsed;
                }
            }
            // Cleared on every successful open or refetch, so the select handlers title the grid
            // as a plain selection until the flag is set again.
            bHasDupeResult = false;
            ShowStatus();
            EnableControls();
            return true;
        }

        //----------------------------------------------------------------------------------------------------------

        private void mnuOptions_Click(object sender, CommandEventArgs e)
        {
            // The player, database path, audio device, channel and search path are captured before
            // the dialog, so that after OK only the settings that actually changed trigger work.
            bool AsioChanged = false;
            clsProject.enuPlayers LastPlayer = Program.Project.Player;
            string strLastDB = Program.Project.DBPath;
            string strLastAudioDevice = Program.Project.AudioDevice;
            string strLastAsioChannel = Program.Project.AsioChannel;
            string strLastSearchPath = Program.Project.MP3SearchPath;
            bool blnNewCreated = false;
            bool IsOK = false;

            using (frmOptions dlg = new frmOptions())
            {
                VisualStyleManager1.AddControl(dlg, true);
                dlg.ShowDialog(this);
                // Both results are read inside the using block, before the dialog is disposed.
                IsOK = dlg.bOK;
                AsioChanged = dlg.AsioChanged;
            }
            if (IsOK)
            {
                // A changed database path is not reopened here: a missing file is created first,
                // then timer_load is enabled so its Tick handler reopens the database on the next
                // timer event.
                if (Program.Project.DBPath != strLastDB)
                {
                    if (!Strings.FileExists(Program.Project.DBPath))
                    {
                        ShowStatus(Properties.Resources.StatusCreatingDatabase, true);
                        //---create new database
                        clsDB cDB = new clsDB();
                        cDB.CreateDB(Program.Project.DBPath);
                        blnNewCreated = true;
                    }
                    timer_load.Enabled = true;
                }
                else
                {
                    // When the database path is unchanged, the grid is only redrawn.
                    GRD.GRD.Refresh();
                }

                //---change player
                if (Program.Project.Player != clsProject.enuPlayers.Internal)
                {
                    if (playerControl1.IsPlaying)
                    {
                        playerControl1.StopSound();
                    }
                    BassEngine.Instance.Free();
                }
                else if ((Program.Project.Player == clsProject.enuPlayers.Internal) && (LastPlayer != Program.Project.Player))
                {
                    playerControl1.InitBassEngine();
                    BassEngine.Instance.Reconnect();
                }
                else if (((Program.Project.AudioDevice != strLastAudioDevice) || (Program.Project.AsioChannel != strLastAsioChannel)) || AsioChanged)
                {
                    BassEngine.Instance.Reconnect();
                }

                EnablePlayerControls();

                // A newly created database or a changed search path offers a rescan.
                if (blnNewCreated || (strLastSearchPath != Program.Project.MP3SearchPath))
                {
                    if (ReadFilesMessage())
                    {
                        mnuReadFiles_Click(null, null);
                    }
                }

                // Syncs the menu check mark with the setting as the dialog left it.
                mnuAutoDownloadAlbumArt.Checked = Program.JanusBool(Program.Project.AutoDownloadAlbumArt);

                // The full-screen album art timer runs only with the internal player.
                if (Program.Project.Player == clsProject.enuPlayers.Internal)
                {
                    StartAlbumArtFullScreenTimer();
                }
                else
                {
                    StopAlbumArtFullScreenTimer();
                }

                // Optionen bzgl. des Standby-Verhalten setzen
                NativeMethods.SetPowerOptions();
            }
            // Runs whether the dialog was accepted or cancelled.
            EnableControls();
        }

        private void timer_load_Tick(object sender, EventArgs e)
        {
            // Disabled first so the handler runs once each time it is enabled, as mnuOptions_Click
            // does after a database change.
            timer_load.Enabled = false;
            bool WasChanged = false;
            // Three steps in order, each checking the settings as the previous step left them: the
            // options dialog if no usable database path is set, then a default database if the
            // user still gave none, then the options dialog again if no search path is set.
            if ((Program.Project.DBPath == "") || (!HelperFunctions.FileExists(Program.Project.DBPath)))
            {
                string strLastSearchPath = Program.Project.MP3SearchPath;
                using (frmOptions dlg = new frmOptions())
                {
                    VisualStyleManager1.AddControl(dlg, true);
                    dlg.ShowDialog(this);
                }
                if (strLastSearchPath != Program.Project.MP3SearchPath)
                {
                    WasChanged = true;
                }
            }
            if ((Program.Project.DBPath == "") || (!HelperFunctions.FileExists(Program.Project.DBPath)))
            {
                // ApplicationRoot is concatenated directly with the file name; the new path is
                // saved at once so the setting already points at the created file.
                Program.Project.DBPath = Program.ApplicationRoot + "SytaTix.mdb";
                Program.Project.WriteSettings();
                ShowStatus(Properties.Resources.StatusCreatingDatabase, true);
                //create new database
                clsDB cDB = new clsDB();
                cDB.CreateDB(Program.Project.DBPath);
                // A freshly created database is empty, so WasChanged makes the read-files prompt
                // appear below.
                WasChanged = true;
                ShowStatus();
            }
            if (Program.Project.MP3SearchPath == "")
            {
                // strLastSearchPath is always empty here, so any path entered in the dialog counts
                // as a change.
                string strLastSearchPath = Program.Project.MP3SearchPath;
                Program.InfoMsgBox(Properties.Resources.InfoEnterSearchPath);
                using (frmOptions dlg = new frmOptions())
                {
                    VisualStyleManager1.AddControl(dlg, true);
                    dlg.ShowDialog(this);
                }
                if (strLastSearchPath != Program.Project.MP3SearchPath)
                {
                    WasChanged = true;
                }
            }

            // OpenDB's return value is ignored; the RootTable check guards MoveFirst and Focus
            // instead.
            OpenDB(Program.Project.DBPath, false);
            if (GRD.GRD.RootTable != null)
            {
                GRD.GRD.MoveFirst();
                GRD.GRD.Focus();
            }

            // When DriveInfo reports empty or duplicate volume names, that notice replaces the
            // rescan prompt, so no scan is offered in this run.
            if (DriveInfo.HasEmptyOrDuplicateVolumeNames)
            {
                Program.InfoMsgBox(Properties.Resources.DuplicateVolumeNamesMessage);
            }
            else if (WasChanged && ReadFilesMessage())
            {
                mnuReadFiles_Click(null, null);
            }
            // Runs last, after the database is open and any scan has been started.
            playlistControl1.MoveToLastPosition();
            playerControl1.InitPlayButton();
        }

        private void mnuReadFiles_Click(object sender, CommandEventArgs e)
        {
            // DlgReadFiles doubles as a busy flag: while a scan dialog exists no second one
            // starts, and DlgReadFiles_FormClosed clears it.
            if (DlgReadFiles != null)
            {
                return;
            }
            ShowStatus(Properties.Resources.StatusScanningFiles, true);
            // Modal only when the grid is empty and nothing is playing, such as a first scan into
            // a new database; otherwise the dialog is modeless, so browsing and playback continue
            // during the scan.
            bool ShowModal = (GRD.GRD.RowCount == 0) && (!playerControl1.IsPlaying);
            DlgReadFiles = new frmReadFiles();
            VisualStyleManager1.AddControl(DlgReadFiles, true);
            DlgReadFiles.DBConn = Program.DbConn;
            DlgReadFiles.Directory = Program.Project.MP3SearchPath;
            // The close handler is attached before showing because a modal dialog has already
            // closed by the time ShowDialog returns.
            DlgReadFiles.FormClosed += new FormClosedEventHandler(DlgReadFiles_FormClosed);
            if (ShowModal)
            {
                DlgReadFiles.ShowDialog(this);
            }
            else
            {
                DlgReadFiles.Show(this);
            }
            // For a modal scan this runs after the dialog has closed; for a modeless one, right
            // after it opened.
            EnableControls();
        }

        private void mnuReadCD_Click(object sender, CommandEventArgs e)
        {
            // Shares the single-scan guard with mnuReadFiles_Click.
            if (DlgReadFiles != null)
            {
                return;
            }
            bool WasOK = false;
            string DirName = "";
            using (frmSelectDevice dlg = new frmSelectDevice())
            {
                VisualStyleManager1.AddControl(dlg, true);
                dlg.ShowDialog(this);
                if (dlg.bOK)
                {
                    WasOK = true;
                    // The drive chosen in the device dialog is taken from its combo text and
                    // becomes the scan root in place of the configured search path.
                    DirName = dlg.cboDrive.Text;
                }
            }
            if (!WasOK)
            {
                return;
            }
            ShowStatus(Properties.Resources.StatusScanningFiles, true);
            bool ShowModal = (GRD.GRD.RowCount == 0) && (!playerControl1.IsPlaying);
            DlgReadFiles = new frmReadFiles();
            VisualStyleManager1.AddControl(DlgReadFiles, true);
            DlgReadFiles.DBConn = Program.DbConn;
            DlgReadFiles.Directory = DirName;
            // IsWechsel is set only for scans started here, not for the folder scan.
            DlgReadFiles.IsWechsel = true;
            DlgReadFiles.FormClosed += new FormClosedEventHandler(DlgReadFiles_FormClosed);
            if (ShowModal)
            {
                DlgReadFiles.ShowDialog(this);
            }
            else
            {
                DlgReadFiles.Show(this);
            }
            EnableControls();
        }

        private bool ReadFilesMessage()
        {
            // True only for a Yes answer; any other button counts as no.
            return (Program.QuestionMsgBox(Properties.Resources.InfoReadFilesMsg)) == DialogResult.Yes;
        }



        private void DlgReadFiles_FormClosed(object sender, FormClosedEventArgs e)
        {
            // SomethingChanged is read before Dispose, and the field is set to null so the next
            // scan can start.
            bool SomethingChanged = false;
            if (DlgReadFiles != null)
            {
                try
                {
                    SomethingChanged = DlgReadFiles.SomethingChanged;
                    DlgReadFiles.Dispose();
                    DlgReadFiles = null;
                }
                catch (Exception) { }
            }
            // When bClosing is set, the grid refresh and the status and control updates are
            // skipped.
            if (!bClosing)
            {
                if (SomethingChanged)
                {
                    // Update repaints the form right away, before the requery.
                    Update();
                    ShowStatus(Properties.Resources.StatusShowData, true);
                    // The applied filter is captured before Requery, and a clone is reapplied
                    // afterwards only if it had at least one condition; otherwise the requeried
                    // grid stays unfiltered.
                    GridEXFilterCondition cndSaveFilter = GRD.GRD.RootTable.FilterApplied;
                    GRD.GRD.SuspendLayout();
                    GRD.Requery();
                    if ((cndSaveFilter != null) && (cndSaveFilter.Conditions.Count > 0))
                    {
                        GRD.GRD.RootTable.ApplyFilter(cndSaveFilter.Clone());
                    }
                    GRD.GRD.ResumeLayout();
                }
                ShowStatus();
                EnableControls();
            }
        }

        private void mnuExit_Click(object sender, CommandEventArgs e)
        {
            Close();
        }

        private void mnuAbout_Click(object sender, CommandEventArgs e)
        {
            using (frmAbout dlg = new frmAbout())
            {
                VisualStyleManager1.AddControl(dlg, true);
                dlg.ShowDialog(this);
            }
        }

        //----------------------------------------------------------------------------------------------------------

        private void SetLastListened(int ID)
        {
            OleDbCommand cmd = null;
            try
            {
                cmd = new OleDbCommand();
                cmd.Connection = Program.DbConn;
                // Raises the play count and stamps LastListened with the database's own Now in one
                // statement keyed by ID.
                cmd.CommandText = "Update Tracks set LastListened=Now, Numlistened = Numlistened + 1 WHERE ID=" + ID.ToString();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }
        /// <summary>
        /// Play the file of the current row
        /// </summary>
        public void PlayFile()
        {
            int ID = 0;
            string FileName = "";
            string strMedium = "";
            string Artist = "";
            string Title = "";

            // Values come from the grid's current row, not from the selection; the track is
            // enqueued (bImmediate false) without random placement.
            ID = GRD.CurrentValue("ID").SafeInt();
            FileName = GRD.CurrentValue("Path").SafeString();
            strMedium = GRD.CurrentValue("Medium").SafeString();
            Artist = GRD.CurrentValue("Artist").SafeString();
            Title = GRD.CurrentValue("Title").SafeString();

            PlayFile(ID, FileName, strMedium, Artist, Title, false, false);
        }

        /// <summary>
        /// Play a file
        /// </summary>
        /// <param name="ID">ID of Track</param>
        /// <param name="FileName">Name of file</param>
        /// <param name="Medium">Medium</param>
        /// <param name="bImmediate">is this one after another or instantly</param>
        public void PlayFile(int ID, string FileName, string Medium, string Artist, string Title, bool bImmediate, bool Random)
        {
            // Two early exits: no path stored for the track, or GetFullPath returning "" because
            // the file cannot be resolved on its medium. Neither shows a message nor records a
            // listen.
            if (FileName == "")
            {
                return;
            }
            FileName = DriveInfo.GetFullPath(FileName, Medium);
            if (FileName == "")
            {
                return;
            }
            try
            {
                // Listen statistics are updated before any player starts, and a database error is
                // discarded so playback still goes ahead.
                SetLastListened(ID);
            }
            catch (Exception)
            {
            }
            Process p = null;
            switch (Program.Project.Player)
            {
                case clsProject.enuPlayers.Internal:
                    // Internal player: an immediate play replaces the playlist with this one file
                    // and starts it; otherwise the file is appended, with Random passed on to
                    // AddFile.
                    if (bImmediate)
                    {
                        playlistControl1.Clear();
                        playlistControl1.AddFile(FileName);
                        playlistControl1.PlayFile();
                    }
                    else
                    {
                        playlistControl1.AddFile(FileName, Random);
                    }
                    break;
                //---------------------------------------
                case clsProject.enuPlayers.WinAmp:
                    // An empty WinampPath shows an error and leaves without starting anything,
                    // although the listen was already recorded above.
                    if (Program.Project.WinampPath == "")
                    {
                        Program.ErrMsgBox(Properties.Resources.InfoWinampNotFound);
                        return;
                    }
                    // The path is quoted so that spaces stay within one argument; for enqueueing
                    // the argument becomes /ADD followed by the quoted path, e.g. /ADD "D:\Music\a
                    // b.mp3".
                    FileName = "\"" + FileName + "\"";
                    try
                    {
                        // The Process object is disposed once Start returns; this releases only
                        // the handle and does not end the launched player.
                        using (p = new Process())
                        {
                            p.StartInfo.RedirectStandardOutput = false;
                            p.StartInfo.UseShellExecute = true;
                            p.StartInfo.ErrorDialogParentHandle = Handle;
                            p.StartInfo.Verb = "open";
                            p.StartInfo.FileName = Program.Project.WinampPath;
                            if (bImmediate)
                            {
                                p.StartInfo.Arguments = FileName;
                            }
                            else
                            {
                                p.StartInfo.Arguments = "/ADD " + FileName;
                            }
                            p.Start();
                        }
                    }
                    catch (Exception ex)
                    {
                        Program.ErrMsgBox(ex.Message);
                    }
                    break;
                //---------------------------------------
                case clsProject.enuPlayers.Other:
                    string strArg = "";
                    // The enqueue template is used only when not playing immediately and it is
                    // set; otherwise the play template is used. $FILE is replaced by the trimmed
                    // path, e.g. -play "$FILE" with C:\m\a.mp3 gives -play "C:\m\a.mp3".
                    if (bImmediate || Program.Project.PlayerParamsEnqueue == "")
                    {
                        strArg = Strings.Replace(Program.Project.PlayerParamsPlay, "$FILE", FileName.Trim());
                    }
                    else
                    {
                        strArg = Strings.Replace(Program.Project.PlayerParamsEnqueue, "$FILE", FileName.Trim());
                    }
                    try
                    {
                        using (p = new Process())
                        {
                            p.StartInfo.RedirectStandardOutput = false;
                            p.StartInfo.UseShellExecute = true;
                            p.StartInfo.ErrorDialogParentHandle = Handle;
                            p.StartInfo.Verb = "open";
                            p.StartInfo.FileName = Program.Project.PlayerCommandline.Trim();
                            // An empty result passes no arguments at all rather than an empty
                            // string.
                            if (strArg != "")
                            {
                                p.StartInfo.Arguments = strArg;
                            }
                            else
                            {
                                p.StartInfo.Arguments = null;
                            }
                            p.Start();
                        }
                    }
                    catch (Exception ex)
                    {
                        Program.ErrMsgBox(ex.Message);
                    }
                    break;
            }
        }

        private void GRD_EditRecord()
        {
            // Holding Alt when the grid raises this event plays the selection at once; otherwise
            // it is added to the playlist.
            if ((ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                PlayTracks(true);
            }
            else
            {
                PlayTracks(false);
            }
        }

        private void GetFileIcons()
        {
            // The map is cleared along with the images so no extension keeps pointing at a removed
            // index.
            HashFileIcons.Clear();
            // Images 0 to 3 are fixed entries kept across rebuilds: GRD_FormattingRow uses 0 as
            // the fallback and 3 for missing files; everything from index 4 on is rebuilt.
            while (imlFileIcons.Images.Count > 4)
            {
                imlFileIcons.Images.RemoveAt(4);
            }
            clsFileIcons cFIcons = new clsFileIcons();
            Icon TheIcon = null;
            foreach (string strExtension in Program.SupportedFileExtensions)
            {
                // The icon is looked up for a dummy file name built from the extension, e.g. mp3
                // gives a.mp3; extensions without an icon get no map entry and later show image 0.
                TheIcon = cFIcons.GetIcon("a." + strExtension);
                if (TheIcon != null)
                {
                    imlFileIcons.Images.Add(TheIcon);
                    // Count - 1 right after Add is the index of the image just appended; with the
                    // four fixed images in place, the first added icon lands at 4.
                    HashFileIcons.Add(strExtension, imlFileIcons.Images.Count - 1);
                }
            }
        }

        private void GRD_FormattingRow(object sender, RowLoadEventArgs e)
        {
            // Rows without cells are skipped.
            if (e.Row.Cells.Count == 0)
            {
                return;
            }
            if (e.Row.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                // A missing file wins over the type icon: a record whose path does not resolve on
                // its medium shows image 3 whatever its extension.
                string fn = e.Row.Cells["Path"].Value.SafeString();
                string strMedium = e.Row.Cells["Medium"].Value.SafeString();
                if (DriveInfo.GetFullPath(fn, strMedium) == "")
                {
                    e.Row.Cells["Icon"].ImageIndex = 3;
                    return;
                }
                string strExt = e.Row.Cells["Extension"].Value.SafeString();
                if (HashFileIcons.ContainsKey(strExt))
                {
                    e.Row.Cells["Icon"].ImageIndex = HashFileIcons[strExt];
                }
                else
                {
                    e.Row.Cells["Icon"].ImageIndex = 0;
                }
            }
            else if (e.Row.RowType == Janus.Windows.GridEX.RowType.GroupHeader)
            {
                // Group headers get their child count appended, e.g. a group of 1234 rows
                // captioned Rock becomes Rock  (1,234) with English digit grouping.
                e.Row.GroupCaption = e.Row.GroupCaption + "  (" + e.Row.Children.ToString("n0") + ")";
            }
        }






        //--------------------------
        private void PlayTracks(bool bImmediate)
        {
            // Reads the grid's selected rows, not the current row.
            clsGridRowEnumerator cEnum = new clsGridRowEnumerator();
            int ID = 0;
            string Path = "";
            string Medium = "";
            string Artist = "";
            string Title = "";
            bool clear;
            bool blnAnyPlay;
            bool bRetry;
            // Choosing Retry for a missing single file restarts the whole pass, including a fresh
            // InitRead of the selection.
            do
            {
                bRetry = false;
                cEnum.InitRead(GRD, clsGridRowEnumerator.GridReaderModes.Selected);
                Program.CursorWait();
                // A single selected row gets a Retry/Cancel prompt when its file is missing; with
                // several rows, missing files are skipped silently.
                bool onlyone = (GRD.GRD.SelectedItems.Count == 1);
                // clear is true for the internal player; in immediate mode its playlist is emptied
                // before the first found file, and CheckClear makes that happen at most once per
                // pass.
                clear = (Program.Project.Player == clsProject.enuPlayers.Internal);
                bool CheckClear = (clear && bImmediate);
                blnAnyPlay = false;
                while (!cEnum.EOF)
                {
                    DataRow R = cEnum.Read();
                    ID = R["ID"].SafeInt();
                    Path = R["Path"].SafeString();
                    Medium = R["Medium"].SafeString();
                    Artist = R["Artist"].SafeString();
                    Title = R["Title"].SafeString();
                    if (onlyone)
                    {
                        //---only play when file is found
                        string strFullPath = DriveInfo.GetFullPath(Path, Medium);
                        if (strFullPath != "")
                        {
                            if (CheckClear)
                            {
                                playlistControl1.Clear();
                                CheckClear = false;
                            }
                            PlayFile(ID, strFullPath, Medium, Artist, Title, bImmediate, false);
                            blnAnyPlay = true;
                        }
                        else
                        {
                            // The cursor is reset before the message box; Cancel returns at once,
                            // skipping the final playlist start.
                            Program.CursorDefault();
                            if (MessageBox.Show(string.Format(Properties.Resources.MP3FileNotFound,
                                Medium),
                                Program.DialogTitle, MessageBoxButtons.RetryCancel,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1)
                                == DialogResult.Retry)
                            {
                                // break leaves the row loop, and bRetry sends control back into
                                // the outer loop.
                                bRetry = true;
                                break;
                            }
                            return;
                        }
                    }
                    else
                    {
                        string strFullPath = DriveInfo.GetFullPath(Path, Medium);
                        if (strFullPath != "")
                        {
                            if (CheckClear)
                            {
                                playlistControl1.Clear();
                                CheckClear = false;
                            }
                            // With several rows the immediate flag is !clear: the internal player
                            // enqueues each file and is started after the loop, while an outside
                            // player gets each file as an immediate start, so WinAmp receives no
                            // /ADD.
                            PlayFile(ID, strFullPath, Medium, Artist, Title, !clear, false);
                            // For outside players only, each launch is followed by a 250 ms pause
                            // before the next file.
                            if (!clear)
                            {
                                //just needed for winamp
                                HelperFunctions.Sleep(250);
                            }
                            blnAnyPlay = true;
                        }
                        //else - just need the files that are found
                    }
                }
            } while (bRetry);
            // The playlist is started only for the internal player in immediate mode, when it
            // holds rows and this pass added at least one found file.
            if (clear && bImmediate && (playlistControl1.GRD.RowCount > 0) && blnAnyPlay)
            {
                playlistControl1.PlayFile();
            }
            Program.CursorDefault();
        }

        private void mnuAddToPlaylist_Click(object sender, CommandEventArgs e)
        {
            PlayTracks(false);
        }

        private void mnuPlay_Click(object sender, CommandEventArgs e)
        {
            PlayTracks(true);
        }

        private void ReopenDatabase()
        {
            // ID 0 means reload without moving to a row.
            ReopenDatabase(0);
        }
        private void ReopenDatabase(int ID)
        {
            Program.CursorWait();
            // Refetch mode keeps the connection and column layout and reloads only the data; a
            // positive ID is then looked up with MoveToID.
            OpenDB(Program.Project.DBPath, true);
            if (ID > 0)
            {
                GRD.MoveToID(ID);
            }
            EnableControls();
            Program.CursorDefault();
        }

        private void GRD_SelectClicked()
        {
            // The select dialog is created once and reused, so its settings persist between
            // openings; AddControl is repeated on each call.
            if (DlgSelect == null)
            {
                DlgSelect = new frmSelect();
            }
            VisualStyleManager1.AddControl(DlgSelect, true);
            // bOK is reset first so that an OK from an earlier opening is not taken as this one's
            // result.
            DlgSelect.bOK = false;
            DlgSelect.ShowDialog(this);
            Update();
            if (DlgSelect.bOK)
            {
                ShowStatus(Properties.Resources.StatusFiltering, true);
                // The grid's own filter mode is switched off and the filter command marked as
                // checked before the dialog applies its filter to the grid.
                GRD.GRD.FilterMode = Janus.Windows.GridEX.FilterMode.None;
                GRD.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.True;
                DlgSelect.ApplyFilter(GRD.GRD);
                GRD.GRD.ExpandGroups();
                EnableControls();
                ShowStatus();
                // If the current row is hidden, set the first visible row as selected row.
                if (GRD.GRD.Row < 0 && GRD.GRD.RowCount > 0)
                {
                    GRD.GRD.Row = 0;
                }
                GRD.GRD.Focus();
                // bHasDupeResult, which OpenDB clears, chooses between the duplicates title and
                // the plain selection title.
                if (bHasDupeResult)
                {
                    GRD.Title = Properties.Resources.DupesSelection;
                }
                else
                {
                    GRD.Title = Properties.Resources.Selection;

                }
            }
        }

        private void GRD_SelectExtendedClicked()
        {
            // Created, styled and initialized only once: InitDialog gets the grid and the database
            // type, and saved queries default to the Queries folder under ApplicationRoot.
            if (DlgSelectExtended == null)
            {
                DlgSelectExtended = new frmSelectExtended();
                VisualStyleManager1.AddControl(DlgSelectExtended, true);
                DlgSelectExtended.InitDialog(GRD.GRD, frmSelectExtended.DBTypes.MSAccess);
                DlgSelectExtended.QueryFilesDefaultDir = Program.ApplicationRoot + "Queries";
            }
            DlgSelectExtended.bOK = false;            
            DlgSelectExtended.ShowDialog(this);
            Update();
            if (DlgSelectExtended.bOK)
            {
                ShowStatus(Properties.Resources.StatusFiltering, true);
                GRD.GRD.FilterMode = Janus.Windows.GridEX.FilterMode.None;
                GRD.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.True;
                DlgSelectExtended.ApplyFilter(GRD.GRD);                
                GRD.GRD.ExpandGroups();
                EnableControls();                
                ShowStatus();

                // Same title and row handling as GRD_SelectClicked, except that here the title is
                // set before the row fix-up.
                if (bHasDupeResult)
                {
                    GRD.Title = Properties.Resources.DupesSelection;
                }
                else
                {
                    GRD.Title = Properties.Resources.Selection;
                }

                // If the current row is hidden, set the first visible row as selected row.
                if (GRD.GRD.Row < 0 && GRD.GRD.RowCount > 0)
                {
                    GRD.GRD.Row = 0;
                }
                GRD.GRD.Focus();
            }
        }

        public void ResetSelection()
        {
            // Public entry point that resets the grid through the select-all handler.
            GRD_SelectAllClicked();
        }
    }
}
