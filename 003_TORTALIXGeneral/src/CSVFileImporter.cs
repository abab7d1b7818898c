/*
 * Imports a CSV file through the DataRowImporter pipeline: rows come from
 * ParameterParser.ReadCSVFile, and rejected rows are written as CSV lines to a separate file.
 * Import(string) reads from a temporary copy when the source is open for writing. ImportFile then
 * chooses the rejected-output name and hands control to the base Import. The base Import calls
 * back into ReadInputAsParameters, OpenRejectedOutput, OutputRejected and CloseRejectedOutput.
 */
using System;
using System.IO;
using System.Collections.Generic;
using TORTALIX.General;

namespace TORTALIX.General
{
    //------- CSV file imports ---------

    /// <summary>Reads a CSV file format, handling headers and rejection of bad rows. Rejected spreadsheet rows are written as a new CSV file.</summary>
    public class CSVFileImporter : DataRowImporter
    {
        private string _FileName;
        private string _RejectedFileName;
        private bool _AllowMultiLine;
        private bool _KeepBackslash;

        private StreamWriter _RejectedWriter;

        public void Import(string FileName)
        {
            bool FileIsCopied = (false);
            // When another writer holds the file, the import reads a temporary copy with the same
            // extension instead, and the finally block deletes that copy even if the import
            // throws.
            if (FileTools.FileIsOpenForWriting(FileName))
            {
                string CopiedFileName = FileTools.MakeTempFileName(FileTools.GetFileExt(FileName));
                FileTools.CopyFile(FileName, CopiedFileName);
                FileName = CopiedFileName;
                FileIsCopied = true;
            }

            try { ImportFile(FileName); }
            finally
            {
                if (FileIsCopied)
                    FileTools.DeleteFile(FileName);
            }
        }

        private void ImportFile(string FileName)
        {
            // _FileName must be set before IsReadingRejectedInput runs, because that method tests
            // it. When a copy was made, both this name and the rejected-output name come from the
            // temporary copy's path.
            _FileName = FileName;
            string FileDir = FileTools.GetFilePath(FileName);
            if (IsReadingRejectedInput())
                _RejectedFileName = FileName;
            else
                _RejectedFileName = FileTools.FileNameAddSuffix(FileName, "_Rejected");

            _RejectedFileName = FileTools.MakeFileNameUniqueByNumber(_RejectedFileName, true);

            Import();
        }

        public string RejectedFileName
        { get { return _RejectedFileName; } }

        public bool AllowMultiLine
        { get { return _AllowMultiLine; } set { _AllowMultiLine = value; } }

        public bool KeepBackslash
        { get { return _KeepBackslash; } set { _KeepBackslash = value; } }

        protected override IEnumerable<Parameters> ReadInputAsParameters()
        { return ParameterParser.ReadCSVFile(_FileName, AllowMultiLine, KeepBackslash); }

        public static bool IsRejectedFile(string FileName)
        {
            // a bit hackish, but the rejected output file should be saved with "_rejected" in its filename
            return FileName.Contains("_Rejected");
        }

        protected override bool IsReadingRejectedInput()
        { return IsRejectedFile(_FileName); }

        protected override void OutputRejected(object[] Cols)
        { _RejectedWriter.WriteLine(StrTools.MakeCSVLine(Cols)); }

        protected override void OpenRejectedOutput()
        {
            FileStream stream = FileTools.NewFileStream(_RejectedFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
            _RejectedWriter = new StreamWriter(stream);
        }

        /// <summary>
        /// The base class calls this only after at least one rejection, so the writer created by
        /// OpenRejectedOutput exists by then.
        /// </summary>
        protected override void CloseRejectedOutput()
        { _RejectedWriter.Close(); }
    }
}
