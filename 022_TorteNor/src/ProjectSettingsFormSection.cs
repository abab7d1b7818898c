/*
 * Six project settings form sections, numbered from zero for General to five for Security.
 */
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
	public enum ProjectSettingsFormSection
	{
		General,
		SyncNow,
		Emailing,
		Archiving,
		History,
		Security
	}
}
