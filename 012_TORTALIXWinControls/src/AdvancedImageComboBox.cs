using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Drop-down list that draws an image before each item's text. The image of each item is asked
  /// for through the GetImage event, by item index.
  /// </summary>
  public class AdvancedImageComboBox : AdvancedComboBox
  {
    private const int ImageGap = 4;

    public AdvancedImageComboBox() : base()
    {
      // Owner-draw is needed for the images; DropDownList limits selection to the listed items.
      this.DrawMode = DrawMode.OwnerDrawFixed;
      this.DropDownStyle = ComboBoxStyle.DropDownList;
    }

    [DefaultValue(typeof(ComboBoxStyle), "DropDownList")]
    public new ComboBoxStyle DropDownStyle
    {
      get { return base.DropDownStyle; }
      set { base.DropDownStyle = value; }
    }

    public delegate void GetImageEventHandler(object Sender, AdvancedImageComboBoxGetImageEventArgs e);

    /// <summary>
    /// Asks for the image of the item at e.Index; leaving e.Image null draws the text only.
    /// </summary>
    public event GetImageEventHandler GetImage;

    protected virtual void OnGetImage(AdvancedImageComboBoxGetImageEventArgs e)
    {
      if (GetImage != null)
        GetImage(this, e);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      base.OnDrawItem(e);

      if (e.Index < 0)
        return;

      e.DrawBackground();

      int TextXOffset = e.Bounds.Left + ImageGap;

      AdvancedImageComboBoxGetImageEventArgs ImageArgs = new AdvancedImageComboBoxGetImageEventArgs(e.Index);
      if (!this.DesignMode)
        OnGetImage(ImageArgs);
      if (ImageArgs.Image != null)
      {
        // The image is scaled to the item height, keeping its proportions.
        int Height = e.Bounds.Height - 2;
        int Width = ImageArgs.Image.Height > 0 ? ImageArgs.Image.Width * Height / ImageArgs.Image.Height : Height;
        e.Graphics.DrawImage(ImageArgs.Image, new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, Width, Height));
        TextXOffset = e.Bounds.Left + 1 + Width + ImageGap;
      }

      Color TextColor = this.ForeColor;
      if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
        TextColor = SystemColors.HighlightText;

      using (SolidBrush TextBrush = new SolidBrush(TextColor))
      {
        e.Graphics.DrawString(this.Items[e.Index].ToString(), this.Font, TextBrush,
          new Point(TextXOffset, e.Bounds.Top + (e.Bounds.Height - this.Font.Height) / 2));
      }
      e.DrawFocusRectangle();
    }
  }

  /// <summary>
  /// The item index whose image is wanted, and the image a handler supplies for it.
  /// </summary>
  public class AdvancedImageComboBoxGetImageEventArgs : EventArgs
  {
    private int _Index;
    private Image _Image;

    public AdvancedImageComboBoxGetImageEventArgs(int Index)
    {
      _Index = Index;
    }

    public int Index
    {
      get { return _Index; }
    }

    public Image Image
    {
      get { return _Image; }
      set { _Image = value; }
    }
  }
}
