using System;
using System.IO;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Dock;
using KS.VisualStyles;

namespace SytaTix
{
    /// <summary>
    /// The frame of the tag editors: the path on top, the editor's fields in the middle, OK and
    /// Cancel at the bottom. The tags are loaded when the window opens (it closes again when that
    /// fails); OK validates, saves and closes. The editors ask on other closes with unsaved changes.
    /// </summary>
    public class EditBase : VistaWindow
    {
        /// <summary>The files to edit; more than one is the multi-edit mode.</summary>
        public string[] pFilename = new string[0];

        /// <summary>Set when tags were written.</summary>
        public bool bChanged;

        /// <summary>Set when OK or Cancel closes the window, so no question is asked.</summary>
        protected bool bClosedByButton;

        private System.ComponentModel.IContainer baseComponents = new System.ComponentModel.Container();
        protected UIPanelManager uiPanelManager1;
        protected UIPanelGroup uiPanel0;
        protected UIPanel PanelTop;
        protected UIPanel PanelMain;
        protected UIPanel PanelBottom;
        protected UIPanelInnerContainer PanelTopContainer;
        protected UIPanelInnerContainer PanelMainContainer;
        protected UIPanelInnerContainer PanelBottomContainer;
        protected EditBox txtPath;
        protected UIButton cmdAutoFill;
        protected UIButton cmdOK;
        protected UIButton cmdCancel;
        private Label lblWarning;

        public EditBase()
        {
            InitializeBase();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                baseComponents.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeBase()
        {
            uiPanelManager1 = new UIPanelManager(baseComponents);
            uiPanel0 = new UIPanelGroup();
            PanelTop = new UIPanel();
            PanelMain = new UIPanel();
            PanelBottom = new UIPanel();
            PanelTopContainer = new UIPanelInnerContainer();
            PanelMainContainer = new UIPanelInnerContainer();
            PanelBottomContainer = new UIPanelInnerContainer();
            txtPath = new EditBox();
            cmdAutoFill = new UIButton();
            cmdOK = new UIButton();
            cmdCancel = new UIButton();
            lblWarning = new Label();
            SuspendLayout();
            txtPath.Location = new System.Drawing.Point(8, 10);
            txtPath.Name = "txtPath";
            txtPath.ReadOnly = true;
            txtPath.Size = new System.Drawing.Size(467, 20);
            txtPath.TabStop = false;
            cmdAutoFill.Location = new System.Drawing.Point(483, 8);
            cmdAutoFill.Name = "cmdAutoFill";
            cmdAutoFill.Size = new System.Drawing.Size(80, 24);
            cmdAutoFill.Text = "Auto &fill";
            cmdAutoFill.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            cmdOK.Location = new System.Drawing.Point(395, 8);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(80, 24);
            cmdOK.Text = "OK";
            cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            cmdOK.Click += new EventHandler(cmdOK_Click);
            cmdCancel.Location = new System.Drawing.Point(483, 8);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(80, 24);
            cmdCancel.Text = "Cancel";
            cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            lblWarning.AutoEllipsis = true;
            lblWarning.ForeColor = System.Drawing.Color.Firebrick;
            lblWarning.Location = new System.Drawing.Point(8, 12);
            lblWarning.Name = "lblWarning";
            lblWarning.Size = new System.Drawing.Size(380, 18);
            lblWarning.Visible = false;
            PanelTopContainer.Controls.Add(txtPath);
            PanelTopContainer.Controls.Add(cmdAutoFill);
            PanelBottomContainer.Controls.Add(lblWarning);
            PanelBottomContainer.Controls.Add(cmdOK);
            PanelBottomContainer.Controls.Add(cmdCancel);
            PanelTop.InnerContainer = PanelTopContainer;
            PanelMain.InnerContainer = PanelMainContainer;
            PanelBottom.InnerContainer = PanelBottomContainer;
            uiPanelManager1.ContainerControl = this;
            uiPanelManager1.DefaultPanelSettings.CaptionVisible = false;
            uiPanel0.Id = new Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e");
            uiPanel0.StaticGroup = true;
            PanelTop.Id = new Guid("227f9a82-b97b-48f3-bd16-7d7645588389");
            PanelMain.Id = new Guid("32df7889-df00-427c-a953-6a75741c7da1");
            PanelBottom.Id = new Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573");
            uiPanel0.Panels.Add(PanelTop);
            uiPanel0.Panels.Add(PanelMain);
            uiPanel0.Panels.Add(PanelBottom);
            uiPanelManager1.Panels.Add(uiPanel0);
            uiPanelManager1.BeginPanelInfo();
            uiPanelManager1.AddDockPanelInfo(uiPanel0.Id, PanelGroupStyle.HorizontalTiles, PanelDockStyle.Fill, true, new System.Drawing.Size(571, 419), true);
            uiPanelManager1.AddDockPanelInfo(PanelTop.Id, uiPanel0.Id, 40, true);
            uiPanelManager1.AddDockPanelInfo(PanelMain.Id, uiPanel0.Id, 339, true);
            uiPanelManager1.AddDockPanelInfo(PanelBottom.Id, uiPanel0.Id, 40, true);
            uiPanelManager1.EndPanelInfo();
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cmdCancel;
            // Mono closes a modal form as soon as a button's DialogResult is set, before Click runs.
            cmdCancel.DialogResult = DialogResult.None;
            ClientSize = new System.Drawing.Size(571, 419);
            Controls.Add(uiPanel0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditBase";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>The tags are read before the editor's Load handlers run; a failed read closes the window.</summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!LoadData())
            {
                bClosedByButton = true;
                BeginInvoke(new Action(Close));
            }
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The editors take edits only after their first Activated, which Mono raises only
            // through a window manager (none under Xvfb).
            if (ActiveForm != this)
            {
                OnActivated(EventArgs.Empty);
            }
        }

        /// <summary>Shows the text in the bottom panel; nothing can be saved.</summary>
        public virtual void ShowWarning(string strWarning)
        {
            lblWarning.Text = strWarning;
            lblWarning.Visible = true;
            cmdOK.Enabled = false;
            cmdAutoFill.Enabled = false;
        }

        /// <summary>In multi-edit the auto-fill from the (first) file name is off.</summary>
        public virtual void EnableMultiEdit(bool bMulti)
        {
            cmdAutoFill.Enabled = !bMulti;
        }

        /// <summary>False when there is nothing to edit. Write-protected files get a warning.</summary>
        public virtual bool LoadData()
        {
            if (pFilename == null || pFilename.Length == 0)
            {
                return false;
            }
            EnableMultiEdit(pFilename.Length > 1);
            foreach (string f in pFilename)
            {
                if (File.Exists(f) && (File.GetAttributes(f) & FileAttributes.ReadOnly) != 0)
                {
                    ShowWarning(string.Format(Properties.Resources.EditFileReadOnly, f));
                    break;
                }
            }
            return true;
        }

        public virtual bool SaveChanges()
        {
            return true;
        }

        public virtual bool IsValid()
        {
            return true;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (!IsValid() || !SaveChanges())
            {
                return;
            }
            bClosedByButton = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            bClosedByButton = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
