namespace TORTALIX.General
{
	/// <summary>
	/// Sets how strictly digits are compared when matching allocated numbers.
	/// </summary>
	public enum NumberAllocatedMatchType
	{
		/// <summary>
		///  All digits must match
		/// </summary>
		Exact,
		/// <summary>
		///  Only the numbers that fall within minumum and maximum exact digit count are taken into account
		/// </summary>
		Total,
		/// <summary>
		///  Any match in digits is taken into account
		/// </summary>
		Partial,
	}
}
