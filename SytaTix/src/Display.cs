/*
 * Turns Text into a grid of LED brightness values and scrolls it across the control. Render draws
 * the characters into a bitmap and keeps one brightness byte per pixel in m_Dots. The timer moves
 * m_Pos by LedStep LEDs per tick, and pauses by counting m_Wait down. OnPaint maps each LED cell
 * to a pixel of m_Dots shifted by m_Pos and fills it with one of nine shades between the off and
 * on colours. Restart puts the text back at its rest or entry position; it runs when the text, the
 * running state or the centring changes, and on a resize while stopped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace SytaTix
{
    /// <summary>
    /// An LED matrix display whose text scrolls through (marquee). Each pixel of the text, drawn in the
    /// control's font, lights one LED.
    /// </summary>
    public class Display : UserControl
    {
        public enum Effect { Normal, Antialias }
        public enum LR { RightToLeft, LeftToRight }
        public enum LedForm { Rectangle, Round }
        public enum Oriented { Horizontal, Vertical }

        private readonly Timer m_Timer = new Timer();
        private byte[,] m_Dots = new byte[0, 0];     // brightness of the text pixels [x, y]
        private int m_Pos;                           // text position along the scroll axis, in LEDs
        private int m_Wait;                          // ms to wait before the next step
        private bool m_Centered;
        private bool m_Runner;
        private float m_LedSpeed = 50F;
        private Size m_LedSize = new Size(3, 3);

        public Display()
        {
            // All painting happens in OnPaint off-screen, and ResizeRedraw repaints the whole grid
            // when a resize changes Cols or Rows.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
            ForeColor = Color.Lime;
            LedColorOff = Color.FromArgb(0, 40, 0);
            LedSeparate = true;
            AutoZero = true;
            VisibleOnStart = true;
            LedStep = 1;
            CharSpace = 1;
            TextStay = 1000;
            m_Timer.Interval = (int)m_LedSpeed;
            m_Timer.Tick += Timer_Tick;
        }

        public bool AutoHeight { get; set; }
        public bool AutoZero { get; set; }
        public bool LangRightToLeft { get; set; }
        public bool LedMirror { get; set; }
        public bool LedSameColorOff { get; set; }
        public bool LedSeparate { get; set; }
        public bool VisibleOnStart { get; set; }
        public int AxisHorizontal { get; set; }
        public int AxisVertical { get; set; }
        public int CharSpace { get; set; }
        public int LedContrast { get; set; }
        public int LedStep { get; set; }
        public int TextDelay { get; set; }
        public int TextStay { get; set; }
        public Color LedColorOff { get; set; }
        public Effect LedAspect { get; set; }
        public LR LedRun_FromTo { get; set; }
        public LedForm LedShape { get; set; }
        public Oriented Orientation { get; set; }
        public new Border3DStyle BorderStyle { get; set; }

        public Size LedSize
        {
            get { return m_LedSize; }
            // Both sides stay at least 1, so PitchX and PitchY never reach 0 in the divisions of
            // Cols and Rows; the text is rendered again because AutoHeight depends on PitchY.
            set { m_LedSize = new Size(Math.Max(1, value.Width), Math.Max(1, value.Height)); Render(); }
        }

        /// <summary>
        /// Milliseconds per scroll step.
        /// </summary>
        public float LedSpeed
        {
            get { return m_LedSpeed; }
            // The interval is kept at 10 ms or more while the getter returns the raw value: a
            // LedSpeed of 3 reads back as 3 but ticks every 10 ms.
            set { m_LedSpeed = value; m_Timer.Interval = Math.Max(10, (int)value); }
        }

        public bool Runner
        {
            get { return m_Runner; }
            // Starting and stopping both restart, so stopping puts the text back at its rest
            // position with TextStay as wait.
            set { m_Runner = value; m_Timer.Enabled = value; Restart(); }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // An unchanged text neither renders nor restarts, so assigning the same string
                // again leaves the scroll where it is.
                if (base.Text == value)
                    return;
                base.Text = value;
                Render();
                if (AutoZero)
                    Restart();
            }
        }

        /// <summary>
        /// Centres the text where it rests (before it runs, or always when it does not run).
        /// </summary>
        public void Centro(bool center)
        {
            m_Centered = center;
            Restart();
        }

        /// <summary>
        /// A cell is the LED plus one pixel of gap when LedSeparate is set; the default 3×3 LED
        /// gives a pitch of 4.
        /// </summary>
        private int PitchX { get { return m_LedSize.Width + (LedSeparate ? 1 : 0); } }
        private int PitchY { get { return m_LedSize.Height + (LedSeparate ? 1 : 0); } }
        /// <summary>
        /// Two pixels of margin on each side are left out, matching the offset 2 in OnPaint. A 100
        /// pixel wide control with pitch 4 has (100 - 4) / 4 = 24 columns, and the count is never
        /// negative.
        /// </summary>
        private int Cols { get { return Math.Max(0, (Width - 4) / PitchX); } }
        private int Rows { get { return Math.Max(0, (Height - 4) / PitchY); } }
        private bool Horizontal { get { return Orientation == Oriented.Horizontal; } }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Render();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // While running the position is kept; while stopped the text is placed again, because
            // centring depends on Cols and Rows.
            if (!m_Runner)
                Restart();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Timer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws the text into a bitmap and keeps the brightness of its pixels, one pixel per LED.
        /// </summary>
        private void Render()
        {
            string text = Text ?? "";
            // A clone is used so the shared GenericTypographic instance stays unchanged;
            // MeasureTrailingSpaces gives a lone space its width instead of none.
            using (var fmt = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                fmt.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                if (LangRightToLeft)
                    fmt.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                int h = (int)Math.Ceiling(Font.GetHeight());
                float[] widths = new float[text.Length];
                float w = 0;
                using (var bmp0 = new Bitmap(1, 1))
                using (var g0 = Graphics.FromImage(bmp0))
                {
                    for (int i = 0; i < text.Length; i++)
                    {
                        // Each character is measured alone and advances by its width rounded up
                        // plus CharSpace, so every x is a whole pixel. Widths 5.3 and 4.0 with
                        // CharSpace 1 give 7 + 5 = 12 pixels, the trailing space included.
                        widths[i] = g0.MeasureString(text[i].ToString(), Font, 1000, fmt).Width;
                        w += (float)Math.Ceiling(widths[i]) + CharSpace;
                    }
                }
                // An empty text still yields a dark bitmap 1 pixel wide, so m_Dots is never 0 wide
                // after Render.
                using (var bmp = new Bitmap(Math.Max(1, (int)w), h))
                {
                    using (var g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.Black);
                        // Antialiasing gives grey edge pixels that light LEDs at in-between
                        // shades; otherwise pixels are only black or white, so LEDs are fully on
                        // or off.
                        g.TextRenderingHint = LedAspect == Effect.Antialias ? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixelGridFit;
                        float x = 0;
                        for (int i = 0; i < text.Length; i++)
                        {
                            g.DrawString(text[i].ToString(), Font, Brushes.White, x, 0, fmt);
                            x += (float)Math.Ceiling(widths[i]) + CharSpace;
                        }
                    }
                    var dots = new byte[bmp.Width, bmp.Height];
                    // HSL brightness 0 to 1 is scaled to 0 to 255, so white text on black gives
                    // 255 and 0. LedMirror stores column x at width - 1 - x, flipping the text
                    // left to right.
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                            dots[LedMirror ? bmp.Width - 1 - x : x, y] = (byte)(bmp.GetPixel(x, y).GetBrightness() * 255);
                    m_Dots = dots;
                }
                // Setting Height raises OnResize, which restarts the text when it is not running.
                if (AutoHeight)
                    Height = h * PitchY + 4;
            }
            Invalidate();
        }

        /// <summary>
        /// Length along the scroll axis: the bitmap's width when horizontal, its height when
        /// vertical.
        /// </summary>
        private int TextLength { get { return m_Dots.GetLength(Horizontal ? 0 : 1); } }

        private int RestPosition
        {
            // Centring ignores the Axis offsets. With 24 columns and a 10 pixel text the rest
            // position is (24 - 10) / 2 = 7; a text longer than the display gets a negative
            // position, so its middle shows.
            get { return m_Centered ? ((Horizontal ? Cols : Rows) - TextLength) / 2 : (Horizontal ? AxisHorizontal : AxisVertical); }
        }

        private int EntryPosition
        {
            // RightToLeft starts at column Cols, just past the right edge; LeftToRight starts at
            // -TextLength, with the whole text just left of column 0.
            get { return LedRun_FromTo == LR.RightToLeft ? (Horizontal ? Cols : Rows) : -TextLength; }
        }

        private void Restart()
        {
            // With VisibleOnStart off, a running text enters from the edge at once; in every other
            // case it rests and waits TextStay ms.
            if (m_Runner && !VisibleOnStart)
            {
                m_Pos = EntryPosition;
                m_Wait = 0;
            }
            else
            {
                m_Pos = RestPosition;
                m_Wait = TextStay;
            }
            Invalidate();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (m_Wait > 0)
            {
                // The wait counts down in timer intervals: TextStay 1000 at 50 ms spends 20 ticks
                // counting, and the text moves on the 21st.
                m_Wait -= m_Timer.Interval;
                return;
            }
            m_Pos += LedRun_FromTo == LR.RightToLeft ? -LedStep : LedStep;
            // Once the text has left the display it enters again from the other side, after TextDelay steps.
            if (m_Pos < -TextLength || m_Pos > (Horizontal ? Cols : Rows))
            {
                m_Pos = EntryPosition;
                // TextDelay counts steps and is turned into ms to share the same countdown; 0 lets
                // the text enter again on the next tick.
                m_Wait = TextDelay * m_Timer.Interval;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.SmoothingMode = LedAspect == Effect.Antialias ? SmoothingMode.AntiAlias : SmoothingMode.None;
            // LedContrast is cast to byte, so only its low 8 bits reach Utility.Fondi.
            Color off = LedSameColorOff ? Utility.Fondi(ForeColor, BackColor, (byte)LedContrast) : LedColorOff;
            // Brushes for 9 brightness levels between the off and the on colour.
            var brushes = new SolidBrush[9];
            // Brush i lies i/8 of the way from the off colour to ForeColor in each channel, using
            // integer division. From 0 to 255 this gives 0, 31, 63 and so on up to 255, always
            // within the two colours.
            for (int i = 0; i < brushes.Length; i++)
                brushes[i] = new SolidBrush(Color.FromArgb(off.R + (ForeColor.R - off.R) * i / 8, off.G + (ForeColor.G - off.G) * i / 8, off.B + (ForeColor.B - off.B) * i / 8));
            int cols = Cols, rows = Rows;
            int tw = m_Dots.GetLength(0), th = m_Dots.GetLength(1);
            // Horizontally m_Pos is the first text column and the text is centred on the rows,
            // shifted by AxisVertical; vertically the roles swap, and the same unrotated bitmap
            // moves down the rows.
            int x0 = Horizontal ? m_Pos : (cols - tw) / 2 + AxisHorizontal;
            int y0 = Horizontal ? (rows - th) / 2 + AxisVertical : m_Pos;
            for (int c = 0; c < cols; c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    // LED (c, r) shows text pixel (c - x0, r - y0); cells outside the bitmap get
                    // brightness 0 and the off brush.
                    int tx = c - x0, ty = r - y0;
                    int v = tx >= 0 && ty >= 0 && tx < tw && ty < th ? m_Dots[tx, ty] : 0;
                    var rect = new Rectangle(2 + c * PitchX, 2 + r * PitchY, m_LedSize.Width, m_LedSize.Height);
                    // Rounds 0 to 255 to the nearest of the 9 levels: 0 gives 0, 128 gives (1024 +
                    // 127) / 255 = 4, and 255 gives 8.
                    Brush b = brushes[(v * 8 + 127) / 255];
                    if (LedShape == LedForm.Round)
                        g.FillEllipse(b, rect);
                    else
                        g.FillRectangle(b, rect);
                }
            }
            foreach (var b in brushes)
                b.Dispose();
            // The border is drawn last, over the two-pixel margin that the LED grid leaves free.
            ControlPaint.DrawBorder3D(g, ClientRectangle, BorderStyle);
        }
    }
}
