/*
 * Each test starts with a new temporary folder holding an empty database and the settings that
 * open it. The constructor ends by calling Dispose, so the settings these tests change and the
 * trial registry key are reset both before and after every test. Dialogs that a menu click opens
 * are answered from the Answer timer, which adds each new dialog once to mSeen (a message box by
 * its text, other windows by their type name); tests then assert the exact order in which dialogs
 * appeared. Menu items are found by their shown text across every ToolStrip, and buttons by their
 * caption.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SytaTix;
using Xunit;

namespace SytaTix.Tests
{
    // Extras and Help menus: options, language, GUI style, licence key, album-art toggle, about,
    // help links, trial expiry and the error dialog, each run from its menu in the started program.
    public class ExtrasTests : IDisposable
    {
        /// <summary>
        /// The registry path, under the current user, of the trial record: TrialStart writes the
        /// start date to its value "Data", and Dispose deletes the whole tree.
        /// </summary>
        private const string TrialKey = @"Software\{379fa20f-8393-4afc-bcbf-b629a3e12c92}\Settings\GfTx";
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sytatix-extras-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The dialogs noted by Answer, in the order they first appeared.
        /// </summary>
        private readonly List<string> mSeen = new List<string>();
        /// <summary>
        /// mKnown holds the dialogs already noted; mActing holds those whose answer is queued or
        /// running, which the timer skips until that answer ends.
        /// </summary>
        private readonly HashSet<Form> mKnown = new HashSet<Form>(), mActing = new HashSet<Form>();

        public ExtrasTests()
        {
            Directory.CreateDirectory(mDir);
            string db = Path.Combine(mDir, "Music.mdb");
            new clsDB().CreateDB(db);
            var project = new clsProject();
            project.Reset();
            project.DBPath = db;
            project.MP3SearchPath = mDir;
            project.WriteSettings();
            // Clears the settings a previous test may have left, so every test starts from the
            // same state.
            Dispose();
        }

        // Leaves the settings this class changes as a fresh program has them.
        public void Dispose()
        {
            Program.SaveMySetting("Version6run", "1");
            Program.SaveMySetting("GUIStyleV6", "Studio2010");
            Program.SaveMySetting("GUILanguage", "en");
            Program.SaveMySetting("LicKey", "");
            Program.SaveMySetting("LastCompactDatabase", 0);
            // With false, a key that does not exist raises no error.
            Registry.CurrentUser.DeleteSubKeyTree(TrialKey, false);
        }

        private static void TrialStart(DateTime start)
        {
            // The start date is stored as yyyyMMdd; for example, Today.AddDays(-100) sets a trial
            // that began 100 days ago.
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(TrialKey))
                k.SetValue("Data", start.ToString("yyyyMMdd"));
        }

        private string Wav()
        {
            string path = Path.Combine(mDir, "tone.wav");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // A standard PCM WAV header, one channel, 8000 samples per second, 16 bits per
                // sample, so 16000 bytes per second. The 32000 zero bytes of data are two seconds
                // of silence.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 32000); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(32000); w.Write(new byte[32000]);
            }
            return path;
        }

        /// <summary>
        /// Yields every nested control depth first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        private static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            // First throws if no control of type T matches.
            return All(root).OfType<T>().First(match);
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem i in items)
            {
                yield return i;
                var dd = i as ToolStripDropDownItem;
                if (dd != null)
                    foreach (ToolStripItem j in Items(dd.DropDownItems))
                        yield return j;
            }
        }

        private static ToolStripMenuItem Menu(Form f, string text)
        {
            // Items also walks each drop-down, so a submenu item is found by its text alone, with
            // the "&" mnemonic removed.
            return All(f).OfType<ToolStrip>().SelectMany(t => Items(t.Items)).OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
        }

        private static void Press(Form f, string text)
        {
            Find<Button>(f, b => b.Text.Replace("&", "") == text).PerformClick();
        }

        private static void Choose(Form f, string radio)
        {
            // Only radio buttons inside a container captioned "Player" are touched; the named one
            // is checked and the others unchecked.
            foreach (RadioButton r in All(f).OfType<RadioButton>().Where(r => r.Parent.Text == "Player"))
                r.Checked = r.Text == radio;
        }

        private static void Pump(Func<bool> until)
        {
            // Pumps messages every 20 ms until the condition holds or 10 seconds pass. It does not
            // fail on a timeout; the assertion that follows does.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        // Answers the dialogs the program opens: on each tick the topmost one (not the main window)
        // is noted once (a message box by its text) and handed to answer.
        private Timer Answer(Action<Form> answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The last visible open form other than the main window is taken as the dialog on
                // top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x != Program.fMainForm);
                if (top == null || mActing.Contains(top))
                    return;
                if (mKnown.Add(top))
                {
                    // A message box's text is read from its private field msgbox_text; for any
                    // other window the type name is noted instead.
                    FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    mSeen.Add(text != null ? (string)text.GetValue(top) : top.GetType().Name);
                }
                // Answered from the message loop, so the timer goes on answering the dialogs the
                // answer opens.
                mActing.Add(top);
                // The finally block frees the dialog again, so a dialog that stays open after its
                // answer can be answered on a later tick.
                top.BeginInvoke((Action)(() => { try { answer(top); } finally { mActing.Remove(top); } }));
            };
            timer.Start();
            return timer;
        }

        private static void AnswerMessage(Form f, string button)
        {
            // Only message boxes are answered here; other windows are left alone.
            if (f.GetType().Name == "MessageBoxForm")
                Press(f, button);
        }

        [Fact]
        public void OptionsCreateAndOpenANewDatabaseOfferAScanAndSwitchThePlayer()
        {
            string newDb = Path.Combine(mDir, "New.mdb"), other = Path.Combine(mDir, "Other"), wav = Wav();
            Directory.CreateDirectory(other);
            StartTests.RunProgram(f =>
            {
                // A sound is playing before the options change, so the test can see that switching
                // the player stops it.
                Assert.True(f.playerControl1.PlayFile(wav));
                Assert.True(f.playerControl1.IsPlaying);
                using (Answer(d =>
                {
                    if (d is frmOptions)
                    {
                        // Text boxes are found by the caption of the container they sit in.
                        Find<TextBox>(d, t => t.Parent.Text == "Database").Text = newDb;
                        Find<TextBox>(d, t => t.Parent.Text == "Music folder").Text = other;
                        Choose(d, "Winamp");
                        Press(d, "OK");
                    }
                    // Every message box is answered No, which declines the offer to read files
                    // shown after the database changes.
                    AnswerMessage(d, "No");
                }))
                    Menu(f, "Options...").PerformClick();
                Assert.True(File.Exists(newDb));
                // Only the options dialog and then the offer to read files may appear, in that
                // order.
                Assert.Equal(new[] { "frmOptions", Properties.Resources.InfoReadFilesMsg }, mSeen);
                Assert.Equal(clsProject.enuPlayers.WinAmp, Program.Project.Player);
                Assert.False(f.playerControl1.IsPlaying);
                // The program may switch its connection to the new database later, so messages are
                // pumped until the connection string names it.
                Pump(() => Program.DbConn.ConnectionString.Contains(newDb));
                Assert.Contains(newDb, Program.DbConn.ConnectionString);
                // The settings are read back from storage, not from the running program.
                var saved = new clsProject();
                saved.ReadSettings();
                Assert.Equal(newDb, saved.DBPath);
                Assert.Equal(other, saved.MP3SearchPath);

                // Back to the internal player on the other output device: the engine reconnects to it.
                mSeen.Clear();
                using (Answer(d =>
                {
                    if (!(d is frmOptions))
                        return;
                    Choose(d, "Internal player");
                    ComboBox device = Find<ComboBox>(d, c => c.Parent.Text.StartsWith("Audio output"));
                    // Picking "Default" must bring the audio engine back on device 0 and
                    // initialised, so playing works again.
                    device.SelectedIndex = device.Items.IndexOf("Default");
                    Press(d, "OK");
                }))
                    Menu(f, "Options...").PerformClick();
                Assert.Equal(new[] { "frmOptions" }, mSeen);
                Assert.Equal(0, BassEngine.Instance.DeviceID);
                Assert.True(BassEngine.Instance.Initialized);
                Assert.True(f.playerControl1.PlayFile(wav));
                Assert.True(f.playerControl1.IsPlaying);
                f.playerControl1.StopSound();
            });
        }

        [Fact]
        public void ALanguageChosenFromTheMenuIsSavedAnnouncedAndUsedAtTheNextStart()
        {
            // A code without resources, so the start must fall back to English.
            Program.SaveMySetting("GUILanguage", "xx");
            StartTests.RunProgram(f =>
            {
                // A language the program has no resources for falls back to English.
                ToolStripMenuItem english = Menu(f, "English");
                Assert.True(english.Checked);
                // The language submenu holds exactly one item per language code.
                Assert.Equal(Program.LanguageSelection.LanguageCodes.Count, ((ToolStripMenuItem)english.OwnerItem).DropDownItems.Count);
                using (Answer(d => AnswerMessage(d, "OK")))
                    english.PerformClick();
                // Choosing a language shows only the restart notice.
                Assert.Equal(new[] { Properties.Resources.RestartApplication }, mSeen);
                Assert.Equal("en", Program.GetMySetting("GUILanguage", ""));
            });
            // The next start reads the stored "en" and checks English again.
            StartTests.RunProgram(f => Assert.True(Menu(f, "English").Checked));
        }

        [Fact]
        public void AChosenGuiStyleIsCheckedStylesWindowAndDialogsAndIsKept()
        {
            Color styled = Color.Empty;
            StartTests.RunProgram(f =>
            {
                // Exactly one style, the default, is checked at start.
                var styles = ((ToolStripMenuItem)Menu(f, "Visual style")).DropDownItems.OfType<ToolStripMenuItem>().ToList();
                Assert.Equal(new[] { "Studio2010" }, styles.Where(i => i.Checked).Select(i => i.Text));
                Color before = f.BackColor;
                Menu(f, "Office2010Black").PerformClick();
                // The check may be set after the click returns, so messages are pumped until it
                // shows.
                Pump(() => Menu(f, "Office2010Black").Checked);
                Assert.Equal(new[] { "Office2010Black" }, styles.Where(i => i.Checked).Select(i => i.Text));
                Assert.Equal("Office2010Black", Program.GetMySetting("GUIStyleV6", ""));
                styled = f.BackColor;
                Assert.NotEqual(before, styled);
                Color dialog = Color.Empty;
                // The About dialog's background is recorded before it is closed, to compare it
                // with the main window's.
                using (Answer(d => { dialog = d.BackColor; Press(d, "OK"); }))
                    Menu(f, "About SytaTix...").PerformClick();
                Assert.Equal(styled, dialog);
            });
            StartTests.RunProgram(f =>
            {
                Assert.True(Menu(f, "Office2010Black").Checked);
                // After a restart both the check and the main window's colour come from the stored
                // style.
                Assert.Equal(styled, f.BackColor);
            });
        }

        [Fact]
        public void TheFirstStartOfThisVersionResetsTheStyleAndRestartsTheTrial()
        {
            // A first start of this version with an old style and a trial begun 100 days ago: the
            // program must reset the style, set the flag to "1" and give the full 60 days again.
            Program.SaveMySetting("Version6run", "0");
            Program.SaveMySetting("GUIStyleV6", "VistaBlue");
            TrialStart(DateTime.Today.AddDays(-100));
            StartTests.RunProgram(f =>
            {
                Assert.Equal("Studio2010", Program.CurrentGUIStyle);
                Assert.True(Menu(f, "Studio2010").Checked);
                Assert.Equal("1", Program.GetMySetting("Version6run", ""));
                Assert.Equal(60, modLicense.DaysLeft());
            });
        }

        [Fact]
        public void ATypedKeyIsRefusedWithTheInvalidKeyMessageAndTheProgramStaysUnlicensed()
        {
            // A stored key that is no licence is dropped at start without a message (a message box
            // here would keep the program from starting).
            Program.SaveMySetting("LicKey", "ABC");
            StartTests.RunProgram(f =>
            {
                // The first key repeats the stored one and the second is another hex string; both
                // are expected to give the invalid key message.
                string[] keys = { "ABC", "00112233445566778899AABBCCDDEEFF" };
                int typed = 0;
                Answer(d =>
                {
                    AnswerMessage(d, "OK");
                    if (!(d is frmLicense))
                        return;
                    // Once both keys are used, the licence dialog that is shown again is
                    // cancelled.
                    if (typed < keys.Length)
                    {
                        // The first text box of the licence dialog takes the key.
                        Find<TextBox>(d, t => true).Text = keys[typed++];
                        Press(d, "OK");
                    }
                    else
                    {
                        Press(d, "Cancel");
                    }
                });
                Menu(f, "Enter license key...").PerformClick();
                // The licence dialog is noted once, because the timer notes a form only the first
                // time it sees it; each refused key adds one message.
                Assert.Equal(new[] { "frmLicense", Properties.Resources.InvalidLicenseKey, Properties.Resources.InvalidLicenseKey }, mSeen);
                Assert.False(Program.bLicensed);
                // The stored setting still reads "ABC" after the refused keys.
                Assert.Equal("ABC", Program.GetMySetting("LicKey", ""));
                Assert.True(Menu(f, "Order license...").Enabled);
                // The display starts with the unregistered text for 60 days left.
                Assert.StartsWith(string.Format(Properties.Resources.SharewareMessageUnregistered, 60), f.display1.Text);
            });
        }

        [Fact]
        public void TheAlbumArtToggleNeedsADownloadToolAndIsKept()
        {
            StartTests.RunProgram(f =>
            {
                ToolStripMenuItem toggle = Menu(f, "Download album art automatically");
                // With no download tool set, the toggle is disabled.
                Assert.False(toggle.Enabled);
                // The answer reads this variable each time the options dialog opens, so changing
                // it later changes what the second options dialog enters.
                string tool = "/bin/true";
                Answer(d =>
                {
                    if (!(d is frmOptions))
                        return;
                    Find<TextBox>(d, t => t.Parent.Text == "Album art").Text = tool;
                    Find<CheckBox>(d, c => c.Text == "Download album art automatically").Checked = true;
                    Press(d, "OK");
                });
                Menu(f, "Options...").PerformClick();
                // The options are applied after the dialog closes, so messages are pumped until
                // the toggle is both enabled and checked.
                Pump(() => toggle.Enabled && toggle.Checked);
                Assert.True(toggle.Enabled && toggle.Checked);
                toggle.PerformClick();
                Pump(() => !toggle.Checked);
                Assert.False(toggle.Checked);
                var saved = new clsProject();
                saved.ReadSettings();
                // Unchecking from the menu is stored in the settings, not only in the running
                // program.
                Assert.False(saved.AutoDownloadAlbumArt);

                // Without a tool the option is off, even when its box was left checked.
                tool = "";
                Menu(f, "Options...").PerformClick();
                Assert.False(Program.Project.AutoDownloadAlbumArt);
                Pump(() => !toggle.Enabled);
                Assert.False(toggle.Enabled);
            });
        }

        [Fact]
        public void AboutShowsTitleVersionAndLicenceState()
        {
            StartTests.RunProgram(f =>
            {
                string[] labels = null;
                using (Answer(d => { labels = All(d).OfType<Label>().Select(l => l.Text).ToArray(); Press(d, "OK"); }))
                    Menu(f, "About SytaTix...").PerformClick();
                // The About dialog's labels are expected in this order: title, version, then
                // licence state.
                Assert.Equal(Program.DialogTitle, labels[0]);
                Assert.Equal("Version 6.0.0", labels[1]);
                Assert.Equal(string.Format(Properties.Resources.SharewareMessageUnregistered, 60), labels[2]);
            });
        }

        [Fact]
        public void HelpWebsiteAndOrderOpenTheirAddressesWithXdgOpen()
        {
            string bin = Path.Combine(mDir, "bin"), log = Path.Combine(mDir, "urls.txt"), path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                StartTests.RunProgram(f =>
                {
                    Assert.True(Menu(f, "Order license...").Enabled);
                    string[] items = { "Online help", "Weltadex Software website", "Order license..." };
                    using (Answer(d => AnswerMessage(d, "OK")))
                        for (int i = 0; i < items.Length; i++)
                        {
                            Menu(f, items[i]).PerformClick();
                            // Waits until a message box has appeared or the log has one line per
                            // menu item opened so far, i + 1.
                            Pump(() => mSeen.Count > 0 || File.Exists(log) && File.ReadAllLines(log).Length == i + 1);
                        }
                    // No message box may appear; each address must go to the script.
                    Assert.Empty(mSeen);
                });
                Assert.Equal(new[] { modHelp.GetHelpURL(modHelp.HelpKeys.CTX_HelpIndex), Properties.Resources.WeltadexSoftwareWebsite, Properties.Resources.OrderURL },
                    File.ReadAllLines(log));
                // The help index address ends with CMD=3, and the address built for the play topic
                // ends with CMD=1 and KEY=7.
                Assert.EndsWith("?CMD=3", File.ReadAllLines(log)[0]);
                Assert.EndsWith("?CMD=1&KEY=7", modHelp.GetHelpURL(modHelp.HelpKeys.CTX_Play));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void AnExpiredTrialShowsTheExpiredMarqueeAndTheReminderWhilePlaying()
        {
            // A start 61 days ago is past the 60-day trial.
            TrialStart(DateTime.Today.AddDays(-61));
            string wav = Wav();
            StartTests.RunProgram(f =>
            {
                Assert.StartsWith(Properties.Resources.SharewareMessageExpired, f.display1.Text);
                Answer(d => Press(d, "Close"));
                // Plays again, up to 16 times, until the first dialog is noted; every dialog is
                // closed with its Close button.
                for (int i = 0; i < 16 && mSeen.Count == 0; i++)
                    Assert.True(f.playerControl1.PlayFile(wav));
                // The only dialog expected is the expiry reminder, and playing has stopped after
                // it.
                Assert.Equal(new[] { "frmEvaluationExpired" }, mSeen);
                Assert.False(f.playerControl1.IsPlaying);
            });
        }

        [Fact]
        public void TrialDaysCountFromTheRecordedStartAndOnlyANegativeCountRemindsTheUser()
        {
            // A trial object on the same registry path as the program's, for 60 days.
            var trial = new Welriria.BcTrialVersion { RegRootKey = Welriria.REG_KEY_TYPE.ktHKEY_CURRENT_USER, ExpiresInDays = 60, RegSubKey = TrialKey };
            // With no record, the full 60 days are reported, both before and after
            // RecordExpirationInfo writes today's start.
            Assert.False(trial.InfoFound());
            Assert.Equal(60, trial.GetDaysLeft());
            trial.RecordExpirationInfo();
            Assert.Equal(60, trial.GetDaysLeft());
            TrialStart(DateTime.Today.AddDays(-59));
            // A start 59 days ago leaves 1 day: 60 - 59.
            Assert.Equal(1, trial.GetDaysLeft());
            // The program's trial and licence state are set directly, so its marquee and
            // registration check use this trial without a main window.
            Program.trial = trial;
            Program.bLicensed = false;
            Assert.Equal(string.Format(Properties.Resources.SharewareMessageUnregistered, 1), Program.MarqueeTitle);
            // On the last day the marquee says expired, but playing goes on without the reminder
            // (there is no main window here, so showing it would fail).
            TrialStart(DateTime.Today.AddDays(-60));
            // A start 60 days ago leaves 0 days, which the marquee already shows as expired.
            Assert.Equal(Properties.Resources.SharewareMessageExpired, Program.MarqueeTitle);
            for (int i = 0; i < 20; i++)
                Assert.True(modLicense.CheckRegistration());
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(TrialKey))
                k.SetValue("Data", "not a date");
            // A stored value that is not a date gives -1 days.
            Assert.Equal(-1, trial.GetDaysLeft());
        }

        [Fact]
        public void AnUnhandledErrorShowsTheErrorDialogWithVersionAndError()
        {
            StartTests.RunProgram(f =>
            {
                string message = null;
                Answer(d =>
                {
                    var err = d as KS.ErrorHandler.GlobalErrorHandlerForm;
                    if (err != null)
                    {
                        message = err.ErrorMessage;
                        Press(err, "Close");
                    }
                });
                // A throwaway window whose Load raises an error, so the program's error handling
                // has to show its dialog.
                using (var broken = new Form())
                {
                    broken.Load += delegate { throw new InvalidOperationException("extras: broken window"); };
                    broken.Show();
                    // Messages are pumped until the error dialog has been answered and its message
                    // recorded.
                    Pump(() => message != null);
                }
                // The error text starts with the dialog title and the product version, joined by "
                // - ".
                Assert.StartsWith(Program.DialogTitle + " - " + Application.ProductVersion, message);
                Assert.Contains("extras: broken window", message);
            });
        }
    }
}
