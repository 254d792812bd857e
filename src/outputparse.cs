using System;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// class CoutParsedKey;
    /// implements a key for an associated array of CMapStrKeyToStrArray
    /// The assocatiated array is a list of RTBox output messages
    /// </summary>
    public class CoutParsedKey
    {
        /// <summary>
        /// The key is stored trimmed, and isKeyEqualTo compares without regard to case.
        /// </summary>
        private string msKey;
        private CoutParser[] maOutParser;

        /// <summary>
        /// default constructor
        /// </summary>
        public CoutParsedKey() { }

        /// <summary>
        /// constructor: msKey is why we are creating this class instantiation
        /// </summary>
        /// <param name="sKey">why?</param>
        public CoutParsedKey(string sKey)
        {
            // A null sKey throws here. It is trimmed before the copy, so the stored key never has
            // surrounding whitespace.
            sKey = sKey.Trim();
            msKey = new string(sKey.ToCharArray());
        }

        /// <summary>
        /// test if the msKey is equal to sKeyWhat
        /// </summary>
        /// <param name="sKeyWhat">the string to test against</param>
        /// <returns>yes or no</returns>
        public bool isKeyEqualTo(string sKeyWhat)
        {
            // Both sides are trimmed and uppercased, so " probit " matches "PROBIT". This needs
            // msKey set by the string constructor, because the default constructor leaves it null.
            string sKeyMod = sKeyWhat.Trim();
            sKeyMod = sKeyMod.ToUpper();
            return msKey.ToUpper() == sKeyMod;
        }

        /// <summary>
        /// add an outparsed class to this instance
        /// </summary>
        /// <param name="outParser">an outparsed object</param>
        /// <returns>number of outparsers in this instance</returns>
        public int addOutParser(CoutParser outParser)
        {
            // The array grows by one element per add, and the new count is returned. For example,
            // the first add returns 1 and the third returns 3.
            int nLen = (maOutParser == null) ? 0 : maOutParser.Length;
            if (nLen == 0)
            {
                maOutParser = new CoutParser[1];
                maOutParser[0] = outParser;
            }
            else
            {
                Array.Resize(ref maOutParser, nLen + 1);
                maOutParser[maOutParser.Length - 1] = outParser;
            }
            return maOutParser.Length;
        }
    }

    /// <summary>
    /// class CMapStrKeyToStrArray implements an associated array of string lists
    /// with "String key" being a keyword (i.e., BMDS outfile section marker). These keywords
    /// are described as "sections" in the BMDS LCB back-end program.
    /// </summary>
    public class CMapStrKeyToStrArray
    {
        /// <summary>
        /// property key associated with list of outfile lines within a "section"
        /// </summary>
        private string msKey;

        /// <summary>
        /// string of array of BMDS outfile lines;
        /// </summary>
        public System.Collections.ArrayList[] msArrayList;  //operator []

        /// <summary>
        /// default constructor
        /// </summary>
        public CMapStrKeyToStrArray()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="sKey">start of a section of lines ("section marker")</param>
        public CMapStrKeyToStrArray(string sKey)
        {
            // The key is trimmed here too, but unlike CoutParsedKey it is later compared with case
            // kept.
            this.msKey = new string(sKey.ToCharArray());
            this.msKey = this.msKey.Trim();
        }

        /// <summary>
        /// add a string array list to this instance
        /// </summary>
        /// <param name="arrList">string list</param>
        /// <returns>number of string lists in this instance</returns>
        public int addArrayList(System.Collections.ArrayList arrList)
        {
            int nLen = (msArrayList == null) ? 0 : msArrayList.Length;
            if (nLen == 0)
            {
                msArrayList = new System.Collections.ArrayList[1];
                msArrayList[0] = arrList;
            }
            else
            {
                Array.Resize(ref msArrayList, nLen + 1);
                msArrayList[msArrayList.Length - 1] = arrList;
            }
            return msArrayList.Length;
        }

        /// <summary>
        /// number of arrays of section lines in this object instance
        /// </summary>
        /// <returns></returns>
        public int getArrayLen()
        {
            // This requires at least one addArrayList call first, because msArrayList is null
            // until then.
            return msArrayList.Length;
        }

        /// <summary>
        /// test if property key equals some string
        /// </summary>
        /// <param name="skey">string to test with</param>
        /// <returns>yes or no</returns>
        public bool isKeyEqualTo(string skey)
        {
            // Only the argument is trimmed. A key stored with spaces through the keyString setter
            // will not match.
            skey = skey.Trim();
            return (this.keyString == skey);
        }

        /// <summary>
        /// property of 'keyString'
        /// </summary>
        public string keyString
        {
            get { return msKey; }
            set { msKey = value; }
        }
    } 
}
