/*
 * Represents the Weibull dichotomous model. Each constructor names the model; the file-based ones
 * also load data and call InitWeibull. The grid and map constructors pass their data to the base
 * class and skip InitWeibull, so they do not set the options row.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace BMDS20
{
	public class CWeibull : CDichotomous
	{
		// Default Constructor
		public CWeibull()
		{
			ModelName = "Weibull";
			InitWeibull();
		}

		public CWeibull(string sDataFile)
		{
			ModelName = "Weibull";
			DataFile = sDataFile;
			// The data file is read only when no data map is loaded yet, so an already filled map
			// is kept.
			if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
			InitWeibull();
		}

		public CWeibull(DataGridView dataGridView1): base(dataGridView1)
		{
			ModelName = "Weibull";
		}

		public CWeibull(Dictionary<string, List<string>> dMap): base(dMap)
		{
			ModelName = "Weibull";
		}

		public CWeibull(string sDataFile, string sSetFile)
		{
			ModelName = "Weibull";
			SettingFile = sSetFile;
			DataFile = sDataFile;
			if (dataMap == null || dataMap.Count == 0) readDax2Datamap();
			InitWeibull();
		}

		public override string ToString()
		{
			return this.ModelName + "->" + base.ToString();
		}

		public bool InitWeibull()
		{
			bool theFlag = true;

			// The options row is fixed at 5 for this model, and the method always returns true.
			this.m_naOptionsRow = 5;

			return theFlag;
		}
	}
}
