/*
 * Runs a wizard that builds one SyncPair and attaches it to a SyncProject. When the user leaves
 * the start page forwards, a step loop opens modal dialogs for the left location, the right
 * location and the sync logic; each dialog can step back or cancel, and cancelling ends the
 * wizard. For a new project, the archiving and end pages follow, and the pair is added when the
 * user leaves the end page forwards. When adding to an existing project, the pair is added right
 * after the logic step. Going back from the archiving page re-enters the chain at the logic step.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using TORTALIX.ArchiveCommon;
using TORTALIX.DiffApp;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using System.Runtime;
using Microsoft.Win32.TaskScheduler;
using System.Security.Permissions;
using System.Security.AccessControl;
using ValvaZo;
using TORTALIX.RevisionArchiveApp;
using TORTALIX.WinTree;
using System.Security;

namespace TorteNor
{
	public partial class NewProjectWizardForm : AdvancedForm
	{
	  /// <summary>
	  /// True when creating a project: picks the help topic, keeps steps 4 and 5 visible, and
	  /// delays adding the pair until the end page.
	  /// </summary>
	  private bool _NewProject = false;
		private SyncProject _Project = null;
		private SyncPair _SyncPair;
		/// <summary>
		/// Set when any child dialog returns something other than OK; the step loop and page
		/// handlers then stop and cancel the wizard.
		/// </summary>
		private bool _CloseWizard = false;
		/// <summary>
		/// Set only by the quick folders link.
		/// </summary>
		private bool _UseQuickFolders = false;

	  /// <summary>
	  /// A non-empty path presets that side with the Windows file system class; an empty one leaves
	  /// the location as SyncPair creates it.
	  /// </summary>
	  public NewProjectWizardForm(SyncProject Project, bool NewProject, string LeftPath, string RightPath)
		{
			if (Project == null) 
				throw new Exception("Cannot create new project with null parameter.");

		  InitializeComponent();

		  if (NewProject == false)
		  {
		    Text = "Add Sync Pair";
		    HelpTopicId = 58;
		  }
		  else
		    HelpTopicId = 39;

		  _NewProject = NewProject;
			_Project = Project;
      // Must come before the path checks, since they reach the pair through the SyncPair property.
      _SyncPair = new SyncPair();

      if (LeftPath != String.Empty)
			{
        SyncPair.LeftSyncLocation.FileSystemClass = typeof(TORTALIX.General.FileSystemWindows);
        SyncPair.LeftSyncLocation.Path = LeftPath;
			}

		  if (RightPath != String.Empty)
		  {
        SyncPair.RightSyncLocation.FileSystemClass = typeof (TORTALIX.General.FileSystemWindows);
        SyncPair.RightSyncLocation.Path = RightPath;
      }

      // Numbered from the current pair count, e.g. a project with 2 pairs gives "Sync Pair 3".
      _SyncPair.Description = "Sync Pair " + (Project.SyncPairs.Count + 1).ToString();
      txtPairDescription.Text = _SyncPair.Description;

      //Check icons that to be hidden
      pbArchiving.Visible = pbProjectSettings.Visible = labNo4.Visible = labNo4Desc.Visible = labNo5.Visible = labNo5Desc.Visible = NewProject;
		}

    public SyncPair SyncPair
    {
      get { return _SyncPair; }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      txtPairDescription.Focus();
    }

    protected override void OnSetOptions()
    {
      base.OnSetOptions ();

      // The auto-create checkbox is only usable while "Create Sync Plan Now" is chosen.
      chkCreatePlanOnOpen.Enabled = rbCreateSyncPlanNow.Checked;
    }

    private void pgStart_PageInit(object Sender, AdvancedPageInitEventArgs e)
		{
		}

		private void pgStart_PageLeave(object Sender, AdvancedPageLeaveEventArgs e)
    {
      // Stored before the direction check, so the name is kept even when going back.
      SyncPair.Description = txtPairDescription.Text;

			if (e.GoingForwards == false)
				return;

			//Setup left sync location		
      if (!SetupLocationAndLogic(true))
        e.AllowLeavePage = false;

      if (_CloseWizard)
      {
        DialogResult = DialogResult.Cancel;
        return;
      }

			// Without a new project the logic dialog is the last step, so the pair is added here
			// and the wizard finishes with OK.
			if ((e.AllowLeavePage) && (_NewProject == false))
			{
				_Project.SyncPairs.Add(SyncPair);
				DialogResult = DialogResult.OK;
			}       
		}

    /// <summary>
    /// The counter i selects the step: 1 left, 2 right, 3 logic, 4 done. Success moves forward and
    /// Back moves back; backing past step 1 (i == 0) or cancelling returns false. Example with
    /// GoToStart false: logic Back gives 2, right OK gives 3, logic OK gives 4, and the result is
    /// true.
    /// </summary>
    private bool SetupLocationAndLogic(bool GoToStart)
    {
      int i;

      if (GoToStart)
        i = 1;
      else
        i = 3;

      do
      {
        switch (i)
        {
          case 1:
            if (SetupLeftLocation() == false)
              i--;
            else
              i++;
            break;
          case 2:
            if (SetupRightLocation() == false)
              i--;
            else
              i++;
            break;
          case 3:
            if (SetupLogic() == false)
              i--;
            else
              i++;
            break;
        }
        
        if (_CloseWizard)
          return false;

        if (i == 0)
          return false;
      }
      while (i != 4);

      return true;
    }

    private bool SetupLeftLocation()
    {
      using (SyncLocationForm frm = new SyncLocationForm())
      {
        frm.SyncLocation = SyncPair.LeftSyncLocation;
        frm.LeftSide = true;
        frm.StartPosition = FormStartPosition.Manual;
        frm.Location = Location;
        frm.WizardMode = true;
        frm.Move += new EventHandler(FormMove);

        try
        {
          if (frm.ShowDialog() != DialogResult.OK)
          {
            _CloseWizard = true;
            return false;
          }
        }
        finally
        {
          frm.Move -= new EventHandler(FormMove);
        }

        // Applied whenever the dialog returned OK, including when the user pressed Back.
        if (SyncPair.LeftSyncLocation.UseCacheByDefault)
          SyncPair.LeftSyncLocation.UseCache = true;

        // GoBack is only read after an OK result; any other result has already cancelled the
        // wizard.
        if (frm.GoBack)
          return false;
      }

      return true;
    }

    private bool SetupRightLocation()
    {
      using (SyncLocationForm frm = new SyncLocationForm())
      {
        frm.SyncLocation = SyncPair.RightSyncLocation;
        // Gives the right-side dialog the already chosen left location.
        frm.OtherSyncLocation = SyncPair.LeftSyncLocation;
        frm.RightSide = true;
        frm.StartPosition = FormStartPosition.Manual;
        frm.Location = Location;
        frm.WizardMode = true;
        frm.Move += new EventHandler(FormMove);

        try
        {
          if (frm.ShowDialog() != DialogResult.OK)
          {
            _CloseWizard = true;
            return false;
          }
        }        
        finally
        {
          frm.Move -= new EventHandler(FormMove);
        }

        if (SyncPair.RightSyncLocation.UseCacheByDefault)
          SyncPair.RightSyncLocation.UseCache = true;

        if (frm.GoBack)
          return false;
      }

      return true;
    }

    private bool SetupLogic()
    {
      using (SyncLogicForm frm = new SyncLogicForm())
      {
        frm.SyncPair = SyncPair;
        frm.StartPosition = FormStartPosition.Manual;
        frm.Location = Location;
        frm.WizardMode = true;
        // When adding to an existing project, logic is the final step, so the dialog is told to
        // finish.
        frm.WizardFinish = !_NewProject;
        frm.Move += new EventHandler(FormMove);

        try
        {
          if (frm.ShowDialog() != DialogResult.OK)
          {
            _CloseWizard = true;
            return false;
          }

          // Copied before the GoBack check, so the chosen logic is kept when stepping back.
          SyncPair.SyncLogic = frm.SyncLogic;
        }
        finally
        {
          frm.Move -= new EventHandler(FormMove);
        }

        if (frm.GoBack)
          return false;
      }

      return true;
    }

    /// <summary>
    /// Child dialogs open at this form's location, and moving one drags this form along, so each
    /// next dialog appears where the last one was left.
    /// </summary>
    void FormMove(object sender, EventArgs e)
    {      
      Location = ((Form)sender).Location;
    }

    private void pgArchiving_PageInit(object Sender, AdvancedPageInitEventArgs e)
    {
      chkArchivingOn.Checked = _Project.ArchivingOn;
      labDefBaseFolder.Text = ArchiveCommonOptionsStore.Options.ArchiveBaseDir;
      deArchiveBaseDir.Text = _Project.ArchiveBaseDir;
      chkArchivingOn.Focus();
    }

    private void pgArchiving_PageLeave(object Sender, AdvancedPageLeaveEventArgs e)
    {
      _Project.ArchivingOn = chkArchivingOn.Checked;
      _Project.ArchiveBaseDir = deArchiveBaseDir.Text;

      if (e.GoingForwards == false)
      {
        // Returning to the archiving page means the chain completed, so leaving is refused; a
        // false result from backing past the left location lets the page go back to the start
        // page.
        if (SetupLocationAndLogic(false))
          e.AllowLeavePage = false;

        if (_CloseWizard)
          DialogResult = DialogResult.Cancel;
      }
    }    

    private void pgEnd_PageInit(object Sender, AdvancedPageInitEventArgs e)
    {
      txtTitle.Text = _Project.Title;

      // Pre-selects the radio button from the choice saved by the last run of this page.
      if (SyncOptionsStore.Options.NewProjectSyncPlan)
        rbCreateSyncPlanNow.Checked = true;
      else
        rbHome.Checked = true;

      chkCreatePlanOnOpen.Checked = _Project.CreatePlanOnOpen;
      txtTitle.Focus();
    }

    private void pgEnd_PageLeave(object Sender, AdvancedPageLeaveEventArgs e)
    {
      _Project.Title = txtTitle.Text;

      // Saved as a global option on every leave, whatever the direction.
      SyncOptionsStore.Options.NewProjectSyncPlan = rbCreateSyncPlanNow.Checked;

      SyncOptionsStore.SaveOptions();

      // CreatePlanOnOpen is only changed when a plan is to be created now.
      if (rbCreateSyncPlanNow.Checked)
        _Project.CreatePlanOnOpen = chkCreatePlanOnOpen.Checked;

      if (e.GoingForwards)
      {
        _Project.SyncPairs.Add(SyncPair);
        DialogResult = DialogResult.OK;
      }
    }

    private void rbCreateSyncPlanNow_CheckedChanged(object sender, EventArgs e)
    {
      SetOptions();
    }

    private void rbHome_CheckedChanged(object sender, EventArgs e)
    {
      SetOptions();
    }

    public bool CreatePlanNow
    {
      get
      {
        return rbCreateSyncPlanNow.Checked;
      }
    }

    private void butHelp_Click(object sender, System.EventArgs e)
    {
      HelpTools.ShowTopic(this, HelpTopicId);
    }

    private void lnkReadMoreAboutArchiving_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      HelpTools.ShowTopic(this, 52);
    }

    public bool UseQuickFolders
    {
      get { return _UseQuickFolders; }
    }

    /// <summary>
    /// Closes with OK without adding the pair, so an OK result alone does not mean a pair was
    /// added; UseQuickFolders tells this case apart.
    /// </summary>
    private void lnkQuickFolders_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      _UseQuickFolders = true;
      DialogResult = DialogResult.OK;
    }
	}
}
