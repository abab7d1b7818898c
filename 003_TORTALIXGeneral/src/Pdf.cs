using System;
using System.IO;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;

namespace TORTALIX.General
{
    /// <summary>
    /// Reads the text of PDF documents (PDFsharp), so that they can be compared as text.
    /// </summary>
    public static class Pdf
    {
        private static string _PdfFilePatterns = @"*.pdf";

        /// <summary>
        /// Expected PDF file patterns.  Separate file patterns by ';'.
        /// </summary>
        public static string PdfFilePatterns
        {
            get { return _PdfFilePatterns; }
            set { _PdfFilePatterns = value; }
        }

        /// <summary>
        /// Detection is by file name pattern only; the contents are never checked.
        /// </summary>
        public static bool IsPdfFile(string FileName)
        {
            return FileTools.FilePatternsMatch(PdfFilePatterns, FileName);
        }

        /// <summary>
        /// Writes the text shown on each page of the PDF to a text file, one line per text line, with
        /// a heading line for each page.
        /// </summary>
        public static void FileToText(string FileName, string OutputTextFileName)
        {
            using (PdfDocument Document = PdfReader.Open(FileName, PdfDocumentOpenMode.ReadOnly))
            using (StreamWriter Writer = new StreamWriter(OutputTextFileName, false, Encoding.UTF8))
            {
                for (int PageNo = 0; PageNo < Document.Pages.Count; PageNo++)
                {
                    Writer.WriteLine("Page: " + (PageNo + 1).ToString());
                    StringBuilder Text = new StringBuilder();
                    AppendText(ContentReader.ReadContent(Document.Pages[PageNo]), Text);
                    foreach (string Line in StrTools.SplitIntoLines(Text.ToString(), false))
                        Writer.WriteLine(Line.TrimEnd());
                }
            }
        }

        /// <summary>
        /// Collects the strings of the text showing operators; a text line move (Td, TD, T*, ', ")
        /// or a new text block starts a new line.
        /// </summary>
        private static void AppendText(CObject Content, StringBuilder Text)
        {
            // CArray is a CSequence too, so it is checked first.
            if (Content is CArray)
            {
                foreach (CObject Item in (CArray)Content)
                {
                    // Large negative kerning in a TJ array stands for a word space.
                    if ((Item is CInteger && ((CInteger)Item).Value < -200) || (Item is CReal && ((CReal)Item).Value < -200))
                        Text.Append(' ');
                    else
                        AppendText(Item, Text);
                }
            }
            else if (Content is CSequence)
            {
                foreach (CObject Item in (CSequence)Content)
                    AppendText(Item, Text);
            }
            else if (Content is COperator)
            {
                COperator Operator = (COperator)Content;
                switch (Operator.OpCode.Name)
                {
                    case "BT":
                    case "Td":
                    case "TD":
                    case "T*":
                        if (Text.Length > 0 && Text[Text.Length - 1] != '\n')
                            Text.Append('\n');
                        break;
                    case "'":
                    case "\"":
                        if (Text.Length > 0 && Text[Text.Length - 1] != '\n')
                            Text.Append('\n');
                        AppendText(Operator.Operands, Text);
                        break;
                    case "Tj":
                    case "TJ":
                        AppendText(Operator.Operands, Text);
                        break;
                }
            }
            else if (Content is CString)
            {
                Text.Append(((CString)Content).Value);
            }
        }
    }
}
