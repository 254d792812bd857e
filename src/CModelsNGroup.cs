/*
 * Keeps a keyed lookup of models or groups. The first value added for a key is kept, and looking
 * up an absent key gives null instead of throwing, which is why T must be a reference type.
 */
using System.Collections.Generic;

namespace BMDS20
{
    public class CModelsNGroup<K, T> where T : class
    {
        private Dictionary<K, T> modelNGroup = new Dictionary<K, T>();

        public void addModelNGroup(K k, T t)
        {
            if (!modelNGroup.ContainsKey(k)) modelNGroup.Add(k, t);
        }

        public T getModelNGroup(K k)
        {
            return modelNGroup.ContainsKey(k) ? modelNGroup[k] : null;
        }

        public int getLength()
        {
            return modelNGroup.Count;
        }

        public object[] getNames()
        {
            // Keys are copied in the dictionary's enumeration order into a plain object array.
            object[] oKeys = new object[getLength()];
            Dictionary<K, T>.KeyCollection keys = modelNGroup.Keys;
            int i = 0;
            foreach (K key in keys) oKeys[i++] = key;
            return oKeys;
        }
    }
}
