/*
 * Handler signature for validation events, receiving the sender and ValidationEventArgs.
 */
namespace TORTALIX.General
{
	public delegate void ValidationEventHandler(object Sender, ValidationEventArgs e);
}
