 
/*
 * Classifies a file name into categories by testing it against configurable wildcard pattern
 * lists. Each category keeps a semicolon-separated pattern string in a private static field,
 * exposes it through a read-write property, and has an Is...File method that passes that property
 * and the name to FileTools.FilePatternsMatch. The fields are static, so assigning a property
 * changes the result of the matching check for every caller in the process from then on.
 * Categories overlap, so one name can satisfy several checks. The Word, Excel and PDF checks are
 * handed to MSWord, MSExcel and Pdf instead of using a list kept here.
 */
namespace TORTALIX.General
{
    public static class FileType
    {
        /// <summary>
        /// The default list holds a single pattern, so it needs no separator.
        /// </summary>
        private static string _CSharpFilePatterns = "*.cs" ;
        /// <summary>
        /// Assigning replaces the whole list rather than adding to it; setting "*.cs;*.csx", for
        /// example, makes IsCSharpFile test both patterns and nothing else.
        /// </summary>
        public static string CSharpFilePatterns
        {
            get { return _CSharpFilePatterns; }
            set { _CSharpFilePatterns = value; }
        }

        /// <summary>
        /// Reads the property rather than the field, so the check uses whatever list was assigned
        /// most recently.
        /// </summary>
        public static bool IsCSharpFile(string FileName)
        {
            return FileTools.FilePatternsMatch(CSharpFilePatterns, FileName);
        }

        /// <summary>
        /// Sources and headers share one list, so both "main.c" and "main.h" are tested against it
        /// by IsCFile.
        /// </summary>
        private static string _CFilePatterns = "*.c;*.h";
        public static string CFilePatterns
        {
            get { return _CFilePatterns; }
            set { _CFilePatterns = value; }
        }

        public static bool IsCFile(string FileName)
        {
            return FileTools.FilePatternsMatch(CFilePatterns, FileName);
        }

        /// <summary>
        /// Kept separate from the C list, so IsCFile and IsCBuilderFile test different extensions
        /// and can be changed independently.
        /// </summary>
        private static string _CBuilderFilePatterns = "*.cpp";
        public static string CBuilderFilePatterns
        {
            get { return _CBuilderFilePatterns; }
            set { _CBuilderFilePatterns = value; }
        }

        public static bool IsCBuilderFile(string FileName)
        {
            return FileTools.FilePatternsMatch(CBuilderFilePatterns, FileName);
        }

        /// <summary>
        /// Source and form files of the same project type have separate lists, so "Unit1.pas" and
        /// "Unit1.dfm" go to different checks.
        /// </summary>
        private static string _DelphiSourceFilePatterns = "*.pas";
        public static string DelphiSourceFilePatterns
        {
            get { return _DelphiSourceFilePatterns; }
            set { _DelphiSourceFilePatterns = value; }
        }

        public static bool IsDelphiSourceFile(string FileName)
        {
            return FileTools.FilePatternsMatch(DelphiSourceFilePatterns, FileName);
        }

        private static string _DelphiFormFilePatterns = "*.dfm";
        public static string DelphiFormFilePatterns
        {
            get { return _DelphiFormFilePatterns; }
            set { _DelphiFormFilePatterns = value; }
        }

        public static bool IsDelphiFormFile(string FileName)
        {
            return FileTools.FilePatternsMatch(DelphiFormFilePatterns, FileName);
        }

        private static string _SQLFilePatterns = "*.sql";
        public static string SQLFilePatterns
        {
            get { return _SQLFilePatterns; }
            set { _SQLFilePatterns = value; }
        }

        public static bool IsSQLFile(string FileName)
        {
            return FileTools.FilePatternsMatch(SQLFilePatterns, FileName);
        }

        private static string _BatchFilePatterns = "*.bat";
        public static string BatchFilePatterns
        {
            get { return _BatchFilePatterns; }
            set { _BatchFilePatterns = value; }
        }

        public static bool IsBatchFile(string FileName)
        {
            return FileTools.FilePatternsMatch(BatchFilePatterns, FileName);
        }

        private static string _HtmlFilePatterns = "*.htm;*.html";
        public static string HtmlFilePatterns
        {
            get { return _HtmlFilePatterns; }
            set { _HtmlFilePatterns = value; }
        }

        public static bool IsHtmlFile(string FileName)
        {
            return FileTools.FilePatternsMatch(HtmlFilePatterns, FileName);
        }

        /// <summary>
        /// Besides plain XML, the default list names schema, stylesheet, DTD and XAML extensions,
        /// so IsXmlFile covers all of them.
        /// </summary>
        private static string _XmlFilePatterns = "*.xml;*.xsd;*.xsl;*.xslt;*.dtd;*.xaml";
        public static string XmlFilePatterns
        {
            get { return _XmlFilePatterns; }
            set { _XmlFilePatterns = value; }
        }

        public static bool IsXmlFile(string FileName)
        {
            return FileTools.FilePatternsMatch(XmlFilePatterns, FileName);
        }

        private static string _JsonFilePatterns = "*.json";
        public static string JsonFilePatterns
        {
            get { return _JsonFilePatterns; }
            set { _JsonFilePatterns = value; }
        }

        public static bool IsJsonFile(string FileName)
        {
            return FileTools.FilePatternsMatch(JsonFilePatterns, FileName);
        }

        private static string _IniFilePatterns = "*.Ini";
        public static string IniFilePatterns
        {
            get { return _IniFilePatterns; }
            set { _IniFilePatterns = value; }
        }

        public static bool IsIniFile(string FileName)
        {
            return FileTools.FilePatternsMatch(IniFilePatterns, FileName);
        }

        /// <summary>
        /// The default list puts two extensions under this one category.
        /// </summary>
        private static string _VBScriptFilePatterns = "*.vbs;*.bas";
        public static string VBScriptFilePatterns
        {
            get { return _VBScriptFilePatterns; }
            set { _VBScriptFilePatterns = value; }
        }

        public static bool IsVBScriptFile(string FileName)
        {
            return FileTools.FilePatternsMatch(VBScriptFilePatterns, FileName);
        }

        private static string _VBNetFilePatterns = "*.vb";
        public static string VBNetFilePatterns
        {
            get { return _VBNetFilePatterns; }
            set { _VBNetFilePatterns = value; }
        }

        public static bool IsVBNetFile(string FileName)
        {
            return FileTools.FilePatternsMatch(VBNetFilePatterns, FileName);
        }

        private static string _JScriptFilePatterns = "*.js";
        public static string JScriptFilePatterns
        {
            get { return _JScriptFilePatterns; }
            set { _JScriptFilePatterns = value; }
        }

        public static bool IsJScriptFile(string FileName)
        {
            return FileTools.FilePatternsMatch(JScriptFilePatterns, FileName);
        }

        private static string _AccessFilePatterns = "*.mdb";
        public static string AccessFilePatterns
        {
            get { return _AccessFilePatterns; }
            set { _AccessFilePatterns = value; }
        }

        public static bool IsAccessFile(string FileName)
        {
            return FileTools.FilePatternsMatch(AccessFilePatterns, FileName);
        }

        /// <summary>
        /// No pattern property exists for this category; the answer comes entirely from
        /// MSWord.IsWordFile, so changing any list in this class has no effect on it.
        /// </summary>
        public static bool IsWordFile(string FileName)
        {
            return MSWord.IsWordFile(FileName);
        }

        /// <summary>
        /// Like IsWordFile, this passes the name straight on and does not read any pattern list
        /// kept here.
        /// </summary>
        public static bool IsExcelFile(string FileName)
        {
            return MSExcel.IsExcelFile(FileName);
        }

        /// <summary>
        /// Passes the name straight to Pdf.IsPdfFile; there is no PDF pattern property to change.
        /// </summary>
        public static bool IsPdfFile(string FileName)
        {
            return Pdf.IsPdfFile(FileName);
        }

        /// <summary>
        /// By default this list also contains every entry of the JPEG, PNG, GIF and TIFF lists, so
        /// "photo.png" is tested by both IsGraphicFile and IsPngFile. The lists are not linked:
        /// assigning PngFilePatterns leaves this one unchanged.
        /// </summary>
        private static string _GraphicFilePatterns = "*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff;*.webp;*.eps";
        public static string GraphicFilePatterns
        {
            get { return _GraphicFilePatterns; }
            set { _GraphicFilePatterns = value; }
        }

        public static bool IsGraphicFile(string FileName)
        {
            return FileTools.FilePatternsMatch(GraphicFilePatterns, FileName);
        }

        /// <summary>
        /// An independent copy of the JPEG entries from the graphic list; keep both in step when
        /// changing one by hand.
        /// </summary>
        private static string _JpegFilePatterns = "*.jpg;*.jpeg";
        public static string JpegFilePatterns
        {
            get { return _JpegFilePatterns; }
            set { _JpegFilePatterns = value; }
        }

        public static bool IsJpegFile(string FileName)
        {
            return FileTools.FilePatternsMatch(JpegFilePatterns, FileName);
        }

        private static string _PngFilePatterns = "*.png";
        public static string PngFilePatterns
        {
            get { return _PngFilePatterns; }
            set { _PngFilePatterns = value; }
        }

        public static bool IsPngFile(string FileName)
        {
            return FileTools.FilePatternsMatch(PngFilePatterns, FileName);
        }

        private static string _GifFilePatterns = "*.gif";
        public static string GifFilePatterns
        {
            get { return _GifFilePatterns; }
            set { _GifFilePatterns = value; }
        }

        public static bool IsGifFile(string FileName)
        {
            return FileTools.FilePatternsMatch(GifFilePatterns, FileName);
        }

        private static string _TiffFilePatterns = "*.tif;*.tiff";
        public static string TiffFilePatterns
        {
            get { return _TiffFilePatterns; }
            set { _TiffFilePatterns = value; }
        }

        public static bool IsTiffFile(string FileName)
        {
            return FileTools.FilePatternsMatch(TiffFilePatterns, FileName);
        }

        /// <summary>
        /// Its entry is also present in the graphic list, so an EPS name can be tested by both
        /// IsEpsFile and IsGraphicFile.
        /// </summary>
        private static string _EpsFilePatterns = "*.Eps";
        public static string EpsFilePatterns
        {
            get { return _EpsFilePatterns; }
            set { _EpsFilePatterns = value; }
        }

        public static bool IsEpsFile(string FileName)
        {
            return FileTools.FilePatternsMatch(EpsFilePatterns, FileName);
        }

        private static string _VideoFilePatterns = "*.avi;*.wmv;*mov;*.mp4;*.flv";
        public static string VideoFilePatterns
        {
            get { return _VideoFilePatterns; }
            set { _VideoFilePatterns = value; }
        }

        public static bool IsVideoFile(string FileName)
        {
            return FileTools.FilePatternsMatch(VideoFilePatterns, FileName);
        }

        /// <summary>
        /// CAD drawing and model extensions are grouped in one list and tested together by
        /// IsCADFile.
        /// </summary>
        private static string _CADFilePatterns = "*.rfa;*.dwg;*.rvt";
        public static string CADFilePatterns
        {
            get { return _CADFilePatterns; }
            set { _CADFilePatterns = value; }
        }

        public static bool IsCADFile(string FileName)
        {
            return FileTools.FilePatternsMatch(CADFilePatterns, FileName);
        }

        /// <summary>
        /// This default list repeats entries from several other lists, including *.c, *.h, *.cpp,
        /// *.htm, *.html, *.xml, *.js, *.pas and *.bat, so "index.html" is tested by both
        /// IsTextFile and IsHtmlFile. It is the only list that also contains entries without a
        /// leading asterisk.
        /// </summary>
        private static string _TextFilePatterns = "*.asp;*.bat;*.c;*.cgi;*.conf;*.cpp;*.css;*.diz;*.h;*.hpp;*.htm;*.html;*.xml;*.ini;*.jav;*.java;*.js;*.nfo;*.pas;*.php;*.pl;*.py;*.txt;.htaccess;.htpasswd";
        public static string TextFilePatterns
        {
            get { return _TextFilePatterns; }
            set { _TextFilePatterns = value; }
        }

        /// <summary>
        /// This property reads and writes the same field as TextFilePatterns rather than keeping
        /// its own list, so assigning either property changes both.
        /// </summary>
        public static string AsciiTextFilePatterns
        {
            get { return _TextFilePatterns; }
            set { _TextFilePatterns = value; }
        }

        /// <summary>
        /// Because the backing field is shared, this result also changes when AsciiTextFilePatterns
        /// is assigned.
        /// </summary>
        public static bool IsTextFile(string FileName)
        {
            return FileTools.FilePatternsMatch(TextFilePatterns, FileName);
        }

        /// <summary>
        /// For any name this returns the same value as IsTextFile, since both checks read the
        /// shared field.
        /// </summary>
        public static bool IsAsciiTextFile(string FileName)
        {
            return FileTools.FilePatternsMatch(AsciiTextFilePatterns, FileName);
        }

        /// <summary>
        /// Only the one extension is listed by default; other archive formats need to be added here
        /// before IsZipFile tests them.
        /// </summary>
        private static string _ZipFilePatterns = "*.zip";
        public static string ZipFilePatterns
        {
            get { return _ZipFilePatterns; }
            set { _ZipFilePatterns = value; }
        }

        public static bool IsZipFile(string FileName)
        {
            return FileTools.FilePatternsMatch(ZipFilePatterns, FileName);
        }
    }
}
