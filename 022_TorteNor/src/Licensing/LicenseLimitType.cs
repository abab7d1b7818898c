/*
 * Internal enumeration of two license limit kinds: trial days and runtime minutes.
 */
using System.Windows.Forms;

namespace Licensing
{
	internal enum LicenseLimitType
	{
		Trial_Days,
		Runtime_Minutes
	}
}
