// Stands in for Dropbox.Api's DropboxClient, DropboxClientConfig, DropboxCertHelper, HttpException
// and the users/get_current_account route, over HTTP against the Dropbox API.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Dropbox.Api.Users;

namespace Dropbox.Api
{
    public sealed class DropboxClientConfig
    {
        public DropboxClientConfig(string userAgent)
        {
            UserAgent = userAgent;
        }

        public string UserAgent { get; set; }
        public HttpClient HttpClient { get; set; }
    }

    /// <summary>
    /// Certificate pinning is Dropbox's own: the stand-in pins nothing and leaves the framework's
    /// certificate checks as they are.
    /// </summary>
    public static class DropboxCertHelper
    {
        public static void InitializeCertPinning()
        {
        }
    }

    public class HttpException : Exception
    {
        public HttpException(int statusCode, string message = null) : base(message ?? ("HTTP " + statusCode))
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }

    /// <summary>
    /// A client built from a refresh token fetches its access token on the first call.
    /// </summary>
    public sealed class DropboxClient : IDisposable
    {
        private readonly string _RefreshToken;
        private readonly string _AppKey;
        private readonly DropboxClientConfig _Config;
        private readonly HttpClient _HttpClient;
        private string _AccessToken;

        public DropboxClient(string oauth2RefreshToken, string appKey, DropboxClientConfig config)
        {
            _RefreshToken = oauth2RefreshToken;
            _AppKey = appKey;
            _Config = config ?? new DropboxClientConfig("Dropbox.Api");
            _HttpClient = _Config.HttpClient ?? new HttpClient();
            Users = new UserUserRoutes(this);
        }

        public UserUserRoutes Users { get; private set; }

        private async Task<string> GetAccessTokenAsync()
        {
            if (_AccessToken == null)
            {
                Dictionary<string, object> Reply = await TokenRequest.PostAsync(_HttpClient, new Dictionary<string, string>
                {
                    { "grant_type", "refresh_token" },
                    { "refresh_token", _RefreshToken },
                    { "client_id", _AppKey }
                });
                _AccessToken = Reply["access_token"].ToString();
            }
            return _AccessToken;
        }

        /// <summary>
        /// Posts an RPC route with a JSON argument ("null" for none) and returns the parsed reply.
        /// </summary>
        internal async Task<Dictionary<string, object>> RpcAsync(string Route, string ArgumentJson)
        {
            using (HttpRequestMessage Request = new HttpRequestMessage(HttpMethod.Post, DropboxHosts.ApiUrl + "/2/" + Route))
            {
                Request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await GetAccessTokenAsync());
                Request.Headers.UserAgent.ParseAdd(_Config.UserAgent);
                Request.Content = new StringContent(ArgumentJson, Encoding.UTF8, "application/json");
                using (HttpResponseMessage Response = await _HttpClient.SendAsync(Request))
                {
                    string Text = await Response.Content.ReadAsStringAsync();
                    if (!Response.IsSuccessStatusCode)
                        throw new HttpException((int)Response.StatusCode, Text);
                    return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Text);
                }
            }
        }

        public void Dispose()
        {
            if (_Config.HttpClient == null) _HttpClient.Dispose();
        }
    }
}

namespace Dropbox.Api.Users
{
    public class FullAccount
    {
        internal FullAccount(Dictionary<string, object> Data)
        {
            AccountId = Data["account_id"].ToString();
            object Email;
            if (Data.TryGetValue("email", out Email)) this.Email = (string)Email;
        }

        public string AccountId { get; private set; }
        public string Email { get; private set; }
    }

    public class UserUserRoutes
    {
        private readonly DropboxClient _Client;

        internal UserUserRoutes(DropboxClient Client)
        {
            _Client = Client;
        }

        public async Task<FullAccount> GetCurrentAccountAsync()
        {
            return new FullAccount(await _Client.RpcAsync("users/get_current_account", "null"));
        }
    }
}
