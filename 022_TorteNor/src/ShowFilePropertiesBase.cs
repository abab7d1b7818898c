using TORTALIX.General;

namespace TorteNor
{
    /// <summary>
    /// Shows the properties of a file in a file system. A file system type names its viewer in
    /// FileSystemTypeInfo.ShowFilePropertiesType, which is created with no arguments.
    /// </summary>
    public abstract class ShowFilePropertiesBase
    {
        public abstract void Show(GenericFileSystem FileSystem, string FileName);
    }
}
