using System;

namespace TORTALIX.General
{
    public static class PasswordTools
    {
        /// <summary>
        /// Checks a password against the Windows complexity rules: at least MinLength characters, not
        /// containing the logon name (if given), and characters from at least three of upper case,
        /// lower case, digits and symbols. Returns false with Message saying why it is too weak.
        /// </summary>
        public static bool ValidatePasswordForLogonName(string LogonName, string Password, out string Message, int MinLength)
        {
            Message = string.Empty;
            if (Password == null)
                Password = string.Empty;
            if (Password.Length < MinLength)
            {
                Message = "The password must be at least " + MinLength.ToString() + " characters long.";
                return false;
            }
            if (!string.IsNullOrEmpty(LogonName) && LogonName.Length >= 3 && Password.IndexOf(LogonName, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Message = "The password must not contain the logon name.";
                return false;
            }
            bool Upper = false, Lower = false, Digit = false, Symbol = false;
            foreach (char C in Password)
            {
                if (char.IsUpper(C)) Upper = true;
                else if (char.IsLower(C)) Lower = true;
                else if (char.IsDigit(C)) Digit = true;
                else Symbol = true;
            }
            int Kinds = (Upper ? 1 : 0) + (Lower ? 1 : 0) + (Digit ? 1 : 0) + (Symbol ? 1 : 0);
            if (Kinds < 3)
            {
                Message = "The password must contain characters from at least three of: upper case letters, lower case letters, digits and symbols.";
                return false;
            }
            return true;
        }
    }
}
