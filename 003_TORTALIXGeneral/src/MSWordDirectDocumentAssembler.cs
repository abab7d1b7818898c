/*
 * Edits a Word XML package (.docx) by unzipping it into a temp directory and turning its XML parts
 * into one template string. After the inherited assembly step, it writes the results back into the
 * same files and zips the directory into a new document. LoadDocument must run before Assemble,
 * and the temp directory stays until the next load or Dispose.
 */
using System;
using System.Text;
using System.IO;


namespace TORTALIX.General
{
    public class MSWordDirectDocumentAssembler : DocumentAssembler
    {
        public MSWordDirectDocumentAssembler() : base()
        {
            SetupFormat(Format.WordXML);
        }

        private string _TempDir;

        /// <summary>
        /// Builds DocumentTemplate as alternating name and content fields joined by \0. For
        /// example, two parts give "document.xml\0&lt;xml&gt;\0header1.xml\0&lt;xml&gt;". Only the
        /// *.xml files in the word folder whose names start with document, header or footer are
        /// included.
        /// </summary>
        public void LoadDocument(string SourceDocumentFileName)
        {
            if (!FileTools.FileExists(SourceDocumentFileName))
                throw new Exception("Source document does not exist: " + SourceDocumentFileName);

            // Any directory from an earlier load is removed first, so each load starts from a
            // fresh extraction.
            DeleteTempDir();
            _TempDir = FileTools.MakeTempDir();

            ZipTools.ExtractZipFileWithDirs(SourceDocumentFileName, _TempDir);

            StringBuilder TemplateText = new StringBuilder();
            foreach (DirectoryListItem Item in FileTools.DirectoryGetFiles(DocXmlDir, "*.xml"))
            {
                if (Item.FileName.StartsWith("document") || Item.FileName.StartsWith("header") || Item.FileName.StartsWith("footer"))
                {
                    TemplateText.Append(Item.FileName + "\0");
                    #region read xml file

                    using (FileStream Stream = FileTools.NewFileStream(FileTools.CombinePath(DocXmlDir, Item.FileName), FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (StreamReader Reader = new StreamReader(Stream))
                        TemplateText.Append(Reader.ReadToEnd());

                    #endregion
                    TemplateText.Append("\0");
                }
            }
            // This drops the separator after the last content, so that splitting gives exactly
            // name/content pairs.
            if (TemplateText.Length > 0)
                TemplateText.Length--; // remove last \0

            DocumentTemplate = TemplateText.ToString();
        }

        private string DocXmlDir
        {
            get { return FileTools.CombinePath(_TempDir, "word"); }
        }

        /// <summary>
        /// Splits the assembled text on \0 and reads it in pairs: the even items are file names and
        /// the odd items are their new contents. Each file in the word folder is overwritten, and
        /// the whole temp directory, untouched parts included, is zipped to DestDocumentFileName.
        /// </summary>
        public void Assemble(string DestDocumentFileName)
        {
            string[] Items = Assemble().Split('\0');

            for (int Index = 0; Index < Items.Length; Index += 2)
            {
                using (FileStream Stream = FileTools.NewFileStream(FileTools.CombinePath(DocXmlDir, Items[Index]), FileMode.Create, FileAccess.Write, FileShare.None))
                using (StreamWriter Writer = new StreamWriter(Stream))
                    Writer.Write(Items[Index + 1]);
            }

            ZipTools.CreateZipFileWithDirs(DestDocumentFileName, _TempDir);
        }

        private void DeleteTempDir()
        {
            if (_TempDir is null)
                return;
            FileTools.DeleteTempDir(_TempDir);
            _TempDir = null;
        }

        /// <summary>
        /// The extracted temp directory is deleted before base disposal runs.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            DeleteTempDir();
            base.Dispose(Disposing);
        }
    }
}
