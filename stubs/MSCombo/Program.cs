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

        /// <summary>Keeps the background in [0, 1) and, when restricted, the betas non-negative.</summary>
        public double[] Clamp(double[] p)
        {
            double[] q = (double[])p.Clone();
            q[0] = Math.Min(Math.Max(q[0], 0), 0.999999);
            for (int j = 1; j < q.Length; j++)
                if (Restrict && q[j] < 0) q[j] = 0;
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

        /// <summary>The value Poly must reach for the BMR at background g; NaN if none can.</summary>
        public double PolyTarget(double g)
        {
            double er = Extra ? Bmr : Bmr / (1 - g);
            return er > 0 && er < 1 ? -Math.Log(1 - er) : double.NaN;
        }

        /// <summary>Index of the first beta that is estimated (0 if all are specified).</summary>
        public int FirstFreeBeta()
        {
            for (int j = 1; j <= Degree; j++) if (!Fixed[j]) return j;
            return 0;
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
            try
            {
                string dFile = string.Join(" ", args).Trim().Trim('"');
                if (!File.Exists(dFile) && File.Exists(dFile.Replace('\\', '/'))) dFile = dFile.Replace('\\', '/');
                if (!File.Exists(dFile)) throw new FileNotFoundException("Input file not found: " + dFile);
                string outFile = dFile.EndsWith(".(d)") ? dFile.Substring(0, dFile.Length - 4) + ".out"
                    : Path.ChangeExtension(dFile, ".out");
                File.WriteAllText(outFile, Run(File.ReadAllLines(dFile), dFile));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("MS_Combo: " + ex.Message);
                return 1;
            }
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

            int nPar = 0;
            List<int> offsets = new List<int>();
            for (int t = 0; t < nTumors; t++)
            {
                Tumor tu = tumors[t];
                FitTumor(tu, maxDose);
                offsets.Add(nPar);
                nPar += tu.Degree + 1;
                Report(sb, tu, t + 1, maxDose);
            }

            // Combined fit: the tumors are independent, so the joint maximum is the tumors' maxima.
            double[] all = new double[nPar];
            bool[] allFixed = new bool[nPar];
            double llAll = 0;
            for (int t = 0; t < nTumors; t++)
            {
                Array.Copy(tumors[t].Fit, 0, all, offsets[t], tumors[t].Degree + 1);
                Array.Copy(tumors[t].Fixed, 0, allFixed, offsets[t], tumors[t].Degree + 1);
                llAll += tumors[t].LogLik;
            }
            Func<double[], double> llComb = p =>
            {
                double s = 0;
                for (int t = 0; t < nTumors; t++) s += tumors[t].LogLikAt(Clamp(tumors[t], p, offsets[t]), offsets[t]);
                return s;
            };
            Func<double[], double, double> erComb = (p, x) =>
            {
                double s = 0;
                for (int t = 0; t < nTumors; t++) s += tumors[t].ExtraRisk(p, offsets[t], x);
                return s;
            };
            double bmr = tumors[0].Bmr, conf = tumors[0].Conf;
            double bmd = Solve(x => erComb(all, x), bmr), bmdl = double.NaN;
            if (!double.IsNaN(bmd))
            {
                // The profile solves one free beta of the tumor with the largest extra risk at the BMD.
                int tStar = -1, dep = 0;
                for (int t = 0; t < nTumors; t++)
                    if (tumors[t].FirstFreeBeta() > 0 &&
                        (tStar < 0 || tumors[t].ExtraRisk(all, offsets[t], bmd) > tumors[tStar].ExtraRisk(all, offsets[tStar], bmd)))
                        tStar = t;
                if (tStar < 0) bmdl = bmd;
                else
                {
                    Tumor ts = tumors[tStar];
                    int at = offsets[tStar];
                    dep = at + ts.FirstFreeBeta();
                    bmdl = Mle.BmdLower(llComb, all, allFixed, llAll, dep, (p, x) =>
                    {
                        double[] q = (double[])p.Clone();
                        for (int t = 0; t < nTumors; t++) Array.Copy(Clamp(tumors[t], p, offsets[t]), offsets[t], q, offsets[t], tumors[t].Degree + 1);
                        double rest = 0;
                        for (int t = 0; t < nTumors; t++) if (t != tStar) rest += tumors[t].ExtraRisk(q, offsets[t], x);
                        double need = bmr - rest;
                        if (need <= 0 || need >= 1) return null;
                        q[dep] = 0;
                        double b = (-Math.Log(1 - need) - Tumor.Poly(q, at, ts.Degree, x)) / Math.Pow(x, dep - at);
                        if (ts.Restrict && b < 0) return null;
                        q[dep] = b;
                        return q;
                    }, bmd, conf);
                }
            }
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

        /// <summary>Clamped copy of p with tumor tu's slice (at index at) kept in range.</summary>
        private static double[] Clamp(Tumor tu, double[] p, int at)
        {
            double[] q = (double[])p.Clone();
            double[] s = new double[tu.Degree + 1];
            Array.Copy(p, at, s, 0, s.Length);
            Array.Copy(tu.Clamp(s), 0, q, at, s.Length);
            return q;
        }

        /// <summary>Smallest scaled dose where f reaches target (f increasing); NaN if none up to 1e6.</summary>
        private static double Solve(Func<double, double> f, double target)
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
            tu.LogLik = max;
            double g = tu.Fit[0];
            tu.Bmd = Solve(x => (tu.Extra ? 1 : 1 - g) * tu.ExtraRisk(tu.Fit, 0, x), tu.Bmr);
            tu.Bmdl = double.NaN;
            int dep = tu.FirstFreeBeta();
            if (double.IsNaN(tu.Bmd)) return;
            if (dep == 0) { tu.Bmdl = tu.Bmd; return; }
            tu.Bmdl = Mle.BmdLower(ll, tu.Fit, tu.Fixed, max, dep, (p, x) =>
            {
                double[] q = tu.Clamp(p);
                double target = tu.PolyTarget(q[0]);
                if (double.IsNaN(target)) return null;
                q[dep] = 0;
                double b = (target - Tumor.Poly(q, 0, tu.Degree, x)) / Math.Pow(x, dep);
                if (tu.Restrict && b < 0) return null;
                q[dep] = b;
                return q;
            }, tu.Bmd, tu.Conf);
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
