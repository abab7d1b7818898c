using System;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
	/// <summary>
	/// A form for selecting a side of a folder pair
	/// </summary>
	public partial class SideForm : 
    TORTALIX.WinControls.AdvancedForm
	{
    /// <summary>
    /// Set only by the three side buttons, so read it only after the dialog returns OK; Cancel
    /// leaves whatever it held before.
    /// </summary>
    private LorneTor.Side _SideSelected;

		/// <summary>
		/// Default constructor
		/// </summary>
		public SideForm()
		{
			InitializeComponent();
		}

    /// <summary>
    /// Disable the path labels when the form is shown. 
    /// </summary>
    protected override void OnShowing(AdvancedFormShowingEventArgs e)
    {
      base.OnShowing(e);
      // Runs after the base call so both path labels start dimmed; hovering a button then lights
      // only the path it acts on.
      DisablePaths();
    }

    /// <summary>
    /// Prompt text to display
    /// </summary>
    public string Prompt
    {
      get { return labPrompt.Text; }
      set { labPrompt.Text = value; }
    }

    /// <summary>
    /// Left folder path
    /// </summary>
    public string LeftPath
    {
      get { return labLeftPath.Text; }
      set { labLeftPath.Text = value; }
    }

    /// <summary>
    /// Right folder path
    /// </summary>
    public string RightPath
    {
      get { return labRightPath.Text; }
      set { labRightPath.Text = value; }
    }

    /// <summary>
    /// Indicates whether to allow selection of the left and right folders together
    /// </summary>
    public bool AllowBoth
    {
      get { return butBoth.Enabled; }
      set { butBoth.Enabled = value; }
    }

    /// <summary>
    /// The selected side
    /// </summary>
    public LorneTor.Side SideSelected
    {
      get { return _SideSelected; }
    }

    /// <summary>
    /// The left and right folders, or the selected folder, as
    /// a separated string
    /// </summary>
    public string SelectedText
    {
      get 
      {
        switch (SideSelected)
        {
          case LorneTor.Side.Both :
            // e.g. LeftPath "C:\A" and RightPath "D:\B" give "C:\A and D:\B".
            return LeftPath + " and " + RightPath;
          case LorneTor.Side.Left :
            return LeftPath;
          case LorneTor.Side.Right :
            return RightPath;
          default :
            // Any value other than the three sides ends here, so call this only after a side was
            // chosen.
            throw new Exception("Invalid syncside");
        }
      }
    }

    private void butLeft_Click(object sender, EventArgs e)
    {
      _SideSelected = LorneTor.Side.Left;
      // Setting DialogResult closes the modal dialog.
      DialogResult = DialogResult.OK;
    }

    private void butBoth_Click(object sender, EventArgs e)
    {
      _SideSelected = LorneTor.Side.Both;
      DialogResult = DialogResult.OK;
    }

    private void butRight_Click(object sender, EventArgs e)
    {
      _SideSelected = LorneTor.Side.Right;
      DialogResult = DialogResult.OK;
    }

    private void butLeft_MouseMove(object sender, MouseEventArgs e)
    {
      labLeftPath.Enabled = true;
    }

    private void butBoth_MouseMove(object sender, MouseEventArgs e)
    {
      // Keeps both paths dimmed when Both is not allowed.
      if (!AllowBoth) return;
      labLeftPath.Enabled = true;
      labRightPath.Enabled = true;
    }

    private void butRight_MouseMove(object sender, MouseEventArgs e)
    {
      labRightPath.Enabled = true;
    }

    private void butLeft_MouseLeave(object sender, EventArgs e)
    {
      DisablePaths();
    }

    private void butBoth_MouseLeave(object sender, EventArgs e)
    {
      DisablePaths();
    }

    private void butRight_MouseLeave(object sender, EventArgs e)
    {
      DisablePaths();
    }

    private void DisablePaths()
    {
      labLeftPath.Enabled = false;
      labRightPath.Enabled = false;
    }
	}
}
