/*
 * A text-box grid column with extra settings for an optional lookup button in its cells and for
 * whether users may choose the column. The image shown and the button width both come from
 * LookupButtonImage, falling back to the shared Images.LookupButton picture when none is set.
 * Clone carries the three added settings over so that copied columns keep them.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TORTALIX.WinControls
{
    public class AdvancedDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
        private bool _LookupButton = false;
        private Image _LookupButtonImage = null;
        private bool _AllowUserToChoose = true;

            public AdvancedDataGridViewTextBoxColumn()
        {
        }

        [DefaultValue(true)]
        [Description("Allow the user to choose this column if the gridAllowUserToChooseColumns is on")]
        public bool AllowUserToChoose
        {
            get
            {
                return _AllowUserToChoose;
            }
            set
            {
                _AllowUserToChoose = value;
            }
        }
        [DefaultValue(false)]
        [Description("Show a lookup button in the cell")]
        public bool LookupButton
        {
            get
            {
                return _LookupButton;
            }
            set
            {
                _LookupButton = value;
            }
        }
        [DefaultValue(null)]
        [Description("Image to show in the lookup button")]
        public Image LookupButtonImage
        {
            get
            {
                return _LookupButtonImage;
            }
            set
            {
                _LookupButtonImage = value;
            }
        }
        /// <summary>
        /// A custom image wins; otherwise the shared default is returned. It is derived rather than
        /// stored, so it is hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public Image LookupButtonDisplayImage
        {
            get
            {
                if (LookupButtonImage == null)
                {
                    return Images.LookupButton;
                }
                else
                {
                    return LookupButtonImage;
                }
            }
        }
        /// <summary>
        /// The width of whichever image LookupButtonDisplayImage would return, plus 6; for example,
        /// a 16-pixel-wide image gives 22.
        /// </summary>
        [Browsable(false)]
        public int LookupButtonWidth
        {
            get
            {
                if (LookupButtonImage == null)
                {
                    return Images.LookupButton.Width+6;
                }
                else
                {
                    return LookupButtonImage.Width+6;
                }
            }
        }
        /// <summary>
        /// base.Clone only copies DataGridViewTextBoxColumn state, so the added fields must be
        /// copied here or a cloned column would fall back to the defaults. The image is copied by
        /// reference, so both columns share one Image object.
        /// </summary>
        public override object Clone()
        {
            AdvancedDataGridViewTextBoxColumn Result = (AdvancedDataGridViewTextBoxColumn)base.Clone();
            Result.AllowUserToChoose = this.AllowUserToChoose;
            Result.LookupButton = this.LookupButton;
            Result.LookupButtonImage = this.LookupButtonImage;
            return Result;
        }
    }
}
