/*
 * Settings location: a specified file, or user or all-users scope at three levels.
 */
namespace TORTALIX.General
{
	public enum SettingsStoreLocation
	{
		SpecifiedFile,
		UserCompanyLevel,
		UserProductLevel,
		UserApplicationLevel,
		AllUsersCompanyLevel,
		AllUsersProductLevel,
		AllUsersApplicationLevel,
	}
}
