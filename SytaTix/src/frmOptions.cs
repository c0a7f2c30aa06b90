/*
 * Copies the settings of Program.Project into the controls when the dialog is built, and copies
 * them back and calls WriteSettings only when OK is pressed; Cancel leaves the project untouched.
 * EnableControls keeps dependent controls enabled or disabled and runs on load, on player changes,
 * on album art tool edits and on device changes. One combo holds both BASS and ASIO devices, split
 * by mBassCount. Choosing an ASIO device may initialise it through BassAsio to list its output
 * pairs, which sets AsioChanged for the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Un4seen.Bass;
using Un4seen.BassAsio;

namespace SytaTix
{
    /// <summary>
    /// The options dialog: edits Program.Project and writes it to the registry on OK.
    /// </summary>
    public class frmOptions : KS.VisualStyles.VistaWindow
    {
        /// <summary>
        /// True when the dialog was closed with OK and the settings were saved.
        /// </summary>
        public bool bOK;
        /// <summary>
        /// True when the dialog initialised an ASIO device to list its channels, so the engine
        /// has to reconnect.
        /// </summary>
        public bool AsioChanged;

        // Items of cboAudioDevice: 0 is the default device, then the BASS devices, then the ASIO
        // devices.
        private int mBassCount;

        public frmOptions()
        {
            InitializeComponent();
            this.Text = "Options - " + Program.DialogTitle;
            LoadSettings();
        }

        private void LoadSettings()
        {
            clsProject p = Program.Project;
            txtDBPath.Text = p.DBPath;
            txtMP3SearchPath.Text = p.MP3SearchPath;
            radID3V1.Checked = (p.ReadID3Version == "V1");
            // Any stored value other than "V1", including an empty one, shows as ID3v2.
            radID3V2.Checked = !radID3V1.Checked;
            // Each Checked change raises CheckedChanged, which InitializeComponent wires to
            // EnableControls.
            radInternal.Checked = (p.Player == clsProject.enuPlayers.Internal);
            radWinamp.Checked = (p.Player == clsProject.enuPlayers.WinAmp);
            radOther.Checked = (p.Player == clsProject.enuPlayers.Other);
            txtWinampPath.Text = p.WinampPath;
            txtPlayerCommandline.Text = p.PlayerCommandline;
            txtPlayerParamsPlay.Text = p.PlayerParamsPlay;
            txtPlayerParamsEnqueue.Text = p.PlayerParamsEnqueue;
            txtAlbumArtToolPath.Text = p.AlbumArtToolPath;
            chkAutoDownloadAlbumArt.Checked = p.AutoDownloadAlbumArt;
            chkDisableSystemSleep.Checked = p.DisableSystemSleep;
            chkDisableSystemScreensaver.Checked = p.DisableSystemScreensaver;

            // Devices are listed in the order BassEngine searches them by name.
            cboAudioDevice.Items.Add("(Default device)");
            foreach (BASS_DEVICEINFO info in Bass.BASS_GetDeviceInfos())
                cboAudioDevice.Items.Add(info.name);
            // Counts only the BASS items. With 2 BASS devices and 1 ASIO device the items are 0
            // default, 1–2 BASS and 3 ASIO, so mBassCount is 2.
            mBassCount = cboAudioDevice.Items.Count - 1;
            foreach (BASS_ASIO_DEVICEINFO info in BassAsio.BASS_ASIO_GetDeviceInfos())
                cboAudioDevice.Items.Add(info.name);
            // An empty name means the default item. A saved name that is no longer listed gives
            // IndexOf -1, which the next line turns into 0, the default device.
            int idx = (p.AudioDevice == "") ? 0 : cboAudioDevice.Items.IndexOf(p.AudioDevice);
            // Setting SelectedIndex raises SelectedIndexChanged, which fills cboAsioChannel for an
            // ASIO device, so the saved channel can only be looked up after this line.
            cboAudioDevice.SelectedIndex = Math.Max(idx, 0);
            idx = cboAsioChannel.Items.IndexOf(p.AsioChannel);
            // An unknown saved channel leaves the first pair, which the device handler has already
            // selected.
            if (idx >= 0)
                cboAsioChannel.SelectedIndex = idx;
            EnableControls(null, EventArgs.Empty);
        }

        private bool IsAsioSelected
        {
            // In the example above, only index 3 and later count as ASIO.
            get { return cboAudioDevice.SelectedIndex > mBassCount; }
        }

        private void cboAudioDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared for BASS devices too, so a stale ASIO channel is never saved.
            cboAsioChannel.Items.Clear();
            if (IsAsioSelected)
            {
                // Outputs are listed in stereo pairs by their first channel, as BassEngine picks
                // them.
                int device = cboAudioDevice.SelectedIndex - mBassCount - 1;
                if (BassAsio.BASS_ASIO_GetDevice() != device)
                {
                    // If Init returns false, SetDevice makes the device current instead, so the
                    // info calls below read this device.
                    if (!BassAsio.BASS_ASIO_Init(device, BASSASIOInit.BASS_ASIO_THREAD))
                        BassAsio.BASS_ASIO_SetDevice(device);
                    // Stays true once set, even if the dialog is then cancelled.
                    AsioChanged = true;
                }
                BASS_ASIO_INFO info = BassAsio.BASS_ASIO_GetInfo();
                if (info != null)
                {
                    // Channels go up in steps of two, so with 8 outputs channels 0, 2, 4 and 6 are
                    // listed. A null info skips a pair, so only the saved name, not the list
                    // position, identifies the channel.
                    for (int c = 0; c < info.outputs; c += 2)
                    {
                        BASS_ASIO_CHANNELINFO ci = BassAsio.BASS_ASIO_ChannelGetInfo(false, c);
                        if (ci != null)
                            cboAsioChannel.Items.Add(ci.name);
                    }
                }
                if (cboAsioChannel.Items.Count > 0)
                    cboAsioChannel.SelectedIndex = 0;
            }
            EnableControls(null, EventArgs.Empty);
        }

        private void EnableControls(object sender, EventArgs e)
        {
            // The chained assignment sets the text box and its browse button together.
            txtWinampPath.Enabled = cmdWinampPath.Enabled = radWinamp.Checked;
            txtPlayerCommandline.Enabled = cmdPlayerCommandline.Enabled = radOther.Checked;
            txtPlayerParamsPlay.Enabled = txtPlayerParamsEnqueue.Enabled = radOther.Checked;
            // The audio settings are disabled for external players, but cmdOK_Click still saves
            // them.
            grpAudio.Enabled = radInternal.Checked;
            cboAsioChannel.Enabled = IsAsioSelected;
            // Automatic download needs a tool path; cmdOK_Click enforces the same rule when
            // saving.
            chkAutoDownloadAlbumArt.Enabled = (txtAlbumArtToolPath.Text.Trim() != "");
        }

        private void cmdDBPath_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = "Database file";
                dlg.Filter = "Access database (*.mdb)|*.mdb|All files (*.*)|*.*";
                // Choosing an existing database is the normal case. A name that does not exist yet
                // is a new database, which may be created in cmdOK_Click.
                dlg.OverwritePrompt = false;
                dlg.FileName = txtDBPath.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtDBPath.Text = dlg.FileName;
            }
        }

        private void cmdMP3SearchPath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = "Select the folder with your music files:";
                dlg.SelectedPath = txtMP3SearchPath.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtMP3SearchPath.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Shared by the Winamp, other player and album art tool browse buttons.
        /// </summary>
        private void BrowseProgram(TextBox txt)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";
                dlg.FileName = txt.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txt.Text = dlg.FileName;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            clsProject p = Program.Project;
            p.DBPath = txtDBPath.Text.Trim();
            // With no database open yet (first start), a new file chosen here is created at once;
            // otherwise the caller creates it.
            if (p.DBPath != "" && !System.IO.File.Exists(p.DBPath) && Program.DbConn.State != System.Data.ConnectionState.Open)
            {
                new clsDB().CreateDB(p.DBPath);
            }
            p.MP3SearchPath = txtMP3SearchPath.Text.Trim();
            p.ReadID3Version = radID3V1.Checked ? "V1" : "V2";
            p.Player = radWinamp.Checked ? clsProject.enuPlayers.WinAmp : (radOther.Checked ? clsProject.enuPlayers.Other : clsProject.enuPlayers.Internal);
            p.WinampPath = txtWinampPath.Text.Trim();
            p.PlayerCommandline = txtPlayerCommandline.Text.Trim();
            // The parameter strings are stored untrimmed, so their spaces are kept, unlike the
            // paths.
            p.PlayerParamsPlay = txtPlayerParamsPlay.Text;
            p.PlayerParamsEnqueue = txtPlayerParamsEnqueue.Text;
            // Index 0 saves an empty name, which LoadSettings maps back to the default item.
            p.AudioDevice = (cboAudioDevice.SelectedIndex > 0) ? cboAudioDevice.Text : "";
            // The channel is cleared whenever a BASS or default device is chosen.
            p.AsioChannel = IsAsioSelected ? cboAsioChannel.Text : "";
            p.AlbumArtToolPath = txtAlbumArtToolPath.Text.Trim();
            p.AutoDownloadAlbumArt = chkAutoDownloadAlbumArt.Checked && (p.AlbumArtToolPath != "");
            p.DisableSystemSleep = chkDisableSystemSleep.Checked;
            p.DisableSystemScreensaver = chkDisableSystemScreensaver.Checked;
            p.WriteSettings();
            bOK = true;
            // Close is called without setting DialogResult, so a modal caller sees Cancel and must
            // read bOK instead.
            Close();
        }

        private IContainer components = null;
        private TabControl tabOptions;
        private TabPage tabGeneral, tabPlayer, tabExtras;
        private GroupBox grpDatabase, grpMusic, grpID3, grpPlayer, grpAudio, grpAlbumArt, grpPower;
        private TextBox txtDBPath, txtMP3SearchPath, txtWinampPath, txtPlayerCommandline, txtPlayerParamsPlay, txtPlayerParamsEnqueue, txtAlbumArtToolPath;
        private Button cmdDBPath, cmdMP3SearchPath, cmdWinampPath, cmdPlayerCommandline, cmdAlbumArtToolPath, cmdHelp, cmdOK, cmdCancel;
        private RadioButton radID3V1, radID3V2, radInternal, radWinamp, radOther;
        private ComboBox cboAudioDevice, cboAsioChannel;
        private CheckBox chkAutoDownloadAlbumArt, chkDisableSystemSleep, chkDisableSystemScreensaver;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveStyles();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the static captions, which are not kept in fields.
        /// </summary>
        private static Label NewLabel(string text, int x, int y)
        {
            return new Label { Text = text, Location = new Point(x, y), AutoSize = true };
        }

        /// <summary>
        /// Builds all controls in code and wires the handlers that drive EnableControls. cmdCancel
        /// closes the dialog through its DialogResult without any handler, and AcceptButton makes
        /// Enter run cmdOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabOptions = new TabControl { Location = new Point(8, 8), Size = new Size(504, 350) };
            this.tabGeneral = new TabPage("General");
            this.tabPlayer = new TabPage("Player");
            this.tabExtras = new TabPage("Extras");
            this.tabOptions.TabPages.AddRange(new TabPage[] { tabGeneral, tabPlayer, tabExtras });

            // General
            this.grpDatabase = new GroupBox { Text = "Database", Location = new Point(8, 8), Size = new Size(480, 58) };
            this.txtDBPath = new TextBox { Location = new Point(12, 22), Size = new Size(420, 23) };
            this.cmdDBPath = new Button { Text = "...", Location = new Point(438, 21), Size = new Size(30, 24) };
            this.cmdDBPath.Click += new EventHandler(this.cmdDBPath_Click);
            this.grpDatabase.Controls.AddRange(new Control[] { txtDBPath, cmdDBPath });
            this.grpMusic = new GroupBox { Text = "Music folder", Location = new Point(8, 74), Size = new Size(480, 58) };
            this.txtMP3SearchPath = new TextBox { Location = new Point(12, 22), Size = new Size(420, 23) };
            this.cmdMP3SearchPath = new Button { Text = "...", Location = new Point(438, 21), Size = new Size(30, 24) };
            this.cmdMP3SearchPath.Click += new EventHandler(this.cmdMP3SearchPath_Click);
            this.grpMusic.Controls.AddRange(new Control[] { txtMP3SearchPath, cmdMP3SearchPath });
            this.grpID3 = new GroupBox { Text = "ID3 tags", Location = new Point(8, 140), Size = new Size(480, 74) };
            this.radID3V1 = new RadioButton { Text = "ID3v1", Location = new Point(12, 44), AutoSize = true };
            this.radID3V2 = new RadioButton { Text = "ID3v2", Location = new Point(110, 44), AutoSize = true };
            this.grpID3.Controls.AddRange(new Control[] { NewLabel("Tag version for files that have no tag yet:", 12, 22), radID3V1, radID3V2 });
            this.tabGeneral.Controls.AddRange(new Control[] { grpDatabase, grpMusic, grpID3 });

            // Player
            this.grpPlayer = new GroupBox { Text = "Player", Location = new Point(8, 8), Size = new Size(480, 206) };
            this.radInternal = new RadioButton { Text = "Internal player", Location = new Point(12, 22), AutoSize = true };
            this.radWinamp = new RadioButton { Text = "Winamp", Location = new Point(12, 50), AutoSize = true };
            this.txtWinampPath = new TextBox { Location = new Point(120, 48), Size = new Size(312, 23) };
            this.cmdWinampPath = new Button { Text = "...", Location = new Point(438, 47), Size = new Size(30, 24) };
            this.cmdWinampPath.Click += delegate { BrowseProgram(txtWinampPath); };
            this.radOther = new RadioButton { Text = "Other player", Location = new Point(12, 80), AutoSize = true };
            this.txtPlayerCommandline = new TextBox { Location = new Point(120, 104), Size = new Size(312, 23) };
            this.cmdPlayerCommandline = new Button { Text = "...", Location = new Point(438, 103), Size = new Size(30, 24) };
            this.cmdPlayerCommandline.Click += delegate { BrowseProgram(txtPlayerCommandline); };
            this.txtPlayerParamsPlay = new TextBox { Location = new Point(120, 132), Size = new Size(348, 23) };
            this.txtPlayerParamsEnqueue = new TextBox { Location = new Point(120, 160), Size = new Size(348, 23) };
            this.grpPlayer.Controls.AddRange(new Control[] { radInternal, radWinamp, txtWinampPath, cmdWinampPath, radOther,
                NewLabel("Program:", 30, 107), txtPlayerCommandline, cmdPlayerCommandline,
                NewLabel("Play:", 30, 135), txtPlayerParamsPlay, NewLabel("Enqueue:", 30, 163), txtPlayerParamsEnqueue,
                NewLabel("$FILE is replaced by the file name.", 120, 186) });
            foreach (RadioButton rad in new RadioButton[] { radInternal, radWinamp, radOther })
                rad.CheckedChanged += new EventHandler(this.EnableControls);
            this.grpAudio = new GroupBox { Text = "Audio output of the internal player", Location = new Point(8, 222), Size = new Size(480, 86) };
            this.cboAudioDevice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 22), Size = new Size(348, 23) };
            this.cboAudioDevice.SelectedIndexChanged += new EventHandler(this.cboAudioDevice_SelectedIndexChanged);
            this.cboAsioChannel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 52), Size = new Size(348, 23) };
            this.grpAudio.Controls.AddRange(new Control[] { NewLabel("Device:", 12, 25), cboAudioDevice, NewLabel("ASIO channel:", 12, 55), cboAsioChannel });
            this.tabPlayer.Controls.AddRange(new Control[] { grpPlayer, grpAudio });

            // Extras
            this.grpAlbumArt = new GroupBox { Text = "Album art", Location = new Point(8, 8), Size = new Size(480, 84) };
            this.txtAlbumArtToolPath = new TextBox { Location = new Point(120, 22), Size = new Size(312, 23) };
            this.txtAlbumArtToolPath.TextChanged += new EventHandler(this.EnableControls);
            this.cmdAlbumArtToolPath = new Button { Text = "...", Location = new Point(438, 21), Size = new Size(30, 24) };
            this.cmdAlbumArtToolPath.Click += delegate { BrowseProgram(txtAlbumArtToolPath); };
            this.chkAutoDownloadAlbumArt = new CheckBox { Text = "Download album art automatically", Location = new Point(12, 54), AutoSize = true };
            this.grpAlbumArt.Controls.AddRange(new Control[] { NewLabel("Download tool:", 12, 25), txtAlbumArtToolPath, cmdAlbumArtToolPath, chkAutoDownloadAlbumArt });
            this.grpPower = new GroupBox { Text = "Power", Location = new Point(8, 100), Size = new Size(480, 74) };
            this.chkDisableSystemSleep = new CheckBox { Text = "Keep the computer awake while playing or scanning", Location = new Point(12, 22), AutoSize = true };
            this.chkDisableSystemScreensaver = new CheckBox { Text = "Keep the screen on while playing", Location = new Point(12, 46), AutoSize = true };
            this.grpPower.Controls.AddRange(new Control[] { chkDisableSystemSleep, chkDisableSystemScreensaver });
            this.tabExtras.Controls.AddRange(new Control[] { grpAlbumArt, grpPower });

            this.cmdHelp = new Button { Text = "Help", Location = new Point(8, 366), Size = new Size(88, 26) };
            this.cmdHelp.Click += delegate { modHelp.ShowHelp(modHelp.HelpKeys.CTX_Options); };
            this.cmdOK = new Button { Text = "OK", Location = new Point(330, 366), Size = new Size(88, 26) };
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel = new Button { Text = "Cancel", Location = new Point(424, 366), Size = new Size(88, 26), DialogResult = DialogResult.Cancel };

            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(520, 400);
            this.Controls.AddRange(new Control[] { tabOptions, cmdHelp, cmdOK, cmdCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmOptions";
        }
    }
}
