/*
 * Asks unlicensed users to complete a survey until one answer has been accepted, and records that
 * in Survey.xml at user company level. The store is created and loaded on first use.
 * CheckRequestSurvey shows the survey only when the product is unlicensed and the Sent flag is
 * false. AnswerSurvey sets and saves Sent only when the dialog returns OK, so a cancelled survey
 * is offered again on the next check.
 */
using TORTALIX.General;
using TORTALIX.WinControls;

namespace TORTALIX.Company
{
    public static class Survey
    {
        private static SettingsStore<SurveyOptions> _OptionsStore = null;
        /// <summary>
        /// Creates the store and calls Load(true) on first access, so later reads of Settings see
        /// saved values; the setter replaces the cached store outright.
        /// </summary>
        private static SettingsStore<SurveyOptions> OptionsStore
        {
            get
            {
                if (_OptionsStore == null)
                {
                    _OptionsStore = new SettingsStore<SurveyOptions>(SettingsStoreLocation.UserCompanyLevel, "Survey.xml");
                    _OptionsStore.Load(true);
                }
                return _OptionsStore;
            }
            set
            {
                _OptionsStore = value;
            }
        }

        public static void CheckRequestSurvey()
        {
            // Licensed users are never asked, whatever the stored Sent flag says.
            if (TORTALIXLicense.Licensed)
            {
                return;
            }
            if (OptionsStore.Settings.Sent)
            {
                return;
            }
            AnswerSurvey();
        }

        public static void AnswerSurvey()
        {
            SurveyForm SurveyForm = new SurveyForm();
            // Any dialog result other than OK leaves the stored flag untouched.
            if (SurveyForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // Sent is set before Save, so the saved file already holds true; SurveyOptions sets
            // Changed only when the flag actually flips.
            OptionsStore.Settings.Sent = true;
            OptionsStore.Save();
        }
    }
}
