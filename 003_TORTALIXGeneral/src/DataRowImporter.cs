using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TORTALIX.General
{
    //-------- New spreadsheet/delineated file import stuff -----------

    /// <summary>This class is the base class for spreadsheet/delineated file import. Headings are required in the first row.</summary>
    public abstract class DataRowImporter
    {
        public delegate void AssignSortKeyEventHandler(object Sender, AssignSortKeyEventArgs e);
        public delegate void ProcessHeadingEventHandler(object Sender, ProcessHeaderEventArgs e);
        public delegate void ProcessRowEventHandler(object Sender, ProcessRowEventArgs e);

        public event ProcessHeadingEventHandler ProcessHeading;
        public event AssignSortKeyEventHandler AssignSortKey;
        public event ProcessRowEventHandler ProcessRow;
        public event ProcessRowEventHandler ProcessLastRow;

        /// <summary>
        /// Only rows with HasHeader true count as headings; the first row that reports false ends
        /// heading mode and is handled as data.
        /// </summary>
        private int _ColumnHeadingRowsExpected = 1;
        private List<Parameters> _ColumnHeadings = new List<Parameters>();
        // From some experience, spreadsheets are sticklers for grid layout, and you can end up with rows that have more columns (trailing commas) or less (ragged right), even if inported as Excel or CSV files.
        private List<List<string>> _ColumnHeadingsExpected = new List<List<string>>();
        private List<double> _ColumnWidths;
        private bool _Sorted = false;

        int _RowsReadCount;
        int _RowsRejectedCount;

        bool _PreviewHeadersOnly = false;

        bool _SkipEmptyRows = true;
        bool _ExceptionsRejectRows = true;

        //---- for column headings row
        public int ColumnHeadingRowsExpected
        { get { return _ColumnHeadingRowsExpected; } set { _ColumnHeadingRowsExpected = value; } }

        /// <summary>When true, Import() reads in everything (sorts it) before calling ProcessRow on each (sorted) row.</summary>
        public bool Sorted
        { get { return _Sorted; } set { _Sorted = value; } }

        public List<Parameters> ColumnHeadings
        { get { return _ColumnHeadings; } }


        public List<List<string>> ColumnHeadingsExpected
        { get {  return _ColumnHeadingsExpected; } }


        public List<double> ColumnWidths
        { get { return _ColumnWidths; } }

        public int RowsReadCount
        { get { return _RowsReadCount; } }

        /// <summary>
        /// This gives correct figures only once Import has finished, because _RowsReadCount is
        /// corrected for skipped rows at the end.
        /// </summary>
        public int RowsSucessfulCount
        { get { return RowsReadCount - RowsRejectedCount; } }

        public int RowsRejectedCount
        { get { return _RowsRejectedCount; } set { _RowsRejectedCount = value; } }

        public bool PreviewHeadersOnly
        { get { return _PreviewHeadersOnly; } set { _PreviewHeadersOnly = value; } }

        /// <summary>Import data from a spreadsheet or delineated text file. This will NOT open the spreadsheet. If you want to do that 
        /// (generally, to check if the spreadsheet is open excel), use ExcelImporter.</summary>
        protected void Import()
        {
            try
            {
                OpenInput();

                try { ImportProcess(); }
                finally { CloseInput(); }
            }
            finally
            {
                // Rejected output is opened lazily by the first Reject call, so it is closed only
                // when at least one row was rejected.
                if (_RowsRejectedCount > 0)
                    CloseRejectedOutput();
            }
        }

        /// <summary>When True, physical rows empty of visible data are skipped in the imported spreadsheet or delineated file. RowsReadCount reflects the non-empty rows only.
        /// Defaults to True.
        /// </summary>
        public bool SkipEmptyRows
        { get { return _SkipEmptyRows; } set { _SkipEmptyRows = value; } }

        /// <summary>When this is True, rows that throw an exception when ProcessRow is called are rejected, and the Exception's message is set to be the rejected message.</summary>
        public bool ExceptionsRejectRows
        { get { return _ExceptionsRejectRows; } set { _ExceptionsRejectRows = value; } }

        private void ImportProcess()
        {
            // Per-run state is reset here so the same importer can be used for more than one file.
            _ColumnHeadings.Clear();
            _ErrorMessageColumn = -1;
            if (ColumnWidthsAvailable())
                _ColumnWidths = new List<double>();
            else
                _ColumnWidths = null;

            _RowsReadCount = 0;
            _RowsRejectedCount = 0;

            SortedListWithDuplicates<string, Parameters> SortedColumns = new SortedListWithDuplicates<string, Parameters>(false);

            int RowIndex = 0; //not including headers
            int HeaderRowsLeft = ColumnHeadingRowsExpected;
            Parameters Last = null;
            int SkippedRowsCount = 0;

            foreach (Parameters Cols in ReadInputAsParameters())
            {
                // Rejected files carry an extra error-message column on every row except the
                // leading heading rows, and that column is stripped before the row is processed
                // again.
                if (IsReadingRejectedInput() && (HeaderRowsLeft <= 1))
                {
                    // the last column is the error message
                    Cols.RemoveAt(Cols.Count - 1);
                }

                // if we have headers, grab them first
                if (HeaderRowsLeft > 0)
                {
                    // Assign Headings
                    HeaderRowsLeft--;
                    // HasHeader doesn't mean these headers, but any number of rows right before the column headings, up to ColumnHeadingRowsExpected
                    ProcessHeaderEventArgs e = new ProcessHeaderEventArgs(Cols, RowIndex);
                    OnProcessHeading(e);

                    if (e.EndOfFile)
                        break;

                    if (!e.Success)
                    {
                        // A heading handler that fails stops the whole import, not just one row.
                        throw new DataRowImporterHeadingsException(e.ErrorMessage);
                    }
                    else
                    {
                        if (e.HasHeader)
                        {
                            // Headers need to be unquoted; but if the user handled this in the ProcessHeading event, fine
                            for (int i = 0; i < e.Columns.Count; i++)
                            {
                                // For example, a heading read as "\"Name\" " becomes "Name".
                                if (e.Columns[i] != null)
                                    e.Columns[i] = e.Columns[i].Trim(new char[] { '\"', ' ', '\n' });
                            }

                            ColumnHeadings.Add(e.Columns);

                            if (ColumnWidthsAvailable())
                            {
                                // add more column widths if there are new headers
                                while (ColumnWidths.Count < e.Columns.Count)
                                    ColumnWidths.Add(GetInputColumnWidth(ColumnWidths.Count));
                            }

                            int Row = ColumnHeadings.Count - 1;
                            if (ColumnHeadingsExpected.Count > Row)
                            {
                                // then a sample heading has been supplied; confirm that:
                                bool Valid = true;
                                string HeadingError = null;
                                if (ColumnHeadingsExpected[Row] != null)
                                {
                                    // Extra actual columns beyond the expected ones are allowed;
                                    // only missing or mismatched ones fail.
                                    for (int ii = 0; ii < ColumnHeadingsExpected[Row].Count; ii++)
                                    {
                                        // test for not enough headings
                                        if (ii >= ColumnHeadings[Row].Count)
                                        {
                                            Valid = false;
                                            HeadingError = "There are not enough columns";
                                            break;
                                        }
                                        if (ColumnHeadingsExpected[Row][ii] != null)
                                        {
                                            // if null is passed as an "expected heading" anything is allowed
                                            if (!((ColumnHeadings[Row].AsString(ii) != null) && (ColumnHeadings[Row].AsString(ii).ToLower() == ColumnHeadingsExpected[Row][ii].ToLower())))
                                            {
                                                Valid = false;
                                                HeadingError = "Heading is \"" + ColumnHeadings[Row].AsString(ii) + "\" but should be \"" + ColumnHeadingsExpected[Row][ii] + "\"";
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (!Valid)
                                    throw new DataRowImporterHeadingsException("Headings for row " + (Row + 1).ToString() + " should be \"" + StrTools.ListToString(ColumnHeadingsExpected[Row], ", ") + "\"\r\n" + HeadingError);
                            }

                            RowIndex++;
                            continue;
                        }
                        else
                            HeaderRowsLeft = 0;
                    }
                }

                //check if we only need the headers
                if (PreviewHeadersOnly)
                    return;

                // Without sorting, each row is handed to ProcessRow as soon as it is read, and
                // RowIndex in the event is the data-row count, not the file line.
                if (!Sorted)
                {
                    // for sorted, we cannot count these rows until we know at the end whether they should just be ignored.
                    _RowsReadCount++;
                    Last = Cols;

                    if (SkipEmptyRows && Cols.AllEmpty)
                        SkippedRowsCount++;
                    else
                    {
                        ProcessRowEventArgs e = new ProcessRowEventArgs(Cols, _RowsReadCount - 1);
                        try { OnProcessRow(e); }
                        catch (Exception ex) { if (ExceptionsRejectRows) e.ErrorMessage = ex.Message; else throw; }

                        if (e.EndOfFile)
                        {
                            // A row that signals EndOfFile is not counted as read.
                            _RowsReadCount--;
                            break;
                        }
                        else
                        {
                            if (!e.Success)
                                Reject(Cols, e.ErrorMessage, RowIndex);
                        }
                    }
                }
                else
                {
                    // Empty rows are dropped before sorting and are never counted, so
                    // SkippedRowsCount stays zero in this mode.
                    if (!SkipEmptyRows || !Cols.AllEmpty)
                    {
                        // need to sort by column
                        AssignSortKeyEventArgs e = new AssignSortKeyEventArgs(Cols);
                        OnAssignSortKey(e);

                        if (e.EndOfFile)
                            break;

                        if (!e.Success)
                        {
                            Reject(Cols, e.ErrorMessage, RowIndex);
                        }
                        else
                            SortedColumns.Add(e.SortKey, Cols);
                    }
                }
                RowIndex++;
            }

            // ProcessLastRow runs even when no data rows were read, in which case Last is null and
            // the row index is -1.
            if (!Sorted)
            {
                // call final event handler
                ProcessRowEventArgs e = new ProcessRowEventArgs(Last, _RowsReadCount - 1);
                OnProcessLastRow(e);

                if (!e.Success)
                {
                    Reject(Last, e.ErrorMessage, RowIndex);
                }
            }

            if (Sorted) // Need to get sorted AFTER we know what column to sort by
            {
                // The count is rebuilt from the sorted pass, and rows rejected while assigning sort
                // keys are added back afterwards.
                int SortKeyRejectedCount = _RowsRejectedCount;
                _RowsReadCount = 0;

                // sort and call event handlers
                foreach (Parameters Cols in SortedColumns)
                {
                    _RowsReadCount++;
                    Last = Cols;

                    ProcessRowEventArgs e = new ProcessRowEventArgs(Cols, _RowsReadCount - 1);
                    try { OnProcessRow(e); }
                    catch (Exception ex) { if (ExceptionsRejectRows) e.ErrorMessage = ex.Message; else throw; }

                    if (e.EndOfFile)
                        break;

                    if (!e.Success)
                    {
                        // for these, send -1, since the line row no is not known
                        Reject(Cols, e.ErrorMessage);
                    }
                }

                // call final event handler
                ProcessRowEventArgs LastRowArgs = new ProcessRowEventArgs(Last, _RowsReadCount - 1);
                OnProcessLastRow(LastRowArgs);
                if (!LastRowArgs.Success)
                {
                    Reject(Last, LastRowArgs.ErrorMessage);
                }
                _RowsReadCount += SortKeyRejectedCount;
            }

            // For example, 10 rows with 3 empty ones give a final count of 7.
            _RowsReadCount = _RowsReadCount - SkippedRowsCount;
        }

        /// <summary>
        /// Every heading row is copied to the reject file so it can be imported again, and only the
        /// last heading row gets the error-message column.
        /// </summary>
        private void StartRejected()
        {
            OpenRejectedOutput();

            for (int i = 0; i < ColumnHeadings.Count; i++)
            {
                List<object> parms = new List<object>();
                foreach (string Heading in ColumnHeadings[i])
                {
                    parms.Add(Heading);
                }

                if (i == ColumnHeadings.Count - 1)
                {
                    parms.Add("Error message (original row no: error)");
                    _ErrorMessageColumn = parms.Count - 1;
                }

                OutputRejected(parms.ToArray());
            }
        }

        protected virtual void OpenInput()
        { }

        protected virtual void CloseInput()
        { }

        protected virtual bool ColumnWidthsAvailable()
        { return false; }

        protected virtual double GetInputColumnWidth(int ColIndex)
        { return -1;  }

        protected virtual void OpenRejectedOutput()
        { }

        protected virtual void CloseRejectedOutput()
        { }

        protected abstract IEnumerable<Parameters> ReadInputAsParameters();

        protected abstract bool IsReadingRejectedInput();

        protected abstract void OutputRejected(Object[] Cols);

        int _ErrorMessageColumn = -1;
        /// <summary>
        /// The first rejection opens the output and writes the headings before its own row is
        /// written.
        /// </summary>
        private void Reject(Parameters Params, string Message, int RowIndex = -1)
        {
            if (_RowsRejectedCount == 0)
                StartRejected();

            _RowsRejectedCount++;

            List<object> parms = new List<object>();

            // and add the error message:
            for (int i = 0; Params != null && i < Params.Count; i++)
                parms.Add(Params.AsString(i));
            int ErrorMessageColumn = Params == null ? 0 : Params.Count;
            if (_ErrorMessageColumn > -1)
            {
                // Short ragged rows are padded with nulls so the message always lands in the error
                // column; a row wider than the headings pushes its message further right.
                for (; ErrorMessageColumn < _ErrorMessageColumn; ErrorMessageColumn++)
                    parms.Add(null);
            }

            if (RowIndex > -1)
                Message = (RowIndex + 1).ToString() + ": " + Message;

            parms.Add(Message);

            OutputRejected(parms.ToArray());
        }

        //Override these functions to process the event.
        protected virtual void OnProcessHeading(ProcessHeaderEventArgs e)
        {
            if (ProcessHeading != null)
                ProcessHeading(this, e);
        }

        protected virtual void OnAssignSortKey(AssignSortKeyEventArgs e)
        {
            if (AssignSortKey != null)
                AssignSortKey(this, e);
        }

        protected virtual void OnProcessRow(ProcessRowEventArgs e)
        {
            if (ProcessRow != null)
                ProcessRow(this, e);
        }

        protected virtual void OnProcessLastRow(ProcessRowEventArgs e)
        {
            if (ProcessLastRow != null)
                ProcessLastRow(this, e);
        }
    }

    /// <summary>Event args that contain info for the AssignSortKey event.</summary>
    public class AssignSortKeyEventArgs : EventArgs
    {
        private Parameters _Columns;
        private string _SortKey;
        private string _ErrorMessage;
        private bool _EndOfFile;
        private bool _Success = true;

        public AssignSortKeyEventArgs(Parameters Columns)
        {
            _Columns = Columns;
        }

        public Parameters Columns
        {
            get { return _Columns; }
        }

        public string SortKey
        {
            get { return _SortKey; }
            set { _SortKey = value; }
        }

        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        public bool EndOfFile
        {
            get { return _EndOfFile; }
            set { _EndOfFile = value; }
        }
    }

    /// <summary>Event args that contain info for the ProcessRow event.</summary>
    public class ProcessRowEventArgs : EventArgs
    {
        private int _RowIndex;
        private Parameters _Columns;
        private string _ErrorMessage;
        private bool _EndOfFile;
        private bool _Success = true;

        public ProcessRowEventArgs(Parameters Columns, int RowIndex)
        {
            _Columns = Columns;
            _RowIndex = RowIndex;
        }

        public int RowIndex
        {
            get { return _RowIndex; }
        }

        public Parameters Columns
        {
            get { return _Columns; }
        }

        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            // Any non-blank message also clears Success, and clearing the message does not set
            // Success back to true.
            set { _ErrorMessage = value; if (!string.IsNullOrWhiteSpace(value)) Success = false; }
        }

        public bool EndOfFile
        {
            get { return _EndOfFile; }
            set { _EndOfFile = value; }
        }
    }

    public class ProcessHeaderEventArgs : ProcessRowEventArgs
    {
        public ProcessHeaderEventArgs(Parameters Columns, int RowIndex) : base(Columns, RowIndex)
        { }

        /// <summary>
        /// Defaults to true, so a handler that does not set it consumes every expected heading row.
        /// </summary>
        private bool _HasHeader=true;
        public bool HasHeader
        { get { return _HasHeader; } set { _HasHeader = value; } }
    }

    public class DataRowImporterHeadingsException : Exception
    {
        public DataRowImporterHeadingsException(string Message) : base(Message)
        { }
    }
}
