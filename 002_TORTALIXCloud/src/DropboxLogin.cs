using TORTALIX.General;
using Dropbox.Api;
using System;
using System.Threading;
using System.Net.Http;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.ComponentModel.Design;

namespace TORTALIX.Cloud
{
    public class DropboxLogin
    {
        private string _ApiKey;
        public string ApiKey
        {
            get { return _ApiKey; }
            set { _ApiKey = value; }
        }

        private int _LoopbackPort = 52475;
        public int LoopbackPort
        {
            get
            {
                return _LoopbackPort;
            }
            set
            {
                _LoopbackPort = value;
            }
        }


        private string LoopbackHost;
        private Uri RedirectUri;
        private Uri JSRedirectUri;

        public bool Login()
        {
            General.Security.UseLatestTLS();

            DropboxCertHelper.InitializeCertPinning();

            LoopbackHost = "http://127.0.0.1:" + LoopbackPort + "/";

            RedirectUri = new Uri(LoopbackHost + "authorize");
            JSRedirectUri = new Uri(LoopbackHost + "token");

            var task = System.Threading.Tasks.Task.Run(Run);
            task.Wait();

            return task.Result == 0;
        }

        private string _AccessToken;
        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }

        private DateTime? _AccessTokenExpires;
        public DateTime? AccessTokenExpires
        {
            get { return _AccessTokenExpires; }
            set { _AccessTokenExpires = value; }
        }

        private string _RefreshToken;
        public string RefreshToken
        {
            get { return _RefreshToken; }
            set { _RefreshToken = value; }
        }

        private string _UserId;
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        private string _AccountId;
        public string AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; }
        }

        async System.Threading.Tasks.Task<int> Run()
        {
            DropboxCertHelper.InitializeCertPinning();

            var accessToken = await AcquireAccessToken();
            if (string.IsNullOrEmpty(accessToken))
            {
                return 1;
            }

            var webRequestHandler = new WebRequestHandler() { ReadWriteTimeout = 10 * 1000 };
            var httpClient = new HttpClient(webRequestHandler) { Timeout = TimeSpan.FromMinutes(20) };
            try
            {
                var config = new DropboxClientConfig("SimplePKCEOAuthApp")
                {
                    HttpClient = httpClient
                };

                var dbx = new DropboxClient(RefreshToken, this.ApiKey, config);
                await GetCurrentAccount(dbx);
            }
            catch (HttpException)
            {
            }

            return 0;
        }

        private async System.Threading.Tasks.Task HandleOAuth2Redirect(HttpListener http)
        {

            var context = await http.GetContextAsync();

            while (context.Request.Url.AbsolutePath != RedirectUri.AbsolutePath)
                context = await http.GetContextAsync();

            // We only care about request to RedirectUri endpoint.
            context.Response.ContentType = "text/html";

            // Respond with a page which runs JS and sends URL fragment as query string
            // to JSRedirectUri.
            using (var sw = new StreamWriter(context.Response.OutputStream))
                sw.WriteLine($@"
﻿<html>
<script type=""text/javascript"">
    function redirect() {{
        // Append fragment as query string so that server can receive it.
        document.location.href = ""/token?url_with_fragment="" + encodeURIComponent(document.location.href);
    }}
</script>
<body onload=""redirect()""/>
</html>
                ");
            context.Response.OutputStream.Close();
        }

        private async System.Threading.Tasks.Task<Uri> HandleJSRedirect(HttpListener http)
        {
            var context = await http.GetContextAsync();

            while (context.Request.Url.AbsolutePath != JSRedirectUri.AbsolutePath)
                context = await http.GetContextAsync();

            var redirectUri = new Uri(context.Request.QueryString["url_with_fragment"]);

            // Send a fake response back so browser won't show error.
            // This can be any text.
            using (var sw = new StreamWriter(context.Response.OutputStream))
                sw.WriteLine($@"
<html>
<body>
You can close this browser window
<body/>
</html>
                ");

            return redirectUri;
        }

        private async System.Threading.Tasks.Task<string> AcquireAccessToken(
            string[] scopeList = null,
            IncludeGrantedScopes includeGrantedScopes = IncludeGrantedScopes.None)
        {
            string state = Guid.NewGuid().ToString("N");
            PKCEOAuthFlow OAuthFlow = new PKCEOAuthFlow();

            var authorizeUri = OAuthFlow.GetAuthorizeUri(OAuthResponseType.Code, this.ApiKey, RedirectUri.ToString(), state,
                tokenAccessType: TokenAccessType.Online,
                scopeList: scopeList,
                includeGrantedScopes: includeGrantedScopes);

            // We need to open a listener before opening the URL or Dropbox will get a
            // "site can't be reached" error when redirecting.
            var http = new HttpListener();

            http.Prefixes.Add(this.LoopbackHost);
            http.Start();
            try
            {

                Process.Start(authorizeUri.ToString());

                // Handle OAuth2 redirect and send URL fragment to local server using JS.
                await this.HandleOAuth2Redirect(http);
                // Handle redirect from JS and process OAuth response.
                var redirectUri = await this.HandleJSRedirect(http);

                var tokenResult = await OAuthFlow.ProcessCodeFlowAsync(redirectUri, this.ApiKey, this.RedirectUri.ToString(), state, null);

                this.AccessToken = tokenResult.AccessToken;
                this.RefreshToken = tokenResult.RefreshToken;
                this.UserId = tokenResult.Uid;

            }
            finally
            {
                http.Stop();
            }

            return this.UserId;
        }

        private async System.Threading.Tasks.Task GetCurrentAccount(DropboxClient client)
        {
            var account = await client.Users.GetCurrentAccountAsync();
            AccountId = account.AccountId;
        }


    }
}
