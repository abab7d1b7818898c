// Stand-in for Octodiff's progress reporting (Octodiff.Diagnostics): the reporter interface the
// signature and delta readers take, and the reporter that ignores all progress.
namespace Octodiff.Diagnostics
{
    public interface IProgressReporter
    {
        void ReportProgress(string Operation, long CurrentPosition, long Total);
    }

    public class NullProgressReporter : IProgressReporter
    {
        public void ReportProgress(string Operation, long CurrentPosition, long Total)
        {
        }
    }
}
