/*
 * Runs multi-tumor session files through CMiscellaneous.doConsoleRun and checks its return code
 * and the text it writes. WriteTum builds the session XML from (data, option) path pairs that
 * WriteDax and WriteOpt from Home have written into the shared Dir folder. One test parses the out
 * file's per-tumor and combined BMD lines and compares them. The other test points a row at a file
 * that does not exist and expects return code 1 and a line in problem.log.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>
    /// The console run of a multi-tumor (.tum) file, with the MS_Combo stand-in. Console runs share
    /// the static error count, so they run in one collection.
    /// </summary>
    [Collection("Console run")]
    public class MultiTumorConsoleTests : Home
    {
        /// <summary>
        /// Both tests write into this one folder, which is set once for the class.
        /// </summary>
        private static readonly string Dir;

        static MultiTumorConsoleTests()
        {
            // Folder empties any earlier contents, so each test run starts from a fresh directory.
            Dir = Home.Folder("MultiTumorTest");
        }

        /// <summary>Writes a .tum file whose rows are (data, option) path pairs.</summary>
        private static string WriteTum(string name, string outFile, params string[] files)
        {
            string s = string.Format("<BMDSTumorSession OutFile=\"{0}\">", outFile);
            // Paths are taken in pairs, so an odd count would index past the end; Id counts from 1
            // (i = 0 gives 1, i = 2 gives 2).
            for (int i = 0; i < files.Length; i += 2)
                s += string.Format("<BMDSTumorModel Id=\"{0}\"><runCol>True</runCol><datFullCol>{1}</datFullCol><optFullCol>{2}</optFullCol></BMDSTumorModel>",
                    i / 2 + 1, files[i], files[i + 1]);
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, s + "</BMDSTumorSession>");
            return path;
        }

        private static double Value(string text, string label)
        {
            // The label is escaped and must follow one leading space and precede " = ", so
            // "Combined BMD" does not match a "Combined BMDL" line.
            return double.Parse(Regex.Match(text, "(?m)^ " + Regex.Escape(label) + " = (\\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void TwoTumorsRunAndTheCombinedBmdIsBelowEachTumorsBmd()
        {
            Directory.CreateDirectory(Dir);
            string outFile = Path.Combine(Dir, "two.out");
            // Removing the old out file ensures the text read below comes from this run.
            if (File.Exists(outFile)) File.Delete(outFile);
            string tum = WriteTum("two.tum", outFile,
                WriteDax(Path.Combine(Dir, "t1.dax"), "Dose N Inc", "0 50 1", "50 50 5", "100 50 12", "200 50 25"), WriteOpt(Path.Combine(Dir, "deg2.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc", "DEGP=2"),
                WriteDax(Path.Combine(Dir, "t2.dax"), "Dose N Inc", "0 50 0", "50 50 2", "100 50 6", "200 50 9"), WriteOpt(Path.Combine(Dir, "deg1.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc", "DEGP=1"));

            Assert.Equal(0, CMiscellaneous.doConsoleRun(tum));

            string text = File.ReadAllText(outFile);
            // Only lines starting with " BMD = " match, one per tumor, so the combined lines are
            // not counted.
            MatchCollection bmds = Regex.Matches(text, "(?m)^ BMD = (\\S+)");
            Assert.Equal(2, bmds.Count);
            double combined = Value(text, "Combined BMD"), lower = Value(text, "Combined BMDL");
            foreach (Match m in bmds)
                Assert.True(combined < double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
            // The combined BMDL must lie between 20% of the combined BMD and the combined BMD
            // itself.
            Assert.InRange(lower, combined * 0.2, combined);
        }

        [Fact]
        public void ARowWithAMissingDataFileIsLoggedAndCounted()
        {
            Directory.CreateDirectory(Dir);
            string missing = Path.Combine(Dir, "nothere.dax");
            string tum = WriteTum("missing.tum", Path.Combine(Dir, "missing.out"),
                WriteDax(Path.Combine(Dir, "t1.dax"), "Dose N Inc", "0 50 1", "50 50 5", "100 50 12", "200 50 25"), WriteOpt(Path.Combine(Dir, "deg2.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc", "DEGP=2"),
                missing, WriteOpt(Path.Combine(Dir, "deg1.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc", "DEGP=1"));

            // Return code 1 here matches the single row whose data file was never written.
            Assert.Equal(1, CMiscellaneous.doConsoleRun(tum));
            Assert.Contains(missing + " could not be processed.",
                File.ReadAllText(Path.Combine(CMiscellaneous.getBMDS_HOME(), "problem.log")));
        }
    }
}
