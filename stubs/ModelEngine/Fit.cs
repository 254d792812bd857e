// Stand-in for the outside model executables: a dose-response model bound to its data, fitted by
// maximum likelihood, with its benchmark dose (BMD) and profile-likelihood lower bound (BMDL).
using System;
using System.Collections.Generic;
using System.Linq;

namespace BMDS20.Stubs
{
    /// <summary>
    /// A model ready to fit: parameter names, start values and steps, fixed (Specified)
    /// parameters, constraints, log-likelihood, fitted curve and the BMR gap whose root in dose is
    /// the BMD. Holds the results after <see cref="Run"/>.
    /// </summary>
    public class Fit
    {
        public string Title;
        public string[] Names;
        public double[] Start;
        public double[] Step;
        public bool[] Fixed;
        /// <summary>Parameters shown in the output (unused ones of a shared layout are hidden).</summary>
        public bool[] Shown;
        public Func<double[], bool> Valid = p => true;
        public Func<double[], double> LogLik;
        /// <summary>Fitted response at a dose: probability, or mean.</summary>
        public Func<double[], double, double> Curve;
        /// <summary>Negative below the BMD and positive above it, for a curve rising in risk.</summary>
        public Func<double[], double, double> Gap;
        /// <summary>Continuous: variance at a mean (log scale for log-normal fits).</summary>
        public Func<double[], double, double> Variance;
        /// <summary>Nested: fitted probability of data row i at its own covariate.</summary>
        public Func<double[], int, double> RowProb;
        /// <summary>Parameters that may be solved for when profiling the BMD, in order of preference.</summary>
        public int[] Dependents = new int[0];
        public double MaxDose;
        public double Confidence = 0.95;

        public double[] Est;
        public double LL = double.NaN;
        public int NFree;
        public double Bmd = double.NaN, Bmdl = double.NaN;
        public string BmdNote = "";

        /// <summary>Akaike information criterion of the fit.</summary>
        public double Aic { get { return -2 * LL + 2 * NFree; } }

        /// <summary>Fits the model, then computes the BMD and BMDL.</summary>
        public void Run()
        {
            NFree = Fixed.Count(f => !f);
            Func<double[], double> ll = p => Valid(p) ? LogLik(p) : double.NegativeInfinity;
            if (double.IsNegativeInfinity(ll(Start)))
                throw new InvalidOperationException(Title + ": the starting values are outside the model's range.");
            double best;
            Est = Mle.Maximize(ll, Start, Fixed, out best, Step);
            // A second start, spread from the first optimum, guards against an early stop.
            double[] alt = (double[])Est.Clone();
            for (int i = 0; i < alt.Length; i++)
                if (!Fixed[i]) alt[i] = Est[i] + 3 * Step[i];
            if (!double.IsNegativeInfinity(ll(alt)))
            {
                double other;
                double[] p = Mle.Maximize(ll, alt, Fixed, out other, Step);
                if (other > best) { best = other; Est = p; }
            }
            LL = best;
            if (double.IsInfinity(LL) || double.IsNaN(LL))
                throw new InvalidOperationException(Title + ": the likelihood could not be maximized.");
            Bmd = SolveDose(Est);
            if (double.IsNaN(Bmd))
            {
                BmdNote = "the fitted curve does not reach the BMR within 100 times the highest dose";
                return;
            }
            // The profiled parameter must move the curve at the BMD (a saturated term does not).
            int dep = Dependents.Where(k => !Fixed[k] && Solve(Est, k, 0.99 * Bmd) != null).DefaultIfEmpty(-1).First();
            if (dep < 0)
            {
                BmdNote = "no free parameter moves the fitted curve at the BMD, so it cannot be profiled";
                return;
            }
            Bmdl = Math.Min(Bmd, Mle.BmdLower(ll, Est, Fixed, LL, dep, (q, d) => Solve(q, dep, d), Bmd,
                Confidence, Step));
        }

        /// <summary>Dose where the gap crosses zero, or NaN if it does not below 100 x MaxDose.</summary>
        public double SolveDose(double[] p)
        {
            double lo = MaxDose * 1e-9, hi = lo;
            double glo = Gap(p, lo);
            if (!(glo < 0)) return double.NaN;
            while (true)
            {
                hi = lo * 2;
                if (hi > 100 * MaxDose) return double.NaN;
                double g = Gap(p, hi);
                if (double.IsNaN(g)) return double.NaN;
                if (g >= 0) break;
                lo = hi;
            }
            for (int k = 0; k < 100 && hi - lo > 1e-12 * hi; k++)
            {
                double mid = 0.5 * (lo + hi);
                if (Gap(p, mid) < 0) lo = mid; else hi = mid;
            }
            return 0.5 * (lo + hi);
        }

        /// <summary>
        /// Copy of q with parameter k solved so that the curve meets the BMR at dose d, or null if
        /// no valid value does.
        /// </summary>
        public double[] Solve(double[] q, int k, double d)
        {
            double[] r = (double[])q.Clone();
            Func<double, double> h = x => { r[k] = x; return Gap(r, d); };
            double a = q[k], ha = h(a);
            if (double.IsNaN(ha)) return null;
            if (ha == 0) { r[k] = a; return Valid(r) ? r : null; }
            double step = 0.05 * Math.Max(Math.Abs(a), 1e-8);
            double up = h(a + step);
            if (double.IsNaN(up) || up == ha) return null;
            // Move towards the root: uphill in h when h is negative, downhill when positive.
            double dir = ((up > ha) == (ha < 0)) ? 1 : -1;
            double b = a, hb = ha;
            int n = 0;
            for (; n < 200; n++, step *= 2)
            {
                b = a + dir * step;
                hb = h(b);
                if (double.IsNaN(hb)) return null;
                if (Math.Sign(hb) != Math.Sign(ha)) break;
                a = b; ha = hb;
            }
            if (n == 200) return null;
            for (int i = 0; i < 100 && Math.Abs(b - a) > 1e-13 * Math.Abs(a); i++)
            {
                double m = 0.5 * (a + b), hm = h(m);
                if (Math.Sign(hm) == Math.Sign(ha)) { a = m; ha = hm; } else b = m;
            }
            r[k] = 0.5 * (a + b);
            return Valid(r) ? r : null;
        }

        /// <summary>Fills Step from Start: a tenth of each value, or the given default for zeros.</summary>
        public void SetSteps(double zeroStep)
        {
            Step = new double[Start.Length];
            for (int i = 0; i < Start.Length; i++)
                Step[i] = Start[i] != 0 ? 0.1 * Math.Abs(Start[i]) : zeroStep;
        }

        /// <summary>
        /// Applies the (d) file's Specified and Initialized values (-9999 = unset): a specified
        /// value fixes the parameter, an initialized one replaces its start value.
        /// </summary>
        public void Apply(double[] spec, double[] init)
        {
            for (int i = 0; i < Start.Length; i++)
            {
                if (init != null && i < init.Length && init[i] != -9999) Start[i] = init[i];
                if (spec != null && i < spec.Length && spec[i] != -9999)
                {
                    Start[i] = spec[i];
                    Fixed[i] = true;
                }
            }
        }
    }
}
