/*
 * Builds MAPI emails to ProgramInfo.SupportEmail: one carrying a system-info block in the body,
 * one attaching the event log file. Each Send call sits between AppStatus.BusyOn and BusyOff
 * inside try/finally, so the busy state is cleared even if Send throws. A false result leads to an
 * error prompt naming the support address. Of the two fallbacks, one copies the body text to the
 * clipboard and the other copies the attachment's path.
 */
using System;
using System.Text;
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.Company
{
    public static class Support
    {
        public static void StartEmail()
        {
            Email Email = new Email(SendViaType.MAPI);
            Email.Subject = "TORTALIX Software support " + SystemInfo.ProductName;
            StringBuilder Body = new StringBuilder();
            // Three empty lines come before the system-info heading, so the body starts with blank
            // space above that block.
            Body.AppendLine();
            Body.AppendLine();
            Body.AppendLine();
            Body.AppendLine("System info");
            Body.AppendLine("-----------");
            Body.AppendLine(SystemInfo.ToString());

            Email.AddRecipient(ProgramInfo.SupportEmail);
            Email.Body = Body.ToString();

            AppStatus.BusyOn("Starting email");
            bool sent = false;
            // The finally block runs BusyOff whether Send returns or throws; an exception still
            // propagates after that.
            try
            {
                sent = Email.Send();
            }
            finally
            {
                AppStatus.BusyOff();
            }
            // A false result from Send goes to the overload without a body, so nothing is put on
            // the clipboard here.
            if (!sent)
            {
                EmailFailed();
            }
        }

        public static void EmailEventLog()
        {
            Email Email = new Email(SendViaType.MAPI);
            Email.Subject = SystemInfo.ProductName + " event log";
            Email.Body = SystemInfo.ProductName + " event log is attached";
            // Attaches the file of the logger named Event; the same logger is looked up again if
            // sending fails, to hand that path to the fallback.
            Email.AttachedFiles.Add(Logging.Logger("Event").FileName);
            Email.AddRecipient(ProgramInfo.SupportEmail);

            // This notice is shown before Send is called, ahead of the busy state.
            Prompt.Info("In a few moments a new email message should be started in your email program for you to send.  You can add additional comments if you wish.");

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

            if (!sent)
            {
                // On failure the event log's path, not its contents, is passed on for copying to
                // the clipboard.
                EmailAttachmentFailed(Logging.Logger("Event").FileName);
            }
        }

        public static void EmailFailed()
        {
            Prompt.Error("The email either failed or was cancelled.  If you still want to email support you can send an email manually to:" + Environment.NewLine + Environment.NewLine + ProgramInfo.SupportEmail);
        }

        public static void EmailFailed(string Body)
        {
            // Clipboard.SetText throws ArgumentNullException for a null or empty string and needs
            // an STA thread, so Body must be non-empty.
            System.Windows.Forms.Clipboard.SetText(Body);
            Prompt.Error("The email either failed or was cancelled.  The text of the email has been placed in your clipboard so if you want to send it you can paste it into an email and send it to:" + Environment.NewLine + Environment.NewLine + ProgramInfo.SupportEmail);
        }

        public static void EmailAttachmentFailed(string AttachmentFileName)
        {
            // Copies the file path through FileTools before the error prompt is shown.
            FileTools.CopyFilePathToClipboard(AttachmentFileName);
            Prompt.Error("The email either failed or was cancelled.  The attached file has been placed in your clipboard so if you want to send it you can paste it into an email and send it to:" + Environment.NewLine + Environment.NewLine + ProgramInfo.SupportEmail);
        }
    }
}
