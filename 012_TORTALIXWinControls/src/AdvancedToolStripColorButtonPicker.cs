using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// The drop-down palette of an AdvancedToolStripColorButton: it opens under the button, a click
  /// on a colour sets the button's SelectedColor, and clicking anywhere else closes it.
  /// </summary>
  public partial class AdvancedToolStripColorButtonPicker : AdvancedForm
  {
    private IContainer components;
    private AdvancedColorPalette palColors;

    private AdvancedToolStripColorButton _Button;

    public AdvancedToolStripColorButtonPicker()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      palColors = new AdvancedColorPalette();
      SuspendLayout();
      // 
      // palColors
      // 
      palColors.Dock = DockStyle.Fill;
      palColors.Name = "palColors";
      palColors.PaletteDirection = Orientation.Horizontal;
      palColors.TabIndex = 0;
      palColors.ColorClicked += new EventHandler(palColorsColorClicked);
      // 
      // AdvancedToolStripColorButtonPicker
      // 
      ClientSize = new Size(16 * 12 + 2, 16 * 12 + 2);
      Controls.Add(palColors);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      ControlBox = false;
      ShowInTaskbar = false;
      Name = "AdvancedToolStripColorButtonPicker";
      StartPosition = FormStartPosition.Manual;
      ResumeLayout(false);
    }

    /// <summary>
    /// Opens the palette under Button with its colour selected; AllowNone offers "no color" too.
    /// </summary>
    public void Show(AdvancedToolStripColorButton Button, bool AllowNone)
    {
      _Button = Button;
      palColors.AllowNone = AllowNone;
      palColors.SelectedColor = Button.SelectedColor;
      if (Button.Owner != null)
        Location = Button.Owner.PointToScreen(new Point(Button.Bounds.Left, Button.Bounds.Bottom));
      Show();
      Activate();
    }

    private void palColorsColorClicked(object sender, EventArgs e)
    {
      _Button.SelectedColor = palColors.SelectedColor;
      Close();
    }

    protected override void OnDeactivate(EventArgs e)
    {
      base.OnDeactivate(e);
      Close();
    }
  }
}
