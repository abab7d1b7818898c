using System.Collections;
using TORTALIX.Company;

namespace TorteNor
{
	/// <summary>
	/// Thin adapter that exposes LicenseRuntime through IDotNetReactor. Each property reads or
	/// writes the runtime state directly and keeps no copy.
	/// </summary>
	public class DotNetReactor : IDotNetReactor
	{

		public bool Evaluation_Lock_Enabled {get{return LicenseRuntime.GetEvaluationLockEnabled();} set{LicenseRuntime.SetEvaluationLockEnabled(value);}}
		public bool Licensed {get{return LicenseRuntime.GetLicensed();} set{LicenseRuntime.SetLicensed(value);}}
        public System.Collections.SortedList KeyValueList { get { return LicenseRuntime.GetKeyValueList(); } set { LicenseRuntime.SetKeyValueList(value); } }
		public int Evaluation_Time {get{return LicenseRuntime.GetEvaluationTime();} set{LicenseRuntime.SetEvaluationTime(value);}}
        public int Evaluation_Time_Current { get { return LicenseRuntime.GetEvaluationTimeCurrent(); } set { LicenseRuntime.SetEvaluationTimeCurrent(value); } }
		/// <summary>
		/// Hands the raw licence bytes to LicenseRuntime. The properties above reflect the result
		/// afterwards.
		/// </summary>
		public void LoadLicense(byte[] license)
		{
			LicenseRuntime.LoadLicense(license);
		}
	}
}
