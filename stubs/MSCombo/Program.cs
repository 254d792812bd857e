// Stand-in for MS_Combo.exe, the outside multi-tumor program: reads the combined (d) file that the
// multi-tumor window and the console .tum run write (one Multistage block per tumor), fits a
// multistage model to each tumor by maximum likelihood, combines the tumors' fitted extra risks
// (their sum), and writes X.out next to X.(d) with each tumor's fit and the combined BMD and BMDL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace BMDS20.Stubs
{
    /// <summary>
    /// One tumor of the combined file: its options, data (doses scaled to the largest dose of all
    /// tumors) and fitted multistage parameters (background, Beta(1)..Beta(degree)).
    /// </summary>
    internal class Tumor
    {
        public string Name;
        public int Degree;
        public bool Restrict, Extra;
        public double Bmr, Conf;
        public double[] Dose, Pos, Neg, Start, Fit;
        public bool[] Fixed;
        public double LogLik, Bmd, Bmdl;

        /// <summary>
        /// Reflects a negative background (and, when restricted, negative betas) to its absolute
        /// value, so the optimizer sees no flat region at the bounds; a background of 1 or more
        /// gives a log-likelihood of -infinity.
        /// </summary>
        public double[] Clamp(double[] p)
        {
            double[] q = (double[])p.Clone();
            q[0] = Math.Abs(q[0]);
            for (int j = 1; j < q.Length; j++)
                if (Restrict) q[j] = Math.Abs(q[j]);
            return q;
        }

        /// <summary>Sum of Beta(j) x^j for the (clamped) parameters p.</summary>
        public static double Poly(double[] p, int at, int degree, double x)
        {
            double s = 0, xp = 1;
            for (int j = 1; j <= degree; j++) { xp *= x; s += p[at + j] * xp; }
            return s;
        }

        /// <summary>Binomial log-likelihood of the parameters starting at index at of p.</summary>
        public double LogLikAt(double[] p, int at)
        {
            double g = p[at], ll = 0;
            for (int i = 0; i < Dose.Length; i++)
            {
                double s = Poly(p, at, Degree, Dose[i]);
                double prob = g + (1 - g) * (1 - Math.Exp(-s));
                if (Pos[i] > 0)
                {
                    if (prob <= 0) return double.NegativeInfinity;
                    ll += Pos[i] * Math.Log(prob);
                }
                if (Neg[i] > 0) ll += Neg[i] * (Math.Log(1 - g) - s);
            }
            return ll;
        }

        /// <summary>Extra risk at scaled dose x for the parameters starting at index at of p.</summary>
        public double ExtraRisk(double[] p, int at, double x)
        {
            return 1 - Math.Exp(-Poly(p, at, Degree, x));
        }
    }

    /// <summary>
    /// Tumors fitted together (one tumor, or all of them for the combined risk): the joint
    /// parameter vector is the tumors' vectors one after another.
    /// </summary>
    internal class TumorSet
    {
        public List<Tumor> T;
        public int[] At;
        public bool Extra;
        public double Bmr, Conf, MaxLl;
        public double[] Best;
        public bool[] Fixed;

        /// <summary>Joins the tumors' fits; the tumors are independent, so this is the joint maximum.</summary>
        public TumorSet(List<Tumor> tumors, bool extra)
        {
            T = tumors; Extra = extra; Bmr = tumors[0].Bmr; Conf = tumors[0].Conf;
            At = new int[T.Count];
            int n = 0;
            for (int t = 0; t < T.Count; t++) { At[t] = n; n += T[t].Degree + 1; }
            Best = new double[n]; Fixed = new bool[n];
            for (int t = 0; t < T.Count; t++)
            {
                Array.Copy(T[t].Fit, 0, Best, At[t], T[t].Degree + 1);
                Array.Copy(T[t].Fixed, 0, Fixed, At[t], T[t].Degree + 1);
                MaxLl += T[t].LogLik;
            }
        }

        /// <summary>Copy of p with every tumor's slice kept in range.</summary>
        public double[] Clamp(double[] p)
        {
            double[] q = (double[])p.Clone();
            for (int t = 0; t < T.Count; t++)
            {
                double[] s = new double[T[t].Degree + 1];
                Array.Copy(p, At[t], s, 0, s.Length);
                Array.Copy(T[t].Clamp(s), 0, q, At[t], s.Length);
            }
            return q;
        }

        public double LogLik(double[] p)
        {
            double[] q = Clamp(p);
            double s = 0;
            for (int t = 0; t < T.Count; t++) s += T[t].LogLikAt(q, At[t]);
            return s;
        }

        /// <summary>Summed extra risk at scaled dose x, or the added risk of a single tumor.</summary>
        public double Risk(double[] p, double x)
        {
            double s = 0;
            for (int t = 0; t < T.Count; t++) s += T[t].ExtraRisk(p, At[t], x);
            return Extra ? s : (1 - p[0]) * s;
        }

        /// <summary>Smallest scaled dose where f reaches target (f increasing); NaN if none up to 1e6.</summary>
        public static double Solve(Func<double, double> f, double target)
        {
            double lo = 0, hi = 1;
            while (f(hi) < target) { lo = hi; hi *= 2; if (hi > 1e6) return double.NaN; }
            for (int i = 0; i < 200 && hi - lo > 1e-12 * hi; i++)
            {
                double mid = 0.5 * (lo + hi);
                if (f(mid) < target) lo = mid; else hi = mid;
            }
            return 0.5 * (lo + hi);
        }

        public double Bmd()
        {
            return Solve(x => Risk(Best, x), Bmr);
        }

        /// <summary>
        /// Profile-likelihood lower bound of the BMD. At each dose d the free betas of the fit are
        /// scaled to meet the BMR at d (a feasible start), the largest beta term is solved from the
        /// constraint, and the others are re-maximized.
        /// </summary>
        public double Bmdl(double bmd)
        {
            List<int> free = new List<int>();
            for (int t = 0; t < T.Count; t++)
                for (int j = 1; j <= T[t].Degree; j++) if (!Fixed[At[t] + j]) free.Add(At[t] + j);
            if (free.Count == 0) return bmd;
            Func<double, double> profile = d =>
            {
                Func<double, double[]> scaled = lam =>
                {
                    double[] q = (double[])Best.Clone();
                    foreach (int i in free) q[i] *= lam;
                    return q;
                };
                double lam1 = Math.Exp(Solve(u => Risk(scaled(Math.Exp(u - 40)), d), Bmr) - 40);
                double[] start = scaled(double.IsNaN(lam1) ? 1 : lam1);
                int dep = -1, tDep = 0;
                double big = -1;
                for (int t = 0; t < T.Count; t++)
                    for (int j = 1; j <= T[t].Degree; j++)
                        if (free.Contains(At[t] + j) && start[At[t] + j] * Math.Pow(d, j) > big)
                        { dep = At[t] + j; tDep = t; big = start[dep] * Math.Pow(d, j); }
                Tumor td = T[tDep];
                int at = At[tDep];
                Func<double[], double[]> constrain = p =>
                {
                    double[] q = Clamp(p);
                    double rest = 0;
                    for (int t = 0; t < T.Count; t++) if (t != tDep) rest += T[t].ExtraRisk(q, At[t], d);
                    double need = Extra ? Bmr - rest : Bmr / (1 - q[0]);
                    if (need <= 0 || need >= 1) return null;
                    q[dep] = 0;
                    double b = (-Math.Log(1 - need) - Tumor.Poly(q, at, td.Degree, d)) / Math.Pow(d, dep - at);
                    if (td.Restrict && b < 0) return null;
                    q[dep] = b;
                    return q;
                };
                bool[] fix = (bool[])Fixed.Clone();
                fix[dep] = true;
                double ll;
                Mle.Maximize(p => { double[] r = constrain(p); return r == null ? double.NegativeInfinity : LogLik(r); },
                    start, fix, out ll, null, 6000);
                return ll;
            };
            return Mle.ProfileLowerBound(profile, bmd, MaxLl, Conf);
        }
    }

    /// <summary>Reads the combined (d) file, fits the tumors and writes the .out file.</summary>
    public static class MsCombo
    {
        private const double Unset = -9999;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Runs on the (d) file named by the arguments; returns 0, or 1 with a message on stderr.</summary>
        public static int Main(string[] args)
        {
            return DFileRun.RunOnDFile(args, "MS_Combo", Run);
        }

        private static double[] Nums(string line)
        {
            string[] t = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            double[] v = new double[t.Length];
            for (int i = 0; i < t.Length; i++) v[i] = double.Parse(t[i], Inv);
            return v;
        }

        /// <summary>Parses the header and the tumor blocks, fits everything and returns the report.</summary>
        private static string Run(string[] lines, string dFile)
        {
            int ln = 3;
            int nTumors = int.Parse(lines[ln++].Trim(), Inv);
            List<Tumor> tumors = new List<Tumor>();
            double maxDose = 0;
            for (int t = 0; t < nTumors; t++)
            {
                // L5: nObs degree dax-name; L6: ITER RELF PARM BMDLC BEREST BMDC 0 0; L7: BMR risk COLEV
                string[] l5 = lines[ln++].Trim().Split(new[] { ' ' }, 3);
                Tumor tu = new Tumor();
                int nObs = int.Parse(l5[0], Inv);
                tu.Degree = int.Parse(l5[1], Inv);
                tu.Name = l5.Length > 2 && l5[2].Trim().Length > 0 ? l5[2].Trim() : "Tumor " + (t + 1);
                tu.Restrict = Nums(lines[ln++])[4] == 1;
                double[] l7 = Nums(lines[ln++]);
                tu.Bmr = l7[0]; tu.Extra = l7[1] == 0; tu.Conf = l7[2];
                double[] spec = Nums(lines[ln++]);
                bool anyInit = Nums(lines[ln++])[0] == 1;
                double[] init = Nums(lines[ln++]);
                ln++;                                                   // column names
                tu.Dose = new double[nObs]; tu.Pos = new double[nObs]; tu.Neg = new double[nObs];
                for (int i = 0; i < nObs; i++)
                {
                    double[] r = Nums(lines[ln++]);
                    tu.Dose[i] = r[0]; tu.Pos[i] = r[1]; tu.Neg[i] = r[2];
                    maxDose = Math.Max(maxDose, r[0]);
                }
                int k = tu.Degree + 1;
                tu.Fixed = new bool[k];
                tu.Start = new double[k];
                for (int j = 0; j < k; j++)
                {
                    tu.Fixed[j] = spec[j] != Unset;
                    tu.Start[j] = tu.Fixed[j] ? spec[j] : anyInit && init[j] != Unset ? init[j] : double.NaN;
                }
                tumors.Add(tu);
            }
            if (maxDose <= 0) maxDose = 1;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" ====================================================================");
            sb.AppendLine("   Multistage Model, combined tumors (multi-tumor stand-in)");
            sb.AppendLine(" ====================================================================");
            sb.AppendLine();
            sb.AppendLine(" Input Data File: " + dFile);
            sb.AppendLine(" User notes: " + lines[1].Trim());
            sb.AppendLine(" Number of tumors = " + nTumors);
            sb.AppendLine(" P[response] = background + (1-background)*[1-EXP(-beta1*dose^1-beta2*dose^2-...)]");
            sb.AppendLine();

            for (int t = 0; t < nTumors; t++)
            {
                FitTumor(tumors[t], maxDose);
                Report(sb, tumors[t], t + 1, maxDose);
            }

            TumorSet comb = new TumorSet(tumors, true);
            double bmr = comb.Bmr, conf = comb.Conf, llAll = comb.MaxLl;
            double bmd = comb.Bmd(), bmdl = double.IsNaN(bmd) ? double.NaN : comb.Bmdl(bmd);
            sb.AppendLine(" ====================================================================");
            sb.AppendLine(" Combined tumors: extra risk = sum of the tumors' fitted extra risks");
            sb.AppendLine(" ====================================================================");
            sb.AppendLine(string.Format(Inv, " Combined Log(likelihood) = {0:F4}", llAll));
            sb.AppendLine(string.Format(Inv, " Specified effect = {0}", bmr));
            sb.AppendLine(" Risk Type = Extra risk");
            sb.AppendLine(string.Format(Inv, " Confidence level = {0}", conf));
            sb.AppendLine(" Combined BMD = " + Num(bmd * maxDose));
            sb.AppendLine(" Combined BMDL = " + Num(bmdl * maxDose));
            return sb.ToString();
        }

        /// <summary>Fits one tumor (scaled doses), then its BMD and profile-likelihood BMDL.</summary>
        private static void FitTumor(Tumor tu, double maxDose)
        {
            int k = tu.Degree + 1;
            for (int i = 0; i < tu.Dose.Length; i++) tu.Dose[i] /= maxDose;
            // Specified and initialized betas are given in dose units; Beta(j) scales by maxDose^j.
            for (int j = 1; j < k; j++) tu.Start[j] *= Math.Pow(maxDose, j);
            int lowest = Array.IndexOf(tu.Dose, Min(tu.Dose)), highest = Array.IndexOf(tu.Dose, Max(tu.Dose));
            double g0 = Math.Min(Math.Max(tu.Pos[lowest] / (tu.Pos[lowest] + tu.Neg[lowest]), 0.001), 0.5);
            if (double.IsNaN(tu.Start[0])) tu.Start[0] = g0;
            double pTop = tu.Pos[highest] / (tu.Pos[highest] + tu.Neg[highest]);
            double sTop = Math.Max(-Math.Log(Math.Max(1 - pTop, 0.01) / (1 - tu.Start[0])), 0.05);
            for (int j = 1; j < k; j++) if (double.IsNaN(tu.Start[j])) tu.Start[j] = sTop / tu.Degree;

            Func<double[], double> ll = p => tu.LogLikAt(tu.Clamp(p), 0);
            double max;
            tu.Fit = tu.Clamp(Mle.Maximize(ll, tu.Start, tu.Fixed, out max));
            for (int j = 0; j < k; j++)
                if ((j == 0 || tu.Restrict) && !tu.Fixed[j] && tu.Fit[j] < 1e-9) tu.Fit[j] = 0;   // at the bound
            tu.LogLik = max;
            TumorSet one = new TumorSet(new List<Tumor> { tu }, tu.Extra);
            tu.Bmd = one.Bmd();
            tu.Bmdl = double.IsNaN(tu.Bmd) ? double.NaN : one.Bmdl(tu.Bmd);
        }

        private static double Min(double[] v) { double m = v[0]; foreach (double d in v) m = Math.Min(m, d); return m; }

        private static double Max(double[] v) { double m = v[0]; foreach (double d in v) m = Math.Max(m, d); return m; }

        private static string Num(double v)
        {
            return double.IsNaN(v) ? "could not be computed" : v.ToString("G6", Inv);
        }

        /// <summary>Appends one tumor's parameters, fit table, log-likelihood, AIC, BMD and BMDL.</summary>
        private static void Report(StringBuilder sb, Tumor tu, int n, double maxDose)
        {
            int k = tu.Degree + 1, nEst = 0;
            sb.AppendLine(" --------------------------------------------------------------------");
            sb.AppendLine(string.Format(" Tumor {0}: {1}", n, tu.Name));
            sb.AppendLine(" --------------------------------------------------------------------");
            sb.AppendLine(" Degree of polynomial = " + tu.Degree);
            sb.AppendLine(" The parameter betas are " + (tu.Restrict ? "restricted to be positive" : "not restricted"));
            sb.AppendLine();
            sb.AppendLine("                  Parameter Estimates");
            sb.AppendLine();
            sb.AppendLine("       Variable         Estimate");
            for (int j = 0; j < k; j++)
            {
                bool atBound = j == 0 ? tu.Fit[0] <= 0 : tu.Restrict && tu.Fit[j] <= 0;
                if (!tu.Fixed[j] && !atBound) nEst++;
                string label = j == 0 ? "Background" : string.Format("Beta({0})", j);
                string note = tu.Fixed[j] ? "   (specified)" : atBound ? "   (bounded)" : "";
                sb.AppendLine(string.Format(Inv, "    {0,-14} {1,14:G6}{2}", label, tu.Fit[j] / Math.Pow(maxDose, j), note));
            }
            sb.AppendLine();
            sb.AppendLine("                  Goodness of Fit");
            sb.AppendLine("       Dose     Est._Prob.    Expected    Observed     Size");
            for (int i = 0; i < tu.Dose.Length; i++)
            {
                double size = tu.Pos[i] + tu.Neg[i];
                double prob = tu.Fit[0] + (1 - tu.Fit[0]) * tu.ExtraRisk(tu.Fit, 0, tu.Dose[i]);
                sb.AppendLine(string.Format(Inv, " {0,10:G6} {1,12:F4} {2,11:F3} {3,11:G6} {4,8:G6}",
                    tu.Dose[i] * maxDose, prob, prob * size, tu.Pos[i], size));
            }
            sb.AppendLine();
            sb.AppendLine(string.Format(Inv, " Log(likelihood) = {0:F4}", tu.LogLik));
            sb.AppendLine(string.Format(Inv, " # Param's = {0}", nEst));
            sb.AppendLine(string.Format(Inv, " AIC = {0:F4}", -2 * tu.LogLik + 2 * nEst));
            sb.AppendLine(string.Format(Inv, " Specified effect = {0}", tu.Bmr));
            sb.AppendLine(" Risk Type = " + (tu.Extra ? "Extra risk" : "Added risk"));
            sb.AppendLine(string.Format(Inv, " Confidence level = {0}", tu.Conf));
            sb.AppendLine(" BMD = " + Num(tu.Bmd * maxDose));
            sb.AppendLine(" BMDL = " + Num(tu.Bmdl * maxDose));
            sb.AppendLine();
        }
    }
}
