using System;
using System.Collections;
using System.Windows.Forms;
using TORTALIX.Company;

namespace TORTALIX.RevisionArchiveApp
{
	/// <summary>
	/// Standalone start of the archive window. RevisionArchiveForm reads the command line itself
	/// (an archive file name, OpenArchiveForFile, NoOpen, NoClear).
	/// </summary>
	internal static class Program
	{
		[STAThread]
		internal static void Main()
		{
			TORTALIXLicense.Initialize(new RevisionArchiveReactor());
			Application.EnableVisualStyles();
			Application.Run(new RevisionArchiveForm());
		}
	}

	/// <summary>
	/// Plain stand-in for the protection runtime of the standalone archive program (not in these
	/// sources): it starts as a protected build with no licence, no key values and no trial time
	/// left, and loads no licence.
	/// </summary>
	internal class RevisionArchiveReactor : IDotNetReactor
	{
		public bool Evaluation_Lock_Enabled { get; set; } = true;
		public bool Licensed { get; set; }
		public SortedList KeyValueList { get; set; } = new SortedList();
		public int Evaluation_Time { get; set; }
		public int Evaluation_Time_Current { get; set; }

		public void LoadLicense(byte[] license)
		{
		}
	}
}
