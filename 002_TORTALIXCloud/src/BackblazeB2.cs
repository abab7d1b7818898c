/*
 * Wraps the Backblaze B2 version 1 HTTP API in a file-system style for listing, checking,
 * uploading, downloading and deleting files and folders in a bucket. Connect must run first. It
 * authorizes the account and stores the API URL, account token, download URL and part size that
 * every later call reads. JSON commands go through GetItemData, and each HTTP attempt runs inside
 * one shared Retryer. Its error handler turns B2 error bodies into exceptions and clears cached
 * upload URLs so the next attempt fetches fresh ones. Upload URLs and download tokens are cached
 * per bucket in dictionaries on the instance, and Disconnect clears only the download tokens.
 */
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
    /// <summary>
    /// Carries a B2 error message or a raw error body, with the original WebException kept as the
    /// inner exception.
    /// </summary>
    public class BackblazeB2Exception : Exception
    {
        public BackblazeB2Exception(string Message, Exception InnerException) : base(Message, InnerException) { }
    }

    /// <summary>
    /// Keeps all connection state for one B2 account, so every call made through one instance
    /// shares its tokens, caches and retry policy.
    /// </summary>
    public class BackblazeB2
    {
        /// <summary>
        /// Account ID and application key pair, joined as "id:key" for Basic authorization in
        /// Connect.
        /// </summary>
        private string _AccountId;
        private string _AppKey;
        /// <summary>
        /// Base URL for JSON API commands, taken from the authorization response.
        /// </summary>
        private string _APIURL;
        /// <summary>
        /// Account authorization token sent with every JSON command.
        /// </summary>
        private string _Token;
        /// <summary>
        /// Base URL for file downloads, taken from the authorization response.
        /// </summary>
        private string _DownloadURL;
        /// <summary>
        /// Shared by every request; its Error handler can swap the exception or stop retries.
        /// </summary>
        private Retryer _Retryer = new Retryer();
        private bool _Connected;
        /// <summary>
        /// Part size in bytes. Connect replaces it with the server's minimumPartSize, and it is
        /// both the threshold above which uploads go chunked and the size of each part.
        /// </summary>
        private int _UploadChunkSize = 100000000;
        private Dictionary<string, string> _UploadTokens = new Dictionary<string, string>(); // Key is bucket ID, value is token
        private Dictionary<string, string> _UploadUrls = new Dictionary<string, string>(); // Key is bucket ID, value is URL
        private Dictionary<string, string> _ChunkedUploadTokens = new Dictionary<string, string>(); // Key is bucket ID, value is token
        private Dictionary<string, string> _ChunkedUploadUrls = new Dictionary<string, string>(); // Key is bucket ID, value is URL
        /// <summary>
        /// Filled lazily by DownloadFile and emptied by Disconnect, so a reconnect forces new
        /// download authorizations.
        /// </summary>
        private Dictionary<string, Dictionary<char, string>> _DownloadTokens = new Dictionary<string, Dictionary<char, string>>(); // First key is bucket ID, second is 1st char of path
        /// <summary>
        /// Buffer size in bytes for each download copy step, so progress callbacks fire about every
        /// 16 KiB.
        /// </summary>
        private const int DownloadBlockSize = 16384;
        private BackblazeB2Bucket _CurrentBucket;
        /// <summary>
        /// Largest page requested from the list commands; longer listings are paged with the
        /// next-name or next-ID cursor.
        /// </summary>
        private const int ListMaxFileCount = 1000;
        /// <summary>
        /// Zero-length marker uploaded inside a folder so that an otherwise empty folder still
        /// shows up in listings.
        /// </summary>
        private const string DummyDirFileName = ".bzEmpty";

        /// <summary>
        /// Sets up five attempts per retried call and hooks the error handler before any request
        /// can run.
        /// </summary>
        public BackblazeB2(string AccountId, string AppKey)
        {
            _AccountId = AccountId;
            _AppKey = AppKey;
            _Retryer.TryCount = 5;
            _Retryer.Error += Retryer_Error;
        }

        /// <summary>
        /// Inspects each failed attempt. It may replace the exception with a clearer one, or set
        /// AllowRetry to false to stop retrying at once. Exceptions without an HTTP response pass
        /// through unchanged.
        /// </summary>
        private void Retryer_Error(object Sender, RetryerErrorEventArgs e)
        {
            if (!e.AllowRetry) return;
            if (e.Ex is WebException && ((WebException)e.Ex).Response != null)
            {
                // The B2 error body is JSON with code, message and status fields.
                string ResponseText = new StreamReader(((WebException)e.Ex).Response.GetResponseStream()).ReadToEnd();
                Dictionary<string, object> ErrorDetails = null;
                try
                {
                    // A body that is not JSON is wrapped as-is, so the raw server text becomes the
                    // message.
                    ErrorDetails = DeserializeJson(ResponseText);
                }
                catch
                {
                    e.NewException = new BackblazeB2Exception(ResponseText, e.Ex);
                    return;
                }
                // A body of the literal "null" deserializes to null, and the original exception is
                // then kept.
                if (ErrorDetails == null) return;

                if (ErrorDetails.ContainsKey("code"))
                {
                    // Malformed request JSON fails the same way on every attempt, so retrying is
                    // stopped.
                    if (ErrorDetails["code"].ToString() == "bad_json")
                    {
                        e.NewException = new BackblazeB2Exception("bad_json:" + ErrorDetails["message"].ToString(), e.Ex);
                        e.AllowRetry = false;
                        return;
                    }
                }

                if (ErrorDetails.ContainsKey("status"))
                {
                    // On a timeout or any 5xx status, both upload URL caches are dropped. The
                    // upload delegates check the URL and the token together, so the next attempt
                    // asks for a new URL and token.
                    if (ErrorDetails["status"].ToString() == "408" || ErrorDetails["status"].ToString().StartsWith("5"))
                    {
                        _UploadUrls.Clear();
                        _ChunkedUploadUrls.Clear();
                    }
                }
                if (ErrorDetails.ContainsKey("message"))
                {
                    // A storage cap error becomes the general out-of-space exception and is not
                    // retried.
                    if (ErrorDetails["message"].ToString().Contains("cap_exceeded"))
                    {
                        e.NewException = new GenericFileSystemOutOfSpaceException(e.Ex);
                        e.AllowRetry = false;
                        return;
                    }

                    // An expired upload token is recovered the same way as a 5xx: clearing the
                    // URLs makes the next attempt fetch a new URL and token.
                    if (ErrorDetails["message"].ToString().Contains("expired_auth_token"))
                    {
                        _UploadUrls.Clear();
                        _ChunkedUploadUrls.Clear();
                    }

                    // Any other message is wrapped and still retried while attempts remain.
                    e.NewException = new BackblazeB2Exception(ErrorDetails["message"].ToString(), e.Ex);
                }
            }
        }

        /// <summary>
        /// Lifts the length limit to int.MaxValue so large parameter sets, such as long part SHA1
        /// arrays, can be serialized.
        /// </summary>
        private string SerializeJson(Dictionary<string, object> Data)
        {
            JavaScriptSerializer Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
            return Serializer.Serialize(Data);
        }

        /// <summary>
        /// JSON objects become dictionaries and JSON arrays become ArrayList, which is why the
        /// listing code casts to those types.
        /// </summary>
        private Dictionary<string, object> DeserializeJson(string Json)
        {
            JavaScriptSerializer Serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
            return Serializer.Deserialize<Dictionary<string, object>>(Json);
        }

        /// <summary>
        /// Authorizes the account and stores the URLs, token and part size that all other calls
        /// need. Any failure throws before _Connected is set, so the instance stays disconnected.
        /// </summary>
        public void Connect()
        {
            // Clears the old token and cached download authorizations first, so nothing from an
            // earlier session survives a reconnect.
            Disconnect();
            Security.UseLatestTLS();
            // The TORTALIX_B2_URL environment variable, when set, replaces the default API host.
            HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create((Environment.GetEnvironmentVariable("TORTALIX_B2_URL") ?? "https://api.backblaze.com") + "/b2api/v1/b2_authorize_account");
            // Basic authorization needs base64 of "accountId:appKey" encoded as UTF-8.
            string auth = Convert.ToBase64String(Encoding.UTF8.GetBytes(_AccountId + ":" + _AppKey));
            Request.Headers.Add("Authorization", "Basic " + auth);
            Request.ContentType = "application/json; charset=utf-8";

            string ResponseText;
            using (WebResponse _Response = (HttpWebResponse)Request.GetResponse())
            {
                ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                Dictionary<string, object> Authorisation = DeserializeJson(ResponseText);
                _APIURL = Authorisation["apiUrl"].ToString();
                _Token = Authorisation["authorizationToken"].ToString();
                _DownloadURL = Authorisation["downloadUrl"].ToString();
                // From here on, uploads split into parts at the server's minimum part size.
                _UploadChunkSize = int.Parse(Authorisation["minimumPartSize"].ToString());
            }
            _Connected = true;
        }

        /// <summary>
        /// Leaves the upload URL caches and the download URL in place; _Connected being false is
        /// what blocks further calls.
        /// </summary>
        private void Disconnect()
        {
            _APIURL = null;
            _Token = null;
            _DownloadTokens.Clear();
            _Connected = false;
        }

        public bool Connected
        {
            get
            {
                return _Connected;
            }
        }

        /// <summary>
        /// Every public operation that talks to the server checks this first, either directly or
        /// through GetItemData.
        /// </summary>
        private void CheckConnected()
        {
            if (!Connected) throw new Exception("Backblaze B2 is not connected");
        }

        /// <summary>
        /// Posts Parameters as JSON to the B2 command named by Command and returns the parsed
        /// response object. HTTP errors go through the retry handler, and the last failure is
        /// thrown.
        /// </summary>
        private Dictionary<string, object> GetItemData(string Command, Dictionary<string, object> Parameters)
        {
            CheckConnected();
            string ParamJson = SerializeJson(Parameters);
            byte[] data = Encoding.UTF8.GetBytes(ParamJson.ToString());

            string ResponseText = null;
            Logging.WriteKeyValuePairs("Get item data command:" + Command, Parameters, "BackblazeB2");
            // A sent request cannot be sent again, so each attempt builds its own.
            _Retryer.Call(delegate ()
            {
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(_APIURL + "/b2api/v1/" + Command);
                Request.Method = "POST";
                Request.Headers.Add("Authorization", _Token);
                Request.ContentType = "application/json; charset=utf-8";
                Request.ContentLength = data.Length;
                using (Stream _Stream = Request.GetRequestStream())
                {
                    _Stream.Write(data, 0, data.Length);
                    _Stream.Close();
                }
                using (WebResponse _Response = (HttpWebResponse)Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            Dictionary<string, object> Result = DeserializeJson(ResponseText);
            // Masks the token in a copy for the log only, so the caller still gets the real
            // authorizationToken.
            Dictionary<string, object> LoggedResult = Result;
            if (Result != null && Result.ContainsKey("authorizationToken"))
            {
                LoggedResult = new Dictionary<string, object>(Result);
                LoggedResult["authorizationToken"] = "***";
            }
            Logging.WriteKeyValuePairs("Get item data result:", LoggedResult, "BackblazeB2");

            return Result;
        }

        /// <summary>
        /// Lazily yields each raw bucket object from one b2_list_buckets call; the request runs
        /// when enumeration starts.
        /// </summary>
        private IEnumerable<Dictionary<string, object>> ListBucketsInternal()
        {
            Dictionary<string, object> ItemData = GetItemData("b2_list_buckets", new Dictionary<string, object>()
                    { { "accountId", _AccountId } });
            ArrayList _Buckets = (ArrayList)ItemData["buckets"];
            foreach (Dictionary<string, object> Bucket in _Buckets)
            {
                Logging.WriteKeyValuePairs("Bucket item:", Bucket, "BackblazeB2");
                yield return Bucket;
            }
        }

        /// <summary>
        /// Reduces each bucket object to its ID and name.
        /// </summary>
        public BackblazeB2Bucket[] ListBuckets()
        {
            List<BackblazeB2Bucket> B2Buckets = new List<BackblazeB2Bucket>();
            foreach (Dictionary<string, object> Bucket in ListBucketsInternal())
            {
                B2Buckets.Add(new BackblazeB2Bucket
                {
                    Id = Bucket["bucketId"].ToString(),
                    Name = Bucket["bucketName"].ToString()
                });
            }
            return B2Buckets.ToArray();
        }

        /// <summary>
        /// Stored for callers to use; nothing in this class reads it.
        /// </summary>
        public BackblazeB2Bucket CurrentBucket
        {
            get
            {
                return _CurrentBucket;
            }
            set
            {
                _CurrentBucket = value;
            }
        }

        /// <summary>
        /// If SingleFileNamePath is specified, stops early if file is found.
        /// </summary>
        private bool ListFilesChunk(BackblazeB2Bucket Bucket, string DirPath, out BackblazeB2File[] Items, ref string NextFileName, bool GetVersions = false, string SingleFileNamePath = null, bool CheckDirExists = false, bool IncludeDummyDirFile = false)
        {
            // Fetches one page of up to 1000 entries into Items and advances NextFileName to the
            // next cursor, or to null after the last page. It returns whether the page had any
            // entries. The "/" delimiter makes B2 return each subfolder once as a "folder" entry
            // instead of listing its contents.
            Dictionary<string, object> Parameters = new Dictionary<string, object>()
           { { "bucketId", Bucket.Id },
                { "maxFileCount", ListMaxFileCount },
                { "delimiter", "/" } };
            // The cursor is a file ID when listing versions and a file name otherwise, matching
            // the command chosen below.
            if (NextFileName != null)
            {
                if (GetVersions) Parameters.Add("startFileId", NextFileName);
                else Parameters.Add("startFileName", EncodePathForJson(NextFileName));
            }
            // A single-file lookup filters by the full file path; otherwise the folder path, which
            // ends in "/", limits the page to that folder. An empty path or "/" lists the bucket
            // root.
            if (SingleFileNamePath != null) Parameters.Add("prefix", EncodePathForJson(SingleFileNamePath));
            else if (DirPath != "/" && DirPath != string.Empty) Parameters.Add("prefix", EncodePathForJson(DirPath));
            string Command;
            if (GetVersions) Command = "b2_list_file_versions"; else Command = "b2_list_file_names";
            Dictionary<string, object> ItemData = GetItemData(Command, Parameters);
            // The API response always has these keys; null means no further page.
            ArrayList _Files = (ArrayList)ItemData["files"];
            if (GetVersions)
            {
                if (ItemData["nextFileId"] == null) NextFileName = null;
                else NextFileName = ItemData["nextFileId"].ToString();

            }
            else
            {
                if (ItemData["nextFileName"] == null) NextFileName = null;
                else NextFileName = ItemData["nextFileName"].ToString();
            }
            bool FoundFiles = false;
            List<BackblazeB2File> B2Files = new List<BackblazeB2File>();
            Items = null;
            foreach (Dictionary<string, object> File in _Files)
            {
                FoundFiles = true;
                // The existence check needs only one entry, so it returns before any parsing, and
                // Items stays null. Because this happens before the marker filter, a folder
                // holding only its .bzEmpty marker still counts as existing.
                if (CheckDirExists)
                {
                    return true;
                }

                Logging.WriteKeyValuePairs("File item:", File, "BackblazeB2");

                // Folder entries end with "/", which is trimmed so that the name split below works
                // the same for files and folders.
                string FileName = File["fileName"].ToString().TrimEnd('/');

                // The prefix can also match longer names, such as "a.txt" matching "a.txt.bak".
                // The first entry whose name differs from SingleFileNamePath ends the page scan.
                if (SingleFileNamePath != null && FileName != SingleFileNamePath)
                {
                    if (FoundFiles) break;
                    else continue;
                }
                string Name = FileName.TextAfterLastItem("/", true);
                string Path = null;
                // With Name "c.txt" from "a/b/c.txt", Path is the first 9 - 5 - 1 = 3 characters,
                // "a/b". Names at the root keep a null Path.
                if (FileName.Contains("/")) Path = FileName.Substring(0, FileName.Length - Name.Length - 1);

                // Folder entries have no file ID or timestamps, so those stay null for
                // directories.
                bool IsDir = (File["action"].ToString() == "folder");
                string Id = null;
                DateTime? LastModifiedUTC = null;
                DateTime? UploadedUTC = null;
                if (!IsDir)
                {
                    Id = File["fileId"].ToString();
                    Dictionary<string, object> FileInfo = (Dictionary<string, object>)File["fileInfo"];
                    // uploadTimestamp counts milliseconds since the Unix epoch in UTC; for
                    // example, 1000 gives 1970-01-01 00:00:01 UTC.
                    UploadedUTC = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(long.Parse(File["uploadTimestamp"].ToString()));
                    // A missing or unparsable source-modified time falls back to the upload time,
                    // so non-folder entries always have both times set.
                    if (FileInfo.ContainsKey("src_last_modified_millis"))
                    {
                        try
                        {
                            LastModifiedUTC = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(long.Parse(FileInfo["src_last_modified_millis"].ToString()));
                        }
                        catch
                        {
                            LastModifiedUTC = UploadedUTC;
                        }
                    }
                    else
                    {
                        LastModifiedUTC = UploadedUTC;
                    }
                }
                // Hides folder markers from normal listings. Deletion asks for them so they are
                // removed along with the folder.
                if (IncludeDummyDirFile || !FileName.EndsWith("/" + DummyDirFileName))
                {
                    B2Files.Add(new BackblazeB2File()
                    {
                        Id = Id,
                        IsDir = IsDir,
                        Name = Name,
                        Path = Path,
                        Size = long.Parse(File["size"].ToString()),
                        UploadedUTC = UploadedUTC,
                        LastModifiedUTC = LastModifiedUTC
                    });
                }
                // A single-name lookup on current names needs only one entry. Version listings
                // continue so that every version of the name is returned.
                if (!GetVersions && SingleFileNamePath != null)
                {
                    break;
                }
            }
            Items = B2Files.ToArray();
            return FoundFiles;
        }

        /// <summary>
        /// If SingleFileNamePath is specified, stops early if file is found.
        /// </summary>
        private IEnumerable<BackblazeB2File> ListFiles(BackblazeB2Bucket Bucket, string DirPath = "", bool GetVersions = false, string SingleFileNamePath = null, bool IncludeDummyDirFile = false)
        {
            // Lazily yields entries page by page. The folder path is normalised first; for
            // example, " /docs " becomes "docs/" so the prefix matches only that folder's
            // contents.
            if (DirPath == null) DirPath = "";
            DirPath = DirPath.Trim().TrimStart('/');
            if (DirPath != "" && !DirPath.EndsWith("/")) DirPath = DirPath + "/";

            string NextFileName = null;
            BackblazeB2File[] Files;
            // Paging stops at the first empty page, or after the page that reports no further
            // cursor.
            while (ListFilesChunk(Bucket, DirPath, out Files, ref NextFileName, GetVersions, SingleFileNamePath, false, IncludeDummyDirFile))
            {
                foreach (BackblazeB2File File in Files)
                {
                    yield return File;
                }
                if (NextFileName == null) break;
            }
        }

        /// <summary>
        /// Turns backslashes into slashes and drops leading and trailing slashes; for example,
        /// "\\docs\\a\\" becomes "docs/a".
        /// </summary>
        private string FormatItemPath(string Path)
        {
            return Path.Replace('\\', '/').TrimEnd('/').TrimStart('/');
        }

        /// <summary>
        /// Percent-escapes each segment but keeps the separators, so "my dir/a b.txt" becomes
        /// "my%20dir/a%20b.txt", the form the upload header and the download URL take.
        /// </summary>
        private string EncodePathForHeader(string Path)
        {
            string[] PathParts = Path.Split('/');
            StringBuilder NewPath = new StringBuilder();
            foreach (string PathPart in PathParts)
            {
                NewPath.Append(Uri.EscapeDataString(PathPart));
                NewPath.Append("/");
            }
            // Drops the trailing "/" added after the last segment. An empty path stays "/" because
            // the length is then only 1.
            if (NewPath.Length > 1) NewPath.Length--;
            return NewPath.ToString();
        }

        /// <summary>
        /// Rebuilds the path segment by segment through EncodeNonAsciiCharacters and joins the
        /// segments with "/", trimming the last separator in the same way as EncodePathForHeader.
        /// </summary>
        private string EncodePathForJson(string Path)
        {
            string[] PathParts = Path.Split('/');
            StringBuilder NewPath = new StringBuilder();
            foreach (string PathPart in PathParts)
            {
                NewPath.Append(EncodeNonAsciiCharacters(PathPart));
                NewPath.Append("/");
            }
            if (NewPath.Length > 1) NewPath.Length--;
            return NewPath.ToString();
        }

        private string EncodeNonAsciiCharacters(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c > 127)
                {
                    string encodedValue = c.ToString();
                    sb.Append(encodedValue);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Converts each listing entry under DirPath into a DirectoryListItem. Only files get times
        /// and size; folders carry just the directory flag.
        /// </summary>
        public IEnumerable<DirectoryListItem> DirectoryList(BackblazeB2Bucket Bucket, string DirPath)
        {
            foreach (BackblazeB2File item in ListFiles(Bucket, FormatItemPath(DirPath)))
            {
                FileInfoCache Info = new FileInfoCache(item.IsDir);
                if (!Info.Directory)
                {
                    // These casts cannot fail for files, because ListFilesChunk sets both times
                    // for every non-folder entry.
                    Info.CreationTimeUtc = (DateTime)item.UploadedUTC;
                    Info.LastWriteTimeUtc = (DateTime)item.LastModifiedUTC;
                    Info.Size = item.Size;
                }

                DirectoryListItem DLItem = new DirectoryListItem(item.Name, Info);
                Logging.WriteLine("DirectoryListItem: " + DLItem.ToString(true), "BackblazeB2");

                yield return DLItem;
            }
        }

        /// <summary>
        /// Returns true for the bucket root without any request. For any other path, true means at
        /// least one entry, marker files included, has the folder prefix.
        /// </summary>
        public bool DirExists(BackblazeB2Bucket Bucket, string DirPath)
        {
            DirPath = FormatItemPath(DirPath);
            // The IsNullOrEmpty test already returned for "", so this only appends the trailing
            // slash, for example "docs" becoming "docs/".
            if (string.IsNullOrEmpty(DirPath)) return true;
            if (DirPath != "" && !DirPath.EndsWith("/")) DirPath = DirPath + "/";
            BackblazeB2File[] Items;
            string NextFileName = null;
            // Reads only the first page, and CheckDirExists makes it return on the first entry
            // found.
            return ListFilesChunk(Bucket, DirPath, out Items, ref NextFileName, false, null, true);
        }

        /// <summary>
        /// Looks up one file by exact path and returns its times and size, or null when nothing
        /// matches or the match is a folder.
        /// </summary>
        public FileInfoCache FileInfo(BackblazeB2Bucket Bucket, string FilePath)
        {
            foreach (BackblazeB2File Item in ListFiles(Bucket, "", false, FormatItemPath(FilePath)))
            {
                FileInfoCache Info = new FileInfoCache(Item.IsDir);
                // Returns on the first listed entry, so later pages are never requested.
                if (Info.Directory) return null; // File info not supported for directories

                Info.CreationTimeUtc = (DateTime)Item.UploadedUTC;
                Info.LastWriteTimeUtc = (DateTime)Item.LastModifiedUTC;
                Info.Size = Item.Size;
                return Info;
            }
            return null;
        }

        public bool FileExists(BackblazeB2Bucket Bucket, string FilePath)
        {
            return (FileInfo(Bucket, FilePath) != null);
        }

        /// <summary>
        /// A folder exists in B2 only through the names under it, so this uploads an empty marker
        /// file named ".bzEmpty" inside it. No modified time is sent with it.
        /// </summary>
        public void CreateDir(BackblazeB2Bucket Bucket, string DirPath)
        {
            // Don't urlencode file name with dir., as it will already do it
            DirPath = FormatItemPath(DirPath);
            using (MemoryStream FS = new MemoryStream())
            {
                UploadStream(FS, null, Bucket, DirPath + "/" + DummyDirFileName);
            }
        }

        /// <summary>
        /// B2 deletes one version at a time and needs both the file name and the version's ID.
        /// </summary>
        private void DeleteItem(string Path, string ItemId)
        {
            GetItemData("b2_delete_file_version", new Dictionary<string, object> { { "fileName", EncodePathForJson(Path) }, { "fileId", ItemId } });
        }

        /// <summary>
        /// Lists every stored version of the exact path and deletes each one, so the name is
        /// removed completely and not just hidden.
        /// </summary>
        public void DeleteFile(BackblazeB2Bucket Bucket, string FilePath)
        {
            FilePath = FormatItemPath(FilePath);
            foreach (BackblazeB2File item in ListFiles(Bucket, null, true, FilePath))
            {
                DeleteItem(FilePath, item.Id);
            }
        }

        /// <summary>
        /// Walks the folder's version listing, marker files included. It recurses into each
        /// subfolder entry and deletes every file version it finds.
        /// </summary>
        public void DeleteDir(BackblazeB2Bucket Bucket, string DirPath)
        {
            DirPath = FormatItemPath(DirPath);
            foreach (BackblazeB2File item in ListFiles(Bucket, DirPath, true, null, true))
            {
                if (item.IsDir) DeleteDir(Bucket, item.FullPath);
                else DeleteItem(item.FullPath, item.Id);
            }
        }

        /// <summary>
        /// Uploads a local file, sending its last write time in milliseconds since the Unix epoch
        /// as the source-modified time. That value is what later listings report as
        /// LastModifiedUTC.
        /// </summary>
        public bool UploadFile(BackblazeB2Bucket Bucket, string FileName, string DestPath)
        {
            CheckConnected();
            using (FileStream FS = FileTools.NewFileStream(FileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read, false, 0))
            {
                // The time is passed through StripMilliseconds before the epoch difference is
                // taken; for example, 00:00:02 UTC on 1970-01-01 gives "2000".
                DateTime LastModifiedUTC = DateTools.StripMilliseconds(FileTools.GetFileInfo(FileName, true).LastWriteTimeUtc);
                string LastModifiedMillisecondsSince1970 = LastModifiedUTC.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds.ToString();
                return UploadStream(FS, LastModifiedMillisecondsSince1970, Bucket, FormatItemPath(DestPath));
            }
        }

        /// <summary>
        /// Sends a stream as one upload, or hands it to the chunked path when it is longer than the
        /// part size. A stream exactly equal to the part size still goes in one request. It returns
        /// true on success or throws after the retries run out.
        /// </summary>
        private bool UploadStream(Stream FS, string FileModified, BackblazeB2Bucket Bucket, string DestPath)
        {
            CheckConnected();
            if (FS.Length > _UploadChunkSize) return UploadStreamChunked(FS, FileModified, Bucket, DestPath);

            // B2 needs the SHA1 of the whole body in the header, so the stream is hashed once up
            // front and rewound before each send.
            byte[] HashBytes = FileTools.FileSHA1Hash(FS);
            FS.Seek(0, SeekOrigin.Begin);
            // Formats the hash as lowercase hex with no separators; bytes AB 01 become "ab01".
            string sha1Checksum = BitConverter.ToString(HashBytes).Replace("-", String.Empty).ToLower();

            string ResponseText = null;
            Logging.WriteLine("Upload file:" + DestPath, "BackblazeB2");
            // A sent request cannot be sent again, so each attempt builds its own and sends the
            // stream from its start.
            _Retryer.Call(delegate ()
            {
                // Upload URLs are reused per bucket until the error handler clears them; a missing
                // URL or token triggers a fresh b2_get_upload_url.
                if (!_UploadTokens.ContainsKey(Bucket.Id) || !_UploadUrls.ContainsKey(Bucket.Id))
                {
                    Dictionary<string, object> Result = GetItemData("b2_get_upload_url", new Dictionary<string, object>()
                            { { "bucketId", Bucket.Id } });
                    _UploadTokens[Bucket.Id] = Result["authorizationToken"].ToString();
                    _UploadUrls[Bucket.Id] = Result["uploadUrl"].ToString();
                }
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(_UploadUrls[Bucket.Id]);
                Request.Method = "POST";
                Request.Headers.Add("Authorization", _UploadTokens[Bucket.Id]);
                Request.Headers.Add("X-Bz-File-Name", EncodePathForHeader(DestPath));
                Request.Headers.Add("X-Bz-Content-Sha1", sha1Checksum);
                if (FileModified != null)
                {
                    Request.Headers.Add("X-Bz-Info-src_last_modified_millis", FileModified);
                }
                // b2/x-auto lets B2 pick the content type from the file name.
                Request.ContentType = "b2/x-auto";
                Request.ContentLength = FS.Length;
                FS.Seek(0, SeekOrigin.Begin);
                StreamTools.Copy(FS, Request.GetRequestStream());
                using (WebResponse _Response = (HttpWebResponse)Request.GetResponse())
                {
                    ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                }
            });
            // The response is parsed only for logging; success is decided by the request not
            // throwing.
            Dictionary<string, object> Result2 = DeserializeJson(ResponseText);
            Logging.WriteKeyValuePairs("Upload file result:", Result2, "BackblazeB2");
            return true;
        }

        /// <summary>
        /// Uploads a large stream as numbered parts. A start call opens the large file, each part
        /// is hashed and posted, and a finish call passes all part hashes in order. A progress
        /// handler can cancel before any part; the large file is then cancelled on a best-effort
        /// basis and false is returned.
        /// </summary>
        private bool UploadStreamChunked(Stream FS, string FileModified, BackblazeB2Bucket Bucket, string DestPath)
        {
            Dictionary<string, object> SourceData = new Dictionary<string, object>();
            // The modified time goes into the file info at start, since parts carry no file
            // headers.
            SourceData.Add("src_last_modified_millis", FileModified);
            Dictionary<string, object> Result = GetItemData("b2_start_large_file", new Dictionary<string, object>()
                    { { "bucketId", Bucket.Id },
                { "fileName", EncodePathForJson(DestPath) },
                { "contentType", "b2/x-auto" },
                { "fileInfo", SourceData } });

            string fileId = Result["fileId"].ToString();
            // A part upload URL belongs to one large file, so a new one is fetched for each file.
            _ChunkedUploadTokens.Remove(Bucket.Id);
            _ChunkedUploadUrls.Remove(Bucket.Id);

            // For example, 250,000,000 bytes with a part size of 100,000,000 gives parts 1, 2 and
            // 3 of 100,000,000, 100,000,000 and 50,000,000 bytes.
            long LengthRemaining = FS.Length;
            int PartNumber = 0;
            List<string> sha1Parts = new List<string>();
            while (LengthRemaining > 0)
            {
                // Reports the stream position before each part, and cancel is checked only at
                // these part boundaries.
                BackblazeB2TransferProgressEventArgs _Args = new BackblazeB2TransferProgressEventArgs(FS.Position);
                OnUploadProgress(_Args);
                // A failure of the cancel call is ignored, so cancelling always returns false.
                if (_Args.Cancel)
                {
                    Logging.WriteLine("Upload cancelled", "BackblazeB2");
                    try
                    {
                        GetItemData("b2_cancel_large_file", new Dictionary<string, object>()
                        { { "fileId", fileId } });
                    }
                    catch { }
                    return false;
                }
                // B2 part numbers start at 1, so this is incremented before it is used.
                ++PartNumber;
                // The cast to int is within range because _UploadChunkSize is itself an int.
                int ChunkLength = (int)Math.Min(_UploadChunkSize, LengthRemaining);

                // Each part is buffered in memory so it can be hashed and resent from its start on
                // a retry without seeking the source stream.
                MemoryStream ms = new MemoryStream();
                StreamTools.Copy(FS, ms, ChunkLength);

                ms.Seek(0, SeekOrigin.Begin);
                byte[] HashBytes = FileTools.FileSHA1Hash(ms);
                ms.Seek(0, SeekOrigin.Begin);
                // The hash list is indexed by PartNumber - 1, so its order matches the part order
                // the finish call needs.
                sha1Parts.Add(BitConverter.ToString(HashBytes).Replace("-", String.Empty).ToLower());

                string ResponseText = null;
                Logging.WriteLine("Upload start chunk:" + DestPath, "BackblazeB2");
                // A sent request cannot be sent again, so each attempt builds its own and sends the
                // part from its start.
                _Retryer.Call(delegate ()
                {
                    if (!_ChunkedUploadTokens.ContainsKey(Bucket.Id) || !_ChunkedUploadUrls.ContainsKey(Bucket.Id))
                    {
                        Dictionary<string, object> UrlResult = GetItemData("b2_get_upload_part_url", new Dictionary<string, object>()
                            { { "fileId", fileId } });
                        _ChunkedUploadTokens[Bucket.Id] = UrlResult["authorizationToken"].ToString();
                        _ChunkedUploadUrls[Bucket.Id] = UrlResult["uploadUrl"].ToString();
                    }
                    HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(_ChunkedUploadUrls[Bucket.Id]);
                    Request.Method = "POST";
                    Request.Headers.Add("Authorization", _ChunkedUploadTokens[Bucket.Id]);
                    Request.Headers.Add("X-Bz-Part-Number", PartNumber.ToString());
                    // Each part's SHA1 is checked by the server against the body sent with it.
                    Request.Headers.Add("X-Bz-Content-Sha1", sha1Parts[PartNumber - 1]);
                    Request.ContentType = "application/octet-stream";
                    Request.ContentLength = ChunkLength;
                    ms.Seek(0, SeekOrigin.Begin);
                    StreamTools.Copy(ms, Request.GetRequestStream(), ChunkLength);
                    using (WebResponse _Response = (HttpWebResponse)Request.GetResponse())
                    {
                        ResponseText = new StreamReader(_Response.GetResponseStream()).ReadToEnd();
                    }
                });
                Result = DeserializeJson(ResponseText);
                Logging.WriteKeyValuePairs("Upload chunk result:", Result, "BackblazeB2");
                // The loop ends once the parts sent add up to the stream length; an empty stream
                // sends no parts.
                LengthRemaining = LengthRemaining - ChunkLength;
            }

            // Commits the parts into one file. The hashes must be listed in part-number order.
            Result = GetItemData("b2_finish_large_file", new Dictionary<string, object>()
                    { { "fileId", fileId },
                { "partSha1Array", sha1Parts.ToArray() } });

            return true;
        }

        /// <summary>
        /// Downloads one file to DestFileName and returns false if a progress handler cancelled it,
        /// after removing the partial file. SourcePath must be non-empty after formatting, since
        /// its first character selects the cached download token.
        /// </summary>
        public bool DownloadFile(BackblazeB2Bucket Bucket, string SourcePath, string DestFileName)
        {
            CheckConnected();
            SourcePath = FormatItemPath(SourcePath);
            // Download authorizations are cached per bucket and per first path character. Each
            // covers every name that starts with that character, so one token serves many files.
            if (!_DownloadTokens.ContainsKey(Bucket.Id))
            {
                _DownloadTokens.Add(Bucket.Id, new Dictionary<char, string>());
            }
            Dictionary<char, string> FirstLetterTokens = _DownloadTokens[Bucket.Id];
            char FirstLetter = SourcePath[0];
            if (!FirstLetterTokens.ContainsKey(FirstLetter))
            {
                // 604800 seconds is seven days. The token is kept until Disconnect, with no expiry
                // check of its own.
                Dictionary<string, object> Result = GetItemData("b2_get_download_authorization", new Dictionary<string, object>()
                        { { "bucketId", Bucket.Id },
                    { "fileNamePrefix", EncodePathForJson(FirstLetter.ToString()) },
                    { "validDurationInSeconds", 604800 } });
                FirstLetterTokens.Add(FirstLetter, Result["authorizationToken"].ToString());
            }
            Logging.WriteLine("Download:" + SourcePath, "BackblazeB2");
            bool Cancelled = false;
            // A sent request cannot be sent again, so each attempt builds its own.
            _Retryer.Call(delegate ()
            {
                // Downloads are addressed by bucket name and escaped path under the account's
                // download URL, not by file ID.
                HttpWebRequest Request = (HttpWebRequest)HttpWebRequest.Create(_DownloadURL + "/file/" + Bucket.Name + "/" + EncodePathForHeader(SourcePath));
                Request.Method = "GET";
                Request.Headers.Add("Authorization", FirstLetterTokens[FirstLetter]);
                using (WebResponse _Response = (HttpWebResponse)Request.GetResponse())
                {
                    string Sha1 = _Response.Headers["X-Bz-Content-Sha1"].ToString();
                    using (FileStream FS = FileTools.NewFileStream(DestFileName, FileMode.Create, System.IO.FileAccess.Write, FileShare.Read, false, 0))
                    {
                        // With Backblaze there seems to be no way to check whether the server thinks the requested section of the file was successfully downloaded
                        // Given this, we prevent the whole file being read if the reader has been closed
                        try
                        {
                            // The callback runs after each block. Returning false stops the copy,
                            // and the Cancelled flag records that it was the user who stopped it.
                            StreamTools.Copy(_Response.GetResponseStream(), FS, 0, (long BytesProcessed) =>
                            {
                                BackblazeB2TransferProgressEventArgs _Args = new BackblazeB2TransferProgressEventArgs(BytesProcessed);
                                OnDownloadProgress(_Args);
                                if (_Args.Cancel)
                                {
                                    Cancelled = true;
                                    Logging.WriteLine("Download cancelled", "BackblazeB2");
                                    return false;
                                }
                                return true;
                            }, DownloadBlockSize);
                        }
                        catch (Exception)
                        {
                            // We have seen that .NET 4.5 throws a "Cannot read data from client..;" exception
                            // but .NET 4.0 seems to be OK, so handle exceptions here, but only when cancel has been pressed
                            if (!Cancelled) throw;
                        }
                    }
                }
            });
            // FileMode.Create truncates the target on each attempt, so after a cancel only a
            // partial file remains, and it is deleted.
            if (Cancelled) FileTools.DeleteFile(DestFileName);
            return !Cancelled;
        }

        /// <summary>
        /// Enables download progress to be tracked
        /// </summary>
        public delegate void DownloadProgressEventHandler(object Sender, BackblazeB2TransferProgressEventArgs e);

        /// <summary>
        /// Event for download progress
        /// </summary>
        public event DownloadProgressEventHandler DownloadProgress;

        /// <summary>
        /// Downloads progress event method
        /// </summary>
        protected virtual void OnDownloadProgress(BackblazeB2TransferProgressEventArgs e)
        {
            // Handlers can set Cancel on the arguments; the download copy reads it back after each
            // block.
            if (DownloadProgress != null) DownloadProgress(this, e);
        }

        /// <summary>
        /// Enables upload progress to be tracked
        /// </summary>
        public delegate void UploadProgressEventHandler(object Sender, BackblazeB2TransferProgressEventArgs e);

        /// <summary>
        /// Event for upload progress
        /// </summary>
        public event UploadProgressEventHandler UploadProgress;

        /// <summary>
        /// Upload progress event method
        /// </summary>
        protected virtual void OnUploadProgress(BackblazeB2TransferProgressEventArgs e)
        {
            // Handlers can set Cancel on the arguments; the chunked upload reads it back before
            // each part.
            if (UploadProgress != null) UploadProgress(this, e);
        }
    }

    /// <summary>
    /// Identifies a bucket by the ID that API commands need and the name that download URLs need.
    /// </summary>
    public class BackblazeB2Bucket
    {
        private string _Id;
        private string _Name;

        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Shows the bucket by its name, for example in a list of buckets.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// One listing entry: a file version with its ID and times, or a folder with only its name,
    /// path and directory flag.
    /// </summary>
    public class BackblazeB2File
    {
        private string _Id;
        private bool _IsDir;
        private string _Path;
        private string _Name;
        private long _Size;
        private DateTime? _UploadedUTC;
        private DateTime? _LastModifiedUTC;

        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        public bool IsDir
        {
            get
            {
                return _IsDir;
            }
            set
            {
                _IsDir = value;
            }
        }

        public string Path
        {
            get
            {
                return _Path;
            }
            set
            {
                _Path = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Joins Path and Name and trims slashes, so Path "a/b" with Name "c" gives "a/b/c", and a
        /// null Path gives just the name.
        /// </summary>
        public string FullPath
        {
            get
            {
                return (Path + "/" + Name).Trim('/');
            }
        }

        public long Size
        {
            get
            {
                return _Size;
            }
            set
            {
                _Size = value;
            }
        }

        public DateTime? UploadedUTC
        {
            get
            {
                return _UploadedUTC;
            }
            set
            {
                _UploadedUTC = value;
            }
        }

        public DateTime? LastModifiedUTC
        {
            get
            {
                return _LastModifiedUTC;
            }
            set
            {
                _LastModifiedUTC = value;
            }
        }

        /// <summary>
        /// Gives name, directory flag, size and modified time on one line.
        /// </summary>
        public override string ToString()
        {
            return Name + " " + IsDir.ToString() + " " + Size.ToString() + " " + LastModifiedUTC.ToString();
        }
    }

    /// <summary>
    /// Passed to progress handlers. It carries the byte count so far and a Cancel flag that a
    /// handler sets to stop the transfer.
    /// </summary>
    public class BackblazeB2TransferProgressEventArgs : EventArgs
    {
        private long _BytesTransferred;
        private bool _Cancel;

        public BackblazeB2TransferProgressEventArgs(long BytesTransferred)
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

        /// <summary>
        /// Starts false; only a handler's change of this value stops a transfer.
        /// </summary>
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
