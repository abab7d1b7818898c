/*
 * A FileStream over a temporary download that deletes its file when closed, so reading an S3
 * object leaves no local copy behind.
 */
using System.IO;
using TORTALIX.General;


namespace TORTALIX.AWS
{
  public class FileSystemAmazonS3Stream : FileStream
  {
    private string _FileName;

    public FileSystemAmazonS3Stream(string FileName) : base(FileName, FileMode.Open)
    {
      _FileName = FileName;
    }

    public string FileName { get => _FileName;  set => _FileName = value; }


    public override void Close()
    {
      base.Close();
      FileTools.DeleteFile(FileName, true);
    }
  }
}
