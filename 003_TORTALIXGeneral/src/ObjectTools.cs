/*
 * ObjectTools gathers static helpers for reflection-based property access, null-aware equality and
 * ordering, shallow cloning, swapping and enumerating item combinations. PropertyValue walks a
 * dotted path one segment at a time, trying TypeDescriptor properties first and DynamicObject
 * members second, then recursing on the remainder. Equal and CompareValues set the null rules that
 * EnumerableEqual, ListsEqual, DictionariesEqual and ObjectComparer build on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using System.ComponentModel;

namespace TORTALIX.General
{
    public static class ObjectTools
    {
        public static object PropertyValue(object Object, string PropertyPath)
        {
            string CurrentProperty = StrTools.TextBeforeItem(PropertyPath, ".", true);

            object Result = null;
            // TypeDescriptor also sees properties supplied by custom type descriptors; the
            // collection's name indexer gives null when no property has that name.
            PropertyDescriptor PropertyDescriptor = TypeDescriptor.GetProperties(Object)[CurrentProperty];
            if (PropertyDescriptor != null)
            {
                Result = PropertyDescriptor.GetValue(Object);
            }
            else
            {
                // Only dynamic objects get this fallback, and any exception from it is swallowed,
                // leaving Result null.
                if (Object is DynamicObject)
                {
                    try
                    {
                        Result = GetDynamicMember(Object, CurrentProperty);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The walk continues only when a value was found, so a null or unknown segment ends it
            // with null instead of throwing.
            if (Result != null)
            {
                if (PropertyPath.Contains("."))
                {
                    return PropertyValue(Result, StrTools.TextAfterItem(PropertyPath, ".", false));
                }
            }

            return Result;
        }

        private static object GetDynamicMember(object Object, string Name)
        {
            // The binder ignores case; the bool returned by TryGetMember is discarded, so the
            // result is whatever out value the object leaves.
            GetMemberBinderWork Binder = new GetMemberBinderWork(Name, true);
            object result;
            ((DynamicObject)Object).TryGetMember(Binder, out result);
            return result;
        }


        private class GetMemberBinderWork : GetMemberBinder
        {
            public GetMemberBinderWork(string name, bool ignoreCase) : base(name, ignoreCase)
            {
            }

            /// <summary>
            /// GetMemberBinder is abstract, so this override is needed to create one; it just hands
            /// back errorSuggestion.
            /// </summary>
            public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
            {
                return errorSuggestion;
            }

        }


        /// <summary>
        /// An empty argument list counts as all null and returns true.
        /// </summary>
        public static bool AllAreNull(params object[] Objects)
        {
            foreach (object Object in Objects)
            {
                if (Object != null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An empty argument list returns false.
        /// </summary>
        public static bool AnyNotNull(params object[] Objects)
        {
            foreach (object Object in Objects)
            {
                if (Object != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty argument list returns true.
        /// </summary>
        public static bool AllAreFalse(params bool[] Values)
        {
            foreach (bool Value in Values)
            {
                if (Value)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool Equal(object Object1, object Object2)
        {
            if (Object1 == null && Object2 == null)
            {
                return true;
            }

            if (Object1 == null || Object2 == null)
            {
                return false;
            }

            // Once both are non-null the decision rests on Object1's Equals, so the first
            // argument's type decides.
            return Object1.Equals(Object2);
        }

        /// <summary>
        /// Nulls sort before everything else; if X isn't IComparable the pair counts as equal and 0
        /// is returned.
        /// </summary>
        public static int CompareValues(object X, object Y)
        {
            if (X == null && Y == null)
            {
                return 0;
            }

            if (X == null)
            {
                return -1;
            }

            if (Y == null)
            {
                return 1;
            }

            if (X is IComparable)
            {
                return ((IComparable)X).CompareTo(Y);
            }

            return 0;
        }

        public static bool EnumerableEqual(IEnumerable ObjectList1, IEnumerable ObjectList2)
        {
            if (ObjectList1 == null && ObjectList2 == null)
            {
                return true;
            }

            if (ObjectList1 == null || ObjectList2 == null)
            {
                return false;
            }

            IEnumerator Enumerator1 = ObjectList1.GetEnumerator();
            IEnumerator Enumerator2 = ObjectList2.GetEnumerator();

            bool MoveNext1 = false;
            bool MoveNext2 = false;

            // Both sequences advance in lockstep; for [1,2] against [1,2,3] the third step ends
            // the first but not the second, so the result is false.
            do
            {
                MoveNext1 = Enumerator1.MoveNext();
                MoveNext2 = Enumerator2.MoveNext();

                if ((MoveNext1 == false))
                {
                    return (MoveNext1 == MoveNext2);
                }
                else if ((MoveNext2 == false))
                {
                    return false;
                }
            } while (Equal(Enumerator1.Current, Enumerator2.Current));

            // Reached only when the loop stops on a pair of unequal elements.
            return false;
        }

        /// <summary>
        /// Unlike the other equality helpers there is no null check here, so both lists must be
        /// non-null; the count test rejects different lengths before any element is compared.
        /// </summary>
        public static bool ListsEqual(IList List1, IList List2)
        {
            if (List1.Count != List2.Count)
            {
                return false;
            }

            return EnumerableEqual(List1, List2);
        }

        public static bool DictionariesEqual(IDictionary Dictionary1, IDictionary Dictionary2)
        {
            if (Dictionary1 == null && Dictionary2 == null)
            {
                return true;
            }

            if (Dictionary1 == null || Dictionary2 == null)
            {
                return false;
            }

            if ((Dictionary1.Count != Dictionary2.Count))
            {
                return false;
            }

            // Equal counts plus every key of the first being present in the second means both hold
            // the same key set; values are then compared with Equal.
            foreach (object Key in Dictionary1.Keys)
            {
                if ((Dictionary2.Contains(Key) == false))
                {
                    return false;
                }

                if ((Equal(Dictionary1[Key], Dictionary2[Key]) == false))
                {
                    return false;
                }
            }

            return true;
        }

        public class ObjectComparer : IComparer
        {
            private bool _TreatEmptyStringAsNull;

            public ObjectComparer(bool TreatEmptyStringAsNull = false)
            {
                _TreatEmptyStringAsNull = TreatEmptyStringAsNull;
            }

            public int Compare(object x, object y)
            {
                if (_TreatEmptyStringAsNull)
                {
                    // The cast makes this a reference comparison against string.Empty; a match is
                    // treated as null, so it sorts before any non-null value.
                    if (x == (object)string.Empty)
                    {
                        x = null;
                    }

                    if (y == (object)string.Empty)
                    {
                        y = null;
                    }
                }

                return ObjectTools.CompareValues(x, y);
            }
        }

        /// <summary>
        /// The type needs a public parameterless constructor, and every public instance property is
        /// set on the clone, so each must be writable and non-indexed; field and property values
        /// are assigned as they are, not cloned themselves.
        /// </summary>
        public static object PublicShallowClone(object ObjectToClone)
        {
            object CloneObject = Activator.CreateInstance(ObjectToClone.GetType());
            Type ObjectType = ObjectToClone.GetType();

            foreach (FieldInfo FieldToClone in ObjectType.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                FieldToClone.SetValue(CloneObject, FieldToClone.GetValue(ObjectToClone));
            }

            foreach (PropertyInfo PropertyToClone in ObjectType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                PropertyToClone.SetValue(CloneObject, PropertyToClone.GetValue(ObjectToClone, null), null);
            }

            return CloneObject;
        }

        public static void Swap<T>(ref T Object1, ref T Object2)
        {
            T ObjectTemp;

            ObjectTemp = Object1;
            Object1 = Object2;
            Object2 = ObjectTemp;
        }

        /// <summary>
        /// Object1 must be non-null and implement IComparable; afterwards Object1 is not greater
        /// than Object2, e.g. 5 and 3 become 3 and 5.
        /// </summary>
        public static void SwapSoOrdered<T>(ref T Object1, ref T Object2)
        {
            T ObjectTemp;

            if (((IComparable)Object1).CompareTo(Object2) > 0)
            {
                ObjectTemp = Object1;
                Object1 = Object2;
                Object2 = ObjectTemp;
            }
        }

        /// <summary>
        /// Lazily yields every non-empty subset of Items from StartIndex on, keeping item order:
        /// for [a,b,c] it gives [a], [a,b], [b], [a,b,c], [b,c], [a,c], [c], that is 2^n - 1
        /// arrays. StartIndex must be a valid index, so an empty array throws on the first item.
        /// </summary>
        public static IEnumerable<T[]> ItemCombinations<T>(T[] Items, int StartIndex = 0)
        {
            yield return new T[] { Items[StartIndex] };

            // Recursion happens only while at least two items remain, which ends it at the last
            // item.
            if ((Items.Length - StartIndex) > 1)
            {
                foreach (T[] SubItems in ItemCombinations(Items, StartIndex + 1))
                {

                    List<T> NewItems = new List<T>();
                    NewItems.Add(Items[StartIndex]);
                    NewItems.AddRange(SubItems);

                    // Each subset of the remaining items is emitted twice: once with
                    // Items[StartIndex] in front and once on its own.
                    yield return NewItems.ToArray();
                    yield return SubItems;
                }
            }
        }

    }


}
