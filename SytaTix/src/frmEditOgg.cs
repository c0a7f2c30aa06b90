/*
 * Edits the tags of one or more Ogg files in a form built on EditBase. LoadData reads the first
 * file into an OggTagger, and ShowOggTags copies its values into the boxes. After the first
 * activation, any text change or checkbox click sets a dirty flag. SaveChanges writes only when
 * that flag is set: with one file it runs UpdateTags once, and with several it builds a tagger per
 * file and runs UpdateTags on each while a progress bar advances. SetFields copies the boxes into
 * whichever tagger OGG holds at that moment, so after a multi-file save OGG holds the last file's
 * tagger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using HundredMilesSoftware.UltraID3Lib;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using KS.Common;
using Luminescence.Xiph;
using System.Resources;

namespace SytaTix
{
	/// <summary>
	/// Tag editor for Ogg files. It edits one file, or applies the ticked fields to several files
	/// at once. The form shows the tags of the first file only.
	/// </summary>
	public class frmEditOgg : EditBase
	{
		/// <summary>
		/// Set on the first Activated event. Until then ControlTextChanged ignores changes, and the
		/// title box is focused only that once.
		/// </summary>
		private bool bActivated;

		/// <summary>
		/// True once LoadData has built the tagger for the first file. ShowOggTags checks it before
		/// reading OGG.
		/// </summary>
		private bool ID3ParsedOK;

		/// <summary>
		/// Set by ControlTextChanged and cleared after tags are shown. SaveChanges and the closing
		/// prompt act only while it is set.
		/// </summary>
		private bool bDirty;

		/// <summary>
		/// True when more than one file name was given. LoadData sets it, and SaveChanges and
		/// SetFields branch on it.
		/// </summary>
		private bool bMulti;

		/// <summary>
		/// Tagger for the file being read or written. LoadData points it at the first file, and a
		/// multi-file save replaces it with each file in turn.
		/// </summary>
		private OggTagger OGG;

		private IContainer components;

		/// <summary>
		/// Holds the title, artist, album, track, genre, year and comment fields. ShowWarning
		/// disables it.
		/// </summary>
		private UIGroupBox grpStandard;

		private UIGroupBox grpOther;

		private EditBox txtComment;

		private UIComboBox cboGenre;

		private EditBox txtYear;

		private EditBox txtTrack;

		private EditBox txtAlbum;

		private EditBox txtArtist;

		private EditBox txtTitle;

		private Label lblComment;

		private Label lblYear;

		private Label lblGenre;

		private Label lblTrack;

		private Label lblAlbum;

		private Label lblArtist;

		private Label lblTitle;

		private UICheckBox chkComment;

		private UICheckBox chkYear;

		private UICheckBox chkGenre;

		private UICheckBox chkTrack;

		private UICheckBox chkAlbum;

		private UICheckBox chkArtist;

		private UICheckBox chkTitle;

		private EditBox txtEncodedBy;

		private EditBox txtURL;

		private EditBox txtCopyright;

		private EditBox txtOrgArtist;

		private EditBox txtOpus;

		private EditBox txtOrchestra;

		private EditBox txtConductor;

		private EditBox txtComposer;

		private Label lblEncodedBy;

		private Label lblURL;

		private Label lblCopyright;

		private Label lblOrgArtist;

		private Label lblOpus;

		private Label lblOrchestra;

		private Label lblConductor;

		private Label lblComposer;

		private UICheckBox chkEncodedBy;

		private UICheckBox chkURL;

		private UICheckBox chkCopyright;

		private UICheckBox chkOrgArtist;

		private UICheckBox chkOpus;

		private UICheckBox chkOrchestra;

		private UICheckBox chkConductor;

		private UICheckBox chkComposer;

		/// <summary>
		/// Made visible when a multi-file save starts and filled to a percentage of files done.
		/// </summary>
		private UIProgressBar ProgressBar1;

		public frmEditOgg()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Load handler. The list is rebuilt before the lookup, because Items.Contains only finds
		/// names that FillGenres has added.
		/// </summary>
		private void frmEditOgg_Load(object sender, EventArgs e)
		{
			this.FillGenres();
			// FillGenres has just rebuilt the list. If the current text names a genre, select that
			// entry so the genre number becomes the selected value.
			if (this.cboGenre.Items.Contains(this.cboGenre.Text))
			{
				this.cboGenre.SelectedValue = this.cboGenre.Items[this.cboGenre.Text].Value;
			}
		}

		public override void ShowWarning(string strWarning)
		{
			// Both groups are disabled, so no tag can be edited while the warning is shown.
			this.grpStandard.Enabled = false;
			this.grpOther.Enabled = false;
			base.ShowWarning(strWarning);
		}

		/// <summary>
		/// The parameter hides the field of the same name, so this method never changes the bMulti
		/// field. When it is false, only the visibility changes and the checkboxes keep their
		/// positions.
		/// </summary>
		public override void EnableMultiEdit(bool bMulti)
		{
			this.lblAlbum.Visible = !bMulti;
			this.lblArtist.Visible = !bMulti;
			this.lblComment.Visible = !bMulti;
			this.lblComposer.Visible = !bMulti;
			this.lblConductor.Visible = !bMulti;
			this.lblCopyright.Visible = !bMulti;
			this.lblEncodedBy.Visible = !bMulti;
			this.lblGenre.Visible = !bMulti;
			this.lblOpus.Visible = !bMulti;
			this.lblOrchestra.Visible = !bMulti;
			this.lblOrgArtist.Visible = !bMulti;
			this.lblTitle.Visible = !bMulti;
			this.lblTrack.Visible = !bMulti;
			this.lblURL.Visible = !bMulti;
			this.lblYear.Visible = !bMulti;
			this.chkAlbum.Visible = bMulti;
			this.chkArtist.Visible = bMulti;
			this.chkComment.Visible = bMulti;
			this.chkComposer.Visible = bMulti;
			this.chkConductor.Visible = bMulti;
			this.chkCopyright.Visible = bMulti;
			this.chkEncodedBy.Visible = bMulti;
			this.chkGenre.Visible = bMulti;
			this.chkOpus.Visible = bMulti;
			this.chkOrchestra.Visible = bMulti;
			this.chkOrgArtist.Visible = bMulti;
			this.chkTitle.Visible = bMulti;
			this.chkTrack.Visible = bMulti;
			this.chkURL.Visible = bMulti;
			this.chkYear.Visible = bMulti;
			// In multi mode each checkbox takes its label's place, one pixel higher. The text
			// boxes are then enabled or disabled to match the ticks.
			if (bMulti)
			{
				this.chkAlbum.Location = this.lblAlbum.Location;
				this.chkArtist.Location = this.lblArtist.Location;
				this.chkComment.Location = this.lblComment.Location;
				this.chkComposer.Location = this.lblComposer.Location;
				this.chkConductor.Location = this.lblConductor.Location;
				this.chkCopyright.Location = this.lblCopyright.Location;
				this.chkEncodedBy.Location = this.lblEncodedBy.Location;
				this.chkGenre.Location = this.lblGenre.Location;
				this.chkOpus.Location = this.lblOpus.Location;
				this.chkOrchestra.Location = this.lblOrchestra.Location;
				this.chkOrgArtist.Location = this.lblOrgArtist.Location;
				this.chkTitle.Location = this.lblTitle.Location;
				this.chkTrack.Location = this.lblTrack.Location;
				this.chkURL.Location = this.lblURL.Location;
				this.chkYear.Location = this.lblYear.Location;
				checked
				{
					this.chkAlbum.Top -= 1;
					this.chkArtist.Top -= 1;
					this.chkComment.Top -= 1;
					this.chkComposer.Top -= 1;
					this.chkConductor.Top -= 1;
					this.chkCopyright.Top -= 1;
					this.chkEncodedBy.Top -= 1;
					this.chkGenre.Top -= 1;
					this.chkOpus.Top -= 1;
					this.chkOrchestra.Top -= 1;
					this.chkOrgArtist.Top -= 1;
					this.chkTitle.Top -= 1;
					this.chkTrack.Top -= 1;
					this.chkURL.Top -= 1;
					this.chkYear.Top -= 1;
					// Runs after the moves, so each box starts out enabled only if its checkbox is
					// ticked.
					this.EnableControls();
				}
			}
		}

		/// <summary>
		/// Clears the combo first, so calling this again does not duplicate the entries.
		/// </summary>
		private void FillGenres()
		{
			this.cboGenre.Items.Clear();
			GenreInfoCollection genreInfoCollection = new GenreInfoCollection();
			foreach (GenreInfo genre in genreInfoCollection)
			{
				// Each entry shows the genre name and carries the genre number as its value.
				this.cboGenre.Items.Add(genre.Name, genre.Number);
			}
		}

		/// <summary>
		/// Form for calls from code. The event form below is wired to every checkbox's
		/// CheckedChanged.
		/// </summary>
		private void EnableControls()
		{
			this.EnableControls(null, null);
		}

		/// <summary>
		/// Reads pFilename on each call, so the file list must be set before any checkbox changes.
		/// </summary>
		private void EnableControls(object sender, EventArgs e)
		{
			// With a single file every box stays enabled, whatever the checkboxes say.
			if (this.pFilename.Length > 1)
			{
				this.txtAlbum.Enabled = this.chkAlbum.Checked;
				this.txtArtist.Enabled = this.chkArtist.Checked;
				this.txtComment.Enabled = this.chkComment.Checked;
				this.txtComposer.Enabled = this.chkComposer.Checked;
				this.txtConductor.Enabled = this.chkConductor.Checked;
				this.txtCopyright.Enabled = this.chkCopyright.Checked;
				this.txtEncodedBy.Enabled = this.chkEncodedBy.Checked;
				this.cboGenre.Enabled = this.chkGenre.Checked;
				this.txtOpus.Enabled = this.chkOpus.Checked;
				this.txtOrchestra.Enabled = this.chkOrchestra.Checked;
				this.txtOrgArtist.Enabled = this.chkOrgArtist.Checked;
				this.txtTitle.Enabled = this.chkTitle.Checked;
				this.txtTrack.Enabled = this.chkTrack.Checked;
				this.txtURL.Enabled = this.chkURL.Checked;
				this.txtYear.Enabled = this.chkYear.Checked;
			}
		}

		/// <summary>
		/// Returns false if the base load fails or the first file's tags cannot be read. In the
		/// second case the error message is shown here.
		/// </summary>
		public override bool LoadData()
		{
			if (!base.LoadData())
			{
				return false;
			}
			string strFilename = this.pFilename[0];
			// In multi mode only the first file is read, so the values shown come from that file.
			this.bMulti = (this.pFilename.Length > 1);
			if (this.bMulti)
			{
				// The file count and the first file name are passed as the first and second format
				// arguments.
				this.txtPath.Text = string.Format(Properties.Resources.EditMultiCaption, this.pFilename.Length, this.pFilename[0]);
			}
			else
			{
				this.txtPath.Text = strFilename;
			}
			// Stays false if the tagger cannot be built, and ShowOggTags then refuses to fill the
			// form.
			this.ID3ParsedOK = false;
			try
			{
				this.OGG = new OggTagger(strFilename);
			}
			catch (Exception ex)
			{
				Program.ErrMsgBox(string.Format(Properties.Resources.ErrorReadingTags, ex.Message));
				return false;
			}
			this.ID3ParsedOK = true;
			this.ShowOggTags();
			this.bDirty = false;
			return true;
		}

		/// <summary>
		/// Applies Strings.GetSafeString and then trims the result, so leading and trailing spaces
		/// are never shown.
		/// </summary>
		private string FixOggTag(string Tag)
		{
			return Strings.GetSafeString(Tag).Trim();
		}

		/// <summary>
		/// Reads a named entry from OtherTags, which maps each tag name to a list of values.
		/// </summary>
		private string GetOtherTag(string Tag)
		{
			string result;
			// A missing tag or an empty value list both show as an empty string. Only the first
			// value of a tag is shown.
			if (!this.OGG.OtherTags.ContainsKey(Tag))
			{
				return "";
			}
			List<string> list = this.OGG.OtherTags[Tag];
			if (list.Count > 0)
			{
				result = Strings.GetSafeString(list[0]).Trim();
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Standard fields come from properties of OGG and the rest from OtherTags by name.
		/// SetFields writes to the same properties and names, so a change to a mapping must be made
		/// in both methods.
		/// </summary>
		private bool ShowOggTags()
		{
			if (!this.ID3ParsedOK)
			{
				return false;
			}
			this.txtArtist.Text = this.FixOggTag(this.OGG.Artist);
			this.txtAlbum.Text = this.FixOggTag(this.OGG.Album);
			this.txtTitle.Text = this.FixOggTag(this.OGG.Title);
			this.txtTrack.Text = this.FixOggTag(this.OGG.TrackNumber);
			// The genre is stored and shown as text, so a value that is not in the list still
			// appears in the combo.
			this.cboGenre.Text = this.FixOggTag(this.OGG.Genre);
			this.txtYear.Text = this.FixOggTag(this.OGG.Date);
			this.txtComment.Text = this.FixOggTag(this.OGG.Comment);
			this.txtComposer.Text = this.GetOtherTag("Composer");
			this.txtConductor.Text = this.GetOtherTag("Conductor");
			// The Opus box maps to the "Subtitle" tag, and the Orchestra box maps to Performer.
			this.txtOpus.Text = this.GetOtherTag("Subtitle");
			this.txtOrchestra.Text = this.FixOggTag(this.OGG.Performer);
			this.txtOrgArtist.Text = this.GetOtherTag("OriginalArtist");
			this.txtCopyright.Text = this.FixOggTag(this.OGG.Copyright);
			this.txtURL.Text = this.GetOtherTag("WebAddress");
			this.txtEncodedBy.Text = this.GetOtherTag("EncodedBy");
			// Needed because setting Text raises TextChanged, which sets the flag once the form
			// has been activated.
			this.bDirty = false;
			return true;
		}

		/// <summary>
		/// Only the first activation moves focus to the title with nothing selected. Later
		/// activations leave the focus where the user left it.
		/// </summary>
		private void frmEditOgg_Activated(object sender, EventArgs e)
		{
			if (!this.bActivated)
			{
				this.bActivated = true;
				this.txtTitle.Focus();
				this.txtTitle.SelectionStart = 0;
				this.txtTitle.SelectionLength = 0;
			}
		}

		/// <summary>
		/// Shared by every box's TextChanged and every checkbox's Click, so ticking or unticking a
		/// field also counts as a change.
		/// </summary>
		private void ControlTextChanged(object sender, EventArgs e)
		{
			// Text changes before the first activation are ignored. This keeps the loading of tag
			// values from marking the form dirty.
			if (this.bActivated)
			{
				this.bDirty = true;
			}
		}

		/// <summary>
		/// Handler for the URL box's Go button. The trimmed text goes through Strings.FixURL and,
		/// if the result is not empty, is opened with Process.Start. A failure is shown as a
		/// message instead of being thrown.
		/// </summary>
		private void txtURL_ButtonClick(object sender, EventArgs e)
		{
			string strURL = Strings.FixURL(this.txtURL.Text.Trim());
			if (strURL != "")
			{
				try
				{
					Process.Start(strURL);
				}
				catch (Exception ex)
				{
					Program.ErrMsgBox(ex.Message);
				}
			}
		}

		private bool IsDirty()
		{
			return this.bDirty;
		}

		private void frmEditOgg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The prompt appears only when the user closes a dirty form some other way than the
			// buttons. Yes saves, and keeps the form open if saving fails. No closes and discards
			// the changes. Cancel keeps the form open.
			if (!this.bClosedByButton && e.CloseReason == CloseReason.UserClosing && this.IsDirty())
			{
				switch (Program.QuestionMsgBox(Properties.Resources.EditQuerySaveChanges))
				{
				case DialogResult.Yes:
					if (!this.SaveChanges())
					{
						e.Cancel = true;
						return;
					}
					// After a successful save the close goes ahead, because e.Cancel stays false.
					break;
				case DialogResult.No:
					return;
				case DialogResult.Cancel:
					e.Cancel = true;
					return;
				}
			}
		}

		public override bool SaveChanges()
		{
			// With nothing changed, this reports success and writes no file.
			if (!this.IsDirty())
			{
				return true;
			}
			// Set before any file is written, so it stays set even if writing fails.
			this.bChanged = true;
			bool result;
			// Single file: the tagger built by LoadData is written, and the wait cursor is
			// restored whatever the result.
			if (!this.bMulti)
			{
				Program.CursorWait();
				result = this.UpdateTags();
				Program.CursorDefault();
				return result;
			}
			this.ProgressBar1.Visible = true;
			Program.CursorWait();
			checked
			{
				int iDone = 0;
				// Files are written in the order given. For example, if the second of three files
				// fails, the first keeps its new tags and the third is never opened.
				for (int i = 0; i < this.pFilename.Length; i++)
				{
					string oggfile = this.pFilename[i];
					try
					{
						// Each file gets its own tagger. The loop stops at the first file that
						// cannot be read or saved, and files already processed keep their new
						// tags.
						this.OGG = new OggTagger(oggfile);
					}
					catch (Exception ex)
					{
						Program.CursorDefault();
						this.ProgressBar1.Visible = false;
						Program.ErrMsgBox(string.Format(Properties.Resources.EditErrorUpdatingTag, oggfile, ex.Message));
						return false;
					}
					// UpdateTags has already shown its own error message, so none is shown here.
					if (!this.UpdateTags())
					{
						Program.CursorDefault();
						return false;
					}
					iDone++;
					// Integer percentage of files done, for example 3 files gives 33, 66 and then
					// 100.
					this.ProgressBar1.Value = iDone * 100 / this.pFilename.Length;
					this.ProgressBar1.Update();
				}
				Program.CursorDefault();
				return true;
			}
		}

		/// <summary>
		/// Copies the form into the current tagger and then saves it. A save error is shown here
		/// and returned as false, so callers do not show a second message.
		/// </summary>
		private bool UpdateTags()
		{
			this.SetFields();
			try
			{
				this.OGG.SaveTag();
			}
			catch (Exception ex)
			{
				Program.ErrMsgBox(ex.Message);
				return false;
			}
			return true;
		}

		private void SetFields()
		{
			// With one file every field is written, including empty ones. With several files only
			// ticked fields are written, so unticked tags keep each file's own value.
			if (!this.bMulti || this.chkAlbum.Checked)
			{
				this.OGG.Album = this.txtAlbum.Text.Trim();
			}
			if (!this.bMulti || this.chkArtist.Checked)
			{
				this.OGG.Artist = this.txtArtist.Text.Trim();
			}
			if (!this.bMulti || this.chkTitle.Checked)
			{
				this.OGG.Title = this.txtTitle.Text.Trim();
			}
			if (!this.bMulti || this.chkGenre.Checked)
			{
				this.OGG.Genre = this.cboGenre.Text.Trim();
			}
			if (!this.bMulti || this.chkComment.Checked)
			{
				this.OGG.Comment = this.txtComment.Text.Trim();
			}
			if (!this.bMulti || this.chkYear.Checked)
			{
				this.OGG.Date = this.txtYear.Text.Trim();
			}
			if (!this.bMulti || this.chkTrack.Checked)
			{
				this.OGG.TrackNumber = this.txtTrack.Text.Trim();
			}
			if (!this.bMulti || this.chkComposer.Checked)
			{
				// Extra tags go through SetOtherTag, under the same names that GetOtherTag reads
				// in ShowOggTags.
				this.OGG.SetOtherTag("Composer", this.txtComposer.Text.Trim());
			}
			if (!this.bMulti || this.chkConductor.Checked)
			{
				this.OGG.SetOtherTag("Conductor", this.txtConductor.Text.Trim());
			}
			if (!this.bMulti || this.chkOpus.Checked)
			{
				this.OGG.SetOtherTag("Subtitle", this.txtOpus.Text.Trim());
			}
			if (!this.bMulti || this.chkOrchestra.Checked)
			{
				this.OGG.Performer = this.txtOrchestra.Text.Trim();
			}
			if (!this.bMulti || this.chkOrgArtist.Checked)
			{
				this.OGG.SetOtherTag("OriginalArtist", this.txtOrgArtist.Text.Trim());
			}
			if (!this.bMulti || this.chkCopyright.Checked)
			{
				this.OGG.Copyright = this.txtCopyright.Text.Trim();
			}
			if (!this.bMulti || this.chkURL.Checked)
			{
				this.OGG.SetOtherTag("WebAddress", this.txtURL.Text.Trim());
			}
			if (!this.bMulti || this.chkEncodedBy.Checked)
			{
				this.OGG.SetOtherTag("EncodedBy", this.txtEncodedBy.Text.Trim());
			}
		}

		/// <summary>
		/// Checks the track first and then the year. The first failure shows a message, focuses
		/// that box and returns false, so the later check is skipped. The checks read the box text
		/// even when a field is unticked in multi mode.
		/// </summary>
		public override bool IsValid()
		{
			// A blank track is allowed; otherwise it must be numeric.
			if (this.txtTrack.Text.Trim() != "" && !Strings.IsNumeric(this.txtTrack.Text.Trim()))
			{
				Program.ErrMsgBox(Properties.Resources.EditValidateTrack);
				this.txtTrack.Focus();
				return false;
			}
			string strYear = this.txtYear.Text.Trim();
			// The year may be blank; otherwise it must be exactly four numeric characters. For
			// example, "" and "1999" pass, while "99" and "19a9" fail.
			if ((strYear.Length != 0 && strYear.Length != 4) || (strYear.Length > 0 && !Strings.IsNumeric(strYear)))
			{
				Program.ErrMsgBox(Properties.Resources.EditValidateYear);
				this.txtYear.Focus();
				return false;
			}
			return true;
		}

		private void cmdAutoFill_Click(object sender, EventArgs e)
		{
			// Does nothing when no file name is set.
			if (this.pFilename.Length < 1)
			{
				return;
			}
			checked
			{
				// Uses the first file's name without its extension.
				string filename = Strings.GetFilename(this.pFilename[0]);
				// The base name drops as many trailing characters as the extension string has. For
				// example, "Artist - Song.ogg" with the extension ".ogg" gives "Artist - Song".
				string extension = Strings.GetExtension(filename, true);
				string strBase = Strings.StrLeft(filename, filename.Length - extension.Length);
				// The name is split at the first dash. The code treats 0 as no dash and the result
				// as a one-based position. For example, "Artist - Song" gives artist "Artist" and
				// title "Song", while a name without a dash fills only the title.
				int iPos = Strings.InStr(strBase, "-");
				// Once the form has been activated, setting these boxes marks it dirty through
				// TextChanged, so filled values are saved like typed ones.
				if (iPos == 0)
				{
					this.txtTitle.Text = strBase.Trim();
				}
				else
				{
					this.txtArtist.Text = Strings.StrLeft(strBase, iPos - 1).Trim();
					this.txtTitle.Text = Strings.StrMid(strBase, iPos + 1).Trim();
				}
			}
		}

		/// <summary>
		/// Disposes the components container, when one exists, only when disposing is true, and
		/// then lets the base class release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and applies their layout and text from the form's resources. It
		/// wires each text box's TextChanged and each checkbox's Click to ControlTextChanged, and
		/// each checkbox's CheckedChanged to EnableControls. It also wires the URL box's Go button
		/// and the form's Load, Activated and FormClosing events to their handlers.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditOgg));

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
			((System.ComponentModel.ISupportInitialize)(this.grpStandard)).BeginInit();
			this.grpStandard.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpOther)).BeginInit();
			this.grpOther.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.PanelMainContainer, "PanelMainContainer");
			this.PanelMainContainer.BackgroundImage = null;
			this.PanelMainContainer.Controls.Add(this.grpOther);
			this.PanelMainContainer.Controls.Add(this.grpStandard);
			resources.ApplyResources(this.PanelBottomContainer, "PanelBottomContainer");
			this.PanelBottomContainer.BackgroundImage = null;
			this.PanelBottomContainer.Controls.Add(this.ProgressBar1);
			this.PanelBottomContainer.Controls.SetChildIndex(this.cmdOK, 0);
			this.PanelBottomContainer.Controls.SetChildIndex(this.cmdCancel, 0);
			this.PanelBottomContainer.Controls.SetChildIndex(this.ProgressBar1, 0);
			resources.ApplyResources(this.PanelTopContainer, "PanelTopContainer");
			this.PanelTopContainer.BackgroundImage = null;
			resources.ApplyResources(this.cmdOK, "cmdOK");
			this.cmdOK.BackgroundImage = null;
			resources.ApplyResources(this.cmdCancel, "cmdCancel");
			this.cmdCancel.BackgroundImage = null;
			resources.ApplyResources(this.cmdAutoFill, "cmdAutoFill");
			this.cmdAutoFill.BackgroundImage = null;
			this.cmdAutoFill.Click += new System.EventHandler(this.cmdAutoFill_Click);
			resources.ApplyResources(this.txtPath, "txtPath");
			this.txtPath.BackgroundImage = null;
			this.txtPath.Image = null;
			this.uiPanelManager1.DefaultPanelSettings.AutoHideButtonVisible = (bool)resources.GetObject("uiPanelManager1.DefaultPanelSettings.AutoHideButtonVisible");
			this.uiPanelManager1.DefaultPanelSettings.BorderCaption = (bool)resources.GetObject("uiPanelManager1.DefaultPanelSettings.BorderCaption");
			this.uiPanelManager1.DefaultPanelSettings.CaptionHeight = (int)resources.GetObject("uiPanelManager1.DefaultPanelSettings.CaptionHeight");
			this.uiPanelManager1.DefaultPanelSettings.CaptionVisible = (bool)resources.GetObject("uiPanelManager1.DefaultPanelSettings.CaptionVisible");
			this.uiPanelManager1.DefaultPanelSettings.CloseButtonVisible = (bool)resources.GetObject("uiPanelManager1.DefaultPanelSettings.CloseButtonVisible");
			this.uiPanelManager1.DefaultPanelSettings.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseInnerControlArea;
			this.uiPanelManager1.ImageList = null;
			this.uiPanelManager1.LargeImageList = null;
			this.uiPanelManager1.LayoutStream = null;
			resources.ApplyResources(this.uiPanelManager1, "uiPanelManager1");
			this.uiPanelManager1.TabbedMdiSettings.AllowDrag = (bool)resources.GetObject("uiPanelManager1.TabbedMdiSettings.AllowDrag");
			this.uiPanelManager1.TabbedMdiSettings.MaxTabSize = (int)resources.GetObject("uiPanelManager1.TabbedMdiSettings.MaxTabSize");
			this.uiPanelManager1.TabbedMdiSettings.ShowCloseButton = (bool)resources.GetObject("uiPanelManager1.TabbedMdiSettings.ShowCloseButton");
			this.uiPanelManager1.TabbedMdiSettings.TabCaptionTrimming = (System.Drawing.StringTrimming)resources.GetObject("uiPanelManager1.TabbedMdiSettings.TabCaptionTrimming");
			this.uiPanelManager1.TabbedMdiSettings.UseFormIcons = (bool)resources.GetObject("uiPanelManager1.TabbedMdiSettings.UseFormIcons");
			this.uiPanel0.Id = new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e");
			this.uiPanel0.StaticGroup = true;
			this.PanelTop.Id = new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389");
			this.uiPanel0.Panels.Add(this.PanelTop);
			this.PanelMain.Id = new System.Guid("32df7889-df00-427c-a953-6a75741c7da1");
			this.uiPanel0.Panels.Add(this.PanelMain);
			this.PanelBottom.Id = new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573");
			this.uiPanel0.Panels.Add(this.PanelBottom);
			this.uiPanelManager1.Panels.Add(this.uiPanel0);
			this.uiPanelManager1.BeginPanelInfo();
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(571, 419), true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 40, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("32df7889-df00-427c-a953-6a75741c7da1"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 319, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573"), new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), 40, true);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("45e075fb-81af-4b2a-a494-c3bc6629d78e"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("227f9a82-b97b-48f3-bd16-7d7645588389"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("32df7889-df00-427c-a953-6a75741c7da1"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("a50f7a9e-0bfc-4bd0-b087-1d7399835573"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.EndPanelInfo();
			resources.ApplyResources(this.uiPanel0, "uiPanel0");
			this.uiPanel0.BackgroundImage = null;
			this.uiPanel0.Icon = null;
			this.uiPanel0.Image = null;
			this.uiPanel0.LargeIcon = null;
			this.uiPanel0.LargeImage = null;
			resources.ApplyResources(this.PanelTop, "PanelTop");
			this.PanelTop.BackgroundImage = null;
			this.PanelTop.Icon = null;
			this.PanelTop.Image = null;
			this.PanelTop.LargeIcon = null;
			this.PanelTop.LargeImage = null;
			resources.ApplyResources(this.PanelMain, "PanelMain");
			this.PanelMain.BackgroundImage = null;
			this.PanelMain.Icon = null;
			this.PanelMain.Image = null;
			this.PanelMain.LargeIcon = null;
			this.PanelMain.LargeImage = null;
			resources.ApplyResources(this.PanelBottom, "PanelBottom");
			this.PanelBottom.BackgroundImage = null;
			this.PanelBottom.Icon = null;
			this.PanelBottom.Image = null;
			this.PanelBottom.LargeIcon = null;
			this.PanelBottom.LargeImage = null;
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
			this.grpStandard.Icon = null;
			this.grpStandard.Image = null;
			this.grpStandard.Name = "grpStandard";
			this.grpStandard.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
			resources.ApplyResources(this.txtComment, "txtComment");
			this.txtComment.BackgroundImage = null;
			this.txtComment.Image = null;
			this.txtComment.Multiline = true;
			this.txtComment.Name = "txtComment";
			this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtComment.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtComment.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.cboGenre, "cboGenre");
			this.cboGenre.BackgroundImage = null;
			this.cboGenre.ImageList = null;
			this.cboGenre.Name = "cboGenre";
			this.cboGenre.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.cboGenre.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtYear, "txtYear");
			this.txtYear.BackgroundImage = null;
			this.txtYear.Image = null;
			this.txtYear.Name = "txtYear";
			this.txtYear.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtYear.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtTrack, "txtTrack");
			this.txtTrack.BackgroundImage = null;
			this.txtTrack.Image = null;
			this.txtTrack.Name = "txtTrack";
			this.txtTrack.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtTrack.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtAlbum, "txtAlbum");
			this.txtAlbum.BackgroundImage = null;
			this.txtAlbum.Image = null;
			this.txtAlbum.Name = "txtAlbum";
			this.txtAlbum.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtAlbum.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtArtist, "txtArtist");
			this.txtArtist.BackgroundImage = null;
			this.txtArtist.Image = null;
			this.txtArtist.Name = "txtArtist";
			this.txtArtist.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtArtist.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtTitle, "txtTitle");
			this.txtTitle.BackgroundImage = null;
			this.txtTitle.Image = null;
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtTitle.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.lblComment, "lblComment");
			this.lblComment.Name = "lblComment";
			resources.ApplyResources(this.lblYear, "lblYear");
			this.lblYear.Name = "lblYear";
			resources.ApplyResources(this.lblGenre, "lblGenre");
			this.lblGenre.Name = "lblGenre";
			resources.ApplyResources(this.lblTrack, "lblTrack");
			this.lblTrack.Name = "lblTrack";
			resources.ApplyResources(this.lblAlbum, "lblAlbum");
			this.lblAlbum.Name = "lblAlbum";
			resources.ApplyResources(this.lblArtist, "lblArtist");
			this.lblArtist.Name = "lblArtist";
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			resources.ApplyResources(this.chkComment, "chkComment");
			this.chkComment.BackgroundImage = null;
			this.chkComment.Icon = null;
			this.chkComment.Image = null;
			this.chkComment.Name = "chkComment";
			this.chkComment.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkComment.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkComment.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkYear, "chkYear");
			this.chkYear.BackgroundImage = null;
			this.chkYear.Icon = null;
			this.chkYear.Image = null;
			this.chkYear.Name = "chkYear";
			this.chkYear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkYear.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkYear.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkGenre, "chkGenre");
			this.chkGenre.BackgroundImage = null;
			this.chkGenre.Icon = null;
			this.chkGenre.Image = null;
			this.chkGenre.Name = "chkGenre";
			this.chkGenre.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkGenre.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkGenre.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkTrack, "chkTrack");
			this.chkTrack.BackgroundImage = null;
			this.chkTrack.Icon = null;
			this.chkTrack.Image = null;
			this.chkTrack.Name = "chkTrack";
			this.chkTrack.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkTrack.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkTrack.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkAlbum, "chkAlbum");
			this.chkAlbum.BackgroundImage = null;
			this.chkAlbum.Icon = null;
			this.chkAlbum.Image = null;
			this.chkAlbum.Name = "chkAlbum";
			this.chkAlbum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkAlbum.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkAlbum.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkArtist, "chkArtist");
			this.chkArtist.BackgroundImage = null;
			this.chkArtist.Icon = null;
			this.chkArtist.Image = null;
			this.chkArtist.Name = "chkArtist";
			this.chkArtist.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkArtist.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkArtist.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkTitle, "chkTitle");
			this.chkTitle.BackgroundImage = null;
			this.chkTitle.Icon = null;
			this.chkTitle.Image = null;
			this.chkTitle.Name = "chkTitle";
			this.chkTitle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkTitle.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkTitle.CheckedChanged += new System.EventHandler(this.EnableControls);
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
			this.grpOther.Icon = null;
			this.grpOther.Image = null;
			this.grpOther.Name = "grpOther";
			this.grpOther.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
			resources.ApplyResources(this.txtEncodedBy, "txtEncodedBy");
			this.txtEncodedBy.BackgroundImage = null;
			this.txtEncodedBy.Image = null;
			this.txtEncodedBy.Name = "txtEncodedBy";
			this.txtEncodedBy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtEncodedBy.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtURL, "txtURL");
			this.txtURL.BackgroundImage = null;
			this.txtURL.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.TextButton;
			this.txtURL.ButtonText = "Go";
			this.txtURL.Image = null;
			this.txtURL.Name = "txtURL";
			this.txtURL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtURL.ButtonClick += new System.EventHandler(this.txtURL_ButtonClick);
			this.txtURL.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtCopyright, "txtCopyright");
			this.txtCopyright.BackgroundImage = null;
			this.txtCopyright.Image = null;
			this.txtCopyright.Name = "txtCopyright";
			this.txtCopyright.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtCopyright.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtOrgArtist, "txtOrgArtist");
			this.txtOrgArtist.BackgroundImage = null;
			this.txtOrgArtist.Image = null;
			this.txtOrgArtist.Name = "txtOrgArtist";
			this.txtOrgArtist.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtOrgArtist.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtOpus, "txtOpus");
			this.txtOpus.BackgroundImage = null;
			this.txtOpus.Image = null;
			this.txtOpus.Name = "txtOpus";
			this.txtOpus.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtOpus.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtOrchestra, "txtOrchestra");
			this.txtOrchestra.BackgroundImage = null;
			this.txtOrchestra.Image = null;
			this.txtOrchestra.Name = "txtOrchestra";
			this.txtOrchestra.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtOrchestra.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtConductor, "txtConductor");
			this.txtConductor.BackgroundImage = null;
			this.txtConductor.Image = null;
			this.txtConductor.Name = "txtConductor";
			this.txtConductor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtConductor.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.txtComposer, "txtComposer");
			this.txtComposer.BackgroundImage = null;
			this.txtComposer.Image = null;
			this.txtComposer.Name = "txtComposer";
			this.txtComposer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			this.txtComposer.TextChanged += new System.EventHandler(this.ControlTextChanged);
			resources.ApplyResources(this.lblEncodedBy, "lblEncodedBy");
			this.lblEncodedBy.Name = "lblEncodedBy";
			resources.ApplyResources(this.lblURL, "lblURL");
			this.lblURL.Name = "lblURL";
			resources.ApplyResources(this.lblCopyright, "lblCopyright");
			this.lblCopyright.Name = "lblCopyright";
			resources.ApplyResources(this.lblOrgArtist, "lblOrgArtist");
			this.lblOrgArtist.Name = "lblOrgArtist";
			resources.ApplyResources(this.lblOpus, "lblOpus");
			this.lblOpus.Name = "lblOpus";
			resources.ApplyResources(this.lblOrchestra, "lblOrchestra");
			this.lblOrchestra.Name = "lblOrchestra";
			resources.ApplyResources(this.lblConductor, "lblConductor");
			this.lblConductor.Name = "lblConductor";
			resources.ApplyResources(this.lblComposer, "lblComposer");
			this.lblComposer.Name = "lblComposer";
			resources.ApplyResources(this.chkEncodedBy, "chkEncodedBy");
			this.chkEncodedBy.BackgroundImage = null;
			this.chkEncodedBy.Icon = null;
			this.chkEncodedBy.Image = null;
			this.chkEncodedBy.Name = "chkEncodedBy";
			this.chkEncodedBy.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkEncodedBy.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkEncodedBy.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkURL, "chkURL");
			this.chkURL.BackgroundImage = null;
			this.chkURL.Icon = null;
			this.chkURL.Image = null;
			this.chkURL.Name = "chkURL";
			this.chkURL.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkURL.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkURL.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkCopyright, "chkCopyright");
			this.chkCopyright.BackgroundImage = null;
			this.chkCopyright.Icon = null;
			this.chkCopyright.Image = null;
			this.chkCopyright.Name = "chkCopyright";
			this.chkCopyright.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkCopyright.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkCopyright.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkOrgArtist, "chkOrgArtist");
			this.chkOrgArtist.BackgroundImage = null;
			this.chkOrgArtist.Icon = null;
			this.chkOrgArtist.Image = null;
			this.chkOrgArtist.Name = "chkOrgArtist";
			this.chkOrgArtist.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkOrgArtist.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkOrgArtist.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkOpus, "chkOpus");
			this.chkOpus.BackgroundImage = null;
			this.chkOpus.Icon = null;
			this.chkOpus.Image = null;
			this.chkOpus.Name = "chkOpus";
			this.chkOpus.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkOpus.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkOpus.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkOrchestra, "chkOrchestra");
			this.chkOrchestra.BackgroundImage = null;
			this.chkOrchestra.Icon = null;
			this.chkOrchestra.Image = null;
			this.chkOrchestra.Name = "chkOrchestra";
			this.chkOrchestra.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkOrchestra.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkOrchestra.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkConductor, "chkConductor");
			this.chkConductor.BackgroundImage = null;
			this.chkConductor.Icon = null;
			this.chkConductor.Image = null;
			this.chkConductor.Name = "chkConductor";
			this.chkConductor.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkConductor.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkConductor.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.chkComposer, "chkComposer");
			this.chkComposer.BackgroundImage = null;
			this.chkComposer.Icon = null;
			this.chkComposer.Image = null;
			this.chkComposer.Name = "chkComposer";
			this.chkComposer.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.chkComposer.Click += new System.EventHandler(this.ControlTextChanged);
			this.chkComposer.CheckedChanged += new System.EventHandler(this.EnableControls);
			resources.ApplyResources(this.ProgressBar1, "ProgressBar1");
			this.ProgressBar1.BackgroundImage = null;
			this.ProgressBar1.Name = "ProgressBar1";
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			base.Name = "frmEditOgg";
			base.Activated += new System.EventHandler(this.frmEditOgg_Activated);
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditOgg_FormClosing);
			base.Load += new System.EventHandler(this.frmEditOgg_Load);
			base.Controls.SetChildIndex(this.uiPanel0, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.grpStandard)).EndInit();
			this.grpStandard.ResumeLayout(false);
			this.grpStandard.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpOther)).EndInit();
			this.grpOther.ResumeLayout(false);
			this.grpOther.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
