namespace TorteNor
{
    /// <summary>
    /// Quick start dialog for the History tab: the tab's main commands as the ribbon shows them
    /// </summary>
    public class QuickStartHistoryForm : QuickStartTabForm
    {
        public QuickStartHistoryForm(LorneTor.SyncOptions SyncOptions)
            : base("History", HelpTopics.HistoryTab, SyncOptions.QuickStartHistory, Show => SyncOptions.QuickStartHistory = Show,
                Command(Properties.Resources.ViewArchive32, "View Archive"),
                Command(Properties.Resources.Undo32, "Undo"),
                Command(Properties.Resources.IntegrityCheck32, "File Integrity Check"),
                Command(Properties.Resources.Purge32, "Purge Files"))
        {
        }
    }
}
