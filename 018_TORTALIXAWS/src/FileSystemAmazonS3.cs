/*
 * Exposes one S3 bucket through the GenericFileSystem abstraction, turning each file operation
 * into a call on the S3 helper with the current client and bucket. Opening a connection builds an
 * AmazonS3Client from the connection credentials, the cached region and the SSL flag, checks that
 * the bucket exists and then looks up its region; closing only drops the client. Work files,
 * read-only streams, archive extraction and transfers to local disk all go through local temporary
 * files, which Download and Upload fill or send while reporting progress through the base progress
 * event. Bucket, _Client and _Region are shared state: changing Bucket clears the cached location
 * and region, and it looks the region up again only when a client exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TORTALIX.General;
using Amazon.S3;
using Amazon.S3.Model;



namespace TORTALIX.AWS 
{
  /// <summary>
  ///ACCESS TO AMAZON S3 CLOUD STORAGE VIA ABSTRACT INTERFACE
  /// </summary>
  /// <remarks>
  /// 
  /// TO USE AMAZON S3
  /// ================
  /// 
  /// SETUP
  /// -----
  /// 1. Obtain an S3 account from Amazon.
  /// 2. Obtain an Access Key Id (ConnectionUserName) and Secret Access Key (ConnectionPassword) from Amazon
  /// 3. Create a bucket. The Bucket parameter identifies the Bucket to use. It must be created beforehand. 
  ///    (WARNING - Filenames with back slashes are supported by this class, but front slashes are fine too - because Amazon does not 
  ///     really have a directory system, the class just treats a "/" in the filename as an ordinary character and does not
  ///     perform any translations. You will have problems if you try to access these directly, as the ListObjects functions will not
  ///     recognise directories".</remarks>
  
  public class FileSystemAmazonS3 : GenericFileSystem
  {
    #region Constructor

    public FileSystemAmazonS3() 
    { 
    }

    #endregion

    #region Query properties

    public override string FileSystemTypeName 
    {
      get { return "Amazon S3"; }
    }

    public override string Description
    {
      get { return "Amazon S3 cloud storage"; }
    }

    /// <summary>
    /// Location is the fixed tag "S3," followed by the bucket name; with no bucket set it is just
    /// "S3,".
    /// </summary>
    public override string Location
    {
      get { return "S3," + Bucket; }
    }

    #endregion

    #region Properties

    /// <summary>When UseSSL is true, the client will upload and download files via a secure connection. This will be slower, but is more secure.
    /// Setting UseSSL to true will use secure HTTPS connection. Setting UseSSL to false uses insecure HTTP connection. Recommended settings are:
    /// 
    /// FileTools.DefaultFileSystem.UseSSL = true;</summary>
    public bool UseSSL 
    {
      get { return _UseSSL; }
      set { _UseSSL = value; }
    }
    /// <summary>
    /// Defaults to true, so clients use HTTPS unless this is turned off before connecting;
    /// MakeClient reads it only when DoOpenConnection runs, so a later change leaves the existing
    /// client as it is.
    /// </summary>
    private bool _UseSSL = true;

    public string Bucket 
    { 
      get { return _Bucket; }
      set 
      {
        // Setting the same name does nothing, so the cached location and region are kept; any real
        // change clears both caches before the region is queried again.
        if (_Bucket == value) return;
        _Bucket = value;
        _BucketLocation = null;
        _Region = null; 
        // GetBucketRegion returns early when there is no client, so a bucket set before connecting
        // gets its region only when DoOpenConnection calls it again.
        GetBucketRegion();
      }
    }
    private string _Bucket = String.Empty;

    /// <summary>
    /// Null until a region lookup succeeds; MakeClient passes it to S3.MakeClientForRegion, so a
    /// first connection passes null.
    /// </summary>
    private S3Region _Region;

    /// <summary>
    /// Holds the connection state: GetConnected tests it for null, and both DoCloseConnection and a
    /// failed open set it back to null.
    /// </summary>
    private AmazonS3Client _Client;
  
    /// <summary>
    /// Queries the bucket's region with the current client and caches it in _Region; without a
    /// client or a bucket name it does nothing, so it only has an effect once connected.
    /// </summary>
    private void GetBucketRegion()
    {
      if (_Client == null) return;
      if (String.IsNullOrEmpty(Bucket)) return;

      var R = S3.BucketRegion(_Client, Bucket);

      if (_Region == R) return;

      _Region = R;
    }

    /// <summary>
    /// Returns the location of the selected bucket.
    /// </summary>
    public string BucketLocation
    {
      get 
      {
        // An empty bucket name gives null without calling the service; otherwise the location is
        // fetched once and cached until Bucket changes.
        if (Bucket == String.Empty) return null;

        if (_BucketLocation == null)
          _BucketLocation = S3.BucketLocation(_Client, Bucket);

        return _BucketLocation;
      }
    }
    private string _BucketLocation;

    #endregion
   

    #region Connect/Disconnect interface

    /// <summary>
    /// Only UseSSL is saved, written by bool.ToString as "True" or "False", which bool.Parse in
    /// SetCustomConnectionDetails reads back.
    /// </summary>
    public override Dictionary<string, string> GetCustomConnectionDetails()
    {
      return new Dictionary<string, string>()
      {
        {"UseSSL", UseSSL.ToString() }
      };
    }

    public override void SetCustomConnectionDetails(Dictionary<string, string> List)
    {
      foreach (var kv in List)
      {
        // Keys are matched case-insensitively through ToLower, unknown keys are ignored, and a
        // value bool.Parse cannot read throws a FormatException.
        if (kv.Key.ToLower() == "usessl")
          UseSSL = bool.Parse(kv.Value);
      }
    }

    /// <summary>
    /// Derived classes override this to point the client at other S3-compatible endpoints instead
    /// of an Amazon region.
    /// </summary>
    protected virtual AmazonS3Client MakeClient()
    {
      return S3.MakeClientForRegion(ConnectionUserName, ConnectionPassword, _Region, UseSSL);
    }

    protected override void DoOpenConnection()
    {
      // A missing top-level root becomes a single backslash, and that also becomes RootDirectory
      // at the end if none was given.
      if (TopLevelRootDirectory == null)
        TopLevelRootDirectory = "\\";

      // Must run before the client is made, because it may take Bucket from a prefixed root
      // directory; with no client yet, that change does not look up the region.
      CheckRootForLocation();

      // The client uses whatever _Region is cached at this point, which may be null or left over
      // from an earlier connection.
      _Client = MakeClient();

      try
      {
        // The names are copied into a list so they can be counted and indexed.
        var Buckets = new List<string>(S3.ListBuckets(_Client));

        if (!String.IsNullOrEmpty(Bucket))
        {
          if (!S3.BucketExists(_Client, Bucket))
            throw new Exception("Cannot connect to storage, bucket does not exist: " + Bucket);
        }
        else
        {
          // With no bucket configured, the connection is accepted as long as the account has at
          // least one bucket and the first listed one exists; Bucket itself stays empty.
          if ((Buckets.Count == 0) || !S3.BucketExists(_Client, Buckets[0]))
            throw new Exception("Cannot connect to storage because there are no buckets");
        }

        // The region is looked up only after the bucket checks pass, when _Client is set.
        GetBucketRegion();
      }
      catch
      {
        // Any failure clears the client so GetConnected reports false, then the original exception
        // is rethrown.
        _Client = null;
        throw;
      }

      // If a root directory has not been set, then set it to top level directory
      if (RootDirectory == null)
        RootDirectory = TopLevelRootDirectory;
    }

    /// <summary>
    /// Uses the current client, so it works only after connecting.
    /// </summary>
    public IEnumerable<string> ListBuckets()
    {
      return S3.ListBuckets(_Client);
    }

    /// <summary>
    /// Called just before a connection occurs. If the root directory starts with this storage's prefix,
    /// the bucket and the root directory are taken from it. Derived classes override this for their own prefix.
    /// </summary>
    public virtual void CheckRootForLocation()
    {
      // For a root with the "AS3:" prefix, colon-separated fields 1 and 2 become Bucket and the
      // new RootDirectory; setting Bucket also resets the cached region. Roots without the prefix
      // are left as they are.
      if (!HaveRootDirectory) return;

      if (RootDirectory.StartsWith("AS3:"))
      {
        Bucket = StrTools.ExtractStr(RootDirectory, ":", 1);
        RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
      }
    }

    protected override bool GetConnected()
    {
      return _Client != null;
    }

    protected override void DoCloseConnection()
    {
      _Client = null;
    }

    #endregion

    #region Directory Get/Set and Root directory handling

    /// <summary>
    /// S3 has no current directory, so setting one is ignored and reading it gives null; every S3
    /// call receives the full path.
    /// </summary>
    protected override void DoSetCurrentDirectory(string DirectoryPath)
    {
      // Do nothing
    }

    protected override string DoGetCurrentDirectory()
    {
      return null;
    }

    #endregion

    #region Directory & file listing

    /// <summary>
    /// Yields only the entries whose file name matches FilePatterns; because this is an iterator,
    /// S3.DirectoryList runs only when enumeration starts.
    /// </summary>
    protected override IEnumerable<DirectoryListItem> DoDirectoryGetList(string DirectoryPath, string FilePatterns)
    {
      foreach (var Item in S3.DirectoryList(_Client, Bucket, DirectoryPath, true, true))
      {
        if (FileTools.FilePatternsMatch(FilePatterns, Item.FileName))
          yield return Item;
      }
    }

    protected override FileInfoCache DoTryGetFileInfo(string FileName)
    {
      // Lists the file's own directory with the file's name as the pattern and returns the first
      // match's Info, or null when nothing matches.
      foreach (var Item in DirectoryGetList(FileTools.GetFilePath(FileName), FileTools.GetFileName(FileName)))
        return Item.Info;
      return null;
    }

    #endregion

    #region FileExist function

    protected override bool DoFileExists(string FileName)
    {
      return S3.FileExists(_Client, Bucket, FileName);
    }

    protected override bool DoDirectoryExists(string FileName)
    {
      return S3.DirExists(_Client, Bucket, FileName);
    }

    #endregion

    #region Other filing system operations

    public override bool CopyFileSupported()
    {
      return true;
    }

    protected override void DoCopyFile(string SourceFileName, string DestFileName, bool AllowOverwrite, bool CreateDirectoriesAsNeeded)
    {
      // Without AllowOverwrite, an existing destination throws before any copy; source and
      // destination are both in the current bucket.
      if (!AllowOverwrite && DoFileExists(DestFileName))
        throw new Exception("Destination file \"" + DestFileName + "\" already exists");

      S3.CopyFile(_Client, Bucket, SourceFileName, Bucket, DestFileName);
    }

    public override bool CopyDirectorySupported()
    {
      return true;
    }

    protected override void DoCopyDirectory(string SourceDirectoryName, string DestDirectoryName, bool CreateDirectoriesAsNeeded)
    {
      S3.CopyDir(_Client, Bucket, SourceDirectoryName, Bucket, DestDirectoryName);
    }

    public override bool MoveFileSupported()
    {
      return true;
    }

    protected override void DoMoveFile(string FromFileName, string ToFileName, bool CreateDirectoriesAsNeeded)
    {
      S3.MoveFile(_Client, Bucket, FromFileName, Bucket, ToFileName);
    }

    public override bool MoveDirectorySupported()
    {
      return true;
    }

    protected override void DoMoveDirectory(string FromDirectoryName, string ToDirectoryName, bool CreateDirectoriesAsNeeded)
    {
      S3.MoveDir(_Client, Bucket, FromDirectoryName, Bucket, ToDirectoryName);
    }

    protected override bool DoTransferFileToAnotherFileSystemSupported(GenericFileSystem DestFileSystem)
    {

      // Direct transfers are offered only to and from FileSystemWindows; any other file system
      // gets false.
      if (DestFileSystem is FileSystemWindows)
        return true;
      return false;
    }


    protected override bool DoTransferFileFromAnotherFileSystemSupported(GenericFileSystem SourceFileSystem)
    {
      if (SourceFileSystem is FileSystemWindows)
        return true;
      
      return false;
    }

    protected override void DoTransferFileToAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem DestFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
    {
      // A destination that is not local goes to ThrowFileSystemNotSupported before any disk work.
      if (!(DestFileSystem is FileSystemWindows))
        ThrowFileSystemNotSupported("Transfer", DestFileSystem);

      if (CreateDirectoriesAsNeeded)
      {
        // Directories are created with FileTools on the local disk, not in the bucket.
        var FilePath = FileTools.GetFilePath(DestFileName);
        if (!FileTools.DirectoryExists(FilePath))
          FileTools.CreateDirectory(FilePath);
      }

      if (!AllowOverwrite && FileTools.FileExists(DestFileName))
        throw new Exception("Destination file \"" + DestFileName + "\" already exists");

      if (DestFileSystem is FileSystemWindows)
      {
        // The download goes to a temp file first, so an existing destination is deleted and
        // replaced only after the download succeeds; the finally block removes the temp file
        // whether or not the move happened.
        string TempFile = FileTools.MakeTempFileName();
        try
        {
          Download(SourceFileName, TempFile);
          FileTools.DeleteFile(DestFileName, true);
          FileTools.MoveFile(TempFile, DestFileName);
        }
        finally
        {
          FileTools.DeleteFile(TempFile);
        }
      }

      // The timestamp is set through the destination file system, because this class reports
      // SetLastWriteTimeUtc as unsupported.
      if (TimeStampUtc != null)
        DestFileSystem.SetLastWriteTimeUtc(DestFileName, TimeStampUtc.Value);
    }

    protected override void DoTransferFileFromAnotherFileSystem(string SourceFileName, string DestFileName, GenericFileSystem SourceFileSystem, bool AllowOverwrite, bool CreateDirectoriesAsNeeded, DateTime? TimeStampUtc)
    {
      if (!(SourceFileSystem is FileSystemWindows))
        ThrowFileSystemNotSupported("Transfer", SourceFileSystem);

      // Existence is checked in this bucket; the upload then writes the local file to the key
      // DestFileName.
      if (!AllowOverwrite && FileExists(DestFileName))
        throw new Exception("Destination file \"" + DestFileName + "\" already exists");

      if (SourceFileSystem is FileSystemWindows)
      {
        Upload(SourceFileName, DestFileName);
      }
    }

    public override void DoCreateDirectory(string DirPath)
    {
      S3.CreateDir(_Client, Bucket, DirPath);
    }

    protected override void DoDeleteFile(string FileName, bool DeleteReadOnlyFile)
    {
      S3.DeleteFile(_Client, Bucket, FileName);  
    }

    protected override void DoDeleteDirectory(string DirectoryPath, bool DeleteContents)
    {
      S3.DeleteDir(_Client, Bucket, DirectoryPath);
    }

    #endregion

    #region Work files

    public override bool WorkFilesSupported()
    {
      return true;
    }

    /// <summary>
    /// Work files always use a local temp copy: DoOpenWorkFile downloads into it and DoSaveWorkFile
    /// uploads it back to the original key.
    /// </summary>
    protected override bool OpenWorkFileRequiresTempFile()
    {
      return true;
    }

    protected override void DoOpenWorkFile(string FileName, string WorkFileName)
    {
      // Download requested file
      Download(FileName, WorkFileName);
    }

    protected override void DoSaveWorkFile(string FileName, string WorkFileName)
    {
      // Upload edited file
      Upload(WorkFileName, FileName);
    }

    #endregion

    #region Archive handling

    public override bool ArchivingSupported()
    {
      return true;
    }

    protected override string GetArchiveStorageFileName(string FileName)
    {
      // Joins a fixed tag, the bucket and the file name; for example bucket "b" and "\x.txt" give
      // "AS3_b\x.txt", so the same path in two buckets is archived separately.
      return "AS3_" + Bucket + FileName;
    }

    protected override void DoExtractArchive(RevisionArchive Archive, string ExtractToFileName, int RevisionNo)
    {
      // The revision is extracted to a temp file and uploaded to the target key through
      // DoSaveWorkFile; the temp file is deleted even if extraction or upload fails.
      string TempFile = FileTools.MakeTempFile();
      try
      {
        Archive.ExtractFile(TempFile, RevisionNo);
        DoSaveWorkFile(ExtractToFileName, TempFile);
      }
      finally
      {
        FileTools.DeleteFile(TempFile, true);
      }
    }

    #endregion

    #region OpenFileStreamReadOnly

    public override bool OpenFileStreamReadOnlySupported()
    {
      return true;
    }

    protected override Stream DoOpenFileStreamReadOnly(string FileName)
    {
      // The whole object is downloaded into a temp file, and the returned stream deletes that file
      // when closed; if the download fails, the file is deleted here, since no stream will own it.
      string TempFile = FileTools.MakeTempFile();
      try
      {
        Download(FileName, TempFile);
      }
      catch
      {
        FileTools.DeleteFile(TempFile, true);
        throw;
      }
      return new FileSystemAmazonS3Stream(TempFile);
    }

    #endregion

    #region SetLastWriteTimeUtc

    /// <summary>
    /// Setting last-write times is reported as unsupported, and SetFileTimesIsUnreliable below is
    /// always true.
    /// </summary>
    public override bool SetLastWriteTimeUtcSupported()
    {
      return false;
    }

    #endregion

    #region SetFileTimesIsUnreliable

    public override bool SetFileTimesIsUnreliable
    {
      get { return true; }
    }

    #endregion

    #region Directory free and total space

    public override bool DirectoryFreeSpaceSupported()
    {
      return false;
    }

    public override bool DirectoryTotalSpaceSupported()
    {
      return false;
    }

    #endregion

    #region Download and Upload functions

    public void Download(string SourceFileName, string DestFileName)
    {
      // Reads the object whose key is SourceFileName from the current bucket into the local file
      // DestFileName, passing each byte count to BytesTransferred.
      S3.DownloadFile(_Client, Bucket, SourceFileName, DestFileName, BytesTransferred);
    }

    public void Upload(string SourceFileName, string DestFileName)
    {
      // The helper takes the destination key before the local source path, the reverse of this
      // method's parameters.
      S3.UploadFile(_Client, Bucket, DestFileName, SourceFileName, BytesTransferred);
    }

    private void BytesTransferred(long TransferredBytes)
    {
      // Forwards each transferred-byte count from the S3 helper to the base class progress event.
      CallProgressEvent(TransferredBytes);
    }

    #endregion

    #region Clone

    public override object Clone()
    {
      FileSystemAmazonS3 Result = (FileSystemAmazonS3)base.Clone();

      // Apart from what base.Clone copies, only UseSSL is set on the clone here.
      Result.UseSSL = UseSSL;

      return Result;
    }

    #endregion
  }
}
