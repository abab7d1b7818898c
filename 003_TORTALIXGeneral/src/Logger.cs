using System;
using System.IO;

namespace TORTALIX.General
{
    /// <summary>
    /// A text log file in a settings store folder, created and driven by Logging. Each line is
    /// written with its time stamp and flushed, so the file can be read while it is open.
    /// </summary>
    public class Logger
    {
        private string _FileName;
        private StreamWriter _Writer;

        public Logger(SettingsStoreLocation Location, string ProductName, string FileName)
        {
            if (Location == SettingsStoreLocation.SpecifiedFile)
                _FileName = FileName;
            else
                _FileName = SettingsStore.StorageFolder(Location, ProductName) + Path.DirectorySeparatorChar + FileName;
        }

        public string FileName
        {
            get { return _FileName; }
        }

        public bool IsOpen
        {
            get { return _Writer != null; }
        }

        /// <summary>
        /// Opens the file for appending, creating its folder; returns false if it can't be opened.
        /// </summary>
        public bool Open()
        {
            if (_Writer != null)
                return true;
            try
            {
                string Folder = Path.GetDirectoryName(_FileName);
                if (!string.IsNullOrEmpty(Folder))
                    Directory.CreateDirectory(Folder);
                _Writer = new StreamWriter(new FileStream(_FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                return true;
            }
            catch
            {
                _Writer = null;
                return false;
            }
        }

        public void Close()
        {
            if (_Writer == null)
                return;
            try
            {
                _Writer.Close();
            }
            finally
            {
                _Writer = null;
            }
        }

        /// <summary>
        /// Opens the log if need be; returns false if the line could not be written.
        /// </summary>
        public bool WriteLine(string Line, DateTime? OverrideTimeStamp = null)
        {
            if (!Open())
                return false;
            try
            {
                DateTime TimeStamp = OverrideTimeStamp ?? DateTime.Now;
                _Writer.WriteLine(TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Line);
                _Writer.Flush();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
