/*
 * Runs an interactive sign-in inside a docked browser and captures the authorization code from the
 * redirect. The constructor only stores the request values. OnShown builds the authorize address
 * with a fresh state value and starts navigation. WebBrowser_DocumentCompleted checks each
 * completed page and sets DialogResult once the redirect arrives, and the caller reads AuthCode
 * afterwards.
 */
using System;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TORTALIX.WinControls;
using TORTALIX.General;

namespace TORTALIX.Cloud
{
    public partial class SignInForm : AdvancedForm
    {
        private string _ClientId;
        private string _ClientSecret;
        private string _Scope;
        private string _RedirectURL;
        private string _State;
        private bool _ForceLogin;
        private string _AuthCode;

        public SignInForm(string ClientId, string ClientSecret, string Scope, string RedirectURL, bool ForceLogin = false)
        {
            InitializeComponent();

            _ClientId = ClientId;
            _ClientSecret = ClientSecret;
            _Scope = Scope;
            _RedirectURL = RedirectURL;
            _ForceLogin = ForceLogin;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Remembers whether the busy status was paused, so the finally block puts back that
            // same state instead of always switching it off.
            bool ResumeBusy = AppStatus.BusyPaused;
            if (ResumeBusy) { AppStatus.BusyContinue(); } else { AppStatus.BusyOn("Connecting"); }
            try
            {
                // A new random state is made each time the form is shown, and the redirect must
                // echo it back.
                _State = System.Guid.NewGuid().ToString();
                string SignInUrl = MSGraphClient.ServiceUrl("https://login.microsoftonline.com") + "/common/oauth2/v2.0/authorize?client_id=" + _ClientId + "&response_type=code&redirect_uri=" + _RedirectURL + "&response_mode=query&scope=" + _Scope + "&state=" + _State;
                // prompt=login makes the page ask for credentials even when a session already
                // exists.
                if (_ForceLogin) { SignInUrl = SignInUrl + "&prompt=login"; }
                WebBrowser.Navigate(SignInUrl);
            }
            finally
            {
                if (ResumeBusy) { AppStatus.BusyPause(); } else { AppStatus.BusyOff(); }
            }
        }

        public string AuthCode
        {
            get { return _AuthCode; }
        }

        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Pages that match neither test, such as the intermediate sign-in pages, leave the
            // dialog open.
            if (e.Url.AbsoluteUri.Contains("access_denied"))
            {
                DialogResult = DialogResult.Cancel;
            }
            else if (e.Url.AbsoluteUri.Contains("code="))
            {
                bool StateValid = true;
                bool StateSeen = false;
                // Example: an address ending in ?code=abc&state=xyz yields the pairs code=abc and
                // state=xyz.
                string[] Pairs = StrTools.Split(StrTools.TextAfterItem(e.Url.AbsoluteUri, "?", false), "&", true, true);
                foreach (string Pair in Pairs)
                {
                    string Name = StrTools.TextBeforeItem(Pair, "=", false);
                    string Value = StrTools.TextAfterItem(Pair, "=", false);
                    switch (Name)
                    {
                        case "code":
                            _AuthCode = Value;
                            break;
                        case "state":
                            StateSeen = true;
                            if (Value != _State) { StateValid = false; DialogResult = DialogResult.Cancel; }
                            break;
                    }
                }
                // OK needs a state that is present and equal to _State, plus a non-empty code; a
                // code with no state gives Cancel.
                if (StateValid && StateSeen && !string.IsNullOrEmpty(AuthCode)) { DialogResult = DialogResult.OK; } else { DialogResult = DialogResult.Cancel; }
            }
        }
    }
}
