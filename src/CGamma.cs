using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace BMDS20
{
	/// <summary>
	/// Gamma dichotomous model; adds only its name and options row to CDichotomous.
	/// </summary>
	public class CGamma : CDichotomous
	{
		// Default Constructor
		public CGamma()
		{
			ModelName = "Gamma";
			InitGamma();
		}

		public CGamma(string sDataFile)
		{
			ModelName = "Gamma";
			DataFile = sDataFile;
			// Reads the data file only when nothing has already filled dataMap.
			if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
			InitGamma();
		}

		/// <summary>
		/// This constructor and the dictionary one skip InitGamma, so m_naOptionsRow keeps
		/// whatever the base sets.
		/// </summary>
		public CGamma(DataGridView dataGridView1): base(dataGridView1)
		{
			ModelName = "Gamma";
		}

		public CGamma(Dictionary<string, List<string>> dMap): base(dMap)
		{
			ModelName = "Gamma";
		}

		public CGamma(string sDataFile, string sSetFile)
		{
			ModelName = "Gamma";
			SettingFile = sSetFile;
			DataFile = sDataFile;
			if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
			InitGamma();
		}

		public override string ToString()
		{
			return this.ModelName + "->" + base.ToString();
		}

		public bool InitGamma()
		{
			bool theFlag = true;

			this.m_naOptionsRow = 5;

			return theFlag;
		}
	}
}
