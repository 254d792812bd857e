/*
 * Holds a pair of values of one type for an option column: the value at index 0 and the state at
 * index 1, reached through the Value and State properties.
 */
using System.Windows.Forms;
using sbsCbo;

namespace BMDS20
{

    public class CColAttr<T>
    {
        public enum colAttr {Value = 0, State} ;
        private T[] aColAttr;


        public CColAttr()
        {
            aColAttr = new T[(int)colAttr.State + 1];
        }

        /// <summary>
        /// Copies the given values in order, so the first becomes Value and the second State;
        /// reading or writing State needs at least two values.
        /// </summary>
        public CColAttr(params T[] asAttr)
        {
            int iLen = asAttr.Length;
            aColAttr = new T[iLen];
            for (int i = 0; i < iLen; i++)
            {
                aColAttr[i] = asAttr[i];
            }

        }

        public T Value
        {
            get
            {
                return (aColAttr[(int)colAttr.Value]);
            }
            set
            {
                aColAttr[(int)colAttr.Value] = value;
            }
        }
        public T State
        {
            get
            {
                return aColAttr[(int)colAttr.State];
            }
            set
            {
                aColAttr[(int)colAttr.State] = value;
            }
        }
    }
}
