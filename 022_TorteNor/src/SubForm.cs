/*
 * Base form for views owned by a MainForm, offering empty virtual hooks for clearing, display
 * set-up, status and animation. Switching to it runs OnSwitchedTo and then ShowStatus, but only
 * once MainForm has been assigned.
 */
using System.Windows.Forms;


using TORTALIX.General;
using TORTALIX.WinControls;

namespace TorteNor
{
	public class SubForm : AdvancedForm
	{
		MainForm _MainForm;
		public MainForm MainForm
		{
			get
			{
				return _MainForm;
			}
			set
			{
				_MainForm = value;
			}
		}

		public void SwitchedTo()
		{
			if (MainForm == null)
			{
				return;
			}

			OnSwitchedTo();
            ShowStatus();
		}

		protected virtual void OnSwitchedTo() {}


		public virtual void Clear() {}

		public virtual void InitDisplay() {}

		public virtual void ShowStatus() {}


		protected override void OnSetOptions()
		{
			base.OnSetOptions();

			// Options changes are passed on to the owning form before this form refreshes its
			// status.
			MainForm.SetOptions();

            ShowStatus();
        }

        public void Animate()
        {
            OnAnimate();
        }

        protected virtual void OnAnimate()
        {
        }
    }
}
