using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;

using TORTALIX.General;

namespace TORTALIX.Cloud
{
    public class MSGraphClientException : Exception
    {
        public MSGraphClientException(string Message, Exception InnerException) : base(Message, InnerException) { }
    }

    /// <summary>
    /// Microsoft Graph (OneDrive / Office 365) drive client working by drive id and path. Signs in
    /// with the refresh token when one is given, else with the access token, else (when allowed)
    /// through SignInForm.
    /// </summary>
    public class MSGraphClient
    {
        private string _ClientId;
        private string _ClientSecret;
        private string _RedirectURL;
        private string _AccessToken;
        private string _RefreshToken;
        private string _UserName;
        private string _UserLogin;
        private bool _CanPopupUserSignIn;
        private bool _ForceLogin;
        private bool _Connected;
        private Retryer _Retryer = new Retryer();
        private const string Scope = "offline_access Files.ReadWrite.All User.Read";
        private const int TransferBlockSize = 16384;
        /// <summary>
        /// Files up to this size go in one PUT; larger ones go through an upload session in parts of
        /// this size (a multiple of 320 KiB, as the service asks).
        /// </summary>
        private const int UploadChunkSize = 10 * 327680;

        public MSGraphClient(string ClientId, string ClientSecret, string RedirectURL)
        {
            _ClientId = ClientId;
            _ClientSecret = ClientSecret;
            _RedirectURL = RedirectURL;
            // A failed call is attempted at most 5 times.
            _Retryer.TryCount = 5;
            _Retryer.Error += Retryer_Error;
        }

        /// <summary>
        /// The setting TORTALIX_MSGRAPH_URL (environment) points Graph and the Microsoft sign-in
        /// service at one other host.
        /// </summary>
        internal static string ServiceUrl(string DefaultUrl)
        {
            string Url = Environment.GetEnvironmentVariable("TORTALIX_MSGRAPH_URL");
            return string.IsNullOrEmpty(Url) ? DefaultUrl : Url.TrimEnd('/');
        }

        private static string GraphUrl { get { return ServiceUrl("https://graph.microsoft.com") + "/v1.0"; } }
        private static string TokenUrl { get { return ServiceUrl("https://login.microsoftonline.com") + "/common/oauth2/v2.0/token"; } }

        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }

        public string RefreshToken
        {
            get { return _RefreshToken; }
            set { _RefreshToken = value; }
        }

        /// <summary>
        /// The login the caller last connected with; kept for the caller, the service decides the
        /// account at sign-in.
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        /// <summary>
        /// The login (user principal name) of the account actually connected.
        /// </summary>
        public string UserLogin
        {
            get { return _UserLogin; }
        }

        public bool CanPopupUserSignIn
        {
            get { return _CanPopupUserSignIn; }
            set { _CanPopupUserSignIn = value; }
        }

        /// <summary>
        /// Whether the sign-in page must ask for user and password even when signed in already.
        /// </summary>
        public bool ForceLogin
        {
            get { return _ForceLogin; }
            set { _ForceLogin = value; }
        }

        public bool Connected
        {
            get { return _Connected; }
        }

        /// <summary>
        /// Raised whenever new access and refresh tokens have been obtained.
        /// </summary>
        public event EventHandler TokensUpdated;

        protected virtual void OnTokensUpdated()
        {
            if (TokensUpdated != null) TokensUpdated(this, new EventArgs());
        }

        /// <summary>
        /// Turns a failed call's JSON error body into a clearer exception. An expired access token is
        /// renewed once through the refresh token and the call tried again; other request errors fail
        /// the same way again, so they are not retried.
        /// </summary>
        private void Retryer_Error(object Sender, RetryerErrorEventArgs e)
        {
            if (!e.AllowRetry) return;
            WebException WebEx = e.Ex as WebException;
            if (WebEx == null || WebEx.Response == null) return;
            int Status = (int)((HttpWebResponse)WebEx.Response).StatusCode;
            string ResponseText = new StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
            string Code = null;
            string Message = ResponseText;
            try
            {
                Dictionary<string, object> Details = (Dictionary<string, object>)DeserializeJson(ResponseText)["error"];
                Code = Details["code"].ToString();
                Message = Code + ": " + Details["message"].ToString();
            }
            catch
            {
            }
            if (Status == 507 || Code == "quotaLimitReached")
            {
                e.NewException = new GenericFileSystemOutOfSpaceException(e.Ex);
                e.AllowRetry = false;
                return;
            }
            e.NewException = new MSGraphClientException("MS Graph: " + Message, e.Ex);
            if (Status == 401 && !string.IsNullOrEmpty(_RefreshToken) && e.TryNumber == 1)
            {
                RefreshAccessToken();
                return;
            }
            if (Status >= 400 && Status < 500 && Status != 408 && Status != 429) e.AllowRetry = false;
        }

        private string SerializeJson(Dictionary<string, object> Data)
        {
            JavaScriptSerializer Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
            return Serializer.Serialize(Data);
        }

        private Dictionary<string, object> DeserializeJson(string Json)
        {
            JavaScriptSerializer Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
            return Serializer.Deserialize<Dictionary<string, object>>(Json);
        }

        public void Connect()
        {
            _Connected = false;
            Security.UseLatestTLS();

            if (!string.IsNullOrEmpty(_RefreshToken))
            {
                RefreshAccessToken();
            }
            else if (string.IsNullOrEmpty(_AccessToken))
            {
                if (!CanPopupUserSignIn) throw new Exception("Microsoft account is not signed in");
                using (SignInForm Form = new SignInForm(_ClientId, _ClientSecret, Uri.EscapeDataString(Scope), Uri.EscapeDataString(_RedirectURL), ForceLogin))
                {
                    if (Form.ShowDialog() != DialogResult.OK) throw new Exception("Microsoft sign-in was cancelled");
                    RequestTokens("grant_type=authorization_code&code=" + Uri.EscapeDataString(Form.AuthCode));
                }
            }

            Dictionary<string, object> Me = GetItemData("GET", "/me", null);
            _UserLogin = Me["userPrincipalName"].ToString();
            _Connected = true;
        }

        private void RefreshAccessToken()
        {
            RequestTokens("grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(_RefreshToken));
        }

        /// <summary>
        /// Posts a grant to the token endpoint, keeps the tokens it hands back and raises
        /// TokensUpdated. A reply without a refresh token keeps the old one.
        /// </summary>
        private void RequestTokens(string Grant)
        {
            StringBuilder Form = new StringBuilder(Grant);
            Form.Append("&client_id=" + Uri.EscapeDataString(_ClientId ?? ""));
            if (!string.IsNullOrEmpty(_ClientSecret)) Form.Append("&client_secret=" + Uri.EscapeDataString(_ClientSecret));
            if (!string.IsNullOrEmpty(_RedirectURL)) Form.Append("&redirect_uri=" + Uri.EscapeDataString(_RedirectURL));
            Form.Append("&scope=" + Uri.EscapeDataString(Scope));
            byte[] data = Encoding.UTF8.GetBytes(Form.ToString());

            HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(TokenUrl);
            Request.Method = "POST";
            Request.ContentType = "application/x-www-form-urlencoded";
            Request.ContentLength = data.Length;
            using (Stream _Stream = Request.GetRequestStream())
            {
                _Stream.Write(data, 0, data.Length);
            }
            string ResponseText;
            try
            {
                using (WebResponse _Response = Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            }
            catch (WebException Ex)
            {
                if (Ex.Response == null) throw;
                throw new MSGraphClientException("Microsoft sign-in: " + new StreamReader(Ex.Response.GetResponseStream()).ReadToEnd(), Ex);
            }
            Dictionary<string, object> Tokens = DeserializeJson(ResponseText);
            _AccessToken = Tokens["access_token"].ToString();
            if (Tokens.ContainsKey("refresh_token") && Tokens["refresh_token"] != null) _RefreshToken = Tokens["refresh_token"].ToString();
            OnTokensUpdated();
        }

        private void CheckConnected()
        {
            if (!Connected) throw new Exception("MS Graph is not connected");
        }

        /// <summary>
        /// Sends a call with an optional JSON body and returns the parsed reply (null for an empty
        /// one). Url is either relative to the Graph root or absolute.
        /// </summary>
        private Dictionary<string, object> GetItemData(string Method, string Url, Dictionary<string, object> Parameters)
        {
            byte[] data = Parameters == null ? null : Encoding.UTF8.GetBytes(SerializeJson(Parameters));
            string ResponseText = null;
            Logging.WriteLine(Method + " " + Url, "MSGraph");
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(Url.StartsWith("http") ? Url : GraphUrl + Url);
                Request.Method = Method;
                Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                if (data != null)
                {
                    Request.ContentType = "application/json";
                    Request.ContentLength = data.Length;
                    using (Stream _Stream = Request.GetRequestStream())
                    {
                        _Stream.Write(data, 0, data.Length);
                    }
                }
                using (WebResponse _Response = Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            if (string.IsNullOrEmpty(ResponseText)) return null;
            return DeserializeJson(ResponseText);
        }

        /// <summary>
        /// Uses forward slashes with one leading slash; the root is the empty string.
        /// </summary>
        private string FormatItemPath(string Path)
        {
            Path = Path.Replace('\\', '/').Trim('/');
            return Path == string.Empty ? string.Empty : "/" + Path;
        }

        /// <summary>
        /// The address of an item by path, each segment escaped. For example drive "d1" and "\a b\c"
        /// give "/drives/d1/root:/a%20b/c:"; the root is "/drives/d1/root".
        /// </summary>
        private string ItemUrl(string DriveId, string Path)
        {
            Path = FormatItemPath(Path);
            string Result = "/drives/" + Uri.EscapeDataString(DriveId) + "/root";
            if (Path == string.Empty) return Result;
            StringBuilder Escaped = new StringBuilder();
            foreach (string Part in Path.TrimStart('/').Split('/'))
            {
                Escaped.Append("/" + Uri.EscapeDataString(Part));
            }
            return Result + ":" + Escaped.ToString() + ":";
        }

        /// <summary>
        /// Returns the item, or null when nothing stands at the path.
        /// </summary>
        private Dictionary<string, object> TryGetItem(string DriveId, string Path)
        {
            try
            {
                return GetItemData("GET", ItemUrl(DriveId, Path), null);
            }
            catch (MSGraphClientException Ex)
            {
                if (Ex.Message.Contains("itemNotFound")) return null;
                throw;
            }
        }

        /// <summary>
        /// Returns drive id and name for every drive the account can use.
        /// </summary>
        public Dictionary<string, string> ListDrives()
        {
            CheckConnected();
            Dictionary<string, string> Drives = new Dictionary<string, string>();
            foreach (Dictionary<string, object> Drive in (ArrayList)GetItemData("GET", "/me/drives", null)["value"])
            {
                Drives[Drive["id"].ToString()] = Drive["name"].ToString();
            }
            return Drives;
        }

        private DirectoryListItem ItemToDirectoryListItem(Dictionary<string, object> Item)
        {
            FileInfoCache Info = new FileInfoCache(Item.ContainsKey("folder"));
            if (!Info.Directory)
            {
                Info.Size = long.Parse(Item["size"].ToString());
                Info.CreationTimeUtc = DateTime.Parse(Item["createdDateTime"].ToString(), null, System.Globalization.DateTimeStyles.AdjustToUniversal);
                Info.LastWriteTimeUtc = DateTime.Parse(Item["lastModifiedDateTime"].ToString(), null, System.Globalization.DateTimeStyles.AdjustToUniversal);
            }
            return new DirectoryListItem(Item["name"].ToString(), Info);
        }

        /// <summary>
        /// Follows every page of the listing.
        /// </summary>
        public IEnumerable<DirectoryListItem> DirectoryList(string DriveId, string DirPath)
        {
            CheckConnected();
            string Url = ItemUrl(DriveId, DirPath) + "/children";
            while (Url != null)
            {
                Dictionary<string, object> Page = GetItemData("GET", Url, null);
                foreach (Dictionary<string, object> Item in (ArrayList)Page["value"])
                {
                    DirectoryListItem DLItem = ItemToDirectoryListItem(Item);
                    Logging.WriteLine("DirectoryListItem: " + DLItem.ToString(true), "MSGraph");
                    yield return DLItem;
                }
                Url = Page.ContainsKey("@odata.nextLink") ? Page["@odata.nextLink"].ToString() : null;
            }
        }

        public bool FileExists(string DriveId, string FilePath)
        {
            CheckConnected();
            Dictionary<string, object> Item = TryGetItem(DriveId, FilePath);
            return Item != null && !Item.ContainsKey("folder");
        }

        /// <summary>
        /// The root always exists.
        /// </summary>
        public bool DirExists(string DriveId, string DirPath)
        {
            CheckConnected();
            if (FormatItemPath(DirPath) == string.Empty) return true;
            Dictionary<string, object> Item = TryGetItem(DriveId, DirPath);
            return Item != null && Item.ContainsKey("folder");
        }

        /// <summary>
        /// Creates the last segment in its parent, which must exist. An existing item is an error.
        /// </summary>
        public void CreateDir(string DriveId, string DirPath)
        {
            CheckConnected();
            DirPath = FormatItemPath(DirPath);
            string Name = DirPath.TextAfterLastItem("/", true);
            string Parent = DirPath.Substring(0, DirPath.Length - Name.Length);
            GetItemData("POST", ItemUrl(DriveId, Parent) + "/children", new Dictionary<string, object>()
                {   { "name", Name },
                    { "folder", new Dictionary<string, object>() },
                    { "@microsoft.graph.conflictBehavior", "fail" }    });
        }

        /// <summary>
        /// Deletes a file, or a folder with all it holds.
        /// </summary>
        public void DeleteItem(string DriveId, string Path)
        {
            CheckConnected();
            GetItemData("DELETE", ItemUrl(DriveId, Path), null);
        }

        /// <summary>
        /// Moves and renames in one call; the destination folder must exist.
        /// </summary>
        public void MoveItem(string DriveId, string FromPath, string ToPath)
        {
            CheckConnected();
            ToPath = FormatItemPath(ToPath);
            string Name = ToPath.TextAfterLastItem("/", true);
            string Parent = ToPath.Substring(0, ToPath.Length - Name.Length).TrimEnd('/');
            GetItemData("PATCH", ItemUrl(DriveId, FromPath), new Dictionary<string, object>()
                {   { "name", Name },
                    { "parentReference", new Dictionary<string, object>() { { "path", "/drives/" + DriveId + "/root:" + Parent } } }   });
        }

        private Dictionary<string, object> DriveQuota(string DriveId)
        {
            CheckConnected();
            return (Dictionary<string, object>)GetItemData("GET", "/drives/" + Uri.EscapeDataString(DriveId), null)["quota"];
        }

        public long GetDriveFreeSpace(string DriveId)
        {
            return long.Parse(DriveQuota(DriveId)["remaining"].ToString());
        }

        public long GetDriveTotalSpace(string DriveId)
        {
            return long.Parse(DriveQuota(DriveId)["total"].ToString());
        }

        /// <summary>
        /// Returns false only when a progress handler cancels; a cancelled download leaves no partial
        /// file behind.
        /// </summary>
        public bool Download(string DriveId, string SourcePath, string DestFileName)
        {
            CheckConnected();
            string Url = GraphUrl + ItemUrl(DriveId, SourcePath) + "/content";
            Logging.WriteLine("Download:" + SourcePath, "MSGraph");
            bool Cancelled = false;
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(Url);
                Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                using (WebResponse _Response = Request.GetResponse())
                {
                    using (FileStream FS = FileTools.NewFileStream(DestFileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.Read, false, 0))
                    {
                        StreamTools.Copy(_Response.GetResponseStream(), FS, 0, (long BytesProcessed) =>
                        {
                            MSGraphClientProgressEventArgs _Args = new MSGraphClientProgressEventArgs(BytesProcessed);
                            OnDownloadProgress(_Args);
                            Cancelled = _Args.Cancel;
                            return !Cancelled;
                        }, TransferBlockSize);
                    }
                }
            });
            if (Cancelled) FileTools.DeleteFile(DestFileName);
            return !Cancelled;
        }

        /// <summary>
        /// Replaces any file at DestPath. Returns false only when a progress handler cancels.
        /// </summary>
        public bool Upload(string SourceFileName, string DriveId, string DestPath)
        {
            CheckConnected();
            Logging.WriteLine("Upload file:" + DestPath, "MSGraph");
            using (FileStream FS = FileTools.NewFileStream(SourceFileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read, false, 0))
            {
                if (FS.Length <= UploadChunkSize)
                    return UploadPart("PUT", GraphUrl + ItemUrl(DriveId, DestPath) + "/content", FS, FS.Length, false);

                Dictionary<string, object> Session = GetItemData("POST", ItemUrl(DriveId, DestPath) + "/createUploadSession", new Dictionary<string, object>()
                    { { "item", new Dictionary<string, object>() { { "@microsoft.graph.conflictBehavior", "replace" } } } });
                string UploadUrl = Session["uploadUrl"].ToString();
                while (FS.Position < FS.Length)
                {
                    if (!UploadPart("PUT", UploadUrl, FS, Math.Min(UploadChunkSize, FS.Length - FS.Position), true)) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Sends Length bytes from the stream's position; a session part carries its Content-Range
        /// and no token. Progress is reported as the stream position. A retry starts the part again.
        /// </summary>
        private bool UploadPart(string Method, string Url, Stream FS, long Length, bool SessionPart)
        {
            long Start = FS.Position;
            bool Cancelled = false;
            _Retryer.Call(delegate ()
            {
                FS.Seek(Start, SeekOrigin.Begin);
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(Url);
                Request.Method = Method;
                if (SessionPart) Request.Headers.Add("Content-Range", "bytes " + Start + "-" + (Start + Length - 1) + "/" + FS.Length);
                else Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                Request.ContentType = "application/octet-stream";
                Request.ContentLength = Length;
                Request.AllowWriteStreamBuffering = false;
                using (Stream RequestStream = Request.GetRequestStream())
                {
                    if (Length > 0)
                    {
                        StreamTools.Copy(FS, RequestStream, Length, (long BytesProcessed) =>
                        {
                            MSGraphClientProgressEventArgs _Args = new MSGraphClientProgressEventArgs(Start + BytesProcessed);
                            OnUploadProgress(_Args);
                            Cancelled = _Args.Cancel;
                            return !Cancelled;
                        }, TransferBlockSize);
                    }
                }
                if (Cancelled)
                {
                    Logging.WriteLine("Upload cancelled", "MSGraph");
                    Request.Abort();
                    return;
                }
                using (WebResponse _Response = Request.GetResponse())
                {
                    new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            return !Cancelled;
        }

        /// <summary>
        /// Enables download progress to be tracked
        /// </summary>
        public delegate void DownloadProgressEventHandler(object Sender, MSGraphClientProgressEventArgs e);

        /// <summary>
        /// Event for download progress
        /// </summary>
        public event DownloadProgressEventHandler DownloadProgress;

        /// <summary>
        /// Downloads progress event method
        /// </summary>
        protected virtual void OnDownloadProgress(MSGraphClientProgressEventArgs e)
        {
            if (DownloadProgress != null) DownloadProgress(this, e);
        }

        /// <summary>
        /// Enables upload progress to be tracked
        /// </summary>
        public delegate void UploadProgressEventHandler(object Sender, MSGraphClientProgressEventArgs e);

        /// <summary>
        /// Event for upload progress
        /// </summary>
        public event UploadProgressEventHandler UploadProgress;

        /// <summary>
        /// Upload progress event method
        /// </summary>
        protected virtual void OnUploadProgress(MSGraphClientProgressEventArgs e)
        {
            if (UploadProgress != null) UploadProgress(this, e);
        }
    }

    /// <summary>
    /// A handler sets Cancel; the sender reads it back once the event returns.
    /// </summary>
    public class MSGraphClientProgressEventArgs : EventArgs
    {
        private long _BytesTransferred;
        private bool _Cancel;

        public MSGraphClientProgressEventArgs(long BytesTransferred)
        {
            _BytesTransferred = BytesTransferred;
        }

        public long BytesTransferred
        {
            get
            {
                return _BytesTransferred;
            }
        }

        public bool Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
            }
        }
    }
}
