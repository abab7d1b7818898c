// Stands in for Infralution VirtualTree's CellEditor (a control shown in the cells of a column and the
// events that move values between the row and the control): only the members the parts call, written
// from their call sites.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infralution.Controls.VirtualTree
{
    public enum CellEditorDisplayMode
    {
        /// <summary>The editor control is drawn in every cell of its column.</summary>
        Always,
        /// <summary>The editor control is used only while a cell is being edited.</summary>
        OnEdit
    }

    public delegate void CellEditorInitializeHandler(object sender, CellEditorInitializeEventArgs e);
    public delegate void CellEditorSetValueHandler(object sender, CellEditorSetValueEventArgs e);
    public delegate void CellEditorGetValueHandler(object sender, CellEditorGetValueEventArgs e);

    public class CellEditorInitializeEventArgs : EventArgs
    {
        private CellWidget _CellWidget;
        private Control _Control;

        public CellEditorInitializeEventArgs(CellWidget cellWidget, Control control)
        {
            _CellWidget = cellWidget;
            _Control = control;
        }

        public CellWidget CellWidget { get { return _CellWidget; } }
        public Control Control { get { return _Control; } }
    }

    /// <summary>
    /// Asks the handler to put the row's value into the editor control.
    /// </summary>
    public class CellEditorSetValueEventArgs : EventArgs
    {
        private CellWidget _CellWidget;
        private Control _Control;

        public CellEditorSetValueEventArgs(CellWidget cellWidget, Control control)
        {
            _CellWidget = cellWidget;
            _Control = control;
        }

        public CellWidget CellWidget { get { return _CellWidget; } }
        public Control Control { get { return _Control; } }
    }

    /// <summary>
    /// Asks the handler to take the value the user gave in the editor control back into the row.
    /// </summary>
    public class CellEditorGetValueEventArgs : EventArgs
    {
        private CellWidget _CellWidget;
        private Control _Control;

        public CellEditorGetValueEventArgs(CellWidget cellWidget, Control control)
        {
            _CellWidget = cellWidget;
            _Control = control;
        }

        public CellWidget CellWidget { get { return _CellWidget; } }
        public Control Control { get { return _Control; } }
    }

    /// <summary>
    /// A control used to show and change the value of the cells of a column. With DisplayMode
    /// Always the tree draws the control in every cell (after SetControlValue for that row); a
    /// click in the cell acts on the control and hands the result back through GetControlValue.
    /// </summary>
    public class CellEditor : Component
    {
        private Control _Control;
        private CellEditorDisplayMode _DisplayMode = CellEditorDisplayMode.OnEdit;
        private string _UpdateValueEventName = string.Empty;
        private bool _UseCellHeight = true;
        private bool _UseCellWidth = true;
        private bool _Initialized;

        public Control Control { get { return _Control; } set { _Control = value; _Initialized = false; } }
        public CellEditorDisplayMode DisplayMode { get { return _DisplayMode; } set { _DisplayMode = value; } }

        /// <summary>
        /// Name of the control's event after which the value is read back.
        /// </summary>
        public string UpdateValueEventName { get { return _UpdateValueEventName; } set { _UpdateValueEventName = value; } }

        public bool UseCellHeight { get { return _UseCellHeight; } set { _UseCellHeight = value; } }
        public bool UseCellWidth { get { return _UseCellWidth; } set { _UseCellWidth = value; } }

        public event CellEditorInitializeHandler InitializeControl;
        public event CellEditorSetValueHandler SetControlValue;
        public event CellEditorGetValueHandler GetControlValue;

        internal void Initialize(CellWidget cellWidget)
        {
            if (_Initialized || _Control == null)
                return;
            _Initialized = true;
            if (InitializeControl != null)
                InitializeControl(this, new CellEditorInitializeEventArgs(cellWidget, _Control));
        }

        internal void OnSetControlValue(CellWidget cellWidget)
        {
            Initialize(cellWidget);
            if (SetControlValue != null)
                SetControlValue(this, new CellEditorSetValueEventArgs(cellWidget, _Control));
        }

        internal void OnGetControlValue(CellWidget cellWidget)
        {
            if (GetControlValue != null)
                GetControlValue(this, new CellEditorGetValueEventArgs(cellWidget, _Control));
        }
    }
}
