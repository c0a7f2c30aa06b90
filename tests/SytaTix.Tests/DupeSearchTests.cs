/*
 * Tests the duplicate search from the Extras menu. Seed writes a database of title, artist and
 * album rows and the settings that open it. After the program has started, Search calls the menu
 * handler by reflection, while WithDialogs answers the options dialog with the chosen thresholds
 * and presses OK on any other modal window. The result is read from the grid's table: rows are
 * grouped by the value of its last column, and each group becomes one cluster of IDs. Deleting and
 * resetting the selection are then checked against the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Mono.Data.Sqlite;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    public class DupeSearchTests
    {
        /// <summary>Runs action; each modal window it opens is handed once to answer (from a timer on the UI thread).</summary>
        internal static void WithDialogs(Action action, Action<Form> answer)
        {
            // Remembers the forms already answered, so each modal window is handed to answer once,
            // although the timer ticks many times while the window is open.
            var seen = new HashSet<Form>();
            // The timer is disposed when the action returns. Being a Windows Forms timer, it ticks
            // only while messages are pumped, as they are in the modal loops inside the action.
            using (var t = new Timer { Interval = 50 })
            {
                t.Tick += (s, e) =>
                {
                    // A copy of the open forms is taken, because answering one may close it and
                    // change OpenForms while the loop runs.
                    foreach (Form d in Application.OpenForms.Cast<Form>().ToList())
                        if (d.Modal && d.Visible && seen.Add(d)) answer(d);
                };
                t.Start();
                action();
            }
        }

        /// <summary>Clicks the button of a window (e.g. a message box) whose caption is text.</summary>
        internal static void Click(Control c, string text)
        {
            // Searches all nested controls depth first and clicks each button whose caption,
            // without the "&" mnemonic, equals text.
            foreach (Control b in c.Controls)
            {
                if (b is Button && b.Text.Replace("&", "") == text) ((Button)b).PerformClick();
                else Click(b, text);
            }
        }

        internal static void Handler(frmMain f, string name)
        {
            // The handler is private and is called with a null sender and null event arguments.
            typeof(frmMain).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { null, null });
        }

        /// <summary>A catalogue of "Title|Artist|Album" rows (IDs from 1), saved as the program's database.</summary>
        private static void Seed(params string[] tracks)
        {
            string dir = Path.Combine(Path.GetTempPath(), "sytatix-dupes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string db = Path.Combine(dir, "Music.mdb");
            new clsDB().CreateDB(db);
            using (var c = new SqliteConnection("Data Source=" + db))
            {
                c.Open();
                foreach (string t in tracks)
                {
                    string[] v = t.Split('|');
                    // Only these columns are set; the path points into the folder, but no file is
                    // created there.
                    var cmd = new SqliteCommand("INSERT INTO Tracks (Medium, Path, Extension, Title, Artist, Album) VALUES ('/', @p, 'mp3', @t, @a, @b)", c);
                    cmd.Parameters.AddWithValue("@p", Path.Combine(dir, v[0] + ".mp3"));
                    cmd.Parameters.AddWithValue("@t", v[0]);
                    cmd.Parameters.AddWithValue("@a", v[1]);
                    cmd.Parameters.AddWithValue("@b", v[2]);
                    cmd.ExecuteNonQuery();
                }
            }
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = dir;
            project.WriteSettings();
        }

        /// <summary>Extras > Duplicate search with these options (threshold 0: Cancel); the clusters shown, e.g. "1,2 3,4".</summary>
        private static string Search(frmMain f, double threshold, double cluster = 0.66667)
        {
            // A threshold of 0 or less presses Cancel; every window other than the options dialog,
            // such as a message box, gets OK.
            WithDialogs(() => Handler(f, "mnuDupeSearch_Click"), d =>
            {
                var o = d as SytaTix.FuzzyDupes.frmDupeSearchOptions;
                if (o == null)
                    Click(d, "OK");
                else if (threshold <= 0)
                    ((Button)o.CancelButton).PerformClick();
                else
                {
                    o.Threshold = threshold;
                    o.ClusterThreshold = cluster;
                    ((Button)o.AcceptButton).PerformClick();
                }
            });
            DataTable t = f.GRD.DS.Tables[0];
            // Rows are grouped by their last column, and GroupBy keeps the order in which each key
            // first appears. IDs within a cluster are joined by commas and clusters by a space:
            // for example, rows 1 and 2 with one key and rows 3 and 4 with another give "1,2 3,4".
            return string.Join(" ", t.Rows.Cast<DataRow>().GroupBy(r => r[t.Columns.Count - 1]).Select(g => string.Join(",", g.Select(r => r["ID"]))));
        }

        [Fact]
        public void DuplicateSearchShowsClustersAndDeletesById()
        {
            // Rows 1 and 2 differ only in letter case, a trailing space and the word order of the
            // artist; rows 3 and 4 are identical; rows 5 and 6 are unlike the others.
            Seed("Yesterday|The Beatles|Help!", "yesterday |Beatles, The|Help!", "Let It Be|The Beatles|Let It Be",
                "Let It Be|The Beatles|Let It Be", "Hey Jude|The Beatles|Hey Jude", "Waterloo|ABBA|Waterloo");
            StartTests.RunProgram(f =>
            {
                // Cancelling must leave the full catalogue of six rows shown.
                Search(f, 0);
                Assert.Equal(Properties.Resources.AllTracks, f.GRD.Title);
                Assert.Equal(6, f.GRD.GRD.RowCount);

                Assert.Equal("1,2 3,4", Search(f, 90));
                // One group header for each of the two clusters.
                Assert.Equal(2, f.GRD.GRD.GetRows().Count(r => r.RowType == RowType.GroupHeader));
                // A search within the result shown: the higher threshold drops the near pair.
                Assert.Equal("3,4", Search(f, 95));

                f.GRD.GRD.ExpandGroups();
                // The groups are expanded first so the record row of ID 4 can be found and made
                // current.
                f.GRD.GRD.Row = Array.FindIndex(f.GRD.GRD.GetRows(), r => r.RowType == RowType.Record && r.Cells["ID"].Value.ToString() == "4");
                // The confirmation is answered with Yes.
                WithDialogs(() => Handler(f, "mnuDeleteFromDB_Click"), d => Click(d, "Yes"));
                // After the delete only row 3 of its cluster is left in the shown table.
                Assert.Equal("3", string.Join(",", f.GRD.DS.Tables[0].Select().Select(r => r["ID"])));

                Handler(f, "mnuResetSelection_Click");
                Assert.Equal(Properties.Resources.AllTracks, f.GRD.Title);
                // Resetting the selection shows the whole catalogue again, without the deleted ID
                // 4.
                Assert.Equal(new[] { 1, 2, 3, 5, 6 }, f.GRD.DS.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])).OrderBy(i => i));
            });
        }

        [Fact]
        public void ClusterThresholdDecidesWhetherARowSimilarToOnlyPartOfAClusterJoins()
        {
            // 1~2 and 1~3 reach 90 %, 2~3 does not: 3 is similar to half of the cluster {1,2}.
            Seed("Love Me Tender|Elvis Presley|Hits", "Love Me Tenderly|Elvis Presley|Hits", "Love Me Tender (Live)|Elvis Presley|Hits");
            StartTests.RunProgram(f =>
            {
                // At the default cluster threshold, row 3 does not join {1,2}.
                Assert.Equal("1,2", Search(f, 90));
                Handler(f, "mnuResetSelection_Click");
                // A cluster threshold of 0.5 is enough for a row that is similar to one of the two
                // members, so row 3 joins.
                Assert.Equal("1,2,3", Search(f, 90, 0.5));
            });
        }
    }
}
