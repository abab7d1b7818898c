/*
 * Print preview that counts its document's pages while the preview renders, navigates over
 * StartPage, and prints through a reusable print dialog. Counting hangs on the document's
 * BeginPrint and PrintPage events, which the Document setter wires up. The _Printing flag keeps a
 * real print run from disturbing the count taken during preview.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
  [ToolboxBitmap(typeof(PrintPreviewControl))]
  public class AdvancedPrintPreviewControl : PrintPreviewControl
  {
    #region Fields
    /// <summary>
    /// Pages seen in the last preview run; reset on BeginPrint and increased once per PrintPage.
    /// </summary>
    int _NumberOfPages;
    bool _Printing;
    /// <summary>
    /// One dialog kept for the control's lifetime, so the Allow settings and the user's choices
    /// persist between prints.
    /// </summary>
    PrintDialog _PrintDialog = new PrintDialog();    
    #endregion

    #region "Construction"
    public AdvancedPrintPreviewControl() 
    {
      _PrintDialog.UseEXDialog = true;
    }
    #endregion
    
    #region Methods

    [DefaultValue(false)]
    public bool PrintAllowSomePages
    {
      get { return _PrintDialog.AllowSomePages; }
      set { _PrintDialog.AllowSomePages = value; }
    }

    [DefaultValue(false)]
    public bool PrintAllowSelection
    {
      get { return _PrintDialog.AllowSelection; }
      set { _PrintDialog.AllowSelection = value; }
    }

    [DefaultValue(false)]
    public bool PrintAllowCurrentPage
    {
      get { return _PrintDialog.AllowCurrentPage; }
      set { _PrintDialog.AllowCurrentPage = value; }
    }

    public new PrintDocument Document
    {
      get { return base.Document; }
      set 
      { 
        // Returning early on the same document avoids attaching the handlers twice.
        if (base.Document == value) return;

        if (base.Document != null)
        { 
          base.Document.BeginPrint -= new PrintEventHandler(DocumentBeginPrint);
          base.Document.PrintPage -= new PrintPageEventHandler(DocumentPrintPage);
        }

        base.Document = value;

        if (base.Document != null)
        { 
          base.Document.BeginPrint += new PrintEventHandler(DocumentBeginPrint);
          base.Document.PrintPage += new PrintPageEventHandler(DocumentPrintPage);
        }
      }
    }

    public int CurrentPage
    {
      // StartPage is zero-based, so StartPage 2 reports page 3.
      get { return StartPage + 1; }
    }

    public int NumberOfPages
    {
      get { return _NumberOfPages; }
      set { _NumberOfPages = value; }
    }

    private void DocumentBeginPrint(Object sender, PrintEventArgs e)
    {            
      // don't increment page nos while printing
      if (_Printing) return;
      
      _NumberOfPages = 0;
    }

    private void DocumentPrintPage(Object sender, PrintPageEventArgs e)
    {
      // don't increment page nos while printing
      if (_Printing) return;

      _NumberOfPages ++;
    }

    public void MoveFirst()
    {
      StartPage = 0;
    }

    public void MoveNext()
    {
      if (StartPage < NumberOfPages) StartPage ++;
    }

    public void MovePrevious()
    {
      if (StartPage > 0) StartPage --;
    }

    public void MoveLast()
    {
      // NumberOfPages 5 gives StartPage 4, the last page. When the count is 0 this gives 0.
      StartPage = Math.Max(0, NumberOfPages -1);
    }

    public void PrintWithDialog()
    {
      _PrintDialog.Document = Document;
      
      // Any result but OK cancels without printing.
      if (_PrintDialog.ShowDialog() != DialogResult.OK) return;

      switch (Document.PrinterSettings.PrintRange)
      {
        case PrintRange.SomePages:
          // A start page beyond the counted pages is refused; FromPage 7 with 5 counted pages
          // shows an error and prints nothing.
          if (Document.PrinterSettings.FromPage > NumberOfPages)
          {
            Prompt.Error("Invalid print page range");
            return;
          }
          break;

        case PrintRange.CurrentPage:
          // Narrows the range to the page on view; StartPage 2 prints page 3 only.
          Document.PrinterSettings.FromPage = 
            Document.PrinterSettings.ToPage = 
              this.CurrentPage;
          break;
      }

      try
      {
        // The finally block clears the flag even if Print throws, so later previews count pages
        // again.
        _Printing = true;
        Document.Print();
      }
      finally
      {
        _Printing = false;
      }
    }

    #endregion
  }
}
