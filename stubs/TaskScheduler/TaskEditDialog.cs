// Stands in for the TaskScheduler package's TaskEditDialog: a plain dialog that shows a task's actions and
// lets the user edit its daily triggers, writing the task back on OK. Recovered from this stand-in's own build
// after the source was overwritten by mistake.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Win32.TaskScheduler
{

	public class TaskEditDialog : Form
	{
		private readonly Task _Task;

		private readonly bool _Editable;

		private readonly bool _RegisterOnAccept;

		private bool _Showing;

		private ListBox lbActions;

		private TextBox txtPath;

		private TextBox txtArguments;

		private ListBox lbTriggers;

		private DateTimePicker dtpStart;

		private NumericUpDown nudDays;

		private Button butAddTrigger;

		private Button butRemoveTrigger;

		private Button butOK;

		private Button butCancel;

		public TaskEditDialog(Task task, bool editable, bool registerOnAccept)
		{
			_Task = task;
			_Editable = editable;
			_RegisterOnAccept = registerOnAccept;
			InitializeComponent();
			Text = task.Name + " Properties";
			foreach (ExecAction action in _Task.Definition.Actions)
			{
				lbActions.Items.Add(action);
			}
			foreach (Trigger trigger in _Task.Definition.Triggers)
			{
				lbTriggers.Items.Add(trigger);
			}
			if (lbActions.Items.Count > 0)
			{
				lbActions.SelectedIndex = 0;
			}
			if (lbTriggers.Items.Count > 0)
			{
				lbTriggers.SelectedIndex = 0;
			}
			ShowAction();
			ShowTrigger();
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.GroupBox groupBox = new System.Windows.Forms.GroupBox
			{
				Text = "Actions",
				Location = new System.Drawing.Point(8, 8),
				Size = new System.Drawing.Size(504, 160)
			};
			this.lbActions = new System.Windows.Forms.ListBox
			{
				Location = new System.Drawing.Point(8, 20),
				Size = new System.Drawing.Size(488, 56)
			};
			this.txtPath = new System.Windows.Forms.TextBox
			{
				Location = new System.Drawing.Point(88, 82),
				Size = new System.Drawing.Size(408, 20)
			};
			this.txtArguments = new System.Windows.Forms.TextBox
			{
				Location = new System.Drawing.Point(88, 108),
				Size = new System.Drawing.Size(408, 20)
			};
			groupBox.Controls.Add(this.lbActions);
			groupBox.Controls.Add(new System.Windows.Forms.Label
			{
				Text = "Program:",
				Location = new System.Drawing.Point(8, 85),
				AutoSize = true
			});
			groupBox.Controls.Add(this.txtPath);
			groupBox.Controls.Add(new System.Windows.Forms.Label
			{
				Text = "Arguments:",
				Location = new System.Drawing.Point(8, 111),
				AutoSize = true
			});
			groupBox.Controls.Add(this.txtArguments);
			System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox
			{
				Text = "Triggers",
				Location = new System.Drawing.Point(8, 176),
				Size = new System.Drawing.Size(504, 176)
			};
			this.lbTriggers = new System.Windows.Forms.ListBox
			{
				Location = new System.Drawing.Point(8, 20),
				Size = new System.Drawing.Size(400, 82)
			};
			this.butAddTrigger = new System.Windows.Forms.Button
			{
				Text = "Add",
				Location = new System.Drawing.Point(416, 20),
				Size = new System.Drawing.Size(80, 23)
			};
			this.butRemoveTrigger = new System.Windows.Forms.Button
			{
				Text = "Remove",
				Location = new System.Drawing.Point(416, 49),
				Size = new System.Drawing.Size(80, 23)
			};
			this.dtpStart = new System.Windows.Forms.DateTimePicker
			{
				Location = new System.Drawing.Point(88, 110),
				Size = new System.Drawing.Size(160, 20),
				Format = System.Windows.Forms.DateTimePickerFormat.Custom,
				CustomFormat = "yyyy-MM-dd HH:mm"
			};
			this.nudDays = new System.Windows.Forms.NumericUpDown
			{
				Location = new System.Drawing.Point(88, 138),
				Size = new System.Drawing.Size(60, 20),
				Minimum = 1m,
				Maximum = 365m
			};
			groupBox2.Controls.Add(this.lbTriggers);
			groupBox2.Controls.Add(this.butAddTrigger);
			groupBox2.Controls.Add(this.butRemoveTrigger);
			groupBox2.Controls.Add(new System.Windows.Forms.Label
			{
				Text = "Start:",
				Location = new System.Drawing.Point(8, 113),
				AutoSize = true
			});
			groupBox2.Controls.Add(this.dtpStart);
			groupBox2.Controls.Add(new System.Windows.Forms.Label
			{
				Text = "Every (days):",
				Location = new System.Drawing.Point(8, 141),
				AutoSize = true
			});
			groupBox2.Controls.Add(this.nudDays);
			this.butOK = new System.Windows.Forms.Button
			{
				Text = "OK",
				Location = new System.Drawing.Point(356, 362),
				Size = new System.Drawing.Size(75, 23)
			};
			this.butCancel = new System.Windows.Forms.Button
			{
				Text = "Cancel",
				Location = new System.Drawing.Point(437, 362),
				Size = new System.Drawing.Size(75, 23),
				DialogResult = System.Windows.Forms.DialogResult.Cancel
			};
			this.lbActions.SelectedIndexChanged += delegate
			{
				this.ShowAction();
			};
			this.txtPath.TextChanged += delegate
			{
				this.ActionChanged();
			};
			this.txtArguments.TextChanged += delegate
			{
				this.ActionChanged();
			};
			this.lbTriggers.SelectedIndexChanged += delegate
			{
				this.ShowTrigger();
			};
			this.dtpStart.ValueChanged += delegate
			{
				this.TriggerChanged();
			};
			this.nudDays.ValueChanged += delegate
			{
				this.TriggerChanged();
			};
			this.butAddTrigger.Click += new System.EventHandler(butAddTrigger_Click);
			this.butRemoveTrigger.Click += new System.EventHandler(butRemoveTrigger_Click);
			this.butOK.Click += new System.EventHandler(butOK_Click);
			base.Controls.Add(groupBox);
			base.Controls.Add(groupBox2);
			base.Controls.Add(this.butOK);
			base.Controls.Add(this.butCancel);
			base.AcceptButton = this.butOK;
			base.CancelButton = this.butCancel;
			base.ClientSize = new System.Drawing.Size(520, 394);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		}

		private void ShowAction()
		{
			ExecAction execAction = lbActions.SelectedItem as ExecAction;
			_Showing = true;
			txtPath.Text = ((execAction != null) ? execAction.Path : string.Empty);
			txtArguments.Text = ((execAction != null) ? execAction.Arguments : string.Empty);
			_Showing = false;
			TextBox textBox = txtPath;
			bool enabled = (txtArguments.Enabled = execAction != null && _Editable);
			textBox.Enabled = enabled;
		}

		private void ActionChanged()
		{
			ExecAction execAction = lbActions.SelectedItem as ExecAction;
			if (!_Showing && execAction != null)
			{
				execAction.Path = txtPath.Text;
				execAction.Arguments = txtArguments.Text;
				_Showing = true;
				lbActions.Items[lbActions.SelectedIndex] = execAction;
				_Showing = false;
			}
		}

		private void ShowTrigger()
		{
			DailyTrigger dailyTrigger = lbTriggers.SelectedItem as DailyTrigger;
			_Showing = true;
			if (dailyTrigger != null)
			{
				dtpStart.Value = dailyTrigger.StartBoundary;
				nudDays.Value = dailyTrigger.DaysInterval;
			}
			_Showing = false;
			DateTimePicker dateTimePicker = dtpStart;
			NumericUpDown numericUpDown = nudDays;
			bool flag = (butRemoveTrigger.Enabled = dailyTrigger != null && _Editable);
			bool enabled = (numericUpDown.Enabled = flag);
			dateTimePicker.Enabled = enabled;
			Button button = butAddTrigger;
			enabled = (butOK.Enabled = _Editable);
			button.Enabled = enabled;
		}

		private void TriggerChanged()
		{
			DailyTrigger dailyTrigger = lbTriggers.SelectedItem as DailyTrigger;
			if (!_Showing && dailyTrigger != null)
			{
				dailyTrigger.StartBoundary = dtpStart.Value;
				dailyTrigger.DaysInterval = (short)nudDays.Value;
				_Showing = true;
				lbTriggers.Items[lbTriggers.SelectedIndex] = dailyTrigger;
				_Showing = false;
			}
		}

		private void butAddTrigger_Click(object sender, EventArgs e)
		{
			DailyTrigger item = new DailyTrigger();
			_Task.Definition.Triggers.Add(item);
			lbTriggers.SelectedIndex = lbTriggers.Items.Add(item);
		}

		private void butRemoveTrigger_Click(object sender, EventArgs e)
		{
			int selectedIndex = lbTriggers.SelectedIndex;
			if (selectedIndex >= 0)
			{
				_Task.Definition.Triggers.Remove((Trigger)lbTriggers.Items[selectedIndex]);
				lbTriggers.Items.RemoveAt(selectedIndex);
				if (lbTriggers.Items.Count > 0)
				{
					lbTriggers.SelectedIndex = Math.Min(selectedIndex, lbTriggers.Items.Count - 1);
				}
				ShowTrigger();
			}
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			if (_RegisterOnAccept)
			{
				TaskService.Instance.RootFolder.RegisterTaskDefinition(_Task.Name, _Task.Definition, TaskCreation.CreateOrUpdate, _Task.UserId, null, _Task.LogonType);
			}
			base.DialogResult = DialogResult.OK;
		}
	}
}
