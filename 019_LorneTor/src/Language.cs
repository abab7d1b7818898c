namespace LorneTor
{
    /// <summary>
    /// Numbered string table of the program. The table itself is not part of the sources, so a
    /// lookup gives back its own number.
    /// </summary>
    public static class Language
    {
        public static string Strings(int Number)
        {
            return Number.ToString();
        }
    }
}
