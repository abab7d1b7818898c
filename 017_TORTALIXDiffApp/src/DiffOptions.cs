/*
 * Holds the diff application's user settings: text-comparison flags, view layout, file handling,
 * colors, fonts and a most-recent-first history of compared file pairs. Each setter with its own
 * backing field returns early when the new value equals the stored one and otherwise flags a
 * change on the base class (through Changed, or NotifyChanged for ColorSchemeGlass), so
 * re-assigning an unchanged value leaves the dirty state alone. Each color is exposed twice, as a
 * Color for code and as an HTML color string for XML serialization, with the string form
 * delegating to the Color setter. GenericSerialize writes everything into one "DiffOptions"
 * section with fonts and history in nested sections. GenericDeSerialize reads that layout back by
 * peeking at each item and dispatching on its type and name, and it assigns values through the
 * same public setters.
 */
using System;
using TORTALIX.General;
using System.Drawing;
using System.Collections.Generic;
using System.Text;

namespace TORTALIX.DiffApp
{
    /// <summary>
    /// Implements the generic serializer contract through the GenericSerialize and
    /// GenericDeSerialize pair, and the two must stay in step. Every name written by NameValue or
    /// StartSection has to be matched by a branch in the reader. Otherwise the reader still
    /// consumes the value but drops it, and the setting falls back to its field initializer on the
    /// next load.
    /// </summary>
    public class DiffOptions : SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        #region General Page

        private bool _ShowStartUpForm = true;
        public bool ShowStartUpForm
        {
            get { return _ShowStartUpForm; }
            set
            {
                // Equal values return here so that loading or re-applying the same setting does
                // not raise the change flag. The same early-return-then-flag pattern repeats in
                // the setters below.
                if (_ShowStartUpForm == value)
                    return;

                _ShowStartUpForm = value;
                Changed = true;
            }
        }

        #endregion

        #region General/General

        private bool _TrimSpace;
        public bool TrimSpace
        {
            get { return _TrimSpace; }
            set
            {
                if (_TrimSpace == value)
                    return;

                _TrimSpace = value;
                Changed = true;
            }
        }

        private bool _IgnoreSpace;
        public bool IgnoreSpace
        {
            get { return _IgnoreSpace; }
            set
            {
                if (_IgnoreSpace == value)
                    return;

                _IgnoreSpace = value;
                Changed = true;
            }
        }

        private bool _IgnoreCase;
        public bool IgnoreCase
        {
            get { return _IgnoreCase; }
            set
            {
                if (_IgnoreCase == value)
                    return;

                _IgnoreCase = value;
                Changed = true;
            }
        }

        private bool _ExpandTabs;
        public bool ExpandTabs
        {
            get { return _ExpandTabs; }
            set
            {
                if (_ExpandTabs == value)
                    return;

                _ExpandTabs = value;
                Changed = true;
            }
        }

        private bool _CompareDiffLines = true;
        public bool CompareDiffLines
        {
            get { return _CompareDiffLines; }
            set
            {
                if (_CompareDiffLines == value)
                    return;

                _CompareDiffLines = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Defaults to 5. The setter applies no range check, so zero or a negative number is stored
        /// as given.
        /// </summary>
        private int _ContextLines = 5;
        public int ContextLines
        {
            get { return _ContextLines; }
            set
            {
                if (_ContextLines == value)
                    return;

                _ContextLines = value;
                Changed = true;
            }
        }

        #endregion
 
        #region View/Layout

        private bool _ShowFirstDiff = true;
        public bool ShowFirstDiff
        {
            get { return _ShowFirstDiff; }
            set
            {
                if (_ShowFirstDiff == value)
                    return;

                _ShowFirstDiff = value;
                Changed = true;
            }
        }

        private bool _ShowLineNumbers = false;
        public bool ShowLineNumbers
        {
            get { return _ShowLineNumbers; }
            set
            {
                if (_ShowLineNumbers == value)
                    return;

                _ShowLineNumbers = value;
                Changed = true;
            }
        }

        private bool _ShowNavigatorStrip = true;
        public bool ShowNavigatorStrip
        {
            get { return _ShowNavigatorStrip; }
            set
            {
                if (_ShowNavigatorStrip == value)
                    return;

                _ShowNavigatorStrip = value;
                Changed = true;
            }
        }

        private bool _SyntaxHighlighting = true;
        public bool SyntaxHighlighting
        {
            get { return _SyntaxHighlighting; }
            set
            {
                if (_SyntaxHighlighting == value)
                    return;

                _SyntaxHighlighting = value;
                Changed = true;
            }
        }

        private bool _LinkHorizontalScroll = true;
        public bool LinkHorizontalScroll
        {
            get { return _LinkHorizontalScroll; }
            set
            {
                if (_LinkHorizontalScroll == value)
                    return;

                _LinkHorizontalScroll = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Defaults to a single tab stop of 4.
        /// </summary>
        private int[] _TabStops = new int[] { 4 };
        public int[] TabStops
        {
            // Returns the stored array itself. A caller that edits its elements changes the
            // setting without going through the setter, so Changed stays as it was.
            get { return _TabStops; }
            set
            {
                // Compares the arrays through ObjectTools.EnumerableEqual rather than by
                // reference. The setter keeps the caller's array reference, not a copy.
                if (ObjectTools.EnumerableEqual(_TabStops, value))
                    return;

                _TabStops = value;
                Changed = true;
            }
        }

        #endregion
        #region Files

        private bool _AutoChangeEncoding = true;
        public bool AutoChangeEncoding
        {
            get { return _AutoChangeEncoding; }
            set
            {
                if (_AutoChangeEncoding == value)
                    return;

                _AutoChangeEncoding = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Defaults to Hex. It is written by enum member name and parsed back by name with
        /// Enum.Parse, so renaming a member makes older saved values fail to parse.
        /// </summary>
        private ByteDumpNumberBase _BinaryView = ByteDumpNumberBase.Hex;
        public ByteDumpNumberBase BinaryView
        {
            get { return _BinaryView; }
            set
            {
                if (_BinaryView == value)
                    return;

                _BinaryView = value;
                Changed = true;
            }
        }

        private int _BinaryColumns = 16;
        public int BinaryColumns
        {
            get { return _BinaryColumns; }
            set
            {
                if (_BinaryColumns == value)
                    return;

                _BinaryColumns = value;
                Changed = true;
            }
        }

        private bool _ConvertRtfFilesToText = true;
        public bool ConvertRtfFilesToText
        {
            get { return _ConvertRtfFilesToText; }
            set
            {
                if (_ConvertRtfFilesToText == value)
                    return;

                _ConvertRtfFilesToText = value;
                Changed = true;
            }
        }

        private bool _ConvertWordFilesToText = true;
        public bool ConvertWordFilesToText
        {
            get { return _ConvertWordFilesToText; }
            set
            {
                if (_ConvertWordFilesToText == value)
                    return;

                _ConvertWordFilesToText = value;
                Changed = true;
            }
        }

        private bool _ConvertExcelFilesToText = true;
        public bool ConvertExcelFilesToText
        {
            get { return _ConvertExcelFilesToText; }
            set
            {
                if (_ConvertExcelFilesToText == value)
                    return;

                _ConvertExcelFilesToText = value;
                Changed = true;
            }
        }

        private bool _ConvertPdfFilesToText = true;
        public bool ConvertPdfFilesToText
        {
            get { return _ConvertPdfFilesToText; }
            set
            {
                if (_ConvertPdfFilesToText == value)
                    return;

                _ConvertPdfFilesToText = value;
                Changed = true;
            }
        }

        private bool _CompareImagesVisually = true;
        public bool CompareImagesVisually
        {
            get { return _CompareImagesVisually; }
            set
            {
                if (_CompareImagesVisually == value)
                    return;

                _CompareImagesVisually = value;
                Changed = true;
            }
        }

        private int _MaxParagraphWidth = 100;
        public int MaxParagraphWidth
        {
            get { return _MaxParagraphWidth; }
            set
            {
                if (_MaxParagraphWidth == value)
                    return;

                _MaxParagraphWidth = value;
                Changed = true;
            }
        }

        private int _MaxTableColWidth = 50;
        public int MaxTableColWidth
        {
            get { return _MaxTableColWidth; }
            set
            {
                if (_MaxTableColWidth == value)
                    return;

                _MaxTableColWidth = value;
                Changed = true;
            }
        }

        #endregion
        #region Colors

        /// <summary>
        /// String == in C# compares contents, so assigning an equal string built elsewhere counts
        /// as no change.
        /// </summary>
        private string _ColorScheme = "Office2010Blue";
        public string ColorScheme
        {
            get { return _ColorScheme; }
            set
            {
                if (_ColorScheme == value)
                    return;

                _ColorScheme = value;
                Changed = true;
            }
        }

        private bool _ColorSchemeGlass = false;
        public bool ColorSchemeGlass
        {
            get { return _ColorSchemeGlass; }
            set
            {
                if (_ColorSchemeGlass == value)
                    return;

                _ColorSchemeGlass = value;
                // Unlike the other setters, this one calls NotifyChanged rather than assigning
                // Changed = true directly.
                NotifyChanged();
            }
        }

        private Color _ColorScreenChangedLine = Color.Yellow;
        /// <summary>
        /// XmlIgnore keeps the Color struct out of XML output. The companion ...Html property
        /// carries it instead, under the same element name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorScreenChangedLine
        {
            get { return _ColorScreenChangedLine; }
            set
            {
                // Color == compares the named-color state as well as the ARGB value. A named color
                // such as Yellow and the same ARGB built from numbers therefore count as
                // different, and assigning one over the other raises the change flag.
                if (_ColorScreenChangedLine == value)
                    return;

                _ColorScreenChangedLine = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Gives XML serialization a string form of the color. GenericSerialize and
        /// GenericDeSerialize also use this property for their name/value pairs.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ColorScreenChangedLine")]
        public string ColorScreenChangedLineHtml
        {
            // ColorTranslator.ToHtml writes a known color by its name and any other color as
            // #RRGGBB, so the alpha channel is not kept.
            get { return System.Drawing.ColorTranslator.ToHtml(ColorScreenChangedLine); }
            // Routes through the Color setter so the equality check and change flag still apply.
            // FromHtml throws on text it cannot parse as a color.
            set { ColorScreenChangedLine = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorScreenChanged1Line = Color.Salmon;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorScreenChanged1Line
        {
            get { return _ColorScreenChanged1Line; }
            set
            {
                if (_ColorScreenChanged1Line == value)
                    return;

                _ColorScreenChanged1Line = value;
                Changed = true;
            }
        }
        /// <summary>
        /// Same Color-to-HTML pairing as ColorScreenChangedLineHtml, for the
        /// ColorScreenChanged1Line color.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ColorScreenChanged1Line")]
        public string ColorScreenChanged1LineHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorScreenChanged1Line); }
            set { ColorScreenChanged1Line = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorScreenChanged2Line = Color.LightGreen;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorScreenChanged2Line
        {
            get { return _ColorScreenChanged2Line; }
            set
            {
                if (_ColorScreenChanged2Line == value)
                    return;

                _ColorScreenChanged2Line = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorScreenChanged2Line")]
        public string ColorScreenChanged2LineHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorScreenChanged2Line); }
            set { ColorScreenChanged2Line = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorScreenChangedChar = Color.Gold;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorScreenChangedChar
        {
            get { return _ColorScreenChangedChar; }
            set
            {
                if (_ColorScreenChangedChar == value)
                    return;

                _ColorScreenChangedChar = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorScreenChangedChar")]
        public string ColorScreenChangedCharHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorScreenChangedChar); }
            set { ColorScreenChangedChar = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorScreenEmpty = Color.LightGray;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorScreenEmpty
        {
            get { return _ColorScreenEmpty; }
            set
            {
                if (_ColorScreenEmpty == value)
                    return;

                _ColorScreenEmpty = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorScreenEmpty")]
        public string ColorScreenEmptyHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorScreenEmpty); }
            set { ColorScreenEmpty = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// The Print colors mirror the Screen set, except ChangedChar, which defaults to Orange
        /// here and Gold for the screen.
        /// </summary>
        private Color _ColorPrintChangedLine = Color.Yellow;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorPrintChangedLine
        {
            get { return _ColorPrintChangedLine; }
            set
            {
                if (_ColorPrintChangedLine == value)
                    return;

                _ColorPrintChangedLine = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorPrintChangedLine")]
        public string ColorPrintChangedLineHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorPrintChangedLine); }
            set { ColorPrintChangedLine = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorPrintChanged1Line = Color.Salmon;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorPrintChanged1Line
        {
            get { return _ColorPrintChanged1Line; }
            set
            {
                if (_ColorPrintChanged1Line == value)
                    return;

                _ColorPrintChanged1Line = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorPrintChanged1Line")]
        public string ColorPrintChanged1LineHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorPrintChanged1Line); }
            set { ColorPrintChanged1Line = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorPrintChanged2Line = Color.LightGreen;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorPrintChanged2Line
        {
            get { return _ColorPrintChanged2Line; }
            set
            {
                if (_ColorPrintChanged2Line == value)
                    return;

                _ColorPrintChanged2Line = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorPrintChanged2Line")]
        public string ColorPrintChanged2LineHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorPrintChanged2Line); }
            set { ColorPrintChanged2Line = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorPrintChangedChar = Color.Orange;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorPrintChangedChar
        {
            get { return _ColorPrintChangedChar; }
            set
            {
                if (_ColorPrintChangedChar == value)
                    return;

                _ColorPrintChangedChar = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorPrintChangedChar")]
        public string ColorPrintChangedCharHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorPrintChangedChar); }
            set { ColorPrintChangedChar = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        private Color _ColorPrintEmpty = Color.LightGray;
        [System.Xml.Serialization.XmlIgnore]
        public Color ColorPrintEmpty
        {
            get { return _ColorPrintEmpty; }
            set
            {
                if (_ColorPrintEmpty == value)
                    return;

                _ColorPrintEmpty = value;
                Changed = true;
            }
        }
        [System.Xml.Serialization.XmlElement("ColorPrintEmpty")]
        public string ColorPrintEmptyHtml
        {
            get { return System.Drawing.ColorTranslator.ToHtml(ColorPrintEmpty); }
            set { ColorPrintEmpty = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        #endregion
        #region Fonts

        private bool _ShowFixedFonts = true;
        public bool ShowFixedFonts
        {
            get { return _ShowFixedFonts; }
            set
            {
                if (_ShowFixedFonts == value)
                    return;

                _ShowFixedFonts = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Defaults to Courier New at 8 points. The four font fields each start with their own Font
        /// instance.
        /// </summary>
        private Font _FontScreenFixed = new Font("Courier New", 8f);
        public Font FontScreenFixed
        {
            get { return _FontScreenFixed; }
            set
            {
                // Two fonts count as equal when name, style and size all match, so other Font
                // properties such as unit do not register as a change. A null value throws a
                // NullReferenceException here on value.Name.
                if (_FontScreenFixed.Name == value.Name
                  && _FontScreenFixed.Style == value.Style
                  && _FontScreenFixed.Size == value.Size)
                    return;

                // Keeps the caller's Font instance as is, without copying it.
                _FontScreenFixed = value;
                Changed = true;
            }
        }

        private Font _FontScreenProportional = new Font("Microsoft Sans Serif", 9f);
        public Font FontScreenProportional
        {
            get { return _FontScreenProportional; }
            set
            {
                if (_FontScreenProportional.Name == value.Name
                  && _FontScreenProportional.Style == value.Style
                  && _FontScreenProportional.Size == value.Size)
                    return;

                _FontScreenProportional = value;
                Changed = true;
            }
        }

        private Font _FontPrinterFixed = new Font("Courier New", 8f);
        public Font FontPrinterFixed
        {
            get { return _FontPrinterFixed; }
            set
            {
                if (_FontPrinterFixed.Name == value.Name
                  && _FontPrinterFixed.Style == value.Style
                  && _FontPrinterFixed.Size == value.Size)
                    return;

                _FontPrinterFixed = value;
                Changed = true;
            }
        }

        private Font _FontPrinterProportional = new Font("Microsoft Sans Serif", 9f);
        public Font FontPrinterProportional
        {
            get { return _FontPrinterProportional; }
            set
            {
                if (_FontPrinterProportional.Name == value.Name
                  && _FontPrinterProportional.Style == value.Style
                  && _FontPrinterProportional.Size == value.Size)
                    return;

                _FontPrinterProportional = value;
                Changed = true;
            }
        }

        #endregion
        #region Files History

        /// <summary>
        /// Defaults to 20 entries. Changing it does not trim FilesHistory at once; the list is cut
        /// down only in the next AddFilesToHistory call.
        /// </summary>
        private int _MaxFileHistory = 20;
        public int MaxFileHistory
        {
            get { return _MaxFileHistory; }
            set
            {
                if (_MaxFileHistory == value)
                    return;

                _MaxFileHistory = value;
                Changed = true;
            }
        }

        /// <summary>
        /// Each entry is one string made of the two file names joined by ";". Index 0 holds the
        /// most recently added pair.
        /// </summary>
        private List<string> _FilesHistory = new List<string>();
        public List<string> FilesHistory
        {
            // Read-only property, but it returns the live list, so Add or Remove calls made on it
            // directly bypass the change flag and the MaxFileHistory limit.
            get { return _FilesHistory; }
        }

        /// <summary>
        /// Moves or inserts the pair at the front of the history. Example with MaxFileHistory 2 and
        /// history [A;B, C;D]: adding E,F inserts at 0 to give [E;F, A;B, C;D], and the loop then
        /// drops C;D. Adding C,D to [A;B, C;D] instead finds it at index 1, removes it, and
        /// reinserts it at 0 as [C;D, A;B].
        /// </summary>
        public void AddFilesToHistory(string FileName1, string FileName2)
        {
            string FileItem = FileName1 + ";" + FileName2;
            int Index = _FilesHistory.IndexOf(FileItem);
            // A pair already at the front needs no move, so the method returns without setting
            // Changed.
            if (Index == 0)
                return;
            if (Index > 0)
                _FilesHistory.RemoveAt(Index);

            _FilesHistory.Insert(0, FileItem);
            // Trims from the tail so the oldest entries go first. With MaxFileHistory at 0 or
            // below, this loop empties the list, including the entry just inserted.
            while (this.FilesHistory.Count > this.MaxFileHistory)
                this.FilesHistory.RemoveAt(this.FilesHistory.Count - 1);
            Changed = true;
        }

        /// <summary>
        /// Builds the same "name1;name2" key as AddFilesToHistory, so the argument order must match
        /// the order used when adding.
        /// </summary>
        public int RemoveFilesFromHistory(string FileName1, string FileName2)
        {
            string FileItem = FileName1 + ";" + FileName2;
            return RemoveFileItemFromHistory(FileItem);
        }

        /// <summary>
        /// Returns the index the entry had before removal, or -1 when it was not present. Only the
        /// first match is removed, and Changed is raised only when something was removed.
        /// </summary>
        public int RemoveFileItemFromHistory(string FileItem)
        {
            int Index = _FilesHistory.IndexOf(FileItem);
            if (Index < 0)
              return -1;

            _FilesHistory.RemoveAt(Index);
            Changed = true;
            return Index;

        }

        /// <summary>
        /// Raises Changed even when the list was already empty.
        /// </summary>
        public void ClearFilesHistory()
        {
            _FilesHistory.Clear();
            Changed = true;
        }

        #endregion

        #region GenericSerialize, ISupportsObjectGenericSerializer Members

        /// <summary>
        /// Boolean values are written with bool.ToString as "True" or "False". Integers and enum
        /// values are written with their ToString form. The reader dispatches on names, so the
        /// order of NameValue calls here need not match the reader's branch order; only the nesting
        /// of sections matters.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("DiffOptions");

            Serializer.NameValue("ShowStartUpForm", ShowStartUpForm.ToString());

            Serializer.NameValue("TrimSpace", TrimSpace.ToString());
            Serializer.NameValue("IgnoreSpace", IgnoreSpace.ToString());
            Serializer.NameValue("IgnoreCase", IgnoreCase.ToString());
            Serializer.NameValue("ExpandTabs", ExpandTabs.ToString());
            Serializer.NameValue("CompareDiffLines", CompareDiffLines.ToString());
            Serializer.NameValue("ContextLines", ContextLines.ToString());

            Serializer.NameValue("ShowFirstDiff", ShowFirstDiff.ToString());
            Serializer.NameValue("ShowLineNumbers", ShowLineNumbers.ToString());
            Serializer.NameValue("ShowNavigatorStrip", ShowNavigatorStrip.ToString());
            Serializer.NameValue("SyntaxHighlighting", SyntaxHighlighting.ToString());
            Serializer.NameValue("LinkHorizontalScroll", LinkHorizontalScroll.ToString());
            // Joins the tab stops with commas, for example {4, 8} becomes "4,8" and an empty array
            // becomes "".
            StringBuilder TabStopList = new StringBuilder();
            foreach (int t in this.TabStops)
                TabStopList.Append(t.ToString() + ",");
            // Drops the trailing comma left by the loop. The guard skips this when the array is
            // empty and nothing was appended.
            if (TabStopList.Length > 0)
              TabStopList.Length--;
		    Serializer.NameValue("TabStops", TabStopList.ToString());

            Serializer.NameValue("BinaryView", BinaryView.ToString());
            Serializer.NameValue("BinaryColumns", BinaryColumns.ToString());
            Serializer.NameValue("AutoChangeEncoding", AutoChangeEncoding.ToString());
            Serializer.NameValue("ConvertRtfFilesToText", ConvertRtfFilesToText.ToString());
            Serializer.NameValue("ConvertWordFilesToText", ConvertWordFilesToText.ToString());
            Serializer.NameValue("ConvertExcelFilesToText", ConvertExcelFilesToText.ToString());
            Serializer.NameValue("ConvertPdfFilesToText", ConvertPdfFilesToText.ToString());
            Serializer.NameValue("CompareImagesVisually", CompareImagesVisually.ToString());
            Serializer.NameValue("MaxParagraphWidth", MaxParagraphWidth.ToString());
            Serializer.NameValue("MaxTableColWidth", MaxTableColWidth.ToString());

            Serializer.NameValue("ColorScheme", ColorScheme);
            Serializer.NameValue("ColorSchemeGlass", ColorSchemeGlass.ToString());
            // Colors are saved in their HTML string form, so only the RGB part survives a save and
            // load.
            Serializer.NameValue("ColorScreenChangedLine", ColorScreenChangedLineHtml);
            Serializer.NameValue("ColorScreenChanged1Line", ColorScreenChanged1LineHtml);
            Serializer.NameValue("ColorScreenChanged2Line", ColorScreenChanged2LineHtml);
            Serializer.NameValue("ColorScreenChangedChar", ColorScreenChangedCharHtml);
            Serializer.NameValue("ColorScreenEmpty", ColorScreenEmptyHtml);
            Serializer.NameValue("ColorPrintChangedLine", ColorPrintChangedLineHtml);
            Serializer.NameValue("ColorPrintChanged1Line", ColorPrintChanged1LineHtml);
            Serializer.NameValue("ColorPrintChanged2Line", ColorPrintChanged2LineHtml);
            Serializer.NameValue("ColorPrintChangedChar", ColorPrintChangedCharHtml);
            Serializer.NameValue("ColorPrintEmpty", ColorPrintEmptyHtml);

            Serializer.NameValue("ShowFixedFonts", ShowFixedFonts.ToString());
            // Each font gets its own named section. The reader recognises fonts by these exact
            // section names and reads them with the matching FontSerializer.GenericDeSerialize.
            Serializer.StartSection("FontScreenFixed");
            FontSerializer.GenericSerialize(Serializer, FontScreenFixed, true, true);
            Serializer.EndSection();
            Serializer.StartSection("FontScreenProportional");
            FontSerializer.GenericSerialize(Serializer, FontScreenProportional, true, true);
            Serializer.EndSection();
            Serializer.StartSection("FontPrinterFixed");
            FontSerializer.GenericSerialize(Serializer, FontPrinterFixed, true, true);
            Serializer.EndSection();
            Serializer.StartSection("FontPrinterProportional");
            FontSerializer.GenericSerialize(Serializer, FontPrinterProportional, true, true);
            Serializer.EndSection();

            Serializer.NameValue("MaxFileHistory", MaxFileHistory.ToString());
            // Writes the history in list order, front first, as repeated "Files" values.
            // DeSerializeFilesHistory appends in read order, so the most recent pair stays at
            // index 0.
            Serializer.StartSection("FilesHistory");
            foreach (string Item in this.FilesHistory)
                Serializer.NameValue("Files", Item);
            Serializer.EndSection();

            // Closes the outer "DiffOptions" section opened at the start of the method.
            Serializer.EndSection();
        }

        /// <summary>
        /// Reads back the layout written by GenericSerialize. Known names go through the public
        /// setters, so any value differing from the current one raises the change flag. Unknown
        /// names and sections are consumed and ignored, which lets files carrying extra entries
        /// still load. An unknown BinaryView name makes Enum.Parse throw, and so does a bad
        /// TabStops number or color string, which aborts the rest of the load.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("DiffOptions");

            // Peeks instead of reading so each branch decides how to consume the item. Font and
            // history branches call ReadSectionStart themselves, and the loop stops at the
            // EndSection of "DiffOptions" without consuming it.
            for (ObjectGenericDeSerializerItem sItem = DeSerializer.PeekItem();
                 sItem.Type != ObjectGenericDeSerializerItemType.EndSection;
                 sItem = DeSerializer.PeekItem())
            {
                if (sItem.Type == ObjectGenericDeSerializerItemType.StartSection)
                {
                    if (sItem.Name == "FilesHistory")
                        DeSerializeFilesHistory(DeSerializer);
                    else if (sItem.Name == "FontScreenFixed")
                    {
                      DeSerializer.ReadSectionStart("FontScreenFixed");
                      FontScreenFixed = FontSerializer.GenericDeSerialize(DeSerializer);
                      DeSerializer.ReadEndSection();
                    }
                    else if (sItem.Name == "FontScreenProportional")
                    {
                      DeSerializer.ReadSectionStart("FontScreenProportional");
                      FontScreenProportional = FontSerializer.GenericDeSerialize(DeSerializer);
                      DeSerializer.ReadEndSection();
                    }
                    else if (sItem.Name == "FontPrinterFixed")
                    {
                      DeSerializer.ReadSectionStart("FontPrinterFixed");
                      FontPrinterFixed = FontSerializer.GenericDeSerialize(DeSerializer);
                      DeSerializer.ReadEndSection();
                    }
                    else if (sItem.Name == "FontPrinterProportional")
                    {
                      DeSerializer.ReadSectionStart("FontPrinterProportional");
                      FontPrinterProportional = FontSerializer.GenericDeSerialize(DeSerializer);
                      DeSerializer.ReadEndSection();
                    }
                    else
                    {
                        // An unrecognised nested section is skipped whole: ReadItem consumes its
                        // start and ReadPastEndSection moves past its end, so the loop resumes at
                        // the next sibling item.
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                    }
                }
                else if (sItem.Type == ObjectGenericDeSerializerItemType.NameValue)
                {
                    // The name/value item is read here, before the null check. A null value can
                    // therefore be skipped with continue, which moves straight to the next peek
                    // and leaves the setting at its current value.
                    sItem = DeSerializer.ReadItem();
                    if (sItem.Value == null)
                        continue;
                    else if (sItem.Name == "ShowStartUpForm")
                        ShowStartUpForm = sItem.ValueAsBool;
                    else if (sItem.Name == "TrimSpace")
                        TrimSpace = sItem.ValueAsBool;
                    else if (sItem.Name == "IgnoreSpace")
                        IgnoreSpace = sItem.ValueAsBool;
                    else if (sItem.Name == "IgnoreCase")
                        IgnoreCase = sItem.ValueAsBool;
                    else if (sItem.Name == "ExpandTabs")
                        ExpandTabs = sItem.ValueAsBool;
                    else if (sItem.Name == "CompareDiffLines")
                        CompareDiffLines = sItem.ValueAsBool;
                    else if (sItem.Name == "ContextLines")
                        ContextLines = sItem.ValueAsInt;
                    else if (sItem.Name == "ShowFirstDiff")
                        ShowFirstDiff = sItem.ValueAsBool;
                    else if (sItem.Name == "ShowLineNumbers")
                        ShowLineNumbers = sItem.ValueAsBool;
                    else if (sItem.Name == "ShowNavigatorStrip")
                        ShowNavigatorStrip = sItem.ValueAsBool;
                    else if (sItem.Name == "SyntaxHighlighting")
                        SyntaxHighlighting = sItem.ValueAsBool;
                    else if (sItem.Name == "LinkHorizontalScroll")
                        LinkHorizontalScroll = sItem.ValueAsBool;
                    else if (sItem.Name == "TabStops")
                    {
                        // RemoveEmptyEntries tolerates doubled or trailing commas. For example
                        // "4,,8," yields {"4","8"}, and an empty string yields no stops at all,
                        // giving an empty array.
                        string[] TabStopList = sItem.ValueAsString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        List<int> TabStopValues = new List<int>();
                        foreach (string t in TabStopList)
                            TabStopValues.Add(int.Parse(t.Trim()));
                        // Assigns a new array through the setter, so the content comparison
                        // decides whether Changed is raised.
                        this.TabStops = TabStopValues.ToArray();
                    }
                    else if (sItem.Name == "AutoChangeEncoding")
                        AutoChangeEncoding = sItem.ValueAsBool;
                    else if (sItem.Name == "BinaryView")
                        BinaryView = (ByteDumpNumberBase)Enum.Parse(typeof(ByteDumpNumberBase), sItem.ValueAsString);
                    else if (sItem.Name == "BinaryColumns")
                        BinaryColumns = sItem.ValueAsInt;
                    else if (sItem.Name == "ConvertRtfFilesToText")
                        ConvertRtfFilesToText = sItem.ValueAsBool;
                    else if (sItem.Name == "ConvertWordFilesToText")
                        ConvertWordFilesToText = sItem.ValueAsBool;
                    else if (sItem.Name == "ConvertExcelFilesToText")
                        ConvertExcelFilesToText = sItem.ValueAsBool;
                    else if (sItem.Name == "ConvertPdfFilesToText")
                        ConvertPdfFilesToText = sItem.ValueAsBool;
                    else if (sItem.Name == "CompareImagesVisually")
                        CompareImagesVisually = sItem.ValueAsBool;
                    else if (sItem.Name == "MaxParagraphWidth")
                        MaxParagraphWidth = sItem.ValueAsInt;
                    else if (sItem.Name == "MaxTableColWidth")
                        MaxTableColWidth = sItem.ValueAsInt;
                    else if (sItem.Name == "ColorScheme")
                        ColorScheme = sItem.ValueAsString;
                    else if (sItem.Name == "ColorSchemeGlass")
                        ColorSchemeGlass = sItem.ValueAsBool;
					else if (sItem.Name == "ColorScreenChangedLine")
                        ColorScreenChangedLineHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorScreenChanged1Line")
                        ColorScreenChanged1LineHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorScreenChanged2Line")
                        ColorScreenChanged2LineHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorScreenChangedChar")
                        ColorScreenChangedCharHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorScreenEmpty")
                        ColorScreenEmptyHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorPrintChangedLine")
                        ColorPrintChangedLineHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorPrintChanged1Line")
                        ColorPrintChanged1LineHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorPrintChanged2Line")
                        ColorPrintChanged2LineHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorPrintChangedChar")
                        ColorPrintChangedCharHtml = sItem.ValueAsString;
					else if (sItem.Name == "ColorPrintEmpty")
                        ColorPrintEmptyHtml = sItem.ValueAsString;

					else if (sItem.Name == "ShowFixedFonts")
                        ShowFixedFonts = sItem.ValueAsBool;
                    else if (sItem.Name == "MaxFileHistory")
                        MaxFileHistory = sItem.ValueAsInt;
                }
                else
                    throw new Exception("Invalid item type");
            }
            // Consumes the closing EndSection of "DiffOptions" that stopped the loop above.
            DeSerializer.ReadEndSection();
        }

        /// <summary>
        /// Reads the nested "FilesHistory" section into the existing list. Entries are appended to
        /// whatever the list already holds, without clearing it first. Neither Changed nor the
        /// MaxFileHistory limit is applied here, so a stored list longer than the limit is kept
        /// until the next AddFilesToHistory call trims it.
        /// </summary>
        private void DeSerializeFilesHistory(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("FilesHistory");
            for (ObjectGenericDeSerializerItem sItem = DeSerializer.PeekItem();
                 sItem.Type != ObjectGenericDeSerializerItemType.EndSection;
                 sItem = DeSerializer.PeekItem())
            {
                // Nested sections have no meaning inside the history, so they are skipped whole,
                // the same way the outer reader skips unknown sections.
                if (sItem.Type == ObjectGenericDeSerializerItemType.StartSection)
                {
                    DeSerializer.ReadItem();
                    DeSerializer.ReadPastEndSection();
                }
                else if (sItem.Type == ObjectGenericDeSerializerItemType.NameValue)
                {
                    sItem = DeSerializer.ReadItem();
                    // Only "Files" entries are kept; any other name is read and ignored. Unlike
                    // the outer reader, this loop does not check for a null value before adding
                    // it.
                    if (sItem.Name == "Files")
                        _FilesHistory.Add(sItem.ValueAsString);
                }
                else
                    throw new Exception("Invalid item type");
            }
            // Consumes the EndSection of "FilesHistory". Control then returns to the outer loop,
            // which peeks the next item in "DiffOptions".
            DeSerializer.ReadEndSection();
        }

        #endregion
    }
}
