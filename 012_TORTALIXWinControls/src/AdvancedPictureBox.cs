/*
 * PictureBox that raises an ImageChanged event whenever its image is replaced or loaded. It can
 * also choose a zoom or centred size mode from the image's size. When Transparent is set, it skips
 * background painting and adds an extended window style.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TORTALIX.WinControls
{
  [ToolboxBitmap(typeof(PictureBox))]
  public class AdvancedPictureBox : PictureBox
  {
    #region Fields
    private bool _AutoZoomIfLarger;
    private bool _Transparent;
    #endregion

    #region "Construction"
    public AdvancedPictureBox() 
    {
    }
    #endregion
    
    #region Methods
    public new Image Image
    {
      get { return base.Image; }
      set
      {
        // Assigning the same image again changes nothing and raises no event.
        if (base.Image == value) return;
        if (AutoZoomIfLarger && value != null)
        {
          // Zoom is chosen when either side is bigger than the client area, as with an 800x600
          // image in a 400x300 box; a 200x100 image in that box is centred instead.
          if (value.Width > this.ClientRectangle.Width | value.Height > this.ClientRectangle.Height)
            this.SizeMode = PictureBoxSizeMode.Zoom;
          else
            this.SizeMode = PictureBoxSizeMode.CenterImage;
        }
        base.Image = value;
        OnImageChanged();
      }
    }

    public bool AutoZoomIfLarger
    {
      get { return _AutoZoomIfLarger; }
      set { _AutoZoomIfLarger = value; }
    }

    protected virtual void OnImageChanged()
    {
      if (ImageChanged != null) ImageChanged(this, new EventArgs());
    }

    public event EventHandler ImageChanged;

    public new void Load()
    {
      base.Load();
      this.OnImageChanged();
    }
    
    public new void Load(string url)
    {
      base.Load(url);
      this.OnImageChanged();
    }

    [DefaultValue(false)]
    public bool Transparent
    {
      get { return _Transparent; }
      set
      {
        _Transparent = value;
        // Reapplies the window styles, so CreateParams below is read again with the new flag.
        this.UpdateStyles();
        this.DoubleBuffered = !(value == _Transparent);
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
      // The base background is not painted while Transparent is set.
      if (!_Transparent) base.OnPaintBackground(pevent);
    }
    #endregion
  }
}
