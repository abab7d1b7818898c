namespace TORTALIX.RevisionArchiveApp
{
	/// <summary>
	/// What an Undo handler reports back to the archive window: whether the revision was restored,
	/// and the message to show the user when it was not.
	/// </summary>
	public class RevisionArchiveOperationResult
	{
		private bool _Success;
		private string _Message;

		public RevisionArchiveOperationResult( bool Success, string Message )
		{
			_Success = Success;
			_Message = Message;
		}
		public bool Success
		{
			get { return _Success; }
		}
		public string Message
		{
			get { return _Message; }
		}
	}
}
