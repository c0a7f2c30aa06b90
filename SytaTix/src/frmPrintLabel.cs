/*
 * Loads all rows of the Tracks table (artist, title, length, ordered by path) once when the window
 * loads and draws them as a square CD label. The preview panel and the printed page both use
 * DrawLabel, with different offsets and scales. The preview fits the 120 mm label plus a 5 mm
 * border into the panel's smaller side. Printing converts millimetres to printer pixels by the
 * device DPI. DBConn must be set before the window loads, because the tracks are read only then.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using KS.Common;
using KS.VisualStyles;

namespace SytaTix
{
    /// <summary>
    /// A CD label (120 mm square): the caption and the scanned tracks with artist, title and length.
    /// The window shows the label as it will be printed; printing goes to the default printer.
    /// The preview is drawn here, not by the printing system, so it works without a printer.
    /// </summary>
    public class frmPrintLabel : VistaWindow
    {
        /// <summary>
        /// Edge length in millimetres; DrawLabel works in millimetres, and the preview adds 10 mm
        /// to it for the border when it scales.
        /// </summary>
        private const float LabelSize = 120f;
        private string mCaption = "";
        private OleDbConnection mConn;
        /// <summary>
        /// Each entry is {artist, title, length}; DrawLabel reads indexes 0, 1 and 2.
        /// </summary>
        private readonly List<string[]> mTracks = new List<string[]>();

        private System.ComponentModel.IContainer components = null;
        private Panel pnlPreview;
        private Janus.Windows.EditControls.UIButton cmdPrint;
        private Janus.Windows.EditControls.UIButton cmdClose;
        private PrintDocument printDocument1;

        public frmPrintLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// null becomes "", so DrawLabel always has a string to measure and draw.
        /// </summary>
        public string Caption { set { mCaption = value ?? ""; } }

        /// <summary>The database holding the tracks to print.</summary>
        public OleDbConnection DBConn { set { mConn = value; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.cmdPrint = new Janus.Windows.EditControls.UIButton();
            this.cmdClose = new Janus.Windows.EditControls.UIButton();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            this.pnlPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlPreview.BackColor = System.Drawing.Color.White;
            this.pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlPreview.Location = new System.Drawing.Point(12, 12);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(480, 480);
            this.pnlPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPreview_Paint);
            this.pnlPreview.Resize += new System.EventHandler(this.pnlPreview_Resize);
            this.cmdPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdPrint.Location = new System.Drawing.Point(326, 502);
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Size = new System.Drawing.Size(80, 24);
            this.cmdPrint.Text = "&Print";
            this.cmdPrint.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
            this.cmdClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(412, 502);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(80, 24);
            this.cmdClose.Text = "&Close";
            this.cmdClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.printDocument1.DocumentName = "CD label";
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(504, 538);
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.cmdPrint);
            this.Controls.Add(this.cmdClose);
            this.MinimizeBox = false;
            this.Name = "frmPrintLabel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print CD label";
            this.Load += new System.EventHandler(this.frmPrintLabel_Load);
            this.ResumeLayout(false);
        }

        private void frmPrintLabel_Load(object sender, EventArgs e)
        {
            try
            {
                // The brackets quote the column name Length. Ordering by Path fixes the track
                // numbers printed on the label. ExecuteReader needs mConn to be set and open. On
                // failure the message is shown, and the label keeps any tracks read before the
                // error, possibly none.
                using (var cmd = new OleDbCommand("SELECT Artist, Title, [Length] FROM Tracks ORDER BY Path", mConn))
                using (OleDbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        mTracks.Add(new[] { r["Artist"].SafeString(), r["Title"].SafeString(), r["Length"].SafeString() });
                    }
                }
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
            }
        }

        private void pnlPreview_Resize(object sender, EventArgs e)
        {
            // The scale depends on the panel size, so the whole panel is repainted; otherwise only
            // newly exposed areas would be redrawn, at the new scale.
            pnlPreview.Invalidate();
        }

        /// <summary>The label with a 5 mm border around it, scaled to the panel.</summary>
        private void pnlPreview_Paint(object sender, PaintEventArgs e)
        {
            // For example, a 480-pixel client side gives 480 / 130 ≈ 3.69 pixels per millimetre.
            // Using the smaller side keeps the label square and whole.
            DrawLabel(e.Graphics, 5f, 5f, Math.Min(pnlPreview.ClientSize.Width, pnlPreview.ClientSize.Height) / (LabelSize + 10f));
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes to the default printer through PrintPage; a failure, such as having no
                // printer installed, is shown as a message.
                printDocument1.Print();
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
            }
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // At 600 dpi this gives 600 / 25.4 ≈ 23.6 pixels per millimetre; the page ends after
            // this single label.
            DrawLabel(e.Graphics, 15f, 15f, e.Graphics.DpiX / 25.4f);
            e.HasMorePages = false;
        }

        // A font whose size (given in points) is in the label's unit, millimetres.
        private static Font LabelFont(float points, FontStyle style)
        {
            // 1 pt is 25.4 / 72 mm, so 14 pt becomes about 4.94 units. With GraphicsUnit.Pixel
            // these are world units, which the scale transform maps to millimetres.
            return new Font(FontFamily.GenericSansSerif, points * 25.4f / 72f, style, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Draws the label at (left, top), in millimetres scaled to device pixels (a world transform:
        /// Mono's GDI+ draws no text in millimetre page units): cut line, caption, and the tracks in
        /// the largest font and fewest columns that fit.
        /// </summary>
        private void DrawLabel(Graphics g, float left, float top, float pixelsPerMm)
        {
            // Pixel page units combined with a pixelsPerMm scale make one world unit one
            // millimetre, so every width, position and font size below is in millimetres.
            g.PageUnit = GraphicsUnit.Pixel;
            g.ScaleTransform(pixelsPerMm, pixelsPerMm);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var pen = new Pen(Color.Gray, 0.2f))
            {
                g.DrawRectangle(pen, left, top, LabelSize, LabelSize);
            }
            // A 6 mm margin inside the cut line leaves 108 mm of usable width.
            float margin = 6f;
            float width = LabelSize - 2 * margin;
            float y = top + margin;
            using (var fmt = new StringFormat { Alignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisWord })
            using (var font = LabelFont(14f, FontStyle.Bold))
            {
                // The wrapped caption's height is capped at two lines, so a long caption is cut at
                // a word with an ellipsis instead of pushing the tracks down.
                float h = Math.Min(g.MeasureString(mCaption, font, (int)width, fmt).Height, font.GetHeight(g) * 2);
                g.DrawString(mCaption, font, Brushes.Black, new RectangleF(left + margin, y, width, h), fmt);
                y += h + 2f;
            }
            using (var pen = new Pen(Color.Black, 0.3f))
            {
                g.DrawLine(pen, left + margin, y, left + LabelSize - margin, y);
            }
            y += 2f;
            // The height left for the track list, down to the bottom margin.
            float height = top + LabelSize - margin - y;
            int cols = 0;
            float size = 5f;
            // Columns form the outer loop and font sizes the inner one, and both stop at the first
            // fit. Fewer columns therefore win over a larger font. The row count is ceiling
            // division: 25 tracks in 2 columns need 13 rows of the test font's line height.
            for (int c = 1; c <= 4 && cols == 0; c++)
            {
                for (float s = 8f; s >= 5f && cols == 0; s -= 0.5f)
                {
                    using (var test = LabelFont(s, FontStyle.Regular))
                    {
                        if ((mTracks.Count + c - 1) / c * test.GetHeight(g) <= height)
                        {
                            cols = c;
                            size = s;
                        }
                    }
                }
            }
            // Nothing fit: four columns at 5 pt, since size keeps its initial value.
            if (cols == 0)
                cols = 4;
            int rows = Math.Max((mTracks.Count + cols - 1) / cols, 1);
            // Columns are separated by 3 mm gaps; two columns are each (108 − 3) / 2 = 52.5 mm
            // wide.
            float colWidth = (width - (cols - 1) * 3f) / cols;
            using (var f = LabelFont(size, FontStyle.Regular))
            using (var nameFmt = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
            using (var lenFmt = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Far })
            {
                float lineHeight = f.GetHeight(g);
                for (int i = 0; i < mTracks.Count; i++)
                {
                    // With too many tracks even for 4 columns in 5 pt, the rest is left out.
                    float x = left + margin + (i / rows) * (colWidth + 3f);
                    float ly = y + (i % rows) * lineHeight;
                    // The 0.1 mm slack lets a row ending exactly at the bottom margin survive
                    // float rounding.
                    if (ly + lineHeight > top + LabelSize - margin + 0.1f)
                        continue;
                    string[] t = mTracks[i];
                    // Gives "3. Artist - Title", or "3. Title" when the artist is empty.
                    string name = (i + 1) + ". " + (t[0] != "" ? t[0] + " - " : "") + t[1];
                    float lenWidth = g.MeasureString(t[2], f).Width;
                    // The length is right-aligned in the full column. The name's rectangle is then
                    // narrowed by the length's width plus 1 mm, so the name is trimmed with an
                    // ellipsis before it reaches the length.
                    g.DrawString(t[2], f, Brushes.Black, new RectangleF(x, ly, colWidth, lineHeight), lenFmt);
                    g.DrawString(name, f, Brushes.Black, new RectangleF(x, ly, colWidth - lenWidth - 1f, lineHeight), nameFmt);
                }
            }
        }
    }
}
