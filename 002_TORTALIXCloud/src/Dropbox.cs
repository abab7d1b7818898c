using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

using TORTALIX.General;

namespace TORTALIX.Cloud
{
    public class DropboxException : Exception
    {
        public DropboxException(string Message, Exception InnerException) : base(Message, InnerException) { }
    }

    /// <summary>
    /// Dropbox API v2 client working by path. Signs in with a refresh token when one is given, else
    /// with the access token, else (when allowed) through the browser with DropboxLogin.
    /// </summary>
    public class Dropbox
    {
        private string _AppKey;
        private string _AppSecret;
        private string _AccessToken;
        private string _RefreshToken;
        private string _AccountId;
        private string _AccountName;
        private bool _CanPopupUserSignIn;
        private bool _Connected;
        private long _TotalSpace;
        private long _UsedSpace;
        private Retryer _Retryer = new Retryer();
        private const int TransferBlockSize = 16384;
        /// <summary>
        /// Files up to this size go in one upload request; larger ones go through an upload session
        /// in parts of this size.
        /// </summary>
        private const int UploadChunkSize = 8 * 1024 * 1024;

        public Dropbox(string AppKey, string AppSecret)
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

        private static string ApiUrl { get { return ServiceUrl("https://api.dropboxapi.com"); } }
        private static string ContentUrl { get { return ServiceUrl("https://content.dropboxapi.com"); } }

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

        public string AccountId
        {
            get { return _AccountId; }
        }

        public string AccountName
        {
            get { return _AccountName; }
        }

        /// <summary>
        /// Whether Connect may open the browser sign-in when no token is held.
        /// </summary>
        public bool CanPopupUserSignIn
        {
            get { return _CanPopupUserSignIn; }
            set { _CanPopupUserSignIn = value; }
        }

        public bool Connected
        {
            get { return _Connected; }
        }

        public long TotalSpace
        {
            get { return _TotalSpace; }
        }

        public long FreeSpace
        {
            // Clamped at zero so an account over its allocation reports no free space.
            get { return Math.Max(_TotalSpace - _UsedSpace, 0); }
        }

        /// <summary>
        /// Turns a failed call's JSON error body into a clearer exception. Errors about the request
        /// itself (400, 401, 403, 409) fail the same way again, so they are not retried.
        /// </summary>
        private void Retryer_Error(object Sender, RetryerErrorEventArgs e)
        {
            if (!e.AllowRetry) return;
            WebException WebEx = e.Ex as WebException;
            if (WebEx == null || WebEx.Response == null) return;
            int Status = (int)((HttpWebResponse)WebEx.Response).StatusCode;
            string ResponseText = new StreamReader(WebEx.Response.GetResponseStream()).ReadToEnd();
            string Message = ResponseText;
            try
            {
                Dictionary<string, object> ErrorDetails = DeserializeJson(ResponseText);
                if (ErrorDetails != null && ErrorDetails.ContainsKey("error_summary"))
                    Message = ErrorDetails["error_summary"].ToString();
            }
            catch
            {
            }
            if (Status == 507 || Message.Contains("insufficient_space"))
            {
                e.NewException = new GenericFileSystemOutOfSpaceException(e.Ex);
                e.AllowRetry = false;
                return;
            }
            e.NewException = new DropboxException("Dropbox: " + Message, e.Ex);
            if (Status == 400 || Status == 401 || Status == 403 || Status == 409) e.AllowRetry = false;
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

        /// <summary>
        /// The header argument of content calls must be ASCII, so other characters are sent as
        /// \uXXXX escapes.
        /// </summary>
        private string HeaderJson(Dictionary<string, object> Data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in SerializeJson(Data))
            {
                if (c > 127) sb.Append("\\u" + ((int)c).ToString("x4")); else sb.Append(c);
            }
            return sb.ToString();
        }

        public void Connect()
        {
            // Clears any earlier session first, so a failed sign-in leaves the client disconnected.
            _Connected = false;
            Security.UseLatestTLS();

            if (!string.IsNullOrEmpty(_RefreshToken))
            {
                RefreshAccessToken();
            }
            else if (string.IsNullOrEmpty(_AccessToken))
            {
                if (!CanPopupUserSignIn) throw new Exception("Dropbox is not signed in");
                DropboxLogin Login = new DropboxLogin();
                Login.ApiKey = _AppKey;
                if (!Login.Login()) throw new Exception("Dropbox sign-in did not complete");
                _AccessToken = Login.AccessToken;
                _RefreshToken = Login.RefreshToken;
            }

            Dictionary<string, object> Account = Rpc("users/get_current_account", null);
            _AccountId = Account["account_id"].ToString();
            _AccountName = ((Dictionary<string, object>)Account["name"])["display_name"].ToString();
            _Connected = true;
        }

        /// <summary>
        /// Swaps the refresh token for a new access token. The refresh token itself stays the same.
        /// </summary>
        private void RefreshAccessToken()
        {
            StringBuilder Form = new StringBuilder();
            Form.Append("grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(_RefreshToken));
            Form.Append("&client_id=" + Uri.EscapeDataString(_AppKey ?? ""));
            if (!string.IsNullOrEmpty(_AppSecret)) Form.Append("&client_secret=" + Uri.EscapeDataString(_AppSecret));
            byte[] data = Encoding.UTF8.GetBytes(Form.ToString());

            string ResponseText = null;
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(ApiUrl + "/oauth2/token");
                Request.Method = "POST";
                Request.ContentType = "application/x-www-form-urlencoded";
                Request.ContentLength = data.Length;
                using (Stream _Stream = Request.GetRequestStream())
                {
                    _Stream.Write(data, 0, data.Length);
                }
                using (WebResponse _Response = Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            _AccessToken = DeserializeJson(ResponseText)["access_token"].ToString();
        }

        private void CheckConnected()
        {
            if (!Connected) throw new Exception("Dropbox is not connected");
        }

        /// <summary>
        /// Posts an RPC call with its JSON argument (none when Parameters is null) and returns the
        /// parsed reply.
        /// </summary>
        private Dictionary<string, object> Rpc(string Route, Dictionary<string, object> Parameters)
        {
            byte[] data = Parameters == null ? null : Encoding.UTF8.GetBytes(SerializeJson(Parameters));
            string ResponseText = null;
            Logging.WriteLine("Rpc:" + Route + " " + (Parameters == null ? "" : SerializeJson(Parameters)), "Dropbox");
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(ApiUrl + "/2/" + Route);
                Request.Method = "POST";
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
                else
                {
                    Request.ContentLength = 0;
                }
                using (WebResponse _Response = Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            return DeserializeJson(ResponseText);
        }

        /// <summary>
        /// Uses forward slashes with one leading slash; the root is the empty string. For example
        /// "\a\b\" becomes "/a/b".
        /// </summary>
        private string FormatItemPath(string Path)
        {
            Path = Path.Replace('\\', '/').Trim('/');
            return Path == string.Empty ? string.Empty : "/" + Path;
        }

        /// <summary>
        /// Returns the item's metadata, or null when nothing stands at the path.
        /// </summary>
        private Dictionary<string, object> TryGetMetadata(string Path)
        {
            try
            {
                return Rpc("files/get_metadata", new Dictionary<string, object>() { { "path", FormatItemPath(Path) } });
            }
            catch (DropboxException Ex)
            {
                if (Ex.Message.Contains("not_found")) return null;
                throw;
            }
        }

        private DirectoryListItem ItemToDirectoryListItem(Dictionary<string, object> Item)
        {
            FileInfoCache Info = new FileInfoCache(Item[".tag"].ToString() == "folder");
            if (!Info.Directory)
            {
                Info.Size = long.Parse(Item["size"].ToString());
                Info.LastWriteTimeUtc = DateTime.Parse(Item["server_modified"].ToString(), null, System.Globalization.DateTimeStyles.AdjustToUniversal);
                Info.CreationTimeUtc = Info.LastWriteTimeUtc;
            }
            return new DirectoryListItem(Item["name"].ToString(), Info);
        }

        /// <summary>
        /// Follows every page of the listing. Deleted entries are left out.
        /// </summary>
        public IEnumerable<DirectoryListItem> DirectoryList(string DirPath)
        {
            CheckConnected();
            Dictionary<string, object> Page = Rpc("files/list_folder", new Dictionary<string, object>() { { "path", FormatItemPath(DirPath) } });
            while (true)
            {
                foreach (Dictionary<string, object> Item in (ArrayList)Page["entries"])
                {
                    if (Item[".tag"].ToString() == "deleted") continue;
                    DirectoryListItem DLItem = ItemToDirectoryListItem(Item);
                    Logging.WriteLine("DirectoryListItem: " + DLItem.ToString(true), "Dropbox");
                    yield return DLItem;
                }
                if (!(bool)Page["has_more"]) break;
                Page = Rpc("files/list_folder/continue", new Dictionary<string, object>() { { "cursor", Page["cursor"] } });
            }
        }

        /// <summary>
        /// The root always exists.
        /// </summary>
        public bool DirExists(string DirPath)
        {
            CheckConnected();
            if (FormatItemPath(DirPath) == string.Empty) return true;
            Dictionary<string, object> Item = TryGetMetadata(DirPath);
            return Item != null && Item[".tag"].ToString() == "folder";
        }

        public bool FileExists(string FilePath)
        {
            CheckConnected();
            Dictionary<string, object> Item = TryGetMetadata(FilePath);
            return Item != null && Item[".tag"].ToString() == "file";
        }

        public void CreateDir(string DirPath)
        {
            CheckConnected();
            Rpc("files/create_folder_v2", new Dictionary<string, object>() { { "path", FormatItemPath(DirPath) } });
        }

        /// <summary>
        /// Deletes a file, or a folder with all it holds.
        /// </summary>
        public void DeleteItem(string Path)
        {
            CheckConnected();
            Rpc("files/delete_v2", new Dictionary<string, object>() { { "path", FormatItemPath(Path) } });
        }

        public void GetLatestSpaceInfo()
        {
            CheckConnected();
            Dictionary<string, object> Usage = Rpc("users/get_space_usage", null);
            _UsedSpace = long.Parse(Usage["used"].ToString());
            _TotalSpace = long.Parse(((Dictionary<string, object>)Usage["allocation"])["allocated"].ToString());
        }

        /// <summary>
        /// Returns false only when a progress handler cancels; a cancelled download leaves no partial
        /// file behind.
        /// </summary>
        public bool Download(string SourcePath, string DestFileName)
        {
            CheckConnected();
            string Arg = HeaderJson(new Dictionary<string, object>() { { "path", FormatItemPath(SourcePath) } });
            Logging.WriteLine("Download:" + SourcePath, "Dropbox");
            bool Cancelled = false;
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(ContentUrl + "/2/files/download");
                Request.Method = "POST";
                Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                Request.Headers.Add("Dropbox-API-Arg", Arg);
                Request.ContentLength = 0;
                using (WebResponse _Response = Request.GetResponse())
                {
                    using (FileStream FS = FileTools.NewFileStream(DestFileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.Read, false, 0))
                    {
                        StreamTools.Copy(_Response.GetResponseStream(), FS, 0, (long BytesProcessed) =>
                        {
                            DropboxTransferProgressEventArgs _Args = new DropboxTransferProgressEventArgs(BytesProcessed);
                            OnDownloadProgress(_Args);
                            if (_Args.Cancel)
                            {
                                Cancelled = true;
                                Logging.WriteLine("Download cancelled", "Dropbox");
                                return false;
                            }
                            return true;
                        }, TransferBlockSize);
                    }
                }
            });
            if (Cancelled) FileTools.DeleteFile(DestFileName);
            return !Cancelled;
        }

        /// <summary>
        /// Overwrites any file at DestPath. Files larger than one part go through an upload session.
        /// Returns false only when a progress handler cancels.
        /// </summary>
        public bool Upload(string SourceFileName, string DestPath)
        {
            CheckConnected();
            DestPath = FormatItemPath(DestPath);
            Logging.WriteLine("Upload file:" + DestPath, "Dropbox");
            using (FileStream FS = FileTools.NewFileStream(SourceFileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read, false, 0))
            {
                Dictionary<string, object> Commit = new Dictionary<string, object>() { { "path", DestPath }, { "mode", "overwrite" }, { "mute", true } };
                if (FS.Length <= UploadChunkSize)
                    return UploadPart("/2/files/upload", HeaderJson(Commit), FS, FS.Length) != null;

                Dictionary<string, object> Session = UploadPart("/2/files/upload_session/start", "{}", FS, UploadChunkSize);
                if (Session == null) return false;
                string SessionId = Session["session_id"].ToString();
                while (FS.Length - FS.Position > UploadChunkSize)
                {
                    Dictionary<string, object> Cursor = new Dictionary<string, object>() { { "session_id", SessionId }, { "offset", FS.Position } };
                    if (UploadPart("/2/files/upload_session/append_v2", HeaderJson(new Dictionary<string, object>() { { "cursor", Cursor } }), FS, UploadChunkSize) == null) return false;
                }
                Dictionary<string, object> Finish = new Dictionary<string, object>()
                {   { "cursor", new Dictionary<string, object>() { { "session_id", SessionId }, { "offset", FS.Position } } },
                    { "commit", Commit }    };
                return UploadPart("/2/files/upload_session/finish", HeaderJson(Finish), FS, FS.Length - FS.Position) != null;
            }
        }

        /// <summary>
        /// Sends Length bytes from the stream's position to a content call. Progress is reported as
        /// the stream position, so it counts the whole file. Returns null when cancelled. A retry
        /// starts the part again from where it began.
        /// </summary>
        private Dictionary<string, object> UploadPart(string Route, string Arg, Stream FS, long Length)
        {
            long Start = FS.Position;
            bool Cancelled = false;
            string ResponseText = null;
            _Retryer.Call(delegate ()
            {
                FS.Seek(Start, SeekOrigin.Begin);
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(ContentUrl + Route);
                Request.Method = "POST";
                Request.Headers.Add("Authorization", "Bearer " + _AccessToken);
                Request.Headers.Add("Dropbox-API-Arg", Arg);
                Request.ContentType = "application/octet-stream";
                Request.ContentLength = Length;
                Request.AllowWriteStreamBuffering = false;
                using (Stream RequestStream = Request.GetRequestStream())
                {
                    StreamTools.Copy(FS, RequestStream, Length, (long BytesProcessed) =>
                    {
                        DropboxTransferProgressEventArgs _Args = new DropboxTransferProgressEventArgs(Start + BytesProcessed);
                        OnUploadProgress(_Args);
                        Cancelled = _Args.Cancel;
                        return !Cancelled;
                    }, TransferBlockSize);
                }
                if (Cancelled)
                {
                    Logging.WriteLine("Upload cancelled", "Dropbox");
                    Request.Abort();
                    return;
                }
                using (WebResponse _Response = Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            if (Cancelled) return null;
            return DeserializeJson(ResponseText) ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// Enables download progress to be tracked
        /// </summary>
        public delegate void DownloadProgressEventHandler(object Sender, DropboxTransferProgressEventArgs e);

        /// <summary>
        /// Event for download progress
        /// </summary>
        public event DownloadProgressEventHandler DownloadProgress;

        /// <summary>
        /// Downloads progress event method
        /// </summary>
        protected virtual void OnDownloadProgress(DropboxTransferProgressEventArgs e)
        {
            if (DownloadProgress != null) DownloadProgress(this, e);
        }

        /// <summary>
        /// Enables upload progress to be tracked
        /// </summary>
        public delegate void UploadProgressEventHandler(object Sender, DropboxTransferProgressEventArgs e);

        /// <summary>
        /// Event for upload progress
        /// </summary>
        public event UploadProgressEventHandler UploadProgress;

        /// <summary>
        /// Upload progress event method
        /// </summary>
        protected virtual void OnUploadProgress(DropboxTransferProgressEventArgs e)
        {
            if (UploadProgress != null) UploadProgress(this, e);
        }
    }

    /// <summary>
    /// A handler sets Cancel; the sender reads it back once the event returns.
    /// </summary>
    public class DropboxTransferProgressEventArgs : EventArgs
    {
        private long _BytesTransferred;
        private bool _Cancel;

        public DropboxTransferProgressEventArgs(long BytesTransferred)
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
