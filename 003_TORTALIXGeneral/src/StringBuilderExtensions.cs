using System.Text;

namespace TORTALIX.General
{
	/// <summary>
	/// Index or count arguments outside the builder make the indexer throw; these methods never
	/// clamp them.
	/// </summary>
	public static class StringBuilderExtensions
	{
		/// <summary>
		/// Copies a range of characters from a string builder
		/// </summary>
		/// <param name="StartIndex">0 based start index to copy</param>
		/// <param name="Count">number of characters to copy</param>
		/// <returns>copied characters</returns>
		public static string ExtractRange(this StringBuilder StringBuilder, int StartIndex, int Count)
		{
			// A zero or negative Count skips the loop and returns an empty string.
			StringBuilder sb = new StringBuilder();

			for (int i = StartIndex; i < (StartIndex + Count); i++)
				sb.Append(StringBuilder[i]);

			return sb.ToString();
		}

		/// <summary>
		/// Copies a number of characters from the head (beginning) of a string builder
		/// </summary>
		/// <param name="Length">number of characters to copy</param>
		/// <returns>copied characters</returns>
		public static string Head(this StringBuilder StringBuilder, int Length)
		{
			return ExtractRange(StringBuilder, 0, Length);
		}

		/// <summary>
		/// Copies a number of characters from the tail (ending) of a string builder
		/// </summary>
		/// <param name="Length">number of characters to copy</param>
		/// <returns>copied characters</returns>
		
		public static string Tail(this StringBuilder StringBuilder, int Length)
		{
			// Example: for "abcdef", Tail(2) starts at 6 - 2 = 4 and returns "ef"; a Length above
			// the builder length gives a negative start and throws.
			return ExtractRange(StringBuilder, (StringBuilder.Length - Length), Length);
		}

		// Searches back for a series of chars
		public static int LastOccuranceOf(this StringBuilder StringBuilder, char[] Chars)
		{
			// start searching from the end
			if (Chars.Length > StringBuilder.Length)
				return -1;

			// Returns the start index of the last match, e.g. {'b','c'} in "abcabc" gives 4; an
			// empty Chars array matches at the builder length.
			for (int i = StringBuilder.Length - Chars.Length; i >= 0; i--)
			{
				bool Found = true;
				for (int j = 0; j < Chars.Length; j++)
					if (StringBuilder[i + j] != Chars[j])
					{
						Found = false;
						break;
					}

				if (Found == true)
					return i;
			}
			return -1;
		}
	}
}
