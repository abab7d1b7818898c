using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// An advanced user control
	/// </summary>
	public class AdvancedUserControl : UserControl, IValidateable
	{
		#region IValidateable Members

		/// <summary>
		/// Is the control valid?
		/// </summary>
		/// <returns><c>true</c> if the control is valid.</returns>
		public virtual bool Valid()
		{
			// Base always passes; derived controls override and set the protected messages.
			return true;
		}

		public string ErrorMessage
		{
			get{return this._ErrorMessage;}
			protected set{this._ErrorMessage = value;}
		}	
		private string _ErrorMessage = string.Empty;

		public string WarningMessage
		{
			get{return this._WarningMessage;}
			protected set{this._WarningMessage = value;}
		}
        private string _WarningMessage = string.Empty;

        #endregion
	}
}
