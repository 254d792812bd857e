// Stand-in for the outside model executables: the dose-response formulas and likelihoods of the
// dichotomous, continuous (Exponential M2-M5 included) and nested models of the catalogue.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BMDS20.Stubs
{
    /// <summary>Dichotomous data: dose, number affected and group size per row.</summary>
    public class DichoData
    {
        public double[] Dose, Pos, N;
    }

    /// <summary>Continuous data summarized by dose group (individual rows are summarized too).</summary>
    public class ContData
    {
        public double[] Dose, N, Mean, Sd;
    }

    /// <summary>Nested data: one row per litter, with the dose groups it falls in.</summary>
    public class NestData
    {
        public double[] Dose, X, N, Cov;
        public int[] Group;
        public double[] GroupDose;
    }

    /// <summary>Builds the fits for every model name of the catalogue.</summary>
    public static class Models
    {
        static double Clamp(double v, double lo, double hi) { return Math.Max(lo, Math.Min(hi, v)); }
        static double Logit(double p) { return Math.Log(p / (1 - p)); }
        static double Expit(double x) { return 1 / (1 + Math.Exp(-x)); }
        static double LogDose(double d) { return d > 0 ? Math.Log(d) : double.NegativeInfinity; }

        /// <summary>
        /// A dichotomous model. opt is the options line of the (d) file; spec/init the
        /// parameter lines in the file's order; extra selects extra (else added) risk.
        /// </summary>
        public static Fit Dichotomous(string name, DichoData dat, double[] opt, double[] spec, double[] init,
            bool extra, double bmr)
        {
            string baseName = name.Replace("-BgDose", "").Replace("-BgResponse", "").Replace("-Cancer", "");
            double D = dat.Dose.Max();
            int c = Array.IndexOf(dat.Dose, dat.Dose.Min());
            double p0 = Clamp(dat.Pos[c] / dat.N[c], 0.01, 0.5);
            double pMax = Clamp(Enumerable.Range(0, dat.Dose.Length).Max(i => dat.Pos[i] / dat.N[i]), p0 + 0.05, 0.97);
            double e = Clamp((pMax - p0) / (1 - p0), 0.05, 0.95);
            Fit f = new Fit { Title = name, MaxDose = D };
            Func<double[], double, double> P;
            bool logModel = baseName == "LogLogistic" || baseName == "LogProbit" || (baseName == "Logistic" || baseName == "Probit") && opt[4] == 1;
            if (baseName == "Gamma" || baseName == "Weibull" || baseName == "Quantal-Linear")
            {
                double lower = opt[4] > 0 ? opt[4] : 1e-6;
                f.Names = new[] { "Background", "Slope", "Power" };
                f.Start = new[] { p0, -Math.Log(1 - e) / D, Math.Max(1, lower) };
                if (baseName == "Gamma")
                    P = (p, d) => p[0] + (1 - p[0]) * Mle.GammaP(p[2], p[1] * d);
                else
                    P = (p, d) => p[0] + (1 - p[0]) * (1 - Math.Exp(-p[1] * Math.Pow(d, p[2])));
                f.Valid = p => p[0] >= 0 && p[0] < 1 && p[1] > 0 && p[2] >= lower && p[2] < 50;
                f.Dependents = new[] { 1 };
            }
            else if (baseName == "Multistage")
            {
                int deg = spec.Length - 1;
                bool restrict = opt[4] == 1;
                f.Names = new string[deg + 1];
                f.Start = new double[deg + 1];
                f.Names[0] = "Background";
                f.Start[0] = p0;
                for (int k = 1; k <= deg; k++)
                {
                    f.Names[k] = "Beta(" + k + ")";
                    f.Start[k] = (k == 1 ? 1 : 0.1) * -Math.Log(1 - e) / Math.Pow(D, k);
                }
                P = (p, d) =>
                {
                    double s = 0;
                    for (int k = 1; k < p.Length; k++) s += p[k] * Math.Pow(d, k);
                    return p[0] + (1 - p[0]) * (1 - Math.Exp(-s));
                };
                f.Valid = p => p[0] >= 0 && p[0] < 1 && (!restrict || p.Skip(1).All(b => b >= 0));
                f.Dependents = Enumerable.Range(1, deg).ToArray();
            }
            else if (baseName == "Dichotomous-Hill")
            {
                bool restrict = opt[4] == 1;
                double v = Clamp(pMax * 1.05, 0.1, 0.999);
                f.Names = new[] { "v", "g", "Intercept", "Slope" };
                f.Start = new[] { v, Clamp(p0 / v, 0.01, 0.9), Logit(e) - 1.2 * Math.Log(D / 2), 1.2 };
                P = (p, d) => p[0] * p[1] + (p[0] - p[0] * p[1]) * Expit(p[2] + p[3] * LogDose(d));
                f.Valid = p => p[0] > 0 && p[0] <= 1 && p[1] >= 0 && p[1] < 1 && p[3] >= (restrict ? 1 : 1e-6);
                f.Dependents = new[] { 2 };
            }
            else if (baseName == "Logistic" || baseName == "Probit" || baseName == "LogLogistic" || baseName == "LogProbit")
            {
                bool probit = baseName.Contains("Probit");
                bool restrict = opt[5] == 1;
                Func<double, double> F = x => probit ? Mle.NormalCdf(x) : Expit(x);
                Func<double, double> Finv = q => probit ? Mle.NormalQuantile(q) : Logit(q);
                f.Names = new[] { "Background", "Slope", "Intercept" };
                if (logModel)
                {
                    f.Start = new[] { p0, 1.2, Finv(e) - 1.2 * Math.Log(D) };
                    P = (p, d) => p[0] + (1 - p[0]) * F(p[2] + p[1] * LogDose(d));
                    f.Valid = p => p[0] >= 0 && p[0] < 1 && p[1] >= (restrict ? 1 : 1e-6);
                }
                else
                {
                    double a = Finv(p0);
                    f.Start = new[] { 0, (Finv(pMax) - a) / D, a };
                    P = (p, d) => p[0] + (1 - p[0]) * F(p[2] + p[1] * d);
                    f.Valid = p => p[0] >= 0 && p[0] < 1;
                }
                f.Dependents = new[] { 1, 2 };
            }
            else
                throw new InvalidOperationException("unknown dichotomous model " + name);
            f.Fixed = new bool[f.Start.Length];
            // Plain Logistic and Probit have no background term unless the name asks for one.
            if (!logModel && (baseName == "Logistic" || baseName == "Probit") && !name.Contains("BgResponse"))
                f.Fixed[0] = true;
            f.Shown = f.Start.Select(x => true).ToArray();
            f.Apply(spec, init);
            f.SetSteps(0.01);
            f.Curve = P;
            f.LogLik = p =>
            {
                double s = 0;
                for (int i = 0; i < dat.Dose.Length; i++)
                {
                    double q = P(p, dat.Dose[i]);
                    if (!(q >= 0 && q <= 1)) return double.NegativeInfinity;
                    if (dat.Pos[i] > 0) s += dat.Pos[i] * Math.Log(q);
                    if (dat.N[i] - dat.Pos[i] > 0) s += (dat.N[i] - dat.Pos[i]) * Math.Log(1 - q);
                }
                return s;
            };
            f.Gap = (p, d) =>
            {
                double b = P(p, 0), q = P(p, d);
                return (extra ? (q - b) / (1 - b) : q - b) - bmr;
            };
            return f;
        }

        /// <summary>
        /// A continuous model (Linear, Polynomial, Power, Hill) or Exponential sub-model 2..5.
        /// Parameters come in the (d) order: variance (alpha, rho) first, then the mean terms.
        /// dir is +1 for an increasing adverse direction, -1 for decreasing; bmrType follows the
        /// (d) codes (0 Abs, 1 Std, 2 Rel, 3 Point, 4 Extra).
        /// </summary>
        public static Fit Continuous(string name, int expModel, ContData dat, double[] spec, double[] init,
            bool constVar, int restrict, int dir, int bmrType, double bmr, bool logNormal)
        {
            double D = dat.Dose.Max();
            int c = Array.IndexOf(dat.Dose, dat.Dose.Min()), h = Array.IndexOf(dat.Dose, D);
            double m0 = dat.Mean[c], mD = dat.Mean[h];
            double pooled = 0, nTot = 0;
            for (int i = 0; i < dat.N.Length; i++) { pooled += (dat.N[i] - 1) * dat.Sd[i] * dat.Sd[i]; nTot += dat.N[i] - 1; }
            pooled = nTot > 0 && pooled > 0 ? pooled / nTot : Math.Max(1e-6, dat.Sd.Max() * dat.Sd.Max());
            Fit f = new Fit { Title = expModel > 0 ? "Exponential Model " + expModel : name, MaxDose = D };
            Func<double[], double, double> M;
            bool[] shown;
            if (expModel > 0)
            {
                int s = dir;
                double ratio = Math.Max(mD / m0, 1e-3);
                double b = Math.Max(Math.Abs(Math.Log(ratio)), 0.05) / D;
                double cc = dir > 0 ? Math.Max(ratio * 1.2, 1.2) : Math.Min(ratio * 0.8, 0.8);
                f.Names = new[] { "lnalpha", "rho", "a", "b", "c", "d" };
                f.Start = new[] { Math.Log(pooled), 0, m0, expModel >= 4 ? 2 / D : b, cc, 1 };
                if (expModel == 2) M = (p, d) => p[2] * Math.Exp(s * p[3] * d);
                else if (expModel == 3) M = (p, d) => p[2] * Math.Exp(s * Math.Pow(p[3] * d, p[5]));
                else if (expModel == 4) M = (p, d) => p[2] * (p[4] - (p[4] - 1) * Math.Exp(-p[3] * d));
                else M = (p, d) => p[2] * (p[4] - (p[4] - 1) * Math.Exp(-Math.Pow(p[3] * d, p[5])));
                shown = new[] { true, !constVar && !logNormal, true, true, expModel >= 4, expModel == 3 || expModel == 5 };
                f.Valid = p => p[2] > 0 && p[3] > 0 && p[5] >= 1 && p[5] < 30
                    && (expModel < 4 || (dir > 0 ? p[4] > 1 : p[4] > 0 && p[4] < 1));
                f.Dependents = new[] { 3 };
            }
            else if (name == "Power")
            {
                double lower = restrict == 1 ? 1 : 1e-6;
                f.Names = new[] { "alpha", "rho", "control", "slope", "power" };
                f.Start = new[] { pooled, 0, m0, (mD - m0) / D, 1 };
                M = (p, d) => p[2] + p[3] * Math.Pow(d, p[4]);
                shown = new[] { true, !constVar, true, true, true };
                f.Valid = p => p[4] >= lower && p[4] < 30;
                f.Dependents = new[] { 3 };
            }
            else if (name == "Hill")
            {
                double lower = restrict == 1 ? 1 : 1e-6;
                f.Names = new[] { "alpha", "rho", "intercept", "v", "n", "k" };
                f.Start = new[] { pooled, 0, m0, 1.2 * (mD - m0), Math.Max(1, lower), D / 2 };
                M = (p, d) => p[2] + p[3] * Math.Pow(d, p[4]) / (Math.Pow(p[5], p[4]) + Math.Pow(d, p[4]));
                shown = new[] { true, !constVar, true, true, true, true };
                f.Valid = p => p[4] >= lower && p[4] < 18 && p[5] > 0 && p[5] < 100 * D;
                f.Dependents = new[] { 3 };
            }
            else
            {
                // Linear and Polynomial: alpha, rho, beta0..beta(deg); restrict 1 = betas >= 0,
                // -1 = betas <= 0. Start from a weighted least-squares fit.
                int deg = Math.Max(1, spec.Length - 3);
                double[] beta = LeastSquares(dat, deg);
                if (restrict != 0)
                    for (int k = 1; k <= deg; k++) beta[k] = restrict * Math.Max(restrict * beta[k], 1e-3 * Math.Abs(mD - m0 + 1e-9) / Math.Pow(D, k));
                f.Names = new[] { "alpha", "rho" }.Concat(Enumerable.Range(0, deg + 1).Select(k => "beta(" + k + ")")).ToArray();
                f.Start = new[] { pooled, 0 }.Concat(beta).ToArray();
                M = (p, d) =>
                {
                    double v = 0;
                    for (int k = p.Length - 1; k >= 2; k--) v = v * d + p[k];
                    return v;
                };
                shown = f.Start.Select((x, i) => i != 1 || !constVar).ToArray();
                f.Valid = p => restrict == 0 || p.Skip(3).All(b => restrict * b >= 0);
                f.Dependents = new[] { 3 };
            }
            f.Fixed = new bool[f.Start.Length];
            f.Shown = shown;
            f.Apply(spec, init);
            for (int i = 0; i < shown.Length; i++)
                if (!shown[i]) { f.Fixed[i] = true; f.Start[i] = i == 1 ? 0 : f.Start[i]; }
            if (expModel == 2 || expModel == 4) f.Start[5] = 1;
            f.SetSteps(0.05);
            bool expVar = expModel > 0;
            Func<double[], double, double> Var = (p, mu) =>
                (expVar ? Math.Exp(p[0]) : p[0]) * (p[1] == 0 ? 1 : Math.Pow(Math.Abs(mu), p[1]));
            Func<double[], bool> valid = f.Valid;
            f.Valid = p => (expVar || p[0] > 0) && valid(p);
            f.Curve = M;
            f.Variance = Var;
            f.LogLik = p =>
            {
                double s = 0;
                for (int i = 0; i < dat.Dose.Length; i++)
                {
                    double mu = M(p, dat.Dose[i]);
                    if (logNormal) mu = Math.Log(mu);
                    double v = Var(p, mu), n = dat.N[i];
                    if (!(v > 0)) return double.NegativeInfinity;
                    double dm = dat.Mean[i] - mu;
                    s += -0.5 * n * Math.Log(2 * Math.PI * v) - ((n - 1) * dat.Sd[i] * dat.Sd[i] + n * dm * dm) / (2 * v);
                }
                return s;
            };
            f.Gap = (p, d) =>
            {
                double mu0 = M(p, 0), mu = M(p, d);
                switch (bmrType)
                {
                    case 0: return dir * (mu - mu0) - bmr;
                    case 2: return dir * (mu - mu0) - bmr * Math.Abs(mu0);
                    case 3: return dir * (mu - bmr);
                    case 4: return dir * (mu - mu0) - bmr * dir * (M(p, 1e6 * D) - mu0);
                    default:
                        double sd0 = logNormal ? mu0 * Math.Sqrt(Math.Exp(Var(p, Math.Log(mu0))) - 1) : Math.Sqrt(Var(p, mu0));
                        return dir * (mu - mu0) - bmr * sd0;
                }
            };
            return f;
        }

        /// <summary>Weighted least-squares polynomial of the group means (start values).</summary>
        static double[] LeastSquares(ContData dat, int deg)
        {
            int m = deg + 1;
            double[,] a = new double[m, m + 1];
            for (int i = 0; i < dat.Dose.Length; i++)
                for (int r = 0; r < m; r++)
                {
                    for (int k = 0; k < m; k++) a[r, k] += dat.N[i] * Math.Pow(dat.Dose[i], r + k);
                    a[r, m] += dat.N[i] * Math.Pow(dat.Dose[i], r) * dat.Mean[i];
                }
            for (int r = 0; r < m; r++)
                a[r, r] += 1e-9 * (Math.Abs(a[r, r]) + 1);
            for (int col = 0; col < m; col++)
                for (int r = 0; r < m; r++)
                {
                    if (r == col) continue;
                    double t = a[r, col] / a[col, col];
                    for (int k = col; k <= m; k++) a[r, k] -= t * a[col, k];
                }
            double[] b = new double[m];
            for (int r = 0; r < m; r++) b[r] = a[r, m] / a[r, r];
            return b;
        }

        /// <summary>
        /// A nested (litter) model. Parameters in (d) order: alpha (background), beta (dose
        /// coefficient), rho (power), theta1 and theta2 (litter covariate terms), then one
        /// intra-litter correlation phi per dose group; with correlations the likelihood is
        /// beta-binomial, else binomial. The BMD is taken at the covariate value rStar.
        /// </summary>
        public static Fit Nested(string name, NestData dat, int nParams, double[] opt, double[] spec,
            double[] init, bool extra, double bmr, double rStar)
        {
            double D = dat.Dose.Max();
            double rBar = dat.Cov.Average();
            int nPhi = nParams - 5;
            double ctl = dat.GroupDose.Min();
            double p0 = Clamp(Pooled(dat, ctl), 0.01, 0.5);
            double pMax = Clamp(Pooled(dat, D), p0 + 0.05, 0.95);
            double e = Clamp((pMax - p0) / (1 - p0), 0.05, 0.95);
            bool restrict = opt[4] == 1;
            Fit f = new Fit { Title = name, MaxDose = D };
            f.Names = new[] { "alpha", "beta", "rho", "theta1", "theta2" }
                .Concat(Enumerable.Range(1, nPhi).Select(k => "phi" + k)).ToArray();
            Func<double[], double, double, double> P;
            if (name == "NLogistic")
            {
                f.Start = new[] { p0, Logit(e) - Math.Log(D), 1.0, 0, 0 };
                P = (p, d, r) =>
                {
                    double b = p[0] + p[3] * r;
                    return b + (1 - b) * Expit(p[1] + p[4] * r + p[2] * LogDose(d));
                };
            }
            else if (name == "NCTR")
            {
                f.Start = new[] { -Math.Log(1 - p0), -Math.Log(1 - e) / D, 1.0, 0, 0 };
                P = (p, d, r) => 1 - Math.Exp(-(p[0] + p[3] * (r - rBar)) - (p[1] + p[4] * (r - rBar)) * Math.Pow(d, p[2]));
            }
            else if (name == "Rai_and_Van_Ryzin")
            {
                f.Start = new[] { -Math.Log(1 - p0), -Math.Log(1 - e) / D, 1.0, 0, 0 };
                P = (p, d, r) => (1 - Math.Exp(-p[0] - p[1] * Math.Pow(d, p[2]))) * Math.Exp(-(p[3] + p[4] * d) * r);
            }
            else
                throw new InvalidOperationException("unknown nested model " + name);
            f.Start = f.Start.Concat(Enumerable.Repeat(0.1, nPhi)).ToArray();
            f.Fixed = new bool[nParams];
            f.Shown = f.Start.Select(x => true).ToArray();
            f.Apply(spec, init);
            f.SetSteps(0.01);
            f.Step[3] = f.Step[4] = 0.001;
            bool nlog = name == "NLogistic";
            f.Valid = p => p[0] >= 0 && (nlog ? p[0] < 1 : true) && (nlog || p[1] >= 0) && p[2] >= (restrict ? 1 : 1e-6)
                && p[2] < 30 && p.Skip(5).All(v => v >= 0 && v < 1);
            f.Curve = (p, d) => P(p, d, rStar);
            f.RowProb = (p, i) => P(p, dat.Dose[i], dat.Cov[i]);
            f.LogLik = p =>
            {
                double s = 0;
                for (int i = 0; i < dat.Dose.Length; i++)
                {
                    double q = P(p, dat.Dose[i], dat.Cov[i]);
                    if (!(q > 0 && q < 1)) return double.NegativeInfinity;
                    double phi = nPhi > 0 ? p[5 + Math.Min(dat.Group[i], nPhi - 1)] : 0;
                    s += BetaBinomial(dat.X[i], dat.N[i], q, phi);
                }
                return s;
            };
            f.Gap = (p, d) =>
            {
                double b = P(p, 0, rStar), q = P(p, d, rStar);
                return (extra ? (q - b) / (1 - b) : q - b) - bmr;
            };
            f.Dependents = new[] { 1, 2 };
            return f;
        }

        /// <summary>Pooled proportion affected over the litters at one dose.</summary>
        public static double Pooled(NestData dat, double dose)
        {
            double x = 0, n = 0;
            for (int i = 0; i < dat.Dose.Length; i++)
                if (dat.Dose[i] == dose) { x += dat.X[i]; n += dat.N[i]; }
            return n > 0 ? x / n : 0;
        }

        /// <summary>Log-likelihood of x of n affected (binomial kernel when phi is 0).</summary>
        public static double BetaBinomial(double x, double n, double p, double phi)
        {
            if (phi <= 1e-10)
                return (x > 0 ? x * Math.Log(p) : 0) + (n - x > 0 ? (n - x) * Math.Log(1 - p) : 0);
            double a = p * (1 - phi) / phi, b = (1 - p) * (1 - phi) / phi, s = 0;
            for (int i = 0; i < x; i++) s += Math.Log(a + i);
            for (int i = 0; i < n - x; i++) s += Math.Log(b + i);
            for (int i = 0; i < n; i++) s -= Math.Log(a + b + i);
            return s;
        }
    }
}
