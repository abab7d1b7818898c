/*
 * Three start-up choices (new, open existing, open from history), with New as zero.
 */
using System.Windows.Forms;
using TorteNor;

namespace TorteNor
{
	public enum StartUpFormAction
	{
		New,
		OpenExisting,
		OpenFromHistory
	}
}
