using System;
using System.IO;
using Amazon.S3;
using Amazon.S3.Model;
using TORTALIX.AWS;
using TORTALIX.General;
using Xunit;

namespace TorteNor.Tests.Locations
{
    /// <summary>
    /// Amazon S3, Wasabi and Pilvio locations against the moto_server that .ci/run starts on
    /// 127.0.0.1:5055; TORTALIX_S3_SERVICE_URL points their fixed hosts there.
    /// </summary>
    public class S3Tests
    {
        public S3Tests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TORTALIX_S3_SERVICE_URL")))
                Environment.SetEnvironmentVariable("TORTALIX_S3_SERVICE_URL", "http://127.0.0.1:5055");
        }

        private static string NewBucket()
        {
            string Bucket = "tort-" + Guid.NewGuid().ToString("N");
            using (AmazonS3Client Client = S3.MakeClient("key", "secret"))
                Client.PutBucket(new PutBucketRequest { BucketName = Bucket });
            return Bucket;
        }

        [Theory]
        [InlineData("Amazon S3")]
        [InlineData("Wasabi")]
        [InlineData("Pilvio")]
        public void BucketJobsRun(string Type)
        {
            FileSystemAmazonS3 Location = Type == "Wasabi" ? new FileSystemWasabi { Region = WasabiRegion.eu_west_1 }
                : Type == "Pilvio" ? new FileSystemPilvio() : new FileSystemAmazonS3();
            Assert.Equal(Type, Location.FileSystemTypeName);
            Location.Bucket = NewBucket();
            Location.ConnectionUserName = "key";
            Location.ConnectionPassword = "secret";
            LocationJobs.Run(Location, "/sync/dir");
        }

        [Fact]
        public void CopyWithoutOverwriteKeepsTheExistingObject()
        {
            FileSystemAmazonS3 Location = new FileSystemAmazonS3 { Bucket = NewBucket(), ConnectionUserName = "key", ConnectionPassword = "secret" };
            string Local = LocationJobs.NewLocalDir();
            try
            {
                File.WriteAllText(Path.Combine(Local, "a.txt"), "first");
                File.WriteAllText(Path.Combine(Local, "b.txt"), "second");
                FileSystemWindows LocalFs = new FileSystemWindows();
                LocalFs.RootDirectory = Local;
                LocalFs.OpenConnection();
                Location.OpenConnection();
                foreach (string Name in new[] { "a.txt", "b.txt" })
                    LocalFs.TransferFileToAnotherFileSystem(Path.Combine(Local, Name), "/d/" + Name, Location, true, true, null);
                Assert.ThrowsAny<Exception>(() => Location.CopyFile("/d/a.txt", "/d/b.txt", false));
                Location.TransferFileToAnotherFileSystem("/d/b.txt", Path.Combine(Local, "b.down"), LocalFs, true, true, null);
                Assert.Equal("second", File.ReadAllText(Path.Combine(Local, "b.down")));
            }
            finally
            {
                Directory.Delete(Local, true);
            }
        }

        [Fact]
        public void MissingBucketIsRefused()
        {
            FileSystemAmazonS3 Location = new FileSystemAmazonS3();
            Location.Bucket = "tort-missing-" + Guid.NewGuid().ToString("N");
            Location.ConnectionUserName = "key";
            Location.ConnectionPassword = "secret";
            var Error = Assert.ThrowsAny<Exception>(() => Location.OpenConnection());
            Assert.Contains("bucket does not exist", Error.Message);
            Assert.False(Location.Connected);
        }
    }
}
