using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The option windows, driven from the session and multi-tumor grids.</summary>
    public class OptionWindowTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "optwin" + Guid.NewGuid().ToString("N"));
        readonly mainForm main = new mainForm();

        public OptionWindowTests()
        {
            Directory.CreateDirectory(dir);
            // Under the test runner the home (the AppDomain base) has no trailing separator, so the
            // code's home + "SysData\\..." names siblings of the home; link them to the real folders.
            string home = CMiscellaneous.getBMDS_HOME();
            if (!home.EndsWith("/"))
                foreach (string sub in new[] { "SysData", "Sysdata", "Data", "Temp" })
                    if (!Directory.Exists(home + sub))
                        System.Diagnostics.Process.Start("ln", string.Format("-s \"{0}/{1}\" \"{0}{1}\"", home, sub)).WaitForExit();
        }

        public void Dispose() { main.Dispose(); Directory.Delete(dir, true); }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>A dichotomous data file with the given dose column name.</summary>
        string Dax(string name, string dose)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<BMDSdata>\n" +
                string.Concat(new[] { "0,50,2", "10,50,8", "50,50,20" }.Select(r => r.Split(','))
                    .Select(r => string.Format("\t<Datarows><{3}>{0}</{3}><Conc>{0}</Conc><N>{1}</N><Inc>{2}</Inc></Datarows>\n", r[0], r[1], r[2], dose))) +
                "</BMDSdata>\n");
            return path;
        }

        static string Code(string opt, string code)
        {
            XmlDocument x = new XmlDocument();
            x.Load(opt);
            return x.SelectSingleNode("//" + code).InnerText;
        }

        /// <summary>Runs act on the next modal option window (and answers Yes to any message box)
        /// while the caller's ShowDialog waits.</summary>
        static Timer Drive(Action<optionBaseFrm> act)
        {
            Timer t = new Timer { Interval = 200 };
            bool done = false;
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is optionBaseFrm && f.Visible && f.Modal && !done) { done = true; act((optionBaseFrm)f); f.BeginInvoke((Action)f.Close); return; }
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text.Replace("&", "") == "Yes" && !(f is optionBaseFrm)) { ((Button)c).PerformClick(); return; }
                }
            };
            t.Start();
            return t;
        }

        [Fact]
        public void SessionNewOptionFileReachesTheGrid()
        {
            string dax = Dax("a.dax", "Dose"), opt = Path.Combine(dir, "new.opt");
            sessionForm ssn = new sessionForm { MdiParent = main };
            ssn.InitVariables(false);
            DataGridView g = Get<DataGridView>(ssn, "ssnDGridView");
            DataGridViewRow row = g.Rows[0];
            row.Cells["groupCol"].Value = "Dichotomous";
            row.Cells["modelNameCol"].Value = "Logistic";
            row.Cells["datFullPathCol"].Value = dax;
            row.Cells["dataCol"].Value = "a.dax";
            g.CurrentCell = row.Cells["setCol"];
            typeof(sessionForm).GetField("mrClickedCell", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ssn, row.Cells["setCol"]);
            using (Drive(f =>
            {
                ((ComboBox)f.aColCtrl["DOSE"]).SelectedItem = "Conc";
                ((ComboBox)f.aColCtrl["NSUB"]).SelectedItem = "N";
                ((ComboBox)f.aColCtrl["INCD"]).SelectedItem = "Inc";
                Assert.True((bool)Call(f, "saveAllDGV2Xml", opt));
                f.bDataChanged = false;
            }))
                Call(ssn, "doOptionFile", eToDo.create);
            Assert.Equal(opt, row.Cells["setFullPathCol"].Value);
            Assert.Equal("Conc", Code(opt, "DOSE"));
        }
    }
}
