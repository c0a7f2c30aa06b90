/*
 * Holds the play queue in a grid: a hidden first column with the file path, a title and a length
 * in seconds. It drives the player by picking rows. m_Current marks the playing row and
 * m_MixerNext the row handed to the engine for queueing. Both are row references, so they follow
 * rows when the rows move, and IsInList discards them once the rows are removed. PlayIndex calls
 * PlayerControl.PlayFile, while the engine asks GetNextFileForMixer for its queued file and
 * reports the start with SetCurrentMixerTrack. Rows persist as a default .pls playlist, and the
 * playing index persists as a setting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using KS.Common;
using SytaTix.Playlists;

namespace SytaTix
{
    /// <summary>
    /// The play queue of the internal player. Each row holds File, Title and Length; the playing row is
    /// shown in bold. It feeds the engine's gapless/mixer queueing and keeps the default playlist.
    /// </summary>
    public class PlaylistControl : UserControl
    {
        /// <summary>
        /// Private data format that marks a drag as coming from this grid.
        /// </summary>
        private const string DragFormat = "SytaTixPlaylistFiles";
        private const string DefaultPlaylistName = "Default.pls";

        /// <summary>
        /// Public so the player can read its row count.
        /// </summary>
        public DataGridView GRD = new DataGridView();
        private DataGridViewRow m_Current;
        private DataGridViewRow m_MixerNext;
        /// <summary>
        /// Index read from settings, -1 for none. MoveToLastPosition applies it once rows have been
        /// loaded.
        /// </summary>
        private int m_LastPosition = -1;
        /// <summary>
        /// The area around a left-button press inside which mouse movement does not start a drag
        /// yet; it is empty when no drag can start.
        /// </summary>
        private Rectangle m_DragBox = Rectangle.Empty;
        private readonly Random m_Random = new Random();
        /// <summary>
        /// Created on first use in CellFormatting and reused for every bold cell.
        /// </summary>
        private Font m_BoldFont;

        public PlaylistControl()
        {
            GRD.Dock = DockStyle.Fill;
            GRD.AllowUserToAddRows = false;
            GRD.AllowUserToDeleteRows = false;
            GRD.AllowUserToResizeRows = false;
            GRD.ReadOnly = true;
            GRD.RowHeadersVisible = false;
            GRD.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            GRD.BackgroundColor = SystemColors.Window;
            GRD.BorderStyle = BorderStyle.None;
            GRD.AllowDrop = true;
            GRD.Columns.Add("File", "File");
            GRD.Columns.Add("Title", "Title");
            GRD.Columns.Add("Length", "Length");
            // The hidden File column is the one the player reads, Title fills the free width, and
            // Length is right-aligned.
            GRD.Columns[0].Visible = false;
            GRD.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            GRD.Columns[2].Width = 52;
            GRD.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // Sorting is turned off so the row order stays the play order.
            foreach (DataGridViewColumn c in GRD.Columns)
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            GRD.CellFormatting += GRD_CellFormatting;
            // A double-click on the header gives row index -1 and is ignored.
            GRD.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) PlayIndex(e.RowIndex); };
            GRD.MouseDown += GRD_MouseDown;
            GRD.MouseMove += GRD_MouseMove;
            GRD.DragOver += GRD_DragOver;
            GRD.DragDrop += GRD_DragDrop;

            var menu = new ContextMenuStrip();
            menu.Items.Add("Play", null, (s, e) => PlayFile());
            menu.Items.Add("Remove", null, (s, e) => RemoveSelected());
            menu.Items.Add("Move up", null, (s, e) => MoveSelected(-1));
            menu.Items.Add("Move down", null, (s, e) => MoveSelected(1));
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Clear playlist", null, (s, e) => Clear());
            GRD.ContextMenuStrip = menu;
            Controls.Add(GRD);
        }

        public bool CanSkipNext
        {
            // Ignores repeat one. Next is enabled with no playing row (it goes to the first), and
            // on the last row only with repeat all. It is disabled on an empty list.
            get { return NextIndex(false) >= 0; }
        }

        public void Clear()
        {
            // Drops both row references and asks the engine to requeue its next file, then
            // refreshes the player buttons.
            GRD.Rows.Clear();
            m_Current = null;
            m_MixerNext = null;
            BassEngine.Instance.RequeueNextFile();
            Player.InitPlayButton();
        }

        public void AddFile(string FileName)
        {
            AddFile(FileName, false);
        }

        /// <summary>
        /// Adds a file at the end, or at a random place. A .pls playlist adds its entries.
        /// </summary>
        public void AddFile(string FileName, bool random)
        {
            // The extension is taken without its dot. A playlist extension other than pls is
            // recognized but adds nothing.
            string ext = Path.GetExtension(FileName).TrimStart('.');
            if (Program.IsPlaylistExtension(ext))
            {
                if (ext.ToLower() == "pls")
                    AddTable(new PlsParser().ReadPlaylist(FileName), random);
                return;
            }
            // The title starts as the file name. The tag replaces it with "Performers - Title" or
            // the title alone, and supplies the duration.
            string title = Path.GetFileNameWithoutExtension(FileName);
            double length = 0;
            try
            {
                using (var f = TagLib.File.Create(FileName))
                {
                    if (!string.IsNullOrEmpty(f.Tag.Title))
                        title = string.IsNullOrEmpty(f.Tag.JoinedPerformers) ? f.Tag.Title : f.Tag.JoinedPerformers + " - " + f.Tag.Title;
                    length = f.Properties.Duration.TotalSeconds;
                }
            }
            catch (Exception)
            {
            }
            // Reached also when the tag cannot be read; the entry then keeps the file-name title
            // and length 0.
            AddEntry(FileName, title, length, random);
            Player.InitPlayButton();
        }

        private void AddTable(DataTable dt, bool random)
        {
            foreach (DataRow r in dt.Rows)
                AddEntry(r["File"].SafeString(), r["Title"].SafeString(), r["Length"].SafeDouble(), random);
            Player.InitPlayButton();
        }

        private void AddEntry(string file, string title, double length, bool random)
        {
            // An empty title from a playlist falls back to the file name without its extension.
            if (title == "")
                title = Path.GetFileNameWithoutExtension(file);
            // The random place is drawn from 0 to Count inclusive, so it can land at either end:
            // with 3 rows, Next(4) gives 0 to 3.
            GRD.Rows.Insert(random ? m_Random.Next(GRD.Rows.Count + 1) : GRD.Rows.Count, file, title, length);
        }

        /// <summary>
        /// Plays the selected entry, or the first.
        /// </summary>
        public void PlayFile()
        {
            // Starts at index 0 when no row is current. On an empty list, PlayIndex's loop runs
            // zero times and the player stops.
            PlayIndex(GRD.CurrentRow != null ? GRD.CurrentRow.Index : 0);
        }

        /// <summary>
        /// The user's Next (and the engine's fallback) goes on to the next entry; only a queued track repeats.
        /// </summary>
        public void PlayNextFile()
        {
            // Stops the player at the end of the list when repeat is off; repeat one is not
            // applied to a user's Next.
            int index = NextIndex(false);
            if (index < 0)
                Player.StopSound();
            else
                PlayIndex(index);
        }

        public void PlayCurrentFile()
        {
            // Replays the playing row, or the first row when none is playing or the playing row
            // was removed.
            PlayIndex(IsInList(m_Current) ? m_Current.Index : 0);
        }

        /// <summary>
        /// The file the engine should queue after the playing one, "" at the end of the list.
        /// </summary>
        public string GetNextFileForMixer()
        {
            // Passes repeatOne as true, so with repeat one the engine queues the same file again.
            // The row is kept so SetCurrentMixerTrack can mark it as playing once the engine
            // starts it.
            int index = NextIndex(true);
            m_MixerNext = index < 0 ? null : GRD.Rows[index];
            return m_MixerNext == null ? "" : FileOf(m_MixerNext);
        }

        /// <summary>
        /// The engine has started the queued file.
        /// </summary>
        public void SetCurrentMixerTrack()
        {
            // If the queued row was removed meanwhile, the current row stays as it was; the player
            // and marquee are refreshed either way.
            if (IsInList(m_MixerNext))
                SetCurrent(m_MixerNext);
            m_MixerNext = null;
            Player.TrackChanged();
            ShowMarquee();
        }

        public void LoadSettings()
        {
            // Only read here; MoveToLastPosition applies it.
            m_LastPosition = Program.GetMySetting("PlaylistPosition", -1).SafeInt(-1);
        }

        public void SaveSettings()
        {
            // Saves -1 when no row is playing or the playing row was removed.
            Program.SaveMySetting("PlaylistPosition", IsInList(m_Current) ? m_Current.Index : -1);
        }

        /// <summary>
        /// Selects the entry that played last (saved at exit), without playing it.
        /// </summary>
        public void MoveToLastPosition()
        {
            // An out-of-range index is ignored, such as a saved 12 with 10 rows.
            if (m_LastPosition >= 0 && m_LastPosition < GRD.Rows.Count)
                SetCurrent(GRD.Rows[m_LastPosition]);
        }

        private string DefaultPlaylistFile
        {
            get { return Path.Combine(Program.ApplicationRoot + "Playlists", DefaultPlaylistName); }
        }

        public void LoadDefaultPlaylist()
        {
            // A missing default playlist is not an error; a read failure is shown in a message
            // box.
            if (!File.Exists(DefaultPlaylistFile))
                return;
            try
            {
                AddTable(new PlsParser().ReadPlaylist(DefaultPlaylistFile), false);
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
            }
        }

        public void SaveDefaultPlaylist()
        {
            var dt = PlayListParserBase.NewDataTable();
            // Rows are written in grid order with the length as stored; the playing position is
            // saved separately by SaveSettings.
            foreach (DataGridViewRow r in GRD.Rows)
                dt.Rows.Add(r.Cells[0].Value, r.Cells[1].Value, r.Cells[2].Value);
            new PlsParser().WritePlaylist(DefaultPlaylistFile, dt);
        }

        /// <summary>
        /// The marquee shows the registration text, followed by the playing title.
        /// </summary>
        public void ShowMarquee()
        {
            string text = Program.MarqueeTitle;
            // The title is appended only while a row is current and the player is playing; when
            // stopped or paused, only MarqueeTitle shows.
            if (IsInList(m_Current) && Player.IsPlaying)
                text += "   ***   " + m_Current.Cells[1].Value;
            Program.fMainForm.display1.Text = text;
        }

        private PlayerControl Player
        {
            // Reached through the main form, so this control needs Program.fMainForm to be set.
            get { return Program.fMainForm.playerControl1; }
        }

        private bool IsInList(DataGridViewRow row)
        {
            // A removed row no longer belongs to this grid and has index -1. Checking both rejects
            // stale references and rows of another grid.
            return row != null && row.DataGridView == GRD && row.Index >= 0;
        }

        private static string FileOf(DataGridViewRow row)
        {
            return row.Cells[0].Value.SafeString();
        }

        /// <summary>
        /// The entry after the playing one: the same one when repeating one track (unless skipping a file
        /// that does not open), the first after the last when repeating all, -1 at the end.
        /// </summary>
        private int NextIndex(bool repeatOne)
        {
            // With 5 rows and row 4 playing: repeat none gives -1, repeat all gives 0, and repeat
            // one gives 4 when repeatOne is true but 0 when it is false.
            if (GRD.Rows.Count == 0)
                return -1;
            // With no playing row, playback starts at the first row.
            if (!IsInList(m_Current))
                return 0;
            PlayerControl.RepeatModes mode = Player.RepeatMode;
            if (repeatOne && mode == PlayerControl.RepeatModes.one)
                return m_Current.Index;
            if (m_Current.Index + 1 < GRD.Rows.Count)
                return m_Current.Index + 1;
            return mode == PlayerControl.RepeatModes.none ? -1 : 0;
        }

        /// <summary>
        /// Each failure moves on with NextIndex(false), so repeat one never retries a file that
        /// fails to open. With 3 rows, repeat all and no file opening, it tries the start row and
        /// then 2 more before stopping.
        /// </summary>
        private void PlayIndex(int index)
        {
            // An entry whose file cannot be opened is skipped; each entry is tried once at most.
            for (int tries = 0; tries < GRD.Rows.Count && index >= 0; tries++)
            {
                SetCurrent(GRD.Rows[index]);
                // PlayFile also returns true when the registration check stops playback, which
                // ends the loop without trying further entries.
                if (Player.PlayFile(FileOf(m_Current)))
                {
                    ShowMarquee();
                    return;
                }
                index = NextIndex(false);
            }
            // Reached when the end of the list is hit or every try has failed.
            Player.StopSound();
        }

        private void SetCurrent(DataGridViewRow row)
        {
            m_Current = row;
            GRD.ClearSelection();
            // The current cell is put on the visible Title cell, since the hidden File cell cannot
            // become current.
            GRD.CurrentCell = row.Cells[1];
            row.Selected = true;
            // Repaints so CellFormatting moves the bold font to the new playing row.
            GRD.Invalidate();
        }

        private void GRD_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Lengths are stored as double seconds and shown rounded as m:ss, so 183.6 becomes 184
            // and shows as 3:04.
            if (e.ColumnIndex == 2 && e.Value is double)
            {
                int s = (int)Math.Round((double)e.Value);
                e.Value = string.Format("{0}:{1:00}", s / 60, s % 60);
                e.FormattingApplied = true;
            }
            // Every cell of the playing row is drawn bold.
            if (IsInList(m_Current) && e.RowIndex == m_Current.Index)
            {
                if (m_BoldFont == null)
                    m_BoldFont = new Font(GRD.Font, FontStyle.Bold);
                e.CellStyle.Font = m_BoldFont;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only while the grid has focus, Enter plays the selection and Delete removes it.
            // Returning true keeps the key from reaching the grid.
            if (GRD.Focused && keyData == Keys.Enter)
            {
                PlayFile();
                return true;
            }
            if (GRD.Focused && keyData == Keys.Delete)
            {
                RemoveSelected();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private List<DataGridViewRow> SelectedRows()
        {
            // Sorted by index, so moving keeps the rows' relative order.
            return GRD.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).ToList();
        }

        private void RemoveSelected()
        {
            // The playing row may be removed; NextIndex then restarts from the first row.
            foreach (var r in SelectedRows())
                GRD.Rows.Remove(r);
            // The engine requeues, since the row it queued may be gone.
            BassEngine.Instance.RequeueNextFile();
            Player.InitPlayButton();
        }

        private void MoveSelected(int delta)
        {
            var rows = SelectedRows();
            if (rows.Count == 0)
                return;
            // With 6 rows and rows 2 and 3 selected, up gives target 1. Down gives 3 + 2 - 2 = 3,
            // so after removal they land at 3 and 4, below the row that was at 4. A non-contiguous
            // selection is gathered together.
            int target = delta < 0 ? rows[0].Index - 1 : rows[rows.Count - 1].Index + 2 - rows.Count;
            MoveRows(rows, Math.Max(0, Math.Min(GRD.Rows.Count - rows.Count, target)));
        }

        private void MoveRows(List<DataGridViewRow> rows, int index)
        {
            // All rows are removed first, so insert indexes refer to the list without them.
            // Reinserting the same row objects keeps m_Current and m_MixerNext pointing at them.
            foreach (var r in rows)
                GRD.Rows.Remove(r);
            for (int i = 0; i < rows.Count; i++)
                GRD.Rows.Insert(index + i, rows[i]);
            GRD.ClearSelection();
            foreach (var r in rows)
                r.Selected = true;
            GRD.CurrentCell = rows[0].Cells[1];
            // Refreshes Play and Next, since the playing row's position may have changed.
            Player.InitPlayButton();
        }

        private void GRD_MouseDown(object sender, MouseEventArgs e)
        {
            var hit = GRD.HitTest(e.X, e.Y);
            // The drag box is centered on the press point and sized to the system drag size.
            if (e.Button == MouseButtons.Left && hit.RowIndex >= 0)
                m_DragBox = new Rectangle(new Point(e.X - SystemInformation.DragSize.Width / 2, e.Y - SystemInformation.DragSize.Height / 2), SystemInformation.DragSize);
            else
                m_DragBox = Rectangle.Empty;
        }

        private void GRD_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only with the left button held and the pointer outside the box.
            if (e.Button != MouseButtons.Left || m_DragBox == Rectangle.Empty || m_DragBox.Contains(e.X, e.Y))
                return;
            // Cleared so one press starts at most one drag.
            m_DragBox = Rectangle.Empty;
            // Dragged out as a file drop; the marker lets the main grid refuse the program's own entries.
            string[] files = SelectedRows().Select(FileOf).ToArray();
            var data = new DataObject();
            data.SetData(DataFormats.FileDrop, files);
            data.SetData(DragFormat, files);
            // Outside targets can take the files as a copy; this grid itself accepts only Move.
            GRD.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        private void GRD_DragOver(object sender, DragEventArgs e)
        {
            // Only drags carrying the private marker are accepted, so files dropped from elsewhere
            // are refused.
            e.Effect = e.Data.GetDataPresent(DragFormat) ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void GRD_DragDrop(object sender, DragEventArgs e)
        {
            // Entries dropped back onto the playlist are moved to the row under the mouse.
            if (!e.Data.GetDataPresent(DragFormat))
                return;
            Point p = GRD.PointToClient(new Point(e.X, e.Y));
            // A drop below the last row gives -1, which means the end of the list.
            int index = GRD.HitTest(p.X, p.Y).RowIndex;
            var rows = SelectedRows();
            if (index < 0)
                index = GRD.Rows.Count;
            // Subtracts the selected rows above the drop point, since they are removed before
            // inserting. Dropping on row 5 with rows 1 and 2 selected gives 3, which is still just
            // before the row that was at 5. The moved rows come from the current selection, not
            // from the drag data.
            index -= rows.Count(r => r.Index < index);
            MoveRows(rows, Math.Max(0, Math.Min(GRD.Rows.Count - rows.Count, index)));
        }
    }
}
