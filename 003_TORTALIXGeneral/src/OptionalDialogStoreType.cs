using System.Windows.Forms;

namespace TORTALIX.General
{
	public enum OptionalDialogStoreType
	{
		/// <summary>
		/// The last time this dialog was shown, Ok was pressed.
		/// </summary>
		Ok,
		/// <summary>
		/// The last time this dialog was shown, Cancel was pressed, or user hit close/ESC.
		/// </summary>
		Cancel,
		/// <summary>
		/// The last time this dialog was shown, any answer was given
		/// </summary>
		AnswerGiven,
	}
}
