using TORTALIX.Cloud;
using TORTALIX.GoogleCloud;

namespace LorneTor
{
    /// <summary>
    /// The cloud file systems as this program registers them in FileSystems; the work is done by
    /// the TORTALIX.Cloud and TORTALIX.GoogleCloud classes.
    /// </summary>
    public class FileSystemDropboxTorteNor : FileSystemDropbox
    {
    }

    public class FileSystemGoogleDriveTorteNor : FileSystemGoogleDrive
    {
    }

    public class FileSystemMSGraphTorteNor : FileSystemMSGraph
    {
    }
}
