// Stands in for the TaskScheduler package's Task, TaskDefinition, TaskRegistrationInfo, ExecAction, Trigger and
// DailyTrigger: a registered task as kept in the stand-in's XML file (see TaskService.cs), with only the members
// the parts call, written from their call sites.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    /// <summary>
    /// A task registered in the scheduler.
    /// </summary>
    public sealed class Task
    {
        private readonly string _Name;
        private readonly TaskDefinition _Definition;

        internal Task(string Name, TaskDefinition Definition, string UserId, TaskLogonType LogonType)
        {
            _Name = Name;
            _Definition = Definition;
            this.UserId = UserId;
            this.LogonType = LogonType;
        }

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// The task's definition; changes to it are kept once the task is registered again.
        /// </summary>
        public TaskDefinition Definition
        {
            get { return _Definition; }
        }

        internal string UserId { get; private set; }
        internal TaskLogonType LogonType { get; private set; }

        internal XElement ToXml()
        {
            XElement E = new XElement("Task",
                new XAttribute("Name", _Name),
                new XAttribute("UserId", UserId ?? string.Empty),
                new XAttribute("LogonType", LogonType.ToString()),
                new XElement("Description", _Definition.RegistrationInfo.Description ?? string.Empty));

            foreach (ExecAction A in _Definition.Actions)
                E.Add(new XElement("Exec",
                    new XAttribute("Path", A.Path ?? string.Empty),
                    new XAttribute("Arguments", A.Arguments ?? string.Empty),
                    A.WorkingDirectory == null ? null : new XAttribute("WorkingDirectory", A.WorkingDirectory)));

            foreach (Trigger T in _Definition.Triggers)
                E.Add(T.ToXml());

            return E;
        }

        internal static Task FromXml(XElement E)
        {
            TaskDefinition Definition = new TaskDefinition();
            Definition.RegistrationInfo.Description = (string)E.Element("Description");

            foreach (XElement A in E.Elements("Exec"))
                Definition.Actions.Add(new ExecAction((string)A.Attribute("Path"), (string)A.Attribute("Arguments"), (string)A.Attribute("WorkingDirectory")));

            foreach (XElement T in E.Elements("DailyTrigger"))
                Definition.Triggers.Add(DailyTrigger.FromXml(T));

            return new Task((string)E.Attribute("Name"), Definition, (string)E.Attribute("UserId"),
                (TaskLogonType)Enum.Parse(typeof(TaskLogonType), (string)E.Attribute("LogonType")));
        }
    }

    /// <summary>
    /// What a task runs and when.
    /// </summary>
    public sealed class TaskDefinition
    {
        private readonly List<ExecAction> _Actions = new List<ExecAction>();
        private readonly List<Trigger> _Triggers = new List<Trigger>();
        private readonly TaskRegistrationInfo _RegistrationInfo = new TaskRegistrationInfo();

        internal TaskDefinition()
        {
        }

        public List<ExecAction> Actions
        {
            get { return _Actions; }
        }

        public List<Trigger> Triggers
        {
            get { return _Triggers; }
        }

        public TaskRegistrationInfo RegistrationInfo
        {
            get { return _RegistrationInfo; }
        }
    }

    public sealed class TaskRegistrationInfo
    {
        public string Description { get; set; }
    }

    /// <summary>
    /// Runs a program with arguments.
    /// </summary>
    public sealed class ExecAction
    {
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Arguments) ? Path : Path + " " + Arguments;
        }
    }

    /// <summary>
    /// When a task starts.
    /// </summary>
    public abstract class Trigger
    {
        public DateTime StartBoundary { get; set; }

        internal abstract XElement ToXml();
    }

    /// <summary>
    /// Starts the task at the start time's time of day, every DaysInterval days from the start.
    /// </summary>
    public sealed class DailyTrigger : Trigger
    {
        public DailyTrigger()
        {
            DaysInterval = 1;
            StartBoundary = DateTime.Now;
        }

        public short DaysInterval { get; set; }

        public override string ToString()
        {
            string Every = DaysInterval == 1 ? "every day" : "every " + DaysInterval + " days";
            return "At " + StartBoundary.ToShortTimeString() + " " + Every + ", starting " + StartBoundary.ToShortDateString();
        }

        internal override XElement ToXml()
        {
            return new XElement("DailyTrigger",
                new XAttribute("StartBoundary", StartBoundary.ToString("s", CultureInfo.InvariantCulture)),
                new XAttribute("DaysInterval", DaysInterval));
        }

        internal static DailyTrigger FromXml(XElement E)
        {
            return new DailyTrigger
            {
                StartBoundary = DateTime.ParseExact((string)E.Attribute("StartBoundary"), "s", CultureInfo.InvariantCulture),
                DaysInterval = (short)(int)E.Attribute("DaysInterval")
            };
        }
    }
}
