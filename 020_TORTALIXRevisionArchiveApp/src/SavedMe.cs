/*
 * For licensed users of one product, asks through a confirmation prompt whether they want to give
 * a testimonial, and if so opens a page on the company web site. AskForTestimonial does the checks
 * and the prompt, while WebTestimonial just opens the page and can be called on its own.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TORTALIX.Company;
using TORTALIX.WinControls;
using TORTALIX.General;

namespace TORTALIX.RevisionArchiveApp
    {
    public static class SavedMe
        {
        public static void AskForTestimonial()
            {
            // Only for paid users.
            if (!TORTALIXLicense.Licensed) { return; }

            // Only for Active Backup.
            if (Application.ProductName != "TORTALIX Active Backup") { return; }

            // Only a false answer stops here; any other result goes on to open the page.
            if (Prompt.Confirm("If Active Backup has saved you from losing work or files we would love to know!" +
                Environment.NewLine + Environment.NewLine +
                "Would you like to give us a feedback testimonial?",
                true, true, OptionalDialogStoreType.AnswerGiven, false) == false) 
                { return; }

            WebTestimonial();
            }

        public static void WebTestimonial()
            {
            // The page address is the site address with a fixed path appended, handed to
            // FileTools.RunFile to open.
            FileTools.RunFile(ProgramInfo.CompanyWebSite + "/active-backup-has-saved-me.php");
            }
        }
    }
