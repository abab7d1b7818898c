namespace TorteNor.Properties
{
	internal partial class Resources
	{
		/// <summary>
		/// The program's locale strings. Their text is not part of the sources, so each one gives
		/// back its own key.
		/// </summary>
		internal static class Locale
		{
			internal const string MessageDirectionNotExpected = nameof(MessageDirectionNotExpected);
			internal const string MessageSyncActionTypeNotExpected = nameof(MessageSyncActionTypeNotExpected);
		}
	}
}
