/*
 * Hosts two side-by-side text editors with a change-navigation strip between them. It runs a line
 * diff through a DiffFiles instance and shows the resulting DiffResult, or it shows two zoomed
 * picture boxes when both inputs are recognised image files. CompareFiles and ReCompare build the
 * DiffResult, FillPosStrip marks changed rows on the strip, and LoadDiffIntoEdit streams each side
 * into its editor. Editor events then keep the DiffResult in step with typing, and custom-draw
 * handlers colour rows and changed characters from it. Copying changes rewrites both editors and
 * the strip together and pushes an UndoData so the copy can be reverted. The _SettingUp flag is
 * raised around programmatic edits so the source-state handler ignores them, and printing walks
 * the same row indices through PrintDocument page events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.IO;
using TORTALIX.General;
using TORTALIX.TextEditor;
using TORTALIX.WinControls;
using TORTALIX.WinDiff;
using QWhale.Common;
using QWhale.Syntax;
using QWhale.Editor;
using QWhale.Syntax.Schemes;

namespace TORTALIX.WinDiff
{
	/// <summary>
	/// A control with no painting of its own: SetSizes splits its client area into the left editor,
	/// the position strip and the right editor. In image mode two picture boxes are placed over the
	/// editors. Row index i means the same aligned row in both editors and in both DiffLines lists,
	/// because the diff pads the shorter side with empty rows.
	/// </summary>
	public class DiffEditor: Control
	{
		#region Private fields
		private AdvancedTextEditor _Edit1;
		private AdvancedTextEditor _Edit2;
		private AdvancedItemPosStrip _PosStrip;
		private AdvancedPictureBox _Picture1;
		private AdvancedPictureBox _Picture2;
		/// <summary>
		/// Reused comparison engine. The option properties below forward to it, and it is cleared
		/// around each compare so its line lists start empty for the next one.
		/// </summary>
		private DiffFiles _Diff = new DiffFiles();
		/// <summary>
		/// Line count of each editor after the last load, copy or undo. EditSourceStateChanged
		/// subtracts it from the new count to learn how many rows an edit inserted or removed, so
		/// it must be refreshed after every programmatic change to an editor.
		/// </summary>
		private int _Edit1Length;
		private int _Edit2Length;
		/// <summary>
		/// Null until a text compare has run, again after Clear, and throughout image mode. Most
		/// members test it before touching diff rows.
		/// </summary>
		private DiffResult _DiffResult = null;
		/// <summary>
		/// Offset that LineNoDisplay adds to every stored line number, so a partial compare shows
		/// numbers from the source file.
		/// </summary>
		private long _LineNoStartAt = 0;
		private System.Drawing.Font _FontScreenFixed = null;
		private System.Drawing.Font _FontScreenProportional = null;
		private System.Drawing.Font _FontPrinterFixed = null;
		private System.Drawing.Font _FontPrinterProportional = null;
		private bool _ShowLineNumbers;
		private System.Text.Encoding _CurrentEncoding1 = null;
		private System.Text.Encoding _CurrentEncoding2 = null;
		private bool _CurrentEncodingBOM1 = false;
		private bool _CurrentEncodingBOM2 = false;
		private bool _Changes = false;
		private bool _NeedsSavingLeft;
		private bool _NeedsSavingRight;
		private bool _ReadOnlyLeft;
		private bool _ReadOnlyRight;
		private bool _ShowFixedFonts = true;
		/// <summary>
		/// Fallback for FocusedEditor when neither editor currently has focus, for example while a
		/// menu or toolbar has it.
		/// </summary>
		private AdvancedTextEditor _LastFocusedEdit = null;
		/// <summary>
		/// Row index of the caret in the focused editor, kept by the Enter and SelectionChanged
		/// handlers. Change navigation and copying work from this row.
		/// </summary>
		private int _CurrentLineNo = 0;
		/// <summary>
		/// Row saved by StorePosition before ReCompare reloads the editors and restored afterwards.
		/// </summary>
		private int _StoredLineNo = 0;
		/// <summary>
		/// While true, EditSourceStateChanged returns at once, so loading, clearing, copying,
		/// undoing and outlining are not recorded in the DiffResult as user edits.
		/// </summary>
		private bool _SettingUp = false;
		/// <summary>
		/// Which view of the diff is shown. LoadDiffIntoEdit resets it to Full, and editing,
		/// copying, undo, outlining and saving are refused for any other value.
		/// </summary>
		private DiffType _OutputType = DiffType.Full;
		private OutlineMode _Outline = OutlineMode.None;
		private Color _ColorScreenChangedLine = Color.Yellow;
		private Color _ColorScreenChanged1Line = Color.Salmon;
		private Color _ColorScreenChanged2Line = Color.LightGreen;
		private Color _ColorScreenChangedChar = Color.Gold;
		private Color _ColorScreenEmpty = Color.LightGray;
		private Color _ColorPrintChangedLine = Color.Yellow;
		private Color _ColorPrintChanged1Line = Color.Salmon;
		private Color _ColorPrintChanged2Line = Color.LightGreen;
		private Color _ColorPrintChangedChar = Color.Orange;
		private Color _ColorPrintEmpty = Color.LightGray;
		private bool _LinkHorizontalScroll = true;
		private bool _CompareImagesVisually = true;
		private bool _ShowPositionStrip = true;
		/// <summary>
		/// Page and row cursor for printing. These persist across PrintPage events and are reset in
		/// PrintDocumentBeginPrint.
		/// </summary>
		private PrintDocument _PrintDocument;
		private int _PrintPageNo;
		private int _PrintLineNo;
		private int _PrintLine1X;
		private int _PrintLine2X;
		/// <summary>
		/// Last line-number text printed on each side. A number is drawn only when it differs from
		/// this, so wrapped continuation rows do not repeat it.
		/// </summary>
		private string _LastLineNoText1;
		private string _LastLineNoText2;
		private float _PrintFontHeight;
		private string _PrintPageHeaderLine;
		private string _PrintHeaderText;
		private string _PrintLeftHeaderText;
		private string _PrintRightHeaderText;
		private string _PrintCenterHeaderText;
		private int _PrintCenterHeaderWidth;
		private PrintAlignment _PrintLeftHeaderAlignment;
		private PrintAlignment _PrintRightHeaderAlignment;
		private PrintAlignment _PrintCenterHeaderAlignment;
		private string _FileTypeDescription1 = "Text";
		private string _FileTypeDescription2 = "Text";
		private AdvancedLanguageParser _Parser1 = new AdvancedLanguageParser();
		private AdvancedLanguageParser _Parser2 = new AdvancedLanguageParser();
		/// <summary>
		/// One entry per copy-changes operation. It is cleared whenever a user edit, recompare or
		/// Clear changes the rows, because each entry stores row indices.
		/// </summary>
		private Stack<UndoData> _UndoStack = new Stack<UndoData>();
		private bool _AutoChangeEncoding = true;
		private bool _LanguageLeftAutoSelect = true;
		private bool _LanguageRightAutoSelect = true;
		#endregion
		#region Constructor
		/// <summary>
		/// Builds both editors with identical options and event wiring, then the strip, fonts and
		/// print document. Edit2.Left is set later by SetSizes, once the client width is known.
		/// </summary>
		public DiffEditor(): base()
		{
			_Diff = new DiffFiles();
			_Parser1.Language = Languages.CSharp;
			_Parser2.Language = Languages.CSharp;

			_Edit1 = new AdvancedTextEditor();
			_Edit1.Parent = this;
			_Edit1.Left = 0;
			_Edit1.Top = 0;
			_Edit1.Selection.Options |= SelectionOptions.Persistent;
			_Edit1.Outlining.AllowOutlining = true;
			_Edit1.Outlining.OutlineOptions = OutlineOptions.Tooltip | OutlineOptions.Close | OutlineOptions.Autoclose | OutlineOptions.AutoExpandDepth;
			_Edit1.Enter += new EventHandler(EditEnter);
			_Edit1.CustomDraw += new CustomDrawEvent(Edit1CustomDraw);
			_Edit1.VerticalScroll += new EventHandler(Edit1VerticalScroll);
			_Edit1.HorizontalScroll += new EventHandler(Edit1HorizontalScroll);
			_Edit1.SelectionChanged += new EventHandler(Edit1SelectionChanged);
			_Edit1.SourceStateChanged += new NotifyEvent(Edit1SourceStateChanged);

			_Edit2 = new AdvancedTextEditor();
			_Edit2.Parent = this;
			_Edit2.Top = 0;
			_Edit2.Selection.Options |= SelectionOptions.Persistent;
			_Edit2.Outlining.AllowOutlining = true;
			_Edit2.Outlining.OutlineOptions = OutlineOptions.Tooltip | OutlineOptions.Close | OutlineOptions.Autoclose | OutlineOptions.AutoExpandDepth;
			_Edit2.Enter += new EventHandler(EditEnter);
			_Edit2.CustomDraw += new CustomDrawEvent(Edit2CustomDraw);
			_Edit2.VerticalScroll += new EventHandler(Edit2VerticalScroll);
			_Edit2.HorizontalScroll += new EventHandler(Edit2HorizontalScroll);
			_Edit2.SelectionChanged += new EventHandler(Edit2SelectionChanged);
			_Edit2.SourceStateChanged += new NotifyEvent(Edit2SourceStateChanged);

			_PosStrip = new AdvancedItemPosStrip();
			_PosStrip.Parent = this;
			_PosStrip.Width = 20;
			_PosStrip.ToolTipText = "Changes navigator";
			_PosStrip.ItemClick += new AdvancedItemPosStrip.AdvancedItemPosStripItemClickEventHandler(PosStripItemClick);

			// A single Font object serves as both the fixed screen and fixed printer font, and
			// another serves both proportional roles, until a setter replaces one of them.
			_Edit1.Font = _Edit2.Font = _FontPrinterFixed = _FontScreenFixed = new Font("Courier New", 8.0F);
			_FontPrinterProportional = _FontScreenProportional = new Font("Microsoft Sans Serif", 9.0F);

			_PrintDocument = new PrintDocument();
			_PrintDocument.BeginPrint += new PrintEventHandler(PrintDocumentBeginPrint);
			_PrintDocument.PrintPage += new PrintPageEventHandler(PrintDocumentPrintPage);
			// Landscape with narrow margins. PrintDocument margins are in hundredths of an inch,
			// so this is half an inch left and right and a fifth top and bottom.
			_PrintDocument.DefaultPageSettings.Landscape = true;
			_PrintDocument.DefaultPageSettings.Margins.Left = 50;
			_PrintDocument.DefaultPageSettings.Margins.Right = 50;
			_PrintDocument.DefaultPageSettings.Margins.Top = 20;
			_PrintDocument.DefaultPageSettings.Margins.Bottom = 20;

			// Matches the control to the editors so any uncovered pixels blend in, such as the
			// column left over when the width minus the strip width is odd.
			this.BackColor = _Edit1.BackColor;
		}
		#endregion
		#region File line numbers at start
		public long LineNoStartAt
		{
			get { return this._LineNoStartAt; }
			set { this._LineNoStartAt = value; }
		}
		#endregion
		#region Fonts
		public bool ShowFixedFonts
		{
			get { return this._ShowFixedFonts; }
			set
			{
				this._ShowFixedFonts = value;
				SetupEditorFont();
			}
		}

		[System.ComponentModel.DefaultValue(typeof(Font), "Courier New, 8pt")]
		public Font FontScreenFixed
		{
			get { return this._FontScreenFixed; }
			set
			{
				this._FontScreenFixed = value;
				SetupEditorFont();
			}
		}

		[System.ComponentModel.DefaultValue(typeof(Font), "Microsoft Sans Serif, 9pt")]
		public Font FontScreenProportional
		{
			get { return this._FontScreenProportional; }
			set
			{
				this._FontScreenProportional = value;
				SetupEditorFont();
			}
		}

		/// <summary>
		/// Both editors always receive the same font, chosen by ShowFixedFonts. The setters of
		/// ShowFixedFonts and of both screen fonts route through here.
		/// </summary>
		private void SetupEditorFont()
		{
			if (ShowFixedFonts)
				this._Edit1.Font = this._Edit2.Font = FontScreenFixed;
			else
				this._Edit1.Font = this._Edit2.Font = FontScreenProportional;
			Invalidate();
		}

		[System.ComponentModel.DefaultValue(typeof(Font), "Courier New, 8pt")]
		public Font FontPrinterFixed
		{
			get { return this._FontPrinterFixed; }
			set { this._FontPrinterFixed = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Font), "Microsoft Sans Serif, 9pt")]
		public Font FontPrinterProportional
		{
			get { return this._FontPrinterProportional; }
			set { this._FontPrinterProportional = value; }
		}

		/// <summary>
		/// ShowFixedFonts also selects the printer font, so the printout follows the fixed or
		/// proportional choice made for the screen.
		/// </summary>
		private Font GetPrinterFont()
		{
			if (ShowFixedFonts)
				return this.FontPrinterFixed;
			else
				return this.FontPrinterProportional;
		}

		/// <summary>
		/// Puts the fixed screen font on both editors, whatever font was assigned to the control
		/// itself, and raises StateChanged.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			_Edit1.Font = _Edit2.Font = this.FontScreenFixed;
			OnStateChanged();
		}
		#endregion
		#region Tabs
		/// <summary>
		/// The getter reads the left editor only; the setter keeps both editors and the diff engine
		/// on the same stops.
		/// </summary>
		public int[] TabStops
		{
			get { return this._Edit1.Lines.TabStops; }
			set
			{
				this._Diff.TabStops = value;
				// The diff engine always gets the new stops. Editors are touched only when the
				// value really changed, compared element by element.
				if (ObjectTools.EnumerableEqual(this._Edit1.Lines.TabStops, value))
					return;
				// Cached tab-expanded character positions depend on the stops, so they are dropped
				// before the editors redraw with new ones.
				if (_DiffResult != null)
					_DiffResult.ClearExpandedTabPositions();
				this._Edit1.Lines.TabStops = value;
				this._Edit2.Lines.TabStops = value;
				this._Edit1.Invalidate();
				this._Edit2.Invalidate();
				OnStateChanged();
			}
		}
		#endregion
		#region Colors and other display
		[System.ComponentModel.DefaultValue(typeof(SystemColors), "Window")]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = this._Edit1.BackColor = this._Edit2.BackColor = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "Yellow")]
		public Color ColorScreenChangedLine
		{
			get { return this._ColorScreenChangedLine; }
			set { this._ColorScreenChangedLine = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "Salmon")]
		public Color ColorScreenChanged1Line
		{
			get { return this._ColorScreenChanged1Line; }
			set { this._ColorScreenChanged1Line = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "LightGreen")]
		public Color ColorScreenChanged2Line
		{
			get { return this._ColorScreenChanged2Line; }
			set { this._ColorScreenChanged2Line = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "Gold")]
		public Color ColorScreenChangedChar
		{
			get { return this._ColorScreenChangedChar; }
			set { this._ColorScreenChangedChar = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "LightGray")]
		public Color ColorScreenEmpty
		{
			get { return this._ColorScreenEmpty; }
			set { this._ColorScreenEmpty = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "Yellow")]
		public Color ColorPrintChangedLine
		{
			get { return this._ColorPrintChangedLine; }
			set { this._ColorPrintChangedLine = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "Salmon")]
		public Color ColorPrintChanged1Line
		{
			get { return this._ColorPrintChanged1Line; }
			set { this._ColorPrintChanged1Line = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "LightGreen")]
		public Color ColorPrintChanged2Line
		{
			get { return this._ColorPrintChanged2Line; }
			set { this._ColorPrintChanged2Line = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "Orange")]
		public Color ColorPrintChangedChar
		{
			get { return this._ColorPrintChangedChar; }
			set { this._ColorPrintChangedChar = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "LightGray")]
		public Color ColorPrintEmpty
		{
			get { return this._ColorPrintEmpty; }
			set { this._ColorPrintEmpty = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool LinkHorizontalScroll
		{
			get { return this._LinkHorizontalScroll; }
			set
			{
				this._LinkHorizontalScroll = value;
				// Turning the link on immediately moves the right editor to the left editor's
				// horizontal origin.
				SyncEdit2XScroll();
			}
		}
		#endregion
		#region Diff settings
		[System.ComponentModel.DefaultValue(5)]
		public int ContextLines
		{
			get { return _Diff.ContextLines; }
			set
			{
				// The value goes both to the engine for future compares and to the current result,
				// so an existing comparison picks up the new context size too.
				if (value < 1)
					throw new Exception("ContextLines must be 1 or more");
				_Diff.ContextLines = value;
				if (_DiffResult != null)
					_DiffResult.ContextLines = value;
			}
		}
		#endregion
		#region Non-text file settings
		[System.ComponentModel.DefaultValue(typeof(ByteDumpNumberBase), "Hex")]
		public ByteDumpNumberBase BinaryView
		{
			get { return _Diff.BinaryView; }
			set { _Diff.BinaryView = value; }
		}

		[System.ComponentModel.DefaultValue(16)]
		public int BinaryColumns
		{
			get { return _Diff.BinaryColumns; }
			set { _Diff.BinaryColumns = value; }
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool TrimSpace
		{
			get { return _Diff.TrimSpace; }
			set { _Diff.TrimSpace = value; }
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool IgnoreSpace
		{
			get { return _Diff.IgnoreSpace; }
			set { _Diff.IgnoreSpace = value; }
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool IgnoreCase
		{
			get { return _Diff.IgnoreCase; }
			set { _Diff.IgnoreCase = value; }
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool ExpandTabsWhenComparing
		{
			get { return _Diff.ExpandTabs; }
			set { _Diff.ExpandTabs = value; }
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool CompareDiffLines
		{
			get { return _Diff.CompareDiffLines; }
			set { _Diff.CompareDiffLines = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool ConvertRtfFilesToText
		{
			get { return this._Diff.ConvertRtfFilesToText; }
			set { this._Diff.ConvertRtfFilesToText = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool ConvertWordFilesToText
		{
			get { return this._Diff.ConvertWordFilesToText; }
			set { this._Diff.ConvertWordFilesToText = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool ConvertExcelFilesToText
		{
			get { return this._Diff.ConvertExcelFilesToText; }
			set { this._Diff.ConvertExcelFilesToText = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool ConvertPdfFilesToText
		{
			get { return this._Diff.ConvertPdfFilesToText; }
			set { this._Diff.ConvertPdfFilesToText = value; }
		}

		[System.ComponentModel.DefaultValue(100)]
		public int MaxParagraphWidth
		{
			get { return this._Diff.MaxParagraphWidth; }
			set { this._Diff.MaxParagraphWidth = value; }
		}

		[System.ComponentModel.DefaultValue(50)]
		public int MaxTableColWidth
		{
			get { return this._Diff.MaxTableColWidth; }
			set { this._Diff.MaxTableColWidth = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool CompareImagesVisually
		{
			get { return this._CompareImagesVisually; }
			set { this._CompareImagesVisually = value; }
		}
		#endregion
		#region Normal display settings
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowLineNumbers
		{
			get { return _ShowLineNumbers; }
			set
			{
				_ShowLineNumbers = value;
				// Both editors are changed together, so the left editor's gutter flag stands for
				// both.
				if (value)
				{
					this._Edit1.Gutter.Options |= GutterOptions.LineNumbers;
					this._Edit2.Gutter.Options |= GutterOptions.LineNumbers;
				}
				else
				{
					// XOR toggles the flag, so it is applied only after confirming the flag is
					// set; a second call with false then returns here instead of switching numbers
					// back on.
					if ((this._Edit1.Gutter.Options & GutterOptions.LineNumbers) == 0)
						return;
					this._Edit1.Gutter.Options ^= GutterOptions.LineNumbers;
					this._Edit2.Gutter.Options ^= GutterOptions.LineNumbers;
				}
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool ShowPositionStrip
		{
			get { return _ShowPositionStrip; }
			set
			{
				_ShowPositionStrip = value;
				SetSizes();
			}
		}
		#endregion
		#region Sizing
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetSizes();
		}

		/// <summary>
		/// Lays out the children. For example, a client width of 801 and a visible 20-pixel strip
		/// give each editor (801-20)/2 = 390. The right editor then starts at 801-390 = 411, and
		/// the strip covers 390 to 410.
		/// </summary>
		private void SetSizes()
		{
			// The strip is shown only in the uncollapsed view, and only when ShowPositionStrip
			// allows it; a hidden strip takes no width.
			this._PosStrip.Visible = this.Outline == OutlineMode.None && ShowPositionStrip;

			int posStripWidth = 0;
			if (this._PosStrip.Visible)
				posStripWidth = this._PosStrip.Width;

			int w;
			this._Edit1.Width = this._Edit2.Width = w = (this.ClientSize.Width - posStripWidth) / 2;
			this._Edit2.Left = this.ClientSize.Width - this._Edit2.Width;
			this._PosStrip.Height = this._Edit1.Height = this._Edit2.Height = this.ClientSize.Height;
			this._PosStrip.Left = this._Edit1.Left + this._Edit1.Width;
			SetPictureSizes();
			OnStateChanged();
		}

		/// <summary>
		/// Picture boxes overlay the editors exactly. _Picture1 being null means text mode; both
		/// pictures are created and disposed together.
		/// </summary>
		private void SetPictureSizes()
		{
			if (this._Picture1 == null)
				return;
			this._Picture1.Location = this._Edit1.Location;
			this._Picture1.Size = this._Edit1.Size;
			this._Picture2.Location = this._Edit2.Location;
			this._Picture2.Size = this._Edit2.Size;
		}
		#endregion
		#region File type descriptions
		[System.ComponentModel.Browsable(false)]
		public string FileTypeDescription1
		{
			get { return _FileTypeDescription1; }
			set { _FileTypeDescription1 = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public string FileTypeDescription2
		{
			get { return _FileTypeDescription2; }
			set { _FileTypeDescription2 = value; }
		}
		#endregion
		#region Loaded file text encoding
		public Encoding CurrentEncoding1
		{
			get { return this._CurrentEncoding1; }
		}

		public Encoding CurrentEncoding2
		{
			get { return this._CurrentEncoding2; }
		}

		public bool CurrentEncodingBOM1
		{
			get { return this._CurrentEncodingBOM1; }
		}

		public bool CurrentEncodingBOM2
		{
			get { return this._CurrentEncodingBOM2; }
		}
		#endregion
		#region View modes
		[System.ComponentModel.Browsable(false)]
		public bool BinaryViewMode
		{
			// True only for a text-path compare whose result is a byte dump; false when nothing or
			// images are loaded.
			get { return _DiffResult != null && _DiffResult.BinaryMode; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool ImageViewMode
		{
			// Image mode is signalled solely by the picture boxes existing, which CompareFiles
			// creates and Clear disposes.
			get { return _Picture1 != null; }
		}
		#endregion
		#region Changes
		[System.ComponentModel.Browsable(false)]
		public bool Changes
		{
			get { return this._Changes; }
		}

		public int ChangeCount
		{
			get
			{
				if (this._DiffResult == null)
					return 0;
				return _DiffResult.ChangeCount;
			}
		}
		#endregion
		#region Need saving, is edited, changes applied and state changed
		[System.ComponentModel.Browsable(false)]
		public bool NeedsSaving
		{
			get { return NeedsSavingLeft || NeedsSavingRight; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool NeedsSavingLeft
		{
			get { return _NeedsSavingLeft; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool NeedsSavingRight
		{
			get { return _NeedsSavingRight; }
		}
		
		[System.ComponentModel.Browsable(false)]
		public bool Edited
		{
			get { return EditedLeft || EditedRight; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool EditedLeft
		{
			// An edit counts when the editor's Modified flag is set (reset after every load, copy
			// and undo), or when the full-view diff rows carry the Edited mark set by EditedLines.
			get { return this._Edit1.Modified || (_DiffResult != null && _OutputType == DiffType.Full && _DiffResult.Diff1(DiffType.Full).Edited); }
		}

		[System.ComponentModel.Browsable(false)]
		public bool EditedRight
		{
			get { return this._Edit2.Modified || (_DiffResult != null && _OutputType == DiffType.Full && _DiffResult.Diff2(DiffType.Full).Edited); }
		}

		[System.ComponentModel.Browsable(false)]
		public bool ChangesApplied
		{
			get { return ChangesAppliedLeft || ChangesAppliedRight; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool ChangesAppliedLeft
		{
			get { return _DiffResult != null && _DiffResult.Diff1(DiffType.Full).ChangesApplied; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool ChangesAppliedRight
		{
			get { return _DiffResult != null && _DiffResult.Diff2(DiffType.Full).ChangesApplied; }
		}
		
		/// <summary>
		/// The NeedsSaving flags only ever turn on here; Save and Clear turn them off. A side that
		/// was edited and then restored to its original text still needs saving. StateChanged is
		/// raised with a null sender.
		/// </summary>
		protected virtual void OnStateChanged()
		{
			if (_Edit1.Modified || (_DiffResult != null && _OutputType == DiffType.Full && _DiffResult.Diff1(DiffType.Full).NeedsSaving))
				this._NeedsSavingLeft = true;
			if (_Edit2.Modified || (_DiffResult != null && _OutputType == DiffType.Full && _DiffResult.Diff2(DiffType.Full).NeedsSaving))
				this._NeedsSavingRight = true;
			if (StateChanged != null)
				StateChanged(null, new EventArgs());
		}

		public event EventHandler StateChanged;

		protected virtual void OnAfterEdit()
		{
			if (AfterEdit != null)
				AfterEdit(null, new EventArgs());
		}

		public event EventHandler AfterEdit;
		#endregion
		#region Edit left/edit right settings
		[System.ComponentModel.DefaultValue(false)]
		public bool ReadOnlyLeft
		{
			get { return this._ReadOnlyLeft; }
			set
			{
				if (_ReadOnlyLeft == value)
					return;
				this._ReadOnlyLeft = value;
				SetEditReadOnly();
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool ReadOnlyRight
		{
			get { return this._ReadOnlyRight; }
			set
			{
				if (_ReadOnlyRight == value)
					return;
				this._ReadOnlyRight = value;
				SetEditReadOnly();
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsReadOnlyLeft
		{
			// A side is read-only if the user asked for it, in image mode, outside the full view,
			// or if the diff result marked that side read-only.
			get { return ReadOnlyLeft || ImageViewMode || this._OutputType != DiffType.Full || (_DiffResult != null && _DiffResult.Side1ReadOnly); }
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsReadOnlyRight
		{
			get { return ReadOnlyRight || ImageViewMode || this._OutputType != DiffType.Full || (_DiffResult != null && _DiffResult.Side2ReadOnly); }
		}

		private void SetEditReadOnly()
		{
			this._Edit1.Readonly = IsReadOnlyLeft;
			this._Edit2.Readonly = IsReadOnlyRight;
		}
		#endregion
		#region Focus and position
		[System.ComponentModel.Browsable(false)]
		public int RightEditorLeftPosition
		{
			get { return this._Edit2.Left; }
		}

		/// <summary>
		/// Prefers the editor with focus, then the last one entered, then the left editor, so
		/// navigation always has a target.
		/// </summary>
		private AdvancedTextEditor FocusedEditor()
		{
			if (this._Edit1.Focused)
				return this._Edit1;
			if (this._Edit2.Focused)
				return this._Edit2;
			if (this._LastFocusedEdit != null)
				return this._LastFocusedEdit;
			return this._Edit1;
		}

		public bool LeftEditorFocused
		{
			get { return this._Edit1.Focused; }
		}

		public bool RightEditorFocused
		{
			get { return this._Edit2.Focused; }
		}

		/// <summary>
		/// Entering an editor makes it the navigation target and takes its caret row as the current
		/// row.
		/// </summary>
		private void EditEnter(object sender, EventArgs e)
		{
			this._LastFocusedEdit = (AdvancedTextEditor)sender;
			this._CurrentLineNo = ((AdvancedTextEditor)sender).Position.Y;
			OnStateChanged();
		}

		/// <summary>
		/// The setter focuses the target editor and moves its caret but does not store value;
		/// _CurrentLineNo is refreshed by the Enter and SelectionChanged handlers that focus and
		/// caret moves can raise.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int CurrentLineNo
		{
			get { return this._CurrentLineNo; }
			set
			{
				this.FocusedEditor().Focus();
				this.FocusedEditor().GotoLine(value);
				OnStateChanged();
			}
		}

		private void StorePosition()
		{
			this._StoredLineNo = CurrentLineNo;
		}

		private void RestorePosition()
		{
			CurrentLineNo = this._StoredLineNo;
		}
		#endregion
		#region Find
		private void Find()
		{
		}
		#endregion
		#region Find changes
		/// <summary>
		/// Navigation needs a text diff whose rows still match the editors, so it is refused after
		/// any edit until a recompare.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool CanFindChanges
		{
			get
			{
				if (!this.Enabled)
					return false;
				if (ImageViewMode)
					return false;
				return _DiffResult != null && !this.Edited;
			}
		}

		/// <summary>
		/// Only the left rows are scanned; because rows are aligned, a change on either side shows
		/// in HasChanges on the left row. Returns -1 when nothing changed.
		/// </summary>
		public int FindFirstChange()
		{
			if (!CanFindChanges)
				throw new Exception("Cannot find changes");
			DiffLines DiffLines = this._DiffResult.Diff1(this._OutputType);
			for (int i = 0; i < DiffLines.Count; i++)
				if (DiffLines[i].HasChanges)
					return i;
			return -1;
		}

		/// <summary>
		/// Returns the first row of the last change block. For flags F,T,T,F,T,T at rows 0 to 5,
		/// the scan from row 5 meets the unchanged row 3 after seeing changes and returns 4. A
		/// block reaching row 0 returns 0, and no changes return -1.
		/// </summary>
		public int FindLastChange()
		{
			if (!CanFindChanges)
				throw new Exception("Cannot find changes");
			DiffLines DiffLines = this._DiffResult.Diff1(this._OutputType);
			bool FoundChanges = false;
			for (int i = DiffLines.Count - 1; i >= 0; i--)
			{
				if (DiffLines[i].HasChanges)
					FoundChanges = true;
				else if (FoundChanges)
					return i + 1;
			}
			if (FoundChanges)
				return 0;
			return -1;
		}

		/// <summary>
		/// Skips the rest of the block containing the caret. With the caret on row 2 of block 1-3
		/// and another block at 6-7, rows 3 to 5 are passed over and 6 is returned. From an
		/// unchanged row, the first changed row below is returned.
		/// </summary>
		public int FindNextChange()
		{
			if (!CanFindChanges)
				throw new Exception("Cannot find changes");
			DiffLines DiffLines = this._DiffResult.Diff1(this._OutputType);
			// The current row is indexed without a range check, so the caret row must exist in the
			// diff rows.
			bool ExpectFirstChange = DiffLines[CurrentLineNo].HasChanges;
			for (int i = CurrentLineNo + 1; i < DiffLines.Count; i++)
			{
				if (DiffLines[i].HasChanges)
				{
					if (!ExpectFirstChange)
						return i;
				}
				else
					ExpectFirstChange = false;
			}
			return -1;
		}

		/// <summary>
		/// Returns the start of the previous block. With blocks 1-2 and 5-6 and the caret on 6, row
		/// 5 is still the current block, row 4 ends it, row 2 arms ExpectLastChange, and row 0
		/// being unchanged returns 1.
		/// </summary>
		public int FindPreviousChange()
		{
			if (!CanFindChanges)
				throw new Exception("Cannot find changes");
			DiffLines DiffLines = this._DiffResult.Diff1(this._OutputType);
			bool ExpectFirstChange = DiffLines[CurrentLineNo].HasChanges;
			bool ExpectLastChange = false;
			for (int i = CurrentLineNo - 1; i >= 0; i--)
			{
				if (DiffLines[i].HasChanges)
				{
					if (!ExpectFirstChange)
						ExpectLastChange = true;
				}
				else
				{
					ExpectFirstChange = false;
					if (ExpectLastChange)
						return i + 1;
				}
			}
			if (ExpectLastChange)
				return 0;
			return -1;
		}

		/// <summary>
		/// The Goto methods leave the caret where it is when the matching Find method returns -1.
		/// </summary>
		public void GotoFirstChange()
		{
			int LineNoToGoTo = FindFirstChange();
			if (LineNoToGoTo > -1)
				this.CurrentLineNo = LineNoToGoTo;
		}

		public void GotoLastChange()
		{
			int LineNoToGoTo = FindLastChange();
			if (LineNoToGoTo > -1)
				this.CurrentLineNo = LineNoToGoTo;
		}

		public void GotoNextChange()
		{
			int LineNoToGoTo = FindNextChange();
			if (LineNoToGoTo > -1)
				this.CurrentLineNo = LineNoToGoTo;
		}

		public void GotoPreviousChange()
		{
			int LineNoToGoTo = FindPreviousChange();
			if (LineNoToGoTo > -1)
				this.CurrentLineNo = LineNoToGoTo;
		}
		#endregion
		#region Methods and properties used to set up
		/// <summary>
		/// Returns the control to an empty text state: pictures disposed, no diff result, empty
		/// editors and strip, and no save or undo state.
		/// </summary>
		public void Clear()
		{
			// Raised so that clearing the editors does not reach EditSourceStateChanged as an
			// edit.
			this._SettingUp = true;
			try
			{
				if (this._Picture1 != null)
				{
					this._Picture1.Dispose();
					this._Picture1 = null;
					this._Picture2.Dispose();
					this._Picture2 = null;
				}
				this._DiffResult = null;
				this._FileTypeDescription1 = this._FileTypeDescription2 = "Text";
				this._Changes = false;
				this._Edit1.Clear();
				this._Edit2.Clear();
				this._PosStrip.Items.ClearAllItems();
				this._Edit1.Modified = false;
				this._Edit2.Modified = false;
				SetEditReadOnly();
				this._NeedsSavingLeft = false;
				this._NeedsSavingRight = false;
				this._UndoStack.Clear();
			}
			finally
			{
				this._SettingUp = false;
			}
			// Raised after the flag is lowered. With Modified false and no result, the NeedsSaving
			// flags stay false.
			OnStateChanged();
		}
		#endregion
		#region File information
		/// <summary>
		/// Image detection wins: when both files will be compared as pictures, neither is reported
		/// as binary and the result is false.
		/// </summary>
		public bool FilesAutoDetectedAsBinary(string FileName1, string FileName2, DiffFiles.FileType File1Type, DiffFiles.FileType File2Type, out bool File1AutoDetectedAsBinary, out bool File2AutoDetectedAsBinary)
		{
			if (FilesAutoDetectedAsGraphics(FileName1, FileName2, File1Type, File2Type))
			{
				File1AutoDetectedAsBinary = false;
				File2AutoDetectedAsBinary = false;
				return false;
			}
			File1AutoDetectedAsBinary = _Diff.FileAutoDetectedAsBinary(FileName1, File1Type);
			File2AutoDetectedAsBinary = _Diff.FileAutoDetectedAsBinary(FileName2, File2Type);
			return File1AutoDetectedAsBinary || File2AutoDetectedAsBinary;
		}

		/// <summary>
		/// Visual comparison needs the option on, both files requested as Text, and both names
		/// recognised as graphic files; one image against one text file falls back to the normal
		/// diff.
		/// </summary>
		public bool FilesAutoDetectedAsGraphics(string FileName1, string FileName2, DiffFiles.FileType File1Type, DiffFiles.FileType File2Type)
		{
			return CompareImagesVisually &&
				File1Type == DiffFiles.FileType.Text && File2Type == DiffFiles.FileType.Text &&
				FileType.IsGraphicFile(FileName1) && FileType.IsGraphicFile(FileName2);
		}

		public bool File1WasConverted
		{
			get { return this._Diff.File1WasConverted; }
		}

		public bool File2WasConverted
		{
			get { return this._Diff.File2WasConverted; }
		}

		public bool FileWasConverted
		{
			get { return this._Diff.FileWasConverted; }
		}
		#endregion
		#region Public (re)compare methods
		/// <summary>
		/// Always clears first, then either loads two pictures or diffs the files. StartAt and
		/// Length are handed to the engine to restrict the range being compared.
		/// </summary>
		public void CompareFiles(string FileName1, string FileName2, DiffFiles.FileType File1Type,
			DiffFiles.FileType File2Type, long StartAt = 0, long Length = 0)
		{
			Clear();
			// Image branch: no DiffResult is built, so text features stay disabled. Changes comes
			// from a whole-file comparison rather than a visual one.
			if (FilesAutoDetectedAsGraphics(FileName1, FileName2, File1Type, File2Type))
			{
				this._FileTypeDescription1 = this._FileTypeDescription2 = "Image";
				this._Picture1 = new AdvancedPictureBox();
				this._Picture1.Parent = this;
				this._Picture1.SizeMode = PictureBoxSizeMode.Zoom;
				this._Picture2 = new AdvancedPictureBox();
				this._Picture2.Parent = this;
				this._Picture2.SizeMode = PictureBoxSizeMode.Zoom;
				SetPictureSizes();
				this._Picture1.BringToFront();
				this._Picture2.BringToFront();
				this._Picture1.Load(FileName1);
				this._Picture2.Load(FileName2);
				// The pictures are already brought to the front above the editors, so the text
				// editors stay hidden underneath.
				this._Changes = !FileTools.CompareFiles(FileName1, FileName2);
				OnStateChanged();
				return;
			}

			// The engine also reports a description of each file's type, written straight into the
			// description fields.
			this._DiffResult = _Diff.CompareFiles(FileName1, FileName2, File1Type, File2Type, out _FileTypeDescription1, out _FileTypeDescription2, StartAt, Length, null, null, false, false);
			LineNoStartAt = StartAt;
			if (StartAt > 0)
			{
				if (!_DiffResult.BinaryMode)
					LineNoStartAt--;
			}
			this._CurrentEncoding1 = _Diff.CurrentEncoding1;
			this._CurrentEncoding2 = _Diff.CurrentEncoding2;
			this._CurrentEncodingBOM1 = _Diff.CurrentEncodingBOM1;
			this._CurrentEncodingBOM2 = _Diff.CurrentEncodingBOM2;
			this._Changes = _DiffResult.Changes;
			// The strip is filled before the engine is cleared, and language selection runs after
			// _DiffResult is set, so binary results switch highlighting off.
			FillPosStrip();
			_Diff.Clear();
			AutoSelectLanguageLeft(FileName1);
			AutoSelectLanguageRight(FileName2);
			OnStateChanged();
			LoadDiffIntoEdit();
		}

		public void CompareFiles(string FileName1, string FileName2)
		{
			CompareFiles(FileName1, FileName2, DiffFiles.FileType.Text, DiffFiles.FileType.Text, 0, 0);
		}

		/// <summary>
		/// Loads whichever texts are non-empty and compares only when both are present. Otherwise
		/// it returns false, leaving plain text in the editors with no diff result.
		/// </summary>
		public bool CompareText(string Text1, string Text2)
		{
			Clear();
			if (!string.IsNullOrEmpty(Text1))
				_Edit1.LoadText(Text1);
			if (!string.IsNullOrEmpty(Text2))
				_Edit2.LoadText(Text2);
			// ReCompare sees no DiffResult here, so it takes every editor line as it stands.
			if (!string.IsNullOrEmpty(Text1) && !string.IsNullOrEmpty(Text2))
			{
				ReCompare();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Loads text from each named file and picks its highlighting language, then defers to
		/// CompareText.
		/// </summary>
		public bool CompareTextFromFiles(string FileNameLeft, string FileNameRight)
		{
			string Text1 = null;
			string Text2 = null;
			if (!string.IsNullOrEmpty(FileNameLeft))
			{
				Text1 = FileTools.LoadText(FileNameLeft);
				AutoSelectLanguageLeft(FileNameLeft);
			}
			if (!string.IsNullOrEmpty(FileNameRight))
			{
				Text2 = FileTools.LoadText(FileNameRight);
				AutoSelectLanguageRight(FileNameRight);
			}
			// A side with no file copies the other side's highlighting on/off state and language,
			// so both panes look alike.
			if (string.IsNullOrEmpty(FileNameLeft))
			{
				this.LanguageParserLeft = this.LanguageParserRight;
				this.LanguageLeft = this.LanguageRight;
			}
			if (string.IsNullOrEmpty(FileNameRight))
			{
				this.LanguageParserRight = this.LanguageParserLeft;
				this.LanguageRight = this.LanguageLeft;
			}
			return CompareText(Text1, Text2);
		}
		#endregion
		#region Re-compare && Working with the diff result
		[System.ComponentModel.Browsable(false)]
		public bool CanReCompare
		{
			get
			{
				if (!this.Enabled)
					return false;

				// Nothing to compare if no editor has any visible lines
				if (_Edit1.Lines.Count == 0 && _Edit2.Lines.Count == 0)
					return false;

				return !IsReadOnlyLeft || !IsReadOnlyRight;
			}
		}

		/// <summary>
		/// Rebuilds the diff from the current editor contents, reloads both editors, and puts the
		/// caret back on the same row number. The undo stack is dropped because its row indices no
		/// longer apply.
		/// </summary>
		public void ReCompare()
		{
			if (!CanReCompare)
				throw new Exception("Cannot recompare");
			StorePosition();
			_Diff.Clear();
			bool Side1ReadOnly = false;
			bool Side2ReadOnly = false;
			// Without an earlier result every editor line is real text. With one, padding rows are
			// dropped through RealLines before comparing again.
			if (_DiffResult == null)
			{
				for (int i = 0; i < _Edit1.Lines.Count; i++)
					_Diff.Lines1.Add(_Edit1.Lines[i]);
				for (int i = 0; i < _Edit2.Lines.Count; i++)
					_Diff.Lines2.Add(_Edit2.Lines[i]);
			}
			else
			{
				Side1ReadOnly = _DiffResult.Side1ReadOnly;
				Side2ReadOnly = _DiffResult.Side2ReadOnly;
				// The earlier read-only marks are carried over into the new result.
				foreach (string s in RealLines(_Edit1, _DiffResult.Diff1(DiffType.Full)))
					_Diff.Lines1.Add(s);
				foreach (string s in RealLines(_Edit2, _DiffResult.Diff2(DiffType.Full)))
					_Diff.Lines2.Add(s);
			}
			// The first argument is passed as false, as it is in CompareFiles.
			_DiffResult = _Diff.Compare(false, Side1ReadOnly, Side2ReadOnly);
			this._Changes = _DiffResult.Changes;
			FillPosStrip();
			LoadDiffIntoEdit();
			_Diff.Clear();
			RestorePosition();
			// Undo entries are cleared only after RestorePosition has run.
			_UndoStack.Clear();
		}

		/// <summary>
		/// One strip slot per row. A row changed on either side gets the changed-line colour;
		/// otherwise a left insert or delete gets the left colour, and a right one gets the right
		/// colour. Colours are read now, so later colour changes show only after the next fill.
		/// </summary>
		private void FillPosStrip()
		{
			DiffLines dl1 = _DiffResult.Diff1(DiffType.Full);
			DiffLines dl2 = _DiffResult.Diff2(DiffType.Full);
			this._PosStrip.Items.ClearAllItems();
			this._PosStrip.MaxNoSlots = dl1.Count;
			for (int i = 0; i < dl1.Count; i++)
			{
				if (dl1[i].State == DiffLine.DiffLineState.Changed || dl2[i].State == DiffLine.DiffLineState.Changed)
				{
					this._PosStrip.Items.FillSlot(i);
					this._PosStrip.Items[i].Color = this.ColorScreenChangedLine;
				}
				else if (dl1[i].State == DiffLine.DiffLineState.InsertedDeleted)
				{
					this._PosStrip.Items.FillSlot(i);
					this._PosStrip.Items[i].Color = this.ColorScreenChanged1Line;
				}
				else if (dl2[i].State == DiffLine.DiffLineState.InsertedDeleted)
				{
					this._PosStrip.Items.FillSlot(i);
					this._PosStrip.Items[i].Color = this.ColorScreenChanged2Line;
				}
			}
		}

		/// <summary>
		/// Yields an editor's lines in order, skipping rows whose diff state is Empty padding; the
		/// result is the text as it would be saved. The DiffLines list is indexed by editor row, so
		/// it must have an entry for every row.
		/// </summary>
		private IEnumerable<string> RealLines(AdvancedTextEditor Editor, DiffLines DiffLines)
		{
			for (int i = 0; i < Editor.Lines.Count; i++)
				if (DiffLines[i].State != DiffLine.DiffLineState.Empty)
					yield return Editor.Lines[i];
		}

		/// <summary>
		/// Loads both sides of the full view into the editors with _SettingUp raised, records their
		/// lengths, and clears Modified so loading is not an edit. SetupOutline then rebuilds any
		/// collapsed ranges.
		/// </summary>
		private void LoadDiffIntoEdit()
		{
			this._SettingUp = true;
			try
			{
				ClearOutline();
				this._OutputType = DiffType.Full;
				// The gutter width is the character length of the largest displayed number; if
				// LineNoDisplay gives "1000", both gutters reserve four characters.
				this._Edit1.Gutter.MaxLineNumberLength = _Edit2.Gutter.MaxLineNumberLength = LineNoDisplay(_DiffResult.LastLineNo).Length;
				this._Edit1.LoadStream(_DiffResult.DiffStream1(this._OutputType));
				this._Edit2.LoadStream(_DiffResult.DiffStream2(this._OutputType));
				SetEditReadOnly();
				this._Edit1Length = this._Edit1.Lines.Count;
				this._Edit2Length = this._Edit2.Lines.Count;
				// Modified is cleared after loading, so EditedLeft and EditedRight start out
				// false.
				this._Edit1.Modified = false;
				this._Edit2.Modified = false;
			}
			finally
			{
				this._SettingUp = false;
			}
			// Called after _SettingUp is lowered, because SetupOutline raises and lowers the flag
			// itself.
			SetupOutline();
			OnStateChanged();
		}
		#endregion
		#region Custom drawing - Display
		/// <summary>
		/// Paints diff colours for one gutter or text chunk. Gutter draws give the row directly;
		/// text draws map the display position back to a source row. Selection, the current line
		/// and visible whitespace are left to the editor so its own highlighting shows.
		/// </summary>
		private void EditCustomDraw(AdvancedTextEditor Editor, CustomDrawEventArgs e, DiffLines DiffLines, DiffLines OtherDiffLines, Color ChangedLineColor)
		{
			if (e.DrawInfo.Line < 0)
				return;
			if (e.DrawInfo.Line > DiffLines.Count - 1)
				return;
			int lineNo;
			// A chunk outside the known diff rows was already skipped above, so DiffLines[lineNo]
			// below stays in range.
			if ((e.DrawState & DrawState.Gutter) > 0) // Gutter
				lineNo = e.DrawInfo.Line;
			else // Text
				lineNo = Editor.DisplayLines.DisplayPointToPoint(System.Math.Max(1, e.DrawInfo.Char), e.DrawInfo.Line).Y;
			DiffLine DiffLine = DiffLines[lineNo];
			// The row is looked up before these checks, but nothing is painted for selections, the
			// caret line or whitespace marks.
			if ((e.DrawState & DrawState.Selection) > 0) // Selection?
				return;
			if ((e.DrawState & DrawState.Current) > 0) // Selected line?
				return;
			if ((e.DrawState & DrawState.VisibleWhitespace) > 0) // Visible whitespace?
				return;

			// Changed rows use the shared changed colour; inserted or deleted rows use this side's
			// colour passed in by the caller. Empty padding is grey, and unchanged or edited rows
			// use the control background.
			switch (DiffLine.State)
			{
				case DiffLine.DiffLineState.Changed:
				case DiffLine.DiffLineState.InsertedDeleted:
					// The caller's side colour is replaced only for Changed, so inserts and
					// deletes keep the per-side colour.
					if (DiffLine.State == DiffLine.DiffLineState.Changed)
						ChangedLineColor = this.ColorScreenChangedLine;
					e.Painter.BackColor = ChangedLineColor;
					if ((e.DrawState & DrawState.Text) > 0) // Text
					{
						// The chunk is split into runs. For a chunk starting at char 10 with text
						// "abcdefgh" and a changed range 12-13, "ab" is drawn in the line colour,
						// "cd" in the char colour and "efgh" in the line colour. Each run advances
						// x by its drawn width, and Handled stops the editor from drawing again.
						DiffLine.ChangedCharRange[] Ranges = DiffLine.ChangedCharRangesInRange(e.DrawInfo.Char, e.DrawInfo.Char + e.DrawInfo.Text.Length - 1, TabStops);
						if (Ranges != null)
						{
							int LastPos = e.DrawInfo.Char;
							int x = e.Rect.Left;
							foreach (DiffLine.ChangedCharRange Range in Ranges)
							{
								if (LastPos < Range.Start)
								{
									e.Painter.BackColor = ChangedLineColor;
									int Length = Range.Start - LastPos;
									string s = e.DrawInfo.Text.Substring(LastPos - e.DrawInfo.Char, Length);
									e.Painter.DrawText(s, Length, new Rectangle(x, e.Rect.Y, e.Rect.Width, e.Rect.Height));
									LastPos += Length;
									x += e.Painter.StringWidth(s);
								}
								e.Painter.BackColor = this.ColorScreenChangedChar;
								int Length2 = Range.End - Range.Start + 1;
								string s2 = e.DrawInfo.Text.Substring(LastPos - e.DrawInfo.Char, Length2);
								e.Painter.DrawText(s2, Length2, new Rectangle(x, e.Rect.Y, e.Rect.Width, e.Rect.Height));
								LastPos += Length2;
								x += e.Painter.StringWidth(s2);
							}
							e.Painter.BackColor = ChangedLineColor;
							int Length3 = e.DrawInfo.Text.Length - (LastPos - e.DrawInfo.Char);
							string s3 = e.DrawInfo.Text.Substring(LastPos - e.DrawInfo.Char, Length3);
							e.Painter.DrawText(s3, Length3, new Rectangle(x, e.Rect.Y, e.Rect.Width, e.Rect.Height));
							e.Handled = true;
						}
					}
					break;
				case DiffLine.DiffLineState.Empty:
					e.Painter.BackColor = this._ColorScreenEmpty;
					break;
				case DiffLine.DiffLineState.Same:
				case DiffLine.DiffLineState.Edited:
					e.Painter.BackColor = this.BackColor;
					break;
			}
			// The gutter shows the row's number in its source file rather than the editor row, so
			// padding rows and renumbered rows display correctly.
			if ((e.DrawState & DrawState.Gutter) > 0) // Gutter
			{
				e.Handled = true;
				e.DrawInfo.Text = LineNoDisplay(DiffLine.LineNo);
				e.Painter.TextOut(e.DrawInfo.Text, -1, e.Rect, false, !Editor.Transparent);
			}
		}

		/// <summary>
		/// Text numbers are shown 1-based; binary numbers are byte offsets shown as they are in
		/// decimal or hex. For example, 255 becomes "256" for text and "FF" in hex. Any value that
		/// is negative after adding the start offset is shown blank.
		/// </summary>
		private string LineNoDisplay(long LineNo)
		{
			LineNo += LineNoStartAt;
			if (LineNo < 0)
				return string.Empty;
			if (!_DiffResult.BinaryMode)
				return (LineNo + 1).ToString();
			switch (_DiffResult.BinaryView)
			{
				case ByteDumpNumberBase.Decimal:
					return LineNo.ToString();
				case ByteDumpNumberBase.Hex:
					return LineNo.ToString("X");
				default:
					throw new Exception("Unknown BinaryView");
			}
		}

		/// <summary>
		/// Each side passes its own rows first and its own inserted/deleted colour.
		/// </summary>
		private void Edit1CustomDraw(object sender, CustomDrawEventArgs e)
		{
			if (this._DiffResult == null)
				return;
			EditCustomDraw(this._Edit1, e, this._DiffResult.Diff1(this._OutputType), this._DiffResult.Diff2(this._OutputType), this.ColorScreenChanged1Line);
		}

		private void Edit2CustomDraw(object sender, CustomDrawEventArgs e)
		{
			if (this._DiffResult == null)
				return;
			EditCustomDraw(this._Edit2, e, this._DiffResult.Diff2(this._OutputType), this._DiffResult.Diff1(this._OutputType), this.ColorScreenChanged2Line);
		}
		#endregion
		#region Scrolling
		/// <summary>
		/// Vertical position is always linked. The inequality test ends the exchange when setting
		/// one editor's origin raises the other's scroll event.
		/// </summary>
		private void Edit1VerticalScroll(object sender, EventArgs e)
		{
			if (this._Edit2.Scrolling.WindowOriginY != this._Edit1.Scrolling.WindowOriginY)
				this._Edit2.Scrolling.WindowOriginY = this._Edit1.Scrolling.WindowOriginY;
		}

		private void Edit2VerticalScroll(object sender, EventArgs e)
		{
			if (this._Edit1.Scrolling.WindowOriginY != this._Edit2.Scrolling.WindowOriginY)
				this._Edit1.Scrolling.WindowOriginY = this._Edit2.Scrolling.WindowOriginY;
		}

		private void Edit1HorizontalScroll(object sender, EventArgs e)
		{
			SyncEdit2XScroll();
		}

		/// <summary>
		/// Copies the left horizontal origin to the right editor, only while LinkHorizontalScroll
		/// is on.
		/// </summary>
		private void SyncEdit2XScroll()
		{
			if (this.LinkHorizontalScroll)
				if (this._Edit2.Scrolling.WindowOriginX != this._Edit1.Scrolling.WindowOriginX)
					this._Edit2.Scrolling.WindowOriginX = this._Edit1.Scrolling.WindowOriginX;
		}

		private void Edit2HorizontalScroll(object sender, EventArgs e)
		{
			if (this.LinkHorizontalScroll)
				if (this._Edit1.Scrolling.WindowOriginX != this._Edit2.Scrolling.WindowOriginX)
					this._Edit1.Scrolling.WindowOriginX = this._Edit2.Scrolling.WindowOriginX;
		}
		#endregion
		#region Custom drawing - Inserts and deletes
		/// <summary>
		/// Keeps the diff rows in step with user edits. It adds or removes rows when the line count
		/// changes, then marks the touched rows as edited. When an outline range is collapsed or
		/// expanded it mirrors that on the other editor. Any text change empties the undo stack and
		/// raises AfterEdit.
		/// </summary>
		private void EditSourceStateChanged(AdvancedTextEditor Editor, AdvancedTextEditor OtherEditor, NotifyEventArgs e, DiffLines DiffLines, ref int LastKnownLength)
		{
			// Programmatic edits made under _SettingUp are already reflected in the diff rows.
			if (this._SettingUp)
				return;
			bool ChangesMade = false;
			if ((e.State & SourceChanges.Changed) > 0)
			{
				ChangesMade = true;
				// A negative first-changed row falls back to the caret row.
				int StartAt = e.FirstChanged;
				if (StartAt < 0)
					StartAt = this._CurrentLineNo;
				// Rows are added or removed just after StartAt. For example, if the length goes
				// from 100 to 102 with the first change at 40, InsertLines adds 2 rows at 41, and
				// 102 becomes the new known length.
				if (Editor.Lines.Count != LastKnownLength)
				{
					int CountDiff = Editor.Lines.Count - LastKnownLength;
					if (CountDiff > 0)
						_DiffResult.InsertLines(DiffLines, StartAt + 1, CountDiff);
					else
						_DiffResult.DeleteLines(DiffLines, StartAt + 1, 0 - CountDiff);
					LastKnownLength = Editor.Lines.Count;
				}
				// A multi-line modification marks FirstChanged through LastChanged as edited;
				// anything else marks only StartAt.
				if ((e.State & SourceChanges.LineModified) > 0) // Line modified
					_DiffResult.EditedLines(DiffLines, StartAt, e.LastChanged - StartAt + 1);
				else
					_DiffResult.EditedLines(DiffLines, StartAt, 1);
			}
			else if ((e.State & SourceChanges.OutlineModified) > 0)
			{
				// A range is matched on the other side only when both start and end points are
				// equal. The first one whose visibility differs is copied across, the caret moves
				// to its start, and the method returns without invalidating.
				ArrayList FoundRanges = new ArrayList();
				Editor.Outlining.GetOutlineRanges(FoundRanges);
				if (FoundRanges.Count == 0)
					return;
				ArrayList OtherFoundRanges = new ArrayList();
				OtherEditor.Outlining.GetOutlineRanges(OtherFoundRanges);
				foreach (IOutlineRange Range in FoundRanges)
					foreach (IOutlineRange OtherRange in OtherFoundRanges)
						if (Range.StartPoint.Equals(OtherRange.StartPoint))
							if (Range.EndPoint.Equals(OtherRange.EndPoint))
								if (OtherRange.Visible != Range.Visible)
								{
									OtherRange.Visible = Range.Visible;
									OnStateChanged();
									CurrentLineNo = Range.StartPoint.Y;
									return;
								}
			}
			Editor.Invalidate();
			OnStateChanged();
			if (ChangesMade)
			{
				_UndoStack.Clear();
				OnAfterEdit();
			}
		}

		/// <summary>
		/// Without a diff result (for example, CompareText with one side empty) edits need no row
		/// bookkeeping, only a state notification.
		/// </summary>
		private void Edit1SourceStateChanged(object sender, NotifyEventArgs e)
		{
			if (this._DiffResult == null)
			{
				OnStateChanged();
				return;
			}
			EditSourceStateChanged(this._Edit1, this._Edit2, e, this._DiffResult.Diff1(this._OutputType),ref this._Edit1Length);
		}

		private void Edit2SourceStateChanged(object sender, NotifyEventArgs e)
		{
			if (this._DiffResult == null)
			{
				OnStateChanged();
				return;
			}
			EditSourceStateChanged(this._Edit2, this._Edit1, e, this._DiffResult.Diff2(this._OutputType), ref this._Edit2Length);
		}
		#endregion
		#region Selecting
		/// <summary>
		/// Only the focused editor updates the current row, so programmatic caret moves in the
		/// other editor do not override it.
		/// </summary>
		private void Edit1SelectionChanged(object sender, EventArgs e)
		{
			if (this._Edit1.Focused)
			{
				this._CurrentLineNo = this._Edit1.Position.Y;
				OnStateChanged();
			}
		}

		private void Edit2SelectionChanged(object sender, EventArgs e)
		{
			if (this._Edit2.Focused)
			{
				this._CurrentLineNo = this._Edit2.Position.Y;
				OnStateChanged();
			}
		}
		#endregion
		#region Changes navigation strip
		/// <summary>
		/// Strip slots are numbered by row, so the clicked slot is the row to go to.
		/// </summary>
		private void PosStripItemClick(object sender, AdvancedItemPosStripItemClickEventArgs e)
		{
			this.CurrentLineNo = e.Position;
		}
		#endregion
		#region Copying changes
		/// <summary>
		/// Copying needs an unedited full-view text diff, a writable target side, and a caret on a
		/// changed row within range.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool CanCopyChangesLeftToRight
		{
			get
			{
				if (!this.Enabled)
					return false;
				if (_DiffResult == null)
					return false;
				if (this._OutputType != DiffType.Full)
					return false;
				if (this.Edited)
					return false;
				if (this.IsReadOnlyRight)
					return false;
				if (this._CurrentLineNo < 0)
					return false;
				DiffLines DiffLines = _DiffResult.Diff1(DiffType.Full);
				if (this._CurrentLineNo > DiffLines.Count - 1)
					return false;
				if (!DiffLines[this._CurrentLineNo].HasChanges)
					return false;
				return true;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool CanCopyChangesRightToLeft
		{
			get
			{
				if (!this.Enabled)
					return false;
				if (_DiffResult == null)
					return false;
				if (this._OutputType != DiffType.Full)
					return false;
				if (this.Edited)
					return false;
				if (this.IsReadOnlyLeft)
					return false;
				if (this._CurrentLineNo < 0)
					return false;
				DiffLines DiffLines = _DiffResult.Diff2(DiffType.Full);
				if (this._CurrentLineNo > DiffLines.Count - 1)
					return false;
				if (!DiffLines[this._CurrentLineNo].HasChanges)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Both editors' known lengths are passed by reference so CopyChanges can refresh them
		/// after altering the rows.
		/// </summary>
		public void CopyChangesLeftToRight()
		{
			if (!CanCopyChangesLeftToRight)
				throw new Exception("Cannot copy changes");
			CopyChanges(this._Edit1, this._Edit2, this._DiffResult.Diff1(this._OutputType), this._DiffResult.Diff2(this._OutputType), ref _Edit1Length, ref _Edit2Length);
		}

		public void CopyChangesRightToLeft()
		{
			if (!CanCopyChangesRightToLeft)
				throw new Exception("Cannot copy changes");
			CopyChanges(this._Edit2, this._Edit1, this._DiffResult.Diff2(this._OutputType), this._DiffResult.Diff1(this._OutputType), ref _Edit2Length, ref _Edit1Length);
		}

		/// <summary>
		/// The diff result updates its model first and reports the first affected row, how many
		/// rows to overwrite, and how many to delete. The editors and strip are then made to match
		/// row for row, recording everything in an UndoData.
		/// </summary>
		private void CopyChanges(AdvancedTextEditor SourceEditor, AdvancedTextEditor DestEditor,
			DiffLines SourceDiff, DiffLines DestDiff, ref int LastKnownLengthSource, ref int LastKnownLengthDest)
		{
			int ChangedLines;
			int DeletedLines;
			// Index is the first row of the copied block; the counts say how many of its rows are
			// replaced and how many are removed.
			int Index = _DiffResult.CopyChanges(SourceDiff, DestDiff, this._CurrentLineNo, out ChangedLines, out DeletedLines);
			this._SettingUp = true;
			try
			{
				UndoData Undo = new UndoData();
				Undo.LeftToRight = SourceEditor == _Edit1;
				// Both sources are batched as one mass update, so the many line assignments and
				// removals are processed together.
				SourceEditor.Source.BeginUpdate(UpdateReason.Mass);
				DestEditor.Source.BeginUpdate(UpdateReason.Mass);
				try
				{
					// Each overwritten row saves its old target text and strip colour, then takes
					// the source text. Its slot is cleared because the row no longer differs.
					if (ChangedLines > 0)
						for (int i = 0; i < ChangedLines; i++)
						{
							Undo.LinesChangedDest.Push(DestEditor.Lines[Index]);
							Undo.Colors.Push(_PosStrip.Items[Index].Color);
							DestEditor.Lines[Index] = SourceEditor.Lines[Index];
							_PosStrip.Items.ClearSlot(Index);
							Index++;
						}
					// Index is not advanced here, because each RemoveAt shifts the next row down.
					// With Index 12 and 3 deletions, row 12 is removed three times from both
					// editors.
					if (DeletedLines > 0)
						for (int i = 0; i < DeletedLines; i++)
						{
							Undo.LinesDeletedSource.Push(SourceEditor.Lines[Index]);
							Undo.LinesDeletedDest.Push(DestEditor.Lines[Index]);
							Undo.Colors.Push(_PosStrip.Items[Index].Color);
							SourceEditor.Lines.RemoveAt(Index);
							DestEditor.Lines.RemoveAt(Index);
							_PosStrip.Items.RemoveSlotAt(Index);
						}
					// After 2 changed rows starting at 10, Index is 12, where the deletions
					// happened. The Colors stack then holds the two change colours under the three
					// deletion colours.
					Undo.Index = Index;
					_UndoStack.Push(Undo);
				}
				finally
				{
					SourceEditor.Source.EndUpdate();
					DestEditor.Source.EndUpdate();
					// Clearing Modified keeps the copy from counting as an edit, which would
					// otherwise block further copies and navigation.
					this._Edit1.Modified = false;
					this._Edit2.Modified = false;
				}
			}
			finally
			{
				this._SettingUp = false;
			}
			SourceEditor.Invalidate();
			DestEditor.Invalidate();
			// Lengths are taken after the copy so the next user edit's row delta is measured from
			// the new counts.
			LastKnownLengthSource = SourceEditor.Lines.Count;
			LastKnownLengthDest = DestEditor.Lines.Count;
			this._CurrentLineNo = DestEditor.Position.Y;
			this._Changes = this._DiffResult.Changes;
			OnStateChanged();
		}
		#endregion
		#region Undo copying changes
		// Two possible directions eg. source maybe edit1 or edit2 (right to left or left to right)
		[System.ComponentModel.Browsable(false)]
		public bool CanUndoCopyChanges
		{
			get
			{
				if (!this.Enabled)
					return false;
				if (_DiffResult == null)
					return false;
				// Not implemented when modes other than two side shown
				if (this._OutputType != DiffType.Full)
					return false;
				// Not implemented when one side edited
				if (this.Edited)
					return false;
				if (_UndoStack.Count == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Reverts the most recent copy in whichever direction it went, swapping the editor roles
		/// and length fields to match.
		/// </summary>
		public void UndoCopyChanges()
		{
			UndoData Undo = _UndoStack.Pop();
			if (Undo.LeftToRight)
				UndoCopyChanges(Undo, this._Edit1, this._Edit2, ref this._Edit1Length, ref this._Edit2Length);
			else
				UndoCopyChanges(Undo, this._Edit2, this._Edit1, ref this._Edit2Length, ref this._Edit1Length);
		}

		/// <summary>
		/// Replays an UndoData in reverse. Deleted rows are re-inserted at Index, then overwritten
		/// rows below Index get their old target text back. Strip slots and colours are restored to
		/// match, and the diff model is reverted.
		/// </summary>
		private void UndoCopyChanges(UndoData UndoData, AdvancedTextEditor SourceEditor, AdvancedTextEditor DestEditor, ref int LastKnownLengthSource, ref int LastKnownLengthDest)
		{
			this._SettingUp = true;
			try
			{
				SourceEditor.Source.BeginUpdate(UpdateReason.Mass);
				DestEditor.Source.BeginUpdate(UpdateReason.Mass);
				try
				{
					int i = UndoData.Index;
					// Deletions were pushed top row first, so popping yields the lowest original
					// row first. Inserting each at the same index rebuilds rows 12, 13 and 14 in
					// order. Colour pops match, because deletion colours were pushed last. AddSlot
					// is used when i is exactly at the end of the strip.
					while (UndoData.LinesDeletedSource.Count > 0)
					{
						if (i == this._PosStrip.Items.Count)
							this._PosStrip.Items.AddSlot();
						else
							this._PosStrip.Items.InsertSlot(i);
						this._PosStrip.Items.FillSlot(i, UndoData.Colors.Pop());
						SourceEditor.Lines.Insert(i, UndoData.LinesDeletedSource.Pop());
						DestEditor.Lines.Insert(i, UndoData.LinesDeletedDest.Pop());
					}
					// Stepping i down from Index restores overwritten rows bottom up, for example
					// 11 and then 10, each with its own saved colour.
					while (UndoData.LinesChangedDest.Count > 0)
					{
						i--;
						this._PosStrip.Items.FillSlot(i, UndoData.Colors.Pop());
						DestEditor.Lines[i] = UndoData.LinesChangedDest.Pop();
					}
					// After the loop i is the first restored row, or Index when no rows were
					// overwritten; the caret is moved there.
					_DiffResult.UndoCopyChanges();
					CurrentLineNo = i;
				}
				finally
				{
					SourceEditor.Source.EndUpdate();
					DestEditor.Source.EndUpdate();
					this._Edit1.Modified = false;
					this._Edit2.Modified = false;
				}
			}
			finally
			{
				this._SettingUp = false;
			}
			SourceEditor.Invalidate();
			DestEditor.Invalidate();
			LastKnownLengthSource = SourceEditor.Lines.Count;
			LastKnownLengthDest = DestEditor.Lines.Count;
			this._Changes = this._DiffResult.Changes;
			OnStateChanged();
		}
		#endregion
		#region Output/diff display mode
		/// <summary>
		/// Outlining may be changed freely before anything is loaded; with a diff result it needs
		/// the full view and no pending edits.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool CanChangeOutline
		{
			get
			{
				if (!this.Enabled)
					return false;
				if (ImageViewMode)
					return false;
				if (this._DiffResult == null)
					return true;
				if (this._OutputType != DiffType.Full)
					return false;
				if (this.Edited)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Setting the mode rebuilds the outline at once.
		/// </summary>
		[System.ComponentModel.DefaultValue(typeof(OutlineMode), "None")]
		public OutlineMode Outline
		{
			get { return this._Outline; }
			set
			{
				this._Outline = value;
				this.SetupOutline();
			}
		}

		/// <summary>
		/// Besides expanding all ranges, this moves the caret to row 0; every reload and outline
		/// rebuild therefore resets the position.
		/// </summary>
		private void ClearOutline()
		{
			_Edit1.Outlining.UnOutlineText();
			_Edit2.Outlining.UnOutlineText();
			this.CurrentLineNo = 0;
		}

		/// <summary>
		/// Collapses stretches of unchanged rows into ranges labelled as unchanged text. The same
		/// row spans are used in both editors, derived from the left rows' block flags. Changes
		/// mode uses change-block boundaries and Context mode uses context-block boundaries.
		/// SetSizes runs first because the strip is shown only with no outline.
		/// </summary>
		private void SetupOutline()
		{
			ClearOutline();
			SetSizes();
			if (this.Outline == OutlineMode.None)
				return;
			if (_DiffResult == null)
				return;
			// Sets the StartOf and EndOf flags on the rows, which the loop below reads.
			_DiffResult.SetIndicatorsPartialDiff();
			List<OutlineRange> Ranges1 = new List<OutlineRange>();
			List<OutlineRange> Ranges2 = new List<OutlineRange>();
			DiffLines DiffLines1 = _DiffResult.Diff1(DiffType.Full);
			DiffLines DiffLines2 = _DiffResult.Diff2(DiffType.Full);
			OutlineRange CurrntOutlineRange1 = new OutlineRange();
			CurrntOutlineRange1.StartPoint = new Point(0, 0);
			CurrntOutlineRange1.Text = "---------- Unchanged text ----------";
			OutlineRange CurrntOutlineRange2 = new OutlineRange();
			CurrntOutlineRange2.StartPoint = new Point(0, 0);
			CurrntOutlineRange2.Text = "---------- Unchanged text ----------";
			for (int i = 0; i < DiffLines1.Count; i++)
			{
				// A range closes on the row before a block start, but only if it spans at least
				// two rows. An unchanged run 0-4 before a change at 5 becomes one range, while a
				// single unchanged row 4 stays expanded.
				if (CurrntOutlineRange1 != null)
					if ((this.Outline == OutlineMode.Changes && DiffLines1[i].StartOfChanges) ||
						(this.Outline == OutlineMode.Context && DiffLines1[i].StartOfContextDiff))
					{
						if (CurrntOutlineRange1.StartPoint.Y < i - 1)
						{
							CurrntOutlineRange1.EndPoint = new Point(DiffLines1[i - 1].Text.Length, i - 1);
							CurrntOutlineRange2.EndPoint = new Point(DiffLines2[i - 1].Text.Length, i - 1);
							Ranges1.Add(CurrntOutlineRange1);
							Ranges2.Add(CurrntOutlineRange2);
						}
						CurrntOutlineRange1 = null;
					}
				// A new range opens on the row after a block ends.
				if (i > 0)
					if ((this.Outline == OutlineMode.Changes && DiffLines1[i - 1].EndOfChanges) ||
						(this.Outline == OutlineMode.Context && DiffLines1[i - 1].EndofContextDiff))
					{
						CurrntOutlineRange1 = new OutlineRange();
						CurrntOutlineRange1.StartPoint = new Point(0, i);
						CurrntOutlineRange1.Text = "---------- Unchanged text ----------";
						CurrntOutlineRange2 = new OutlineRange();
						CurrntOutlineRange2.StartPoint = new Point(0, i);
						CurrntOutlineRange2.Text = "---------- Unchanged text ----------";
					}
			}
			// A range still open at the end runs to the last row. Its end character is each side's
			// own row length.
			if (CurrntOutlineRange1 != null)
			{
				CurrntOutlineRange1.EndPoint = new Point(DiffLines1[DiffLines1.Count - 1].Text.Length, DiffLines1.Count - 1);
				CurrntOutlineRange2.EndPoint = new Point(DiffLines2[DiffLines1.Count - 1].Text.Length, DiffLines1.Count - 1);
				Ranges1.Add(CurrntOutlineRange1);
				Ranges2.Add(CurrntOutlineRange2);
			}
			// Setting ranges can raise outline notifications; the flag stops them from being
			// mirrored as user toggles.
			this._SettingUp = true;
			try
			{
				this._Edit1.Outlining.SetOutlineRanges(Ranges1);
				this._Edit2.Outlining.SetOutlineRanges(Ranges2);
			}
			finally
			{
				this._SettingUp = false;
			}
		}
		#endregion
		#region Printing headers
		/// <summary>
		/// Printed at the top left of every page, opposite the page number.
		/// </summary>
		public string PrintPageHeaderLine
		{
			get { return this._PrintPageHeaderLine; }
			set { this._PrintPageHeaderLine = value; }
		}

		/// <summary>
		/// Printed on the first page only, wrapped to the page width, one source line per
		/// Environment.NewLine.
		/// </summary>
		public string PrintHeaderText
		{
			get { return this._PrintHeaderText; }
			set { this._PrintHeaderText = value; }
		}

		/// <summary>
		/// Left, right and centre first-page header columns. Left and right each take half the
		/// width minus half of PrintCenterHeaderWidth, and the centre column takes that width in
		/// the middle.
		/// </summary>
		public string PrintLeftHeaderText
		{
			get { return this._PrintLeftHeaderText; }
			set { this._PrintLeftHeaderText = value; }
		}

		public string PrintRightHeaderText
		{
			get { return this._PrintRightHeaderText; }
			set { this._PrintRightHeaderText = value; }
		}

		public string PrintCenterHeaderText
		{
			get { return this._PrintCenterHeaderText; }
			set { this._PrintCenterHeaderText = value; }
		}

		public int PrintCenterHeaderWidth
		{
			get { return this._PrintCenterHeaderWidth; }
			set { this._PrintCenterHeaderWidth = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(PrintAlignment), "Left")]
		public PrintAlignment PrintLeftHeaderAlignment
		{
			get { return this._PrintLeftHeaderAlignment; }
			set { this._PrintLeftHeaderAlignment = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(PrintAlignment), "Left")]
		public PrintAlignment PrintRightHeaderAlignment
		{
			get { return this._PrintRightHeaderAlignment; }
			set { this._PrintRightHeaderAlignment = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(PrintAlignment), "Left")]
		public PrintAlignment PrintCenterHeaderAlignment
		{
			get { return this._PrintCenterHeaderAlignment; }
			set { this._PrintCenterHeaderAlignment = value; }
		}
		#endregion
		#region Printing procedures
		[System.ComponentModel.Browsable(false)]
		public bool CanPrint
		{
			get
			{
				if (!this.Enabled)
					return false;
				return _DiffResult != null && !this.Edited;
			}
		}

		/// <summary>
		/// Returns the shared PrintDocument for the caller to print or preview, always set to all
		/// pages.
		/// </summary>
		public PrintDocument Print()
		{
			if (!CanPrint)
				throw new Exception("Cannot print");
			// Each editor's source is parsed through its last line before printing, since
			// PrintEditorText reads per-character colour and style from the editor.
			this._Edit1.Source.ParseToString(this._Edit1.Lines.Count);
			this._Edit2.Source.ParseToString(this._Edit2.Lines.Count);
			this._PrintDocument.PrinterSettings.PrintRange = PrintRange.AllPages;
			return this._PrintDocument;
		}

		/// <summary>
		/// Resets the page and row cursors so every print or preview run starts from the first row.
		/// </summary>
		private void PrintDocumentBeginPrint(object sender, PrintEventArgs e)
		{
			this._PrintPageNo = 0;
			this._PrintLineNo = 0;
			this._PrintLine1X = 0;
			this._PrintLine2X = 0;
			this._LastLineNoText1 = string.Empty;
			this._LastLineNoText2 = string.Empty;
		}

		/// <summary>
		/// Lays out one page per event from the row cursor, and reports more pages while rows
		/// remain.
		/// </summary>
		private void PrintDocumentPrintPage(object sender, PrintPageEventArgs e)
		{
			this._PrintPageNo++;
			switch (this._PrintDocument.PrinterSettings.PrintRange)
			{
				case PrintRange.AllPages:
					PrintPage(e, true);
					// _PrintLineNo is the zero-based next row. It is compared with Count,
					// so printing stops once the last row has been printed.
					e.HasMorePages = this._PrintLineNo < this._Edit1.Lines.Count;
					break;
				case PrintRange.SomePages:
				case PrintRange.CurrentPage:
					// Pages before FromPage are laid out without drawing, inside this single
					// event, so the row cursor reaches the right place. For FromPage 3, pages 1
					// and 2 are skipped and page 3 is drawn.
					while (this._PrintPageNo < this._PrintDocument.PrinterSettings.FromPage)
					{
						PrintPage(e, false);
						this._PrintPageNo++;
					}
					PrintPage(e, true);
					e.HasMorePages = this._PrintLineNo < this._Edit1.Lines.Count &&
						this._PrintPageNo < this._PrintDocument.PrinterSettings.ToPage;
					break;
				case PrintRange.Selection:
					throw new Exception("PrintRange.Selection not supported");
				default:
					throw new Exception("Invalid PrinterSettings.PrintRange");
			}
		}

		/// <summary>
		/// Draws one page. It prints the header line and page number, then on page 1 the header
		/// text and header columns. After that come aligned rows: optional line numbers on each
		/// side, and the two texts, each wrapped within half the width. With PrintThisPage false
		/// everything is measured and the cursors advance, but nothing is drawn.
		/// </summary>
		private void PrintPage(PrintPageEventArgs e, bool PrintThisPage)
		{
			Rectangle Bounds = e.MarginBounds;
			float y = Bounds.Top;
			this._PrintFontHeight = GetPrinterFont().GetHeight(e.Graphics);
			if (PrintThisPage)
			{
				using (SolidBrush BlackBrush = new SolidBrush(Color.Black))
				{
					e.Graphics.DrawString(PrintPageHeaderLine, GetPrinterFont(), BlackBrush,
						new PointF(Bounds.Left, y));
					string s = "Page " + this._PrintPageNo.ToString();
					e.Graphics.DrawString(s, GetPrinterFont(), BlackBrush,
						new PointF(Bounds.Right - e.Graphics.MeasureString(s, GetPrinterFont()).ToSize().Width, y));
				}
			}
			// The header row is reserved even on skipped pages, so skipped pages consume the same
			// space as printed ones.
			y += _PrintFontHeight + 5;
			if (this._PrintPageNo == 1)
			{
				if (PrintHeaderText != null)
				{
					// PrintText returns how many characters it printed, and x accumulates them; a
					// source line is done once x reaches its length. A 150-character line where 60
					// fit prints as 60, 60 and 30 characters. An empty line prints one blank row.
					string[] lines = PrintHeaderText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
					int index = 0;
					int x = 0;
					while (true)
					{
						x += PrintText(lines[index], e.Graphics, Bounds.Left, y, Bounds.Width, x, GetPrinterFont(), PrintAlignment.Left, PrintThisPage);
						y += _PrintFontHeight;
						if (x >= lines[index].Length)
						{
							x = 0;
							index++;
							if (index > lines.Length - 1)
								break;
						}
					}
					y += 5;
				}
				// The centre column is printed only when a left or right header is set.
				if (PrintLeftHeaderText != null || PrintRightHeaderText != null)
				{
					string[] LeftLines = new string[] { };
					string[] RightLines = new string[] { };
					string[] CenterLines = new string[] { };
					if (PrintLeftHeaderText != null)
						LeftLines = PrintLeftHeaderText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
					if (PrintRightHeaderText != null)
						RightLines = PrintRightHeaderText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
					if (PrintCenterHeaderText != null)
						CenterLines = PrintCenterHeaderText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
					int LeftHeaderPrintLineNo = 0;
					int LeftHeaderStartPos = 0;
					int RightHeaderStartPos = 0;
					int CenterHeaderStartPos = 0;
					// Each pass prints one row of every column that still has a line at this
					// index. Wrapping continues while any column's current line is unfinished.
					// Then all columns move to the next line together, until every column has run
					// out.
					while (true)
					{
						if (PrintLeftHeaderText != null)
							if (LeftHeaderPrintLineNo < LeftLines.Length)
								LeftHeaderStartPos += PrintText(LeftLines[LeftHeaderPrintLineNo], e.Graphics, Bounds.Left, y,
									Bounds.Width / 2 - PrintCenterHeaderWidth / 2, LeftHeaderStartPos, GetPrinterFont(), PrintLeftHeaderAlignment, PrintThisPage);
						if (PrintRightHeaderText != null)
							if (LeftHeaderPrintLineNo < RightLines.Length)
								RightHeaderStartPos += PrintText(RightLines[LeftHeaderPrintLineNo], e.Graphics, Bounds.Left + Bounds.Width / 2 +
									PrintCenterHeaderWidth / 2, y, Bounds.Width / 2 - PrintCenterHeaderWidth / 2, RightHeaderStartPos, GetPrinterFont(), PrintRightHeaderAlignment, PrintThisPage);
						if (PrintCenterHeaderText != null)
							if (LeftHeaderPrintLineNo < CenterLines.Length)
								CenterHeaderStartPos += PrintText(CenterLines[LeftHeaderPrintLineNo], e.Graphics, Bounds.Left + Bounds.Width / 2 -
									PrintCenterHeaderWidth / 2, y, PrintCenterHeaderWidth, CenterHeaderStartPos, GetPrinterFont(), PrintCenterHeaderAlignment, PrintThisPage);
						y += _PrintFontHeight;
						if (PrintLeftHeaderText != null)
							if (LeftHeaderPrintLineNo <= LeftLines.Length - 1)
								if (LeftHeaderStartPos < LeftLines[LeftHeaderPrintLineNo].Length)
									continue;
						if (PrintRightHeaderText != null)
							if (LeftHeaderPrintLineNo <= RightLines.Length - 1)
								if (RightHeaderStartPos < RightLines[LeftHeaderPrintLineNo].Length)
									continue;
						if (PrintCenterHeaderText != null)
							if (LeftHeaderPrintLineNo <= CenterLines.Length - 1)
								if (CenterHeaderStartPos < CenterLines[LeftHeaderPrintLineNo].Length)
									continue;
						LeftHeaderStartPos = 0;
						RightHeaderStartPos = 0;
						CenterHeaderStartPos = 0;
						LeftHeaderPrintLineNo++;
						if (LeftHeaderPrintLineNo > LeftLines.Length - 1)
							if (LeftHeaderPrintLineNo > RightLines.Length - 1)
								if (LeftHeaderPrintLineNo > CenterLines.Length - 1)
									break;
					}
					y += 5;
				}
			}
			DiffLines DiffLines1 = _DiffResult.Diff1(_OutputType);
			DiffLines DiffLines2 = _DiffResult.Diff2(_OutputType);
			int LineNoWidth = 0;
			int X1Width = Bounds.Width / 2;
			int X2Width = X1Width;
			if (ShowLineNumbers)
			{
				// The number columns are as wide as the largest displayed number printed as that
				// many nines; each half loses that width for text.
				LineNoWidth = e.Graphics.MeasureString(StrTools.Repeat("9", LineNoDisplay(_DiffResult.LastLineNo).Length), GetPrinterFont()).ToSize().Width;
				X1Width -= LineNoWidth;
				X2Width -= LineNoWidth;
			}
			float y0 = y;
			// Stops four font heights above the bottom margin, leaving room for the last row and a
			// collapsed-range rule.
			while (y < Bounds.Bottom - this._PrintFontHeight * 4)
			{
				// A collapsed outline range is skipped up to the next block start and drawn as a
				// horizontal rule across the page.
				if (this._Edit1.Outlining.IsCollapsed(this._PrintLineNo))
				{
					for (int i = this._PrintLineNo; i < DiffLines1.Count; i++)
					{
						if ((this.Outline == OutlineMode.Changes && DiffLines1[i].StartOfChanges) ||
							(this.Outline == OutlineMode.Context && DiffLines1[i].StartOfContextDiff))
							break;
						this._PrintLineNo++;
					}
					y += 3;
					if (PrintThisPage)
					{
						using (Pen CollapsedLinePen1 = new Pen(Color.Black))
						{
							e.Graphics.DrawLine(CollapsedLinePen1, new Point(Bounds.Left, (int)y), new Point(Bounds.Right, (int)y));
						}
					}
					y += 3;
				}
				if (this._PrintLineNo > this._Edit1.Lines.Count - 1)
					break;

				#region Print line numbers if applicable
				// A number is printed only when it differs from the last one on that side, so
				// wrapped continuation rows show no number.
				if (this.ShowLineNumbers)
				{
					string s = LineNoDisplay(DiffLines1[this._PrintLineNo].LineNo);
					// Numbers are right-aligned inside their column: left edge plus column width
					// minus the text width.
					if (s != this._LastLineNoText1)
					{
						int i = e.Graphics.MeasureString(s, GetPrinterFont()).ToSize().Width;
						if (PrintThisPage)
						{
							using (SolidBrush BlackBrush1 = new SolidBrush(Color.Black))
							{
								e.Graphics.DrawString(s, GetPrinterFont(), BlackBrush1, new PointF(Bounds.Left +
									LineNoWidth - i, y));
							}
						}
						_LastLineNoText1 = s;
					}
					s = LineNoDisplay(DiffLines2[this._PrintLineNo].LineNo);
					if (s != this._LastLineNoText2)
					{
						int i = e.Graphics.MeasureString(s, GetPrinterFont()).ToSize().Width;
						if (PrintThisPage)
						{
							using (SolidBrush BlackBrush2 = new SolidBrush(Color.Black))
							{
								e.Graphics.DrawString(s, GetPrinterFont(), BlackBrush2, new PointF(Bounds.Left +
									LineNoWidth + X1Width + LineNoWidth - i, y));
							}
						}
						_LastLineNoText2 = s;
					}
				}
				#endregion
				// Tabs are expanded before printing, so printed columns and the changed-character
				// ranges both use expanded positions.
				string Line1Text = StrTools.ExpandTabs(this._Edit1.Lines[this._PrintLineNo], TabStops);
				string Line2Text = StrTools.ExpandTabs(this._Edit2.Lines[this._PrintLineNo], TabStops);
				this._PrintLine1X += PrintEditorText(_Edit1, DiffLines1, DiffLines2,
					Line1Text, e.Graphics, this._PrintLineNo, Bounds.Left + LineNoWidth, y,
					X1Width, this._PrintLine1X, GetPrinterFont(), this.ColorPrintChanged1Line, PrintThisPage);
				this._PrintLine2X += PrintEditorText(_Edit2, DiffLines2, DiffLines1,
					Line2Text, e.Graphics, this._PrintLineNo, Bounds.Left + LineNoWidth +
					X1Width + LineNoWidth, y, X2Width, this._PrintLine2X, GetPrinterFont(), this.ColorPrintChanged2Line, PrintThisPage);

				y += _PrintFontHeight;
				// A row is finished only when both sides have printed all their characters; the
				// shorter side leaves empty continuation rows meanwhile.
				if (this._PrintLine1X >= Line1Text.Length)
					if (this._PrintLine2X >= Line2Text.Length)
					{
						this._PrintLine1X = 0;
						this._PrintLine2X = 0;
						this._PrintLineNo++;
						if (this._PrintLineNo > this._Edit1.Lines.Count - 1)
							break;
					}
			}
			// A vertical divider runs down the page centre from the first text row to where
			// printing stopped.
			if (PrintThisPage)
			{
				using (Pen CollapsedLinePen = new Pen(Color.Black))
				{
					int x = Bounds.Left + Bounds.Width / 2;
					e.Graphics.DrawLine(CollapsedLinePen, new Point(x, (int)y0), new Point(x, (int)y));
				}
			}
		}

		/// <summary>
		/// Prints, from TextStartPos, as much of the text as fits on one row of MaxWidth, and
		/// returns the number of characters printed so the caller can continue from there. Right
		/// and centre alignment use the measured width of the remainder.
		/// </summary>
		private int PrintText(string Text, Graphics Graphics, float XPos, float YPos, int MaxWidth,
			int TextStartPos, Font Font, PrintAlignment Alignment, bool PrintThisPage)
		{
			string Line = Text.Substring(TextStartPos, Text.Length - TextStartPos);
			int IntPosOut;
			int LinesFilledOut;
			// The layout box is one font height tall, so IntPosOut counts only the characters that
			// fit on a single line.
			float x = Graphics.MeasureString(Line, Font, new SizeF(MaxWidth, Font.GetHeight(Graphics)), new StringFormat(),
				out IntPosOut, out LinesFilledOut).Width;
			// Left alignment needs no offset; the default case leaves XPos unchanged.
			switch (Alignment)
			{
				case PrintAlignment.Right:
					XPos += MaxWidth - x;
					break;
				case PrintAlignment.Center:
					XPos += (MaxWidth - x) / 2;
					break;
			}
			// Text beyond the fitting characters is cut off and left for the next call.
			if (IntPosOut < Line.Length)
				Line = Line.Substring(0, IntPosOut);
			if (PrintThisPage)
			{
				using (SolidBrush BlackBrush = new SolidBrush(Color.Black))
				{
					Graphics.DrawString(Line, Font, BlackBrush, new PointF(XPos, YPos));
				}
			}
			return Line.Length;
		}

		/// <summary>
		/// Prints the part of one expanded row that fits, starting at TextStartPos, and returns how
		/// many characters it printed. It fills the row background and changed-character blocks in
		/// print colours, then draws each character at measured offsets. With a lexer attached,
		/// each character takes its syntax colour and style.
		/// </summary>
		private int PrintEditorText(AdvancedTextEditor Editor, DiffLines DiffLines, DiffLines OtherDiffLines, string ExpandedText, Graphics Graphics,
			int LineNo, float XPos, float YPos, int MaxWidth, int TextStartPos, Font Font, Color ChangedLine, bool PrintThisPage)
		{
			string TextLine = ExpandedText.Substring(TextStartPos, ExpandedText.Length - TextStartPos);
			// Fitting is computed before the PrintThisPage check, so skipped pages advance the
			// cursor exactly as printed ones would.
			int CharactersThatFit = TORTALIX.General.DrawTools.CharactersFit(TextLine, Graphics, Font, MaxWidth);
			if (CharactersThatFit < TextLine.Length)
				TextLine = TextLine.Substring(0, CharactersThatFit);
			// Skipped pages draw nothing and return after the fit count.
			if (!PrintThisPage)
				return TextLine.Length;
			DiffLine DiffLine = DiffLines[LineNo];
			// Unchanged rows get no background. Changed and inserted or deleted rows are filled
			// across the column first, then changed characters are painted over that.
			if (DiffLine.HasChanges)
			{
				using (SolidBrush EmptyBrush = new SolidBrush(this.ColorPrintEmpty))
				{
					switch (DiffLine.State)
					{
						case DiffLine.DiffLineState.Changed:
						case DiffLine.DiffLineState.InsertedDeleted:
							if (DiffLine.State == DiffLine.DiffLineState.Changed)
								ChangedLine = this.ColorPrintChangedLine;
							EmptyBrush.Color = ChangedLine;
							Graphics.FillRectangle(EmptyBrush,new Rectangle((int)XPos, (int)YPos, MaxWidth, (int)this._PrintFontHeight + 1));
							DiffLine.ChangedCharRange[] Ranges = DiffLine.ChangedCharRangesInRange(TextStartPos, TextStartPos + TextLine.Length - 1, TabStops);
							if (Ranges != null)
							{
								EmptyBrush.Color = this.ColorPrintChangedChar;
								foreach (DiffLine.ChangedCharRange Range in Ranges)
								{
									int i = Range.Start - TextStartPos;
									int BlockStart = (int)XPos;
									if (i > 0)
									{
										string s = TextLine.Substring(0, i);
										BlockStart += (int)Graphics.MeasureString(s, Font, MaxWidth, StringFormat.GenericTypographic).Width;
									}
									string s2 = TextLine.Substring(i, Range.End - Range.Start + 1);
									int BlockWidth = (int)Graphics.MeasureString(s2, Font, MaxWidth, StringFormat.GenericTypographic).Width;
									// Blocks are measured with GenericTypographic, as are the
									// characters drawn below, so blocks line up with the glyphs;
									// the 3-pixel shift is added to that.
									Graphics.FillRectangle(EmptyBrush,new Rectangle(BlockStart + 3, (int)YPos, BlockWidth, (int)this._PrintFontHeight + 1));
								}
							}
							break;
						case DiffLine.DiffLineState.Empty:
							Graphics.FillRectangle(EmptyBrush, new Rectangle((int)XPos, (int)YPos, MaxWidth, (int)this._PrintFontHeight + 1));
							break;
					}
				}
			}

			using (SolidBrush BlackBrush = new SolidBrush(Color.Black))
			{
				// With no lexer every character is black. Each character is drawn separately and
				// advanced by its typographic width, matching the block measurement.
				if (Editor.Lexer == null)
				{
					foreach (char c in TextLine)
					{
						Graphics.DrawString(c.ToString(), Font, BlackBrush, new PointF(XPos, YPos));
						XPos += Graphics.MeasureString(c.ToString(), Font, MaxWidth, StringFormat.GenericTypographic).Width;
					}
				}
				else
				{
					int i = 0;
					// Colour and style come per character, adjusted for tab expansion; a null
					// entry keeps the previous brush colour and font.
					foreach (AdvancedTextEditor.CharFontInfo CharFontInfo in Editor.GetLineCharFontInfoAdjustedForTabExpansion(LineNo,
						TextStartPos, TextLine.Length, TabStops))
					{
						if (CharFontInfo != null)
						{
							BlackBrush.Color = CharFontInfo.Color;
							if (Font.Style != CharFontInfo.FontStyle)
								Font = new Font(Font, CharFontInfo.FontStyle);
						}
						string s = TextLine.Substring(i, 1);
						Graphics.DrawString(s, Font, BlackBrush, new PointF(XPos, YPos));
						XPos += Graphics.MeasureString(s, Font, MaxWidth, StringFormat.GenericTypographic).Width;
						i++;
					}
				}
				return TextLine.Length;
			}
		}
		#endregion
		#region Saving
		/// <summary>
		/// Without a diff result the plain editor text can be saved; with one, only the full view
		/// can be saved.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool CanSaveLeft
		{
			get
			{
				if (!this.Enabled)
					return false;

				// Readonly
				if (this.IsReadOnlyLeft)
					return false;

				// Binary mode or different display mode
				if (_DiffResult != null && _OutputType != DiffType.Full)
					return false;

				return true;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool CanSaveRight
		{
			get
			{
				if (!this.Enabled)
					return false;

				// Read only
				if (IsReadOnlyRight)
					return false;

				// Binary mode or different display mode
				if (_DiffResult != null && _OutputType != DiffType.Full)
					return false;

				return true;
			}
		}

		/// <summary>
		/// When on, a single-byte encoding is upgraded to UTF-8 if the text needs it.
		/// </summary>
		public bool AutoChangeEncoding
		{
			get { return this._AutoChangeEncoding; }
			set { this._AutoChangeEncoding = value; }
		}

		/// <summary>
		/// Writes an editor's text, or only its real rows when diff rows are given, then clears the
		/// save flags and records the encoding used.
		/// </summary>
		private void Save(AdvancedTextEditor Editor, DiffLines DiffLines, string FileName, ref bool NeedsSavingFlag, Encoding Encoding, bool EncodingBOM, bool LeftSide)
		{
			if (Encoding == null)
				Encoding = System.Text.Encoding.UTF8;
			// A null encoding has already become UTF-8 above, so only explicit or detected
			// single-byte encodings are checked.
			if (Encoding.IsSingleByte && AutoChangeEncoding)
			{
				if (DiffLines == null)
				{
					if (FileTools.DetectUTF8Needed(Editor.Lines))
						Encoding = System.Text.Encoding.UTF8;
				}
				else
				{
					if (FileTools.DetectUTF8Needed(RealLines(Editor, DiffLines)))
						Encoding = System.Text.Encoding.UTF8;
				}
			}
			// Encoding.UTF8 always writes a byte order mark; a fresh UTF8Encoding built from
			// EncodingBOM makes the mark follow the requested flag.
			if (object.ReferenceEquals(Encoding, System.Text.Encoding.UTF8))
				Encoding = new System.Text.UTF8Encoding(EncodingBOM);
			using (StreamWriter sw = new StreamWriter(FileTools.NewFileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.None), Encoding))
			{
				// Every line is written with WriteLine, so the file ends with a line terminator.
				if (DiffLines == null)
				{
					for (int i = 0; i < Editor.Lines.Count; i++)
						sw.WriteLine(Editor.Lines[i]);
				}
				else
				{
					foreach (string Line in RealLines(Editor, DiffLines))
						sw.WriteLine(Line);
				}
			}
			// The editor, the diff rows and the side flag are all cleared, so NeedsSaving stays
			// off after the OnStateChanged call below.
			Editor.Modified = false;
			if (DiffLines != null)
				DiffLines.NeedsSaving = false;
			NeedsSavingFlag = false;
			if (LeftSide)
			{
				_CurrentEncoding1 = Encoding;
				_CurrentEncodingBOM1 = false;
			}
			else
			{
				_CurrentEncoding2 = Encoding;
				_CurrentEncodingBOM2 = false;
			}
			OnStateChanged();
		}

		/// <summary>
		/// Saves the left side to FileName, throwing when CanSaveLeft is false.
		/// </summary>
		public void SaveLeft(string FileName, Encoding Encoding = null, bool EncodingBOM = false)
		{
			if (!CanSaveLeft)
				throw new Exception("The left side cannot be saved");
			if (_DiffResult == null)
				Save(_Edit1, null, FileName, ref this._NeedsSavingLeft, Encoding, EncodingBOM, true);
			else
			{
				// With a diff result and no encoding given, the encoding and mark the engine
				// reports for side 1 are used.
				if (Encoding == null)
				{
					Encoding = this._Diff.CurrentEncoding1;
					EncodingBOM = this._Diff.CurrentEncodingBOM1;
				}
				Save(_Edit1, _DiffResult.Diff1(DiffType.Full), FileName, ref this._NeedsSavingLeft, Encoding, EncodingBOM, true);
			}
		}

		public void SaveRight(string FileName, Encoding Encoding = null, bool EncodingBOM = false)
		{
			if (!CanSaveRight)
				throw new Exception("The right side cannot be saved");
			if (_DiffResult == null)
				Save(_Edit2, null, FileName, ref this._NeedsSavingRight, Encoding, EncodingBOM, false);
			else
			{
				if (Encoding == null)
				{
					Encoding = this._Diff.CurrentEncoding2;
					EncodingBOM = this._Diff.CurrentEncodingBOM2;
				}
				Save(_Edit2, _DiffResult.Diff2(DiffType.Full), FileName, ref this._NeedsSavingRight, Encoding, EncodingBOM, false);
			}
		}
		#endregion
		#region Syntax highlighting and language
		/// <summary>
		/// Attaches or detaches the left parser. The early returns skip redundant swaps, and the
		/// vertical origin is restored afterwards so the view does not jump.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool LanguageParserLeft
		{
			get { return _Edit1.Lexer != null; }
			set
			{
				if (value)
				{
					if (_Edit1.Lexer == _Parser1)
						return;
				}
				else
				{
					if (_Edit1.Lexer == null)
						return;
				}
				// The origin is read before the lexer changes and written back after.
				int WindowOriginY = this._Edit1.Scrolling.WindowOriginY;
				if (value)
					_Edit1.Lexer = _Parser1;
				else
					_Edit1.Lexer = null;
				this._Edit1.Scrolling.WindowOriginY = WindowOriginY;
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool LanguageParserRight
		{
			get { return _Edit2.Lexer != null; }
			set
			{
				if (value)
				{
					if (_Edit2.Lexer == this._Parser2)
						return;
				}
				else
				{
					if (_Edit2.Lexer == null)
						return;
				}
				int WindowOriginY = this._Edit2.Scrolling.WindowOriginY;
				if (value)
					_Edit2.Lexer = this._Parser2;
				else
					_Edit2.Lexer = null;
				this._Edit2.Scrolling.WindowOriginY = WindowOriginY;
			}
		}
		#endregion
		#region Language
		/// <summary>
		/// Sets the parser's language even while highlighting is off, so it applies once the parser
		/// is attached.
		/// </summary>
		[System.ComponentModel.DefaultValue(typeof(Languages), "Cs")]
		public Languages LanguageLeft
		{
			get { return this._Parser1.Language; }
			set { this._Parser1.Language = value; }
		}

		[System.ComponentModel.DefaultValue(typeof(Languages), "Cs")]
		public Languages LanguageRight
		{
			get { return this._Parser2.Language; }
			set { this._Parser2.Language = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool LanguageLeftAutoSelect
		{
			get { return this._LanguageLeftAutoSelect; }
			set { this._LanguageLeftAutoSelect = value; }
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool LanguageRightAutoSelect
		{
			get { return this._LanguageRightAutoSelect; }
			set { this._LanguageRightAutoSelect = value; }
		}

		/// <summary>
		/// Maps a file name to a language by testing the file-type checks in order, returning the
		/// first match or null.
		/// </summary>
		private Languages? GetLanguage(string FileName)
		{
			if (FileType.IsCSharpFile(FileName))
				return Languages.CSharp;
			if (FileType.IsCFile(FileName))
				return Languages.Cpp;
			if (FileType.IsCBuilderFile(FileName))
				return Languages.CppBuilder;
			if (FileType.IsDelphiSourceFile(FileName))
				return Languages.Delphi;
			if (FileType.IsDelphiFormFile(FileName))
				return Languages.DelphiForm;
			if (FileType.IsVBNetFile(FileName))
				return Languages.VBNet;
			if (FileType.IsVBScriptFile(FileName))
				return Languages.VBScript;
			if (FileType.IsJScriptFile(FileName))
				return Languages.JScript;
			if (FileType.IsSQLFile(FileName))
				return Languages.Sql;
			if (FileType.IsBatchFile(FileName))
				return Languages.Batch;
			if (FileType.IsHtmlFile(FileName))
				return Languages.Html;
			if (FileType.IsXmlFile(FileName))
				return Languages.Xml;
			if (FileType.IsIniFile(FileName))
				return Languages.Ini;
			return null;
		}

		/// <summary>
		/// Does nothing when auto-select is off; otherwise it turns highlighting off for binary
		/// results and unknown file types, and sets the matching language.
		/// </summary>
		private void AutoSelectLanguageLeft(string FileName)
		{
			if (!LanguageLeftAutoSelect)
				return;
			// A byte dump has no source syntax, so highlighting is switched off.
			if (_DiffResult != null && _DiffResult.BinaryMode)
			{
				LanguageParserLeft = false;
				return;
			}
			Languages? ProgramingLanguage = this.GetLanguage(FileName);
			if (!ProgramingLanguage.HasValue)
			{
				LanguageParserLeft = false;
				return;
			}
			LanguageParserLeft = true;
			LanguageLeft = ProgramingLanguage.Value;
		}

		private void AutoSelectLanguageRight(string FileName)
		{
			if (!LanguageRightAutoSelect)
				return;
			if (_DiffResult != null && _DiffResult.BinaryMode)
			{
				LanguageParserRight = false;
				return;
			}
			Languages? ProgramingLanguage = this.GetLanguage(FileName);
			if (!ProgramingLanguage.HasValue)
			{
				LanguageParserRight = false;
				return;
			}
			LanguageParserRight = true;
			LanguageRight = ProgramingLanguage.Value;
		}
		#endregion
		#region Nested types
		/// <summary>
		/// Everything needed to revert one copy: direction, the row where deletions began, and
		/// stacks of overwritten target text, removed rows from both sides, and strip colours.
		/// </summary>
		private class UndoData
		{
			public bool LeftToRight;
			public int Index;
			public Stack<string> LinesChangedDest = new Stack<string>();
			/// <summary>
			/// Colours for overwritten rows are pushed first and those for deleted rows last, so
			/// UndoCopyChanges pops the deletion colours before the change colours.
			/// </summary>
			public Stack<Color> Colors = new Stack<Color>();
			public Stack<string> LinesDeletedSource = new Stack<string>();
			public Stack<string> LinesDeletedDest = new Stack<string>();
		}

		/// <summary>
		/// None shows every row; Changes collapses all unchanged stretches between change blocks;
		/// Context collapses outside the context blocks.
		/// </summary>
		public enum OutlineMode
		{
			None = 0,
			Changes = 1,
			Context = 2
		}

		/// <summary>
		/// How PrintText places a header line within its column width.
		/// </summary>
		public enum PrintAlignment
		{
			Left = 0,
			Right = 1,
			Center = 2
		}
		#endregion
	}
}
