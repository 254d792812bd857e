// Stand-in for the numerical core of the outside model executables: maximum-likelihood fitting
// (Nelder-Mead with fixed parameters), a profile-likelihood lower bound, and the distribution
// functions the model-engine stand-ins need. Shared by linking into other stand-ins.
using System;
using System.Collections.Generic;

namespace BMDS20.Stubs
{
    /// <summary>
    /// Maximum-likelihood helpers: maximizes a log-likelihood over a double[] with some parameters
    /// held fixed, profiles a derived quantity for a lower confidence bound, and gives the normal,
    /// chi-square and gamma functions used for p-values and bounds.
    /// </summary>
    public static class Mle
    {
        /// <summary>
        /// Maximizes <paramref name="logLik"/> by Nelder-Mead (with restarts) over the parameters
        /// not marked in <paramref name="isFixed"/> (null = none fixed), starting from
        /// <paramref name="start"/>. A NaN or infinite log-likelihood counts as -infinity, so
        /// callers mark parameters out of range that way. <paramref name="step"/> gives the initial
        /// simplex size per parameter (null = 10% of the value, or 0.1 for zero).
        /// Returns the best parameter vector and its log-likelihood in <paramref name="maxLogLik"/>.
        /// </summary>
        public static double[] Maximize(Func<double[], double> logLik, double[] start, bool[] isFixed,
            out double maxLogLik, double[] step = null, int maxEval = 40000)
        {
            int n = start.Length;
            List<int> freeList = new List<int>();
            for (int i = 0; i < n; i++)
                if (isFixed == null || !isFixed[i]) freeList.Add(i);
            int[] free = freeList.ToArray();
            double[] x = (double[])start.Clone();
            int m = free.Length;
            if (m == 0)
            {
                maxLogLik = Safe(logLik, x);
                return x;
            }
            Func<double[], double> f = v =>
            {
                double[] p = (double[])x.Clone();
                for (int i = 0; i < m; i++) p[free[i]] = v[i];
                return -Safe(logLik, p);
            };
            double[] best = new double[m];
            for (int i = 0; i < m; i++) best[i] = x[free[i]];
            double fBest = f(best);
            int evals = 0;
            for (int restart = 0; restart < 8 && evals < maxEval; restart++)
            {
                double[] s = new double[m];
                for (int i = 0; i < m; i++)
                {
                    double d = step != null ? step[free[i]] : 0.1 * Math.Abs(best[i]);
                    s[i] = d > 0 ? d : 0.1;
                    if (restart > 0) s[i] *= Math.Pow(0.5, restart);
                }
                double fPrev = fBest;
                best = NelderMead(f, best, s, maxEval - evals, ref evals, out fBest);
                if (restart > 0 && Math.Abs(fPrev - fBest) < 1e-9 * (1 + Math.Abs(fBest))) break;
            }
            for (int i = 0; i < m; i++) x[free[i]] = best[i];
            maxLogLik = -fBest;
            return x;
        }

        /// <summary>Minimizes f from x0 with initial simplex steps s; counts function calls in evals.</summary>
        private static double[] NelderMead(Func<double[], double> f, double[] x0, double[] s, int budget,
            ref int evals, out double fMin)
        {
            int m = x0.Length;
            double[][] pts = new double[m + 1][];
            double[] fv = new double[m + 1];
            for (int i = 0; i <= m; i++)
            {
                pts[i] = (double[])x0.Clone();
                if (i > 0) pts[i][i - 1] += s[i - 1];
                fv[i] = f(pts[i]);
            }
            int used = m + 1;
            while (used < budget)
            {
                int[] ord = new int[m + 1];
                for (int i = 0; i <= m; i++) ord[i] = i;
                Array.Sort(ord, (a, b) => fv[a].CompareTo(fv[b]));
                double[][] p2 = new double[m + 1][];
                double[] f2 = new double[m + 1];
                for (int i = 0; i <= m; i++) { p2[i] = pts[ord[i]]; f2[i] = fv[ord[i]]; }
                pts = p2; fv = f2;
                double size = 0;
                for (int i = 1; i <= m; i++)
                    for (int j = 0; j < m; j++)
                        size = Math.Max(size, Math.Abs(pts[i][j] - pts[0][j]) / (1e-8 + Math.Abs(pts[0][j])));
                if (!double.IsInfinity(fv[m]) && Math.Abs(fv[m] - fv[0]) <= 1e-12 * (1 + Math.Abs(fv[0])) && size < 1e-7)
                    break;
                double[] c = new double[m];
                for (int i = 0; i < m; i++)
                    for (int j = 0; j < m; j++) c[j] += pts[i][j] / m;
                double[] xr = Along(c, pts[m], -1.0);
                double fr = f(xr); used++;
                if (fr < fv[0])
                {
                    double[] xe = Along(c, pts[m], -2.0);
                    double fe = f(xe); used++;
                    if (fe < fr) { pts[m] = xe; fv[m] = fe; } else { pts[m] = xr; fv[m] = fr; }
                }
                else if (fr < fv[m - 1])
                {
                    pts[m] = xr; fv[m] = fr;
                }
                else
                {
                    bool outside = fr < fv[m];
                    double[] xc = Along(c, outside ? xr : pts[m], 0.5);
                    double fc = f(xc); used++;
                    if (fc < (outside ? fr : fv[m])) { pts[m] = xc; fv[m] = fc; }
                    else
                    {
                        for (int i = 1; i <= m; i++)
                        {
                            pts[i] = Along(pts[0], pts[i], 0.5);
                            fv[i] = f(pts[i]); used++;
                        }
                    }
                }
            }
            evals += used;
            int bi = 0;
            for (int i = 1; i <= m; i++) if (fv[i] < fv[bi]) bi = i;
            fMin = fv[bi];
            return pts[bi];
        }

        /// <summary>Returns c + t (p - c).</summary>
        private static double[] Along(double[] c, double[] p, double t)
        {
            double[] r = new double[c.Length];
            for (int i = 0; i < c.Length; i++) r[i] = c[i] + t * (p[i] - c[i]);
            return r;
        }

        /// <summary>Evaluates the log-likelihood, mapping NaN and infinities to -infinity.</summary>
        private static double Safe(Func<double[], double> logLik, double[] p)
        {
            double v;
            try { v = logLik(p); }
            catch (ArithmeticException) { return double.NegativeInfinity; }
            return double.IsNaN(v) || double.IsInfinity(v) ? double.NegativeInfinity : v;
        }

        /// <summary>
        /// Half the one-sided chi-square(1) critical value for a lower bound at confidence level
        /// <paramref name="confidence"/> (0.95 gives 1.3528): the allowed drop in log-likelihood.
        /// </summary>
        public static double ProfileDrop(double confidence)
        {
            double z = NormalQuantile(confidence);
            return 0.5 * z * z;
        }

        /// <summary>
        /// Finds the lower confidence bound of a positive quantity (e.g. a benchmark dose) from its
        /// profile log-likelihood <paramref name="profileLogLik"/>(d): the smallest d below
        /// <paramref name="estimate"/> where the profile has dropped by <see cref="ProfileDrop"/>
        /// from <paramref name="maxLogLik"/>. Searches by halving, then bisects on the log scale.
        /// </summary>
        public static double ProfileLowerBound(Func<double, double> profileLogLik, double estimate,
            double maxLogLik, double confidence)
        {
            double target = maxLogLik - ProfileDrop(confidence);
            double hi = estimate, lo = estimate;
            bool crossed = false;
            for (int k = 0; k < 60; k++)
            {
                lo = hi / 2;
                if (profileLogLik(lo) < target) { crossed = true; break; }
                hi = lo;
            }
            if (!crossed) return lo;
            for (int k = 0; k < 40 && hi / lo > 1 + 1e-7; k++)
            {
                double mid = Math.Sqrt(lo * hi);
                if (profileLogLik(mid) < target) lo = mid; else hi = mid;
            }
            return Math.Sqrt(lo * hi);
        }

        /// <summary>
        /// Profile-likelihood lower bound of a benchmark dose. <paramref name="constrain"/>(p, d)
        /// returns a copy of p with parameter <paramref name="dependent"/> solved so that the
        /// fitted curve meets the BMR at dose d (or null if none does); the other free parameters
        /// are re-maximized for each d, warm-started from the previous optimum.
        /// </summary>
        public static double BmdLower(Func<double[], double> logLik, double[] mle, bool[] isFixed,
            double maxLogLik, int dependent, Func<double[], double, double[]> constrain, double bmd,
            double confidence, double[] step = null)
        {
            bool[] fix = isFixed == null ? new bool[mle.Length] : (bool[])isFixed.Clone();
            fix[dependent] = true;
            double[] warm = (double[])mle.Clone();
            Func<double, double> profile = d =>
            {
                double ll;
                double[] p = Maximize(q =>
                {
                    double[] r = constrain(q, d);
                    return r == null ? double.NegativeInfinity : logLik(r);
                }, warm, fix, out ll, step, 6000);
                if (!double.IsInfinity(ll)) warm = p;
                return ll;
            };
            return ProfileLowerBound(profile, bmd, maxLogLik, confidence);
        }

        /// <summary>Standard normal cumulative distribution function.</summary>
        public static double NormalCdf(double x)
        {
            return 0.5 * Erfc(-x / Math.Sqrt(2));
        }

        /// <summary>Complementary error function (Chebyshev fit, relative error below 1.2e-7).</summary>
        public static double Erfc(double x)
        {
            double z = Math.Abs(x), t = 1 / (1 + 0.5 * z);
            double r = t * Math.Exp(-z * z - 1.26551223 + t * (1.00002368 + t * (0.37409196 + t * (0.09678418 +
                t * (-0.18628806 + t * (0.27886807 + t * (-1.13520398 + t * (1.48851587 +
                t * (-0.82215223 + t * 0.17087277)))))))));
            return x >= 0 ? r : 2 - r;
        }

        /// <summary>Standard normal quantile (Acklam's approximation with one Newton step).</summary>
        public static double NormalQuantile(double p)
        {
            if (p <= 0) return double.NegativeInfinity;
            if (p >= 1) return double.PositiveInfinity;
            double[] a = { -39.69683028665376, 220.9460984245205, -275.9285104469687, 138.3577518672690, -30.66479806614716, 2.506628277459239 };
            double[] b = { -54.47609879822406, 161.5858368580409, -155.6989798598866, 66.80131188771972, -13.28068155288572 };
            double[] c = { -0.007784894002430293, -0.3223964580411365, -2.400758277161838, -2.549732539343734, 4.374664141464968, 2.938163982698783 };
            double[] d = { 0.007784695709041462, 0.3224671290700398, 2.445134137142996, 3.754408661907416 };
            double x;
            if (p < 0.02425 || p > 1 - 0.02425)
            {
                double q = Math.Sqrt(-2 * Math.Log(p < 0.5 ? p : 1 - p));
                x = (((((c[0] * q + c[1]) * q + c[2]) * q + c[3]) * q + c[4]) * q + c[5]) /
                    ((((d[0] * q + d[1]) * q + d[2]) * q + d[3]) * q + 1);
                if (p > 0.5) x = -x;
            }
            else
            {
                double q = p - 0.5, r = q * q;
                x = (((((a[0] * r + a[1]) * r + a[2]) * r + a[3]) * r + a[4]) * r + a[5]) * q /
                    (((((b[0] * r + b[1]) * r + b[2]) * r + b[3]) * r + b[4]) * r + 1);
            }
            double e = NormalCdf(x) - p;
            return x - e * Math.Sqrt(2 * Math.PI) * Math.Exp(x * x / 2);
        }

        /// <summary>Natural log of the gamma function (Lanczos approximation), for x &gt; 0.</summary>
        public static double LogGamma(double x)
        {
            double[] g = { 76.18009172947146, -86.50532032941677, 24.01409824083091, -1.231739572450155,
                0.1208650973866179e-2, -0.5395239384953e-5 };
            double y = x, tmp = x + 5.5, ser = 1.000000000190015;
            tmp -= (x + 0.5) * Math.Log(tmp);
            for (int j = 0; j < 6; j++) ser += g[j] / ++y;
            return -tmp + Math.Log(2.5066282746310005 * ser / x);
        }

        /// <summary>Regularized lower incomplete gamma function P(a, x).</summary>
        public static double GammaP(double a, double x)
        {
            if (x <= 0) return 0;
            double gln = LogGamma(a);
            if (x < a + 1)
            {
                double ap = a, sum = 1 / a, del = sum;
                for (int n = 0; n < 1000 && Math.Abs(del) > Math.Abs(sum) * 1e-15; n++)
                {
                    del *= x / ++ap;
                    sum += del;
                }
                return sum * Math.Exp(-x + a * Math.Log(x) - gln);
            }
            double b = x + 1 - a, c = 1e300, d = 1 / b, h = d;
            for (int i = 1; i < 1000; i++)
            {
                double an = -i * (i - a);
                b += 2;
                d = an * d + b; if (Math.Abs(d) < 1e-300) d = 1e-300;
                c = b + an / c; if (Math.Abs(c) < 1e-300) c = 1e-300;
                d = 1 / d;
                double del = d * c;
                h *= del;
                if (Math.Abs(del - 1) < 1e-15) break;
            }
            return 1 - Math.Exp(-x + a * Math.Log(x) - gln) * h;
        }

        /// <summary>Upper tail probability of a chi-square variable with df degrees of freedom.</summary>
        public static double ChiSquarePValue(double chi2, int df)
        {
            if (df <= 0) return double.NaN;
            return 1 - GammaP(df / 2.0, chi2 / 2.0);
        }
    }
}
