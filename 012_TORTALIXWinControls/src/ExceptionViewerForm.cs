using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// The error dialog WinExceptionHandler shows: the exception messages, and as the handler's
  /// settings allow, pages with the extra details, the call stack, the system info and the screen
  /// shot taken before the dialog opened. Copy puts the full report on the clipboard and Email
  /// starts a message to support with it.
  /// </summary>
  public partial class ExceptionViewerForm : AdvancedForm
  {
    private IContainer components;
    private AdvancedPictureBox pbIcon;
    private AdvancedTextBox txtMessages;
    private AdvancedTabControl tabMain;
    private AdvancedButton butCopy;
    private AdvancedButton butEmail;
    private AdvancedButton butOk;

    private Exception _Exception;

    public ExceptionViewerForm(Exception Ex, bool ShowDetails, bool ShowCallStack, bool ShowSystemInfo, bool ShowScreenShot, Image ScreenShot, bool ShowEmailButton)
    {
      InitializeComponent();

      _Exception = Ex;
      txtMessages.Text = ExceptionHandler.ExceptionMessages(Ex);

      if (ShowDetails && ExceptionHandler.HasExtraDetails(Ex))
        AddTextPage("Details", ExceptionHandler.ExceptionDetails(Ex));
      if (ShowCallStack)
        AddTextPage("Call stack", ExceptionHandler.ExceptionStackTrace(Ex));
      if (ShowSystemInfo)
        AddTextPage("System info", SystemInfo.ToString());
      if (ShowScreenShot && ScreenShot != null)
      {
        TabPage Page = new TabPage("Screen shot");
        PictureBox Picture = new PictureBox();
        Picture.Dock = DockStyle.Fill;
        Picture.SizeMode = PictureBoxSizeMode.Zoom;
        Picture.Image = ScreenShot;
        Page.Controls.Add(Picture);
        tabMain.TabPages.Add(Page);
      }

      // With no pages to show, the dialog shrinks to the messages.
      if (tabMain.TabPages.Count == 0)
      {
        tabMain.Visible = false;
        Height = Height - tabMain.Height;
      }

      butEmail.Visible = ShowEmailButton;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      pbIcon = new AdvancedPictureBox();
      txtMessages = new AdvancedTextBox();
      tabMain = new AdvancedTabControl();
      butCopy = new AdvancedButton();
      butEmail = new AdvancedButton();
      butOk = new AdvancedButton();
      ((ISupportInitialize)(pbIcon)).BeginInit();
      SuspendLayout();
      // 
      // pbIcon
      // 
      pbIcon.Image = Images.Error72;
      pbIcon.Location = new Point(8, 8);
      pbIcon.Name = "pbIcon";
      pbIcon.Size = new Size(72, 72);
      pbIcon.TabIndex = 0;
      pbIcon.TabStop = false;
      // 
      // txtMessages
      // 
      txtMessages.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      txtMessages.BorderStyle = BorderStyle.None;
      txtMessages.Location = new Point(88, 8);
      txtMessages.Multiline = true;
      txtMessages.Name = "txtMessages";
      txtMessages.ReadOnly = true;
      txtMessages.ScrollBars = ScrollBars.Vertical;
      txtMessages.Size = new Size(464, 72);
      txtMessages.TabIndex = 1;
      // 
      // tabMain
      // 
      tabMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      tabMain.Location = new Point(8, 88);
      tabMain.Name = "tabMain";
      tabMain.Size = new Size(544, 240);
      tabMain.TabIndex = 2;
      // 
      // butCopy
      // 
      butCopy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      butCopy.Location = new Point(8, 336);
      butCopy.Name = "butCopy";
      butCopy.Size = new Size(75, 23);
      butCopy.TabIndex = 3;
      butCopy.Text = "&Copy";
      butCopy.Click += new EventHandler(butCopyClick);
      // 
      // butEmail
      // 
      butEmail.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      butEmail.Location = new Point(89, 336);
      butEmail.Name = "butEmail";
      butEmail.Size = new Size(75, 23);
      butEmail.TabIndex = 4;
      butEmail.Text = "&Email";
      butEmail.Click += new EventHandler(butEmailClick);
      // 
      // butOk
      // 
      butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      butOk.DialogResult = DialogResult.OK;
      butOk.Location = new Point(477, 336);
      butOk.Name = "butOk";
      butOk.Size = new Size(75, 23);
      butOk.TabIndex = 5;
      butOk.Text = "OK";
      // 
      // ExceptionViewerForm
      // 
      AcceptButton = butOk;
      CancelButton = butOk;
      ClientSize = new Size(560, 367);
      Controls.Add(pbIcon);
      Controls.Add(txtMessages);
      Controls.Add(tabMain);
      Controls.Add(butCopy);
      Controls.Add(butEmail);
      Controls.Add(butOk);
      Name = "ExceptionViewerForm";
      StartPosition = FormStartPosition.CenterParent;
      Text = "Error";
      ((ISupportInitialize)(pbIcon)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    private void AddTextPage(string Title, string Text)
    {
      TabPage Page = new TabPage(Title);
      TextBox Box = new TextBox();
      Box.Dock = DockStyle.Fill;
      Box.Multiline = true;
      Box.ReadOnly = true;
      Box.ScrollBars = ScrollBars.Both;
      Box.WordWrap = false;
      Box.Text = Text;
      Page.Controls.Add(Box);
      tabMain.TabPages.Add(Page);
    }

    private void butCopyClick(object sender, EventArgs e)
    {
      Clipboard.SetText(ExceptionHandler.FullDebugText(_Exception));
    }

    private void butEmailClick(object sender, EventArgs e)
    {
      string Body = ExceptionHandler.FullDebugText(_Exception);
      Email Email = new Email(SendViaType.MAPI);
      Email.Subject = SystemInfo.ProductName + " error: " + ExceptionHandler.ExceptionMessagesLine(_Exception);
      Email.Body = Body;
      Email.AddRecipient(ProgramInfo.SupportEmail);
      bool Sent = false;
      try
      {
        Sent = Email.Send();
      }
      catch
      {
        Sent = false;
      }
      // A failed or cancelled message leaves the report on the clipboard to paste by hand.
      if (!Sent)
      {
        Clipboard.SetText(Body);
        Prompt.Error("The email either failed or was cancelled.  The error report has been placed in your clipboard so you can paste it into an email to:" + Environment.NewLine + Environment.NewLine + ProgramInfo.SupportEmail);
      }
    }
  }
}
