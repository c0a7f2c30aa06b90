/*
 * Tests how music gets into the catalogue by driving the running main form through reflection: the
 * read-files and read-CD menu handlers, drops onto the grid, re-reading tags of selected rows, the
 * per-file add-or-update call and the volume watcher. Each catalogue test first builds a new temp
 * folder of small tagged audio files and an empty database, and writes them as project settings
 * before StartTests.RunProgram starts the program. Dialogs are driven by a timer that finds them
 * among the open forms. A modeless scan is awaited by pumping messages until the form's dialog
 * field is cleared. Results are read from the grid cells or from the Tracks table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    /// <summary>Scanning music into the catalogue: folder, CD, dropped files, re-reading tags.</summary>
    public class ScanTests
    {
        // A folder with tagged MP3 (one in a subfolder), FLAC and WAV files, a corrupt MP3 and a text file.
        private static string MakeMusic()
        {
            // A GUID in the folder name gives each call its own folder, so tests do not share
            // music files or a database.
            string dir = Path.Combine(Path.GetTempPath(), "sytatix-scan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "music", "Sub"));
            string m = Path.Combine(dir, "music");
            // Each file gets its own length, year and track, so a grid column can be matched to
            // its file.
            Audio(Path.Combine(m, "a.mp3"), 3, "Alpha", "Artist A", "Album A", 1999, 1);
            Audio(Path.Combine(m, "b.flac"), 7, "Beta", "Artist B", "Album B", 2005, 2);
            Audio(Path.Combine(m, "c.wav"), 2, "Gamma", "Artist C", "Album C", 2010, 3);
            Audio(Path.Combine(m, "Sub", "d.mp3"), 4, "Delta", "Artist D", "Album D", 2020, 4);
            // Seven bytes that form no audio file; the expected rows show that the scan still
            // catalogues it, titled by its file name, while notes.txt is left out.
            File.WriteAllBytes(Path.Combine(m, "broken.mp3"), new byte[] { 1, 2, 3, 4, 5, 6, 7 });
            File.WriteAllText(Path.Combine(m, "notes.txt"), "not music");
            string db = Path.Combine(dir, "Music.mdb");
            // The empty database is created, the project settings are reset, then pointed at it
            // and at the music folder and written, before the program starts.
            new clsDB().CreateDB(db);
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = m;
            project.WriteSettings();
            // Many starts in one test run would bring the "compact the database?" question on closing.
            Program.SaveMySetting("LastCompactDatabase", 0);
            return m;
        }

        /// <summary>
        /// Writes audio bytes of the requested length in the format chosen by the extension, where
        /// anything other than .mp3 or .wav becomes FLAC, then tags the file. Example: 3 seconds of
        /// MP3 gives 3*44100/1152 = 114 frames of 417 bytes, 47538 bytes before the tag.
        /// </summary>
        internal static void Audio(string path, int seconds, string title, string artist, string album, uint year, uint track)
        {
            var b = new List<byte>();
            string ext = Path.GetExtension(path);
            if (ext == ".mp3")
            {
                // MPEG-1 layer 3 frames of 417 bytes, 128 kbit/s, 44.1 kHz, joint stereo.
                for (int i = 0; i < seconds * 44100 / 1152; i++)
                    b.AddRange(new byte[] { 0xFF, 0xFB, 0x90, 0x40 }.Concat(new byte[413]));
            }
            else if (ext == ".wav")
            {
                // Sample bytes for the requested seconds at 4 bytes per sample frame, 352800 for 2
                // s; the RIFF size that follows is 36 plus this, the header bytes after that field
                // plus the data.
                int data = 44100 * 4 * seconds;
                b.AddRange(System.Text.Encoding.ASCII.GetBytes("RIFF").Concat(BitConverter.GetBytes(36 + data)));
                b.AddRange(System.Text.Encoding.ASCII.GetBytes("WAVEfmt ").Concat(BitConverter.GetBytes(16)));
                // Byte rate 44100*4 = 176400 per second, which the scan shows for c.wav as a
                // bitrate of 176400*8/1000 = 1411.
                b.AddRange(new byte[] { 1, 0, 2, 0 }.Concat(BitConverter.GetBytes(44100)).Concat(BitConverter.GetBytes(44100 * 4)));
                b.AddRange(new byte[] { 4, 0, 16, 0 }.Concat(System.Text.Encoding.ASCII.GetBytes("data")).Concat(BitConverter.GetBytes(data)));
                b.AddRange(new byte[data]);
            }
            else
            {
                // fLaC with a STREAMINFO block (44.1 kHz, 2 channels, 16 bit, the samples), then some frame bytes.
                b.AddRange(new byte[] { 0x66, 0x4C, 0x61, 0x43, 0x80, 0, 0, 34, 0x10, 0, 0x10, 0, 0, 0, 0, 0, 0, 0 });
                // Packs the 20-bit sample rate at bit 44, channels minus one at bit 41, bits per
                // sample minus one at bit 36 and the sample count in the low 36 bits; 7 seconds
                // gives 308700 samples. The loop writes the 64 bits most significant byte first.
                ulong v = (44100UL << 44) | (1UL << 41) | (15UL << 36) | 44100UL * (uint)seconds;
                for (int i = 7; i >= 0; i--)
                    b.Add((byte)(v >> (i * 8)));
                // The first 16 zero bytes complete the 34-byte STREAMINFO block; the 4000 after it
                // give the file length beyond the header.
                b.AddRange(new byte[16 + 4000]);
            }
            File.WriteAllBytes(path, b.ToArray());
            // Tagging goes through Retag, so each created file also has its write time set one
            // minute past the time it had before tagging.
            Retag(path, f =>
            {
                f.Tag.Title = title;
                f.Tag.Performers = new[] { artist };
                f.Tag.Album = album;
                f.Tag.Year = year;
                f.Tag.Track = track;
            });
        }

        // Changes the tags on disk; the file time moves on from its previous one so a rescan sees the change.
        internal static void Retag(string path, Action<TagLib.File> change)
        {
            // The time is taken before Save, and the file is set one minute past it afterwards, so
            // it differs from what an earlier scan stored even if Save lands in the same clock
            // tick.
            DateTime before = File.GetLastWriteTime(path);
            using (var f = TagLib.File.Create(path))
            {
                change(f);
                f.Save();
            }
            File.SetLastWriteTime(path, before.AddMinutes(1));
        }

        internal static object Call(frmMain f, string name, params object[] args)
        {
            // Invokes a private instance method of the form by name; args must match its
            // parameters in count and type, and the handlers here get null sender and event
            // arguments. An exception thrown inside reaches the caller wrapped in
            // TargetInvocationException.
            return typeof(frmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, args);
        }

        // A modeless scan runs in timer slices: messages are pumped until its dialog is gone.
        private static void WaitScan(frmMain f)
        {
            // DlgReadFiles holds the scan dialog while a scan runs; DoEvents lets the scan's timer
            // slices run on this thread, and the loop gives up after 30 seconds.
            FieldInfo dlg = typeof(frmMain).GetField("DlgReadFiles", BindingFlags.Instance | BindingFlags.NonPublic);
            DateTime until = DateTime.Now.AddSeconds(30);
            while (dlg.GetValue(f) != null && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // After the deadline this assertion fails the test, so a scan that never ends cannot
            // pass.
            Assert.Null(dlg.GetValue(f));
        }

        // Calls act on each form of the given type name that opens (e.g. a modal dialog or message box).
        internal static System.Windows.Forms.Timer OnForm(string typeName, Action<Form> act)
        {
            // seen keeps the form instances already handled, so a dialog still open on the next
            // tick, 50 ms later, is not acted on twice.
            var seen = new HashSet<Form>();
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // A copy of OpenForms is walked because act may open or close forms and change the
                // collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == typeName && form.Visible && seen.Add(form))
                        act(form);
                }
            };
            // Ticks come only while this thread pumps messages, such as inside a modal dialog's
            // loop; the caller stops the timer by disposing it, here with using.
            t.Start();
            return t;
        }

        private static void Click(Form form, string text)
        {
            // Ampersands are removed from the caption, so a button labelled &Retry matches Retry;
            // First throws if no button fits.
            form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        private static GridEXRowView[] Rows(frmMain f)
        {
            return f.GRD.GRD.GetRows().Select(r => new GridEXRowView(r)).ToArray();
        }

        private class GridEXRowView
        {
            public readonly Janus.Windows.GridEX.GridEXRow Row;
            public GridEXRowView(Janus.Windows.GridEX.GridEXRow row) { Row = row; }
            /// <summary>
            /// Convert.ToString turns a null cell into an empty string, so an empty cell compares
            /// as "".
            /// </summary>
            public string this[string col] { get { return Convert.ToString(Row.Cells[col].Value); } }
        }

        [Fact]
        public void ReadFilesScansTheMusicFolderAndARescanUpdatesTheRowInPlace()
        {
            string music = MakeMusic();
            StartTests.RunProgram(f =>
            {
                // Checked first, so a machine whose drives have empty or duplicate volume names
                // fails here rather than in the row checks.
                Assert.False(KS.Common.DriveInfo.HasEmptyOrDuplicateVolumeNames);
                // The grid is empty and nothing plays: the scan dialog is modal and ends by itself.
                Call(f, "mnuReadFiles_Click", null, null);
                var rows = Rows(f);
                // Five rows: the corrupt MP3 is kept under its file name, notes.txt is not, and
                // d.mp3 from the subfolder comes last.
                Assert.Equal(new[] { "Alpha", "Beta", "broken", "Gamma", "Delta" }, rows.Select(r => r["Title"]).ToArray());
                var a = rows[0];
                // 114 frames of 1152 samples last 2.98 s and are shown as 0:00:03; the medium of
                // the scanned folder is "/".
                Assert.Equal(new[] { "Artist A", "Album A", "1999", "1", "0:00:03", "128", "/" },
                    new[] { a["Artist"], a["Album"], a["Year"], a["Track"], a["Length"], a["Bitrate"], a["Medium"] });
                Assert.Equal("0:00:07", rows[1]["Length"]);
                Assert.Equal("1411", rows[3]["Bitrate"]);
                // The ID is kept to show that the rescan updates this row instead of adding one.
                string id = a["ID"];

                Retag(Path.Combine(music, "a.mp3"), t => t.Tag.Title = "Alpha 2");
                // With rows already in the grid, this scan is not the self-ending modal case, so
                // WaitScan pumps messages until its dialog is gone.
                Call(f, "mnuReadFiles_Click", null, null);
                WaitScan(f);
                rows = Rows(f);
                // Still five rows and the same ID: the moved file time made the scan reread a.mp3
                // and change its row in place.
                Assert.Equal(5, rows.Length);
                Assert.Equal("Alpha 2", rows[0]["Title"]);
                Assert.Equal(id, rows[0]["ID"]);
            });
        }

        [Fact]
        public void ReadCDScansTheFolderChosenInTheDeviceDialogAsOneMedium()
        {
            // This machine offers no CD or removable disk, so the dialog is given a folder as its drive.
            string music = MakeMusic();
            bool asked = false;
            StartTests.RunProgram(f =>
            {
                using (OnForm("frmSelectDevice", d =>
                {
                    var dlg = (frmSelectDevice)d;
                    // The volume monitor on the dialog's window must leave its layout whole.
                    Assert.True(dlg.cmdOK.Bottom <= dlg.ClientSize.Height, "OK lies outside the dialog");
                    // Selecting index 0 counts on the folder being the first item in the list;
                    // choosing it fills the media name, which must read "/".
                    dlg.cboDrive.Items.Add(music);
                    dlg.cboDrive.SelectedIndex = 0;
                    Assert.Equal("/", dlg.txtMediaName.Text);
                    asked = true;
                    // OK is clicked from the timer tick while the dialog's modal loop runs; the
                    // rows checked right after the call show the scan had finished inside it.
                    dlg.cmdOK.PerformClick();
                }))
                {
                    Call(f, "mnuReadCD_Click", null, null);
                }
                // asked proves that the device dialog was shown and driven.
                Assert.True(asked);
                var rows = Rows(f);
                Assert.Equal(5, rows.Length);
                // Every row, the corrupt file included, carries the medium name taken from the
                // dialog.
                Assert.All(rows, r => Assert.Equal("/", r["Medium"]));
            });
        }

        [Fact]
        public void DroppedFilesAndFoldersAreAddedAndOwnRowsAreRefused()
        {
            string music = MakeMusic();
            string extra = Path.Combine(Path.GetDirectoryName(music), "extra.mp3");
            Audio(extra, 2, "Extra", "Artist E", "Album E", 2001, 9);
            StartTests.RunProgram(f =>
            {
                var own = new DataObject(DataFormats.FileDrop, new[] { extra });
                // The SytaTixFiles marker identifies a drag of the program's own rows; such a drop
                // must start no scan, so DlgReadFiles stays null.
                own.SetData("SytaTixFiles", 1);
                // Key state and position are 0, and both allowed and chosen effect are Copy.
                Call(f, "GRD_DragDrop", f.GRD.GRD, new DragEventArgs(own, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Null(typeof(frmMain).GetField("DlgReadFiles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));

                // A folder, a text file and a single MP3: the folder is searched for audio, the
                // text file yields no row, and Extra is expected before Delta.
                var drop = new DataObject(DataFormats.FileDrop, new[] { Path.Combine(music, "Sub"), Path.Combine(music, "notes.txt"), extra });
                Call(f, "GRD_DragDrop", f.GRD.GRD, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                WaitScan(f);
                Assert.Equal(new[] { "Extra", "Delta" }, Rows(f).Select(r => r["Title"]).ToArray());
            });
        }

        [Fact]
        public void RequeryTagRereadsTheSelectedRowsAndPromptsForBadAndMissingFiles()
        {
            string music = MakeMusic();
            var prompts = new List<string>();
            StartTests.RunProgram(f =>
            {
                // On the empty grid this scan is modal and has ended when the call returns.
                Call(f, "mnuReadFiles_Click", null, null);
                Retag(Path.Combine(music, "a.mp3"), t => t.Tag.Title = "Alpha new");
                var rows = f.GRD.GRD.GetRows();
                rows[0].Selected = true;
                // Only the selected row is reread: its title changes and the row count stays at
                // five.
                Call(f, "mnuRequeryTag_Click", null, null);
                Assert.Equal("Alpha new", Rows(f)[0]["Title"]);
                Assert.Equal(5, f.GRD.GRD.RowCount);

                // broken.mp3 (row 2): Retry, then Ignore; the deleted c.wav (row 3): Abort.
                File.Delete(Path.Combine(music, "c.wav"));
                rows[0].Selected = false;
                rows[2].Selected = true;
                rows[3].Selected = true;
                // Each prompt takes the answer at its position: Retry on broken.mp3 brings the
                // same error again, Ignore passes it, and Abort answers the missing c.wav.
                string[] answers = { "Retry", "Ignore", "Abort" };
                using (OnForm("MessageBoxForm", box =>
                {
                    // The message box draws its text itself: it is read from the box's own fields.
                    prompts.Add(string.Join(" ", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(box))));
                    // prompts.Count - 1 is the index of the prompt just recorded, 0 for the first
                    // one.
                    Click(box, answers[prompts.Count - 1]);
                }))
                {
                    Call(f, "mnuRequeryTag_Click", null, null);
                }
            });
            // Checked after the program has closed; Contains is used because the joined fields
            // hold more than the message itself.
            Assert.Equal(3, prompts.Count);
            Assert.Contains("Error reading the tags: " + Path.Combine(music, "broken.mp3"), prompts[0]);
            Assert.Contains("Error reading the tags: " + Path.Combine(music, "broken.mp3"), prompts[1]);
            Assert.Contains("File not found: " + Path.Combine(music, "c.wav"), prompts[2]);
        }
        [Fact]
        public void AddUpdateFileAddsOnceThenUpdatesThatRowAndReportsMissingAndUnreadableFiles()
        {
            string music = MakeMusic();
            string a = Path.Combine(music, "a.mp3"), broken = Path.Combine(music, "broken.mp3");
            // Before the program starts, a.mp3 gets a URL and a 300-character comment through the
            // program's tag writer, so the URL and Remark columns can be checked.
            var w = new clsTagReader();
            w.ReadFile(a);
            w.TagURL = "http://example.org/a";
            w.TagComment = new string('c', 300);
            w.WriteTags();
            var rows = new List<string>();
            StartTests.RunProgram(f =>
            {
                var tm = new clsTaggedMediaFile();
                tm.InitDB(Program.DbConn);
                Assert.Equal(AddUpdateFileReturnResults.FileNotFound, tm.AddUpdateFile(Path.Combine(music, "gone.mp3"), "/", 0));
                Assert.Equal(AddUpdateFileReturnResults.Added, tm.AddUpdateFile(a, "/", 0));
                // Same path, medium and file time as the call before: Unchanged, and no second
                // row.
                Assert.Equal(AddUpdateFileReturnResults.Unchanged, tm.AddUpdateFile(a, "/", 0));
                // The same file under another medium counts as a new track and becomes row 2.
                Assert.Equal(AddUpdateFileReturnResults.Added, tm.AddUpdateFile(a, "OTHER", 0));
                // An unreadable file gets a row titled by its name; given another row's ID it changes nothing.
                Assert.Equal(AddUpdateFileReturnResults.FileError, tm.AddUpdateFile(broken, "/", 0));
                // Passed ID 1, which is a.mp3's row, the failed read leaves that row as it was, as
                // the final table shows.
                Assert.Equal(AddUpdateFileReturnResults.FileError, tm.AddUpdateFile(broken, "/", 1));
                // A catalogue whose Remark is no memo takes 255 characters.
                Program.RemarkIsMemo = false;
                // Moving the file time two minutes sends the next call down the Updated path,
                // which rewrites row 1 under the 255-character limit; row 2, written while Remark
                // was a memo, keeps all 300.
                File.SetLastWriteTime(a, File.GetLastWriteTime(a).AddMinutes(2));
                Assert.Equal(AddUpdateFileReturnResults.Updated, tm.AddUpdateFile(a, "/", 0));
                // Set back so the rest of the program run sees the memo setting again.
                Program.RemarkIsMemo = true;
                tm.Dispose();
                var cmd = Program.DbConn.CreateCommand();
                cmd.CommandText = "SELECT ID, Medium, Path, Title, URL, Remark FROM Tracks ORDER BY ID";
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        rows.Add(string.Join("|", r[0], r[1], Path.GetFileName(r[2].ToString()), r[3], r[4], r[5].ToString().Length));
                }
            });
            // Row 3 is the unreadable file: titled by its name, with no URL and an empty Remark.
            Assert.Equal(new[] { "1|/|a.mp3|Alpha|http://example.org/a|255", "2|OTHER|a.mp3|Alpha|http://example.org/a|300", "3|/|broken.mp3|broken||0" }, rows);
        }

        [Fact]
        public void DeviceVolumeMonitorReportsVolumeArrivalAndRemovalOnlyWhileEnabled()
        {
            var got = new List<string>();
            using (var form = new Form())
            using (var mon = new DeviceVolumeMonitor(form.Handle))
            {
                // The handlers record the value they are given; 16 is the 1 << 4 unit mask written
                // into the structure.
                mon.OnVolumeInserted += m => got.Add("in " + m);
                mon.OnVolumeRemoved += m => got.Add("out " + m);
                // Builds the 20-byte structure (size, device type, a zero field, the unit mask and
                // a 16-bit zero) and hands DeviceChanged a message for the form's window, so no
                // real device is involved.
                Action<int, int> send = (evt, type) =>
                {
                    // WM_DEVICECHANGE with a DEV_BROADCAST_VOLUME for drive E: (bit 4).
                    IntPtr p = Marshal.AllocHGlobal(20);
                    Marshal.WriteInt32(p, 0, 20);
                    Marshal.WriteInt32(p, 4, type);
                    Marshal.WriteInt32(p, 8, 0);
                    Marshal.WriteInt32(p, 12, 1 << 4);
                    Marshal.WriteInt16(p, 16, 0);
                    var msg = Message.Create(form.Handle, 0x219, (IntPtr)evt, p);
                    typeof(DeviceVolumeMonitor).GetMethod("DeviceChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mon, new object[] { msg });
                    // Freed only after the call returns, when the handler is done reading the
                    // structure.
                    Marshal.FreeHGlobal(p);
                };
                // Sent while the monitor is not enabled, so no entry is expected.
                send(0x8000, 2);
                mon.Enabled = true;
                // Of the four sends while enabled, only the first two reach a handler, arrival and
                // then removal; device type 3 and event 0x0007 add nothing, as the expected list
                // shows.
                send(0x8000, 2);
                send(0x8004, 2);
                send(0x8000, 3);
                send(0x0007, 2);
            }
            Assert.Equal(new[] { "in 16", "out 16" }, got);
        }
    }
}
