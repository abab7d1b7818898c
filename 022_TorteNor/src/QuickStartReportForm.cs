namespace TorteNor
{
    /// <summary>
    /// Quick start dialog for the Report tab: the tab's main commands as the ribbon shows them
    /// </summary>
    public class QuickStartReportForm : QuickStartTabForm
    {
        public QuickStartReportForm(LorneTor.SyncOptions SyncOptions)
            : base("Report", HelpTopics.ReportTab, SyncOptions.QuickStartReport, Show => SyncOptions.QuickStartReport = Show,
                Command(Properties.Resources.ReportFull32, "Full Report"),
                Command(Properties.Resources.ReportSummary32, "Summary Report"),
                Command(Properties.Resources.NextChange32, "Next Error"),
                Command(Properties.Resources.Save32, "Save Report"))
        {
        }
    }
}
