using System;
using System.Text;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.Company
{
    /// <summary>
    /// Asks an unlicensed user for comments and sends them to ProgramInfo.SurveyEmail the way
    /// Support sends mail. The dialog closes with OK only when the message was sent, so Survey
    /// marks it sent only then.
    /// </summary>
    public partial class SurveyForm : AdvancedForm
    {
        public SurveyForm()
        {
            InitializeComponent();

            labIntro.Text = labIntro.Text.Replace("$Product", Application.ProductName);
        }

        private void butSend_Click(object sender, EventArgs e)
        {
            if (txtComments.Text.Trim() == string.Empty)
            {
                Prompt.Info("Please enter your comments before sending.");
                return;
            }

            Email Email = new Email(SendViaType.MAPI);
            Email.Subject = SystemInfo.ProductName + " survey";
            StringBuilder Body = new StringBuilder();
            Body.AppendLine(txtComments.Text);
            Body.AppendLine();
            Body.AppendLine("System info");
            Body.AppendLine("-----------");
            Body.AppendLine(SystemInfo.ToString());
            Email.AddRecipient(ProgramInfo.SurveyEmail);
            Email.Body = Body.ToString();

            AppStatus.BusyOn("Starting email");
            bool sent = false;
            try
            {
                sent = Email.Send();
            }
            finally
            {
                AppStatus.BusyOff();
            }
            // A failed or cancelled message leaves the dialog open, with the text on the
            // clipboard to send by hand.
            if (!sent)
            {
                Support.EmailFailed(Body.ToString());
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
