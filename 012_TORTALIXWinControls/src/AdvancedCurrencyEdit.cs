/*
 * Defines a text box for decimal amounts, built on LookupEditBase. Key presses are limited to
 * digits, sign characters and a decimal point, and the arithmetic operator keys and the lookup
 * button open AdvancedCurrencyEditCalculator. The nullable Value is never stored: each read parses
 * the current text through Parse, and each write formats the amount into Text through
 * ValueDisplayText. OnTextChanged colours negative amounts and raises ValueChanged only when the
 * parsed amount differs from _LastValue. Leaving the control or pressing Return rewrites valid
 * text in formatted form, and DecimalPlaces, which drives both formatting and parsing, can be
 * taken from binding metadata in BindingComplete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
    /// <summary>
    /// At design time AdvancedCurrencyEditDesigner clears the initial text, allows resizing only in
    /// width, and adds the smart-tag action list.
    /// </summary>
    [Designer(typeof(AdvancedCurrencyEditDesigner))]
    public class AdvancedCurrencyEdit
        : LookupEditBase
    {
        #region Fields
        private bool _AllowNull = true;
        private bool _AllowNegative;
        private Int32 _DecimalPlaces = 2;
        /// <summary>
        /// Colour restored for amounts that are not negative; it is captured from ForeColor
        /// whenever TextForeColor is set.
        /// </summary>
        private Color _NormalColor;
        /// <summary>
        /// OnTextChanged compares against this last parsed amount, so retyping 5 as 5.00 raises no
        /// ValueChanged, because the two decimals compare equal.
        /// </summary>
        private decimal? _LastValue;
        private NegativeFormat _NegativeFormat;
        /// <summary>
        /// Empty means OnTextChanged falls back to General.Standard.NegativeColor.
        /// </summary>
        private Color _NegativeColor = Color.Empty;
        private bool _UseNegativeColor = true;
        #endregion

        #region Constructors
        public AdvancedCurrencyEdit()
        {
            this.ButtonImage = new Bitmap(Images.CalculatorButton);
            this.TextAlign = HorizontalAlignment.Right;
        }
        #endregion

        #region Properties
        [Bindable(true)]
        public decimal? Value
        {
            get
            {
                decimal? dml_Value;
                // Parsing happens on every read, so text that fails to parse reads as null, and
                // empty text reads as null or 0 depending on AllowNull.
                Parse(out dml_Value);
                return dml_Value;
            }
            set
            {
                // With AllowNull off, null is written as 0 and shows as a formatted zero instead
                // of empty text.
                if (!AllowNull && value == null)
                {
                    value = 0;
                }
                // The getter parses this formatted text back, so formatting and ParseCurrency must
                // agree on the same amount for a written value to read back unchanged.
                Text = this.ValueDisplayText(value);
            }
        }
        [DefaultValue(true)]
        public bool AllowNull
        {
            get
            {
                return _AllowNull;
            }
            set
            {
                _AllowNull = value;
            }
        }

        /// <summary>
        /// Marked not bindable so that data binding targets Value, which is also the name
        /// MainBindingPropertyName returns.
        /// </summary>
        [Bindable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
        [DefaultValue(false)]
        public Boolean AllowNegative
        {
            get
            {
                return _AllowNegative;
            }
            set
            {
                _AllowNegative = value;
            }
        }
        [DefaultValue((Int32)2)]
        public Int32 DecimalPlaces
        {
            get
            {
                return _DecimalPlaces;
            }
            set
            {
                // Negative values and values above 4 are rejected before the field changes, so a
                // failed set leaves the old precision in place.
                if(value<0 || value>4)
                {
                    throw new ArgumentException("DecimalPlaces can be between 0 and 4");
                }
                _DecimalPlaces = value;
            }
        }
        #endregion
        #region Events
        protected override void OnButtonClick()
        {
            base.OnButtonClick();
            this.ShowCalculator();
        }
        public void ShowCalculator(char InitialOperation)
        {
            // A new calculator is created on each call, and InitialOperation is the operator key
            // that opened it.
            AdvancedCurrencyEditCalculator Calc = new AdvancedCurrencyEditCalculator();
            Calc.Show(this, InitialOperation);
        }
        public void ShowCalculator()
        {
            // The button path passes a space where the key-press path passes the typed operator.
            this.ShowCalculator(' ');
        }
        public override Color TextForeColor
        {
            get
            {
                return base.TextForeColor;
            }
            set
            {
                base.TextForeColor = value;
                // Reads ForeColor after the base setter has run, so the colour restored later is
                // the one in effect after this change.
                _NormalColor = this.ForeColor;
            }
        }
        [DefaultValue(typeof(Color), "Empty")]
        public Color NegativeColor
        {
            get
            {
                return this._NegativeColor;
            }
            set
            {
                this._NegativeColor = value;
            }
        }
        [DefaultValue(true)]
        public bool UseNegativeColor
        {
            get
            {
                return _UseNegativeColor;
            }
            set
            {
                _UseNegativeColor = value;
            }
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            
            Color CurrNegativeColor = this.NegativeColor;
            // An empty NegativeColor defers to the shared standard colour, and if that is also
            // empty, no colouring happens.
            if (CurrNegativeColor == Color.Empty)
            {
                CurrNegativeColor = General.Standard.NegativeColor;
            }

            // When UseNegativeColor is off, or no colour is available, the text colour is left
            // untouched.
            if (UseNegativeColor && CurrNegativeColor != Color.Empty)
            {
                // attempt to set the text color so that negatives are
                // in red
                if (this.Value < 0 && Value != null)
                {
                    base.TextForeColor = CurrNegativeColor;
                }
                else
                {
                    base.TextForeColor = _NormalColor;
                }
            }

            // A lifted comparison, so a change from null to 0 or from 0 to null also counts as a
            // change.
            if (this.Value != _LastValue)
            {
                _LastValue = this.Value;
                OnValueChanged();
            }
        }
        protected virtual void OnValueChanged()
        {
            if(this.ValueChanged!=null)
            {
                this.ValueChanged(this, new EventArgs());
            }
        }
        public event EventHandler ValueChanged;

        /// <summary>
        /// Invalid text is left as typed; only text that parses is replaced by its formatted form.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if(this.Parse())
            {
                this.Text = this.ValueDisplayText(this.Value);
            }
        }
        protected override void OnReturnKey()
        {
            base.OnReturnKey();
            if (this.Parse())
            {
                this.Text = this.ValueDisplayText(this.Value);
            }
        }
        private String ValueDisplayText(decimal? Value)
        {
            if (Value == null)
            {
                return String.Empty;
            }
            else
            {
                return TORTALIX.General.StrTools.FormatCurrency(Value.Value, DecimalPlaces, this.NegativeFormat, true, false);
            }
        }
        [DefaultValue(typeof(NegativeFormat), "Standard")]
        public NegativeFormat NegativeFormat
        {
            get
            {
                return _NegativeFormat;
            }
            set
            {
                _NegativeFormat = value;
            }
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass through unchanged.
            if (e.KeyChar < 32)
            {
                base.OnKeyPress(e);
            }
            else if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                base.OnKeyPress(e);
            }
            else if (AllowNegative && (e.KeyChar == '-' || e.KeyChar == '(' || e.KeyChar == ')'))
            {
                base.OnKeyPress(e);
            }
            else if (DecimalPlaces > 0 && e.KeyChar == '.')
            {
                // The decimal point is accepted only when DecimalPlaces is above 0; with 0 it
                // drops to the default case and is discarded.
                base.OnKeyPress(e);
            }
            else
            {
                switch (e.KeyChar)
                {
                    case '+':
                        ShowCalculator('+');
                        e.Handled = true;
                        break;
                    // This case is reached only when AllowNegative is false, because otherwise the
                    // branch above passes '-' through to the text.
                    case '-':
                        ShowCalculator('-');
                        e.Handled = true;
                        break;
                    case '*':
                        ShowCalculator('*');
                        e.Handled = true;
                        break;
                    case '/':
                        ShowCalculator('/');
                        e.Handled = true;
                        break;
                    // Every other printable character, such as a letter or a comma, is swallowed.
                    default:
                        e.Handled = true;
                        break;
                }
            }
        }
        protected override void OnTextValidation(ValidationEventArgs e)
        {
            base.OnTextValidation(e);
            if (!Parse())
            {
                e.ErrorMessage = "Invalid value";
            }
        }
        protected override void OnValidation(ValidationEventArgs e)
        {
            // Zero counts as empty here, so a required field holding 0.00 fails. The message is
            // set before the base handler runs, so it is already on e.
            if (Required && (Value == null || Value == 0))
            {
                e.ErrorMessage = "This field must be filled in";
            }
            base.OnValidation(e);
        }
        bool Parse(out decimal? ParsedValue)
        {
            // Blank or whitespace-only text is a successful parse, giving null or 0 depending on
            // AllowNull.
            if (UnformattedText.Trim() == string.Empty)
            {
                if (AllowNull)
                {
                    ParsedValue = null;
                    return true;
                }
                else
                {
                    ParsedValue = 0;
                    return true;
                }
            }
            else
            {
                try
                {
                    // Brackets and a trailing minus read as negative, as NegativeFormat shows them.
                    ParsedValue = TORTALIX.General.StrTools.ParseCurrency(UnformattedText, _DecimalPlaces, TORTALIX.General.CurrencyParseFlags.HandleNegativeCurrencyFormats);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    // Text that is not an amount fails the parse and has no value.
                    ParsedValue = null;
                    return false;
                }
                // When negatives are not allowed, a negative amount is turned positive instead of
                // rejected, so -12.50 parses as 12.50.
                if (AllowNegative == false && ParsedValue < 0)
                {
                    ParsedValue = 0 - ParsedValue;
                }
                return true;
            }
        }
        bool Parse()
        {
            decimal? TempVal;
            return this.Parse(out TempVal);
        }
        protected override string MainBindingPropertyName()
        {
            return "Value";
        }
        protected override void BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            base.BindingComplete(sender, e);
            // Disabled controls, and bindings without extra binding info, keep their current
            // DecimalPlaces.
            if (!this.Enabled)
            {
                return;
            }
            if (!this.HasExtraBindingInfo)
            {
                return;
            }
            Int32 dml_DecimalPlaces = ExtraBindingInfo.FieldDecimalPlaces(this.MainBinding.BindingMemberInfo.BindingField);
            // A negative result means the field has no precision to apply. Any other value goes
            // through the DecimalPlaces setter, so its 0 to 4 range applies.
            if (dml_DecimalPlaces > -1)
            {
                this.DecimalPlaces = dml_DecimalPlaces;
            }
        }
        #endregion
    }
}
