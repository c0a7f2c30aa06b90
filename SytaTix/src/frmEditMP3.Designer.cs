using System.Windows.Forms;

namespace SytaTix
{
	partial class frmEditMP3
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel pnlShowID3;
		private Janus.Windows.EditControls.UIRadioButton radReadID3V2;
		private Janus.Windows.EditControls.UIRadioButton radReadID3V1;
		private System.Windows.Forms.Label lblReadID3;
		private Janus.Windows.EditControls.UICheckBox chkSaveID3V2;
		private Janus.Windows.EditControls.UICheckBox chkSaveID3V1;
		private System.Windows.Forms.Label lblSaveID3;
		private Janus.Windows.EditControls.UIGroupBox grpID3V12;
		private Janus.Windows.EditControls.UIGroupBox grpID3V2;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblOrgArtist;
		private System.Windows.Forms.Label lblOpus;
		private System.Windows.Forms.Label lblOrchestra;
		private System.Windows.Forms.Label lblConductor;
		private System.Windows.Forms.Label lblComposer;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.Label lblYear;
		private System.Windows.Forms.Label lblGenre;
		private System.Windows.Forms.Label lblTrack;
		private System.Windows.Forms.Label lblAlbum;
		private System.Windows.Forms.Label lblArtist;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblEncodedBy;
		private System.Windows.Forms.Label lblURL;
		private Janus.Windows.GridEX.EditControls.EditBox txtEncodedBy;
		private Janus.Windows.GridEX.EditControls.EditBox txtURL;
		private Janus.Windows.GridEX.EditControls.EditBox txtCopyright;
		private Janus.Windows.GridEX.EditControls.EditBox txtOrgArtist;
		private Janus.Windows.GridEX.EditControls.EditBox txtOpus;
		private Janus.Windows.GridEX.EditControls.EditBox txtOrchestra;
		private Janus.Windows.GridEX.EditControls.EditBox txtConductor;
		private Janus.Windows.GridEX.EditControls.EditBox txtComposer;
		private Janus.Windows.GridEX.EditControls.EditBox txtComment;
		private Janus.Windows.EditControls.UIComboBox cboGenre;
		private Janus.Windows.GridEX.EditControls.EditBox txtYear;
		private Janus.Windows.GridEX.EditControls.EditBox txtTrack;
		private Janus.Windows.GridEX.EditControls.EditBox txtAlbum;
		private Janus.Windows.GridEX.EditControls.EditBox txtArtist;
		private Janus.Windows.GridEX.EditControls.EditBox txtTitle;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
		private Janus.Windows.EditControls.UICheckBox chkEncodedBy;
		private Janus.Windows.EditControls.UICheckBox chkURL;
		private Janus.Windows.EditControls.UICheckBox chkCopyright;
		private Janus.Windows.EditControls.UICheckBox chkOrgArtist;
		private Janus.Windows.EditControls.UICheckBox chkOpus;
		private Janus.Windows.EditControls.UICheckBox chkOrchestra;
		private Janus.Windows.EditControls.UICheckBox chkConductor;
		private Janus.Windows.EditControls.UICheckBox chkComposer;
		private Janus.Windows.EditControls.UICheckBox chkComment;
		private Janus.Windows.EditControls.UICheckBox chkYear;
		private Janus.Windows.EditControls.UICheckBox chkGenre;
		private Janus.Windows.EditControls.UICheckBox chkTrack;
		private Janus.Windows.EditControls.UICheckBox chkAlbum;
		private Janus.Windows.EditControls.UICheckBox chkArtist;
		private Janus.Windows.EditControls.UICheckBox chkTitle;
		private Janus.Windows.EditControls.UIProgressBar ProgressBar1;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditMP3));
            this.pnlShowID3 = new System.Windows.Forms.Panel();
            this.radReadID3V2 = new Janus.Windows.EditControls.UIRadioButton();
            this.radReadID3V1 = new Janus.Windows.EditControls.UIRadioButton();
            this.lblReadID3 = new System.Windows.Forms.Label();
            this.chkSaveID3V2 = new Janus.Windows.EditControls.UICheckBox();
            this.chkSaveID3V1 = new Janus.Windows.EditControls.UICheckBox();
            this.lblSaveID3 = new System.Windows.Forms.Label();
            this.grpID3V12 = new Janus.Windows.EditControls.UIGroupBox();
            this.txtComment = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cboGenre = new Janus.Windows.EditControls.UIComboBox();
            this.txtYear = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtTrack = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtAlbum = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtArtist = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.lblYear = new System.Windows.Forms.Label();
            this.lblGenre = new System.Windows.Forms.Label();
            this.lblTrack = new System.Windows.Forms.Label();
            this.lblAlbum = new System.Windows.Forms.Label();
            this.lblArtist = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.chkComment = new Janus.Windows.EditControls.UICheckBox();
            this.chkYear = new Janus.Windows.EditControls.UICheckBox();
            this.chkGenre = new Janus.Windows.EditControls.UICheckBox();
            this.chkTrack = new Janus.Windows.EditControls.UICheckBox();
            this.chkAlbum = new Janus.Windows.EditControls.UICheckBox();
            this.chkArtist = new Janus.Windows.EditControls.UICheckBox();
            this.chkTitle = new Janus.Windows.EditControls.UICheckBox();
            this.grpID3V2 = new Janus.Windows.EditControls.UIGroupBox();
            this.txtEncodedBy = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtURL = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtCopyright = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtOrgArtist = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtOpus = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtOrchestra = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtConductor = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtComposer = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblEncodedBy = new System.Windows.Forms.Label();
            this.lblURL = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblOrgArtist = new System.Windows.Forms.Label();
            this.lblOpus = new System.Windows.Forms.Label();
            this.lblOrchestra = new System.Windows.Forms.Label();
            this.lblConductor = new System.Windows.Forms.Label();
            this.lblComposer = new System.Windows.Forms.Label();
            this.chkEncodedBy = new Janus.Windows.EditControls.UICheckBox();
            this.chkURL = new Janus.Windows.EditControls.UICheckBox();
            this.chkCopyright = new Janus.Windows.EditControls.UICheckBox();
            this.chkOrgArtist = new Janus.Windows.EditControls.UICheckBox();
            this.chkOpus = new Janus.Windows.EditControls.UICheckBox();
            this.chkOrchestra = new Janus.Windows.EditControls.UICheckBox();
            this.chkConductor = new Janus.Windows.EditControls.UICheckBox();
            this.chkComposer = new Janus.Windows.EditControls.UICheckBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.ProgressBar1 = new Janus.Windows.EditControls.UIProgressBar();
            this.PanelMainContainer.SuspendLayout();
            this.PanelBottomContainer.SuspendLayout();
            this.PanelTopContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.uiPanel0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelTop)).BeginInit();
            this.PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelMain)).BeginInit();
            this.PanelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelBottom)).BeginInit();
            this.PanelBottom.SuspendLayout();
            this.pnlShowID3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpID3V12)).BeginInit();
            this.grpID3V12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpID3V2)).BeginInit();
            this.grpID3V2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelMainContainer
            // 
            this.PanelMainContainer.Controls.Add(this.uiGroupBox3);
            this.PanelMainContainer.Controls.Add(this.grpID3V2);
            this.PanelMainContainer.Controls.Add(this.grpID3V12);
            this.PanelMainContainer.Controls.Add(this.pnlShowID3);
            resources.ApplyResources(this.PanelMainContainer, "PanelMainContainer");
            // 
            // PanelBottomContainer
            // 
            this.PanelBottomContainer.Controls.Add(this.ProgressBar1);
            this.PanelBottomContainer.Controls.Add(this.chkSaveID3V2);
            this.PanelBottomContainer.Controls.Add(this.chkSaveID3V1);
            this.PanelBottomContainer.Controls.Add(this.lblSaveID3);
            resources.ApplyResources(this.PanelBottomContainer, "PanelBottomContainer");
            this.PanelBottomContainer.Controls.SetChildIndex(this.cmdOK, 0);
            this.PanelBottomContainer.Controls.SetChildIndex(this.cmdCancel, 0);
            this.PanelBottomContainer.Controls.SetChildIndex(this.lblSaveID3, 0);
            this.PanelBottomContainer.Controls.SetChildIndex(this.chkSaveID3V1, 0);
            this.PanelBottomContainer.Controls.SetChildIndex(this.chkSaveID3V2, 0);
            this.PanelBottomContainer.Controls.SetChildIndex(this.ProgressBar1, 0);
            // 
            // PanelTopContainer
            // 
            resources.ApplyResources(this.PanelTopContainer, "PanelTopContainer");
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            // 
            // cmdAutoFill
            // 
            resources.ApplyResources(this.cmdAutoFill, "cmdAutoFill");
            this.cmdAutoFill.Click += new System.EventHandler(this.cmdAutoFill_Click);
            // 
            // txtPath
            // 
            resources.ApplyResources(this.txtPath, "txtPath");
            // 
            // uiPanelManager1
            // 
            this.uiPanelManager1.DefaultPanelSettings.CaptionVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CaptionVisible")));
            this.uiPanelManager1.DefaultPanelSettings.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
            this.uiPanelManager1.DefaultPanelSettings.MinimumSize = ((System.Drawing.Size)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.MinimumSize")));
            this.uiPanelManager1.Panels.Add(this.uiPanel0);
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), Janus.Windows.UI.Dock.PanelGroupStyle.Default, Janus.Windows.UI.Dock.PanelDockStyle.Bottom, true, new System.Drawing.Size(571, 452), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 40, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("32df7889-df00-427c-a953-6a75741c7da1"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 319, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 40, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), Janus.Windows.UI.Dock.PanelGroupStyle.Default, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("32df7889-df00-427c-a953-6a75741c7da1"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("e07d9ead-50cc-44c4-896a-8f8b0a9d27de"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();
            // 
            // uiPanel0
            // 
            this.uiPanel0.Id = new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e");
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.StaticGroup = true;
            this.uiPanel0.Panels.Add(this.PanelTop);
            this.uiPanel0.Panels.Add(this.PanelMain);
            this.uiPanel0.Panels.Add(this.PanelBottom);
            // 
            // PanelTop
            // 
            this.PanelTop.Id = new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389");
            resources.ApplyResources(this.PanelTop, "PanelTop");
            // 
            // PanelMain
            // 
            this.PanelMain.Id = new System.Guid("32df7889-df00-427c-a953-6a75741c7da1");
            resources.ApplyResources(this.PanelMain, "PanelMain");
            // 
            // PanelBottom
            // 
            this.PanelBottom.Id = new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573");
            resources.ApplyResources(this.PanelBottom, "PanelBottom");
            // 
            // pnlShowID3
            // 
            this.pnlShowID3.BackColor = System.Drawing.Color.Transparent;
            this.pnlShowID3.Controls.Add(this.radReadID3V2);
            this.pnlShowID3.Controls.Add(this.radReadID3V1);
            this.pnlShowID3.Controls.Add(this.lblReadID3);
            resources.ApplyResources(this.pnlShowID3, "pnlShowID3");
            this.pnlShowID3.Name = "pnlShowID3";
            // 
            // radReadID3V2
            // 
            this.radReadID3V2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.radReadID3V2, "radReadID3V2");
            this.radReadID3V2.Name = "radReadID3V2";
            this.radReadID3V2.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.radReadID3V2.Click += new System.EventHandler(this.radReadID3V2_Click);
            // 
            // radReadID3V1
            // 
            this.radReadID3V1.BackColor = System.Drawing.Color.Transparent;
            this.radReadID3V1.Checked = true;
            resources.ApplyResources(this.radReadID3V1, "radReadID3V1");
            this.radReadID3V1.Name = "radReadID3V1";
            this.radReadID3V1.TabStop = true;
            this.radReadID3V1.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.radReadID3V1.Click += new System.EventHandler(this.radReadID3V1_Click);
            // 
            // lblReadID3
            // 
            resources.ApplyResources(this.lblReadID3, "lblReadID3");
            this.lblReadID3.BackColor = System.Drawing.Color.Transparent;
            this.lblReadID3.Name = "lblReadID3";
            // 
            // chkSaveID3V2
            // 
            this.chkSaveID3V2.BackColor = System.Drawing.Color.Transparent;
            this.chkSaveID3V2.Checked = true;
            this.chkSaveID3V2.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkSaveID3V2, "chkSaveID3V2");
            this.chkSaveID3V2.Name = "chkSaveID3V2";
            this.chkSaveID3V2.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkSaveID3V2.Click += new System.EventHandler(this.chkSaveID3V2_Click);
            // 
            // chkSaveID3V1
            // 
            this.chkSaveID3V1.BackColor = System.Drawing.Color.Transparent;
            this.chkSaveID3V1.Checked = true;
            this.chkSaveID3V1.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkSaveID3V1, "chkSaveID3V1");
            this.chkSaveID3V1.Name = "chkSaveID3V1";
            this.chkSaveID3V1.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkSaveID3V1.Click += new System.EventHandler(this.chkSaveID3V1_Click);
            // 
            // lblSaveID3
            // 
            resources.ApplyResources(this.lblSaveID3, "lblSaveID3");
            this.lblSaveID3.BackColor = System.Drawing.Color.Transparent;
            this.lblSaveID3.Name = "lblSaveID3";
            // 
            // grpID3V12
            // 
            resources.ApplyResources(this.grpID3V12, "grpID3V12");
            this.grpID3V12.BackColor = System.Drawing.Color.Transparent;
            this.grpID3V12.Controls.Add(this.txtComment);
            this.grpID3V12.Controls.Add(this.cboGenre);
            this.grpID3V12.Controls.Add(this.txtYear);
            this.grpID3V12.Controls.Add(this.txtTrack);
            this.grpID3V12.Controls.Add(this.txtAlbum);
            this.grpID3V12.Controls.Add(this.txtArtist);
            this.grpID3V12.Controls.Add(this.txtTitle);
            this.grpID3V12.Controls.Add(this.lblComment);
            this.grpID3V12.Controls.Add(this.lblYear);
            this.grpID3V12.Controls.Add(this.lblGenre);
            this.grpID3V12.Controls.Add(this.lblTrack);
            this.grpID3V12.Controls.Add(this.lblAlbum);
            this.grpID3V12.Controls.Add(this.lblArtist);
            this.grpID3V12.Controls.Add(this.lblTitle);
            this.grpID3V12.Controls.Add(this.chkComment);
            this.grpID3V12.Controls.Add(this.chkYear);
            this.grpID3V12.Controls.Add(this.chkGenre);
            this.grpID3V12.Controls.Add(this.chkTrack);
            this.grpID3V12.Controls.Add(this.chkAlbum);
            this.grpID3V12.Controls.Add(this.chkArtist);
            this.grpID3V12.Controls.Add(this.chkTitle);
            this.grpID3V12.Name = "grpID3V12";
            this.grpID3V12.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // txtComment
            // 
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtComment.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // cboGenre
            // 
            resources.ApplyResources(this.cboGenre, "cboGenre");
            this.cboGenre.Name = "cboGenre";
            this.cboGenre.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.cboGenre.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtYear
            // 
            resources.ApplyResources(this.txtYear, "txtYear");
            this.txtYear.Name = "txtYear";
            this.txtYear.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtYear.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtTrack
            // 
            resources.ApplyResources(this.txtTrack, "txtTrack");
            this.txtTrack.Name = "txtTrack";
            this.txtTrack.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtTrack.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtAlbum
            // 
            resources.ApplyResources(this.txtAlbum, "txtAlbum");
            this.txtAlbum.Name = "txtAlbum";
            this.txtAlbum.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtAlbum.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtArtist
            // 
            resources.ApplyResources(this.txtArtist, "txtArtist");
            this.txtArtist.Name = "txtArtist";
            this.txtArtist.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtArtist.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtTitle
            // 
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtTitle.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // lblComment
            // 
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Name = "lblComment";
            // 
            // lblYear
            // 
            resources.ApplyResources(this.lblYear, "lblYear");
            this.lblYear.Name = "lblYear";
            // 
            // lblGenre
            // 
            resources.ApplyResources(this.lblGenre, "lblGenre");
            this.lblGenre.Name = "lblGenre";
            // 
            // lblTrack
            // 
            resources.ApplyResources(this.lblTrack, "lblTrack");
            this.lblTrack.Name = "lblTrack";
            // 
            // lblAlbum
            // 
            resources.ApplyResources(this.lblAlbum, "lblAlbum");
            this.lblAlbum.Name = "lblAlbum";
            // 
            // lblArtist
            // 
            resources.ApplyResources(this.lblArtist, "lblArtist");
            this.lblArtist.Name = "lblArtist";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // chkComment
            // 
            resources.ApplyResources(this.chkComment, "chkComment");
            this.chkComment.Name = "chkComment";
            this.chkComment.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkComment.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkComment.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkYear
            // 
            resources.ApplyResources(this.chkYear, "chkYear");
            this.chkYear.Name = "chkYear";
            this.chkYear.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkYear.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkYear.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkGenre
            // 
            resources.ApplyResources(this.chkGenre, "chkGenre");
            this.chkGenre.Name = "chkGenre";
            this.chkGenre.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkGenre.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkGenre.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkTrack
            // 
            resources.ApplyResources(this.chkTrack, "chkTrack");
            this.chkTrack.Name = "chkTrack";
            this.chkTrack.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkTrack.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkTrack.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkAlbum
            // 
            resources.ApplyResources(this.chkAlbum, "chkAlbum");
            this.chkAlbum.Name = "chkAlbum";
            this.chkAlbum.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkAlbum.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkAlbum.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkArtist
            // 
            resources.ApplyResources(this.chkArtist, "chkArtist");
            this.chkArtist.Name = "chkArtist";
            this.chkArtist.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkArtist.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkArtist.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkTitle
            // 
            resources.ApplyResources(this.chkTitle, "chkTitle");
            this.chkTitle.Name = "chkTitle";
            this.chkTitle.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkTitle.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkTitle.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // grpID3V2
            // 
            resources.ApplyResources(this.grpID3V2, "grpID3V2");
            this.grpID3V2.BackColor = System.Drawing.Color.Transparent;
            this.grpID3V2.Controls.Add(this.txtEncodedBy);
            this.grpID3V2.Controls.Add(this.txtURL);
            this.grpID3V2.Controls.Add(this.txtCopyright);
            this.grpID3V2.Controls.Add(this.txtOrgArtist);
            this.grpID3V2.Controls.Add(this.txtOpus);
            this.grpID3V2.Controls.Add(this.txtOrchestra);
            this.grpID3V2.Controls.Add(this.txtConductor);
            this.grpID3V2.Controls.Add(this.txtComposer);
            this.grpID3V2.Controls.Add(this.lblEncodedBy);
            this.grpID3V2.Controls.Add(this.lblURL);
            this.grpID3V2.Controls.Add(this.lblCopyright);
            this.grpID3V2.Controls.Add(this.lblOrgArtist);
            this.grpID3V2.Controls.Add(this.lblOpus);
            this.grpID3V2.Controls.Add(this.lblOrchestra);
            this.grpID3V2.Controls.Add(this.lblConductor);
            this.grpID3V2.Controls.Add(this.lblComposer);
            this.grpID3V2.Controls.Add(this.chkEncodedBy);
            this.grpID3V2.Controls.Add(this.chkURL);
            this.grpID3V2.Controls.Add(this.chkCopyright);
            this.grpID3V2.Controls.Add(this.chkOrgArtist);
            this.grpID3V2.Controls.Add(this.chkOpus);
            this.grpID3V2.Controls.Add(this.chkOrchestra);
            this.grpID3V2.Controls.Add(this.chkConductor);
            this.grpID3V2.Controls.Add(this.chkComposer);
            this.grpID3V2.Name = "grpID3V2";
            this.grpID3V2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // txtEncodedBy
            // 
            resources.ApplyResources(this.txtEncodedBy, "txtEncodedBy");
            this.txtEncodedBy.Name = "txtEncodedBy";
            this.txtEncodedBy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtEncodedBy.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtURL
            // 
            this.txtURL.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            this.txtURL.ButtonText = "Go";
            resources.ApplyResources(this.txtURL, "txtURL");
            this.txtURL.Name = "txtURL";
            this.txtURL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtURL.ButtonClick += new System.EventHandler(this.txtURL_ButtonClick);
            this.txtURL.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtCopyright
            // 
            resources.ApplyResources(this.txtCopyright, "txtCopyright");
            this.txtCopyright.Name = "txtCopyright";
            this.txtCopyright.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtCopyright.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtOrgArtist
            // 
            resources.ApplyResources(this.txtOrgArtist, "txtOrgArtist");
            this.txtOrgArtist.Name = "txtOrgArtist";
            this.txtOrgArtist.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtOrgArtist.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtOpus
            // 
            resources.ApplyResources(this.txtOpus, "txtOpus");
            this.txtOpus.Name = "txtOpus";
            this.txtOpus.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtOpus.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtOrchestra
            // 
            resources.ApplyResources(this.txtOrchestra, "txtOrchestra");
            this.txtOrchestra.Name = "txtOrchestra";
            this.txtOrchestra.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtOrchestra.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtConductor
            // 
            resources.ApplyResources(this.txtConductor, "txtConductor");
            this.txtConductor.Name = "txtConductor";
            this.txtConductor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtConductor.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtComposer
            // 
            resources.ApplyResources(this.txtComposer, "txtComposer");
            this.txtComposer.Name = "txtComposer";
            this.txtComposer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtComposer.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // lblEncodedBy
            // 
            resources.ApplyResources(this.lblEncodedBy, "lblEncodedBy");
            this.lblEncodedBy.Name = "lblEncodedBy";
            // 
            // lblURL
            // 
            resources.ApplyResources(this.lblURL, "lblURL");
            this.lblURL.Name = "lblURL";
            // 
            // lblCopyright
            // 
            resources.ApplyResources(this.lblCopyright, "lblCopyright");
            this.lblCopyright.Name = "lblCopyright";
            // 
            // lblOrgArtist
            // 
            resources.ApplyResources(this.lblOrgArtist, "lblOrgArtist");
            this.lblOrgArtist.Name = "lblOrgArtist";
            // 
            // lblOpus
            // 
            resources.ApplyResources(this.lblOpus, "lblOpus");
            this.lblOpus.Name = "lblOpus";
            // 
            // lblOrchestra
            // 
            resources.ApplyResources(this.lblOrchestra, "lblOrchestra");
            this.lblOrchestra.Name = "lblOrchestra";
            // 
            // lblConductor
            // 
            resources.ApplyResources(this.lblConductor, "lblConductor");
            this.lblConductor.Name = "lblConductor";
            // 
            // lblComposer
            // 
            resources.ApplyResources(this.lblComposer, "lblComposer");
            this.lblComposer.Name = "lblComposer";
            // 
            // chkEncodedBy
            // 
            resources.ApplyResources(this.chkEncodedBy, "chkEncodedBy");
            this.chkEncodedBy.Name = "chkEncodedBy";
            this.chkEncodedBy.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkEncodedBy.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkEncodedBy.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkURL
            // 
            resources.ApplyResources(this.chkURL, "chkURL");
            this.chkURL.Name = "chkURL";
            this.chkURL.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkURL.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkURL.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkCopyright
            // 
            resources.ApplyResources(this.chkCopyright, "chkCopyright");
            this.chkCopyright.Name = "chkCopyright";
            this.chkCopyright.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkCopyright.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkCopyright.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkOrgArtist
            // 
            resources.ApplyResources(this.chkOrgArtist, "chkOrgArtist");
            this.chkOrgArtist.Name = "chkOrgArtist";
            this.chkOrgArtist.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkOrgArtist.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkOrgArtist.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkOpus
            // 
            resources.ApplyResources(this.chkOpus, "chkOpus");
            this.chkOpus.Name = "chkOpus";
            this.chkOpus.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkOpus.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkOpus.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkOrchestra
            // 
            resources.ApplyResources(this.chkOrchestra, "chkOrchestra");
            this.chkOrchestra.Name = "chkOrchestra";
            this.chkOrchestra.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkOrchestra.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkOrchestra.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkConductor
            // 
            resources.ApplyResources(this.chkConductor, "chkConductor");
            this.chkConductor.Name = "chkConductor";
            this.chkConductor.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkConductor.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkConductor.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkComposer
            // 
            resources.ApplyResources(this.chkComposer, "chkComposer");
            this.chkComposer.Name = "chkComposer";
            this.chkComposer.VisualStyle = Janus.Windows.UI.VisualStyle.XP;
            this.chkComposer.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkComposer.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox3.FrameStyle = Janus.Windows.EditControls.FrameStyle.Bottom;
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // ProgressBar1
            // 
            resources.ApplyResources(this.ProgressBar1, "ProgressBar1");
            this.ProgressBar1.Name = "ProgressBar1";
            // 
            // frmEditMP3
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "frmEditMP3";
            this.Activated += new System.EventHandler(this.frmEditMP3_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditMP3_FormClosing);
            this.Load += new System.EventHandler(this.frmEditMP3_Load);
            this.Controls.SetChildIndex(this.uiPanel0, 0);
            this.PanelMainContainer.ResumeLayout(false);
            this.PanelBottomContainer.ResumeLayout(false);
            this.PanelBottomContainer.PerformLayout();
            this.PanelTopContainer.ResumeLayout(false);
            this.PanelTopContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.uiPanel0.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelTop)).EndInit();
            this.PanelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelMain)).EndInit();
            this.PanelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelBottom)).EndInit();
            this.PanelBottom.ResumeLayout(false);
            this.pnlShowID3.ResumeLayout(false);
            this.pnlShowID3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpID3V12)).EndInit();
            this.grpID3V12.ResumeLayout(false);
            this.grpID3V12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpID3V2)).EndInit();
            this.grpID3V2.ResumeLayout(false);
            this.grpID3V2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
