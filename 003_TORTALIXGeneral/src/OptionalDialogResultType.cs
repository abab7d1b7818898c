using System.Windows.Forms;

namespace TORTALIX.General
{
	public enum OptionalDialogResultType
	{
		/// <summary>
		/// No result, don't show because we have a match with the desired result style in the storage area.
		/// </summary>
		None,
		/// <summary>
		/// Ok button was pressed.
		/// </summary>
		Ok,
		/// <summary>
		/// Cancel button was pressed, or user hit close/ESC.
		/// </summary>
		Cancel,
	}
}
