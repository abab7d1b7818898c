namespace TORTALIX.General
{
	/// <summary>
	/// Describes a destination for receiving message announcements
	/// </summary>
	public interface IMessageAnnouncerReceiver
	{
		/// <summary>
		/// ListId names the announcement list, so one receiver can tell apart messages from several
		/// lists.
		/// </summary>
		void MessageAnnouncement(
								string ListId,
								string Message,
								object Data,
								object Sender,
								string FromAddress);
	}
}
