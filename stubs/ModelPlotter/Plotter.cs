// Stand-in for the outside model plotter named in SysData\Models.xml: `bmdsplot <base>.002`
// writes <base>.plt, a gnuplot script drawing the observed points with their intervals, the
// fitted curve, and the BMD and BMDL at the BMR's response level.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BMDS20.Stubs
{
    /// <summary>Entry point of the plotter stand-in.</summary>
    public static class Plotter
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Writes the .plt next to the .002; a short message on stderr and exit 1 on bad input.</summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: bmdsplot <file>.002");
                return 2;
            }
            // The caller passes the path unquoted (with '\' as separator), so rejoin and convert it.
            string path = string.Join(" ", args).Replace('\\', '/');
            try
            {
                string[] lines = File.ReadAllLines(path);
                File.WriteAllText(Path.ChangeExtension(path, ".plt"), Script(lines));
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("bmdsplot: {0}", e.Message);
                return 1;
            }
        }

        /// <summary>The gnuplot script for the .002 contents.</summary>
        static string Script(string[] lines)
        {
            Dictionary<string, string> head = new Dictionary<string, string>();
            List<double[]> points = new List<double[]>(), curve = new List<double[]>();
            List<double[]> into = null;
            foreach (string raw in lines)
            {
                string l = raw.Trim();
                if (l == "Points") { into = points; continue; }
                if (l == "Curve") { into = curve; continue; }
                if (l == "End" || l.Length == 0) { into = null; continue; }
                if (into != null)
                    into.Add(l.Split(' ').Select(s => s == "NA" ? double.NaN : double.Parse(s, Inv)).ToArray());
                else
                {
                    int sp = l.IndexOf(' ');
                    if (sp > 0) head[l.Substring(0, sp)] = l.Substring(sp + 1);
                }
            }
            if (points.Count == 0 || curve.Count == 0) throw new InvalidDataException("no points or curve in the plot input");
            double bmd = Value(head, "BMD"), bmdl = Value(head, "BMDL"), level = Value(head, "Level");
            double xMax = Math.Max(points.Max(p => p[0]), curve.Max(p => p[0]));
            IEnumerable<double> ys = points.SelectMany(p => p.Skip(1)).Concat(curve.Select(p => p[1])).Where(v => !double.IsNaN(v));
            double yLo = ys.Min(), yHi = ys.Max(), pad = 0.05 * (yHi - yLo + 1e-12);
            yLo -= pad; yHi += pad;
            StringBuilder sb = new StringBuilder();
            // A square page: its window and viewport extents agree, which is how libgdiplus
            // (mapping them crosswise) still draws the whole graph.
            sb.AppendLine("set terminal emf color size 720,720");
            sb.AppendLine("set title \"" + Text(head, "Title") + "\"");
            sb.AppendLine("set xlabel \"" + Text(head, "XLabel") + "\"");
            sb.AppendLine("set ylabel \"" + Text(head, "YLabel") + "\"");
            sb.AppendLine("set key top left");
            sb.AppendFormat(Inv, "set xrange [{0}:{1}]", -0.02 * xMax, 1.05 * xMax).AppendLine();
            sb.AppendFormat(Inv, "set yrange [{0}:{1}]", yLo, yHi).AppendLine();
            if (!double.IsNaN(bmd) && !double.IsNaN(level))
            {
                sb.AppendFormat(Inv, "set arrow from {0},{1} to {2},{1} nohead lt 0", -0.02 * xMax, level, bmd).AppendLine();
                sb.AppendFormat(Inv, "set arrow from {0},{1} to {0},{2} nohead lt 0", bmd, yLo, level).AppendLine();
                sb.AppendFormat(Inv, "set label \"BMD\" at {0},{1} left offset 0.5,1", bmd, yLo).AppendLine();
                if (!double.IsNaN(bmdl))
                {
                    sb.AppendFormat(Inv, "set arrow from {0},{1} to {0},{2} nohead lt 0", bmdl, yLo, level).AppendLine();
                    sb.AppendFormat(Inv, "set label \"BMDL\" at {0},{1} right offset -0.5,1", bmdl, yLo).AppendLine();
                }
            }
            sb.AppendLine("plot '-' using 1:2:3:4 with yerrorbars pt 1 lc rgb \"black\" title \"Observed\", \\");
            sb.AppendLine("     '-' using 1:2 with lines lw 2 lc rgb \"red\" title \"" + Text(head, "Model") + "\"");
            foreach (double[] p in points)
                sb.AppendLine(string.Join(" ", p.Select(v => v.ToString("R", Inv))));
            sb.AppendLine("e");
            foreach (double[] p in curve.Where(p => !double.IsNaN(p[1])))
                sb.AppendLine(p[0].ToString("R", Inv) + " " + p[1].ToString("R", Inv));
            sb.AppendLine("e");
            return sb.ToString();
        }

        static double Value(Dictionary<string, string> head, string key)
        {
            double v;
            string s;
            return head.TryGetValue(key, out s) && double.TryParse(s, NumberStyles.Float, Inv, out v) ? v : double.NaN;
        }

        static string Text(Dictionary<string, string> head, string key)
        {
            string s;
            return head.TryGetValue(key, out s) ? s.Replace("\"", "'") : "";
        }
    }
}
