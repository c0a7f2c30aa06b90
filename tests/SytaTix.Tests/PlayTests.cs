/*
 * Tests playback end to end. Each test builds a fresh temp folder of tagged silent MP3s and a new
 * database through Run, starts the program and imports the files. It then drives the main form,
 * playlist, player and engine, either directly or through private handlers and fields reached by
 * reflection. The engine's clock and end-of-track syncs post to the message loop, so any assertion
 * about track changes or position only holds after Wait has pumped that loop. One test starts the
 * program a second time to check that the playlist is restored from the first run.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using KS.Common;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    /// <summary>
    /// Playing music: the catalogue's Play commands, the internal player over the silent engine, the playlist,
    /// equalizer, waveform, marquee, view toggles and keys, on a real database with short tagged MP3 files.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// Folder of the current test's files. Run sets it before any Mp3 call, and the expected
        /// paths in the assertions are built from it.
        /// </summary>
        private string mDir;

        // Silent MPEG-1 layer III frames (32 kbit/s, 44.1 kHz, mono) of the given length, tagged.
        private string Mp3(string name, string artist, string title, double seconds, bool cover = false)
        {
            string p = Path.Combine(mDir, name);
            // One MPEG-1 layer III frame carries 1152 samples, so the frame count is seconds ×
            // 44100 / 1152, truncated. 1.5 s gives 57 frames and 12 s gives 459 (about 11.99 s),
            // so each file comes out slightly shorter than asked.
            using (var fs = File.Create(p))
                for (int i = 0; i < (int)(seconds * 44100 / 1152); i++)
                {
                    // A new zeroed array per frame; only the four header bytes are set and the
                    // body stays zero.
                    var fr = new byte[104];
                    fr[0] = 0xFF; fr[1] = 0xFB; fr[2] = 0x10; fr[3] = 0xC4;
                    fs.Write(fr, 0, fr.Length);
                }
            // The finished file is reopened to add artist and title, which the playlist and
            // marquee show as "artist - title".
            using (var f = TagLib.File.Create(p))
            {
                f.Tag.Performers = new[] { artist };
                f.Tag.Title = title;
                // Only track 01 gets a cover: an 8×8 blank bitmap saved as PNG. The album-art
                // tests depend on Red having a cover and Green having none.
                if (cover)
                    using (var bmp = new System.Drawing.Bitmap(8, 8))
                    using (var ms = new MemoryStream())
                    {
                        bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        f.Tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(ms.ToArray())) };
                    }
                f.Save();
            }
            return p;
        }

        /// <summary>A database and music folder of four tracks (the last one 12 s long), read in and shown.</summary>
        private void Run(Action<frmMain> check, Action<clsProject> setup = null)
        {
            mDir = Path.Combine(Path.GetTempPath(), "sytatix-play-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mDir);
            // The tests assume the grid lists these as rows 0–3 in this order (Red, Green, Blue,
            // Long), and that only Long lasts long enough to pause, seek and drag in.
            string[] files = { Mp3("01 Red.mp3", "Testers", "Red", 1.5, true), Mp3("02 Green.mp3", "Testers", "Green", 1.5),
                Mp3("03 Blue.mp3", "Band", "Blue", 1.5), Mp3("04 Long.mp3", "Band", "Long", 12) };
            string db = Path.Combine(mDir, "Music.mdb");
            // Settings are written before the program starts so it opens this database and search
            // path. setup can change any project option first, such as the player or the album-art
            // tool.
            new clsDB().CreateDB(db);
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = mDir;
            if (setup != null)
                setup(project);
            project.WriteSettings();
            StartTests.RunProgram(f =>
            {
                using (var tf = new clsTaggedMediaFile())
                {
                    // The import runs inside the program on Program.DbConn, the same connection
                    // that Scalar later queries for play counts.
                    tf.InitDB(Program.DbConn);
                    foreach (string p in files)
                        tf.AddUpdateFile(p, KS.Common.DriveInfo.DriveLetter2Medium(p), 0);
                }
                // Requery makes the imported rows visible in the grid. Clear drops any playlist
                // restored from an earlier run, so each test starts with an empty list.
                f.GRD.Requery();
                f.playlistControl1.Clear();
                // Keeps the compact-database question (after nine closes) from blocking the close.
                Program.SaveMySetting("LastCompactDatabase", 0);
                check(f);
                // Reached only when check returns normally; it leaves the engine stopped before
                // the program closes, even if a test ends mid-track.
                f.playerControl1.StopSound();
            });
        }

        /// <summary>
        /// Finds the first instance method with this name and argument count, private ones
        /// included, so event handlers can be run without clicking. When overloads share a count,
        /// the first one found is used.
        /// </summary>
        private static object Call(object o, string name, params object[] args)
        {
            var m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m.Invoke(o, args);
        }

        private static T Field<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a wrong name fails here with an
            // exception, as does a wrong T.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        // Lets the program's message loop run (the engine's clock and syncs post to it) until cond holds.
        private static bool Wait(Func<bool> cond, double seconds)
        {
            // Returns the condition's final value so the caller can assert on it. Wait(() =>
            // false, n) is used as a plain n-second pump.
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!cond() && DateTime.Now < until)
            {
                // DoEvents is what lets the posted clock ticks and syncs run on this thread;
                // sleeping alone would hold them back.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return cond();
        }

        private static void Select(frmMain f, params int[] rows)
        {
            var g = (DataGridView)f.GRD.GRD;
            // Setting Row moves the current row. offset is the gap between the asked row and the
            // index the grid actually made current: asking for row 0 and landing on index 1
            // selects indices 1, 2, 3 for rows 0, 1, 2. rows must not be empty.
            f.GRD.GRD.Row = rows[0];
            int offset = g.CurrentRow.Index - rows[0];
            foreach (int r in rows)
                g.Rows[r + offset].Selected = true;
        }

        private static string Playlist(frmMain f)
        {
            // Column 1 holds "artist - title". The join uses commas with no spaces, so
            // expectations read "Testers - Red,Testers - Green".
            return string.Join(",", f.playlistControl1.GRD.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
        }

        private static string Current(frmMain f)
        {
            // A null current row, when nothing has been played yet, gives null rather than
            // throwing.
            return Field<DataGridViewRow>(f.playlistControl1, "m_Current")?.Cells[1].Value as string;
        }

        private static object Scalar(string sql)
        {
            // The connection is cast through object so ExecuteScalar can run raw SQL against the
            // database the program writes play counts to.
            using (var cmd = ((DbConnection)(object)Program.DbConn).CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        // A script that writes a line of its arguments, each in brackets, to the log.
        private static string LoggingScript(out string log)
        {
            log = Path.Combine(Path.GetTempPath(), "sytatix-script-" + Guid.NewGuid().ToString("N") + ".log");
            // Appends each argument in brackets, then a newline, so one launch writes one line:
            // arguments /add and a path become [/add][path].
            File.WriteAllText(log + ".sh", "#!/bin/sh\nfor a in \"$@\"; do printf '[%s]' \"$a\" >> " + log + "; done; echo >> " + log + "\n");
            // chmod +x lets the program start the .sh directly as its player or tool command.
            System.Diagnostics.Process.Start("chmod", "+x " + log + ".sh").WaitForExit();
            return log + ".sh";
        }

        [Fact]
        public void PlayOnThreeRowsFillsThePlaylistPlaysThemInTurnAndCountsThePlays()
        {
            Run(f =>
            {
                // Rows 0–2 are Red, Green and Blue; Play replaces the playlist with them and
                // starts the first.
                Select(f, 0, 1, 2);
                Call(f, "mnuPlay_Click", null, null);
                Assert.Equal("Testers - Red,Testers - Green,Band - Blue", Playlist(f));
                Assert.True(f.playerControl1.IsPlaying);
                Assert.Equal("Testers - Red", Current(f));
                Assert.Contains("Testers - Red", f.display1.Text);
                // Red lasts about 1.5 s, so within 5 s its end should hand over to Green.
                Assert.True(Wait(() => Current(f) == "Testers - Green" && f.playerControl1.IsPlaying, 5), "the next track did not follow");
                Select(f, 3);
                // Adding Long while Green plays appends it without changing the current track.
                Call(f, "mnuAddToPlaylist_Click", null, null);
                Assert.Equal("Testers - Red,Testers - Green,Band - Blue,Band - Long", Playlist(f));
                // A sum of 4 with all four rows dated means each track, Long included though it
                // was only just added, has been counted once at this point.
                Assert.Equal(4L, Convert.ToInt64(Scalar("SELECT Sum(NumListened) FROM Tracks")));
                Assert.Equal(4L, Convert.ToInt64(Scalar("SELECT Count(*) FROM Tracks WHERE LastListened IS NOT NULL")));
                // Green and then Blue play out (about 1.5 s each) before Long, so 6 s leaves room
                // to reach it.
                Assert.True(Wait(() => Current(f) == "Band - Long", 6), "the playlist did not reach the added track");
            });
        }

        [Fact]
        public void AnotherPlayerOrWinampGetsTheFileOnItsCommandLine()
        {
            string log, script = LoggingScript(out log);
            // The script runs as a separate process, so lines waits up to 10 s for n lines and
            // then returns whatever the log holds.
            Func<int, string[]> lines = n => { Wait(() => File.Exists(log) && File.ReadAllLines(log).Length >= n, 10); return File.Exists(log) ? File.ReadAllLines(log) : new string[0]; };
            // The setup, given as the last argument, selects the Other player with the logging
            // script and the $FILE templates before the program starts.
            Run(f =>
            {
                Select(f, 0, 1);
                Call(f, "mnuPlay_Click", null, null);
                Select(f, 2);
                Call(f, "mnuAddToPlaylist_Click", null, null);
                // Each file gets its own launch: Play uses PlayerParamsPlay, and enqueue uses
                // PlayerParamsEnqueue, which the script logs as [/add][path].
                Assert.Equal(new[] { "[" + mDir + "/01 Red.mp3]", "[" + mDir + "/02 Green.mp3]", "[/add][" + mDir + "/03 Blue.mp3]" }, lines(3));
                // With an external player the internal playlist stays empty.
                Assert.Equal(0, f.playlistControl1.GRD.RowCount);
                Program.Project.Player = clsProject.enuPlayers.WinAmp;
                Program.Project.WinampPath = script;
                Select(f, 2);
                Call(f, "mnuAddToPlaylist_Click", null, null);
                // With WinAmp chosen, WinampPath is started with /ADD in capitals before the path,
                // not the configured /add.
                Assert.Equal("[/ADD][" + mDir + "/03 Blue.mp3]", lines(4).Last());
            }, p => { p.Player = clsProject.enuPlayers.Other; p.PlayerCommandline = script; p.PlayerParamsPlay = "\"$FILE\""; p.PlayerParamsEnqueue = "/add \"$FILE\""; });
        }

        [Fact]
        public void PlayerPausesHoldsStopsRewindsSkipsAndShowsTheCover()
        {
            Run(f =>
            {
                PlayerControl pc = f.playerControl1;
                var engine = BassEngine.Instance;
                // Long comes first so there are 12 s to pause, hold and resume before the list
                // moves on.
                f.playlistControl1.AddFile(Path.Combine(mDir, "04 Long.mp3"));
                f.playlistControl1.AddFile(Path.Combine(mDir, "01 Red.mp3"));
                f.playlistControl1.PlayFile();
                // ChannelLength is in seconds; the 459 frames of Long give about 11.99 s.
                Assert.InRange(engine.ChannelLength, 11.5, 12.5);
                Assert.True(Wait(() => engine.ChannelPosition >= 1, 3), "the position did not run");
                pc.Pause();
                double held = engine.ChannelPosition;
                // Pumps 1.2 s while paused; the position must not move during it.
                Wait(() => false, 1.2);
                Assert.False(pc.IsPlaying);
                Assert.Equal(held, engine.ChannelPosition);
                pc.Play();
                Assert.True(Wait(() => engine.ChannelPosition != held, 2), "playing did not resume");
                // Resuming continues from the held point, so shortly afterwards the position lies
                // within 0.9 s past it, not back at 0.
                Assert.InRange(engine.ChannelPosition, held, held + 0.9);
                pc.StopSound();
                Assert.False(pc.IsPlaying);
                // Stopping also rewinds the position to 0.
                Assert.Equal(0, engine.ChannelPosition);
                f.playlistControl1.PlayNextFile();
                Assert.Equal("Testers - Red", Current(f));
                // Red is the second entry and carries a cover, so showing album art fills
                // picAlbumArt and switches to tab 1.
                pc.ShowAlbumArtInMainWindow();
                Assert.NotNull(Field<PictureBox>(f, "picAlbumArt").Image);
                Assert.Equal(1, Field<Janus.Windows.UI.Tab.UITab>(f, "uiTabMain").SelectedIndex);
                // Red is the last entry and lasts about 1.5 s, so playback ends by itself within 4
                // s.
                Assert.True(Wait(() => !pc.IsPlaying, 4), "the end of the list did not stop");
                pc.ShowAlbumArtInMainWindow();
                // With nothing playing, the same call goes back to tab 0.
                Assert.Equal(0, Field<Janus.Windows.UI.Tab.UITab>(f, "uiTabMain").SelectedIndex);
            });
        }

        [Fact]
        public void AnExpiredTrialStopsPlaybackWithTheReminder()
        {
            Run(f =>
            {
                int shown = 0;
                // A WinForms timer ticks on the UI thread, including inside the reminder's modal
                // loop, so it can close each reminder and count it.
                var closer = new System.Windows.Forms.Timer { Interval = 50 };
                closer.Tick += (s, e) =>
                {
                    foreach (var d in Application.OpenForms.OfType<frmEvaluationExpired>().ToList())
                    {
                        shown++;
                        d.Close();
                    }
                };
                string key = Program.trial.RegSubKey;
                // The current value is saved here and restored in finally, or deleted if there was
                // none, so the expired state does not outlast the test.
                object saved = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key).GetValue("Data");
                try
                {
                    // This value puts the trial into the expired state that the test checks for.
                    Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key).SetValue("Data", "20000101");
                    closer.Start();
                    string red = Path.Combine(mDir, "01 Red.mp3");
                    // At most 16 tries, since the reminder need not appear on the first play; the
                    // loop stops once it has. PlayFile returns true on each try.
                    for (int i = 0; i < 16 && shown == 0; i++)
                        Assert.True(f.playerControl1.PlayFile(red));
                    // Exactly one reminder appears, and after it nothing is playing.
                    Assert.Equal(1, shown);
                    Assert.False(f.playerControl1.IsPlaying);
                }
                finally
                {
                    closer.Dispose();
                    if (saved != null)
                        Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key).SetValue("Data", saved);
                    else
                        Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key).DeleteValue("Data", false);
                }
            });
        }

        [Fact]
        public void PlaylistReordersRemovesAndComesBackAfterARestart()
        {
            Run(f =>
            {
                PlaylistControl pl = f.playlistControl1;
                foreach (string n in new[] { "01 Red.mp3", "02 Green.mp3", "03 Blue.mp3" })
                    pl.AddFile(Path.Combine(mDir, n));
                ToolStripItemCollection menu = pl.GRD.ContextMenuStrip.Items;
                pl.GRD.ClearSelection();
                pl.GRD.Rows[0].Selected = true;
                // Move down on row 0 swaps Red and Green.
                menu.Cast<ToolStripItem>().First(i => i.Text == "Move down").PerformClick();
                Assert.Equal("Testers - Green,Testers - Red,Band - Blue", Playlist(f));
                pl.GRD.ClearSelection();
                pl.GRD.Rows[2].Selected = true;
                // Removing row 2 (Blue) leaves two entries.
                menu.Cast<ToolStripItem>().First(i => i.Text == "Remove").PerformClick();
                Assert.Equal("Testers - Green,Testers - Red", Playlist(f));
                // PlayFile plays the row of the current cell, here Red.
                pl.GRD.CurrentCell = pl.GRD.Rows[1].Cells[1];
                pl.PlayFile();
                Assert.Equal("Testers - Red", Current(f));
            });
            // Run clears the playlist first, so the loaded one is checked before that.
            StartTests.RunProgram(f =>
            {
                // The second start restores both the order and the current entry from the first
                // run.
                Assert.Equal("Testers - Green,Testers - Red", Playlist(f));
                Assert.Equal("Testers - Red", Current(f));
                // A web address in a .pls playlist stays as it is.
                string pls = Path.Combine(mDir, "radio.pls");
                File.WriteAllText(pls, "[playlist]\r\nFile1=http://radio.example/live\r\nTitle1=Radio\r\nLength1=-1\r\n");
                f.playlistControl1.AddFile(pls);
                // Column 0 holds the entry's path or address.
                Assert.Equal("http://radio.example/live", f.playlistControl1.GRD.Rows[2].Cells[0].Value);
                // This start does not go through Run, so the clearing and the compact-counter
                // reset Run would do are done here.
                f.playlistControl1.Clear();
                Program.SaveMySetting("LastCompactDatabase", 0);
            });
        }

        [Fact]
        public void AMissingFileIsSkippedAndRepeatModesDecideWhatFollows()
        {
            Run(f =>
            {
                PlaylistControl pl = f.playlistControl1;
                // gone.mp3 is never written, so the first entry points at a missing file.
                pl.AddFile(Path.Combine(mDir, "gone.mp3"));
                pl.AddFile(Path.Combine(mDir, "01 Red.mp3"));
                pl.AddFile(Path.Combine(mDir, "02 Green.mp3"));
                pl.GRD.CurrentCell = pl.GRD.Rows[0].Cells[1];
                pl.PlayFile();
                // Starting on the missing entry moves on to Red, which then plays.
                Assert.Equal("Testers - Red", Current(f));
                Assert.True(f.playerControl1.IsPlaying);
                // Repeating one track, only its end repeats it: Next goes on.
                f.playerControl1.RepeatMode = PlayerControl.RepeatModes.one;
                // GetNextFileForMixer returns the file to line up after the current one; with
                // repeat one that is Red itself.
                Assert.Equal(Path.Combine(mDir, "01 Red.mp3"), pl.GetNextFileForMixer());
                pl.PlayNextFile();
                Assert.Equal("Testers - Green", Current(f));
                f.playerControl1.RepeatMode = PlayerControl.RepeatModes.none;
                // Green is the last entry: with repeat off there is no next one, with repeat all
                // there is.
                Assert.False(pl.CanSkipNext);
                f.playerControl1.RepeatMode = PlayerControl.RepeatModes.all;
                Assert.True(pl.CanSkipNext);
                // Wrapping round, the missing first entry is passed over again.
                pl.PlayNextFile();
                Assert.Equal("Testers - Red", Current(f));
                f.playerControl1.RepeatMode = PlayerControl.RepeatModes.none;
                // Back on Red with repeat off, the next file is Green again.
                Assert.Equal(Path.Combine(mDir, "02 Green.mp3"), pl.GetNextFileForMixer());
            });
        }

        [Fact]
        public void ARemovedEntryOrAClearedPlaylistIsNotPlayedFromTheEnginesQueue()
        {
            Run(f =>
            {
                PlaylistControl pl = f.playlistControl1;
                var engine = BassEngine.Instance;
                // Reads the path the engine has lined up to follow the current file.
                Func<string> queued = () => Field<string>(engine, "m_QueuedPath");
                foreach (string n in new[] { "01 Red.mp3", "02 Green.mp3", "03 Blue.mp3" })
                    pl.AddFile(Path.Combine(mDir, n));
                pl.PlayFile();
                Assert.True(Wait(() => queued().EndsWith("02 Green.mp3"), 2), "the next track was not queued");
                // Play after Pause goes on with the current track, not the queued one.
                f.playerControl1.Pause();
                f.playerControl1.Play();
                // FileTag is the file the engine is on; the pause and resume must leave it on Red.
                Assert.EndsWith("01 Red.mp3", engine.FileTag.Name);
                pl.GRD.ClearSelection();
                pl.GRD.Rows[1].Selected = true;
                // Removes Green while it is already queued after Red.
                pl.GRD.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Remove").PerformClick();
                Assert.True(Wait(() => !engine.FileTag.Name.EndsWith("01 Red.mp3"), 4), "the first track did not end");
                // When Red ends, Blue plays instead of the removed Green, so the engine's queue
                // followed the removal.
                Assert.EndsWith("03 Blue.mp3", engine.FileTag.Name);
                Assert.Equal("Band - Blue", Current(f));
                pl.AddFile(Path.Combine(mDir, "02 Green.mp3"));
                pl.PlayFile();
                // Green is appended again, and PlayFile lines it up after Blue.
                Assert.True(Wait(() => queued().EndsWith("02 Green.mp3"), 2), "the next track was not queued");
                pl.Clear();
                Assert.True(Wait(() => !f.playerControl1.IsPlaying, 4), "playing did not end after Clear");
                // After Clear, Blue plays out and playback stops; the engine's last file is still
                // Blue, not the queued Green.
                Assert.EndsWith("03 Blue.mp3", engine.FileTag.Name);
            });
        }

        [Fact]
        public void ATrackWithoutAlbumArtIsHandedToTheDownloadTool()
        {
            string log, script = LoggingScript(out log);
            // The setup turns automatic download on and sets the tool path to the logging script.
            Run(f =>
            {
                f.playlistControl1.AddFile(Path.Combine(mDir, "01 Red.mp3"));
                f.playlistControl1.AddFile(Path.Combine(mDir, "02 Green.mp3"));
                // Red carries a cover, so it does not start the tool; when Red ends, Green, which
                // has none, should start it within 5 s.
                f.playlistControl1.PlayFile();
                Assert.True(Wait(() => File.Exists(log), 5), "the tool was not started");
                Program.Project.AutoDownloadAlbumArt = false;
                // With the option turned off, playing again must not start the tool.
                f.playlistControl1.PlayFile();
            }, p => { p.AutoDownloadAlbumArt = true; p.AlbumArtToolPath = script; });
            // Checked after the program has closed: a single line with Green's path is the only
            // call the tool got.
            Assert.Equal(new[] { "[" + mDir + "/02 Green.mp3]" }, File.ReadAllLines(log));
        }

        [Fact]
        public void EqualizerCaptionHidesAndShowsItAndTheFxPanelShowsItsKeptState()
        {
            Run(f =>
            {
                // Clicking the caption hides the effects panel and unchecks its menu command; the
                // menu handler then shows the panel again.
                Call(f, "uiPanelEQCaptionContainer_Click", null, EventArgs.Empty);
                Assert.False(Field<bool>(f, "m_FxVisible"));
                Assert.Equal(Janus.Windows.UI.InheritableBoolean.False, Field<Janus.Windows.UI.CommandBars.UICommand>(f, "mnuShowFX").Checked);
                Call(f, "mnuShowFX_Click", null, null);
                Assert.True(Field<bool>(f, "m_FxVisible"));
                // Single() also asserts that the equalizer holds exactly one CheckBox.
                CheckBox on = f.equalizerControl1.Controls.OfType<CheckBox>().Single();
                on.Checked = !on.Checked;
                f.equalizerControl1.Balance = -20;
                string status = Field<Janus.Windows.UI.StatusBar.UIStatusBar>(f, "StatusBar1").Panels["FX"].Text;
                // The FX status panel shows StatusMessage after a leading space, and a balance of
                // -20 reads as "balance L 20".
                Assert.Equal(" " + f.equalizerControl1.StatusMessage, status);
                Assert.Contains("balance L 20", status);
                f.equalizerControl1.SaveSettings();
                f.equalizerControl1.Balance = 0;
                // Save then Load round-trips the balance through the stored settings.
                f.equalizerControl1.LoadSettings();
                Assert.Equal(-20, f.equalizerControl1.Balance);
                f.equalizerControl1.Balance = 0;
                // The balance is saved back as 0 so the stored setting holds no leftover offset.
                f.equalizerControl1.SaveSettings();
            });
        }

        [Fact]
        public void WaveformClickSeeksAndADragRepeatsTheRange()
        {
            Run(f =>
            {
                ucWaveForm w = f.ucWaveForm1;
                var engine = BassEngine.Instance;
                f.playlistControl1.AddFile(Path.Combine(mDir, "04 Long.mp3"));
                f.playlistControl1.PlayFile();
                // Mouse events go straight to the control's protected handlers, with y fixed at 5
                // and x in pixels across the control's width.
                Action<string, int> mouse = (m, x) => Call(w, m, new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0));
                mouse("OnMouseDown", w.Width / 2);
                mouse("OnMouseUp", w.Width / 2);
                // A click at half the width seeks to about half of the 12 s track, that is 6 s.
                Assert.InRange(engine.ChannelPosition, 5.5, 6.5);
                mouse("OnMouseDown", w.Width / 12);
                mouse("OnMouseMove", w.Width / 4);
                // Dragging from 1/12 to 1/4 of the width marks about 1 s to 3 s of the 12 s track.
                mouse("OnMouseUp", w.Width / 4);
                Assert.InRange(engine.SelectionEnd.TotalSeconds, 2.8, 3.2);
                // The selection ends near 3 s and playback jumps to its start near 1 s.
                Assert.InRange(engine.ChannelPosition, 0.8, 1.2);
                double max = 0;
                Wait(() => { max = Math.Max(max, engine.ChannelPosition); return false; }, 3.5);
                // Over 3.5 s the position must get past 2 s yet stay within the 3.6 s margin, so
                // the range repeats instead of playing on.
                Assert.InRange(max, 2.0, 3.6);
                Assert.InRange(engine.ChannelPosition, 0.8, 3.6);
            });
        }

        [Fact]
        public void MarqueeShowsThePlayingTitleScrollsAndIsKeptHidden()
        {
            Run(f =>
            {
                f.playlistControl1.AddFile(Path.Combine(mDir, "04 Long.mp3"));
                f.playlistControl1.PlayFile();
                // While a track plays, the marquee shows the program title, the "   ***   "
                // separator and then "artist - title".
                Assert.Equal(Program.MarqueeTitle + "   ***   Band - Long", f.display1.Text);
                int pos = Field<int>(f.display1, "m_Pos");
                // m_Pos must change within 3 s for the marquee to count as scrolling.
                Assert.True(Wait(() => Field<int>(f.display1, "m_Pos") != pos, 3), "the marquee did not scroll");
                f.playerControl1.StopSound();
                // Stopping drops the track part and leaves only the title.
                Assert.Equal(Program.MarqueeTitle, f.display1.Text);
                Call(f, "mnuShowMarquee_Click", null, null);
                Assert.True(Field<Janus.Windows.UI.Dock.UIPanel>(f, "uiPanelTitleInfo").Closed);
                // Hiding is stored as ShowMarquee 0. A second click opens the panel again.
                Assert.Equal(0, Program.GetMySetting("ShowMarquee", 1).SafeInt(1));
                Call(f, "mnuShowMarquee_Click", null, null);
                Assert.False(Field<Janus.Windows.UI.Dock.UIPanel>(f, "uiPanelTitleInfo").Closed);
            });
        }

        [Fact]
        public void ViewTogglesHideThePlaylistAndShowTheCoverAfterTheIdleTime()
        {
            Run(f =>
            {
                var panel = Field<Janus.Windows.UI.Dock.UIPanelGroup>(f, "uiPanel2");
                // Each click of the menu handler flips the panel group between auto-hide and
                // docked.
                Call(f, "mnuShowPlaylist_Click", null, null);
                Assert.True(panel.AutoHide);
                Call(f, "mnuShowPlaylist_Click", null, null);
                Assert.False(panel.AutoHide);
                var tab = Field<Janus.Windows.UI.Tab.UITab>(f, "uiTabMain");
                f.playlistControl1.AddFile(Path.Combine(mDir, "01 Red.mp3"));
                f.playlistControl1.PlayFile();
                // 61 ticks of the idle timer are driven by hand instead of waiting; after them,
                // with a track playing, the cover tab (index 1) shows.
                for (int i = 0; i < 61; i++)
                    Call(f, "timer_AlbumArtFullScreen_Tick", null, EventArgs.Empty);
                Assert.Equal(1, tab.SelectedIndex);
                Assert.True(f.AlbumArtFullScreenEnabled);
                // A key press, here A, brings back tab 0.
                Call(f, "frmMain_KeyDown", null, new KeyEventArgs(Keys.A));
                Assert.Equal(0, tab.SelectedIndex);
            });
        }

        [Fact]
        public void SpaceSkipsWhilePlayingAndPPausesAndResumes()
        {
            Run(f =>
            {
                foreach (string n in new[] { "04 Long.mp3", "01 Red.mp3" })
                    f.playlistControl1.AddFile(Path.Combine(mDir, n));
                Call(f, "frmMain_KeyDown", null, new KeyEventArgs(Keys.Space));
                // Space with nothing playing does not start playback.
                Assert.False(f.playerControl1.IsPlaying);
                Call(f, "frmMain_KeyDown", null, new KeyEventArgs(Keys.P));
                Assert.True(f.playerControl1.IsPlaying);
                // P starts the playlist at its first entry, Long.
                Assert.Equal("Band - Long", Current(f));
                Call(f, "frmMain_KeyDown", null, new KeyEventArgs(Keys.P));
                Assert.False(f.playerControl1.IsPlaying);
                // Further presses of P pause and then resume.
                Call(f, "frmMain_KeyDown", null, new KeyEventArgs(Keys.P));
                Assert.True(f.playerControl1.IsPlaying);
                var space = new KeyEventArgs(Keys.Space);
                Call(f, "frmMain_KeyDown", null, space);
                // Space while playing skips to the next entry, Red, and marks the key as handled.
                Assert.True(space.Handled);
                Assert.Equal("Testers - Red", Current(f));
            });
        }
    }
}
