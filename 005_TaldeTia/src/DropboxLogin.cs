/*
 * Signs a user into Dropbox through the PKCE OAuth code flow with a loopback redirect, then reads
 * the account id. Login switches TLS to 1.2 and builds the /authorize and /token URIs from
 * LoopbackPort, so the port must be set before calling it. Login then blocks on Run, which opens
 * the authorize page in the browser. Run answers the browser's /authorize redirect with a script
 * page that forwards the full URL to /token. It exchanges the code from that URL for tokens, then
 * uses the refresh token to fetch AccountId. The results are left in the public token and id
 * properties.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Dropbox.Api;
using Dropbox.Api.Users;

namespace TaldeTia
{
    public class DropboxLogin
    {
        private string _ApiKey;
        private int _LoopbackPort = 52475;
        private string LoopbackHost;
        private Uri RedirectUri;
        private Uri JSRedirectUri;

        public string ApiKey
        {
            get { return _ApiKey; }
            set { _ApiKey = value; }
        }

        public int LoopbackPort
        {
            get { return _LoopbackPort; }
            set { _LoopbackPort = value; }
        }

        public bool Login()
        {
            Security.UseLatestTLS();
            DropboxCertHelper.InitializeCertPinning();

            // HttpListener prefixes have to end with '/', and the redirect URIs are derived from
            // this same string so they line up with the listener.
            LoopbackHost = "http://127.0.0.1:" + LoopbackPort.ToString() + "/";
            RedirectUri = new Uri(LoopbackHost + "authorize");
            JSRedirectUri = new Uri(LoopbackHost + "token");

            // The async flow runs on the thread pool and the caller blocks until it ends. A
            // failure inside surfaces from Wait wrapped in an AggregateException.
            Task<int> t = Task.Run(() => this.Run());
            t.Wait();
            // Run returns 0 after the tokens were obtained and 1 when no user id came back.
            return t.Result == 0;
        }

        private string _AccessToken;
        private DateTime? _AccessTokenExpires;
        private string _RefreshToken;
        private string _UserId;
        private string _AccountId;

        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }

        public DateTime? AccessTokenExpires
        {
            get { return _AccessTokenExpires; }
            set { _AccessTokenExpires = value; }
        }

        public string RefreshToken
        {
            get { return _RefreshToken; }
            set { _RefreshToken = value; }
        }

        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        public string AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; }
        }

        private async Task<int> Run()
        {
            DropboxCertHelper.InitializeCertPinning();

            // Authorize user
            string uid = await AcquireAccessToken(null);
            if (string.IsNullOrEmpty(uid)) { return 1; }

            // Setup Dropbox Client
            var httpClientHandler = new WebRequestHandler { ReadWriteTimeout = 10 * 1000 };
            var httpClient = new System.Net.Http.HttpClient(httpClientHandler)
            {
                Timeout = TimeSpan.FromMinutes(20)
            };

            // An HttpException while fetching the account is swallowed, so Run still returns 0 and
            // AccountId keeps its previous value.
            try
            {
                var config = new DropboxClientConfig("SimplePKCEOAuthApp")
                {
                    HttpClient = httpClient
                };
                // The client is built from the refresh token and app key rather than the access
                // token.
                var client = new DropboxClient(RefreshToken, ApiKey, config);

                // Get current account info
                await GetCurrentAccount(client);
            }
            catch (HttpException)
            {
            }

            return 0;
        }

        private async Task HandleOAuth2Redirect(HttpListener http)
        {
            var context = await http.GetContextAsync();

            // We only care about request to RedirectUri endpoint.
            while (context.Request.Url.AbsolutePath != RedirectUri.AbsolutePath)
            {
                context = await http.GetContextAsync();
            }

            context.Response.ContentType = "text/html";

            // Respond with a page which runs JS and sends URL fragment as query string
            // to JSRedirectUri.
            using (var file = new StreamWriter(context.Response.OutputStream))
            {
                // Browsers keep the URL fragment on the client side, so only script running in the
                // page can send it back to the listener.
                file.WriteLine("\r\n\uFEFF" + @"<html>
<script type=""text/javascript"">
    function redirect() {
        // Append fragment as query string so that server can receive it.
        document.location.href = ""/token?url_with_fragment="" + encodeURIComponent(document.location.href);
    }
</script>
<body onload=""redirect()""/>
</html>
                ");
            }

            context.Response.OutputStream.Close();
        }

        private async Task<Uri> HandleJSRedirect(HttpListener http)
        {
            var context = await http.GetContextAsync();

            // We only care about request to JSRedirectUri endpoint.
            while (context.Request.Url.AbsolutePath != JSRedirectUri.AbsolutePath)
            {
                context = await http.GetContextAsync();
            }

            // This is the complete URL the browser was redirected to, carrying the code and state
            // for the exchange below.
            var redirectUri = new Uri(context.Request.QueryString["url_with_fragment"]);

            using (var file = new StreamWriter(context.Response.OutputStream))
            {
                file.WriteLine(@"
<html>
<body>
You can close this browser window
<body/>
</html>
                ");
            }

            return redirectUri;
        }

        private async Task<string> AcquireAccessToken(string[] scopeList)
        {
            // PKCE OAuth Flow
            var state = Guid.NewGuid().ToString("N");
            var includeGrantedScopes = IncludeGrantedScopes.None;
            // One instance serves both GetAuthorizeUri and ProcessCodeFlowAsync, since the PKCE
            // verifier behind the authorize URI must match the one sent at exchange.
            var OAuthFlow = new PKCEOAuthFlow();
            var authorizeUri =
                OAuthFlow.GetAuthorizeUri(
                    OAuthResponseType.Code,
                    ApiKey,
                    RedirectUri.ToString(),
                    state,
                    tokenAccessType: TokenAccessType.Offline,
                    scopeList: scopeList,
                    includeGrantedScopes: includeGrantedScopes
                );

            var http = new HttpListener();
            http.Prefixes.Add(LoopbackHost);
            // The listener starts before the browser opens, so the redirect cannot arrive before
            // anything is listening.
            http.Start();

            // Open authorizeUri in browser
            Process.Start(authorizeUri.ToString());

            // Handle OAuth redirect and send URL fragment to local server using JS.
            await HandleOAuth2Redirect(http);

            // Handle redirect from JS and process OAuth response.
            var redirectUri = await HandleJSRedirect(http);
            var tokenResult = await OAuthFlow.ProcessCodeFlowAsync(redirectUri, ApiKey, RedirectUri.ToString(), state);

            AccessToken = tokenResult.AccessToken;
            RefreshToken = tokenResult.RefreshToken;
            UserId = tokenResult.Uid;

            http.Stop();

            // Run only checks this for null or empty.
            return UserId;
        }

        private async Task GetCurrentAccount(DropboxClient client)
        {
            FullAccount account = await client.Users.GetCurrentAccountAsync();
            AccountId = account.AccountId;
        }
    }
}
