/*
 * Tests the tag editor reached from the main menu. Each test writes small audio files with
 * TagLibSharp, starts the program on a new catalogue holding them, selects grid rows, clicks Edit
 * tag, then checks the tags read back from disk and the grid cells. A Driver timer feeds a queue
 * of steps, one per dialog, to the editor and to the message boxes it raises, posting each step so
 * a nested modal box can be driven in turn. A failed step, a dialog with no step left or a step
 * never used fails the test when Run ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    public class TagEditTests
    {
        /// <summary>
        /// Finds members whatever their visibility; used for the main form's private fields and
        /// methods.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temp folder for
        /// files and database.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sytatix-tags-" + Guid.NewGuid().ToString("N"));

        // Small real files: MPEG frames, a FLAC stream header, an ASF header; tags set with TagLibSharp.
        private string Mp3(string name, string title)
        {
            return Make(name, Frames(), title, TagLib.TagTypes.Id3v2);
        }

        /// <summary>
        /// Twenty copies of one 417-byte frame, header in the first four bytes and zeros after,
        /// 8340 bytes in all.
        /// </summary>
        private static byte[] Frames()
        {
            byte[] frame = new byte[417];
            frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x64;
            return Enumerable.Repeat(frame, 20).SelectMany(b => b).ToArray();
        }

        // TagLibSharp would add an ID3v2 tag too: the ID3v1 block is written by hand.
        private string Mp3V1(string name, string title)
        {
            // The 128-byte block goes at the very end, after the frames, where ID3v1 is read; the
            // title follows "TAG" and must stay within ID3v1's 30-byte title field.
            Directory.CreateDirectory(mDir);
            string mp3 = Path.Combine(mDir, name);
            byte[] v1 = new byte[128];
            System.Text.Encoding.ASCII.GetBytes("TAG" + title).CopyTo(v1, 0);
            v1[127] = 255;
            File.WriteAllBytes(mp3, Frames().Concat(v1).ToArray());
            return mp3;
        }

        private string Flac(string name, string title)
        {
            // One second at 44.1 kHz, 44100 samples, packed in the same layout as the FLAC in
            // ScanTests.Audio.
            ulong info = (44100UL << 44) | (1UL << 41) | (15UL << 36) | 44100UL;
            byte[] head = { 0x66, 0x4C, 0x61, 0x43, 0x80, 0, 0, 34, 0x10, 0, 0x10, 0, 0, 0, 0, 0, 0, 0 };
            // Reversing BitConverter's little-endian bytes writes the value most significant byte
            // first; the 16 zero bytes end the 34-byte STREAMINFO block.
            return Make(name, head.Concat(Enumerable.Reverse(BitConverter.GetBytes(info))).Concat(new byte[16]).ToArray(), title, TagLib.TagTypes.Xiph);
        }

        private string Wma(string name)
        {
            // An inner object of 16 + 8 + 16 + 6 = 46 bytes, matching its size field.
            byte[] ext = new Guid("5FBF03B5-A92E-11CF-8EE3-00C00C205365").ToByteArray().Concat(BitConverter.GetBytes(46L))
                .Concat(new Guid("ABD3D211-A9BA-11CF-8EE6-00C00C205365").ToByteArray()).Concat(new byte[] { 6, 0, 0, 0, 0, 0 }).ToArray();
            // The outer header: a 16-byte GUID, an 8-byte size, a 4-byte count of 1 and two single
            // bytes make 30, plus the 46 inner bytes gives the 76 written as its size.
            return Make(name, new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C").ToByteArray().Concat(BitConverter.GetBytes(76L))
                .Concat(BitConverter.GetBytes(1)).Concat(new byte[] { 1, 2 }).Concat(ext).ToArray(), "Old", TagLib.TagTypes.Asf);
        }

        private string Make(string name, byte[] data, string title, TagLib.TagTypes type)
        {
            Directory.CreateDirectory(mDir);
            string path = Path.Combine(mDir, name);
            File.WriteAllBytes(path, data);
            using (TagLib.File f = TagLib.File.Create(path))
            {
                // With create set to true, GetTag adds a tag of the given type if the file has
                // none; title, Old Artist and 1990 are the values the editor loads.
                TagLib.Tag t = f.GetTag(type, true);
                t.Title = title;
                t.Performers = new[] { "Old Artist" };
                t.Year = 1990;
                f.Save();
            }
            return path;
        }

        private static TagLib.Tag Read(string path, TagLib.TagTypes type = TagLib.TagTypes.None)
        {
            using (TagLib.File f = TagLib.File.Create(path))
            {
                // With the default None the combined tag is returned; with a type, only that tag,
                // or null if the file lacks it.
                return type == TagLib.TagTypes.None ? f.Tag : f.GetTag(type);
            }
        }

        // Starts the program on a catalogue of the given files, selects the rows of the chosen ones,
        // runs Edit tag as the menu does with the steps driving the dialogs, then checks the program.
        private void EditTag(string[] files, int[] selected, Action<Form>[] steps, Action<frmMain> check)
        {
            // The same catalogue set-up as in ScanTests, with the test folder as database location
            // and search path.
            Directory.CreateDirectory(mDir);
            string db = Path.Combine(mDir, "Music.mdb");
            new clsDB().CreateDB(db);
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = mDir;
            project.WriteSettings();
            StartTests.RunProgram(f =>
            {
                var tagFile = new clsTaggedMediaFile();
                tagFile.InitDB(Program.DbConn);
                foreach (string file in files)
                {
                    // Each file is added with ID 0 and the medium DriveLetter2Medium gives for its
                    // path.
                    tagFile.AddUpdateFile(file, KS.Common.DriveInfo.DriveLetter2Medium(file), 0);
                }
                // Invoked so the grid shows the rows just added; the parameterless overload is
                // chosen.
                typeof(frmMain).GetMethod("ReopenDatabase", Any, null, Type.EmptyTypes, null).Invoke(f, null);
                GridEX g = f.GRD.GRD;
                g.ClearSelection();
                foreach (int i in selected)
                {
                    // GetRows holds only data rows, while Rows may hold more entries, which this
                    // code counts as lying before them; adding the difference turns a data index
                    // into a Rows index, so data row 1 with 5 Rows and 4 data rows selects
                    // Rows[2].
                    g.Rows[Array.FindIndex(g.GetRows(), r => (string)r.Cells["Path"].Value == files[i]) + (g.Rows.Count - g.GetRows().Length)].Selected = true;
                }
                Run(f, steps);
                check(f);
            });
        }

        private static void Run(frmMain f, params Action<Form>[] steps)
        {
            // The Driver starts its timer before the click, so it ticks while the editor's modal
            // loop runs.
            var driver = new Driver(steps);
            object cmd = typeof(frmMain).GetField("mnuEditTag", Any).GetValue(f);
            // PerformClick is found by reflection on whatever type the menu field has; the call
            // returns after the editor and every dialog it raised have closed.
            cmd.GetType().GetMethod("PerformClick", Any).Invoke(cmd, null);
            // Done stops the timer and fails the test for a failed step, unused steps or
            // unexpected dialogs.
            driver.Done();
        }

        private static GridEXRow Row(frmMain f, string path)
        {
            // Single throws unless exactly one grid row has this path.
            return f.GRD.GRD.GetRows().Single(r => (string)r.Cells["Path"].Value == path);
        }

        private static Control C(Form f, string name)
        {
            // Searches nested containers too; Single demands exactly one control with the name.
            return f.Controls.Find(name, true).Single();
        }

        private static void Set(Form f, string name, string text)
        {
            C(f, name).Text = text;
        }

        private static void Click(Form f, string name)
        {
            ((Button)C(f, name)).PerformClick();
        }

        private static string MessageText(Form box)
        {
            FieldInfo text = box.GetType().GetField("msgbox_text", Any);
            // A message box form keeps its text in msgbox_text; any other form falls back to its
            // caption.
            return text == null ? box.Text : (string)text.GetValue(box);
        }

        // Runs each step on the next dialog that comes up: an editor once it takes edits, or a
        // message box. A dialog beyond the steps, or one left open for 10 s, is closed and reported by Done.
        private sealed class Driver
        {
            private readonly Queue<Action<Form>> mSteps;
            private readonly Timer mTimer = new Timer { Interval = 50 };
            /// <summary>
            /// The form last handed a step or closed, so a dialog gets only one step however many
            /// ticks it stays open.
            /// </summary>
            private Form mLast;
            /// <summary>
            /// Only the first exception is kept and rethrown by Done.
            /// </summary>
            private Exception mFailure;
            /// <summary>
            /// Counts ticks since a new dialog was last handled; 200 ticks of 50 ms make the
            /// 10-second limit.
            /// </summary>
            private int mIdle;
            public readonly List<string> Extra = new List<string>();

            public Driver(params Action<Form>[] steps)
            {
                mSteps = new Queue<Action<Form>>(steps);
                mTimer.Tick += delegate
                {
                    // The last visible form other than the main window in OpenForms is taken as
                    // the dialog on top.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && !(x is frmMain));
                    if (top != null && ++mIdle == 200)
                    {
                        Extra.Add(top.GetType().Name + " stayed open");
                        Close(top);
                    }
                    // An editor whose bActivated is still false is passed over without updating
                    // mLast, so the check repeats on the next tick.
                    if (top == null || top == mLast || (top is EditBase && !(bool)top.GetType().GetField("bActivated", Any).GetValue(top)))
                    {
                        return;
                    }
                    // A newly handled dialog restarts the idle count.
                    mIdle = 0;
                    mLast = top;
                    if (mSteps.Count > 0)
                    {
                        // Posted, not run in Tick: a message box the step raises must not block the timer.
                        Action<Form> step = mSteps.Dequeue();
                        top.BeginInvoke((Action)(() =>
                        {
                            // A failing step is kept for Done and its dialog is closed, so the
                            // program run can still end.
                            try { step(top); }
                            catch (Exception ex) { mFailure = mFailure ?? ex; Close(top); }
                        }));
                    }
                    else
                    {
                        // Editors are reported by type alone, message boxes with their text.
                        Extra.Add(top.GetType().Name + ": " + (top is EditBase ? "" : MessageText(top)));
                        Close(top);
                    }
                };
                mTimer.Start();
            }

            // Posted too: closing an editor with changes raises its question.
            private static void Close(Form f)
            {
                f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.No));
            }

            public void Done()
            {
                // Disposing stops the timer, so dialogs after Run are no longer driven.
                mTimer.Dispose();
                if (mFailure != null)
                {
                    throw new Exception("a dialog step failed", mFailure);
                }
                Assert.Empty(mSteps);
                Assert.Empty(Extra);
            }
        }

        private static Action<Form> Answer(string text, DialogResult answer)
        {
            // A wrong message text fails the step; setting DialogResult closes the modal box with
            // the given answer.
            return box =>
            {
                Assert.Equal(text, MessageText(box));
                box.DialogResult = answer;
            };
        }

        [Fact]
        public void EditTagOnTheSelectedMp3WritesBothTagsAndTheGridRowShowsTheNewValues()
        {
            string mp3 = Mp3("a.mp3", "Old Title");
            // Only the MP3's row is selected, so the editor opens on that file alone while the
            // FLAC stays unedited.
            EditTag(new[] { mp3, Flac("b.flac", "Other") }, new[] { 0 }, new Action<Form>[]
            {
                ed =>
                {
                    Assert.IsType<frmEditMP3>(ed);
                    Assert.Equal(mp3, C(ed, "txtPath").Text);
                    Assert.Equal("Old Title", C(ed, "txtTitle").Text);
                    Set(ed, "txtTitle", "New Title");
                    Set(ed, "txtArtist", "New Artist");
                    Set(ed, "txtYear", "1974");
                    var genre = (ComboBox)C(ed, "cboGenre");
                    genre.SelectedIndex = genre.FindStringExact("Disco");
                    Set(ed, "txtConductor", "Benny");
                    Set(ed, "txtURL", "http://abba.example/");
                    ((CheckBox)C(ed, "chkSaveID3V1")).Checked = true;
                    Click(ed, "cmdOK");
                }
            }, f =>
            {
                GridEXRow r = Row(f, mp3);
                // Grid cells are compared as strings, so the year reads "1974" here while TagLib
                // reports 1974u.
                Assert.Equal(new object[] { "New Title", "New Artist", "1974", "Disco", "Benny", "http://abba.example/" },
                    new[] { "Title", "Artist", "Year", "Genre", "Conductor", "URL" }.Select(c => r.Cells[c].Value.ToString()).ToArray());
                foreach (TagLib.TagTypes t in new[] { TagLib.TagTypes.Id3v1, TagLib.TagTypes.Id3v2 })
                {
                    TagLib.Tag tag = Read(mp3, t);
                    Assert.Equal(new object[] { "New Title", "New Artist", 1974u, "Disco" }, new object[] { tag.Title, tag.FirstPerformer, tag.Year, tag.FirstGenre });
                }
            });
        }

        [Fact]
        public void EditTagOnSeveralTracksWritesOnlyTheTickedFieldsToEachFileOfTheFirstKind()
        {
            string[] files = { Mp3("a.mp3", "One"), Flac("b.flac", "Flac"), Mp3("c.mp3", "Two") };
            string v1Only = Mp3V1("d.mp3", "Short");
            // 43 characters, more than the 30 of an ID3v1 album field.
            const string album = "Greatest Hits of the Seventies and Eighties";
            EditTag(files.Concat(new[] { v1Only }).ToArray(), new[] { 0, 1, 2, 3 }, new Action<Form>[]
            {
                ed =>
                {
                    Assert.IsType<frmEditMP3>(ed);
                    // Three of the four selected files are MP3, the kind of the first selected
                    // row; txtPath starts with that count, and the FLAC is not edited.
                    Assert.StartsWith("3 ", C(ed, "txtPath").Text);
                    Assert.False(C(ed, "txtTitle").Enabled);
                    ((CheckBox)C(ed, "chkAlbum")).Checked = true;
                    Set(ed, "txtAlbum", album);
                    Click(ed, "cmdOK");
                }
            }, f =>
            {
                // Titles stay as they were on all three, and the album reaches the two MP3s but
                // not the FLAC.
                Assert.Equal(new[] { "One", "Flac", "Two" }, files.Select(p => Read(p).Title).ToArray());
                Assert.Equal(new[] { album, null, album }, files.Select(p => Read(p).Album).ToArray());
                Assert.Equal(album, Row(f, files[2]).Cells["Album"].Value);
                // A file with only the short tag gets the extended one with the full text.
                Assert.Equal(new[] { "Short", album }, new[] { Read(v1Only, TagLib.TagTypes.Id3v2).Title, Read(v1Only, TagLib.TagTypes.Id3v2).Album });
            });
        }

        [Fact]
        public void TheEditorLoadsOnShowRefusesABadYearOrTrackAndAsksOnlyWhenClosedOutsideItsButtons()
        {
            string flac = Flac("b.flac", "Old Title");
            EditTag(new[] { flac }, new[] { 0 }, new Action<Form>[]
            {
                ed =>
                {
                    // A FLAC file opens the Ogg editor, already holding its current title when the
                    // step runs.
                    Assert.IsType<frmEditOgg>(ed);
                    Assert.Equal("Old Title", C(ed, "txtTitle").Text);
                    Set(ed, "txtTitle", "New Title");
                    Set(ed, "txtYear", "19a9");
                    // Each invalid value makes cmdOK show a message box; Click returns once the
                    // Driver has answered it with the next step.
                    Click(ed, "cmdOK");
                    Set(ed, "txtYear", "2001");
                    Set(ed, "txtTrack", "x");
                    Click(ed, "cmdOK");
                    // After both refusals the editor is still open and nothing has been written to
                    // the file.
                    Assert.True(ed.Visible);
                    Assert.Equal("Old Title", Read(flac, TagLib.TagTypes.Xiph).Title);
                    Set(ed, "txtTrack", "3");
                    // The first Close is answered Cancel and leaves the editor open; the second
                    // gets Yes, which saves and then closes.
                    ed.Close();
                    Assert.True(ed.Visible);
                    ed.Close();
                },
                Answer(Properties.Resources.EditValidateYear, DialogResult.OK),
                Answer(Properties.Resources.EditValidateTrack, DialogResult.OK),
                Answer(Properties.Resources.EditQuerySaveChanges, DialogResult.Cancel),
                Answer(Properties.Resources.EditQuerySaveChanges, DialogResult.Yes)
            }, f =>
            {
                TagLib.Tag t = Read(flac, TagLib.TagTypes.Xiph);
                Assert.Equal(new object[] { "New Title", 2001u, 3u }, new object[] { t.Title, t.Year, t.Track });
                Assert.Equal("New Title", Row(f, flac).Cells["Title"].Value);
                // A second editor run ends with cmdCancel: no question comes, no step is left for
                // one, and the file bytes stay as they were.
                byte[] before = File.ReadAllBytes(flac);
                Run(f, ed =>
                {
                    Set(ed, "txtTitle", "Dropped");
                    Click(ed, "cmdCancel");
                });
                Assert.Equal(before, File.ReadAllBytes(flac));
            });
        }

        [Fact]
        public void AutoFillTakesArtistAndTitleFromTheFileNameAndTheGenreComesFromTheList()
        {
            // The file name has the form Artist - Title, which AutoFill splits.
            string wma = Wma("Some Band - Some Song.wma");
            using (TagLib.File file = TagLib.File.Create(wma))
            {
                var asf = (TagLib.Asf.Tag)file.GetTag(TagLib.TagTypes.Asf);
                // Descriptors set through TagLib, so the editor must load them into its text
                // boxes.
                asf.SetDescriptorString("http://example.org/song", "WM/UserWebURL");
                asf.SetDescriptorString("Encoder One", "WM/EncodedBy");
                file.Save();
            }
            EditTag(new[] { wma }, new[] { 0 }, new Action<Form>[]
            {
                ed =>
                {
                    Assert.IsType<frmEditWMA>(ed);
                    Assert.Equal(new[] { "http://example.org/song", "Encoder One" }, new[] { C(ed, "txtURL").Text, C(ed, "txtEncodedBy").Text });
                    var genre = (ComboBox)C(ed, "cboGenre");
                    Assert.Equal(148, genre.Items.Count);
                    Click(ed, "cmdAutoFill");
                    Assert.Equal(new[] { "Some Band", "Some Song" }, new[] { C(ed, "txtArtist").Text, C(ed, "txtTitle").Text });
                    genre.SelectedIndex = genre.FindStringExact("Jazz");
                    Click(ed, "cmdOK");
                }
            }, f =>
            {
                TagLib.Tag t = Read(wma, TagLib.TagTypes.Asf);
                Assert.Equal(new[] { "Some Song", "Some Band", "Jazz" }, new[] { t.Title, t.FirstPerformer, t.FirstGenre });
                var asf = (TagLib.Asf.Tag)t;
                // Both descriptors still hold their values after saving, so writing title, artist
                // and genre kept them.
                Assert.Equal(new[] { "http://example.org/song", "Encoder One" }, new[] { asf.GetDescriptorString("WM/UserWebURL"), asf.GetDescriptorString("WM/EncodedBy") });
                Assert.Equal("Some Song", Row(f, wma).Cells["Title"].Value);
            });
        }

        [Fact]
        public void AnId3v1OnlyFileGetsAnId3v2TagOnceAFieldOnlyId3v2HoldsIsFilled()
        {
            string mp3 = Mp3V1("a.mp3", "Short");
            EditTag(new[] { mp3 }, new[] { 0 }, new Action<Form>[]
            {
                ed =>
                {
                    // With only ID3v1 present the editor reads from it and starts with ID3v2
                    // saving off.
                    Assert.True(((RadioButton)C(ed, "radReadID3V1")).Checked);
                    var v2 = (CheckBox)C(ed, "chkSaveID3V2");
                    Assert.False(v2.Checked);
                    // Filling the composer, a field ID3v1 lacks, ticks chkSaveID3V2 by itself.
                    Set(ed, "txtComposer", "Some Composer");
                    Assert.True(v2.Checked);
                    Click(ed, "cmdOK");
                }
            }, f =>
            {
                // The short tag keeps its title, and the new ID3v2 tag carries that title plus the
                // composer.
                Assert.Equal("Short", Read(mp3, TagLib.TagTypes.Id3v1).Title);
                TagLib.Tag v2 = Read(mp3, TagLib.TagTypes.Id3v2);
                Assert.Equal(new[] { "Short", "Some Composer" }, new[] { v2.Title, v2.FirstComposer });
            });
        }
    }
}
