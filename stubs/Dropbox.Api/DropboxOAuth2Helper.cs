// Stands in for Dropbox.Api's OAuth 2 types (PKCEOAuthFlow, OAuth2Response and the sign-in
// enumerations): the PKCE code flow, talking to the Dropbox sign-in service over HTTP.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;

namespace Dropbox.Api
{
    public enum OAuthResponseType
    {
        Token,
        Code
    }

    public enum TokenAccessType
    {
        Legacy,
        Online,
        Offline
    }

    public enum IncludeGrantedScopes
    {
        None,
        User,
        Team
    }

    /// <summary>
    /// The service addresses. The setting TORTALIX_DROPBOX_URL (environment) points the sign-in
    /// pages and the API at one other host, for example http://127.0.0.1:8790.
    /// </summary>
    internal static class DropboxHosts
    {
        private static string Setting
        {
            get
            {
                string Url = Environment.GetEnvironmentVariable("TORTALIX_DROPBOX_URL");
                return string.IsNullOrEmpty(Url) ? null : Url.TrimEnd('/');
            }
        }

        public static string WebUrl { get { return Setting ?? "https://www.dropbox.com"; } }
        public static string ApiUrl { get { return Setting ?? "https://api.dropboxapi.com"; } }
    }

    public class OAuth2Response
    {
        internal OAuth2Response(string AccessToken, string RefreshToken, string Uid, string State)
        {
            this.AccessToken = AccessToken;
            this.RefreshToken = RefreshToken;
            this.Uid = Uid;
            this.State = State;
        }

        public string AccessToken { get; private set; }
        public string RefreshToken { get; private set; }
        public string Uid { get; private set; }
        public string State { get; private set; }
    }

    /// <summary>
    /// One instance holds the code verifier between GetAuthorizeUri and ProcessCodeFlowAsync.
    /// </summary>
    public class PKCEOAuthFlow
    {
        private readonly string _CodeVerifier;
        private readonly string _CodeChallenge;

        public PKCEOAuthFlow()
        {
            byte[] Random = new byte[32];
            using (RandomNumberGenerator Rng = RandomNumberGenerator.Create())
            {
                Rng.GetBytes(Random);
            }
            _CodeVerifier = Base64Url(Random);
            using (SHA256 Sha = SHA256.Create())
            {
                _CodeChallenge = Base64Url(Sha.ComputeHash(Encoding.ASCII.GetBytes(_CodeVerifier)));
            }
        }

        private static string Base64Url(byte[] Data)
        {
            return Convert.ToBase64String(Data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public Uri GetAuthorizeUri(OAuthResponseType oauthResponseType, string clientId, string redirectUri = null, string state = null,
            TokenAccessType tokenAccessType = TokenAccessType.Legacy, string[] scopeList = null, IncludeGrantedScopes includeGrantedScopes = IncludeGrantedScopes.None)
        {
            StringBuilder Query = new StringBuilder();
            Query.Append("response_type=" + (oauthResponseType == OAuthResponseType.Code ? "code" : "token"));
            Query.Append("&client_id=" + Uri.EscapeDataString(clientId));
            if (redirectUri != null) Query.Append("&redirect_uri=" + Uri.EscapeDataString(redirectUri));
            if (state != null) Query.Append("&state=" + Uri.EscapeDataString(state));
            Query.Append("&code_challenge=" + _CodeChallenge + "&code_challenge_method=S256");
            if (tokenAccessType != TokenAccessType.Legacy) Query.Append("&token_access_type=" + tokenAccessType.ToString().ToLower());
            if (scopeList != null) Query.Append("&scope=" + Uri.EscapeDataString(string.Join(" ", scopeList)));
            if (includeGrantedScopes != IncludeGrantedScopes.None) Query.Append("&include_granted_scopes=" + includeGrantedScopes.ToString().ToLower());
            return new Uri(DropboxHosts.WebUrl + "/oauth2/authorize?" + Query.ToString());
        }

        /// <summary>
        /// Reads the code (or the error) from the redirect address, checks the state and swaps the
        /// code for tokens.
        /// </summary>
        public async Task<OAuth2Response> ProcessCodeFlowAsync(Uri responseUri, string appKey, string redirectUri = null, string state = null, HttpClient client = null)
        {
            var Query = HttpUtility.ParseQueryString(responseUri.Query);
            if (Query["error"] != null)
                throw new OAuth2Exception(Query["error"], Query["error_description"]);
            if (state != null && Query["state"] != state)
                throw new ArgumentException("The state in the response doesn't match the state in the request.");
            string Code = Query["code"];
            if (string.IsNullOrEmpty(Code))
                throw new ArgumentException("The supplied uri doesn't contain a code.");

            var Parameters = new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", Code },
                { "client_id", appKey },
                { "code_verifier", _CodeVerifier }
            };
            if (redirectUri != null) Parameters.Add("redirect_uri", redirectUri);

            Dictionary<string, object> Reply = await TokenRequest.PostAsync(client, Parameters);
            return new OAuth2Response(Value(Reply, "access_token"), Value(Reply, "refresh_token"), Value(Reply, "uid"), Query["state"]);
        }

        private static string Value(Dictionary<string, object> Reply, string Name)
        {
            object Result;
            return Reply.TryGetValue(Name, out Result) && Result != null ? Result.ToString() : null;
        }
    }

    public class OAuth2Exception : Exception
    {
        public OAuth2Exception(string message, string errorDescription = null) : base(errorDescription == null ? message : message + ": " + errorDescription) { }
    }

    /// <summary>
    /// Posts a form to the token endpoint and returns the parsed JSON reply.
    /// </summary>
    internal static class TokenRequest
    {
        public static async Task<Dictionary<string, object>> PostAsync(HttpClient Client, Dictionary<string, string> Parameters)
        {
            bool OwnClient = Client == null;
            if (OwnClient) Client = new HttpClient();
            try
            {
                using (HttpResponseMessage Response = await Client.PostAsync(DropboxHosts.ApiUrl + "/oauth2/token", new FormUrlEncodedContent(Parameters)))
                {
                    string Text = await Response.Content.ReadAsStringAsync();
                    if (!Response.IsSuccessStatusCode)
                        throw new OAuth2Exception("Token request failed (" + (int)Response.StatusCode + ")", Text);
                    return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Text);
                }
            }
            finally
            {
                if (OwnClient) Client.Dispose();
            }
        }
    }
}
