/*
 * Keeps a named set of column entries, each holding a value and a state, and moves their values
 * between memory and XML storage. The entries come from form controls, grid rows, addColumn, or
 * the "Col" option variables of a model that readOption builds. doRemember and Remembering then
 * either read stored values into the entries or write the entries out. The target is either the
 * shared Remember.xml store, where DataFile elements are keyed by the data file's name, or an
 * option file reached through an XPath selection. readOption sets the option file, data file and
 * selection before reading, and the group name it records steers getLastValidNameValue.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Security;

namespace BMDS20 {
   public class CRemember {
      private string dataFile;
      /// <summary>
      /// Shared store: read mode loads it, and save, write and append overwrite it whenever no
      /// option file is in use.
      /// </summary>
      private string xmlRemFile = CMiscellaneous.getBMDS_HOME() + "Sysdata\\Remember.xml";
      private string sSelection;
      private string sOptFile;
      /// <summary>
      /// Set from the model's GroupName by readOption; while it is empty, getLastValidNameValue
      /// never stops early.
      /// </summary>
      private string sModelGroup;

      /// <summary>
      /// read copies stored element values into the entries; save and write put entry values into
      /// stored elements; append builds a new DataFile element from the stored layout.
      /// </summary>
      public enum remind {
         read, write, append, save
      }

      /// <summary>
      /// Entries are keyed by name, and Remembering looks up XML element names here, so a key must
      /// equal an element name exactly to be read or written.
      /// </summary>
      private CModels<string, CColAttr<string>> adCols = new CModels<string, CColAttr<string>>();

      public CRemember() {
         sOptFile = "";
         sSelection = "";
         dataFile = "";
         sModelGroup = "";
      }

      /// <summary>
      /// Each control becomes an entry keyed by its Name, with Text as the value and AccessibleName
      /// as the state.
      /// </summary>
      public CRemember(string dFile, Dictionary<string, Control> aCtrl) {
         sOptFile = "";
         sSelection = "";
         sModelGroup = "";
         dataFile = dFile;
         CColAttr<string> cCol;
         foreach (string sKey in aCtrl.Keys) {
            cCol = new CColAttr<string>();
            cCol.Value = aCtrl[sKey].Text;
            cCol.State = aCtrl[sKey].AccessibleName;
            adCols.addModel(aCtrl[sKey].Name, cCol);
         }
      }
      /// <summary>
      /// Cell 2 gives the key, cell 1 the value and cell 4 the state; a null cell value makes
      /// ToString throw.
      /// </summary>
      public CRemember(string dFile, DataGridViewRowCollection inRows) {
         sOptFile = "";
         sSelection = "";
         sModelGroup = "";
         dataFile = dFile;
         for (int i = 0; i < inRows.Count; i++) {
            CColAttr<string> cCol = new CColAttr<string>();
            cCol.Value = inRows[i].Cells[1].Value.ToString();
            cCol.State = inRows[i].Cells[4].Value.ToString();
            adCols.addModel(inRows[i].Cells[2].Value.ToString(), cCol);
         }
      }
      public CRemember getRemember() {
         return this;
      }
      public string Selection {
         get { return sSelection; }
         set { sSelection = value; }
      }
      public string OptionFile {
         get { return sOptFile; }
         set { sOptFile = value; }
      }

      public int getLength() {
         return adCols.getLength();
      }
      private CColAttr<string> getColumn(string sKey) {
         return adCols.getModel(sKey);
      }

      /// <summary>
      /// Returns false and changes nothing when the key has no entry.
      /// </summary>
      public bool setColumnValue(string sKey, string sValue) {
         bool bRet = true;
         CColAttr<string> cCol = getColumn(sKey);
         if (cCol != null) {
            getColumn(sKey).Value = sValue;
         } else {
            bRet = false;
         }
         return bRet;
      }
      public bool setColumnState(string sKey, string sState) {
         bool bRet = true;
         CColAttr<string> cCol = getColumn(sKey);
         if (cCol != null) {
            getColumn(sKey).State = sState;
         } else {
            bRet = false;
         }
         return bRet;
      }

      /// <summary>
      /// Unlike the setters, there is no null check here, so a null from getColumn for an unknown
      /// key throws on the property access.
      /// </summary>
      public string getColumnValue(string sKey) {
         return getColumn(sKey).Value;
      }
      public string getColumnState(string sKey) {
         return getColumn(sKey).State;
      }

      /// <summary>
      /// Expects at least three strings in the order key, value, state; fewer raise an index error.
      /// </summary>
      public void addColumn(params string[] asAttr) {
         CColAttr<string> cCol = new CColAttr<string>();
         cCol.Value = asAttr[1];
         cCol.State = asAttr[2];
         adCols.addModel(asAttr[0], cCol);
      }

      /// <summary>
      /// Returns 0 if any argument is empty, the model cannot be created or initialised, or it has
      /// no "Col" variables; otherwise it returns the read pass's count. The selection set here
      /// makes the read use the option file whenever that file exists, and the entries are cleared
      /// before the model is even built.
      /// </summary>
      public int readOption(string sModelName, string sOptF, string sDatF) {
         int iRet = 0;
         if (string.IsNullOrEmpty(sModelName) || string.IsNullOrEmpty(sOptF) || string.IsNullOrEmpty(sDatF))
               return iRet;
         if (getLength() > 0) {//memory is not empty
            adCols.deleteModels();
         }        
         OptionFile = sOptF;
         dataFile = sDatF;
         Selection =  "/Settings/Columns";
         CBMDSModel cM = CMiscellaneous.createModel(sModelName, sDatF, sOptF);
         if (cM == null) {
            return 0;
         } else {
            if (cM.InitVariables(null)) {
               sModelGroup = cM.GroupName;
               Dictionary<string, varInfo>.KeyCollection vi = cM.optionVars.Keys;
               CColAttr<string> con;
               foreach (string key in vi){
                  if (cM.optionVars[key].Location == "Col") {
                     con = new CColAttr<string>();
                     con.Value = cM.optionVars[key].Value;
                     con.State = cM.optionVars[key].State;
                     adCols.addModel(cM.optionVars[key].Name, con);
                  }
               }
               if (getLength() == 0)
                  return 0;
               iRet = doRemember(remind.read);
            }
         }
         return iRet;
      }

      /// <summary>
      /// Keeps the last entry with a non-empty name and value, in getNames order. For example, with
      /// A="1", MEAN="2" and B="3" and a group containing "Continuous", the loop stops at MEAN and
      /// yields MEAN or "2"; in any other group it yields B or "3". Any sWhat other than "Value"
      /// returns the name.
      /// </summary>
      public string getLastValidNameValue(string sWhat) {
         if (adCols.getLength() == 0)
            return "";
         string retNam="", retVal = "";
         object[] oCN = adCols.getNames();
         CColAttr<string> cCol;
         for (int i = 0; i < oCN.Length; i++) {
            cCol = adCols.getModel(oCN[i].ToString());
            if (cCol == null) continue;
            if (!string.IsNullOrEmpty(oCN[i].ToString()) && !string.IsNullOrEmpty(cCol.Value)) {
               retNam = oCN[i].ToString();
               retVal = cCol.Value;
               if (!string.IsNullOrEmpty(sModelGroup) && (sModelGroup.Contains("Continuous") || sModelGroup.Contains("Nested")) && (retNam == "INCD" || retNam == "MEAN"))
                  break;
            }
         }
         if (sWhat == "Value") return retVal;
         return retNam;
      }

      /// <summary>
      /// When a save pass matches no DataFile entry and returns 0, a write pass is tried, which
      /// claims an entry with an empty or missing FileName. If that also returns 0, an append pass
      /// inserts a new entry.
      /// </summary>
      public int doRemember(remind me) {
         int iRet = 0;
         if (me == remind.save) {
            iRet = Remembering(me);
         }
         if (me == remind.save && iRet == 0) {//save and something wrong, old created files, try other ways
            iRet = Remembering(remind.write);
            if (iRet == 0) {
                iRet = Remembering(remind.append);
            }
         } else {
            iRet = Remembering(me);
         }
         return iRet;
      }
      /// <summary>
      /// Shows one message box for each validation event raised while reading.
      /// </summary>
      void ValidationCallBack(object sender, ValidationEventArgs e) {
         MessageBox.Show(String.Format("Validation error: {0}", e.Message), "Validation Error");
      }
      /// <summary>
      /// Returns 1 when a matching node was processed and 0 otherwise; file changes are saved only
      /// after a match.
      /// </summary>
      private int Remembering(remind me) {
         string sEle, sFile, sTmp;
         // An option file is used only when both the selection and the file name are set and the
         // file exists; otherwise the shared store is used.
         bool useLocalXML = (!string.IsNullOrEmpty(Selection) && !string.IsNullOrEmpty(OptionFile) && File.Exists(OptionFile));
         XmlReaderSettings settings = new XmlReaderSettings();
         if (useLocalXML) {
            settings.Reset();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;
            settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

         } else {
            settings.Schemas.Add("", CMiscellaneous.getBMDS_HOME() + @"Sysdata\Remember.xsd");
         }
         // Every mode except read works on a copy of the shared store in Reminder.xml. The changed
         // document is then saved back over the shared store, so a failed pass leaves the store
         // untouched. An option file is edited and saved in place instead.
         if (me != remind.read) {
            sTmp = CMiscellaneous.getBMDS_HOME() + @"Sysdata\Reminder.xml";
         } else {
            sTmp = xmlRemFile;
         }
 
         if (useLocalXML){
             sTmp = OptionFile;
         }

         // The working copy is rebuilt from Remember.xml on each non-read pass, so edits never
         // build on an earlier failed pass.
         if (me != remind.read && !useLocalXML) {
            FileInfo fi = new FileInfo(sTmp);
            if (fi.Exists) fi.Delete();
            FileInfo fm = new FileInfo(xmlRemFile);
            fm.CopyTo(sTmp);
         }

         XmlReader reader = XmlReader.Create(sTmp, settings);        
         XmlDocument doc = new XmlDocument();
         doc.Load(reader);
         StringBuilder sb = new StringBuilder();
         // For write, the name to match becomes empty, so only an entry whose FileName is empty or
         // missing is matched; other modes match the data file's bare name, not its full path.
         if (me != remind.write) {
            sTmp = Path.GetFileName(dataFile);
            sb.Append("<DataFile FileName=\"" + SecurityElement.Escape(sTmp) + "\">\n");
         } else {
            sTmp = "";
         }
         XPathNavigator nav = doc.CreateNavigator();
         XPathNodeIterator it = nav.Select((useLocalXML) ? Selection : "/Remember/DataFile");
         XPathNavigator info;
         int iRet = 0;
         for (int i = 0; i < it.Count; i++) {
            it.MoveNext();
            info = it.Current;
            sFile = info.GetAttribute("FileName", "");
            // Append and option-file passes take the first selected node whatever its name; every
            // pass handles at most one node.
            if ((sFile == sTmp) || (me == remind.append) || useLocalXML) {
               XPathNodeIterator e = info.SelectDescendants(XPathNodeType.Element, false);
               if (me == remind.write) {
                  XPathNavigator nvIn = e.Current.Clone();
                  // The iterator has not moved yet, so Current is still the DataFile node itself,
                  // and its FileName attribute is rewritten (or added) here.
                  if (nvIn.MoveToAttribute("FileName", string.Empty))
                     nvIn.SetValue(Path.GetFileName(dataFile));
                  else
                     nvIn.CreateAttribute("", "FileName", "", Path.GetFileName(dataFile));
               }
               XPathNavigator nv;
               while (e.MoveNext()) {
                  nv = e.Current;
                  sEle = nv.Name;
                  if (adCols.getModel(sEle) != null) {
                     if (me == remind.save || me == remind.write) {
                        nv.SetValue(adCols.getModel(sEle).Value);
                     } else if (me == remind.append) {
                        sb.Append("<" + sEle + ">" + SecurityElement.Escape(adCols.getModel(sEle).Value) + "</" + sEle + ">\n");
                     } else {
                        // Elements with no matching entry leave the entries unchanged in read
                        // mode.
                        adCols.getModel(sEle).Value = nv.Value;
                     }
                  } else {
                     if (me == remind.append) {
                        sb.Append("<" + sEle + "></" + sEle + ">\n");
                     } else {
                        // In read mode this only clears the loaded document, which is never saved
                        // for read.
                        nv.SetValue(string.Empty);
                     }
                  }
               }
               if (me == remind.append) {
                  sb.Append("</DataFile>");
                  // The new entry holds every element of the matched one, filled from matching
                  // entries or left empty, and goes just before it.
                  info.InsertBefore(sb.ToString());
               }
               iRet++;
               break;
            }
         }
         // The reader must be closed first, because in option-file mode the writer below reopens
         // the very file it was reading.
         reader.Close();
         if (iRet > 0) {
            if (me == remind.save || me == remind.append || me == remind.write) {
               try {
                  doc.PreserveWhitespace = true;
                  XmlTextWriter tw = new XmlTextWriter(useLocalXML ? OptionFile : xmlRemFile, null);
                  tw.Formatting = Formatting.Indented;
                  tw.Indentation = 1;
                  tw.IndentChar = '\t';
                  doc.Save(tw);
                  tw.Close();
               } catch (Exception ex) {
                  sEle = ex.Message;
               }
            }
         }
         return iRet;
      }
   }
}
