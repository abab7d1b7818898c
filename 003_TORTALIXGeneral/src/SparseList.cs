using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TORTALIX.General
{
    /// <summary>
    /// Stores a Generic object as a List that can have gaps between indexes
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SparseList<T> : IList<T>
    {
        /// <summary>
        /// Only entries that differ from DefaultItemValue are stored, keyed by index; every index
        /// below Count that has no key reads as the default.
        /// </summary>
        private SortedList<int, T> _List = new SortedList<int, T>();

        public void ClearAllItems()
        {
            _List.Clear();
        }

        public void ClearItem(int Index)
        {
            // Writing the default through the indexer removes the stored key rather than storing
            // the default.
            this[Index] = DefaultItemValue;
        }

        private T _DefaultItemValue;
        /// <summary>
        /// Returns the defauly value of a newly added item
        /// </summary>
        public T DefaultItemValue
        {
            get { return _DefaultItemValue; }
            // Entries already equal to the old default stay stored, and gaps now read as the new
            // value.
            set { _DefaultItemValue = value; }
        }

        public void Add()
        {
            // Grows the list by one gap that reads as DefaultItemValue, without storing anything.
            Count++;
        }

        /// <summary>
        /// Inserts a new empty item to shuffle existing items to the right
        /// </summary>
        /// <param name="Index"></param>
        public void Insert(int Index)
        {
            // Inserting at Count is rejected, so an item cannot be appended with Insert; use Add
            // instead.
            if (Index > Count-1)
            {
                throw new Exception("Index is too large");
            }
            //if we add a new index, then increment the count
            Count++;
            //get all filled indexes from the index to add to
            foreach (int i in FilledIndexesFromIndex(Index).Reverse<int>())
            {
                //move the filled item to the next index
                this[i + 1] = this[i];
                //the item has been moved to the next index, so it is now empty and can be cleared
                ClearItem(i);
            }
        }

        /// <summary>
        /// Returns a collection of all the key value pairs for filled indexes
        /// </summary>
        /// <returns></returns>
        public IEnumerable<KeyValuePair<int, T>> GetFilledItems()
        {
            // Keys come out in ascending order because the backing store is a SortedList.
            return _List;
        }

        private IEnumerable<KeyValuePair<int,T>> GetFilledItemsFromIndex(int StartIndex)
        {
            foreach(KeyValuePair<int,T> Pair in GetFilledItems())
            {
                if(Pair.Key >= StartIndex)
                {
                    yield return Pair;
                }
            }
        }

        private List<int> FilledIndexesFromIndex(int StartIndex)
        {
            // The keys are copied into a new list so callers can move items through the indexer,
            // which changes _List, while iterating.
            List<int> AllIndexes = new List<int>();
            foreach(KeyValuePair<int,T> Pair in GetFilledItemsFromIndex(StartIndex))
            {
                AllIndexes.Add(Pair.Key);
            }
            return AllIndexes;
        }

        public int IndexOf(T Item)
        {
            foreach(KeyValuePair<int,T> Pair in GetFilledItems())
            {
                // Stored values are never default, so a search for the default value returns -1
                // even when gaps exist, and Contains returns false for it. A null Item matches a
                // stored null value.
                if(EqualityComparer<T>.Default.Equals(Pair.Value, Item))
                {
                    return Pair.Key;
                }
            }
            return -1;
        }

        public void Insert(int Index, T item)
        {
            Insert(Index);
            this[Index] = item;
        }

        public void RemoveAt(int Index)
        {
            if (Index > Count - 1)
            {
                throw new Exception("Index is too large");
            }
            // Removing index 2 from a list with items at 2, 5 and 7 drops the item at 2 and shifts
            // the others to 4 and 6.
            ClearItem(Index);
            // Ascending order is safe here because each item moves down into a slot that is
            // already cleared.
            foreach (int i in FilledIndexesFromIndex(Index+1))
            {
                this[i - 1] = this[i];
                ClearItem(i);
            }
            //since the last item will get cleared, then reduce the count
            this._Count--;
        }

        public T this[int Index]
        {
            get
            {
                if(Index<0)
                {
                    throw new Exception("Index cannot be less than 0");
                }
                else if(Index>Count-1)
                {
                    throw new Exception("Index is to large");
                }
                T Value;//if the Index is populated, return it
                if (_List.TryGetValue(Index, out Value))
                {
                    return Value;
                }
                else//the Index is not populated, so return the Default Item Value
                {
                    return this.DefaultItemValue;
                }
            }
            set
            {
                if (Index < 0)
                {
                    throw new Exception("Index cannot be less than 0");
                }
                else if (Index > Count - 1)
                {
                    throw new Exception("Index is to large");
                }
                if(_List.ContainsKey(Index))//if the index is populated, then clear it first
                {
                    _List.Remove(Index);
                }
                // Null is compared by hand because value.Equals would throw on null. A null value
                // is stored only when the default is not null.
                if(value == null ? this.DefaultItemValue != null : !value.Equals(this.DefaultItemValue))//if the value is not default, add it
                {
                    _List.Add(Index, value);
                }
            }
        }

        public void Add(T Item)
        {
            Add();
            this[Count - 1] = Item;
        }

        public void Clear()
        {
            ClearAllItems();
            this._Count = 0;
        }

        public bool Contains(T Item)
        {
            return IndexOf(Item) > -1;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies gaps as the default value, so the array needs Count free slots starting at
            // arrayIndex.
            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        private int _Count;
        public int Count
        {
            get { return _Count; }
            set 
            {
                // A negative count is clamped to zero. Shrinking removes trailing items one at a
                // time, and growing only adds gaps.
                if(value<0)
                {
                    value = 0;
                }
                if(this._Count==value)
                {
                    return;
                }
                while(this.Count>value)
                {
                    this.RemoveAt(this.Count - 1);
                }
                this._Count = value;
            }
        }

        /// <summary>
        /// Always returns false
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T Item)
        {
            int Index= IndexOf(Item);
            if(Index<0)
            {
                return false;
            }
            else
            {
                RemoveAt(Index);
                return true;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new SparseListEnumerator<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SparseListEnumerator<T>(this);
        }
    }

    public class SparseListEnumerator<T> : IEnumerator<T>
    {
        private SparseList<T> _List;
        private int _Index = -1;

        internal SparseListEnumerator(SparseList<T> List)
        {
            this._List = List;
        }

        public object Current
        {
            get
            {
                if (_Index <= -1)
                {
                    throw new InvalidOperationException();
                }
                // Reads through the indexer, so gaps enumerate as the default value.
                return _List[_Index];
            }
        }

        public bool MoveNext()
        {
            _Index++;
            if (_Index < this._List.Count)
            {
                return true;
            }
            // After the end is reached the enumerator resets, so calling MoveNext again starts
            // over from the first item.
            this._Index = -1;
            return false;
        }

        public void Reset()
        {
            _Index = -1;
        }


        T IEnumerator<T>.Current
        {
            get 
            {
                if (_Index <= -1)
                {
                    throw new InvalidOperationException();
                }
                return _List[_Index];
            }
        }

        public void Dispose()
        {
        }
    }
}
