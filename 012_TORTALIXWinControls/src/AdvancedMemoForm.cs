using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Full-window editor for an AdvancedMemo: the caller hands in the RTF, the read-only state and
  /// the caret position, and reads the RTF and caret back after the dialog closes.
  /// </summary>
  public partial class AdvancedMemoForm : AdvancedForm
  {
    private IContainer components;
    private AdvancedMemo memMain;
    private AdvancedButton butClose;

    public AdvancedMemoForm()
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
      memMain = new AdvancedMemo();
      butClose = new AdvancedButton();
      SuspendLayout();
      // 
      // memMain
      // 
      memMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      memMain.FullWindowButtonVisible = false;
      memMain.Location = new System.Drawing.Point(8, 8);
      memMain.Name = "memMain";
      memMain.Size = new System.Drawing.Size(676, 420);
      memMain.TabIndex = 0;
      // 
      // butClose
      // 
      butClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      butClose.DialogResult = DialogResult.OK;
      butClose.Location = new System.Drawing.Point(609, 436);
      butClose.Name = "butClose";
      butClose.Size = new System.Drawing.Size(75, 23);
      butClose.TabIndex = 1;
      butClose.Text = "Close";
      // 
      // AdvancedMemoForm
      // 
      CancelButton = butClose;
      ClientSize = new System.Drawing.Size(692, 467);
      Controls.Add(memMain);
      Controls.Add(butClose);
      Name = "AdvancedMemoForm";
      SaveForm = FormSaveType.SizeAndPosition;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Edit";
      ResumeLayout(false);
    }

    public string Rtf
    {
      get { return memMain.Rtf; }
      set { memMain.Rtf = value; }
    }

    public bool ReadOnly
    {
      get { return memMain.ReadOnly; }
      set { memMain.ReadOnly = value; }
    }

    public int CursorPos
    {
      get { return memMain.SelectionStart; }
      set
      {
        memMain.SelectionStart = value;
        memMain.SelectionLength = 0;
      }
    }
  }
}
