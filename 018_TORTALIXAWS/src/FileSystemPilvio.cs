/*
 * Reuses the S3 file system against another S3-compatible service: MakeClient targets a fixed
 * endpoint, and the archive tag, location text and "Pilvio:" root prefix are the only other
 * changes.
 */
using System;
using TORTALIX.General;
using Amazon.S3;
using Amazon.S3.Model;


namespace TORTALIX.AWS
{
  public class FileSystemPilvio : FileSystemAmazonS3
  {
    public override string FileSystemTypeName 
    { 
      get { return "Pilvio"; } 
    }

    public override string Description
    {
      get { return "Pilvio cloud storage (BETA)"; }
    }

    public override string Location
    {
      get { return "Pilvio," + Bucket; }
    }


    protected override AmazonS3Client MakeClient()
    {
      // No region is passed, so the base class's region lookup has no effect on this client.
      return S3.MakeClient(ConnectionUserName, ConnectionPassword, null, UseSSL, AwsS3Host.Pilvio, "https://s3.pilw.io");
    }

    protected override string GetArchiveStorageFileName(string FileName)
    {
      return "Pilvio_" + Bucket + FileName;
    }

    public override void CheckRootForLocation()
    {
      if (!HaveRootDirectory) return;

      if (RootDirectory.StartsWith("Pilvio:"))
      {
        Bucket = StrTools.ExtractStr(RootDirectory, ":", 1);
        RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
      }
    }
  }
}
