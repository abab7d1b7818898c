using System;
using System.IO;
using System.Linq;
using LorneTor;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace TorteNor.Tests.TorteNor
{
    /// <summary>
    /// The schedule wizard's job through Schedule. The Task Scheduler stand-in keeps its tasks in the file named by
    /// TASKSCHEDULER_TASKS_FILE, here a new temporary file.
    /// </summary>
    public class ScheduleTests
    {
        [Fact]
        public void ScheduleIsCreatedReadBackAndDeleted()
        {
            string TasksFile = Path.Combine(Path.GetTempPath(), "ScheduleTests-" + Guid.NewGuid().ToString("N") + ".xml");
            Environment.SetEnvironmentVariable("TASKSCHEDULER_TASKS_FILE", TasksFile);
            try
            {
                SyncProject Project = new SyncProject();
                Project.Id = Guid.NewGuid();
                Assert.False(Schedule.ProjectIsScheduled(Project));

                Schedule.CreateProjectSchedule(Project, "/tmp/project.tsp", "/tmp/report.txt", "domain\\tester", "secret");

                Assert.True(Schedule.ProjectIsScheduled(Project));
                string[] Summary = Schedule.ProjectScheduleSummary(Project);
                Assert.Single(Summary);
                Assert.Contains("every day", Summary[0]);
                ExecAction Action = TaskService.Instance.RootFolder.Tasks.Single().Definition.Actions.Single();
                Assert.Contains("\"/tmp/project.tsp\"", Action.Arguments);
                Assert.Contains("/tmp/report.txt", Action.Arguments);

                Schedule.DeleteProjectTask(Project);
                Assert.False(Schedule.ProjectIsScheduled(Project));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TASKSCHEDULER_TASKS_FILE", null);
                File.Delete(TasksFile);
            }
        }

        [Fact]
        public void ScheduleUpdatedAgainKeepsOneAction()
        {
            string TasksFile = Path.Combine(Path.GetTempPath(), "ScheduleTests-" + Guid.NewGuid().ToString("N") + ".xml");
            Environment.SetEnvironmentVariable("TASKSCHEDULER_TASKS_FILE", TasksFile);
            try
            {
                SyncProject Project = new SyncProject();
                Project.Id = Guid.NewGuid();

                Schedule.CreateProjectSchedule(Project, "/tmp/project.tsp", "/tmp/report.txt", "domain\\tester", "secret");
                Schedule.CreateProjectSchedule(Project, "/tmp/project.tsp", "/tmp/report2.txt", "domain\\tester", "secret");

                ExecAction Action = TaskService.Instance.RootFolder.Tasks.Single().Definition.Actions.Single();
                Assert.Contains("/tmp/report2.txt", Action.Arguments);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TASKSCHEDULER_TASKS_FILE", null);
                File.Delete(TasksFile);
            }
        }
    }
}
