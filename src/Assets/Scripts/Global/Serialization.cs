/*
 * Lets Unity serialize a Dictionary by copying it into parallel key and value lists before
 * serialization and rebuilding it from them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
namespace Global
{
    [Serializable]
    public class Serialization<TKey, TValue> : ISerializationCallbackReceiver
    {
        [SerializeField]
        List<TKey> keys;
        [SerializeField]
        List<TValue> values;
        Dictionary<TKey, TValue> target;
        public Dictionary<TKey, TValue> ToDictionary() { return target; }
        public Serialization(Dictionary<TKey, TValue> target)
        {
            this.target = target;
        }
        public void OnBeforeSerialize()
        {
            // A Dictionary's Keys and Values enumerate in matching order, so index i in both lists
            // refers to the same pair.
            keys = new List<TKey>(target.Keys);
            values = new List<TValue>(target.Values);
        }
        public void OnAfterDeserialize()
        {
            // Pairs beyond the shorter list are dropped. A duplicate key makes Add throw.
            var count = Math.Min(keys.Count, values.Count);
            target = new Dictionary<TKey, TValue>(count);
            for (var i = 0; i < count; ++i)
            {
                target.Add(keys[i], values[i]);
            }
        }
    }
}
