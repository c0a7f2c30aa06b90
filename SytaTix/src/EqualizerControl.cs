/*
 * Keeps ten peaking-EQ effects and a pan setting on each BASS stream given to SetFXToStream, and
 * updates them all when a control changes. The first call for a stream stores its effect handles
 * in m_StreamFX, and later calls reuse them. Apply walks that table, drops streams BASS no longer
 * reports, and applies the current gains and balance to the rest. It then asks the main form to
 * refresh its status. Band gains are whole values from -12 to 12 and balance runs from -100 to
 * 100; LoadSettings and SaveSettings move both to and from the program's settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using KS.Common;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Fx;

namespace SytaTix
{
    /// <summary>
    /// A ten band equalizer and the balance, applied to every stream the player opens (SetFXToStream).
    /// </summary>
    public class EqualizerControl : UserControl
    {
        /// <summary>
        /// The centre frequencies in Hz, one octave apart; their count sets the number of track
        /// bars and the effects added per stream.
        /// </summary>
        private static readonly float[] Centers = { 31, 62, 125, 250, 500, 1000, 2000, 4000, 8000, 16000 };
        private const int MaxGain = 12;

        private readonly TrackBar[] trkBands = new TrackBar[Centers.Length];
        private readonly TrackBar trkBalance = new TrackBar();
        private readonly CheckBox chkEnabled = new CheckBox();
        private readonly Button btnReset = new Button();
        private readonly ToolTip toolTip = new ToolTip();
        // The effects set on each stream, so a change reaches the playing and the queued stream.
        private readonly Dictionary<int, int[]> m_StreamFX = new Dictionary<int, int[]>();
        private int m_Balance;

        public EqualizerControl()
        {
            Size = new Size(258, 180);
            chkEnabled.Text = "Equalizer";
            chkEnabled.SetBounds(4, 2, 100, 22);
            chkEnabled.CheckedChanged += (s, e) => Apply();
            btnReset.Text = "Reset";
            btnReset.SetBounds(180, 2, 60, 22);
            // Setting TrackBar.Value in code raises no Scroll, so the zeroed bands reach the
            // streams only through the final Balance assignment, whose setter calls Apply.
            btnReset.Click += (s, e) => { foreach (var t in trkBands) t.Value = 0; trkBalance.Value = 0; Balance = 0; };
            Controls.Add(chkEnabled);
            Controls.Add(btnReset);
            for (int i = 0; i < Centers.Length; i++)
            {
                var t = new TrackBar();
                t.Orientation = Orientation.Vertical;
                t.AutoSize = false;
                t.SetBounds(4 + i * 24, 26, 24, 100);
                t.Minimum = -MaxGain;
                t.Maximum = MaxGain;
                t.TickStyle = TickStyle.None;
                t.Scroll += (s, e) => Apply();
                // Frequencies from 1000 up are labelled in k: 2000 gives 2k, 16000 gives 16k, and
                // 500 stays 500.
                string name = Centers[i] >= 1000 ? (Centers[i] / 1000) + "k" : Centers[i].ToString();
                toolTip.SetToolTip(t, name + " Hz");
                var l = new Label { Text = name, TextAlign = ContentAlignment.TopCenter, Font = new Font(Font.FontFamily, 6.5f) };
                l.SetBounds(2 + i * 24, 126, 28, 14);
                trkBands[i] = t;
                Controls.Add(t);
                Controls.Add(l);
            }
            var lblBalance = new Label { Text = "Balance", TextAlign = ContentAlignment.MiddleLeft };
            lblBalance.SetBounds(4, 146, 56, 26);
            trkBalance.AutoSize = false;
            trkBalance.SetBounds(60, 146, 180, 26);
            trkBalance.Minimum = -100;
            trkBalance.Maximum = 100;
            trkBalance.TickFrequency = 50;
            trkBalance.Scroll += (s, e) => Balance = trkBalance.Value;
            toolTip.SetToolTip(trkBalance, "Balance left / right");
            Controls.Add(lblBalance);
            Controls.Add(trkBalance);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Only the height is fixed at 180, the height of the layout; the width stays as it is.
            return new Size(Width, 180);
        }

        [DefaultValue(0)]
        public int Balance
        {
            get { return m_Balance; }
            set
            {
                // Clamped before it reaches the track bar, whose Value throws outside -100 to 100;
                // 150 becomes 100, a full right pan of 1.0.
                m_Balance = Math.Max(-100, Math.Min(100, value));
                trkBalance.Value = m_Balance;
                Apply();
            }
        }

        [Browsable(false)]
        public string StatusMessage
        {
            get
            {
                string s = chkEnabled.Checked ? "EQ on" : "EQ off";
                if (m_Balance != 0)
                    s += string.Format(", balance {0} {1}", m_Balance < 0 ? "L" : "R", Math.Abs(m_Balance));
                return s;
            }
        }

        public void SetFXToStream(int streamHandle)
        {
            // Handle 0 is no stream and is ignored.
            if (streamHandle == 0)
                return;
            int[] fx;
            // Effects are added once per handle, with the band index as the BASS priority; later
            // calls only set their parameters.
            if (!m_StreamFX.TryGetValue(streamHandle, out fx))
            {
                fx = new int[Centers.Length];
                for (int i = 0; i < Centers.Length; i++)
                    fx[i] = Bass.BASS_ChannelSetFX(streamHandle, BASSFXType.BASS_FX_PEAKEQ, i);
                m_StreamFX[streamHandle] = fx;
            }
            for (int i = 0; i < Centers.Length; i++)
            {
                // One octave wide bands; a disabled equalizer is flat.
                Bass.BASS_FXSetParameters(fx[i], new BASS_FX_PEAKEQ(Centers[i], 1f, chkEnabled.Checked ? trkBands[i].Value : 0f));
            }
            // Balance -100 to 100 maps to pan -1 (left) to 1 (right).
            Bass.BASS_ChannelSetAttribute(streamHandle, BASSAttribute.BASS_ATTRIB_PAN, m_Balance / 100f);
        }

        public void LoadSettings()
        {
            for (int i = 0; i < Centers.Length; i++)
                trkBands[i].Value = Math.Max(-MaxGain, Math.Min(MaxGain, Program.GetMySetting("EQBand" + i, 0).SafeInt(0)));
            // Checked triggers Apply only when it changes; the Balance setter below applies in
            // every case.
            chkEnabled.Checked = Program.GetMySetting("EQEnabled", 0).SafeInt(0) != 0;
            Balance = Program.GetMySetting("EQBalance", 0).SafeInt(0);
        }

        public void SaveSettings()
        {
            for (int i = 0; i < Centers.Length; i++)
                Program.SaveMySetting("EQBand" + i, trkBands[i].Value);
            Program.SaveMySetting("EQEnabled", chkEnabled.Checked ? 1 : 0);
            Program.SaveMySetting("EQBalance", m_Balance);
        }

        private void Apply()
        {
            // Streams that are gone (ended and freed) are dropped.
            foreach (int h in m_StreamFX.Keys.ToList())
            {
                // The keys were copied with ToList because entries are removed inside this loop.
                if (Bass.BASS_ChannelGetInfo(h) == null)
                    m_StreamFX.Remove(h);
                else
                    SetFXToStream(h);
            }
            // Skipped while no main form is set.
            if (Program.fMainForm != null)
                Program.fMainForm.ShowFXStatus();
        }
    }
}
