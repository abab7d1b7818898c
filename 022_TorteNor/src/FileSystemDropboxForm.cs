/*
 * Edits the connection settings of a Dropbox-backed file system held by the base form. On showing,
 * the stored account id and tokens are copied into fields, and if an id exists a separate test
 * instance is connected with them. The folder picker is enabled only while that test instance
 * exists, and it browses through it. OnValid requires a live test connection, prompting for one if
 * needed, before writing the id, tokens and chosen folder back to the edited file system.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TORTALIX.WinControls;
using TORTALIX.General;
using TORTALIX.Company;

namespace TorteNor
   {
   public class FileSystemDropboxForm : FileSystemBaseForm
      {
      /// <summary>
      /// Test connection kept apart from the edited file system; it is non-null only after Connect
      /// succeeds, and its presence enables the folder controls.
      /// </summary>
      private LorneTor.FileSystemDropboxTorteNor _TestFS;

      /// <summary>
      /// Working copy of the account id; FS is updated from it only in OnValid.
      /// </summary>
      private string _DropboxUserId;

      private string _AccessToken;
      private string _RefreshToken;
      /// <summary>
      /// True only while OpenConnection runs; the finally block resets it, so an exception cannot
      /// leave it set.
      /// </summary>
      private bool _Connecting;

      #region Constructor
      public FileSystemDropboxForm()
         {
         InitializeComponent();
         }
      #endregion

      #region Public Properties
      /// <summary>
      /// Casts the base form's FileSystem, so it throws InvalidCastException if the form is given
      /// any other file system type.
      /// </summary>
      public LorneTor.FileSystemDropboxTorteNor FS
         { get { return (LorneTor.FileSystemDropboxTorteNor) FileSystem; } }
      #endregion

      #region Form events
      protected override void OnShowing( AdvancedFormShowingEventArgs e )
         {
         base.OnShowing( e );

         // ensure our path is valid
         FS.CheckRootForLocation();

         // show connection properties
         _DropboxUserId = FS.ConnectionUserName;

         // Tokens are copied alongside the id so Connect can reuse an earlier login without
         // prompting.
         _AccessToken = FS.AccessToken;
         _RefreshToken = FS.RefreshToken;

         labUserId.Text = _DropboxUserId;
         labName.Text = string.Empty;

         dePath.DirectoryName = FS.RootDirectory;
         // Runs before any connect, so the folder controls start disabled until a connection
         // succeeds.
         SetOptions();

         // Auto-connects only when an id is stored. The error message is discarded, so a failure
         // just leaves the folder controls disabled.
         if( ! string.IsNullOrEmpty( _DropboxUserId ) )
            {
            Connect( out string errorMessage );
            }
         }

      protected override void OnShown( EventArgs e )
         {
         base.OnShown( e );
         }

      protected override void OnFocusFirstControl()
         {
         base.OnFocusFirstControl();
         }

      protected override void OnSetOptions()
         {
         base.OnSetOptions();

         // Folder label and picker follow whether a test connection exists.
         labFolder.Enabled = dePath.Enabled = ( _TestFS != null );
         }

      protected override bool OnValid()
         {
         if( ! ValidControls() )
            {
            return false;
            }

         // A user who never connected is prompted here; if that fails, OnValid returns false and
         // nothing is written to FS.
         if( _TestFS == null )
            {
            if( ! ConnectInteractive() )
               {
               return false;
               }
            }

         // Writes the values Connect refreshed, so tokens renewed while opening the connection are
         // persisted.
         FS.ConnectionUserName = _DropboxUserId;
         FS.AccessToken = _AccessToken;
         FS.RefreshToken = _RefreshToken;

         // The stored root is the chosen folder; the account id, which itself holds a colon
         // ("dbid:..."), is kept in ConnectionUserName above.
         FS.RootDirectory = dePath.DirectoryName;

         return true;
         }
      #endregion
                                               
      #region Connect/Close
      /// <summary>
      /// Returns true only when OpenConnection succeeded. ErrorMessage stays empty on success and
      /// when control validation fails; it holds the exception message only when connecting threw.
      /// </summary>
      private bool Connect( out string ErrorMessage )
         {
         // Dropping any earlier test instance first keeps a failed attempt from leaving a stale
         // connection enabling the picker.
         CloseConnection();
         ErrorMessage = string.Empty;

         if( ! ValidControls() )
            {
            return false;
            }

         _TestFS = new LorneTor.FileSystemDropboxTorteNor();
         _TestFS.ConnectionUserName = _DropboxUserId;
         _TestFS.AccessToken = _AccessToken;
         _TestFS.RefreshToken = _RefreshToken;

         try
            {
            AppStatus.BusyOn( "Connecting to Dropbox..." );

            _Connecting = true;
            try
               {
               _TestFS.OpenConnection();
               // Replaces the id with the account id reported after opening, and the tokens with
               // the instance's current values.
               _DropboxUserId = _TestFS.DropboxAccountId;
               _AccessToken = _TestFS.AccessToken;
               _RefreshToken = _TestFS.RefreshToken;

               labUserId.Text = _DropboxUserId;
               labName.Text = _TestFS.DropboxAccountName;
               }
            finally
               {
               _Connecting = false;
               AppStatus.BusyOff();
               }
            }
         catch( Exception ex )
            {
            // reset controls to unconnected state
            try
               {
               // Errors during cleanup are swallowed so that the original exception message is the
               // one reported.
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

         // The picker lists folders through the test connection.
         dePath.FileSystem = _TestFS;

         SetOptions();
         return true;
         }

      /// <summary>
      /// Close errors are ignored; the field is cleared and the controls disabled either way.
      /// </summary>
      private void CloseConnection()
         {
         if( _TestFS != null )
            {
            try
               {
               if( _TestFS.Connected )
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
      #endregion

      #region Connect if necessary
      /// <summary>
      /// Shows login instructions, then tries Connect, shows any error, and returns Connect's
      /// result.
      /// </summary>
      private bool ConnectInteractive()
         {
         TORTALIX.WinControls.Prompt.Info(
            "You will muck need to login to Dropbox" + System.Environment.NewLine + System.Environment.NewLine +
            "This will cause a Log Into Dropbox message to appear in your default web browser." + System.Environment.NewLine + System.Environment.NewLine +
            "I have signed in already so I suggest closing your browser, clicking the Connect button" + System.Environment.NewLine + System.Environment.NewLine +
            "when you have logged in the join will appear as usual in this grid.", true );

         if( !Connect( out string error ) )
            {
            TORTALIX.WinControls.Prompt.Error( error );
            return false;
            }

         return true;
         }
      #endregion

      #region Button Events
      private void butConnect_Click( object sender, EventArgs e )
         {
         ConnectInteractive();
         }

      private void butDropbox_Click( object sender, EventArgs e )
         {
         FileTools.RunFile( @"https://www.dropbox.com/" );
         }

      /// <summary>
      /// Clears the credentials so the next Connect starts with no id or tokens, then connects
      /// interactively at once.
      /// </summary>
      private void butResetConnection_Click( object sender, EventArgs e )
         {
         _DropboxUserId = null;
         _AccessToken = null;
         _RefreshToken = null;
         _TestFS = null;

         labUserId.Text = _DropboxUserId;
         labName.Text = string.Empty;

         SetOptions();
         ConnectInteractive();
         }

      private void lnkPrivacyPolicy_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
         {
         FileTools.RunFile( ProgramInfo.PrivacyPolicyURL );
         }
      #endregion

      #region Dispose
      /// <summary>
      /// Disposes designer components before the base form's own disposal.
      /// </summary>
      protected override void Dispose( bool disposing )
         {
         if( disposing && ( components != null ) )
            {
            components.Dispose();
            }
         base.Dispose( disposing );
         }
      #endregion
                
      #region Designer Code
      /// <summary>
      /// Designer-created controls; the click handlers above are wired to the buttons in
      /// InitializeComponent.
      /// </summary>
      private IContainer components = null;
      private AdvancedLabel labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith;
      private AdvancedButton butConnect;
      private AdvancedLabel labSelectTheTopLevelFolderThatYouWantToSyncWith;
      private TORTALIX.WinTree.GFSDirEdit dePath;
      private AdvancedLabel labFolder;

      private void InitializeComponent()
         {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSystemDropboxForm));
         labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith = new AdvancedLabel();
         butConnect = new AdvancedButton();
         labSelectTheTopLevelFolderThatYouWantToSyncWith = new AdvancedLabel();
         dePath = new TORTALIX.WinTree.GFSDirEdit();
         labFolder = new AdvancedLabel();
         advancedLabel1 = new AdvancedLabel();
         butDropbox = new AdvancedButton();
         butResetConnection = new AdvancedButton();
         advancedLabel2 = new AdvancedLabel();
         labConnectedMSLiveAccountDetails = new AdvancedLabel();
            labUserId = new AdvancedLabel();
         labName = new AdvancedLabel();
            advancedLabel3 = new AdvancedLabel();
            advancedLabel4 = new AdvancedLabel();
            this.SuspendLayout();
            // 
            // labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith
            // 
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.AutoSize = true;
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Location = new System.Drawing.Point(108, 81);
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Name = "labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith" +
                "";
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Size = new System.Drawing.Size(513, 13);
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.TabIndex = 34;
            this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith.Text = "When the previous Dropbox login steps are complete return here and click Connect, " +
                "you can then select which folder you want to sync with:";
            // 
            // butConnect
            // 
            this.butConnect.Location = new System.Drawing.Point(108, 97);
            this.butConnect.Name = "butConnect";
            this.butConnect.Size = new System.Drawing.Size(75, 23);
            this.butConnect.TabIndex = 1;
            this.butConnect.Text = "Con&nect";
            this.butConnect.Click += new System.EventHandler(this.butConnect_Click);
            // 
            // labSelectTheTopLevelFolderThatYouWantToSyncWith
            // 
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.AutoSize = true;
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Location = new System.Drawing.Point(108, 225);
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Name = "labSelectTheTopLevelFolderThatYouWantToSyncWith";
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Size = new System.Drawing.Size(253, 13);
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.TabIndex = 37;
            this.labSelectTheTopLevelFolderThatYouWantToSyncWith.Text = "Select the top level folder that you want to sync with:";
            // 
            // dePath
            // 
            this.dePath.BackColor = System.Drawing.SystemColors.Window;
            this.dePath.FileSystem = null;
            this.dePath.Location = new System.Drawing.Point(108, 244);
            this.dePath.Name = "dePath";
            this.dePath.Required = true;
            this.dePath.Size = new System.Drawing.Size(488, 20);
            this.dePath.TabIndex = 3;
            this.dePath.TextBackColor = System.Drawing.SystemColors.Window;
            this.dePath.TextForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // labFolder
            // 
            this.labFolder.AutoSize = true;
            this.labFolder.Location = new System.Drawing.Point(66, 248);
            this.labFolder.Name = "labFolder";
            this.labFolder.Size = new System.Drawing.Size(36, 13);
            this.labFolder.TabIndex = 36;
            this.labFolder.Text = "Folder";
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Location = new System.Drawing.Point(108, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(565, 41);
            this.advancedLabel1.TabIndex = 41;
            this.advancedLabel1.Text = resources.GetString("advancedLabel1.Text");
            // 
            // butDropbox
            // 
            this.butDropbox.Location = new System.Drawing.Point(108, 42);
            this.butDropbox.Name = "butDropbox";
            this.butDropbox.Size = new System.Drawing.Size(75, 23);
            this.butDropbox.TabIndex = 0;
            this.butDropbox.Text = "&Logon";
            this.butDropbox.Click += new System.EventHandler(this.butDropbox_Click);
            // 
            // butResetConnection
            // 
            this.butResetConnection.Location = new System.Drawing.Point(108, 187);
            this.butResetConnection.Name = "butResetConnection";
            this.butResetConnection.Size = new System.Drawing.Size(110, 23);
            this.butResetConnection.TabIndex = 2;
            this.butResetConnection.Text = "Reset Connectio&n...";
            this.butResetConnection.Click += new System.EventHandler(this.butResetConnection_Click);
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.Location = new System.Drawing.Point(108, 156);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(565, 28);
            this.advancedLabel2.TabIndex = 44;
            this.advancedLabel2.Text = "You only need to do these first steps once, unless you want to access a different" +
                " Dropbox account in which case you will need to Reset the connection:";
            // 
            // labConnectedMSLiveAccountDetails
            // 
            this.labConnectedMSLiveAccountDetails.AutoSize = true;
            this.labConnectedMSLiveAccountDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labConnectedMSLiveAccountDetails.Location = new System.Drawing.Point(202, 100);
            this.labConnectedMSLiveAccountDetails.Name = "labConnectedMSLiveAccountDetails";
            this.labConnectedMSLiveAccountDetails.Size = new System.Drawing.Size(210, 13);
            this.labConnectedMSLiveAccountDetails.TabIndex = 45;
            this.labConnectedMSLiveAccountDetails.Text = "Connected Dropbox account details:";
            // 
            // labUserId
            // 
            this.labUserId.AutoSize = true;
            this.labUserId.Location = new System.Drawing.Point(249, 116);
            this.labUserId.Name = "labUserId";
            this.labUserId.Size = new System.Drawing.Size(41, 13);
            this.labUserId.TabIndex = 46;
            this.labUserId.Text = "Not set";
            // 
            // labName
            // 
            this.labName.AutoSize = true;
            this.labName.Location = new System.Drawing.Point(249, 132);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(35, 13);
            this.labName.TabIndex = 47;
            this.labName.Text = "(None)";
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.AutoSize = true;
            this.advancedLabel3.Location = new System.Drawing.Point(202, 116);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(41, 13);
            this.advancedLabel3.TabIndex = 48;
            this.advancedLabel3.Text = "Not set";
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.AutoSize = true;
            this.advancedLabel4.Location = new System.Drawing.Point(202, 132);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(35, 13);
            this.advancedLabel4.TabIndex = 49;
            this.advancedLabel4.Text = "(None)";
            // 
            // FileSystemDropboxForm
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size( 712, 283 );
            this.Controls.Add(this.advancedLabel4);
            this.Controls.Add(this.advancedLabel3);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.labUserId);
            this.Controls.Add(this.labConnectedMSLiveAccountDetails);
            this.Controls.Add(this.advancedLabel2);
            this.Controls.Add(this.butResetConnection);
            this.Controls.Add(this.butDropbox);
            this.Controls.Add(this.advancedLabel1);
            this.Controls.Add(this.labSelectTheTopLevelFolderThatYouWantToSyncWith);
            this.Controls.Add(this.dePath);
            this.Controls.Add(this.labFolder);
            this.Controls.Add(this.labClickOnTheConnectButtonToTestTheConnectionAndAllowYouToSelectTheFolderToSyncWith);
            this.Controls.Add(this.butConnect);
            this.Location = new System.Drawing.Point( 0, 0 );
            this.Name = "FileSystemDropboxForm";
            this.Text = "Dropbox";
            this.ResumeLayout( false );
            this.PerformLayout();
            }
      #endregion
      private AdvancedLabel advancedLabel1;
      private AdvancedButton butDropbox;
      private AdvancedButton butResetConnection;
      private AdvancedLabel advancedLabel2;
      private AdvancedLabel labConnectedMSLiveAccountDetails;
      private AdvancedLabel labUserId;
      private AdvancedLabel labName;
      private AdvancedLabel advancedLabel3;
      private AdvancedLabel advancedLabel4;
      }         
   }
