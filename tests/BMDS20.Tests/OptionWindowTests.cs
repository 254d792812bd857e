/*
 * Tests open the option windows from a session window and from a multi-tumor window, and also
 * construct the two option window types (optionsFrm, optionFrm) directly. Each test writes a
 * dichotomous data file and option files into its own folder, which Dispose deletes. The windows
 * are reached through reflection helpers that call private handlers and read fields found anywhere
 * up the class chain. Drive runs a UI timer while the caller's modal option window waits: on each
 * tick it clicks any visible Yes button, otherwise it posts the test's action once and then posts
 * a Close, so the test's ShowDialog call can return. After that the test checks the grid cells and
 * the XML values saved in the option files.
 */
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
    public class OptionWindowTests : Home, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and main
        /// window, and Dispose removes both afterwards.
        /// </summary>
        readonly string dir = Folder("optwin");
        readonly mainForm main = new mainForm();

        public void Dispose() { main.Dispose(); Directory.Delete(dir, true); }

        /// <summary>
        /// Overloads are resolved from the argument types: EventArgs values match an EventArgs
        /// parameter, a Form passed as sender matches an object parameter, and any other argument
        /// matches by its runtime type; a null argument would throw at GetType.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                args.Select(a => a is EventArgs ? typeof(EventArgs) : a is Form ? typeof(object) : a.GetType()).ToArray(), null).Invoke(o, args);
        }

        static T Get<T>(object o, string name)
        {
            // GetField does not return private fields that a base class declares, so each type up
            // the chain is searched in turn, down to Object.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            // Reached only when no class in the chain declares the field.
            throw new MissingFieldException(name);
        }

        /// <summary>A dichotomous data file with the given dose column name.</summary>
        string Dax(string name, string dose)
        {
            // Every row carries the same value twice, under the named dose element and under Conc,
            // so either column can be chosen as DOSE: "10,50,8" becomes
            // <Dose>10</Dose><Conc>10</Conc><N>50</N><Inc>8</Inc>.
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
            // Finds the first element with that name anywhere in the file; a code the file lacks
            // fails with a null reference.
            return x.SelectSingleNode("//" + code).InnerText;
        }

        /// <summary>An option file from the SysData template with the given codes set.</summary>
        string Opt(string name, params string[] codeValues)
        {
            // The template is loaded so that every code the windows expect is present, and only
            // the named codes are changed.
            XmlDocument x = new XmlDocument();
            x.Load(Path.Combine(CMiscellaneous.getBMDS_HOME(), "SysData", "Setting.xml"));
            // The arguments are code/value pairs, so an odd count throws at codeValues[i + 1], and
            // a code missing from the template throws at the null node.
            for (int i = 0; i < codeValues.Length; i += 2)
                x.SelectSingleNode("//" + codeValues[i]).InnerText = codeValues[i + 1];
            string path = Path.Combine(dir, name);
            x.Save(path);
            return path;
        }

        static DataGridViewRow Row(DataGridView g, int i, string group, string model, string dax, string opt)
        {
            DataGridViewRow row = g.Rows[i];
            row.Cells["groupCol"].Value = group;
            row.Cells["modelNameCol"].Value = model;
            row.Cells["datFullPathCol"].Value = dax;
            row.Cells["dataCol"].Value = Path.GetFileName(dax);
            row.Cells["setFullPathCol"].Value = opt;
            row.Cells["setCol"].Value = Path.GetFileName(opt);
            return row;
        }

        /// <summary>
        /// The form itself is passed as sender, which Call matches to the handler's object
        /// parameter.
        /// </summary>
        static void Click(object o, string handler) { Call(o, handler, o, EventArgs.Empty); }

        /// <summary>Runs act on the next modal option window (and answers Yes to any message box)
        /// while the caller's ShowDialog waits.</summary>
        static Timer Drive(Action<optionBaseFrm> act)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop of ShowDialog.
            Timer t = new Timer { Interval = 300 };
            int step = 0;
            t.Tick += (s, e) =>
            {
                Form[] open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                // The "&" is removed because a button's text may carry a mnemonic marker before
                // the letter.
                Button yes = open.Where(f => !(f is optionBaseFrm)).SelectMany(All).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                optionBaseFrm opt = open.OfType<optionBaseFrm>().FirstOrDefault(f => f.Modal);
                // A Yes button is answered before anything else on every tick, so prompts raised
                // by the action or by Close do not block the sequence.
                if (yes != null) yes.PerformClick();
                else if (opt != null && step == 0) { step = 1; opt.BeginInvoke((Action)(() => { act(opt); step = 2; })); }
                else if (opt != null && step == 2) { step = 3; opt.BeginInvoke((Action)opt.Close); }
            };
            t.Start();
            // The caller disposes the timer with using, which stops it after ShowDialog returns.
            return t;
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            // Lists all descendant controls depth first, each control before its own children, so
            // buttons inside panels are found.
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));
        }

        [Fact]
        public void SessionNewOptionFileReachesTheGrid()
        {
            string dax = Dax("new.dax", "Dose"), opt = Path.Combine(dir, "new.opt");
            sessionForm ssn = new sessionForm { MdiParent = main };
            ssn.InitVariables(false);
            DataGridView g = Get<DataGridView>(ssn, "ssnDGridView");
            DataGridViewRow row = g.Rows[0];
            row.Cells["groupCol"].Value = "Dichotomous";
            row.Cells["modelNameCol"].Value = "Logistic";
            row.Cells["datFullPathCol"].Value = dax;
            row.Cells["dataCol"].Value = "new.dax";
            // The current cell and the private clicked cell both point at the option column, which
            // is how doOptionFile knows the row and column to act on.
            g.CurrentCell = row.Cells["setCol"];
            typeof(sessionForm).GetField("mrClickedCell", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ssn, row.Cells["setCol"]);
            using (Drive(f =>
            {
                ((ComboBox)f.aColCtrl["DOSE"]).SelectedItem = "Conc";
                ((ComboBox)f.aColCtrl["NSUB"]).SelectedItem = "N";
                ((ComboBox)f.aColCtrl["INCD"]).SelectedItem = "Inc";
                // Saving straight to a path skips the file dialog; bDataChanged is then cleared so
                // the window counts as saved when Drive closes it.
                Assert.True((bool)Call(f, "saveAllDGV2Xml", opt));
                f.bDataChanged = false;
            }))
                Call(ssn, "doOptionFile", eToDo.create);
            // The grid is expected to take the path of the file saved in the option window.
            Assert.Equal(opt, row.Cells["setFullPathCol"].Value);
            Assert.Equal("Conc", Code(opt, "DOSE"));
        }
    

        [Fact]
        public void SessionEditedDoseColumnReachesTheOtherOptionFiles()
        {
            string dax = Dax("a.dax", "Dose");
            string a = Opt("a.opt", "DOSE", "Dose", "NSUB", "N", "INCD", "Inc");
            // Both rows use the same data file, and b has its own BMR so the test can check that
            // only DOSE is carried over to it.
            string b = Opt("b.opt", "DOSE", "Dose", "NSUB", "N", "INCD", "Inc", "BMR", "0.2");
            sessionForm ssn = new sessionForm { MdiParent = main };
            ssn.InitVariables(false);
            Call(ssn, "addNewRecord", 1);
            DataGridView g = Get<DataGridView>(ssn, "ssnDGridView");
            DataGridViewRow row = Row(g, 0, "Dichotomous", "Logistic", dax, a);
            Row(g, 1, "Dichotomous", "Probit", dax, b);
            g.CurrentCell = row.Cells["setCol"];
            typeof(sessionForm).GetField("mrClickedCell", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ssn, row.Cells["setCol"]);
            eLastAct last = eLastAct.none;
            using (Drive(f =>
            {
                ((ComboBox)f.aColCtrl["DOSE"]).SelectedItem = "Conc";
                Click(f, "saveButton_Click");
                // The handler is attached inside the action so that LastAct is read when the
                // window closes, after saving.
                f.FormClosed += (s, e) => last = f.LastAct;
            }))
                Call(ssn, "doOptionFile", eToDo.edit);
            // savedChgCol is the result expected when a save changes a column mapping; the new
            // DOSE then appears in the other row's file while b's BMR of 0.2 is kept.
            Assert.Equal(eLastAct.savedChgCol, last);
            Assert.Equal("Conc", Code(a, "DOSE"));
            Assert.Equal("Conc", Code(b, "DOSE"));
            Assert.Equal("0.2", Code(b, "BMR"));
            Assert.Equal(a, row.Cells["setFullPathCol"].Value);
        }

        [Fact]
        public void MultiTumorNewAndEditedOptionFilesReachTheGrid()
        {
            string dax = Dax("t.dax", "Dose"), opt = Path.Combine(dir, "t.opt");
            CRunParams rp = new CRunParams(eToDo.create, "", "", "", "", null);
            multiTumorForm tum = new multiTumorForm(main, ref rp);
            tum.InitVariables(false);
            DataGridView g = Get<DataGridView>(tum, "dataGridView1");
            // Column 3 gets the data path and column 4 is emptied; after the create step, column 4
            // is expected to hold the new option path and column 2 its short name.
            g.Rows[0].Cells[3].Value = dax;
            g.Rows[0].Cells[4].Value = "";
            typeof(multiTumorForm).GetField("mrClickedCell", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tum, g.Rows[0].Cells[2]);
            using (Drive(f =>
            {
                // The multi-tumor grid is expected to open optionFrm, not optionsFrm.
                Assert.IsType<optionFrm>(f);
                ((ComboBox)f.aColCtrl["DOSE"]).SelectedItem = "Dose";
                ((ComboBox)f.aColCtrl["NSUB"]).SelectedItem = "N";
                ((ComboBox)f.aColCtrl["INCD"]).SelectedItem = "Inc";
                Assert.True((bool)Call(f, "saveAllDGV2Xml", opt));
                f.bDataChanged = false;
            }))
                Call(tum, "doOption", eToDo.create);
            Assert.Equal(opt, g.Rows[0].Cells[4].Value);
            Assert.Equal("t.opt", g.Rows[0].Cells[2].Value);
            string other = Path.Combine(dir, "t2.opt");
            using (Drive(f =>
            {
                ((CheckBox)f.aOtherCtrl["BMDLC"]).Checked = false;
                f.aOtherCtrl["BMR"].Text = "0.05";
                // Save As writes through the same path once its dialog names the file.
                Assert.True((bool)Call(f, "saveAllDGV2Xml", other));
                f.bDataChanged = false;
            }))
                Call(tum, "doOption", eToDo.edit);
            Assert.Equal(other, g.Rows[0].Cells[4].Value);
            Assert.Equal("0", Code(other, "BMDLC"));
            Assert.Equal("0.05", Code(other, "BMR"));
            Assert.Equal("Dose", Code(other, "DOSE"));
        }

        [Fact]
        public void ProceedWithADataPathOfSlashesNamesTheOutFileBesideTheData()
        {
            string dax = Dax("r.dax", "Dose");
            // Only the constructor runs here: with a data path and no option file, the model's out
            // file is expected to be named with .out inside the data file's folder.
            CRunParams rp = new CRunParams(eToDo.run, "Logistic", "Dichotomous", dax, null, null);
            using (optionsFrm f = new optionsFrm(main, ref rp, null))
            {
                Assert.StartsWith(dir, f.moModel.OutFile);
                Assert.EndsWith(".out", f.moModel.OutFile);
            }
        }

        [Fact]
        public void SaveAfterSaveAsWritesTheNewFile()
        {
            string dax = Dax("s.dax", "Dose");
            string opt = Opt("s.opt", "DOSE", "Dose", "NSUB", "N", "INCD", "Inc", "BMR", "0.3"), other = Path.Combine(dir, "s2.opt");
            CRunParams rp = new CRunParams(eToDo.edit, "Multistage-Cancer", "Dichotomous", dax, opt, null);
            using (optionFrm f = new optionFrm(main, ref rp))
            {
                Assert.True(f.InitVariables(true));
                // Save As writes through the same path once its dialog names the file.
                Assert.True((bool)Call(f, "saveAllDGV2Xml", other));
                f.aOtherCtrl["BMR"].Text = "0.05";
                Click(f, "saveButton_Click");
            }
            Assert.Equal("0.05", Code(other, "BMR"));
            Assert.Equal("0.3", Code(opt, "BMR"));
        }

        [Fact]
        public void ResetToDefaultsInBothWindows()
        {
            string dax = Dax("d.dax", "Dose");
            foreach (string model in new[] { "Logistic", "Multistage-Cancer" })
            {
                string opt = Opt(model + ".opt", "DOSE", "Dose", "NSUB", "N", "INCD", "Inc", "BMR", "0.3", "BMDLC", "0");
                CRunParams rp = new CRunParams(eToDo.edit, model, "Dichotomous", dax, opt, null);
                // Logistic is checked with optionsFrm and Multistage-Cancer with optionFrm, so the
                // default reset is covered in both window types.
                optionBaseFrm f = model == "Logistic" ? (optionBaseFrm)new optionsFrm(main, ref rp, null) : new optionFrm(main, ref rp);
                Assert.True(f.InitVariables(true));
                Assert.Equal("0.3", f.aOtherCtrl["BMR"].Text);
                Click(f, "defaultButton_Click");
                Click(f, "saveButton_Click");
                // After the reset, BMR 0.3 is expected to become 0.1 and BMDLC 0 to become 1,
                // while the DOSE column mapping stays as it was.
                Assert.Equal("0.1", Code(opt, "BMR"));
                Assert.Equal("1", Code(opt, "BMDLC"));
                Assert.Equal("Dose", Code(opt, "DOSE"));
                Assert.Equal(eLastAct.saved, f.LastAct);
                // Disposed by hand because the window is made inside the loop without a using
                // block.
                f.Dispose();
            }
        }
    }
}
