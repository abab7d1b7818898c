/*
 * A button that shows the chosen font's name and size as its text and opens a font dialog when
 * clicked; the dialog takes its options from FixedPitchOnly, ShowColor, ShowEffects and
 * AllowScriptChange, and an OK result replaces SelectedFont.
 */
namespace TORTALIX.WinControls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// 	<para>Allows a font to be selected.</para></summary>
	[Designer(typeof(AdvancedButtonDesigner))]
	[global::System.Drawing.ToolboxBitmapAttribute(typeof(Button))]

    public class AdvancedFontButton : AdvancedButton
    {
        private Font _SelectedFont;
        private bool _FixedPitchOnly;
        private bool _ShowColor = true;
        private bool _ShowEffects = true;
        private bool _AllowScriptChange = true;

        public AdvancedFontButton()
        {
            // Starts from a copy of the control's own font, so later changes to Font do not alter
            // SelectedFont.
            _SelectedFont = (Font)this.Font.Clone();
            SetFontDisplay();
        }

        public Font SelectedFont
        {
            get
            {
                return _SelectedFont;
            }
            set
            {
                // Must not be null, since SetFontDisplay reads its name and size straight away.
                _SelectedFont = value;
                SetFontDisplay();
            }
        }

        private void SetFontDisplay()
        {
            // For example, Arial at 9.75 points shows as "Arial, 9.75", with the number formatted
            // by the current culture.
            Text = _SelectedFont.Name + ", " + _SelectedFont.Size.ToString();
        }

        [DefaultValue(false)]
        public bool FixedPitchOnly
        {
            get
            {
                return _FixedPitchOnly;
            }
            set
            {
                _FixedPitchOnly = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowColor
        {
            get
            {
                return _ShowColor;
            }
            set
            {
                _ShowColor = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowEffects
        {
            get
            {
                return _ShowEffects;
            }
            set
            {
                _ShowEffects = value;
            }
        }

        [DefaultValue(true)]
        public bool AllowScriptChange
        {
            get { return _AllowScriptChange; }
            set { _AllowScriptChange = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            using (FontDialog FD = new System.Windows.Forms.FontDialog())
            {
                // The dialog edits a copy, and SelectedFont is replaced only when the user presses
                // OK; the using block disposes the dialog on either path.
                FD.Font = (Font)SelectedFont.Clone();
                FD.FontMustExist = true;
                FD.FixedPitchOnly = FixedPitchOnly;
                FD.ShowColor = ShowColor;
                FD.ShowEffects = ShowEffects;
                FD.AllowScriptChange = AllowScriptChange;

                if (FD.ShowDialog() != DialogResult.OK)
                    return;
                SelectedFont = FD.Font;
            }
        }
    }
}
