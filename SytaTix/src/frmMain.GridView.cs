/*
 * Runs the track grid's commands for the main window: filters on the current track's values, shows
 * all tracks again, groups through a table of commands, adds random tracks to the playlist,
 * reshuffles the Random column in the database, requeries while keeping the filter, exports to CSV
 * and reacts to drives coming and going. bHasDupeResult decides whether showing all tracks reloads
 * the database or only removes the filter. m_LastGroupColumns remembers the last grouping for the
 * toggle button, and bUpdatingGroups stops regrouping from starting again while it runs. Most
 * commands end in EnableControls, which calls UpdateGroupCommands, so menu states follow the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using KS.Common;
using KS.VisualStyles;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.GridEX;

namespace SytaTix
{
	// -----------------------------------------------------
	public partial class frmMain : VistaWindow, KS.VisualStyles.IVisualStyleMenuHandler
	{
		#region "selection"

		private void mnuSelect_Click(object sender, CommandEventArgs e)
		{
			GRD_SelectClicked();
		}

		private void mnuSelectExtended_Click(object sender, CommandEventArgs e)
		{
			GRD_SelectExtendedClicked();
		}

		/// <summary>
		/// Reset Selection brings back all tracks instead of selecting rows; selecting every row is
		/// done by mnuSelectAll_Click.
		/// </summary>
		private void mnuResetSelection_Click(object sender, CommandEventArgs e)
		{
			GRD_SelectAllClicked();
		}

		/// <summary>
		/// Shows all tracks again: removes the filter, or after a duplicate search loads the whole
		/// catalogue again.
		/// </summary>
		private void GRD_SelectAllClicked()
		{
			// Without a root table there is nothing to reset, and the wait cursor is not set in
			// that case.
			if (GRD.GRD.RootTable == null) return;
			Program.CursorWait();
			// Removing a filter would leave a duplicates result on screen, so the project database
			// is opened again instead and the edit command is hidden.
			if (bHasDupeResult)
			{
				GRD.cmdEditRecord.Visible=Program.JanusBool(false);
				OpenDB(Program.Project.DBPath,false);
				if (GRD.GRD.RootTable != null) GRD.GRD.MoveFirst();
			}
			else
			{
				GRD.GRD.RootTable.RemoveFilter();
				GRD.Title=Properties.Resources.AllTracks;
				// Row is below zero when no row is current; the first row is made current if there
				// are rows, so CurrentValue has a track to read.
				if (GRD.GRD.Row < 0 && GRD.GRD.RowCount > 0) GRD.GRD.Row=0;
			}
			// The quick search box is cleared so its text does not suggest a filter that is no
			// longer applied.
			cboQuickSearch.Text="";
			GRD.GRD.Focus();
			EnableControls();
			Program.CursorDefault();
		}

		private void mnuSelectAll_Click(object sender, CommandEventArgs e)
		{
			GRD.GRD.SelectAll();
			GRD.GRD.Focus();
		}

		private void mnuInvertSelection_Click(object sender, CommandEventArgs e)
		{
			foreach (GridEXRow dr in GRD.GRD.GetRows())
			{
				// Only record rows are toggled; group headers and other row types are skipped, so
				// they never become selected this way.
				if (dr.RowType == RowType.Record) dr.Selected=!dr.Selected;
			}
			GRD.GRD.Focus();
		}

		private void mnuSelectArtist_Click(object sender, CommandEventArgs e)
		{
			SelectLikeCurrent("Artist");
		}

		private void mnuSelectAlbum_Click(object sender, CommandEventArgs e)
		{
			SelectLikeCurrent("Album");
		}

		private void mnuSelectMedia_Click(object sender, CommandEventArgs e)
		{
			SelectLikeCurrent("Medium");
		}

		private void mnuSelectDirectory_Click(object sender, CommandEventArgs e)
		{
			SelectLikeCurrent("Path");
		}

		/// <summary>
		/// Filters the grid on the current track's value of Column; for "Path" on its folder (and
		/// subfolders) on the same medium. The stored values are used, so the medium need not be there.
		/// </summary>
		private void SelectLikeCurrent(string Column)
		{
			// A null ID means no track row is current, so there is no value to match and the grid
			// is left as it is.
			if (GRD.CurrentValue("ID") == null) return;
			string Value=GRD.CurrentValue(Column).SafeString();
			GridEXColumnCollection Cols=GRD.GRD.RootTable.Columns;
			GridEXFilterCondition filter=new GridEXFilterCondition();
			if (Column == "Path")
			{
				filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(Cols["Path"],ConditionOperator.BeginsWith,Strings.GetPathName(Value)));
				// The Medium condition is needed because the same relative path can exist on
				// several media; without it, tracks from other media would match too.
				filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(Cols["Medium"],ConditionOperator.Equal,GRD.CurrentValue("Medium").SafeString()));
			}
			else
			{
				// Other columns must equal the stored value exactly; all conditions are joined
				// with And, so each added one narrows the result.
				filter.AddCondition(LogicalOperator.And,new GridEXFilterCondition(Cols[Column],ConditionOperator.Equal,Value));
			}
			ShowStatus(Properties.Resources.StatusFiltering,true);
			GRD.GRD.RootTable.ApplyFilter(filter);
			// Groups are expanded so the matching tracks are visible rather than hidden inside
			// collapsed groups.
			GRD.GRD.ExpandGroups();
			// Filtering a duplicates result stays inside that result, so its title keeps saying
			// so.
			GRD.Title=bHasDupeResult ? Properties.Resources.DupesSelection : Properties.Resources.Selection;
			if (GRD.GRD.Row < 0 && GRD.GRD.RowCount > 0) GRD.GRD.Row=0;
			GRD.GRD.Focus();
			EnableControls();
			ShowStatus();
		}

		private void GRD_RowChange()
		{
			ShowCurrentFilepath();
		}

		/// <summary>
		/// Shows the current track's file in the status bar's Path panel (where it is now, else as stored).
		/// </summary>
		private void ShowCurrentFilepath()
		{
			string Path=GRD.CurrentValue("Path").SafeString();
			// GetFullPath gives an empty string when the file cannot be resolved on a present
			// drive; the stored path is shown then.
			string FullPath=KS.Common.DriveInfo.GetFullPath(Path,GRD.CurrentValue("Medium").SafeString());
			StatusBar1.Panels["Path"].Text=(FullPath != "") ? FullPath : Path;
		}
		#endregion

		#region "groups"

		/// <summary>
		/// Grouping by medium is what the Group button restores until another grouping has been
		/// chosen.
		/// </summary>
		private string[] m_LastGroupColumns={"Medium"};
		private Dictionary<UICommand,string[]> m_GroupCommands;

		// The grouping commands and the columns they group by, outermost first.
		private Dictionary<UICommand,string[]> GroupCommands
		{
			get
			{
				// Built on first access and reused afterwards; UpdateGroupCommands compares these
				// column lists with the grid's groups to decide which command is checked.
				if (m_GroupCommands == null)
				{
					m_GroupCommands=new Dictionary<UICommand,string[]>();
					m_GroupCommands.Add(mnuGroupByMedia,new string[] {"Medium"});
					m_GroupCommands.Add(mnuGroupByFileType,new string[] {"Extension"});
					m_GroupCommands.Add(mnuGroupByGenre,new string[] {"Genre"});
					m_GroupCommands.Add(mnuGroupByYear,new string[] {"Year"});
					m_GroupCommands.Add(mnuGroupByArtist,new string[] {"Artist"});
					m_GroupCommands.Add(mnuGroupByAlbum,new string[] {"Album"});
					m_GroupCommands.Add(mnuGroupByMediaAlbum,new string[] {"Medium","Album"});
					m_GroupCommands.Add(mnuGroupByMediaArtist,new string[] {"Medium","Artist"});
					m_GroupCommands.Add(mnuGroupByGenreArtist,new string[] {"Genre","Artist"});
					m_GroupCommands.Add(mnuGroupByArtistAlbum,new string[] {"Artist","Album"});
					m_GroupCommands.Add(mnuGroupByMediaArtistAlbum,new string[] {"Medium","Artist","Album"});
					m_GroupCommands.Add(mnuGroupByGenreArtistAlbum,new string[] {"Genre","Artist","Album"});
					m_GroupCommands.Add(mnuGroupByYearArtistAlbum,new string[] {"Year","Artist","Album"});
				}
				return m_GroupCommands;
			}
		}

		/// <summary>
		/// With no columns this only clears the groups, which is how ungrouping is done.
		/// </summary>
		private void GroupBy(params string[] Columns)
		{
			// bUpdatingGroups keeps a click that arrives while the grid regroups from starting another.
			if (bUpdatingGroups || GRD.GRD.RootTable == null) return;
			bUpdatingGroups=true;
			Program.CursorWait();
			try
			{
				// Binding is suspended so clearing and adding each group cause one regroup instead
				// of one per step.
				GRD.GRD.SuspendBinding();
				GRD.ClearGroups();
				foreach (string Column in Columns)
				{
					// Groups are added in array order, so the first column becomes the outermost
					// group.
					GRD.GroupByColumn(GRD.GRD.RootTable.Columns[Column].Index);
				}
				GRD.GRD.ResumeBinding();
				// An empty call keeps the previous grouping remembered: after grouping by Medium
				// and Artist and then ungrouping, the Group button brings back Medium and Artist.
				if (Columns.Length > 0) m_LastGroupColumns=Columns;
				if (GRD.GRD.Row < 0 && GRD.GRD.RowCount > 0) GRD.GRD.Row=0;
			}
			finally
			{
				bUpdatingGroups=false;
				Program.CursorDefault();
			}
			// Runs after the finally block, so the menu checks are only updated when regrouping
			// did not throw.
			UpdateGroupCommands();
		}

		/// <summary>
		/// Checks the command of the grouping in force and enables Ungroup while the grid is grouped.
		/// </summary>
		private void UpdateGroupCommands()
		{
			List<string> Current=new List<string>();
			if (GRD.GRD.RootTable != null)
			{
				foreach (GridEXGroup g in GRD.GRD.RootTable.Groups) Current.Add(g.Column.Key);
			}
			foreach (KeyValuePair<UICommand,string[]> kv in GroupCommands)
			{
				// The joined keys are compared in order, so Artist then Album checks only its own
				// command; a grouping with no matching command leaves every grouping command
				// unchecked.
				kv.Key.Checked=Program.JanusBool(string.Join(",",kv.Value) == string.Join(",",Current.ToArray()));
			}
			mnuUnGroup.Enabled=Program.JanusBool(Current.Count > 0);
			GRD.cmdGroup.Checked=Program.JanusBool(Current.Count > 0);
		}

		private void mnuGroupByMedia_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByMedia]); }
		private void mnuGroupByFileType_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByFileType]); }
		private void mnuGroupByGenre_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByGenre]); }
		private void mnuGroupByYear_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByYear]); }
		private void mnuGroupByArtist_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByArtist]); }
		private void mnuGroupByAlbum_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByAlbum]); }
		private void mnuGroupByMediaAlbum_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByMediaAlbum]); }
		private void mnuGroupByMediaArtist_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByMediaArtist]); }
		private void mnuGroupByGenreArtist_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByGenreArtist]); }
		private void mnuGroupByArtistAlbum_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByArtistAlbum]); }
		private void mnuGroupByMediaArtistAlbum_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByMediaArtistAlbum]); }
		private void mnuGroupByGenreArtistAlbum_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByGenreArtistAlbum]); }
		private void mnuGroupByYearArtistAlbum_Click(object sender, CommandEventArgs e) { GroupBy(GroupCommands[mnuGroupByYearArtistAlbum]); }

		private void mnuUnGroup_Click(object sender, CommandEventArgs e)
		{
			GroupBy();
		}

		// The button part of the grid's Group drop-down switches between no grouping and the last one.
		private void cmdGroup_Click(object sender, CommandEventArgs e)
		{
			if (GRD.GRD.RootTable == null) return;
			// The button acts as a toggle: a grouped grid is ungrouped, an ungrouped one gets the
			// last grouping back.
			if (GRD.GRD.RootTable.Groups.Count > 0)
				GroupBy();
			else
				GroupBy(m_LastGroupColumns);
		}
		#endregion

		#region "random"

		private void mnuRandom10Titles_Click(object sender, CommandEventArgs e)
		{
			AddRandomTitles(10);
		}

		private void mnuRandom20Titles_Click(object sender, CommandEventArgs e)
		{
			AddRandomTitles(20);
		}

		private void mnuRandom50Titles_Click(object sender, CommandEventArgs e)
		{
			AddRandomTitles(50);
		}

		/// <summary>
		/// Adds Count tracks, drawn at random from those shown whose file is there now, to the playlist.
		/// </summary>
		private void AddRandomTitles(int Count)
		{
			if (GRD.GRD.RootTable == null) return;
			Program.CursorWait();
			// The shown data rows are copied into a list so drawn rows can be removed without
			// touching the grid.
			List<DataRow> Rows=new List<DataRow>(GRD.GRD.GetDataRows());
			Random Rnd=new Random();
			int Added=0;
			while (Added < Count && Rows.Count > 0)
			{
				// The drawn row is replaced by the last one and the last slot removed, so no row
				// is drawn twice and each draw costs the same; for A,B,C,D drawing index 1 takes B
				// and leaves A,D,C.
				int i=Rnd.Next(Rows.Count);
				DataRow dr=Rows[i];
				Rows[i]=Rows[Rows.Count-1];
				Rows.RemoveAt(Rows.Count-1);
				string Path=dr["Path"].SafeString();
				string Medium=dr["Medium"].SafeString();
				// Tracks whose file cannot be resolved are skipped without counting, so fewer than
				// Count tracks are added when too few files are there.
				if (KS.Common.DriveInfo.GetFullPath(Path,Medium) == "") continue;
				PlayFile(dr["ID"].SafeInt(),Path,Medium,dr["Artist"].SafeString(),dr["Title"].SafeString(),false,true);
				// Winamp needs a moment for each added file.
				if (Program.Project.Player != clsProject.enuPlayers.Internal) HelperFunctions.Sleep(250);
				Added++;
			}
			Program.CursorDefault();
		}

		/// <summary>
		/// Gives every track a new random number in the Random column and sorts the grid by it.
		/// </summary>
		private void mnuRandomize_Click(object sender, CommandEventArgs e)
		{
			if (GRD.GRD.RootTable == null) return;
			ShowStatus(Properties.Resources.StatusRefreshView,true);
			try
			{
				List<int> IDs=new List<int>();
				// All IDs are read first so the reader is closed before the updates run on the
				// same connection.
				using (OleDbCommand cmd=new OleDbCommand("SELECT ID FROM Tracks",Program.DbConn))
				using (OleDbDataReader R=cmd.ExecuteReader())
				{
					while (R.Read()) IDs.Add(R["ID"].SafeInt());
				}
				Random Rnd=new Random();
				// All updates share one transaction; if one fails, Commit is not reached and
				// disposing the transaction rolls every change back.
				using (var Tx=Program.DbConn.BeginTransaction())
				using (OleDbCommand cmd=new OleDbCommand("UPDATE Tracks SET [Random]=? WHERE ID=?",Program.DbConn))
				{
					cmd.Transaction=Tx;
					foreach (int ID in IDs)
					{
						// OleDb binds the ? placeholders by position, so the parameters must be
						// added as Random then ID whatever their names.
						cmd.Parameters.Clear();
						// Values run from 0 to 999999, so two tracks can get the same number.
						cmd.Parameters.AddWithValue("@Random",Rnd.Next(1000000));
						cmd.Parameters.AddWithValue("@ID",ID);
						cmd.ExecuteNonQuery();
					}
					Tx.Commit();
				}
			}
			catch (Exception ex)
			{
				// After an error the message is shown, but the grid is still requeried and sorted
				// below.
				Program.ErrMsgBox(ex.Message);
			}
			// A duplicates result is a copy of the tracks; it shows the new numbers once the catalogue is shown again.
			if (!bHasDupeResult)
			{
				RequeryGrid();
				GRD.GRD.SuspendBinding();
				GRD.GRD.RootTable.SortKeys.Clear();
				GRD.GRD.RootTable.SortKeys.Add("Random",Janus.Windows.GridEX.SortOrder.Ascending);
				GRD.GRD.ResumeBinding();
				// Refreshes the default-sort button, which ends up enabled because sorting by
				// Random is not the default sort.
				GRD_SortKeysChanged(null,null);
			}
			ShowStatus();
		}
		#endregion

		#region "refresh / export / devices"

		private void mnuRequery_Click(object sender, CommandEventArgs e)
		{
			if (GRD.GRD.RootTable == null) return;
			ShowStatus(Properties.Resources.StatusRefreshView,true);
			RequeryGrid();
			ShowStatus();
			EnableControls();
		}

		/// <summary>
		/// Reads the catalogue again (drives too), keeping layout, sort, grouping, filter and the current track.
		/// </summary>
		private void RequeryGrid()
		{
			// The current ID is taken before requerying so the same track can be made current
			// again; only IDs above zero are sought.
			int ID=GRD.CurrentValue("ID").SafeInt();
			// The applied filter is saved before Requery and applied again as a clone; a filter
			// without conditions is not applied again.
			GridEXFilterCondition cndSaveFilter=GRD.GRD.RootTable.FilterApplied;
			GRD.Requery();
			if ((cndSaveFilter != null) && (cndSaveFilter.Conditions.Count > 0))
			{
				GRD.GRD.RootTable.ApplyFilter(cndSaveFilter.Clone());
			}
			// The Medium value list is rebuilt because the requeried data can hold media names
			// that were not there before.
			UpdateMediaNames();
			GRD.GRD.Refresh();
			if (ID > 0) GRD.MoveToID(ID);
		}

		/// <summary>
		/// Writes the tracks shown, with the visible columns in their order, to a CSV file.
		/// </summary>
		private void mnuExport_Click(object sender, CommandEventArgs e)
		{
			if (GRD.GRD.RootTable == null) return;
			string FileName;
			using (SaveFileDialog dlg=new SaveFileDialog())
			{
				dlg.Filter=Properties.Resources.ExportFilter;
				dlg.DefaultExt="csv";
				dlg.InitialDirectory=Program.ApplicationRoot;
				if (dlg.ShowDialog(this) != DialogResult.OK) return;
				FileName=dlg.FileName;
			}
			Program.CursorWait();
			List<GridEXColumn> Cols=new List<GridEXColumn>();
			foreach (GridEXColumn C in GRD.GRD.RootTable.Columns)
			{
				if (C.Visible && C.ColumnType != ColumnType.Image) Cols.Add(C);
			}
			// Columns are sorted by Position so the file's column order matches the order on
			// screen, not the order in the collection.
			Cols.Sort((a,b) => a.Position.CompareTo(b.Position));
			// The culture's list separator is used so a spreadsheet in the same culture splits the
			// fields, for example a semicolon where the comma is the decimal mark.
			string Sep=System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			StringBuilder sb=new StringBuilder();
			sb.AppendLine(string.Join(Sep,Cols.ConvertAll(C => CsvField(C.Caption,Sep)).ToArray()));
			foreach (DataRow dr in GRD.GRD.GetDataRows())
			{
				sb.AppendLine(string.Join(Sep,Cols.ConvertAll(C => CsvField(dr[C.Key].SafeString(),Sep)).ToArray()));
			}
			try
			{
				// Encoding.UTF8 makes WriteAllText write a byte order mark, which lets spreadsheet
				// programs detect the encoding.
				System.IO.File.WriteAllText(FileName,sb.ToString(),Encoding.UTF8);
			}
			catch (Exception ex)
			{
				Program.ErrMsgBox(ex.Message);
			}
			Program.CursorDefault();
		}

		private static string CsvField(string S,string Sep)
		{
			// Fields holding the separator, a quote or a line feed are quoted with inner quotes
			// doubled, so He said "hi" becomes "He said ""hi""".
			if (S.Contains(Sep) || S.Contains("\"") || S.Contains("\n")) return "\"" + S.Replace("\"","\"\"") + "\"";
			return S;
		}

		private void fDeviceMonitor_OnVolumeInserted(int aMask)
		{
			// Device events can arrive on another thread, so SynchronizedInvoke runs DrivesChanged
			// on the form's thread.
			SynchronizedInvoke.Invoke(this,DrivesChanged);
		}

		private void fDeviceMonitor_OnVolumeRemoved(int aMask)
		{
			SynchronizedInvoke.Invoke(this,DrivesChanged);
		}

		// A medium came or went: the grid's icons show which files are there now.
		private void DrivesChanged()
		{
			// Drives are detected first so the refresh and the path lookup that follow see the new
			// set of drives.
			KS.Common.DriveInfo.DetectDrives();
			GRD.GRD.Refresh();
			ShowCurrentFilepath();
		}
		#endregion
	}
}
