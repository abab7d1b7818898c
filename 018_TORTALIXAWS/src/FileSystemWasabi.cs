/*
 * Adapts the S3 file system to an S3-compatible service whose endpoint comes from a chosen
 * WasabiRegion value instead of a lookup on the bucket. MakeClient maps that region to a service
 * URL and builds the client, while the base class's connect checks, listing and transfers are used
 * unchanged. The region is saved as the only custom connection detail, replacing the base class's
 * UseSSL entry, and roots prefixed "Wasabi:" supply the bucket.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;
using Amazon.S3;
using Amazon.S3.Model;


namespace TORTALIX.AWS 
{
  /// <summary>
  /// ACCESS TO WASABI CLOUD STORAGE VIA ABSTRACT INTERFACE
  /// </summary>
  public class FileSystemWasabi : FileSystemAmazonS3
  {
    /// <summary>
    /// Hides the base class's private _Region of the same name; it holds the chosen region and
    /// starts as the enum's default value.
    /// </summary>
    private WasabiRegion _Region;

    public override string FileSystemTypeName
    {
      get { return "Wasabi"; }
    }

    public override string Description
    {
      get { return "Wasabi cloud storage (BETA)"; }
    }

    public override string Location
    {
      get { return "Wasabi," + Bucket; }
    }

    public WasabiRegion Region
    { 
      get { return _Region; } 
      set { _Region = value; }
    }

    protected override AmazonS3Client MakeClient()
    {
      string ServiceURL = null;

      // Each listed region maps to its own endpoint; any other value throws before a client is
      // built.
      switch (Region)
      {
        case WasabiRegion.us_east_1:      ServiceURL = "https://s3.wasabisys.com";               break;
        case WasabiRegion.us_east_2:      ServiceURL = "https://s3.us-east-2.wasabisys.com";     break;
        case WasabiRegion.us_central_1:   ServiceURL = "https://s3.us-central-1.wasabisys.com";  break;
        case WasabiRegion.us_west_1:      ServiceURL = "https://s3.us-west-1.wasabisys.com";     break;
        case WasabiRegion.ca_central_1:   ServiceURL = "https://s3.ca-central-1.wasabisys.com";  break;
        case WasabiRegion.eu_central_1:   ServiceURL = "https://s3.eu-central-1.wasabisys.com";  break;
        case WasabiRegion.eu_central_2:   ServiceURL = "https://s3.eu-central-2.wasabisys.com";  break;
        case WasabiRegion.eu_west_1:      ServiceURL = "https://s3.eu-west-1.wasabisys.com";     break;
        case WasabiRegion.eu_west_2:      ServiceURL = "https://s3.eu-west-2.wasabisys.com";     break;
        case WasabiRegion.ap_norteast_1:  ServiceURL = "https://s3.ap-northeast-1.wasabisys.com"; break;
        case WasabiRegion.ap_norteast_2:  ServiceURL = "https://s3.ap-northeast-2.wasabisys.com"; break;
        case WasabiRegion.ap_southeast_1: ServiceURL = "https://s3.ap-southeast-1.wasabisys.com"; break;
        case WasabiRegion.ap_southeast_2: ServiceURL = "https://s3.ap-southeast-2.wasabisys.com"; break;
        default: throw new Exception("Unknown WasabiRegion");
      }

      // The region argument is null, so only the service URL selects the endpoint.
      return S3.MakeClient(ConnectionUserName, ConnectionPassword, null, UseSSL, AwsS3Host.Wasabi, ServiceURL);
    }

    protected override string GetArchiveStorageFileName(string FileName)
    {
      return "Wasabi_" + Bucket + FileName;
    }

    public override void CheckRootForLocation()
    {
      if (!HaveRootDirectory) return;

      if (RootDirectory.StartsWith("Wasabi:"))
      {
        Bucket = StrTools.ExtractStr(RootDirectory, ":", 1);
        RootDirectory = StrTools.ExtractStr(RootDirectory, ":", 2);
      }
    }

    /// <summary>
    /// Only Region is returned, so UseSSL is not saved for this class; Enum.Parse in
    /// SetCustomConnectionDetails reads back the enum name written here.
    /// </summary>
    public override Dictionary<string, string> GetCustomConnectionDetails()
    {
      return new Dictionary<string, string>()
      {
        {"Region", Region.ToString() }
      };
    }

    public override void SetCustomConnectionDetails(Dictionary<string, string> List)
    {
      foreach (var kv in List)
      {
        // The key match ignores case, but a value that names no WasabiRegion member makes
        // Enum.Parse throw an ArgumentException.
        if (kv.Key.ToLower() == "region")
          Region = (WasabiRegion)Enum.Parse(typeof(WasabiRegion), kv.Value);
      }
    }
  }
}
