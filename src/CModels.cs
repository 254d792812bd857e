using System.Collections.Generic;

namespace BMDS20
{
    /// <summary>
    /// The purpose of this class is to store descriptive attributes of a given model.  This 
    /// way the full model name can be defined at the (base) class level (i.e. Polynomial) as well as 
    /// the (base) 'modelType' (no point entered vs. point entered) and 
    /// retrieved at the (sub) class level (i.e Polynomial 2 Degree 
    /// where user enters 2 point).
    /// </summary>
    public class CModels<K,T> where T : class
    {
        /// <summary>
        /// Keys are unique; a later add with an existing key is ignored, so the first stored
        /// attributes win.
        /// </summary>
        private Dictionary<K, T> adModels = new Dictionary<K, T>();

        /// <summary>
        /// Silently does nothing when the key is already present, rather than replacing or
        /// throwing.
        /// </summary>
        public void addModel(K sKey, T modelAttr)
        {

            if (!adModels.ContainsKey(sKey))
            {
                    adModels.Add(sKey, modelAttr);
            }
        }

        public void deleteModels()
        {
            adModels.Clear();
        }


        /// <summary>
        /// method that retrieves the back a class
        /// </summary>
        /// <param name="sKey">key to class</param> 
        /// <returns>stored class, or default if the key is unknown</returns>
        public T getModel(K sKey)
        {

            if (adModels.ContainsKey(sKey))
            {
                return adModels[sKey];
            }
            else
            {
                // For a reference type T this is null, so callers must check before use.
                return default(T);
            }
        }


        /// <summary>
        /// method that returns number of Classes
        /// </summary>
        /// <returns>Number of Classes</returns>
        public int getLength()
        {
            return adModels.Count;

        }


        /// <summary>
        /// Returns the keys boxed as objects, in dictionary enumeration order, sized to the current
        /// count.
        /// </summary>
        public object[] getNames()
        {

            object[] aKeys = new object[this.getLength()];
            Dictionary<K, T>.KeyCollection Keys = adModels.Keys;

            int i  = 0;

            foreach (K Key in Keys)
            {
                aKeys[i++] = Key;
            }
            return aKeys;
        }
    }
}
