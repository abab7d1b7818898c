/*
 * A FileStream over a downloaded temporary copy that deletes the file named in FileName once the
 * stream is closed; disposing the stream also goes through Close.
 */
using TORTALIX.General;
using System.IO;

namespace TORTALIX.Cloud
{
    public class FileSystemBackblazeB2Stream : FileStream
    {
        private string _FileName;
        public FileSystemBackblazeB2Stream(string FileName) : base(FileName, FileMode.Open)
        {
            this._FileName = FileName;
        }


        public string FileName
        {
            get { return this._FileName; }
            set { this._FileName = value; }
        }


        public override void Close()
        {
            base.Close();
            FileTools.DeleteFile(this.FileName, true);
        }

    }
}
