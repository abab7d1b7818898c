/*
 * Offers substring helpers that split text around the first occurrence of a marker string. When
 * the marker is absent, each helper returns the whole text or an empty string, as chosen by the
 * caller.
 */
namespace TaldeTia
{
    public static class StrTools
    {
        public static string TextBeforeItem(string Text, string Item, bool ReturnAllIfItemNotFound = false)
        {
            int Index = Text.IndexOf(Item);
            if (Index < 0)
            {
                if (ReturnAllIfItemNotFound) { return Text; } else { return string.Empty; }
            }
            return Left(Text, Index);
        }

        /// <summary>
        /// For "a=b" and "=", the marker is found at index 1. Index becomes 1 + 1 = 2, and the
        /// result is "b".
        /// </summary>
        public static string TextAfterItem(string Text, string Item, bool ReturnAllIfItemNotFound = false)
        {
            int Index = Text.IndexOf(Item);
            if (Index < 0)
            {
                if (ReturnAllIfItemNotFound) { return Text; } else { return string.Empty; }
            }
            Index += Item.Length;
            return Text.Substring(Index, Text.Length - Index);
        }

        public static string Left(string Text, int Count)
        {
            // Count is clamped, so asking for more characters than exist returns the whole text.
            if (Count > Text.Length) { Count = Text.Length; }
            return Text.Substring(0, Count);
        }
    }
}
