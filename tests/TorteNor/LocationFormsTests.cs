using System;
using System.Reflection;
using System.Windows.Forms;
using TORTALIX.FTP;
using Xunit;

namespace TorteNor.Tests.TorteNorGui
{
    /// <summary>
    /// The root a location form saves is read back by its file system class. Needs the FTP server
    /// on 127.0.0.1:2121 (user tortftp/tortftp) that .ci/run starts.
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
