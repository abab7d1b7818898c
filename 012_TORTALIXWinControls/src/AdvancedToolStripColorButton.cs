/*
 * A split button whose image is a block of the selected color, and whose drop-down opens a picker
 * instead of the normal menu. The picker is given this button and AllowNone. Setting SelectedColor
 * redraws the image through CreateIcon, repaints the button and raises SelectedColorChanged.
 * _IgnoreClick links OnDropDownShow and OnClick, so the click that comes with opening the
 * drop-down is not passed on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;


namespace TORTALIX.WinControls
{
	/// <summary>
    /// Creates a toolbar button that allows the user to select a color from a pulldown panel
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ToolStripDropDownButton))]
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
	public class AdvancedToolStripColorButton : AdvancedToolStripSplitButton
	{
		/// <summary>
		/// Set when the drop-down opens the picker; the next OnClick clears it and returns without
		/// raising Click.
		/// </summary>
		bool _IgnoreClick;
		bool _AllowNone;
		Color _SelectedColor = Color.Empty;
		Image _BaseImage;
		/// <summary>
		/// A value of -1 in any of the four color block fields means use the default: 0 for left
		/// and top, and the full image width or height for the size.
		/// </summary>
		int _ColorBlockLeft = -1;
		int _ColorBlockTop = -1;
		int _ColorBlockWidth = -1;
		int _ColorBlockHeight = -1;

		Color _BorderColor = Color.Black;

		/// <summary>
		/// Create an AdvancedToolStripColorButton
		/// </summary>
		public AdvancedToolStripColorButton()
		{
			// At this point SelectedColor is Empty, so the first image is filled white with a red
			// cross.
			CreateIcon();
		}

		#region Event Overrides

        protected override void OnClick(System.EventArgs e)
		{
			if (_IgnoreClick)
			{
				_IgnoreClick = false;
				return;
			}
			base.OnClick (e);
		}

        protected override void OnDropDownShow(System.EventArgs e)
		{
			// Both the designer and a busy application return here without calling
			// base.OnDropDownShow, so no drop-down is shown at all.
			if (this.DesignMode) return;
			if (TORTALIX.General.AppStatus.Busy) return;
			_IgnoreClick = true;
			new AdvancedToolStripColorButtonPicker().Show(this, AllowNone);
		}

		#endregion

		#region Handle the changing of the colour and create the image

		/// <summary>
		/// Gets or sets a value indicating whether [allow none].
		/// </summary>
		/// <value><c>true</c> if [allow none]; otherwise, <c>false</c>.</value>
		[DefaultValue(false),
		Description("Allow no color to be selected")]
		public bool AllowNone
		{
			get{return _AllowNone;}
			set
			{
				if (_AllowNone == value ) return;

				_AllowNone = value;

				this.Invalidate();
			}
		}    



		/// <summary>
		/// Gets or sets the color of the selected.
		/// </summary>
		/// <value>The color of the selected.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SelectedColor
		{
			get {return _SelectedColor;}
			set 
			{
				// Same so do nothing
				if (_SelectedColor == value ) return;
                
				// Unless AllowNone is set, Empty is ignored without a redraw or an event, so the
				// color cannot be cleared.
				if (value == Color.Empty && !AllowNone) return;
				
				_SelectedColor = value;

				// The image is rebuilt before the repaint and before the event, so handlers and
				// the next paint both see the new color.
				CreateIcon();
                this.Invalidate();

				OnSelectedColorChanged();
			}
		}    

        private string GetColorName()
		{
			if (SelectedColor == Color.Empty) return "No color";
			return SelectedColor.Name;
		}

        /// <summary>
        /// The color block fields, BaseImage and BorderColor only affect the image the next time
        /// CreateIcon runs, which is when SelectedColor changes.
        /// </summary>
        public int ColorBlockLeft
		{
			get{return _ColorBlockLeft;}
			set{_ColorBlockLeft = value;}
		}

        public int ColorBlockTop
		{
			get{return _ColorBlockTop;}
			set{_ColorBlockTop = value;}
		}

        public int ColorBlockWidth
		{
			get{return _ColorBlockWidth;}
			set{_ColorBlockWidth = value;}
		}

        public int ColorBlockHeight
		{
			get{return _ColorBlockHeight;}
			set{_ColorBlockHeight = value;}
		}

        public Image BaseImage
		{
			get
			{
				return _BaseImage;
			}
			set
			{
				_BaseImage = value;
			}
		}

        private void CreateIcon()
		{
			Bitmap T;

			// With no base image, the bitmap is 6 pixels smaller than the button in each
			// direction; for example, a 23x22 button gives a 17x16 image.
			if (BaseImage == null)
				T = new Bitmap(this.Width-6, this.Height-6);
			else
				T = new Bitmap (BaseImage);

			using (Graphics G = Graphics.FromImage(T))
			{
				// Fill the selected color
				using (SolidBrush S = new SolidBrush(this.SelectedColor == Color.Empty ? Color.White : this.SelectedColor))
					G.FillRectangle(S, new Rectangle(
					                   	this.ColorBlockLeft > -1 ? this.ColorBlockLeft : 0,
					                   	this.ColorBlockTop > -1 ? this.ColorBlockTop : 0,
					                   	this.ColorBlockWidth > -1 ? this.ColorBlockWidth : T.Width,
					                   	this.ColorBlockHeight > -1 ? this.ColorBlockHeight : T.Height));

                // Add a cross if no color
				if (SelectedColor == Color.Empty)
					using (Pen P = new Pen(Color.Red))
					{
						P.Width = 2;
						G.DrawLine(P,new Point(1, 1), new Point(T.Width-1, T.Height-1));
						G.DrawLine(P,new Point(T.Width-1, 1), new Point(1, T.Height-1));
					}

				// Add border
				if (BorderColor != Color.Empty)
					using (Pen P = new Pen(BorderColor))
					{
						// Width-1 and Height-1 keep the one-pixel outline inside the bitmap.
						G.DrawRectangle(P, new Rectangle(0,0,T.Width-1,T.Height-1));
					}
			}

			this.Image = T;
		}

        public Color BorderColor
		{
			get{return _BorderColor;}
			set{_BorderColor = value;}
		}

		/// <summary>
        /// Raises the <see cref="E:SelectedColorChanged"/> event.
        /// </summary>
        protected virtual void OnSelectedColorChanged()
		{
			// The sender is passed as null, so handlers cannot use it to find the button.
			if (this.SelectedColorChanged != null)
				this.SelectedColorChanged(null, new System.EventArgs());
		}

        public event System.EventHandler SelectedColorChanged;


		#endregion

	}
}
