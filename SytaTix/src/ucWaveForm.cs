/*
 * Draws the player's waveform with one vertical line per pixel column, coloured by whether the
 * column lies before the playback position, and overlays the committed repeat selection and any
 * drag in progress. The Player setter moves the PropertyChanged subscription from the old player
 * to the new one, and changes to the waveform, position or length repaint the control. Mouse
 * handling runs down, move, up: a left press records the start pixel, moving with the button held
 * tracks the end, and release either sets a selection, for a drag wider than 3 pixels, or seeks. A
 * right press clears the range through BassEngine.Instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WPFSoundVisualizationLib;

namespace SytaTix
{
    /// <summary>
    /// Shows the waveform of the playing file with its position. A click seeks, dragging marks a range
    /// that repeats, a right click clears the range.
    /// </summary>
    public class ucWaveForm : UserControl
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private IWaveformPlayer m_Player;
        /// <summary>
        /// Pixel x of the left-button press, or -1 when no drag is in progress; m_DragEnd stays -1
        /// until the mouse moves with the button held.
        /// </summary>
        private int m_DragStart = -1;
        private int m_DragEnd = -1;

        public ucWaveForm()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWaveformPlayer Player
        {
            get { return m_Player; }
            set
            {
                // Unsubscribing the old player first stops a replaced player from still repainting
                // this control.
                if (m_Player != null)
                    m_Player.PropertyChanged -= Player_PropertyChanged;
                m_Player = value;
                if (m_Player != null)
                    m_Player.PropertyChanged += Player_PropertyChanged;
                // The player raises its events on this control's thread, which needs a handle for that.
                if (!IsHandleCreated)
                    CreateHandle();
                Invalidate();
            }
        }

        private void Player_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes, the selection included, do not repaint by themselves.
            if (e.PropertyName == "WaveformData" || e.PropertyName == "ChannelPosition" || e.PropertyName == "ChannelLength")
                Invalidate();
        }

        private double Length
        {
            // Zero without a player, which makes XOf return 0 and SecondsOf clamp to 0.
            get { return m_Player == null ? 0 : m_Player.ChannelLength; }
        }

        private int XOf(double seconds)
        {
            // Maps seconds to a pixel column by proportion: with a length of 200 s and a width of
            // 400, 50 s gives (int)(50 / 200 * 400) = 100.
            return Length > 0 ? (int)(seconds / Length * Width) : 0;
        }

        private double SecondsOf(int x)
        {
            // Inverse of XOf, clamped to 0..Length; Math.Max(1, Width) avoids a division by zero
            // on a zero-width control. With width 400 and length 200 s, x = 100 gives 50 s, and x
            // = -20 (released left of the control) gives 0.
            return Math.Max(0, Math.Min(Length, (double)x / Math.Max(1, Width) * Length));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Player == null)
                return;
            Graphics g = e.Graphics;
            int mid = Height / 2;
            int pos = XOf(m_Player.ChannelPosition);
            // The committed selection is drawn only when it has a positive length.
            if (m_Player.SelectionEnd > m_Player.SelectionBegin)
            {
                int a = XOf(m_Player.SelectionBegin.TotalSeconds);
                using (var b = new SolidBrush(Color.FromArgb(70, Color.Yellow)))
                    g.FillRectangle(b, a, 0, XOf(m_Player.SelectionEnd.TotalSeconds) - a, Height);
            }
            // Min and Abs let the drag rectangle go from right to left as well.
            if (m_DragStart >= 0 && m_DragEnd >= 0)
            {
                using (var b = new SolidBrush(Color.FromArgb(70, Color.White)))
                    g.FillRectangle(b, Math.Min(m_DragStart, m_DragEnd), 0, Math.Abs(m_DragEnd - m_DragStart), Height);
            }
            // WaveformData holds left/right peak pairs; the left peak is drawn up, the right one down.
            float[] data = m_Player.WaveformData;
            if (data != null && data.Length >= 2 && Length > 0)
            {
                int points = data.Length / 2;
                using (Pen played = new Pen(Color.SteelBlue), ahead = new Pen(Color.FromArgb(30, 60, 110)))
                {
                    for (int x = 0; x < Width; x++)
                    {
                        // Spreads the peak pairs over the width; the long cast keeps x * points
                        // from overflowing. With 1000 pairs on a width of 400, x = 399 gives i =
                        // 997, so i stays below points.
                        int i = (int)((long)x * points / Width);
                        float l = Math.Max(0, Math.Min(1, data[i * 2]));
                        float r = Math.Max(0, Math.Min(1, data[i * 2 + 1]));
                        // The peaks are clamped to 0..1 and scaled by mid - 1, so each line stays
                        // inside the control; columns left of the cursor use the played pen.
                        g.DrawLine(x < pos ? played : ahead, x, mid - l * (mid - 1) - 1, x, mid + r * (mid - 1));
                    }
                }
                g.DrawLine(Pens.White, pos, 0, pos, Height);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Without a player or with zero length, presses do nothing, so no drag can start.
            if (m_Player == null || Length <= 0)
                return;
            if (e.Button == MouseButtons.Right)
            {
                BassEngine.Instance.ClearRepeatRange();
                Invalidate();
            }
            else if (e.Button == MouseButtons.Left)
            {
                m_DragStart = e.X;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A move with no recorded press, or without the left button, does not extend a drag.
            if (m_DragStart >= 0 && e.Button == MouseButtons.Left)
            {
                m_DragEnd = e.X;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_DragStart < 0)
                return;
            // A drag of 3 pixels or less counts as a click and seeks to the press point; m_DragEnd
            // is still -1 if the mouse never moved.
            if (m_DragEnd >= 0 && Math.Abs(m_DragEnd - m_DragStart) > 3)
            {
                // The begin must be set first: setting the end applies the range.
                m_Player.SelectionBegin = TimeSpan.FromSeconds(SecondsOf(Math.Min(m_DragStart, m_DragEnd)));
                m_Player.SelectionEnd = TimeSpan.FromSeconds(SecondsOf(Math.Max(m_DragStart, m_DragEnd)));
                // Playback jumps to the start of the new selection.
                m_Player.ChannelPosition = m_Player.SelectionBegin.TotalSeconds;
            }
            else
            {
                m_Player.ChannelPosition = SecondsOf(m_DragStart);
            }
            // Resetting both ends removes the drag rectangle on the next paint.
            m_DragStart = m_DragEnd = -1;
            Invalidate();
        }
    }
}
