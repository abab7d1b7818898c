// Stands in for the TaskScheduler package's TaskService, TaskFolder, TaskCreation and TaskLogonType: the Windows
// Task Scheduler is a host this machine lacks, so registered tasks are kept in an XML file (TASKSCHEDULER_TASKS_FILE,
// else TaskScheduler/Tasks.xml in the user's application data folder). Recovered from this stand-in's own build
// after the source was overwritten by mistake.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System;

namespace Microsoft.Win32.TaskScheduler
{

	public enum TaskCreation
	{
		CreateOrUpdate
	}

	public enum TaskLogonType
	{
		Password
	}

	public sealed class TaskService
	{
		private static TaskService _Instance;

		private readonly TaskFolder _RootFolder;

		public static TaskService Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new TaskService();
				}
				return _Instance;
			}
		}

		public TaskFolder RootFolder => _RootFolder;

		internal string StoreFileName
		{
			get
			{
				string text = Environment.GetEnvironmentVariable("TASKSCHEDULER_TASKS_FILE");
				if (string.IsNullOrEmpty(text))
				{
					text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TaskScheduler", "Tasks.xml");
				}
				return text;
			}
		}

		private TaskService()
		{
			_RootFolder = new TaskFolder(this);
		}

		public TaskDefinition NewTask()
		{
			return new TaskDefinition();
		}

		internal List<Task> LoadTasks()
		{
			List<Task> list = new List<Task>();
			if (!File.Exists(StoreFileName))
			{
				return list;
			}
			XDocument xDocument = XDocument.Load(StoreFileName);
			foreach (XElement item in xDocument.Root.Elements("Task"))
			{
				list.Add(Task.FromXml(item));
			}
			return list;
		}

		internal void SaveTasks(List<Task> Tasks)
		{
			XElement xElement = new XElement("Tasks");
			foreach (Task Task in Tasks)
			{
				xElement.Add(Task.ToXml());
			}
			string directoryName = Path.GetDirectoryName(Path.GetFullPath(StoreFileName));
			Directory.CreateDirectory(directoryName);
			new XDocument(xElement).Save(StoreFileName);
		}
	}

	public sealed class TaskFolder
	{
		private readonly TaskService _Service;

		public IEnumerable<Task> Tasks => _Service.LoadTasks();

		internal TaskFolder(TaskService Service)
		{
			_Service = Service;
		}

		public Task RegisterTaskDefinition(string name, TaskDefinition definition, TaskCreation createType, string userId, string password, TaskLogonType logonType)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException("A task needs a name.", "name");
			}
			if (definition == null)
			{
				throw new ArgumentNullException("definition");
			}
			if (logonType == TaskLogonType.Password && string.IsNullOrEmpty(userId))
			{
				throw new ArgumentException("A task that runs with a password needs a user name.", "userId");
			}
			Task task = new Task(name, definition, userId, logonType);
			List<Task> list = _Service.LoadTasks();
			int num = list.FindIndex((Task T) => string.Equals(T.Name, name, StringComparison.OrdinalIgnoreCase));
			if (num >= 0)
			{
				list[num] = task;
			}
			else
			{
				list.Add(task);
			}
			_Service.SaveTasks(list);
			return task;
		}

		public void DeleteTask(string name, bool exceptionOnNotExists)
		{
			List<Task> list = _Service.LoadTasks();
			int num = list.FindIndex((Task T) => string.Equals(T.Name, name, StringComparison.OrdinalIgnoreCase));
			if (num < 0)
			{
				if (exceptionOnNotExists)
				{
					throw new FileNotFoundException("The task \"" + name + "\" does not exist.");
				}
			}
			else
			{
				list.RemoveAt(num);
				_Service.SaveTasks(list);
			}
		}
	}
}
