/*
 * These are UI tests that build a throwaway catalogue (a database, the MP3 files of medium "/" and
 * the saved settings), start the program on it and drive the main window as a user would. Each
 * test hands a check to Run, which rebuilds the catalogue and passes the check to
 * StartTests.RunProgram. Commands are clicked by reflection, and modal dialogs are answered by
 * When. When polls the open forms with a timer that must be armed before the click that shows the
 * dialog, because that click does not return until the dialog closes. Results are read back as
 * track IDs, group captions, playlist entries or files written to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using InheritableBoolean = Janus.Windows.UI.InheritableBoolean;
using KS.Common;
using Mono.Data.Sqlite;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    // Browsing the catalogue: 14 tracks, 11 on the medium "/" (files there) and 3 on JAZZCD (not mounted).
    public class BrowseTests
    {
        /// <summary>
        /// Each row is artist, album, title, genre, year and medium, and its index plus one becomes
        /// the track ID. The title also serves as the file name, so titles must stay unique for the
        /// file checks below.
        /// </summary>
        private static readonly string[][] Tracks =
        {
            new[] { "Alpha Band", "First Light", "Dawn", "Rock", "1999", "/" }, new[] { "Alpha Band", "First Light", "Noon", "Rock", "1999", "/" },
            new[] { "Alpha Band", "First Light", "Dusk", "Rock", "1999", "/" }, new[] { "Alpha Band", "Second Wind", "Gale", "Rock", "2003", "/" },
            new[] { "Alpha Band", "Second Wind", "Breeze", "Rock", "2003", "/" }, new[] { "Bravo Duo", "Echoes", "Ping", "Pop", "2010", "/" },
            new[] { "Bravo Duo", "Echoes", "Pong", "Pop", "2010", "/" }, new[] { "Bravo Duo", "Mirrors", "Glass", "Pop", "2012", "/" },
            new[] { "Charlie X", "Night", "Moon", "Jazz", "1985", "/" }, new[] { "Charlie X", "Night", "Stars", "Jazz", "1985", "/" },
            new[] { "Charlie X", "Night", "Owl", "Jazz", "1985", "/" }, new[] { "Delta Trio", "Blue Notes", "Cool", "Jazz", "1962", "JAZZCD" },
            new[] { "Delta Trio", "Blue Notes", "Warm", "Jazz", "1962", "JAZZCD" }, new[] { "Bravo Duo", "Live", "Ping Live", "Pop", "2015", "JAZZCD" },
        };

        // A database with the tracks (IDs 1-14 in the order above; Glass is copyrighted, Ping Live has a remark),
        // the files of medium "/" as silent MPEG frames, and the settings that open it.
        private static string MakeCatalogue()
        {
            // A fresh GUID folder per call keeps tests from seeing each other's database or files.
            string dir = Path.Combine(Path.GetTempPath(), "sytatix-browse-" + Guid.NewGuid().ToString("N"));
            string db = Path.Combine(dir, "Music.mdb");
            Directory.CreateDirectory(dir);
            new clsDB().CreateDB(db);
            // One 417-byte frame with a fixed four-byte header; each file is three copies of it,
            // 1251 bytes in all.
            byte[] frame = new byte[417];
            frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x64;
            using (var c = new SqliteConnection("Data Source=" + db))
            {
                c.Open();
                for (int i = 0; i < Tracks.Length; i++)
                {
                    string[] t = Tracks[i];
                    // Medium "/" tracks live under the temp folder. JAZZCD tracks only get a
                    // stored path, the same one the path panel test expects to see shown.
                    string folder = t[5] == "/" ? Path.Combine(dir, "music", t[0], t[1]) : "/media/user/JAZZCD/" + t[0] + "/" + t[1];
                    string file = Path.Combine(folder, t[2] + ".mp3");
                    // JAZZCD files are never written, so File.Exists is false for IDs 12 to 14;
                    // the random playlist tests depend on this.
                    if (t[5] == "/")
                    {
                        Directory.CreateDirectory(folder);
                        File.WriteAllBytes(file, frame.Concat(frame).Concat(frame).ToArray());
                    }
                    // A new command per track keeps each parameter name added once; reusing one
                    // command would pile up duplicate parameters.
                    var cmd = c.CreateCommand();
                    cmd.CommandText = "INSERT INTO Tracks (ID,Medium,Path,Extension,Artist,Album,Title,Genre,Year,Track,Random,NumListened,Copyrighted,Original,Remark) " +
                        "VALUES (@i,@m,@p,'mp3',@a,@b,@t,@g,@y,@i,0,0,@c,0,@r)";
                    // @i fills both ID and Track. The (object) cast is needed because the two
                    // branches of the ternary, a string and DBNull, share no other type.
                    foreach (var p in new object[][] { new object[] { "@i", i + 1 }, new object[] { "@m", t[5] }, new object[] { "@p", file }, new object[] { "@a", t[0] },
                        new object[] { "@b", t[1] }, new object[] { "@t", t[2] }, new object[] { "@g", t[3] }, new object[] { "@y", t[4] },
                        new object[] { "@c", i == 7 ? 1 : 0 }, new object[] { "@r", i == 13 ? (object)"live" : DBNull.Value } })
                    {
                        cmd.Parameters.AddWithValue((string)p[0], p[1]);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
            // The settings point the program at the new database and at the temp folder as its
            // search path, so the next program start opens this catalogue.
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = dir;
            project.WriteSettings();
            Program.SaveMySetting("LastCompactDatabase", 0);
            return dir;
        }

        /// <summary>
        /// The returned folder is not needed here, because the written settings already lead the
        /// program to it.
        /// </summary>
        private static void Run(Action<frmMain> check)
        {
            MakeCatalogue();
            StartTests.RunProgram(check);
        }

        /// <summary>
        /// Reads an instance field, public or not, by name. A misspelt name makes GetField return
        /// null and the call throws; a field of another type throws on the cast.
        /// </summary>
        private static T F<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        // Clicks a command of the main window (menu, toolbar or context menu) the way a user does.
        private static void Click(object command)
        {
            // Only non-public PerformClick methods are looked up, so the command's type must have
            // one, or the call on a null MethodInfo throws.
            command.GetType().GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, null);
        }

        private static void Click(frmMain f, string command)
        {
            Click(F<object>(f, command));
        }

        // Runs act on the next modal window that match accepts, once it is shown.
        private static void When(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread, including inside the message loop of a
            // modal dialog. That is how it can reach a dialog while the click that opened it is
            // still blocked.
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
                if (dlg == null) return;
                // The timer is disposed before act runs, because act may open further modal loops
                // in which a live timer would fire again and act on the same dialog twice.
                t.Dispose();
                act(dlg);
            };
            t.Start();
        }

        // Answers the next file dialog with a file name.
        private static void FileDialog(string file)
        {
            // Matching by type name finds the file dialog's form. Its focused control takes the
            // name, and its accept button confirms it.
            When(d => d.GetType().Name == "DialogForm", d => { d.ActiveControl.Text = file; ((IButtonControl)d.AcceptButton).PerformClick(); });
        }

        /// <summary>
        /// These are the IDs of the grid's data rows in display order; with groups this includes
        /// rows under collapsed headers.
        /// </summary>
        private static int[] Shown(frmMain f)
        {
            return f.GRD.GRD.GetDataRows().Select(r => Convert.ToInt32(r["ID"])).ToArray();
        }

        /// <summary>
        /// Sorting makes the comparison independent of the grid's sort order and grouping.
        /// </summary>
        private static int[] Sorted(frmMain f)
        {
            return Shown(f).OrderBy(i => i).ToArray();
        }

        private static void MoveTo(frmMain f, int id)
        {
            f.GRD.MoveToID(id);
            // Lets queued window messages run so the move to the row takes effect before the next
            // command reads the current track.
            Application.DoEvents();
        }

        [Fact]
        public void SelectArtistContainsShowsOnlyThoseTracksUnderSelection()
        {
            Run(f =>
            {
                // Only "Charlie X" contains an x, so tracks 9 to 11 are expected.
                When(d => d is frmSelect, d => { F<Control>(d, "txtArtist").Text = "x"; ((frmSelect)d).cmdOK.PerformClick(); });
                Click(f, "mnuSelect");
                Assert.Equal(new[] { 9, 10, 11 }, Sorted(f));
                Assert.Equal(Properties.Resources.Selection, f.GRD.Title);
            });
        }

        [Fact]
        public void SelectKeywordIsLimitedToTheMediumAndWholeTextMatchesExactly()
        {
            Run(f =>
            {
                When(d => d is frmSelect, d =>
                {
                    // "ping" appears in Ping (6, medium "/") and Ping Live (14, JAZZCD). Limiting
                    // to JAZZCD leaves only 14.
                    F<Control>(d, "txtSearchAll").Text = "ping";
                    F<Control>(d, "cboMedium").Text = "JAZZCD";
                    ((frmSelect)d).cmdOK.PerformClick();
                });
                Click(f, "mnuSelect");
                Assert.Equal(new[] { 14 }, Sorted(f));
                // After a reset, a title of "ping" with whole-text matching accepts only the exact
                // title Ping (6), not Ping Live.
                When(d => d is frmSelect, d =>
                {
                    ((frmSelect)d).cmdReset.PerformClick();
                    F<Control>(d, "txtTitle").Text = "ping";
                    F<RadioButton>(d, "radSearchAll").Checked = true;
                    ((frmSelect)d).cmdOK.PerformClick();
                });
                Click(f, "mnuSelect");
                Assert.Equal(new[] { 6 }, Sorted(f));
            });
        }

        [Fact]
        public void ExtendedQuerySavedIsLoadedAfterARestartAndShowsTheSameTracks()
        {
            string qry = Path.Combine(Path.GetTempPath(), "sytatix-" + Guid.NewGuid().ToString("N") + ".qry");
            int[] first = null;
            Run(f =>
            {
                When(d => d is VALSANO.DBQuery.frmSelectExtended, d =>
                {
                    var field = F<ComboBox>(d, "cboField");
                    // Each triple is field, relation index and value, and the expected IDs are the
                    // tracks whose artist contains an o and whose year is after 2000. That is
                    // Bravo Duo's 6, 7, 8 and 14. Delta Trio has an o but is from 1962.
                    foreach (var c in new[] { new[] { "Artist", "6", "o" }, new[] { "Year", "2", "2000" } })
                    {
                        field.SelectedItem = c[0];
                        F<ComboBox>(d, "cboRelation").SelectedIndex = int.Parse(c[1]);
                        F<ComboBox>(d, "cboValue").Text = c[2];
                        F<Button>(d, "cmdAdd").PerformClick();
                    }
                    // Armed before cmdSave because saving shows the file dialog modally; the
                    // nested When answers it with the query path.
                    FileDialog(qry);
                    F<Button>(d, "cmdSave").PerformClick();
                    F<Button>(d, "cmdOK").PerformClick();
                });
                Click(f, "mnuSelectExtended");
                first = Sorted(f);
            });
            // Asserted after Run returns, since first is filled inside the check.
            Assert.Equal(new[] { 6, 7, 8, 14 }, first);
            // No new catalogue is made, so the program restarts on the settings and database of
            // the first run. It is expected to start with all 14 tracks, not the earlier
            // selection.
            StartTests.RunProgram(f =>
            {
                Assert.Equal(14, Shown(f).Length);
                When(d => d is VALSANO.DBQuery.frmSelectExtended, d =>
                {
                    FileDialog(qry);
                    F<Button>(d, "cmdLoad").PerformClick();
                    F<Button>(d, "cmdOK").PerformClick();
                });
                Click(f, "mnuSelectExtended");
                Assert.Equal(first, Sorted(f));
                Assert.Equal(Properties.Resources.Selection, f.GRD.Title);
            });
        }

        [Fact]
        public void ExtendedQueryFileMapsRelationsAndYesNoAndSkipsUnknownLines()
        {
            string qry = Path.Combine(Path.GetTempPath(), "sytatix-" + Guid.NewGuid().ToString("N") + ".qry");
            // Of these five lines, NoSuchField and the relation Sounds are expected to be skipped,
            // leaving three conditions.
            File.WriteAllText(qry, "Year\tGreaterOrEqual\t2010\r\nNoSuchField\tEqual\tx\r\nArtist\tSounds\tx\r\nRemark\tEmpty\t\r\nCopyrighted\tEqual\tNo\r\n");
            Run(f =>
            {
                int conditions = -1;
                bool addEnabled = true;
                Button add = null;
                When(d => d is VALSANO.DBQuery.frmSelectExtended, d =>
                {
                    add = F<Button>(d, "cmdAdd");
                    addEnabled = add.Enabled;
                    FileDialog(qry);
                    F<Button>(d, "cmdLoad").PerformClick();
                    conditions = F<ListView>(d, "lvwConditions").Items.Count;
                    F<Button>(d, "cmdOK").PerformClick();
                });
                Click(f, "mnuSelectExtended");
                Assert.Equal(3, conditions);
                // With no value the Add button is disabled, and on the styled dialog it looks grey.
                Assert.False(addEnabled);
                // Equal red, green and blue components mean a shade of grey; the colour is printed
                // if the check fails.
                Assert.True(add.BackColor.R == add.BackColor.G && add.BackColor.G == add.BackColor.B, add.BackColor.ToString());
                Assert.Equal(new[] { 6, 7 }, Sorted(f));
            });
        }

        [Fact]
        public void ResetSelectionShowsAllTracksAgain()
        {
            Run(f =>
            {
                // Filtering on the artist of track 1 gives a selection that can then be reset.
                MoveTo(f, 1);
                Click(f, "mnuSelectArtist");
                Assert.True(f.CanResetSelection);
                Click(f, "mnuResetSelection");
                Assert.Equal(14, Shown(f).Length);
                Assert.Equal(Properties.Resources.AllTracks, f.GRD.Title);
                Assert.False(f.CanResetSelection);
            });
        }

        [Fact]
        public void QuickSearchFiltersAndEmptyRemovesItDefaultSortRestoresMediumAndPath()
        {
            Run(f =>
            {
                var cbo = F<Control>(f, "cboQuickSearch");
                MethodInfo keyDown = typeof(frmMain).GetMethod("cboQuickSearch_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                cbo.Text = "ping";
                // The KeyDown handler is called directly with Return, as if the key were pressed
                // in the box. "ping" matches 6 and 14 across both media.
                keyDown.Invoke(f, new object[] { cbo, new KeyEventArgs(Keys.Return) });
                Assert.Equal(new[] { 6, 14 }, Sorted(f));
                // An empty search removes the filter instead of matching everything.
                cbo.Text = "";
                keyDown.Invoke(f, new object[] { cbo, new KeyEventArgs(Keys.Return) });
                Assert.Equal(14, Shown(f).Length);
                Assert.Equal(Properties.Resources.AllTracks, f.GRD.Title);

                var sortKeys = f.GRD.GRD.RootTable.SortKeys;
                // A sort on Title descending is set first, so the default sort command has
                // something to undo.
                sortKeys.Clear();
                sortKeys.Add("Title", Janus.Windows.GridEX.SortOrder.Descending);
                Click(f.GRD.ToolBar1.Commands["cmdDefaultSort"]);
                Assert.Equal(new[] { "Medium", "Path" }, new[] { sortKeys[0].Column.Key, sortKeys[1].Column.Key });
                var rows = f.GRD.GRD.GetDataRows();
                // The grid order must equal Medium then Path, compared case-insensitively in the
                // current culture.
                Assert.Equal(rows.OrderBy(r => (string)r["Medium"], StringComparer.CurrentCultureIgnoreCase).ThenBy(r => (string)r["Path"], StringComparer.CurrentCultureIgnoreCase), rows);
            });
        }

        [Fact]
        public void SelectAllAndInvertSelectionSelectTheRecords()
        {
            Run(f =>
            {
                Click(f, "mnuSelectAll");
                Assert.Equal(14, f.GRD.GRD.SelectedItems.Count);
                // After select all, the move to track 5 and invert are expected to leave the 13
                // other tracks selected.
                MoveTo(f, 5);
                Click(f, "mnuInvertSelection");
                // Each selected item is mapped back to its data row to read the track ID.
                var selected = f.GRD.GRD.SelectedItems.Cast<GridEXSelectedItem>().Select(i => Convert.ToInt32(i.GetRow().DataRow["ID"])).ToList();
                Assert.Equal(13, selected.Count);
                Assert.DoesNotContain(5, selected);
            });
        }

        [Fact]
        public void FilterOnTheCurrentTracksArtistMediumAndFolder()
        {
            Run(f =>
            {
                MoveTo(f, 8);
                Click(f, "mnuSelectArtist");
                // Track 8 is Bravo Duo, whose tracks 6, 7, 8 and 14 span both media.
                Assert.Equal(new[] { 6, 7, 8, 14 }, Sorted(f));
                MoveTo(f, 14);
                Click(f, "mnuSelectMedia");
                // Track 14's medium JAZZCD gives 12 to 14. IDs 12 and 13 were outside the artist
                // selection, so the medium filter replaces it rather than narrowing it.
                Assert.Equal(new[] { 12, 13, 14 }, Sorted(f));
                Click(f, "mnuResetSelection");
                MoveTo(f, 4);
                Click(f, "mnuSelectDirectory");
                // Track 4's folder is Alpha Band/Second Wind, holding tracks 4 and 5.
                Assert.Equal(new[] { 4, 5 }, Sorted(f));
                Assert.Equal(Properties.Resources.Selection, f.GRD.Title);
            });
        }

        // Captions of the visible group headers once they are painted (FormattingRow adds the counts).
        private static string[] Captions(frmMain f)
        {
            f.GRD.GRD.Refresh();
            return f.GRD.GRD.GetRows().Where(r => r.RowType == RowType.GroupHeader).Select(r => r.GroupCaption).ToArray();
        }

        [Fact]
        public void GroupByArtistAndAlbumShowsOneHeaderPerPairWithCountsAndUngroupToggles()
        {
            Run(f =>
            {
                Click(f, "mnuGroupByArtistAlbum");
                // Groups start collapsed, and an artist's count is its albums: Alpha Band has two,
                // Bravo Duo three (Echoes, Live, Mirrors).
                Assert.Equal(new[] { "Artist: Alpha Band  (2)", "Artist: Bravo Duo  (3)", "Artist: Charlie X  (1)", "Artist: Delta Trio  (1)" }, Captions(f));
                // Finding track 8 expands Bravo Duo, so its album headers appear with track
                // counts: Echoes 2, Live 1, Mirrors 1.
                f.GRD.GRD.Find(new GridEXFilterCondition(f.GRD.GRD.RootTable.Columns["ID"], ConditionOperator.Equal, "8"), -1, 1);
                Assert.Equal(new[] { "Artist: Alpha Band  (2)", "Artist: Bravo Duo  (3)", "Album: Echoes  (2)", "Album: Live  (1)", "Album: Mirrors  (1)",
                    "Artist: Charlie X  (1)", "Artist: Delta Trio  (1)" }, Captions(f));
                Assert.Equal(InheritableBoolean.True, F<UICommand>(f, "mnuGroupByArtistAlbum").Checked);
                Assert.Equal(InheritableBoolean.True, F<UICommand>(f, "mnuUnGroup").Enabled);

                Click(f, "mnuUnGroup");
                Assert.Equal(0, f.GRD.GRD.RootTable.Groups.Count);
                Assert.Equal(InheritableBoolean.False, F<UICommand>(f, "mnuGroupByArtistAlbum").Checked);
                Assert.Equal(InheritableBoolean.False, F<UICommand>(f, "mnuUnGroup").Enabled);
                // The grid's own group button restores the Artist then Album grouping.
                Click(f.GRD.cmdGroup);
                Assert.Equal(new[] { "Artist", "Album" }, f.GRD.GRD.RootTable.Groups.Cast<GridEXGroup>().Select(g => g.Column.Key));
            });
        }

        // The files the command adds to the playlist (which keeps the entries of earlier runs).
        private static List<string> Added(frmMain f, string command)
        {
            // The first cell of each playlist row holds the file path.
            Func<List<string>> files = () => f.playlistControl1.GRD.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
            List<string> before = files();
            Click(f, command);
            List<string> added = files();
            // List.Remove drops one occurrence per earlier entry, so a file added again by this
            // command still counts.
            before.ForEach(b => added.Remove(b));
            return added;
        }

        [Fact]
        public void RandomTenTitlesPutsTenCatalogueTracksIntoThePlaylist()
        {
            Run(f =>
            {
                var files = Added(f, "mnuRandom10Titles");
                Assert.Equal(10, files.Distinct().Count());
                // Each entry must exist on disk and end with a catalogue title, so none of the
                // JAZZCD tracks can be among them.
                Assert.All(files, file => Assert.True(File.Exists(file) && Tracks.Any(t => file.EndsWith("/" + t[2] + ".mp3"))));
            });
        }

        [Fact]
        public void RandomFiftyTitlesAddsOnlyTheTracksWhoseFilesAreThereEachOnce()
        {
            Run(f =>
            {
                var files = Added(f, "mnuRandom50Titles");
                // Only 11 files exist, so asking for 50 is expected to add exactly those 11, with
                // no repeats.
                Assert.Equal(11, files.Distinct().Count());
                Assert.Equal(11, files.Count);
            });
        }

        [Fact]
        public void RandomizeGivesNewNumbersAndSortsByThem()
        {
            Run(f =>
            {
                Click(f, "mnuRandomize");
                var rows = f.GRD.GRD.GetDataRows();
                int[] numbers = rows.Select(r => Convert.ToInt32(r["Random"])).ToArray();
                Assert.Equal("Random", f.GRD.GRD.RootTable.SortKeys[0].Column.Key);
                Assert.Equal(numbers.OrderBy(n => n), numbers);
                // All tracks were stored with Random 0. More than 10 distinct values in the grid
                // and more than 10 non-zero rows in the database show the numbers were generated
                // and written.
                Assert.True(numbers.Distinct().Count() > 10);
                var cmd = Program.DbConn.CreateCommand();
                cmd.CommandText = "SELECT COUNT(*) FROM Tracks WHERE [Random] <> 0";
                Assert.True(Convert.ToInt32(cmd.ExecuteScalar()) > 10);
            });
        }

        [Fact]
        public void RefreshReadsChangesKeepingFilterGroupingAndCurrentTrack()
        {
            Run(f =>
            {
                MoveTo(f, 9);
                Click(f, "mnuSelectArtist");
                Click(f, "mnuGroupByAlbum");
                MoveTo(f, 10);
                // Changing the title behind the grid's back checks that Requery reads the database
                // again instead of showing cached rows.
                var cmd = Program.DbConn.CreateCommand();
                cmd.CommandText = "UPDATE Tracks SET Title = 'Sun' WHERE ID = 9";
                cmd.ExecuteNonQuery();
                // Expected afterwards: the Charlie X filter (9 to 11), the Album grouping, the
                // current track 10 and the new title Sun.
                Click(f, "mnuRequery");
                Assert.Equal(new[] { 9, 10, 11 }, Sorted(f));
                Assert.Equal("Sun", f.GRD.GRD.GetDataRows().First(r => Convert.ToInt32(r["ID"]) == 9)["Title"]);
                Assert.Equal("Album", f.GRD.GRD.RootTable.Groups[0].Column.Key);
                Assert.Equal(10, f.GRD.CurrentValue("ID").SafeInt());
            });
        }

        [Fact]
        public void ConfigureColumnsHidesAColumnAndTheLayoutIsKeptInTheIniFile()
        {
            string ini = null;
            Run(f =>
            {
                ini = f.GRD.IniFilename;
                When(d => d is KS.GridMain.Dialog.frmFieldList, d =>
                {
                    var list = F<CheckedListBox>(d, "lstFields");
                    // Unchecking Year in the field list and accepting hides that column.
                    list.SetItemChecked(list.Items.IndexOf("Year"), false);
                    ((IButtonControl)d.AcceptButton).PerformClick();
                });
                Click(f, "mnuConfigureColumns");
                Assert.False(f.GRD.GRD.RootTable.Columns["Year"].Visible);
                Assert.True(f.GRD.GRD.RootTable.Columns["Title"].Visible);
            });
            // The ini file is read after Run returns, and the 0 or 1 after each column name
            // matches the visibility set above.
            string[] lines = File.ReadAllLines(ini);
            File.Delete(ini);
            Assert.Contains(lines, l => l.StartsWith("Year=0,"));
            Assert.Contains(lines, l => l.StartsWith("Title=1,"));
        }

        [Fact]
        public void ExportWritesTheShownTracksToTheNamedFile()
        {
            string csv = Path.Combine(Path.GetTempPath(), "sytatix-" + Guid.NewGuid().ToString("N") + ".csv");
            Run(f =>
            {
                MoveTo(f, 12);
                Click(f, "mnuSelectArtist");
                // The export's save dialog is modal, so its answer is armed before the click. The
                // selection of track 12's artist holds 12 and 13.
                FileDialog(csv);
                Click(f, "mnuExport");
            });
            string[] lines = File.ReadAllLines(csv);
            // One header line plus the two Delta Trio tracks.
            Assert.Equal(3, lines.Length);
            Assert.Contains("Title", lines[0]);
            Assert.StartsWith("12,", lines[1]);
            Assert.Contains("Cool", lines[1]);
            Assert.Contains("Warm", lines[2]);
        }

        [Fact]
        public void TheGridsScrollBarSitsAtItsRightEdgeThoughTheProgramLeavesItsLayoutSuspended()
        {
            Run(f =>
            {
                GridEX g = f.GRD.GRD;
                g.Refresh();
                Application.DoEvents();
                // DataGridView's non-public scroll bar property is read from the grid, so the grid
                // must be a DataGridView.
                var bar = (Control)typeof(DataGridView).GetProperty("VerticalScrollBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
                Assert.True(bar.Visible, g.Size + " " + bar.Bounds + " " + g.RowCount);
                // The bar must reach within two pixels of the client's right edge and cover more
                // than half its height; sizes are printed on failure.
                Assert.True(bar.Right >= g.ClientSize.Width - 2 && bar.Height > g.ClientSize.Height / 2, bar.Bounds.ToString());
            });
        }

        [Fact]
        public void PathPanelShowsTheCurrentTracksFileOrItsStoredPathAndADoubleClickOpensItsFolder()
        {
            string bin = Path.Combine(Path.GetTempPath(), "sytatix-bin-" + Guid.NewGuid().ToString("N")), log = Path.Combine(bin, "log"), path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            string folder = null;
            try
            {
                Run(f =>
                {
                    var panel = F<Janus.Windows.UI.StatusBar.UIStatusBar>(f, "StatusBar1").Panels["Path"];
                    MoveTo(f, 6);
                    Assert.True(File.Exists(panel.Text));
                    Assert.EndsWith("/Bravo Duo/Echoes/Ping.mp3", panel.Text);
                    folder = Path.GetDirectoryName(panel.Text) + "/";
                    // An error box instead of the file manager is closed, so the check below fails.
                    var closer = new Timer { Interval = 100 };
                    // The timer closes every other visible form, so an error box cannot block the
                    // handler call; the log then stays empty and the final check fails.
                    closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(d => d.Visible && !(d is frmMain)).ToList().ForEach(d => d.Close());
                    closer.Start();
                    // The handler is invoked directly with a null sender and the Path panel as its
                    // argument.
                    f.GetType().GetMethod("StatusBar1_PanelDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, new Janus.Windows.UI.StatusBar.StatusBarEventArgs(panel) });
                    closer.Dispose();
                    MoveTo(f, 13);
                    // The unmounted medium's file does not exist, so the panel shows the stored
                    // path.
                    Assert.Equal("/media/user/JAZZCD/Delta Trio/Blue Notes/Warm.mp3", panel.Text);
                    // The script may run after the handler returns, so the log is awaited for up
                    // to 100 polls of 50 ms, five seconds.
                    for (int i = 0; i < 100 && !File.Exists(log); i++)
                        System.Threading.Thread.Sleep(50);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // Exactly one line, the folder with its trailing slash, shows the double-click opened
            // the folder once.
            Assert.Equal(new[] { folder }, File.ReadAllLines(log));
        }
    }
}
