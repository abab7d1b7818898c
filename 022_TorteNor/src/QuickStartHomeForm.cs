namespace TorteNor
{
    /// <summary>
    /// Quick start dialog for the Home tab: the tab's main commands as the ribbon shows them
    /// </summary>
    public class QuickStartHomeForm : QuickStartTabForm
    {
        public QuickStartHomeForm(LorneTor.SyncOptions SyncOptions)
            : base("Home", HelpTopics.HomeTab, SyncOptions.QuickStartHome, Show => SyncOptions.QuickStartHome = Show,
                Command(Properties.Resources.AddSyncPair32, "Add Sync Pair"),
                Command(Properties.Resources.SyncPairSettngs32, "Sync Pair Settings"),
                Command(Properties.Resources.SyncPlan32, "Sync Plan All"),
                Command(Properties.Resources.SyncNow32, "Sync"),
                Command(Properties.Resources.Schedule32, "Schedule"))
        {
        }
    }
}
