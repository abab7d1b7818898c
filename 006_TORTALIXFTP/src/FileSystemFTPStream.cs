using System.IO;
using TORTALIX.General;

namespace TORTALIX.FTP
{
    /// <summary>
    /// FileSystemFTPStream is here to allow FTPing local files as streams,
    /// as well as to allow the file to be deleted automatically from the local system after it is actually done being put
    /// </summary>
    public class FileSystemFTPStream : FileStream
    {

        private string _FileName;

        /// <summary>
        /// Opens with FileMode.Open, so the file must already exist; a missing file throws instead
        /// of being created.
        /// </summary>
        public FileSystemFTPStream(string FileName)
            : base(FileName, FileMode.Open)
        {
            _FileName = FileName;

        }

        //---------------------------------------------------------------------
        public string FileName
        {
            get
            {
                return
                    _FileName;

            }
            // Changing this changes which file Close deletes.
            set
            {
                _FileName =
                    value;

            }
        }

        public override void Close()
        {
            // The handle must be released first, because the file cannot be deleted while this
            // stream still holds it open.
            base.Close();

            FileTools.DeleteFile(FileName, true);

        }
    }
}
