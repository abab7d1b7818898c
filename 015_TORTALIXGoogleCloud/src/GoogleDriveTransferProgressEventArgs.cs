/*
 * Carries a byte count to upload and download progress handlers, and Cancel, which a handler sets
 * and the poll loop reads back afterwards.
 */
using System;

namespace TORTALIX.GoogleCloud
{
  public class GoogleDriveTransferProgressEventArgs : EventArgs
  {
    private long _BytesTransferred;
    private bool _Cancel = false;

    public GoogleDriveTransferProgressEventArgs(long BytesTransferred)
    {
      _BytesTransferred = BytesTransferred;
    }

    public long BytesTransferred { get { return _BytesTransferred; } }
    public bool Cancel { get { return _Cancel; } set { _Cancel = value; } }
  }
}
