using System.Collections;
using TORTALIX.Company;
using TorteNor.Licensing;

namespace TorteNor
{
	/// <summary>
	/// Thin adapter that exposes LicenseStatus through IDotNetReactor. Each property reads or
	/// writes the runtime state directly and keeps no copy.
	/// </summary>
	public class DotNetReactor : IDotNetReactor
	{

		public bool Evaluation_Lock_Enabled {get{return LicenseStatus.IsEvaluationLockEnabled();} set{LicenseStatus.SetEvaluationLockEnabled(value);}}
		public bool Licensed {get{return LicenseStatus.IsLicensed();} set{LicenseStatus.SetLicensed(value);}}
        public System.Collections.SortedList KeyValueList { get { return LicenseStatus.GetLicenseValues(); } set { LicenseStatus.SetLicenseValues(value); } }
		public int Evaluation_Time {get{return LicenseStatus.GetEvaluationTime();} set{LicenseStatus.SetEvaluationTime(value);}}
        public int Evaluation_Time_Current { get { return LicenseStatus.GetEvaluationTimeUsed(); } set { LicenseStatus.SetEvaluationTimeUsed(value); } }
		/// <summary>
		/// Hands the raw licence bytes to LicenseStatus. The properties above reflect the result
		/// afterwards.
		/// </summary>
		public void LoadLicense(byte[] license)
		{
			LicenseStatus.LoadLicense(license);
		}
	}
}
