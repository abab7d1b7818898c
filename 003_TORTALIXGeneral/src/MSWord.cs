using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using NPOI.XWPF.UserModel;

namespace TORTALIX.General
{
    /// <summary>
    /// For manipulating Microsoft Word documents
    /// </summary>
    public static class MSWord
    {
        public static string OldWordDocumentPatterns
        {
            // Pattern lists are separated by semicolons and are static, so a change affects every
            // caller in the process.
            get { return _OldWordDocumentPatterns; }
            set { _OldWordDocumentPatterns = value; }
        }

        public static string NewWordDocumentPatterns
        {
            get { return _NewWordDocumentPatterns; }
            set { _NewWordDocumentPatterns = value; }
        }

        public static string OldWordTemplatePatterns
        {
            get { return _OldWordTemplatePatterns; }
            set { _OldWordTemplatePatterns = value; }
        }

        public static string NewWordTemplatePatterns
        {
            get { return _NewWordTemplatePatterns; }
            set { _NewWordTemplatePatterns = value; }
        }

        /// <summary>
        /// Checks if a file is a MSWord file
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord related file
        /// </returns>
        public static bool IsWordFile(string FileName)
        {
            // Detection is by file name pattern only; the contents are never checked.
            return IsOldWordFile(FileName) || IsNewWordFile(FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord document file
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord document file
        /// </returns>
        public static bool IsWordDocumentFile(string FileName)
        {
            return IsOldWordDocumentFile(FileName) || IsNewWordDocumentFile(FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord Document template file
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord Document template file
        /// </returns>
        public static bool IsWordTemplateFile(string FileName)
        {
            return IsOldWordTemplateFile(FileName) || IsNewWordTemplateFile(FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord file - old format
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord related file
        /// </returns>
        public static bool IsOldWordFile(string FileName)
        {
            return IsOldWordDocumentFile(FileName) || IsOldWordTemplateFile(FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord document file - old format
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord document file
        /// </returns>
        public static bool IsOldWordDocumentFile(string FileName)
        {
            return FileTools.FilePatternsMatch(OldWordDocumentPatterns, FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord Document template file - old format
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord Document template file
        /// </returns>
        public static bool IsOldWordTemplateFile(string FileName)
        {
            return FileTools.FilePatternsMatch(OldWordTemplatePatterns, FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord file - new format
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord related file
        /// </returns>
        public static bool IsNewWordFile(string FileName)
        {
            return IsNewWordDocumentFile(FileName) || IsNewWordTemplateFile(FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord document file - new format
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord document file
        /// </returns>
        public static bool IsNewWordDocumentFile(string FileName)
        {
            return FileTools.FilePatternsMatch(NewWordDocumentPatterns, FileName);
        }

        /// <summary>
        /// Checks if a file is a MSWord Document template file - new format
        /// </summary>
        /// <param name="FileName">
        /// File to check
        /// </param>
        /// <returns>
        /// Whether or not the file is a MSWord Document template file
        /// </returns>
        public static bool IsNewWordTemplateFile(string FileName)
        {
            return FileTools.FilePatternsMatch(NewWordTemplatePatterns, FileName);
        }

        /// <summary>
        /// Read an old WORD file and convert its data to plain text
        /// </summary>
        /// <param name="WordFileName">
        /// The name of the WORD file to read
        /// </param>
        /// <param name="TextFileName">
        /// The name of the file to write the converted text data to
        /// </param>
        private static void OldWordToTextFile(string WordFileName, string TextFileName)
        {
            StringBuilder sMsg = new StringBuilder(256);
            // The buffer holds 256 characters and 255 is passed as the message capacity, leaving
            // one for the terminator.
            int iRes = NetSupport.WordOldFileToTextFile(WordFileName, TextFileName, 255, sMsg);
            // Only a result of 1 counts as success; any other value throws with the returned
            // message.
            if (iRes != 1) // There was an error
            {
                throw new Exception(sMsg.ToString());
            }
        }

        /// <summary>
        /// Convert a MSWord document to a text document
        /// </summary>
        /// <param name="WordFileName">
        /// Microsoft Word file to read
        /// </param>
        /// <param name="OutputTextFileName">
        /// Name of the output file to write to
        /// </param>
        /// <param name="NewWordFormat">
        /// Whether or not the format of the word document is none of the 97-2003 doc,rtf,dot formats
        /// </param>
        /// <param name="MaxParagraphWidth">
        /// If greater than zero then paragraphs are wrapped at a maximum width
        /// </param>
        /// <param name="MaxTableColWidth">
        /// If greater than zero then table cols are wrapped at a maximum width
        /// </param>
        public static void FileToText(string WordFileName, string OutputTextFileName,
            bool NewWordFormat = true, int MaxParagraphWidth = 0, int MaxTableColWidth = 50)
        {
            if (!NewWordFormat) {
                // Old-format files go through the native converter, which writes the output file
                // itself, so no streams are opened here.
                OldWordToTextFile(WordFileName, OutputTextFileName);
                return;
            }

            // The input is opened with read sharing so other readers are not locked out; the
            // output is created fresh, replacing any existing file.
            using (FileStream InputStream = FileTools.NewFileStream(WordFileName,
                System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read,
                false, 0)) {
                using (FileStream OutputStream = FileTools.NewFileStream(OutputTextFileName,
                    System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read,
                    false, 0)) {
                    StreamToText(InputStream, OutputStream, NewWordFormat,
                        MaxParagraphWidth, MaxTableColWidth);
                }
            }
        }

        /// <summary>
        /// Convert a MSWord document to a text document
        /// </summary>
        /// <param name="WordStream">
        /// Microsoft Word stream to read
        /// </param>
        /// <param name="OutputTextStream">
        /// Output stream
        /// </param>
        /// <param name="NewWordFormat">
        /// Whether or not the format of the word document is none of the 97-2003 doc,rtf,dot formats
        /// </param>
        /// <param name="MaxParagraphWidth">
        /// If greater than zero then paragraphs are wrapped at a maximum width
        /// </param>
        /// <param name="MaxTableColWidth">
        /// If greater than zero then table cols are wrapped at a maximum width
        /// </param>
        public static void StreamToText(Stream WordStream, Stream OutputTextStream,
            bool NewWordFormat = true, int MaxParagraphWidth = 0, int MaxTableColWidth = 50)
        {
            if (!NewWordFormat) {
                // The stream route reaches only NPOI's XWPF reader, so old binary formats cannot
                // be read here.
                throw new Exception("Old Word format is not supported");
            }

            XWPFDocument Doc = new XWPFDocument(WordStream);

            // Disposing the writer also closes OutputTextStream, so the caller cannot use it
            // afterwards.
            using (StreamWriter SW = new StreamWriter(OutputTextStream))
            {
                foreach (string TextLine in WriteBody(Doc, MaxParagraphWidth, MaxTableColWidth))
                {
                    SW.WriteLine(TextLine);
                }
            }
        }

        /// <summary>
        /// Write a body to the output
        /// </summary>
        /// <param name="Body">
        /// The body to write to the output
        /// </param>
        /// <param name="MaxParagraphWidth">
        /// If greater than zero then paragraphs are wrapped at a maximum width
        /// </param>
        /// <param name="MaxTableColWidth">
        /// If greater than zero then table cols are wrapped at a maximum width
        /// </param>
        /// <returns>
        /// Output lines
        /// </returns>
        private static IEnumerable<string> WriteBody(IBody Body,
            int MaxParagraphWidth, int MaxTableColWidth)
        {
            foreach (IBodyElement Element in Body.BodyElements) {
                foreach (string TextLine in WriteElement(Element,
                    MaxParagraphWidth, MaxTableColWidth)) {
                    yield return TextLine;
                }
            }
        }

        /// <summary>
        /// Write an element to the output
        /// </summary>
        /// <param name="Element">
        /// The element to write to the output
        /// </param>
        /// <param name="MaxParagraphWidth">
        /// If greater than zero then paragraphs are wrapped at a maximum width
        /// </param>
        /// <param name="MaxTableColWidth">
        /// If greater than zero then table cols are wrapped at a maximum width
        /// </param>
        /// <returns>
        /// Output lines
        /// </returns>
        private static IEnumerable<string> WriteElement(IBodyElement Element,
            int MaxParagraphWidth, int MaxTableColWidth)
        {
            // Only paragraphs and tables produce output; other body element types are skipped
            // silently.
            switch (Element.ElementType) {
                case BodyElementType.PARAGRAPH:
                    foreach (string TextLine in WriteParagraph(
                        (XWPFParagraph)Element, MaxParagraphWidth)) {
                        yield return TextLine;
                    }
                    break;
                case BodyElementType.TABLE:
                    foreach (string TextLine in WriteTable((XWPFTable)Element, MaxTableColWidth)) {
                        yield return TextLine;
                    }
                    break;
            }
        }

        /// <summary>
        /// Write a paragraph to the output
        /// </summary>
        /// <param name="Para">
        /// The paragraph to write to the output
        /// </param>
        /// <param name="MaxParagraphWidth">
        /// If greater than zero then paragraphs are wrapped at a maximum width
        /// </param>
        /// <returns>
        /// Output lines
        /// </returns>
        private static IEnumerable<string> WriteParagraph(XWPFParagraph Para, int MaxParagraphWidth)
        {
            // Only exactly zero turns wrapping off; a negative width is passed to Wrap.
            if (MaxParagraphWidth == 0) {
                yield return Para.Text;
            }
            else {
                foreach (string TextLine in StrTools.Wrap(Para.Text, MaxParagraphWidth, null)) {
                    yield return TextLine;
                }
            }
        }

        /// <summary>
        /// Write a table to the output
        /// </summary>
        /// <param name="Table">
        /// The table to write to the output
        /// </param>
        /// <param name="MaxTableColWidth">
        /// If greater than zero then table cols are wrapped at a maximum width
        /// </param>
        /// <returns>
        /// Output lines
        /// </returns>
        private static IEnumerable<string> WriteTable(XWPFTable Table, int MaxTableColWidth)
        {
            DataTable DT = new DataTable();
            foreach (XWPFTableRow Row in Table.Rows) {
                DataRow DR = DT.NewRow();

                int Col = 0;
                foreach (XWPFTableCell Cell in Row.GetTableCells()) {
                    StringBuilder SB = new StringBuilder();
                    // Cell paragraphs are never wrapped (width 0); only the table column width
                    // limit applies.
                    foreach (string TextLine in WriteBody(Cell, 0, MaxTableColWidth)) {
                        SB.AppendLine(TextLine);
                    }

                    // Columns grow as needed, because rows may have different numbers of cells.
                    if (DT.Columns.Count < Col + 1) {
                        DT.Columns.Add();
                    }

                    if (SB.Length > 0) {
                        // Removes the last "\r\n" that AppendLine added, so a cell has no trailing
                        // line end.
                        SB.Length -= 2;
                    }
                    DR[Col] = SB.ToString();

                    Col++;
                }

                DT.Rows.Add(DR);
            }

            foreach (string TextLine in DataTools.DataTableToTextLines(
                DT, MaxTableColWidth, 0, -1)) {
                yield return TextLine;
            }
        }

        private static string _OldWordDocumentPatterns = "*.doc;*.rtf";
        private static string _NewWordDocumentPatterns = "*.docx";
        private static string _OldWordTemplatePatterns = "*.dot";
        private static string _NewWordTemplatePatterns = "*.dotx";
    }
}
