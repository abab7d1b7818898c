/*
 * Defines two trial limit kinds, one counted in days and one in runtime minutes.
 */
namespace App.Licensing
{
    internal enum TrialLimit
    {
        Trial_Days = 0,
        Runtime_Minutes = 1
    }
}
