using System.Collections.Generic;

namespace TORTALIX.General
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Moves the item at Index one place towards the start; the first item stays where it is.
        /// The item is removed and inserted again, so a collection's change events are raised.
        /// </summary>
        public static void ShiftPrevious<T>(this IList<T> List, int Index)
        {
            if (Index <= 0 || Index >= List.Count)
                return;
            T Item = List[Index];
            List.RemoveAt(Index);
            List.Insert(Index - 1, Item);
        }

        /// <summary>
        /// Moves the item at Index one place towards the end; the last item stays where it is.
        /// </summary>
        public static void ShiftNext<T>(this IList<T> List, int Index)
        {
            if (Index < 0 || Index >= List.Count - 1)
                return;
            T Item = List[Index];
            List.RemoveAt(Index);
            List.Insert(Index + 1, Item);
        }
    }
}
