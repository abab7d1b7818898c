namespace TORTALIX.General
{
	public delegate void BrowsingListChangedEventHandler(object Sender, BrowsingListChangedEventArgs e);
}
