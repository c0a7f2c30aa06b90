/*
 * Shows the tags of the first selected Windows Media file, lets the user edit them, checks the
 * track and year, and writes them back to one file or to many. LoadData opens a WMVReader on the
 * first file, and ShowWMATags copies each named field into its box through FixWMVTag before the
 * reader is closed. Edits reach ControlTextChanged, which marks the form dirty only after the
 * first Activated event. SaveChanges opens a new reader for each file, and UpdateTags runs
 * SetFields and then Flush. FormClosing offers to save when the form is dirty.
 */
using System;
using Luminescence.Xiph;
using HundredMilesSoftware.UltraID3Lib;
using KS.Common;

namespace SytaTix
{
    /// <summary>
    /// Tag editor for one or several Windows Media files. With several files, only the first file's
    /// tags are shown, and only the ticked fields are written to every file.
    /// </summary>
    public class frmEditWMA : EditBase
    {
        /// <summary>
        /// Stays false until the first Activated event. Text changes before then come from loading
        /// the tags and must not mark the form dirty.
        /// </summary>
        private bool bActivated;
        /// <summary>
        /// Becomes true only after the reader opens the first file without throwing. ShowWMATags
        /// fills nothing while it is false.
        /// </summary>
        private bool ID3ParsedOK;
        /// <summary>
        /// Set by any edit or tick after activation. Cleared after the tags are loaded.
        /// </summary>
        private bool bDirty;
        /// <summary>
        /// Set in LoadData from the number of files. SaveChanges and SetFields branch on it. The
        /// parameter of EnableMultiEdit has the same name but never assigns this field.
        /// </summary>
        private bool bMulti;
        /// <summary>
        /// Open only while reading or writing one file. It is closed and set to null after loading,
        /// and reopened for each file on save.
        /// </summary>
        private WMVReader WMV;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIGroupBox grpOther;
        private Janus.Windows.GridEX.EditControls.EditBox txtEncodedBy;
        private Janus.Windows.GridEX.EditControls.EditBox txtURL;
        private Janus.Windows.GridEX.EditControls.EditBox txtCopyright;
        private Janus.Windows.GridEX.EditControls.EditBox txtOrgArtist;
        private Janus.Windows.GridEX.EditControls.EditBox txtOpus;
        private Janus.Windows.GridEX.EditControls.EditBox txtOrchestra;
        private Janus.Windows.GridEX.EditControls.EditBox txtConductor;
        private Janus.Windows.GridEX.EditControls.EditBox txtComposer;
        private System.Windows.Forms.Label lblEncodedBy;
        private System.Windows.Forms.Label lblURL;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblOrgArtist;
        private System.Windows.Forms.Label lblOpus;
        private System.Windows.Forms.Label lblOrchestra;
        private System.Windows.Forms.Label lblConductor;
        private System.Windows.Forms.Label lblComposer;
        private Janus.Windows.EditControls.UICheckBox chkEncodedBy;
        private Janus.Windows.EditControls.UICheckBox chkURL;
        private Janus.Windows.EditControls.UICheckBox chkCopyright;
        private Janus.Windows.EditControls.UICheckBox chkOrgArtist;
        private Janus.Windows.EditControls.UICheckBox chkOpus;
        private Janus.Windows.EditControls.UICheckBox chkOrchestra;
        private Janus.Windows.EditControls.UICheckBox chkConductor;
        private Janus.Windows.EditControls.UICheckBox chkComposer;
        private Janus.Windows.EditControls.UIGroupBox grpStandard;
        private Janus.Windows.GridEX.EditControls.EditBox txtComment;
        private Janus.Windows.EditControls.UIComboBox cboGenre;
        private Janus.Windows.GridEX.EditControls.EditBox txtYear;
        private Janus.Windows.GridEX.EditControls.EditBox txtTrack;
        private Janus.Windows.GridEX.EditControls.EditBox txtAlbum;
        private Janus.Windows.GridEX.EditControls.EditBox txtArtist;
        private Janus.Windows.GridEX.EditControls.EditBox txtTitle;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.Label lblGenre;
        private System.Windows.Forms.Label lblTrack;
        private System.Windows.Forms.Label lblAlbum;
        private System.Windows.Forms.Label lblArtist;
        private System.Windows.Forms.Label lblTitle;
        private Janus.Windows.EditControls.UICheckBox chkComment;
        private Janus.Windows.EditControls.UICheckBox chkYear;
        private Janus.Windows.EditControls.UICheckBox chkGenre;
        private Janus.Windows.EditControls.UICheckBox chkTrack;
        private Janus.Windows.EditControls.UICheckBox chkAlbum;
        private Janus.Windows.EditControls.UICheckBox chkArtist;
        private Janus.Windows.EditControls.UICheckBox chkTitle;
        /// <summary>
        /// Shown only by a multi-file save. It holds a percentage from 0 to 100.
        /// </summary>
        private Janus.Windows.EditControls.UIProgressBar ProgressBar1;

        /// <summary>
        /// InitializeComponent wires each edit box's TextChanged and each checkbox's Click to
        /// ControlTextChanged. It also wires each checkbox's CheckedChanged to EnableControls.
        /// </summary>
        public frmEditWMA()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// The genre list is rebuilt here. If the text already in the box matches an entry, that
        /// entry is selected so its value goes with it.
        /// </summary>
        private void frmEditWMA_Load(object sender, System.EventArgs e)
        {
            // The list is cleared and refilled, and the text already in the box is then looked up
            // among the new entries by name.
            FillGenres();

            //Select the current genre
            if (cboGenre.Items.Contains(cboGenre.Text))
                cboGenre.SelectedValue = cboGenre.Items[cboGenre.Text].Value;
        }
        /// <summary>
        /// After both groups are locked, the base class shows the warning text.
        /// </summary>
        public override void ShowWarning(string strWarning)
        {
            // Both tag groups are locked, so a file that raised a warning cannot be edited.
            grpStandard.Enabled = false;
            grpOther.Enabled = false;
            base.ShowWarning(strWarning);
        }
        /// <summary>
        /// In multi-file mode each label is hidden and a checkbox takes its place. A ticked
        /// checkbox means "write this field to all files".
        /// </summary>
        public override void EnableMultiEdit(bool bMulti)
        {
            // With a single file, the labels show and the checkboxes stay hidden at their designer
            // positions.
            lblAlbum.Visible = !bMulti;
            lblArtist.Visible = !bMulti;
            lblComment.Visible = !bMulti;
            lblComposer.Visible = !bMulti;
            lblConductor.Visible = !bMulti;
            lblCopyright.Visible = !bMulti;
            lblEncodedBy.Visible = !bMulti;
            lblGenre.Visible = !bMulti;
            lblOpus.Visible = !bMulti;
            lblOrchestra.Visible = !bMulti;
            lblOrgArtist.Visible = !bMulti;
            lblTitle.Visible = !bMulti;
            lblTrack.Visible = !bMulti;
            lblURL.Visible = !bMulti;
            lblYear.Visible = !bMulti;

            chkAlbum.Visible = bMulti;
            chkArtist.Visible = bMulti;
            chkComment.Visible = bMulti;
            chkComposer.Visible = bMulti;
            chkConductor.Visible = bMulti;
            chkCopyright.Visible = bMulti;
            chkEncodedBy.Visible = bMulti;
            chkGenre.Visible = bMulti;
            chkOpus.Visible = bMulti;
            chkOrchestra.Visible = bMulti;
            chkOrgArtist.Visible = bMulti;
            chkTitle.Visible = bMulti;
            chkTrack.Visible = bMulti;
            chkURL.Visible = bMulti;
            chkYear.Visible = bMulti;

            // Because each checkbox first takes its label's location and only then moves up one
            // pixel, calling this again with true does not push the boxes any higher.
            if (bMulti)
            {
                chkAlbum.Location = lblAlbum.Location;
                chkArtist.Location = lblArtist.Location;
                chkComment.Location = lblComment.Location;
                chkComposer.Location = lblComposer.Location;
                chkConductor.Location = lblConductor.Location;
                chkCopyright.Location = lblCopyright.Location;
                chkEncodedBy.Location = lblEncodedBy.Location;
                chkGenre.Location = lblGenre.Location;
                chkOpus.Location = lblOpus.Location;
                chkOrchestra.Location = lblOrchestra.Location;
                chkOrgArtist.Location = lblOrgArtist.Location;
                chkTitle.Location = lblTitle.Location;
                chkTrack.Location = lblTrack.Location;
                chkURL.Location = lblURL.Location;
                chkYear.Location = lblYear.Location;

                // Moved up one pixel so each checkbox lines up with the label it replaces.
                chkAlbum.Top -= 1;
                chkArtist.Top -= 1;
                chkComment.Top -= 1;
                chkComposer.Top -= 1;
                chkConductor.Top -= 1;
                chkCopyright.Top -= 1;
                chkEncodedBy.Top -= 1;
                chkGenre.Top -= 1;
                chkOpus.Top -= 1;
                chkOrchestra.Top -= 1;
                chkOrgArtist.Top -= 1;
                chkTitle.Top -= 1;
                chkTrack.Top -= 1;
                chkURL.Top -= 1;
                chkYear.Top -= 1;

                // Runs once so that the edit boxes start out matching their checkboxes.
                EnableControls();
            }
        }
        /// <summary>
        /// Each genre is added with its Name as the text and its Number as the value.
        /// </summary>
        private void FillGenres()
        {
            cboGenre.Items.Clear();

            GenreInfoCollection genres = new GenreInfoCollection();
            foreach (GenreInfo genre in genres)
                cboGenre.Items.Add(genre.Name, genre.Number);
        }
        /// <summary>
        /// Passes nulls because the handler reads neither sender nor e.
        /// </summary>
        private void EnableControls()
        {
            EnableControls(null, null);
        }
        /// <summary>
        /// Only acts with more than one file. In single-file mode every box stays enabled whatever
        /// the checkboxes hold.
        /// </summary>
        private void EnableControls(object sender, System.EventArgs e)
        {
            // Looks at the length of the file list, not at the flag given to EnableMultiEdit. The
            // same check runs each time a checkbox's CheckedChanged fires.
            if (pFilename.Length > 1)
            {
                txtAlbum.Enabled = chkAlbum.Checked;
                txtArtist.Enabled = chkArtist.Checked;
                txtComment.Enabled = chkComment.Checked;
                txtComposer.Enabled = chkComposer.Checked;
                txtConductor.Enabled = chkConductor.Checked;
                txtCopyright.Enabled = chkCopyright.Checked;
                txtEncodedBy.Enabled = chkEncodedBy.Checked;
                // The genre combo follows chkGenre the same way the text boxes follow their
                // checkboxes.
                cboGenre.Enabled = chkGenre.Checked;
                txtOpus.Enabled = chkOpus.Checked;
                txtOrchestra.Enabled = chkOrchestra.Checked;
                txtOrgArtist.Enabled = chkOrgArtist.Checked;
                txtTitle.Enabled = chkTitle.Checked;
                txtTrack.Enabled = chkTrack.Checked;
                txtURL.Enabled = chkURL.Checked;
                txtYear.Enabled = chkYear.Checked;
            }
        }
        /// <summary>
        /// Returns false when the base load fails or the first file cannot be opened. Otherwise it
        /// fills the boxes and returns true with the form clean.
        /// </summary>
        public override bool LoadData()
        {
            if (!base.LoadData())
                return false;

            // Only the first file is read, even when several are selected.
            string strFilename = pFilename[0];

            // This flag decides both the caption below and which fields SetFields writes on save.
            bMulti = (pFilename.Length > 1);

            // The caption format receives the file count and the first path as its two arguments.
            // Example: three files give "3" and pFilename[0].
            if (bMulti)
                txtPath.Text = string.Format(Properties.Resources.EditMultiCaption,
                    pFilename.Length.ToString(), pFilename[0]);
            else
                txtPath.Text = strFilename;

            // Cleared before the open, so a failed reload leaves it false.
            ID3ParsedOK = false;

            try
            {
                //Load the tags
                WMV = new WMVReader();
                // If the open fails, the error is shown and the form reports a failed load, with
                // ID3ParsedOK left false.
                WMV.Open(strFilename);
            }
            catch (System.Exception ex)
            {
                Program.ErrMsgBox(string.Format(Properties.Resources.ErrorReadingTags,
                    ex.Message));
                // The method returns with ShowWMATags never called, so the boxes keep whatever
                // they held.
                return false;
            }
            ID3ParsedOK = true;

            // Its result is not checked. ID3ParsedOK is already true here, so the boxes are
            // filled.
            ShowWMATags();

            // The reader is released before the user edits, so the file is not held open while the
            // dialog is up.
            WMV.Close();
            WMV = null;
            bDirty = false;
            return true;
        }
        /// <summary>
        /// Needs WMV to be open. It is called only from ShowWMATags while LoadData holds the
        /// reader.
        /// </summary>
        private string FixWMVTag(string Tag)
        {
            // Values are trimmed on read, and SetFields trims again on write. Leading or trailing
            // spaces in a stored tag are therefore dropped on the next save.
            return KS.Common.Strings.GetSafeString(WMV.GetFieldByName(Tag)).Trim();
        }
        /// <summary>
        /// Gives the same result as FixWMVTag. It is used for the URL and encoded-by fields.
        /// </summary>
        private string GetOtherTag(string Tag)
        {
            return FixWMVTag(Tag);
        }
        /// <summary>
        /// Maps stored field names to boxes: "Author" to the artist box, "Description" to the
        /// comment box, "WM/SubTitle" to txtOpus and "WM/AlbumArtist" to txtOrchestra. SetFields
        /// writes back under the same names, so the two lists must change together.
        /// </summary>
        private bool ShowWMATags()
        {
            if (!ID3ParsedOK)
                return false;

            //Fill in the tags
            txtArtist.Text = FixWMVTag("Author");
            txtAlbum.Text = FixWMVTag("WM/AlbumTitle");
            txtTitle.Text = FixWMVTag("Title");
            txtTrack.Text = FixWMVTag("WM/TrackNumber");
            // The genre is set as plain text. The Load handler then selects the list entry with
            // the same name, if there is one.
            cboGenre.Text = FixWMVTag("WM/Genre");
            txtYear.Text = FixWMVTag("WM/Year");

            txtComment.Text = FixWMVTag("Description");
            txtComposer.Text = FixWMVTag("WM/Composer");
            txtConductor.Text = FixWMVTag("WM/Conductor");
            txtOpus.Text = FixWMVTag("WM/SubTitle");
            txtOrchestra.Text = FixWMVTag("WM/AlbumArtist");
            txtOrgArtist.Text = FixWMVTag("WM/OriginalArtist");
            txtCopyright.Text = FixWMVTag("Copyright");
            txtURL.Text = GetOtherTag("WM/UserWebURL");
            txtEncodedBy.Text = GetOtherTag("WM/EncodedBy");

            // Reset here because filling the boxes raises TextChanged.
            bDirty = false;
            return true;
        }
        /// <summary>
        /// Runs on every activation, but only the first one moves the focus.
        /// </summary>
        private void frmEditWMA_Activated(object sender, System.EventArgs e)
        {
            if (!bActivated)
            {
                // Set before the focus moves, so later activations skip this block and the title
                // selection is set just once.
                bActivated = true;
                txtTitle.Focus();
                txtTitle.SelectionStart = 0;
                txtTitle.SelectionLength = 0;
            }
        }
        /// <summary>
        /// Also handles each checkbox's Click, so ticking or unticking a field marks the form
        /// dirty.
        /// </summary>
        private void ControlTextChanged(object sender, System.EventArgs e)
        {
            // Ignores the TextChanged events raised while the form is being filled before it first
            // activates.
            if (!bActivated)
                return;

            bDirty = true;
        }
        private void txtURL_ButtonClick(object sender, System.EventArgs e)
        {
            string url;
            // FixURL is given the trimmed box text. An empty result means the button does nothing.
            url = Strings.FixURL(txtURL.Text.Trim());

            if (url != "")
            {
                try
                {
                    // Opens the URL through the shell. Any exception is shown as a message, and
                    // the form stays open.
                    System.Diagnostics.Process.Start(url);
                }
                catch (System.Exception ex)
                {
                    Program.ErrMsgBox(ex.Message);
                }
            }
        }
        private bool IsDirty()
        {
            return bDirty;
        }
        /// <summary>
        /// bClosedByButton comes from the base class and is true when OK or Cancel closed the form.
        /// </summary>
        private void frmEditWMA_FormClosing(object sender,
        System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only asks when the user closes the window, not when OK or Cancel is pressed or when
            // Windows closes the form.
            if (!bClosedByButton &&
            e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
                if (IsDirty())
                {
                    // The answer can be Yes, No or Cancel.
                    switch (Program.QuestionMsgBox(Properties.Resources.EditQuerySaveChanges))
                    {
                        case System.Windows.Forms.DialogResult.Yes:
                            // If the save fails, the form stays open so the edits are not lost.
                            if (!SaveChanges())
                            {
                                e.Cancel = true;
                                return;
                            }
                            break;
                        // The form closes and the edits are dropped.
                        case System.Windows.Forms.DialogResult.No:
                            break;
                        // The form stays open and keeps the edits, without saving.
                        case System.Windows.Forms.DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                    }
                }
        }
        /// <summary>
        /// Returns true when there is nothing to save or every file was written. It returns false
        /// at the first file that cannot be opened or flushed, after showing an error.
        /// </summary>
        public override bool SaveChanges()
        {
            // Nothing is written when nothing changed. The caller still gets success.
            if (!IsDirty())
                return true;
            // Set before any file is opened, so it is true even when the write then fails.
            bChanged = true;

            // With a single file, the one file is written without the progress bar.
            if (!bMulti)
            {
                Program.CursorWait();
                try
                {
                    WMV = new WMVReader();
                    WMV.Open(pFilename[0]);
                }
                catch (System.Exception ex)
                {
                    Program.CursorDefault();
                    Program.ErrMsgBox(string.Format(Properties.Resources.EditErrorUpdatingTag,
                        pFilename[0], ex.Message));
                    return false;
                }
                // The reader is closed whatever UpdateTags returns.
                bool bRVal = UpdateTags();
                WMV.Close();
                Program.CursorDefault();
                return bRVal;
            }

            ProgressBar1.Visible = true;
            Program.CursorWait();
            // Counts the files written so far. It drives the progress bar.
            int i = 0;

            // Files are written one at a time. If one fails, the loop stops. Files written before
            // it keep their new tags, and files after it are left untouched.
            foreach (string strFilename in pFilename)
            {
                try
                {
                    WMV = new WMVReader();
                    WMV.Open(strFilename);
                }
                catch (System.Exception ex)
                {
                    Program.CursorDefault();
                    ProgressBar1.Visible = false;
                    Program.ErrMsgBox(string.Format(Properties.Resources.EditErrorUpdatingTag,
                        strFilename, ex.Message));
                    return false;
                }
                // UpdateTags shows its own error message, so none is shown here.
                if (!UpdateTags())
                {
                    WMV.Close();
                    Program.CursorDefault();
                    return false;
                }
                WMV.Close();
                i++;
                // Multiplying before dividing keeps the integer result from truncating to zero.
                // Example: with 3 files the bar reads 33, 66, then 100.
                ProgressBar1.Value = (i * 100) / (pFilename.Length);
                // Update repaints the bar at once, because this loop keeps the UI thread busy
                // until every file is done.
                ProgressBar1.Update();
            }
            // After a full run, the bar is left visible at 100.
            Program.CursorDefault();

            //Success!
            return true;
        }
        /// <summary>
        /// Returns false only when Flush throws, after its message is shown. Otherwise it returns
        /// true.
        /// </summary>
        private bool UpdateTags()
        {
            // Fields are set on the open reader first. Nothing reaches the file until Flush.
            SetFields();

            //Write out the tags
            try
            {
                // The fields set above are written to the open file here.
                WMV.Flush();
            }
            catch (System.Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Needs WMV open on the target file. Each value is trimmed before WriteTag.
        /// </summary>
        private void SetFields()
        {
            // A field is always written in single-file mode. In multi-file mode it is written only
            // when its box is ticked, so an empty box cannot clear a tag it was never meant to
            // touch.
            if (!bMulti || chkAlbum.Checked)
                WMV.WriteTag("WM/AlbumTitle", txtAlbum.Text.Trim());
            if (!bMulti || chkArtist.Checked)
                WMV.WriteTag("Author", txtArtist.Text.Trim());
            if (!bMulti || chkTitle.Checked)
                WMV.WriteTag("Title", txtTitle.Text.Trim());
            if (!bMulti || chkGenre.Checked)
                WMV.WriteTag("WM/Genre", cboGenre.Text.Trim());
            if (!bMulti || chkComment.Checked)
                WMV.WriteTag("Description", txtComment.Text.Trim());
            if (!bMulti || chkYear.Checked)
                WMV.WriteTag("WM/Year", txtYear.Text.Trim());
            if (!bMulti || chkTrack.Checked)
                WMV.WriteTag("WM/TrackNumber", txtTrack.Text.Trim());

            if (!bMulti || chkComposer.Checked)
                WMV.WriteTag("WM/Composer", txtComposer.Text.Trim());
            if (!bMulti || chkConductor.Checked)
                WMV.WriteTag("WM/Conductor", txtConductor.Text.Trim());
            if (!bMulti || chkOpus.Checked)
                WMV.WriteTag("WM/SubTitle", txtOpus.Text.Trim());
            if (!bMulti || chkOrchestra.Checked)
                WMV.WriteTag("WM/AlbumArtist", txtOrchestra.Text.Trim());
            if (!bMulti || chkOrgArtist.Checked)
                WMV.WriteTag("WM/OriginalArtist", txtOrgArtist.Text.Trim());
            if (!bMulti || chkCopyright.Checked)
                WMV.WriteTag("Copyright", txtCopyright.Text.Trim());
            if (!bMulti || chkURL.Checked)
                WMV.WriteTag("WM/UserWebURL", txtURL.Text.Trim());
            if (!bMulti || chkEncodedBy.Checked)
                WMV.WriteTag("WM/EncodedBy", txtEncodedBy.Text.Trim());
        }
        /// <summary>
        /// The track is checked before the year. The first failure shows its message, focuses the
        /// box at fault and returns false.
        /// </summary>
        public override bool IsValid()
        {
            // An empty track passes. Anything else must be numeric.
            if (txtTrack.Text.Trim() != "" && !Strings.IsNumeric(txtTrack.Text.Trim()))
            {
                Program.ErrMsgBox(Properties.Resources.EditValidateTrack);
                txtTrack.Focus();
                return false;
            }

            // Since && binds tighter than ||, the test below reads as (not empty and length not 4)
            // or (not empty and not numeric).
            string strYear = txtYear.Text.Trim();
            // An empty year passes. Otherwise it needs exactly four characters and must be
            // numeric. Example: "1999" passes, while "99" and "19a9" fail.
            if (strYear.Length != 0 && strYear.Length != 4 || strYear.Length != 0 &&
            !Strings.IsNumeric(strYear))
            {
                Program.ErrMsgBox(Properties.Resources.EditValidateYear);
                txtYear.Focus();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills the artist and title from the first file's name. No other box is touched.
        /// </summary>
        private void cmdAutoFill_Click(object sender, System.EventArgs e)
        {
            // Guards against indexing an empty file list.
            if (pFilename.Length < 1)
                return;

            // The name comes from the first file only, and the extension is cut off before the
            // split.
            string strFile = KS.Common.Strings.GetFilename(pFilename[0]);
            // The base name below is strFile with as many trailing characters removed as strExt
            // holds.
            string strExt = KS.Common.Strings.GetExtension(strFile, true);
            string strBase = KS.Common.Strings.StrLeft(strFile, strFile.Length - strExt.Length);

            // A 0 result means there is no dash, so the whole name becomes the title. Otherwise
            // the name splits at the first dash. Example: "Band - Song" gives 6, so the artist is
            // the first 5 characters trimmed to "Band" and the title is "Song".
            int iPos = KS.Common.Strings.InStr(strBase, "-");
            if (iPos == 0)
            {
                // With no dash, only the title changes and the artist box keeps its text.
                txtTitle.Text = strBase.Trim();
            }
            else
            {
                txtArtist.Text = KS.Common.Strings.StrLeft(strBase, iPos - 1).Trim();
                // Everything after the first dash goes to the title. Example: "A - B - C" gives
                // the artist "A" and the title "B - C".
                txtTitle.Text = KS.Common.Strings.StrMid(strBase, iPos + 1).Trim();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true. The base class runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditWMA));
            this.grpOther = new Janus.Windows.EditControls.UIGroupBox();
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
            this.grpStandard = new Janus.Windows.EditControls.UIGroupBox();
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
            ((System.ComponentModel.ISupportInitialize)(this.grpOther)).BeginInit();
            this.grpOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpStandard)).BeginInit();
            this.grpStandard.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelMainContainer
            // 
            this.PanelMainContainer.AccessibleDescription = null;
            this.PanelMainContainer.AccessibleName = null;
            resources.ApplyResources(this.PanelMainContainer, "PanelMainContainer");
            this.PanelMainContainer.BackgroundImage = null;
            this.PanelMainContainer.Controls.Add(this.grpOther);
            this.PanelMainContainer.Controls.Add(this.grpStandard);
            this.PanelMainContainer.Font = null;
            // 
            // PanelBottomContainer
            // 
            this.PanelBottomContainer.AccessibleDescription = null;
            this.PanelBottomContainer.AccessibleName = null;
            resources.ApplyResources(this.PanelBottomContainer, "PanelBottomContainer");
            this.PanelBottomContainer.BackgroundImage = null;
            this.PanelBottomContainer.Controls.Add(this.ProgressBar1);
            this.PanelBottomContainer.Font = null;
            this.PanelBottomContainer.Controls.SetChildIndex(this.cmdOK, 0);
            this.PanelBottomContainer.Controls.SetChildIndex(this.cmdCancel, 0);
            this.PanelBottomContainer.Controls.SetChildIndex(this.ProgressBar1, 0);
            // 
            // PanelTopContainer
            // 
            this.PanelTopContainer.AccessibleDescription = null;
            this.PanelTopContainer.AccessibleName = null;
            resources.ApplyResources(this.PanelTopContainer, "PanelTopContainer");
            this.PanelTopContainer.BackgroundImage = null;
            this.PanelTopContainer.Font = null;
            // 
            // cmdOK
            // 
            this.cmdOK.AccessibleDescription = null;
            this.cmdOK.AccessibleName = null;
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.BackgroundImage = null;
            this.cmdOK.Font = null;
            // 
            // cmdCancel
            // 
            this.cmdCancel.AccessibleDescription = null;
            this.cmdCancel.AccessibleName = null;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.BackgroundImage = null;
            this.cmdCancel.Font = null;
            // 
            // cmdAutoFill
            // 
            this.cmdAutoFill.AccessibleDescription = null;
            this.cmdAutoFill.AccessibleName = null;
            resources.ApplyResources(this.cmdAutoFill, "cmdAutoFill");
            this.cmdAutoFill.BackgroundImage = null;
            this.cmdAutoFill.Font = null;
            this.cmdAutoFill.Click += new System.EventHandler(this.cmdAutoFill_Click);
            // 
            // txtPath
            // 
            this.txtPath.AccessibleDescription = null;
            this.txtPath.AccessibleName = null;
            resources.ApplyResources(this.txtPath, "txtPath");
            this.txtPath.BackgroundImage = null;
            this.txtPath.Font = null;
            this.txtPath.Image = null;
            // 
            // uiPanelManager1
            // 
            this.uiPanelManager1.DefaultPanelSettings.AutoHideButtonVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.AutoHideButtonVisible")));
            this.uiPanelManager1.DefaultPanelSettings.BorderCaption = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.BorderCaption")));
            this.uiPanelManager1.DefaultPanelSettings.CaptionHeight = ((int)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CaptionHeight")));
            this.uiPanelManager1.DefaultPanelSettings.CaptionVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CaptionVisible")));
            this.uiPanelManager1.DefaultPanelSettings.CloseButtonVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CloseButtonVisible")));
            this.uiPanelManager1.DefaultPanelSettings.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseContainerStyle;
            this.uiPanelManager1.ImageList = null;
            this.uiPanelManager1.LargeImageList = null;
            this.uiPanelManager1.LayoutStream = null;
            resources.ApplyResources(this.uiPanelManager1, "uiPanelManager1");
            this.uiPanelManager1.TabbedMdiSettings.AllowDrag = ((bool)(resources.GetObject("uiPanelManager1.TabbedMdiSettings.AllowDrag")));
            this.uiPanelManager1.TabbedMdiSettings.MaxTabSize = ((int)(resources.GetObject("uiPanelManager1.TabbedMdiSettings.MaxTabSize")));
            this.uiPanelManager1.TabbedMdiSettings.ShowCloseButton = ((bool)(resources.GetObject("uiPanelManager1.TabbedMdiSettings.ShowCloseButton")));
            this.uiPanelManager1.TabbedMdiSettings.TabCaptionTrimming = ((System.Drawing.StringTrimming)(resources.GetObject("uiPanelManager1.TabbedMdiSettings.TabCaptionTrimming")));
            this.uiPanelManager1.TabbedMdiSettings.UseFormIcons = ((bool)(resources.GetObject("uiPanelManager1.TabbedMdiSettings.UseFormIcons")));
            // 
            // uiPanel0
            // 
            this.uiPanel0.Id = new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e");
            this.uiPanel0.StaticGroup = true;
            // 
            // PanelTop
            // 
            this.PanelTop.Id = new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389");
            this.uiPanel0.Panels.Add(this.PanelTop);
            // 
            // PanelMain
            // 
            this.PanelMain.Id = new System.Guid("32df7889-df00-427c-a953-6a75741c7da1");
            this.uiPanel0.Panels.Add(this.PanelMain);
            // 
            // PanelBottom
            // 
            this.PanelBottom.Id = new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573");
            this.uiPanel0.Panels.Add(this.PanelBottom);
            this.uiPanelManager1.Panels.Add(this.uiPanel0);

            this.uiPanelManager1.BeginPanelInfo();

            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(571, 419), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 40, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("32df7889-df00-427c-a953-6a75741c7da1"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 319, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 40, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("32df7889-df00-427c-a953-6a75741c7da1"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);

            this.uiPanelManager1.EndPanelInfo();

            // 
            // uiPanel0
            // 
            this.uiPanel0.AccessibleDescription = null;
            this.uiPanel0.AccessibleName = null;
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.BackgroundImage = null;
            this.uiPanel0.Font = null;
            this.uiPanel0.Icon = null;
            this.uiPanel0.Image = null;
            this.uiPanel0.LargeIcon = null;
            this.uiPanel0.LargeImage = null;
            // 
            // PanelTop
            // 
            this.PanelTop.AccessibleDescription = null;
            this.PanelTop.AccessibleName = null;
            resources.ApplyResources(this.PanelTop, "PanelTop");
            this.PanelTop.BackgroundImage = null;
            this.PanelTop.Font = null;
            this.PanelTop.Icon = null;
            this.PanelTop.Image = null;
            this.PanelTop.LargeIcon = null;
            this.PanelTop.LargeImage = null;
            // 
            // PanelMain
            // 
            this.PanelMain.AccessibleDescription = null;
            this.PanelMain.AccessibleName = null;
            resources.ApplyResources(this.PanelMain, "PanelMain");
            this.PanelMain.BackgroundImage = null;
            this.PanelMain.Font = null;
            this.PanelMain.Icon = null;
            this.PanelMain.Image = null;
            this.PanelMain.LargeIcon = null;
            this.PanelMain.LargeImage = null;
            // 
            // PanelBottom
            // 
            this.PanelBottom.AccessibleDescription = null;
            this.PanelBottom.AccessibleName = null;
            resources.ApplyResources(this.PanelBottom, "PanelBottom");
            this.PanelBottom.BackgroundImage = null;
            this.PanelBottom.Font = null;
            this.PanelBottom.Icon = null;
            this.PanelBottom.Image = null;
            this.PanelBottom.LargeIcon = null;
            this.PanelBottom.LargeImage = null;
            // 
            // grpOther
            // 
            this.grpOther.AccessibleDescription = null;
            this.grpOther.AccessibleName = null;
            resources.ApplyResources(this.grpOther, "grpOther");
            this.grpOther.BackColor = System.Drawing.Color.Transparent;
            this.grpOther.BackgroundImage = null;
            this.grpOther.Controls.Add(this.txtEncodedBy);
            this.grpOther.Controls.Add(this.txtURL);
            this.grpOther.Controls.Add(this.txtCopyright);
            this.grpOther.Controls.Add(this.txtOrgArtist);
            this.grpOther.Controls.Add(this.txtOpus);
            this.grpOther.Controls.Add(this.txtOrchestra);
            this.grpOther.Controls.Add(this.txtConductor);
            this.grpOther.Controls.Add(this.txtComposer);
            this.grpOther.Controls.Add(this.lblEncodedBy);
            this.grpOther.Controls.Add(this.lblURL);
            this.grpOther.Controls.Add(this.lblCopyright);
            this.grpOther.Controls.Add(this.lblOrgArtist);
            this.grpOther.Controls.Add(this.lblOpus);
            this.grpOther.Controls.Add(this.lblOrchestra);
            this.grpOther.Controls.Add(this.lblConductor);
            this.grpOther.Controls.Add(this.lblComposer);
            this.grpOther.Controls.Add(this.chkEncodedBy);
            this.grpOther.Controls.Add(this.chkURL);
            this.grpOther.Controls.Add(this.chkCopyright);
            this.grpOther.Controls.Add(this.chkOrgArtist);
            this.grpOther.Controls.Add(this.chkOpus);
            this.grpOther.Controls.Add(this.chkOrchestra);
            this.grpOther.Controls.Add(this.chkConductor);
            this.grpOther.Controls.Add(this.chkComposer);
            this.grpOther.Font = null;
            this.grpOther.Icon = null;
            this.grpOther.Image = null;
            this.grpOther.Name = "grpOther";
            this.grpOther.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // txtEncodedBy
            // 
            this.txtEncodedBy.AccessibleDescription = null;
            this.txtEncodedBy.AccessibleName = null;
            resources.ApplyResources(this.txtEncodedBy, "txtEncodedBy");
            this.txtEncodedBy.BackgroundImage = null;
            this.txtEncodedBy.Font = null;
            this.txtEncodedBy.Image = null;
            this.txtEncodedBy.Name = "txtEncodedBy";
            this.txtEncodedBy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtEncodedBy.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtURL
            // 
            this.txtURL.AccessibleDescription = null;
            this.txtURL.AccessibleName = null;
            resources.ApplyResources(this.txtURL, "txtURL");
            this.txtURL.BackgroundImage = null;
            this.txtURL.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Button;
            this.txtURL.ButtonText = "Go";
            this.txtURL.Font = null;
            this.txtURL.Image = null;
            this.txtURL.Name = "txtURL";
            this.txtURL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtURL.ButtonClick += new System.EventHandler(this.txtURL_ButtonClick);
            this.txtURL.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtCopyright
            // 
            this.txtCopyright.AccessibleDescription = null;
            this.txtCopyright.AccessibleName = null;
            resources.ApplyResources(this.txtCopyright, "txtCopyright");
            this.txtCopyright.BackgroundImage = null;
            this.txtCopyright.Font = null;
            this.txtCopyright.Image = null;
            this.txtCopyright.Name = "txtCopyright";
            this.txtCopyright.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtCopyright.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtOrgArtist
            // 
            this.txtOrgArtist.AccessibleDescription = null;
            this.txtOrgArtist.AccessibleName = null;
            resources.ApplyResources(this.txtOrgArtist, "txtOrgArtist");
            this.txtOrgArtist.BackgroundImage = null;
            this.txtOrgArtist.Font = null;
            this.txtOrgArtist.Image = null;
            this.txtOrgArtist.Name = "txtOrgArtist";
            this.txtOrgArtist.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtOrgArtist.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtOpus
            // 
            this.txtOpus.AccessibleDescription = null;
            this.txtOpus.AccessibleName = null;
            resources.ApplyResources(this.txtOpus, "txtOpus");
            this.txtOpus.BackgroundImage = null;
            this.txtOpus.Font = null;
            this.txtOpus.Image = null;
            this.txtOpus.Name = "txtOpus";
            this.txtOpus.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtOpus.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtOrchestra
            // 
            this.txtOrchestra.AccessibleDescription = null;
            this.txtOrchestra.AccessibleName = null;
            resources.ApplyResources(this.txtOrchestra, "txtOrchestra");
            this.txtOrchestra.BackgroundImage = null;
            this.txtOrchestra.Font = null;
            this.txtOrchestra.Image = null;
            this.txtOrchestra.Name = "txtOrchestra";
            this.txtOrchestra.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtOrchestra.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtConductor
            // 
            this.txtConductor.AccessibleDescription = null;
            this.txtConductor.AccessibleName = null;
            resources.ApplyResources(this.txtConductor, "txtConductor");
            this.txtConductor.BackgroundImage = null;
            this.txtConductor.Font = null;
            this.txtConductor.Image = null;
            this.txtConductor.Name = "txtConductor";
            this.txtConductor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtConductor.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtComposer
            // 
            this.txtComposer.AccessibleDescription = null;
            this.txtComposer.AccessibleName = null;
            resources.ApplyResources(this.txtComposer, "txtComposer");
            this.txtComposer.BackgroundImage = null;
            this.txtComposer.Font = null;
            this.txtComposer.Image = null;
            this.txtComposer.Name = "txtComposer";
            this.txtComposer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtComposer.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // lblEncodedBy
            // 
            this.lblEncodedBy.AccessibleDescription = null;
            this.lblEncodedBy.AccessibleName = null;
            resources.ApplyResources(this.lblEncodedBy, "lblEncodedBy");
            this.lblEncodedBy.Font = null;
            this.lblEncodedBy.Name = "lblEncodedBy";
            // 
            // lblURL
            // 
            this.lblURL.AccessibleDescription = null;
            this.lblURL.AccessibleName = null;
            resources.ApplyResources(this.lblURL, "lblURL");
            this.lblURL.Font = null;
            this.lblURL.Name = "lblURL";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AccessibleDescription = null;
            this.lblCopyright.AccessibleName = null;
            resources.ApplyResources(this.lblCopyright, "lblCopyright");
            this.lblCopyright.Font = null;
            this.lblCopyright.Name = "lblCopyright";
            // 
            // lblOrgArtist
            // 
            this.lblOrgArtist.AccessibleDescription = null;
            this.lblOrgArtist.AccessibleName = null;
            resources.ApplyResources(this.lblOrgArtist, "lblOrgArtist");
            this.lblOrgArtist.Font = null;
            this.lblOrgArtist.Name = "lblOrgArtist";
            // 
            // lblOpus
            // 
            this.lblOpus.AccessibleDescription = null;
            this.lblOpus.AccessibleName = null;
            resources.ApplyResources(this.lblOpus, "lblOpus");
            this.lblOpus.Font = null;
            this.lblOpus.Name = "lblOpus";
            // 
            // lblOrchestra
            // 
            this.lblOrchestra.AccessibleDescription = null;
            this.lblOrchestra.AccessibleName = null;
            resources.ApplyResources(this.lblOrchestra, "lblOrchestra");
            this.lblOrchestra.Font = null;
            this.lblOrchestra.Name = "lblOrchestra";
            // 
            // lblConductor
            // 
            this.lblConductor.AccessibleDescription = null;
            this.lblConductor.AccessibleName = null;
            resources.ApplyResources(this.lblConductor, "lblConductor");
            this.lblConductor.Font = null;
            this.lblConductor.Name = "lblConductor";
            // 
            // lblComposer
            // 
            this.lblComposer.AccessibleDescription = null;
            this.lblComposer.AccessibleName = null;
            resources.ApplyResources(this.lblComposer, "lblComposer");
            this.lblComposer.Font = null;
            this.lblComposer.Name = "lblComposer";
            // 
            // chkEncodedBy
            // 
            this.chkEncodedBy.AccessibleDescription = null;
            this.chkEncodedBy.AccessibleName = null;
            resources.ApplyResources(this.chkEncodedBy, "chkEncodedBy");
            this.chkEncodedBy.BackgroundImage = null;
            this.chkEncodedBy.Font = null;
            this.chkEncodedBy.Icon = null;
            this.chkEncodedBy.Image = null;
            this.chkEncodedBy.Name = "chkEncodedBy";
            this.chkEncodedBy.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkEncodedBy.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkEncodedBy.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkURL
            // 
            this.chkURL.AccessibleDescription = null;
            this.chkURL.AccessibleName = null;
            resources.ApplyResources(this.chkURL, "chkURL");
            this.chkURL.BackgroundImage = null;
            this.chkURL.Font = null;
            this.chkURL.Icon = null;
            this.chkURL.Image = null;
            this.chkURL.Name = "chkURL";
            this.chkURL.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkURL.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkURL.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkCopyright
            // 
            this.chkCopyright.AccessibleDescription = null;
            this.chkCopyright.AccessibleName = null;
            resources.ApplyResources(this.chkCopyright, "chkCopyright");
            this.chkCopyright.BackgroundImage = null;
            this.chkCopyright.Font = null;
            this.chkCopyright.Icon = null;
            this.chkCopyright.Image = null;
            this.chkCopyright.Name = "chkCopyright";
            this.chkCopyright.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkCopyright.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkCopyright.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkOrgArtist
            // 
            this.chkOrgArtist.AccessibleDescription = null;
            this.chkOrgArtist.AccessibleName = null;
            resources.ApplyResources(this.chkOrgArtist, "chkOrgArtist");
            this.chkOrgArtist.BackgroundImage = null;
            this.chkOrgArtist.Font = null;
            this.chkOrgArtist.Icon = null;
            this.chkOrgArtist.Image = null;
            this.chkOrgArtist.Name = "chkOrgArtist";
            this.chkOrgArtist.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkOrgArtist.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkOrgArtist.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkOpus
            // 
            this.chkOpus.AccessibleDescription = null;
            this.chkOpus.AccessibleName = null;
            resources.ApplyResources(this.chkOpus, "chkOpus");
            this.chkOpus.BackgroundImage = null;
            this.chkOpus.Font = null;
            this.chkOpus.Icon = null;
            this.chkOpus.Image = null;
            this.chkOpus.Name = "chkOpus";
            this.chkOpus.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkOpus.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkOpus.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkOrchestra
            // 
            this.chkOrchestra.AccessibleDescription = null;
            this.chkOrchestra.AccessibleName = null;
            resources.ApplyResources(this.chkOrchestra, "chkOrchestra");
            this.chkOrchestra.BackgroundImage = null;
            this.chkOrchestra.Font = null;
            this.chkOrchestra.Icon = null;
            this.chkOrchestra.Image = null;
            this.chkOrchestra.Name = "chkOrchestra";
            this.chkOrchestra.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkOrchestra.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkOrchestra.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkConductor
            // 
            this.chkConductor.AccessibleDescription = null;
            this.chkConductor.AccessibleName = null;
            resources.ApplyResources(this.chkConductor, "chkConductor");
            this.chkConductor.BackgroundImage = null;
            this.chkConductor.Font = null;
            this.chkConductor.Icon = null;
            this.chkConductor.Image = null;
            this.chkConductor.Name = "chkConductor";
            this.chkConductor.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkConductor.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkConductor.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkComposer
            // 
            this.chkComposer.AccessibleDescription = null;
            this.chkComposer.AccessibleName = null;
            resources.ApplyResources(this.chkComposer, "chkComposer");
            this.chkComposer.BackgroundImage = null;
            this.chkComposer.Font = null;
            this.chkComposer.Icon = null;
            this.chkComposer.Image = null;
            this.chkComposer.Name = "chkComposer";
            this.chkComposer.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkComposer.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkComposer.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // grpStandard
            // 
            this.grpStandard.AccessibleDescription = null;
            this.grpStandard.AccessibleName = null;
            resources.ApplyResources(this.grpStandard, "grpStandard");
            this.grpStandard.BackColor = System.Drawing.Color.Transparent;
            this.grpStandard.BackgroundImage = null;
            this.grpStandard.Controls.Add(this.txtComment);
            this.grpStandard.Controls.Add(this.cboGenre);
            this.grpStandard.Controls.Add(this.txtYear);
            this.grpStandard.Controls.Add(this.txtTrack);
            this.grpStandard.Controls.Add(this.txtAlbum);
            this.grpStandard.Controls.Add(this.txtArtist);
            this.grpStandard.Controls.Add(this.txtTitle);
            this.grpStandard.Controls.Add(this.lblComment);
            this.grpStandard.Controls.Add(this.lblYear);
            this.grpStandard.Controls.Add(this.lblGenre);
            this.grpStandard.Controls.Add(this.lblTrack);
            this.grpStandard.Controls.Add(this.lblAlbum);
            this.grpStandard.Controls.Add(this.lblArtist);
            this.grpStandard.Controls.Add(this.lblTitle);
            this.grpStandard.Controls.Add(this.chkComment);
            this.grpStandard.Controls.Add(this.chkYear);
            this.grpStandard.Controls.Add(this.chkGenre);
            this.grpStandard.Controls.Add(this.chkTrack);
            this.grpStandard.Controls.Add(this.chkAlbum);
            this.grpStandard.Controls.Add(this.chkArtist);
            this.grpStandard.Controls.Add(this.chkTitle);
            this.grpStandard.Font = null;
            this.grpStandard.Icon = null;
            this.grpStandard.Image = null;
            this.grpStandard.Name = "grpStandard";
            this.grpStandard.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // txtComment
            // 
            this.txtComment.AccessibleDescription = null;
            this.txtComment.AccessibleName = null;
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.BackgroundImage = null;
            this.txtComment.Font = null;
            this.txtComment.Image = null;
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtComment.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // cboGenre
            // 
            this.cboGenre.AccessibleDescription = null;
            this.cboGenre.AccessibleName = null;
            resources.ApplyResources(this.cboGenre, "cboGenre");
            this.cboGenre.BackgroundImage = null;
            this.cboGenre.Font = null;
            this.cboGenre.ImageList = null;
            this.cboGenre.Name = "cboGenre";
            this.cboGenre.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cboGenre.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtYear
            // 
            this.txtYear.AccessibleDescription = null;
            this.txtYear.AccessibleName = null;
            resources.ApplyResources(this.txtYear, "txtYear");
            this.txtYear.BackgroundImage = null;
            this.txtYear.Font = null;
            this.txtYear.Image = null;
            this.txtYear.Name = "txtYear";
            this.txtYear.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtYear.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtTrack
            // 
            this.txtTrack.AccessibleDescription = null;
            this.txtTrack.AccessibleName = null;
            resources.ApplyResources(this.txtTrack, "txtTrack");
            this.txtTrack.BackgroundImage = null;
            this.txtTrack.Font = null;
            this.txtTrack.Image = null;
            this.txtTrack.Name = "txtTrack";
            this.txtTrack.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtTrack.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtAlbum
            // 
            this.txtAlbum.AccessibleDescription = null;
            this.txtAlbum.AccessibleName = null;
            resources.ApplyResources(this.txtAlbum, "txtAlbum");
            this.txtAlbum.BackgroundImage = null;
            this.txtAlbum.Font = null;
            this.txtAlbum.Image = null;
            this.txtAlbum.Name = "txtAlbum";
            this.txtAlbum.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtAlbum.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtArtist
            // 
            this.txtArtist.AccessibleDescription = null;
            this.txtArtist.AccessibleName = null;
            resources.ApplyResources(this.txtArtist, "txtArtist");
            this.txtArtist.BackgroundImage = null;
            this.txtArtist.Font = null;
            this.txtArtist.Image = null;
            this.txtArtist.Name = "txtArtist";
            this.txtArtist.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtArtist.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // txtTitle
            // 
            this.txtTitle.AccessibleDescription = null;
            this.txtTitle.AccessibleName = null;
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.BackgroundImage = null;
            this.txtTitle.Font = null;
            this.txtTitle.Image = null;
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.txtTitle.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // lblComment
            // 
            this.lblComment.AccessibleDescription = null;
            this.lblComment.AccessibleName = null;
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Font = null;
            this.lblComment.Name = "lblComment";
            // 
            // lblYear
            // 
            this.lblYear.AccessibleDescription = null;
            this.lblYear.AccessibleName = null;
            resources.ApplyResources(this.lblYear, "lblYear");
            this.lblYear.Font = null;
            this.lblYear.Name = "lblYear";
            // 
            // lblGenre
            // 
            this.lblGenre.AccessibleDescription = null;
            this.lblGenre.AccessibleName = null;
            resources.ApplyResources(this.lblGenre, "lblGenre");
            this.lblGenre.Font = null;
            this.lblGenre.Name = "lblGenre";
            // 
            // lblTrack
            // 
            this.lblTrack.AccessibleDescription = null;
            this.lblTrack.AccessibleName = null;
            resources.ApplyResources(this.lblTrack, "lblTrack");
            this.lblTrack.Font = null;
            this.lblTrack.Name = "lblTrack";
            // 
            // lblAlbum
            // 
            this.lblAlbum.AccessibleDescription = null;
            this.lblAlbum.AccessibleName = null;
            resources.ApplyResources(this.lblAlbum, "lblAlbum");
            this.lblAlbum.Font = null;
            this.lblAlbum.Name = "lblAlbum";
            // 
            // lblArtist
            // 
            this.lblArtist.AccessibleDescription = null;
            this.lblArtist.AccessibleName = null;
            resources.ApplyResources(this.lblArtist, "lblArtist");
            this.lblArtist.Font = null;
            this.lblArtist.Name = "lblArtist";
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleDescription = null;
            this.lblTitle.AccessibleName = null;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Font = null;
            this.lblTitle.Name = "lblTitle";
            // 
            // chkComment
            // 
            this.chkComment.AccessibleDescription = null;
            this.chkComment.AccessibleName = null;
            resources.ApplyResources(this.chkComment, "chkComment");
            this.chkComment.BackgroundImage = null;
            this.chkComment.Font = null;
            this.chkComment.Icon = null;
            this.chkComment.Image = null;
            this.chkComment.Name = "chkComment";
            this.chkComment.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkComment.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkComment.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkYear
            // 
            this.chkYear.AccessibleDescription = null;
            this.chkYear.AccessibleName = null;
            resources.ApplyResources(this.chkYear, "chkYear");
            this.chkYear.BackgroundImage = null;
            this.chkYear.Font = null;
            this.chkYear.Icon = null;
            this.chkYear.Image = null;
            this.chkYear.Name = "chkYear";
            this.chkYear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkYear.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkYear.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkGenre
            // 
            this.chkGenre.AccessibleDescription = null;
            this.chkGenre.AccessibleName = null;
            resources.ApplyResources(this.chkGenre, "chkGenre");
            this.chkGenre.BackgroundImage = null;
            this.chkGenre.Font = null;
            this.chkGenre.Icon = null;
            this.chkGenre.Image = null;
            this.chkGenre.Name = "chkGenre";
            this.chkGenre.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkGenre.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkGenre.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkTrack
            // 
            this.chkTrack.AccessibleDescription = null;
            this.chkTrack.AccessibleName = null;
            resources.ApplyResources(this.chkTrack, "chkTrack");
            this.chkTrack.BackgroundImage = null;
            this.chkTrack.Font = null;
            this.chkTrack.Icon = null;
            this.chkTrack.Image = null;
            this.chkTrack.Name = "chkTrack";
            this.chkTrack.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkTrack.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkTrack.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkAlbum
            // 
            this.chkAlbum.AccessibleDescription = null;
            this.chkAlbum.AccessibleName = null;
            resources.ApplyResources(this.chkAlbum, "chkAlbum");
            this.chkAlbum.BackgroundImage = null;
            this.chkAlbum.Font = null;
            this.chkAlbum.Icon = null;
            this.chkAlbum.Image = null;
            this.chkAlbum.Name = "chkAlbum";
            this.chkAlbum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkAlbum.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkAlbum.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkArtist
            // 
            this.chkArtist.AccessibleDescription = null;
            this.chkArtist.AccessibleName = null;
            resources.ApplyResources(this.chkArtist, "chkArtist");
            this.chkArtist.BackgroundImage = null;
            this.chkArtist.Font = null;
            this.chkArtist.Icon = null;
            this.chkArtist.Image = null;
            this.chkArtist.Name = "chkArtist";
            this.chkArtist.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkArtist.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkArtist.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // chkTitle
            // 
            this.chkTitle.AccessibleDescription = null;
            this.chkTitle.AccessibleName = null;
            resources.ApplyResources(this.chkTitle, "chkTitle");
            this.chkTitle.BackgroundImage = null;
            this.chkTitle.Font = null;
            this.chkTitle.Icon = null;
            this.chkTitle.Image = null;
            this.chkTitle.Name = "chkTitle";
            this.chkTitle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkTitle.Click += new System.EventHandler(this.ControlTextChanged);
            this.chkTitle.CheckedChanged += new System.EventHandler(this.EnableControls);
            // 
            // ProgressBar1
            // 
            this.ProgressBar1.AccessibleDescription = null;
            this.ProgressBar1.AccessibleName = null;
            resources.ApplyResources(this.ProgressBar1, "ProgressBar1");
            this.ProgressBar1.BackgroundImage = null;
            this.ProgressBar1.Font = null;
            this.ProgressBar1.Name = "ProgressBar1";
            // 
            // frmEditWMA
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Name = "frmEditWMA";
            this.Activated += new System.EventHandler(this.frmEditWMA_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditWMA_FormClosing);
            this.Load += new System.EventHandler(this.frmEditWMA_Load);
            this.Controls.SetChildIndex(this.uiPanel0, 0);
            this.PanelMainContainer.ResumeLayout(false);
            this.PanelBottomContainer.ResumeLayout(false);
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
            ((System.ComponentModel.ISupportInitialize)(this.grpOther)).EndInit();
            this.grpOther.ResumeLayout(false);
            this.grpOther.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpStandard)).EndInit();
            this.grpStandard.ResumeLayout(false);
            this.grpStandard.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
