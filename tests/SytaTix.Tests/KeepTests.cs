/*
 * Tests of deleting, copying, compacting and trimming the catalogue, run against a real program
 * instance. Each test first calls Catalogue, which builds a fresh SQLite database and writes
 * settings; StartTests.RunProgram then starts the program on those settings and runs the test
 * body. Menu handlers are called by reflection, and they can block in modal dialogs. Any answers
 * to those dialogs must therefore be queued with Answer before the handler is called. Afterwards
 * the database rows, the grid's record rows and the files on disk are checked against each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    // Keeping the catalogue: delete records and files, copy files, delete a medium, clear, compact, exit, trim.
    public class KeepTests
    {
        /// <summary>
        /// Set by Catalogue and read by every helper, so Catalogue must run before Open, Rows,
        /// Insert or Dump.
        /// </summary>
        private string mDir, mDb, mMusic;

        // A catalogue of n tracks (files on disk where real) in its own folder, saved as the program's settings.
        private void Catalogue(int n, bool real = true, string medium = "/")
        {
            // The "N" format gives 32 hex digits with no hyphens, so every test gets its own
            // folder and database.
            mDir = Path.Combine(Path.GetTempPath(), "sytatix-keep-" + Guid.NewGuid().ToString("N"));
            mMusic = Path.Combine(mDir, "music");
            Directory.CreateDirectory(mMusic);
            mDb = Path.Combine(mDir, "Music.mdb");
            // The empty database must exist before Insert opens a connection to it.
            new clsDB().CreateDB(mDb);
            Insert(n, real, medium);
            var project = new clsProject();
            // The settings are reset and then pointed at this test's database and music folder, so
            // the program started next opens this catalogue.
            project.Reset();
            project.DBPath = mDb;
            project.MP3SearchPath = mMusic;
            project.WriteSettings();
        }

        /// <summary>
        /// Tests rely on the rows getting IDs in insert order from 1, so ID 2 is the row for
        /// t1.mp3.
        /// </summary>
        private void Insert(int n, bool real, string medium)
        {
            using (var c = Open())
            {
                for (int i = 0; i < n; i++)
                {
                    // The medium with its slashes trimmed prefixes the file name: "/" gives
                    // t0.mp3, and "CD1" gives CD1t0.mp3.
                    string file = Path.Combine(mMusic, medium.Trim('/') + "t" + i + ".mp3");
                    // With real false, only the record is written and the file does not exist on
                    // disk.
                    if (real)
                        File.WriteAllText(file, "track " + i);
                    Sql(c, "INSERT INTO Tracks (Medium, Path, Title, Artist, Album) VALUES ('" + medium + "', '" + file + "', 'Song " + i + "', 'Band', 'Album')");
                }
            }
        }

        private SqliteConnection Open()
        {
            // Each helper opens its own connection and disposes it, so no connection stays open
            // while the program runs.
            var c = new SqliteConnection("Data Source=" + mDb);
            c.Open();
            return c;
        }

        private static object Sql(SqliteConnection c, string sql)
        {
            // ExecuteScalar returns the first column of the first row; for INSERT, UPDATE and
            // DELETE the result is not used.
            using (var cmd = new SqliteCommand(sql, c))
                return cmd.ExecuteScalar();
        }

        private long Rows(string where = "1=1")
        {
            using (var c = Open())
                return (long)Sql(c, "SELECT COUNT(*) FROM Tracks WHERE " + where);
        }

        private string Dump()
        {
            // Every column of every row is joined with '|' in ID order, so two dumps are equal
            // only when the table contents match.
            using (var c = Open())
            using (var cmd = new SqliteCommand("SELECT * FROM Tracks ORDER BY ID", c))
            using (var r = cmd.ExecuteReader())
            {
                var s = new System.Text.StringBuilder();
                while (r.Read())
                    for (int i = 0; i < r.FieldCount; i++)
                        s.Append(r[i]).Append('|');
                return s.ToString();
            }
        }

        // The record rows the grid shows once the pending redraw is done.
        private static int GridRecords(frmMain f)
        {
            // Pending messages are pumped first so the grid has redrawn. Only Record rows are
            // counted, not group or other row types.
            Application.DoEvents();
            return f.GRD.GRD.GetRows().Count(r => r.RowType == Janus.Windows.GridEX.RowType.Record);
        }

        private static void Menu(frmMain f, string handler)
        {
            // The handlers are private instance methods taking (sender, e), and both arguments are
            // passed as null.
            typeof(frmMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
        }

        private static T Member<T>(object o, string name)
        {
            // The field is looked up by name, whether private or public, and cast to T.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        // Selects the record rows whose ID is listed (the first becomes the current row).
        private static void Select(frmMain f, params int[] ids)
        {
            var grid = f.GRD.GRD;
            grid.ClearSelection();
            var rows = grid.GetRows();
            foreach (int id in ids)
            {
                // The row is found by comparing its ID cell, converted to int, with the wanted ID.
                int i = Array.FindIndex(rows, r => r.RowType == Janus.Windows.GridEX.RowType.Record && Convert.ToInt32(r.Cells["ID"].Value) == id);
                // Only the first listed ID sets the current cell, which goes in the first visible
                // column; the later IDs are just added to the selection.
                if (grid.SelectedRows.Count == 0)
                    grid.CurrentCell = grid.Rows[i].Cells[grid.Columns.Cast<DataGridViewColumn>().First(col => col.Visible).Index];
                grid.Rows[i].Selected = true;
            }
        }

        // Answers the modal windows the program opens, in order, from a timer on the UI thread; a step
        // takes the first open modal window it matches (progress windows are left alone).
        private static void Answer(params (Func<Form, bool> match, Action<Form> act)[] steps)
        {
            // Steps are used in order, and the seen set stops a window that is still open from
            // being answered twice.
            var q = new Queue<(Func<Form, bool> match, Action<Form> act)>(steps);
            var seen = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while a handler
            // sits in a modal dialog's message loop.
            var t = new Timer { Interval = 150 };
            t.Tick += (s, e) =>
            {
                // The step is only peeked, so a tick with no matching window returns and the same
                // step waits for the next tick.
                var step = q.Peek();
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Modal && !seen.Contains(x) && step.match(x));
                if (f == null)
                    return;
                seen.Add(f);
                q.Dequeue();
                // The action is posted rather than run inside Tick, so it runs from the dialog's
                // own message loop.
                f.BeginInvoke((Action)(() => step.act(f)));
                // Once the last step is taken the timer is disposed, and later windows go
                // unanswered.
                if (q.Count == 0)
                    t.Dispose();
            };
            t.Start();
        }

        private static (Func<Form, bool>, Action<Form>) Say(DialogResult r)
        {
            // Mono's message box window is matched by its type name; setting DialogResult closes
            // it with that answer.
            return (f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = r);
        }

        private static (Func<Form, bool>, Action<Form>) In<T>(Action<Form> act)
        {
            return (f => f is T, act);
        }

        // Picks the folder in the folder dialog (Mono's) and presses OK.
        private static (Func<Form, bool>, Action<Form>) Folder(string dir)
        {
            return (d => d.GetType().Name == "DialogForm", d =>
            {
                // The window's private owner field holds the dialog object, and its private
                // selectedPath is set directly before OK is pressed.
                object owner = d.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
                owner.GetType().GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, dir);
                d.DialogResult = DialogResult.OK;
            });
        }

        private static Action<Form> Click(string button)
        {
            // The button is searched for through all child controls, and the first match is
            // clicked.
            return f => ((Button)f.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void DeleteFromDatabaseAsksFirstThenRemovesTheSelectedRowsFromGridAndFile()
        {
            // There are five tracks with IDs 1 to 5. Answering No keeps all five; answering Yes
            // removes IDs 2 and 4, leaving 3. The file t1.mp3 of ID 2 must remain, because only
            // records are deleted.
            Catalogue(5);
            StartTests.RunProgram(f =>
            {
                Select(f, 2, 4);
                Answer(Say(DialogResult.No));
                Menu(f, "mnuDeleteFromDB_Click");
                Assert.Equal(5, Rows());
                Assert.Equal(5, GridRecords(f));
                Select(f, 2, 4);
                Answer(Say(DialogResult.Yes));
                Menu(f, "mnuDeleteFromDB_Click");
                Assert.Equal(0, Rows("ID IN (2,4)"));
                Assert.Equal(3, Rows());
                Assert.Equal(3, GridRecords(f));
                Assert.True(File.Exists(Path.Combine(mMusic, "t1.mp3")));
            });
        }

        [Fact]
        public void EscDuringALongDeleteStopsItAndGridAndFileStillAgree()
        {
            // There are 40 records without files, and every one of them is selected and deleted.
            Catalogue(40, false);
            StartTests.RunProgram(f =>
            {
                f.GRD.GRD.SelectAll();
                int progress = 0;
                f.GRD.ProgressChange += (p, s) =>
                {
                    // Escape is sent on the 10th progress event, so 10 deletions happen and 30
                    // rows remain in both the table and the grid, and the grid is enabled again.
                    if (++progress == 10)
                        typeof(frmMain).GetMethod("frmMain_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(f, new object[] { f, new KeyEventArgs(Keys.Escape) });
                };
                Answer(Say(DialogResult.Yes));
                Menu(f, "mnuDeleteFromDB_Click");
                Assert.Equal(30, Rows());
                Assert.Equal(30, GridRecords(f));
                Assert.True(f.GRD.GRD.Enabled);
            });
        }

        [Fact]
        public void AfterADuplicateSearchTheSelectedRowsAreDeletedByIdFromTheResultAndTheFile()
        {
            Catalogue(3);
            // Giving all three tracks the same title makes the duplicate search find them.
            using (var c = Open())
                Sql(c, "UPDATE Tracks SET Title='Song'");
            StartTests.RunProgram(f =>
            {
                // The options dialog is confirmed, then the message box that follows is answered
                // OK.
                Answer(In<FuzzyDupes.frmDupeSearchOptions>(Click("cmdOK")), Say(DialogResult.OK));
                Menu(f, "mnuDupeSearch_Click");
                Assert.True(Member<bool>(f, "bHasDupeResult"));
                // The groups are expanded so that the record rows are present for Select to find.
                f.GRD.GRD.ExpandGroups();
                Select(f, 2);
                Answer(Say(DialogResult.Yes));
                Menu(f, "mnuDeleteFromDB_Click");
                Assert.Equal(0, Rows("ID=2"));
                Assert.Equal(2, Rows());
                Assert.Equal(2, GridRecords(f));
            });
        }

        [Fact]
        public void DeleteFilesMovesThemToTheTrashOnlyWhenConfirmedAndDropsTheirRecords()
        {
            // ID 2 is t1.mp3, holding the text "track 1".
            Catalogue(3);
            string file = Path.Combine(mMusic, "t1.mp3");
            StartTests.RunProgram(f =>
            {
                Select(f, 2);
                Answer(Say(DialogResult.No));
                Menu(f, "mnuDeleteFile_Click");
                Assert.True(File.Exists(file));
                Assert.Equal(3, Rows());
                Assert.Equal(3, GridRecords(f));
                Select(f, 2);
                Answer(Say(DialogResult.Yes));
                Menu(f, "mnuDeleteFile_Click");
                Assert.False(File.Exists(file));
                Assert.Equal(0, Rows("ID=2"));
                Assert.Equal(2, GridRecords(f));
            });
            // The trash is checked in the freedesktop layout. An info file names the original path
            // in its "Path=" line, and the trashed item under files has the info file's name
            // without its extension.
            string trash = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/Trash");
            string info = Directory.GetFiles(Path.Combine(trash, "info")).Single(p => File.ReadAllText(p).Contains("Path=" + file + "\n"));
            Assert.Equal("track 1", File.ReadAllText(Path.Combine(trash, "files", Path.GetFileNameWithoutExtension(info))));
        }

        [Fact]
        public void CopyFilesOntoAFolderHoldingOneOfThemAsksBeforeReplacingIt()
        {
            Catalogue(2);
            string dest = Path.Combine(mDir, "dest");
            Directory.CreateDirectory(dest);
            // The destination already holds a t0.mp3 with different text, so copying must ask
            // before replacing it.
            File.WriteAllText(Path.Combine(dest, "t0.mp3"), "mine");
            StartTests.RunProgram(f =>
            {
                Select(f, 1, 2);
                // The folder is picked first, then the replace question is answered No. The old
                // t0.mp3 stays, t1.mp3 is copied, and the source files are kept.
                Answer(Folder(dest), Say(DialogResult.No));
                Menu(f, "mnuCopyFiles_Click");
            });
            Assert.Equal("mine", File.ReadAllText(Path.Combine(dest, "t0.mp3")));
            Assert.Equal("track 1", File.ReadAllText(Path.Combine(dest, "t1.mp3")));
            Assert.True(File.Exists(Path.Combine(mMusic, "t0.mp3")));
        }

        [Fact]
        public void CopyFilesIntoTheirOwnFolderReportsItAndLeavesThemWhole()
        {
            Catalogue(1);
            string told = null;
            StartTests.RunProgram(f =>
            {
                Select(f, 1);
                // The message box's control texts and title are collected before it is closed,
                // proving that a message was shown.
                Answer(Folder(mMusic), (m => m.GetType().Name == "MessageBoxForm", m => { told = m.Controls.Cast<Control>().Aggregate("", (a, c) => a + c.Text) + m.Text; m.Close(); }));
                Menu(f, "mnuCopyFiles_Click");
            });
            // The file must keep its text, since copying it onto itself must not empty it.
            Assert.Equal("track 0", File.ReadAllText(Path.Combine(mMusic, "t0.mp3")));
            Assert.NotNull(told);
        }

        [Fact]
        public void DeleteMediumDeletesEveryTrackOfTheChosenMediumAndTheGridReopens()
        {
            Catalogue(2);
            // This gives two tracks on medium "/" and three on "CD1", five in all.
            Insert(3, false, "CD1");
            StartTests.RunProgram(f =>
            {
                Assert.Equal(5, GridRecords(f));
                string[] media = null;
                Answer(In<frmDeleteMedium>(dlg =>
                {
                    var cbo = (ComboBox)dlg.Controls.Find("cboMedium", true)[0];
                    media = cbo.Items.Cast<object>().Select(o => o.ToString()).OrderBy(m => m).ToArray();
                    // The selection index is taken from the list's own item order, not from the
                    // sorted copy.
                    cbo.SelectedIndex = Array.IndexOf(cbo.Items.Cast<object>().Select(o => o.ToString()).ToArray(), "CD1");
                    Click("cmdOK")(dlg);
                }), Say(DialogResult.Yes));
                Menu(f, "mnuDeleteMedium_Click");
                // Both media are offered; deleting CD1 leaves the two "/" rows.
                Assert.Equal(new[] { "/", "CD1" }, media);
                Assert.Equal(0, Rows("Medium='CD1'"));
                Assert.Equal(2, Rows());
                Assert.Equal(2, GridRecords(f));
            });
        }

        [Fact]
        public void ClearDatabaseAsksThenRecreatesAnEmptyDatabaseAndReopensIt()
        {
            Catalogue(3);
            StartTests.RunProgram(f =>
            {
                Answer(Say(DialogResult.No));
                Menu(f, "mnuClearDatabase_Click");
                Assert.Equal(3, Rows());
                Answer(Say(DialogResult.Yes));
                Menu(f, "mnuClearDatabase_Click");
                Assert.Equal(0, Rows());
                // After the database is cleared, the grid reopens; messages are pumped for up to
                // 20 seconds until its table exists.
                DateTime until = DateTime.Now.AddSeconds(20);
                while (f.GRD.GRD.RootTable == null && DateTime.Now < until)
                    Application.DoEvents();
                Assert.Equal(System.Data.ConnectionState.Open, Program.DbConn.State);
                Assert.Equal(0, GridRecords(f));
                Assert.Equal(mDb, Program.Project.DBPath);
            });
        }

        [Fact]
        public void CompactFromTheMenuKeepsTheDataReopensAndDoesNotGrowTheFile()
        {
            // Starting with 300 rows and keeping 20 leaves free pages in the file, so a compact
            // must shrink it.
            Catalogue(300, false);
            using (var c = Open())
                Sql(c, "DELETE FROM Tracks WHERE ID > 20");
            string before = Dump();
            long size = new FileInfo(mDb).Length;
            StartTests.RunProgram(f =>
            {
                Answer(Say(DialogResult.Yes));
                Menu(f, "mnuCompactDB_Click");
                Assert.Equal(System.Data.ConnectionState.Open, Program.DbConn.State);
                Assert.Equal(20, GridRecords(f));
            });
            // The table dump must be identical after compacting, and the file must be smaller.
            Assert.Equal(before, Dump());
            Assert.True(new FileInfo(mDb).Length < size);
        }

        [Fact]
        public void ExitSavesWindowPanelPlaylistAndLayoutAndTheNextStartComesBackTheSame()
        {
            // The window, panel, playlist and column values set in the first run are saved on exit
            // and must be read back in the second.
            Catalogue(2);
            StartTests.RunProgram(f =>
            {
                f.Size = new System.Drawing.Size(1111, 777);
                Member<Control>(f, "uiPanel2").Width = 333;
                f.playlistControl1.Clear();
                f.playlistControl1.AddFile(Path.Combine(mMusic, "t0.mp3"));
                f.playlistControl1.AddFile(Path.Combine(mMusic, "t1.mp3"));
                f.GRD.GRD.RootTable.Columns["Title"].Width = 222;
            });
            StartTests.RunProgram(f =>
            {
                Assert.Equal(new System.Drawing.Size(1111, 777), f.Size);
                Assert.Equal(333, Member<Control>(f, "uiPanel2").Width);
                Assert.Equal(2, f.playlistControl1.GRD.Rows.Count);
                Assert.Equal(222, f.GRD.GRD.RootTable.Columns["Title"].Width);
            });
        }

        [Fact]
        public void TheCompactOfferAtExitCanBeCancelledOrAcceptedAndKeepsTheData()
        {
            Catalogue(200, false);
            using (var c = Open())
                Sql(c, "DELETE FROM Tracks WHERE ID > 10");
            string before = Dump();
            long size = new FileInfo(mDb).Length;
            StartTests.RunProgram(f =>
            {
                // The counter is set to 51 so that closing offers a compact.
                Program.SaveMySetting("LastCompactDatabase", 51);
                // On the first close, Cancel keeps the form visible and leaves the counter at 51;
                // the later Yes accepts the compact when the program exits.
                Answer(Say(DialogResult.Cancel), Say(DialogResult.Yes));
                f.Close();
                Assert.True(f.Visible);
                Assert.Equal(51, Convert.ToInt32(Program.GetMySetting("LastCompactDatabase", 0)));
            });
            // The default of 42 shows that 0 was actually written once the compact ran.
            Assert.Equal(0, Convert.ToInt32(Program.GetMySetting("LastCompactDatabase", 42)));
            Assert.Equal(before, Dump());
            Assert.True(new FileInfo(mDb).Length < size);
        }

        [Fact]
        public void TrimDeletesRowsWhoseFileIsGoneOrOutsideTheMusicFolderAndCloses()
        {
            Catalogue(3);
            // After this, t1.mp3 is missing and outside.mp3 lies beyond the music folder, while t0
            // and t2 are still valid.
            File.Delete(Path.Combine(mMusic, "t1.mp3"));
            string outside = Path.Combine(mDir, "outside.mp3");
            File.WriteAllText(outside, "x");
            using (var c = Open())
                Sql(c, "INSERT INTO Tracks (Medium, Path, Title) VALUES ('/', '" + outside + "', 'Outside')");
            StartTests.RunProgram(f =>
            {
                using (var dlg = new frmTrimDB())
                {
                    // Without a window manager a new dialog is not activated; do what the desktop does.
                    dlg.Shown += (s, e) => typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { EventArgs.Empty });
                    // The trim runs when the dialog is activated, and ShowDialog returns once the
                    // dialog closes itself.
                    dlg.ShowDialog(f);
                }
            });
            // Only t0 and t2 remain: the row for the missing file and the row outside the folder
            // are gone.
            Assert.Equal(2, Rows());
            Assert.Equal(0, Rows("Path LIKE '%t1.mp3' OR Title='Outside'"));
        }
    }
}
