namespace TorteNor
{
	/// <summary>
	/// Small XHTML pieces for the tooltips, which show markup.
	/// </summary>
	internal static class XhtmlTools
	{
		public static string BoldText(string Text)
		{
			return "<b>" + System.Security.SecurityElement.Escape(Text) + "</b>";
		}

		public static string LineBreak()
		{
			return "<br/>";
		}
	}
}
