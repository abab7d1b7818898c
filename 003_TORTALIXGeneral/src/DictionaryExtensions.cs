using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTALIX.General
{
    /// <summary>
    /// Extension methods for existing Collection types
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Looks the key up with Contains, so a key that is present with a null value returns null,
        /// not DefaultValue.
        /// </summary>
        public static object ValueOrDefault(this IDictionary Dictionary, Object Key, Object DefaultValue = null)
        {
            if (Dictionary.Contains(Key))
                return Dictionary[Key];
            else
                return DefaultValue;
        }

        public static T ValueOrDefault<T>(this IDictionary Dictionary, Object Key, T DefaultValue = default(T))
        {
            // The cast throws InvalidCastException when the stored value is not a T; only a
            // missing key yields DefaultValue.
            if (Dictionary.Contains(Key))
                return (T)Dictionary[Key];
            else
                return DefaultValue;
        }

        public static T ValueOrNewType<key, T>(this IDictionary Dictionary, key Key)
        {
            if (Dictionary.Contains(Key))
                return (T)Dictionary[Key];
            else
            {
                // T needs a public parameterless constructor. The new instance is stored under
                // Key, so later calls return the same object.
                T result = (T)Activator.CreateInstance(typeof(T));
                Dictionary.Add(Key, result);
                return result;
            }
        }


        /// <summary>
        /// Uses Add, so a key already in Dictionary throws partway through and leaves the earlier
        /// entries added.
        /// </summary>
        public static void AddRange(this IDictionary Dictionary, IDictionary Source)
        {
            foreach (DictionaryEntry entry in Source)
                Dictionary.Add(entry.Key, entry.Value);
        }

        /// <summary>
        /// Adds a type T to the dictionary only if the key Key doesn't already exist
        /// </summary>
        /// <returns>True if the item was added, false if it already existed</returns>
        public static bool AddIfNotExists<key, value>(this IDictionary Dictionary, key Key, value Value)
        {
            if (Dictionary.Contains(Key))
                return false;
            else
            {
                Dictionary.Add(Key, Value);
                return true;
            }
        }

        //! Adds or Sets the dictionary item, depending on whether it already exists or not
        public static void AddOrSet<key, value>(this IDictionary Dictionary, key Key, value Value)
        {
            if (Dictionary.Contains(Key))
                Dictionary[Key] = Value;
            else
                Dictionary.Add(Key, Value);
        }
    }
}
