/*
 * Tests printing a CD label. A temp folder with two tagged MP3s and a new database are written as
 * the project settings before the program starts, and then the Print CD Label handler runs with
 * each dialog answered by a callback. First the device dialog is cancelled, which must dispose it
 * and leave no temp database. Then the folder is added to the drive list, and the label form's
 * caption and track rows are read by reflection while it is open. Afterwards the temp database
 * must be gone and the main grid still empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    public class PrintLabelTests
    {
        /// <summary>An MP3 of silent MPEG-1 layer 3 frames (128 kbit/s, 44.1 kHz) tagged with artist and title.</summary>
        internal static void WriteMp3(string path, string artist, string title)
        {
            // 417-byte frames with only three header bytes set. 100 frames of 1152 samples at 44.1
            // kHz last about 2.6 s, which the label is expected to show as 0:00:03.
            var frame = new byte[417];
            frame[0] = 0xFF;
            frame[1] = 0xFB;
            frame[2] = 0x90;
            using (var s = File.Create(path))
                for (int i = 0; i < 100; i++) s.Write(frame, 0, frame.Length);
            using (var f = TagLib.File.Create(path))
            {
                f.Tag.Performers = new[] { artist };
                f.Tag.Title = title;
                f.Save();
            }
        }

        [Fact]
        public void PrintCdLabelScansTheChosenDriveIntoATempDbShownAsLabelThenDeletesIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sytatix-label-" + Guid.NewGuid().ToString("N"));
            string cd = Path.Combine(dir, "cd");
            Directory.CreateDirectory(cd);
            WriteMp3(Path.Combine(cd, "01.mp3"), "Billie Holiday", "Blue Moon");
            WriteMp3(Path.Combine(cd, "02.mp3"), "Dave Brubeck", "Take Five");
            string db = Path.Combine(dir, "Music.mdb");
            new clsDB().CreateDB(db);
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = dir;
            project.WriteSettings();

            StartTests.RunProgram(f =>
            {
                // The path of the temp database the scan uses; it must exist only while the label
                // is shown.
                string temp = Program.ApplicationRoot + "~MP3Temp.mdb";
                // Cancel in the device dialog: nothing is scanned, no label, no temp database.
                var seen = new List<System.Windows.Forms.Form>();
                // Each dialog that opens during the handler is passed to the callback; after
                // Cancel the device dialog must be the only one.
                DupeSearchTests.WithDialogs(() => DupeSearchTests.Handler(f, "mnuPrintCDLabel_Click"), d =>
                {
                    seen.Add(d);
                    ((frmSelectDevice)d).cmdCancel.PerformClick();
                });
                Assert.Equal(new[] { "frmSelectDevice" }, seen.Select(d => d.GetType().Name));
                // Left to the finalizer, the dialog could fail in GDI+ at exit.
                Assert.True(seen[0].IsDisposed);
                Assert.False(File.Exists(temp));

                // No optical drive here: the folder is put into the drive list as a drive would be.
                string caption = null;
                List<string[]> tracks = null;
                bool tempWhileShown = false;
                DupeSearchTests.WithDialogs(() => DupeSearchTests.Handler(f, "mnuPrintCDLabel_Click"), d =>
                {
                    var dev = d as frmSelectDevice;
                    if (dev != null)
                    {
                        dev.cboDrive.Items.Add(cd);
                        dev.cboDrive.SelectedIndex = 0;
                        dev.txtMediaName.Text = "Jazz Evening";
                        // OK is enabled by hand before clicking, and the media name becomes the
                        // label's caption.
                        dev.cmdOK.Enabled = true;
                        dev.cmdOK.PerformClick();
                    }
                    else if (d is frmPrintLabel)
                    {
                        caption = (string)typeof(frmPrintLabel).GetField("mCaption", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
                        tracks = (List<string[]>)typeof(frmPrintLabel).GetField("mTracks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
                        // The caption and track rows are read while the label form is open, and
                        // the temp database must exist at that moment.
                        tempWhileShown = File.Exists(temp);
                        // Drawing to a bitmap runs the form's painting once before it is closed.
                        using (var bmp = new System.Drawing.Bitmap(d.Width, d.Height))
                            d.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, d.Width, d.Height));
                        d.Close();
                    }
                });
                Assert.Equal("Jazz Evening", caption);
                // Each track row holds artist, title and length.
                Assert.Equal(new[] { "Billie Holiday|Blue Moon|0:00:03", "Dave Brubeck|Take Five|0:00:03" }, tracks.Select(t => string.Join("|", t)));
                Assert.True(tempWhileShown);
                Assert.False(File.Exists(temp));
                // The scanned tracks go only to the temp database, so the main grid stays empty.
                Assert.Equal(0, f.GRD.GRD.RowCount);
            });
        }
    }
}
