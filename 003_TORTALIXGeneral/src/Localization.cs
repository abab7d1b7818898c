namespace TORTALIX.General
{
    /// <summary>
    /// Numbered text lookup. The texts are not part of this build, so a lookup returns its own
    /// number as the text.
    /// </summary>
    public static class Localization
    {
        public static string Tx(int Id)
        {
            return Id.ToString();
        }
    }
}
