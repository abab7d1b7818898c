/*
 * Control that paints a shape described by a ShapeAttributes object. It repaints whenever those
 * attributes report a change or are replaced. At design time it also draws a dashed outline, so an
 * empty or transparent shape can still be found on the form. Transparent mode skips the background
 * paint and adds an extended window style.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
  public class AdvancedShape : Control
  {
    #region Fields
    private bool _Transparent;
    private ShapeAttributes _ShapeAttributes;
    #endregion

    #region Construction
    public AdvancedShape() 
    {
      // Allows a BackColor with an alpha below 255 to be assigned.
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      this.DoubleBuffered = true;

      _ShapeAttributes = new ShapeAttributes();
      // The handler invalidates the control, so edits to the attributes repaint it.
      _ShapeAttributes.Changed += new EventHandler(ShapeAttributesChanged);
    }
    #endregion
    
    #region Methods

    [DefaultValue(false)]
    public bool Transparent
    {
      get { return _Transparent; }
      set
      {
        _Transparent = value;
        this.UpdateStyles();
        this.DoubleBuffered = !(value == _Transparent);
      }
    }

    private void ShapeAttributesChanged(object sender, EventArgs e)
    {
      Invalidate();
    }

    [TypeConverter(typeof(ShapeAttributesConverter))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public ShapeAttributes ShapeAttributes
    {
      get { return _ShapeAttributes; }
      set {
        // Moving the handler from the old object to the new one stops a replaced object from still
        // triggering repaints; null is accepted and simply left unsubscribed.
        if (_ShapeAttributes != null) _ShapeAttributes.Changed -= new EventHandler(ShapeAttributesChanged);
        _ShapeAttributes = value;
        if (_ShapeAttributes != null) _ShapeAttributes.Changed += new EventHandler(ShapeAttributesChanged);
        Invalidate();
      }
    }
        
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams Result = base.CreateParams;
        if (_Transparent) Result.ExStyle |= 32;
        return Result;
      }
    }

    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      if (!_Transparent) base.OnPaintBackground(pevent);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint (e);
      
      if (this.DesignMode)
      {
        const int LW = 1;
        using (Brush B = new SolidBrush(SystemColors.GrayText))
        using (Pen P = new Pen(B, LW))
        { 
          P.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
          // Width and height are reduced by the pen width so the right and bottom edges fall
          // inside the client area; a 100 pixel wide control gets a rectangle ending at pixel 99.
          e.Graphics.DrawRectangle(P, new Rectangle(0, 0, this.ClientSize.Width - LW, this.ClientSize.Height - LW));
        }
      }

			// Drawn after the outline, so the shape covers it where the two overlap.
			DrawTools.DrawShape(e.Graphics, this.ClientRectangle, this.ShapeAttributes);
    }
    #endregion
  }
}
