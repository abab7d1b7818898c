/*
 * Holds the settings and runtime links for one synchronization pair: a left and a right
 * SyncLocation, their sync logic, transforms, archive and infection-detection options, a per-file
 * check tree and a list of special-attention paths. Most setters skip unchanged values and call
 * NotifyChanged, which flags the pair and passes the change up to the owning SyncPairs. Snapshot
 * reads and writes go to the project's FileSystemSnapshot under per-side ids derived from the
 * pair's Id. GenericSerialize and GenericDeSerialize write and read a "SyncPair" section of
 * name/value items and nested child sections. SyncPairVolatile serializes each location's volatile
 * info under the pair Id and reattaches it to the pair with that Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TORTALIX.General;
using TORTALIX.ArchiveCommon;
using TORTALIX.Company;

namespace LorneTor
{
  public class SyncPair : ISupportsObjectGenericSerializer
  {
    /// <summary>
    /// Field initializers run before this body, so _Id already holds a new random Guid, and the
    /// VolatileInfo setter copies it. Parent is still null here, so the volatile object's Pairs
    /// starts out null.
    /// </summary>
    public SyncPair()
    {
      VolatileInfo = new SyncPairVolatile();
      _SyncTransforms = new SyncTransforms(this);
      _InfectionDetectionControlFiles = new InfectionDetectionControlFiles(this);
    }

    /// <summary>
    /// The owner assigns this link at run time, and it is left out of XML serialization.
    /// </summary>
    [XmlIgnore]
    public SyncPairs Parent
    {
      get { return _Parent; }
      set { _Parent = value; }
    } private SyncPairs _Parent;

    /// <summary>
    /// Reads through Parent, so this throws NullReferenceException for a pair that has no parent
    /// yet.
    /// </summary>
    public SyncProject Project
    {
      get { return Parent.Project; }
    }

    /// <summary>
    /// A pair without a parent only sets its own flag. Otherwise the change also propagates upward,
    /// so a save can be triggered from the top-level Changed state.
    /// </summary>
    public void NotifyChanged()
    {
      Changed = true;
      if (Parent == null)
        return;
      Parent.NotifyChanged();
    }

    [XmlIgnore]
    public bool Changed
    {
      get { return _Changed; }
      set { _Changed = value; }
    } private bool _Changed;

    public Guid Id
    {
      get { return _Id; }
      set { _Id = value; }
    } private Guid _Id = Guid.NewGuid();

    /// <summary>
    /// Under a free license, only the pair at index 0 of its parent reports enabled. Any later pair
    /// reads false whatever is stored, while a pair not in the list (index -1) reads its stored
    /// value. The setter compares against the stored field, not the license-adjusted result.
    /// </summary>
    public bool Enabled
    {
      get
      {
        if (TORTALIXLicense.FreeLicense && Parent.IndexOf(this) > 0)
          return false;
        return _Enabled;
      }
      set
      {
        if (_Enabled == value)
          return;
        _Enabled = value;
        NotifyChanged();
      }
    } private bool _Enabled = true;

    public InstantSyncSideType InstantSyncSide
    {
      get { return _InstantSyncSide; }
      set
      {
        if (_InstantSyncSide == value)
          return;
        _InstantSyncSide = value;
        NotifyChanged();
      }
    } private InstantSyncSideType _InstantSyncSide;

    /// <summary>
    /// All three conditions must hold. Enabled is checked first, so a disabled pair never reaches
    /// the location status or license checks.
    /// </summary>
    public bool CanSync
    {
      get
      {
        if (!Enabled)
          return false;
        if (!Available)
          return false;
        if (!Licensed)
          return false;
        return true;
      }
    }

    public string Description
    {
      get { return _Description; }
      set
      {
        if (_Description == value)
          return;
        _Description = value;
        NotifyChanged();
      }
    } private string _Description;

    /// <summary>
    /// Lazily created on first read, so the getter never returns null. Assigning the same instance
    /// does nothing. Any other value must be non-null, because its back-reference is pointed at
    /// this pair before the change is signalled.
    /// </summary>
    public SyncLocation LeftSyncLocation
    {
      get
      {
        if (_LeftSyncLocation == null)
          _LeftSyncLocation = new SyncLocation(this);
        return _LeftSyncLocation;
      }
      set
      {
        if (_LeftSyncLocation == value)
          return;
        _LeftSyncLocation = value;
        _LeftSyncLocation.SyncPair = this;
        NotifyChanged();
      }
    }
    private SyncLocation _LeftSyncLocation;

    /// <summary>
    /// Same lazy creation and back-reference rules as LeftSyncLocation.
    /// </summary>
    public SyncLocation RightSyncLocation
    {
      get
      {
        if (_RightSyncLocation == null)
          _RightSyncLocation = new SyncLocation(this);
        return _RightSyncLocation;
      }
      set
      {
        if (_RightSyncLocation == value)
          return;
        _RightSyncLocation = value;
        _RightSyncLocation.SyncPair = this;
        NotifyChanged();
      }
    }
    private SyncLocation _RightSyncLocation;

    /// <summary>
    /// Reads the fields rather than the properties, so clearing caches does not create locations
    /// that were never used.
    /// </summary>
    public void ClearCache()
    {
      if (_LeftSyncLocation != null)
        _LeftSyncLocation.ClearCache();
      if (_RightSyncLocation != null)
        _RightSyncLocation.ClearCache();
    }

    /// <summary>
    /// Both sides must be licensed. Having at least one transform also requires the transforms
    /// module to be allowed; a pair with no transforms skips that check.
    /// </summary>
    public bool Licensed
    {
      get
      {
        if (!LeftSyncLocation.Licensed)
          return false;
        if (!RightSyncLocation.Licensed)
          return false;
        if (HaveTransforms && !Modules.TransformsAllowed)
          return false;
        return true;
      }
    }

    /// <summary>
    /// True only when both sides are Available. A pair can be neither Available nor Checking when
    /// one side has some other status.
    /// </summary>
    public bool Available
    {
      get
      {
        return LeftSyncLocation.Status == SyncLocationStatus.Available &&
               RightSyncLocation.Status == SyncLocationStatus.Available;
      }
    }

    /// <summary>
    /// True while either side's status is still Unknown, meaning CheckStatus has not resolved it
    /// yet.
    /// </summary>
    public bool Checking
    {
      get
      { return LeftSyncLocation.Status == SyncLocationStatus.Unknown ||
               RightSyncLocation.Status == SyncLocationStatus.Unknown; }
    }

    public void CheckStatus()
    {
      LeftSyncLocation.CheckStatus();
      RightSyncLocation.CheckStatus();
    }

    /// <summary>
    /// Builds a new root node on each read, with fresh info caches for both root directories, so
    /// callers should keep the result rather than read it repeatedly.
    /// </summary>
    public DualFileSystemTreeNodeInfo RootDualFileSystemTreeNodeInfo
    {
      get
      {
        return new DualFileSystemTreeNodeInfo(
          PrimaryFileNameSide,
          new DualDirectoryListItem(
            LeftSyncLocation.FileSystem.RootDirectory,
            RightSyncLocation.FileSystem.RootDirectory,
            new FileInfoCache(true), new FileInfoCache(true)));
      }
    }

    /// <summary>
    /// Lazily created like the sync locations. The setter rebinds the logic object's SyncPair to
    /// this pair and does not accept null.
    /// </summary>
    public SyncLogic SyncLogic
    {
      get
      {
        if (_SyncLogic == null)
          _SyncLogic = new SyncLogic(this);
        return _SyncLogic;
      }
      set
      {
        if (_SyncLogic == value)
          return;
        _SyncLogic = value;
        _SyncLogic.SyncPair = this;
        NotifyChanged();
      }
    } private SyncLogic _SyncLogic;

    /// <summary>
    /// Without transforms the left side supplies the primary file names; otherwise the transform
    /// list decides.
    /// </summary>
    public Side PrimaryFileNameSide
    {
      get { return !HaveTransforms ? Side.Left : SyncTransforms.PrimaryFileNameSide; }
    }

    /// <summary>
    /// With no transforms every direction is allowed; otherwise the transform list must support the
    /// requested direction.
    /// </summary>
    public bool CanSyncInDirection(SyncDirectionType Direction)
    {
      return !HaveTransforms || SyncTransforms.CanTransformInDirection(Direction);
    }

    public string SpecialAttentionIncludePatterns
    {
      get { return _SpecialAttentionIncludePatterns; }
      set
      {
        if (_SpecialAttentionIncludePatterns == value)
          return;
        _SpecialAttentionIncludePatterns = value;
        NotifyChanged();
      }
    } private string _SpecialAttentionIncludePatterns;

    public string SpecialAttentionExcludePatterns
    {
      get { return _SpecialAttentionExcludePatterns; }
      set
      {
        if (_SpecialAttentionExcludePatterns == value)
          return;
        _SpecialAttentionExcludePatterns = value;
        NotifyChanged();
      }
    } private string _SpecialAttentionExcludePatterns;

    /// <summary>
    /// Once the index exists, each read rebuilds the text from it with one path per AppendLine, so
    /// changes made through Add, Remove or Flip appear here. Line order follows HashSet
    /// enumeration, not the order of insertion.
    /// </summary>
    public string SpecialAttentionFiles
    {
      get
      {
        if (_SpecialAttentionIndex != null)
        {
          System.Text.StringBuilder Builder = new System.Text.StringBuilder();
          foreach (string Path in _SpecialAttentionIndex)
            Builder.AppendLine(Path);
          _SpecialAttentionFiles = Builder.ToString();
        }
        return _SpecialAttentionFiles;
      }
      // A new text value drops the index, so the next lookup reparses it.
      set
      {
        if (_SpecialAttentionFiles == value)
          return;
        _SpecialAttentionFiles = value;
        _SpecialAttentionIndex = null;
        NotifyChanged();
      }
    } private string _SpecialAttentionFiles;
    /// <summary>
    /// Lazy lookup set built from _SpecialAttentionFiles; while non-null it is the authoritative
    /// list of special-attention paths.
    /// </summary>
    private HashSet<string> _SpecialAttentionIndex;

    /// <summary>
    /// Builds the index once. Blank lines are skipped and duplicate lines collapse into one entry,
    /// so "a", "", "a" yields {"a"}. Null text gives an empty set.
    /// </summary>
    private void CheckMakeSpecialAttentionIndex()
    {
      if (_SpecialAttentionIndex != null)
        return;
      _SpecialAttentionIndex = new HashSet<string>();
      if (_SpecialAttentionFiles != null)
      {
        foreach (string Path in StrTools.SplitIntoLines(_SpecialAttentionFiles, false))
        {
          if (string.IsNullOrEmpty(Path))
            continue;
          _SpecialAttentionIndex.Add(Path);
        }
      }
    }

    /// <summary>
    /// Guarantees the index exists, which lets the mutating methods below use
    /// _SpecialAttentionIndex directly after calling it. Matching uses the default string comparer,
    /// so it is exact and case-sensitive.
    /// </summary>
    public bool HasSpecialAttention(string Path)
    {
      CheckMakeSpecialAttentionIndex();
      return _SpecialAttentionIndex.Contains(Path);
    }

    /// <summary>
    /// Toggles membership: a present path is removed, an absent one is added. Either way the pair
    /// is flagged changed.
    /// </summary>
    public void FlipSpecialAttention(string Path)
    {
      if (HasSpecialAttention(Path))
        _SpecialAttentionIndex.Remove(Path);
      else
        _SpecialAttentionIndex.Add(Path);
      NotifyChanged();
    }

    /// <summary>
    /// Signals a change even when the path was already present.
    /// </summary>
    public void AddSpecialAttention(string Path)
    {
      if (!HasSpecialAttention(Path))
        _SpecialAttentionIndex.Add(Path);
      NotifyChanged();
    }

    /// <summary>
    /// Signals a change even when the path was not present.
    /// </summary>
    public void RemoveSpecialAttention(string Path)
    {
      if (HasSpecialAttention(Path))
        _SpecialAttentionIndex.Remove(Path);
      NotifyChanged();
    }

    public SyncTransforms SyncTransforms
    {
      get { return _SyncTransforms; }
    } private SyncTransforms _SyncTransforms;

    /// <summary>
    /// Zero transforms counts as none, so PrimaryFileNameSide and CanSyncInDirection take their
    /// defaults.
    /// </summary>
    public bool HaveTransforms
    {
      get { return SyncTransforms != null && SyncTransforms.Count > 0; }
    }

    public bool ArchivingOn
    {
      get { return _ArchivingOn; }
      set
      {
        if (_ArchivingOn == value)
          return;
        _ArchivingOn = value;
        NotifyChanged();
      }
    } private bool _ArchivingOn = true;

    /// <summary>
    /// An empty string means no pair-level directory is set; see GetArchiveBaseDirToUse.
    /// </summary>
    public string ArchiveBaseDir
    {
      get { return _ArchiveBaseDir; }
      set
      {
        if (_ArchiveBaseDir == value)
          return;
        _ArchiveBaseDir = value;
        NotifyChanged();
      }
    } private string _ArchiveBaseDir = string.Empty;

    /// <summary>
    /// Falls back in order from pair, to project, to global options. Only an empty string counts as
    /// unset, so a null pair value is returned as is. Example: pair "" and project "D:\Arc" gives
    /// "D:\Arc".
    /// </summary>
    public string GetArchiveBaseDirToUse()
    {
      if (ArchiveBaseDir != string.Empty)
        return ArchiveBaseDir;
      if (Project.ArchiveBaseDir != string.Empty)
        return Project.ArchiveBaseDir;
      return ArchiveCommonOptionsStore.Options.ArchiveBaseDir;
    }

    /// <summary>
    /// Applies identical archive settings to both file systems through chained assignments. The
    /// base directory comes from the fallback chain, and zip options come from the global store.
    /// </summary>
    public void InitFileSystemArchiveSettings()
    {
      GenericFileSystem Left = LeftSyncLocation.FileSystem;
      GenericFileSystem Right = RightSyncLocation.FileSystem;
      Left.ArchiveBaseDirectory = Right.ArchiveBaseDirectory = GetArchiveBaseDirToUse();
      Left.ArchiveExt = Right.ArchiveExt = ".aja";
      Left.ArchiveZipContents = Right.ArchiveZipContents = ArchiveCommonOptionsStore.Options.ZipContents;
      Left.ArchiveZipExcludePatterns = Right.ArchiveZipExcludePatterns = ArchiveCommonOptionsStore.Options.ZipExcludePatterns;
      Left.ArchiveStoreUnchangedFiles = Right.ArchiveStoreUnchangedFiles = true;
    }

    #region Infection detection

    /// <summary>
    /// Each new pair takes the global option values current at its construction; later global
    /// changes do not affect existing pairs.
    /// </summary>
    public bool DetectInfectedFiles
    {
      get { return _DetectInfectedFiles; }
      set
      {
        if (_DetectInfectedFiles == value)
          return;
        _DetectInfectedFiles = value;
        NotifyChanged();
      }
    } private bool _DetectInfectedFiles = SyncOptionsStore.Options.DetectInfectedFiles;

    public int DetectInfectedFilesMinCount
    {
      get { return _DetectInfectedFilesMinCount; }
      set
      {
        if (_DetectInfectedFilesMinCount == value)
          return;
        _DetectInfectedFilesMinCount = value;
        NotifyChanged();
      }
    } private int _DetectInfectedFilesMinCount = SyncOptionsStore.Options.DetectInfectedFilesMinCount;

    public int DetectInfectedFilesPercentChanged
    {
      get { return _DetectInfectedFilesPercentChanged; }
      set
      {
        if (_DetectInfectedFilesPercentChanged == value)
          return;
        _DetectInfectedFilesPercentChanged = value;
        NotifyChanged();
      }
    } private int _DetectInfectedFilesPercentChanged = SyncOptionsStore.Options.DetectInfectedFilesPercentChanged;

    public bool DetectInfectedFilesControl
    {
      get { return _DetectInfectedFilesControl; }
      set
      {
        if (_DetectInfectedFilesControl == value)
          return;
        _DetectInfectedFilesControl = value;
        NotifyChanged();
      }
    } private bool _DetectInfectedFilesControl;

    /// <summary>
    /// Created once in the constructor with this pair as owner and never replaced, so callers can
    /// keep the reference.
    /// </summary>
    public InfectionDetectionControlFiles InfectionDetectionControlFiles
    {
      get { return _InfectionDetectionControlFiles; }
    } private InfectionDetectionControlFiles _InfectionDetectionControlFiles;

    #endregion

    /// <summary>
    /// Lazily created with a "Root" node. The setter does not call NotifyChanged, unlike most
    /// setters here.
    /// </summary>
    public FileCheckTree CheckTree
    {
      get
      {
        if (_CheckTree == null)
          _CheckTree = new FileCheckTree(new FileCheckTreeNodeInfo("Root"));
        return _CheckTree;
      }
      set { _CheckTree = value; }
    } private FileCheckTree _CheckTree;

    /// <summary>
    /// Always signals a change, whether or not the tree state actually moved.
    /// </summary>
    public void SetChecked(string Path)
    {
      CheckTree.SetChecked(Path);
      NotifyChanged();
    }

    public void SetUnChecked(string Path)
    {
      CheckTree.SetUnChecked(Path);
      NotifyChanged();
    }

    /// <summary>
    /// Signals a change only when the tree reports that it removed something; the same holds for
    /// the two methods below.
    /// </summary>
    public void DeleteCheckedFile(string Path)
    {
      if (CheckTree.DeleteFile(Path))
        NotifyChanged();
    }

    public void DeleteCheckedFilesThatNoLongerExist(string ParentDirPath, 
                                                    Dictionary<string, bool> CurrentFiles)
    {
      if (CheckTree.DeleteFilesThatNoLongerExist(ParentDirPath, CurrentFiles))
        NotifyChanged();
    }

    public void RenameCheckedFile(string Path, string NewFileName)
    {
      if (CheckTree.RenameFile(Path, NewFileName))
        NotifyChanged();
    }

    /// <summary>
    /// Example: Guid 0f8fad5b-d9cb-469f-a165-70867728950e with Left true gives
    /// "0f8fad5b_d9cb_469f_a165_70867728950eL". The L/R suffix keeps the two sides of one pair
    /// under separate snapshot keys.
    /// </summary>
    public static string MakeSnapShotId(Guid Id, bool Left)
    {
      string RetVal = Id.ToString().Replace('-', '_');
      if (Left)
        return RetVal + "L";
      return RetVal + "R";
    }

    public string LeftFileSystemSnapshotId
    {
      get { return MakeSnapShotId(Id, true); }
    }

    public string RightFileSystemSnapshotId
    {
      get { return MakeSnapShotId(Id, false); }
    }

    public bool SnapshotConnected
    {
      get
      {
        return Parent.Project.FileSystemSnapshot.Connected;
      }
    }

    /// <summary>
    /// Checks only the left-side snapshot id.
    /// </summary>
    public bool IsInSnapshot
    {
      get
      {
        return Parent.Project.FileSystemSnapshot.GetSnapshot(LeftFileSystemSnapshotId) != null;
      }
    }

    /// <summary>
    /// Each side passes its own file system's time difference, so loaded times are adjusted per
    /// side. The save methods below do the same.
    /// </summary>
    public FileSystemSnapshotFiles LoadLeftSnapshotFiles(string DirPath)
    {
      return Parent.Project.FileSystemSnapshot.LoadFiles(
        LeftFileSystemSnapshotId, DirPath, LeftSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    public FileSystemSnapshotFiles LoadRightSnapshotFiles(string DirPath)
    {
      return Parent.Project.FileSystemSnapshot.LoadFiles(
        RightFileSystemSnapshotId, DirPath, RightSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    public FileSystemSnapshotFile LoadLeftSnapshotFile(string FileName)
    {
      return Parent.Project.FileSystemSnapshot.LoadFile(
        LeftFileSystemSnapshotId, FileName, LeftSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    public FileSystemSnapshotFile LoadRightSnapshotFile(string FileName)
    {
      return Parent.Project.FileSystemSnapshot.LoadFile(
        RightFileSystemSnapshotId, FileName, RightSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    /// <summary>
    /// LastUpdatedTime starts at the current time and is overwritten by the left file, then the
    /// right file, so the right side's time wins when both exist. Returns null only when neither
    /// side has a snapshot entry.
    /// </summary>
    public DualDirectoryListItem LoadSnapshotFile(string LeftFileName, string RightFileName,
                                                  out DateTime LastUpdatedTime)
    {
      LastUpdatedTime = DateTime.Now;
      FileInfoCache Left = null, Right = null;
      FileSystemSnapshotFile File = LoadLeftSnapshotFile(LeftFileName);
      if (File != null)
      {
        Left = File.DirItem.Info;
        LastUpdatedTime = File.LastUpdated;
      }
      File = LoadRightSnapshotFile(RightFileName);
      if (File != null)
      {
        Right = File.DirItem.Info;
        LastUpdatedTime = File.LastUpdated;
      }
      if (Left == null && Right == null)
        return null;
      return new DualDirectoryListItem(
        FileTools.GetFileName(LeftFileName), FileTools.GetFileName(RightFileName), Left, Right);
    }

    public void SaveLeftSnapshotFiles(string DirPath, FileSystemSnapshotFiles Files)
    {
      Parent.Project.FileSystemSnapshot.SaveFiles(
        LeftFileSystemSnapshotId, DirPath, Files, LeftSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    public void SaveRightSnapshotFiles(string DirPath, FileSystemSnapshotFiles Files)
    {
      Parent.Project.FileSystemSnapshot.SaveFiles(
        RightFileSystemSnapshotId, DirPath, Files, RightSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    public void SaveLeftSnapshotFile(string DirPath, FileSystemSnapshotFile File)
    {
      Parent.Project.FileSystemSnapshot.SaveFile(
        LeftFileSystemSnapshotId, DirPath, File, LeftSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    public void SaveRightSnapshotFile(string DirPath, FileSystemSnapshotFile File)
    {
      Parent.Project.FileSystemSnapshot.SaveFile(
        RightFileSystemSnapshotId, DirPath, File, RightSyncLocation.FileSystem.TimeDifferenceToLocalTime);
    }

    public void DeleteLeftSnapshotDir(string DirPath)
    {
      Parent.Project.FileSystemSnapshot.DeleteDir(LeftFileSystemSnapshotId, DirPath);
    }

    public void DeleteRightSnapshotDir(string DirPath)
    {
      Parent.Project.FileSystemSnapshot.DeleteDir(RightFileSystemSnapshotId, DirPath);
    }

    /// <summary>
    /// Runtime-only progress state, excluded from XML serialization.
    /// </summary>
    [XmlIgnore]
    public SyncPairStatus Status
    {
      get { return _Status; }
      set { _Status = value; }
    } private SyncPairStatus _Status;

    /// <summary>
    /// Any status value other than the three listed throws.
    /// </summary>
    public string StatusText
    {
      get
      {
        switch (Status)
        {
          case SyncPairStatus.None: return string.Empty;
          case SyncPairStatus.PreparingPlan: return "Preparing sync plan";
          case SyncPairStatus.Synchronizing: return "Synchronizing";
          default: throw new Exception("Unkown status");
        }
      }
    }

    /// <summary>
    /// Returns the entry from the first run in History.Runs that contains this pair's Id. Whether
    /// that is the most recent run depends on how Runs is ordered.
    /// </summary>
    public SyncRunPair GetLastSync()
    {
      if (Project.History.Runs.Count == 0)
        return null;
      foreach (SyncRun Run in Project.History.Runs)
      {
        SyncRunPair Pair = Run.PairById(Id);
        if (Pair != null)
          return Pair;
      }
      return null;
    }

    public override string ToString()
    {
      return "Sync pair: " + Description + ": " +
        LeftSyncLocation.Path + " against " + RightSyncLocation.Path;
    }

    /// <summary>
    /// The Left and Right location sections are opened here. SyncLogic, SyncTransforms and
    /// CheckTree write their own section headers, which GenericDeSerialize matches by name. The
    /// control-file section is omitted when empty.
    /// </summary>
    public void GenericSerialize(ObjectGenericSerializer Serializer)
    {
      Serializer.StartSection("SyncPair");
      Serializer.NameValue("Id", Id.ToString());
      Serializer.NameValue("Enabled", Enabled.ToString());
      Serializer.NameValue("InstantSyncSide", InstantSyncSide.ToString());
      Serializer.NameValue("Description", Description);
      Serializer.NameValue("ArchivingOn", ArchivingOn.ToString());
      Serializer.NameValue("ArchiveBaseDir", ArchiveBaseDir);

      Serializer.NameValue("DetectInfectedFiles", DetectInfectedFiles);
      Serializer.NameValue("DetectInfectedFilesMinCount", DetectInfectedFilesMinCount);
      Serializer.NameValue("DetectInfectedFilesPercentChanged", DetectInfectedFilesPercentChanged);
      Serializer.NameValue("DetectInfectedFilesControl", DetectInfectedFilesControl);

      Serializer.NameValue("SpecialAttentionIncludePatterns", SpecialAttentionIncludePatterns);
      Serializer.NameValue("SpecialAttentionExcludePatterns", SpecialAttentionExcludePatterns);
      Serializer.NameValue("SpecialAttentionFiles", SpecialAttentionFiles);

      Serializer.StartSection("LeftSyncLocation");
      LeftSyncLocation.GenericSerialize(Serializer);
      Serializer.EndSection();
      Serializer.StartSection("RightSyncLocation");
      RightSyncLocation.GenericSerialize(Serializer);
      Serializer.EndSection();
      SyncLogic.GenericSerialize(Serializer);
      SyncTransforms.GenericSerialize(Serializer);
      CheckTree.GenericSerialize(Serializer);
      if (InfectionDetectionControlFiles.Count > 0)
      {
        Serializer.StartSection("InfectionDetectionControlFiles");
        foreach (InfectionDetectionControlFile ControlFile in InfectionDetectionControlFiles)
          ControlFile.GenericSerialize(Serializer);
        Serializer.EndSection();
      }
      Serializer.EndSection();
    }

    /// <summary>
    /// Items are read in any order by peeking at each one. The loop stops at the closing
    /// EndSection, which is consumed at the end. Values are applied through the normal setters, so
    /// every loaded value that differs from the default calls NotifyChanged.
    /// </summary>
    public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
    {
      DeSerializer.ReadSectionStart("SyncPair");
      ObjectGenericDeSerializerItem Item;
      for (Item = DeSerializer.PeekItem();
           Item.Type != ObjectGenericDeSerializerItemType.EndSection; 
           Item = DeSerializer.PeekItem())
      {
        switch (Item.Type)
        {
          // Left and Right section headers are consumed here. For SyncLogic, SyncTransforms,
          // FileCheckTree and InfectionDetectionControlFiles the header is left unread, so the
          // child reads its own start.
          case ObjectGenericDeSerializerItemType.StartSection:
            if (Item.Name == "LeftSyncLocation")
            {
              DeSerializer.ReadSectionStart("LeftSyncLocation");
              LeftSyncLocation.GenericDeSerialize(DeSerializer);
              DeSerializer.ReadEndSection();
              break;
            }
            if (Item.Name == "RightSyncLocation")
            {
              DeSerializer.ReadSectionStart("RightSyncLocation");
              RightSyncLocation.GenericDeSerialize(DeSerializer);
              DeSerializer.ReadEndSection();
              break;
            }
            if (Item.Name == "SyncLogic")
            {
              SyncLogic.GenericDeSerialize(DeSerializer);
              break;
            }
            if (Item.Name == "SyncTransforms")
            {
              SyncTransforms.GenericDeSerialize(DeSerializer);
              break;
            }
            if (Item.Name == "FileCheckTree")
            {
              CheckTree.GenericDeSerialize(DeSerializer);
              break;
            }
            if (Item.Name == "InfectionDetectionControlFiles")
            {
              InfectionDetectionControlFiles.GenericDeSerialize(DeSerializer);
              break;
            }
            // An unrecognised section has its start read, then is skipped through its matching
            // end.
            DeSerializer.ReadItem();
            DeSerializer.ReadPastEndSection();
            break;
          case ObjectGenericDeSerializerItemType.NameValue:
            Item = DeSerializer.ReadItem();
            if (Item.Name == "Id")
            {
              // The volatile info keeps its own copy of the Id, so it is refreshed here; otherwise
              // it would keep the random Guid from construction.
              Id = Item.ValueAsGuid;
              VolatileInfo.Id = Id;
              break;
            }
            if (Item.Name == "Enabled")
            {
              Enabled = Item.ValueAsBool;
              break;
            }
            if (Item.Name == "InstantSyncSide")
            {
              // Enum.Parse throws when the stored text is not a member name of
              // InstantSyncSideType.
              InstantSyncSide = (InstantSyncSideType)Enum.Parse(
                typeof(InstantSyncSideType), Item.ValueAsString);
              break;
            }
            if (Item.Name == "Description")
            {
              Description = Item.ValueAsString;
              break;
            }
            if (Item.Name == "ArchivingOn")
            {
              ArchivingOn = Item.ValueAsBool;
              break;
            }
            if (Item.Name == "ArchiveBaseDir")
            {
              ArchiveBaseDir = Item.ValueAsString;
              break;
            }
            if (Item.Name == "DetectInfectedFiles")
            {
              DetectInfectedFiles = Item.ValueAsBool;
              break;
            }
            if (Item.Name == "DetectInfectedFilesMinCount")
            {
              DetectInfectedFilesMinCount = Item.ValueAsInt;
              break;
            }
            if (Item.Name == "DetectInfectedFilesPercentChanged")
            {
              DetectInfectedFilesPercentChanged = Item.ValueAsInt;
              break;
            }
            if (Item.Name == "DetectInfectedFilesControl")
            {
              DetectInfectedFilesControl = Item.ValueAsBool;
              break;
            }
            if (Item.Name == "SpecialAttentionIncludePatterns")
            {
              SpecialAttentionIncludePatterns = Item.ValueAsString;
              break;
            } 
            if (Item.Name == "SpecialAttentionExcludePatterns")
            {
              SpecialAttentionExcludePatterns = Item.ValueAsString;
              break;
            } 
            if (Item.Name == "SpecialAttentionFiles")
            {
              SpecialAttentionFiles = Item.ValueAsString;
              break;
            }
            // Unrecognised name/value items are consumed and ignored.
            break;
          default:
            throw new Exception("Invalid item type");
        }
      }
      DeSerializer.ReadEndSection();
    }

    /// <summary>
    /// The internal setter also points the volatile object back at this pair, which copies the
    /// pair's Id and current Parent.
    /// </summary>
    public SyncPairVolatile VolatileInfo
    {
      get { return _VolatileInfo; }
      internal set
      {
        _VolatileInfo = value;
        _VolatileInfo.Pair = this;
      }
    } private SyncPairVolatile _VolatileInfo;

    /// <summary>
    /// The copy has a new Id and no Parent. Enabled, InstantSyncSide and Status keep the new
    /// instance's defaults. Values go through setters, so the copy starts flagged as changed. The
    /// cloned locations and logic are rebound to the copy by their setters.
    /// </summary>
    public SyncPair Copy()
    {
      SyncPair RetVal = new SyncPair();
      RetVal.Description = Description;
      RetVal.LeftSyncLocation = (SyncLocation)LeftSyncLocation.Clone();
      RetVal.RightSyncLocation = (SyncLocation)RightSyncLocation.Clone();
      RetVal.SyncLogic = (SyncLogic)SyncLogic.Clone();
      RetVal.ArchivingOn = ArchivingOn;
      RetVal.ArchiveBaseDir = ArchiveBaseDir;
      RetVal.SpecialAttentionIncludePatterns = SpecialAttentionIncludePatterns;
      RetVal.SpecialAttentionExcludePatterns = SpecialAttentionExcludePatterns;
      RetVal.SpecialAttentionFiles = SpecialAttentionFiles;
      // Sets the sequence direction on the copy's existing transform list before the cloned
      // transforms are added to it.
      RetVal.SyncTransforms.SequenceDirection = SyncTransforms.SequenceDirection;
      foreach (SyncTransform Transform in SyncTransforms)
        RetVal.SyncTransforms.Add((SyncTransform)Transform.Clone());
      RetVal.CheckTree = (FileCheckTree)CheckTree.Clone();
      RetVal.DetectInfectedFiles = DetectInfectedFiles;
      RetVal.DetectInfectedFilesMinCount = DetectInfectedFilesMinCount;
      RetVal.DetectInfectedFilesPercentChanged = DetectInfectedFilesPercentChanged;
      RetVal.DetectInfectedFilesControl = DetectInfectedFilesControl;
      foreach (InfectionDetectionControlFile FileInfo in InfectionDetectionControlFiles)
        RetVal.InfectionDetectionControlFiles.Add((InfectionDetectionControlFile)FileInfo.Clone());
      return RetVal;
    }
  }

  /// <summary>
  /// Pairs a dual directory entry with a flag the caller sets to request an immediate snapshot
  /// update.
  /// </summary>
  public class FileSystemSnapshotDualUpdateItem
  {
    public FileSystemSnapshotDualUpdateItem(DualDirectoryListItem Item, bool UpdateNow)
    {
      _Item = Item;
      _UpdateNow = UpdateNow;
    }

    public DualDirectoryListItem Item
    {
      get { return _Item; }
      set { _Item = value; }
    } private DualDirectoryListItem _Item;

    public bool UpdateNow
    {
      get { return _UpdateNow; }
      set { _UpdateNow = value; }
    } private bool _UpdateNow = false;

    public override string ToString()
    {
      throw new Exception("Replace this with left and right versions");
    }
  }

  /// <summary>
  /// Holds per-location volatile state for one pair, written separately from the pair's main
  /// settings and matched to it by Id when read back.
  /// </summary>
  public class SyncPairVolatile : ISupportsObjectGenericSerializer
  {
    public SyncPairVolatile()
    {
    }

    /// <summary>
    /// Caches the pair's Parent as Pairs and copies its Id at the moment of assignment. Both go
    /// stale if the pair's Parent or Id change later.
    /// </summary>
    public SyncPair Pair
    {
      get { return _Pair; }
      internal set 
      {
        _Pair = value;
        _Pairs = Pair.Parent;
        Id = _Pair.Id; 
      }
    } private SyncPair _Pair;

    public SyncPairs Pairs
    {
      get { return _Pairs; }
      set { _Pairs = value; }
    } private SyncPairs _Pairs;

    public Guid Id
    {
      get { return _Id; }
      set { _Id = value; }
    } private Guid _Id;

    /// <summary>
    /// Uses the same "SyncPair" section name as SyncPair, but holds only the Id and the volatile
    /// info of each location.
    /// </summary>
    public void GenericSerialize(ObjectGenericSerializer Serializer)
    {
      Serializer.StartSection("SyncPair");
      Serializer.NameValue("Id", Id.ToString());
      Serializer.StartSection("LeftSyncLocation");
      Pair.LeftSyncLocation.VolatileInfo.GenericSerialize(Serializer);
      Serializer.EndSection();
      Serializer.StartSection("RightSyncLocation");
      Pair.RightSyncLocation.VolatileInfo.GenericSerialize(Serializer);
      Serializer.EndSection();
      Serializer.EndSection();
    }

    /// <summary>
    /// Pairs must be set before this runs, because the Id lookup uses it. Location data is read
    /// into fresh objects and applied only after the loop, so the Id may appear before or after the
    /// location sections. If no pair has the Id, the location data is discarded.
    /// </summary>
    public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
    {
      DeSerializer.ReadSectionStart("SyncPair");
      ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
      SyncLocationVolatile LeftVol = new SyncLocationVolatile();
      SyncLocationVolatile RightVol = new SyncLocationVolatile();
      while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
      {
        switch (Item.Type)
        {
          case ObjectGenericDeSerializerItemType.StartSection:
            if (Item.Name == "LeftSyncLocation")
            {
              DeSerializer.ReadSectionStart("LeftSyncLocation");
              LeftVol.GenericDeSerialize(DeSerializer);
              DeSerializer.ReadEndSection();
              break;
            } 
            if (Item.Name == "RightSyncLocation")
            {
              DeSerializer.ReadSectionStart("RightSyncLocation");
              RightVol.GenericDeSerialize(DeSerializer);
              DeSerializer.ReadEndSection();
              break;
            }
            DeSerializer.ReadItem();
            DeSerializer.ReadPastEndSection();
            break;
          case ObjectGenericDeSerializerItemType.NameValue:
            Item = DeSerializer.ReadItem();
            if (Item.Name == "Id")
            {
              Id = Item.ValueAsGuid;
              // Assigns the field directly, bypassing the Pair setter, so Pairs and Id are not
              // overwritten from the found pair.
              _Pair = _Pairs.PairById(Id);
              break;
            }
            break;
          default:
            throw new Exception("Invalid item type");
        }
        // Every case has consumed its item, so peeking here moves the loop to the next entry.
        Item = DeSerializer.PeekItem();
      }
      if (_Pair != null)
      {
        Pair.LeftSyncLocation.VolatileInfo = LeftVol;
        Pair.RightSyncLocation.VolatileInfo = RightVol;
      }
      DeSerializer.ReadEndSection();
    }
  }
}
