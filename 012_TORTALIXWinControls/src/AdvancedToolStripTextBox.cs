using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using TORTALIX.General;
using System;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// Summary description for AdvancedToolStripTextBox .
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolStripTextBox))]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]

	public class AdvancedToolStripTextBox : ToolStripTextBox
	{
		#region Private Variables

		ToolStripButton _ReturnClickButton;
		bool _DoNotFormat = false;
		bool _Required = false;
		bool _TrimText = true;
		string _StripChars = string.Empty;
		string _InvalidChars = string.Empty;
		string _IgnoreChars = string.Empty;

		string _ErrorMessage = String.Empty;
		string _WarningMessage = String.Empty;

	
	
		#endregion

		#region Public Delegates

		public delegate void FormatTextEventHandler (Object Sender, FormatTextEventArgs e);

		#endregion

		#region Public Properties

		/// <summary>
		/// A button to execute the click method of when return is hit
		/// </summary>
		[DefaultValue(null)]
		public ToolStripButton ReturnClickButton
		{
			get{return _ReturnClickButton;}
			set{_ReturnClickButton = value;}
		}

		/// <summary>
		/// Base handling runs first, then Return clicks the linked button if one is set.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			// See if the button is required
			if (e.KeyCode == Keys.Return)
				if (ReturnClickButton != null)
					ReturnClickButton.PerformClick();
		}


		#endregion


		#region Public Properties: Text

		/// <summary>
		/// Overrides the default Text property so that we can do our own formatting of the text if required
		/// </summary>
		public override string Text
		{
			// Every read returns the formatted text, so reads run FormatText handlers and may
			// differ from what is shown.
			get	
			{
				// No special formatting required...
				if (_DoNotFormat == true) return base.Text;

				// ...else do our own
				return FormatTheText(base.Text);
			}
			set 
			{
				// Null is stored as empty, so Text never returns null.
				if (value == null) value = String.Empty;

				// No special formatting required...
				if (_DoNotFormat == true) 
				{
					base.Text = value;
					return;
				}

				// ...else do our own
				base.Text = FormatTheText(value);
			}
		}

		/// <summary>
		/// Returns the Text without any special formatting - otherwise leave as default
		/// </summary>
		internal string UnformattedText
		{
			// The flag makes the Text getter and setter skip formatting; finally clears it even if
			// a handler throws.
			get
			{
				_DoNotFormat = true;
				try {return this.Text;}
				finally {_DoNotFormat = false;}
			}

			set 
			{
				_DoNotFormat = true;
				try {this.Text = value;}
				finally {_DoNotFormat = false;}
			}
		}

		/// <summary>
		/// Trim the text before saving
		/// </summary>
		[DefaultValue(true), Description("Automatically trim the text")]
		public bool TrimText
		{
			get{return _TrimText;}
			set{_TrimText = value;}
		}

		/// <summary>
		/// Holds chars to strip from input
		/// </summary>
		[DefaultValue(""), Description("Holds chars that should be stripped out on exit/validation etc")]
		public string StripChars
		{
			get{return _StripChars;}
			set{_StripChars = value;}
		}
	
		/// <summary>
		/// Overrides leave method to reformat the text.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			// Formats before raising Leave so Leave handlers see the cleaned text.
			FormatTheTextInPlace();

			// Raise the base event.
			base.OnLeave (e);
		}	

		/// <summary>
		/// Force a reformatting of the data and reset the edit - handy for chars being sript - validated etc
		/// </summary>
		public void FormatTheTextInPlace()
		{
			// If removing dodgy chars force a change back
			string Original = FormatTheText(this.UnformattedText);

			// Written back only when it differs, which avoids a TextChanged when nothing changed.
			if (Original != this.UnformattedText)
				this.UnformattedText = Original;
		}

		/// <summary>
		/// Format the data into the editable data. Used to remove junk chars and to check min/max
		/// ranges.	
		/// </summary>
		/// <param name="TextToFormat">The text to format.</param>
		/// <returns>The formatted text.</returns>
		protected string FormatTheText(string TextToFormat)
		{
			// Trim any text
			if (this._TrimText) TextToFormat = TextToFormat.Trim();
			
            // Remove defined illegal chars.
			for (int i=0;i<(_StripChars+_IgnoreChars).Length;i++)
				TextToFormat = TextToFormat.Replace((_StripChars+_IgnoreChars)[i].ToString(), String.Empty);

            // do the formatting
			FormatTextEventArgs e = new FormatTextEventArgs(TextToFormat);
			this.OnFormatText(e);

			// A handler may replace the text; its value is what is returned.
			return e.Text;
		}

		/// <summary>
		/// Raises the <see cref="E:FormatText"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnFormatText(FormatTextEventArgs e)
		{
			if (this.FormatText != null)
				this.FormatText(this, e);
		}

		/// <summary>
		/// Event handler to format the text - useful for enforcing min and max vals for a numeric for example
		/// </summary>
		public event AdvancedToolStripTextBox.FormatTextEventHandler FormatText;		


		#endregion

		#region Public Properties: Validation, Required etc

		/// <summary>
		/// See if this input is required
		/// </summary>
		[DefaultValue(false), Description("Set this to true if data entry is required in this field")]
		public bool Required
		{
			get{return _Required;}
			set{_Required = value;}
		}

		/// <summary>
		/// Chars not permitted on entry - treates as a validation error
		/// </summary>
		[DefaultValue(""), Description("Holds characters that will fail validation on this edit box")]
		public string InvalidChars
		{
			get{return _InvalidChars;}
			set{_InvalidChars = value;}
		}


		/// <summary>
		/// Chars that will be ignored when entered in the control - not treated as validation errors
		/// </summary>
		[DefaultValue(""), Description("Holds chars to ignore on input")]
		public string IgnoreChars
		{
			get{return _IgnoreChars;}
			set{_IgnoreChars = value;}
		}

		/// <summary>
		/// OnKeyPress - filter out any values.
		/// </summary>
		/// <param name="e">The key press data.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{		
			// Ignore illegal character
			if (this._IgnoreChars.IndexOf(e.KeyChar) > -1) {e.Handled = true; return;}

			// Don't accept return
			if (!this.AcceptsReturn && e.KeyChar == (char) 13) {e.Handled = true;}

			// Other conditions - raise the base event
			base.OnKeyPress (e);
		}

		[Browsable(false)]
		public string ErrorMessage
		{
			get
			{
				return _ErrorMessage;
			}
		}

		[Browsable(false)]
		public string WarningMessage
		{
			get
			{
				return _WarningMessage;
			}

		}

        /// <summary>
        /// Clears both messages, reformats in place, then stops at the first failure: required,
        /// then invalid characters, then the Validation event.
        /// </summary>
        public virtual bool Valid()
		{
            // Reset the messages.
            _ErrorMessage = String.Empty;
			_WarningMessage = String.Empty;
			
            // Force a reformat
			this.FormatTheTextInPlace();

			// Check if its valid
			if (_Required && this.Text == String.Empty) {ShowError("This field must be filled in"); return false;}

			// Check for illegal chars
			if (this.Text.IndexOfAny(_InvalidChars.ToCharArray()) > -1) {ShowError("You cannot enter the characters \""+_InvalidChars+"\""); return false;}

			// Raise the event to check client side validation
			ValidationEventArgs E = new ValidationEventArgs();	 
				 
			this.OnValidation(E);

			// Save the messages
			_ErrorMessage = E.ErrorMessage;				
 
			// The messages were cleared above, so this normally just copies the event's warning.
			if (_WarningMessage != String.Empty)
				_WarningMessage+="\r" + E.WarningMessage;
			else
				_WarningMessage = E.WarningMessage;

			// Show the message if non empty
			if (_ErrorMessage.Length > 0) this.ShowError(_ErrorMessage);
			
			// The result is the event's IsValid, not whether ErrorMessage is set.
			return E.IsValid;
		}

		/// <summary>
		/// Raise the Validation event
		/// </summary>
		/// <param name="e">The validation data.</param>
		protected virtual void OnValidation(ValidationEventArgs e)
		{
			// Raise the event
			if (Validation != null) Validation(this, e);
		}

		/// <summary>
		/// An event to deal with client side validation of the control
		/// </summary>
		[
		Description("Performs validation of the control using the preferred method")
		]
		public event ValidationEventHandler Validation;


        /// <summary>
        /// Records the message and shows it at once in an error prompt.
        /// </summary>
        public virtual void ShowError(string ErrorMessage)
		{
			_ErrorMessage = ErrorMessage;
			Prompt.Error(_ErrorMessage);
		}
		
		#endregion

		#region Constructors

		public AdvancedToolStripTextBox() : base()
		{}
		#endregion
	}
}
