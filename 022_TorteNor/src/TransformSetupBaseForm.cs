using System.Windows.Forms;

using TORTALIX.WinControls;
using TORTALIX.General;
using LorneTor;



namespace TorteNor
{
	/// <summary>
	/// Base for transformation settings pages. Subclasses override SetupScreen and
	/// SetupTransformerAndValidate.
	/// </summary>
	public class TransformSetupBaseForm : AdvancedForm
	{
		private SyncTransformer _SyncTransformer;

		public SyncTransformer SyncTransformer
		{
			get
			{
				return _SyncTransformer;
			}
			set
			{
				_SyncTransformer = value;
			}
		}

        public void Initialize()
        {
			SetupScreen();
		}

		/// <summary>
		/// Control validation runs first. The transformer is set up only if it passes.
		/// </summary>
		public bool Accept()
		{
			// Validate
			if (!ValidControls())
				return false;

			// Setup the transformer and validate
	        if(!SetupTransformerAndValidate())
				return false;
			    
			// Indicate success
			return true;
		}

		protected virtual void SetupScreen()
		{}

		// Use to signal the child form to accept its data, setup the transform and validate it
		protected virtual bool SetupTransformerAndValidate()
		{
			// By default the page accepts without changing the transformer.
			return true;
		}
	}
}
