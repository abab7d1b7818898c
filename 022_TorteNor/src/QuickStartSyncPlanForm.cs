namespace TorteNor
{
    /// <summary>
    /// Quick start dialog for the Sync Plan tab: the tab's main commands as the ribbon shows them
    /// </summary>
    public class QuickStartSyncPlanForm : QuickStartTabForm
    {
        public QuickStartSyncPlanForm(LorneTor.SyncOptions SyncOptions)
            : base("Sync Plan", HelpTopics.SyncPlanTab, SyncOptions.QuickStartSyncPlan, Show => SyncOptions.QuickStartSyncPlan = Show,
                Command(Properties.Resources.SetTranDirection32, "Change Transfer Direction"),
                Command(Properties.Resources.Remove32, "Remove"),
                Command(Properties.Resources.Find32, "Find"),
                Command(Properties.Resources.TORTALIXDiff32, "Visual Diff"),
                Command(Properties.Resources.Sync32, "Start Sync"))
        {
        }
    }
}
