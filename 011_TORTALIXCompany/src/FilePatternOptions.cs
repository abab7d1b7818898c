/*
 * Holds the file-name pattern strings the program uses for document and source file kinds, and
 * mirrors each change into a static pattern property on RtfTools, MSWord, MSExcel, Pdf or FileType
 * so other code reading those statics sees it. Each backing field is seeded from its static when
 * an instance is constructed. Each setter ignores an equal value; otherwise it stores the value,
 * pushes it to the static and sets the inherited Changed flag. GenericSerialize writes all 21
 * values as named pairs in one section. GenericDeSerialize assigns them back through the same
 * setters, so loading a file updates the statics too.
 */
using System;
using TORTALIX.General;

namespace TORTALIX.Company
{
    public class FilePatternOptions : SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        /// <summary>
        /// Shared store instance behind OptionsStore; it stays null until the first read of that
        /// property.
        /// </summary>
        private static SettingsStore<FilePatternOptions> _OptionsStore = null;
        /// <summary>
        /// Creates one SettingsStore tied to FilePatterns.xml at user company level on first access
        /// and returns the same object afterwards; unlike the survey store, this getter makes no
        /// Load call.
        /// </summary>
        public static SettingsStore<FilePatternOptions> OptionsStore
        {
            get
            {
                if (_OptionsStore == null)
                {
                     _OptionsStore = new SettingsStore<FilePatternOptions>(SettingsStoreLocation.UserCompanyLevel, "FilePatterns.xml");
                }
                return _OptionsStore;
            }
        }

        /// <summary>
        /// Seeded from RtfTools.RtfFilePatterns at construction time, so a new instance starts with
        /// whatever that static holds at that moment, including a value written there by an earlier
        /// instance's setter.
        /// </summary>
        private string _RtfFilePatterns = RtfTools.RtfFilePatterns;
        public string RtfFilePatterns
        {
            get
            {
                return _RtfFilePatterns;
            }
            set
            {
                // String == compares contents, so assigning the same text again returns here
                // without touching the static or the Changed flag.
                if (_RtfFilePatterns == value)
                {
                    return;
                }
                _RtfFilePatterns = value;
                // Writes through to the shared static so code that reads RtfTools.RtfFilePatterns
                // directly picks up the edit without holding this object.
                RtfTools.RtfFilePatterns = value;
                // Set only after a real change, so a loaded or edited object that ends up with its
                // original values stays unchanged.
                Changed = true;
            }
        }

        /// <summary>
        /// Old and new Word formats are separate strings on MSWord, and each of the two properties
        /// syncs only its own one.
        /// </summary>
        private string _OldWordDocumentPatterns = MSWord.OldWordDocumentPatterns;
        public string OldWordDocumentPatterns
        {
            get
            {
                return _OldWordDocumentPatterns;
            }
            set
            {
                if (_OldWordDocumentPatterns == value)
                {
                    return;
                }
                _OldWordDocumentPatterns = value;
                // Only the old-format string on MSWord is replaced; the new-format string is left
                // as it is.
                MSWord.OldWordDocumentPatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from MSWord.NewWordDocumentPatterns when the object is built.
        /// </summary>
        private string _NewWordDocumentPatterns = MSWord.NewWordDocumentPatterns;
        public string NewWordDocumentPatterns
        {
            get
            {
                return _NewWordDocumentPatterns;
            }
            set
            {
                if (_NewWordDocumentPatterns == value)
                {
                    return;
                }
                _NewWordDocumentPatterns = value;
                // Keeps MSWord's new-format string equal to this field after every real change.
                MSWord.NewWordDocumentPatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// The Excel pair follows the same split as Word: old and new formats each have their own
        /// static on MSExcel.
        /// </summary>
        private string _OldExcelDocumentPatterns = MSExcel.OldExcelDocumentPatterns;
        public string OldExcelDocumentPatterns
        {
            get
            {
                return _OldExcelDocumentPatterns;
            }
            set
            {
                if (_OldExcelDocumentPatterns == value)
                {
                    return;
                }
                _OldExcelDocumentPatterns = value;
                // Only MSExcel's old-format string is replaced here.
                MSExcel.OldExcelDocumentPatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from MSExcel.NewExcelDocumentPatterns at construction.
        /// </summary>
        private string _NewExcelDocumentPatterns = MSExcel.NewExcelDocumentPatterns;
        public string NewExcelDocumentPatterns
        {
            get
            {
                return _NewExcelDocumentPatterns;
            }
            set
            {
                if (_NewExcelDocumentPatterns == value)
                {
                    return;
                }
                _NewExcelDocumentPatterns = value;
                // Keeps MSExcel's new-format string in step with this field.
                MSExcel.NewExcelDocumentPatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from Pdf.PdfFilePatterns, the one static on Pdf that this class touches.
        /// </summary>
        private string _PdfFilePatterns = Pdf.PdfFilePatterns;
        public string PdfFilePatterns
        {
            get
            {
                return _PdfFilePatterns;
            }
            set
            {
                if (_PdfFilePatterns == value)
                {
                    return;
                }
                _PdfFilePatterns = value;
                // Writes through to Pdf so the edit takes effect without reloading settings.
                Pdf.PdfFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// From here on every pattern lives on FileType; each field copies its FileType static at
        /// construction and each setter writes back to that same static.
        /// </summary>
        private string _GraphicFilePatterns = FileType.GraphicFilePatterns;
        public string GraphicFilePatterns
        {
            get
            {
                return _GraphicFilePatterns;
            }
            set
            {
                if (_GraphicFilePatterns == value)
                {
                    return;
                }
                _GraphicFilePatterns = value;
                // Same write-through order as the other setters: field first, then static, then
                // Changed.
                FileType.GraphicFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.CSharpFilePatterns.
        /// </summary>
        private string _CSharpFilePatterns = FileType.CSharpFilePatterns;
        public string CSharpFilePatterns
        {
            get
            {
                return _CSharpFilePatterns;
            }
            set
            {
                if (_CSharpFilePatterns == value)
                {
                    return;
                }
                _CSharpFilePatterns = value;
                FileType.CSharpFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.CFilePatterns; it is separate from the CBuilder string that
        /// follows, so changing one leaves the other alone.
        /// </summary>
        private string _CFilePatterns = FileType.CFilePatterns;
        public string CFilePatterns
        {
            get
            {
                return _CFilePatterns;
            }
            set
            {
                if (_CFilePatterns == value)
                {
                    return;
                }
                _CFilePatterns = value;
                FileType.CFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.CBuilderFilePatterns.
        /// </summary>
        private string _CBuilderFilePatterns = FileType.CBuilderFilePatterns;
        public string CBuilderFilePatterns
        {
            get
            {
                return _CBuilderFilePatterns;
            }
            set
            {
                if (_CBuilderFilePatterns == value)
                {
                    return;
                }
                _CBuilderFilePatterns = value;
                FileType.CBuilderFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Delphi source and form patterns are two separate FileType statics, each with its own
        /// property.
        /// </summary>
        private string _DelphiSourceFilePatterns = FileType.DelphiSourceFilePatterns;
        public string DelphiSourceFilePatterns
        {
            get
            {
                return _DelphiSourceFilePatterns;
            }
            set
            {
                if (_DelphiSourceFilePatterns == value)
                {
                    return;
                }
                _DelphiSourceFilePatterns = value;
                FileType.DelphiSourceFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.DelphiFormFilePatterns.
        /// </summary>
        private string _DelphiFormFilePatterns = FileType.DelphiFormFilePatterns;
        public string DelphiFormFilePatterns
        {
            get
            {
                return _DelphiFormFilePatterns;
            }
            set
            {
                if (_DelphiFormFilePatterns == value)
                {
                    return;
                }
                _DelphiFormFilePatterns = value;
                FileType.DelphiFormFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.SQLFilePatterns.
        /// </summary>
        private string _SQLFilePatterns = FileType.SQLFilePatterns;
        public string SQLFilePatterns
        {
            get
            {
                return _SQLFilePatterns;
            }
            set
            {
                if (_SQLFilePatterns == value)
                {
                    return;
                }
                _SQLFilePatterns = value;
                FileType.SQLFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.BatchFilePatterns.
        /// </summary>
        private string _BatchFilePatterns = FileType.BatchFilePatterns;
        public string BatchFilePatterns
        {
            get
            {
                return _BatchFilePatterns;
            }
            set
            {
                if (_BatchFilePatterns == value)
                {
                    return;
                }
                _BatchFilePatterns = value;
                FileType.BatchFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.HtmlFilePatterns; it is independent of the XML string below.
        /// </summary>
        private string _HtmlFilePatterns = FileType.HtmlFilePatterns;
        public string HtmlFilePatterns
        {
            get
            {
                return _HtmlFilePatterns;
            }
            set
            {
                if (_HtmlFilePatterns == value)
                {
                    return;
                }
                _HtmlFilePatterns = value;
                FileType.HtmlFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.XmlFilePatterns.
        /// </summary>
        private string _XmlFilePatterns = FileType.XmlFilePatterns;
        public string XmlFilePatterns
        {
            get
            {
                return _XmlFilePatterns;
            }
            set
            {
                if (_XmlFilePatterns == value)
                {
                    return;
                }
                _XmlFilePatterns = value;
                FileType.XmlFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.IniFilePatterns.
        /// </summary>
        private string _IniFilePatterns = FileType.IniFilePatterns;
        public string IniFilePatterns
        {
            get
            {
                return _IniFilePatterns;
            }
            set
            {
                if (_IniFilePatterns == value)
                {
                    return;
                }
                _IniFilePatterns = value;
                FileType.IniFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// VBScript, VB.NET and JScript each have their own FileType static and property.
        /// </summary>
        private string _VBScriptFilePatterns = FileType.VBScriptFilePatterns;
        public string VBScriptFilePatterns
        {
            get
            {
                return _VBScriptFilePatterns;
            }
            set
            {
                if (_VBScriptFilePatterns == value)
                {
                    return;
                }
                _VBScriptFilePatterns = value;
                FileType.VBScriptFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.VBNetFilePatterns.
        /// </summary>
        private string _VBNetFilePatterns = FileType.VBNetFilePatterns;
        public string VBNetFilePatterns
        {
            get
            {
                return _VBNetFilePatterns;
            }
            set
            {
                if (_VBNetFilePatterns == value)
                {
                    return;
                }
                _VBNetFilePatterns = value;
                FileType.VBNetFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.JScriptFilePatterns.
        /// </summary>
        private string _JScriptFilePatterns = FileType.JScriptFilePatterns;
        public string JScriptFilePatterns
        {
            get
            {
                return _JScriptFilePatterns;
            }
            set
            {
                if (_JScriptFilePatterns == value)
                {
                    return;
                }
                _JScriptFilePatterns = value;
                FileType.JScriptFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Seeded from FileType.AsciiTextFilePatterns, the last of the 21 synced patterns.
        /// </summary>
        private string _AsciiTextFilePatterns = FileType.AsciiTextFilePatterns;
        public string AsciiTextFilePatterns
        {
            get
            {
                return _AsciiTextFilePatterns;
            }
            set
            {
                if (_AsciiTextFilePatterns == value)
                {
                    return;
                }
                _AsciiTextFilePatterns = value;
                // As with every setter here, the static is written only when the value differs
                // from this field, not from the static's current value.
                FileType.AsciiTextFilePatterns = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Emits a FilePatternOptions section holding one name/value pair per property. Each name
        /// string must match the one tested in GenericDeSerialize exactly, or that value is written
        /// but never read back.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("FilePatternOptions");
            Serializer.NameValue("RtfFilePatterns", RtfFilePatterns);
            Serializer.NameValue("OldWordDocumentPatterns", OldWordDocumentPatterns);
            Serializer.NameValue("NewWordDocumentPatterns", NewWordDocumentPatterns);
            Serializer.NameValue("OldExcelDocumentPatterns", OldExcelDocumentPatterns);
            Serializer.NameValue("NewExcelDocumentPatterns", NewExcelDocumentPatterns);
            Serializer.NameValue("PdfFilePatterns", PdfFilePatterns);
            Serializer.NameValue("GraphicFilePatterns", GraphicFilePatterns);
            Serializer.NameValue("CSharpFilePatterns", CSharpFilePatterns);
            Serializer.NameValue("CFilePatterns", CFilePatterns);
            Serializer.NameValue("CBuilderFilePatterns", CBuilderFilePatterns);
            Serializer.NameValue("DelphiSourceFilePatterns", DelphiSourceFilePatterns);
            Serializer.NameValue("DelphiFormFilePatterns", DelphiFormFilePatterns);
            Serializer.NameValue("SQLFilePatterns", SQLFilePatterns);
            Serializer.NameValue("BatchFilePatterns", BatchFilePatterns);
            Serializer.NameValue("HtmlFilePatterns", HtmlFilePatterns);
            Serializer.NameValue("XmlFilePatterns", XmlFilePatterns);
            Serializer.NameValue("IniFilePatterns", IniFilePatterns);
            Serializer.NameValue("VBScriptFilePatterns", VBScriptFilePatterns);
            Serializer.NameValue("VBNetFilePatterns", VBNetFilePatterns);
            Serializer.NameValue("JScriptFilePatterns", JScriptFilePatterns);
            Serializer.NameValue("AsciiTextFilePatterns", AsciiTextFilePatterns);

            // Closes the section opened above; the reader's loop stops when it reaches this end
            // marker.
            Serializer.EndSection();
        }

        /// <summary>
        /// Reads the section opened by GenericSerialize, then handles items one at a time until the
        /// end marker, which ReadEndSection consumes after the loop. Names missing from the data
        /// keep their constructor-seeded values.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("FilePatternOptions");

            // Peeks instead of reading, so the loop test can see the end marker without consuming
            // it before ReadEndSection does.
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    // When the data runs out before an end marker, this case consumes that item
                    // and calls ReadPastEndSection, then the loop peeks again.
                    case ObjectGenericDeSerializerItemType.EndOfData:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    // A name/value item is consumed and then matched by exact, case-sensitive
                    // name. Because assignment goes through the setters, a stored value that
                    // differs updates the matching static and sets Changed. An unrecognised name
                    // is consumed and ignored.
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "RtfFilePatterns") RtfFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "OldWordDocumentPatterns") OldWordDocumentPatterns = Item.ValueAsString;
                        else if (Item.Name == "NewWordDocumentPatterns") NewWordDocumentPatterns = Item.ValueAsString;
                        else if (Item.Name == "OldExcelDocumentPatterns") OldExcelDocumentPatterns = Item.ValueAsString;
                        else if (Item.Name == "NewExcelDocumentPatterns") NewExcelDocumentPatterns = Item.ValueAsString;
                        else if (Item.Name == "PdfFilePatterns") PdfFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "GraphicFilePatterns") GraphicFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "CSharpFilePatterns") CSharpFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "CFilePatterns") CFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "CBuilderFilePatterns") CBuilderFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "DelphiSourceFilePatterns") DelphiSourceFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "DelphiFormFilePatterns") DelphiFormFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "SQLFilePatterns") SQLFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "BatchFilePatterns") BatchFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "HtmlFilePatterns") HtmlFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "XmlFilePatterns") XmlFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "IniFilePatterns") IniFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "VBScriptFilePatterns") VBScriptFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "VBNetFilePatterns") VBNetFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "JScriptFilePatterns") JScriptFilePatterns = Item.ValueAsString;
                        else if (Item.Name == "AsciiTextFilePatterns") AsciiTextFilePatterns = Item.ValueAsString;
                        break;
                    default:
                        // Any item type other than end of data or name/value stops loading with a
                        // general exception.
                        throw new Exception("Invalid item type");
                }
                // Peeks at the next item so the while condition can test for the section end.
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
}
