using System;
using System.Collections.Generic;
using LorneTor;
using Microsoft.Win32.TaskScheduler;


namespace TorteNor
{
    /// <summary>Assists with scheduling via the Windows Task Scheduler.</summary>
    public static class Schedule
    {
        /// <summary>Tasks use the name SyncProject with the project id appended, which allows us to find them by matching with calcuated task name.</summary>
        /// <param name="Project">Project that we want to make matching task name for</param>
        /// <returns>Returns the task name.</returns>
        private static string MakeProjectTaskName(SyncProject Project)
        {
            return "SyncProject" + Project.Id.ToString();
        }


        /// <summary>Gets the task via calling TaskService and searching for task with the matching name.</summary>
        /// <param name="Project">Project that we want to make matching task name for</param>
        /// <returns>Null if not found, otherwise a Task object if successful.</returns>
        private static Task GetProjectTask(SyncProject Project)
        {
            string taskName = MakeProjectTaskName(Project);

            foreach (Task t in TaskService.Instance.RootFolder.Tasks)
            {
                // Names are compared ignoring case; the first match in the root folder wins and
                // subfolders are never searched.
                if (t.Name.ToLower() == taskName.ToLower())
                {
                    return t;
                }
            }

            return null;
        }


        /// <summary>Deletes the task if it is found.</summary>
        /// <param name="Project">Project that we want to make matching task name for</param>
        public static void DeleteProjectTask(SyncProject Project)
        {
            string taskName = MakeProjectTaskName(Project);

            // Throws when no task of that name exists, so callers should check ProjectIsScheduled
            // first if a missing task is not an error.
            TaskService.Instance.RootFolder.DeleteTask(taskName, exceptionOnNotExists: true);
        }


        /// <summary>Returns whether the project has a schedule or not.</summary>
        /// <param name="Project">Project that we want to make matching task name for</param>
        /// <returns>Returns true if a task is found with the matching name.</returns>
        public static bool ProjectIsScheduled(SyncProject Project)
        {
            return GetProjectTask(Project) != null;
        }


        /// <summary>Gets the schedule summary for the project to put in the grid via each trigger ToString() method.</summary>
        /// <param name="Task">Winodws task to show schedule for</param>
        /// <returns>Array of the individual result from each trigger in the summary list.</returns>
        private static string[] TaskTriggerSummary(Task Task)
        {
            List<string> lines = new List<string>();

            // ToString() on each Trigger gives a human-readable summary (e.g. "At 10:00 PM every day")
            foreach (Trigger trigger in Task.Definition.Triggers)
            {
                lines.Add(trigger.ToString());
            }

            return lines.ToArray();
        }


        /// <summary>Gets the schedule summary for the project to put in the grid.</summary>
        /// <param name="Project">Project that we want to make matching task name for</param>
        /// <returns>Array of the individual result from each trigger in the summary list.</returns>
        public static string[] ProjectScheduleSummary(SyncProject Project)
        {
            Task t = GetProjectTask(Project);
            if (t == null)
            {
                // Throws rather than returning an empty array, so an empty result always means a
                // task with no triggers.
                throw new Exception("Unable to find task for project. Unable to get summary.");
            }

            return TaskTriggerSummary(t);
        }


        /// <summary>Given the data, creates the scheduled task to run the project.</summary>
        /// <param name="Project">Project to make a schedule for.</param>
        /// <param name="ProjectFileName">Project file.</param>
        /// <param name="SaveReportFileName">Report file.</param>
        /// <param name="UserName">User name to run the task. Example: "NT AUTHORITY\System"</param>
        /// <param name="Password">Password to run the task.</param>
        public static void CreateProjectSchedule(SyncProject Project, string ProjectFileName,
            string SaveReportFileName, string UserName, string Password)
        {
            // Looking the task up first decides whether triggers are kept or a fresh daily trigger
            // is added.
            Task existing = GetProjectTask(Project);
            TaskDefinition td;

            if (existing == null)
            {
                // New task, start with a default definition
                td = TaskService.Instance.NewTask();
            }
            else
            {
                // Update existing task: keep existing triggers (e.g. schedule times)
                td = existing.Definition;
            }

            // Commandline program to sun.
            ExecAction action = new ExecAction(
                MakeCmdLine.GenerateProgram(CmdMode.WindowsBackground),
                MakeCmdLine.GenerateParams(ProjectFileName, CmdMode.WindowsBackground, CmdOperation.RunSyncNow, SaveReportFileName, false, false, false, false, true, password: Project.Password),
                null);
            // On an existing task the actions already in the definition are replaced, so the task
            // keeps a single action.
            td.Actions.Clear();
            td.Actions.Add(action);

            td.RegistrationInfo.Description = "SyncProject created by TORTALIX Sync.";

            // Trigger to run project every day, starting now
            if (existing == null)
            {
                // Only a new task gets a trigger, so triggers changed in the editor survive an
                // update. The start is one minute in the past so the first daily run counts from
                // now rather than a minute later.
                td.Triggers.Add(new DailyTrigger { DaysInterval = 1, StartBoundary = DateTime.Now.AddMinutes(-1) });
            }

            // CreateOrUpdate replaces a task of the same name in the root folder. Logon type
            // Password stores the given account credentials so the task can run when the user is
            // not logged on.
            TaskService.Instance.RootFolder.RegisterTaskDefinition(
                name: MakeProjectTaskName(Project),
                definition: td,
                createType: TaskCreation.CreateOrUpdate,
                userId: UserName,
                password: Password,
                logonType: TaskLogonType.Password
            );
        }


        /// <summary>Shows the task edit dialog for user to make more advanced changes.</summary>
        /// <param name="Project">Project for us to show edit dialog.</param>
        public static void ShowProjectTask(SyncProject Project)
        {
            Task task = GetProjectTask(Project);
            if (task == null)
            {
                throw new Exception("No task exists for the selected project to edit.");
            }

            // Passing true for the two flags lets the dialog save changes back to the registered
            // task; the using block disposes the dialog after it closes.
            using (TaskEditDialog dialog = new TaskEditDialog(task, true, true))
            {
                dialog.ShowDialog();
            }
        }
    }
}
