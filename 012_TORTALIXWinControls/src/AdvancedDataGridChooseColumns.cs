using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Column chooser opened by right clicking a grid header: a tick shows a column, Reset puts back
  /// the grid's shipped layout. Every change is saved with the grid's layout.
  /// </summary>
  public partial class AdvancedDataGridChooseColumns : AdvancedForm
  {
    private IContainer components;
    private AdvancedCheckedListBox lstColumns;
    private AdvancedButton butReset;
    private AdvancedButton butClose;

    private AdvancedDataGrid _Grid;
    private List<DataGridViewColumn> _Columns = new List<DataGridViewColumn>();
    private bool _Filling;

    public AdvancedDataGridChooseColumns()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      lstColumns = new AdvancedCheckedListBox();
      butReset = new AdvancedButton();
      butClose = new AdvancedButton();
      SuspendLayout();
      // 
      // lstColumns
      // 
      lstColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      lstColumns.CheckOnClick = true;
      lstColumns.Location = new Point(4, 4);
      lstColumns.Name = "lstColumns";
      lstColumns.Size = new Size(192, 184);
      lstColumns.TabIndex = 0;
      lstColumns.ItemCheck += new ItemCheckEventHandler(lstColumnsItemCheck);
      // 
      // butReset
      // 
      butReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      butReset.Location = new Point(4, 194);
      butReset.Name = "butReset";
      butReset.Size = new Size(75, 23);
      butReset.TabIndex = 1;
      butReset.Text = "&Reset";
      butReset.Click += new EventHandler(butResetClick);
      // 
      // butClose
      // 
      butClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      butClose.DialogResult = DialogResult.OK;
      butClose.Location = new Point(121, 194);
      butClose.Name = "butClose";
      butClose.Size = new Size(75, 23);
      butClose.TabIndex = 2;
      butClose.Text = "Close";
      // 
      // AdvancedDataGridChooseColumns
      // 
      CancelButton = butClose;
      ClientSize = new Size(200, 221);
      Controls.Add(lstColumns);
      Controls.Add(butReset);
      Controls.Add(butClose);
      FormBorderStyle = FormBorderStyle.SizableToolWindow;
      Name = "AdvancedDataGridChooseColumns";
      StartPosition = FormStartPosition.Manual;
      Text = "Choose columns";
      ResumeLayout(false);
    }

    /// <summary>
    /// Opens the chooser for Grid with its top left corner at Location (screen coordinates).
    /// Columns whose AllowUserToChoose is off are not offered.
    /// </summary>
    public void Show(AdvancedDataGrid Grid, Point Location)
    {
      _Grid = Grid;
      this.Location = Location;
      FillList();
      ShowDialog();
    }

    private void FillList()
    {
      _Filling = true;
      try
      {
        lstColumns.Items.Clear();
        _Columns.Clear();
        foreach (DataGridViewColumn Column in _Grid.Columns)
        {
          if (Column is AdvancedDataGridViewTextBoxColumn && !((AdvancedDataGridViewTextBoxColumn)Column).AllowUserToChoose)
            continue;
          _Columns.Add(Column);
          lstColumns.Items.Add(Column.HeaderText == string.Empty ? Column.Name : Column.HeaderText, Column.Visible);
        }
      }
      finally
      {
        _Filling = false;
      }
    }

    private void lstColumnsItemCheck(object sender, ItemCheckEventArgs e)
    {
      if (_Filling)
        return;
      _Columns[e.Index].Visible = e.NewValue == CheckState.Checked;
      _Grid.SaveGridInfo();
    }

    private void butResetClick(object sender, EventArgs e)
    {
      _Grid.ResetGridInfo();
      FillList();
    }
  }
}
