namespace LorneTor
{
    /// <summary>
    /// Help-page ids for the quick start popups.
    /// </summary>
    public enum BHTopics
    {
        /// <summary>
        /// The popup shown over the Explorer tab opens the Explorer tab's page.
        /// </summary>
        QuickStartPopupExplorer = 22
    }
}
