using System;
using System.Reflection;
using System.Windows.Forms;
using Amazon.S3.Model;
using TORTALIX.AWS;
using TORTALIX.FTP;
using ValvaZo;
using Xunit;

namespace TorteNor.Tests.TorteNorGui
{
    /// <summary>
    /// The root a location form saves is read back by its file system class. Needs the FTP server
    /// on 127.0.0.1:2121 (user tortftp/tortftp), the moto_server on 127.0.0.1:5055 and the file
    /// server on 127.0.0.1:50000 (user tester/secret, share data) that .ci/run starts.
    /// </summary>
    public class LocationFormsTests
    {
        [Fact]
        public void FtpForm_SavesRootTheFileSystemReadsBack()
        {
            FileSystemFTPForm Form = new FileSystemFTPForm();
            try
            {
                Form.FileSystem = new FileSystemFTP();
                Form.Show();
                Set(Form, "txtHost", "127.0.0.1");
                Set(Form, "txtUserName", "tortftp");
                Set(Form, "txtPassword", "tortftp");
                ((NumericUpDown)Field(Form, "numPort")).Value = 2121;

                Assert.True(Form.Valid());

                FileSystemFTP ReadBack = new FileSystemFTP();
                ReadBack.RootDirectory = Form.FileSystem.RootDirectory;
                ReadBack.CheckRootForHostName();
                Assert.Equal("127.0.0.1", ReadBack.ConnectionHost);
                Assert.Equal(((FileSystemFTP)Form.FileSystem).TopLevelRootDirectory, ReadBack.RootDirectory);
            }
            finally
            {
                Form.Close();
            }
        }

        [Fact]
        public void WasabiForm_SavesTheRegionChosenInTheList()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TORTALIX_S3_SERVICE_URL")))
                Environment.SetEnvironmentVariable("TORTALIX_S3_SERVICE_URL", "http://127.0.0.1:5055");
            using (Amazon.S3.AmazonS3Client Client = S3.MakeClient("key", "secret"))
                Client.PutBucket(new PutBucketRequest { BucketName = "tort-" + Guid.NewGuid().ToString("N") });
            FileSystemWasabiForm Form = new FileSystemWasabiForm();
            try
            {
                Form.FileSystem = new FileSystemWasabi();
                Form.Show();
                Set(Form, "txtAccessKey", "key");
                Set(Form, "txtSecretAccessKey", "secret");
                ((ComboBox)Field(Form, "cmbRegion")).SelectedItem = "US: East-1 (us-east-1)";

                Assert.True(Form.Valid());

                FileSystemWasabi ReadBack = new FileSystemWasabi();
                ReadBack.SetCustomConnectionDetails(Form.FileSystem.GetCustomConnectionDetails());
                Assert.Equal(WasabiRegion.us_east_1, ReadBack.Region);
            }
            finally
            {
                Form.Close();
            }
        }

        [Fact]
        public void TortalixForm_OkOnExistingLocationKeepsTheRoot()
        {
            FileSystemTORTALIXForm Form = new FileSystemTORTALIXForm();
            try
            {
                Form.FileSystem = new FileSystemTORTALIXFileServer();
                Form.FileSystem.RootDirectory = @"TORTALIX:127.0.0.1:\data";
                Form.FileSystem.ConnectionUserName = "tester";
                Form.FileSystem.ConnectionPassword = "secret";
                Form.Show();

                Assert.True(Form.Valid());
                Assert.Equal(@"TORTALIX:127.0.0.1:\data", Form.FileSystem.RootDirectory);
            }
            finally
            {
                Form.Close();
            }
        }

        private static object Field(Form Form, string Name)
        {
            return Form.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        private static void Set(Form Form, string Name, string Text)
        {
            ((Control)Field(Form, Name)).Text = Text;
        }
    }
}
