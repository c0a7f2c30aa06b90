/*
 * Drives the internal player's transport on a shared engine and keeps the buttons, position bar,
 * time label, title and album art in step with it. InitBassEngine must run first. Until then
 * m_Engine is null, every transport method returns early and the Play, Pause, Stop and Next
 * buttons stay disabled. The playlist starts a file by calling PlayFile, and Play with nothing
 * paused and Next both hand control back to the playlist. The engine reports changes through
 * PropertyChanged, which routes them to ShowPosition, ShowTrack or UpdateButtons. Volume and
 * repeat mode persist through LoadSettings and SaveSettings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using KS.Common;

namespace SytaTix
{
    /// <summary>
    /// The transport of the internal player over BassEngine.Instance: play, pause, stop, next, position,
    /// volume, repeat mode, the playing title and its album art.
    /// </summary>
    public class PlayerControl : UserControl
    {
        /// <summary>
        /// The playlist's NextIndex reads these modes. Their integer values 0 to 2 are stored in
        /// settings and cycled by the repeat button.
        /// </summary>
        public enum RepeatModes { none, all, one }

        /// <summary>
        /// Set once by InitBassEngine; null means the control has no engine yet.
        /// </summary>
        private BassEngine m_Engine;
        private RepeatModes m_RepeatMode = RepeatModes.none;
        private int m_Volume = 80;
        /// <summary>
        /// True only from Pause until a resume, a stop or a new file. It lets Play resume the
        /// paused stream instead of restarting from the playlist, and it keeps Play and Pause
        /// enabled while nothing is playing.
        /// </summary>
        private bool m_Paused;
        /// <summary>
        /// This control owns this image: ShowTrack disposes it when replacing it, and
        /// ShowAlbumArtInMainWindow hands out only copies.
        /// </summary>
        private Image m_AlbumArt;

        private readonly PictureBox picAlbumArt = new PictureBox();
        private readonly Label lblTitle = new Label();
        private readonly Label lblTime = new Label();
        private readonly TrackBar trkPosition = new TrackBar();
        private readonly TrackBar trkVolume = new TrackBar();
        private readonly Button btnPlay = new Button();
        private readonly Button btnPause = new Button();
        private readonly Button btnStop = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnRepeat = new Button();
        private readonly ToolTip toolTip = new ToolTip();

        public PlayerControl()
        {
            // Fixed pixel layout: art at the left, title and time beside it, the position bar
            // below, then a row of buttons with the volume bar filling what remains.
            Size = new Size(430, 140);
            picAlbumArt.SetBounds(4, 4, 64, 64);
            picAlbumArt.SizeMode = PictureBoxSizeMode.Zoom;
            picAlbumArt.BorderStyle = BorderStyle.FixedSingle;
            picAlbumArt.Click += (s, e) => ShowAlbumArtInMainWindow();
            lblTitle.SetBounds(74, 4, 352, 40);
            lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblTitle.Font = new Font(Font, FontStyle.Bold);
            lblTime.SetBounds(74, 48, 352, 18);
            lblTime.Anchor = lblTitle.Anchor;
            lblTime.Text = "0:00 / 0:00";
            trkPosition.AutoSize = false;
            trkPosition.SetBounds(4, 72, 422, 28);
            trkPosition.Anchor = lblTitle.Anchor;
            trkPosition.TickStyle = TickStyle.None;
            // Dragging the position bar seeks the engine; the bar counts whole seconds, as set by
            // ShowPosition.
            trkPosition.Scroll += (s, e) => { if (m_Engine != null) m_Engine.ChannelPosition = trkPosition.Value; };

            // x runs along the button row: four 52-pixel buttons and the 84-pixel repeat button,
            // each followed by a 2-pixel gap, so x ends at 4 + 4 * 54 + 86 = 306, where the volume
            // bar begins.
            int x = 4;
            foreach (var b in new[] { btnPlay, btnPause, btnStop, btnNext, btnRepeat })
            {
                b.SetBounds(x, 104, b == btnRepeat ? 84 : 52, 28);
                x += b.Width + 2;
            }
            btnPlay.Text = "Play";
            btnPause.Text = "Pause";
            btnStop.Text = "Stop";
            btnNext.Text = "Next";
            toolTip.SetToolTip(btnPlay, "Play");
            toolTip.SetToolTip(btnPause, "Pause / resume");
            toolTip.SetToolTip(btnStop, "Stop");
            toolTip.SetToolTip(btnNext, "Next track");
            toolTip.SetToolTip(btnRepeat, "Repeat: off, all tracks, this track");
            btnPlay.Click += (s, e) => Play();
            // One button toggles: it resumes when paused and pauses otherwise.
            btnPause.Click += (s, e) => { if (m_Paused) Play(); else Pause(); };
            btnStop.Click += (s, e) => StopSound();
            // Next is left to the playlist, which picks the entry and calls back into PlayFile.
            btnNext.Click += (s, e) => Program.fMainForm.playlistControl1.PlayNextFile();
            // Cycles none, all, one and back to none: one is 2, 2 + 1 = 3, and 3 % 3 = 0.
            btnRepeat.Click += (s, e) => RepeatMode = (RepeatModes)(((int)m_RepeatMode + 1) % 3);

            trkVolume.AutoSize = false;
            // Starts at 306 + 4 = 310 with width 422 - 306 = 116, so it ends at 426, the right
            // edge of the position bar; OnResize widens it later.
            trkVolume.SetBounds(x + 4, 104, 422 - x, 28);
            trkVolume.Maximum = 100;
            trkVolume.TickStyle = TickStyle.None;
            trkVolume.Value = m_Volume;
            trkVolume.Scroll += (s, e) => Volume = trkVolume.Value;
            toolTip.SetToolTip(trkVolume, "Volume");

            Controls.AddRange(new Control[] { picAlbumArt, lblTitle, lblTime, trkPosition, btnPlay, btnPause, btnStop, btnNext, btnRepeat, trkVolume });
            // The repeat button has no caption until ShowRepeatMode runs, and the buttons start
            // disabled because no engine is set yet.
            ShowRepeatMode();
            UpdateButtons();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Keeps the current width and asks for the fixed 140-pixel height of the layout above.
            return new Size(Width, 140);
        }

        /// <summary>
        /// At the initial width of 430, with the bar's left edge at 310, the bar gets 430 - 8 - 310
        /// = 112 pixels. It never drops below 40, however narrow the control becomes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The volume bar fills the rest of the button row (anchoring loses its width when the form starts narrower).
            trkVolume.Width = Math.Max(40, Width - 8 - trkVolume.Left);
        }

        [DefaultValue(RepeatModes.none)]
        public RepeatModes RepeatMode
        {
            get { return m_RepeatMode; }
            set
            {
                // Besides storing the mode, this refreshes the caption and button states. The
                // playlist reads the mode only when it chooses a next entry.
                m_RepeatMode = value;
                ShowRepeatMode();
                UpdateButtons();
            }
        }

        [DefaultValue(80)]
        public int Volume
        {
            get { return m_Volume; }
            set
            {
                // Clamped so the trackbar assignment stays in its 0 to 100 range: 150 becomes 100
                // and -5 becomes 0.
                m_Volume = Math.Max(0, Math.Min(100, value));
                trkVolume.Value = m_Volume;
                // The engine takes volume as a fraction, so 80 becomes 0.8.
                if (m_Engine != null)
                    m_Engine.SetVolume(m_Volume / 100f);
            }
        }

        [Browsable(false)]
        public bool IsPlaying
        {
            // False without an engine, so callers can ask before InitBassEngine has run.
            get { return m_Engine != null && m_Engine.IsPlaying; }
        }

        /// <summary>
        /// Takes the engine for the internal player. The engine needs the main form, so this runs from its
        /// OnLoad (and again when the user switches back to the internal player).
        /// </summary>
        public void InitBassEngine()
        {
            // Only the first call wires the engine to the waveform view and subscribes to its
            // events, so a later call does not subscribe twice. Every call reapplies the volume.
            if (m_Engine == null)
            {
                m_Engine = BassEngine.Instance;
                Program.fMainForm.ucWaveForm1.Player = m_Engine;
                m_Engine.PropertyChanged += Engine_PropertyChanged;
            }
            m_Engine.SetVolume(m_Volume / 100f);
            UpdateButtons();
        }

        public void LoadSettings()
        {
            // The stored value goes through SafeInt with the current volume as the fallback, and
            // the Volume setter clamps it.
            Volume = Program.GetMySetting("PlayerVolume", m_Volume).SafeInt(m_Volume);
            // Clamped to 0 to 2 before the cast, so a stored 7 becomes one and -1 becomes none.
            RepeatMode = (RepeatModes)Math.Max(0, Math.Min(2, Program.GetMySetting("PlayerRepeatMode", 0).SafeInt(0)));
        }

        public void SaveSettings()
        {
            Program.SaveMySetting("PlayerVolume", m_Volume);
            Program.SaveMySetting("PlayerRepeatMode", (int)m_RepeatMode);
        }

        /// <summary>
        /// Starts a file. Returns false when it cannot be opened, so the playlist moves on to the next one.
        /// </summary>
        public bool PlayFile(string path)
        {
            // Returning false without an engine makes the playlist treat the entry as unplayable
            // and try the next one.
            if (m_Engine == null)
                return false;
            // The trial reminder stops playback itself; the entry counts as handled and nothing starts.
            if (!modLicense.CheckRegistration())
                return true;
            // Stops the current stream before the new file is opened.
            m_Engine.Stop();
            // Returning false here sends PlaylistControl.PlayIndex on to the next entry.
            if (!m_Engine.OpenFile(path))
                return false;
            // The equalizer effects attach to the handle of the stream just opened, so this must
            // follow OpenFile. The volume is then applied to that same stream.
            Program.fMainForm.equalizerControl1.SetFXToStream(m_Engine.FileStreamHandle);
            m_Engine.SetVolume(m_Volume / 100f);
            m_Engine.Play();
            // A newly started file is never in the paused state.
            m_Paused = false;
            UpdateButtons();
            DownloadAlbumArt();
            return true;
        }

        /// <summary>
        /// The engine went on to the queued track by itself (gapless or mixer).
        /// </summary>
        public void TrackChanged()
        {
            // Checks registration on every track the engine starts by itself, as PlayFile does,
            // but the result is not used here.
            modLicense.CheckRegistration();
            UpdateButtons();
            DownloadAlbumArt();
        }

        /// <summary>
        /// With "Auto-download album art" on, a track without album art is handed to the tool set in the options.
        /// </summary>
        private void DownloadAlbumArt()
        {
            TagLib.File file = m_Engine.FileTag;
            // Returns without action when the option is off, no tool path is set, the engine has
            // no tag, or the track already holds at least one embedded picture.
            if (!Program.Project.AutoDownloadAlbumArt || Program.Project.AlbumArtToolPath == "" || file == null || file.Tag.Pictures.Length > 0)
                return;
            try
            {
                // The file name is passed as one quoted argument, so a path with spaces stays
                // whole.
                System.Diagnostics.Process.Start(Program.Project.AlbumArtToolPath, "\"" + file.Name + "\"");
            }
            catch (Exception ex)
            {
                // A failure to start the tool only shows a message; playback is not affected.
                Program.ErrMsgBox(ex.Message);
            }
        }

        public void Play()
        {
            // Does nothing while a track is already playing.
            if (m_Engine == null || IsPlaying)
                return;
            // Resumes only when paused and the engine can still play. Otherwise the playlist
            // starts its selected or first entry, which comes back here through PlayFile.
            if (m_Paused && m_Engine.CanPlay)
            {
                m_Engine.Play();
                m_Paused = false;
                UpdateButtons();
            }
            else
            {
                Program.fMainForm.playlistControl1.PlayFile();
            }
        }

        public void Pause()
        {
            if (m_Engine != null && m_Engine.CanPause)
            {
                m_Engine.Pause();
                m_Paused = true;
                UpdateButtons();
            }
        }

        public void StopSound()
        {
            if (m_Engine != null)
                m_Engine.Stop();
            // Clears the paused state, so the next Play starts from the playlist instead of
            // resuming.
            m_Paused = false;
            UpdateButtons();
            // The marquee is refreshed only when the main form exists. With playback stopped,
            // ShowMarquee leaves out the track title.
            if (Program.fMainForm != null)
                Program.fMainForm.playlistControl1.ShowMarquee();
        }

        public void InitPlayButton()
        {
            // Lets the playlist refresh the button states after its rows change, since Play and
            // Next depend on the row count and the position of the playing row.
            UpdateButtons();
        }

        public void ShowAlbumArtInMainWindow()
        {
            // The main window disposes the image it is given, so it gets its own copy.
            Program.fMainForm.SetAlbumArtImage(m_AlbumArt == null ? null : new Bitmap(m_AlbumArt));
        }

        private void Engine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Engine property names fan out to three kinds of refresh; any other name is ignored.
            switch (e.PropertyName)
            {
                case "ChannelPosition":
                case "ChannelLength":
                    ShowPosition();
                    break;
                case "FileTag":
                    ShowTrack();
                    break;
                case "IsPlaying":
                case "CanPlay":
                case "CanPause":
                case "CanStop":
                    UpdateButtons();
                    // Power options are refreshed each time the play state changes.
                    NativeMethods.SetPowerOptions();
                    break;
            }
        }

        private void ShowPosition()
        {
            // Length is rounded while position is truncated and clamped into 0..length, so the
            // trackbar value always fits. For example, length 183.6 becomes 184, and a position of
            // 190.2 becomes 184.
            int length = (int)Math.Round(m_Engine.ChannelLength);
            int pos = Math.Max(0, Math.Min(length, (int)m_Engine.ChannelPosition));
            // A maximum of at least 1 keeps the bar valid for a zero-length channel.
            trkPosition.Maximum = Math.Max(1, length);
            trkPosition.Value = pos;
            lblTime.Text = FormatTime(pos) + " / " + FormatTime(length);
        }

        private static string FormatTime(int seconds)
        {
            // Minutes are not split into hours, so 3725 seconds shows as 62:05.
            return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        }

        private void ShowTrack()
        {
            TagLib.File file = m_Engine.FileTag;
            Image art = null;
            string title = "";
            if (file != null)
            {
                // An empty tag title falls back to the file name without its extension. Otherwise
                // the title is prefixed with "Performers - " when performers are tagged, or shown
                // alone.
                title = file.Tag.Title;
                if (string.IsNullOrEmpty(title))
                    title = Path.GetFileNameWithoutExtension(file.Name);
                else if (!string.IsNullOrEmpty(file.Tag.JoinedPerformers))
                    title = file.Tag.JoinedPerformers + " - " + title;
                if (file.Tag.Pictures.Length > 0)
                {
                    try
                    {
                        // Only the first embedded picture is used. It is copied into a new Bitmap
                        // so the image does not depend on the stream disposed right after.
                        using (var ms = new MemoryStream(file.Tag.Pictures[0].Data.Data))
                        using (var img = Image.FromStream(ms))
                            art = new Bitmap(img);
                    }
                    catch (Exception)
                    {
                        // Picture data that cannot be decoded means no art, not an error.
                        art = null;
                    }
                }
            }
            // With no tag, both the title and the art are cleared.
            lblTitle.Text = title;
            picAlbumArt.Image = art;
            // The old art is disposed only after the picture box holds the new image. The main
            // window keeps its own copy of the art.
            if (m_AlbumArt != null)
                m_AlbumArt.Dispose();
            m_AlbumArt = art;
            // The time display is refreshed together with the new track.
            ShowPosition();
        }

        private void ShowRepeatMode()
        {
            btnRepeat.Text = m_RepeatMode == RepeatModes.none ? "Repeat: off" : m_RepeatMode == RepeatModes.all ? "Repeat: all" : "Repeat: one";
        }

        private void UpdateButtons()
        {
            // Without an engine the four transport buttons are disabled; the repeat button stays
            // usable.
            if (m_Engine == null)
            {
                foreach (var b in new[] { btnPlay, btnPause, btnStop, btnNext })
                    b.Enabled = false;
                return;
            }
            bool playing = IsPlaying;
            // Play is enabled when nothing plays and either a paused stream can resume or the
            // playlist has at least one row.
            btnPlay.Enabled = !playing && (m_Paused || Program.fMainForm.playlistControl1.GRD.RowCount > 0);
            // Pause stays enabled while paused, because the same button resumes.
            btnPause.Enabled = playing || m_Paused;
            btnStop.Enabled = m_Engine.CanStop;
            // Follows the playlist's NextIndex, so Next is disabled on the last row with repeat
            // off and on an empty list.
            btnNext.Enabled = Program.fMainForm.playlistControl1.CanSkipNext;
        }
    }
}
