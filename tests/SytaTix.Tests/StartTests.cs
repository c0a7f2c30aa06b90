using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs Program.Main on its own UI thread, calls check on that thread once the catalogue is
        /// loaded, then closes the main window the way the user does and waits for Main to return.
        /// </summary>
        internal static void RunProgram(Action<frmMain> check)
        {
            Exception failure = null;
            // Every ~50 closes the program offers to compact at exit; that question would block a run.
            Program.SaveMySetting("LastCompactDatabase", 0);
            var ui = new Thread(() => Program.Main(new string[0]));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            DateTime until = DateTime.Now.AddSeconds(60);
            bool loaded = false;
            while (!loaded && DateTime.Now < until)
            {
                Thread.Sleep(200);
                frmMain f = Program.fMainForm;
                if (f != null && f.IsHandleCreated)
                {
                    f.Invoke((Action)(() => loaded = f.GRD.GRD.RootTable != null && Program.fSplash == null));
                }
            }
            Assert.True(loaded, "the catalogue did not load");
            Program.fMainForm.Invoke((Action)(() =>
            {
                try { check(Program.fMainForm); } catch (Exception ex) { failure = ex; }
                Program.fMainForm.Close();
            }));
            Assert.True(ui.Join(30000), "the program did not end after its window closed");
            Program.fMainForm = null;
            if (failure != null) throw failure;
        }

        [Fact]
        public void StartOpensTheSavedDatabaseWithTheTracksColumnsAndTheTrialDays()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sytatix-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string db = Path.Combine(dir, "Music.mdb");
            new clsDB().CreateDB(db);
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = dir;
            project.WriteSettings();

            RunProgram(f =>
            {
                Assert.Equal(db, Program.Project.DBPath);
                Assert.Equal(System.Data.ConnectionState.Open, Program.DbConn.State);
                Assert.Equal("Title", f.GRD.GRD.RootTable.Columns["Title"].Caption);
                Assert.Equal(0, f.GRD.GRD.RowCount);
                Assert.Contains("60", Program.MarqueeTitle);
            });
        }
    }
}
