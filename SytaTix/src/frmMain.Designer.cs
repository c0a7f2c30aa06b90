namespace SytaTix
{
    public partial class frmMain : KS.VisualStyles.VistaWindow, KS.VisualStyles.IVisualStyleMenuHandler
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));

            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel1 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel2 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel3 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel4 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel5 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            this.StatusBar1 = new Janus.Windows.UI.StatusBar.UIStatusBar();
            this.imlStatus = new System.Windows.Forms.ImageList(this.components);
            this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.Menubar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.mnuFile1 = new Janus.Windows.UI.CommandBars.UICommand("mnuFile");
            this.mnuView1 = new Janus.Windows.UI.CommandBars.UICommand("mnuView");
            this.mnuSelection1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelection");
            this.mnuGoup1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGoup");
            this.mnuTitle1 = new Janus.Windows.UI.CommandBars.UICommand("mnuTitle");
            this.mnuRandom1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom");
            this.mnuExtras1 = new Janus.Windows.UI.CommandBars.UICommand("mnuExtras");
            this.mnuHelp1 = new Janus.Windows.UI.CommandBars.UICommand("mnuHelp");
            this.uiToolbar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.mnuAddToPlaylist3 = new Janus.Windows.UI.CommandBars.UICommand("mnuAddToPlaylist");
            this.mnuPlay3 = new Janus.Windows.UI.CommandBars.UICommand("mnuPlay");
            this.mnuEditTag3 = new Janus.Windows.UI.CommandBars.UICommand("mnuEditTag");
            this.Separator20 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuReadFiles2 = new Janus.Windows.UI.CommandBars.UICommand("mnuReadFiles");
            this.mnuReadCD2 = new Janus.Windows.UI.CommandBars.UICommand("mnuReadCD");
            this.Separator18 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuRequery2 = new Janus.Windows.UI.CommandBars.UICommand("mnuRequery");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDupeSearch2 = new Janus.Windows.UI.CommandBars.UICommand("mnuDupeSearch");
            this.mnuPrintCDLabel2 = new Janus.Windows.UI.CommandBars.UICommand("mnuPrintCDLabel");
            this.Separator19 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuOptions2 = new Janus.Windows.UI.CommandBars.UICommand("mnuOptions");
            this.mnuOnlineHelp2 = new Janus.Windows.UI.CommandBars.UICommand("mnuOnlineHelp");
            this.Separator27 = new Janus.Windows.UI.CommandBars.UICommand("Separator");

            this.mnuFile = new Janus.Windows.UI.CommandBars.UICommand("mnuFile");
            this.mnuReadFiles1 = new Janus.Windows.UI.CommandBars.UICommand("mnuReadFiles");
            this.mnuReadCD1 = new Janus.Windows.UI.CommandBars.UICommand("mnuReadCD");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuPrintCDLabel1 = new Janus.Windows.UI.CommandBars.UICommand("mnuPrintCDLabel");
            this.mnuExport1 = new Janus.Windows.UI.CommandBars.UICommand("mnuExport");
            this.Separator28 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDeleteMedium1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteMedium");
            this.mnuClearDatabase1 = new Janus.Windows.UI.CommandBars.UICommand("mnuClearDatabase");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuExit1 = new Janus.Windows.UI.CommandBars.UICommand("mnuExit");
            this.mnuView = new Janus.Windows.UI.CommandBars.UICommand("mnuView");
            this.mnuRequery1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRequery");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuSelectAll1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectAll");
            this.mnuInvertSelection1 = new Janus.Windows.UI.CommandBars.UICommand("mnuInvertSelection");
            this.Separator25 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuShowPlaylist1 = new Janus.Windows.UI.CommandBars.UICommand("mnuShowPlaylist");
            this.mnuShowFX1 = new Janus.Windows.UI.CommandBars.UICommand("mnuShowFX");
            this.mnuShowMarquee1 = new Janus.Windows.UI.CommandBars.UICommand("mnuShowMarquee");
            this.mnuShowBackgroundImage1 = new Janus.Windows.UI.CommandBars.UICommand("mnuShowBackgroundImage");
            this.mnuAlbumArtFullScreen1 = new Janus.Windows.UI.CommandBars.UICommand("mnuAlbumArtFullScreen");
            this.Separator29 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuConfigureColumns1 = new Janus.Windows.UI.CommandBars.UICommand("mnuConfigureColumns");
            this.mnuSelection = new Janus.Windows.UI.CommandBars.UICommand("mnuSelection");
            this.mnuSelect1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelect");
            this.mnuSelectExtended1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectExtended");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuResetSelection1 = new Janus.Windows.UI.CommandBars.UICommand("mnuResetSelection");
            this.mnuTitle = new Janus.Windows.UI.CommandBars.UICommand("mnuTitle");
            this.mnuAddToPlaylist1 = new Janus.Windows.UI.CommandBars.UICommand("mnuAddToPlaylist");
            this.mnuPlay1 = new Janus.Windows.UI.CommandBars.UICommand("mnuPlay");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuGroupByArtist1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectArtist");
            this.mnuGroupByAlbum1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectAlbum");
            this.mnuGroupByMedia1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectMedia");
            this.mnuGroupByDirectory1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectDirectory");
            this.mnuResetSelection3 = new Janus.Windows.UI.CommandBars.UICommand("mnuResetSelection");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuEditTag1 = new Janus.Windows.UI.CommandBars.UICommand("mnuEditTag");
            this.mnuRequeryTag1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRequeryTag");
            this.Separator8 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDeleteFromDB2 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteFromDB");
            this.Separator23 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuCopyFiles1 = new Janus.Windows.UI.CommandBars.UICommand("mnuCopyFiles");
            this.mnuDeleteFile1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteFile");
            this.mnuRandom = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom");
            this.mnuRandom10Titles1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom10Titles");
            this.mnuRandom20Titles1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom20Titles");
            this.mnuRandom50Titles1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom50Titles");
            this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuRandomize1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRandomize");
            this.mnuExtras = new Janus.Windows.UI.CommandBars.UICommand("mnuExtras");
            this.mnuDupeSearch1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDupeSearch");
            this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuLanguage1 = new Janus.Windows.UI.CommandBars.UICommand("mnuLanguage");
            this.mnuGUIStyles1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGUIStyles");
            this.mnuEnterLicenseKey1 = new Janus.Windows.UI.CommandBars.UICommand("mnuEnterLicenseKey");
            this.mnuCompactDB1 = new Janus.Windows.UI.CommandBars.UICommand("mnuCompactDB");
            this.Separator21 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuAutoDownloadAlbumArt1 = new Janus.Windows.UI.CommandBars.UICommand("mnuAutoDownloadAlbumArt");
            this.mnuOptions1 = new Janus.Windows.UI.CommandBars.UICommand("mnuOptions");
            this.mnuHelp = new Janus.Windows.UI.CommandBars.UICommand("mnuHelp");
            this.mnuOnlineHelp1 = new Janus.Windows.UI.CommandBars.UICommand("mnuOnlineHelp");
            this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuWeltadexSoftwareWebsite1 = new Janus.Windows.UI.CommandBars.UICommand("mnuWeltadexSoftwareWebsite");
            this.mnuOrderLicense1 = new Janus.Windows.UI.CommandBars.UICommand("mnuOrderLicense");
            this.Separator26 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuAbout1 = new Janus.Windows.UI.CommandBars.UICommand("mnuAbout");
            this.mnuReadFiles = new Janus.Windows.UI.CommandBars.UICommand("mnuReadFiles");
            this.mnuReadCD = new Janus.Windows.UI.CommandBars.UICommand("mnuReadCD");
            this.mnuPrintCDLabel = new Janus.Windows.UI.CommandBars.UICommand("mnuPrintCDLabel");
            this.mnuExport = new Janus.Windows.UI.CommandBars.UICommand("mnuExport");
            this.mnuExit = new Janus.Windows.UI.CommandBars.UICommand("mnuExit");
            this.mnuRequery = new Janus.Windows.UI.CommandBars.UICommand("mnuRequery");
            this.mnuSelectAll = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectAll");
            this.mnuInvertSelection = new Janus.Windows.UI.CommandBars.UICommand("mnuInvertSelection");
            this.mnuShowPlaylist = new Janus.Windows.UI.CommandBars.UICommand("mnuShowPlaylist");
            this.mnuSelect = new Janus.Windows.UI.CommandBars.UICommand("mnuSelect");
            this.mnuSelectExtended = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectExtended");
            this.mnuResetSelection = new Janus.Windows.UI.CommandBars.UICommand("mnuResetSelection");
            this.mnuAddToPlaylist = new Janus.Windows.UI.CommandBars.UICommand("mnuAddToPlaylist");
            this.mnuPlay = new Janus.Windows.UI.CommandBars.UICommand("mnuPlay");
            this.mnuSelectArtist = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectArtist");
            this.mnuSelectAlbum = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectAlbum");
            this.mnuSelectMedia = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectMedia");
            this.mnuSelectDirectory = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectDirectory");
            this.mnuEditTag = new Janus.Windows.UI.CommandBars.UICommand("mnuEditTag");
            this.mnuRequeryTag = new Janus.Windows.UI.CommandBars.UICommand("mnuRequeryTag");
            this.mnuCopyFiles = new Janus.Windows.UI.CommandBars.UICommand("mnuCopyFiles");
            this.mnuRandom10Titles = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom10Titles");
            this.mnuRandom20Titles = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom20Titles");
            this.mnuRandom50Titles = new Janus.Windows.UI.CommandBars.UICommand("mnuRandom50Titles");
            this.mnuRandomize = new Janus.Windows.UI.CommandBars.UICommand("mnuRandomize");
            this.mnuOptions = new Janus.Windows.UI.CommandBars.UICommand("mnuOptions");
            this.mnuOnlineHelp = new Janus.Windows.UI.CommandBars.UICommand("mnuOnlineHelp");
            this.mnuAbout = new Janus.Windows.UI.CommandBars.UICommand("mnuAbout");
            this.mnuLanguage = new Janus.Windows.UI.CommandBars.UICommand("mnuLanguage");
            this.mnuGroupByMedia = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMedia");
            this.mnuGroupByGenre = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByGenre");
            this.mnuGroupByArtist = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByArtist");
            this.mnuGroupByAlbum = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByAlbum");
            this.mnuGroupByMediaAlbum = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMediaAlbum");
            this.mnuGroupByMediaArtist = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMediaArtist");
            this.mnuGroupByGenreArtist = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByGenreArtist");
            this.mnuGroupByArtistAlbum = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByArtistAlbum");
            this.mnuGroupByMediaArtistAlbum = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMediaArtistAlbum");
            this.mnuGroupByFileType = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByFileType");
            this.mnuGoup = new Janus.Windows.UI.CommandBars.UICommand("mnuGoup");
            this.mnuGroupByMedia3 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMedia");
            this.mnuGroupByFileType1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByFileType");
            this.Separator30 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuGroupByGenre1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByGenre");
            this.mnuGroupByYear1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByYear");
            this.mnuGroupByArtist3 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByArtist");
            this.mnuGroupByAlbum3 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByAlbum");
            this.Separator15 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuGroupByMediaAlbum1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMediaAlbum");
            this.mnuGroupByMediaArtist1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMediaArtist");
            this.mnuGroupByGenreArtist1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByGenreArtist");
            this.mnuGroupByArtistAlbum1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByArtistAlbum");
            this.Separator16 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuGroupByMediaArtistAlbum1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByMediaArtistAlbum");
            this.mnuGroupByGenreArtistAlbum1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByGenreArtistAlbum");
            this.mnuGroupByYearArtistAlbum1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByYearArtistAlbum");
            this.Separator17 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuUnGroup1 = new Janus.Windows.UI.CommandBars.UICommand("mnuUnGroup");
            this.mnuUnGroup = new Janus.Windows.UI.CommandBars.UICommand("mnuUnGroup");
            this.mnuDupeSearch = new Janus.Windows.UI.CommandBars.UICommand("mnuDupeSearch");
            this.mnuDeleteFile = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteFile");
            this.mnuGUIStyles = new Janus.Windows.UI.CommandBars.UICommand("mnuGUIStyles");
            this.Separator24 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDeleteFromDB = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteFromDB");
            this.mnuClearDatabase = new Janus.Windows.UI.CommandBars.UICommand("mnuClearDatabase");
            this.mnuShowMarquee = new Janus.Windows.UI.CommandBars.UICommand("mnuShowMarquee");
            this.mnuEnterLicenseKey = new Janus.Windows.UI.CommandBars.UICommand("mnuEnterLicenseKey");
            this.mnuShowBackgroundImage = new Janus.Windows.UI.CommandBars.UICommand("mnuShowBackgroundImage");
            this.mnuShowFX = new Janus.Windows.UI.CommandBars.UICommand("mnuShowFX");
            this.mnuWeltadexSoftwareWebsite = new Janus.Windows.UI.CommandBars.UICommand("mnuWeltadexSoftwareWebsite");
            this.mnuOrderLicense = new Janus.Windows.UI.CommandBars.UICommand("mnuOrderLicense");
            this.mnuCompactDB = new Janus.Windows.UI.CommandBars.UICommand("mnuCompactDB");
            this.mnuDeleteMedium = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteMedium");
            this.mnuConfigureColumns = new Janus.Windows.UI.CommandBars.UICommand("mnuConfigureColumns");
            this.mnuGroupByYear = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByYear");
            this.mnuGroupByGenreArtistAlbum = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByGenreArtistAlbum");
            this.mnuGroupByYearArtistAlbum = new Janus.Windows.UI.CommandBars.UICommand("mnuGroupByYearArtistAlbum");
            this.mnuAutoDownloadAlbumArt = new Janus.Windows.UI.CommandBars.UICommand("mnuAutoDownloadAlbumArt");
            this.mnuAlbumArtFullScreen = new Janus.Windows.UI.CommandBars.UICommand("mnuAlbumArtFullScreen");
            this.cmGridMain = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.mnuAddToPlaylist2 = new Janus.Windows.UI.CommandBars.UICommand("mnuAddToPlaylist");
            this.mnuPlay2 = new Janus.Windows.UI.CommandBars.UICommand("mnuPlay");
            this.Separator12 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuGroupByArtist2 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectArtist");
            this.mnuGroupByAlbum2 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectAlbum");
            this.mnuGroupByMedia2 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectMedia");
            this.mnuGroupByDirectory2 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectDirectory");
            this.mnuResetSelection2 = new Janus.Windows.UI.CommandBars.UICommand("mnuResetSelection");
            this.Separator13 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuEditTag2 = new Janus.Windows.UI.CommandBars.UICommand("mnuEditTag");
            this.mnuRequeryTag2 = new Janus.Windows.UI.CommandBars.UICommand("mnuRequeryTag");
            this.Separator14 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDeleteFromDB1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteFromDB");
            this.Separator22 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuCopyFiles2 = new Janus.Windows.UI.CommandBars.UICommand("mnuCopyFiles");
            this.mnuDeleteFile2 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteFile");

            this.imlMenu = new System.Windows.Forms.ImageList(this.components);
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.uiPanel2 = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uiPanelPlayer = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uiPanelPlayerControl = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel3Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.playerControl1 = new PlayerControl();
            this.uiPanelEQ = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelEQCaptionContainer = new Janus.Windows.UI.Dock.UIPanelCaptionContainer();
            this.uiPanelEQContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.equalizerControl1 = new EqualizerControl();
            this.uiPanelPlaylist = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel4Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.playlistControl1 = new PlaylistControl();
            this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uiPanel1 = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uiPanelMain = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelMainContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiTabMain = new Janus.Windows.UI.Tab.UITab();
            this.Grid = new Janus.Windows.UI.Tab.UITabPage();
            this.GRD = new KS.GridMain.KSGridMain();
            this.AlbumArt = new Janus.Windows.UI.Tab.UITabPage();
            this.picAlbumArt = new System.Windows.Forms.PictureBox();
            this.uiPanelTitleInfo = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelTitleInfoContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.display1 = new Display();
            this.uiPanelWaveForm = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelWaveFormContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.ucWaveForm1 = new ucWaveForm();

            this.timer_load = new System.Windows.Forms.Timer(this.components);
            this.imlFileIcons = new System.Windows.Forms.ImageList(this.components);
            this.timer_AlbumArtFullScreen = new System.Windows.Forms.Timer(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Menubar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolbar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmGridMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).BeginInit();
            this.uiPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelPlayer)).BeginInit();
            this.uiPanelPlayer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelPlayerControl)).BeginInit();
            this.uiPanelPlayerControl.SuspendLayout();
            this.uiPanel3Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelEQ)).BeginInit();
            this.uiPanelEQ.SuspendLayout();
            this.uiPanelEQContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelPlaylist)).BeginInit();
            this.uiPanelPlaylist.SuspendLayout();
            this.uiPanel4Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.uiPanel0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).BeginInit();
            this.uiPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelMain)).BeginInit();
            this.uiPanelMain.SuspendLayout();
            this.uiPanelMainContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTabMain)).BeginInit();
            this.uiTabMain.SuspendLayout();
            this.Grid.SuspendLayout();
            this.AlbumArt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAlbumArt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelTitleInfo)).BeginInit();
            this.uiPanelTitleInfo.SuspendLayout();
            this.uiPanelTitleInfoContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelWaveForm)).BeginInit();
            this.uiPanelWaveForm.SuspendLayout();
            this.uiPanelWaveFormContainer.SuspendLayout();
            this.SuspendLayout();

            // StatusBar1
            this.StatusBar1.ImageList = this.imlStatus;
            resources.ApplyResources(this.StatusBar1, "StatusBar1");
            this.StatusBar1.Name = "StatusBar1";
            uiStatusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel1.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel1.Key = "Status";
            resources.ApplyResources(uiStatusBarPanel1, "uiStatusBarPanel1");
            uiStatusBarPanel2.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel2.Key = "Progress";
            uiStatusBarPanel2.PanelType = Janus.Windows.UI.StatusBar.StatusBarPanelType.ProgressBar;
            resources.ApplyResources(uiStatusBarPanel2, "uiStatusBarPanel2");
            uiStatusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel3.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel3.Key = "ESC";
            resources.ApplyResources(uiStatusBarPanel3, "uiStatusBarPanel3");
            uiStatusBarPanel4.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            uiStatusBarPanel4.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel4.Key = "Path";
            resources.ApplyResources(uiStatusBarPanel4, "uiStatusBarPanel4");
            uiStatusBarPanel5.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel5.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel5.Key = "FX";
            resources.ApplyResources(uiStatusBarPanel5, "uiStatusBarPanel5");
            this.StatusBar1.Panels.AddRange(new Janus.Windows.UI.StatusBar.UIStatusBarPanel[] {
            uiStatusBarPanel1,
            uiStatusBarPanel2,
            uiStatusBarPanel3,
            uiStatusBarPanel4,
            uiStatusBarPanel5});
            this.StatusBar1.PanelDoubleClick += new Janus.Windows.UI.StatusBar.StatusBarEventHandler(this.StatusBar1_PanelDoubleClick);

            // imlStatus
            this.imlStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlStatus.ImageStream")));
            this.imlStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imlStatus.Images.SetKeyName(0, "timer.ico");

            // uiCommandManager1
            this.uiCommandManager1.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager1.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.uiCommandManager1, "uiCommandManager1");
            this.uiCommandManager1.BottomRebar = this.BottomRebar1;
            this.uiCommandManager1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.Menubar1,
            this.uiToolbar1});
            this.uiCommandManager1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuFile,
            this.mnuView,
            this.mnuSelection,
            this.mnuTitle,
            this.mnuRandom,
            this.mnuExtras,
            this.mnuHelp,
            this.mnuReadFiles,
            this.mnuReadCD,
            this.mnuPrintCDLabel,
            this.mnuExport,
            this.mnuExit,
            this.mnuRequery,
            this.mnuSelectAll,
            this.mnuInvertSelection,
            this.mnuShowPlaylist,
            this.mnuSelect,
            this.mnuSelectExtended,
            this.mnuResetSelection,
            this.mnuAddToPlaylist,
            this.mnuPlay,
            this.mnuSelectArtist,
            this.mnuSelectAlbum,
            this.mnuSelectMedia,
            this.mnuSelectDirectory,
            this.mnuEditTag,
            this.mnuRequeryTag,
            this.mnuCopyFiles,
            this.mnuRandom10Titles,
            this.mnuRandom20Titles,
            this.mnuRandom50Titles,
            this.mnuRandomize,
            this.mnuOptions,
            this.mnuOnlineHelp,
            this.mnuAbout,
            this.mnuLanguage,
            this.mnuGroupByMedia,
            this.mnuGroupByGenre,
            this.mnuGroupByArtist,
            this.mnuGroupByAlbum,
            this.mnuGroupByMediaAlbum,
            this.mnuGroupByMediaArtist,
            this.mnuGroupByGenreArtist,
            this.mnuGroupByArtistAlbum,
            this.mnuGroupByMediaArtistAlbum,
            this.mnuGroupByFileType,
            this.mnuGoup,
            this.mnuUnGroup,
            this.mnuDupeSearch,
            this.mnuDeleteFile,
            this.mnuGUIStyles,
            this.mnuDeleteFromDB,
            this.mnuClearDatabase,
            this.mnuShowMarquee,
            this.mnuEnterLicenseKey,
            this.mnuShowBackgroundImage,
            this.mnuShowFX,
            this.mnuWeltadexSoftwareWebsite,
            this.mnuOrderLicense,
            this.mnuCompactDB,
            this.mnuDeleteMedium,
            this.mnuConfigureColumns,
            this.mnuGroupByYear,
            this.mnuGroupByGenreArtistAlbum,
            this.mnuGroupByYearArtistAlbum,
            this.mnuAutoDownloadAlbumArt,
            this.mnuAlbumArtFullScreen});
            this.uiCommandManager1.ContainerControl = this;
            this.uiCommandManager1.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.cmGridMain});
            this.uiCommandManager1.EditContextMenu.Key = resources.GetString("uiCommandManager1.EditContextMenu.Key");
            this.uiCommandManager1.Id = new System.Guid("9e7db56a-7ccc-404d-84e4-e1ce00e7bf93");
            this.uiCommandManager1.ImageList = this.imlMenu;
            this.uiCommandManager1.LeftRebar = this.LeftRebar1;
            this.uiCommandManager1.RightRebar = this.RightRebar1;
            this.uiCommandManager1.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager1.TopRebar = this.TopRebar1;

            // BottomRebar1
            this.BottomRebar1.CommandManager = this.uiCommandManager1;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";

            // Menubar1
            this.Menubar1.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.Menubar1.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.Menubar1.AllowMerge = Janus.Windows.UI.InheritableBoolean.False;
            this.Menubar1.CommandBarType = Janus.Windows.UI.CommandBars.CommandBarType.Menu;
            this.Menubar1.CommandManager = this.uiCommandManager1;
            this.Menubar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuFile1,
            this.mnuView1,
            this.mnuSelection1,
            this.mnuGoup1,
            this.mnuTitle1,
            this.mnuRandom1,
            this.mnuExtras1,
            this.mnuHelp1});
            resources.ApplyResources(this.Menubar1, "Menubar1");
            this.Menubar1.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.Menubar1.Name = "Menubar1";
            this.Menubar1.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.Menubar1.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.Menubar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;

            // Menubar1.Commands[0]
            resources.ApplyResources(this.mnuFile1, "mnuFile1");
            this.mnuFile1.Name = "mnuFile1";

            // Menubar1.Commands[1]
            resources.ApplyResources(this.mnuView1, "mnuView1");
            this.mnuView1.Name = "mnuView1";

            // Menubar1.Commands[2]
            resources.ApplyResources(this.mnuSelection1, "mnuSelection1");
            this.mnuSelection1.Name = "mnuSelection1";

            // Menubar1.Commands[3]
            resources.ApplyResources(this.mnuGoup1, "mnuGoup1");
            this.mnuGoup1.Name = "mnuGoup1";

            // Menubar1.Commands[4]
            resources.ApplyResources(this.mnuTitle1, "mnuTitle1");
            this.mnuTitle1.Name = "mnuTitle1";

            // Menubar1.Commands[5]
            resources.ApplyResources(this.mnuRandom1, "mnuRandom1");
            this.mnuRandom1.Name = "mnuRandom1";

            // Menubar1.Commands[6]
            resources.ApplyResources(this.mnuExtras1, "mnuExtras1");
            this.mnuExtras1.Name = "mnuExtras1";

            // Menubar1.Commands[7]
            resources.ApplyResources(this.mnuHelp1, "mnuHelp1");
            this.mnuHelp1.Name = "mnuHelp1";

            // uiToolbar1
            this.uiToolbar1.CommandManager = this.uiCommandManager1;
            this.uiToolbar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuAddToPlaylist3,
            this.mnuPlay3,
            this.mnuEditTag3,
            this.Separator20,
            this.mnuReadFiles2,
            this.mnuReadCD2,
            this.Separator18,
            this.mnuRequery2,
            this.Separator4,
            this.mnuDupeSearch2,
            this.mnuPrintCDLabel2,
            this.Separator19,
            this.mnuOptions2,
            this.mnuOnlineHelp2,
            this.Separator27});
            this.uiToolbar1.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            this.uiToolbar1.FullRow = true;
            resources.ApplyResources(this.uiToolbar1, "uiToolbar1");
            this.uiToolbar1.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.uiToolbar1.Name = "uiToolbar1";
            this.uiToolbar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;

            // uiToolbar1.Commands[0]
            resources.ApplyResources(this.mnuAddToPlaylist3, "mnuAddToPlaylist3");
            this.mnuAddToPlaylist3.Name = "mnuAddToPlaylist3";
            // uiToolbar1.Commands[1]
            resources.ApplyResources(this.mnuPlay3, "mnuPlay3");
            this.mnuPlay3.Name = "mnuPlay3";
            // uiToolbar1.Commands[2]
            resources.ApplyResources(this.mnuEditTag3, "mnuEditTag3");
            this.mnuEditTag3.Name = "mnuEditTag3";
            // uiToolbar1.Commands[3]
            this.Separator20.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator20, "Separator20");
            this.Separator20.Name = "Separator20";
            // uiToolbar1.Commands[4]
            resources.ApplyResources(this.mnuReadFiles2, "mnuReadFiles2");
            this.mnuReadFiles2.Name = "mnuReadFiles2";
            // uiToolbar1.Commands[5]
            resources.ApplyResources(this.mnuReadCD2, "mnuReadCD2");
            this.mnuReadCD2.Name = "mnuReadCD2";
            // uiToolbar1.Commands[6]
            this.Separator18.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator18, "Separator18");
            this.Separator18.Name = "Separator18";
            // uiToolbar1.Commands[7]
            resources.ApplyResources(this.mnuRequery2, "mnuRequery2");
            this.mnuRequery2.Name = "mnuRequery2";
            // uiToolbar1.Commands[8]
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // uiToolbar1.Commands[9]
            resources.ApplyResources(this.mnuDupeSearch2, "mnuDupeSearch2");
            this.mnuDupeSearch2.Name = "mnuDupeSearch2";
            // uiToolbar1.Commands[10]
            resources.ApplyResources(this.mnuPrintCDLabel2, "mnuPrintCDLabel2");
            this.mnuPrintCDLabel2.Name = "mnuPrintCDLabel2";
            // uiToolbar1.Commands[11]
            this.Separator19.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator19, "Separator19");
            this.Separator19.Name = "Separator19";
            // uiToolbar1.Commands[12]
            resources.ApplyResources(this.mnuOptions2, "mnuOptions2");
            this.mnuOptions2.Name = "mnuOptions2";
            // uiToolbar1.Commands[13]
            resources.ApplyResources(this.mnuOnlineHelp2, "mnuOnlineHelp2");
            this.mnuOnlineHelp2.Name = "mnuOnlineHelp2";
            // uiToolbar1.Commands[14]
            this.Separator27.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator27, "Separator27");
            this.Separator27.Name = "Separator27";

            // mnuFile
            this.mnuFile.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuReadFiles1,
            this.mnuReadCD1,
            this.Separator1,
            this.mnuPrintCDLabel1,
            this.mnuExport1,
            this.Separator28,
            this.mnuDeleteMedium1,
            this.mnuClearDatabase1,
            this.Separator2,
            this.mnuExit1});
            resources.ApplyResources(this.mnuFile, "mnuFile");
            this.mnuFile.Name = "mnuFile";

            // mnuFile.Commands[0]
            resources.ApplyResources(this.mnuReadFiles1, "mnuReadFiles1");
            this.mnuReadFiles1.Name = "mnuReadFiles1";
            // mnuFile.Commands[1]
            resources.ApplyResources(this.mnuReadCD1, "mnuReadCD1");
            this.mnuReadCD1.Name = "mnuReadCD1";
            // mnuFile.Commands[2]
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // mnuFile.Commands[3]
            resources.ApplyResources(this.mnuPrintCDLabel1, "mnuPrintCDLabel1");
            this.mnuPrintCDLabel1.Name = "mnuPrintCDLabel1";
            // mnuFile.Commands[4]
            resources.ApplyResources(this.mnuExport1, "mnuExport1");
            this.mnuExport1.Name = "mnuExport1";
            // mnuFile.Commands[5]
            this.Separator28.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator28, "Separator28");
            this.Separator28.Name = "Separator28";
            // mnuFile.Commands[6]
            resources.ApplyResources(this.mnuDeleteMedium1, "mnuDeleteMedium1");
            this.mnuDeleteMedium1.Name = "mnuDeleteMedium1";
            // mnuFile.Commands[7]
            resources.ApplyResources(this.mnuClearDatabase1, "mnuClearDatabase1");
            this.mnuClearDatabase1.Name = "mnuClearDatabase1";
            // mnuFile.Commands[8]
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // mnuFile.Commands[9]
            resources.ApplyResources(this.mnuExit1, "mnuExit1");
            this.mnuExit1.Name = "mnuExit1";

            // mnuView
            this.mnuView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuRequery1,
            this.Separator3,
            this.mnuSelectAll1,
            this.mnuInvertSelection1,
            this.Separator25,
            this.mnuShowPlaylist1,
            this.mnuShowFX1,
            this.mnuShowMarquee1,
            this.mnuShowBackgroundImage1,
            this.mnuAlbumArtFullScreen1,
            this.Separator29,
            this.mnuConfigureColumns1});
            resources.ApplyResources(this.mnuView, "mnuView");
            this.mnuView.Name = "mnuView";

            // mnuView.Commands[0]
            resources.ApplyResources(this.mnuRequery1, "mnuRequery1");
            this.mnuRequery1.Name = "mnuRequery1";
            // mnuView.Commands[1]
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // mnuView.Commands[2]
            resources.ApplyResources(this.mnuSelectAll1, "mnuSelectAll1");
            this.mnuSelectAll1.Name = "mnuSelectAll1";
            // mnuView.Commands[3]
            resources.ApplyResources(this.mnuInvertSelection1, "mnuInvertSelection1");
            this.mnuInvertSelection1.Name = "mnuInvertSelection1";
            // mnuView.Commands[4]
            this.Separator25.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator25, "Separator25");
            this.Separator25.Name = "Separator25";
            // mnuView.Commands[5]
            resources.ApplyResources(this.mnuShowPlaylist1, "mnuShowPlaylist1");
            this.mnuShowPlaylist1.Name = "mnuShowPlaylist1";
            // mnuView.Commands[6]
            resources.ApplyResources(this.mnuShowFX1, "mnuShowFX1");
            this.mnuShowFX1.Name = "mnuShowFX1";
            // mnuView.Commands[7]
            resources.ApplyResources(this.mnuShowMarquee1, "mnuShowMarquee1");
            this.mnuShowMarquee1.Name = "mnuShowMarquee1";
            // mnuView.Commands[8]
            resources.ApplyResources(this.mnuShowBackgroundImage1, "mnuShowBackgroundImage1");
            this.mnuShowBackgroundImage1.Name = "mnuShowBackgroundImage1";
            // mnuView.Commands[9]
            resources.ApplyResources(this.mnuAlbumArtFullScreen1, "mnuAlbumArtFullScreen1");
            this.mnuAlbumArtFullScreen1.Name = "mnuAlbumArtFullScreen1";
            // mnuView.Commands[10]
            this.Separator29.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator29, "Separator29");
            this.Separator29.Name = "Separator29";
            // mnuView.Commands[11]
            resources.ApplyResources(this.mnuConfigureColumns1, "mnuConfigureColumns1");
            this.mnuConfigureColumns1.Name = "mnuConfigureColumns1";

            // mnuSelection
            this.mnuSelection.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuSelect1,
            this.mnuSelectExtended1,
            this.Separator5,
            this.mnuResetSelection1});
            resources.ApplyResources(this.mnuSelection, "mnuSelection");
            this.mnuSelection.Name = "mnuSelection";

            // mnuSelection.Commands[0]
            resources.ApplyResources(this.mnuSelect1, "mnuSelect1");
            this.mnuSelect1.Name = "mnuSelect1";
            // mnuSelection.Commands[1]
            resources.ApplyResources(this.mnuSelectExtended1, "mnuSelectExtended1");
            this.mnuSelectExtended1.Name = "mnuSelectExtended1";
            // mnuSelection.Commands[2]
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator5, "Separator5");
            this.Separator5.Name = "Separator5";
            // mnuSelection.Commands[3]
            resources.ApplyResources(this.mnuResetSelection1, "mnuResetSelection1");
            this.mnuResetSelection1.Name = "mnuResetSelection1";

            // mnuTitle
            this.mnuTitle.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuAddToPlaylist1,
            this.mnuPlay1,
            this.Separator6,
            this.mnuGroupByArtist1,
            this.mnuGroupByAlbum1,
            this.mnuGroupByMedia1,
            this.mnuGroupByDirectory1,
            this.mnuResetSelection3,
            this.Separator7,
            this.mnuEditTag1,
            this.mnuRequeryTag1,
            this.Separator8,
            this.mnuDeleteFromDB2,
            this.Separator23,
            this.mnuCopyFiles1,
            this.mnuDeleteFile1});
            resources.ApplyResources(this.mnuTitle, "mnuTitle");
            this.mnuTitle.Name = "mnuTitle";

            // mnuTitle.Commands[0]
            resources.ApplyResources(this.mnuAddToPlaylist1, "mnuAddToPlaylist1");
            this.mnuAddToPlaylist1.Name = "mnuAddToPlaylist1";
            // mnuTitle.Commands[1]
            resources.ApplyResources(this.mnuPlay1, "mnuPlay1");
            this.mnuPlay1.Name = "mnuPlay1";
            // mnuTitle.Commands[2]
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // mnuTitle.Commands[3]
            resources.ApplyResources(this.mnuGroupByArtist1, "mnuGroupByArtist1");
            this.mnuGroupByArtist1.Name = "mnuGroupByArtist1";
            // mnuTitle.Commands[4]
            resources.ApplyResources(this.mnuGroupByAlbum1, "mnuGroupByAlbum1");
            this.mnuGroupByAlbum1.Name = "mnuGroupByAlbum1";
            // mnuTitle.Commands[5]
            resources.ApplyResources(this.mnuGroupByMedia1, "mnuGroupByMedia1");
            this.mnuGroupByMedia1.Name = "mnuGroupByMedia1";
            // mnuTitle.Commands[6]
            resources.ApplyResources(this.mnuGroupByDirectory1, "mnuGroupByDirectory1");
            this.mnuGroupByDirectory1.Name = "mnuGroupByDirectory1";
            // mnuTitle.Commands[7]
            resources.ApplyResources(this.mnuResetSelection3, "mnuResetSelection3");
            this.mnuResetSelection3.Name = "mnuResetSelection3";
            // mnuTitle.Commands[8]
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // mnuTitle.Commands[9]
            resources.ApplyResources(this.mnuEditTag1, "mnuEditTag1");
            this.mnuEditTag1.Name = "mnuEditTag1";
            // mnuTitle.Commands[10]
            resources.ApplyResources(this.mnuRequeryTag1, "mnuRequeryTag1");
            this.mnuRequeryTag1.Name = "mnuRequeryTag1";
            // mnuTitle.Commands[11]
            this.Separator8.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator8, "Separator8");
            this.Separator8.Name = "Separator8";
            // mnuTitle.Commands[12]
            resources.ApplyResources(this.mnuDeleteFromDB2, "mnuDeleteFromDB2");
            this.mnuDeleteFromDB2.Name = "mnuDeleteFromDB2";
            // mnuTitle.Commands[13]
            this.Separator23.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator23, "Separator23");
            this.Separator23.Name = "Separator23";
            // mnuTitle.Commands[14]
            resources.ApplyResources(this.mnuCopyFiles1, "mnuCopyFiles1");
            this.mnuCopyFiles1.Name = "mnuCopyFiles1";
            // mnuTitle.Commands[15]
            resources.ApplyResources(this.mnuDeleteFile1, "mnuDeleteFile1");
            this.mnuDeleteFile1.Name = "mnuDeleteFile1";

            // mnuRandom
            this.mnuRandom.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuRandom10Titles1,
            this.mnuRandom20Titles1,
            this.mnuRandom50Titles1,
            this.Separator9,
            this.mnuRandomize1});
            resources.ApplyResources(this.mnuRandom, "mnuRandom");
            this.mnuRandom.Name = "mnuRandom";

            // mnuRandom.Commands[0]
            resources.ApplyResources(this.mnuRandom10Titles1, "mnuRandom10Titles1");
            this.mnuRandom10Titles1.Name = "mnuRandom10Titles1";
            // mnuRandom.Commands[1]
            resources.ApplyResources(this.mnuRandom20Titles1, "mnuRandom20Titles1");
            this.mnuRandom20Titles1.Name = "mnuRandom20Titles1";
            // mnuRandom.Commands[2]
            resources.ApplyResources(this.mnuRandom50Titles1, "mnuRandom50Titles1");
            this.mnuRandom50Titles1.Name = "mnuRandom50Titles1";
            // mnuRandom.Commands[3]
            this.Separator9.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator9, "Separator9");
            this.Separator9.Name = "Separator9";
            // mnuRandom.Commands[4]
            resources.ApplyResources(this.mnuRandomize1, "mnuRandomize1");
            this.mnuRandomize1.Name = "mnuRandomize1";

            // mnuExtras
            this.mnuExtras.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuDupeSearch1,
            this.Separator11,
            this.mnuLanguage1,
            this.mnuGUIStyles1,
            this.mnuEnterLicenseKey1,
            this.mnuCompactDB1,
            this.Separator21,
            this.mnuAutoDownloadAlbumArt1,
            this.mnuOptions1});
            resources.ApplyResources(this.mnuExtras, "mnuExtras");
            this.mnuExtras.Name = "mnuExtras";

            // mnuExtras.Commands[0]
            resources.ApplyResources(this.mnuDupeSearch1, "mnuDupeSearch1");
            this.mnuDupeSearch1.Name = "mnuDupeSearch1";
            // mnuExtras.Commands[1]
            this.Separator11.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator11, "Separator11");
            this.Separator11.Name = "Separator11";
            // mnuExtras.Commands[2]
            resources.ApplyResources(this.mnuLanguage1, "mnuLanguage1");
            this.mnuLanguage1.Name = "mnuLanguage1";
            // mnuExtras.Commands[3]
            resources.ApplyResources(this.mnuGUIStyles1, "mnuGUIStyles1");
            this.mnuGUIStyles1.Name = "mnuGUIStyles1";
            // mnuExtras.Commands[4]
            resources.ApplyResources(this.mnuEnterLicenseKey1, "mnuEnterLicenseKey1");
            this.mnuEnterLicenseKey1.Name = "mnuEnterLicenseKey1";
            // mnuExtras.Commands[5]
            resources.ApplyResources(this.mnuCompactDB1, "mnuCompactDB1");
            this.mnuCompactDB1.Name = "mnuCompactDB1";
            // mnuExtras.Commands[6]
            this.Separator21.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator21, "Separator21");
            this.Separator21.Name = "Separator21";
            // mnuExtras.Commands[7]
            resources.ApplyResources(this.mnuAutoDownloadAlbumArt1, "mnuAutoDownloadAlbumArt1");
            this.mnuAutoDownloadAlbumArt1.Name = "mnuAutoDownloadAlbumArt1";
            // mnuExtras.Commands[8]
            resources.ApplyResources(this.mnuOptions1, "mnuOptions1");
            this.mnuOptions1.Name = "mnuOptions1";

            // mnuHelp
            this.mnuHelp.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuOnlineHelp1,
            this.Separator10,
            this.mnuWeltadexSoftwareWebsite1,
            this.mnuOrderLicense1,
            this.Separator26,
            this.mnuAbout1});
            resources.ApplyResources(this.mnuHelp, "mnuHelp");
            this.mnuHelp.Name = "mnuHelp";

            // mnuHelp.Commands[0]
            resources.ApplyResources(this.mnuOnlineHelp1, "mnuOnlineHelp1");
            this.mnuOnlineHelp1.Name = "mnuOnlineHelp1";
            // mnuHelp.Commands[1]
            this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator10, "Separator10");
            this.Separator10.Name = "Separator10";
            // mnuHelp.Commands[2]
            resources.ApplyResources(this.mnuWeltadexSoftwareWebsite1, "mnuWeltadexSoftwareWebsite1");
            this.mnuWeltadexSoftwareWebsite1.Name = "mnuWeltadexSoftwareWebsite1";
            // mnuHelp.Commands[3]
            resources.ApplyResources(this.mnuOrderLicense1, "mnuOrderLicense1");
            this.mnuOrderLicense1.Name = "mnuOrderLicense1";
            // mnuHelp.Commands[4]
            this.Separator26.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator26, "Separator26");
            this.Separator26.Name = "Separator26";
            // mnuHelp.Commands[5]
            resources.ApplyResources(this.mnuAbout1, "mnuAbout1");
            this.mnuAbout1.Name = "mnuAbout1";

            // mnuReadFiles
            resources.ApplyResources(this.mnuReadFiles, "mnuReadFiles");
            this.mnuReadFiles.Name = "mnuReadFiles";
            this.mnuReadFiles.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuReadFiles_Click);

            // mnuReadCD
            resources.ApplyResources(this.mnuReadCD, "mnuReadCD");
            this.mnuReadCD.Name = "mnuReadCD";
            this.mnuReadCD.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuReadCD_Click);

            // mnuPrintCDLabel
            resources.ApplyResources(this.mnuPrintCDLabel, "mnuPrintCDLabel");
            this.mnuPrintCDLabel.Name = "mnuPrintCDLabel";
            this.mnuPrintCDLabel.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuPrintCDLabel_Click);

            // mnuExport
            resources.ApplyResources(this.mnuExport, "mnuExport");
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuExport_Click);

            // mnuExit
            resources.ApplyResources(this.mnuExit, "mnuExit");
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuExit_Click);

            // mnuRequery
            resources.ApplyResources(this.mnuRequery, "mnuRequery");
            this.mnuRequery.Name = "mnuRequery";
            this.mnuRequery.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRequery_Click);

            // mnuSelectAll
            resources.ApplyResources(this.mnuSelectAll, "mnuSelectAll");
            this.mnuSelectAll.Name = "mnuSelectAll";
            this.mnuSelectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectAll_Click);

            // mnuInvertSelection
            resources.ApplyResources(this.mnuInvertSelection, "mnuInvertSelection");
            this.mnuInvertSelection.Name = "mnuInvertSelection";
            this.mnuInvertSelection.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuInvertSelection_Click);

            // mnuShowPlaylist
            this.mnuShowPlaylist.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            resources.ApplyResources(this.mnuShowPlaylist, "mnuShowPlaylist");
            this.mnuShowPlaylist.Name = "mnuShowPlaylist";
            this.mnuShowPlaylist.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuShowPlaylist_Click);

            // mnuSelect
            resources.ApplyResources(this.mnuSelect, "mnuSelect");
            this.mnuSelect.Name = "mnuSelect";
            this.mnuSelect.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelect_Click);

            // mnuSelectExtended
            resources.ApplyResources(this.mnuSelectExtended, "mnuSelectExtended");
            this.mnuSelectExtended.Name = "mnuSelectExtended";
            this.mnuSelectExtended.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectExtended_Click);

            // mnuResetSelection
            resources.ApplyResources(this.mnuResetSelection, "mnuResetSelection");
            this.mnuResetSelection.Name = "mnuResetSelection";
            this.mnuResetSelection.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuResetSelection_Click);

            // mnuAddToPlaylist
            resources.ApplyResources(this.mnuAddToPlaylist, "mnuAddToPlaylist");
            this.mnuAddToPlaylist.Name = "mnuAddToPlaylist";
            this.mnuAddToPlaylist.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuAddToPlaylist_Click);

            // mnuPlay
            resources.ApplyResources(this.mnuPlay, "mnuPlay");
            this.mnuPlay.Name = "mnuPlay";
            this.mnuPlay.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuPlay_Click);

            // mnuSelectArtist
            resources.ApplyResources(this.mnuSelectArtist, "mnuSelectArtist");
            this.mnuSelectArtist.Name = "mnuSelectArtist";
            this.mnuSelectArtist.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectArtist_Click);

            // mnuSelectAlbum
            resources.ApplyResources(this.mnuSelectAlbum, "mnuSelectAlbum");
            this.mnuSelectAlbum.Name = "mnuSelectAlbum";
            this.mnuSelectAlbum.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectAlbum_Click);

            // mnuSelectMedia
            resources.ApplyResources(this.mnuSelectMedia, "mnuSelectMedia");
            this.mnuSelectMedia.Name = "mnuSelectMedia";
            this.mnuSelectMedia.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectMedia_Click);

            // mnuSelectDirectory
            resources.ApplyResources(this.mnuSelectDirectory, "mnuSelectDirectory");
            this.mnuSelectDirectory.Name = "mnuSelectDirectory";
            this.mnuSelectDirectory.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectDirectory_Click);

            // mnuEditTag
            resources.ApplyResources(this.mnuEditTag, "mnuEditTag");
            this.mnuEditTag.Name = "mnuEditTag";
            this.mnuEditTag.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuEditTag_Click);

            // mnuRequeryTag
            resources.ApplyResources(this.mnuRequeryTag, "mnuRequeryTag");
            this.mnuRequeryTag.Name = "mnuRequeryTag";
            this.mnuRequeryTag.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRequeryTag_Click);

            // mnuCopyFiles
            resources.ApplyResources(this.mnuCopyFiles, "mnuCopyFiles");
            this.mnuCopyFiles.Name = "mnuCopyFiles";
            this.mnuCopyFiles.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuCopyFiles_Click);

            // mnuRandom10Titles
            resources.ApplyResources(this.mnuRandom10Titles, "mnuRandom10Titles");
            this.mnuRandom10Titles.Name = "mnuRandom10Titles";
            this.mnuRandom10Titles.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRandom10Titles_Click);

            // mnuRandom20Titles
            resources.ApplyResources(this.mnuRandom20Titles, "mnuRandom20Titles");
            this.mnuRandom20Titles.Name = "mnuRandom20Titles";
            this.mnuRandom20Titles.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRandom20Titles_Click);

            // mnuRandom50Titles
            resources.ApplyResources(this.mnuRandom50Titles, "mnuRandom50Titles");
            this.mnuRandom50Titles.Name = "mnuRandom50Titles";
            this.mnuRandom50Titles.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRandom50Titles_Click);

            // mnuRandomize
            resources.ApplyResources(this.mnuRandomize, "mnuRandomize");
            this.mnuRandomize.Name = "mnuRandomize";
            this.mnuRandomize.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRandomize_Click);

            // mnuOptions
            resources.ApplyResources(this.mnuOptions, "mnuOptions");
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuOptions_Click);

            // mnuOnlineHelp
            resources.ApplyResources(this.mnuOnlineHelp, "mnuOnlineHelp");
            this.mnuOnlineHelp.Name = "mnuOnlineHelp";
            this.mnuOnlineHelp.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuOnlineHelp_Click);

            // mnuAbout
            resources.ApplyResources(this.mnuAbout, "mnuAbout");
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuAbout_Click);

            // mnuLanguage
            resources.ApplyResources(this.mnuLanguage, "mnuLanguage");
            this.mnuLanguage.Name = "mnuLanguage";

            // mnuGroupByMedia
            resources.ApplyResources(this.mnuGroupByMedia, "mnuGroupByMedia");
            this.mnuGroupByMedia.Name = "mnuGroupByMedia";
            this.mnuGroupByMedia.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByMedia_Click);

            // mnuGroupByGenre
            resources.ApplyResources(this.mnuGroupByGenre, "mnuGroupByGenre");
            this.mnuGroupByGenre.Name = "mnuGroupByGenre";
            this.mnuGroupByGenre.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByGenre_Click);

            // mnuGroupByArtist
            resources.ApplyResources(this.mnuGroupByArtist, "mnuGroupByArtist");
            this.mnuGroupByArtist.Name = "mnuGroupByArtist";
            this.mnuGroupByArtist.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByArtist_Click);

            // mnuGroupByAlbum
            resources.ApplyResources(this.mnuGroupByAlbum, "mnuGroupByAlbum");
            this.mnuGroupByAlbum.Name = "mnuGroupByAlbum";
            this.mnuGroupByAlbum.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByAlbum_Click);

            // mnuGroupByMediaAlbum
            resources.ApplyResources(this.mnuGroupByMediaAlbum, "mnuGroupByMediaAlbum");
            this.mnuGroupByMediaAlbum.Name = "mnuGroupByMediaAlbum";
            this.mnuGroupByMediaAlbum.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByMediaAlbum_Click);

            // mnuGroupByMediaArtist
            resources.ApplyResources(this.mnuGroupByMediaArtist, "mnuGroupByMediaArtist");
            this.mnuGroupByMediaArtist.Name = "mnuGroupByMediaArtist";
            this.mnuGroupByMediaArtist.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByMediaArtist_Click);

            // mnuGroupByGenreArtist
            resources.ApplyResources(this.mnuGroupByGenreArtist, "mnuGroupByGenreArtist");
            this.mnuGroupByGenreArtist.Name = "mnuGroupByGenreArtist";
            this.mnuGroupByGenreArtist.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByGenreArtist_Click);

            // mnuGroupByArtistAlbum
            resources.ApplyResources(this.mnuGroupByArtistAlbum, "mnuGroupByArtistAlbum");
            this.mnuGroupByArtistAlbum.Name = "mnuGroupByArtistAlbum";
            this.mnuGroupByArtistAlbum.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByArtistAlbum_Click);

            // mnuGroupByMediaArtistAlbum
            resources.ApplyResources(this.mnuGroupByMediaArtistAlbum, "mnuGroupByMediaArtistAlbum");
            this.mnuGroupByMediaArtistAlbum.Name = "mnuGroupByMediaArtistAlbum";
            this.mnuGroupByMediaArtistAlbum.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByMediaArtistAlbum_Click);

            // mnuGroupByFileType
            resources.ApplyResources(this.mnuGroupByFileType, "mnuGroupByFileType");
            this.mnuGroupByFileType.Name = "mnuGroupByFileType";
            this.mnuGroupByFileType.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByFileType_Click);

            // mnuGoup
            this.mnuGoup.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuGroupByMedia3,
            this.mnuGroupByFileType1,
            this.Separator30,
            this.mnuGroupByGenre1,
            this.mnuGroupByYear1,
            this.mnuGroupByArtist3,
            this.mnuGroupByAlbum3,
            this.Separator15,
            this.mnuGroupByMediaAlbum1,
            this.mnuGroupByMediaArtist1,
            this.mnuGroupByGenreArtist1,
            this.mnuGroupByArtistAlbum1,
            this.Separator16,
            this.mnuGroupByMediaArtistAlbum1,
            this.mnuGroupByGenreArtistAlbum1,
            this.mnuGroupByYearArtistAlbum1,
            this.Separator17,
            this.mnuUnGroup1});
            resources.ApplyResources(this.mnuGoup, "mnuGoup");
            this.mnuGoup.Name = "mnuGoup";

            // mnuGoup.Commands[0]
            resources.ApplyResources(this.mnuGroupByMedia3, "mnuGroupByMedia3");
            this.mnuGroupByMedia3.Name = "mnuGroupByMedia3";
            // mnuGoup.Commands[1]
            resources.ApplyResources(this.mnuGroupByFileType1, "mnuGroupByFileType1");
            this.mnuGroupByFileType1.Name = "mnuGroupByFileType1";
            // mnuGoup.Commands[2]
            this.Separator30.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator30, "Separator30");
            this.Separator30.Name = "Separator30";
            // mnuGoup.Commands[3]
            resources.ApplyResources(this.mnuGroupByGenre1, "mnuGroupByGenre1");
            this.mnuGroupByGenre1.Name = "mnuGroupByGenre1";
            // mnuGoup.Commands[4]
            resources.ApplyResources(this.mnuGroupByYear1, "mnuGroupByYear1");
            this.mnuGroupByYear1.Name = "mnuGroupByYear1";
            // mnuGoup.Commands[5]
            resources.ApplyResources(this.mnuGroupByArtist3, "mnuGroupByArtist3");
            this.mnuGroupByArtist3.Name = "mnuGroupByArtist3";
            // mnuGoup.Commands[6]
            resources.ApplyResources(this.mnuGroupByAlbum3, "mnuGroupByAlbum3");
            this.mnuGroupByAlbum3.Name = "mnuGroupByAlbum3";
            // mnuGoup.Commands[7]
            this.Separator15.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator15, "Separator15");
            this.Separator15.Name = "Separator15";
            // mnuGoup.Commands[8]
            resources.ApplyResources(this.mnuGroupByMediaAlbum1, "mnuGroupByMediaAlbum1");
            this.mnuGroupByMediaAlbum1.Name = "mnuGroupByMediaAlbum1";
            // mnuGoup.Commands[9]
            resources.ApplyResources(this.mnuGroupByMediaArtist1, "mnuGroupByMediaArtist1");
            this.mnuGroupByMediaArtist1.Name = "mnuGroupByMediaArtist1";
            // mnuGoup.Commands[10]
            resources.ApplyResources(this.mnuGroupByGenreArtist1, "mnuGroupByGenreArtist1");
            this.mnuGroupByGenreArtist1.Name = "mnuGroupByGenreArtist1";
            // mnuGoup.Commands[11]
            resources.ApplyResources(this.mnuGroupByArtistAlbum1, "mnuGroupByArtistAlbum1");
            this.mnuGroupByArtistAlbum1.Name = "mnuGroupByArtistAlbum1";
            // mnuGoup.Commands[12]
            this.Separator16.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator16, "Separator16");
            this.Separator16.Name = "Separator16";
            // mnuGoup.Commands[13]
            resources.ApplyResources(this.mnuGroupByMediaArtistAlbum1, "mnuGroupByMediaArtistAlbum1");
            this.mnuGroupByMediaArtistAlbum1.Name = "mnuGroupByMediaArtistAlbum1";
            // mnuGoup.Commands[14]
            resources.ApplyResources(this.mnuGroupByGenreArtistAlbum1, "mnuGroupByGenreArtistAlbum1");
            this.mnuGroupByGenreArtistAlbum1.Name = "mnuGroupByGenreArtistAlbum1";
            // mnuGoup.Commands[15]
            resources.ApplyResources(this.mnuGroupByYearArtistAlbum1, "mnuGroupByYearArtistAlbum1");
            this.mnuGroupByYearArtistAlbum1.Name = "mnuGroupByYearArtistAlbum1";
            // mnuGoup.Commands[16]
            this.Separator17.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator17, "Separator17");
            this.Separator17.Name = "Separator17";
            // mnuGoup.Commands[17]
            resources.ApplyResources(this.mnuUnGroup1, "mnuUnGroup1");
            this.mnuUnGroup1.Name = "mnuUnGroup1";

            // mnuUnGroup
            resources.ApplyResources(this.mnuUnGroup, "mnuUnGroup");
            this.mnuUnGroup.Name = "mnuUnGroup";
            this.mnuUnGroup.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuUnGroup_Click);

            // mnuDupeSearch
            resources.ApplyResources(this.mnuDupeSearch, "mnuDupeSearch");
            this.mnuDupeSearch.Name = "mnuDupeSearch";
            this.mnuDupeSearch.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDupeSearch_Click);

            // mnuDeleteFile
            resources.ApplyResources(this.mnuDeleteFile, "mnuDeleteFile");
            this.mnuDeleteFile.Name = "mnuDeleteFile";
            this.mnuDeleteFile.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDeleteFile_Click);

            // mnuGUIStyles
            this.mnuGUIStyles.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Separator24});
            resources.ApplyResources(this.mnuGUIStyles, "mnuGUIStyles");
            this.mnuGUIStyles.Name = "mnuGUIStyles";

            // mnuGUIStyles.Commands[0]
            this.Separator24.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator24, "Separator24");
            this.Separator24.Name = "Separator24";

            // mnuDeleteFromDB
            resources.ApplyResources(this.mnuDeleteFromDB, "mnuDeleteFromDB");
            this.mnuDeleteFromDB.Name = "mnuDeleteFromDB";
            this.mnuDeleteFromDB.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDeleteFromDB_Click);

            // mnuClearDatabase
            resources.ApplyResources(this.mnuClearDatabase, "mnuClearDatabase");
            this.mnuClearDatabase.Name = "mnuClearDatabase";
            this.mnuClearDatabase.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuClearDatabase_Click);

            // mnuShowMarquee
            resources.ApplyResources(this.mnuShowMarquee, "mnuShowMarquee");
            this.mnuShowMarquee.Name = "mnuShowMarquee";
            this.mnuShowMarquee.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuShowMarquee_Click);

            // mnuEnterLicenseKey
            resources.ApplyResources(this.mnuEnterLicenseKey, "mnuEnterLicenseKey");
            this.mnuEnterLicenseKey.Name = "mnuEnterLicenseKey";
            this.mnuEnterLicenseKey.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuEnterLicenseKey_Click);

            // mnuShowBackgroundImage
            resources.ApplyResources(this.mnuShowBackgroundImage, "mnuShowBackgroundImage");
            this.mnuShowBackgroundImage.Name = "mnuShowBackgroundImage";

            // mnuShowFX
            resources.ApplyResources(this.mnuShowFX, "mnuShowFX");
            this.mnuShowFX.Name = "mnuShowFX";

            // mnuWeltadexSoftwareWebsite
            resources.ApplyResources(this.mnuWeltadexSoftwareWebsite, "mnuWeltadexSoftwareWebsite");
            this.mnuWeltadexSoftwareWebsite.Name = "mnuWeltadexSoftwareWebsite";
            this.mnuWeltadexSoftwareWebsite.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuWeltadexSoftwareWebsite_Click);

            // mnuOrderLicense
            resources.ApplyResources(this.mnuOrderLicense, "mnuOrderLicense");
            this.mnuOrderLicense.Name = "mnuOrderLicense";
            this.mnuOrderLicense.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuOrderLicense_Click);

            // mnuCompactDB
            resources.ApplyResources(this.mnuCompactDB, "mnuCompactDB");
            this.mnuCompactDB.Name = "mnuCompactDB";
            this.mnuCompactDB.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuCompactDB_Click);

            // mnuDeleteMedium
            resources.ApplyResources(this.mnuDeleteMedium, "mnuDeleteMedium");
            this.mnuDeleteMedium.Name = "mnuDeleteMedium";
            this.mnuDeleteMedium.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDeleteMedium_Click);

            // mnuConfigureColumns
            resources.ApplyResources(this.mnuConfigureColumns, "mnuConfigureColumns");
            this.mnuConfigureColumns.Name = "mnuConfigureColumns";
            this.mnuConfigureColumns.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuConfigureColumns_Click);

            // mnuGroupByYear
            resources.ApplyResources(this.mnuGroupByYear, "mnuGroupByYear");
            this.mnuGroupByYear.Name = "mnuGroupByYear";
            this.mnuGroupByYear.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByYear_Click);

            // mnuGroupByGenreArtistAlbum
            resources.ApplyResources(this.mnuGroupByGenreArtistAlbum, "mnuGroupByGenreArtistAlbum");
            this.mnuGroupByGenreArtistAlbum.Name = "mnuGroupByGenreArtistAlbum";
            this.mnuGroupByGenreArtistAlbum.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByGenreArtistAlbum_Click);

            // mnuGroupByYearArtistAlbum
            resources.ApplyResources(this.mnuGroupByYearArtistAlbum, "mnuGroupByYearArtistAlbum");
            this.mnuGroupByYearArtistAlbum.Name = "mnuGroupByYearArtistAlbum";
            this.mnuGroupByYearArtistAlbum.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuGroupByYearArtistAlbum_Click);

            // mnuAutoDownloadAlbumArt
            resources.ApplyResources(this.mnuAutoDownloadAlbumArt, "mnuAutoDownloadAlbumArt");
            this.mnuAutoDownloadAlbumArt.Name = "mnuAutoDownloadAlbumArt";

            // mnuAlbumArtFullScreen
            resources.ApplyResources(this.mnuAlbumArtFullScreen, "mnuAlbumArtFullScreen");
            this.mnuAlbumArtFullScreen.Name = "mnuAlbumArtFullScreen";

            // cmGridMain
            this.cmGridMain.CommandManager = this.uiCommandManager1;
            this.cmGridMain.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuAddToPlaylist2,
            this.mnuPlay2,
            this.Separator12,
            this.mnuGroupByArtist2,
            this.mnuGroupByAlbum2,
            this.mnuGroupByMedia2,
            this.mnuGroupByDirectory2,
            this.mnuResetSelection2,
            this.Separator13,
            this.mnuEditTag2,
            this.mnuRequeryTag2,
            this.Separator14,
            this.mnuDeleteFromDB1,
            this.Separator22,
            this.mnuCopyFiles2,
            this.mnuDeleteFile2});
            resources.ApplyResources(this.cmGridMain, "cmGridMain");

            // cmGridMain.Commands[0]
            resources.ApplyResources(this.mnuAddToPlaylist2, "mnuAddToPlaylist2");
            this.mnuAddToPlaylist2.Name = "mnuAddToPlaylist2";
            // cmGridMain.Commands[1]
            resources.ApplyResources(this.mnuPlay2, "mnuPlay2");
            this.mnuPlay2.Name = "mnuPlay2";
            // cmGridMain.Commands[2]
            this.Separator12.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator12, "Separator12");
            this.Separator12.Name = "Separator12";
            // cmGridMain.Commands[3]
            resources.ApplyResources(this.mnuGroupByArtist2, "mnuGroupByArtist2");
            this.mnuGroupByArtist2.Name = "mnuGroupByArtist2";
            // cmGridMain.Commands[4]
            resources.ApplyResources(this.mnuGroupByAlbum2, "mnuGroupByAlbum2");
            this.mnuGroupByAlbum2.Name = "mnuGroupByAlbum2";
            // cmGridMain.Commands[5]
            resources.ApplyResources(this.mnuGroupByMedia2, "mnuGroupByMedia2");
            this.mnuGroupByMedia2.Name = "mnuGroupByMedia2";
            // cmGridMain.Commands[6]
            resources.ApplyResources(this.mnuGroupByDirectory2, "mnuGroupByDirectory2");
            this.mnuGroupByDirectory2.Name = "mnuGroupByDirectory2";
            // cmGridMain.Commands[7]
            resources.ApplyResources(this.mnuResetSelection2, "mnuResetSelection2");
            this.mnuResetSelection2.Name = "mnuResetSelection2";
            // cmGridMain.Commands[8]
            this.Separator13.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator13, "Separator13");
            this.Separator13.Name = "Separator13";
            // cmGridMain.Commands[9]
            resources.ApplyResources(this.mnuEditTag2, "mnuEditTag2");
            this.mnuEditTag2.Name = "mnuEditTag2";
            // cmGridMain.Commands[10]
            resources.ApplyResources(this.mnuRequeryTag2, "mnuRequeryTag2");
            this.mnuRequeryTag2.Name = "mnuRequeryTag2";
            // cmGridMain.Commands[11]
            this.Separator14.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator14, "Separator14");
            this.Separator14.Name = "Separator14";
            // cmGridMain.Commands[12]
            resources.ApplyResources(this.mnuDeleteFromDB1, "mnuDeleteFromDB1");
            this.mnuDeleteFromDB1.Name = "mnuDeleteFromDB1";
            // cmGridMain.Commands[13]
            this.Separator22.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator22, "Separator22");
            this.Separator22.Name = "Separator22";
            // cmGridMain.Commands[14]
            resources.ApplyResources(this.mnuCopyFiles2, "mnuCopyFiles2");
            this.mnuCopyFiles2.Name = "mnuCopyFiles2";
            // cmGridMain.Commands[15]
            resources.ApplyResources(this.mnuDeleteFile2, "mnuDeleteFile2");
            this.mnuDeleteFile2.Name = "mnuDeleteFile2";

            // imlMenu
            this.imlMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMenu.ImageStream")));
            this.imlMenu.TransparentColor = System.Drawing.Color.Transparent;
            this.imlMenu.Images.SetKeyName(0, "options.ico");
            this.imlMenu.Images.SetKeyName(1, "AddPlaylist_16_256.ico");
            this.imlMenu.Images.SetKeyName(2, "CD-Cover_16_256.ico");
            this.imlMenu.Images.SetKeyName(3, "help2_16_256.ico");
            this.imlMenu.Images.SetKeyName(4, "PlayList.bmp");
            this.imlMenu.Images.SetKeyName(5, "Requery_16_true.ico");
            this.imlMenu.Images.SetKeyName(6, "property_sheet_16_256.ico");
            this.imlMenu.Images.SetKeyName(7, "list-Export_true.ico");
            this.imlMenu.Images.SetKeyName(8, "DupeSearch2.ico");
            this.imlMenu.Images.SetKeyName(9, "Play.ico");
            this.imlMenu.Images.SetKeyName(10, "delete_256.ico");
            this.imlMenu.Images.SetKeyName(11, "delete_1_16_256.ico");
            this.imlMenu.Images.SetKeyName(12, "scan_hd_16_256.ico");
            this.imlMenu.Images.SetKeyName(13, "Scan_CD_16_256.ico");
            this.imlMenu.Images.SetKeyName(14, "Birthday.ico");
            this.imlMenu.Images.SetKeyName(15, "Key_16xp.ico");

            // LeftRebar1
            this.LeftRebar1.CommandManager = this.uiCommandManager1;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";

            // RightRebar1
            this.RightRebar1.CommandManager = this.uiCommandManager1;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";

            // TopRebar1
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.Menubar1,
            this.uiToolbar1});
            this.TopRebar1.CommandManager = this.uiCommandManager1;
            this.TopRebar1.Controls.Add(this.Menubar1);
            this.TopRebar1.Controls.Add(this.uiToolbar1);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";

            // uiPanelManager1
            this.uiPanelManager1.ContainerControl = this;
            this.uiPanelManager1.DefaultPanelSettings.CaptionDoubleClickAction = Janus.Windows.UI.Dock.CaptionDoubleClickAction.Maximize;

            this.uiPanel2.Id = new System.Guid("9dad8b39-4fb5-45e9-8efc-6b7b947c2bd4");
            this.uiPanel2.StaticGroup = true;
            // uiPanel2.Panels[0]
            this.uiPanelPlayer.Id = new System.Guid("25c55136-b88e-4b5f-95b6-786d817687c9");
            this.uiPanelPlayer.StaticGroup = true;
            // uiPanel2.Panels[0].Panels[0]
            this.uiPanelPlayerControl.Id = new System.Guid("ea94152d-e730-47f2-a905-f2a640bc6bad");
            this.uiPanelPlayer.Panels.Add(this.uiPanelPlayerControl);
            // uiPanel2.Panels[0].Panels[1]
            this.uiPanelEQ.Id = new System.Guid("dc8984a1-817d-4dbe-9bf7-1c104984b3c3");
            this.uiPanelPlayer.Panels.Add(this.uiPanelEQ);
            // uiPanel2.Panels[0].Panels[2]
            this.uiPanelPlaylist.Id = new System.Guid("2dbe8350-e57f-4c91-a7ed-2216bc574347");
            this.uiPanelPlayer.Panels.Add(this.uiPanelPlaylist);
            this.uiPanel2.Panels.Add(this.uiPanelPlayer);
            this.uiPanelManager1.Panels.Add(this.uiPanel2);

            this.uiPanel0.Id = new System.Guid("337b6f80-337f-4598-b984-798fe364fb61");
            this.uiPanel0.StaticGroup = true;
            // uiPanel0.Panels[0]
            this.uiPanel1.Id = new System.Guid("22a2de98-1f7d-408a-9a67-50d6f19f4fb3");
            this.uiPanel1.StaticGroup = true;
            // uiPanel0.Panels[0].Panels[0]
            this.uiPanelMain.Id = new System.Guid("f99d650c-f18c-48c6-bd53-1bfacccaf61c");
            this.uiPanel1.Panels.Add(this.uiPanelMain);
            // uiPanel0.Panels[0].Panels[1]
            this.uiPanelTitleInfo.Id = new System.Guid("f584d58d-93c8-4dd2-8f6c-92f04d735865");
            this.uiPanel1.Panels.Add(this.uiPanelTitleInfo);
            // uiPanel0.Panels[0].Panels[2]
            this.uiPanelWaveForm.Id = new System.Guid("9fd4fc77-46d9-4432-9db5-ed19d3ccb208");
            this.uiPanel1.Panels.Add(this.uiPanelWaveForm);
            this.uiPanel0.Panels.Add(this.uiPanel1);
            this.uiPanelManager1.Panels.Add(this.uiPanel0);

            // uiPanelManager1 panel info
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("337b6f80-337f-4598-b984-798fe364fb61"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(604, 645), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("22a2de98-1f7d-408a-9a67-50d6f19f4fb3"), new System.Guid("337b6f80-337f-4598-b984-798fe364fb61"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, 604, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("f99d650c-f18c-48c6-bd53-1bfacccaf61c"), new System.Guid("22a2de98-1f7d-408a-9a67-50d6f19f4fb3"), 353, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("f584d58d-93c8-4dd2-8f6c-92f04d735865"), new System.Guid("22a2de98-1f7d-408a-9a67-50d6f19f4fb3"), 204, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("9fd4fc77-46d9-4432-9db5-ed19d3ccb208"), new System.Guid("22a2de98-1f7d-408a-9a67-50d6f19f4fb3"), 80, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("9dad8b39-4fb5-45e9-8efc-6b7b947c2bd4"), Janus.Windows.UI.Dock.PanelGroupStyle.VerticalTiles, Janus.Windows.UI.Dock.PanelDockStyle.Right, true, new System.Drawing.Size(258, 645), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("25c55136-b88e-4b5f-95b6-786d817687c9"), new System.Guid("9dad8b39-4fb5-45e9-8efc-6b7b947c2bd4"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, -1, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("ea94152d-e730-47f2-a905-f2a640bc6bad"), new System.Guid("25c55136-b88e-4b5f-95b6-786d817687c9"), 215, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("dc8984a1-817d-4dbe-9bf7-1c104984b3c3"), new System.Guid("25c55136-b88e-4b5f-95b6-786d817687c9"), 210, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("2dbe8350-e57f-4c91-a7ed-2216bc574347"), new System.Guid("25c55136-b88e-4b5f-95b6-786d817687c9"), 189, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("337b6f80-337f-4598-b984-798fe364fb61"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("f99d650c-f18c-48c6-bd53-1bfacccaf61c"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("25c55136-b88e-4b5f-95b6-786d817687c9"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("ea94152d-e730-47f2-a905-f2a640bc6bad"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("2dbe8350-e57f-4c91-a7ed-2216bc574347"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("c20789e4-8ab8-4013-95c3-29c925f4436c"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("22a2de98-1f7d-408a-9a67-50d6f19f4fb3"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("9fd4fc77-46d9-4432-9db5-ed19d3ccb208"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("9dad8b39-4fb5-45e9-8efc-6b7b947c2bd4"), Janus.Windows.UI.Dock.PanelGroupStyle.VerticalTiles, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("dc8984a1-817d-4dbe-9bf7-1c104984b3c3"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("f584d58d-93c8-4dd2-8f6c-92f04d735865"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();

            // uiPanel2
            resources.ApplyResources(this.uiPanel2, "uiPanel2");
            this.uiPanel2.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.True;
            this.uiPanel2.AutoHideTabDisplay = Janus.Windows.UI.Dock.TabDisplayMode.Text;
            this.uiPanel2.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel2.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.VerticalTiles;
            this.uiPanel2.Name = "uiPanel2";
            this.uiPanel2.SelectedPanel = this.uiPanelPlayer;

            // uiPanelPlayer
            resources.ApplyResources(this.uiPanelPlayer, "uiPanelPlayer");
            this.uiPanelPlayer.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelPlayer.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelPlayer.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
            this.uiPanelPlayer.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.True;
            this.uiPanelPlayer.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.True;
            this.uiPanelPlayer.Name = "uiPanelPlayer";

            // uiPanelPlayerControl
            this.uiPanelPlayerControl.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
            this.uiPanelPlayerControl.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelPlayerControl.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Image;
            this.uiPanelPlayerControl.InnerContainer = this.uiPanel3Container;
            resources.ApplyResources(this.uiPanelPlayerControl, "uiPanelPlayerControl");
            this.uiPanelPlayerControl.Name = "uiPanelPlayerControl";

            this.uiPanel3Container.Controls.Add(this.playerControl1);
            resources.ApplyResources(this.uiPanel3Container, "uiPanel3Container");
            this.uiPanel3Container.Name = "uiPanel3Container";

            // playerControl1
            this.playerControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.playerControl1, "playerControl1");
            this.playerControl1.Name = "playerControl1";
            this.playerControl1.RepeatMode = PlayerControl.RepeatModes.none;
            this.playerControl1.Volume = 80;

            // uiPanelEQ
            this.uiPanelEQ.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelEQ.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelEQ.ContainerCaption = true;
            this.uiPanelEQ.ContainerCaptionControl = this.uiPanelEQCaptionContainer;
            this.uiPanelEQ.InnerContainer = this.uiPanelEQContainer;
            this.uiPanelEQ.InnerContainerFormatStyle.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.uiPanelEQ, "uiPanelEQ");
            this.uiPanelEQ.Name = "uiPanelEQ";

            resources.ApplyResources(this.uiPanelEQCaptionContainer, "uiPanelEQCaptionContainer");
            this.uiPanelEQCaptionContainer.Name = "uiPanelEQCaptionContainer";
            this.uiPanelEQCaptionContainer.Panel = this.uiPanelEQ;
            this.uiPanelEQCaptionContainer.Click += new System.EventHandler(this.uiPanelEQCaptionContainer_Click);

            this.uiPanelEQContainer.Controls.Add(this.equalizerControl1);
            resources.ApplyResources(this.uiPanelEQContainer, "uiPanelEQContainer");
            this.uiPanelEQContainer.Name = "uiPanelEQContainer";

            // equalizerControl1
            this.equalizerControl1.BackColor = System.Drawing.Color.Transparent;
            this.equalizerControl1.Balance = 0;
            resources.ApplyResources(this.equalizerControl1, "equalizerControl1");
            this.equalizerControl1.Name = "equalizerControl1";

            // uiPanelPlaylist
            this.uiPanelPlaylist.InnerContainer = this.uiPanel4Container;
            resources.ApplyResources(this.uiPanelPlaylist, "uiPanelPlaylist");
            this.uiPanelPlaylist.Name = "uiPanelPlaylist";

            this.uiPanel4Container.Controls.Add(this.playlistControl1);
            resources.ApplyResources(this.uiPanel4Container, "uiPanel4Container");
            this.uiPanel4Container.Name = "uiPanel4Container";

            // playlistControl1
            resources.ApplyResources(this.playlistControl1, "playlistControl1");
            this.playlistControl1.Name = "playlistControl1";

            // uiPanel0
            this.uiPanel0.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel0.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.Tab;
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.Name = "uiPanel0";

            // uiPanel1
            this.uiPanel1.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.uiPanel1, "uiPanel1");
            this.uiPanel1.Name = "uiPanel1";

            // uiPanelMain
            this.uiPanelMain.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelMain.InnerContainer = this.uiPanelMainContainer;
            resources.ApplyResources(this.uiPanelMain, "uiPanelMain");
            this.uiPanelMain.Name = "uiPanelMain";

            this.uiPanelMainContainer.Controls.Add(this.uiTabMain);
            resources.ApplyResources(this.uiPanelMainContainer, "uiPanelMainContainer");
            this.uiPanelMainContainer.Name = "uiPanelMainContainer";

            // uiTabMain
            resources.ApplyResources(this.uiTabMain, "uiTabMain");
            this.uiTabMain.Name = "uiTabMain";
            this.uiTabMain.PageBorder = Janus.Windows.UI.Tab.PageBorder.Custom;
            this.uiTabMain.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.Grid,
            this.AlbumArt});

            this.Grid.Controls.Add(this.GRD);
            resources.ApplyResources(this.Grid, "Grid");
            this.Grid.Name = "Grid";
            this.Grid.TabStop = true;

            // GRD
            this.GRD.AllowAddNew = true;
            this.GRD.AllowCopy = true;
            this.GRD.AllowDelete = true;
            this.GRD.AllowEdit = true;
            this.GRD.AllowExport = true;
            this.GRD.AllowPrint = true;
            this.GRD.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.GRD, "GRD");
            this.GRD.IniFilename = null;
            this.GRD.MaxRecords = 0;
            this.GRD.MaxRecordsVisible = false;
            this.GRD.Name = "GRD";
            this.GRD.ODBCConn = null;
            this.GRD.OLEDBConn = null;
            this.GRD.SelectionToolbarVisible = false;
            this.GRD.SQLConn = null;
            this.GRD.Title = "";
            this.GRD.Title2 = "";
            this.GRD.Title3 = "";
            this.GRD.TitleVisible = false;
            this.GRD.ProgressChange += new KS.GridMain.KSGridMain.ProgressChangeEventHandler(this.GRD_ProgressChange);
            this.GRD.StatusChange += new KS.GridMain.KSGridMain.StatusChangeEventHandler(this.ShowStatus);
            this.GRD.SelectClicked += new KS.GridMain.KSGridMain.SelectClickedEventHandler(this.GRD_SelectClicked);
            this.GRD.SelectExtendedClicked += new KS.GridMain.KSGridMain.SelectExtendedClickedEventHandler(this.GRD_SelectExtendedClicked);
            this.GRD.SelectAllClicked += new KS.GridMain.KSGridMain.SelectAllClickedEventHandler(this.GRD_SelectAllClicked);
            this.GRD.CancelDelete += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.GRD_CancelDelete);
            this.GRD.EditRecord += new KS.GridMain.KSGridMain.EditRecordEventHandler(this.GRD_EditRecord);
            this.GRD.BeforeDelete += new System.EventHandler<System.ComponentModel.CancelEventArgs>(this.GRD_BeforeDelete);
            this.GRD.RowChange += new KS.GridMain.KSGridMain.RowChangeEventHandler(this.GRD_RowChange);

            this.AlbumArt.Controls.Add(this.picAlbumArt);
            resources.ApplyResources(this.AlbumArt, "AlbumArt");
            this.AlbumArt.Name = "AlbumArt";
            this.AlbumArt.TabStop = true;

            // picAlbumArt
            this.picAlbumArt.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.picAlbumArt, "picAlbumArt");
            this.picAlbumArt.Name = "picAlbumArt";
            this.picAlbumArt.TabStop = false;

            // uiPanelTitleInfo
            this.uiPanelTitleInfo.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelTitleInfo.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelTitleInfo.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Empty;
            this.uiPanelTitleInfo.InnerContainer = this.uiPanelTitleInfoContainer;
            this.uiPanelTitleInfo.InnerContainerFormatStyle.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.uiPanelTitleInfo, "uiPanelTitleInfo");
            this.uiPanelTitleInfo.Name = "uiPanelTitleInfo";

            this.uiPanelTitleInfoContainer.Controls.Add(this.display1);
            resources.ApplyResources(this.uiPanelTitleInfoContainer, "uiPanelTitleInfoContainer");
            this.uiPanelTitleInfoContainer.Name = "uiPanelTitleInfoContainer";

            // display1
            this.display1.AutoHeight = false;
            this.display1.AutoZero = true;
            this.display1.AxisHorizontal = 0;
            this.display1.AxisVertical = 0;
            this.display1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.display1, "display1");
            this.display1.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.display1.CharSpace = 2;
            this.display1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(216)))), ((int)(((byte)(244)))));
            this.display1.LangRightToLeft = false;
            this.display1.LedAspect = Display.Effect.Antialias;
            this.display1.LedColorOff = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(126)))), ((int)(((byte)(186)))));
            this.display1.LedContrast = 49;
            this.display1.LedMirror = false;
            this.display1.LedRun_FromTo = Display.LR.RightToLeft;
            this.display1.LedSameColorOff = false;
            this.display1.LedSeparate = true;
            this.display1.LedShape = Display.LedForm.Rectangle;
            this.display1.LedSize = new System.Drawing.Size(3, 3);
            this.display1.LedSpeed = 50F;
            this.display1.LedStep = 1;
            this.display1.Name = "display1";
            this.display1.Orientation = Display.Oriented.Horizontal;
            this.display1.Runner = true;
            this.display1.TextDelay = 10;
            this.display1.TextStay = 1000;
            this.display1.VisibleOnStart = true;

            // uiPanelWaveForm
            this.uiPanelWaveForm.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelWaveForm.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelWaveForm.InnerContainer = this.uiPanelWaveFormContainer;
            resources.ApplyResources(this.uiPanelWaveForm, "uiPanelWaveForm");
            this.uiPanelWaveForm.Name = "uiPanelWaveForm";

            this.uiPanelWaveFormContainer.Controls.Add(this.ucWaveForm1);
            resources.ApplyResources(this.uiPanelWaveFormContainer, "uiPanelWaveFormContainer");
            this.uiPanelWaveFormContainer.Name = "uiPanelWaveFormContainer";

            // ucWaveForm1
            this.ucWaveForm1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.ucWaveForm1, "ucWaveForm1");
            this.ucWaveForm1.Name = "ucWaveForm1";

            // timer_load
            this.timer_load.Interval = 250;
            this.timer_load.Tick += new System.EventHandler(this.timer_load_Tick);

            // imlFileIcons
            this.imlFileIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFileIcons.ImageStream")));
            this.imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlFileIcons.Images.SetKeyName(0, "disc.ico");
            this.imlFileIcons.Images.SetKeyName(1, "cd.ico");
            this.imlFileIcons.Images.SetKeyName(2, "nodisc.ico");
            this.imlFileIcons.Images.SetKeyName(3, "nocd.ico");

            // timer_AlbumArtFullScreen
            this.timer_AlbumArtFullScreen.Interval = 1000;
            this.timer_AlbumArtFullScreen.Tick += new System.EventHandler(this.timer_AlbumArtFullScreen_Tick);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uiPanel0);
            this.Controls.Add(this.uiPanel2);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.StatusBar1);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Menubar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiToolbar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmGridMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).EndInit();
            this.uiPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelPlayer)).EndInit();
            this.uiPanelPlayer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelPlayerControl)).EndInit();
            this.uiPanelPlayerControl.ResumeLayout(false);
            this.uiPanel3Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelEQ)).EndInit();
            this.uiPanelEQ.ResumeLayout(false);
            this.uiPanelEQContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelPlaylist)).EndInit();
            this.uiPanelPlaylist.ResumeLayout(false);
            this.uiPanel4Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.uiPanel0.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).EndInit();
            this.uiPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelMain)).EndInit();
            this.uiPanelMain.ResumeLayout(false);
            this.uiPanelMainContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiTabMain)).EndInit();
            this.uiTabMain.ResumeLayout(false);
            this.Grid.ResumeLayout(false);
            this.AlbumArt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picAlbumArt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelTitleInfo)).EndInit();
            this.uiPanelTitleInfo.ResumeLayout(false);
            this.uiPanelTitleInfoContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelWaveForm)).EndInit();
            this.uiPanelWaveForm.ResumeLayout(false);
            this.uiPanelWaveFormContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
