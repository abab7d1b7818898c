/*
 * Holds the FTP advanced-options dialog's logic and the registration that links each file system
 * type to its setup form and list image. The dialog exposes its two buffer-size spin boxes as
 * ints, which the designer limits to 256 through 999999999 and starts at 4096. OK sets
 * DialogResult to OK, and Cancel is wired in the designer. RegisterClasses fetches each type's
 * FileSystemTypeInfo from FileSystems and fills in its fields, so those settings exist only after
 * it has run.
 */
using System;

using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using TORTALIX.Cloud;

namespace TorteNor
{
  public partial class FileSystemFTPAdvancedForm:AdvancedForm
  {
    public FileSystemFTPAdvancedForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Reads convert the decimal control value to int; the designer maximum of 999999999 fits in an
    /// int.
    /// </summary>
    public int SendBufferSize
    {
      get { return (int)numSendBufferSize.Value; }
      set { numSendBufferSize.Value = value; }
    }

    public int ReceiveBufferSize
    {
      get { return (int)numReceiveBufferSize.Value; }
      set { numReceiveBufferSize.Value = value; }
    }

    private void butOK_Click(object sender,EventArgs e)
    {
      // Setting DialogResult on a modal form closes it and reports OK to the caller.
      DialogResult = System.Windows.Forms.DialogResult.OK;
    }

  }

  public static class FileSystemsUI
  {
    /// <summary>
    /// Each block looks up one file system type and sets its setup form. Every type except Windows
    /// also gets a default image, while the Windows type gets a file properties viewer instead.
    /// </summary>
    public static void RegisterClasses()
    {
      FileSystemTypeInfo I;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(FileSystemWindows));
      I.SetupFormType = typeof(FileSystemWindowsForm);
      I.ShowFilePropertiesType = typeof(ShowFilePropertiesWindows);

      //--------------------------------

      I = FileSystems.GetInfo(typeof(TORTALIX.FTP.FileSystemFTP));
      I.SetupFormType = typeof(FileSystemFTPForm);
      I.DefaultImageType = SyncLocationImageType.FTP;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(TORTALIX.AWS.FileSystemAmazonS3));
      I.SetupFormType = typeof(FileSystemAmazonS3Form);
      I.DefaultImageType = SyncLocationImageType.AmazonS3;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(TORTALIX.AWS.FileSystemWasabi));
      I.SetupFormType = typeof(FileSystemWasabiForm);
      I.DefaultImageType = SyncLocationImageType.Wasabi;
      
      //--------------------------------

      I = FileSystems.GetInfo(typeof(TORTALIX.AWS.FileSystemPilvio));
      I.SetupFormType = typeof(FileSystemPilvioForm);
      I.DefaultImageType = SyncLocationImageType.Pilvio;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(FileSystemMSGraphTorteNor));
      I.SetupFormType = typeof(FileSystemMSGraphForm);
      I.DefaultImageType = SyncLocationImageType.OneDrive;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(FileSystemDropboxTorteNor));
      I.SetupFormType = typeof(FileSystemDropboxForm);
      // Dropbox uses the generic cloud image rather than a dedicated one.
      I.DefaultImageType = SyncLocationImageType.Cloud;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(FileSystemGoogleDriveTorteNor));
      I.SetupFormType = typeof(FileSystemGoogleDriveForm);
      I.DefaultImageType = SyncLocationImageType.GoogleDrive;


      //--------------------------------

      I = FileSystems.GetInfo(typeof(FileSystemBackblazeB2));
      I.SetupFormType = typeof(FileSystemBackblazeB2Form);
      I.DefaultImageType = SyncLocationImageType.BackblazeB2;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(ValvaZo.FileSystemTORTALIXFileServer));
      I.SetupFormType = typeof(FileSystemTORTALIXForm);
      I.DefaultImageType = SyncLocationImageType.TORTALIXFileServer;

      //--------------------------------

      I = FileSystems.GetInfo(typeof(FileSystemMulti));
      I.SetupFormType = typeof(FileSystemMultiForm);
      I.DefaultImageType = SyncLocationImageType.MultiDrive;
    }
  }
}
