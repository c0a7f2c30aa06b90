/*
 * Drives the main window's interface: sizing of the docked player and effects panels, dragging
 * tracks out of the grid and dropping files into it, the grid watermark, quick-search filtering
 * and default sorting, the status bar and progress display, menu enabling, and saving state when
 * the window closes. m_FxVisible is shared between the effects caption click, the FX menu and
 * ShowEQPanel, which turns it into panel sizes. A non-null DlgReadFiles marks an import in
 * progress, which blocks drops and disables the read menus. bHasDupeResult changes grid titles,
 * whether the selection can be reset and whether the grid layout is written on close.
 * LastEnableGUI and LastProgressValue hold the last applied values so that repeated identical
 * calls return early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using m = SytaTix.Properties.Resources;

using KS.Common;
using KS.VisualStyles;

using Janus.Windows.GridEX;
using Janus.Windows.UI;

using InheritableBoolean = Janus.Windows.UI.InheritableBoolean;
using SortOrder = Janus.Windows.GridEX.SortOrder;

namespace SytaTix
{
	public partial class frmMain : VistaWindow, IVisualStyleMenuHandler
	{
		private void frmMain_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
    {
      // The form itself never accepts a drop; only the grid's own DragOver/DragDrop handlers can
      // allow one.
      e.Effect = DragDropEffects.None;
			HideAlbumArtFullScreen();
    }

    private void GRD_BeforeRequery()
    {
      //Search for Changes on Drives
      DriveInfo.DetectDrives();
    }


    private void GRD_GotFocus(object sender, System.EventArgs e)
    {
      // Refreshes the displayed file path whenever the grid receives focus.
      ShowCurrentFilepath();
    }

		/// <summary>
		/// Default width is 430; if the stored PlayerWidth cannot be read as an integer, SafeInt
		/// falls back to 430 as well.
		/// </summary>
		private void SetPlayerSize()
		{
			//That is the preferred width, if the command bar is fully
			//displayed at once
			int PlayerWidth = 430;
			//If the project has been run in the new V6 compatible layout
			if (m_V6HasRun) {
				//Then, reload the width from settings (if they exist)
				PlayerWidth = Program.GetMySetting("PlayerWidth", 430).SafeInt(430);
			}
			//And apply the width
			uiPanel2.Width = PlayerWidth;
		}
		

		private void ShowEQPanel()
		{
			if (m_FxVisible) {
				// Visible state: the panel height is the equalizer's preferred height plus its
				// caption, e.g. 200 + 20 = 220.
				int NewHeight = equalizerControl1.PreferredSize.Height + uiPanelEQCaptionContainer.Height;
				Size s = new Size(equalizerControl1.Width, NewHeight);
				uiPanelEQ.MinimumSize = s;
				// Minimum and maximum are set to the same size so docking cannot stretch or shrink
				// the EQ panel.
				uiPanelEQ.MaximumSize = s;
				uiPanelEQ.Height = NewHeight;

				uiPanelEQContainer.Enabled = true;
				uiPanelEQ.Focus();
				mnuShowFX.Checked = Janus.Windows.UI.InheritableBoolean.True;
			} else {
				int EQTitleHeight = uiPanelEQCaptionContainer.Height;
				// Hidden state collapses the panel to just its caption bar, so it can still be
				// clicked to expand again.
				uiPanelEQ.MinimumSize = new Size(-1, EQTitleHeight);
				uiPanelEQ.MaximumSize = new Size(-1, EQTitleHeight);
				uiPanelEQ.Height = uiPanelEQCaptionContainer.Height;

				uiPanelEQContainer.Enabled = false;
				// Focus moves to the playlist because the EQ container is being disabled.
				uiPanelPlaylist.Focus();
				mnuShowFX.Checked = Janus.Windows.UI.InheritableBoolean.False;
			}
			// The player panel height is pinned again after the EQ panel height has changed.
			AutosizePlayerControl();
		}


		/// <summary>
		/// Have the layout of the player control panel resized to its preferred height
		/// </summary>
		/// <remarks>
		/// As in Janus docking, when the controls are made Visible=False, they don't claim for any vertical space.
		/// To avoid that, when showing the window, we force the layout at the preferred height of the control
		/// </remarks>
		private void AutosizePlayerControl()
		{
			int PlayerHeight = playerControl1.PreferredSize.Height;
			// Equal minimum and maximum fix the panel at exactly the player's preferred height.
			uiPanelPlayerControl.MinimumSize = new System.Drawing.Size(-1, PlayerHeight);
			uiPanelPlayerControl.MaximumSize = new System.Drawing.Size(-1, PlayerHeight);
			uiPanelPlayerControl.Height = PlayerHeight;
		}


		private void uiPanelEQCaptionContainer_Click(object sender, System.EventArgs e)
		{
			// Clicking the caption toggles the effects panel; ShowEQPanel also brings the FX menu
			// check into line with the new state.
			m_FxVisible = ! m_FxVisible;
			ShowEQPanel();
		}

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);

			//Redo the layout of the player panel
			this.uiPanelPlayerControl.MinimumSize = new Size(-1, -1);
			// The constraints are cleared before AutosizePlayerControl pins them again at the
			// current preferred height.
			this.uiPanelPlayerControl.MaximumSize = new Size(-1, -1);
			AutosizePlayerControl();

			//Redo the layout of the playlost panel
			uiPanelPlaylist.MinimumSize = new Size(-1, -1);
			// The playlist constraints are cleared and not set again, which leaves that panel
			// freely resizable.
			uiPanelPlaylist.MaximumSize = new Size(-1, -1);

			//Now, allow the previously tabbed docking to resize
			uiPanelPlayerControl.AllowResize = InheritableBoolean.True;
			uiPanelPlaylist.AllowResize = InheritableBoolean.True;

			fDeviceMonitor.Enabled = true;
			fDeviceMonitor.AsynchronousEvents = true;

			// The grid's status bar panels take the caption color of the player panel so the two
			// match.
			GRD.SBTitle.PanelsFormatStyle.BackColor = uiPanel2.ActiveCaptionFormatStyle.BackColor;

			display1.Text = Program.MarqueeTitle;
			display1.Centro(true);
			display1.Runner = true;

			// The load timer starts only after all layout work above has been done.
			timer_load.Enabled = true;
		}


		private void GRD_RowDrag(object sender, RowDragEventArgs e)
		{
			// Only a left-button drag starts a drag-out of tracks.
			if (e.Button != MouseButtons.Left) {
				return;
			}

			KS.GridMain.clsGridRowEnumerator Rows = new KS.GridMain.clsGridRowEnumerator();
			string Filepath = "";
			string Medium = "";

			Rows.InitRead(GRD, KS.GridMain.clsGridRowEnumerator.GridReaderModes.SelectedItems);

			List<string> dd = new List<string>(GRD.GRD.SelectedItems.Count);

			while (!Rows.EOF) {
				System.Data.DataRow tr = Rows.Read();
				Filepath = tr["Path"].SafeString();
				Medium = tr["Medium"].SafeString();
				// Each selected row is resolved to a full path from its Path and Medium columns;
				// rows that resolve to an empty string are skipped.
				Filepath = DriveInfo.GetFullPath(Filepath, Medium);
				if (Filepath != "") {
					dd.Add(Filepath);
				}
			}

			//Only execute the drag & drop if there're some rows
			if (dd.Count > 0) {
				DataObject ddo = new DataObject(DataFormats.FileDrop, dd.ToArray());
				// The private "SytaTixFiles" marker identifies drags that come from this grid, so
				// GRD_DragOver and GRD_DragDrop refuse them and the app's own tracks are not
				// imported again.
				ddo.SetData("SytaTixFiles", 1);
				try {
					// Exceptions thrown by the drag operation are ignored, so a failed drag leaves
					// the grid unchanged.
					DoDragDrop(ddo, DragDropEffects.Copy);
				} catch (Exception) {
				}
			}
		}

		private void GRD_DragOver(object sender, DragEventArgs e)
		{
			// Checks run in order: the app's own drag formats first, then a running import, and
			// only after that plain file drops, which are the only case accepted as Copy.
			if (e.Data.GetDataPresent("SytaTixFiles") || e.Data.GetDataPresent("SytaTixPlaylistFiles")) {
				e.Effect = DragDropEffects.None;
			} else if (DlgReadFiles != null) {
				e.Effect = DragDropEffects.None;
				return;
			} else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}
		private void GRD_DragDrop(object sender, DragEventArgs e)
		{
			// Mirrors GRD_DragOver: own-format drags and drops while an import is running are
			// ignored.
			if (e.Data.GetDataPresent("SytaTixFiles")) {
				return;
			} else if (e.Data.GetDataPresent("SytaTixPlaylistFiles")) {
				return;
			} else if (DlgReadFiles != null) {
				return;
			} else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop);
				if ((FileList != null) && FileList.Length > 0) {
					// The import dialog is shown modelessly and kept in DlgReadFiles; while that
					// field is set, further drops are refused and EnableControls disables the read
					// menus.
					DlgReadFiles = new frmReadFiles();
					VisualStyleManager1.AddControl(DlgReadFiles, true);
					DlgReadFiles.DBConn = Program.DbConn;
					DlgReadFiles.FormClosed += DlgReadFiles_FormClosed;
					DlgReadFiles.FileList = FileList;
					DlgReadFiles.Show(this);
				}
				return;
			}
		}

		private void mnuShowFX_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Toggles the menu check and then derives m_FxVisible from it, so the flag and the
			// menu cannot disagree.
			if (mnuShowFX.Checked == InheritableBoolean.True) {
				mnuShowFX.Checked = Janus.Windows.UI.InheritableBoolean.False;
			} else {
				mnuShowFX.Checked = Janus.Windows.UI.InheritableBoolean.True;
			}

			m_FxVisible = (mnuShowFX.Checked == InheritableBoolean.True);
			ShowEQPanel();
		}

		private void ShowBackgroundImage()
		{
		  if (mnuShowBackgroundImage.Checked == InheritableBoolean.True) {

			// The image is loaded only when none is present yet, so turning the option on again
			// does not reload a watermark that is already shown.
			if (GRD.GRD.WatermarkImage.Image == null) {
			  GRD.LoadWatermarkImage(Strings.ApplicationPath(true) + "gridbackground.png");
			  if (GRD.GRD.WatermarkImage != null && GRD.GRD.WatermarkImage.Image != null) {
				string S = Program.GetMySetting("BackgroundImageAlignment", "BottomRight").SafeString();
				System.Drawing.ContentAlignment NewImageAlign = System.Drawing.ContentAlignment.BottomRight;

				// An empty alignment setting keeps BottomRight; a name that fails to parse
				// (compared case-insensitively) gives MiddleRight instead.
				if (S != "") {
				  try {
					NewImageAlign = (System.Drawing.ContentAlignment)Enum.Parse(typeof(System.Drawing.ContentAlignment), S, true);
				  } catch (Exception) {
					NewImageAlign = System.Drawing.ContentAlignment.MiddleRight;
				  }
				}

				S = Program.GetMySetting("BackgroundImageAlpha", "42").SafeString();
				int NewAlpha = 42;
				// Alpha falls back to 42 if not numeric and is clamped to 0..255, e.g. "300"
				// becomes 255, "-5" becomes 0 and "abc" becomes 42.
				if (! int.TryParse(S, out NewAlpha)) {
				  NewAlpha = 42;
				}
				if (NewAlpha > 255) {
				  NewAlpha = 255;
				}
				if (NewAlpha < 0) {
				  NewAlpha = 0;
				}

				GRD.GRD.WatermarkImage.ImageAlign = NewImageAlign;
				GRD.GRD.WatermarkImage.Alpha = NewAlpha;
			  }
			}
		  } else {
			if (GRD.GRD.WatermarkImage != null && GRD.GRD.WatermarkImage.Image != null) {
			  // Switching the option off disposes the image and clears the reference, so the next
			  // switch-on loads the file again.
			  GRD.GRD.WatermarkImage.Image.Dispose();
			  GRD.GRD.WatermarkImage.Image = null;
			}
		  }
		}

		private void mnuShowBackgroundImage_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
		  // Toggles the check, saves it as 1 or 0, then applies it.
		  mnuShowBackgroundImage.Checked = Program.JanusBool(!(mnuShowBackgroundImage.Checked == InheritableBoolean.True));
		  if (mnuShowBackgroundImage.Checked == InheritableBoolean.True) {
			Program.SaveMySetting("ShowBackgroundImage", 1);
		  } else {
			Program.SaveMySetting("ShowBackgroundImage", 0);
		  }
		  ShowBackgroundImage();
		}

		private void mnuAutoDownloadAlbumArt_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			mnuAutoDownloadAlbumArt.Checked = Program.JanusBool(!(mnuAutoDownloadAlbumArt.Checked == InheritableBoolean.True));
			if (mnuAutoDownloadAlbumArt.Checked == InheritableBoolean.True) {
				Program.Project.AutoDownloadAlbumArt = true;
			} else {
				Program.Project.AutoDownloadAlbumArt = false;
			}
			// The new auto-download flag is written to the project settings straight away.
			Program.Project.WriteSettings();
		}

		private void uiPanelManager1_PanelAutoHideChanged(object sender, Janus.Windows.UI.Dock.PanelActionEventArgs e)
		{
			// The playlist menu stays checked only while the player panel is not auto-hidden.
			mnuShowPlaylist.Checked = Program.JanusBool(! uiPanel2.AutoHide);
		}

		private bool InitProgramFolders()
		{
			// The data root is a "SytaTix" folder under the user's Personal folder; if that folder
			// does not exist, the application path is used instead.
			string NewAppRoot = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if (HelperFunctions.DirExists(NewAppRoot)) {
				NewAppRoot = NewAppRoot.BackSlash(true) + "SytaTix";
				// Failing to create the root is the only case that returns false; failures
				// creating the subfolders below are ignored.
				if (! Helpers.MakeDir(NewAppRoot)) {
					return false;
				}
			} else {
				NewAppRoot = Strings.ApplicationPath(true);
			}
			// Folder names are appended directly to ApplicationRoot below, so it has to end with a
			// path separator.
			Program.ApplicationRoot = NewAppRoot.BackSlash(true);

			string LoadPath = Program.ApplicationRoot + "Queries";
			if (!HelperFunctions.DirExists(LoadPath)) {
				Helpers.MakeDir(LoadPath);
			}

			LoadPath = Program.ApplicationRoot + "Playlists";
			if (!HelperFunctions.DirExists(LoadPath)) {
				Helpers.MakeDir(LoadPath);
			}

			return true;
		}
		private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Playback stops first, and bClosing is set before any import in progress is
			// cancelled.
			playerControl1.StopSound();

			bClosing = true;
			if (DlgReadFiles != null) {
				DlgReadFiles.Cancel();
			}

			playlistControl1.SaveDefaultPlaylist();

			// Bounds are saved only in the normal state, so the size restored later is never the
			// minimized or maximized one.
			if (WindowState != System.Windows.Forms.FormWindowState.Minimized && WindowState != System.Windows.Forms.FormWindowState.Maximized) {
				Program.SaveMySetting("MainLeft", Left);
				Program.SaveMySetting("MainTop", Top);
				Program.SaveMySetting("MainWidth", Width);
				Program.SaveMySetting("MainHeight", Height);
			}
			if (WindowState == System.Windows.Forms.FormWindowState.Maximized) {
				Program.SaveMySetting("MainMaximized", 1);
			} else {
				Program.SaveMySetting("MainMaximized", 0);
			}

			playerControl1.SaveSettings();
			playlistControl1.SaveSettings();
			equalizerControl1.SaveSettings();

			Program.SaveMySetting("PlayerWidth", uiPanel2.Width);
			Program.SaveMySetting("FxVisible", Strings.Bool2Int(m_FxVisible));

			// The grid layout is not written while a duplicates result is displayed.
			if (! bHasDupeResult) {
				GRD.WriteINI();
			}

			if (e.CloseReason == CloseReason.UserClosing) {
				// Counts user-initiated closes; a missing value starts at 42. The compaction
				// question comes up once the stored value is above 50.
				int LastCompactDatabase = Program.GetMySetting("LastCompactDatabase", 42).SafeInt();
				if (LastCompactDatabase > 50 && Program.Project.DBPath != "" && Strings.FileExists(Program.Project.DBPath)) {
					switch (Program.QuestionMsgBox(m.CompactDatabaseQuestion)) {
						case DialogResult.Yes:
							ShowStatus(m.CompactDBStatus, true);
							if (Program.DbConn.State != ConnectionState.Closed) {
								Program.DbConn.Close();
							}
							clsCompactDB CompactDB = new clsCompactDB();
							CompactDB.MaintainDB(Program.Project.DBPath, false);
							// After compaction the count is set to -1, so the increment below
							// saves 0.
							LastCompactDatabase = -1;
							break;
						case DialogResult.No:
							// Declining sets 25, saved as 26, so the question returns 25 closes
							// later, when the count reaches 51.
							LastCompactDatabase = 25;
							break;
						case DialogResult.Cancel:
							// Cancel aborts the close and skips the counter update; playback has
							// already been stopped and settings saved by this point.
							e.Cancel = true;
							bClosing = false;
							return;
					}
				}

				// Only user-initiated closes reach this increment; other close reasons leave the
				// counter as it is.
				LastCompactDatabase += 1;
				Program.SaveMySetting("LastCompactDatabase", LastCompactDatabase);
			}

			Hide();
		}

		private void GRD_SortKeysChanged(object sender, System.EventArgs e)
		{
			// The sort counts as default only when there are exactly two keys: Medium ascending,
			// then Path ascending. The default-sort button is enabled for every other sort.
			bool IsDefault = GRD.GRD.RootTable != null && this.GRD.GRD.RootTable.SortKeys.Count == 2 && GRD.GRD.RootTable.SortKeys[0].Column.Key == "Medium" && GRD.GRD.RootTable.SortKeys[0].SortOrder == SortOrder.Ascending && GRD.GRD.RootTable.SortKeys[1].Column.Key == "Path" && GRD.GRD.RootTable.SortKeys[1].SortOrder == SortOrder.Ascending;
			GRD.ToolBar1.Commands["cmdDefaultSort"].Enabled = Program.JanusBool(! IsDefault);
		}

		private void AddDefaultSortButton()
		{
			Janus.Windows.UI.CommandBars.UICommand cmd = null;
			cmd = new Janus.Windows.UI.CommandBars.UICommand("cmdDefaultSort", m.DefaultSortCaption, 16, Shortcut.None);
			GRD.ToolBar1.Commands.AddSeparator();
			GRD.ToolBar1.Commands.Add(cmd);
			// The button starts disabled, matching a grid that is in the default sort.
			cmd.Enabled = Janus.Windows.UI.InheritableBoolean.False;
			cmd.Click += cmdDefaultSort_Click;
			GRD.ToolBar1.Commands.AddSeparator();

			// A control-type command hosts the quick-search combo box inside the grid toolbar.
			cmdQuickSearch = new Janus.Windows.UI.CommandBars.UICommand("cmdQuickSearch", "", 16, Shortcut.None);
			cmdQuickSearch.CommandType = Janus.Windows.UI.CommandBars.CommandType.Control;
			cmdQuickSearch.ControlWidth = 180;
			GRD.ToolBar1.Commands.Add(cmdQuickSearch);
			cmdQuickSearch.Text = m.LabelQuickSearch;
			cmdQuickSearch.ShowTextInContainers = Janus.Windows.UI.InheritableBoolean.True;
			cmdQuickSearch.TextAlignment = Janus.Windows.UI.CommandBars.ContentAlignment.MiddleRight;
			cmdQuickSearch.TextImageRelation = Janus.Windows.UI.CommandBars.TextImageRelation.ImageBeforeText;

			cboQuickSearch = new Janus.Windows.EditControls.UIComboBox();
			cmdQuickSearch.Control = cboQuickSearch;
			cboQuickSearch.Sorted = true;
			cboQuickSearch.AutoComplete = true;
			cboQuickSearch.KeyDown += cboQuickSearch_KeyDown;
			// The empty item lets the user pick a blank search, which DoQuicksearch treats as
			// removing the filter.
			cboQuickSearch.Items.Add("");
		}

		private void cboQuickSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			 HideAlbumArtFullScreen();
			 switch (e.KeyCode) {
					case Keys.Return:
						//Add the search string to the dropdown list
						if (! cboQuickSearch.Items.Contains(cboQuickSearch.Text)) {
							// Return stores the search text in the dropdown once; Contains
							// prevents duplicate entries.
							cboQuickSearch.Items.Add(cboQuickSearch.Text);
						}
						// Selecting the whole text means the next typing replaces the previous
						// search.
						cboQuickSearch.TextBox.SelectAll();

						DoQuicksearch();
						e.Handled = true;
						break;
					case Keys.Escape:
						// Escape hands focus back to the grid without searching.
						GRD.GRD.Focus();
						e.Handled = true;
						break;
			}
		}

		private void DoQuicksearch()
		{
			string S = cboQuickSearch.Text;
			Program.CursorWait();
			if (S != "") {
				GridEXFilterCondition Filt = null;
				ConditionOperator Op = ConditionOperator.Contains;
				Filt = new GridEXFilterCondition();
				// A row matches when any of Artist, Album, Title or Remark contains the text; e.g.
				// "live" matches a row whose Album contains "Live".
				Filt.AddCondition(LogicalOperator.Or, new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Artist"], Op, S));
				Filt.AddCondition(LogicalOperator.Or, new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Album"], Op, S));
				Filt.AddCondition(LogicalOperator.Or, new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Title"], Op, S));
				Filt.AddCondition(LogicalOperator.Or, new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Remark"], Op, S));
				ShowStatus(m.StatusFiltering, true);
				GRD.GRD.FilterMode = FilterMode.Automatic;
				// The filter command is unchecked because the quick search applies its own filter
				// condition.
				GRD.cmdFilter.Checked = Janus.Windows.UI.InheritableBoolean.False;
				GRD.GRD.RootTable.ApplyFilter(Filt);
				GRD.GRD.ExpandGroups();
				EnableControls();
				ShowStatus();
				if (bHasDupeResult) {
					GRD.Title = m.DupesSelection;
				} else {
					GRD.Title = m.Selection;
				}
			} else {
				// Empty search text removes the filter; the title still shows a duplicates
				// selection if one is active.
				GRD.GRD.RootTable.RemoveFilter();
				if (bHasDupeResult) {
					GRD.Title = m.DupesSelection;
				} else {
					GRD.Title = m.AllTracks;
				}
			}
			Program.CursorDefault();

			EnableControls();
		}

		private void cmdDefaultSort_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
			// Binding is suspended so that clearing and re-adding the keys regroups the grid only
			// once.
			GRD.GRD.SuspendBinding();
			GRD.GRD.RootTable.SortKeys.Clear();
			GRD.GRD.RootTable.SortKeys.Add("Medium", SortOrder.Ascending);
			GRD.GRD.RootTable.SortKeys.Add("Path", SortOrder.Ascending);
			GRD.GRD.ResumeBinding();

			// Called directly so the default-sort button is disabled again to match the new sort.
			GRD_SortKeysChanged(null, null);
		}

		public void EnableGUI(bool bEnable)
		{
			//Check, so that we don't run an avalanche of repeated calls
			if (LastEnableGUI == bEnable) {
				// Repeated calls with the same value return here, so controls are not toggled over
				// and over.
				return;
			}
			LastEnableGUI = bEnable;

			//Do the actual job
			foreach (Control C in this.Controls) {
				// Only the form's top-level controls are toggled.
				C.Enabled = bEnable;
			}
			// The status bar stays enabled so that progress and ESC remain visible while the rest
			// of the window is disabled.
			StatusBar1.Enabled = true;
			this.Focus();
		}

		private void ShowProgress(int PercentDone)
		{
			// The shorter overloads default to showing the ESC hint and to toggling the GUI
			// automatically.
			ShowProgress(PercentDone, true);
		}

		private void ShowProgress(int PercentDone, bool bShowEscape)
		{
			ShowProgress(PercentDone, bShowEscape, true);
		}

		private void ShowProgress(int PercentDone, bool bShowEscape, bool AutoEnableGUI)
		{
			// Messages are pumped before the duplicate check, so the UI stays responsive even when
			// the value has not changed.
			Helpers.DoEvents();

			//Avoid an avalanche of same calls
			if (PercentDone == LastProgressValue) {
				// Only a changed value updates the display, e.g. 5, 5, 6 repaints twice.
				return;
			}

			LastProgressValue = PercentDone;
			Janus.Windows.UI.StatusBar.UIStatusBarPanel SBP = StatusBar1.Panels["Progress"];
			// 100 means finished: the bar and ESC hint are hidden and the GUI is re-enabled. Any
			// other value disables the GUI and shows the bar.
			if (PercentDone == 100) {
				SBP.Visible = false;
				if (AutoEnableGUI) {
					EnableGUI(true);
				}
				StatusBar1.Panels["ESC"].Visible = false;
			} else {
				if (AutoEnableGUI) {
					EnableGUI(false);
				}
				SBP.Visible = true;
				SBP.ProgressBarValue = PercentDone;
				if (bShowEscape) {
					StatusBar1.Panels["ESC"].Visible = true;
				}
			}
			StatusBar1.Update();
		}
		 
		public void ShowStatus()
		{
			ShowStatus("", true);
		}

		public void ShowStatus(string Status, bool bWaitCursor)
		{
			if (Status == "") {
				// An empty status means Ready: no icon and the default cursor. Otherwise the wait
				// cursor and icon are set only when bWaitCursor is true.
				StatusBar1.Panels[0].ImageIndex = -1;
				Status = m.StatusReady;
				Program.CursorDefault();
			} else if (bWaitCursor) {
				Program.CursorWait();
				StatusBar1.Panels[0].ImageIndex = 0;
			}

			StatusBar1.Panels[0].Text = " " + Status;
			StatusBar1.Update();
		}

		public void ShowFXStatus()
		{
			StatusBar1.Panels["FX"].Text = " " + this.equalizerControl1.StatusMessage;
		}

		public void EnablePlayerControls()
		{
			// Player menus and panels are available only with the internal player.
			bool bValue = (Program.Project.Player == clsProject.enuPlayers.Internal);

			mnuShowMarquee.Enabled = Program.JanusBool(bValue);
			mnuShowPlaylist.Enabled = Program.JanusBool(bValue);
			mnuShowFX.Enabled = Program.JanusBool(bValue);
			mnuAlbumArtFullScreen.Enabled = Program.JanusBool(bValue);

			uiPanel2.Closed = !bValue;
			// The title panel is also closed when the marquee is switched off.
			uiPanelTitleInfo.Closed = !bValue || mnuShowMarquee1.Checked == InheritableBoolean.False;
			uiPanelWaveForm.Closed = ! bValue;

			// An unchecked playlist menu also puts the player panel into auto-hide.
			if (mnuShowPlaylist.Checked == InheritableBoolean.False) {
				uiPanel2.AutoHide = true;
				uiPanel2.Hide();
			}
		}
		public bool CanResetSelection {
			get {
				// With no root table yet, the selection can never be reset.
				bool CanReset = false;

				if (this.GRD.GRD.RootTable != null) {
					//Can reset if we are filtered, or a duplicates selection
					CanReset = (this.GRD.GRD.RootTable.FilterCondition != null) || bHasDupeResult;
					//Unless the grid is showing only the selected items
					CanReset = CanReset & !(this.GRD.GRD.FilterMode == FilterMode.FilteredItemsOnly);
				}

				return CanReset;
			}
		}

		public void EnableControls()
		{
			bool CanPlay = true;
			bool CanEnqueue = true;

			if (Program.Project.Player == clsProject.enuPlayers.Other) {
				// An external player can play or enqueue only if the matching command parameters
				// are configured.
				CanPlay = (Program.Project.PlayerParamsPlay != "");
				CanEnqueue = (Program.Project.PlayerParamsEnqueue != "");
			}

			mnuPlay.Enabled = Program.JanusBool(CanPlay);
			mnuAddToPlaylist.Enabled = Program.JanusBool(CanEnqueue);
			mnuRandom10Titles.Enabled = Program.JanusBool(CanEnqueue);
			mnuRandom20Titles.Enabled = Program.JanusBool(CanEnqueue);
			mnuRandom50Titles.Enabled = Program.JanusBool(CanEnqueue);

			bool CanReset = this.CanResetSelection;

			// Both read menus are disabled while an import dialog is open.
			mnuReadFiles.Enabled = Program.JanusBool((DlgReadFiles == null));
			mnuReadCD.Enabled = Program.JanusBool(DlgReadFiles == null);

			mnuAutoDownloadAlbumArt.Enabled = Program.JanusBool(Program.Project.AlbumArtToolPath != "");

			mnuResetSelection.Enabled = Program.JanusBool(CanReset);
			GRD.cmdSelectAll.Enabled = Program.JanusBool(CanReset);
			UpdateGroupCommands();
		}

		private string MainSQLSelect()
		{
		  // Adds an empty Icon column in front of all Tracks columns.
		  return "select NULL As Icon, * from Tracks";
		}

		public void UpdateMediaNames()
		{
			List<string> Mediums = new List<string>();
			GridEXColumn C = null;

			if (Program.DbConn != null) {
				// Without an open connection, no value list is rebuilt and the select dialog
				// receives an empty array.
				if (Program.DbConn.State != System.Data.ConnectionState.Closed) {
					System.Data.OleDb.OleDbDataReader R = null;
					System.Data.OleDb.OleDbCommand Q = null;

					GRD.GRD.SuspendBinding();
					try {
						C = GRD.GRD.RootTable.Columns["Medium"];
						// The Medium value list is rebuilt from scratch from the distinct
						// non-empty values in Tracks.
						C.ValueList.Clear();

						Q = new System.Data.OleDb.OleDbCommand();
						Q.Connection = Program.DbConn;
						Q.CommandText = "SELECT DISTINCT Medium FROM Tracks";
						R = Q.ExecuteReader();

						while (R.Read()) {
							string M = R["Medium"].SafeString();
							if (M != "") {
								Mediums.Add(M);
								C.ValueList.Add(M, M);
							}
						}
						R.Close();
					} catch (Exception E) {
						// Errors are shown in a message box; the finally block still disposes the
						// reader and command and resumes grid binding.
						Program.ErrMsgBox(E.Message);
					} finally {
						if (R != null) {
							R.Dispose();
						}
						if (Q != null) {
							Q.Dispose();
						}

						GRD.GRD.ResumeBinding();
					}
				}
			}

			if (DlgSelect != null) {
				// The same medium names are passed to the select dialog when it exists.
				DlgSelect.FillMedia(Mediums.ToArray());
			}

			Mediums.Clear();
		}
	}
}
