/*
 * Carries the result of validating one field: a validity flag, error and warning text, and the
 * field name. A new instance starts valid, with every string empty.
 */
namespace TORTALIX.General
{
    /// <summary>
    /// Incoming event arguments in the validation system
    /// </summary>
    public class ValidationEventArgs : System.EventArgs
    {
        private bool _IsValid = true;
        private string _ErrorMessage = string.Empty;
        private string _WarningMessage = string.Empty;
        private string _FieldName = string.Empty;

        public bool IsValid
        {
            get { return _IsValid; }
            set { _IsValid = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            // Setting any non-empty error message also clears IsValid. Setting it back to empty
            // leaves IsValid false, so a handler has to set IsValid to true itself.
            set { _ErrorMessage = value; if (_ErrorMessage != string.Empty) { _IsValid = false; } }
        }

        public string WarningMessage
        {
            get { return _WarningMessage; }
            set { _WarningMessage = value; }
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }
    }
}
