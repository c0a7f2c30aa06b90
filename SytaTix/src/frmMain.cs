/*
 * The application's main window: it restores its size and options from saved settings, sets up the
 * track grid, grouping commands, language menu, docking panels and drag-and-drop, then starts
 * playback-related controls once loaded. The constructor runs first and needs InitializeComponent
 * to have built every designer control it touches. OnLoad then registers a mouse message filter,
 * loads player, playlist and equalizer settings with the default playlist, and starts a device
 * volume monitor bound to the window handle. OnClosed removes that filter again. Changing the
 * language only saves the choice and asks for a restart, and ScaleControl keeps the waveform panel
 * at a fixed, scaled height.
 */
using System;
using KS.Common;
namespace SytaTix
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : KS.VisualStyles.VistaWindow, KS.VisualStyles.IVisualStyleMenuHandler
	{
		/// <summary>
		/// Stays null until OnLoad creates and registers it with the application; OnClosed
		/// unregisters it, which is why that method checks for null first.
		/// </summary>
		private MouseMoveMessageFilter mouseMessageFilter = null;
		/// <summary>
		/// Allocated in the constructor immediately before GetFileIcons is called, so it already
		/// exists when that method runs; maps a string key to an int value.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, int> HashFileIcons;
		/// <summary>
		/// Read from the FxVisible setting (default 1) in the constructor, just before ShowEQPanel
		/// is called.
		/// </summary>
		private bool m_FxVisible = true;
		private bool LastEnableGUI = true;
		private int LastProgressValue = -1;
		private bool bUpdatingGroups = false;
		public bool bEscPressed = false;
		public bool bClosing = false;
		private bool bHasDupeResult = false;
		public SytaTix.frmSelect DlgSelect = null;
		public VALSANO.DBQuery.frmSelectExtended DlgSelectExtended = null;
		private SytaTix.frmReadFiles DlgReadFiles = null;
		private DeviceVolumeMonitor fDeviceMonitor=null;
		/// <summary>
		/// While this is false, the constructor maximizes the window whatever the saved
		/// MainMaximized setting says.
		/// </summary>
		private bool m_V6HasRun = true;
		private Janus.Windows.EditControls.UIComboBox cboQuickSearch;
		private Janus.Windows.UI.CommandBars.UICommand cmdQuickSearch;
		private bool m_AlbumArtFullScreenEnabled;
		private int m_AlbumArtFullScreenTicks;
		private bool m_InAlbumArtDisplay;
		private bool m_IsActivated;
		private System.ComponentModel.IContainer components;
		private Janus.Windows.UI.StatusBar.UIStatusBar StatusBar1;
		private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager1;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
		private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
		private Janus.Windows.UI.Dock.UIPanelGroup uiPanel0;
		private Janus.Windows.UI.Dock.UIPanel uiPanelMain;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelMainContainer;
		private Janus.Windows.UI.Dock.UIPanelGroup uiPanelPlayer;
		private Janus.Windows.UI.Dock.UIPanel uiPanelPlayerControl;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel3Container;
		private Janus.Windows.UI.Dock.UIPanel uiPanelPlaylist;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel4Container;
		/// <summary>
		/// The unnumbered command fields are the ones the constructor attaches handlers to or sets
		/// Checked and Enabled on, such as mnuShowFX, mnuLanguage and the mnuGroupBy commands;
		/// numbered fields with the same stem sit alongside them.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand mnuFile;
		private Janus.Windows.UI.CommandBars.UICommand mnuView;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelection;
		private Janus.Windows.UI.CommandBars.UICommand mnuTitle;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom;
		private Janus.Windows.UI.CommandBars.UICommand mnuExtras;
		private Janus.Windows.UI.CommandBars.UICommand mnuHelp;
		private Janus.Windows.UI.CommandBars.UICommand mnuReadFiles;
		private Janus.Windows.UI.CommandBars.UICommand mnuReadCD;
		private Janus.Windows.UI.CommandBars.UICommand mnuPrintCDLabel;
		private Janus.Windows.UI.CommandBars.UICommand mnuExport;
		private Janus.Windows.UI.CommandBars.UICommand mnuExit;
		private Janus.Windows.UI.CommandBars.UICommand mnuRequery;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectAll;
		private Janus.Windows.UI.CommandBars.UICommand mnuInvertSelection;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowPlaylist;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelect;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectExtended;
		private Janus.Windows.UI.CommandBars.UICommand mnuResetSelection;
		private Janus.Windows.UI.CommandBars.UICommand mnuAddToPlaylist;
		private Janus.Windows.UI.CommandBars.UICommand mnuPlay;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectArtist;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectAlbum;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectMedia;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectDirectory;
		private Janus.Windows.UI.CommandBars.UICommand mnuEditTag;
		private Janus.Windows.UI.CommandBars.UICommand mnuRequeryTag;
		private Janus.Windows.UI.CommandBars.UICommand mnuCopyFiles;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom10Titles;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom20Titles;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom50Titles;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandomize;
		private Janus.Windows.UI.CommandBars.UICommand mnuOptions;
		private Janus.Windows.UI.CommandBars.UICommand mnuOnlineHelp;
		private Janus.Windows.UI.CommandBars.UICommand mnuAbout;
		private Janus.Windows.UI.CommandBars.UICommandBar Menubar1;
		private Janus.Windows.UI.CommandBars.UICommand mnuFile1;
		private Janus.Windows.UI.CommandBars.UICommand mnuView1;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelection1;
		private Janus.Windows.UI.CommandBars.UICommand mnuTitle1;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom1;
		private Janus.Windows.UI.CommandBars.UICommand mnuExtras1;
		private Janus.Windows.UI.CommandBars.UICommand mnuHelp1;
		private Janus.Windows.UI.CommandBars.UICommand mnuReadFiles1;
		private Janus.Windows.UI.CommandBars.UICommand mnuReadCD1;
		private Janus.Windows.UI.CommandBars.UICommand Separator1;
		private Janus.Windows.UI.CommandBars.UICommand mnuPrintCDLabel1;
		private Janus.Windows.UI.CommandBars.UICommand mnuExport1;
		private Janus.Windows.UI.CommandBars.UICommand Separator2;
		private Janus.Windows.UI.CommandBars.UICommand mnuExit1;
		private Janus.Windows.UI.CommandBars.UICommand mnuRequery1;
		private Janus.Windows.UI.CommandBars.UICommand Separator3;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectAll1;
		private Janus.Windows.UI.CommandBars.UICommand mnuInvertSelection1;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelect1;
		private Janus.Windows.UI.CommandBars.UICommand mnuSelectExtended1;
		private Janus.Windows.UI.CommandBars.UICommand Separator5;
		private Janus.Windows.UI.CommandBars.UICommand mnuResetSelection1;
		private Janus.Windows.UI.CommandBars.UICommand mnuAddToPlaylist1;
		private Janus.Windows.UI.CommandBars.UICommand mnuPlay1;
		private Janus.Windows.UI.CommandBars.UICommand Separator6;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByArtist1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByAlbum1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMedia1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByDirectory1;
		private Janus.Windows.UI.CommandBars.UICommand Separator7;
		private Janus.Windows.UI.CommandBars.UICommand mnuEditTag1;
		private Janus.Windows.UI.CommandBars.UICommand mnuRequeryTag1;
		private Janus.Windows.UI.CommandBars.UICommand Separator8;
		private Janus.Windows.UI.CommandBars.UICommand mnuCopyFiles1;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom10Titles1;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom20Titles1;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandom50Titles1;
		private Janus.Windows.UI.CommandBars.UICommand Separator9;
		private Janus.Windows.UI.CommandBars.UICommand mnuRandomize1;
		private Janus.Windows.UI.CommandBars.UICommand mnuOptions1;
		private Janus.Windows.UI.CommandBars.UICommand mnuOnlineHelp1;
		private Janus.Windows.UI.CommandBars.UICommand Separator10;
		private Janus.Windows.UI.CommandBars.UICommand mnuAbout1;
		private System.Windows.Forms.Timer timer_load;
		/// <summary>
		/// OnLoad calls LoadSettings on this control and then LoadDefaultPlaylist.
		/// </summary>
		public PlaylistControl playlistControl1;
		/// <summary>
		/// OnLoad calls InitBassEngine on this control before any of the LoadSettings calls.
		/// </summary>
		public PlayerControl playerControl1;
		private System.Windows.Forms.ImageList imlFileIcons;
		private Janus.Windows.UI.CommandBars.UICommand mnuLanguage;
		private Janus.Windows.UI.CommandBars.UICommand Separator11;
		private Janus.Windows.UI.CommandBars.UICommand mnuLanguage1;
		private Janus.Windows.UI.CommandBars.UIContextMenu cmGridMain;
		private Janus.Windows.UI.CommandBars.UICommand mnuAddToPlaylist2;
		private Janus.Windows.UI.CommandBars.UICommand mnuPlay2;
		private Janus.Windows.UI.CommandBars.UICommand Separator12;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByArtist2;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByAlbum2;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMedia2;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByDirectory2;
		private Janus.Windows.UI.CommandBars.UICommand Separator13;
		private Janus.Windows.UI.CommandBars.UICommand mnuEditTag2;
		private Janus.Windows.UI.CommandBars.UICommand mnuRequeryTag2;
		private Janus.Windows.UI.CommandBars.UICommand Separator14;
		private Janus.Windows.UI.CommandBars.UICommand mnuCopyFiles2;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMedia;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByGenre;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByArtist;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByAlbum;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMediaAlbum;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMediaArtist;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByGenreArtist;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByArtistAlbum;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMediaArtistAlbum;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByFileType;
		private Janus.Windows.UI.CommandBars.UICommand mnuGoup1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGoup;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMedia3;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByGenre1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByArtist3;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByAlbum3;
		private Janus.Windows.UI.CommandBars.UICommand Separator15;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMediaAlbum1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMediaArtist1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByGenreArtist1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByArtistAlbum1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByMediaArtistAlbum1;
		private Janus.Windows.UI.CommandBars.UICommand Separator16;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByFileType1;
		private Janus.Windows.UI.CommandBars.UICommand Separator17;
		private Janus.Windows.UI.CommandBars.UICommand mnuUnGroup1;
		private Janus.Windows.UI.CommandBars.UICommand mnuUnGroup;
		private System.Windows.Forms.ImageList imlMenu;
		private Janus.Windows.UI.CommandBars.UICommandBar uiToolbar1;
		private Janus.Windows.UI.CommandBars.UICommand mnuAddToPlaylist3;
		private Janus.Windows.UI.CommandBars.UICommand Separator18;
		private Janus.Windows.UI.CommandBars.UICommand mnuPrintCDLabel2;
		private Janus.Windows.UI.CommandBars.UICommand Separator19;
		private Janus.Windows.UI.CommandBars.UICommand mnuOptions2;
		private Janus.Windows.UI.CommandBars.UICommand mnuOnlineHelp2;
		private Janus.Windows.UI.CommandBars.UICommand mnuEditTag3;
		private Janus.Windows.UI.CommandBars.UICommand mnuRequery2;
		private Janus.Windows.UI.CommandBars.UICommand Separator4;
		private Janus.Windows.UI.CommandBars.UICommand mnuDupeSearch2;
		private Janus.Windows.UI.CommandBars.UICommand mnuDupeSearch1;
		private Janus.Windows.UI.CommandBars.UICommand mnuDupeSearch;
		private Janus.Windows.UI.CommandBars.UICommand mnuPlay3;
		private Janus.Windows.UI.CommandBars.UICommand Separator20;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteFile1;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteFile;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteFile2;
		private Janus.Windows.UI.CommandBars.UICommand mnuGUIStyles;
		private Janus.Windows.UI.CommandBars.UICommand mnuGUIStyles1;
		private Janus.Windows.UI.CommandBars.UICommand Separator21;
		private System.Windows.Forms.ImageList imlStatus;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteFromDB2;
		private Janus.Windows.UI.CommandBars.UICommand Separator23;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteFromDB;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteFromDB1;
		private Janus.Windows.UI.CommandBars.UICommand Separator22;
		private Janus.Windows.UI.CommandBars.UICommand mnuClearDatabase1;
		private Janus.Windows.UI.CommandBars.UICommand mnuClearDatabase;
		private Janus.Windows.UI.CommandBars.UICommand mnuReadFiles2;
		private Janus.Windows.UI.CommandBars.UICommand mnuReadCD2;
		private Janus.Windows.UI.CommandBars.UICommand Separator24;
		private Janus.Windows.UI.Dock.UIPanel uiPanelWaveForm;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelWaveFormContainer;
		private Janus.Windows.UI.Dock.UIPanelGroup uiPanel1;
		private Janus.Windows.UI.CommandBars.UICommand Separator25;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowPlaylist1;
		public ucWaveForm ucWaveForm1;
		private Janus.Windows.UI.Dock.UIPanelGroup uiPanel2;
		private Janus.Windows.UI.Dock.UIPanel uiPanelEQ;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelEQContainer;
		public EqualizerControl equalizerControl1;
		private Janus.Windows.UI.Dock.UIPanel uiPanelTitleInfo;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelTitleInfoContainer;
		public Display display1;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowMarquee1;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowMarquee;
		private Janus.Windows.UI.CommandBars.UICommand Separator27;
		private Janus.Windows.UI.CommandBars.UICommand mnuEnterLicenseKey1;
		private Janus.Windows.UI.CommandBars.UICommand mnuEnterLicenseKey;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowBackgroundImage;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowBackgroundImage1;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowFX1;
		private Janus.Windows.UI.CommandBars.UICommand mnuShowFX;
		private Janus.Windows.UI.CommandBars.UICommand mnuResetSelection2;
		private Janus.Windows.UI.CommandBars.UICommand mnuWeltadexSoftwareWebsite;
		private Janus.Windows.UI.CommandBars.UICommand mnuOrderLicense;
		private Janus.Windows.UI.CommandBars.UICommand mnuWeltadexSoftwareWebsite1;
		private Janus.Windows.UI.CommandBars.UICommand mnuOrderLicense1;
		private Janus.Windows.UI.CommandBars.UICommand Separator26;
		private Janus.Windows.UI.CommandBars.UICommand mnuCompactDB;
		private Janus.Windows.UI.CommandBars.UICommand mnuCompactDB1;
		private Janus.Windows.UI.CommandBars.UICommand Separator28;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteMedium1;
		private Janus.Windows.UI.CommandBars.UICommand mnuDeleteMedium;
		private Janus.Windows.UI.CommandBars.UICommand Separator29;
		private Janus.Windows.UI.CommandBars.UICommand mnuConfigureColumns1;
		private Janus.Windows.UI.CommandBars.UICommand mnuConfigureColumns;
		private Janus.Windows.UI.CommandBars.UICommand Separator30;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByYear1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByGenreArtistAlbum1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByYearArtistAlbum1;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByYear;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByGenreArtistAlbum;
		private Janus.Windows.UI.CommandBars.UICommand mnuGroupByYearArtistAlbum;
		private Janus.Windows.UI.CommandBars.UICommand mnuResetSelection3;
		private Janus.Windows.UI.CommandBars.UICommand mnuAutoDownloadAlbumArt1;
		private Janus.Windows.UI.CommandBars.UICommand mnuAutoDownloadAlbumArt;
		private Janus.Windows.UI.CommandBars.UICommand mnuAlbumArtFullScreen1;
		private Janus.Windows.UI.CommandBars.UICommand mnuAlbumArtFullScreen;
		/// <summary>
		/// The constructor calls StartAlbumArtFullScreenTimer after the project settings have been
		/// read.
		/// </summary>
		private System.Windows.Forms.Timer timer_AlbumArtFullScreen;
		/// <summary>
		/// The constructor sets ShowTabs to false, so the user cannot switch between the Grid and
		/// AlbumArt pages with tabs; the page shown has to be chosen from code.
		/// </summary>
		private Janus.Windows.UI.Tab.UITab uiTabMain;
		private Janus.Windows.UI.Tab.UITabPage Grid;
		/// <summary>
		/// Wrapper control whose inner grid is reached as GRD.GRD; the constructor sets the
		/// toolbar, grouping dropdown, events and drag-and-drop on both levels.
		/// </summary>
		public KS.GridMain.KSGridMain GRD;
		private Janus.Windows.UI.Tab.UITabPage AlbumArt;
		/// <summary>
		/// Its cursor is built from the BlankCursor resource at the end of the constructor.
		/// </summary>
		private System.Windows.Forms.PictureBox picAlbumArt;
		private Janus.Windows.UI.Dock.UIPanelCaptionContainer uiPanelEQCaptionContainer;
		/// <summary>
		/// The base handler runs first. The message filter is then removed only if OnLoad created
		/// it. Any exception from the removal is swallowed, so closing the window is never
		/// interrupted by it.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			try
			{
				if (mouseMessageFilter != null)
				{
					System.Windows.Forms.Application.RemoveMessageFilter(mouseMessageFilter);
				}
			}
			catch (Exception ex)
			{
			}

		}
		/// <summary>
		/// Created in the constructor and given the command manager, the menu bar and the
		/// mnuGUIStyles command, while layout is suspended.
		/// </summary>
		private KS.VisualStyles.VisualStyleMenuHandler m_VisualStyleMenuHandler;
		/// <summary>
		/// Every step after InitializeComponent depends on designer-created controls. Settings are
		/// applied before event handlers are attached, so the initial Checked values set here go
		/// through no click handler.
		/// </summary>
		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Layout is suspended only around the visual style handler setup, which receives the
			// menu bar and command manager.
			this.SuspendLayout();
			m_VisualStyleMenuHandler = new KS.VisualStyles.VisualStyleMenuHandler();
			m_VisualStyleMenuHandler.Initialize(this, this.uiCommandManager1, Menubar1, mnuGUIStyles);
			this.ResumeLayout();
			this.uiTabMain.ShowTabs = false;
			// The dictionary has to exist before GetFileIcons runs.
			this.HashFileIcons = new System.Collections.Generic.Dictionary<string, int>();
			GetFileIcons();
			// Consolas is used only when it is installed; otherwise display1 keeps the font it
			// already has.
			if (Program.IsFontInstalled("Consolas", System.Drawing.FontStyle.Regular))
			{
				this.display1.Font = new System.Drawing.Font("Consolas", 9.75f, System.Drawing.FontStyle.Regular);
			}
			this.Text = Program.DialogTitle;
			// MainMaximized defaults to 1, so a missing setting gives a maximized window.
			// Otherwise the saved bounds are used; each SafeInt call falls back to the same value
			// as the setting's default, for example 800 for the width.
			if (Program.GetMySetting("MainMaximized", 1).SafeBool() || (this.m_V6HasRun == false))
			{
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}
			else
			{
				this.Left = Program.GetMySetting("MainLeft", 50).SafeInt(50);
				this.Top = Program.GetMySetting("MainTop", 50).SafeInt(50);
				this.Width = Program.GetMySetting("MainWidth", 800).SafeInt(800);
				this.Height = Program.GetMySetting("MainHeight", 600).SafeInt(600);
			}
			// Restored bounds are clamped to at least 200 by 160. A saved width of 120 becomes
			// 200, and a saved height of 600 is kept.
			if (this.Width < 200)
			{
				this.Width = 200;
			}
			if (this.Height < 160)
			{
				this.Height = 160;
			}
			SetPlayerSize();
			// The menu check mark and the title info panel are set as opposites: a ShowMarquee
			// value of 0 unchecks the command and closes the panel.
			bool bVis = Program.GetMySetting("ShowMarquee", 1).SafeBool();
			this.mnuShowMarquee.Checked = Program.JanusBool(bVis);
			this.uiPanelTitleInfo.Closed = !bVis;
			// The playlist command always starts checked, whatever was saved.
			this.mnuShowPlaylist.Checked = Janus.Windows.UI.InheritableBoolean.True;
			// The FX visibility has to be loaded before ShowEQPanel, which runs next. The Click
			// handler for mnuShowFX is attached only after that.
			this.m_FxVisible = Program.GetMySetting("FxVisible", 1).SafeBool();
			this.ShowEQPanel();
			this.mnuShowFX.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuShowFX_Click);

			InitProgramFolders();
			this.GRD.DialogTitle = Program.DialogTitle;
			this.GRD.TitleVisible = true;
			this.GRD.Title = SytaTix.Properties.Resources.AllTracks;
			this.GRD.GRD.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.GRD.ToolBar1.FullRow = true;
			this.GRD.ToolBar1.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			this.GRD.ToolBar1.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
			this.GRD.SelectionToolbarVisible = true;
			// The grid toolbar's new, edit, grid edit and delete record commands and Separator2
			// are hidden by their string keys. The filter command is made visible.
			this.GRD.ToolBar1.Commands["cmdEditRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
			this.GRD.ToolBar1.Commands["cmdNewRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
			this.GRD.ToolBar1.Commands["cmdEditGrid"].Visible = Janus.Windows.UI.InheritableBoolean.False;
			this.GRD.ToolBar1.Commands["cmdDeleteRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
			this.GRD.ToolBar1.Commands["Separator2"].Visible = Janus.Windows.UI.InheritableBoolean.False;
			this.GRD.cmdFilter.Visible = Janus.Windows.UI.InheritableBoolean.True;
			// The path is built by plain concatenation, so ApplicationRoot must already end with a
			// path separator for the file to land inside that folder.
			this.GRD.IniFilename = Program.ApplicationRoot + @"MP3GridFields.ini";
			// Row images come from imlFileIcons. Each row passes through GRD_FormattingRow as the
			// grid formats it.
			this.GRD.GRD.ImageList = this.imlFileIcons;
			this.GRD.GRD.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GRD_FormattingRow);
			this.GRD.GRD.GotFocus += new System.EventHandler(this.GRD_GotFocus);
			// The grouping dropdown is filled in display order: media and file type, then single
			// fields, then two-level groupings, then three-level groupings, and finally ungroup.
			// Each block is divided by a separator.
			this.GRD.cmdGroup.CommandType = Janus.Windows.UI.CommandBars.CommandType.ImageAndText;
			this.GRD.cmdGroup.DropDownButtonStyle = Janus.Windows.UI.CommandBars.DropDownButtonStyle.ComboStyle;
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByMedia);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByFileType);
			this.GRD.cmdGroup.Commands.AddSeparator();
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByGenre);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByYear);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByArtist);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByAlbum);
			this.GRD.cmdGroup.Commands.AddSeparator();
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByMediaAlbum);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByMediaArtist);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByGenreArtist);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByArtistAlbum);
			this.GRD.cmdGroup.Commands.AddSeparator();
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByMediaArtistAlbum);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByGenreArtistAlbum);
			this.GRD.cmdGroup.Commands.Add(this.mnuGroupByYearArtistAlbum);
			this.GRD.cmdGroup.Commands.AddSeparator();
			this.GRD.cmdGroup.Commands.Add(this.mnuUnGroup);
			this.GRD.cmdGroup.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.cmdGroup_Click);
			this.GRD.GRD.FilterApplied += new System.EventHandler(this.GRD_FilterApplied);
			// The ungroup command starts disabled.
			this.mnuUnGroup.Enabled = Janus.Windows.UI.InheritableBoolean.False;
			// cmGridMain becomes the right-click menu of the inner grid, not of the wrapper.
			this.uiCommandManager1.SetContextMenu(this.GRD.GRD, cmGridMain);
			// Language commands are built only at run time, not in the designer. Each command's
			// key is the language code, and its text comes from LanguageNames. A command is
			// checked when the current UI culture name starts with the first two characters of its
			// code; for example, culture "de-DE" and code "de" give "de", which matches. Every
			// code sharing those two letters gets checked.
			if (DesignMode == false)
			{
				foreach (string language in Program.LanguageSelection.LanguageCodes)
				{
					Janus.Windows.UI.CommandBars.UICommand cmd;
					cmd = new Janus.Windows.UI.CommandBars.UICommand(language, Program.LanguageSelection.LanguageNames[language]);
					this.mnuLanguage.Commands.Add(cmd);
					cmd.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.cmdLanguage_Click);
					if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith(Strings.StrLeft(language, 2)))
					{
						cmd.Checked = Program.JanusBool(true);
					}
				}
			}


			this.uiPanelManager1.PanelAutoHideChanged += new Janus.Windows.UI.Dock.PanelActionEventHandler(this.uiPanelManager1_PanelAutoHideChanged);

			// The saved background image choice is put on the menu first, and ShowBackgroundImage
			// applies it. The Click handler is attached only afterwards.
			this.mnuShowBackgroundImage.Checked = Program.JanusBool(Program.GetMySetting("ShowBackgroundImage", 1).SafeBool());
			ShowBackgroundImage();
			this.mnuShowBackgroundImage.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuShowBackgroundImage_Click);
			this.mnuAutoDownloadAlbumArt.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuAutoDownloadAlbumArt_Click);

			// ShowAlbumArtFullScreen defaults to 1, so the option starts checked when nothing is
			// saved.
			this.mnuAlbumArtFullScreen.Checked = Program.JanusBool(Program.GetMySetting("ShowAlbumArtFullScreen", 1).SafeBool());
			this.mnuAlbumArtFullScreen.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuAlbumArtFullScreen_Click);

			// The inner grid both starts row drags and accepts drops. The form itself only handles
			// DragEnter.
			this.GRD.GRD.AllowDrop = true;
			this.GRD.GRD.RowDrag += new Janus.Windows.GridEX.RowDragEventHandler(this.GRD_RowDrag);
			this.GRD.GRD.DragOver += new System.Windows.Forms.DragEventHandler(this.GRD_DragOver);
			this.GRD.GRD.DragDrop += new System.Windows.Forms.DragEventHandler(this.GRD_DragDrop);
			this.AllowDrop = true;
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmMain_DragEnter);

			// Ordering a license is enabled only while Program.bLicensed is false.
			this.mnuOrderLicense.Enabled = Program.JanusBool(!Program.bLicensed);
			this.StatusBar1.Panels["ESC"].Visible = false;
			this.StatusBar1.Panels["Esc"].Text = SytaTix.Properties.Resources.EscToCancel;
			// The project settings must be read before EnablePlayerControls and the timer start,
			// and before AutoDownloadAlbumArt is copied onto its menu command two lines later.
			Program.Project.ReadSettings();
			this.EnablePlayerControls();
			this.StartAlbumArtFullScreenTimer();
			this.mnuAutoDownloadAlbumArt.Checked = Program.JanusBool(Program.Project.AutoDownloadAlbumArt);
			this.GRD.BeforeRequery += new KS.GridMain.KSGridMain.BeforeRequeryEventHandler(this.GRD_BeforeRequery);
			// The resource bytes only feed the Cursor constructor, and the stream is disposed as
			// soon as the cursor is built.
			using (System.IO.MemoryStream str = new System.IO.MemoryStream(SytaTix.Properties.Resources.BlankCursor))
			{
				this.picAlbumArt.Cursor = new System.Windows.Forms.Cursor(str);
			}
		}
		/// <summary>
		/// The message filter is registered with this form as its target and stays active until
		/// OnClosed removes it. The status panels are hidden and the controls enabled before the
		/// player is set up.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			mouseMessageFilter = new MouseMoveMessageFilter();
			mouseMessageFilter.TargetForm = this;
			System.Windows.Forms.Application.AddMessageFilter(mouseMessageFilter);
			this.ShowStatus();
			this.StatusBar1.Panels["Progress"].Visible = false;
			this.StatusBar1.Panels["ESC"].Visible = false;
			this.EnableControls();
			AddDefaultSortButton();
			// The handler is attached only after AddDefaultSortButton has run, so any sort key
			// change raised while that button is set up never reaches GRD_SortKeysChanged.
			this.GRD.GRD.SortKeysChanged += new System.EventHandler(this.GRD_SortKeysChanged);
			// The audio engine is initialized first. The player, playlist and equalizer then load
			// their settings, and the default playlist is loaded last.
			this.playerControl1.InitBassEngine();
			this.playerControl1.LoadSettings();
			this.playlistControl1.LoadSettings();
			this.equalizerControl1.LoadSettings();
			this.playlistControl1.LoadDefaultPlaylist();
			// Reading this.Handle creates the window handle if it does not exist yet. The monitor
			// is bound to it and reports inserted and removed volumes through the two handlers.
			this.fDeviceMonitor = new DeviceVolumeMonitor(this.Handle);
			this.fDeviceMonitor.OnVolumeInserted += new DeviceVolumeAction(fDeviceMonitor_OnVolumeInserted);
			this.fDeviceMonitor.OnVolumeRemoved += new DeviceVolumeAction(fDeviceMonitor_OnVolumeRemoved);
			// The base call comes last, so Load event subscribers run only after all of the setup
			// above.
			base.OnLoad(e);
		}

		#region Language

		/// <summary>
		/// The new UI language is only saved, and the user is told to restart; nothing on screen is
		/// translated now. Afterwards exactly the commands whose key equals GUILanguage are
		/// checked, and all others are unchecked.
		/// </summary>
		private void ChangeLanguage(string GUILanguage)
		{
			Program.SaveMySetting("GUILanguage", GUILanguage);
			Program.InfoMsgBox(SytaTix.Properties.Resources.RestartApplication);
			foreach (Janus.Windows.UI.CommandBars.UICommand cmd in this.mnuLanguage.Commands)
			{
				cmd.Checked = Program.JanusBool(cmd.Key == GUILanguage);
			}
		}
		/// <summary>
		/// The sender's Key is the language code, because the constructor created each language
		/// command with the code as its key.
		/// </summary>
		private void cmdLanguage_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			ChangeLanguage(((Janus.Windows.UI.CommandBars.UICommand)sender).Key);
		}
		#endregion

		/// <summary>
		/// When the form already exists outside the designer and the vertical scale factor is not
		/// 1, the waveform panel's minimum, maximum and current height are all set to the scaled
		/// height, which locks it there. For example, height 100 with factor 1.25 gives 125, and
		/// with factor 1.333 gives 133.3, which is truncated to 133. The base method then scales
		/// everything else.
		/// </summary>
		protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			if (this.Created && !this.DesignMode && factor.Height != 1)
			{
				float newVWF = this.uiPanelWaveForm.Height * factor.Height;
				this.uiPanelWaveForm.MinimumSize = new System.Drawing.Size(-1, (int)newVWF);
				this.uiPanelWaveForm.MaximumSize = new System.Drawing.Size(-1, (int)newVWF);
				this.uiPanelWaveForm.Size = new System.Drawing.Size(this.uiPanelWaveForm.Width, (int)newVWF);
			}
			base.ScaleControl(factor, specified);
		}
	}
}
