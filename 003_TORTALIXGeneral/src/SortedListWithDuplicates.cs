/*
 * Keeps values ordered by a separate key that may repeat, using two parallel lists, _Keys and
 * _Values. Every add and remove changes both lists at the same index, so position i always pairs
 * key i with value i. Only Add(Key, Value) and the AddRange overloads insert entries, and each
 * entry goes after every existing entry with an equal key, so equal keys keep their insertion
 * order. The IList and ICollection members read, remove or replace values by position or by
 * equality; the plain Insert and Add(item) throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace TORTALIX.General
{
    public class SortedListWithDuplicates<TKey, TValue> : IList<TValue>, ICloneable
    {
        public SortedListWithDuplicates(bool Reversed = false)
        {
            _Reversed = Reversed;
        }

        public SortedListWithDuplicates(IComparer<TKey> Comparer, bool Reversed = false)
        {
            _Comparer = Comparer;
            _Reversed = Reversed;
        }

        public List<TValue> Values
        {
            get
            {
                return _Values;
            }
        }

        public TKey GetKey(int Index)
        {
            return _Keys[Index];
        }

        //IList (not inplemented - Insert)
        public int IndexOf(TValue item)
        {
            return _Values.IndexOf(item);
        }

        public int IndexOfFirstKeyMatch(TKey Key)
        {
            // Finds the key by the default equality of TKey, not by the comparer given to the
            // constructor.
            return _Keys.IndexOf(Key);
        }

        public void RemoveFirstKeyMatch(TKey Key)
        {
            // When no key matches, the index is -1 and List.RemoveAt throws
            // ArgumentOutOfRangeException.
            RemoveAt(IndexOfFirstKeyMatch(Key));
        }

        public void Insert(int index, TValue item)
        {
            throw new Exception("You cannot insert into a SortedListWithDuplicates, use Add(TKey Key, TValue Value)");
        }

        public void RemoveAt(int index)
        {
            _Keys.RemoveAt(index);
            _Values.RemoveAt(index);
        }

        public TValue this[int index]
        {
            get
            {
                return _Values[index];
            }
            set
            {
                // Replaces only the value; the key at that index is unchanged, so the order stays
                // valid.
                _Values[index] = value;
            }
        }

        //ICollection(not inplemented - Add)
        public void Add(TValue item)
        {
            throw new Exception("With SortedListWithDuplicates you must use Add(TKey Key, TValue Value)");
        }

        public void Add(TKey Key, TValue Value)
        {
            // Fast path: when the list is empty or the last key is not greater than the new one,
            // the entry is appended at once. Otherwise the scan inserts the entry before the first
            // key that is strictly greater. Example: with keys 1, 3, 3, 5 and a new 3, the last
            // key 5 is greater, so the scan stops at index 3 and gives 1, 3, 3, 3, 5; a new 6 is
            // simply appended.
            if ((_Keys.Count == 0) || ((Compare(_Keys[_Keys.Count - 1], Key) > 0)))
            {
                for (int i = 0; i < _Keys.Count; i++)
                {
                    if (Compare(_Keys[i], Key) > 0)
                    {
                        _Keys.Insert(i, Key);
                        _Values.Insert(i, Value);
                        return;
                    }
                }
            }
            _Keys.Add(Key);
            _Values.Add(Value);
        }

        private int Compare(TKey Key1, TKey Key2)
        {
            int Result;
            // Null keys sort before all others, and two nulls are equal; with Reversed set the
            // sign flips, which puts them last. Without a comparer the key is cast to IComparable,
            // which throws InvalidCastException for types that do not implement it.
            if ((Key1 == null) && (Key2 == null)) Result = 0;
            else if (Key1 == null) Result = -1;
            else if (Key2 == null) Result = 1;
            else if (_Comparer != null) Result = _Comparer.Compare(Key1, Key2);
            else Result = ((IComparable)Key1).CompareTo(Key2);

            if (_Reversed) Result = 0 - Result;

            return Result;
        }

        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> KeyValuePairs)
        {
            foreach (KeyValuePair<TKey, TValue> Entry in KeyValuePairs)
            {
                Add(Entry.Key, Entry.Value);
            }
        }

        public void AddRange(SortedListWithDuplicates<TKey, TValue> List)
        {
            // Entries are re-added one by one, so they are ordered by this list's comparer and
            // direction, which may differ from those of the source.
            AddRange(List.KeysValues());
        }

        public void Clear()
        {
            _Values.Clear();
            _Keys.Clear();
        }

        public bool Contains(TValue item)
        {
            return _Values.Contains(item);
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            _Values.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return _Values.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(TValue item)
        {
            // Matches by value with default equality and removes only the first match, together
            // with its key.
            int Index = _Values.IndexOf(item);
            if (Index < 0) return false;
            else
            {
                RemoveAt(Index);
                return true;
            }
        }

        //IEnumerable
        public IEnumerator<TValue> GetEnumerator()
        {
            return _Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Values.GetEnumerator();
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> KeysValues()
        {
            for (int i = 0; i < Count; i++)
                yield return new KeyValuePair<TKey, TValue>(_Keys[i], _Values[i]);
        }

        public IEnumerable<KeyValuePair<TKey, TValue>> KeysValuesBackwards()
        {
            for (int i = Count - 1; i >= 0; i--)
                yield return new KeyValuePair<TKey, TValue>(_Keys[i], _Values[i]);
        }

        //ICloneable
        public object Clone()
        {
            // The source is already in order under the same comparer and direction, so each Add
            // takes the append path. Keys and values are passed on as they are, so reference-type
            // items are shared with the original.
            var Result = new SortedListWithDuplicates<TKey, TValue>(_Comparer, _Reversed);
            Result.AddRange(this.KeysValues());
            return Result;
        }

        private bool _Reversed;
        private IComparer<TKey> _Comparer;
        private List<TKey> _Keys = new List<TKey>();
        private List<TValue> _Values = new List<TValue>();
    }
}
