/*
 * Wraps the AWS SDK S3 client in static helpers that treat a bucket as a file system. Directories
 * are key prefixes ending in '/', optionally marked by an empty object, and files are plain keys.
 * A caller first builds a client with MakeClient or MakeClientForRegion, then passes that client,
 * a bucket and a path to the other methods. Each path is normalised to forward slashes with no
 * leading slash before use. Every call to the client runs inside ResilientCall, which repeats it
 * on any exception, and the move methods are a copy followed by a delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using TORTALIX.General;

namespace TORTALIX.AWS
{
	/// <summary>
	/// Chooses which branch of MakeClient sets the service URL. Only Amazon uses the region and
	/// UseSSL settings there; the other two members take their URL from HostUrl.
	/// </summary>
	public enum AwsS3Host
	{
		Amazon = 0,
		Wasabi = 1,
		Pilvio = 2
	}

	/// <summary>
	/// Receives the TransferredBytes value from the upload or download progress events raised in
	/// UploadFile and DownloadFile.
	/// </summary>
	public delegate void TransferCallback(long TransferredBytes);

	/// <summary>
	/// See https://wasabi.com/cloud-storage-pricing/#us-estimator.
	/// </summary>
	public enum WasabiRegion
	{
		/// <summary>
		/// US East 1, Virginia
		/// </summary>
		us_east_1,

		/// <summary>
		/// US East 2, Newark
		/// </summary>
		us_east_2,

		/// <summary>
		/// US Central 1, Texas
		/// </summary>
		us_central_1,

		/// <summary>
		/// US West 1, Oregon
		/// </summary>
		us_west_1,

		/// <summary>
		/// CA Central 1, Toronto
		/// </summary>
		ca_central_1,

		/// <summary>
		/// EU Central 1, Amsterdam
		/// </summary>
		eu_central_1,

		/// <summary>
		/// EU Central 2, Frankfurt
		/// </summary>
		eu_central_2,

		/// <summary>
		/// EU West 1, London
		/// </summary>
		eu_west_1,

		/// <summary>
		/// EU West 2, Paris
		/// </summary>
		eu_west_2,

		/// <summary>
		/// AP Northeast 1, Tokyo
		/// </summary>
		ap_norteast_1,

		/// <summary>
		/// AP Northeast 2, Osaka
		/// </summary>
		ap_norteast_2,

		/// <summary>
		/// AP Southeast 1, Singapore
		/// </summary>
		ap_southeast_1,

		/// <summary>
		/// AP Southeast 2, Sydney
		/// </summary>
		ap_southeast_2
	}

	public static class S3
	{
		/// <summary>
		/// Number of retries after the first failed attempt in ResilientCall, so an operation is
		/// tried at most four times.
		/// </summary>
		private const int RetryCount = 3;

		/// <summary>
		/// Parameterless action that ResilientCall repeats; callers pass anonymous delegates that
		/// write their results into captured locals.
		/// </summary>
		private delegate void MakeCall();

		public static AmazonS3Client MakeClient(string AccessKey, string SecretAccessKey, RegionEndpoint Region = null, bool UseSSL = true, AwsS3Host Host = AwsS3Host.Amazon, string HostUrl = null)
		{
			// Runs before the client is created, so the client is built only after
			// Security.UseLatestTLS has been called.
			if (UseSSL)
				Security.UseLatestTLS();

			var Config = new AmazonS3Config();
				
			switch (Host)
			{
				case AwsS3Host.Amazon:
					Config.ServiceURL = "https://s3.amazonaws.com";
					// A null Region falls back to USEast1, so the Amazon host always has a region
					// set.
					if (Region == null)
						Config.RegionEndpoint = RegionEndpoint.USEast1;
					else
						Config.RegionEndpoint = Region;
					// Plain HTTP is switched on only for the Amazon host; for the other hosts the
					// scheme comes from HostUrl itself.
					if (!UseSSL)
						Config.UseHttp = true;
					break;

				case AwsS3Host.Wasabi:
					// HostUrl is used as given, and no region is set for this host.
					Config.ServiceURL = HostUrl;
					break;

				case AwsS3Host.Pilvio:
					Config.ServiceURL = HostUrl;
					break;

				// Reached only by an integer cast to AwsS3Host that matches no member.
				default:
					throw new Exception("Unknown AWS S3 host");
			}
			// The environment setting TORTALIX_S3_SERVICE_URL (e.g. "http://127.0.0.1:5000") sends
			// every host above to that S3 service instead, addressing buckets by path.
			string ServiceURLSetting = Environment.GetEnvironmentVariable("TORTALIX_S3_SERVICE_URL");
			// This override runs after the switch, so it replaces whatever URL the chosen host
			// set.
			if (!string.IsNullOrEmpty(ServiceURLSetting))
			{
				Config.ServiceURL = ServiceURLSetting;
				Config.ForcePathStyle = true;
			}
			// These SDK-level retries happen inside each single client call and are nested under
			// the up to four attempts of ResilientCall, so one operation can reach the service
			// many times.
			Config.MaxErrorRetry = 5;

			return new AmazonS3Client(AccessKey, SecretAccessKey, Config);
		}


		/// <summary>
		/// Uses the default Amazon host, so HostUrl is not needed.
		/// </summary>
		public static AmazonS3Client MakeClientForRegion(string AccessKey, string SecretAccessKey, S3Region Region, bool UseSSL = true)
		{
			return MakeClient(AccessKey, SecretAccessKey, S3RegionToRegionEndpoint(Region), UseSSL);
		}

		/// <summary>
		/// Maps each S3Region value to a RegionEndpoint by equality tests in order. Some S3Region
		/// values share an endpoint, for example CN and CN1 both map to CNNorth1. Null maps to
		/// USEast1, the same default MakeClient uses, and any other value throws.
		/// </summary>
		private static RegionEndpoint S3RegionToRegionEndpoint(S3Region Region)
		{
			if (Region == S3Region.APN1)
				return RegionEndpoint.APNortheast1;
			else if (Region == S3Region.APN2)
				return RegionEndpoint.APNortheast2;
			else if (Region == S3Region.APS1)
				return RegionEndpoint.APSoutheast1;
			else if (Region == S3Region.APS2)
				return RegionEndpoint.APSoutheast2;
			else if (Region == S3Region.APS3)
				return RegionEndpoint.APSouth1;
			else if (Region == S3Region.CAN1)
				return RegionEndpoint.CACentral1;
			else if (Region == S3Region.CN)
				return RegionEndpoint.CNNorth1;
			else if (Region == S3Region.CN1)
				return RegionEndpoint.CNNorth1;
			else if (Region == S3Region.EU)
				return RegionEndpoint.EUWest1;
			else if (Region == S3Region.EUC1)
				return RegionEndpoint.EUCentral1;
			else if (Region == S3Region.EUW1)
				return RegionEndpoint.EUWest1;
			else if (Region == S3Region.EUW2)
				return RegionEndpoint.EUWest2;
			else if (Region == S3Region.GOV)
				return RegionEndpoint.USGovCloudWest1;
			else if (Region == S3Region.GOVW1)
				return RegionEndpoint.USGovCloudWest1;
			else if (Region == S3Region.SAE1)
				return RegionEndpoint.SAEast1;
			else if (Region == S3Region.SFO)
				return RegionEndpoint.USWest1;
			else if (Region == S3Region.US)
				return RegionEndpoint.USEast1;
			else if (Region == S3Region.USE2)
				return RegionEndpoint.USEast2;
			else if (Region == S3Region.USW1)
				return RegionEndpoint.USWest1;
			else if (Region == S3Region.USW2)
				return RegionEndpoint.USWest2;
			else if (Region == null)
				return RegionEndpoint.USEast1;
			else
				throw new Exception("Unknown S3Region");
		}

		/// <summary>
		/// Runs Call and, if it throws any exception, logs the message and runs it again. The
		/// counter starts at 1 and the throw happens once it exceeds RetryCount. Tracing failures:
		/// 1→retry, 2→retry, 3→retry, then 4&gt;3 rethrows the last exception with its stack.
		/// Because Call may run several times, each delegate must reset any state it builds up.
		/// </summary>
		private static void ResilientCall(MakeCall Call)
		{
			int RetryCounter = 1;
			while (true)
			{
				try
				{
					Call();
				}
				catch (Exception E)
				{
					if (RetryCounter > RetryCount)
						throw;
					else
					{
						Logging.WriteLine("Retrying after exception: " + E.Message, "AmazonS3");
						RetryCounter++;
						continue;
					}
				}
				// Reached only when Call returned without throwing.
				break;
			}
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		public static IEnumerable<string> ListBuckets(AmazonS3Client Client)
		{
			ListBucketsResponse Response = null;
			// ListBuckets is an iterator, so this call runs when enumeration starts rather than
			// when the method is called.
			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("ListBuckets", "AmazonS3");
					Response = Client.ListBuckets();
				}
			);

			foreach (var Item in Response.Buckets)
				yield return Item.BucketName;
		}



		/// <summary>
		/// Increase retry count and use latest TLS version. Also return null if not found.
		/// </summary>
		public static S3Region BucketRegion(AmazonS3Client Client, string Bucket)
		{
			S3Region Region = null;
			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("BucketRegion", "AmazonS3");

					var Request = new GetBucketLocationRequest
					{
						BucketName = Bucket
					};

					// A 404 is caught inside the delegate, so ResilientCall does not retry it.
					// Region then stays null, which is how a missing bucket is reported.
					try
					{
						var Response = Client.GetBucketLocation(Request);
						Region = Response.Location;
						// GetBucketLocation can return a null location; this is treated as the US
						// region.
						if (Region == null)
						{
							Region = S3Region.US;
							Logging.WriteLine("BucketRegion: default to US", "AmazonS3");
						}
						else
							Logging.WriteLine("BucketRegion: " + Region.ToString(), "AmazonS3");
					}
					catch (AmazonS3Exception AmazonS3Exception)
					{
						if (AmazonS3Exception.StatusCode != HttpStatusCode.NotFound)
							throw;
					}
				}
			);
			return Region;
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		public static bool BucketExists(AmazonS3Client Client, string Bucket)
		{
			// Relies on BucketRegion returning null only when the lookup gets a 404 response.
			return BucketRegion(Client, Bucket) != null;
		}

		public static string BucketLocation(AmazonS3Client Client, string Bucket)
		{
			try
			{
				// Any exception, from the lookup or from the region mapping, gives "Unknown"
				// instead of an error.
				return S3RegionToRegionEndpoint(BucketRegion(Client, Bucket)).ToString();
			}
			catch
			{
				return "Unknown";
			}
		}

		private static string FormatPath(string Path)
		{
			// Example: "\\docs\\a.txt" becomes "docs/a.txt"; every leading slash is removed.
			return Path.Replace('\\', '/').TrimStart('/');
		}

		/// <summary>
		/// Gives a prefix with exactly one trailing slash, or an empty string for the root.
		/// Example: "/docs//" becomes "docs/", and "/" becomes "".
		/// </summary>
		private static string FormatDirPath(string Path)
		{
			Path = FormatPath(Path).TrimEnd('/');
			if (Path.Length > 0)
				Path = Path + '/';
			return Path;
		}

		/// <summary>
		/// Example: "/docs/a.txt/" becomes "docs/a.txt".
		/// </summary>
		private static string FormatFilePath(string Path)
		{
			return FormatPath(Path).TrimEnd('/');
		}

		/// <summary>
		/// Drops the first PathLength characters. Callers pass keys that start with the listed
		/// prefix, so the result is the name relative to that prefix.
		/// </summary>
		private static string RemovePath(string FileName, int PathLength)
		{
			return FileName.Substring(PathLength, FileName.Length - PathLength);
		}

		/// <summary>
		/// Collects every key under Path, following pages until the listing is no longer truncated.
		/// With WithDelimiter set, keys below a deeper '/' are grouped into Dirs as common
		/// prefixes; without it, all nested objects land in S3Objects.
		/// </summary>
		private static void ListObjects(AmazonS3Client Client, string Bucket, string Path, bool WithDelimiter, out List<string> Dirs, out List<S3Object> S3Objects)
		{
			var WorkDirs = new List<string>();
			var WorkS3Objects = new List<S3Object>();

			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("ListObjects: Bucket:" + Bucket + ", Path:" + Path, "AmazonS3");

					// Clearing here means a retried attempt starts fresh instead of appending a
					// second copy of the pages already read.
					WorkDirs.Clear();
					WorkS3Objects.Clear();

					Path = FormatDirPath(Path);
					string NextMarker = null;

					do
					{
						// Paging past 1000 objects came from https://msdn.microsoft.com/en-us/library/aws/ex/dotnet/get-object-names.html?showRedirect=true

						var Request = new ListObjectsRequest
						{
							BucketName = Bucket,
							Prefix = Path
						};

						if (WithDelimiter)
							Request.Delimiter = "/";

						if (NextMarker != null)
							Request.Marker = NextMarker;

						var Response = Client.ListObjects(Request);

						WorkDirs.AddRange(Response.CommonPrefixes);
						WorkS3Objects.AddRange(Response.S3Objects);

						if (Response.IsTruncated)
						{
							// NextMarker is supplied only for delimited listings. Otherwise the
							// last key of the page is used as the marker; a truncated page with no
							// objects and no marker ends the loop.
							NextMarker = Response.NextMarker;
							if (NextMarker == null && Response.S3Objects.Count > 0)
								NextMarker = Response.S3Objects[Response.S3Objects.Count - 1].Key;
						}
						else
							NextMarker = null;
					}
					while (NextMarker != null);
				}
			);

			Dirs = WorkDirs;
			S3Objects = WorkS3Objects;
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		public static IEnumerable<DirectoryListItem> DirectoryList(AmazonS3Client Client, string Bucket, string Path, bool IncludeFiles, bool IncludeDirs)
		{
			// DirectoryList is an iterator, so this listing is requested only when enumeration
			// begins.
			ListObjects(Client, Bucket, Path, true, out List<string> Dirs, out List<S3Object> S3Objects);

			// Add directories
			Path = FormatDirPath(Path);
			// Example: Path "docs" becomes "docs/" with length 5. The common prefix "docs/img/"
			// then yields "img", and the key "docs/a.txt" yields "a.txt".
			int PathLength = Path.Length;
			if (IncludeDirs)
			{
				foreach (var Item in Dirs)
					yield return new DirectoryListItem(RemovePath(Item, PathLength).TrimEnd('/'), new FileInfoCache(true));
			}

			// Add files
			if (IncludeFiles)
			{
				foreach (var Item in S3Objects)
				{
					// Skips the empty marker object that CreateDir writes for the directory
					// itself, so it is not listed as a file with an empty name.
					if (Item.Key != Path)
					{
						var Info = new FileInfoCache(false)
						{
							Size = Item.Size,
							LastWriteTimeUtc = Item.LastModified
						};
						yield return new DirectoryListItem(RemovePath(Item.Key, PathLength), Info);
					}
				}
			}
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		private static bool ObjectExists(AmazonS3Client Client, string Bucket, string Path)
		{
			// Set only when the metadata request succeeds; a 404 leaves it false without a retry,
			// and other errors are retried and then rethrown.
			bool Exists = false;

			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("ObjectExists: Bucket:" + Bucket + ", Path:" + Path, "AmazonS3");

					var Request = new GetObjectMetadataRequest
					{
						BucketName = Bucket,
						Key = Path
					};

					try
					{
						Client.GetObjectMetadata(Request);
						Exists = true;
					}
					catch (AmazonS3Exception AmazonS3Exception)
					{
						if (AmazonS3Exception.StatusCode != HttpStatusCode.NotFound)
							throw;
					}
				}
			);

			return Exists;
		}

		public static bool DirExists(AmazonS3Client Client, string Bucket, string Path)
		{
			Path = FormatDirPath(Path);
			// The bucket root always counts as existing. Any other directory is found only through
			// an object whose key is the prefix with its trailing slash, such as the marker
			// written by CreateDir.
			if (Path == string.Empty)
				return true;
			else
				return ObjectExists(Client, Bucket, Path);
		}

		public static bool FileExists(AmazonS3Client Client, string Bucket, string Path)
		{
			Path = FormatFilePath(Path);
			// FormatFilePath turns "", "/" or "\\" into an empty key, which is rejected here.
			if (Path.Length == 0)
				throw new Exception("Path must be filled in");
			return ObjectExists(Client, Bucket, Path);
		}

		public static void CreateDir(AmazonS3Client Client, string Bucket, string Path)
		{
			Path = FormatDirPath(Path);
			if (Path.Length == 0)
				throw new Exception("Path must be filled in");

			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("CreateDir: Bucket:" + Bucket + ", Path:" + Path, "AmazonS3");

					// Writes a zero-length object whose key ends in '/', for example "docs/",
					// which DirExists later finds.
					var Request = new PutObjectRequest
					{
						BucketName = Bucket,
						ContentBody = string.Empty,
						Key = Path
					};

					Client.PutObject(Request);
				}
			);
		}

		public static void DeleteDir(AmazonS3Client Client, string Bucket, string Path)
		{
			Path = FormatDirPath(Path);
			if (Path.Length == 0)
				throw new Exception("Path must be filled in");

			// Listed without a delimiter, so every object at any depth under the prefix is
			// deleted, including the directory marker. Each delete is retried on its own, so a
			// final failure leaves the objects before it already removed.
			ListObjects(Client, Bucket, Path, false, out List<string> Dirs, out List<S3Object> S3Objects);

			foreach (var Item in S3Objects)
			{
				ResilientCall(
					delegate ()
					{
						Logging.WriteLine("DeleteObject: Bucket:" + Bucket + ", Key:" + Item.Key, "AmazonS3");

						var Request = new DeleteObjectRequest
						{
							BucketName = Bucket,
							Key = Item.Key
						};

						Client.DeleteObject(Request);
					}
				);
			}
		}

		public static void DeleteFile(AmazonS3Client Client, string Bucket, string Path)
		{
			Path = FormatFilePath(Path);
			if (Path.Length == 0)
				throw new Exception("Path must be filled in");

			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("DeleteObject: Bucket:" + Bucket + ", Key:" + Path, "AmazonS3");

					var Request = new DeleteObjectRequest
					{
						BucketName = Bucket,
						Key = Path
					};

					Client.DeleteObject(Request);
				}
			);
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		public static void UploadFile(AmazonS3Client Client, string Bucket, string Path, string LocalFileName, TransferCallback CallBack)
		{
			Path = FormatFilePath(Path);
			if (Path.Length == 0)
				throw new Exception("Path must be filled in");

			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("UploadFile: Bucket:" + Bucket + ", Key:" + Path + ", FilePath:" + LocalFileName, "AmazonS3");

					// A new TransferUtility is made on each attempt, so a retry restarts the whole
					// upload from the local file.
					using (var TransferUtility = new Amazon.S3.Transfer.TransferUtility(Client))
					{
						var Request = new Amazon.S3.Transfer.TransferUtilityUploadRequest
						{
							FilePath = LocalFileName,
							BucketName = Bucket,
							Key = Path
						};

						Request.UploadProgressEvent += (sender, args) =>
						{
							// CallBack is optional; the overload without it passes null.
							if (CallBack != null)
								CallBack(args.TransferredBytes);
						};

						TransferUtility.Upload(Request);
					}
				}
			);
		}

		public static void UploadFile(AmazonS3Client Client, string Bucket, string Path, string LocalFileName)
		{
			UploadFile(Client, Bucket, Path, LocalFileName, null);
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		public static void DownloadFile(AmazonS3Client Client, string Bucket, string Path, string LocalFileName, TransferCallback CallBack)
		{
			Path = FormatFilePath(Path);
			if (Path.Length == 0)
				throw new Exception("Path must be filled in");

			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("DownloadFile: Bucket:" + Bucket + ", Key:" + Path + ", FilePath:" + LocalFileName, "AmazonS3");

					// As with upload, each retry starts a new transfer and rewrites LocalFileName.
					using (var TransferUtility = new Amazon.S3.Transfer.TransferUtility(Client))
					{
						var Request = new Amazon.S3.Transfer.TransferUtilityDownloadRequest
						{
							FilePath = LocalFileName,
							BucketName = Bucket,
							Key = Path
						};

						Request.WriteObjectProgressEvent += (sender, args) =>
						{
							if (CallBack != null)
								CallBack(args.TransferredBytes);
						};

						TransferUtility.Download(Request);
					}
				}
			);
		}

		public static void DownloadFile(AmazonS3Client Client, string Bucket, string Path, string LocalFileName)
		{
			DownloadFile(Client, Bucket, Path, LocalFileName, null);
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		public static void CopyDir(AmazonS3Client Client, string SourceBucket, string SourcePath, string DestBucket, string DestPath)
		{
			SourcePath = FormatDirPath(SourcePath);
			DestPath = FormatDirPath(DestPath);
			if (SourcePath.Length == 0)
				throw new Exception("SourcePath must be filled in");
			if (DestPath.Length == 0)
				throw new Exception("DestPath must be filled in");

			// Within one bucket, a destination inside the source or a source inside the
			// destination is rejected. Because both prefixes end in '/', "a/" and "ab/" pass, but
			// "a/" and "a/b/" throw.
			if (SourceBucket == DestBucket)
				if (SourcePath.StartsWith(DestPath) || DestPath.StartsWith(SourcePath))
					throw new Exception("SourcePath and DestPath cannot be subsets of each other");

			ListObjects(Client, SourceBucket, SourcePath, false, out List<string> Dirs, out List<S3Object> S3Objects);

			foreach (var Item in S3Objects)
			{
				int PathLength = SourcePath.Length;
				// Swaps the source prefix for the destination prefix. Example: source "a/", key
				// "a/x/y.txt" and dest "b/" give "b/x/y.txt".
				var DestItemPath = DestPath + Item.Key.Substring(PathLength, Item.Key.Length - PathLength);
				ResilientCall(
					delegate ()
					{
						Logging.WriteLine("Copy: SourceBucket:" + SourceBucket + ", DestinationBucket:" + DestBucket + ", SourceKey:" + Item.Key + ", DestinationKey:" + DestItemPath, "AmazonS3");

						var Request = new CopyObjectRequest
						{
							SourceBucket = SourceBucket,
							DestinationBucket = DestBucket,
							SourceKey = Item.Key,
							DestinationKey = DestItemPath
						};

						Client.CopyObject(Request);
					}
				);
			}
		}

		/// <summary>
		/// Increase retry count and use latest TLS version.
		/// </summary>
		public static void CopyFile(AmazonS3Client Client, string SourceBucket, string SourcePath, string DestBucket, string DestPath)
		{
			// Unlike CopyDir, these paths are not checked for being empty before the copy.
			SourcePath = FormatFilePath(SourcePath);
			DestPath = FormatFilePath(DestPath);

			ResilientCall(
				delegate ()
				{
					Logging.WriteLine("Copy: SourceBucket:" + SourceBucket + ", DestinationBucket:" + DestBucket + ", SourceKey:" + SourcePath + ", DestinationKey:" + DestPath, "AmazonS3");

					var Request = new CopyObjectRequest
					{
						SourceBucket = SourceBucket,
						DestinationBucket = DestBucket,
						SourceKey = SourcePath,
						DestinationKey = DestPath
					};

					Client.CopyObject(Request);
				}
			);
		}

		public static void MoveDir(AmazonS3Client Client, string SourceBucket, string SourcePath, string DestBucket, string DestPath)
		{
			// The copy runs first. If it throws, the delete is never reached and the source stays
			// in place.
			CopyDir(Client, SourceBucket, SourcePath, DestBucket, DestPath);
			DeleteDir(Client, SourceBucket, SourcePath);
		}

		public static void MoveFile(AmazonS3Client Client, string SourceBucket, string SourcePath, string DestBucket, string DestPath)
		{
			// The delete runs only after CopyFile returns, so a failed copy leaves the source file
			// in place.
			CopyFile(Client, SourceBucket, SourcePath, DestBucket, DestPath);
			DeleteFile(Client, SourceBucket, SourcePath);
		}
	}
}
