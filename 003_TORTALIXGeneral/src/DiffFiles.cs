using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

namespace TORTALIX.General
{
  /// <summary>
  /// Compares two files as text lines or as bytes, converting RTF, Word, Excel and PDF files to
  /// temporary text files first when the matching Convert flag is set.
  /// </summary>
  public class DiffFiles : Diff
  {
    /// <summary>
    /// File types for method CompareFiles()
    /// </summary>
    public enum FileType
    {
      AutoDetect,
      Text,
      Binary,
      Rtf,
      Word,
      WordOld,
      WordNew,
      Excel,
      ExcelOld,
      ExcelNew,
      Pdf
    }

    private bool _ConvertRtfFilesToText = true;
    private bool _ConvertWordFilesToText = true;
    private bool _ConvertExcelFilesToText = true;
    private bool _ConvertPdfFilesToText = true;
    private int _MaxParagraphWidth = 100;
    private int _MaxTableColWidth = 50;

    /// <summary>
    /// Set by each text compare and left unchanged by a binary compare, so after a binary compare
    /// they still hold the values of the previous text compare.
    /// </summary>
    private bool _File1WasConverted;
    private bool _File2WasConverted;

    /// <summary>
    /// Filled only by a text compare. A binary compare leaves the encodings and BOM flags of the
    /// previous text compare in place.
    /// </summary>
    System.Text.Encoding _CurrentEncoding1;
    System.Text.Encoding _CurrentEncoding2;
    bool _CurrentEncodingBOM1;
    bool _CurrentEncodingBOM2;

    /// <summary>
    /// Convert RTF files to text (for comparison)?
    /// </summary>
    public bool ConvertRtfFilesToText
    {
      get { return _ConvertRtfFilesToText; }
      set { _ConvertRtfFilesToText = value; }
    }

    /// <summary>
    /// Convert Word files to text (for comparison)?
    /// </summary>
    public bool ConvertWordFilesToText
    {
      get { return _ConvertWordFilesToText; }
      set { _ConvertWordFilesToText = value; }
    }

    /// <summary>
    /// Convert Excel files to text (for comparison)?
    /// </summary>
    public bool ConvertExcelFilesToText
    {
      get { return _ConvertExcelFilesToText; }
      set { _ConvertExcelFilesToText = value; }
    }

    /// <summary>
    /// Convert PDF files to text (for comparison)?
    /// </summary>
    public bool ConvertPdfFilesToText
    {
      get { return _ConvertPdfFilesToText; }
      set { _ConvertPdfFilesToText = value; }
    }

    /// <summary>
    /// Max paragraph width when converting a Word file to text
    /// </summary>
    public int MaxParagraphWidth
    {
      get { return _MaxParagraphWidth; }
      set { _MaxParagraphWidth = value; }
    }

    /// <summary>
    /// Max table column width for Word or Excel files converted to text. 0 = unlimited
    /// </summary>
    public int MaxTableColWidth
    {
      get { return _MaxTableColWidth; }
      set { _MaxTableColWidth = value; }
    }

    /// <summary>
    /// Does the file look like binary, but the type is set to AutoDetect ?
    /// </summary>
    /// 
    ///  <param name="FileName"></param>
    /// <param name="FileType"></param>
    /// <returns></returns>
    public bool FileAutoDetectedAsBinary(string FileName, FileType FileType)
    {
      // check for binary file only if FileType is AutoDetect
      return FileType == FileType.AutoDetect && IsBinaryFile(FileName);
    }

    /// <summary>
    /// Has either file been AutoDetected as binary?
    /// </summary>
    /// <param name="FileName1"></param>
    /// <param name="FileName2"></param>
    /// <param name="File1Type"></param>
    /// <param name="File2Type"></param>
    /// <returns></returns>
    public bool FilesAutoDetectedAsBinary(string FileName1, string FileName2, FileType File1Type, FileType File2Type)
    {
      return FileAutoDetectedAsBinary(FileName1, File1Type) || FileAutoDetectedAsBinary(FileName2, File2Type);
    }

    /// <summary>
    /// Was file1 converted to text? e.g. an Excel or Word file
    /// </summary>
    public bool File1WasConverted
    {
      get { return _File1WasConverted; }
    }

    /// <summary>
    /// Was file2 converted to text? e.g. an Excel or Word file
    /// </summary>
    public bool File2WasConverted
    {
      get { return _File2WasConverted; }
    }

    /// <summary>
    /// Was file1 or file2 converted to text? e.g. an Excel or Word file
    /// </summary>
    public bool FileWasConverted
    {
      get { return File1WasConverted || File2WasConverted; }
    }

    /// <summary>
    /// Compare 2 files. Note: the files are cleared at the start of compare so there may not be
    /// any old comparison data left.
    /// </summary>
    /// <param name="FileName1"></param>
    /// <param name="FileName2"></param>
    /// <param name="File1Type"></param>
    /// <param name="File2Type"></param>
    /// <param name="FileTypeDescription1"></param>
    /// <param name="FileTypeDescription2"></param>
    /// <param name="StartAt"></param>
    /// <param name="Length"></param>
    /// <param name="Encoding1"></param>
    /// <param name="Encoding2"></param>
    /// <param name="EncodingBOM1"></param>
    /// <param name="EncodingBOM2"></param>
    /// <returns></returns>
    public DiffResult CompareFiles(string FileName1, string FileName2, FileType File1Type, FileType File2Type,
      out string FileTypeDescription1, out string FileTypeDescription2,
      long StartAt = 0, long Length = 0, Encoding Encoding1 = null, Encoding Encoding2 = null, bool EncodingBOM1 = false, bool EncodingBOM2 = false)
    {
      // unknown encoding assume UTF8
      if (Encoding1 == null)
        Encoding1 = new System.Text.UTF8Encoding(EncodingBOM1, true);
      if (Encoding2 == null)
        Encoding2 = new System.Text.UTF8Encoding(EncodingBOM2, true);

      // if one of the files cannot be compared as Text, do a binary compare
      if (File1Type == FileType.Binary || File2Type == FileType.Binary || FilesAutoDetectedAsBinary(FileName1, FileName2, File1Type, File2Type))
      {
        FileTypeDescription1 = FileTypeDescription2 = "Binary";
        return CompareBinaryFiles(FileName1, FileName2, StartAt, Length);
      }

      // Clear comes after the binary branch because CompareBinaryFiles clears the lists itself.
      Clear();

      FileTypeDescription1 = FileTypeDescription2 = "Text";

      string TypeDescription;

      // check if the files should be converted
      _File1WasConverted = CheckConvertFile(File1Type, ref FileName1, out TypeDescription);
      // Conversion replaces FileName1 with a temporary text file, which the finally block below
      // deletes.
      if (File1WasConverted)
        FileTypeDescription1 = TypeDescription;
      _File2WasConverted = CheckConvertFile(File2Type, ref FileName2, out TypeDescription);
      if (File2WasConverted)
        FileTypeDescription2 = TypeDescription;

      try
      {
        // open the files (the encoding may be different for each file) - share read and write so we can read the files in use by other programs
        try
        {

          // FileShare.ReadWrite lets the file be opened while another program has it open for
          // writing.
          using (var Reader = new StreamReader(FileTools.NewFileStream(FileName1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding1))
          {
            // check for Unicode files: UTF16, UTF32 and UTF8withBOM
            ReadLines(Reader, Lines1, StartAt, Length);
            // StreamReader detects a byte order mark and switches encoding, so a CurrentEncoding
            // that differs from the requested one means a BOM was found.
            _CurrentEncoding1 = Reader.CurrentEncoding;
            _CurrentEncodingBOM1 = !(Reader.CurrentEncoding.Equals(Encoding1));
          }
        }
        catch (DecoderFallbackException)
        {
          // Try again with the default encoding
          Encoding1 = Encoding.Default;
          // The failed read may have added some lines before the exception, so the list is emptied
          // before the retry.
          Lines1.Clear();
          using (var Reader = new StreamReader(FileTools.NewFileStream(FileName1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding1))
          {
            // check for Unicode files: UTF16, UTF32 and UTF8withBOM
            ReadLines(Reader, Lines1, StartAt, Length);
            _CurrentEncoding1 = Reader.CurrentEncoding;
            _CurrentEncodingBOM1 = !(Reader.CurrentEncoding.Equals(Encoding1));
          }
        }
        // File 2 is read independently, so each side can end up with a different encoding.
        try
        {
          using (var Reader = new StreamReader(FileTools.NewFileStream(FileName2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding2))
          {
            // check for Unicode files: UTF16, UTF32 and UTF8withBOM
            ReadLines(Reader, Lines2, StartAt, Length);
            _CurrentEncoding2 = Reader.CurrentEncoding;
            _CurrentEncodingBOM2 = !(Reader.CurrentEncoding.Equals(Encoding2));
          }
        }
        catch (DecoderFallbackException)
        {
          // Try again with the default encoding
          Encoding2 = Encoding.Default;
          Lines2.Clear();
          using (var Reader = new StreamReader(FileTools.NewFileStream(FileName2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding2))
          {
            // check for Unicode files: UTF16, UTF32 and UTF8withBOM
            ReadLines(Reader, Lines2, StartAt, Length);
            _CurrentEncoding2 = Reader.CurrentEncoding;
            _CurrentEncodingBOM2 = !(Reader.CurrentEncoding.Equals(Encoding2));
          }
        }

      }
      finally
      {
        // Runs even if reading fails, so temporary converted files are never left behind. Only
        // converted files are deleted, never the user's originals.
        if (File1WasConverted)
          FileTools.DeleteFile(FileName1);
        if (File2WasConverted)
          FileTools.DeleteFile(FileName2);
      }

      // Converted sides are marked read only, because their text is generated and cannot be saved
      // back to the document.
      return Compare(false, File1WasConverted, File2WasConverted);
    }

    /// <summary>
    /// Compare 2 files. Note: the files are cleared at the start of compare so there may not be
    /// any old comparison data left.
    /// </summary>
    /// <param name="FileName1"></param>
    /// <param name="FileName2"></param>
    /// <param name="StartAt"></param>
    /// <param name="Length"></param>
    /// <returns></returns>
    public DiffResult CompareFiles(string FileName1, string FileName2, long StartAt = 0, long Length = 0)
    {
      // The file type descriptions are not needed here, so both out parameters share one discard
      // variable.
      string Ignore;
      return CompareFiles(FileName1, FileName2, FileType.AutoDetect, FileType.AutoDetect, out Ignore, out Ignore, StartAt, Length);
    }

    /// <summary>
    /// Compare 2 files. Note: the files are cleared at the start of compare so there may not be
    /// any old comparison data left.
    /// </summary>
    /// <param name="FileName1"></param>
    /// <param name="FileName2"></param>
    /// <param name="FileTypeDescription1"></param>
    /// <param name="FileTypeDescription2"></param>
    /// <param name="StartAt"></param>
    /// <param name="Length"></param>
    /// <returns></returns>
    public DiffResult CompareFiles(string FileName1, string FileName2, out string FileTypeDescription1, out string FileTypeDescription2, long StartAt = 0, long Length = 0)
    {
      return CompareFiles(FileName1, FileName2, FileType.AutoDetect, FileType.AutoDetect, out FileTypeDescription1, out FileTypeDescription2, StartAt, Length);
    }

    /// <summary>
    /// Read a text file
    /// </summary>
    /// <param name="Reader"></param>
    /// <param name="Lines"></param>
    /// <param name="StartAt"></param>
    /// <param name="Length"></param>
    private void ReadLines(StreamReader Reader, List<string> Lines, long StartAt, long Length)
    {
      // skip to the start line
      if (StartAt > 0)
        StartAt--;

      string LineRead;
      while ((LineRead = Reader.ReadLine()) != null)
      {
        // skip to the start
        if (StartAt > 0)
        {
          StartAt--;
          continue;
        }

        // Length 0 means no limit. The check runs before Add, so at most Length lines are kept.
        if (Length > 0 && Lines.Count == Length)
          break;
        Lines.Add(LineRead);

      }
    }

    /// <summary>
    /// Current encoding for file 1
    /// </summary>
    public System.Text.Encoding CurrentEncoding1
    {
      get { return _CurrentEncoding1; }
    }

    /// <summary>
    /// Current encoding for file 2
    /// </summary>
    public System.Text.Encoding CurrentEncoding2
    {
      get { return _CurrentEncoding2; }
    }

    /// <summary>
    /// Current CurrentEncodingBOM for file 1
    /// </summary>
    public bool CurrentEncodingBOM1
    {
      get { return _CurrentEncodingBOM1; }
    }

    /// <summary>
    /// Current CurrentEncodingBOM for file 2
    /// </summary>
    public bool CurrentEncodingBOM2
    {
      get { return _CurrentEncodingBOM2; }
    }

    /// <summary>
    /// Is a file binary?
    /// </summary>
    /// <param name="FileName"></param>
    /// <returns></returns>
    private bool IsBinaryFile(string FileName)
    {
      // A document type that will be converted to text is never treated as binary, even if its
      // content looks binary.
      if (ConvertRtfFilesToText && RtfTools.IsRtfFile(FileName))
        return false;
      if (ConvertWordFilesToText && MSWord.IsWordFile(FileName))
        return false;
      if (ConvertExcelFilesToText && MSExcel.IsExcelFile(FileName))
        return false;
      if (ConvertPdfFilesToText && Pdf.IsPdfFile(FileName))
        return false;

      // check the content of all other files
      return FileTools.IsBinaryFile(FileName);
    }

    /// <summary>
    /// Check if a file should be converted from Excel/Word/RTF/PDF to text
    /// </summary>
    /// <param name="TheFileType"></param>
    /// <param name="FileName"></param>
    /// <param name="Description"></param>
    /// <returns></returns>
    private bool CheckConvertFile(FileType TheFileType, ref string FileName, out string Description)
    {
      // Description stays null whenever the method returns false.
      Description = null;

      FileType CheckFileType;
      switch (TheFileType)
      {
        // RTF is checked first, and newer formats before older ones, so a file that passes more
        // than one test gets the first matching type.
        case FileType.AutoDetect:
          // check type in the order rtf, new word, old word, new excel, old excel, pdf
          if (RtfTools.IsRtfFile(FileName))
            CheckFileType = FileType.Rtf;
          else if (MSWord.IsNewWordFile(FileName))
            CheckFileType = FileType.WordNew;
          else if (MSWord.IsOldWordFile(FileName))
            CheckFileType = FileType.WordOld;
          else if (MSExcel.IsNewExcelFile(FileName))
            CheckFileType = FileType.ExcelNew;
          else if (MSExcel.IsOldExcelFile(FileName))
            CheckFileType = FileType.ExcelOld;
          else if (Pdf.IsPdfFile(FileName))
            CheckFileType = FileType.Pdf;
          else
            return false; // autodetect found it's a normal text file, no need for conversion
          break;

        // A generic Word or Excel type is narrowed by inspecting the file, and anything that is
        // not the new format is treated as the old format.
        case FileType.Word:
          if (MSWord.IsNewWordFile(FileName))
            CheckFileType = FileType.WordNew;
          else
            CheckFileType = FileType.WordOld;
          break;
        case FileType.WordOld:
        case FileType.WordNew:
          CheckFileType = TheFileType;
          break;

        case FileType.Excel:
          if (MSExcel.IsNewExcelFile(FileName))
            CheckFileType = FileType.ExcelNew;
          else
            CheckFileType = FileType.ExcelOld;
          break;
        case FileType.ExcelOld:
        case FileType.ExcelNew:
          CheckFileType = TheFileType;
          break;
        case FileType.Pdf:
          CheckFileType = TheFileType;
          break;
        // Text and Binary need no conversion. Rtf also lands here, so an explicit Rtf type is
        // never converted; only AutoDetect reaches RTF conversion.
        default:
          return false; // no conversion
      }

      // filter out if the type is not to be converted
      switch (CheckFileType)
      {
        case FileType.Rtf:
          if (!ConvertRtfFilesToText)
            return false;
          break;
        case FileType.WordOld:
        case FileType.WordNew:
          if (!ConvertWordFilesToText)
            return false;
          break;
        case FileType.ExcelOld:
        case FileType.ExcelNew:
          if (!ConvertExcelFilesToText)
            return false;
          break;
        case FileType.Pdf:
          if (!ConvertPdfFilesToText)
            return false;
          break;
        // Only the types set by the switch above can reach this point, so this throw marks a
        // broken mapping between the two switches.
        default:
          throw new System.Exception("Invalid ActualType");
      }

      // files convert to a temporary text file
      string NewFileName = FileTools.MakeTempFile();

      try
      {
        // use CheckFileType, because TheFileType may be AutoDetect
        switch (CheckFileType)
        {
          case FileType.Rtf:
            RtfTools.FileToText(FileName, NewFileName);
            Description = "RTF document";
            break;
          case FileType.WordOld:
          case FileType.WordNew:
            MSWord.FileToText(FileName, NewFileName, CheckFileType == FileType.WordNew, MaxParagraphWidth, MaxTableColWidth);
            Description = "Word document";
            break;
          case FileType.ExcelOld:
          case FileType.ExcelNew:
            MSExcel.FileToText(FileName, NewFileName, CheckFileType == FileType.ExcelNew, MaxTableColWidth);
            Description = "Excel spreadsheet";
            break;
          case FileType.Pdf:
            Pdf.FileToText(FileName, NewFileName);
            Description = "PDF document";
            break;
          default:
            throw new System.Exception("Invalid ActualType");
        }
      }
      catch (Exception ex)
      {
        // delete the temp file 
        FileTools.DeleteFile(NewFileName);

        // Rethrows with the document kind and the file name, plus the original message. The caller
        // sees no temp file left behind.
        switch (CheckFileType)
        {
          case FileType.Rtf:
            throw new System.Exception("Failed to extract the text from the RTF file \"" + FileTools.GetFileName(FileName) + "\"." + Environment.NewLine + Environment.NewLine + ex.Message);
          case FileType.WordOld:
          case FileType.WordNew:
            throw new System.Exception("Failed to extract the text from the MS Word file \"" + FileTools.GetFileName(FileName) + "\"." + Environment.NewLine + Environment.NewLine + ex.Message);
          case FileType.ExcelOld:
          case FileType.ExcelNew:
            throw new System.Exception("Failed to extract the text from the MS Excel file \"" + FileTools.GetFileName(FileName) + "\"." + Environment.NewLine + Environment.NewLine + ex.Message);
          case FileType.Pdf:
            throw new System.Exception("Failed to extract the text from the PDF file \"" + FileTools.GetFileName(FileName) + "\"." + Environment.NewLine + Environment.NewLine + ex.Message);
          default:
            throw new System.Exception("Invalid ActualType");
        }
      }

      // we converted the file to a temp text file
      FileName = NewFileName;

      return true;
    }

    /// <summary>
    /// Each byte becomes a one-line string holding its decimal value, e.g. 0x41 becomes "65", so
    /// the line diff works on bytes.
    /// </summary>
    private DiffResult CompareBinaryFiles(string FileName1, string FileName2, long StartAt, long Length)
    {
      Clear();

      // File1
      int ByteRead;
      using (FileStream Reader = FileTools.NewFileStream(FileName1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        // start at the right byte
        if (StartAt > 0)
          Reader.Seek(StartAt, SeekOrigin.Begin);

        // add bytes to list as strings
        while ((ByteRead = Reader.ReadByte()) > -1)
        {
          Lines1.Add(ByteRead.ToString());
          // The check runs after Add, so Length 0 means no limit and Length 3 keeps 3 bytes.
          if (Length > 0 && Lines1.Count == Length)
            break;
        }
      }

      // File2
      using (FileStream Reader = FileTools.NewFileStream(FileName2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        // start at the right byte
        if (StartAt > 0)
          Reader.Seek(StartAt, SeekOrigin.Begin);

        // add bytes to list as strings
        while ((ByteRead = Reader.ReadByte()) > -1)
        {
          Lines2.Add(ByteRead.ToString());
          if (Length > 0 && Lines2.Count == Length)
            break;
        }
      }

      // Both sides are read only in binary mode, because the result is a dump that cannot be
      // written back.
      return Compare(true, true, true);
    }
  }
}
