using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

using TORTALIX.General;

namespace TORTALIX.Cloud
{
    /// <summary>
    /// Dropbox API v1 client working by path, signed in with an OAuth 2 bearer token. Login opens the
    /// browser at the sign-in page and LoginStage2 waits for the redirect to CallBackURL and swaps its
    /// code for the access token.
    /// </summary>
    public class DropboxV1
    {
        private string _AppKey;
        private string _AppSecret;
        private string _AccessToken;
        private string _UserId;
        private string _AccountName;
        private bool _Connected;
        private long _TotalSpace;
        private long _UsedSpace;
        private string _CallBackURL;
        private string _State;
        private HttpListener _Listener;
        private Retryer _Retryer = new Retryer();
        private const int TransferBlockSize = 16384;

        public DropboxV1(string AppKey, string AppSecret)
        {
            _AppKey = AppKey;
            _AppSecret = AppSecret;
            // A failed call is attempted at most 5 times.
            _Retryer.TryCount = 5;
            _Retryer.Error += Retryer_Error;
        }

        /// <summary>
        /// The setting TORTALIX_DROPBOX_URL (environment) points the API, content and sign-in hosts
        /// at one other host.
        /// </summary>
        private static string ServiceUrl(string DefaultUrl)
        {
            string Url = Environment.GetEnvironmentVariable("TORTALIX_DROPBOX_URL");
            return string.IsNullOrEmpty(Url) ? DefaultUrl : Url.TrimEnd('/');
        }

        private static string ApiUrl { get { return ServiceUrl("https://api.dropbox.com") + "/1/"; } }
        private static string ContentUrl { get { return ServiceUrl("https://api-content.dropbox.com") + "/1/"; } }

        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }

        public string UserId
        {
            get { return _UserId; }
        }

        public string AccountName
        {
            get { return _AccountName; }
        }

        public long TotalSpace
        {
            get { return _TotalSpace; }
        }

        public long FreeSpace
        {
            get { return Math.Max(_TotalSpace - _UsedSpace, 0); }
        }

        /// <summary>
        /// A 4xx reply fails the same way again, so it is not retried; its error text becomes the
        /// exception message.
        /// </summary>
        private void Retryer_Error(object Sender, RetryerErrorEventArgs e)
        {
            if (!e.AllowRetry) return;
            WebException WebEx = e.Ex as WebException;
            if (WebEx == null || WebEx.Response == null) return;
            int Status = (int)((HttpWebResponse)WebEx.Response).StatusCode;
            string ResponseText = new StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
            if (Status == 507)
            {
                e.NewException = new GenericFileSystemOutOfSpaceException(e.Ex);
                e.AllowRetry = false;
                return;
            }
            e.NewException = new DropboxException("Dropbox (" + Status + "): " + ResponseText, e.Ex);
            if (Status >= 400 && Status < 500) e.AllowRetry = false;
        }

        private Dictionary<string, object> DeserializeJson(string Json)
        {
            JavaScriptSerializer Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
            return Serializer.Deserialize<Dictionary<string, object>>(Json);
        }

        /// <summary>
        /// Stage one of sign-in: listens on CallBackURL and opens the browser at the sign-in page.
        /// </summary>
        public void Login(string CallBackURL)
        {
            Security.UseLatestTLS();
            _CallBackURL = CallBackURL;
            _State = Guid.NewGuid().ToString("N");
            _Listener = new HttpListener();
            _Listener.Prefixes.Add(new Uri(CallBackURL).GetLeftPart(UriPartial.Authority) + "/");
            _Listener.Start();
            Process.Start(ServiceUrl("https://www.dropbox.com") + "/1/oauth2/authorize?response_type=code&client_id=" + Uri.EscapeDataString(_AppKey)
                + "&redirect_uri=" + Uri.EscapeDataString(CallBackURL) + "&state=" + _State);
        }

        /// <summary>
        /// Stage two of sign-in: waits for the browser's redirect to CallBackURL and swaps its code
        /// for the access token.
        /// </summary>
        public void LoginStage2()
        {
            if (_Listener == null) throw new Exception("Dropbox sign-in has not been started");
            try
            {
                HttpListenerContext Context = _Listener.GetContext();
                string Code = Context.Request.QueryString["code"];
                string State = Context.Request.QueryString["state"];
                using (StreamWriter Writer = new StreamWriter(Context.Response.OutputStream))
                {
                    Writer.Write("<html><body>You can close this browser window</body></html>");
                }
                if (State != _State || string.IsNullOrEmpty(Code)) throw new Exception("Dropbox sign-in was refused: " + Context.Request.QueryString["error"]);

                string Form = "grant_type=authorization_code&code=" + Uri.EscapeDataString(Code) + "&client_id=" + Uri.EscapeDataString(_AppKey)
                    + "&client_secret=" + Uri.EscapeDataString(_AppSecret ?? "") + "&redirect_uri=" + Uri.EscapeDataString(_CallBackURL);
                AccessToken = DeserializeJson(Call("POST", ApiUrl + "oauth2/token", Encoding.UTF8.GetBytes(Form), "application/x-www-form-urlencoded", false))["access_token"].ToString();
            }
            finally
            {
                _Listener.Stop();
                _Listener = null;
            }
        }

        /// <summary>
        /// Sends a call and returns the reply text. Authorised calls carry the bearer token.
        /// </summary>
        private string Call(string Method, string Url, byte[] Data = null, string ContentType = null, bool Authorised = true)
        {
            string ResponseText = null;
            Logging.WriteLine(Method + " " + Url, "DropboxV1");
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(Url);
                Request.Method = Method;
                if (Authorised) Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                if (Data != null)
                {
                    Request.ContentType = ContentType;
                    Request.ContentLength = Data.Length;
                    using (Stream _Stream = Request.GetRequestStream())
                    {
                        _Stream.Write(Data, 0, Data.Length);
                    }
                }
                using (WebResponse _Response = Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            return ResponseText;
        }

        public void Connect()
        {
            _Connected = false;
            Security.UseLatestTLS();
            if (string.IsNullOrEmpty(_AccessToken)) throw new Exception("Dropbox is not signed in");
            GetLatestSpaceInfoInternal();
            _Connected = true;
        }

        private void CheckConnected()
        {
            if (!_Connected) throw new Exception("Dropbox is not connected");
        }

        /// <summary>
        /// Escapes each segment of a path and keeps "/" between them; the root is "/".
        /// </summary>
        private string EncodePath(string Path)
        {
            StringBuilder Result = new StringBuilder();
            foreach (string Part in Path.Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Result.Append("/" + Uri.EscapeDataString(Part));
            }
            return Result.Length == 0 ? "/" : Result.ToString();
        }

        private Dictionary<string, object> TryGetMetadata(string Path, bool List)
        {
            try
            {
                Dictionary<string, object> Item = DeserializeJson(Call("GET", ApiUrl + "metadata/auto" + EncodePath(Path) + "?list=" + (List ? "true" : "false")));
                if (Item.ContainsKey("is_deleted") && (bool)Item["is_deleted"]) return null;
                return Item;
            }
            catch (DropboxException Ex)
            {
                if (Ex.Message.Contains("(404)")) return null;
                throw;
            }
        }

        /// <summary>
        /// Example: "Sat, 21 Aug 2010 22:31:20 +0000" is read as 22:31:20 UTC.
        /// </summary>
        private DirectoryListItem ItemToDirectoryListItem(Dictionary<string, object> Item)
        {
            FileInfoCache Info = new FileInfoCache((bool)Item["is_dir"]);
            if (!Info.Directory)
            {
                Info.Size = long.Parse(Item["bytes"].ToString());
                Info.LastWriteTimeUtc = DateTime.Parse(Item["modified"].ToString(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
                Info.CreationTimeUtc = Info.LastWriteTimeUtc;
            }
            return new DirectoryListItem(Item["path"].ToString().TextAfterLastItem("/", true), Info);
        }

        public IEnumerable<DirectoryListItem> DirectoryList(string DirPath)
        {
            CheckConnected();
            Dictionary<string, object> Folder = TryGetMetadata(DirPath, true);
            if (Folder == null || !Folder.ContainsKey("contents")) yield break;
            foreach (Dictionary<string, object> Item in (ArrayList)Folder["contents"])
            {
                if (Item.ContainsKey("is_deleted") && (bool)Item["is_deleted"]) continue;
                yield return ItemToDirectoryListItem(Item);
            }
        }

        public bool FileExists(string FilePath)
        {
            CheckConnected();
            Dictionary<string, object> Item = TryGetMetadata(FilePath, false);
            return Item != null && !(bool)Item["is_dir"];
        }

        public bool DirExists(string DirPath)
        {
            CheckConnected();
            Dictionary<string, object> Item = TryGetMetadata(DirPath, false);
            return Item != null && (bool)Item["is_dir"];
        }

        public void CreateDir(string DirPath)
        {
            CheckConnected();
            Call("POST", ApiUrl + "fileops/create_folder", Encoding.UTF8.GetBytes("root=auto&path=" + Uri.EscapeDataString("/" + DirPath.Replace('\\', '/').Trim('/'))), "application/x-www-form-urlencoded");
        }

        public void DeleteItem(string Path)
        {
            CheckConnected();
            Call("POST", ApiUrl + "fileops/delete", Encoding.UTF8.GetBytes("root=auto&path=" + Uri.EscapeDataString("/" + Path.Replace('\\', '/').Trim('/'))), "application/x-www-form-urlencoded");
        }

        private void GetLatestSpaceInfoInternal()
        {
            Dictionary<string, object> Account = DeserializeJson(Call("GET", ApiUrl + "account/info"));
            _UserId = Account["uid"].ToString();
            _AccountName = Account["display_name"].ToString();
            Dictionary<string, object> Quota = (Dictionary<string, object>)Account["quota_info"];
            _TotalSpace = long.Parse(Quota["quota"].ToString());
            _UsedSpace = long.Parse(Quota["normal"].ToString()) + long.Parse(Quota["shared"].ToString());
        }

        public void GetLatestSpaceInfo()
        {
            CheckConnected();
            GetLatestSpaceInfoInternal();
        }

        /// <summary>
        /// Returns false only when a progress handler cancels; a cancelled download leaves no partial
        /// file behind.
        /// </summary>
        public bool DownloadFile(string SourcePath, string DestFileName)
        {
            CheckConnected();
            bool Cancelled = false;
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(ContentUrl + "files/auto" + EncodePath(SourcePath));
                Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                using (WebResponse _Response = Request.GetResponse())
                {
                    using (FileStream FS = FileTools.NewFileStream(DestFileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.Read, false, 0))
                    {
                        StreamTools.Copy(_Response.GetResponseStream(), FS, 0, (long BytesProcessed) =>
                        {
                            DropboxV1TransferProgressEventArgs _Args = new DropboxV1TransferProgressEventArgs(BytesProcessed);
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
        /// Overwrites any file at DestPath. Returns false only when a progress handler cancels.
        /// </summary>
        public bool UploadFile(string SourceFileName, string DestPath)
        {
            CheckConnected();
            bool Cancelled = false;
            using (FileStream FS = FileTools.NewFileStream(SourceFileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read, false, 0))
            {
                _Retryer.Call(delegate ()
                {
                    FS.Seek(0, SeekOrigin.Begin);
                    HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(ContentUrl + "files_put/auto" + EncodePath(DestPath) + "?overwrite=true");
                    Request.Method = "PUT";
                    Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                    Request.ContentType = "application/octet-stream";
                    Request.ContentLength = FS.Length;
                    Request.AllowWriteStreamBuffering = false;
                    using (Stream RequestStream = Request.GetRequestStream())
                    {
                        StreamTools.Copy(FS, RequestStream, 0, (long BytesProcessed) =>
                        {
                            DropboxV1TransferProgressEventArgs _Args = new DropboxV1TransferProgressEventArgs(BytesProcessed);
                            OnUploadProgress(_Args);
                            Cancelled = _Args.Cancel;
                            return !Cancelled;
                        }, TransferBlockSize);
                    }
                    if (Cancelled)
                    {
                        Request.Abort();
                        return;
                    }
                    using (WebResponse _Response = Request.GetResponse())
                    {
                        new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                    }
                });
            }
            return !Cancelled;
        }

        /// <summary>
        /// Enables download progress to be tracked
        /// </summary>
        public delegate void DownloadProgressEventHandler(object Sender, DropboxV1TransferProgressEventArgs e);

        /// <summary>
        /// Event for download progress
        /// </summary>
        public event DownloadProgressEventHandler DownloadProgress;

        /// <summary>
        /// Downloads progress event method
        /// </summary>
        protected virtual void OnDownloadProgress(DropboxV1TransferProgressEventArgs e)
        {
            if (DownloadProgress != null) DownloadProgress(this, e);
        }

        /// <summary>
        /// Enables upload progress to be tracked
        /// </summary>
        public delegate void UploadProgressEventHandler(object Sender, DropboxV1TransferProgressEventArgs e);

        /// <summary>
        /// Event for upload progress
        /// </summary>
        public event UploadProgressEventHandler UploadProgress;

        /// <summary>
        /// Upload progress event method
        /// </summary>
        protected virtual void OnUploadProgress(DropboxV1TransferProgressEventArgs e)
        {
            if (UploadProgress != null) UploadProgress(this, e);
        }
    }

    /// <summary>
    /// A handler sets Cancel; the sender reads it back once the event returns.
    /// </summary>
    public class DropboxV1TransferProgressEventArgs : EventArgs
    {
        private long _BytesTransferred;
        private bool _Cancel;

        public DropboxV1TransferProgressEventArgs(long BytesTransferred)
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
