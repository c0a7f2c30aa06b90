// Stand-in for KS.FuzzyDupesNet (outside KS library that can't be had): fuzzy duplicate search over a DataTable.
// Per column the similarity is the Dice coefficient of the character pairs of the (normalised) text; the weighted
// mean of the columns, in percent, makes two rows similar when it reaches the threshold.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace KS.FuzzyDupesNet
{
    public enum DupeReturnResults
    {
        DupeClusters
    }

    public class FuzzyDupes : IDisposable
    {
        private class ColumnOption
        {
            public bool Compare, IgnoreCase, Show, Normalize;
            public double Weight;
            public string Caption;
        }

        private readonly SortedDictionary<int, ColumnOption> mColumns = new SortedDictionary<int, ColumnOption>();
        private volatile bool mCanceled;
        private volatile int mPercent;
        private frmDupeSearchProgress mProgress;

        public string Licensee { get; private set; }
        public string LicenseKey { get; private set; }
        public bool Canceled { get { return mCanceled; } }

        public void License(string licensee, string key)
        {
            Licensee = licensee;
            LicenseKey = key;
        }

        private ColumnOption Option(int colIndex)
        {
            ColumnOption o;
            if (!mColumns.TryGetValue(colIndex, out o))
                mColumns[colIndex] = o = new ColumnOption { Weight = 1 };
            return o;
        }

        /// <summary>compare: the column takes part, ignoreCase: upper/lower case are equal, weight: its share of the score.</summary>
        public void SetColumnOption(int colIndex, bool compare, bool ignoreCase, double weight, bool showInResult, string caption)
        {
            ColumnOption o = Option(colIndex);
            o.Compare = compare;
            o.IgnoreCase = ignoreCase;
            o.Weight = weight;
            o.Show = showInResult;
            o.Caption = caption;
        }

        /// <summary>Compare the column with case, punctuation and spacing left out.</summary>
        public void SetNormalizeOption(int colIndex, bool normalize)
        {
            Option(colIndex).Normalize = normalize;
        }

        private static string Normalize(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char c in s.ToLowerInvariant())
            {
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);
                else if (sb.Length > 0 && sb[sb.Length - 1] != ' ')
                    sb.Append(' ');
            }
            return sb.ToString().TrimEnd();
        }

        // The character pairs of s as sorted codes.
        private static int[] Bigrams(string s)
        {
            if (s.Length < 2)
                return new int[0];
            var b = new int[s.Length - 1];
            for (int i = 0; i < b.Length; i++)
                b[i] = (s[i] << 16) | s[i + 1];
            Array.Sort(b);
            return b;
        }

        private static double Similarity(string a, string b, int[] ba, int[] bb)
        {
            if (a == b)
                return 1;
            if (ba.Length == 0 || bb.Length == 0)
                return 0;
            int i = 0, j = 0, common = 0;
            while (i < ba.Length && j < bb.Length)
            {
                if (ba[i] == bb[j])
                {
                    common++;
                    i++;
                    j++;
                }
                else if (ba[i] < bb[j])
                    i++;
                else
                    j++;
            }
            return 2.0 * common / (ba.Length + bb.Length);
        }

        /// <summary>
        /// Rows of src that form clusters of similar rows (threshold in percent; a row joins a cluster when it is
        /// similar to at least clusterThreshold of its members), as a new table with the cluster number as last column.
        /// Null when cancelled.
        /// </summary>
        public DataTable DupeSearch(DataTable src, double threshold, double clusterThreshold, DupeReturnResults mode, bool showProgress, IWin32Window owner)
        {
            mCanceled = false;
            var cols = mColumns.Where(c => c.Value.Compare && c.Value.Weight > 0).ToList();
            if (cols.Count == 0)
                throw new InvalidOperationException("No column to compare.");
            var rows = src.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached).ToList();
            // Texts and character pairs per row and column, read here so that the search touches no DataTable.
            var text = new string[rows.Count][];
            var pairs = new int[rows.Count][][];
            for (int r = 0; r < rows.Count; r++)
            {
                text[r] = new string[cols.Count];
                pairs[r] = new int[cols.Count][];
                for (int c = 0; c < cols.Count; c++)
                {
                    object v = rows[r][cols[c].Key];
                    string s = v == null || v is DBNull ? "" : v.ToString();
                    if (cols[c].Value.Normalize)
                        s = Normalize(s);
                    else if (cols[c].Value.IgnoreCase)
                        s = s.ToLowerInvariant();
                    text[r][c] = s;
                    pairs[r][c] = Bigrams(s);
                }
            }
            double[] weight = cols.Select(c => c.Value.Weight / cols.Sum(x => x.Value.Weight)).ToArray();
            double minScore = threshold / 100.0 - 1e-9;
            List<List<int>> clusters = null;
            Exception error = null;
            ThreadStart work = () =>
            {
                try
                {
                    clusters = Search(text, pairs, weight, minScore, clusterThreshold);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            };
            if (showProgress)
            {
                using (var dlg = mProgress = new frmDupeSearchProgress())
                {
                    mProgress.lblStatus.Text = "Comparing " + string.Join(", ", cols.Select(c => c.Value.Caption ?? src.Columns[c.Key].ColumnName)) + " ...";
                    mProgress.cmdCancel.Click += (s, e) => Cancel();
                    mProgress.FormClosing += (s, e) => { if (!mProgress.Done) { Cancel(); e.Cancel = true; } };
                    mProgress.Load += (s, e) => new Thread(() =>
                    {
                        work();
                        try
                        {
                            dlg.BeginInvoke((Action)(() => { dlg.Done = true; dlg.Close(); }));
                        }
                        catch (Exception)
                        {
                        }
                    }) { IsBackground = true }.Start();
                    mProgress.tmrProgress.Tick += (s, e) => mProgress.pbProgress.Value = mPercent;
                    mProgress.tmrProgress.Start();
                    mProgress.ShowDialog(owner);
                    mProgress.tmrProgress.Stop();
                }
                mProgress = null;
            }
            else
                work();
            if (error != null)
                throw error;
            if (mCanceled || clusters == null)
                return null;

            DataTable result = src.Clone();
            // A search within an earlier result already has a "Cluster" column.
            string key = "Cluster";
            for (int n = 2; result.Columns.Contains(key); n++)
                key = "Cluster" + n;
            result.Columns.Add(key, typeof(int));
            int last = result.Columns.Count - 1;
            for (int k = 0; k < clusters.Count; k++)
            {
                foreach (int r in clusters[k])
                {
                    object[] values = new object[result.Columns.Count];
                    Array.Copy(rows[r].ItemArray, values, last);
                    values[last] = k + 1;
                    result.Rows.Add(values);
                }
            }
            result.AcceptChanges();
            return result;
        }

        private void Cancel()
        {
            mCanceled = true;
            if (mProgress != null)
                mProgress.lblStatus.Text = "Canceling ...";
        }

        private List<List<int>> Search(string[][] text, int[][][] pairs, double[] weight, double minScore, double clusterThreshold)
        {
            int n = text.Length, m = weight.Length;
            // The columns by falling weight, so that a pair that cannot reach the score is left early.
            int[] order = Enumerable.Range(0, m).OrderByDescending(c => weight[c]).ToArray();
            var similar = new Dictionary<int, Dictionary<int, double>>();
            for (int i = 0; i < n; i++)
            {
                if (mCanceled)
                    return null;
                mPercent = (int)(100.0 * (2.0 * n - i) * i / ((double)n * n));
                for (int j = i + 1; j < n; j++)
                {
                    double score = 0, open = 1;
                    foreach (int c in order)
                    {
                        int la = pairs[i][c].Length, lb = pairs[j][c].Length;
                        // Most it can give: the Dice coefficient is at most 2*min/(sum) of the pair counts.
                        double best = text[i][c] == text[j][c] ? 1 : (la + lb == 0 ? 0 : 2.0 * Math.Min(la, lb) / (la + lb));
                        open -= weight[c];
                        if (score + weight[c] * best + open < minScore)
                        {
                            score = -1;
                            break;
                        }
                        score += weight[c] * Similarity(text[i][c], text[j][c], pairs[i][c], pairs[j][c]);
                        if (score + open < minScore)
                        {
                            score = -1;
                            break;
                        }
                    }
                    if (score >= minScore)
                    {
                        Link(similar, i, j, score);
                        Link(similar, j, i, score);
                    }
                }
            }
            mPercent = 100;
            // Clusters: each row not yet placed starts one; its similar rows join, best first, when they are similar
            // to at least clusterThreshold of the members so far.
            var clusters = new List<List<int>>();
            var placed = new HashSet<int>();
            foreach (int i in similar.Keys.OrderBy(k => k))
            {
                if (placed.Contains(i))
                    continue;
                var cluster = new List<int> { i };
                foreach (var cand in similar[i].Where(p => !placed.Contains(p.Key)).OrderByDescending(p => p.Value).ThenBy(p => p.Key))
                {
                    int hits = cluster.Count(x => similar[x].ContainsKey(cand.Key));
                    if (hits >= clusterThreshold * cluster.Count - 1e-9)
                        cluster.Add(cand.Key);
                }
                if (cluster.Count < 2)
                    continue;
                cluster.Sort();
                foreach (int x in cluster)
                    placed.Add(x);
                clusters.Add(cluster);
            }
            return clusters;
        }

        private static void Link(Dictionary<int, Dictionary<int, double>> similar, int a, int b, double score)
        {
            Dictionary<int, double> d;
            if (!similar.TryGetValue(a, out d))
                similar[a] = d = new Dictionary<int, double>();
            d[b] = score;
        }

        public void Dispose()
        {
            mColumns.Clear();
        }
    }

    internal class frmDupeSearchProgress : Form
    {
        public Label lblStatus;
        public ProgressBar pbProgress;
        public Button cmdCancel;
        public System.Windows.Forms.Timer tmrProgress = new System.Windows.Forms.Timer { Interval = 200 };
        public bool Done;

        public frmDupeSearchProgress()
        {
            lblStatus = new Label { AutoEllipsis = true, Location = new Point(12, 12), Size = new Size(360, 20) };
            pbProgress = new ProgressBar { Location = new Point(12, 36), Size = new Size(360, 20) };
            cmdCancel = new Button { Text = "Cancel", Location = new Point(297, 66), Size = new Size(75, 25) };
            Text = "Duplicate search";
            ClientSize = new Size(384, 102);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            CancelButton = cmdCancel;
            Controls.Add(lblStatus);
            Controls.Add(pbProgress);
            Controls.Add(cmdCancel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                tmrProgress.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace KS.FuzzyDupesNet.v7
{
    internal static class V7Namespace
    {
    }
}
