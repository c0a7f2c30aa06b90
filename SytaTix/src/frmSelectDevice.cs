/*
 * Dialog for choosing a drive and a name for the medium in it. Loading fills the drive list, and
 * each selection refreshes the volume label and decides whether the name box can be edited. A
 * device monitor tied to the window handle is switched on at first activation and off at closing,
 * and its insert and remove events rebuild the list on the UI thread. OK requires a name and may
 * write that name as the label of an unlabeled removable disk. It sets bOK before closing, and the
 * caller reads bOK together with the public controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using DriveInfo = KS.Common.DriveInfo;
using System.Windows.Forms;
using KS.Common;

namespace SytaTix
{
    public class frmSelectDevice : KS.VisualStyles.VistaWindow
    {
        /// <summary>
        /// When false, fixed and removable drives are left out, so only ready optical drives are
        /// listed and OK never writes a label.
        /// </summary>
        public bool ShowRemovableDrives = true;
        public frmSelectDevice()
        {
            InitializeComponent();
            // ---
            fDeviceMonitor = new DeviceVolumeMonitor(this.Handle);
            fDeviceMonitor.OnVolumeInserted += new DeviceVolumeAction(fDeviceMonitor_OnVolumeInserted);
            fDeviceMonitor.OnVolumeRemoved += new DeviceVolumeAction(fDeviceMonitor_OnVolumeRemoved);
        }

        private void frmSelectDevice_Load(object sender, EventArgs e)
        {
            Program.CursorWait();
            DriveInfo.DetectDrives();
            FillDrives();
            Program.CursorDefault();
        }

        private bool bActivated;
        private void frmSelectDevice_Activated(object sender, EventArgs e)
        {
            // Activated fires on every focus change; the flag limits enabling the monitor to the
            // first one.
            if (!bActivated)
            {
                bActivated = true;
                fDeviceMonitor.AsynchronousEvents = true;
                fDeviceMonitor.Enabled = true;
            }
        }

        private void frmSelectDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disabled on closing so that no volume event rebuilds the list of a form that is
            // going away.
            fDeviceMonitor.Enabled = false;
        }

        /// <summary>
        /// Set only by a successful OK; Cancel closes through the button's DialogResult and leaves
        /// it false.
        /// </summary>
        public bool bOK;

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Für Diskettenlaufwerke den Namen nachtragen
            if (this.txtMediaName.Text.Trim() == "")
            {
                Program.ErrMsgBox(Properties.Resources.SelectDeviceEnterTitle);
                txtMediaName.Focus();
                return;
            }
            if (ShowRemovableDrives)
            {
                // This pair matches only the state ShowVolumeLabel sets for a ready removable disk
                // without a volume name. UNC paths fill lblVolumeName, and drives with a known
                // medium disable the box.
                if (this.txtMediaName.Enabled && this.lblVolumeName.Text == "")
                {
                    var drives = System.IO.DriveInfo.GetDrives();
                    foreach (System.IO.DriveInfo d in drives)
                    {
                        // Combo items are the drive names from GetDrives, so the selected text
                        // matches a DriveInfo.Name exactly.
                        if (d.Name == this.cboDrive.Text && d.IsReady)
                        {
                            switch (d.DriveType)
                            {
                                case DriveType.Fixed:
                                case DriveType.Removable:
                                    if (DriveInfo.IsRemovableDiskPath(d.Name))
                                    {
                                        try
                                        {
                                            Program.CursorWait();
                                            d.VolumeLabel = this.txtMediaName.Text;
                                            // Re-detected so the cached drive data sees the new
                                            // label.
                                            DriveInfo.DetectDrives();
                                        }
                                        catch (Exception ex)
                                        {
                                            Program.CursorDefault();
                                            Program.ErrMsgBox(string.Format(Properties.Resources.SetVolumeLabelError, ex.Message));
                                            // When the label cannot be written, the dialog stays
                                            // open and bOK stays false.
                                            return;
                                        }
                                        Program.CursorDefault();
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            bOK = true;
            base.Close();
        }

        private void FillDrives()
        {
            this.cboDrive.Items.Clear();
            int iSelectIndex = -1;
            int iIndex = -1;
            bool bAdd = false;
            // ---
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo d in drives)
            {
                // The A: drive is always skipped.
                if (d.Name == "A:\\")
                    continue;
                // ---
                bAdd = false;
                switch (d.DriveType)
                {
                    case DriveType.Fixed:
                    case DriveType.Removable:
                        if (d.IsReady) {
                            // Fixed and removable drives are listed only when IsRemovableDiskPath
                            // accepts them, so internal hard disks stay out.
                            if (DriveInfo.IsRemovableDiskPath(d.Name) && ShowRemovableDrives)
                            {
                                this.cboDrive.Items.Add(d.Name);
                                bAdd = true;
                                // iIndex follows the combo position of the last added item.
                                iIndex++;
                            }
                        }
                        break;
                    case DriveType.CDRom:
                        if (d.IsReady)
                        {
                            this.cboDrive.Items.Add(d.Name);
                            bAdd = true;
                            iIndex++;
                        }
                        break;
                }
                // ---
                if (bAdd) {
                    // Every added drive is ready, so this picks the first one added. Example: C:\
                    // internal, D:\ ready CD and E:\ USB stick give the items D:\ and E:\, and
                    // index 0 is selected.
                    if (iSelectIndex < 0 && d.IsReady)
                        iSelectIndex = iIndex;
                }
            }
            // ---

            try
            {
                // An empty list leaves no selection; errors from setting the index are ignored.
                if (cboDrive.Items.Count > 0)
                {
                    if (iSelectIndex >= 0)
                        cboDrive.SelectedIndex = iSelectIndex;
                    else
                        cboDrive.SelectedIndex = 0;
                }
            }
            catch (Exception) {
            }
        }

        private void cboDrive_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowVolumeLabel();
        }

        private void ShowVolumeLabel()
        {
            string strDrive = this.cboDrive.Text;
            // A UNC path serves as its own media name, and the box stays editable.
            if (Strings.StrLeft(strDrive, 2) == @"\\")
            {
                // UNC Path
                this.lblVolumeName.Text = strDrive;
                this.txtMediaName.Text = strDrive;
                this.lblMediaName.Enabled = true;
                this.txtMediaName.Enabled = true;
                this.cmdOK.Enabled = true;
            }
            else
            {
                // A drive with a known medium name shows it read-only, so the name cannot be
                // changed here.
                var Medium = DriveInfo.DriveLetter2Medium(strDrive);
                if (Medium != "")
                {
                    this.lblVolumeName.Text = Medium;
                    txtMediaName.MaxLength = 32000;
                    this.txtMediaName.Text = Medium;
                    this.lblMediaName.Enabled = false;
                    this.txtMediaName.Enabled = false;
                    this.cmdOK.Enabled = true;
                }
                else if (DriveInfo.IsRemovableDiskPath(strDrive))
                {
                    // A ready removable disk without a volume name: the name typed here is
                    // written as its label by OK.
                    this.lblVolumeName.Text = "";
                    this.txtMediaName.Text = "";
                    this.lblMediaName.Enabled = true;
                    this.txtMediaName.Enabled = true;
                    this.cmdOK.Enabled = true;
                }
                else
                {
                    this.lblVolumeName.Text = Properties.Resources.SelectDeviceNoMedium;
                    this.txtMediaName.Text = "";
                    this.lblMediaName.Enabled = false;
                    this.txtMediaName.Enabled = false;
                    txtMediaName.MaxLength = 32000;
                    // Without a usable medium, OK stays disabled until another drive is chosen.
                    this.cmdOK.Enabled = false;
                }
            }
        }

        private DeviceVolumeMonitor fDeviceMonitor;

        private void fDeviceMonitor_OnVolumeInserted(int aMask)
        {
            // With asynchronous events the monitor can call in off the UI thread, so the refresh
            // runs on the form's thread through SynchronizedInvoke.
            SynchronizedInvoke.Invoke(this, () =>
            {
                DriveInfo.DetectDrives();
                FillDrives();
                ShowVolumeLabel();
            });
        }

        private void fDeviceMonitor_OnVolumeRemoved(int aMask)
        {
            SynchronizedInvoke.Invoke(this, () =>
            {
                DriveInfo.DetectDrives();
                FillDrives();
                ShowVolumeLabel();
            });
        }
        
        #region DENerator autogenerated code (updated 24.01.2010 10:40:46)

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.RemoveStyles();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            // The monitor is disposed after the base class and then set to null, so a second
            // Dispose call does nothing more for it.
            if (fDeviceMonitor != null)
            {
                fDeviceMonitor.Dispose();
                fDeviceMonitor = null;
            }
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. Der Inhalt der
        /// Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectDevice));
            this.label1 = new System.Windows.Forms.Label();
            this.cboDrive = new Janus.Windows.EditControls.UIComboBox();
            this.lblVolumeName = new System.Windows.Forms.Label();
            this.lblMediaName = new System.Windows.Forms.Label();
            this.txtMediaName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboDrive
            // 
            this.cboDrive.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.cboDrive, "cboDrive");
            this.cboDrive.Name = "cboDrive";
            this.cboDrive.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cboDrive.SelectedIndexChanged += new System.EventHandler(this.cboDrive_SelectedIndexChanged);
            // 
            // lblVolumeName
            // 
            resources.ApplyResources(this.lblVolumeName, "lblVolumeName");
            this.lblVolumeName.Name = "lblVolumeName";
            // 
            // lblMediaName
            // 
            resources.ApplyResources(this.lblMediaName, "lblMediaName");
            this.lblMediaName.Name = "lblMediaName";
            // 
            // txtMediaName
            // 
            resources.ApplyResources(this.txtMediaName, "txtMediaName");
            this.txtMediaName.MaxLength = 32000;
            this.txtMediaName.Name = "txtMediaName";
            this.txtMediaName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // frmSelectDevice
            // 
            this.AcceptButton = this.cmdOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.txtMediaName);
            this.Controls.Add(this.lblMediaName);
            this.Controls.Add(this.lblVolumeName);
            this.Controls.Add(this.cboDrive);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectDevice";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmSelectDevice_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectDevice_FormClosing);
            this.Load += new System.EventHandler(this.frmSelectDevice_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Public so that the caller can read the chosen drive and media name after the dialog
        /// returns.
        /// </summary>
        public Janus.Windows.EditControls.UIComboBox cboDrive;
        private System.Windows.Forms.Label lblVolumeName;
        public System.Windows.Forms.Label lblMediaName;
        public Janus.Windows.GridEX.EditControls.EditBox txtMediaName;
        internal Janus.Windows.EditControls.UIButton cmdCancel;
        internal Janus.Windows.EditControls.UIButton cmdOK;

        #endregion

    }
}
