using TORTALIX.Company;
using System.Collections;
using System.Runtime.Versioning;

namespace BelraTro
{
    /// <summary>
    /// A helper class to ineract with .NET Reactor using static code if built with .NET Reactor
    /// </summary>
    public class DotNetReactor : IDotNetReactor
    {
        /// <summary>Gets or sets if the evalution lock is enabled.</summary>
        /// <value><b>true</b> if evaluation license lock is enabled; otherwise, <b>false</b>.</value>
        public bool Evaluation_Lock_Enabled { get { return LicenseCore.GetEvaluation_Lock_Enabled(); } set { LicenseCore.SetEvaluation_Lock_Enabled(value); } }

        /// <summary>
        /// Gets or sets whether a license is loaded, passing straight through to LicenseCore like
        /// the other properties.
        /// </summary>
        public bool Licensed { get { return LicenseCore.GetLicensed(); } set { LicenseCore.SetLicensed(value); } }

        /// <summary>
        /// License key values as a SortedList, read and written through LicenseCore.
        /// </summary>
        public SortedList KeyValueList { get { return LicenseCore.GetKeyValueList(); } set { LicenseCore.SetKeyValueList(value); } }

        /// <summary>Gets or sets the evalution time period in minutes.</summary>
        /// <value>The evaluation time period.</value>
        public int Evaluation_Time { get { return LicenseCore.GetEvaluation_Time(); } set { LicenseCore.SetEvaluation_Time(value); } }

        /// <summary>Gets or sets the current value of the evalution timer in minutes.</summary>
        /// <value>The value of the evaluation timer.</value>
        public int Evaluation_Time_Current { get { return LicenseCore.GetEvaluation_Time_Current(); } set { LicenseCore.SetEvaluation_Time_Current(value); } }

        /// <summary>
        /// Hands raw license bytes to LicenseCore; this wrapper adds no checks of its own.
        /// </summary>
        public void LoadLicense(byte[] license)
        {
            LicenseCore.LoadLicense(license);
        }
    }
}
