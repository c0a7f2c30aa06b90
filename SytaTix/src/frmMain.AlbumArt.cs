/*
 * Manages the main window's activation, teardown and an idle album art view. Activation events
 * keep an activated flag and reapply power settings. Dispose releases dialogs, the device monitor,
 * the audio engine and the database connection. A timer counts ticks, and once enough pass it asks
 * the player control to show album art. SetAlbumArtImage fills tab 1 with the cover over a
 * snapshot of the grid. HideAlbumArtFullScreen returns to tab 0 and restarts the count. The
 * enabled, in-display and tick fields are shared across these methods.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using KS.GridMain;
using VALSANO.DBQuery;
using KS.Common;
using KS.Common.MusicPlayers;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Tab;
using taglib = TagLib;

using GridEXPopupMenu = Janus.Windows.GridEX.EditControls.GridEXPopupMenu;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using System.Reflection.Emit;


namespace SytaTix
{
    public partial class frmMain : KS.VisualStyles.VistaWindow, KS.VisualStyles.IVisualStyleMenuHandler
	{
		#region * Activation and Dispose

        /// <summary>
        /// Called when the window is activated.
        /// </summary>
        /// <param name="e">
        /// A System.EventArgs that contains the event data.
        /// </param> 
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Once teardown has begun, the flag and the power settings are left alone.
            if (this.IsDisposed | this.Disposing)
                return;

            m_IsActivated = true;

            // When the project disables the screensaver, power settings are reapplied on every
            // activation and deactivation.
            if(Program.Project.DisableSystemScreensaver) { NativeMethods.SetPowerOptions(); }
        }

        /// <summary>
        /// Called when the window is deactivated.
        /// </summary>
        /// <param name="e">
        /// A System.EventArgs that contains the event data.
        /// </param> 
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            if (this.IsDisposed | this.Disposing)
                return;

            m_IsActivated = false;

            if(Program.Project.DisableSystemScreensaver) { NativeMethods.SetPowerOptions(); }
        }


		/// <summary>
		/// The device monitor is disabled before it is disposed so it stops raising work during
		/// teardown. The static database connection is then closed and released, and power options
		/// are reset.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (this.DlgSelect != null) { this.DlgSelect.Dispose(); this.DlgSelect = null; }
                if (this.DlgSelectExtended != null) { this.DlgSelectExtended.Dispose(); this.DlgSelectExtended = null; }
                if (this.DlgReadFiles != null) { this.DlgReadFiles.Dispose(); this.DlgReadFiles = null; }

                if (fDeviceMonitor != null) { fDeviceMonitor.Enabled = false; fDeviceMonitor.Dispose(); fDeviceMonitor = null; }
                BassEngine.Instance.Dispose();

                if (Program.DbConn != null)
                {
                    // A failing close is swallowed so the connection is still disposed and
                    // cleared.
                    try
                    {
                        if (Program.DbConn.State == System.Data.ConnectionState.Open) { Program.DbConn.Close(); }
                    }
                    catch { }

                    Program.DbConn.Dispose();
                    Program.DbConn = null;
                }

                // Undoes whatever SetPowerOptions applied while the window was active.
                NativeMethods.ResetPowerOptions();
                if (components != null) { components.Dispose(); }
            }
			base.Dispose( disposing );
		}

		#endregion

        #region * Album art full screen

        private void StopAlbumArtFullScreenTimer()
        {
            // Hidden first, while the feature still counts as enabled, so a shown cover is closed.
            this.HideAlbumArtFullScreen();
            // With both flags cleared, AlbumArtFullScreenEnabled reads false and later
            // HideAlbumArtFullScreen calls return at once.
            m_AlbumArtFullScreenEnabled = false;
            m_InAlbumArtDisplay = false;
            this.timer_AlbumArtFullScreen.Enabled = false;
        }

        private void timer_AlbumArtFullScreen_Tick(object sender, EventArgs e)
        {
            m_AlbumArtFullScreenTicks++;
            // The check is greater than 60, so the display starts on the 61st tick; at 60 nothing
            // happens yet.
            if (m_AlbumArtFullScreenTicks > 60)
            {
                m_InAlbumArtDisplay = true;
                // The timer stops and the count resets, so the display fires once until
                // HideAlbumArtFullScreen restarts the timer.
                this.timer_AlbumArtFullScreen.Enabled = false;
                m_AlbumArtFullScreenTicks = 0;
                this.playerControl1.ShowAlbumArtInMainWindow();
            }
        }

        public void ShowAlbumArtFullScreen()
        {
            // Tab 1 holds the cover picture and tab 0 the grid view, which the hide path returns
            // to.
            this.uiTabMain.SelectedIndex = 1;
        }

        public bool AlbumArtFullScreenEnabled 
        { 
            // All three must hold: the feature is on, playback is running and the idle display has
            // started.
            get { return m_AlbumArtFullScreenEnabled && this.playerControl1.IsPlaying && m_InAlbumArtDisplay; } 
        }

        public void SetAlbumArtImage(Image image)
        {
            // The old images are disposed before replacement; the picture box owns whatever image
            // it is given.
            if (this.picAlbumArt.Image != null)
            {
                this.picAlbumArt.Image.Dispose();
                this.picAlbumArt.Image = null;
            }

            if (this.picAlbumArt.BackgroundImage != null)
            {
                this.picAlbumArt.BackgroundImage.Dispose();
                this.picAlbumArt.BackgroundImage = null;
            }

            // With no cover or no playback, the grid tab is shown and the view stays empty.
            if (image == null || this.playerControl1.IsPlaying == false)
            {
                this.uiTabMain.SelectedIndex = 0;
                return;
            }

            this.picAlbumArt.Image = image;

            if (this.picAlbumArt.BackgroundImage == null)
            {
                // The background is a snapshot of GRD at its current size, drawn behind the cover.
                Bitmap b = new Bitmap(this.GRD.Width, this.GRD.Height);
                this.GRD.DrawToBitmap(b, new Rectangle(0, 0, this.GRD.Width, this.GRD.Height));
                this.picAlbumArt.BackgroundImage = b;
            }

            this.ShowAlbumArtFullScreen();
        }

        public void HideAlbumArtFullScreen()
        {
            // Does nothing while the feature is off, so user activity cannot restart the timer.
            if (m_AlbumArtFullScreenEnabled == false)
                return;

            m_AlbumArtFullScreenTicks = 0;
            m_InAlbumArtDisplay = false;
            if (this.timer_AlbumArtFullScreen.Enabled == false)
            {
                // Restarts the idle countdown from zero after each hide.
                this.timer_AlbumArtFullScreen.Enabled = true;
            }

            // The images are freed only if the cover tab is actually showing.
            if (this.uiTabMain.SelectedIndex == 1)
            {
                this.uiTabMain.SelectedIndex = 0;

                if (this.picAlbumArt.Image != null)
                {
                    this.picAlbumArt.Image.Dispose();
                    this.picAlbumArt.Image = null;
                }
                if (this.picAlbumArt.BackgroundImage != null)
                {
                    this.picAlbumArt.BackgroundImage.Dispose();
                    this.picAlbumArt.BackgroundImage = null;
                }
            }
        }

        public bool IsActivated
        {
            get { return m_IsActivated; }
            // The activation overrides keep this in step, but any caller can also set it.
            set { m_IsActivated = value; }
        }

        #endregion
	}
}
