/*
 * Transport choices for sending: SMTP or MAPI.
 */
namespace TORTALIX.General
{
	public enum SendViaType
	{
		SMTP,
		MAPI,
	}
}
