/*
 * A settings form for a multi-location file system. OnShowing clones FS into _WorkFS, and all add,
 * edit, delete and move actions work on that clone, so FS is not touched until OnValid copies the
 * results back. The virtual tree lists the clone's members with their description, root and free
 * space. Connect opens a second clone, _TestFS, as a trial connection. While _TestFS exists, the
 * folder picker is enabled and browses through it. Free space for each member is read once through
 * a short-lived cloned connection and then cached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using TORTALIX.General;
using TORTALIX.WinControls;
using Infralution.Controls.VirtualTree;

namespace TorteNor
{

  public class FileSystemMultiForm : FileSystemBaseForm
  {

    #region Member Variables
    /// <summary>
    /// Editable copy of FS. The tree is bound to its member list, and OnValid copies clones of its
    /// members back into FS.
    /// </summary>
    private FileSystemMulti _WorkFS;
    /// <summary>
    /// Open trial connection cloned from _WorkFS by Connect. Null means there is no tested
    /// connection, which disables the folder picker and makes OnValid connect first.
    /// </summary>
    private FileSystemMulti _TestFS;
    /// <summary>
    /// True only while _TestFS.OpenConnection runs; the finally block clears it even when opening
    /// throws.
    /// </summary>
    private bool _Connecting;
    /// <summary>
    /// Free bytes per member, keyed by the member instance. Only successful lookups are stored, and
    /// DeleteDrive removes the entry of the member it deletes.
    /// </summary>
    private Dictionary<GenericFileSystem, long> _FreeSpaceCache;
    #endregion

    public FileSystemMultiForm()
    {
      rE4lpnT863QnijKQK5.hHEYokUTtehNq5ji0d.Q14EQXKzm7Jnb();
      _FreeSpaceCache = new Dictionary<GenericFileSystem, long>();
      InitializeComponent();
    }

    #region Public properties
    /// <summary>
    /// Cast view of the base form's FileSystem; the cast throws if the form was given a different
    /// file system type.
    /// </summary>
    public FileSystemMulti FS
    {
      get { return (FileSystemMulti)this.FileSystem; }
    }
    #endregion

    #region Base Class overrides

    /// <summary>
    /// CheckRootForLocation runs on FS before cloning so the clone carries its result. An automatic
    /// connect is tried only when a drive id and at least one member exist. Its error text is
    /// discarded, so a failure just leaves the folder picker disabled.
    /// </summary>
    protected override void OnShowing(AdvancedFormShowingEventArgs e)
    {
      base.OnShowing(e);
      FS.CheckRootForLocation();
      _WorkFS = (FileSystemMulti)FS.Clone();
      vtDrives.DataSource = _WorkFS.FileSystems;
      txtDriveId.Text = _WorkFS.DriveId;
      dePath.DirectoryName = FS.RootDirectory;
      SetOptions();
      if(!string.IsNullOrEmpty(_WorkFS.DriveId) && _WorkFS.FileSystems.Count > 0)
      {
        string err;
        Connect(out err);
      }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
    }

    protected override void OnFocusFirstControl()
    {
      base.OnFocusFirstControl();
    }

    /// <summary>
    /// Move up needs an index above 0, and move down needs an index below Count-1. This keeps the
    /// Insert positions in MoveDriveUp/Down within range. With 3 members and index 2 selected, only
    /// up is enabled.
    /// </summary>
    protected override void OnSetOptions()
    {
      base.OnSetOptions();
      labFolder.Enabled = dePath.Enabled = _TestFS != null;
      butTransformEdit.Enabled = butTransformDelete.Enabled = SelectedDrive != null;
      butTransformMoveUp.Enabled = SelectedDrive != null && _WorkFS.FileSystems.IndexOf(SelectedDrive) > 0;
      butTransformMoveDown.Enabled = SelectedDrive != null && _WorkFS.FileSystems.IndexOf(SelectedDrive) < _WorkFS.FileSystems.Count - 1;
    }

    /// <summary>
    /// Returns false and leaves FS unchanged if validation or connecting fails. Otherwise the root
    /// directory, drive id and member list of FS are replaced.
    /// </summary>
    protected override bool OnValid()
    {
      //Validate
      if(!ValidControls())
      {
        return false;
      }

      //Test connection if not done manually
      if(_TestFS == null)
      {
        if(!ConnectInteractive())
        {
          return false;
        }
      }

      //Update the file system parameters
      FS.RootDirectory = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8516) + txtDriveId.Text + dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1160) + dePath.DirectoryName;
      // DriveId is taken from txtDriveId, the same text used for the root directory above.
      FS.DriveId = txtDriveId.Text;
      // FS gets clones rather than the working instances, so FS and _WorkFS share no member
      // objects afterwards.
      FS.FileSystems.Clear();
      foreach(GenericFileSystem wfs in _WorkFS.FileSystems)
      {
        FS.FileSystems.Add((GenericFileSystem)wfs.Clone());
      }

      //Successful
      return true;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Closes any earlier trial connection first, so at most one _TestFS is open. DriveId is copied
    /// into _WorkFS before cloning so the trial uses the current text. On failure the half-opened
    /// clone is closed with errors ignored, _TestFS is nulled and the exception message goes out
    /// through ErrorMessage. On success the folder picker is pointed at the new connection.
    /// </summary>
    private bool Connect(out string ErrorMessage)
    {
      //Close and setup
      CloseConnection();
      // ErrorMessage must be assigned on every path, and this value is what the caller receives
      // when ValidControls fails.
      ErrorMessage = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1166);

      //Validate
      if(!ValidControls())
      {
        return false;
      }

      //Make almost identical connection to file system we will return at the end of this procedure
      _WorkFS.DriveId = txtDriveId.Text;
      _TestFS = (FileSystemMulti)_WorkFS.Clone();

      //Attempt to connect
      try
      {
        AppStatus.BusyOn(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8542));
        _Connecting = true;
        // The inner finally restores the busy state and the flag before the outer catch runs, so
        // error handling never leaves the status stuck on busy.
        try
        {
          _TestFS.OpenConnection();
        }
        finally
        {
          _Connecting = false;
          AppStatus.BusyOff();
        }
      }
      catch(Exception e)
      {
        //Problem connecting
        try
        {
          _TestFS.CloseConnection();
        }
        catch
        {
          //Ignore problems closing the partially open connection
        }
        _TestFS = null;
        SetOptions();
        ErrorMessage = e.Message;
        return false;
      }
      
      //Make the directory tree use the new connection
      dePath.FileSystem = _TestFS;
      SetOptions();
      return true;
    }

    /// <summary>
    /// Closes only a connection reporting Connected, and swallows errors from closing. _TestFS is
    /// nulled and options refreshed in every case.
    /// </summary>
    private void CloseConnection()
    {
      //Close and setup
      if(_TestFS != null)
      {
        try
        {
          if(_TestFS.Connected)
          {
            _TestFS.CloseConnection();
          }
        }
        catch
        {
          //Ignore errors trying to close non-live connections
        }
      }
      _TestFS = null;
      SetOptions();

    }

    /// <summary>
    /// Same as Connect, but shows the error to the user; used by the Connect button and by OnValid.
    /// </summary>
    private bool ConnectInteractive()
    {
      //Try to connect
      string err;
      if(!Connect(out err))
      {
        //Failed so show error and give up
        Prompt.Error(err);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns an empty string when the lookup fails, so an unreachable member shows a blank free
    /// space cell.
    /// </summary>
    private string GetFreeSpaceDisplay(GenericFileSystem FS)
    {
      //Get the free space on the remote drive from our cache if we have it, or from the actual remote drive if we don't
      long? bytes = GetFreeSpace(FS);
      if(bytes.HasValue)
      {
        //Convert to a display format
        return FileTools.BytesToDispStr(bytes.Value);
      }
      return string.Empty;
    }

    /// <summary>
    /// A cache hit returns at once. On a miss a clone is opened, so the listed member itself stays
    /// unconnected, and the finally block closes the clone whether or not the lookup worked.
    /// Failures return null and are not cached, so they are retried the next time the cell is asked
    /// for. EditDrive swaps in a new instance, so an edited member is looked up afresh.
    /// </summary>
    private long? GetFreeSpace(GenericFileSystem FS)
    {
      //Get the free space on the remote drive from our cache if we have it, or from the actual remote drive if we don't
      long bytes;
      if(_FreeSpaceCache.TryGetValue(FS, out bytes))
      {
        return bytes;
      }
      GenericFileSystem gfs = (GenericFileSystem)FS.Clone();
      try
      {
        gfs.OpenConnection();
        bytes = gfs.DirectoryFreeSpace();
        _FreeSpaceCache.Add(FS, bytes);
      }
      catch(Exception)
      {
        //Failed to find space on the drive
        return null;
      }
      finally
      {
        try
        {
          gfs.CloseConnection();
        }
        catch
        {
          //Ignore errors closing the lookup connection
        }
      }
      return bytes;
    }

    private void RefreshDrivesDisplay()
    {
      vtDrives.UpdateRows();
      SetOptions();
    }

    /// <summary>
    /// Null when no row has focus.
    /// </summary>
    private GenericFileSystem FocusedDrive { get { return vtDrives.FocusRow != null ? (GenericFileSystem)vtDrives.FocusRow.Item : null; } }
    /// <summary>
    /// Null when no row is selected; setting it selects the matching row.
    /// </summary>
    private GenericFileSystem SelectedDrive
    {
      get { return (GenericFileSystem)vtDrives.SelectedItem; } 
      set { vtDrives.SelectedItem = value; }
    }
    #endregion

    #region Event handlers
    /// <summary>
    /// Called for each cell the tree shows. The free space column calls GetFreeSpace, which may
    /// open a connection the first time a row appears.
    /// </summary>
    private void vtDrives_GetCellData(object sender, GetCellDataEventArgs e)
    {
      //Return the appropriate cell data depending on the row and column
      GenericFileSystem row = (GenericFileSystem)e.Row.Item;
      if(e.Column == tcLocationType)
      {
        e.CellData.Value = row.Description;
      }
      else if(e.Column == tcRoot)
      {
        e.CellData.Value = row.RootDirectory;
      }
      else if(e.Column == tcFreeSpace)
      {
        e.CellData.Value = GetFreeSpaceDisplay(row);
      }
    }

    /// <summary>
    /// Only the hidden root row, at level 0, gets children, so the tree is a flat list of members.
    /// </summary>
    private void vtDrives_GetChildren(object sender, GetChildrenEventArgs e)
    {
      //Return an list of the file systems in this multi form, which become the vurtual tree rows
      if(e.Row.Level != 0)
      {
        return;
      }
      e.Children = _WorkFS.FileSystems;
    }

    private void vtDrives_GetRowData(object sender, GetRowDataEventArgs e)
    {
      //Nothing to return here
    }

    private void vtDrives_CellDoubleClick(object sender, EventArgs e)
    {
      EditDrive();
    }

    private void vtDrives_DeleteItem(object sender, EventArgs e)
    {
      DeleteDrive();
    }

    private void vtDrives_Enter(object sender, EventArgs e)
    {
      SetOptions();
    }

    private void vtDrives_SelectionChanged(object sender, EventArgs e)
    {
      SetOptions();
    }

    /// <summary>
    /// A confirmed new member is appended at the end of the list; a cancelled dialog changes
    /// nothing.
    /// </summary>
    private void AddDrive()
    {
      //Configure the new drive
      using(MultiDriveLocationForm frm = new MultiDriveLocationForm())
      {
        frm.LeftSide = LeftSide;
        if(frm.ShowDialog() != DialogResult.OK)
        {
          //Cancelled so give up
          return;
        }
        _WorkFS.FileSystems.Add(frm.FileSystem);
      }

      //Close any test connection since it is now invalid
      _TestFS = null;

      //Refresh the display and make the newly added drive the selected one
      RefreshDrivesDisplay();
      // Selecting comes after the refresh so the new row already exists in the tree.
      SelectedDrive = _WorkFS.FileSystems[_WorkFS.FileSystems.Count-1]; //set last drive as selected
    }

    /// <summary>
    /// The dialog edits a clone, so cancelling leaves the member untouched. On OK the returned
    /// object replaces the old one at the same index, keeping the order.
    /// </summary>
    private void EditDrive(GenericFileSystem FileSystem)
    {
      //Edit the drive parameters
      using(MultiDriveLocationForm frm = new MultiDriveLocationForm())
      {
        //Configure old drive details
        frm.LeftSide = LeftSide;
        frm.FileSystem = (GenericFileSystem)FileSystem.Clone();
        if(frm.ShowDialog() != DialogResult.OK)
        {
          //Cancelled so give up
          return;
        }

        //Update to the transformation details
        _WorkFS.FileSystems[_WorkFS.FileSystems.IndexOf(FileSystem)] = frm.FileSystem;
      }

      //Close any test connection since it is now invalid
      _TestFS = null;

      //Refresh the display
      RefreshDrivesDisplay();
    }

    private void EditDrive()
    {
      EditDrive(SelectedDrive);
    }

    /// <summary>
    /// The cache entry is removed along with the member so it does not stay keyed to a deleted
    /// instance.
    /// </summary>
    private void DeleteDrive()
    {
      //Confirm
      if(!Prompt.Confirm(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8606) + SelectedDrive.Description + dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8668)))
      {
        return;
      }
      //Delete
      _FreeSpaceCache.Remove(SelectedDrive);
      _WorkFS.FileSystems.Remove(SelectedDrive);
      RefreshDrivesDisplay();
    }

    /// <summary>
    /// Removing and reinserting one place earlier swaps the member with the one before it. With
    /// A,B,C and B at index 1, removing gives A,C and inserting at 0 gives B,A,C.
    /// </summary>
    private void MoveDriveUp()
    {
      //Get specified drive and move up
      GenericFileSystem wfs = SelectedDrive;
      int i = _WorkFS.FileSystems.IndexOf(wfs);
      _WorkFS.FileSystems.RemoveAt(i);
      _WorkFS.FileSystems.Insert(i-1, wfs);
      RefreshDrivesDisplay();
    }

    /// <summary>
    /// With A,B,C and B at index 1, removing gives A,C and inserting at 2 gives A,C,B.
    /// </summary>
    private void MoveDriveDown()
    {
      //Get specified drive and move down
      GenericFileSystem wfs = SelectedDrive;
      int i = _WorkFS.FileSystems.IndexOf(wfs);
      _WorkFS.FileSystems.RemoveAt(i);
      _WorkFS.FileSystems.Insert(i+1, wfs);
      RefreshDrivesDisplay();
    }

    private void butTransformAdd_Click(object sender, EventArgs e)
    {
      AddDrive();
    }

    private void butTransformEdit_Click(object sender, EventArgs e)
    {
      EditDrive();
    }

    private void butTransformDelete_Click(object sender, EventArgs e)
    {
      DeleteDrive();
    }

    private void butTransformMoveUp_Click(object sender, EventArgs e)
    {
      MoveDriveUp();
    }

    private void butTransformMoveDown_Click(object sender, EventArgs e)
    {
      MoveDriveDown();
    }

    /// <summary>
    /// Validation is checked here first, so only connection errors reach ConnectInteractive's
    /// prompt.
    /// </summary>
    private void butConnect_Click(object sender, EventArgs e)
    {
      //Validate first
      if(!ValidControls())
      {
        return;
      }
      ConnectInteractive();
    }


    #endregion
   
    #region Designer stuff

    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. The tree's columns are added in this order: location type, root, free
    /// space. The tree's data and selection handlers are also attached here.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSystemMultiForm));
      this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
      this.labDriveId = new TORTALIX.WinControls.AdvancedLabel();
      this.txtDriveId = new TORTALIX.WinControls.AdvancedTextBox();
      this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
      this.vtDrives = new TORTALIX.WinTree.AdvancedVirtualTree();
      this.tcLocationType = new Infralution.Controls.VirtualTree.Column();
      this.tcRoot = new Infralution.Controls.VirtualTree.Column();
      this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
      this.butTransformMoveDown = new TORTALIX.WinControls.AdvancedButton();
      this.butTransformMoveUp = new TORTALIX.WinControls.AdvancedButton();
      this.butTransformDelete = new TORTALIX.WinControls.AdvancedButton();
      this.butTransformEdit = new TORTALIX.WinControls.AdvancedButton();
      this.butTransformAdd = new TORTALIX.WinControls.AdvancedButton();
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
      this.dePath = new TORTALIX.WinTree.GFSDirEdit();
      this.labFolder = new TORTALIX.WinControls.AdvancedLabel();
      this.butConnect = new TORTALIX.WinControls.AdvancedButton();
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new TORTALIX.WinControls.AdvancedLabel();
      this.tcFreeSpace = new Infralution.Controls.VirtualTree.Column();
      ((System.ComponentModel.ISupportInitialize)(this.vtDrives)).BeginInit();
      this.SuspendLayout();
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.Location = new System.Drawing.Point(108, 9);
      this.advancedLabel1.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(2554);
      this.advancedLabel1.Size = new System.Drawing.Size(565, 41);
      this.advancedLabel1.TabIndex = 58;
      this.advancedLabel1.Text = resources.GetString(dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8674));
      // 
      // labDriveId
      // 
      this.labDriveId.AutoSize = true;
      this.labDriveId.Location = new System.Drawing.Point(58, 71);
      this.labDriveId.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8716);
      this.labDriveId.Size = new System.Drawing.Size(44, 13);
      this.labDriveId.TabIndex = 59;
      this.labDriveId.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8740);
      // 
      // txtDriveId
      // 
      this.txtDriveId.Location = new System.Drawing.Point(108, 67);
      this.txtDriveId.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8760);
      this.txtDriveId.Required = true;
      this.txtDriveId.Size = new System.Drawing.Size(100, 20);
      this.txtDriveId.TabIndex = 0;
      // 
      // advancedLabel2
      // 
      this.advancedLabel2.AutoSize = true;
      this.advancedLabel2.Location = new System.Drawing.Point(108, 51);
      this.advancedLabel2.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(3016);
      this.advancedLabel2.Size = new System.Drawing.Size(416, 13);
      this.advancedLabel2.TabIndex = 61;
      this.advancedLabel2.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8784);
      // 
      // vtDrives
      // 
      this.vtDrives.AllowDrop = true;
      this.vtDrives.AllowMultiSelect = false;
      this.vtDrives.Columns.Add(this.tcLocationType);
      this.vtDrives.Columns.Add(this.tcRoot);
      this.vtDrives.Columns.Add(this.tcFreeSpace);
      this.vtDrives.Location = new System.Drawing.Point(108, 93);
      this.vtDrives.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8972);
      this.vtDrives.ShowRootRow = false;
      this.vtDrives.Size = new System.Drawing.Size(498, 89);
      this.vtDrives.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
      this.vtDrives.TabIndex = 1;
      this.vtDrives.DeleteItem += new System.EventHandler(this.vtDrives_DeleteItem);
      this.vtDrives.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtDrives_GetRowData);
      this.vtDrives.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtDrives_GetCellData);
      this.vtDrives.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtDrives_GetChildren);
      this.vtDrives.SelectionChanged += new System.EventHandler(this.vtDrives_SelectionChanged);
      this.vtDrives.CellDoubleClick += new System.EventHandler(this.vtDrives_CellDoubleClick);
      this.vtDrives.Enter += new System.EventHandler(this.vtDrives_Enter);
      // 
      // tcLocationType
      // 
      this.tcLocationType.Caption = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(8992);
      this.tcLocationType.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      this.tcLocationType.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9022);
      this.tcLocationType.Sortable = false;
      this.tcLocationType.Width = 200;
      // 
      // tcRoot
      // 
      this.tcRoot.Caption = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(354);
      this.tcRoot.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      this.tcRoot.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9054);
      this.tcRoot.Sortable = false;
      this.tcRoot.Width = 200;
      // 
      // advancedLabel3
      // 
      this.advancedLabel3.AutoSize = true;
      this.advancedLabel3.Location = new System.Drawing.Point(65, 93);
      this.advancedLabel3.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(7248);
      this.advancedLabel3.Size = new System.Drawing.Size(37, 13);
      this.advancedLabel3.TabIndex = 63;
      this.advancedLabel3.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9070);
      // 
      // butTransformMoveDown
      // 
      this.butTransformMoveDown.Location = new System.Drawing.Point(625, 209);
      this.butTransformMoveDown.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9086);
      this.butTransformMoveDown.Size = new System.Drawing.Size(75, 23);
      this.butTransformMoveDown.TabIndex = 6;
      this.butTransformMoveDown.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9130);
      this.butTransformMoveDown.Click += new System.EventHandler(this.butTransformMoveDown_Click);
      // 
      // butTransformMoveUp
      // 
      this.butTransformMoveUp.Location = new System.Drawing.Point(625, 180);
      this.butTransformMoveUp.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9152);
      this.butTransformMoveUp.Size = new System.Drawing.Size(75, 23);
      this.butTransformMoveUp.TabIndex = 5;
      this.butTransformMoveUp.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9192);
      this.butTransformMoveUp.Click += new System.EventHandler(this.butTransformMoveUp_Click);
      // 
      // butTransformDelete
      // 
      this.butTransformDelete.Location = new System.Drawing.Point(625, 151);
      this.butTransformDelete.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9210);
      this.butTransformDelete.Size = new System.Drawing.Size(75, 23);
      this.butTransformDelete.TabIndex = 4;
      this.butTransformDelete.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9250);
      this.butTransformDelete.Click += new System.EventHandler(this.butTransformDelete_Click);
      // 
      // butTransformEdit
      // 
      this.butTransformEdit.Location = new System.Drawing.Point(625, 122);
      this.butTransformEdit.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9266);
      this.butTransformEdit.Size = new System.Drawing.Size(75, 23);
      this.butTransformEdit.TabIndex = 3;
      this.butTransformEdit.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9302);
      this.butTransformEdit.Click += new System.EventHandler(this.butTransformEdit_Click);
      // 
      // butTransformAdd
      // 
      this.butTransformAdd.Location = new System.Drawing.Point(625, 93);
      this.butTransformAdd.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9314);
      this.butTransformAdd.Size = new System.Drawing.Size(75, 23);
      this.butTransformAdd.TabIndex = 2;
      this.butTransformAdd.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9348);
      this.butTransformAdd.Click += new System.EventHandler(this.butTransformAdd_Click);
      // 
      // labSelectTheTopLevelFolderThatYouWantToSyncWith
      // 
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.AutoSize = true;
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Location = new System.Drawing.Point(108, 232);
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1960);
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Size = new System.Drawing.Size(253, 13);
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.TabIndex = 71;
      this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(2058);
      // 
      // dePath
      // 
      this.dePath.BackColor = System.Drawing.SystemColors.Window;
      this.dePath.FileSystem = null;
      this.dePath.Location = new System.Drawing.Point(108, 251);
      this.dePath.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(2170);
      this.dePath.Required = true;
      this.dePath.Size = new System.Drawing.Size(488, 20);
      this.dePath.TabIndex = 8;
      this.dePath.TextBackColor = System.Drawing.SystemColors.Window;
      this.dePath.TextForeColor = System.Drawing.SystemColors.WindowText;
      // 
      // labFolder
      // 
      this.labFolder.AutoSize = true;
      this.labFolder.Location = new System.Drawing.Point(66, 255);
      this.labFolder.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(2186);
      this.labFolder.Size = new System.Drawing.Size(36, 13);
      this.labFolder.TabIndex = 70;
      this.labFolder.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(2208);
      // 
      // butConnect
      // 
      this.butConnect.Location = new System.Drawing.Point(108, 206);
      this.butConnect.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1918);
      this.butConnect.Size = new System.Drawing.Size(75, 23);
      this.butConnect.TabIndex = 7;
      this.butConnect.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1942);
      this.butConnect.Click += new System.EventHandler(this.butConnect_Click);
      // 
      // labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
      // 
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new System.Drawing.Point(108, 190);
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(1548);
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new System.Drawing.Size(442, 13);
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 73;
      this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9358);
      // 
      // tcFreeSpace
      // 
      this.tcFreeSpace.Caption = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9550);
      this.tcFreeSpace.CellStyle.VertAlignment = System.Drawing.StringAlignment.Near;
      this.tcFreeSpace.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
      this.tcFreeSpace.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9574);
      this.tcFreeSpace.Width = 70;
      // 
      // FileSystemMultiForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(712, 283);
      this.Controls.Add(this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
      this.Controls.Add(this.butConnect);
      this.Controls.Add(this.labSelectTheTopLevelFolderThatYouWantToSyncWith);
      this.Controls.Add(this.dePath);
      this.Controls.Add(this.labFolder);
      this.Controls.Add(this.butTransformMoveDown);
      this.Controls.Add(this.butTransformMoveUp);
      this.Controls.Add(this.butTransformDelete);
      this.Controls.Add(this.butTransformEdit);
      this.Controls.Add(this.butTransformAdd);
      this.Controls.Add(this.advancedLabel3);
      this.Controls.Add(this.vtDrives);
      this.Controls.Add(this.advancedLabel2);
      this.Controls.Add(this.txtDriveId);
      this.Controls.Add(this.labDriveId);
      this.Controls.Add(this.advancedLabel1);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9600);
      this.Text = dg3ypDAonQcOidMs0w.WP6RZJql8gZrNhVA9v.L3hoFlcqP6(9600);
      ((System.ComponentModel.ISupportInitialize)(this.vtDrives)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private AdvancedLabel advancedLabel1;
    private AdvancedLabel labDriveId;
    private AdvancedTextBox txtDriveId;
    private AdvancedLabel advancedLabel2;
    private TORTALIX.WinTree.AdvancedVirtualTree vtDrives;
    private AdvancedLabel advancedLabel3;
    private AdvancedButton butTransformMoveDown;
    private AdvancedButton butTransformMoveUp;
    private AdvancedButton butTransformDelete;
    private AdvancedButton butTransformEdit;
    private AdvancedButton butTransformAdd;
    private AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
    private TORTALIX.WinTree.GFSDirEdit dePath;
    private AdvancedLabel labFolder;
    private Infralution.Controls.VirtualTree.Column tcLocationType;
    private Infralution.Controls.VirtualTree.Column tcRoot;
    private AdvancedButton butConnect;
    private AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
    private Infralution.Controls.VirtualTree.Column tcFreeSpace;

    #endregion

  }
}
