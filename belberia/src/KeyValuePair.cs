/*
 * Stores named values as string-keyed pairs that are set once and then only read. ArrayKeyVal
 * collects such pairs in an ArrayList under a key for the whole group.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace belberia
{
    public class KeyValuePair
    {
        private  string key;
        private object value;
        public KeyValuePair(string str, object val)
        {
            key = str;
            value = val;
        }
        public string GetKey()
        {
            return key;
        }
        public Object GetValue()
        {
            return value;
        }
    }

    public class ArrayKeyVal : ArrayList
    {
        /// <summary>
        /// The key the whole list stands under.
        /// </summary>
        public object Key;

        /// <summary>
        /// Pairs keep their insertion order, and duplicate keys are not rejected.
        /// </summary>
        public void AddKeyVal(string str, object val)
        {
            this.Add(new KeyValuePair(str, val));
        }
    }
}
