/*
 * Choices for displaying negative numbers: standard, brackets or minus sign.
 */
namespace TORTALIX.General
{
	public enum NegativeFormat
	{
		Standard,
		Brackets,
		MinusSign,
	}
}
