// Stand-in for the outside model executables named in SysData\Models.xml (one program serves
// every model): `bmdsmodel <(d) file>` reads the (d) file the model classes write, fits the model
// named on its first line by maximum likelihood, and writes <base>.out and, for the plotter,
// <base>.002 (Exponential: M<i><base>.002 per sub-model, and unless grouped M<i><base>.out).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace BMDS20.Stubs
{
    /// <summary>Entry point of the model-engine stand-in.</summary>
    public static class Program
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Runs one model; a short message on stderr and exit code 1 on bad input.</summary>
        public static int Main(string[] args)
        {
            Thread.CurrentThread.CurrentCulture = Inv;
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: bmdsmodel <(d) file>");
                return 2;
            }
            // The caller passes the path unquoted, so a path with spaces arrives in pieces.
            string dPath = string.Join(" ", args);
            try
            {
                Run(dPath);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("bmdsmodel: {0}", e.Message);
                return 1;
            }
        }

        /// <summary>Input lines of the (d) file with a cursor.</summary>
        class DFile
        {
            public string[] Lines;
            public int Pos;
            public string Path;

            /// <summary>Next line split on blanks (empty array for an empty line).</summary>
            public string[] Line()
            {
                if (Pos >= Lines.Length) throw new InvalidDataException("input file " + Path + " ends early");
                return Lines[Pos++].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            }

            /// <summary>Next line as numbers.</summary>
            public double[] Numbers() { return Line().Select(Num).ToArray(); }

            /// <summary>Next n numbers, across lines and skipping empty ones.</summary>
            public double[] Take(int n)
            {
                List<double> v = new List<double>();
                while (v.Count < n) v.AddRange(Numbers());
                return v.ToArray();
            }
        }

        /// <summary>Parses a number as written by the program (invariant, else current culture).</summary>
        static double Num(string s)
        {
            double v;
            if (double.TryParse(s, NumberStyles.Float, Inv, out v)) return v;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out v)) return v;
            throw new InvalidDataException("'" + s + "' is not a number");
        }

        static string F(double v) { return double.IsNaN(v) ? "NA" : v.ToString("G6", Inv); }

        /// <summary>Reads the (d) file, fits its model and writes the outputs.</summary>
        static void Run(string dPath)
        {
            if (!File.Exists(dPath)) throw new FileNotFoundException("input file " + dPath + " not found");
            DFile df = new DFile { Lines = File.ReadAllLines(dPath), Path = dPath };
            if (df.Lines.Length < 8) throw new InvalidDataException("input file " + dPath + " is too short");
            string model = df.Lines[0].Trim(), dataFile = df.Lines[2].Trim();
            string dBase = dPath.EndsWith(".(d)") ? dPath.Substring(0, dPath.Length - 4)
                : Path.Combine(Path.GetDirectoryName(dPath), Path.GetFileNameWithoutExtension(dPath));
            // Line 4 has the .out path with spaces made '_'; the (d) name restores them when it matches.
            string outPath = df.Lines[3].Trim().Replace('\\', '/');
            if ((dBase + ".out").Replace(' ', '_') == outPath) outPath = dBase + ".out";
            if (string.IsNullOrEmpty(outPath)) outPath = dBase + ".out";
            df.Pos = 4;
            string[] continuous = { "Linear", "Polynomial", "Power", "Hill", "Exponential" };
            string[] nested = { "NLogistic", "NCTR", "Rai_and_Van_Ryzin" };
            if (model.StartsWith("Exponential"))
                RunExponential(df, model, dataFile, dPath, dBase, outPath);
            else if (continuous.Contains(model))
                RunContinuous(df, model, dataFile, dPath, dBase, outPath);
            else if (nested.Contains(model))
                RunNested(df, model, dataFile, dPath, dBase, outPath);
            else if (model == "MS_Combo")
                throw new InvalidDataException("MS_Combo input is not a single-model run");
            else
                RunDichotomous(df, model, dataFile, dPath, dBase, outPath);
        }

        static void RunDichotomous(DFile df, string model, string dataFile, string dPath, string dBase, string outPath)
        {
            double[] l5 = df.Numbers();
            int nObs = (int)l5[0];
            double[] opt = df.Numbers();
            double[] bmrLine = df.Numbers();
            double[] spec = df.Numbers();
            bool hasInit = df.Numbers()[0] == 1;
            double[] init = df.Numbers();
            df.Line();
            DichoData dat = new DichoData { Dose = new double[nObs], Pos = new double[nObs], N = new double[nObs] };
            for (int i = 0; i < nObs; i++)
            {
                double[] r = df.Numbers();
                if (r.Length < 3) throw new InvalidDataException("data row " + (i + 1) + " needs dose, positive and negative counts");
                dat.Dose[i] = r[0];
                dat.Pos[i] = r[1];
                dat.N[i] = r[1] + r[2];
                if (r[1] < 0 || r[2] < 0 || dat.N[i] <= 0 || r[0] < 0)
                    throw new InvalidDataException("data row " + (i + 1) + " has a negative dose or count");
            }
            CheckDoses(dat.Dose);
            bool extra = bmrLine[1] == 0;
            Fit f = Models.Dichotomous(model, dat, opt, spec, hasInit ? init : null, extra, bmrLine[0]);
            f.Confidence = Conf(bmrLine, 2);
            f.Run();
            StringBuilder sb = Header(model, dataFile, dPath);
            WriteFit(sb, f);
            sb.AppendLine("Goodness of Fit");
            sb.AppendLine();
            sb.AppendLine("Dose  Observed  Expected  Size  Scaled Residual");
            double chi = 0;
            List<string> points = new List<string>();
            for (int i = 0; i < nObs; i++)
            {
                double p = f.Curve(f.Est, dat.Dose[i]), ex = dat.N[i] * p;
                double res = (dat.Pos[i] - ex) / Math.Sqrt(Math.Max(ex * (1 - p), 1e-12));
                chi += res * res;
                sb.AppendFormat("{0}  {1}  {2}  {3}  {4}", F(dat.Dose[i]), F(dat.Pos[i]), F(ex), F(dat.N[i]), F(res)).AppendLine();
                points.Add(Wilson(dat.Dose[i], dat.Pos[i], dat.N[i]));
            }
            WriteTail(sb, f, chi, nObs - f.NFree, "Risk Type = " + (extra ? "Extra" : "Added"), bmrLine[0]);
            File.WriteAllText(outPath, sb.ToString());
            Write002(dBase + ".002", f, "Fraction Affected", points);
        }

        static void RunContinuous(DFile df, string model, string dataFile, string dPath, string dBase, string outPath)
        {
            if (model == "Linear" || model == "Polynomial") df.Line();
            double[] l6 = df.Numbers();
            double[] opt = df.Numbers();
            double[] bmrLine = BmrLine(df.Numbers());
            double[] spec = df.Numbers();
            bool hasInit = df.Numbers()[0] == 1;
            double[] init = df.Numbers();
            ContData unused;
            ContData dat = ReadContinuous(df, l6[0] == 1, (int)l6[1], false, out unused);
            int dir = Direction((int)l6[2], dat);
            Fit f = Models.Continuous(model, 0, dat, spec, hasInit ? init : null, bmrLine[2] == 1, (int)opt[4],
                dir, (int)bmrLine[0], bmrLine[1], false);
            f.Confidence = Conf(bmrLine, 3);
            f.Run();
            StringBuilder sb = Header(model, dataFile, dPath);
            WriteContinuous(sb, f, dat, dat, bmrLine, dir, false);
            File.WriteAllText(outPath, sb.ToString());
            Write002(dBase + ".002", f, "Mean Response", ContPoints(dat));
        }

        static void RunExponential(DFile df, string model, string dataFile, string dPath, string dBase, string outPath)
        {
            string[] l6 = df.Line();
            if (l6.Length < 5) throw new InvalidDataException("Exponential model line needs the sub-model selection");
            string flags = l6[3];
            bool grouped = l6[4].EndsWith("g");
            bool logNormal = l6.Length > 5 && l6[5] == "1";
            df.Numbers();
            double[] bmrLine = BmrLine(df.Numbers());
            double[][] spec = new double[4][], init = new double[4][];
            bool[] hasInit = new bool[4];
            for (int i = 0; i < 4; i++)
            {
                spec[i] = df.Numbers();
                hasInit[i] = df.Numbers()[0] == 1;
                init[i] = df.Numbers();
            }
            ContData logDat;
            ContData shown = ReadContinuous(df, l6[0] == "1", (int)Num(l6[1]), logNormal, out logDat);
            ContData dat = logNormal ? logDat : shown;
            int dir = Direction((int)Num(l6[2]) == -1 ? -1 : 0, shown);
            string dir002 = Path.GetDirectoryName(dBase), name = Path.GetFileName(dBase);
            StringBuilder all = Header(model, dataFile, dPath);
            List<Fit> fits = new List<Fit>();
            for (int m = 2; m <= 5; m++)
            {
                if (flags.Length < m - 1 || flags[m - 2] != '1') continue;
                Fit f = Models.Continuous(model, m, dat, spec[m - 2], hasInit[m - 2] ? init[m - 2] : null,
                    bmrLine[2] == 1, 1, dir, (int)bmrLine[0], bmrLine[1], logNormal);
                f.Confidence = Conf(bmrLine, 3);
                f.Run();
                fits.Add(f);
                all.AppendLine("Exponential Model " + m).AppendLine();
                WriteContinuous(all, f, shown, dat, bmrLine, dir, logNormal);
                if (!grouped)
                {
                    StringBuilder one = Header(model + " " + m, dataFile, dPath);
                    WriteContinuous(one, f, shown, dat, bmrLine, dir, logNormal);
                    WriteLikelihoods(one, new List<Fit> { f });
                    File.WriteAllText(Path.Combine(dir002, "M" + m + name + ".out"), one.ToString());
                }
                Write002(Path.Combine(dir002, "M" + m + name + ".002"), f, "Mean Response", ContPoints(shown));
            }
            if (fits.Count == 0) throw new InvalidDataException("no Exponential sub-model (M2-M5) selected");
            WriteLikelihoods(all, fits);
            File.WriteAllText(outPath, all.ToString());
        }

        static void RunNested(DFile df, string model, string dataFile, string dPath, string dBase, string outPath)
        {
            double[] l5 = df.Numbers();
            int nObs = (int)l5[0], nParams = (int)l5[1] + 5;
            double[] opt = df.Numbers();
            double[] bmrLine = df.Numbers();
            double[] spec = df.Take(nParams);
            bool hasInit = df.Take(1)[0] == 1;
            double[] init = df.Take(nParams);
            while (df.Line().Length == 0) { }
            NestData dat = new NestData { Dose = new double[nObs], X = new double[nObs], N = new double[nObs], Cov = new double[nObs] };
            for (int i = 0; i < nObs; i++)
            {
                double[] r = df.Numbers();
                if (r.Length < 4) throw new InvalidDataException("litter row " + (i + 1) + " needs dose, incidence, negatives and covariate");
                dat.Dose[i] = r[0];
                dat.X[i] = r[1];
                dat.N[i] = r[1] + r[2];
                dat.Cov[i] = r[3];
                if (r[1] < 0 || r[2] < 0 || dat.N[i] <= 0 || r[0] < 0)
                    throw new InvalidDataException("litter row " + (i + 1) + " has a negative dose or count");
            }
            CheckDoses(dat.Dose);
            dat.GroupDose = dat.Dose.Distinct().OrderBy(d => d).ToArray();
            dat.Group = dat.Dose.Select(d => Array.IndexOf(dat.GroupDose, d)).ToArray();
            // Options line: ITER RELF PARM BMDLC PWREST BMDC FLTS; FLTS 0 = overall mean covariate,
            // else the control group's mean.
            double ctl = dat.GroupDose[0];
            double rStar = opt.Length > 6 && opt[6] != 0
                ? Enumerable.Range(0, nObs).Where(i => dat.Dose[i] == ctl).Average(i => dat.Cov[i])
                : dat.Cov.Average();
            bool extra = bmrLine[1] == 0;
            Fit f = Models.Nested(model, dat, nParams, opt, spec, hasInit ? init : null, extra, bmrLine[0], rStar);
            f.Confidence = Conf(bmrLine, 2);
            f.Run();
            StringBuilder sb = Header(model, dataFile, dPath);
            WriteFit(sb, f);
            sb.AppendFormat("Litter-specific covariate used for the BMD = {0}", F(rStar)).AppendLine().AppendLine();
            sb.AppendLine("Goodness of Fit");
            sb.AppendLine();
            sb.AppendLine("Dose  Observed  Expected  Size  Scaled Residual");
            double chi = 0;
            List<string> points = new List<string>();
            for (int g = 0; g < dat.GroupDose.Length; g++)
            {
                double obs = 0, ex = 0, n = 0, v = 0;
                for (int i = 0; i < nObs; i++)
                {
                    if (dat.Group[i] != g) continue;
                    double q = f.RowProb(f.Est, i);
                    double phi = nParams > 5 ? f.Est[5 + Math.Min(g, nParams - 6)] : 0;
                    obs += dat.X[i]; n += dat.N[i]; ex += dat.N[i] * q;
                    v += dat.N[i] * q * (1 - q) * (1 + (dat.N[i] - 1) * phi);
                }
                double res = (obs - ex) / Math.Sqrt(Math.Max(v, 1e-12));
                chi += res * res;
                sb.AppendFormat("{0}  {1}  {2}  {3}  {4}", F(dat.GroupDose[g]), F(obs), F(ex), F(n), F(res)).AppendLine();
                points.Add(Wilson(dat.GroupDose[g], obs, n));
            }
            WriteTail(sb, f, chi, dat.GroupDose.Length - FreeAmong(f, 0, 5), "Risk Type = " + (extra ? "Extra" : "Added"), bmrLine[0]);
            File.WriteAllText(outPath, sb.ToString());
            Write002(dBase + ".002", f, "Fraction Affected", points);
        }

        /// <summary>
        /// Reads continuous rows, summary (dose n mean sd) or individual (dose response), into
        /// group summaries; with logNormal also returns the summaries on the log scale in logDat.
        /// </summary>
        static ContData ReadContinuous(DFile df, bool summary, int nObs, bool logNormal, out ContData logDat)
        {
            df.Line();
            List<double[]> rows = new List<double[]>();
            for (int i = 0; i < nObs; i++)
            {
                double[] r = df.Numbers();
                if (r.Length < (summary ? 4 : 2)) throw new InvalidDataException("data row " + (i + 1) + " is incomplete");
                if (r[0] < 0) throw new InvalidDataException("data row " + (i + 1) + " has a negative dose");
                rows.Add(r);
            }
            if (logNormal && rows.Any(r => r[summary ? 2 : 1] <= 0))
                throw new InvalidDataException("log-normal responses must be positive");
            ContData dat = Summarize(rows, summary, false);
            logDat = logNormal ? Summarize(rows, summary, true) : null;
            CheckDoses(dat.Dose);
            if (dat.N.Any(n => n < 1)) throw new InvalidDataException("a group size is below 1");
            return dat;
        }

        /// <summary>Group summaries of the rows, optionally of the log responses.</summary>
        static ContData Summarize(List<double[]> rows, bool summary, bool log)
        {
            ContData dat;
            if (summary)
            {
                dat = new ContData
                {
                    Dose = rows.Select(r => r[0]).ToArray(), N = rows.Select(r => r[1]).ToArray(),
                    Mean = rows.Select(r => r[2]).ToArray(), Sd = rows.Select(r => r[3]).ToArray()
                };
                if (log)
                    for (int i = 0; i < dat.Dose.Length; i++)
                    {
                        double v = Math.Log(1 + dat.Sd[i] * dat.Sd[i] / (dat.Mean[i] * dat.Mean[i]));
                        dat.Mean[i] = Math.Log(dat.Mean[i]) - v / 2;
                        dat.Sd[i] = Math.Sqrt(v);
                    }
                return dat;
            }
            var groups = rows.GroupBy(r => r[0]).OrderBy(g => g.Key).ToList();
            dat = new ContData { Dose = groups.Select(g => g.Key).ToArray(), N = new double[groups.Count],
                Mean = new double[groups.Count], Sd = new double[groups.Count] };
            for (int g = 0; g < groups.Count; g++)
            {
                double[] y = groups[g].Select(r => log ? Math.Log(r[1]) : r[1]).ToArray();
                double m = y.Average();
                dat.N[g] = y.Length;
                dat.Mean[g] = m;
                dat.Sd[g] = y.Length > 1 ? Math.Sqrt(y.Sum(v => (v - m) * (v - m)) / (y.Length - 1)) : 0;
            }
            return dat;
        }

        /// <summary>Adverse direction: the flag (1 up, -1 down), else the data's trend.</summary>
        static int Direction(int flag, ContData dat)
        {
            if (flag == 1 || flag == -1) return flag;
            int c = Array.IndexOf(dat.Dose, dat.Dose.Min()), h = Array.IndexOf(dat.Dose, dat.Dose.Max());
            return dat.Mean[h] >= dat.Mean[c] ? 1 : -1;
        }

        /// <summary>BMR line; a missing BMR type (blank first field) counts as Std. Dev.</summary>
        static double[] BmrLine(double[] v)
        {
            return v.Length == 3 ? new[] { 1.0 }.Concat(v).ToArray() : v;
        }

        /// <summary>Confidence level from the BMR line (COLEV), 0.95 when absent or out of (0, 1).</summary>
        static double Conf(double[] line, int i)
        {
            return line.Length > i && line[i] > 0 && line[i] < 1 ? line[i] : 0.95;
        }

        static void CheckDoses(double[] dose)
        {
            if (dose.Length == 0) throw new InvalidDataException("no data rows");
            if (dose.Distinct().Count() < 2 || dose.Max() <= 0)
                throw new InvalidDataException("the data need at least two different doses");
        }

        static StringBuilder Header(string model, string dataFile, string dPath)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("  Dose-response fit by maximum likelihood");
            sb.AppendLine();
            sb.AppendLine("Model = " + model);
            sb.AppendLine("Data File = " + dataFile);
            sb.AppendLine("Input File = " + dPath);
            sb.AppendLine("Run Date = " + DateTime.Now.ToString("yyyy-MM-dd HH.mm", Inv));
            sb.AppendLine();
            return sb;
        }

        static void WriteFit(StringBuilder sb, Fit f)
        {
            sb.AppendLine("Parameter Estimates");
            sb.AppendLine();
            sb.AppendLine("Variable      Estimate");
            for (int i = 0; i < f.Names.Length; i++)
                if (f.Shown[i])
                    sb.AppendFormat("{0}  {1}", f.Names[i].PadRight(12), F(f.Est[i])).AppendLine();
            string fixedNames = string.Join(" ", Enumerable.Range(0, f.Names.Length).Where(i => f.Shown[i] && f.Fixed[i]).Select(i => f.Names[i]));
            sb.AppendLine();
            if (fixedNames.Length > 0) sb.AppendLine("Specified (held fixed): " + fixedNames);
            sb.AppendLine();
            sb.AppendFormat("Log-likelihood = {0}", F(f.LL)).AppendLine();
            sb.AppendFormat("AIC = {0}", F(f.Aic)).AppendLine();
            sb.AppendLine();
        }

        /// <summary>Free parameters with index in [from, to): those of the mean or probability (the
        /// goodness-of-fit degrees of freedom leave out variance and correlation parameters).</summary>
        static int FreeAmong(Fit f, int from, int to)
        {
            return Enumerable.Range(from, to - from).Count(i => !f.Fixed[i]);
        }

        static void WriteTail(StringBuilder sb, Fit f, double chi, int df, string riskLine, double bmr)
        {
            sb.AppendLine();
            sb.AppendFormat("Chi-square = {0}", F(chi)).AppendLine();
            sb.AppendFormat("Degrees of freedom = {0}", df).AppendLine();
            sb.AppendFormat("Chi-square p-value = {0}", df > 0 ? F(Mle.ChiSquarePValue(chi, df)) : "NA").AppendLine();
            sb.AppendLine();
            sb.AppendLine("Benchmark Dose Computation");
            sb.AppendLine(riskLine);
            sb.AppendFormat("BMR = {0}", F(bmr)).AppendLine();
            sb.AppendFormat("Confidence level = {0}", F(f.Confidence)).AppendLine();
            if (double.IsNaN(f.Bmd))
                sb.AppendLine("BMD not computed, " + f.BmdNote);
            else
            {
                sb.AppendFormat("BMD = {0}", F(f.Bmd)).AppendLine();
                if (double.IsNaN(f.Bmdl)) sb.AppendLine("BMDL not computed, " + f.BmdNote);
                else sb.AppendFormat("BMDL = {0}", F(f.Bmdl)).AppendLine();
            }
            sb.AppendLine();
        }

        /// <summary>
        /// Parameters, goodness of fit (observed = shown data; residuals from the fitted data,
        /// which is on the log scale for a log-normal fit) and the BMD section.
        /// </summary>
        static void WriteContinuous(StringBuilder sb, Fit f, ContData shown, ContData fitted, double[] bmrLine, int dir, bool logNormal)
        {
            WriteFit(sb, f);
            sb.AppendLine("Goodness of Fit");
            sb.AppendLine();
            sb.AppendLine("Dose  N  Obs Mean  Est Mean  Obs Std Dev  Scaled Residual");
            double chi = 0;
            for (int i = 0; i < shown.Dose.Length; i++)
            {
                double mu = f.Curve(f.Est, shown.Dose[i]), m = logNormal ? Math.Log(mu) : mu;
                double res = (fitted.Mean[i] - m) / Math.Sqrt(f.Variance(f.Est, m) / fitted.N[i]);
                chi += res * res;
                sb.AppendFormat("{0}  {1}  {2}  {3}  {4}  {5}", F(shown.Dose[i]), F(shown.N[i]), F(shown.Mean[i]), F(mu),
                    F(shown.Sd[i]), F(res)).AppendLine();
            }
            string[] types = { "Abs. Dev.", "Std. Dev.", "Rel. Dev.", "Point", "Extra" };
            int t = (int)bmrLine[0];
            WriteTail(sb, f, chi, shown.Dose.Length - FreeAmong(f, 2, f.Est.Length), "BMR Type = " + (t >= 0 && t < 5 ? types[t] : "Std. Dev.")
                + (dir > 0 ? " (increasing)" : " (decreasing)"), bmrLine[1]);
        }

        /// <summary>The table CoutParser reads into the Exponential AICs (one row per sub-model).</summary>
        static void WriteLikelihoods(StringBuilder sb, List<Fit> fits)
        {
            sb.AppendLine("   Likelihoods of Interest");
            sb.AppendLine();
            sb.AppendLine("     Model      Log(likelihood)   # Param's      AIC");
            foreach (Fit f in fits)
                sb.AppendFormat("       {0}      {1}      {2}      {3}", f.Title.Substring(f.Title.Length - 1), F(f.LL),
                    f.NFree, F(f.Aic)).AppendLine();
            sb.AppendLine();
        }

        /// <summary>Observed proportion with its 95% Wilson interval, as a .002 point row.</summary>
        static string Wilson(double dose, double x, double n)
        {
            double z = 1.959964, p = x / n, den = 1 + z * z / n;
            double mid = (p + z * z / (2 * n)) / den, half = z * Math.Sqrt(p * (1 - p) / n + z * z / (4 * n * n)) / den;
            return string.Format(Inv, "{0} {1} {2} {3}", F(dose), F(p), F(mid - half), F(mid + half));
        }

        /// <summary>Group means with 95% intervals, as .002 point rows.</summary>
        static List<string> ContPoints(ContData dat)
        {
            List<string> pts = new List<string>();
            for (int i = 0; i < dat.Dose.Length; i++)
            {
                double half = 1.959964 * dat.Sd[i] / Math.Sqrt(dat.N[i]);
                pts.Add(string.Format(Inv, "{0} {1} {2} {3}", F(dat.Dose[i]), F(dat.Mean[i]), F(dat.Mean[i] - half), F(dat.Mean[i] + half)));
            }
            return pts;
        }

        /// <summary>
        /// Writes the plotter's input: title, labels, BMD/BMDL and the response at the BMD, the
        /// observed points (dose, response, lower, upper) and the fitted curve (dose, response).
        /// </summary>
        static void Write002(string path, Fit f, string yLabel, List<string> points)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Title " + f.Title + " Model, with BMR and " + F(f.Confidence) + " confidence level for the BMDL");
            sb.AppendLine("XLabel Dose");
            sb.AppendLine("YLabel " + yLabel);
            sb.AppendLine("Model " + f.Title);
            sb.AppendLine("BMD " + F(f.Bmd));
            sb.AppendLine("BMDL " + F(f.Bmdl));
            sb.AppendLine("Level " + (double.IsNaN(f.Bmd) ? "NA" : F(f.Curve(f.Est, f.Bmd))));
            sb.AppendLine("Points");
            foreach (string p in points) sb.AppendLine(p);
            sb.AppendLine("Curve");
            double top = f.MaxDose;
            if (!double.IsNaN(f.Bmd) && f.Bmd > top) top = f.Bmd;
            for (int i = 0; i <= 100; i++)
            {
                double d = top * i / 100.0;
                sb.AppendLine(F(d) + " " + F(f.Curve(f.Est, d)));
            }
            sb.AppendLine("End");
            File.WriteAllText(path, sb.ToString());
        }
    }
}
