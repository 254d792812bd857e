/*
 * Plain holder for one session entry's group, model, dataset and option file strings, with
 * read-write properties over private fields.
 */
namespace BMDS20
{
    public class CsessionItem
    {
        /// <summary>
        /// Arguments are stored as given, so a null argument replaces the empty-string default of
        /// its field.
        /// </summary>
        public CsessionItem(string sGrp, string sMod, string sData, string sOpt)
        {
            group = sGrp;
            model = sMod;
            dataset = sData;
            optionfile = sOpt;
        }

        public string Group
        {
            get { return group; }
            set { group = value; }
        }
        public string Model
        {
            get { return model; }
            set { model = value; }
        }
        public string Dataset
        {
            get { return dataset; }
            set { dataset = value; }
        }
        public string Optionfile
        {
            get { return optionfile; }
            set { optionfile = value; }
        }

        private string group = "";
        private string model = "";
        private string dataset = "";
        private string optionfile = "";
    }
}
