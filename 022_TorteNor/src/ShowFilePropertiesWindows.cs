using TORTALIX.General;

namespace TorteNor
{
    /// <summary>
    /// Opens the Windows file properties window for a file on a local or network drive.
    /// </summary>
    public class ShowFilePropertiesWindows : ShowFilePropertiesBase
    {
        public override void Show(GenericFileSystem FileSystem, string FileName)
        {
            FileTools.ShowWindowsFilePropertiesWindow(FileName);
        }
    }
}
