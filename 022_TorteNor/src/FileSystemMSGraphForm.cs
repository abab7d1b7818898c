/*
 * Sets up a Microsoft Graph (OneDrive) sync location. It connects with saved or new credentials,
 * lists the account's drives and lets the user pick a folder on the chosen drive. OnShowing copies
 * the user id and tokens from the edited file system into fields and, if a user id exists, tries a
 * quiet connect. Connect builds a separate test file system from those fields, fills the drive
 * list and gives that connection to the folder picker. OnValid connects interactively when needed
 * and only then writes the credentials and the combined root back to FS.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.WinTree;

using LorneTor;

namespace TorteNor
{
  public partial class FileSystemMSGraphForm:FileSystemBaseForm
  {
    /// <summary>
    /// Connection used for testing and for folder browsing; null means not connected, which makes
    /// OnSetOptions disable the drive and folder controls.
    /// </summary>
    private FileSystemMSGraphTorteNor _TestFS;
    /// <summary>
    /// Working copies of the credentials: loaded from FS when shown, replaced by the test
    /// connection's values after each successful connect, and written back to FS only in OnValid.
    /// </summary>
    private string _UserId;
    private string _RefreshToken;
    private string _AccessToken;
    /// <summary>
    /// True while Connect rebuilds the drive list, so cmbDrive_SelectedIndexChanged ignores the
    /// interim selections.
    /// </summary>
    private bool _Connecting;
    /// <summary>
    /// Set by Reset Connection and handed to the next test connection once, then cleared.
    /// </summary>
    private bool _ForceLogin;

    public FileSystemMSGraphForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Casts the base form's FileSystem, so this form only works when it edits a
    /// FileSystemMSGraphTorteNor.
    /// </summary>
    public FileSystemMSGraphTorteNor FS
    {
      get { return (FileSystemMSGraphTorteNor)FileSystem; }
    }

    //============================================================================
    protected override void OnShowing(AdvancedFormShowingEventArgs e)
    {
      base.OnShowing(e);

      FS.CheckRootForLocation();

      _UserId = FS.ConnectionUserName;
      _RefreshToken = FS.RefreshToken;
      _AccessToken = FS.AccessToken;

      labUserId.Text = _UserId;

      dePath.DirectoryName = FS.RootDirectory;

      SetOptions();

      // A saved user id means earlier credentials exist, so a silent connect is tried; its error
      // message is dropped and a failure just leaves the drive and folder controls disabled.
      if(!string.IsNullOrEmpty(_UserId))
      {
        string ErrorMessage;

        Connect(out ErrorMessage);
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

    protected override void OnSetOptions()
    {
      base.OnSetOptions();

      // The folder picker needs a chosen drive, so it is enabled only when the drive list is
      // enabled and shows a value.
      labDrive.Enabled = cmbDrive.Enabled = (_TestFS!=null);
      labFolder.Enabled = dePath.Enabled = cmbDrive.Enabled && cmbDrive.Text!=string.Empty;
    }

    protected override bool OnValid()
    {
      if(!ValidControls())
      {
        return false;
      }

      // Saving without a live test connection forces an interactive connect, because the drive id
      // in the stored root is read from _TestFS.
      if(_TestFS == null)
      {
        if(!ConnectInteractive())
        {
          return false;
        }
      }

      FS.ConnectionUserName = _UserId;
      FS.RefreshToken = _RefreshToken;
      FS.AccessToken = _AccessToken;

      // The stored root combines drive and folder, e.g. drive id "abc" and folder "/Docs" give
      // "OneDrive:abc:/Docs".
      FS.RootDirectory = "OneDrive:" + _TestFS.DriveId + ":" + dePath.DirectoryName;

      return true;
    }

    //============================================================================
    private bool Connect(out string ErrorMessage)
    {
      // Any earlier test connection is dropped first, so a failure below leaves _TestFS null
      // rather than stale.
      CloseConnection();
      ErrorMessage = "";

      if(!ValidControls())
      {
        return false;
      }

      _TestFS = new FileSystemMSGraphTorteNor();
      _TestFS.ConnectionUserName = _UserId;
      _TestFS.RefreshToken = _RefreshToken;
      _TestFS.AccessToken = _AccessToken;

      try
      {
        AppStatus.BusyOn("Contacting Microsoft...");
        _Connecting = true;

        try
        {
          // The force-login request is used up here, so only the one connect after a reset forces
          // a new login.
          _TestFS.ForceLogin = _ForceLogin;
          _ForceLogin = false;

          // Try to open the connection.  This will fail if the credentials
          // are not valid.

          _TestFS.OpenConnection();

          // Keeps the user's drive across reconnects: the current selection wins, otherwise the
          // drive saved in FS; if neither is set after the list is rebuilt, the first drive is
          // chosen.
          string SelectedDrive = null;
          if(cmbDrive.SelectedIndex > -1)
          {
            SelectedDrive = cmbDrive.SelectedValue.ToString();
          }

          if(string.IsNullOrEmpty(SelectedDrive))
          {
            SelectedDrive = FS.DriveId;
          }

          cmbDrive.Items.Clear();
          foreach(KeyValuePair<string,string> KV in _TestFS.ListDrives())
          {
            // Drive ids go into Values and display names into Items at the same positions, so
            // SelectedValue gives the id of the shown name.
            cmbDrive.Values.Add(KV.Key);
            cmbDrive.Items.Add(KV.Value);
          }

          if(!string.IsNullOrEmpty(SelectedDrive))
          {
            cmbDrive.SelectedValue = SelectedDrive;
          }

          if(cmbDrive.Items.Count > 0 && cmbDrive.SelectedIndex < 0)
          {
            cmbDrive.SelectedIndex = 0;
          }

          // The connection may have refreshed the tokens or resolved the user, so the fields take
          // its values.
          _UserId = _TestFS.ConnectionUserName;
          _RefreshToken = _TestFS.RefreshToken;
          _AccessToken = _TestFS.AccessToken;

          labUserId.Text = _UserId;
        }
        finally
        {
          _Connecting = false;
          AppStatus.BusyOff();
        }
      }
      catch(Exception ex)
      {
        // Errors during cleanup are swallowed so that the original exception's message is the one
        // returned to the caller.
        try
        {
          _TestFS.CloseConnection();
          _TestFS = null;
          SetOptions();
        }
        catch
        {
        }

        ErrorMessage = ex.Message;

        return false;
      }

      // Reached only on success; the test connection and the folder picker are pointed at the
      // selected drive.
      _TestFS.DriveId = Convert.ToString(cmbDrive.SelectedValue);

      dePath.FileSystem = (GenericFileSystem)_TestFS;
      SetOptions();

      return true;
    }

    /// <summary>
    /// Closes the test file system only if it is connected and ignores errors while closing; in
    /// every case it clears the field and refreshes control states.
    /// </summary>
    private void CloseConnection()
    {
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
        }
      }

      _TestFS = null;
      SetOptions();
    }

    /// <summary>
    /// Tells the user about the browser login, then runs Connect and shows any failure; returns
    /// whether a connection now exists.
    /// </summary>
    private bool ConnectInteractive()
    {
      Prompt.Info("TORTALIX Sync will attempt to contact Microsoft.  If your Web browser is not already running, it will be started." +
        Environment.NewLine + Environment.NewLine + 
        "Login to your account with an ID and password, and allow TORTALIX Sync access to your account." +
        Environment.NewLine + Environment.NewLine + 
        "When prompted, you should copy into your clipboard (do not close the browser) so TORTALIX Sync can retrieve it to complete the authorization process.", true);

      string ErrorMessage;

      if(!Connect(out ErrorMessage))
      {
        Prompt.Error(ErrorMessage);
        return false;
      }

      return true;
    }

    //============================================================================
    private void butConnect_Click(System.Object sender,System.EventArgs e)
    {
      ConnectInteractive();
    }


    //============================================================================
    private void butSkyDrive_Click(object sender,EventArgs e)
    {
      FileTools.RunFile("https://drive.live.com/");
    }


    //============================================================================
    private void butResetConnection_Click(object sender,EventArgs e)
    {
      // Clearing the credentials and setting _ForceLogin makes the next connect start a fresh
      // login instead of reusing tokens.
      _UserId = null;
      _RefreshToken = null;
      _AccessToken = null;
      labUserId.Text = _UserId;
      _ForceLogin = true;

      ConnectInteractive();
    }

    private void cmbDrive_SelectedIndexChanged(object sender,EventArgs e)
    {
      // Selection changes made by Connect while it refills the list are ignored.
      if(_Connecting)
        return;

      // Switching drives makes the old folder meaningless, so the path resets to the drive root.
      _TestFS.DriveId = cmbDrive.SelectedValue.ToString();
      dePath.DirectoryName = "/";
    }

    private void lnkPrivacyPolicy_LinkClicked(object sender,LinkLabelLinkClickedEventArgs e)
    {
      FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
    }
  }
}
