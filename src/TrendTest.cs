using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// The data window's Trend Test: tests the grid's data for a trend with dose and shows the
    /// statistic and its p-values. Dichotomous data (Dose, N, Incidence) get the Cochran-Armitage
    /// test. Continuous data, either one response per row (Dose, Response) or group summaries
    /// (Dose, N, Mean, StdDev), get the t test of the least-squares slope of the response on dose.
    /// Columns are found by their header names, otherwise by their place.
    /// </summary>
    public class TrendTest : BMDS.BMDSForm
    {
        private TextBox textBox1;
        private DataGridView mGrid;

        /// <summary>The layout of the grid's data.</summary>
        public enum eLayout { Dichotomous, ContinuousResponse, ContinuousSummary }

        /// <summary>One dose group: dose, N, incidence or mean, and the sum of squares about the mean.</summary>
        private List<double[]> mGroups = new List<double[]>();
        private string msColumns = "";
        private int mnLastCol;

        public eLayout Layout { get; private set; }
        /// <summary>Z for dichotomous data, t for continuous data.</summary>
        public double Statistic { get; private set; }
        /// <summary>Degrees of freedom of t; 0 for Z.</summary>
        public double DF { get; private set; }
        /// <summary>One-sided p-value, for a response that increases with dose.</summary>
        public double PValueIncreasing { get; private set; }
        public double PValueTwoSided { get; private set; }

        public TrendTest(DataGridView dgv, mainForm oParent)
        {
            InitializeComponent();
            mGrid = dgv;
            if (oParent != null)
            { MdiParent = oParent; }
            Form owner = dgv.FindForm();
            Text = "Trend Test" + (owner != null && owner.Text != "" ? " - " + owner.Text : "");
            Statistic = PValueIncreasing = PValueTwoSided = double.NaN;
        }

        private void InitializeComponent()
        {
            textBox1 = TextIOForm.readOnlyTextBox("textBox1");
            ClientSize = new Size(560, 380);
            Controls.Add(textBox1);
            Name = "TrendTest";
        }

        /// <summary>The window's text.</summary>
        public string Report
        {
            get { return textBox1.Text; }
        }

        /// <summary>
        /// Reads the used part of the grid into dose groups. Rows with all the test's cells blank
        /// are skipped. False, with the reason in the window, when a cell is missing or not a
        /// number, a value is out of range, or there are fewer than 2 doses.
        /// </summary>
        public override bool InitVariables(bool bOpen)
        {
            int nLastRow, nLastCol;
            CMiscellaneous.getDataGridViewRowCol(mGrid, out nLastRow, out nLastCol);
            mnLastCol = nLastCol;

            int[] aCols;
            if (findColumn(-1, "mean") >= 0 || (findColumn(-1, "response", "incidence") < 0 && nLastCol == 3))
            {
                Layout = eLayout.ContinuousSummary;
                aCols = new int[] { findColumn(0, "dose"), findColumn(1, "n"), findColumn(2, "mean"), findColumn(3, "stddev", "sd") };
            }
            else if (findColumn(-1, "response") >= 0 || (findColumn(-1, "incidence") < 0 && nLastCol == 1))
            {
                Layout = eLayout.ContinuousResponse;
                aCols = new int[] { findColumn(0, "dose"), findColumn(1, "response") };
            }
            else
            {
                Layout = eLayout.Dichotomous;
                aCols = new int[] { findColumn(0, "dose"), findColumn(1, "n"), findColumn(2, "incidence") };
            }

            msColumns = "";
            foreach (int nCol in aCols)
            { msColumns += (msColumns == "" ? "" : ", ") + mGrid.Columns[nCol].HeaderText; }

            mGroups.Clear();
            List<double> lstDoses = new List<double>();
            for (int nRow = 0; nRow <= nLastRow; nRow++)
            {
                double[] aVal = new double[aCols.Length];
                int nBlank = 0;
                string sBad = null;
                for (int i = 0; i < aCols.Length; i++)
                {
                    object oVal = mGrid.Rows[nRow].Cells[aCols[i]].Value;
                    string sVal = oVal == null ? "" : oVal.ToString().Trim();
                    if (sVal == "")
                    { nBlank++; }
                    if (!double.TryParse(sVal, out aVal[i]) && sBad == null)
                    { sBad = string.Format(sVal == "" ? "column {1} is blank." : "\"{0}\" in column {1} is not a number.", sVal, mGrid.Columns[aCols[i]].HeaderText); }
                }
                if (nBlank == aCols.Length)
                { continue; }

                double[] aGroup = Layout == eLayout.ContinuousResponse ? new double[] { aVal[0], 1, aVal[1], 0 }
                    : new double[] { aVal[0], aVal[1], aVal[2], Layout == eLayout.ContinuousSummary ? (aVal[1] - 1) * aVal[3] * aVal[3] : 0 };
                if (sBad == null && Layout != eLayout.ContinuousResponse && !(aVal[1] > 0))
                { sBad = "N must be above 0."; }
                else if (sBad == null && Layout == eLayout.Dichotomous && (aVal[2] < 0 || aVal[2] > aVal[1]))
                { sBad = "the incidence must be between 0 and N."; }
                else if (sBad == null && Layout == eLayout.ContinuousSummary && (aVal[1] < 1 || aVal[3] < 0))
                { sBad = "N must be 1 or more and the standard deviation 0 or more."; }

                if (sBad != null)
                { return showError(string.Format("Row {0}: {1}", nRow + 1, sBad)); }

                mGroups.Add(aGroup);
                if (!lstDoses.Contains(aVal[0]))
                { lstDoses.Add(aVal[0]); }
            }

            if (lstDoses.Count < 2)
            { return showError("The data need at least 2 different doses."); }

            bInitialized = true;
            return true;
        }

        /// <summary>
        /// Index of the first used column whose header, without case, spaces, '_' and '.', is
        /// one of the names; nDefault when there is none.
        /// </summary>
        private int findColumn(int nDefault, params string[] sNames)
        {
            for (int i = 0; i <= mnLastCol; i++)
            {
                string sHdr = mGrid.Columns[i].HeaderText.ToLower().Replace(" ", "").Replace("_", "").Replace(".", "");
                if (Array.IndexOf(sNames, sHdr) >= 0)
                { return i; }
            }
            return nDefault;
        }

        private bool showError(string sMsg)
        {
            textBox1.Text = "Trend test not done." + Environment.NewLine + sMsg;
            return false;
        }

        /// <summary>
        /// Computes the test from the groups read by InitVariables and shows it. Dichotomous:
        /// Z = sum x(d - dbar) / sqrt(p(1 - p) sum n(d - dbar)^2), with dbar the N-weighted mean
        /// dose and p the overall proportion. Continuous: t = b / se(b) with N - 2 degrees of
        /// freedom, for the least-squares slope b over all the animals.
        /// </summary>
        public void computeTrend()
        {
            double dN = 0, dSumD = 0, dSumY = 0, dSxx = 0, dSxy = 0, dSyy = 0;
            bool bDicho = Layout == eLayout.Dichotomous;
            foreach (double[] g in mGroups)
            {
                dN += g[1];
                dSumD += g[1] * g[0];
                dSumY += bDicho ? g[2] : g[1] * g[2];
            }
            double dDoseBar = dSumD / dN, dYBar = dSumY / dN;
            foreach (double[] g in mGroups)
            {
                double dDev = g[0] - dDoseBar;
                dSxx += g[1] * dDev * dDev;
                if (bDicho)
                { dSxy += g[2] * dDev; }
                else
                {
                    dSxy += g[1] * dDev * (g[2] - dYBar);
                    dSyy += g[3] + g[1] * (g[2] - dYBar) * (g[2] - dYBar);
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(bDicho ? "Cochran-Armitage test for trend (dichotomous data)" : "Test for a linear trend of the response on dose (continuous data)");
            sb.AppendLine("Columns used: " + msColumns);
            sb.AppendLine();
            sb.AppendLine(bDicho ? string.Format("{0,12}{1,10}{2,12}", "Dose", "N", "Incidence")
                : string.Format("{0,12}{1,10}{2,14}{3,14}", "Dose", "N", "Mean", "Std. Dev."));
            foreach (double[] g in mGroups)
            {
                sb.AppendLine(bDicho ? string.Format("{0,12:G6}{1,10:G6}{2,12:G6}", g[0], g[1], g[2])
                    : string.Format("{0,12:G6}{1,10:G6}{2,14:G6}{3,14:G6}", g[0], g[1], g[2], g[1] > 1 ? Math.Sqrt(g[3] / (g[1] - 1)) : 0));
            }
            sb.AppendLine();

            if (bDicho)
            {
                double dP = dSumY / dN, dVar = dP * (1 - dP) * dSxx;
                if (!(dVar > 0))
                { showError("The incidence is 0 in every group or equals N in every group."); return; }
                Statistic = dSxy / Math.Sqrt(dVar);
                DF = 0;
                PValueIncreasing = normalUpper(Statistic);
                PValueTwoSided = 2 * normalUpper(Math.Abs(Statistic));
                sb.AppendLine(string.Format("Z statistic:{0,34:F4}", Statistic));
            }
            else
            {
                double dB = dSxy / dSxx, dRss = dSyy - dB * dSxy;
                DF = dN - 2;
                if (DF < 1 || !(dRss > 0))
                { showError("The data leave no residual variance to test the slope with."); return; }
                Statistic = dB / Math.Sqrt(dRss / DF / dSxx);
                PValueIncreasing = tUpper(Statistic, DF);
                PValueTwoSided = 2 * tUpper(Math.Abs(Statistic), DF);
                sb.AppendLine(string.Format("Slope of the response on dose:{0,15:G6}", dB));
                sb.AppendLine(string.Format("t statistic ({0} d.f.):{1,25:F4}", DF, Statistic));
            }
            sb.AppendLine(string.Format("p-value, one-sided (increasing):{0,14:G4}", PValueIncreasing));
            sb.AppendLine(string.Format("p-value, two-sided:{0,27:G4}", PValueTwoSided));
            textBox1.Text = sb.ToString();
            textBox1.Select(0, 0);
        }

        /// <summary>
        /// P(Z > z) for a standard normal Z, from a Chebyshev fit of erfc (relative error below
        /// 1.2e-7).
        /// </summary>
        public static double normalUpper(double z)
        {
            double x = Math.Abs(z) / Math.Sqrt(2.0), t = 1.0 / (1.0 + 0.5 * x);
            double dErfc = t * Math.Exp(-x * x - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418
                + t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 + t * (-0.82215223 + t * 0.17087277)))))))));
            return z >= 0 ? 0.5 * dErfc : 1.0 - 0.5 * dErfc;
        }

        /// <summary>
        /// P(T > t) for Student's t with df degrees of freedom: half the regularized incomplete
        /// beta function I(df / (df + t^2); df / 2, 1 / 2).
        /// </summary>
        public static double tUpper(double t, double df)
        {
            double a = df / 2.0, b = 0.5, x = df / (df + t * t);
            double dFront = Math.Exp(logGamma(a + b) - logGamma(a) - logGamma(b) + a * Math.Log(x) + b * Math.Log(1 - x));
            double dIx = x < (a + 1) / (a + b + 2) ? dFront * betaFraction(a, b, x) / a : 1 - dFront * betaFraction(b, a, 1 - x) / b;
            return t >= 0 ? 0.5 * dIx : 1 - 0.5 * dIx;
        }

        /// <summary>Continued fraction of the incomplete beta function (modified Lentz).</summary>
        private static double betaFraction(double a, double b, double x)
        {
            Func<double, double> notZero = v => Math.Abs(v) < 1e-300 ? 1e-300 : v;
            double c = 1, d = 1 / notZero(1 - (a + b) * x / (a + 1)), h = d;
            for (int m = 1; m <= 300; m++)
            {
                double aa = m * (b - m) * x / ((a + 2 * m - 1) * (a + 2 * m));
                d = 1 / notZero(1 + aa * d);
                c = notZero(1 + aa / c);
                h *= d * c;
                aa = -(a + m) * (a + b + m) * x / ((a + 2 * m) * (a + 2 * m + 1));
                d = 1 / notZero(1 + aa * d);
                c = notZero(1 + aa / c);
                h *= d * c;
                if (Math.Abs(d * c - 1) < 1e-13)
                { break; }
            }
            return h;
        }

        /// <summary>ln Gamma(x) for x above 0 (Lanczos series).</summary>
        private static double logGamma(double x)
        {
            double[] aCof = { 76.18009172947146, -86.50532032941677, 24.01409824083091, -1.231739572450155, 0.1208650973866179e-2, -0.5395239384953e-5 };
            double y = x, dTmp = x + 5.5, dSer = 1.000000000190015;
            dTmp -= (x + 0.5) * Math.Log(dTmp);
            foreach (double dCof in aCof)
            { dSer += dCof / ++y; }
            return -dTmp + Math.Log(2.5066282746310005 * dSer / x);
        }
    }
}
