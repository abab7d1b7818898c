/*
 * Works out where settings files live and holds the shared state for stores that load and save a
 * settings object. StorageFolder builds a folder under the per-user or all-users application data
 * folder from the sanitized company name plus product and application names. In the standalone
 * version it uses the executable's location instead. SettingsStoreBase resolves its file path in
 * SetupLocation, which every constructor and the ProductName and ApplicationName setters call and
 * which ends with Reset. Derived classes supply Load, Save and Reset(bool), and the base adds
 * overload defaults, time-based refresh and delete.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO.Compression;
using SysEnv = System.Environment;

namespace TORTALIX.General
{
  public enum SettingsStoreLocation
  {

    /// <summary>
    /// The file name is used exactly as given. StorageFolder has no folder for this value and
    /// throws.
    /// </summary>
    SpecifiedFile,

    UserCompanyLevel,

    UserProductLevel,

    UserApplicationLevel,

    AllUsersCompanyLevel,

    AllUsersProductLevel,

    AllUsersApplicationLevel
  }

  public static class SettingsStore
  {
    public static string StorageFolder(SettingsStoreLocation Location, string ProductName = null, string ApplicationName = null)
    {
      // The standalone check comes first, so every location maps to what FileTools.GetFilePath
      // returns for the executable path.
      if (ProgramInfo.StandaloneVersion)
        return FileTools.GetFilePath(Application.ExecutablePath);

      if (ProductName == null)
        ProductName = Application.ProductName;

      if (ApplicationName == null)
        ApplicationName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);

      // Invalid file name characters become underscores so the company name can be used as a
      // folder name.
      string SafeCompanyName = FileTools.ReplaceInvalidFileNameChars(SystemInfo.CompanyName, "_");

      // Each level adds one folder. Example: UserApplicationLevel gives the user application data
      // folder, then the company, product and application folders.
      switch (Location)
      {
        case SettingsStoreLocation.UserCompanyLevel:
          return SysEnv.GetFolderPath(SysEnv.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + SafeCompanyName;
        case SettingsStoreLocation.UserProductLevel:
          return SysEnv.GetFolderPath(SysEnv.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + SafeCompanyName + Path.DirectorySeparatorChar + ProductName;
        case SettingsStoreLocation.UserApplicationLevel:
          return SysEnv.GetFolderPath(SysEnv.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + SafeCompanyName + Path.DirectorySeparatorChar + ProductName + Path.DirectorySeparatorChar + ApplicationName;
        case SettingsStoreLocation.AllUsersCompanyLevel:
          return SysEnv.GetFolderPath(SysEnv.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + SafeCompanyName;
        case SettingsStoreLocation.AllUsersProductLevel:
          return SysEnv.GetFolderPath(SysEnv.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + SafeCompanyName + Path.DirectorySeparatorChar + ProductName;
        case SettingsStoreLocation.AllUsersApplicationLevel:
          return SysEnv.GetFolderPath(SysEnv.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + SafeCompanyName + Path.DirectorySeparatorChar + ProductName + Path.DirectorySeparatorChar + ApplicationName;
        default:
          throw new Exception("Invalid storage locatiion");
      }
    }
  }

  public abstract class SettingsObjectBase
  {
    private bool _Changed;

    /// <summary>
    /// NotifyChanged sets this flag, and the store exposes it through its own Changed property.
    /// </summary>
    protected internal bool Changed { get { return _Changed; } set { _Changed = value; } }

    public void NotifyChanged()
    {
      Changed = true;
    }

    protected internal virtual void OnBeforeSave() { }

    protected internal virtual void OnAfterSave() { }
  }

  public abstract class SettingsStoreBase
  {
    /// <summary>
    /// Field initializers run before any constructor body, so these defaults are ready when a
    /// constructor passes them on to SetupLocation.
    /// </summary>
    private string _ProductName = System.Windows.Forms.Application.ProductName;

    private string _ApplicationName = System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
    public SettingsStoreBase(SettingsStoreLocation Location, string ProductName, string ApplicationName, string FileName)
    {
      SetupLocation(Location, ProductName, ApplicationName, FileName);
    }

    public SettingsStoreBase(SettingsStoreLocation Location, string ProductName, string FileName)
    {
      SetupLocation(Location, ProductName, _ApplicationName, FileName);
    }

    public SettingsStoreBase(SettingsStoreLocation Location, string FileName)
    {
      SetupLocation(Location, _ProductName, _ApplicationName, FileName);
    }

    public SettingsStoreBase(SettingsStoreLocation Location)
    {
      SetupLocation(Location, _ProductName, _ApplicationName, string.Empty);
    }

    public SettingsStoreBase(string FileName)
    {
      SetupLocation(SettingsStoreLocation.SpecifiedFile, _ProductName, _ApplicationName, FileName);
    }

    public SettingsStoreBase()
    {
      // FileName stays null here until it is assigned.
      SetupLocation(SettingsStoreLocation.SpecifiedFile, _ProductName, _ApplicationName, null);
    }

    private void SetupLocation(SettingsStoreLocation Location, string ProductName, string ApplicationName, string FileName)
    {
      _Location = Location;
      _ProductName = ProductName;
      _ApplicationName = ApplicationName;
      if (_Location != SettingsStoreLocation.SpecifiedFile)
      {
        // Stores in a standard folder default to Settings.xml when the name is missing or only
        // whitespace.
        if ((FileName == null) || (FileName.Trim() == string.Empty))
          FileName = "Settings.xml";
      }

      if (_Location == SettingsStoreLocation.SpecifiedFile)
        _FileName = FileName;
      else
        _FileName = FileTools.CombinePath(SettingsStore.StorageFolder(_Location, _ProductName, _ApplicationName), FileName);

      // Reset is abstract. When it runs from a constructor, the derived override executes before
      // the derived constructor body.
      Reset();
    }

    private SettingsObjectBase _Settings;

    public SettingsObjectBase Settings
    {
      get
      {
        return _Settings;
      }
      set
      {
        _Settings = value;
      }
    }


    public bool Changed
    {
      get
      {
        // Reads the settings object's flag, so Settings must be assigned first.
        return _Settings.Changed;
      }
    }

    private SettingsStoreLocation _Location;

    public SettingsStoreLocation Location
    {
      get
      {
        return _Location;
      }
    }

    private string _FileName;

    public string FileName
    {
      get
      {
        return _FileName;
      }
      set
      {
        _FileName = value;
        // Assigning a path switches to SpecifiedFile, so later ProductName or ApplicationName
        // changes keep this exact path. No Reset is done here.
        _Location = SettingsStoreLocation.SpecifiedFile;
      }
    }

    public string ProductName
    {
      get
      {
        return _ProductName;
      }
      set
      {
        _ProductName = value;
        // For folder-based locations only the bare file name is kept, so the folder is rebuilt
        // from the new name. SetupLocation then calls Reset, which also applies to the
        // ApplicationName setter.
        SetupLocation(Location, _ProductName, _ApplicationName, Location == SettingsStoreLocation.SpecifiedFile ? FileName : Path.GetFileName(FileName));
      }
    }

    public string ApplicationName
    {
      get
      {
        return _ApplicationName;
      }
      set
      {
        _ApplicationName = value;
        SetupLocation(Location, _ProductName, _ApplicationName, Location == SettingsStoreLocation.SpecifiedFile ? FileName : Path.GetFileName(FileName));
      }
    }

    private bool _Zip;

    public bool Zip
    {
      get
      {
        return _Zip;
      }
      set
      {
        _Zip = value;
      }
    }

    private string _EncryptionPassword;

    public string EncryptionPassword
    {
      get
      {
        return _EncryptionPassword;
      }
      set
      {
        _EncryptionPassword = value;
      }
    }

    private DateTime? _LastLoadModifiedDate;

    public DateTime? LastLoadModifiedDate
    {
      get
      {
        return _LastLoadModifiedDate;
      }
      // Only derived classes can set this. Refresh compares the file's current write time against
      // it.
      protected set
      {
        _LastLoadModifiedDate = value;
      }
    }

    private bool _CreateBackup;

    public bool CreateBackup
    {
      get
      {
        return _CreateBackup;
      }
      set
      {
        _CreateBackup = value;
      }
    }

    public abstract void Save();

    public void Load()
    {
      Load(false, false);
    }

    public void Load(bool IgnoreNonExistantFile)
    {
      Load(IgnoreNonExistantFile, false);
    }

    public abstract void Load(bool IgnoreNonExistantFile, bool AddToSettings);

    private DateTime? CheckModifiedDate()
    {
      var fileInfo = FileTools.GetFileInfo(FileName, true);

      // A null file info is treated as a missing file.
      if (fileInfo == null)
        return null;
      return fileInfo.LastWriteTimeLocal;
    }

    public bool Refresh(DateTime? PreviousModifiedDate = null)
    {
      if (PreviousModifiedDate == null)
        PreviousModifiedDate = LastLoadModifiedDate;
      // With no known previous time, the file is always reloaded. Example: a previous time of
      // 10:00 with the file still at 10:00 returns false. A missing file yields null, which
      // differs from the previous time, so Load runs with IgnoreNonExistantFile true.
      if (PreviousModifiedDate != null)
      {
        if (CheckModifiedDate() == PreviousModifiedDate)
          return false;
      }
      Load(true);
      return true;
    }

    public abstract void Reset(bool Changed);

    public void Reset()
    {
      Reset(false);
    }

    public void Delete()
    {
      // The file is deleted before Reset, so the in-memory settings are reset as well.
      FileTools.DeleteFile(FileName);
      Reset();
    }

  }

}
