// Stand-in for the ten Berge engine (concentration x time analysis): reads the (d) file that
// CTenBerge.DoDFile writes, fits the probit or logit model of incidence on the transformed
// explanatory variables (log / reciprocal / none; main effects and product terms) by maximum
// likelihood, and writes <name>.out next to <name>.(d) with the coefficients as "B0 = value" ..
// "B8 = value" lines (B0 intercept, B1..B5 the variables VAR1..VAR5, B6..B8 the product terms),
// a fit summary, and the calculated dose / response / ratio blocks when the file asks for them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace BMDS20.Stubs
{
    /// <summary>Reads the ten Berge (d) file, fits the model and writes the .out file.</summary>
    public static class TenBergeEngine
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly string[] Keys = { "dose", "response", "ratio", "graph/response", "end" };

        private static bool probit;
        private static int[] trans;                       // per variable: 1 log, 2 reciprocal, 3 none
        private static List<int> mains = new List<int>(); // 1-based variable numbers with main effects
        private static List<int[]> products = new List<int[]>();

        /// <summary>Runs on the (d) file named by the arguments; returns 0, or 1 with a message on stderr.</summary>
        public static int Main(string[] args)
        {
            return DFileRun.RunOnDFile(args, "tenberge", Run);
        }

        /// <summary>Cumulative distribution of the chosen model.</summary>
        private static double F(double eta)
        {
            return probit ? Mle.NormalCdf(eta) : 1 / (1 + Math.Exp(-eta));
        }

        /// <summary>Inverse of <see cref="F"/>.</summary>
        private static double FInv(double p)
        {
            return probit ? Mle.NormalQuantile(p) : Math.Log(p / (1 - p));
        }

        /// <summary>Transformed value of variable v (1-based) at x; NaN where undefined.</summary>
        private static double T(int v, double x)
        {
            int t = trans[v - 1];
            if (t == 3) return x;
            if (t == 2) return x == 0 ? double.NaN : 1 / x;
            return x > 0 ? Math.Log(x) : double.NaN;
        }

        /// <summary>Inverse of <see cref="T"/>.</summary>
        private static double TInv(int v, double t)
        {
            return trans[v - 1] == 3 ? t : trans[v - 1] == 2 ? 1 / t : Math.Exp(t);
        }

        /// <summary>The nine model terms (1, VAR1..VAR5, the products) at transformed values tv (index 1..5).</summary>
        private static double[] Terms(double[] tv)
        {
            double[] z = new double[9];
            z[0] = 1;
            foreach (int v in mains) z[v] = tv[v];
            for (int j = 0; j < products.Count; j++) z[6 + j] = tv[products[j][0]] * tv[products[j][1]];
            return z;
        }

        private static double Eta(double[] b, double[] z)
        {
            double s = 0;
            for (int i = 0; i < 9; i++) s += b[i] * z[i];
            return s;
        }

        /// <summary>Parses the file, fits the model and returns the report.</summary>
        private static string Run(string[] lines, string dFile)
        {
            int ln = 0;
            int ncols = int.Parse(lines[ln++].Trim(), Inv), nObs = int.Parse(lines[ln++].Trim(), Inv);
            string[] names = new string[ncols];
            for (int i = 0; i < ncols; i++) names[i] = lines[ln++].Trim();
            string nsub = lines[ln++].Trim(), incd = lines[ln++].Trim();
            List<string> tok = new List<string>();
            for (; ln < lines.Length; ln++)
                tok.AddRange(lines[ln].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            int k = 0;
            Func<double> num = () => double.Parse(tok[k++], Inv);
            double[][] x = new double[nObs][];
            double[] n = new double[nObs], y = new double[nObs];
            for (int i = 0; i < nObs; i++)
            {
                x[i] = new double[6];
                for (int v = 1; v <= ncols; v++) x[i][v] = num();
                n[i] = num(); y[i] = num();
            }
            if (tok[k++] != "modeling") throw new FormatException("\"modeling\" expected after the data rows.");
            probit = tok[k++] == "1";
            string bdcor = tok[k++];
            trans = new int[5];
            for (int v = 0; v < 5; v++) trans[v] = v < ncols ? (int)num() : 3;
            int nMain = (int)num();
            for (int i = 0; i < nMain; i++) mains.Add(CheckVar((int)num(), ncols));
            int nProd = (int)num();
            for (int i = 0; i < nProd; i++) products.Add(new[] { CheckVar((int)num(), ncols), CheckVar((int)num(), ncols) });
            k += 2;                                                    // "1 <nObs>": one data set

            // Rows where a used term is undefined (e.g. log of a zero concentration) are controls.
            bool[] control = new bool[nObs];
            double[][] z = new double[nObs][];
            double cy = 0, cn = 0;
            for (int i = 0; i < nObs; i++)
            {
                double[] tv = new double[6];
                for (int v = 1; v <= ncols; v++) tv[v] = T(v, x[i][v]);
                z[i] = Terms(tv);
                foreach (double t in z[i]) if (double.IsNaN(t)) control[i] = true;
                if (control[i]) { cy += y[i]; cn += n[i]; }
            }
            // Background: "1" lumps the controls into a fixed rate, "2" estimates it with the model.
            bool lump = bdcor == "1", calibrate = bdcor == "2";
            double c0 = cn > 0 && (lump || calibrate) ? cy / cn : 0;
            bool[] isFixed = new bool[10];
            for (int i = 1; i < 9; i++) isFixed[i] = !(i <= 5 ? mains.Contains(i) : i - 6 < products.Count);
            isFixed[9] = !(calibrate && cn > 0);

            double[] start = StartValues(z, n, y, control, c0, isFixed);
            start[9] = c0;
            Func<double[], double> ll = b =>
            {
                double c = b[9], s = 0;
                if (c < 0 || c >= 1) return double.NegativeInfinity;
                for (int i = 0; i < nObs; i++)
                {
                    if (control[i] && isFixed[9]) continue;
                    double p = control[i] ? c : c + (1 - c) * F(Eta(b, z[i]));
                    p = Math.Min(Math.Max(p, 1e-300), 1 - 1e-16);
                    s += y[i] * Math.Log(p) + (n[i] - y[i]) * Math.Log(1 - p);
                }
                return s;
            };
            double maxLl;
            double[] fit = Mle.Maximize(ll, start, isFixed, out maxLl);
            double c1 = fit[9];

            int nPar = 0, nUsed = 0;
            foreach (bool f in isFixed) if (!f) nPar++;
            double chi2 = 0;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" ====================================================================");
            sb.AppendLine("   ten Berge concentration x time analysis (engine stand-in)");
            sb.AppendLine(" ====================================================================");
            sb.AppendLine(" Input file: " + dFile);
            sb.AppendLine(" Model: " + (probit ? "Probit" : "Logit") + "   P = C + (1-C) * F(B0 + sum B(i)*T(i))");
            sb.AppendLine(" Number of subjects: " + nsub + "   Incidence: " + incd);
            for (int v = 1; v <= ncols; v++)
                sb.AppendLine(string.Format(" VAR{0}: {1}, transformation {2}{3}", v, names[v - 1],
                    trans[v - 1] == 1 ? "logarithmic" : trans[v - 1] == 2 ? "reciprocal" : "none", mains.Contains(v) ? ", main effect" : ""));
            for (int j = 0; j < products.Count; j++)
                sb.AppendLine(string.Format(" Product term {0}: {1} x {2}", j + 1, names[products[j][0] - 1], names[products[j][1] - 1]));
            sb.AppendLine(string.Format(Inv, " Background C = {0:G6} ({1})", c1,
                cn == 0 || !(lump || calibrate) ? "no control rows used" : lump ? "control lumping" : "calibrated"));
            sb.AppendLine();
            sb.AppendLine(" Fitted coefficients");
            for (int i = 0; i < 9; i++)
                sb.AppendLine(string.Format("B{0} = {1,12}", i, fit[i].ToString("0.00000E+00", Inv)));
            sb.AppendLine();
            sb.AppendLine("  Row      Observed      Size      Expected   Est._Prob.");
            for (int i = 0; i < nObs; i++)
            {
                if (control[i] && isFixed[9]) continue;
                double p = control[i] ? c1 : c1 + (1 - c1) * F(Eta(fit, z[i]));
                double e = n[i] * p;
                if (e > 0 && e < n[i]) chi2 += (y[i] - e) * (y[i] - e) / (e * (1 - p));
                nUsed++;
                sb.AppendLine(string.Format(Inv, " {0,4} {1,13:G6} {2,9:G6} {3,13:F4} {4,12:F6}", i + 1, y[i], n[i], e, p));
            }
            sb.AppendLine();
            sb.AppendLine(string.Format(Inv, " Log(likelihood) = {0:F4}", maxLl));
            sb.AppendLine(string.Format(Inv, " # Param's = {0}", nPar));
            sb.AppendLine(string.Format(Inv, " AIC = {0:F4}", -2 * maxLl + 2 * nPar));
            sb.AppendLine(string.Format(Inv, " Chi-square = {0:F4}   df = {1}   P-value = {2:F4}", chi2, nUsed - nPar,
                Mle.ChiSquarePValue(chi2, nUsed - nPar)));
            Blocks(sb, tok, k, fit, ncols, names);
            return sb.ToString();
        }

        private static int CheckVar(int v, int ncols)
        {
            if (v < 1 || v > ncols) throw new FormatException("Term index " + v + " is not an explanatory variable.");
            return v;
        }

        /// <summary>Weighted least squares of the empirical model transform on the terms.</summary>
        private static double[] StartValues(double[][] z, double[] n, double[] y, bool[] control, double c, bool[] isFixed)
        {
            List<int> free = new List<int>();
            for (int i = 0; i < 9; i++) if (!isFixed[i]) free.Add(i);
            int m = free.Count;
            double[,] a = new double[m, m + 1];
            for (int r = 0; r < z.Length; r++)
            {
                if (control[r]) continue;
                double p = (y[r] + 0.5) / (n[r] + 1);
                double t = FInv(Math.Max((p - c) / (1 - c), 0.5 / (n[r] + 1)));
                for (int i = 0; i < m; i++)
                {
                    for (int j = 0; j < m; j++) a[i, j] += n[r] * z[r][free[i]] * z[r][free[j]];
                    a[i, m] += n[r] * z[r][free[i]] * t;
                }
            }
            for (int i = 0; i < m; i++) a[i, i] += 1e-9;
            // Gaussian elimination with partial pivoting.
            for (int col = 0; col < m; col++)
            {
                int piv = col;
                for (int r = col + 1; r < m; r++) if (Math.Abs(a[r, col]) > Math.Abs(a[piv, col])) piv = r;
                for (int j = 0; j <= m; j++) { double tmp = a[col, j]; a[col, j] = a[piv, j]; a[piv, j] = tmp; }
                for (int r = 0; r < m; r++)
                {
                    if (r == col || a[col, col] == 0) continue;
                    double f = a[r, col] / a[col, col];
                    for (int j = col; j <= m; j++) a[r, j] -= f * a[col, j];
                }
            }
            double[] b = new double[10];
            for (int i = 0; i < m; i++) b[free[i]] = a[i, i] == 0 ? 0 : a[i, m] / a[i, i];
            return b;
        }

        private static bool IsKey(List<string> tok, int k)
        {
            return k >= tok.Count || Array.IndexOf(Keys, tok[k]) >= 0;
        }

        /// <summary>Appends the calculated dose, calculated response and parameter ratio blocks.</summary>
        private static void Blocks(StringBuilder sb, List<string> tok, int k, double[] b, int ncols, string[] names)
        {
            double c = b[9];
            while (k < tok.Count && tok[k] != "end")
            {
                string key = tok[k++];
                if (key == "dose")
                {
                    // CCIN SDEVC percent-response solve-for-variable, then the other main effects' values.
                    k += 2;
                    double pr = double.Parse(tok[k++], Inv), solve = double.Parse(tok[k++], Inv);
                    List<double> vals = new List<double>();
                    while (!IsKey(tok, k)) vals.Add(double.Parse(tok[k++], Inv));
                    int sv = (int)solve;
                    double p = pr > 1 ? pr / 100 : pr;
                    double[] tv = new double[6];
                    int q = 0;
                    foreach (int v in mains) if (v != sv) tv[v] = q < vals.Count ? T(v, vals[q++]) : double.NaN;
                    // eta is linear in the solved variable's transform: eta = a + slope * T.
                    double[] z0 = Terms(tv);
                    tv[sv] = 1;
                    double[] z1 = Terms(tv);
                    double a = Eta(b, z0), slope = Eta(b, z1) - a;
                    double t = (FInv((p - c) / (1 - c)) - a) / slope;
                    sb.AppendLine();
                    sb.AppendLine(" Calculated dose");
                    sb.AppendLine(string.Format(Inv, " {0} giving {1:G6}% response = {2}", sv >= 1 && sv <= ncols ? names[sv - 1] : "?", p * 100,
                        sv >= 1 && sv <= ncols && !double.IsNaN(t) && !double.IsInfinity(t) ? TInv(sv, t).ToString("G6", Inv) : "could not be computed"));
                }
                else if (key == "response")
                {
                    k += 2;
                    List<double> vals = new List<double>();
                    while (!IsKey(tok, k)) vals.Add(double.Parse(tok[k++], Inv));
                    double[] tv = new double[6];
                    StringBuilder at = new StringBuilder();
                    for (int q = 0; q < mains.Count; q++)
                    {
                        double v = q < vals.Count ? vals[q] : double.NaN;
                        tv[mains[q]] = T(mains[q], v);
                        at.Append(string.Format(Inv, " {0} = {1:G6}", names[mains[q] - 1], v));
                    }
                    double p = c + (1 - c) * F(Eta(b, Terms(tv)));
                    sb.AppendLine();
                    sb.AppendLine(" Calculated response");
                    sb.AppendLine(string.Format(Inv, " Response at{0}: {1}", at, double.IsNaN(p) ? "could not be computed" : p.ToString("F6", Inv)));
                }
                else if (key == "ratio")
                {
                    k += 3;
                    int i1 = (int)double.Parse(tok[k++], Inv), i2 = (int)double.Parse(tok[k++], Inv);
                    sb.AppendLine();
                    sb.AppendLine(string.Format(Inv, " Ratio of parameters B{0}/B{1} = {2:G6}", i1, i2,
                        i1 >= 1 && i2 >= 1 && i1 <= 5 && i2 <= 5 ? b[i1] / b[i2] : double.NaN));
                }
                else
                {
                    while (!IsKey(tok, k)) k++;                      // graph settings: no graph here
                }
            }
        }
    }
}
