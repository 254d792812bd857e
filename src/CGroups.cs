using System;
using System.Collections.Generic;

namespace BMDS20
{
    /// <summary>
    /// The purpose of this class is to store objects and then to retrieve them at a later 
    /// time
    /// </summary>
    public class CGroups<K,T> where T : class
    {
        private Dictionary<K, T> aGroups = new Dictionary<K, T>();

        /// <summary>
        /// Returns true only when the key was new; an existing group is kept and false is returned.
        /// </summary>
        public Boolean addGroup(K sKey, T group)
        {
            Boolean bAddKey = false;

            if (!aGroups.ContainsKey (sKey)) 
            {
                aGroups.Add(sKey, group);
                bAddKey = true;
            }
            return bAddKey;
        }

        /// <summary>
        /// method that retrieves the back a class, given the key (group name)
        /// </summary>
        /// <param name="sKey">key to class</param> 
        /// <returns>group</returns>
        public T getGroup(K sKey)
        {

            if (aGroups.ContainsKey(sKey))
            {
                return aGroups[sKey];
            }
            else
            {
                // For a reference type T this is null when the key is unknown.
                return default(T);
            }
        }


        /// <summary>
        /// method that returns number of Classes
        /// </summary>
        /// <returns>Number of models in groups</returns>
        public int getLength()
        {
            return aGroups.Count;

        }

        /// <summary>
        /// Keys are returned boxed as objects in dictionary enumeration order.
        /// </summary>
        public object[] getGroupNames()
        {
            object[] aKeys = new object[aGroups.Count];
            int i = 0;

            Dictionary<K, T>.KeyCollection Keys = aGroups.Keys;

            foreach (K Key in Keys)
            {
                aKeys[i++] = Key;
            }
            return aKeys;
        }
    }
}
