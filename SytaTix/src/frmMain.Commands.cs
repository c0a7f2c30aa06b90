/*
 * Implements the main window's menu commands and key handling against the catalogue grid GRD and
 * the shared connection Program.DbConn. Most commands first collect the selected record rows and
 * turn each row's Path and Medium into a full path with DriveInfo.GetFullPath, skipping rows where
 * that gives an empty string. They then re-read tags, copy or delete files through a shell file
 * operation, open a tag editor, or delete catalogue records with SQL. Long runs call
 * EnableGUI(false), poll the bEscPressed flag set by the Escape key (and bClosing), and report
 * through ShowStatus and ShowProgress. The duplicate search replaces the grid's dataset with its
 * result table and sets bHasDupeResult, which changes how later deletes reach the database.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.UI.Dock;
using KS.GridMain;
using KS.GridMain.Dialog;
using KS.Common;
using System.IO;
using System.Collections.Generic;
using System.Data.OleDb;
using KS.VisualStyles;
using Janus.Windows.UI.StatusBar;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;

namespace SytaTix
{
	// -----------------------------------------------------
	public partial class frmMain : VistaWindow, KS.VisualStyles.IVisualStyleMenuHandler
	{
		#region Form / misc / file / database functions

		/// <summary>
		/// Re-reads the tags of each selected record row into the catalogue by passing its full
		/// path, medium and ID to AddUpdateFile. Rows whose path does not resolve are neither read
		/// nor refreshed afterwards. mnuEditTag_Click also calls this after a tag edit, so it acts
		/// on the same grid selection.
		/// </summary>
		private void mnuRequeryTag_Click(object sender, CommandEventArgs e)
		{
			int ID=0;
			string Path="";
			string Medium="";
			// RowList and FileList are filled in the same branch, so they hold the same rows in
			// the same order; RowList is used afterwards to refresh the grid.
			var RowList = new List<GridEXRow>();
			var FileList = new List<MediaFile>();
			ShowStatus(Properties.Resources.StatusRequeryTags,true);
			foreach (GridEXSelectedItem item in GRD.GRD.SelectedItems)
			{
				if (item.RowType == RowType.Record)
				{
					GridEXRow dr = item.GetRow();
					ID		= dr.Cells["ID"].Value.SafeInt();
					Path	= dr.Cells["Path"].Value.SafeString();
					Medium	= dr.Cells["Medium"].Value.SafeString();
					Path=KS.Common.DriveInfo.GetFullPath(Path,Medium);
					if (Path != "")
					{
						FileList.Add(new MediaFile(ID,Path,Medium));
						RowList.Add(dr);
					}
				}
			}
			this.Cursor=Cursors.Default;

			if (FileList.Count > 0)
			{
				EnableGUI(false);
				// Cleared so that an Escape pressed before this run does not stop it at once; the
				// Escape key handler sets the flag again.
				bEscPressed=false;
				clsTaggedMediaFile TagFile=new clsTaggedMediaFile();
				TagFile.InitDB(Program.DbConn);
				for (int ic=0;ic < FileList.Count;ic++)
				{
					MediaFile f=FileList[ic];
					try
					{
// A Retry answer jumps back here and reads the same file again without advancing ic. Abort jumps
// to Done. Any other answer leaves the switch and moves on to the next file.
requery_repeat:
						AddUpdateFileReturnResults result=TagFile.AddUpdateFile(f.Path,f.Medium,f.ID);
						switch (result)
						{
							case AddUpdateFileReturnResults.FileError:
							{
								DialogResult MsgBoxResult = Program.ErrMsgBoxAbort(string.Format(Properties.Resources.ErrorReadingTags, f.Path));
								switch (MsgBoxResult)
								{
									case DialogResult.Abort :
										goto Done;
									case DialogResult.Retry	:
										goto requery_repeat;
								}
								break;
							}	
							case AddUpdateFileReturnResults.FileNotFound:
							{
								DialogResult MsgBoxResult = Program.ErrMsgBoxAbort(string.Format(Properties.Resources.FileNotFound, f.Path));
								switch (MsgBoxResult)
								{
									case DialogResult.Abort :
										goto Done;
									case DialogResult.Retry	:
										goto requery_repeat;
								}
								break;
							}	
						}
					}
					catch (Exception ex)	{Program.ErrMsgBox(ex.Message);goto Done;}
					// Progress and cancellation are only checked for more than 5 files, so with 5
					// or fewer Escape cannot stop the loop. With 8 files, after the third the bar
					// shows (3*100)/8 = 37 percent.
					if (FileList.Count>5)
					{
						ShowProgress((ic + 1) * 100 / FileList.Count,true,false);
						if ((bEscPressed||bClosing)) goto Done;
					}
				}
// Reached after the last file, on Abort, on an exception, or on Escape or closing. The refresh
// below still covers every collected row, including rows that were never processed.
Done:
				ShowProgress(100,true,false);
				TagFile.Dispose();
				TagFile=null;
				// With more than 100 files (for example 150), the whole database is reopened and
				// the current ID is reselected. With fewer, each collected row is requeried one by
				// one.
				if (FileList.Count > 100)
				{
					ID = GRD.CurrentValue("ID").SafeInt();
					ReopenDatabase(ID);
				}
				else
				{
					ShowStatus(Properties.Resources.StatusRefreshView,false);
					for (int ir=0;ir < RowList.Count;ir++)
					{
						GridEXRow dr = RowList[ir];
						GRD.RequeryRow(dr, false);
						// Progress is shown only for more than 5 rows. The loop stops when the
						// form is closing, but Escape does not stop it.
						if (RowList.Count>5)
							ShowProgress((ir + 1) * 100 / RowList.Count, false);
						if (bClosing) break;
					}
					ShowProgress(100);
				}
				RowList.Clear();
				RowList=null;
			}
			EnableGUI(true);
			GRD.GRD.Focus();
			ShowStatus();
		}

		/// <summary>
		/// keyData carries modifier bits, so only a plain Tab matches; Shift+Tab and Ctrl+Tab fall
		/// through to the base handler. Tab moves focus between the catalogue grid and the playlist
		/// grid, or to the catalogue grid if neither has focus. Returning true swallows the key so
		/// the normal tab order is skipped.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{

			if (keyData==Keys.Tab && ((ModifierKeys&Keys.Alt)!=Keys.Alt))
			{
				if (!GRD.GRD.Focused && !playlistControl1.GRD.Focused)	
				{
					GRD.GRD.Focus();
					return true;
				}
				if (GRD.GRD.Focused) 
				{
					playlistControl1.GRD.Focus();
					return true;
				}
				if (playlistControl1.GRD.Focused) 
				{
					GRD.GRD.Focus();
					return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		private void frmMain_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Typing in the quick search box or in the grid's filter row must not trigger the
				// shortcuts below. If this check throws, the exception is ignored and the key is
				// handled as usual.
				if (cboQuickSearch.Focused)
				{
					return;
				}
				// If we are editing the filter row, ignore key pressed
				if (GRD.GRD.FilterRow!=null && GRD.GRD.FilterRow.IsVisible && GRD.GRD.FilterRow.Selected)
				{
					return;
				}
			} 
			catch (System.Exception) { }

			switch (e.KeyCode)
			{
				case Keys.Escape:
				{
					// Escape also sets bEscPressed. The long loops poll it, and GRD_CancelDelete
					// uses it to cancel a grid delete.
					HideAlbumArtFullScreen();
					bEscPressed=true;
					e.Handled = true;
					break; 
				}
				case Keys.Space:
				{
					// Space only skips to the next playlist file while playing and when a next
					// file exists; otherwise the key is not marked handled.
					if (playerControl1.IsPlaying)
					{
						if (playlistControl1.CanSkipNext)
						{
							playlistControl1.PlayNextFile();
							e.Handled=true;
						}
					}
					break; 
				}
				case Keys.F:
				{
					HideAlbumArtFullScreen();
					// Only Shift+F moves focus to the quick search and selects its text; a plain F
					// just hides the full-screen album art.
					if (e.Shift)
					{
						cboQuickSearch.Focus();
						cboQuickSearch.TextBox.SelectAll();
						e.Handled = true;
					}
					break; 
				}
				case Keys.P:
				{
					if (playerControl1.IsPlaying)
					{
						playerControl1.Pause();
					}
					else
					{
						playerControl1.Play();
					}
					e.Handled = true;
					break; 
				}
				default:
				{
					// Any key other than Space and P hides the full-screen album art.
					HideAlbumArtFullScreen();
					break;
				}
			}
		}
		#endregion

		#region "playlist"

		public bool IsReadingFiles
		{
			get
			{
				// True while a read-files dialog is held in DlgReadFiles.
				return (DlgReadFiles!=null);
			}
		}

		public bool IsPlaying
		{
			get
			{
				return playerControl1.IsPlaying;
			}
		}

		private void mnuShowPlaylist_Click(object sender, CommandEventArgs e)
		{
			// The menu check mirrors the panel being pinned, which means not auto-hidden.
			uiPanel2.AutoHide=!uiPanel2.AutoHide;
			mnuShowPlaylist.Checked=Program.JanusBool(!uiPanel2.AutoHide);
		}
		#endregion

		#region "misc commands / menu functions"

		/// <summary>
		/// Copies the selected files into a folder the user picks. A lone selected row that is not
		/// a record row, such as a group row, does nothing.
		/// </summary>
		private void mnuCopyFiles_Click(object sender, CommandEventArgs e)
		{
			if (GRD.GRD.SelectedItems.Count == 1 && GRD.GRD.CurrentRow.RowType != RowType.Record) 
			    return;
			
			string folder = "";
			FolderBrowserDialog dlg=new FolderBrowserDialog();
			dlg.RootFolder=Environment.SpecialFolder.Desktop;
			dlg.ShowNewFolderButton=true;			
			dlg.Description=Properties.Resources.StatusFileCopy;
			dlg.ShowDialog(this);
			folder=dlg.SelectedPath;
			dlg.Dispose();
			// An empty SelectedPath means no folder was chosen.
			if (folder == "") return;
			clsGridRowEnumerator grd=new clsGridRowEnumerator();
// For a single selection whose path does not resolve, Retry restarts from here with fresh lists
// and re-reads the selection. Cancel ends the loop with empty lists, so the method returns below.
// With several rows selected, unresolved rows are skipped silently.
Repeat:
			List<string> srcList=new List<string>();
			List<string> destList=new List<string>();
			grd.InitRead(GRD,clsGridRowEnumerator.GridReaderModes.ReadSelection);
			bool bSingle=GRD.GRD.SelectedItems.Count==1;
			while (!grd.EOF)
			{
				System.Data.DataRow rd=grd.Read();
				string Path=rd["Path"].SafeString();
				string Medium=rd["Medium"].SafeString();
				Path=KS.Common.DriveInfo.GetFullPath(Path,Medium);
				if (bSingle)
				{
					if (Path != "")
					{
						srcList.Add(Path);
						// The destination is the chosen folder plus the source file name, so two
						// sources with the same file name map to the same destination.
						destList.Add(folder.BackSlash(true) + Path.GetFilename());
					}
					else
					{
						string Msg=string.Format(Properties.Resources.MP3FileNotFound,Medium);
						DialogResult res=
							MessageBox.Show(Msg,
								Program.DialogTitle,
								MessageBoxButtons.RetryCancel,
								MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button1);
						if (res == DialogResult.Retry) 
							goto Repeat;
					}
				}
				else
				{
					if (Path != "")
					{
						srcList.Add(Path);
						destList.Add(folder.BackSlash(true) + Path.GetFilename());
					}
				}
			}
			if (srcList.Count==0) return;
			
			ShellLib.ShellFileOperation fileOp = new ShellLib.ShellFileOperation();
			// Passing this window's handle makes the shell's progress window and prompts belong to
			// this form.
			fileOp.OwnerWindow		= this.Handle;
			fileOp.ProgressTitle	= Properties.Resources.StatusFileCopy;
			fileOp.Operation		= ShellLib.ShellFileOperation.FileOperations.FO_COPY;
			fileOp.SourceFiles		= srcList.ToArray();
			fileOp.DestFiles		= destList.ToArray();
			try
			{
				fileOp.DoOperation();
			}
			catch (System.Exception ex)
			{
				Program.ErrMsgBox(ex.Message);
			}

		}

		/// <summary>
		/// Opens the tag editor for the first selected file's type, with every selected file of
		/// that kind (several: multi-edit). Changed tags are read back into the catalogue.
		/// </summary>
		private void mnuEditTag_Click(object sender, CommandEventArgs e)
		{
			var files = new List<string>();
			string kind = "";
			foreach (GridEXSelectedItem item in GRD.GRD.SelectedItems)
			{
				if (item.RowType != RowType.Record) continue;
				GridEXRow dr = item.GetRow();
				string path = KS.Common.DriveInfo.GetFullPath(dr.Cells["Path"].Value.SafeString(), dr.Cells["Medium"].Value.SafeString());
				string ext = Strings.GetExtension(path).ToLower();
				// mp3 and mp2 use the MP3 editor, ogg and flac use the Ogg editor, and wma uses
				// the WMA editor. Any other extension yields an empty kind, and the file is
				// skipped.
				string k = (ext == "mp3" || ext == "mp2") ? "mp3" : (ext == "ogg" || ext == "flac") ? "ogg" : (ext == "wma") ? "wma" : "";
				// The first accepted file fixes the kind; later files of another kind are dropped.
				// For a selection of a.flac, b.mp3 and c.ogg, only a.flac and c.ogg go to the Ogg
				// editor.
				if (path == "" || k == "" || (kind != "" && k != kind)) continue;
				kind = k;
				files.Add(path);
			}
			if (files.Count == 0) return;
			EditBase frm = (kind == "mp3") ? new frmEditMP3() : (kind == "ogg") ? (EditBase)new frmEditOgg() : new frmEditWMA();
			VisualStyleManager1.AddControl(frm, true);
			frm.pFilename = files.ToArray();
			frm.ShowDialog(this);
			bool changed = frm.bChanged;
			frm.Dispose();
			if (changed) mnuRequeryTag_Click(sender, e);
		}

		/// <summary>
		/// Asks for a drive and a caption, scans the drive into a temporary Access database at the
		/// application root, and shows the label printer on that connection. The temporary file is
		/// deleted afterwards.
		/// </summary>
		private void mnuPrintCDLabel_Click(object sender, CommandEventArgs e)
		{
			string drive="";
			string CaptionOrLabel="";
			frmSelectDevice dlg=new frmSelectDevice();
			VisualStyleManager1.AddControl(dlg, true);
			dlg.Text=Properties.Resources.CaptionPrintLabel;
			dlg.lblMediaName.Text=Properties.Resources.PrintLabelCaption;
			dlg.ShowRemovableDrives=false;
			dlg.ShowDialog(this);
			bool bOK=dlg.bOK;
			if (bOK)
			{
				CaptionOrLabel=dlg.txtMediaName.Text.Trim();
				drive=dlg.cboDrive.Text;
			}
			dlg.Dispose();
			if (!bOK) return;
			string mdb=Program.ApplicationRoot + "~MP3Temp.mdb";
			clsDB db=new clsDB();
			// If the temporary database cannot be created, the command stops without a message.
			if (!db.CreateDB(mdb)) return;
			System.Data.OleDb.OleDbConnection Conn=null;
			try
			{
				Conn= new System.Data.OleDb.OleDbConnection();
				Conn.ConnectionString=modDatabaseHelpers.GetAccessConnectionString(mdb,20);
				Conn.Open();
			}
			catch (System.Exception ex) {Program.ErrMsgBox(ex.Message); Conn.Dispose(); File.Delete(mdb); return;}
			ShowStatus(Properties.Resources.StatusScanCD, true);
			frmReadFiles dlgRead= new frmReadFiles();
			VisualStyleManager1.AddControl(dlgRead, true);
			dlgRead.DBConn=Conn;
			dlgRead.Directory=drive;
			dlgRead.ShowDialog(this);
			bool bCancelPressed=dlgRead.CancelPressed;
			dlgRead.Dispose();
			dlgRead=null;
			ShowStatus();
			// The label dialog only opens if the scan was not cancelled.
			if (!bCancelPressed) 
			{
				frmPrintLabel dlgprn=new frmPrintLabel();
				VisualStyleManager1.AddControl(dlgprn, true);
				dlgprn.Caption=CaptionOrLabel;
				dlgprn.DBConn=Conn;
				dlgprn.ShowDialog(this);
				dlgprn.Dispose();
				dlgprn=null;
			}
			// Cleanup errors are ignored, so closing and deleting never raise from here.
			try
			{
				Conn.Close();
				Conn.Dispose();
			}
			catch{}
			try
			{
				if (mdb != "") File.Delete(mdb);
			}
			catch{}
		}

		/// <summary>
		/// Gives the position of a named column in the grid's first data table; the duplicate
		/// finder is configured by column position. DataColumnCollection returns null for an
		/// unknown name, so a missing column throws here.
		/// </summary>
		private int ColumnIndex(string Column)
		{
			return GRD.DS.Tables[0].Columns[Column].Ordinal; 
		}
		private void mnuDupeSearch_Click(object sender, CommandEventArgs e)
		{
			bool bOK=false;
			// These defaults only survive if the options dialog is confirmed; otherwise the method
			// returns before using them.
			double MinScore=0.66667;
			double Threshold=90;
			FuzzyDupes.frmDupeSearchOptions dlg=new FuzzyDupes.frmDupeSearchOptions();
			VisualStyleManager1.AddControl(dlg, true);
			dlg.ShowDialog(this);
			if (dlg.bOK) 
			{
				bOK=true;
				MinScore=dlg.ClusterThreshold;
				Threshold=dlg.Threshold;
			}
			dlg.Dispose();
			dlg=null;
			Update();
			if (!bOK) return;
			
			KS.FuzzyDupesNet.FuzzyDupes d1=new KS.FuzzyDupesNet.FuzzyDupes();
			d1.License("Weltadex-Software", "YOUR-LICENSE-KEY");
			KS.FuzzyDupesNet.DupeReturnResults rettype=KS.FuzzyDupesNet.DupeReturnResults.DupeClusters;
			System.Data.DataTable dt;
			System.Data.DataTable results=null;
			dt=GRD.DS.Tables[0]; 	// get datasource
			// Title, Artist and Album are set up with different numeric settings (0.75, 0.5 and
			// 0.25), and normalization is turned on for each.
			d1.SetColumnOption(ColumnIndex("Title"),true,true,0.75,true,"Title");
			d1.SetColumnOption(ColumnIndex("Artist"),true,true,0.5,true,"Artist");
			d1.SetColumnOption(ColumnIndex("Album"),true,true,0.25,true,"Album");
			d1.SetNormalizeOption(ColumnIndex("Title"),true);
			d1.SetNormalizeOption(ColumnIndex("Artist"),true);
			d1.SetNormalizeOption(ColumnIndex("Album"),true);
			ShowStatus(Properties.Resources.Status_DupeSearchRunning,false);
			EnableGUI(false);
			// Starts as true and is set from the finder's Canceled flag in finally, before the
			// finder is disposed. A result is only shown if the finder reports it was not
			// cancelled.
			bool bCanceled=true;
			try
			{
				results=d1.DupeSearch(dt,Threshold,MinScore,rettype,true,this);
			}
			catch (System.Exception ex)
			{
				Program.ErrMsgBox(ex.Message);
				EnableControls();
				ShowStatus();
				return;
			}
			finally
			{
				if (d1 != null)
				{
					bCanceled=d1.Canceled;
					d1.Dispose();
					d1=null;
				}
				EnableGUI(true);
				Update();
			}
			ShowStatus(Properties.Resources.StatusShowData,true);
			if (results != null && !bCanceled)
			{
				// The result table replaces the grid's dataset, and the grid is grouped by the
				// result's last column. From here on bHasDupeResult makes the delete commands
				// remove records from the tracks table with SQL.
				System.Data.DataSet ds=new System.Data.DataSet();
				ds.Tables.Add(results);
				Program.CursorWait();
				GRD.SetDataset(ds);
				GRD.SetSelectable();
				GRD.ClearGroups();
				GRD.GroupByColumn(GRD.GRD.RootTable.Columns.Count-1);
				GRD.GRD.MoveFirst();
				GridEXColumn col;
				col=GRD.GRD.RootTable.Columns["Icon"];
				col.ColumnType=ColumnType.Image;
				col.Width=24;
				col.Position=0;
				col.Visible=true;
				col.TextAlignment=TextAlignment.Center;
				col.HeaderAlignment=TextAlignment.Center;
				col.LeftMargin=3;
				col.AllowSize=false;
				col.Caption="*";
				col=GRD.GRD.RootTable.Columns["ID"];
				col.Caption = "ID";
				col.Width = 54;
				col.Visible=true;
				col.TextAlignment=TextAlignment.Far;
				col.Position=0;
				GRD.cmdEditRecord.Visible=InheritableBoolean.True;
				GRD.ReadINI();
				bHasDupeResult=true;
				EnableControls();
				Program.CursorDefault();
			}
			else
			{
				EnableControls();
			}
			ShowStatus();
			// The titles and the "ready" message also appear when the search was not cancelled but
			// returned no table.
			if (!bCanceled)
			{
				GRD.Title = Properties.Resources.AllDupes;
				GRD.Title2 = Properties.Resources.DuplicateSearchResult;
				Program.InfoMsgBox(Properties.Resources.DupeSearchReady);
			}
			System.GC.Collect();
		}

		/// <summary>
		/// With duplicate results shown, each selected record row is removed from the grid and its
		/// ID deleted from tracks. An error is reported per row and the loop continues. Otherwise
		/// the grid's own Delete is used.
		/// </summary>
		private void mnuDeleteFromDB_Click(object sender, CommandEventArgs e)
		{
			if (bHasDupeResult)
			{
				if (GRD.GRD.SelectedItems.Count == 1 && GRD.GRD.CurrentRow.RowType != RowType.Record) 
				    return;
				
				System.Collections.ArrayList SelList=new ArrayList();
				foreach (GridEXSelectedItem item in GRD.GRD.SelectedItems)
				{
					if (item.RowType == RowType.Record)
					{
						GridEXRow dr = item.GetRow();
						SelList.Add(dr);
					}
				}
				// The count in the confirmation covers only record rows, not group rows.
				if (Program.QuestionMsgBox(string.Format(Properties.Resources.ConfirmDeleteFromDB,SelList.Count.ToString())) != DialogResult.Yes) return;
				ShowStatus(Properties.Resources.StatusRecordDelete,true);
				int ID=0;
				foreach (object o in SelList)
				{
					GridEXRow dr=(GridEXRow)o;
					ID		= dr.Cells["ID"].Value.SafeInt();
					dr.Delete();
					try
					{
						ExecuteNonQuery("delete from tracks where ID=" +ID.ToString());
					}
					catch (System.Exception ex)
					{
						Program.ErrMsgBox(ex.Message);
					}
				}
				SelList.Clear();
				ShowStatus();
			}
			else
			{
				GRD.GRD.Delete();
			}
		}

		/// <summary>
		/// Deletes the selected files through the shell with undo allowed, then removes rows whose
		/// file is gone. Only files that exist are handed to the shell.
		/// </summary>
		private void mnuDeleteFile_Click(object sender, CommandEventArgs e)
		{
			if (GRD.GRD.SelectedItems.Count == 1 && GRD.GRD.CurrentRow.RowType != RowType.Record) 
			    return;

			string Path="";
			string Medium="";
			Dictionary<GridEXRow,string> RowPaths = new Dictionary<GridEXRow,string>();
			List<string> lstDelete = new List<string>();
			int countMissing=0;
			foreach (GridEXSelectedItem item in GRD.GRD.SelectedItems)
			{
				if (item.RowType == RowType.Record)
				{
					GridEXRow dr = item.GetRow();
					Path	= dr.Cells["Path"].Value.SafeString();
					Medium	= dr.Cells["Medium"].Value.SafeString();
					Path=KS.Common.DriveInfo.GetFullPath(Path,Medium);
					if (Path != "")
					{
						RowPaths.Add(dr,Path);
						if (HelperFunctions.FileExists(Path))
						    lstDelete.Add(Path);
						else
						    countMissing++;
					}
				}
			}
			ShowStatus(Properties.Resources.StatusFileDelete,false);
			ShellLib.ShellFileOperation fileOp = new ShellLib.ShellFileOperation();
			fileOp.OwnerWindow=this.Handle;
			fileOp.Operation		= ShellLib.ShellFileOperation.FileOperations.FO_DELETE;
			fileOp.OperationFlags	= ShellLib.ShellFileOperation.ShellFileOperationFlags.FOF_ALLOWUNDO;
			fileOp.SourceFiles		= lstDelete.ToArray();
			try
			{
				fileOp.DoOperation();
			}
			catch (System.Exception ex)
			{
				Program.ErrMsgBox(ex.Message);
			}
			ShowStatus(Properties.Resources.StatusRecordDelete,true);
			int ID = 0;
			// A row is removed only if its file no longer exists after the operation. Rows whose
			// deletion was cancelled or failed stay; rows whose file was already missing are
			// removed too. The tracks table is only touched in duplicate-result mode.
			foreach (GridEXRow dr in RowPaths.Keys)
			{
				Path=RowPaths[dr];
				if (Path != "" && !HelperFunctions.FileExists(Path)) // file really deleted ?
				{
					ID		= dr.Cells["ID"].Value.SafeInt();
					dr.Delete();
					if (bHasDupeResult)
					{
						try
						{
							ExecuteNonQuery("delete from tracks where ID=" +ID.ToString());
						}
						catch (System.Exception ex)
						{
							Program.ErrMsgBox(ex.Message);
						}
					}
				}
			}
			RowPaths.Clear();
			lstDelete.Clear();
			ShowStatus();
		}
		/// <summary>
		/// Runs a statement on Program.DbConn, which must be open, and returns the number of
		/// affected rows. The command is disposed in every case, and errors go back to the caller.
		/// </summary>
		private int ExecuteNonQuery(string strSQL)
		{
			int iRet=0;
			OleDbCommand cmd=null;
			try
			{
				cmd=new OleDbCommand(strSQL, Program.DbConn);
				iRet = cmd.ExecuteNonQuery();
			}
			catch (System.Exception)
			{
				throw;
			}
			finally
			{
				if (cmd != null)
				{
					cmd.Dispose();
				}
			}
			return iRet;
		}

		private void mnuOnlineHelp_Click(object sender, CommandEventArgs e)
		{
			modHelp.ShowHelp(modHelp.HelpKeys.CTX_HelpIndex);
		}
		private void GRD_ProgressChange(int PercentDone, string Status)
		{
			ShowStatus(Status,true);
			ShowProgress(PercentDone,false);
		}

		private void GRD_FilterApplied(object sender, EventArgs e)
		{
			EnableControls();	
		}

		/// <summary>
		/// Clears the grid, closes the shared connection, deletes the database file and creates an
		/// empty one at the same path. timer_load is enabled even if these steps failed, so the
		/// load runs again either way.
		/// </summary>
		private void mnuClearDatabase_Click(object sender, CommandEventArgs e)
		{
			if (!Program.Project.DBPath.FileExists())
			{return;}
			if (Program.QuestionMsgBox(Properties.Resources.ConfirmClearDatabase) != DialogResult.Yes)
			{return;}
			GRD.ClearGrid();
			try{
				if (Program.DbConn!=null && Program.DbConn.State==System.Data.ConnectionState.Open)
				{
					Program.DbConn.Close();
				}
				File.Delete(Program.Project.DBPath);
				ShowStatus(Properties.Resources.StatusCreatingDatabase,true);
				clsDB db=new clsDB();
				db.CreateDB(Program.Project.DBPath);
			}
			catch (System.Exception ex)
			{
				Program.ErrMsgBox(ex.Message);
			}
			timer_load.Enabled=true;
		}

		private void StatusBar1_PanelDoubleClick(object sender, StatusBarEventArgs e)
		{
			// Only the panel keyed "Path" reacts; its text is handed to Program.ExploreFile.
			if (e.Panel.Key == "Path")
			{
				Program.ExploreFile(e.Panel.Text);
			}
		}

		private void GRD_CancelDelete(object sender, CancelEventArgs e)
		{
			// User cancelled Delete on Key Press
			// so do NOT delete this record
			e.Cancel=bEscPressed;
		}
		/// <summary>
		/// Clearing the flag here means only an Escape pressed after the delete began cancels it in
		/// GRD_CancelDelete.
		/// </summary>
		private void GRD_BeforeDelete(object sender, CancelEventArgs e)
		{
			bEscPressed=false;
		}
		public object GetRegValue(string regkey, object defaultValue)
		{
			return Program.GetMySetting(regkey,defaultValue);
		}
		public void SaveRegValue(string regkey, object value)
		{
			Program.SaveMySetting(regkey,value);
		}

		/// <summary>
		/// On a run where the stored Version6run flag is not true, the style is forced to
		/// Studio2010, the flag is saved as 1, and the trial is restarted. Later runs read
		/// GUIStyleV6, defaulting to Studio2010.
		/// </summary>
		public string GetCurrentGUIStyle()
		{
			m_V6HasRun=Program.GetMySetting("Version6run","0").SafeBool();
			if (!m_V6HasRun)
			{
				SetCurrentGUIStyle(JanusStyle.Studio2010.ToString());
				Program.SaveMySetting("Version6run","1");
				modLicense.RestartTrial();
			}
			else
			{
				Program.CurrentGUIStyle=Program.GetMySetting("GUIStyleV6",JanusStyle.Studio2010.ToString()).SafeString();
			}
			return Program.CurrentGUIStyle;
		}
		public void SetCurrentGUIStyle(string style)
		{
			Program.CurrentGUIStyle = style;
			Program.SaveMySetting("GUIStyleV6", Program.CurrentGUIStyle);
		}
		


		/// <summary>
		/// Flips the marquee panel: checked opens it, unchecked closes it. The state is saved as an
		/// integer.
		/// </summary>
		private void mnuShowMarquee_Click(object sender, CommandEventArgs e)
		{
			bool bChecked=false;
			if (mnuShowMarquee.Checked==InheritableBoolean.False)
			{
				bChecked=true;
			}
			else
			{
				bChecked=false;
			}
			mnuShowMarquee.Checked=Program.JanusBool(bChecked);
			uiPanelTitleInfo.Closed=!bChecked;
			Program.SaveMySetting("ShowMarquee",bChecked.Bool2Int());
		}
		private void mnuEnterLicenseKey_Click(object sender, CommandEventArgs e)
		{
			frmLicense Frm=new frmLicense();
			Frm.ShowDialog(this);
			Frm.Dispose();
			playlistControl1.ShowMarquee();
			// After the license dialog, the order menu stays enabled only while the program is
			// unlicensed.
			mnuOrderLicense.Enabled=Program.JanusBool(!Program.bLicensed);
		}

		/// <summary>
		/// Filters the grid by one value of the file at path. Artist, Album and Title read the
		/// file's tags; Path filters rows whose path begins with the file's folder. An empty tag
		/// value jumps to the file instead. Any other tag string adds no condition, so no filter is
		/// applied.
		/// </summary>
		public void SearchFor(string path,string tag)
		{
			if (path == "") return;
			if (!path.FileExists()) return;
			Program.CursorWait();
			clsTagReader TagFile=null;
			if (tag!="Path")
			{
				TagFile = new clsTagReader();
				TagFile.ReadFile(path);
			}
			GridEXFilterCondition filter=null;
			// Contains matching means an artist tag of "Ann" also keeps rows for "Joe Ann".
			ConditionOperator ConOp=ConditionOperator.Contains;
			filter=new GridEXFilterCondition();
			switch (tag)
			{
				case "Artist":
					if (TagFile.TagArtist!="")
					{
						filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Artist"],ConOp,TagFile.TagArtist));
					}
					else
					{
						MoveToFile(path);
					}
					break;
				case "Album":
					if (TagFile.TagAlbum!="")
					{
						filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Album"],ConOp,TagFile.TagAlbum));
					}
					else
					{
						MoveToFile(path);
					}
					break;
				case "Title":
					if (TagFile.TagTitle!="")
					{
						filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Title"],ConOp,TagFile.TagTitle));
					}
					else
					{
						MoveToFile(path);
					}
					break;
				case "Path":
					filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Path"],ConditionOperator.BeginsWith,KS.Common.Strings.GetPathName(path)));
					break;
			}
			if (filter.Conditions.Count > 0)
			{
				GRD.GRD.RootTable.ApplyFilter(filter);
				GRD.GRD.ExpandGroups();
			}
			GRD.GRD.Focus();
			Program.CursorDefault();
			EnableControls();
		}

		/// <summary>
		/// Selects the row whose Path equals path exactly. If it is not found while a filter is
		/// applied, the filter is removed and the search is repeated, so a hidden row can still be
		/// reached.
		/// </summary>
		public void MoveToFile(string path)
		{
			Program.CursorWait();
			GridEXFilterCondition filter=null;
			filter=new GridEXFilterCondition();
			filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(GRD.GRD.RootTable.Columns["Path"],ConditionOperator.Equal,path));
			if (!GRD.GRD.Find(filter,-1,1))
			{
				if (GRD.GRD.RootTable.FilterApplied != null)
				{
					GRD.GRD.RootTable.RemoveFilter();
					GRD.GRD.Find(filter,-1,1);
				}
			}
			GRD.GRD.Focus();
			Program.CursorDefault();
			EnableControls();
		}

		private void mnuWeltadexSoftwareWebsite_Click(object sender, CommandEventArgs e)
		{
			Program.OpenURL(Properties.Resources.WeltadexSoftwareWebsite);
		}


		private void mnuOrderLicense_Click(object sender, CommandEventArgs e)
		{
			Program.OpenURL(Properties.Resources.OrderURL);
		}
		private void mnuCompactDB_Click(object sender, CommandEventArgs e)
		{
			if (Program.Project.DBPath == "")
			{return;}
			if (!Program.Project.DBPath.FileExists())
			{return;}
			if (Program.QuestionMsgBox(Properties.Resources.CompactDBQuestion)!=DialogResult.Yes)
			{return;}
			ShowStatus(Properties.Resources.CompactDBStatus,true);
			// The shared connection is closed before the file is maintained, and the database is
			// reopened afterwards. LastCompactDatabase is reset to 0.
			if (Program.DbConn.State != System.Data.ConnectionState.Closed)
			{
				Program.DbConn.Close();
			}
			clsCompactDB cDB=new clsCompactDB();
			cDB.MaintainDB(Program.Project.DBPath,true);
			Program.SaveMySetting("LastCompactDatabase",0);
			OpenDB(Program.Project.DBPath,false);
		}

		private void mnuDeleteMedium_Click(object sender, CommandEventArgs e)
		{
			frmDeleteMedium frm=new frmDeleteMedium();
			VisualStyleManager1.AddControl(frm, true);
			frm.ShowDialog(this);
			bool changed=frm.DialogResult==DialogResult.OK;
			frm.Dispose();
			if (changed)
			{
				// The database is reopened only when the dialog closed with OK.
				ReopenDatabase();
			}
		}

		private void mnuConfigureColumns_Click(object sender, CommandEventArgs e)
		{
			GRD.ShowFieldListDialog();
		}

		private void mnuAlbumArtFullScreen_Click(object sender, CommandEventArgs e)
		{
			// Flips the menu check, saves it, and starts or stops the full-screen album art timer.
			mnuAlbumArtFullScreen.Checked=Program.JanusBool(mnuAlbumArtFullScreen.Checked != InheritableBoolean.True);
			if (mnuAlbumArtFullScreen.Checked==InheritableBoolean.True)
			{
				Program.SaveMySetting("ShowAlbumArtFullScreen",1);
				StartAlbumArtFullScreenTimer();
			}
			else
			{
				Program.SaveMySetting("ShowAlbumArtFullScreen",0);
				StopAlbumArtFullScreenTimer();
			}
		}

		private void StartAlbumArtFullScreenTimer()
		{
			// Starts only with the internal player and the menu option checked. The tick count is
			// reset to zero on each start.
			if (Program.Project.Player != clsProject.enuPlayers.Internal)
			{
				return;
			}
			if (mnuAlbumArtFullScreen.Checked != InheritableBoolean.True)
			{
				return;
			}
			m_AlbumArtFullScreenEnabled=true;
			m_AlbumArtFullScreenTicks=0;
			timer_AlbumArtFullScreen.Enabled=true;
		}
		#endregion
	}
}
