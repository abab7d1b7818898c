using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
  /// <summary>
  /// Small calculator dropped under an AdvancedCurrencyEdit. It starts from the edit's value;
  /// each amount typed is combined with the running total by the pending operation (+ - * /),
  /// Enter or = puts the total back into the edit and Escape closes without changing it.
  /// </summary>
  public partial class AdvancedCurrencyEditCalculator : AdvancedForm
  {
    private IContainer components;
    private AdvancedLabel labTotal;
    private AdvancedTextBox txtAmount;

    private AdvancedCurrencyEdit _Edit;
    private decimal _Total;
    private char _Operation = ' ';

    public AdvancedCurrencyEditCalculator()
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
      labTotal = new AdvancedLabel();
      txtAmount = new AdvancedTextBox();
      SuspendLayout();
      // 
      // labTotal
      // 
      labTotal.Location = new Point(4, 4);
      labTotal.Name = "labTotal";
      labTotal.Size = new Size(152, 18);
      labTotal.TabIndex = 0;
      labTotal.TextAlign = ContentAlignment.MiddleRight;
      // 
      // txtAmount
      // 
      txtAmount.Location = new Point(4, 24);
      txtAmount.Name = "txtAmount";
      txtAmount.Size = new Size(152, 20);
      txtAmount.TabIndex = 1;
      txtAmount.TextAlign = HorizontalAlignment.Right;
      txtAmount.KeyPress += new KeyPressEventHandler(txtAmountKeyPress);
      txtAmount.KeyDown += new KeyEventHandler(txtAmountKeyDown);
      // 
      // AdvancedCurrencyEditCalculator
      // 
      ClientSize = new Size(160, 48);
      Controls.Add(labTotal);
      Controls.Add(txtAmount);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      KeyPreview = true;
      Name = "AdvancedCurrencyEditCalculator";
      StartPosition = FormStartPosition.Manual;
      Text = "Calculator";
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// Opens the calculator under Edit with the running total at the edit's value and
    /// InitialOperation (' ' for none) pending.
    /// </summary>
    public void Show(AdvancedCurrencyEdit Edit, char InitialOperation)
    {
      _Edit = Edit;
      _Total = Edit.Value ?? 0;
      _Operation = InitialOperation;
      if (Edit.Parent != null)
      {
        Rectangle R = Edit.ControlScreenRectangle;
        Location = new Point(R.Left, R.Bottom);
      }
      ShowTotal();
      if (ShowDialog() == DialogResult.OK)
        _Edit.Value = _Total;
    }

    /// <summary>
    /// The running total, read back into the edit on OK.
    /// </summary>
    public decimal Total
    {
      get { return _Total; }
    }

    /// <summary>
    /// Combines the amount typed with the running total by the pending operation and makes
    /// NextOperation the pending one. Dividing by zero leaves the total unchanged.
    /// </summary>
    public void Apply(char NextOperation)
    {
      if (txtAmount.Text.Trim() != string.Empty)
      {
        decimal Amount = StrTools.ParseCurrency(txtAmount.Text, _Edit == null ? 28 : _Edit.DecimalPlaces, 0);
        switch (_Operation)
        {
          case '+':
            _Total += Amount;
            break;
          case '-':
            _Total -= Amount;
            break;
          case '*':
            _Total *= Amount;
            break;
          case '/':
            if (Amount != 0)
              _Total /= Amount;
            break;
          default:
            _Total = Amount;
            break;
        }
        txtAmount.Text = string.Empty;
      }
      _Operation = NextOperation;
      ShowTotal();
    }

    private void ShowTotal()
    {
      labTotal.Text = StrTools.FormatCurrency(_Total, _Edit == null ? 2 : _Edit.DecimalPlaces) + " " + _Operation;
    }

    private void txtAmountKeyPress(object sender, KeyPressEventArgs e)
    {
      switch (e.KeyChar)
      {
        case '+':
        case '-':
        case '*':
        case '/':
          Apply(e.KeyChar);
          e.Handled = true;
          break;
        case '=':
          Apply(' ');
          e.Handled = true;
          DialogResult = DialogResult.OK;
          break;
      }
    }

    private void txtAmountKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        Apply(' ');
        e.Handled = true;
        DialogResult = DialogResult.OK;
      }
      else if (e.KeyCode == Keys.Escape)
      {
        e.Handled = true;
        DialogResult = DialogResult.Cancel;
      }
    }
  }
}
