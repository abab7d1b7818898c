/*
 * Shows modal PromptForm dialogs for information, errors, warnings and confirmations that ask
 * Yes/No or Yes/No/Cancel. Each dialog goes through ShowPromptDialog, which pauses AppStatus busy
 * mode while the dialog is open and resumes it afterwards. Optional dialogs are keyed in
 * OptionalDialogTools by their raw message text. Once the form reports ShowAgain as false, later
 * calls with the same message skip the dialog, and confirmations return the stored answer instead.
 */
using System.Windows.Forms;
using System.Media;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
    public static class Prompt
    {
        /// <summary>
        /// Busy is captured before pausing, so only a caller that was busy gets BusyContinue. The
        /// finally block resumes busy mode even if ShowDialog throws.
        /// </summary>
        private static DialogResult ShowPromptDialog(PromptForm Form)
        {
            bool Busy = AppStatus.Busy;

            if (Busy)
            {
                AppStatus.BusyPause();
            }

            try
            {
                return Form.ShowDialog();
            }
            finally
            {
                if (Busy)
                {
                    AppStatus.BusyContinue();
                }
            }
        }

        /// <summary>
        /// A stored optional message returns before any form is created. The full Message is the
        /// storage key, while the displayed text first goes through RemoveNonStaticWrappers.
        /// </summary>
        public static void Info(string Message, bool OptionalDialog)
        {
            if (OptionalDialog && OptionalDialogTools.DialogStored(Message))
            {
                return;
            }

            using (PromptForm Form = new PromptForm())
            {
                Form.Text = "Information";
                Form.ShowOkButton = true;
                Form.Message = OptionalDialogTools.RemoveNonStaticWrappers(Message);
                Form.ShowInfoIcon();
                Form.OptionalDialog = OptionalDialog;
                Form.OptionalCheckBoxText = "Don't show this information box again";

                ShowPromptDialog(Form);

                if (OptionalDialog && !Form.ShowAgain)
                {
                    OptionalDialogTools.StoreOptionalDialog(Message);
                }
            }
        }

        public static void Info(string Message)
        {
            Info(Message, false);
        }

        /// <summary>
        /// Never optional. Plays the exclamation system sound just before showing.
        /// </summary>
        public static void Error(string Message)
        {
            using (PromptForm Form = new PromptForm())
            {
                Form.Text = "Error";
                Form.ShowOkButton = true;
                Form.Message = OptionalDialogTools.RemoveNonStaticWrappers(Message);
                Form.ShowErrorIcon();
                SystemSounds.Exclamation.Play();

                Prompt.ShowPromptDialog(Form);
            }
        }

        /// <summary>
        /// Follows the same flow as Info, with a warning caption, icon and checkbox text.
        /// </summary>
        public static void Warning(string Message, bool OptionalDialog)
        {
            if (OptionalDialog && OptionalDialogTools.DialogStored(Message))
            {
                return;
            }

            using (PromptForm Form = new PromptForm())
            {
                Form.Text = "Warning";
                Form.ShowOkButton = true;
                Form.Message = OptionalDialogTools.RemoveNonStaticWrappers(Message);
                Form.ShowWarningIcon();
                Form.OptionalDialog = OptionalDialog;
                Form.OptionalCheckBoxText = "Don't show this warning box again";

                ShowPromptDialog(Form);

                if (OptionalDialog && !Form.ShowAgain)
                {
                    OptionalDialogTools.StoreOptionalDialog(Message);
                }
            }
        }

        public static void Warning(string Message)
        {
            Prompt.Warning(Message, false);
        }

        /// <summary>
        /// True only when the dialog or a stored answer gives Yes. Closing the dialog any other way
        /// returns false.
        /// </summary>
        public static bool Confirm(string Message, 
                                   bool DefaultAnswer, 
                                   bool OptionalDialog, 
                                   OptionalDialogStoreType OptionalDialogStore,
                                   bool ShowWarningIcon = false)
        {
            return ConfirmInternal(Message, 
                                   DefaultAnswer, 
                                   false, 
                                   OptionalDialog,
                                   OptionalDialogStore,
                                   ShowWarningIcon) == DialogResult.Yes;
        }

        public static bool Confirm(string Message, bool DefaultAnswer)
        {
            // Not optional, so the Ok store type has no effect here.
            return Prompt.Confirm(Message, DefaultAnswer, false, OptionalDialogStoreType.Ok);
        }

        public static bool Confirm(string Message)
        {
            return Confirm(Message, true);
        }

        /// <summary>
        /// Returns the raw DialogResult so that Cancel can be told apart from No. A stored answer
        /// still yields only Yes or No.
        /// </summary>
        public static DialogResult ConfirmWithCancel(string Message, 
                                                     bool DefaultAnswer, 
                                                     bool OptionalDialog, 
                                                     OptionalDialogStoreType OptionalDialogStore)
        {
            return ConfirmInternal(Message, 
                                   DefaultAnswer, 
                                   true, 
                                   OptionalDialog, 
                                   OptionalDialogStore,
                                   false);
        }
        public static DialogResult ConfirmWithCancel(string Message, bool DefaultAnswer)
        {
            return ConfirmWithCancel(Message, DefaultAnswer, false, OptionalDialogStoreType.Ok);
        }

        public static DialogResult ConfirmWithCancel(string Message) 
        {
            return ConfirmWithCancel(Message, true); 
        }

        /// <summary>
        /// Builds and shows a Yes/No dialog, adding Cancel on request, then records the answer when
        /// the optional box is used.
        /// </summary>
        private static DialogResult ConfirmInternal(string Message, 
                                                    bool DefaultAnswer, 
                                                    bool CancelButton, 
                                                    bool OptionalDialog, 
                                                    OptionalDialogStoreType OptionalDialogStore,
                                                    bool ShowWarningIcon)
        {
            OptionalDialogResultType DialogResultType;
            // A stored Ok becomes Yes and any other stored type becomes No, with nothing shown.
            if (OptionalDialog && OptionalDialogTools.DialogStored(Message, out DialogResultType))
            {
                if (DialogResultType == OptionalDialogResultType.Ok)
                {
                    return DialogResult.Yes;
                }
                else
                {
                    return DialogResult.No;
                }
            }

            DialogResult Result;

            using (PromptForm Form = new PromptForm())
            {
                Form.Text = "Confirm";
                Form.ShowYesButton = true;
                Form.ShowNoButton = true;
                if (CancelButton)
                {
                    Form.ShowCancelButton = true;
                }
                Form.Message = OptionalDialogTools.RemoveNonStaticWrappers(Message);

                if (ShowWarningIcon)
                {
                    Form.ShowWarningIcon();
                }
                else
                {
                    Form.ShowQuestionIcon();
                }
                Form.DefaultAnswer = DefaultAnswer;

                Form.OptionalDialog = OptionalDialog;

                Form.OptionalCheckBoxText = "Don't show this confirm box again, ";
                // With AnswerGiven, the full text reads "Don't show this confirm box again,
                // remember this answer".
                switch (OptionalDialogStore)
                {
                    case OptionalDialogStoreType.Ok:
                        Form.OptionalCheckBoxText += "always choose Yes";
                        break;
                    case OptionalDialogStoreType.Cancel:
                        Form.OptionalCheckBoxText += "always choose No";
                        break;
                    case OptionalDialogStoreType.AnswerGiven:
                        Form.OptionalCheckBoxText += "remember this answer";
                        break;
                }
                SystemSounds.Question.Play();

                Result = ShowPromptDialog(Form);

                // Ok and Cancel store a fixed answer whatever the user clicked. AnswerGiven stores
                // Yes or No as chosen and stores nothing when the dialog ended with any other
                // result, such as Cancel.
                if (OptionalDialog && !Form.ShowAgain)
                {
                    switch (OptionalDialogStore)
                    {
                        case OptionalDialogStoreType.Ok:
                            OptionalDialogTools.StoreDialog(Message, OptionalDialogResultType.Ok);
                            break;
                        case OptionalDialogStoreType.Cancel:
                            OptionalDialogTools.StoreDialog(Message, OptionalDialogResultType.Cancel);
                            break;
                        case OptionalDialogStoreType.AnswerGiven:
                            if (Result == DialogResult.Yes)
                            {
                                OptionalDialogTools.StoreDialog(Message, OptionalDialogResultType.Ok);
                            }
                            else if (Result == DialogResult.No)
                            {
                                OptionalDialogTools.StoreDialog(Message, OptionalDialogResultType.Cancel);
                            }
                            
                            break;
                    }
                }
            }

            return Result;
        }
    }
}
