namespace TORTALIX.General
{
	/// <summary>
	/// Describes a validation (and warning) interface for data.
	/// </summary>
	public interface IValidateable
	{
		/// <summary>
		/// After Valid returns, ErrorMessage and WarningMessage hold the messages for that check.
		/// </summary>
		bool Valid();
		string ErrorMessage {get;}
		string WarningMessage {get;}
	}
}
