using System.IO;
using ExcelDataReader;
using Excel = ExcelDataReader;

namespace TORTALIX.General
{
    /// <summary>
    /// Provides a wrapper around the ExcelDataReader library that makes it easier to read Excel documents.
    /// </summary>
    public static class MSExcel
    {
        /// <summary>
        /// Patterns may hold several entries separated by ';', as the property comments describe.
        /// </summary>
        private static string _OldExcelDocumentPatterns = @"*.xls";
        private static string _NewExcelDocumentPatterns = @"*.xlsx";

        /// <summary>
        /// Expected excel document patterns.  Separate file patterns by ';'.
        /// </summary>
        /// <returns>*.xls or a custom file type</returns>
        public static string OldExcelDocumentPatterns
        {
            get { return _OldExcelDocumentPatterns; }
            set { _OldExcelDocumentPatterns = value; }
        }

        /// <summary>
        /// Expected excel document patterns.  Separate file patterns by ';'.
        /// </summary>
        /// <returns>*.xlsx or a custom file type</returns>
        public static string NewExcelDocumentPatterns
        {
            get { return _NewExcelDocumentPatterns; }
            set { _NewExcelDocumentPatterns = value; }
        }

        /// <summary>
        /// Determines whether the filename matches any khown excel document file patterns
        /// </summary>
        /// <param name="FileName">File to check</param>
        /// <returns>True or False</returns>
        public static bool IsExcelFile(string FileName)
        {
            // If it matches a known excel document pattern, return true else return false
            if (IsOldExcelFile(FileName) || IsNewExcelFile(FileName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether the filename matches any known excel 2007+ document file patterns
        /// </summary>
        /// <param name="FileName">File to check</param>
        /// <returns>True or False</returns>
        public static bool IsNewExcelFile(string FileName)
        {

            // If it matches a known excel document pattern, return true else return false
            if (FileTools.FilePatternsMatch(NewExcelDocumentPatterns, FileName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether the filename matches any known excel document file patterns
        /// </summary>
        /// <param name="FileName">File to check</param>
        /// <returns>True or False</returns>
        public static bool IsOldExcelFile(string FileName)
        {

            // If it matches a known excel document pattern, return true else return false
            if (FileTools.FilePatternsMatch(OldExcelDocumentPatterns, FileName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the excel data file and writes all worksheets as text lines to the output file
        /// </summary>
        /// <param name="ExcelFileName">Name of the MS Excel file to retrieve data from</param>
        /// <param name="OutputTextFileName">Name of the file to save the data to.</param>
        public static void FileToText(string ExcelFileName, string OutputTextFileName, bool NewExcelFormat = true, int MaxColWidth = 50)
        {
            // FileShare.Read lets other readers keep the workbook open while it is read.
            using (FileStream ExcelFileStream = FileTools.NewFileStream(ExcelFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Get a handle to the output file
                using (FileStream OutputTextStream = FileTools.NewFileStream(OutputTextFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    StreamToText(ExcelFileStream, OutputTextStream, NewExcelFormat, MaxColWidth);
                }
            }
        }

        /// <summary>
        /// The format is chosen by NewExcelFormat, not by the stream content; a flag that does not
        /// match the data makes the reader fail or produce no data.
        /// </summary>
        public static void StreamToText(Stream ExcelStream, Stream OutputTextStream, bool NewExcelFormat = true, int MaxColWidth = 50)
        {

            // Disposing the reader happens after the writer, so all lines are written before the
            // Excel stream is released.
            using (Excel.IExcelDataReader ExcelReader = MakeExcelReader(ExcelStream, NewExcelFormat))
            {
                // Create a StreamWriter to handle the writing to the output stream
                using (StreamWriter OutputTextStreamWriter = new StreamWriter(OutputTextStream))
                {

                    // Write the rows into the output stream
                    foreach (string CurrLine in General.DataTools.DataSetToTextLines(ExcelReader.AsDataSet(), MaxColWidth, "Sheet: "))
                        OutputTextStreamWriter.WriteLine(CurrLine);
                }
            }
        }

        /// <summary>
        /// Returns the correct excel file reader for the corresponding excel file type
        /// </summary>
        /// <param name="ExcelStream">File stream to excel document data source</param>
        /// <param name="NewExcelFormat">Indicates if the excel file is in the new Excel 2007+ format</param>
        /// <returns>An excel file reader</returns>
        private static Excel.IExcelDataReader MakeExcelReader(Stream ExcelStream, bool NewExcelFormat)
        {
            // True selects the OpenXml reader for xlsx data, false the binary reader for xls data.
            if (NewExcelFormat)
            {
                return Excel.ExcelReaderFactory.CreateOpenXmlReader(ExcelStream);
            }
            else
            {
                return Excel.ExcelReaderFactory.CreateBinaryReader(ExcelStream);
            }
        }
    }
}
