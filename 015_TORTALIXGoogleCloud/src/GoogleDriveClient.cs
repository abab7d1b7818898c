/*
 * Turns paths into Drive item ids and uses them to list folders, check whether items exist, create
 * folders, move, copy, delete or trash items, and upload or download files through the Drive v3
 * API. Connect must run first, because it signs in through the data store, builds the DriveService
 * and sets the Connected flag that listings and space queries check. Every path lookup goes
 * through TryFilePathToId, which walks a cached tree of names and ids and lists folders live for
 * any part the tree lacks, adding each child it sees. Move, delete and trash remove the affected
 * id from that tree. Each transfer runs on a worker thread that shares an UploadData or
 * DownloadData object, under that object's lock, with the calling thread, which polls it and
 * raises progress events.
 */
using TORTALIX.General;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Http;
using Google.Apis.Services;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace TORTALIX.GoogleCloud
{
  /// <summary>
  /// Works with Drive items by path, separated by '\' (as FileSystemGoogleDrive names them) or the
  /// host's separator, resolving each path to an item id through a cached tree of names and ids
  /// that is filled from live folder listings.
  /// </summary>
  public class GoogleDriveClient
  {
    // https://developers.google.com/api-client-library/dotnet/get_started

    private string _AppClientId = null;
    private string _AppClientSecret = null;
    private string _ApplicationName;
    private DriveService _Service = null;
    private string _UserName = null;
    private string _UserEmail = null;
    private bool _Connected = false;
    private long _TotalSpace = 0;
    private long _UsedSpace = 0;
    /// <summary>
    /// Replaced for each transfer and shared by the caller's poll loop and the worker thread; every
    /// read and write of its fields locks the object itself.
    /// </summary>
    private UploadData _UploadData;
    private DownloadData _DownloadData;
    /// <summary>
    /// Null until the first path lookup builds it; ClearCache sets it back to null so the next
    /// lookup starts a fresh tree.
    /// </summary>
    private GoogleDriveTree _GoogleDriveTree;
    /// <summary>
    /// Keeps the sign-in data that Connect hands to the authorization broker; its DataUpdated event
    /// is forwarded as AccessDataUpdated.
    /// </summary>
    private TORTALIXGoogleDriveDataStore _DataStore = new TORTALIXGoogleDriveDataStore();

    /// <summary>
    /// Drive v3 sends only the fields asked for; these are the ones GoogleItemToDirectoryListItem
    /// and the path lookup read.
    /// </summary>
    private const string ItemFields = "id,name,mimeType,size,createdTime,modifiedTime";

    /// <summary>
    /// The setting TORTALIX_GOOGLE_URL (environment) points the sign-in and Drive addresses at one
    /// other host, as that host plus Path; without it DefaultUrl is used.
    /// </summary>
    private static string ServiceUrl(string DefaultUrl, string Path)
    {
      string Url = Environment.GetEnvironmentVariable("TORTALIX_GOOGLE_URL");
      // A trailing '/' on the setting is trimmed so that Path, which begins with '/', is not
      // joined with a doubled slash.
      return string.IsNullOrEmpty(Url) ? DefaultUrl : Url.TrimEnd('/') + Path;
    }

    /// <summary>
    /// Google's sign-in flow with its addresses taken through ServiceUrl.
    /// </summary>
    private class ServiceInitializer : Google.Apis.Auth.OAuth2.Flows.GoogleAuthorizationCodeFlow.Initializer
    {
      /// <summary>
      /// The three base arguments are, in order, the authorization, token and revoke addresses,
      /// each of which can be redirected by the same setting.
      /// </summary>
      public ServiceInitializer() : base(ServiceUrl(GoogleAuthConsts.OidcAuthorizationUrl, "/o/oauth2/v2/auth"), ServiceUrl(GoogleAuthConsts.OidcTokenUrl, "/token"), ServiceUrl(GoogleAuthConsts.RevokeTokenUrl, "/revoke"))
      {
      }
    }

    public GoogleDriveClient(string AppClientId, string AppClientSecret, string ApplicationName)
    {
      _AppClientId = AppClientId;
      _AppClientSecret = AppClientSecret;
      _ApplicationName = ApplicationName;
      // Subscribed once here, so any change the data store reports reaches AccessDataUpdated
      // listeners for the whole life of the client.
      _DataStore.DataUpdated += _DataStore_DataUpdated;
      ClearCache();
    }

    private void _DataStore_DataUpdated(object sender, EventArgs e)
    {
      OnAccessDataUpdated();
    }

    public void Connect()
    {
      String[] scopes = new string[] {
        DriveService.Scope.Drive,
        DriveService.Scope.DriveFile
      };
      // Blocks on the asynchronous sign-in through Result; tokens are read from and saved to
      // _DataStore, keyed by the current operating-system user name, for full Drive access.
      var Creds = GoogleWebAuthorizationBroker.AuthorizeAsync(new ServiceInitializer() { ClientSecrets = new ClientSecrets() { ClientId = _AppClientId, ClientSecret = _AppClientSecret } }, scopes, Environment.UserName, System.Threading.CancellationToken.None, _DataStore).Result;

      // BaseUri points at another host only when TORTALIX_GOOGLE_URL is set, because null is the
      // default passed to ServiceUrl.
      _Service = new DriveService(new BaseClientService.Initializer()
      {
        HttpClientInitializer = Creds,
        ApplicationName = _ApplicationName,
        BaseUri = ServiceUrl(null, "/drive/v3/"),
      });

      About About = null;
      AboutResource.GetRequest AboutRequest = _Service.About.Get();
      // Drive v3 About returns only the fields named here; the display name and email address
      // become UserName and UserEmail.
      AboutRequest.Fields = "user,storageQuota";
      About = AboutRequest.Execute();
      UserName = About.User.DisplayName;
      UserEmail = About.User.EmailAddress;

      // Cleared after sign-in so that no name and id tree built before this connection is reused
      // for the account now signed in.
      ClearCache();

      // Set last, so a failed sign-in or About call leaves Connected false and CheckConnected
      // keeps rejecting calls.
      _Connected = true;
    }

    public string UserName
    {
      get { return _UserName; }
      set { _UserName = value; }
    }

    public string UserEmail
    {
      get { return _UserEmail; }
      set { _UserEmail = value; }
    }

    /// <summary>
    /// Reads and replaces the data store's serialized sign-in data, which a caller can save and
    /// hand back to a later client.
    /// </summary>
    public string AccessData
    {
      get
      {
        return _DataStore.Data;
      }
      set
      {
        _DataStore.Data = value;
      }
    }

    protected virtual void OnAccessDataUpdated()
    {
      if (AccessDataUpdated != null)
        AccessDataUpdated(this, new EventArgs());
    }

    public event EventHandler AccessDataUpdated;



    public bool Connected
    {
      get { return _Connected; }
    }

    private void CheckConnected()
    {
      if (!Connected)
        throw new Exception("Google Drive is not connected");
    }

    public long TotalSpace
    {
      get { return _TotalSpace; }
    }

    public long UsedSpace
    {
      get { return _UsedSpace; }
    }

    public long FreeSpace
    {
      // Clamped at zero: before GetLatestSpaceInfo runs, both values are 0, giving 0, and a usage
      // of 120 against a limit of 100 also gives 0 rather than -20.
      get { return Math.Max(TotalSpace - UsedSpace, 0); }
    }

    public void GetLatestSpaceInfo()
    {
      CheckConnected();
      About About = null;
      AboutResource.GetRequest Request = _Service.About.Get();
      Request.Fields = "storageQuota";
      // The About call goes through Retryer.Call; the limit and usage it reads are byte counts,
      // stored for TotalSpace, UsedSpace and FreeSpace.
      new Retryer().Call(() => { About = Request.Execute(); });
      _TotalSpace = About.StorageQuota.Limit.Value;
      _UsedSpace = About.StorageQuota.Usage.Value;
    }

    /// <summary>
    /// Builds a Drive query from the optional clauses, each followed by " and ", then strips the
    /// final 5 characters. For example "trashed=false and 'X' in parents and " becomes
    /// "trashed=false and 'X' in parents". All pages are followed and gathered into one array.
    /// </summary>
    private Google.Apis.Drive.v3.Data.File[] DirectoryListInternal(string FolderId, string SearchExpression = null, bool IncludeTrashed = false)
    {
      CheckConnected();
      FilesResource.ListRequest Request = _Service.Files.List();
      // nextPageToken has to be requested alongside the file fields; Drive leaves out anything not
      // named, and without it only the first page would be read.
      Request.Fields = "nextPageToken,files(" + ItemFields + ")";
      StringBuilder SB = new StringBuilder();
      if (IncludeTrashed == false)
        SB.Append("trashed=false and ");
      if (FolderId != null)
        SB.Append("'" + FolderId + "' in parents and ");
      if (SearchExpression != null)
        SB.Append(SearchExpression + " and ");
      // With IncludeTrashed true and no folder or search clause, nothing is appended, so Q stays
      // unset and the listing is not narrowed by any query.
      if (SB.Length > 0)
      {
        SB.Length -= 5;
        Request.Q = SB.ToString();
      }

      Retryer R = new Retryer();
      FileList FilesFeed = null;

      R.Call(() => { FilesFeed = Request.Execute(); });

      List<Google.Apis.Drive.v3.Data.File> Files = new List<Google.Apis.Drive.v3.Data.File>();
      // A page whose Files list is null ends the loop; otherwise each page is appended and the
      // same request is sent again with the next token until Drive returns none.
      while (FilesFeed.Files != null)
      {
        foreach (var Item in FilesFeed.Files)
          Files.Add(Item);

        if (FilesFeed.NextPageToken == null)
          break;
        Request.PageToken = FilesFeed.NextPageToken;

        R.Call(() => { FilesFeed = Request.Execute(); });
      }
      return Files.ToArray();
    }

    /// <summary>
    /// Backslashes are doubled before quotes are escaped; in the other order the backslash added
    /// before a quote would itself be doubled. For example, it's becomes it\'s.
    /// </summary>
    private static string EscapeQueryValue(string Value)
    {
      return Value.Replace("\\", "\\\\").Replace("'", "\\'");
    }

    private IEnumerable<DirectoryListItem> DirectoryListById(string FolderId, string SearchExpression = null)
    {
      foreach (var Item in DirectoryListInternal(FolderId, SearchExpression, false))
      {
        var Parsed = GoogleItemToDirectoryListItem(Item);
        // Each item is logged before it is handed to the caller, so items are logged as the
        // enumeration proceeds.
        Logging.WriteLine("DirectoryListItem: " + Parsed.ToString(true), "GoogleDrive");
        yield return Parsed;
      }
    }

    private DirectoryListItem GoogleItemToDirectoryListItem(Google.Apis.Drive.v3.Data.File Item)
    {
      // Drive marks folders only by this MIME type, which decides the Directory flag.
      FileInfoCache Info = new FileInfoCache((Item.MimeType == "application/vnd.google-apps.folder"));
      if (Item.CreatedTimeDateTimeOffset.HasValue)
        Info.CreationTimeUtc = Item.CreatedTimeDateTimeOffset.Value.UtcDateTime;
      if (Item.ModifiedTimeDateTimeOffset.HasValue)
        Info.LastWriteTimeUtc = Item.ModifiedTimeDateTimeOffset.Value.UtcDateTime;
      // Drive sends no size for folders, so Size is set only when a value is present.
      if (Item.Size.HasValue)
        Info.Size = Item.Size.Value;
      return new DirectoryListItem(Item.Name, Info);
    }

    public IEnumerable<DirectoryListItem> DirectoryList(string DirPath)
    {
      // This is an iterator, so the path lookup and the listing run only when the caller starts
      // enumerating; a path that does not resolve yields an empty sequence.
      string DirId = TryFilePathToId(DirPath);
      if (DirId == null)
        yield break;

      foreach (var Item in DirectoryListById(DirId))
      {
        yield return Item;
      }
    }

    public Google.Apis.Drive.v3.Data.File TryGetFileInfoInternal(string FileName)
    {
      string FileId = TryFilePathToId(FileName);
      if (FileId == null)
        return null;

      // The id comes from the cached tree or a live listing, and fresh metadata with ItemFields is
      // then fetched by that id.
      FilesResource.GetRequest Request = _Service.Files.Get(FileId);
      Request.Fields = ItemFields;
      Google.Apis.Drive.v3.Data.File Item = null;
      new Retryer().Call(() => { Item = Request.Execute(); });
      return Item;
    }

    public FileInfoCache TryGetFileInfo(string FileName)
    {
      Google.Apis.Drive.v3.Data.File Item = TryGetFileInfoInternal(FileName);
      if (Item == null)
        return null;

      return GoogleItemToDirectoryListItem(Item).Info;
    }


    public bool ItemExists(string DirPath)
    {
      // Both separators become the host's, and leading and trailing ones are trimmed, so
      // \Docs\Notes\ becomes Docs\Notes on a host that uses '\'.
      DirPath = DirPath.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar);

      string ParentPath = TORTALIX.General.FileTools.GetFilePath(DirPath);
      string DirId = TryFilePathToId(ParentPath);
      if (DirId == null)
        return false;

      string FileName = TORTALIX.General.FileTools.GetFileName(DirPath).ToLower();
      // An empty last segment means the path named the parent itself, which has already resolved,
      // so it counts as existing.
      if (FileName == string.Empty)
        return true;
      // "name contains" only narrows the server listing; the exact case-insensitive comparison
      // below rejects wider matches, such as report-old when looking for report.
      foreach (DirectoryListItem Item in DirectoryListById(DirId, "name contains '" + EscapeQueryValue(FileName) + "'"))
      {
        if (Item.FileName.ToLower() == FileName)
          return true;
      }
      return false;
    }

    public bool DirExists(string DirPath)
    {
      DirPath = DirPath.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar);

      string ParentPath = TORTALIX.General.FileTools.GetFilePath(DirPath);
      string DirId = TryFilePathToId(ParentPath);
      if (DirId == null)
        return false;

      string FileName = TORTALIX.General.FileTools.GetFileName(DirPath).ToLower();
      if (FileName == string.Empty)
        return true;
      // The folder MIME filter is applied on the server, and the Directory check below repeats it
      // on each item returned.
      foreach (DirectoryListItem Item in DirectoryListById(DirId, "mimeType = 'application/vnd.google-apps.folder' and name contains '" + EscapeQueryValue(FileName) + "'"))
      {
        if (Item.Info.Directory && Item.FileName.ToLower() == FileName)
          return true;
      }
      return false;
    }

    public bool FileExists(string FileName)
    {
      FileName = FileName.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar);

      string ParentPath = TORTALIX.General.FileTools.GetFilePath(FileName);
      string DirId = TryFilePathToId(ParentPath);
      if (DirId == null)
        return false;

      string Name = TORTALIX.General.FileTools.GetFileName(FileName).ToLower();
      // Folders are excluded on the server, so a folder with the same name as the file does not
      // make this return true.
      foreach (DirectoryListItem Item in DirectoryListById(DirId, "mimeType != 'application/vnd.google-apps.folder' and name contains '" + EscapeQueryValue(Name) + "'"))
      {
        if (!Item.Info.Directory && Item.FileName.ToLower() == Name)
          return true;
      }
      return false;
    }

    public void CreateDir(string DirPath)
    {
      DirPath = DirPath.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar);

      // An existing folder at the path makes the call succeed without doing anything, while an
      // existing file makes it throw.
      var ExistingItem = TryGetFileInfo(DirPath);
      if (ExistingItem != null)
      {
        if (ExistingItem.Directory)
          return; //already exists
        throw new Exception("Cannot create dir because file exists at: " + DirPath);
      }

      // Only the last segment is created, so every parent folder must already exist.
      string ParentDir = TORTALIX.General.FileTools.GetFilePath(DirPath);
      string ParentDirId = TryFilePathToId(ParentDir);
      if (ParentDirId == null)
        throw new Exception("Cannot create dir because parent does not exist: " + ParentDir);

      string NewName = TORTALIX.General.FileTools.GetFileName(DirPath);

      Google.Apis.Drive.v3.Data.File File = new Google.Apis.Drive.v3.Data.File();
      File.Name = NewName;
      File.MimeType = "application/vnd.google-apps.folder";
      File.Parents = new List<string>() { ParentDirId };

      // The cached tree is not changed here; the new folder is added only when a later lookup
      // lists its parent.
      new Retryer().Call(() => { _Service.Files.Create(File).Execute(); });
    }


    public void MoveItem(string SourceFileName, string DestFileName)
    {
      // Checked on the raw path, since ItemExists normalizes the path itself; an item already at
      // the destination stops the move before anything is sent.
      if (ItemExists(DestFileName))
        throw new Exception("Destination filename already exists: " + DestFileName);

      SourceFileName = SourceFileName.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar);
      DestFileName = DestFileName.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar);

      string SourceParent = TORTALIX.General.FileTools.GetFilePath(SourceFileName);
      string DestFolder = TORTALIX.General.FileTools.GetFilePath(DestFileName);

      string SourceId = TryFilePathToId(SourceFileName);
      if (SourceId == null)
        throw new Exception("Source item does not exist: " + SourceFileName);

      string SourceParentId = TryFilePathToId(SourceParent);
      if (SourceParentId == null)
        throw new Exception("Source parent dir does not exist: " + SourceParent);

      string DestParentId = TryFilePathToId(DestFolder);
      if (DestParentId == null)
        throw new Exception("Destination dir does not exist: " + DestFileName);

      Google.Apis.Drive.v3.Data.File NewFile = new Google.Apis.Drive.v3.Data.File();
      NewFile.Name = TORTALIX.General.FileTools.GetFileName(DestFileName);
      // One update both renames and re-parents. For example, moving A\x.txt to B\y.txt sets the
      // name to y.txt, adds B's id and removes A's id as parents.
      FilesResource.UpdateRequest MoveRequest = _Service.Files.Update(NewFile, SourceId);
      MoveRequest.AddParents = DestParentId;
      MoveRequest.RemoveParents = SourceParentId;

      new Retryer().Call(()=> { MoveRequest.Execute(); });


      // The source id's node is dropped so the old path no longer resolves from the cache; the
      // item is found at its new path by a later live listing.
      DeleteIdFromCache(SourceId);
    }

    public void CopyFile(string SourceFileName, string DestFileName)
    {
      if (ItemExists(DestFileName))
        throw new Exception("Destination filename already exists: " + DestFileName);

      string SourceParent = TORTALIX.General.FileTools.GetFilePath(SourceFileName);
      string DestFolder = TORTALIX.General.FileTools.GetFilePath(DestFileName);

      string SourceId = TryFilePathToId(SourceFileName);
      if (SourceId == null)
        throw new Exception("Source item does not exist: " + SourceFileName);

      string SourceParentId = TryFilePathToId(SourceParent);
      if (SourceParentId == null)
        throw new Exception("Source parent dir does not exist: " + SourceParent);

      string DestParentId = TryFilePathToId(DestFolder);
      if (DestParentId == null)
        throw new Exception("Destination dir does not exist: " + DestFileName);

      // The copy takes the destination's last segment as its name and is placed only in the
      // destination folder; the source is left unchanged.
      Google.Apis.Drive.v3.Data.File NewFile = new Google.Apis.Drive.v3.Data.File();
      NewFile.Name = TORTALIX.General.FileTools.GetFileName(DestFileName);
      NewFile.Parents = new List<string>() { DestParentId };

      new Retryer().Call(() => { _Service.Files.Copy(NewFile, SourceId).Execute(); });
    }



    public void DeleteItem(string FileName)
    {
      var FileId = TryFilePathToId(FileName);
      if (FileId == null)
        return; //already deleted

      // Permanent deletion, which skips the trash, unlike TrashItem.
      new Retryer().Call(() => { _Service.Files.Delete(FileId).Execute(); });

      DeleteIdFromCache(FileId);
    }

    public void TrashItem(string FileName)
    {
      var FileId = TryFilePathToId(FileName);
      if (FileId == null)
        return; //already deleted

      // Only the Trashed flag is sent, so the item's other metadata is unchanged; listings leave
      // out trashed items unless IncludeTrashed is true.
      new Retryer().Call(() => { _Service.Files.Update(new Google.Apis.Drive.v3.Data.File() { Trashed = true }, FileId).Execute(); });

      DeleteIdFromCache(FileId);
    }

    /// <summary>
    /// The transfer state the poll loop and the worker thread share; every access locks the
    /// instance.
    /// </summary>
    public class UploadData
    {
      public string SourceFileName;
      public string DestParentId;
      public string DestName;
      public Google.Apis.Drive.v3.Data.File ExistingFile;
      public long BytesSent = 0;
      /// <summary>
      /// Cancel is the poll loop's request; Cancelled is set by the progress callback once it has
      /// acted on the request by closing FileStream.
      /// </summary>
      public bool Cancel = false;
      public bool Cancelled = false;
      public Exception Error = null;
      public bool Complete = false;
      public Stream FileStream = null;
    }

    /// <summary>
    /// Runs the upload on a worker thread while this thread polls every 100 ms and raises
    /// UploadProgress. It returns false if a handler cancelled, and true once the upload completes.
    /// An existing file at the destination is updated in place only when AllowOverwrite is true.
    /// </summary>
    public bool UploadFile(string SourceFileName, string DestFileName, bool AllowOverwrite = false)
    {
      // Fetched once and passed to the worker, so an allowed overwrite replaces that file's
      // content by its id instead of creating a second file with the same name.
      Google.Apis.Drive.v3.Data.File ExistingFile = TryGetFileInfoInternal(DestFileName);
      if ((ExistingFile != null) && GoogleItemToDirectoryListItem(ExistingFile).Info.Directory)
        throw new Exception("Cannot upload because destination file name is a directory: " + DestFileName);
      if ((ExistingFile != null) && !AllowOverwrite)
        throw new Exception("Cannot upload because destination file already exists: " + DestFileName);

      string DestParent = FileTools.GetFilePath(DestFileName);
      string DestParentId = TryFilePathToId(DestParent);
      if (DestParentId == null)
        throw new Exception("Destination dir does not exist: " + DestFileName);

      // Written by the poll loop inside the lambda and read after Retryer.Call returns to choose
      // the result.
      var Cancel = false;

      // Creating the shared state, starting the worker and the whole poll loop all happen inside
      // one Retryer.Call; an error rethrown from the loop leaves through that call.
      new Retryer().Call(() =>
      {
        _UploadData = new UploadData();
        _UploadData.SourceFileName = SourceFileName;
        _UploadData.DestParentId = DestParentId;
        _UploadData.DestName = TORTALIX.General.FileTools.GetFileName(DestFileName);
        _UploadData.ExistingFile = ExistingFile;

        Thread T = new Thread(UploadFileBackground);
        T.Name = "Google drive upload";
        T.Start();

        long LastSent = 0;
        long LastSentReported = 0;
        while (true)
        {
          // Progress events are raised on this calling thread between polls, never on the worker
          // thread.
          Thread.Sleep(100);
          lock (_UploadData)
          {
            // Complete and Cancelled are checked before Error, so the failure caused by closing
            // the stream after a cancel ends the loop instead of being thrown.
            if (_UploadData.Complete)
              break;
            if (_UploadData.Cancelled)
              break;
            if (_UploadData.Error != null)
              throw _UploadData.Error;
            LastSent = _UploadData.BytesSent;
            // The cancel request reaches the worker only through this shared flag, which the
            // worker acts on at its next progress callback.
            if (Cancel)
              _UploadData.Cancel = true;
          }

          // An event is raised only when the byte count has changed since the last one; polls that
          // find 0 bytes or the same count stay silent.
          if (LastSent != LastSentReported)
          {
            GoogleDriveTransferProgressEventArgs Arg = new GoogleDriveTransferProgressEventArgs(LastSent);
            OnUploadProgress(Arg);
            if (Arg.Cancel)
              Cancel = true;
            LastSentReported = LastSent;
          }
        }
      });

      if (Cancel)
        return false;
      return true;
    }

    protected virtual void OnUploadProgress(GoogleDriveTransferProgressEventArgs e)
    {
      if (UploadProgress != null)
        UploadProgress(this, e);
    }

    public delegate void UploadProgressEventHandler(object Sender, GoogleDriveTransferProgressEventArgs e);
    public event UploadProgressEventHandler UploadProgress;

    private void UploadFileBackground()
    {
      try
      {
        //Inside background thread
        string SourceFile;
        string ParentId;
        string Title;
        Google.Apis.Drive.v3.Data.File ExistingFile;
        // The inputs are copied under the lock and the upload then runs without holding it, so the
        // poll loop is never blocked for the length of the transfer.
        lock (_UploadData)
        {
          SourceFile = _UploadData.SourceFileName;
          ParentId = _UploadData.DestParentId;
          Title = _UploadData.DestName;
          ExistingFile = _UploadData.ExistingFile;
        }

        using (Stream FileStream = TORTALIX.General.FileTools.NewFileStream(SourceFile, FileMode.Open, FileAccess.Read, FileShare.Read, false, 0))
        {
          lock (_UploadData)
          {
            // Published so the progress callback can close the stream when a cancel is requested.
            _UploadData.FileStream = FileStream;
          }

          if (ExistingFile != null)
          {
            // Empty metadata leaves the name and parents as they are; only the content is
            // replaced, sent with the existing file's MIME type.
            FilesResource.UpdateMediaUpload Req = _Service.Files.Update(new Google.Apis.Drive.v3.Data.File(), ExistingFile.Id, FileStream, ExistingFile.MimeType);
            Req.ProgressChanged += UploadRequest_ProgressChanged;
            Req.Upload();
          }
          else
          {
            Google.Apis.Drive.v3.Data.File NewFile = new Google.Apis.Drive.v3.Data.File();
            NewFile.Name = Title;
            // New files get a MIME type from the local registry, based on the source file's
            // extension.
            NewFile.MimeType = GetMimeType(SourceFile);
            NewFile.Parents = new List<string>() { ParentId };
            FilesResource.CreateMediaUpload Req = _Service.Files.Create(NewFile, FileStream, NewFile.MimeType);
            Req.ProgressChanged += UploadRequest_ProgressChanged;
            Req.Upload();
            Google.Apis.Drive.v3.Data.File responseBody = Req.ResponseBody;
          }
        }

        lock (_UploadData)
        {
          // The library's Upload reports a failure through the progress callback instead of
          // throwing, so Complete is set only if no Error was recorded; otherwise the poll loop
          // throws that Error.
          if (_UploadData.Error == null)
            _UploadData.Complete = true;
        }
      }
      catch (Exception ex)
      {
        lock (_UploadData)
        {
          // Any exception, including a failure to open the source file, is stored for the poll
          // loop to rethrow on the calling thread.
          _UploadData.Error = ex;
        }
      }
    }

    private void UploadRequest_ProgressChanged(Google.Apis.Upload.IUploadProgress obj)
    {
      lock (_UploadData)
      {
        _UploadData.BytesSent = obj.BytesSent;
        // Error follows the latest progress report's exception, and a Failed status that carries
        // no exception becomes a generic one.
        _UploadData.Error = obj.Exception;
        if (obj.Status == Google.Apis.Upload.UploadStatus.Failed)
        {
          if (_UploadData.Error == null)
            _UploadData.Error = new Exception("Upload failed");
        }
        // Closing the stream stops the upload reading further data; Cancelled lets the poll loop
        // stop before it looks at Error.
        if (_UploadData.Cancel)
        {
          _UploadData.Cancelled = true;
          _UploadData.FileStream.Close();
        }
      }
    }

    static string GetMimeType(string FileName)
    {
      string ContentType = "application/unknown";
      // Looks under the extension's key in the Windows classes registry for a "Content Type" value
      // and uses "application/unknown" when the key or the value is missing.
      RegistryKey RegistryKey = Registry.ClassesRoot.OpenSubKey(TORTALIX.General.FileTools.GetFileExt(FileName));
      if (RegistryKey != null && RegistryKey.GetValue("Content Type") != null)
        ContentType = RegistryKey.GetValue("Content Type").ToString();
      return ContentType;
    }

    public class DownloadData
    {
      public string SourceFileId;
      public string DestFileName;
      public long BytesReceived = 0;
      public bool Cancel = false;
      public bool Cancelled = false;
      public Exception Error = null;
      public bool Complete = false;
      public Stream FileStream = null;
    }

    /// <summary>
    /// Works like UploadFile with the direction reversed: returns false if a progress handler
    /// cancelled and true when the download completes, and rethrows any error from the worker.
    /// </summary>
    public bool DownloadFile(string SourceFileName, string DestFileName)
    {
      string SourceId = TryFilePathToId(SourceFileName);
      if (SourceId == null)
        throw new Exception("Source file does not exist: " + SourceFileName);

      var Cancel = false;

      // Each pass through Retryer.Call builds new shared state and a new worker thread before it
      // polls.
      new Retryer().Call(() =>
      {
        _DownloadData = new DownloadData();
        _DownloadData.SourceFileId = SourceId;
        _DownloadData.DestFileName = DestFileName;

        Thread T = new Thread(DownloadFileBackground);
        T.Name = "Google drive Download";
        T.Start();

        long LastReceived = 0;
        long LastReceivedReported = 0;
        while (true)
        {
          Thread.Sleep(100);
          lock (_DownloadData)
          {
            if (_DownloadData.Complete)
              break;
            if (_DownloadData.Cancelled)
              break;
            if (_DownloadData.Error != null)
              throw _DownloadData.Error;
            LastReceived = _DownloadData.BytesReceived;
            if (Cancel)
              _DownloadData.Cancel = true;
          }

          if (LastReceived != LastReceivedReported)
          {
            GoogleDriveTransferProgressEventArgs Arg = new GoogleDriveTransferProgressEventArgs(LastReceived);
            OnDownloadProgress(Arg);
            if (Arg.Cancel)
              Cancel = true;
            LastReceivedReported = LastReceived;
          }
        }
      });

      if (Cancel)
        return false;
      return true;
    }

    protected virtual void OnDownloadProgress(GoogleDriveTransferProgressEventArgs e)
    {
      if (DownloadProgress != null)
        DownloadProgress(this, e);
    }

    public delegate void DownloadProgressEventHandler(object Sender, GoogleDriveTransferProgressEventArgs e);
    public event DownloadProgressEventHandler DownloadProgress;

    private void DownloadFileBackground()
    {
      try
      {
        //Inside background thread
        string SourceFileId;
        string DestFileName;
        lock (_DownloadData)
        {
          SourceFileId = _DownloadData.SourceFileId;
          DestFileName = _DownloadData.DestFileName;
        }

        // FileMode.Create creates the destination or overwrites an existing local file with the
        // same name.
        using (Stream FileStream = TORTALIX.General.FileTools.NewFileStream(DestFileName, FileMode.Create, FileAccess.Write, FileShare.Read, false, 0))
        {
          lock (_DownloadData)
          {
            _DownloadData.FileStream = FileStream;
          }

          //https://developers.google.com/drive/v3/web/manage-downloads
          FilesResource.GetRequest Request = _Service.Files.Get(SourceFileId);
          Request.MediaDownloader.ProgressChanged += DownloadRequest_ProgressChanged;
          // Download writes into the stream and reports the outcome through ProgressChanged, so
          // completion is decided afterwards from the recorded Error.
          Request.Download(FileStream);
        }

        lock (_DownloadData)
        {
          if (_DownloadData.Error == null)
            _DownloadData.Complete = true;
        }
      }
      catch (Exception ex)
      {
        lock (_DownloadData)
        {
          _DownloadData.Error = ex;
        }
      }
    }

    private void DownloadRequest_ProgressChanged(Google.Apis.Download.IDownloadProgress obj)
    {
      lock (_DownloadData)
      {
        // This has the same rules as the upload callback: the byte count and error come from the
        // latest report, and a pending cancel closes the stream and sets Cancelled.
        _DownloadData.BytesReceived = obj.BytesDownloaded;
        _DownloadData.Error = obj.Exception;
        if (obj.Status == Google.Apis.Download.DownloadStatus.Failed)
        {
          if (_DownloadData.Error == null)
            _DownloadData.Error = new Exception("Download failed");
        }
        if (_DownloadData.Cancel)
        {
          _DownloadData.Cancelled = true;
          _DownloadData.FileStream.Close();
        }
      }
    }

    private void ClearCache()
    {
      _GoogleDriveTree = null;
    }

    /// <summary>
    /// Resolves a path to an id, using the cached tree for as much of the path as it can and
    /// listing folders live for the rest; CameFromLiveDirList reports whether any listing was
    /// needed.
    /// </summary>
    private string TryFilePathToId(string FilePath, out bool CameFromLiveDirList)
    {

      CameFromLiveDirList = false;
      // Only a path that is exactly the host separator counts as root here, checked before
      // normalization.
      if (FilePath == Path.DirectorySeparatorChar.ToString())
      {
        //root found
        return "root";
      }

      CameFromLiveDirList = false;
      if (_GoogleDriveTree == null)
      {
        // The tree's root node uses Drive's "root" alias as its id, so listing it returns the top
        // level of My Drive.
        _GoogleDriveTree = new GoogleDriveTree(new GoogleDriveTreeNodeInfo("root", "root"));
      }

      FilePath = FilePath.Replace('\\', Path.DirectorySeparatorChar).Trim(Path.DirectorySeparatorChar);

      bool PartialSearch;
      // PartialSearch false means the whole path was found in the tree; true means Item1 is the
      // deepest node of the path that was cached.
      var Item1 = (GoogleDriveTree)_GoogleDriveTree.FindNodeFromPath(FilePath, true, false, true, Path.DirectorySeparatorChar.ToString(), out PartialSearch);
      GoogleDriveTree Node;
      if (Item1 != null)
      {
        if (PartialSearch == false)
        {
          //Full search fulfilled
          return Item1.Value.Id;
        }
        // The matched prefix and its separator are cut off. For example, with Docs\Work\a.txt and
        // a cached Docs\Work (9 characters), Substring(10) leaves a.txt.
        int NumMatchedCharacters = Item1.Path(false).Length;
        FilePath = FilePath.Substring(NumMatchedCharacters + 1, FilePath.Length - NumMatchedCharacters - 1);
        Node = Item1;
      }
      else
      {
        Node = _GoogleDriveTree;
      }

      // Set as soon as any folder has to be listed live.
      CameFromLiveDirList = true;
      string DirId = Node.Value.Id;
      foreach (string SubDir in FilePath.Split(Path.DirectorySeparatorChar))
      {
        string SubDirId = null;
        GoogleDriveTree ChildNode = null;
        // Every child of each listed folder is added to the tree, so siblings are cached too;
        // names match without regard to case, and if several do, the last one listed is used.
        foreach (Google.Apis.Drive.v3.Data.File Item in DirectoryListInternal(DirId, null, false))
        {
          string ItemTitle = Item.Name;
          string ItemId = Item.Id;
          var Child = (GoogleDriveTree)Node.AddChild(new GoogleDriveTreeNodeInfo(ItemTitle, ItemId));
          if (SubDir.ToLower() == ItemTitle.ToLower())
          {
            SubDirId = ItemId;
            ChildNode = Child;
          }
        }
        // A missing segment returns null; the children added to the tree before that point stay in
        // the cache.
        if (SubDirId == null)
          return null;
        DirId = SubDirId;
        Node = ChildNode;
      }
      return DirId;
    }
    private string TryFilePathToId(string FilePath)
    {
      bool CameFromLiveDirList;
      return TryFilePathToId(FilePath, out CameFromLiveDirList);
    }

    /// <summary>
    /// Throwing form of TryFilePathToId for callers that need the item to exist.
    /// </summary>
    private string FilePathToId(string FilePath)
    {
      var FileId = TryFilePathToId(FilePath);
      if (FileId == null)
        throw new Exception("Invalid GoogleDrive file path: " + FilePath);
      return FileId;
    }

    /// <summary>
    /// Removes only the first node whose id matches, then stops.
    /// </summary>
    private void DeleteIdFromCache(string Id)
    {
      foreach (var Child in _GoogleDriveTree.AllChildren())
      {
        if (Child.Value.Id == Id)
        {
          Child.Delete(false);
          break;
        }
      }
    }
  }
}
