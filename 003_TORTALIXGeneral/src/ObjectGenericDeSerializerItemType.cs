namespace TORTALIX.General
{
	public enum ObjectGenericDeSerializerItemType
	{
		/// <summary>
		/// Item kinds read back in sequence; every StartSection is matched by a later EndSection.
		/// </summary>
		StartSection,
		EndSection,
		NameValue,
		/// <summary>
		/// The data ended before the open section was closed.
		/// </summary>
		EndOfData,
	}
}
