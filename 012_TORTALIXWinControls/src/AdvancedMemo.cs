/*
 * A rich-text memo control that places a tool strip above a RichTextBox, both created and parented
 * in the constructor. Toolbar clicks and Ctrl shortcuts go to handlers that change the selection's
 * formatting, clipboard, undo state, zoom or search position, and UpdateButtons then brings check
 * states, enablement and the edit box's layout back in step. A hidden second RichTextBox is
 * scratch space for selections whose font is mixed. Validation runs a Required check, then
 * per-field rules from a data source implementing IExtraBindingInfo, then a Validation event. The
 * binding found for the Rtf property also drives Enabled and ReadOnly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// Everything the user edits lives in the inner _RichText; the public properties here mostly
	/// forward to it, so its state is the single source of truth.
	/// </summary>
	[Designer(typeof(AdvancedMemoDesigner))]
	[ToolboxBitmap(typeof(TextBox))]
	public class AdvancedMemo : ContainerControl, IValidateable
	{
		#region "Without designer"
		private ToolStrip _ToolStrip;
		private RichTextBox _RichText;
		/// <summary>
		/// Never shown; SelectedFont, SelectedColor and SetStyle load the current selection's RTF
		/// into it when that selection mixes fonts and the live box reports no single
		/// SelectionFont.
		/// </summary>
		private RichTextBox _TempRichText = new RichTextBox();
		
		
		//toolstrip buttons
		private ToolStripButton _BoldButton;
		private ToolStripButton _ItalicButton;
		private ToolStripButton _UnderlineButton;
		private ToolStripButton _CutButton;
		private ToolStripButton _CopyButton;
		private ToolStripButton _PasteButton;
		private ToolStripButton _FontButton;
		private ToolStripButton _UndoButton;
		private ToolStripButton _RedoButton;
		private ToolStripButton _LeftJustifyButton;
		private ToolStripButton _RightJustifyButton;
		private ToolStripButton _CentreJustifyButton;
		private ToolStripButton _BulletsButton;
		private ToolStripButton _IncreaseIndentButton;
		private ToolStripButton _DecreaseIndentButton;
		private ToolStripButton _FindButton;
		private ToolStripButton _FullWindowButton;
		private ToolStripComboBox _ZoomCombo;
		
		/// <summary>
		/// Holds the form's accept button while the memo has focus, so Enter inserts a line break
		/// instead of clicking that button; OnLeave puts it back.
		/// </summary>
		private IButtonControl _FormAcceptButton;
		/// <summary>
		/// Set by Shift+F3 for a single FindAgain call, which reverses the search direction for
		/// that call and clears the flag afterwards.
		/// </summary>
		private bool _FindReverse;
		private bool _ToolStripVisible = true;
		private bool _AcceptsReturn = true;
		
		/// <summary>
		/// The tool strip is created first so its Height is known when the edit box is placed below
		/// it. The field initializer for _FullWindowButtonVisible has already run when the
		/// full-window button reads it. UpdateButtons comes last because it touches every button
		/// and SelectedFont.
		/// </summary>
		public AdvancedMemo()
		{
			_ToolStrip = new ToolStrip();
			// Parenting adds the strip to Controls; a ToolStrip docks to the top by default, which
			// is why the edit box is offset by its height.
			_ToolStrip.Parent = this;
			_ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			_ToolStrip.RenderMode = ToolStripRenderMode.System;
			_ToolStrip.TabStop = false;
			
			
			// add buttons
			_UndoButton = new ToolStripButton(new Bitmap(Images.Undo));
			_UndoButton.ToolTipText = "Undo";
			_UndoButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_UndoButton);
			
			_RedoButton = new ToolStripButton(new Bitmap(Images.Redo));
			_RedoButton.ToolTipText = "Redo";
			_RedoButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_RedoButton);
			
			_ToolStrip.Items.Add(new ToolStripSeparator());
			
			_FindButton = new ToolStripButton(new Bitmap(Images.Find));
			_FindButton.ToolTipText = "Find";
			_FindButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_FindButton);
			
			_ToolStrip.Items.Add(new ToolStripSeparator());
			
			_CutButton = new ToolStripButton(new Bitmap(Images.Cut));
			_CutButton.ToolTipText = "Cut";
			_CutButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_CutButton);
			
			_CopyButton = new ToolStripButton(new Bitmap(Images.Copy));
			_CopyButton.ToolTipText = "Copy";
			_CopyButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_CopyButton);
			
			_PasteButton = new ToolStripButton(new Bitmap(Images.Paste));
			_PasteButton.ToolTipText = "Paste";
			_PasteButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_PasteButton);
			
			_ToolStrip.Items.Add(new ToolStripSeparator());
			
			_FontButton = new ToolStripButton(new Bitmap(Images.Font));
			_FontButton.ToolTipText = "Font";
			_FontButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_FontButton);
			
			_ToolStrip.Items.Add(new ToolStripSeparator());
			
			_BoldButton = new ToolStripButton(new Bitmap(Images.Bold));
			_BoldButton.ToolTipText = "Bold";
			_BoldButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_BoldButton);
			
			_ItalicButton = new ToolStripButton(new Bitmap(Images.Italic));
			_ItalicButton.ToolTipText = "Italic";
			_ItalicButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_ItalicButton);
			
			_UnderlineButton = new ToolStripButton(new Bitmap(Images.Underline));
			_UnderlineButton.ToolTipText = "Underline";
			_UnderlineButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_UnderlineButton);
			
			_ToolStrip.Items.Add(new ToolStripSeparator());
			
			_LeftJustifyButton = new ToolStripButton(new Bitmap(Images.LeftJustify));
			_LeftJustifyButton.ToolTipText = "Left justify";
			_LeftJustifyButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_LeftJustifyButton);
			
			_RightJustifyButton = new ToolStripButton(new Bitmap(Images.RightJustify));
			_RightJustifyButton.ToolTipText = "Right justify";
			_RightJustifyButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_RightJustifyButton);
			
			_CentreJustifyButton = new ToolStripButton(new Bitmap(Images.CentreJustify));
			_CentreJustifyButton.ToolTipText = "Centre justify";
			_CentreJustifyButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_CentreJustifyButton);
			
			_ToolStrip.Items.Add(new ToolStripSeparator());

			_BulletsButton = new ToolStripButton(new Bitmap(Images.Bullets));
			_BulletsButton.ToolTipText = "Bullets";
			_BulletsButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_BulletsButton);
			
			_IncreaseIndentButton = new ToolStripButton(new Bitmap(Images.IncreaseIndent));
			_IncreaseIndentButton.ToolTipText = "Increase indent";
			_IncreaseIndentButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_IncreaseIndentButton);
			
			_DecreaseIndentButton = new ToolStripButton(new Bitmap(Images.DecreaseIndent));
			_DecreaseIndentButton.ToolTipText = "Decrease indent";
			_DecreaseIndentButton.Click += new EventHandler(ButtonClick);
			_ToolStrip.Items.Add(_DecreaseIndentButton);
			
			_ToolStrip.Items.Add(new ToolStripSeparator());

			// Every entry has the form "N%". SetZoom parses the entry by dropping the last
			// character, and DropDownList keeps the user from typing any other format.
			_ZoomCombo = new ToolStripComboBox();
			_ZoomCombo.ToolTipText = "Zoom level";
			_ZoomCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			_ZoomCombo.AutoSize = false;
			_ZoomCombo.Width = 60;
			_ZoomCombo.Items.Add("50%");
			_ZoomCombo.Items.Add("60%");
			_ZoomCombo.Items.Add("70%");
			_ZoomCombo.Items.Add("80%");
			_ZoomCombo.Items.Add("90%");
			_ZoomCombo.Items.Add("100%");
			_ZoomCombo.Items.Add("110%");
			_ZoomCombo.Items.Add("120%");
			_ZoomCombo.Items.Add("130%");
			_ZoomCombo.Items.Add("140%");
			_ZoomCombo.Items.Add("150%");
			_ZoomCombo.Items.Add("160%");
			_ZoomCombo.Items.Add("170%");
			_ZoomCombo.Items.Add("180%");
			_ZoomCombo.Items.Add("190%");
			_ZoomCombo.Items.Add("200%");
			// The initial text is set before SelectedIndexChanged is hooked up, so no zoom change
			// fires during construction.
			_ZoomCombo.Text = "100%";
			_ZoomCombo.SelectedIndexChanged += new EventHandler(ZoomComboChange);
			_ToolStrip.Items.Add(_ZoomCombo);
			
			_FullWindowButton = new ToolStripButton(new Bitmap(Images.Expand));
			_FullWindowButton.ToolTipText = "Full window";
			_FullWindowButton.Click += new EventHandler(ButtonClick);
			_FullWindowButton.Visible = _FullWindowButtonVisible;
			_ToolStrip.Items.Add(_FullWindowButton);

			_RichText = new RichTextBox();
			_RichText.Parent = this;
			// The box fills the area below the strip and is anchored on all sides to stretch with
			// the container; UpdateButtons re-applies this position whenever the strip is shown or
			// hidden.
			_RichText.Location = new Point(0, _ToolStrip.Height);
			_RichText.Width = ClientRectangle.Width;
			_RichText.Height = ClientRectangle.Height - _ToolStrip.Height;
			_RichText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Off so that dragging selects single characters rather than snapping to whole words.
			_RichText.AutoWordSelection = false;
			_RichText.SelectionChanged += new EventHandler(RichTextSelectionChanged);
			_RichText.KeyDown += new KeyEventHandler(RichTextKeyDown);
			_RichText.LinkClicked += new LinkClickedEventHandler(RickTextLinkClicked);
			UpdateButtons();
			
			// Changes to DataBindings are watched so the binding for MainBindingPropertyName can
			// be picked up whenever one is added.
			DataBindings.CollectionChanged += new CollectionChangeEventHandler(DataBindingsCollectionChanged);
		}
		

		/// <summary>
		/// Runs on every caret move as well as on edits, so RtfChanged subscribers are notified
		/// even when the content has not changed.
		/// </summary>
		private void RichTextSelectionChanged(object sender, EventArgs e)
		{
			UpdateButtons();
			OnRtfChanged();
		}
		
		protected override Size DefaultSize
		{
			get { return new Size(300, 200); }
		}
		
		[Bindable(true)]
		[Browsable(false)]
		public string Rtf
		{
			// An empty memo yields an empty string rather than an RTF header with no text, so a
			// bound field stays empty.
			get
			{
				if (_RichText.Text == string.Empty)
				{
					return string.Empty;
				}
				return _RichText.Rtf;
			}
			// Assignment is skipped when the value matches the current RTF, trimmed or not. The
			// caret position is kept, and content that is not valid RTF makes the assignment throw
			// and is loaded as plain text instead. The zoom from the combo is applied again after
			// loading.
			set
			{
				if (_RichText.Rtf == value)
				{
					return;
				}
				if (_RichText.Rtf.Trim() == value)
				{
					return;
				}
				
				int OldStart = _RichText.SelectionStart;
				try
				{
					_RichText.Rtf = value;
				}
				catch
				{
					_RichText.Text = value;
				}
				_RichText.SelectionStart = OldStart;
				_RichText.SelectionLength = 0;
				SetZoom();
			}
		}
		
		/// <summary>
		/// Not bindable, so data binding goes through Rtf; the setter applies the combo's zoom
		/// again, as Rtf does.
		/// </summary>
		[Bindable(false)]
		public override string Text
		{
			get
			{
				return _RichText.Text;
			}
			set
			{
				_RichText.Text = value;
				SetZoom();
			}
		}
		
		public string SelectedRtf
		{
			get
			{
				return _RichText.SelectedRtf;
			}
			set
			{
				_RichText.SelectedRtf = value;
			}
		}
		
		public string SelectedText
		{
			get
			{
				return _RichText.SelectedText;
			}
			set
			{
				_RichText.SelectedText = value;
			}
		}
		
		public int SelectionStart
		{
			get
			{
				return _RichText.SelectionStart;
			}
			set
			{
				_RichText.SelectionStart = value;
			}
		}
		
		public int SelectionLength
		{
			get
			{
				return _RichText.SelectionLength;
			}
			set
			{
				_RichText.SelectionLength = value;
			}
		}
		
		[DefaultValue(true)]
		public bool ToolStripVisible
		{
			get
			{
				return _ToolStripVisible;
			}
			set
			{
				// UpdateButtons then moves the edit box to the top or below the strip to fill the
				// freed or taken space.
				_ToolStripVisible = value;
				_ToolStrip.Visible = _ToolStripVisible;
				UpdateButtons();
			}
		}
		
		[DefaultValue(typeof(ToolStripRenderMode), "System")]
		public ToolStripRenderMode ToolStripRenderMode
		{
			get
			{
				return _ToolStrip.RenderMode;
			}
			set
			{
				_ToolStrip.RenderMode = value;
			}
		}
		
		[DefaultValue(false)]
		public bool AcceptsTab
		{
			get
			{
				return _RichText.AcceptsTab;
			}
			set
			{
				_RichText.AcceptsTab = value;
			}
		}
		
		/// <summary>
		/// Only stored here; the inner box never sees it. OnEnter and OnLeave read it to decide
		/// whether to take the form's AcceptButton away.
		/// </summary>
		[DefaultValue(true)]
		public bool AcceptsReturn
		{
			get
			{
				return _AcceptsReturn;
			}
			set
			{
				_AcceptsReturn = value;
			}
		}
		
		[Browsable(false)]
		public Point EditBoxLocation
		{
			get
			{
				return _RichText.Location;
			}
		}
		
		/// <summary>
		/// The form's AcceptButton is saved and cleared while the memo has focus, so Enter reaches
		/// the editor and adds a line.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (AcceptsReturn)
			{
				_FormAcceptButton = FindForm().AcceptButton;
				FindForm().AcceptButton = null;
			}
		}
		
		protected override void OnLeave(EventArgs e)
		{
			if (AcceptsReturn)
			{
				FindForm().AcceptButton = _FormAcceptButton;
			}
			base.OnLeave(e);
		}
			
		/// <summary>
		/// One handler serves every button and tells them apart by reference; after any action,
		/// UpdateButtons syncs bold/italic/underline checks and undo/redo enablement with the new
		/// state.
		/// </summary>
		private void ButtonClick(Object sender, EventArgs e)
		{
			if (sender == _BoldButton)
			{
				Bold();
			}
			else if (sender == _ItalicButton)
			{
				Italic();
			}
			else if (sender == _UnderlineButton)
			{
				Underline();
			}
			else if (sender == _FontButton)
			{
				// The dialog starts with SelectedFont and SelectedColor, which cope with mixed
				// selections. On OK, the chosen font and color replace those of the whole
				// selection.
				FontDialog dlg = new FontDialog();
				dlg.ShowColor = true;
				dlg.Font = SelectedFont;
				dlg.Color = SelectedColor;
				
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					_RichText.SelectionFont = dlg.Font;
					_RichText.SelectionColor = dlg.Color;
				}
			}
			else if (sender == _CutButton)
			{
				_RichText.Cut();
			}
			else if (sender == _CopyButton)
			{
				_RichText.Copy();
			}
			else if (sender == _PasteButton)
			{
				_RichText.Paste();
			}
			else if (sender == _UndoButton)
			{
				_RichText.Undo();
			}
			else if (sender == _RedoButton)
			{
				_RichText.Redo();
			}
			else if(sender == _FindButton)
			{
				Find();
			}
			else if(sender == _LeftJustifyButton)
			{
				_RichText.SelectionAlignment = HorizontalAlignment.Left;
			}
			else if(sender == _RightJustifyButton)
			{
				_RichText.SelectionAlignment = HorizontalAlignment.Right;
			}
			else if(sender == _CentreJustifyButton)
			{
				_RichText.SelectionAlignment = HorizontalAlignment.Center;
			}
			else if(sender == _BulletsButton)
			{
				_RichText.SelectionBullet = !_RichText.SelectionBullet;
			}
			else if(sender == _IncreaseIndentButton)
			{
				// Indent changes in steps of 20; UpdateButtons disables Decrease indent once
				// SelectionIndent is 0, e.g. 20 → 0 after one click.
				_RichText.SelectionIndent = _RichText.SelectionIndent + 20;
			}
			else if(sender == _DecreaseIndentButton)
			{
				_RichText.SelectionIndent = _RichText.SelectionIndent - 20;
			}
			else if (sender == _FullWindowButton)
			{
				// The modal form gets a copy of the content, the read-only state and the caret.
				// After it closes, its RTF and caret are copied back and RtfChanged is raised.
				AdvancedMemoForm frm = new AdvancedMemoForm();
				frm.Rtf = _RichText.Rtf;
				frm.ReadOnly = ReadOnly;
				frm.CursorPos = SelectionStart;
				frm.ShowDialog();
				_RichText.Rtf = frm.Rtf;
				SelectionStart = frm.CursorPos;
				SelectionLength = 0;
				OnRtfChanged();
			}
			
			UpdateButtons();
		}
		
		/// <summary>
		/// The new state is the opposite of the button's check, which UpdateButtons keeps equal to
		/// the style of the selection (its first character when the fonts are mixed).
		/// </summary>
		private void Bold()
		{
			SetStyle(FontStyle.Bold, !_BoldButton.Checked);
			UpdateButtons();
		}
		
		private void Italic()
		{
			SetStyle(FontStyle.Italic, !_ItalicButton.Checked);
			UpdateButtons();
		}
		
		private void Underline()
		{
			SetStyle(FontStyle.Underline, !_UnderlineButton.Checked);
			UpdateButtons();
		}
		
		/// <summary>
		/// Besides refreshing button states, this re-lays out the edit box for the strip's
		/// visibility, so it is also called after ToolStripVisible changes.
		/// </summary>
		private void UpdateButtons()
		{
			if (ToolStripVisible)
			{
				_RichText.Location = new Point(0,_ToolStrip.Height);
				_RichText.Height = ClientRectangle.Height - _ToolStrip.Height;
			}
			else
			{
				_RichText.Location = new Point(0,0);
				_RichText.Height = ClientRectangle.Height;
			}

			_BoldButton.Checked = SelectedFont.Bold;
			_ItalicButton.Checked = SelectedFont.Italic;
			_UnderlineButton.Checked = SelectedFont.Underline;
			
			_UndoButton.Enabled = _RichText.CanUndo;
			_RedoButton.Enabled = _RichText.CanRedo;
			
			_DecreaseIndentButton.Enabled = _RichText.SelectionIndent > 0;
		}
		
		/// <summary>
		/// The percentage text becomes a factor: "150%" → "150" → 150/100 = 1.5.
		/// </summary>
		private void SetZoom()
		{
			_RichText.ZoomFactor = 1;
			_RichText.ZoomFactor = (float)Convert.ToDouble(_ZoomCombo.Text.Substring(0, _ZoomCombo.Text.Length - 1))/100;
		}
		
		void ZoomComboChange(object sender, EventArgs e)
		{
			SetZoom();
			// Focus goes back to the editor so typing continues after a zoom is picked.
			_RichText.Focus();
		}
		
		/// <summary>
		/// Ctrl+B/I/U/F and F3 are handled here, and SuppressKeyPress keeps the RichTextBox from
		/// handling those keys itself. Shift+F3 sets _FindReverse so a single search runs the other
		/// way.
		/// </summary>
		protected void RichTextKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.B:
						Bold();
						e.SuppressKeyPress = true;
						break;
					case Keys.I:
						Italic();
						e.SuppressKeyPress = true;
						break;
					case Keys.U:
						Underline();
						e.SuppressKeyPress = true;
						break;
					case  Keys.F:
						Find();
						e.SuppressKeyPress = true;
						break;
				}

			}

			if (e.KeyCode == Keys.F3)
			{
				if (e.Shift)
				{
					_FindReverse = true;
				}
				FindAgain();
				e.SuppressKeyPress = true;
			}
		}
		
		/// <summary>
		/// Subscribers see the link first and may change LinkText or set Run to false. Only links
		/// passing IsOpenableLink are launched, and the busy indicator is cleared in finally even
		/// if Process.Start throws.
		/// </summary>
		private void RickTextLinkClicked(object sender, LinkClickedEventArgs e)
		{
			MemoLinkClickedEventArgs mcee = new MemoLinkClickedEventArgs(e.LinkText);
			OnMemoLinkClicked(mcee);
			
			if (mcee.Run && IsOpenableLink(mcee.LinkText))
			{
				AppStatus.BusyOn("Running " + mcee.LinkText);
				
				try
				{
					Process.Start(mcee.LinkText);
				}
				finally
				{
					AppStatus.BusyOff();
				}
			}
		}
		
		/// <summary>
		/// Only absolute URIs that are neither file paths nor UNC shares pass; a relative string
		/// fails TryCreate, and "C:\x" parses but IsFile rejects it.
		/// </summary>
		private static bool IsOpenableLink(string linkText)
		{
			Uri uri;
			return Uri.TryCreate(linkText, UriKind.Absolute, out uri) && !uri.IsFile && !uri.IsUnc;
		}
		
		public delegate void MemoLinkClickedEventHandler(Object Sender, MemoLinkClickedEventArgs e);
		
		protected virtual void OnMemoLinkClicked(MemoLinkClickedEventArgs e)
		{
			if(MemoLinkClicked != null)
			{
				MemoLinkClicked(this, e);
			}
		}
		public event MemoLinkClickedEventHandler MemoLinkClicked;
		
		/// <summary>
		/// SelectionFont is null when the selection spans several fonts. In that case the selection
		/// is copied to the scratch box and its first character's font is returned. With no
		/// selection, the control's Font is used.
		/// </summary>
		private Font SelectedFont
		{
			get
			{
				if (_RichText.SelectionFont == null)
				{
					if (_RichText.SelectionLength < 1)
						return _RichText.Font;

					_TempRichText.Rtf = _RichText.SelectedRtf;
					_TempRichText.Select(0, 1);
					return _TempRichText.SelectionFont;
				}
				return _RichText.SelectionFont;
			}
		}
		
		/// <summary>
		/// Works like SelectedFont, keyed on SelectionFont being null. A mixed selection reports
		/// its first character's color; with no selection, the control's ForeColor is used.
		/// </summary>
		private Color SelectedColor
		{
			get
			{
				if (_RichText.SelectionFont == null)
				{
					if (_RichText.SelectionLength < 1)
						return _RichText.ForeColor;

					_TempRichText.Rtf = _RichText.SelectedRtf;
					_TempRichText.Select(0, 1);
					return _TempRichText.SelectionColor;
				}
				return _RichText.SelectionColor;
			}
		}
		
		/// <summary>
		/// A uniform selection gets the style added or removed in a single step. A mixed selection
		/// is copied to the scratch box and restyled character by character, so each keeps its own
		/// family and size, then written back. A mixed but empty selection is left alone. Example:
		/// removing Bold from Bold|Italic leaves Italic.
		/// </summary>
		private void SetStyle(FontStyle Style, bool On)
		{
			if (_RichText.SelectionFont == null)
			{
				if (_RichText.SelectionLength < 1)
					return;

				int OldStart = _RichText.SelectionStart;
				int OldLength = _RichText.SelectionLength;
				
				_TempRichText.Rtf = _RichText.SelectedRtf;
				for (int X = 0; X < _RichText.SelectionLength; X++)
				{
					_TempRichText.Select(X,1);
					if (On)
					{
						_TempRichText.SelectionFont = new Font(_TempRichText.SelectionFont, _TempRichText.SelectionFont.Style | Style);
					}
					else
					{
						_TempRichText.SelectionFont = new Font(_TempRichText.SelectionFont, _TempRichText.SelectionFont.Style & ~Style);
					}
				}
				// Selecting the whole copied text in the scratch box lets its SelectedRtf be read
				// back in full.
				_TempRichText.Select(0,OldLength);
				_RichText.SelectedRtf = _TempRichText.SelectedRtf;
				// Replacing SelectedRtf moves the caret, so the original selection is selected
				// again afterwards.
				_RichText.Select(OldStart, OldLength);
			}
			else
			{
				if (On)
				{
					_RichText.SelectionFont = new Font(_RichText.SelectionFont, _RichText.SelectionFont.Style | Style);
				}
				else
				{
					_RichText.SelectionFont = new Font(_RichText.SelectionFont, _RichText.SelectionFont.Style & ~Style);
				}
			}
		}
		
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return _RichText.ReadOnly;
			}
			set
			{
				_RichText.ReadOnly = value;
				// Read-only hides the editing items but leaves zoom, find and full window usable.
				ToolStripEditContolsVisible = (!value);
			}
		}
		
		private bool _ToolStripEditContolsVisible = true;
		
		/// <summary>
		/// Every strip item other than zoom, find and full window is shown or hidden here,
		/// separators included.
		/// </summary>
		private bool ToolStripEditContolsVisible
		{
			get
			{
				return _ToolStripEditContolsVisible;
			}
			set
			{
				_ToolStripEditContolsVisible = value;
				foreach (ToolStripItem TSI in _ToolStrip.Items)
				{
					if (TSI != _ZoomCombo && TSI != _FindButton && TSI != _FullWindowButton)
						TSI.Visible = _ToolStripEditContolsVisible;
				}
			}
		}
		
		/// <summary>
		/// Read by the constructor when the full-window button is created, so its initializer
		/// decides that button's starting visibility.
		/// </summary>
		private bool _FullWindowButtonVisible = true;
		[DefaultValue(true)]
		public bool FullWindowButtonVisible
		{
			get
			{
				return _FullWindowButtonVisible;
			}
			set
			{
				_FullWindowButtonVisible = value;
				_FullWindowButton.Visible = _FullWindowButtonVisible;
			}
		}
		
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// Focus given to the container is passed to the inner box, where typing happens.
			_RichText.Focus();
		}
		
		protected virtual void OnRtfChanged()
		{
			if(RtfChanged != null)
			{
				// The event is raised with a null sender rather than this control.
				RtfChanged(null, new EventArgs());
			}
		}
		public event EventHandler RtfChanged;
		
		/// <summary>
		/// FindDialog keeps its search settings in static members, so once the dialog closes with
		/// OK, FindAgain and later F3 presses reuse them.
		/// </summary>
		private void Find()
		{
			FindDialog fd = new FindDialog();
			
			if (fd.ShowDialog() == DialogResult.OK)
			{
				FindAgain();
			}
		}
		
		/// <summary>
		/// Loads the shared search settings and runs one search; the result tells whether a match
		/// was found and selected.
		/// </summary>
		public bool Find(string SearchText, bool CaseSensitive, bool Forwards)
		{
			FindDialog.SearchText = SearchText;
			FindDialog.CaseSensitive = CaseSensitive;
			FindDialog.Forwards = Forwards;
			
			return FindAgain();
		}
		
		/// <summary>
		/// A forward search begins just after the current selection, so repeated calls step through
		/// matches. A backward search begins one character before it. Example: start 10, length 4 →
		/// forward from 14, backward from 9. Backward at position 0 returns false. The finally
		/// block undoes the direction flip and clears _FindReverse on every exit path.
		/// </summary>
		public bool FindAgain()
		{
			try
			{
				if (_FindReverse)
				{
					FindDialog.Forwards = !FindDialog.Forwards;
				}
				
				int SearchStart = 0;
				
				if (FindDialog.Forwards)
				{
					SearchStart = _RichText.SelectionStart + _RichText.SelectionLength;
				}
				else
				{
					SearchStart = _RichText.SelectionStart - 1;
					if (SearchStart < 0)
					{
						return false;
					}
				}
					
				if (FindDialog.FindText(_RichText.Text, SearchStart))
				{
					_RichText.Select(FindDialog.FoundStart, FindDialog.FoundLength);
					return true;
				}
				else
				{
					return false;
				}
				
			}
			finally
			{
				if (_FindReverse)
				{
					FindDialog.Forwards = !FindDialog.Forwards;
				}
				
				_FindReverse = false;
			}
			
		}
		#endregion
		
		public void Clear()
		{
			_RichText.Clear();
		}
		public void AppendText(string Text)
		{
			_RichText.AppendText(Text);
		}
		
		/// <summary>
		/// The caret is moved to the end and the style turned on there before appending and off
		/// afterwards, so only the appended text carries it.
		/// </summary>
		public void AppendText(string Text, FontStyle Style)
		{
			_RichText.Select(_RichText.TextLength, 0);
			SetStyle(Style, true);
			AppendText(Text);
			SetStyle(Style, false);
		}
			
		/// <summary>
		/// A line break is appended as "\r".
		/// </summary>
		public void AppendLine()
		{
			AppendText("\r");
		}
		
		public void AppendLine(string Text)
		{
			AppendText(Text);
			AppendLine();
		}
		
		public void AppendLine(string Text, FontStyle Style)
		{
			AppendText(Text, Style);
			AppendLine();
		}
		
		private bool _Required = false;
		[DefaultValue(false)]
		[Description("Set this to true if data entry is required in this field")]
		public bool Required
		{
			get
			{
				return _Required;
			}
			set
			{
				_Required = value;
			}
		}
		
		private string _ErrorMessage = string.Empty;
		[Browsable(false)]
		public string ErrorMessage
		{
			get
			{
				return _ErrorMessage;
			}
		}
		
		private string _WarningMessage = string.Empty;
		[Browsable(false)]
		public string WarningMessage
		{
			get
			{
				return _WarningMessage;
			}
		}
		
		/// <summary>
		/// Steps run in order: messages cleared, Required check (whitespace-only counts as empty),
		/// data-source field rules, then the Validation event. Its error replaces the stored one,
		/// and its warning is joined to any earlier one with "\r". The result is the event's
		/// IsValid.
		/// </summary>
		public virtual bool Valid()
		{
			//clear messages
			_ErrorMessage = string.Empty;
			_WarningMessage = string.Empty;

			if (Required && _RichText.Text.Trim() == string.Empty)
			{
				ShowError("This field must be filled in");
				return false;
			}
			
			if (HasExtraBindingInfo)
			{
				// The text is written to the data source first, so the field rules check what is
				// on screen rather than the last stored value.
				_MainBinding.WriteValue();  
				
				if (!ExtraBindingInfo.FieldValid(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField, out _ErrorMessage, out _WarningMessage))
				{
					// A failing field with no error text returns false without a prompt; any
					// warning stays in WarningMessage.
					if (_ErrorMessage.Length > 0)
					{
						ShowError(_ErrorMessage);
					}
					return false;
				}
			}
			
			//do the validation event
			ValidationEventArgs e = new ValidationEventArgs();
			
			OnValidation(e);
			
			_ErrorMessage = e.ErrorMessage;
			if (_WarningMessage != string.Empty)
			{
				_WarningMessage += "\r";
			}
			_WarningMessage += e.WarningMessage;
			
			if (_ErrorMessage.Length > 0)
			{
				ShowError(_ErrorMessage);
			}
			
			return e.IsValid;
		}
		
		protected virtual void OnValidation(ValidationEventArgs e)
		{
			if (Validation != null)
			{
				Validation(this, e);
			}
		}
		
		[Description("Performs validation of the control using the preferred method")]
		public event ValidationEventHandler Validation;
		
		/// <summary>
		/// If Focus fails, an AdvancedForm host is asked to bring this control into view. All text
		/// is then selected and the message shown through Prompt.Error.
		/// </summary>
		public virtual void ShowError(string ErrorMessage)
		{
			_ErrorMessage = ErrorMessage;
			
			if (! Focus())
				if (TopLevelControl is AdvancedForm)
					((AdvancedForm)TopLevelControl).FocusControl(this);
			
			_RichText.SelectAll();
			
			Prompt.Error(_ErrorMessage);
		}
		
		protected Binding MainBinding
		{
			get
			{
				return _MainBinding;
			}
		}
		private Binding _MainBinding;
		
		/// <summary>
		/// The property name is compared case-insensitively against each binding's PropertyName; an
		/// override can point validation at another property.
		/// </summary>
		protected virtual string MainBindingPropertyName()
		{
			return "Rtf";
		}
		
		/// <summary>
		/// The first binding for the main property becomes _MainBinding. BindingComplete is called
		/// at once, so Enabled and ReadOnly are set before any data moves. If no binding matches,
		/// the reference is cleared. Nothing happens in design mode.
		/// </summary>
		private void DataBindingsCollectionChanged(Object sender, CollectionChangeEventArgs e)
		{
			if(DesignMode) return;
			
			//find the first binding that is for the main bound property
			foreach (Binding B in DataBindings)
			{
				if (B.PropertyName.ToLower() == MainBindingPropertyName().ToLower())
				{
					_MainBinding = B;
					_MainBinding.BindingComplete+=new BindingCompleteEventHandler(BindingComplete);
					BindingComplete(null, (new BindingCompleteEventArgs(B, BindingCompleteState.Success, BindingCompleteContext.ControlUpdate)));
					return;
				}
			}
			
			_MainBinding = null;
		}

		
		/// <summary>
		/// A data source that is an empty collection disables the control. Otherwise, with extra
		/// binding info, Enabled follows Live, and ReadOnly comes from FieldReadOnly for the
		/// current row and field, which also hides or shows the edit buttons.
		/// </summary>
		protected virtual void BindingComplete(Object sender, BindingCompleteEventArgs e)
		{
			Enabled = true;
			if (MainBinding.DataSource is ICollection)
			{
				if (((ICollection)MainBinding.DataSource).Count == 0)
					Enabled = false;
			}
				
			if (!Enabled) return;

			if (!HasExtraBindingInfo) return;
			
			//if the binding is live then the control needs to be enabled
			Enabled = ExtraBindingInfo.Live;
			
			if (!Enabled) return;
			
			//see if the field data needs to be write protected
			ReadOnly = ExtraBindingInfo.FieldReadOnly(_MainBinding.BindingManagerBase.Position, _MainBinding.BindingMemberInfo.BindingField);
		}
		
		protected bool HasExtraBindingInfo
		{
			get
			{
				// The null test on _MainBinding comes first, since ExtraBindingInfo dereferences
				// it.
				return _MainBinding != null && ExtraBindingInfo != null;
			}
		}
		
		protected IExtraBindingInfo ExtraBindingInfo
		{
			get
			{
				if (_MainBinding.DataSource is IExtraBindingInfo)
				{
					return (IExtraBindingInfo) _MainBinding.DataSource;
				}
				return null;
			}
		}
		
	}
	
	/// <summary>
	/// Carries a clicked link to MemoLinkClicked subscribers. Run starts true, and a handler can
	/// set it false to stop the launch or change LinkText to open something else.
	/// </summary>
	public class MemoLinkClickedEventArgs : EventArgs
	{
		private string _LinkText;
		private bool _Run = true;
		
		public MemoLinkClickedEventArgs(string LinkText)
		{
			_LinkText = LinkText;
		}
		
		public string LinkText
		{
			get
			{
				return _LinkText;
			}
			set
			{
				_LinkText = value;
			}
		}
		public bool Run
		{
			get
			{
				return _Run;
			}
			set
			{
				_Run = value;
			}
		}
	}
}
