/*
 * Paints a grid of color swatches from a sorted color list, shows a tooltip with the name of the
 * swatch under the mouse, and selects a color on click. OnPaint lays the swatches out in columns
 * (Vertical) or rows (Horizontal) and, as it goes, records _BlocksWide and _BlocksHigh. CalcPos
 * uses those counts to map a mouse point back to a list index, so hit testing follows the layout
 * of the last paint. When AllowNone is on, Color.Empty sits at index 0 and is drawn white with a
 * red cross. Clicking raises ColorClicked even when the point is on no swatch.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
	public class AdvancedColorPalette : Control
	{
		private bool _AllowNone;
		private Size _ColorBlockSize = new Size(16, 16);
		private Orientation _PaletteDirection = Orientation.Vertical;
		private Point _MouseLocation;
		private Color _SelectedColor = Color.Empty;
		/// <summary>
		/// Index of the swatch under the mouse, or -1 for none. OnMouseMove compares against it so
		/// the tooltip is only re-shown when the hovered swatch changes.
		/// </summary>
		private int _ColorPos = -1;
		/// <summary>
		/// Written by OnPaint and read by CalcPos. Before the first paint both are 0, so CalcPos
		/// rejects every point.
		/// </summary>
		private int _BlocksWide;
		private int _BlocksHigh;
		private ToolTip _Tip = new ToolTip();

		private System.Collections.Generic.List<Color> _Colors = new System.Collections.Generic.List<Color>();

		public AdvancedColorPalette()
		{
			_Colors.AddRange(General.DrawTools.GetColorsSorted());
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Without AllowNone, Color.Empty cannot be selected, so white becomes the starting
			// selection. A color set before creation is kept.
			if (!AllowNone && SelectedColor == Color.Empty)
			{
				SelectedColor = Color.White;
			}
		}

		[DefaultValue(false), Description("Allow no color to be selected")]
		public bool AllowNone
		{
			get { return _AllowNone; }
			set
			{
				// The early return keeps insert and remove paired, so the list never gains a
				// second Empty entry or loses its first real color.
				if (_AllowNone == value)
				{
					return;
				}
				_AllowNone = value;
				if (_AllowNone)
				{
					_Colors.Insert(0, Color.Empty);
				}
				else
				{
					_Colors.RemoveAt(0);
				}
				Invalidate();
			}
		}

		[DefaultValue(typeof(Size), "16,16")]
		public Size ColorBlockSize
		{
			get { return _ColorBlockSize; }
			set
			{
				_ColorBlockSize = value;
				Invalidate();
			}
		}

		[DefaultValue(typeof(Orientation), "Vertical")]
		public Orientation PaletteDirection
		{
			get { return _PaletteDirection; }
			set
			{
				_PaletteDirection = value;
				Invalidate();
			}
		}

		[Bindable(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SelectedColor
		{
			get { return _SelectedColor; }
			set
			{
				if (_SelectedColor == value)
				{
					return;
				}
				if (value == Color.Empty && !AllowNone)
				{
					return;
				}
				// A color built from ARGB values is not equal to a named color with the same ARGB,
				// because Color equality also compares names. It is swapped for the matching list
				// entry so OnPaint can outline it. If several entries match, the last one wins.
				if (!value.IsNamedColor)
				{
					foreach (Color c in _Colors)
					{
						if (c.ToArgb() == value.ToArgb())
						{
							value = c;
						}
					}
				}
				_SelectedColor = value;
				Invalidate();
				OnSelectedColorChanged();
			}
		}

		protected virtual void OnSelectedColorChanged()
		{
			if (SelectedColorChanged != null)
			{
				SelectedColorChanged(null, new System.EventArgs());
			}
		}
		public event System.EventHandler SelectedColorChanged;

		protected virtual void OnColorClicked()
		{
			if (ColorClicked != null)
			{
				ColorClicked(null, new System.EventArgs());
			}
		}
		public event System.EventHandler ColorClicked;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (General.AppStatus.Busy)
			{
				return;
			}


			// A miss (-1) leaves the selection unchanged, but ColorClicked is still raised.
			int pos = CalcPos(e.Location);
			if (pos > -1)
			{
				SelectedColor = _Colors[pos];
			}
			OnColorClicked();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			_MouseLocation = e.Location;

			int pos = CalcPos(_MouseLocation);
			if (pos == _ColorPos)
			{
				return;
			}
			_ColorPos = pos;

			ShowTip();
		}

		private void ShowTip()
		{
			if (_ColorPos < 0)
			{
				_Tip.Hide(this);
				return;
			}

			Point p = _MouseLocation;
			p.Offset(0, 25);
			// The tooltip is placed 25 pixels below the pointer and shown for 5000 ms.
			_Tip.Show(GetColorName(_Colors[_ColorPos]), this, p, 5000);
		}

		private string GetColorName(Color Color)
		{
			if (Color == Color.Empty)
			{
				return "No color";
			}
			else
			{
				return Color.Name;
			}
		}

		private int CalcPos(Point MousePos)
		{
			// Converts pixels to 1-based block coordinates. For example, with 16x16 blocks the
			// point (40,20) gives x=3 and y=2. In Vertical mode with _BlocksHigh=5, pos=2*5+1=11.
			// In Horizontal mode with _BlocksWide=8, pos=1*8+2=10.
			int x = MousePos.X / ColorBlockSize.Width + 1;
			int y = MousePos.Y / ColorBlockSize.Height + 1;
			int pos = -1;
			switch (PaletteDirection)
			{
				case Orientation.Horizontal:
					if (x > _BlocksWide)
					{
						return -1;
					}
					pos = (y - 1) * _BlocksWide + x - 1;
					break;
				case Orientation.Vertical:
					if (y > _BlocksHigh)
					{
						return -1;
					}
					pos = (x - 1) * _BlocksHigh + y - 1;
					break;
			}
			// Negative points are not caught here; only points beyond the last row or column and
			// indexes past the end are rejected.
			if (pos > _Colors.Count - 1)
			{
				return -1;
			}
			else
			{
				return pos;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Blocks start at (1,1). Each fill is inset one pixel, and the selection outline is
			// drawn around the full block.
			int YStart = 1;
			int XStart = 1;
			int thisX = XStart;
			int thisY = YStart;
			Color thisColor;
			// Both counts are rebuilt on each paint, starting from one, as the layout wraps.
			_BlocksWide = 1;
			_BlocksHigh = 1;
			foreach (Color c in _Colors)
			{
				if (c == Color.Empty)
				{
					thisColor = Color.White;
				}
				else
				{
					thisColor = c;
				}
				using (SolidBrush sb = new SolidBrush(thisColor))
				{
					e.Graphics.FillRectangle(sb, new Rectangle(thisX + 1, thisY + 1, ColorBlockSize.Width - 2, ColorBlockSize.Height - 2));
				}
				if (c == Color.Empty)
				{
					using (Pen p = new Pen(Color.Red))
					{
						p.Width = 2;
						e.Graphics.DrawLine(p, new Point(thisX + 1, thisY + 1), new Point(ColorBlockSize.Width - 1, ColorBlockSize.Height - 1));
						e.Graphics.DrawLine(p, new Point(ColorBlockSize.Width - 1, thisY + 1), new Point(2, ColorBlockSize.Height - 1));
					}
				}
				if (c == SelectedColor)
				{
					using (Pen p = new Pen(Color.Black))
					{
						p.Width = 2;
						e.Graphics.DrawRectangle(p, new Rectangle(thisX, thisY, ColorBlockSize.Width, ColorBlockSize.Height));
					}
				}
				switch (PaletteDirection)
				{
					case Orientation.Horizontal:
						thisX += ColorBlockSize.Width;
						// A new row starts when the next block would pass the right edge.
						// _BlocksWide counts blocks in the first row only. For example, with width
						// 100 and 16-pixel blocks, blocks sit at x=1,17,33,49,65,81. After the
						// block at 81, thisX becomes 97, and 97+16=113 exceeds 100, so the row
						// wraps with _BlocksWide=6.
						if (thisX + ColorBlockSize.Width > ClientRectangle.Width)
						{
							thisX = XStart;
							thisY += ColorBlockSize.Height;
							_BlocksHigh += 1;
						}
						if (thisY == YStart)
						{
							_BlocksWide += 1;
						}
						break;
					case Orientation.Vertical:
						thisY += ColorBlockSize.Height;
						// This is the column form of the wrap: a new column starts when the next
						// block would pass the bottom edge, and _BlocksHigh counts blocks in the
						// first column.
						if (thisY + ColorBlockSize.Height > ClientRectangle.Height)
						{
							thisY = YStart;
							thisX += ColorBlockSize.Width;
							_BlocksWide += 1;
						}
						if (thisX == XStart)
						{
							_BlocksHigh += 1;
						}
						break;
				}
			}
		}
	}
}
