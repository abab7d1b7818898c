/*
 * Marker codes for a binary stream, with explicit fixed numeric values.
 */
namespace TORTALIX.General
{
	enum ObjectBinarySerializerIndicator
	{
		Terminator = 0x00,
		StartSection = 0x01,
		EndSection = 0x02,
		NameValue = 0x03,
		NameValueBinary = 0x04,
	}
}
