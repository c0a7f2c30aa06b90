/*
 * Lets the user view and edit ID3 tags of one or several MP3 files through a single shared
 * UltraID3 instance. LoadData reads the first file, picks which tag version to show and which
 * versions to save, and ShowID3Tags copies that tag into the text boxes. Text and checkbox events
 * mark the form dirty and may turn on version 2 saving through SetV2. SaveChanges writes the form
 * values back: directly for a single file, or by re-reading each file into the same instance and
 * calling UpdateTags, where SetFields fills both tag versions from the boxes. In multi-file mode a
 * checkbox beside each field decides whether that field is written.
 */
using System.Windows.Forms;
using Janus;
using HundredMilesSoftware.UltraID3Lib;
using KS.Common;
using System;

namespace SytaTix
{
	public partial class frmEditMP3 : EditBase
	{
		/// <summary>
		/// One reader/writer shared by every method; in multi-file saving it is re-read per file,
		/// so it holds only the file being processed at that moment.
		/// </summary>
		private HundredMilesSoftware.UltraID3Lib.UltraID3 ID3;
		/// <summary>
		/// Set only after a successful Read in LoadData; ShowID3Tags and the read-version radio
		/// handlers do nothing while it is false.
		/// </summary>
		private bool ID3ParsedOK;
		private bool bDirty;
		private bool bMulti;
		/// <summary>
		/// True when the first file already has a version 2 tag; SetV2 then leaves the version 2
		/// save choice alone.
		/// </summary>
		private bool bHasV2Tag;

		public frmEditMP3() : base()
		{
			InitializeComponent();
			ID3 = new HundredMilesSoftware.UltraID3Lib.UltraID3();
		}

		private void frmEditMP3_Load(object sender, System.EventArgs e)
		{
			// Items carry the genre name as text and the genre number as value; if the text
			// already in the box matches an item, that item is selected so SetFields can read its
			// number.
			FillGenres();
			if (cboGenre.Items.Contains(cboGenre.Text))
				cboGenre.SelectedValue = cboGenre.Items[cboGenre.Text].Value;
		}

		/// <summary>
		/// Hides the save choices and disables all editing before the base class shows the warning,
		/// so the tags cannot be changed.
		/// </summary>
		public override void ShowWarning(string strWarning)
		{
			lblSaveID3.Visible = false;
			chkSaveID3V1.Visible = false;
			chkSaveID3V2.Visible = false;
			grpID3V12.Enabled = false;
			grpID3V2.Enabled = false;
			radReadID3V1.Enabled = false;
			radReadID3V2.Enabled = false;
			base.ShowWarning(strWarning);
		}

        /// <summary>
        /// Uses the parameter, not the field of the same name, which LoadData sets. In multi-file
        /// mode each label is replaced by a checkbox placed at the label's spot and raised by one
        /// pixel, so the user ticks the fields to overwrite in every file.
        /// </summary>
        public override void EnableMultiEdit(bool bMulti) {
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

			if (bMulti) {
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
				chkAlbum.Top-=1;
				chkArtist.Top-=1;
				chkComment.Top-=1;
				chkComposer.Top-=1;
				chkConductor.Top-=1;
				chkCopyright.Top-=1;
				chkEncodedBy.Top-=1;
				chkGenre.Top-=1;
				chkOpus.Top-=1;
				chkOrchestra.Top-=1;
				chkOrgArtist.Top-=1;
				chkTitle.Top-=1;
				chkTrack.Top-=1;
				chkURL.Top-=1;
				chkYear.Top-=1;
				// Applies the initial checkbox states, which leaves each edit box disabled until
				// its checkbox is ticked.
				EnableControls();
			}
		}

		void FillGenres() {
			cboGenre.Items.Clear();
			HundredMilesSoftware.UltraID3Lib.GenreInfoCollection  Genres;
			Genres = new HundredMilesSoftware.UltraID3Lib.GenreInfoCollection();
			foreach(HundredMilesSoftware.UltraID3Lib.GenreInfo Genre in Genres)
				cboGenre.Items.Add(Genre.Name, Genre.Number);
		}

		void EnableControls() {
			EnableControls(null, null);
		}

		void EnableControls(System.Object sender, System.EventArgs e) {
			// Only with more than one file; for a single file the edit boxes stay enabled
			// regardless of the hidden checkboxes.
			if (pFilename.Length > 1) {
				txtAlbum.Enabled = chkAlbum.Checked;
				txtArtist.Enabled = chkArtist.Checked;
				txtComment.Enabled = chkComment.Checked;
				txtComposer.Enabled = chkComposer.Checked;
				txtConductor.Enabled = chkConductor.Checked;
				txtCopyright.Enabled = chkCopyright.Checked;
				txtEncodedBy.Enabled = chkEncodedBy.Checked;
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

        public override bool LoadData() {
			if (!base.LoadData()) return false;
			// Only the first file is read for display, even when several are selected.
			string Filename = pFilename[0];
			bMulti = pFilename.Length > 1;
			if (bMulti) {
				txtPath.Text = string.Format(Properties.Resources.EditMultiCaption, pFilename.Length.ToString(), pFilename[0]);
			}  else {
				txtPath.Text = Filename;
			}
			ID3ParsedOK = false;
			try {
				// A read failure shows the error and returns false with ID3ParsedOK still false.
				ID3.Read(Filename);
			} catch (System.Exception Ex) {
                Program.ErrMsgBox(string.Format(Properties.Resources.ErrorReadingTags, Ex.Message));
				return false;
			}
			ID3ParsedOK = true;
			bHasV2Tag = false;
			radReadID3V1.Enabled = ID3.ID3v1Tag.FoundFlag;
			radReadID3V2.Enabled = ID3.ID3v23Tag.FoundFlag;
			// Both tags found: show version 2 and save both. Only version 1: show and save version
			// 1. Only version 2: show and save version 2. Neither: save version 1, and version 2
			// only if the project's ReadID3Version is "V2".
			if (ID3.ID3v1Tag.FoundFlag && ID3.ID3v23Tag.FoundFlag){
				radReadID3V2.Checked = true;
				chkSaveID3V1.Checked = true;
				chkSaveID3V2.Checked = true;
				bHasV2Tag = true;
				ShowID3Tags("V2");
			} else if (ID3.ID3v1Tag.FoundFlag){
				radReadID3V1.Checked = true;
				chkSaveID3V1.Checked = true;
				chkSaveID3V2.Checked = false;
				ShowID3Tags("V1");
			} else if (ID3.ID3v23Tag.FoundFlag){
				radReadID3V2.Checked = true;
				chkSaveID3V1.Checked = false;
				chkSaveID3V2.Checked = true;
				bHasV2Tag = true;
				ShowID3Tags("V2");
			} else {
				chkSaveID3V1.Checked = true;
				chkSaveID3V2.Checked = (Program.Project.ReadID3Version == "V2");
			}
			// Filling the boxes may have raised text events; the form starts clean, then SetV2 may
			// still switch on version 2 saving for the loaded values.
			bDirty = false;
			SetV2();
			grpID3V2.Enabled = chkSaveID3V2.Checked;
			return true;
		}

		/// <summary>
		/// Null and a value beginning with a NUL give an empty string; otherwise the text is cut at
		/// the first NUL, so "Song\0\0" gives "Song". Only a value without any NUL is trimmed.
		/// </summary>
		string FixMP3Tag(string Value){
			if (Value==null){
				return "";
			} else {
				int Pos = Value.IndexOf('\0');
				if (Pos<0){
					return Value.Trim();
				} else if (Pos == 0) {
					return "";
				} else {
					return Value.Substring(0, Pos);
				}
			}
		}
		bool ShowID3Tags(string ID3Version){
			if (!ID3ParsedOK) return false;
			switch (ID3Version) {
				case "V1":
					txtArtist.Text = FixMP3Tag(ID3.ID3v1Tag.Artist);
					txtAlbum.Text = FixMP3Tag(ID3.ID3v1Tag.Album);
					txtTitle.Text = FixMP3Tag(ID3.ID3v1Tag.Title);
					txtTrack.Text = ID3.ID3v1Tag.TrackNum.ToString();
					cboGenre.Text = FixMP3Tag(ID3.ID3v1Tag.GenreName);
					txtYear.Text = ID3.ID3v1Tag.Year.ToString();
					txtComment.Text = FixMP3Tag(ID3.ID3v1Tag.Comments);
					break;
				// Each version 2 only box is cleared before its frame is looked up, so a frame
				// missing from this file leaves the box empty rather than keeping text from
				// before. The version 1 branch leaves those boxes untouched.
				case "V2":
					txtArtist.Text = FixMP3Tag(ID3.ID3v23Tag.Artist);
					txtAlbum.Text = FixMP3Tag(ID3.ID3v23Tag.Album);
					txtTitle.Text = FixMP3Tag(ID3.ID3v23Tag.Title);
					txtTrack.Text = ID3.ID3v23Tag.TrackNum.ToString();
					cboGenre.Text = FixMP3Tag(ID3.ID3v23Tag.Genre);
					txtYear.Text = ID3.ID3v23Tag.Year.ToString();
					txtComment.Text = FixMP3Tag(ID3.ID3v23Tag.Comments);
					txtComposer.Text = "";
					ID3Frame Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Composers);
					if (Frame!=null){
						// Only the first composer in the frame is shown and, in SetFields, written
						// back.
						HundredMilesSoftware.UltraID3Lib.ComposerCollection Composer = ((HundredMilesSoftware.UltraID3Lib.ID3ComposersFrame)Frame).Composers;
						if (Composer.Count > 0)
							txtComposer.Text = Composer[0];
					}
					txtConductor.Text = "";
					Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Conductor);
					if (Frame!=null)
						txtConductor.Text = ((HundredMilesSoftware.UltraID3Lib.ID3ConductorFrame)Frame).Conductor;
					txtOrchestra.Text = "";
					Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Band);
					if (Frame!=null)
						txtOrchestra.Text = ((HundredMilesSoftware.UltraID3Lib.ID3BandFrame)Frame).Band;
					txtOpus.Text = "";
					Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Subtitle);
					if (Frame!=null)
						txtOpus.Text = ((HundredMilesSoftware.UltraID3Lib.ID3SubtitleFrame)Frame).Subtitle;
					txtURL.Text = "";
					// Only the first user-defined web address frame is shown.
					ID3FrameCollection MultiFrame = ID3.ID3v23Tag.Frames.GetFrames(MultipleInstanceFrameTypes.UserDefinedWebAddress);
					if (MultiFrame!=null && MultiFrame.Count>0) {
						Frame = MultiFrame[0];
						if (Frame!=null)
							txtURL.Text = ((HundredMilesSoftware.UltraID3Lib.ID3UserDefinedWebAddressFrame)Frame).WebAddress;
					}
					txtOrgArtist.Text = "";
					Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.OriginalArtist);
					if (Frame!=null)
						txtOrgArtist.Text = ((HundredMilesSoftware.UltraID3Lib.ID3OriginalArtistFrame)Frame).OriginalArtist ;
					txtEncodedBy.Text = "";
					Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.EncodedBy);
					if (Frame!=null)
						txtEncodedBy.Text = ((HundredMilesSoftware.UltraID3Lib.ID3EncodedByFrame)Frame).EncodedBy;
					txtCopyright.Text = "";
					Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.CopyrightMessage);
					if (Frame!=null)
						txtCopyright.Text = ((HundredMilesSoftware.UltraID3Lib.ID3CopyrightMessageFrame)Frame).CopyrightMessage;
					break;
				default:
					// An unknown version string shows an error but the method still returns true
					// and clears bDirty.
					Program.ErrMsgBox ("Invalid Tag Version.");
					break;
			}
			bDirty = false;
			return true;
		}

		/// <summary>
		/// Set on the first activation only; handlers that check it ignore events raised while the
		/// form is being filled before it is first shown.
		/// </summary>
		bool bActivated;
		private void frmEditMP3_Activated(object sender, System.EventArgs e) {
			if (!bActivated) {
				bActivated=true;
				txtTitle.Focus();
				txtTitle.SelectionStart = 0;
				txtTitle.SelectionLength = 0;
			}
		}

		/// <summary>
		/// Refills the boxes from the chosen tag; ShowID3Tags ends by clearing bDirty.
		/// </summary>
		private void radReadID3V1_Click(object sender, System.EventArgs e) {
			if (!bActivated) return;
			if (!ID3ParsedOK) return;
			bDirty = true;
			ShowID3Tags("V1");
		}
		private void radReadID3V2_Click(object sender, System.EventArgs e) {
			if (!bActivated) return;
			if (!ID3ParsedOK) return;
			bDirty = true;
			ShowID3Tags("V2");
		}

		/// <summary>
		/// Turns version 2 saving on when the values need it: any version 2 only field is
		/// non-blank, or album, artist or title exceed 30 characters, or comment exceeds 28, the
		/// lengths SetFields keeps for version 1. For example, a 31-character title checks the box.
		/// It never unchecks it, and does nothing in multi-file mode or when the file already has a
		/// version 2 tag.
		/// </summary>
		void SetV2() {
			if (bMulti || bHasV2Tag) return;
			bool DetailsFound = false;
			if (txtComposer.Text.Trim()!="")
				DetailsFound = true;
			else if (txtConductor.Text.Trim()!="")
				DetailsFound = true;
			else if (txtOpus.Text.Trim()!="")
				DetailsFound = true;
			else if (txtOrchestra.Text.Trim()!="")
				DetailsFound = true;
			else if (txtOrgArtist.Text.Trim()!="")
				DetailsFound = true;
			else if (txtCopyright.Text.Trim()!="")
				DetailsFound = true;
			else if (txtURL.Text.Trim()!="")
				DetailsFound = true;
			else if (txtEncodedBy.Text.Trim()!="")
				DetailsFound = true;
			else if (txtAlbum.Text.Trim().Length>30)
				DetailsFound = true;
			else if (txtArtist.Text.Trim().Length>30)
				DetailsFound = true;
			else if (txtComment.Text.Trim().Length>28)
				DetailsFound = true;
			else if (txtTitle.Text.Trim().Length>30)
				DetailsFound = true;
			if (DetailsFound){
				chkSaveID3V2.Checked = true;
				grpID3V2.Enabled = chkSaveID3V2.Checked;
			}
		}
		private void chkSaveID3V1_Click(object sender, System.EventArgs e) {
			bDirty = true;
		}
		private void chkSaveID3V2_Click(object sender, System.EventArgs e) {
			bDirty = true;
			// The version 2 only fields can be edited only while version 2 saving is on.
			grpID3V2.Enabled = chkSaveID3V2.Checked;
		}
		/// <summary>
		/// Also receives the Click of every per-field checkbox, so ticking a field marks the form
		/// dirty too.
		/// </summary>
		private void ControlTextChanged(Object sender, System.EventArgs e) {
			if (!bActivated) return;
			bDirty = true;
			SetV2();
		}
		private void txtURL_ButtonClick(object sender, System.EventArgs e) {
			// Process.Start opens the fixed address with the system handler; an empty result is
			// skipped and a start failure is shown as a message.
			string URL = Strings.FixURL(txtURL.Text.Trim());
			if (URL!=""){
				try {
					System.Diagnostics.Process.Start(URL);
				} catch (System.Exception Ex) {
					Program.ErrMsgBox(Ex.Message);
				}
			}
		}
		bool IsDirty () {
			return bDirty;
		}
		private void frmEditMP3_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			// Asks only when the user closes the window with unsaved edits, not through the form's
			// buttons. Yes saves and keeps the form open if saving fails; Cancel keeps it open; No
			// closes and drops the edits.
			if (!bClosedByButton && e.CloseReason == CloseReason.UserClosing && this.IsDirty()) {
				switch (Program.QuestionMsgBox(Properties.Resources.EditQuerySaveChanges)) {
					case DialogResult.No:
						break;
					case DialogResult.Yes:
						if (!SaveChanges()) e.Cancel = true;
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
			}
		}

        public override bool SaveChanges() {
			// Nothing is written when no edit was made, and bChanged stays as it was.
			if (!IsDirty()) return true;
			bChanged = true;
			if (!bMulti) {
                Program.CursorWait();
				// In single-file mode ID3 still holds the file read by LoadData, so it is written
				// without a new read.
				bool RC = UpdateTags();
                Program.CursorDefault();
				return RC;
			} else {
				ProgressBar1.Visible = true;
                Program.CursorWait();
				int Position = 0;
				// Files are processed in order and the loop stops at the first failure; files
				// already written keep their new tags.
				foreach (string Filename in pFilename) {
					try {
						ID3.Read(Filename);
					} catch (System.Exception Ex) {
						Program.CursorDefault();
						ProgressBar1.Visible = false;
                        Program.ErrMsgBox(string.Format(Properties.Resources.EditErrorUpdatingTag, Filename, Ex.Message));
						return false;
					}
					if (!UpdateTags()) {
                        Program.CursorDefault();
						return false;
					}
					++Position;
					// Percentage of files done; with 3 files the bar shows 33, 66, then 100.
					ProgressBar1.Value = Position*100/pFilename.Length;
					ProgressBar1.Update();
				}
                Program.CursorDefault();
				return true;
			}
		}

		private bool UpdateTags() {
			// The copying below runs before SetFields. A version the file lacks is first filled
			// from the version it has, and the values just set then replace the copied ones.
			if (bMulti) {
				if (chkSaveID3V2.Checked && !ID3.ID3v23Tag.FoundFlag && ID3.ID3v1Tag.FoundFlag)
					CopyFieldsFrom1to2();
				if (chkSaveID3V1.Checked && !ID3.ID3v1Tag.FoundFlag && ID3.ID3v23Tag.FoundFlag)
					CopyFieldsFrom2to1();
			}
			SetFields();
			// The write flags decide which tag versions Write puts in the file, following the two
			// save checkboxes.
			ID3.ID3v1Tag.WriteFlag = chkSaveID3V1.Checked ;
			ID3.ID3v23Tag.WriteFlag = chkSaveID3V2.Checked;
			try {
				ID3.Write();
			} catch(System.Exception Ex) {
				Program.ErrMsgBox(Ex.Message);
				return false;
			}
			return true;
		}
		private void CopyFieldsFrom1to2() {
			// Each assignment has its own try so one failing field does not stop the rest from
			// being copied.
			try {ID3.ID3v23Tag.Album				= ID3.ID3v1Tag.Album;} catch{}
			try {ID3.ID3v23Tag.Artist				= ID3.ID3v1Tag.Artist;} catch{}
			try {ID3.ID3v23Tag.Title				= ID3.ID3v1Tag.Title;} catch{}
			try {ID3.ID3v23Tag.Genre				= ID3.ID3v1Tag.GenreName;} catch{}
			try {ID3.ID3v23Tag.SetYear				(ID3.ID3v1Tag.Year.ToString());} catch{}
			try {ID3.ID3v23Tag.SetTrackNum			(ID3.ID3v1Tag.TrackNum.ToString());} catch{}
			try {ID3.ID3v23Tag.Comments				= ID3.ID3v1Tag.Comments;} catch{}
		}
		private void CopyFieldsFrom2to1() {
			// Values are cut to 30 characters, and comments to 28, the same lengths SetFields uses
			// for version 1.
			try {ID3.ID3v1Tag.Album					= KS.Common.Strings.StrLeft(ID3.ID3v23Tag.Album, 30);} catch{}
			try {ID3.ID3v1Tag.Artist				= KS.Common.Strings.StrLeft(ID3.ID3v23Tag.Artist, 30);} catch{}
			try {ID3.ID3v1Tag.Title					= KS.Common.Strings.StrLeft(ID3.ID3v23Tag.Title, 30);} catch{}
			try {ID3.ID3v1Tag.SetGenre				(ID3.ID3v23Tag.Genre);} catch{}
			try {ID3.ID3v1Tag.SetYear				(ID3.ID3v23Tag.Year.ToString());} catch{}
			try {ID3.ID3v1Tag.SetTrackNum			(ID3.ID3v23Tag.TrackNum.ToString());} catch{}
			try {ID3.ID3v1Tag.Comments				= KS.Common.Strings.StrLeft(ID3.ID3v23Tag.Comments, 28);} catch{}
		}
		private void SetFields() {
			// In single-file mode every field is written. In multi-file mode an unticked field is
			// skipped, so each file keeps its own value for it. Version 1 gets truncated text,
			// version 2 the full trimmed text.
			if (!bMulti || chkAlbum.Checked) {
				ID3.ID3v1Tag.Album					= KS.Common.Strings.StrLeft(txtAlbum.Text.Trim(), 30);
				ID3.ID3v23Tag.Album					= txtAlbum.Text.Trim();
			}
			if (!bMulti || chkArtist.Checked) {
				ID3.ID3v1Tag.Artist					= KS.Common.Strings.StrLeft(txtArtist.Text.Trim(), 30);
				ID3.ID3v23Tag.Artist				= txtArtist.Text.Trim();
			}
			if (!bMulti || chkTitle.Checked) {
				ID3.ID3v1Tag.Title					= KS.Common.Strings.StrLeft(txtTitle.Text.Trim(), 30);
				ID3.ID3v23Tag.Title					= txtTitle.Text.Trim();
			}
			// With no genre selected, or a value that does not convert, the version 1 genre number
			// falls back to 0xFF, while version 2 takes the combo text as typed.
			byte intGenreNo = 0xFF;
			if (cboGenre.SelectedIndex >= 0)
				intGenreNo = (byte)KS.Common.Strings.GetSafeInteger(cboGenre.SelectedValue, 0xFF);
			if (!bMulti || chkGenre.Checked) {
				ID3.ID3v1Tag.Genre					= intGenreNo;
				ID3.ID3v23Tag.Genre					= cboGenre.Text.Trim();
			}
			if (!bMulti || chkComment.Checked) {
				ID3.ID3v1Tag.Comments				= KS.Common.Strings.StrLeft(txtComment.Text.Trim(), 28);
				ID3.ID3v23Tag.Comments				= txtComment.Text.Trim();
			}
			if (!bMulti || chkYear.Checked) {
				// Version 1 gets only the first four characters of the year.
				ID3.ID3v1Tag.SetYear				(KS.Common.Strings.StrLeft(txtYear.Text.Trim(), 4));
				ID3.ID3v23Tag.SetYear				(txtYear.Text.Trim());
			}
			if (!bMulti || chkTrack.Checked) {
				ID3.ID3v1Tag.SetTrackNum			(txtTrack.Text.Trim());
				ID3.ID3v23Tag.SetTrackNum			(txtTrack.Text.Trim());
			}
			if (!bMulti || chkComposer.Checked) {
				// The read path checks these lookups for null; here GetFrame is called with true
				// and its result is used without a check.
				ID3Frame Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Composers, true);
				ComposerCollection Composer = ((HundredMilesSoftware.UltraID3Lib.ID3ComposersFrame)Frame).Composers;
				if (Composer.Count==0)
					Composer.Add(txtComposer.Text.Trim());
				else
					Composer[0] = txtComposer.Text.Trim();
			}
			if (!bMulti || chkConductor.Checked) {
				ID3Frame Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Conductor, true);
				((HundredMilesSoftware.UltraID3Lib.ID3ConductorFrame)Frame).Conductor = txtConductor.Text.Trim();
			}
			if (!bMulti || chkOpus.Checked) {
				ID3Frame Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Subtitle, true);
				((HundredMilesSoftware.UltraID3Lib.ID3SubtitleFrame)Frame).Subtitle = txtOpus.Text.Trim();
			}
			if (!bMulti || chkOrchestra.Checked) {
				ID3Frame Frame;
				Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.Band, true);
				((HundredMilesSoftware.UltraID3Lib.ID3BandFrame)Frame).Band = txtOrchestra.Text.Trim();
			}
			if (!bMulti || chkOrgArtist.Checked) {
				ID3Frame Frame;
				Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.OriginalArtist, true);
				((HundredMilesSoftware.UltraID3Lib.ID3OriginalArtistFrame)Frame).OriginalArtist = txtOrgArtist.Text.Trim();
			}
			if (!bMulti || chkCopyright.Checked) {
				ID3Frame Frame;
				Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.CopyrightMessage, true);
				((HundredMilesSoftware.UltraID3Lib.ID3CopyrightMessageFrame)Frame).CopyrightMessage = txtCopyright.Text.Trim();
			}
			if (!bMulti || chkURL.Checked) {
				ID3FrameCollection MultiFrame = ID3.ID3v23Tag.Frames.GetFrames(MultipleInstanceFrameTypes.UserDefinedWebAddress);
				// Adds a new user-defined web address frame when the file has none; otherwise only
				// the first such frame is changed.
				if (MultiFrame.Count==0) {
					ID3UserDefinedWebAddressFrame NewFrame;
					NewFrame = new ID3UserDefinedWebAddressFrame(txtURL.Text.Trim(), "Web page defined by the user");
					ID3.ID3v23Tag.Frames.Add(NewFrame);
				} else {
					ID3Frame Frame = MultiFrame[0];
					((HundredMilesSoftware.UltraID3Lib.ID3UserDefinedWebAddressFrame)Frame).WebAddress = txtURL.Text.Trim();
				}
			}
			if (!bMulti || chkEncodedBy.Checked) {
				ID3Frame Frame = ID3.ID3v23Tag.Frames.GetFrame(SingleInstanceFrameTypes.EncodedBy, true);
				((HundredMilesSoftware.UltraID3Lib.ID3EncodedByFrame)Frame).EncodedBy = txtEncodedBy.Text.Trim();
			}
		}
        public override bool IsValid() {
			// An empty track is accepted; otherwise it must be numeric.
			if (txtTrack.Text.Trim()!="") {
				if (!Strings.IsNumeric(txtTrack.Text.Trim())) {
                    Program.ErrMsgBox(Properties.Resources.EditValidateTrack);
					txtTrack.Focus();
					return false;
				}
			}
			string Year = txtYear.Text.Trim();
			// An empty year passes; any other year must be exactly four characters and numeric, so
			// "99" fails on length and "19a5" on content.
			if (Year.Length!=0 && Year.Length!=4 || Year.Length!=0 && !Strings.IsNumeric(Year)) {
                Program.ErrMsgBox(Properties.Resources.EditValidateYear);
				txtYear.Focus();
				return false;
			}
			return true;
		}

		private void cmdAutoFill_Click(object sender, System.EventArgs e) {
			// Only the first selected file's name is used, even in multi-file mode.
			if (pFilename.Length<1) return;
			string Filename = Strings.GetFilename(pFilename[0]);
			string MyExt = Strings.GetExtension(Filename, true);
			string MyName = Strings.StrLeft(Filename, Filename.Length - MyExt.Length);
			//Find the hyphen
			int MyPos = Strings.InStr(MyName, "-");
			// No hyphen makes the whole name the title. With a name such as "Band - Tune", the
			// text left of the hyphen becomes the artist and the text right of it the title, both
			// trimmed.
			if (MyPos==0){
				txtTitle.Text = MyName.Trim();
			} else {
				txtArtist.Text = (Strings.StrLeft(MyName, MyPos-1)).Trim();
				txtTitle.Text = (Strings.StrMid(MyName, MyPos+1)).Trim();
			}
		}
	}
}
