using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TORTALIX.PrintPreview
{
  /// <summary>
  /// Print preview window: a toolbar to print, move between pages and zoom over an
  /// AdvancedPrintPreviewControl that renders PrintDocument. The first toolbar button carries the
  /// calling window's application-button image and holds Print and Close.
  /// </summary>
  public partial class PrintPreviewForm : AdvancedForm
  {
    private IContainer components;
    private AdvancedToolStrip tsMain;
    private ToolStripDropDownButton butStart;
    private ToolStripMenuItem mnuPrint;
    private ToolStripMenuItem mnuClose;
    private ToolStripButton butPrint;
    private ToolStripButton butFirst;
    private ToolStripButton butPrevious;
    private ToolStripLabel labPage;
    private ToolStripButton butNext;
    private ToolStripButton butLast;
    private ToolStripComboBox cmbZoom;
    private AdvancedPrintPreviewControl ppMain;

    public PrintPreviewForm()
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
      tsMain = new AdvancedToolStrip();
      butStart = new ToolStripDropDownButton();
      mnuPrint = new ToolStripMenuItem();
      mnuClose = new ToolStripMenuItem();
      butPrint = new ToolStripButton();
      butFirst = new ToolStripButton();
      butPrevious = new ToolStripButton();
      labPage = new ToolStripLabel();
      butNext = new ToolStripButton();
      butLast = new ToolStripButton();
      cmbZoom = new ToolStripComboBox();
      ppMain = new AdvancedPrintPreviewControl();
      tsMain.SuspendLayout();
      SuspendLayout();
      // 
      // tsMain
      // 
      tsMain.Items.AddRange(new ToolStripItem[] { butStart, butPrint, butFirst, butPrevious, labPage, butNext, butLast, cmbZoom });
      tsMain.Location = new Point(0, 0);
      tsMain.Name = "tsMain";
      tsMain.Size = new Size(784, 25);
      tsMain.TabIndex = 0;
      // 
      // butStart
      // 
      butStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
      butStart.DropDownItems.AddRange(new ToolStripItem[] { mnuPrint, mnuClose });
      butStart.Name = "butStart";
      butStart.Text = "Menu";
      // 
      // mnuPrint
      // 
      mnuPrint.Name = "mnuPrint";
      mnuPrint.Text = "&Print...";
      mnuPrint.Click += new EventHandler(butPrintClick);
      // 
      // mnuClose
      // 
      mnuClose.Name = "mnuClose";
      mnuClose.Text = "&Close";
      mnuClose.Click += new EventHandler(mnuCloseClick);
      // 
      // butPrint
      // 
      butPrint.Name = "butPrint";
      butPrint.Text = "&Print...";
      butPrint.Click += new EventHandler(butPrintClick);
      // 
      // butFirst
      // 
      butFirst.Name = "butFirst";
      butFirst.Text = "|<";
      butFirst.ToolTipText = "First page";
      butFirst.Click += new EventHandler(butFirstClick);
      // 
      // butPrevious
      // 
      butPrevious.Name = "butPrevious";
      butPrevious.Text = "<";
      butPrevious.ToolTipText = "Previous page";
      butPrevious.Click += new EventHandler(butPreviousClick);
      // 
      // labPage
      // 
      labPage.Name = "labPage";
      // 
      // butNext
      // 
      butNext.Name = "butNext";
      butNext.Text = ">";
      butNext.ToolTipText = "Next page";
      butNext.Click += new EventHandler(butNextClick);
      // 
      // butLast
      // 
      butLast.Name = "butLast";
      butLast.Text = ">|";
      butLast.ToolTipText = "Last page";
      butLast.Click += new EventHandler(butLastClick);
      // 
      // cmbZoom
      // 
      cmbZoom.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbZoom.Items.AddRange(new object[] { "Whole page", "50%", "75%", "100%", "150%", "200%" });
      cmbZoom.Name = "cmbZoom";
      cmbZoom.SelectedIndexChanged += new EventHandler(cmbZoomSelectedIndexChanged);
      // 
      // ppMain
      // 
      ppMain.Dock = DockStyle.Fill;
      ppMain.Name = "ppMain";
      ppMain.TabIndex = 1;
      ppMain.StartPageChanged += new EventHandler(ppMainStartPageChanged);
      // 
      // PrintPreviewForm
      // 
      ClientSize = new Size(784, 561);
      Controls.Add(ppMain);
      Controls.Add(tsMain);
      Name = "PrintPreviewForm";
      SaveForm = FormSaveType.SizeAndPosition;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Print Preview";
      tsMain.ResumeLayout(false);
      tsMain.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// The image of the toolbar's first button, the one holding Print and Close.
    /// </summary>
    public Image OfficeStartButtonImage
    {
      get { return butStart.Image; }
      set { butStart.Image = value; }
    }

    public PrintDocument PrintDocument
    {
      get { return ppMain.Document; }
      set { ppMain.Document = value; }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      cmbZoom.SelectedIndex = 0;
      ShowPage();
    }

    private void ShowPage()
    {
      labPage.Text = "Page " + ppMain.CurrentPage.ToString() + " of " + ppMain.NumberOfPages.ToString();
    }

    private void butPrintClick(object sender, EventArgs e)
    {
      ppMain.PrintWithDialog();
    }

    private void mnuCloseClick(object sender, EventArgs e)
    {
      Close();
    }

    private void butFirstClick(object sender, EventArgs e)
    {
      ppMain.MoveFirst();
    }

    private void butPreviousClick(object sender, EventArgs e)
    {
      ppMain.MovePrevious();
    }

    private void butNextClick(object sender, EventArgs e)
    {
      ppMain.MoveNext();
    }

    private void butLastClick(object sender, EventArgs e)
    {
      ppMain.MoveLast();
    }

    private void ppMainStartPageChanged(object sender, EventArgs e)
    {
      ShowPage();
    }

    private void cmbZoomSelectedIndexChanged(object sender, EventArgs e)
    {
      switch (cmbZoom.SelectedIndex)
      {
        case 0:
          ppMain.AutoZoom = true;
          break;
        default:
          ppMain.Zoom = int.Parse(((string)cmbZoom.SelectedItem).TrimEnd('%')) / 100d;
          break;
      }
    }
  }
}
