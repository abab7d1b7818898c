/*
 * A dialog that edits one SyncLogic object. When shown, it uses the SyncLogic it was given, or a
 * clone of the pair's logic if only a SyncPair was set, and copies that object's values into the
 * controls. The user picks a direction by clicking one of three arrow images, then chooses either
 * a standard logic type or the custom page of date, size, content and existence checkboxes. OK
 * validates the custom choices and writes the controls back into the same SyncLogic, which the
 * caller reads afterwards. In wizard mode Back closes the dialog with OK but sets GoBack instead
 * of saving. The transforms button rewrites the pair's transform list at once, whatever the dialog
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TORTALIX.WinControls;
using LorneTor;
using System.IO;
using TORTALIX.General;
using TorteNor.Properties;

namespace TorteNor
{
	/// <summary>
	/// Summary description for SyncLogicForm.
	/// </summary>
	public class SyncLogicForm : AdvancedForm
	{
    #region Private Fields

    /// <summary>
    /// Read only in OnShowing; it shows or hides the Back button, the transforms button and the two
    /// transform icons, and decides which caption the OK button gets.
    /// </summary>
    private bool _WizardMode = false;
    /// <summary>
    /// Only consulted when WizardMode is true, to choose the OK caption for the last wizard step.
    /// </summary>
    private bool _WizardFinish = false;

    /// <summary>
    /// When SyncLogic is left null, OnShowing clones this pair's logic, so edits reach the pair
    /// only if the caller copies the result back; butTransforms, however, writes to this pair
    /// directly.
    /// </summary>
    private SyncPair _SyncPair = null;
    private SyncLogic _SyncLogic = null;
    /// <summary>
    /// Its only effect here is to replace the window title in OnShowing.
    /// </summary>
    private bool _CustomLogic = false;

    /// <summary>
    /// Full-colour arrow images, taken from the designer's picture boxes in the constructor; the
    /// SyncDirection setter shows one of these for the selected arrow.
    /// </summary>
    private Image BothNormal = null;
    private Image RightNormal = null;
    private Image LeftNormal = null;

    /// <summary>
    /// Greyscale copies made once in the constructor and shown on the two arrows that are not
    /// selected.
    /// </summary>
    private Image BothGrey = null;
    private Image RightGrey = null;
    private Image LeftGrey = null;

    /// <summary>
    /// Backing field for SyncDirection. The designer arrows keep their colour images until
    /// LoadSettings assigns the property, because setting this field alone does not run the setter.
    /// </summary>
    private SyncDirectionType _SyncDirection = SyncDirectionType.Both;
    /// <summary>
    /// Set only by butBack_Click; both Back and OK close with DialogResult.OK, so the caller must
    /// test this flag to tell them apart.
    /// </summary>
    private bool _GoBack = false;

    #endregion
    #region Controls

    private SyncPairDisplay SyncPairDisplay;
    private AdvancedPages pgsMain;
    private AdvancedPage pgCustom;
    private AdvancedPage pgStandard;
    private AdvancedPanel pnlMain;
    private AdvancedButton butCancel;
    private AdvancedButton butOk;
    private AdvancedRadioButton rbCustomLogic;
    private AdvancedRadioButton rbStandardLogic;
    private AdvancedPictureBox pbArrowBoth;
    private AdvancedRadioButton rbSynchronize;
    private AdvancedPictureBox pbArrowRight;
    private AdvancedPictureBox pbArrowLeft;
    private AdvancedRadioButton rbMirror;
    private AdvancedRadioButton rbFullCompare;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox1;
    private AdvancedCheckBox chkFileDifferent;
    private AdvancedCheckBox chkFileIdentical;
    private AdvancedLabel labClickOnArrowsToSetDirection;
    private AdvancedLabel labLogic2;
    private AdvancedLabel labLogic1;
    private AdvancedButton butSelectAllFilesForSync;
    private AdvancedRadioButton rbOr;
    private AdvancedRadioButton rbAnd;
    private AdvancedLabel labLogic;
    private AdvancedCheckBox chkExistOnBothSides;
    private AdvancedCheckBox chkExistOnOneSide;
    private AdvancedCheckBox chkSynchronizeDeletions;
    private AdvancedCheckBox chkRecurseIntoSubDirectories;
    private AdvancedLabel labModifiedBothSidesAction;
    private AdvancedComboBox cmbModifiedBothSidesAction;
    private AdvancedLabel labLabSynchronizeNotes;
    private AdvancedLabel labFullCompareNotes;
    private AdvancedLabel labMirrorNotes;
    private AdvancedCheckBox chkDateEqual;
    private AdvancedCheckBox chkDateOlder;
    private AdvancedCheckBox chkDateNewer;
    private AdvancedCheckBox chkSizeEqual;
    private AdvancedCheckBox chkSizeSmaller;
    private AdvancedCheckBox chkSizeLarger;
    private AdvancedCheckBox chkSnapshotDetectDateChange;
    private AdvancedLabel advancedLabel1;
    private AdvancedCheckBox chkIncludeEmptyDirs;
    private AdvancedButton butBack;
    private AdvancedButton butFilePatterns;
    private AdvancedButton butHelp;
    private AdvancedCheckBox chkMoveFiles;
    private AdvancedButton butTransforms;
    private AdvancedPictureBox pbEncrypt;
    private AdvancedPictureBox pbZip;
    private AdvancedCheckBox chkMoveDeleteEmptyDir;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion
    #region Constructor

		public SyncLogicForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      // Topic passed to HelpTools.ShowTopic by butHelp_Click.
      this.HelpTopicId = 34;

      // Must run after InitializeComponent, because that is where the picture boxes get their
      // resource images.
      this.BothNormal = pbArrowBoth.Image;
      this.RightNormal = pbArrowRight.Image;
      this.LeftNormal = pbArrowLeft.Image;

      this.BothGrey = DrawTools.ImageToGreyScale(this.BothNormal);
      this.RightGrey = DrawTools.ImageToGreyScale(this.RightNormal);
      this.LeftGrey = DrawTools.ImageToGreyScale(this.LeftNormal);
    }

    #endregion
    #region Overridden Methods

    protected override void OnShowing(AdvancedFormShowingEventArgs e)
    {
      base.OnShowing(e);

      // Runs before the null check below, so a custom-logic title is applied even if the dialog
      // then throws.
      if (this.CustomLogic)
        this.Text = LorneTor.Language.Strings(721);

      // Cloning means cancelling leaves the pair's own SyncLogic untouched; an explicitly supplied
      // SyncLogic is edited in place instead.
      if(this.SyncPair != null && this.SyncLogic == null)
        this.SyncLogic = (SyncLogic)this.SyncPair.SyncLogic.Clone();

      // Neither SyncLogic nor SyncPair was supplied, so there is nothing to edit, and LoadSettings
      // would dereference null.
      if(this.SyncLogic == null)
        throw new Exception(LorneTor.Language.Strings(722));

      // One chained assignment that ties all four controls' visibility to wizard mode.
      this.butBack.Visible = this.pbEncrypt.Visible = this.pbZip.Visible = this.butTransforms.Visible = this.WizardMode;
      if (this.WizardMode)
      {
        if (this.WizardFinish)
          this.butOk.Text = LorneTor.Language.Strings(723);
        else
          this.butOk.Text = Language.Strings(216);
      }
      else
      {
        this.butOk.Text = Language.Strings(217);
      }

      // Last step, because it needs SyncLogic to be resolved by the lines above.
      this.LoadSettings();
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // Shown from OnShown rather than OnShowing so the prompt appears once the dialog is on
      // screen.
      TORTALIX.WinControls.Prompt.Info(Language.Strings(724), true);
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Must be set before the dialog is shown, since OnShowing reads it only once.
    /// </summary>
    [Browsable(false)]
    public bool WizardMode
    {
      get { return _WizardMode; }
      set { _WizardMode = value; }
    }

    [Browsable(false)]
    public bool WizardFinish
    {
      get { return _WizardFinish; }
      set { _WizardFinish = value; }
    }

	  public SyncPair SyncPair
	  {
		  get { return _SyncPair; }
		  set { _SyncPair = value; }
	  }

	  public SyncLogic SyncLogic
	  {
		  get { return _SyncLogic; }
		  set { _SyncLogic = value; }
	  }

    public bool CustomLogic
    {
      get { return _CustomLogic; }
      set { _CustomLogic = value; }
    }

    #endregion
    #region Load

	  /// <summary>
	  /// Copies every SyncLogic value into the controls. It only ever sets checkboxes to true from
	  /// enum cases, so it relies on a freshly built form whose designer defaults are unchecked.
	  /// </summary>
	  private void LoadSettings()
	  {
      this.SyncPairDisplay.SyncPair = this.SyncPair;
      // A null pair makes the display switch to its multiple-pairs mode instead of showing one
      // pair's folders.
      if (this.SyncPairDisplay.SyncPair == null)
        this.SyncPairDisplay.MultiplePairs = true;

		  // Assigning the property rather than the field runs the setter, which colours the
		  // matching arrow, sets the direction-specific captions and shows or hides the move and
		  // conflict controls.
		  this.SyncDirection = this.SyncLogic.SyncDirection;

      // Checking rbCustomLogic fires its CheckedChanged handler, which activates the custom page;
      // the three standard types leave the standard page active as set by the designer.
      switch (this.SyncLogic.LogicType)
      {
        case SyncLogicType.Mirror:
          this.rbMirror.Checked = true;
          break;
        case SyncLogicType.Synchronize:
          this.rbSynchronize.Checked = true;
          break;
        case SyncLogicType.FullCompare:
          this.rbFullCompare.Checked = true;
          break;
        case SyncLogicType.Custom:
          this.rbCustomLogic.Checked = true;
          break;
      }

      this.chkSnapshotDetectDateChange.Checked = this.SyncLogic.SnapshotDetectDateChange;

      this.chkDateNewer.Checked = this.SyncLogic.ModificationDateNewer;
      this.chkDateOlder.Checked = this.SyncLogic.ModificationDateOlder;
      this.chkDateEqual.Checked = this.SyncLogic.ModificationDateEqual;

      this.chkSizeLarger.Checked = this.SyncLogic.SizeLarger;
      this.chkSizeSmaller.Checked = this.SyncLogic.SizeSmaller;
      this.chkSizeEqual.Checked = this.SyncLogic.SizeEqual;

      // Any leaves both content boxes unchecked, which SaveSettings maps back to Any; a value
      // outside the three cases throws.
      switch (this.SyncLogic.SyncFileContent)
      {
        case SyncFileContentType.Same:
          this.chkFileIdentical.Checked = true;
          break;
        case SyncFileContentType.Different:
          this.chkFileDifferent.Checked = true;
          break;
        case SyncFileContentType.Any:
          break;
        default:
          throw new Exception(LorneTor.Language.Strings(725));
      }

      // Both radio buttons are assigned from two separate SyncLogic properties.
      this.rbAnd.Checked = this.SyncLogic.SyncLogicAnd;		
      this.rbOr.Checked = this.SyncLogic.SyncLogicOr;

      this.chkSynchronizeDeletions.Checked = this.SyncLogic.SynchronizeDeletions;

      this.chkExistOnBothSides.Checked = this.SyncLogic.ExistOnBothSides;
      this.chkExistOnOneSide.Checked = this.SyncLogic.ExistOnOneSide;

      this.chkMoveFiles.Checked = this.SyncLogic.MoveFiles;
      this.chkMoveDeleteEmptyDir.Checked = this.SyncLogic.MoveDeleteEmptyDir;

      this.chkRecurseIntoSubDirectories.Checked = this.SyncLogic.RecurseSubDirs;
      this.chkIncludeEmptyDirs.Checked = this.SyncLogic.IncludeEmptyDirs;

      // Each enum value maps to the combo index of its designer item: Manual 0, Newest 1, Oldest
      // 2, LeftToRight 3, RightToLeft 4. SaveSettings applies the reverse mapping, so the two
      // switches and the item list must stay in the same order.
      switch (this.SyncLogic.ModifiedBothSidesAction)
      {
        case ModifiedBothSidesActionType.Manual:
          this.cmbModifiedBothSidesAction.SelectedIndex = 0;
          break;
        case ModifiedBothSidesActionType.Newest:
          this.cmbModifiedBothSidesAction.SelectedIndex = 1;
          break;
        case ModifiedBothSidesActionType.Oldest:
          this.cmbModifiedBothSidesAction.SelectedIndex = 2;
          break;
        case ModifiedBothSidesActionType.LeftToRight:
          this.cmbModifiedBothSidesAction.SelectedIndex = 3;
          break;
        case ModifiedBothSidesActionType.RightToLeft:
          this.cmbModifiedBothSidesAction.SelectedIndex = 4;
          break;
        default:
          throw new Exception(LorneTor.Language.Strings(726));
      }
		}

    /// <summary>
    /// Writes the controls into SyncLogic. The date, size, content, And, deletion, move and
    /// existence fields are written only for custom logic; for a standard type they keep whatever
    /// values they already had.
    /// </summary>
    private void SaveSettings()
    {
      this.SyncLogic.SyncDirection = this.SyncDirection;

      if (this.rbCustomLogic.Checked)
      {
        this.SyncLogic.LogicType = SyncLogicType.Custom;

        this.SyncLogic.SnapshotDetectDateChange = this.chkSnapshotDetectDateChange.Checked;

        this.SyncLogic.ModificationDateNewer = this.chkDateNewer.Checked;
        this.SyncLogic.ModificationDateOlder = this.chkDateOlder.Checked;
        this.SyncLogic.ModificationDateEqual = this.chkDateEqual.Checked;

        this.SyncLogic.SizeLarger = this.chkSizeLarger.Checked;
        this.SyncLogic.SizeSmaller = this.chkSizeSmaller.Checked;
        this.SyncLogic.SizeEqual = this.chkSizeEqual.Checked;

        // Same is tested first, but the CheckedChanged handlers keep the two boxes from both being
        // checked, so at most one of these branches applies.
        if (this.chkFileIdentical.Checked)
          this.SyncLogic.SyncFileContent = SyncFileContentType.Same;
        else if (this.chkFileDifferent.Checked)
          this.SyncLogic.SyncFileContent = SyncFileContentType.Different;
        else
          this.SyncLogic.SyncFileContent = SyncFileContentType.Any;

        // Only SyncLogicAnd is written from the And/Or radio pair.
        this.SyncLogic.SyncLogicAnd = this.rbAnd.Checked;

        this.SyncLogic.SynchronizeDeletions = this.chkSynchronizeDeletions.Checked;
        this.SyncLogic.MoveFiles = this.chkMoveFiles.Checked;
        this.SyncLogic.MoveDeleteEmptyDir = this.chkMoveDeleteEmptyDir.Checked;

        this.SyncLogic.ExistOnBothSides = this.chkExistOnBothSides.Checked;
        this.SyncLogic.ExistOnOneSide = this.chkExistOnOneSide.Checked;
      }
      else if (this.rbMirror.Checked)
        this.SyncLogic.LogicType = SyncLogicType.Mirror;
      else if (this.rbSynchronize.Checked)
        this.SyncLogic.LogicType = SyncLogicType.Synchronize;
      else if (this.rbFullCompare.Checked)
        this.SyncLogic.LogicType = SyncLogicType.FullCompare;
      else
        throw new Exception(LorneTor.Language.Strings(727));

      // Recursion and empty-folder settings are saved for every logic type, because their controls
      // sit outside both pages.
      this.SyncLogic.RecurseSubDirs = this.chkRecurseIntoSubDirectories.Checked;
      this.SyncLogic.IncludeEmptyDirs = this.chkIncludeEmptyDirs.Checked;

      // An index of -1 (nothing selected) falls to the default branch and throws.
      switch (this.cmbModifiedBothSidesAction.SelectedIndex)
      {
        case 0:
          this.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.Manual;
          break;
        case 1:
          this.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.Newest;
          break;
        case 2:
          this.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.Oldest;
          break;
        case 3:
          this.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.LeftToRight;
          break;
        case 4:
          this.SyncLogic.ModifiedBothSidesAction = ModifiedBothSidesActionType.RightToLeft;
          break;
        default:
          throw new Exception(LorneTor.Language.Strings(728));
      }
    }

    #endregion
    #region Arrows

    /// <summary>
    /// Private because the arrows are the only input; the setter re-themes the dialog for the
    /// chosen direction.
    /// </summary>
    private SyncDirectionType SyncDirection
    {
      get { return _SyncDirection; }
      set
      {
        this._SyncDirection = value;

        // Every arrow is greyed first, and the switch then restores colour on just one. For
        // example, RightToLeft leaves Both and Right grey and shows the colour Left arrow.
        this.pbArrowBoth.Image = this.BothGrey;
        this.pbArrowRight.Image = this.RightGrey;
        this.pbArrowLeft.Image = this.LeftGrey;

        switch (this._SyncDirection)
        {
          case SyncDirectionType.Both:
            this.pbArrowBoth.Image = this.BothNormal;

            this.rbMirror.Text = Language.Strings(729);
            this.labMirrorNotes.Text = Language.Strings(730);

            this.rbSynchronize.Text = Language.Strings(731);
            this.labLabSynchronizeNotes.Text = Language.Strings(732);

            this.rbFullCompare.Text = Language.Strings(733);
            this.labFullCompareNotes.Text = Language.Strings(734);

            this.chkSynchronizeDeletions.Text = LorneTor.Language.Strings(735);
            break;
          case SyncDirectionType.LeftToRight:
            this.pbArrowRight.Image = this.RightNormal;

            this.rbMirror.Text = Language.Strings(736);
            this.labMirrorNotes.Text = Language.Strings(737);

            this.rbSynchronize.Text = Language.Strings(738);
            this.labLabSynchronizeNotes.Text = Language.Strings(739);

            this.rbFullCompare.Text = Language.Strings(740);
            // The full-compare note uses the same string for all three directions; only its radio
            // caption changes.
            this.labFullCompareNotes.Text = Language.Strings(734);

            this.chkSynchronizeDeletions.Text = LorneTor.Language.Strings(741);
            break;
          case SyncDirectionType.RightToLeft:
            this.pbArrowLeft.Image = this.LeftNormal;

            this.rbMirror.Text = Language.Strings(742);
            this.labMirrorNotes.Text = Language.Strings(743);

            this.rbSynchronize.Text = Language.Strings(744);
            this.labLabSynchronizeNotes.Text = Language.Strings(745);

            this.rbFullCompare.Text = Language.Strings(746);
            this.labFullCompareNotes.Text = Language.Strings(734);

            this.chkSynchronizeDeletions.Text = LorneTor.Language.Strings(741);
            break;
          default:
            throw new Exception(LorneTor.Language.Strings(747));
        }

        // The conflict-action combo matters only when files can change on both sides, so it is
        // shown only for Both, while the move options are shown only for one-way directions.
        this.labModifiedBothSidesAction.Visible = this.cmbModifiedBothSidesAction.Visible = (this._SyncDirection == SyncDirectionType.Both);
        this.chkMoveFiles.Visible = this.chkMoveDeleteEmptyDir.Visible = !(this._SyncDirection == SyncDirectionType.Both);
        // Clearing the hidden box keeps SaveSettings from storing MoveFiles as true for a two-way
        // sync. Unchecking does not trigger the deletions handler's effect, since that handler
        // acts only on a true value.
        if (!this.chkMoveFiles.Visible)
          this.chkMoveFiles.Checked = false;
      }
    }

    private void pbArrowBoth_Click(object sender, System.EventArgs e)
    {
      this.SyncDirection = SyncDirectionType.Both;
    }

    private void pbArrowRight_Click(object sender, System.EventArgs e)
    {
      this.SyncDirection = SyncDirectionType.LeftToRight;
    }

    private void pbArrowLeft_Click(object sender, System.EventArgs e)
    {
      this.SyncDirection = SyncDirectionType.RightToLeft;
    }

    #endregion
    #region Logic

    /// <summary>
    /// Switches the pages container to match the selected logic kind; the standard and custom radio
    /// buttons share pnlMain, so checking one clears the other.
    /// </summary>
    private void rbStandardLogic_CheckedChanged(object sender, EventArgs e)
    {
      if (rbStandardLogic.Checked)
        pgStandard.Activate();
    }

    private void rbCustomLogic_CheckedChanged(object sender, EventArgs e)
    {
      if (rbCustomLogic.Checked)
        pgCustom.Activate();
    }

    /// <summary>
    /// This handler and the next make Same and Different mutually exclusive; unchecking one never
    /// checks the other, so both may be off, which means Any.
    /// </summary>
    private void chkFileIdentical_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.chkFileIdentical.Checked)
        this.chkFileDifferent.Checked = false;
    }

    private void chkFileDifferent_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.chkFileDifferent.Checked)
        this.chkFileIdentical.Checked = false;
    }

    /// <summary>
    /// The same one-way exclusion for the two existence boxes; both may be left unchecked.
    /// </summary>
    private void chkExistOnBothSides_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.chkExistOnBothSides.Checked)
        this.chkExistOnOneSide.Checked = false;
    }

    private void chkExistOnOneSide_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.chkExistOnOneSide.Checked)
        this.chkExistOnBothSides.Checked = false;
    }

    /// <summary>
    /// The two labels between the date, size and content groups show the joining word for the
    /// current And/Or choice.
    /// </summary>
    private void rbAnd_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.rbAnd.Checked)
        this.labLogic1.Text = this.labLogic2.Text = LorneTor.Language.Strings(748);
    }

    private void rbOr_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.rbOr.Checked)
        this.labLogic1.Text = this.labLogic2.Text = LorneTor.Language.Strings(749);
    }

    #endregion
    #region Buttons

    /// <summary>
    /// The OK button has no DialogResult of its own, so each early return keeps the dialog open.
    /// </summary>
    private void butOk_Click(object sender, System.EventArgs e)
    {
      if (this.rbCustomLogic.Checked)
      {
        // In a two-way sync, Equal dates or sizes, or both directions of a comparison, are
        // rejected. For example, Newer plus Older with Both selected shows the error and the
        // dialog stays open.
        if (this.SyncDirection == SyncDirectionType.Both && (this.chkDateEqual.Checked || (this.chkDateNewer.Checked && this.chkDateOlder.Checked) || this.chkSizeEqual.Checked || (this.chkSizeLarger.Checked && this.chkSizeSmaller.Checked)))
        {
          TORTALIX.WinControls.Prompt.Error(Language.Strings(750));
          return;
        }

        // At least one of the eight date, size or content boxes must be checked; the existence and
        // deletion boxes do not count.
        if (!this.chkDateNewer.Checked && !this.chkDateOlder.Checked && !this.chkDateEqual.Checked && !this.chkSizeLarger.Checked && !this.chkSizeSmaller.Checked && !this.chkSizeEqual.Checked && !this.chkFileIdentical.Checked && !this.chkFileDifferent.Checked)
        {
          TORTALIX.WinControls.Prompt.Error(Language.Strings(751));
          return;
        }
      }

      // Base-class control validation runs only after the custom-logic checks have passed.
      if (!this.ValidControls())
        return;

      // Saving comes before the dialog result is set, so the caller sees the updated SyncLogic
      // once ShowDialog returns OK.
      this.SaveSettings();
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Checks all six date and size boxes and leaves the content boxes as they are.
    /// </summary>
    private void butSelectAllFilesForSync_Click(object sender, System.EventArgs e)
    {
      this.chkDateNewer.Checked = true;
      this.chkDateOlder.Checked = true;
      this.chkDateEqual.Checked = true;
      this.chkSizeLarger.Checked = true;
      this.chkSizeSmaller.Checked = true;
      this.chkSizeEqual.Checked = true;
    }

    public bool GoBack
    {
      get { return _GoBack; }
      set { _GoBack = value; }
    }

    /// <summary>
    /// Closes without calling SaveSettings, so SyncLogic keeps the values it had when loaded.
    /// </summary>
    private void butBack_Click(object sender, System.EventArgs e)
    {
      this.GoBack = true;
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The patterns dialog receives the same SyncLogic instance, and its dialog result is not
    /// checked here.
    /// </summary>
    private void butFilePatterns_Click(object sender, System.EventArgs e)
    {
      using(FilePatternsForm form = new FilePatternsForm(this.SyncLogic))
        form.ShowDialog();
    }

    private void butHelp_Click(object sender, System.EventArgs e)
    {
      TORTALIX.WinControls.HelpTools.ShowTopic(this, this.HelpTopicId);
    }

    /// <summary>
    /// This handler and the next keep deletion syncing and moving mutually exclusive, in the same
    /// one-way way as the other paired boxes.
    /// </summary>
    private void chkSynchronizeDeletions_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.chkSynchronizeDeletions.Checked)
        this.chkMoveFiles.Checked = false;
    }

    private void chkMoveFiles_CheckedChanged(object sender, System.EventArgs e)
    {
      if (this.chkMoveFiles.Checked)
        this.chkSynchronizeDeletions.Checked = false;
    }

    /// <summary>
    /// Edits the pair's transform list directly and immediately, independent of this dialog's own
    /// OK or Cancel.
    /// </summary>
    private void butTransforms_Click(object sender, System.EventArgs e)
    {
      // The call shows its own error when transforms are not allowed, so this method just returns.
      if(!ModulesUI.TransformsAllowedOrShowError())
        return;

      using (NewPairTransforms form = new NewPairTransforms())
      {
        // A Both sequence direction matches neither case, so the transforms form keeps its own
        // default side.
        switch (this.SyncPair.SyncTransforms.SequenceDirection)
        {
          case SyncDirectionType.LeftToRight:
            form.Side = Side.Right;
            break;
          case SyncDirectionType.RightToLeft:
            form.Side = Side.Left;
            break;
        }

        // Preloads the form from the existing transforms: a zip transform sets Zip, and an encrypt
        // transform sets Encrypt plus its password.
        foreach (SyncTransform transform in this.SyncPair.SyncTransforms)
        {
          if (transform.SyncTransformerClass == typeof (ZipTransformer))
          {
            form.Zip = true;
          }
          else if (transform.SyncTransformerClass == typeof (EncryptTransformer))
          {
            form.Encrypt = true;
            EncryptTransformer syncTransformer = (EncryptTransformer) transform.SyncTransformer;
            form.Password = syncTransformer.Password;
          }
        }

        if (form.ShowDialog() != DialogResult.OK)
          return;

        // The list is rebuilt from scratch after OK, so transforms the form does not know about
        // are dropped.
        this.SyncPair.SyncTransforms.Clear();

        SyncTransform syncTransform;
        // Zip is added before encrypt, so the list holds at most two entries, in that order.
        if (form.Zip)
        {
          syncTransform = new SyncTransform();
          syncTransform.SyncTransformerClass = typeof (ZipTransformer);
          syncTransform.GetCustomSettings();
          this.SyncPair.SyncTransforms.Add(syncTransform);
        }

        if (form.Encrypt)
        {
          syncTransform = new SyncTransform();
          syncTransform.SyncTransformerClass = typeof(EncryptTransformer);
          // The password and content flag are set on the transformer before GetCustomSettings is
          // called, as for the zip transform above.
          EncryptTransformer syncTransformer = (EncryptTransformer)syncTransform.SyncTransformer;
          syncTransformer.EncryptFileContent = true;
          syncTransformer.Password = form.Password;
          syncTransform.GetCustomSettings();
          this.SyncPair.SyncTransforms.Add(syncTransform);
        }

        // With an empty list the previous sequence direction is left as it was.
        if (this.SyncPair.SyncTransforms.Count > 0)
        {
          switch (form.Side)
          {
            case Side.Left:
              this.SyncPair.SyncTransforms.SequenceDirection = SyncDirectionType.RightToLeft;
              break;
            case Side.Right:
              this.SyncPair.SyncTransforms.SequenceDirection = SyncDirectionType.LeftToRight;
              break;
            default:
              // Only Left and Right are expected from the form; any other side throws.
              throw new Exception(LorneTor.Language.Strings(54));
          }
        }
      }
    }

    #endregion
    #region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes only designer-owned components when called from Dispose rather than a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncLogicForm));
      this.pgsMain = new TORTALIX.WinControls.AdvancedPages();
      this.pgStandard = new TORTALIX.WinControls.AdvancedPage();
      this.labFullCompareNotes = new TORTALIX.WinControls.AdvancedLabel();
      this.labMirrorNotes = new TORTALIX.WinControls.AdvancedLabel();
      this.labLabSynchronizeNotes = new TORTALIX.WinControls.AdvancedLabel();
      this.rbSynchronize = new TORTALIX.WinControls.AdvancedRadioButton();
      this.rbMirror = new TORTALIX.WinControls.AdvancedRadioButton();
      this.rbFullCompare = new TORTALIX.WinControls.AdvancedRadioButton();
      this.pgCustom = new TORTALIX.WinControls.AdvancedPage();
      this.chkMoveFiles = new TORTALIX.WinControls.AdvancedCheckBox();
      this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
      this.chkSnapshotDetectDateChange = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkSynchronizeDeletions = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkExistOnOneSide = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkExistOnBothSides = new TORTALIX.WinControls.AdvancedCheckBox();
      this.rbOr = new TORTALIX.WinControls.AdvancedRadioButton();
      this.rbAnd = new TORTALIX.WinControls.AdvancedRadioButton();
      this.labLogic = new TORTALIX.WinControls.AdvancedLabel();
      this.butSelectAllFilesForSync = new TORTALIX.WinControls.AdvancedButton();
      this.labLogic2 = new TORTALIX.WinControls.AdvancedLabel();
      this.labLogic1 = new TORTALIX.WinControls.AdvancedLabel();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.chkFileDifferent = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkFileIdentical = new TORTALIX.WinControls.AdvancedCheckBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.chkSizeEqual = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkSizeSmaller = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkSizeLarger = new TORTALIX.WinControls.AdvancedCheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.chkDateEqual = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkDateOlder = new TORTALIX.WinControls.AdvancedCheckBox();
      this.chkDateNewer = new TORTALIX.WinControls.AdvancedCheckBox();
      this.pnlMain = new TORTALIX.WinControls.AdvancedPanel();
      this.chkIncludeEmptyDirs = new TORTALIX.WinControls.AdvancedCheckBox();
      this.labModifiedBothSidesAction = new TORTALIX.WinControls.AdvancedLabel();
      this.cmbModifiedBothSidesAction = new TORTALIX.WinControls.AdvancedComboBox();
      this.chkRecurseIntoSubDirectories = new TORTALIX.WinControls.AdvancedCheckBox();
      this.labClickOnArrowsToSetDirection = new TORTALIX.WinControls.AdvancedLabel();
      this.pbArrowLeft = new TORTALIX.WinControls.AdvancedPictureBox();
      this.pbArrowBoth = new TORTALIX.WinControls.AdvancedPictureBox();
      this.pbArrowRight = new TORTALIX.WinControls.AdvancedPictureBox();
      this.rbCustomLogic = new TORTALIX.WinControls.AdvancedRadioButton();
      this.SyncPairDisplay = new TorteNor.SyncPairDisplay();
      this.rbStandardLogic = new TORTALIX.WinControls.AdvancedRadioButton();
      this.butCancel = new TORTALIX.WinControls.AdvancedButton();
      this.butOk = new TORTALIX.WinControls.AdvancedButton();
      this.butBack = new TORTALIX.WinControls.AdvancedButton();
      this.butFilePatterns = new TORTALIX.WinControls.AdvancedButton();
      this.butHelp = new TORTALIX.WinControls.AdvancedButton();
      this.butTransforms = new TORTALIX.WinControls.AdvancedButton();
      this.pbEncrypt = new TORTALIX.WinControls.AdvancedPictureBox();
      this.pbZip = new TORTALIX.WinControls.AdvancedPictureBox();
      this.chkMoveDeleteEmptyDir = new TORTALIX.WinControls.AdvancedCheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.pgsMain)).BeginInit();
      this.pgsMain.SuspendLayout();
      this.pgStandard.SuspendLayout();
      this.pgCustom.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.pnlMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbArrowLeft)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbArrowBoth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbArrowRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbEncrypt)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbZip)).BeginInit();
      this.SuspendLayout();
      // 
      // pgsMain
      // 
      this.pgsMain.ActivePage = this.pgStandard;
      this.pgsMain.Controls.Add(this.pgCustom);
      this.pgsMain.Controls.Add(this.pgStandard);
      this.pgsMain.DescriptionLabel = null;
      this.pgsMain.KeepHistory = true;
      this.pgsMain.Location = new System.Drawing.Point(6, 178);
      this.pgsMain.Name = "pgsMain";
      this.pgsMain.Pages.Add(this.pgStandard);
      this.pgsMain.Pages.Add(this.pgCustom);
      this.pgsMain.Size = new System.Drawing.Size(770, 248);
      this.pgsMain.TabIndex = 11;
      this.pgsMain.TabStop = false;
      this.pgsMain.Text = "advancedPages1";
      this.pgsMain.TitleLabel = null;
      this.pgsMain.WizardBackButton = null;
      this.pgsMain.WizardNextButton = null;
      // 
      // pgStandard
      // 
      this.pgStandard.AdvancedImageButton = null;
      this.pgStandard.Controls.Add(this.labFullCompareNotes);
      this.pgStandard.Controls.Add(this.labMirrorNotes);
      this.pgStandard.Controls.Add(this.labLabSynchronizeNotes);
      this.pgStandard.Controls.Add(this.rbSynchronize);
      this.pgStandard.Controls.Add(this.rbMirror);
      this.pgStandard.Controls.Add(this.rbFullCompare);
      this.pgStandard.Location = new System.Drawing.Point(0, 0);
      this.pgStandard.Name = "pgStandard";
      this.pgStandard.Size = new System.Drawing.Size(770, 248);
      this.pgStandard.TabIndex = 0;
      this.pgStandard.ToolButton = null;
      // 
      // labFullCompareNotes
      // 
      this.labFullCompareNotes.Location = new System.Drawing.Point(119, 178);
      this.labFullCompareNotes.Name = "labFullCompareNotes";
      this.labFullCompareNotes.Size = new System.Drawing.Size(528, 66);
      this.labFullCompareNotes.TabIndex = 25;
      this.labFullCompareNotes.Text = "advancedLabel1";
      // 
      // labMirrorNotes
      // 
      this.labMirrorNotes.Location = new System.Drawing.Point(119, 35);
      this.labMirrorNotes.Name = "labMirrorNotes";
      this.labMirrorNotes.Size = new System.Drawing.Size(528, 49);
      this.labMirrorNotes.TabIndex = 24;
      this.labMirrorNotes.Text = "advancedLabel1";
      // 
      // labLabSynchronizeNotes
      // 
      this.labLabSynchronizeNotes.Location = new System.Drawing.Point(119, 106);
      this.labLabSynchronizeNotes.Name = "labLabSynchronizeNotes";
      this.labLabSynchronizeNotes.Size = new System.Drawing.Size(528, 46);
      this.labLabSynchronizeNotes.TabIndex = 23;
      this.labLabSynchronizeNotes.Text = "advancedLabel1";
      // 
      // rbSynchronize
      // 
      this.rbSynchronize.AutoSize = true;
      this.rbSynchronize.Location = new System.Drawing.Point(100, 84);
      this.rbSynchronize.Name = "rbSynchronize";
      this.rbSynchronize.Size = new System.Drawing.Size(136, 17);
      this.rbSynchronize.TabIndex = 17;
      this.rbSynchronize.Text = "Synchronize Folders";
      // 
      // rbMirror
      // 
      this.rbMirror.AutoSize = true;
      this.rbMirror.Checked = true;
      this.rbMirror.Location = new System.Drawing.Point(100, 15);
      this.rbMirror.Name = "rbMirror";
      this.rbMirror.Size = new System.Drawing.Size(150, 17);
      this.rbMirror.TabIndex = 0;
      this.rbMirror.TabStop = true;
      this.rbMirror.Text = "Mirror“ Left to Right";
      // 
      // rbFullCompare
      // 
      this.rbFullCompare.AutoSize = true;
      this.rbFullCompare.Location = new System.Drawing.Point(100, 158);
      this.rbFullCompare.Name = "rbFullCompare";
      this.rbFullCompare.Size = new System.Drawing.Size(293, 17);
      this.rbFullCompare.TabIndex = 22;
      this.rbFullCompare.Text = "Show Only Differences";
      // 
      // pgCustom
      // 
      this.pgCustom.AdvancedImageButton = null;
      this.pgCustom.Controls.Add(this.chkMoveDeleteEmptyDir);
      this.pgCustom.Controls.Add(this.chkMoveFiles);
      this.pgCustom.Controls.Add(this.advancedLabel1);
      this.pgCustom.Controls.Add(this.chkSnapshotDetectDateChange);
      this.pgCustom.Controls.Add(this.chkSynchronizeDeletions);
      this.pgCustom.Controls.Add(this.chkExistOnOneSide);
      this.pgCustom.Controls.Add(this.chkExistOnBothSides);
      this.pgCustom.Controls.Add(this.rbOr);
      this.pgCustom.Controls.Add(this.rbAnd);
      this.pgCustom.Controls.Add(this.labLogic);
      this.pgCustom.Controls.Add(this.butSelectAllFilesForSync);
      this.pgCustom.Controls.Add(this.labLogic2);
      this.pgCustom.Controls.Add(this.labLogic1);
      this.pgCustom.Controls.Add(this.groupBox3);
      this.pgCustom.Controls.Add(this.groupBox2);
      this.pgCustom.Controls.Add(this.groupBox1);
      this.pgCustom.Location = new System.Drawing.Point(0, 0);
      this.pgCustom.Name = "pgCustom";
      this.pgCustom.Size = new System.Drawing.Size(770, 248);
      this.pgCustom.TabIndex = 0;
      this.pgCustom.ToolButton = null;
      // 
      // chkMoveFiles
      // 
      this.chkMoveFiles.AutoSize = true;
      this.chkMoveFiles.Location = new System.Drawing.Point(100, 205);
      this.chkMoveFiles.Name = "chkMoveFiles";
      this.chkMoveFiles.Size = new System.Drawing.Size(223, 17);
      this.chkMoveFiles.TabIndex = 8;
      this.chkMoveFiles.Text = "Move One Side to Other Side if different";
      this.chkMoveFiles.CheckedChanged += new System.EventHandler(this.chkMoveFiles_CheckedChanged);
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.Location = new System.Drawing.Point(118, 132);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(555, 46);
      this.advancedLabel1.TabIndex = 10;
      this.advancedLabel1.Text = resources.GetString("advancedLabel1.Text");
      // 
      // chkSnapshotDetectDateChange
      // 
      this.chkSnapshotDetectDateChange.AutoSize = true;
      this.chkSnapshotDetectDateChange.Location = new System.Drawing.Point(100, 118);
      this.chkSnapshotDetectDateChange.Name = "chkSnapshotDetectDateChange";
      this.chkSnapshotDetectDateChange.Size = new System.Drawing.Size(574, 17);
      this.chkSnapshotDetectDateChange.TabIndex = 6;
      this.chkSnapshotDetectDateChange.Text = "Library of previously synchronized files available; show date updates as differen" +
    "ces for file comparisons";
      // 
      // chkSynchronizeDeletions
      // 
      this.chkSynchronizeDeletions.AutoSize = true;
      this.chkSynchronizeDeletions.Location = new System.Drawing.Point(100, 182);
      this.chkSynchronizeDeletions.Name = "chkSynchronizeDeletions";
      this.chkSynchronizeDeletions.Size = new System.Drawing.Size(129, 17);
      this.chkSynchronizeDeletions.TabIndex = 7;
      this.chkSynchronizeDeletions.Text = "Copy Deleted Files";
      this.chkSynchronizeDeletions.CheckedChanged += new System.EventHandler(this.chkSynchronizeDeletions_CheckedChanged);
      // 
      // chkExistOnOneSide
      // 
      this.chkExistOnOneSide.AutoSize = true;
      this.chkExistOnOneSide.Location = new System.Drawing.Point(386, 205);
      this.chkExistOnOneSide.Name = "chkExistOnOneSide";
      this.chkExistOnOneSide.Size = new System.Drawing.Size(273, 17);
      this.chkExistOnOneSide.TabIndex = 10;
      this.chkExistOnOneSide.Text = "Exists on Either Left or Right Side (but Not on Both)";
      this.chkExistOnOneSide.CheckedChanged += new System.EventHandler(this.chkExistOnOneSide_CheckedChanged);
      // 
      // chkExistOnBothSides
      // 
      this.chkExistOnBothSides.AutoSize = true;
      this.chkExistOnBothSides.Location = new System.Drawing.Point(386, 182);
      this.chkExistOnBothSides.Name = "chkExistOnBothSides";
      this.chkExistOnBothSides.Size = new System.Drawing.Size(296, 17);
      this.chkExistOnBothSides.TabIndex = 9;
      this.chkExistOnBothSides.Text = "Exists on Both Left and Right Sides (but Not on Either)";
      this.chkExistOnBothSides.CheckedChanged += new System.EventHandler(this.chkExistOnBothSides_CheckedChanged);
      // 
      // rbOr
      // 
      this.rbOr.AutoSize = true;
      this.rbOr.Location = new System.Drawing.Point(588, 58);
      this.rbOr.Name = "rbOr";
      this.rbOr.Size = new System.Drawing.Size(41, 17);
      this.rbOr.TabIndex = 5;
      this.rbOr.Text = "Or";
      this.rbOr.CheckedChanged += new System.EventHandler(this.rbOr_CheckedChanged);
      // 
      // rbAnd
      // 
      this.rbAnd.AutoSize = true;
      this.rbAnd.Location = new System.Drawing.Point(534, 58);
      this.rbAnd.Name = "rbAnd";
      this.rbAnd.Size = new System.Drawing.Size(48, 17);
      this.rbAnd.TabIndex = 7;
      this.rbAnd.Text = "And";
      this.rbAnd.CheckedChanged += new System.EventHandler(this.rbAnd_CheckedChanged);
      // 
      // labLogic
      // 
      this.labLogic.AutoSize = true;
      this.labLogic.Location = new System.Drawing.Point(495, 60);
      this.labLogic.Name = "labLogic";
      this.labLogic.Size = new System.Drawing.Size(33, 13);
      this.labLogic.TabIndex = 4;
      this.labLogic.Text = "Logic";
      // 
      // butSelectAllFilesForSync
      // 
      this.butSelectAllFilesForSync.Location = new System.Drawing.Point(495, 18);
      this.butSelectAllFilesForSync.Name = "butSelectAllFilesForSync";
      this.butSelectAllFilesForSync.Size = new System.Drawing.Size(148, 23);
      this.butSelectAllFilesForSync.TabIndex = 3;
      this.butSelectAllFilesForSync.Text = "Select All Files for Sync";
      this.butSelectAllFilesForSync.Click += new System.EventHandler(this.butSelectAllFilesForSync_Click);
      // 
      // labLogic2
      // 
      this.labLogic2.Location = new System.Drawing.Point(332, 60);
      this.labLogic2.Name = "labLogic2";
      this.labLogic2.Size = new System.Drawing.Size(32, 13);
      this.labLogic2.TabIndex = 4;
      this.labLogic2.Text = "Or";
      this.labLogic2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // labLogic1
      // 
      this.labLogic1.Location = new System.Drawing.Point(208, 60);
      this.labLogic1.Name = "labLogic1";
      this.labLogic1.Size = new System.Drawing.Size(31, 13);
      this.labLogic1.TabIndex = 3;
      this.labLogic1.Text = "Or";
      this.labLogic1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.chkFileDifferent);
      this.groupBox3.Controls.Add(this.chkFileIdentical);
      this.groupBox3.Location = new System.Drawing.Point(365, 18);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(98, 91);
      this.groupBox3.TabIndex = 2;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "File Content";
      // 
      // chkFileDifferent
      // 
      this.chkFileDifferent.AutoSize = true;
      this.chkFileDifferent.Location = new System.Drawing.Point(14, 42);
      this.chkFileDifferent.Name = "chkFileDifferent";
      this.chkFileDifferent.Size = new System.Drawing.Size(66, 17);
      this.chkFileDifferent.TabIndex = 1;
      this.chkFileDifferent.Text = "Different";
      this.chkFileDifferent.CheckedChanged += new System.EventHandler(this.chkFileDifferent_CheckedChanged);
      // 
      // chkFileIdentical
      // 
      this.chkFileIdentical.AutoSize = true;
      this.chkFileIdentical.Location = new System.Drawing.Point(14, 19);
      this.chkFileIdentical.Name = "chkFileIdentical";
      this.chkFileIdentical.Size = new System.Drawing.Size(66, 17);
      this.chkFileIdentical.TabIndex = 0;
      this.chkFileIdentical.Text = "Same";
      this.chkFileIdentical.CheckedChanged += new System.EventHandler(this.chkFileIdentical_CheckedChanged);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.chkSizeEqual);
      this.groupBox2.Controls.Add(this.chkSizeSmaller);
      this.groupBox2.Controls.Add(this.chkSizeLarger);
      this.groupBox2.Location = new System.Drawing.Point(241, 18);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(89, 91);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Size";
      // 
      // chkSizeEqual
      // 
      this.chkSizeEqual.AutoSize = true;
      this.chkSizeEqual.Location = new System.Drawing.Point(13, 65);
      this.chkSizeEqual.Name = "chkSizeEqual";
      this.chkSizeEqual.Size = new System.Drawing.Size(53, 17);
      this.chkSizeEqual.TabIndex = 5;
      this.chkSizeEqual.Text = "Equal";
      // 
      // chkSizeSmaller
      // 
      this.chkSizeSmaller.AutoSize = true;
      this.chkSizeSmaller.Location = new System.Drawing.Point(13, 42);
      this.chkSizeSmaller.Name = "chkSizeSmaller";
      this.chkSizeSmaller.Size = new System.Drawing.Size(60, 17);
      this.chkSizeSmaller.TabIndex = 4;
      this.chkSizeSmaller.Text = "Smaller";
      // 
      // chkSizeLarger
      // 
      this.chkSizeLarger.AutoSize = true;
      this.chkSizeLarger.Location = new System.Drawing.Point(13, 19);
      this.chkSizeLarger.Name = "chkSizeLarger";
      this.chkSizeLarger.Size = new System.Drawing.Size(56, 17);
      this.chkSizeLarger.TabIndex = 3;
      this.chkSizeLarger.Text = "Larger";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.chkDateEqual);
      this.groupBox1.Controls.Add(this.chkDateOlder);
      this.groupBox1.Controls.Add(this.chkDateNewer);
      this.groupBox1.Location = new System.Drawing.Point(89, 18);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(117, 91);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Modification Date";
      // 
      // chkDateEqual
      // 
      this.chkDateEqual.AutoSize = true;
      this.chkDateEqual.Location = new System.Drawing.Point(11, 65);
      this.chkDateEqual.Name = "chkDateEqual";
      this.chkDateEqual.Size = new System.Drawing.Size(53, 17);
      this.chkDateEqual.TabIndex = 3;
      this.chkDateEqual.Text = "Equal";
      // 
      // chkDateOlder
      // 
      this.chkDateOlder.AutoSize = true;
      this.chkDateOlder.Location = new System.Drawing.Point(11, 42);
      this.chkDateOlder.Name = "chkDateOlder";
      this.chkDateOlder.Size = new System.Drawing.Size(51, 17);
      this.chkDateOlder.TabIndex = 2;
      this.chkDateOlder.Text = "Older";
      // 
      // chkDateNewer
      // 
      this.chkDateNewer.AutoSize = true;
      this.chkDateNewer.Location = new System.Drawing.Point(11, 19);
      this.chkDateNewer.Name = "chkDateNewer";
      this.chkDateNewer.Size = new System.Drawing.Size(57, 17);
      this.chkDateNewer.TabIndex = 1;
      this.chkDateNewer.Text = "Newer";
      // 
      // pnlMain
      // 
      this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.pnlMain.BackColor = System.Drawing.SystemColors.Window;
      this.pnlMain.Controls.Add(this.chkIncludeEmptyDirs);
      this.pnlMain.Controls.Add(this.labModifiedBothSidesAction);
      this.pnlMain.Controls.Add(this.cmbModifiedBothSidesAction);
      this.pnlMain.Controls.Add(this.chkRecurseIntoSubDirectories);
      this.pnlMain.Controls.Add(this.labClickOnArrowsToSetDirection);
      this.pnlMain.Controls.Add(this.pbArrowLeft);
      this.pnlMain.Controls.Add(this.pbArrowBoth);
      this.pnlMain.Controls.Add(this.pbArrowRight);
      this.pnlMain.Controls.Add(this.rbCustomLogic);
      this.pnlMain.Controls.Add(this.SyncPairDisplay);
      this.pnlMain.Controls.Add(this.rbStandardLogic);
      this.pnlMain.Controls.Add(this.pgsMain);
      this.pnlMain.Location = new System.Drawing.Point(0, 0);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(783, 474);
      this.pnlMain.TabIndex = 12;
      // 
      // chkIncludeEmptyDirs
      // 
      this.chkIncludeEmptyDirs.AutoSize = true;
      this.chkIncludeEmptyDirs.Location = new System.Drawing.Point(106, 453);
      this.chkIncludeEmptyDirs.Name = "chkIncludeEmptyDirs";
      this.chkIncludeEmptyDirs.Size = new System.Drawing.Size(126, 17);
      this.chkIncludeEmptyDirs.TabIndex = 3;
      this.chkIncludeEmptyDirs.Text = "Include empty folders";
      // 
      // labModifiedBothSidesAction
      // 
      this.labModifiedBothSidesAction.AutoSize = true;
      this.labModifiedBothSidesAction.Location = new System.Drawing.Point(301, 446);
      this.labModifiedBothSidesAction.Name = "labModifiedBothSidesAction";
      this.labModifiedBothSidesAction.Size = new System.Drawing.Size(179, 13);
      this.labModifiedBothSidesAction.TabIndex = 24;
      this.labModifiedBothSidesAction.Text = "If modified on Both Sides then Copy";
      // 
      // cmbModifiedBothSidesAction
      // 
      this.cmbModifiedBothSidesAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbModifiedBothSidesAction.Items.AddRange(new object[] {
            "Manually select",
            "Newest Files",
            "Oldest Files",
            "Left to Right",
            "Right to Left"});
      this.cmbModifiedBothSidesAction.Location = new System.Drawing.Point(486, 442);
      this.cmbModifiedBothSidesAction.Name = "cmbModifiedBothSidesAction";
      this.cmbModifiedBothSidesAction.Size = new System.Drawing.Size(193, 21);
      this.cmbModifiedBothSidesAction.TabIndex = 4;
      // 
      // chkRecurseIntoSubDirectories
      // 
      this.chkRecurseIntoSubDirectories.AutoSize = true;
      this.chkRecurseIntoSubDirectories.Checked = true;
      this.chkRecurseIntoSubDirectories.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkRecurseIntoSubDirectories.Location = new System.Drawing.Point(106, 432);
      this.chkRecurseIntoSubDirectories.Name = "chkRecurseIntoSubDirectories";
      this.chkRecurseIntoSubDirectories.Size = new System.Drawing.Size(115, 17);
      this.chkRecurseIntoSubDirectories.TabIndex = 2;
      this.chkRecurseIntoSubDirectories.Text = "Recurse subfolders";
      // 
      // labClickOnArrowsToSetDirection
      // 
      this.labClickOnArrowsToSetDirection.AutoSize = true;
      this.labClickOnArrowsToSetDirection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labClickOnArrowsToSetDirection.Location = new System.Drawing.Point(299, 5);
      this.labClickOnArrowsToSetDirection.Name = "labClickOnArrowsToSetDirection";
      this.labClickOnArrowsToSetDirection.Size = new System.Drawing.Size(183, 13);
      this.labClickOnArrowsToSetDirection.TabIndex = 21;
      this.labClickOnArrowsToSetDirection.Text = "Click on arrows to set Sync Direction";
      // 
      // pbArrowLeft
      // 
      this.pbArrowLeft.AutoZoomIfLarger = false;
      this.pbArrowLeft.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbArrowLeft.Image = ((System.Drawing.Image)(TorteNor.Properties.Resources.ArrowSyncLeft));
      this.pbArrowLeft.Location = new System.Drawing.Point(341, 95);
      this.pbArrowLeft.Name = "pbArrowLeft";
      this.pbArrowLeft.Size = new System.Drawing.Size(100, 30);
      this.pbArrowLeft.TabIndex = 20;
      this.pbArrowLeft.TabStop = false;
      this.pbArrowLeft.Click += new System.EventHandler(this.pbArrowLeft_Click);
      // 
      // pbArrowBoth
      // 
      this.pbArrowBoth.AutoZoomIfLarger = false;
      this.pbArrowBoth.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbArrowBoth.Image = ((System.Drawing.Image)(TorteNor.Properties.Resources.ArrowSyncBoth));
      this.pbArrowBoth.Location = new System.Drawing.Point(341, 23);
      this.pbArrowBoth.Name = "pbArrowBoth";
      this.pbArrowBoth.Size = new System.Drawing.Size(100, 30);
      this.pbArrowBoth.TabIndex = 18;
      this.pbArrowBoth.TabStop = false;
      this.pbArrowBoth.Click += new System.EventHandler(this.pbArrowBoth_Click);
      // 
      // pbArrowRight
      // 
      this.pbArrowRight.AutoZoomIfLarger = false;
      this.pbArrowRight.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbArrowRight.Image = ((System.Drawing.Image)(TorteNor.Properties.Resources.ArrowSyncRight));
      this.pbArrowRight.Location = new System.Drawing.Point(341, 59);
      this.pbArrowRight.Name = "pbArrowRight";
      this.pbArrowRight.Size = new System.Drawing.Size(100, 30);
      this.pbArrowRight.TabIndex = 19;
      this.pbArrowRight.TabStop = false;
      this.pbArrowRight.Click += new System.EventHandler(this.pbArrowRight_Click);
      // 
      // rbCustomLogic
      // 
      this.rbCustomLogic.AutoSize = true;
      this.rbCustomLogic.Location = new System.Drawing.Point(385, 146);
      this.rbCustomLogic.Name = "rbCustomLogic";
      this.rbCustomLogic.Size = new System.Drawing.Size(143, 17);
      this.rbCustomLogic.TabIndex = 1;
      this.rbCustomLogic.Text = "Pre-Select Files to Sync";
      this.rbCustomLogic.CheckedChanged += new System.EventHandler(this.rbCustomLogic_CheckedChanged);
      // 
      // rbStandardLogic
      // 
      this.rbStandardLogic.AutoSize = true;
      this.rbStandardLogic.Checked = true;
      this.rbStandardLogic.Location = new System.Drawing.Point(106, 146);
      this.rbStandardLogic.Name = "rbStandardLogic";
      this.rbStandardLogic.Size = new System.Drawing.Size(189, 17);
      this.rbStandardLogic.TabIndex = 0;
      this.rbStandardLogic.TabStop = true;
      this.rbStandardLogic.Text = "Use Standard Synchronization";
      this.rbStandardLogic.CheckedChanged += new System.EventHandler(this.rbStandardLogic_CheckedChanged);
      // 
      // butCancel
      // 
      this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Location = new System.Drawing.Point(614, 488);
      this.butCancel.Name = "butCancel";
      this.butCancel.Size = new System.Drawing.Size(75, 23);
      this.butCancel.TabIndex = 15;
      this.butCancel.Text = "Cancel";
      // 
      // butOk
      // 
      this.butOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butOk.Location = new System.Drawing.Point(533, 488);
      this.butOk.Name = "butOk";
      this.butOk.Size = new System.Drawing.Size(75, 23);
      this.butOk.TabIndex = 14;
      this.butOk.Text = "Ok";
      this.butOk.Click += new System.EventHandler(this.butOk_Click);
      // 
      // butBack
      // 
      this.butBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butBack.Location = new System.Drawing.Point(452, 488);
      this.butBack.Name = "butBack";
      this.butBack.Size = new System.Drawing.Size(75, 23);
      this.butBack.TabIndex = 13;
      this.butBack.Text = "< &Back";
      this.butBack.Visible = false;
      this.butBack.Click += new System.EventHandler(this.butBack_Click);
      // 
      // butFilePatterns
      // 
      this.butFilePatterns.Location = new System.Drawing.Point(12, 488);
      this.butFilePatterns.Name = "butFilePatterns";
      this.butFilePatterns.Size = new System.Drawing.Size(102, 23);
      this.butFilePatterns.TabIndex = 16;
      this.butFilePatterns.Text = "File Inclusions...";
      this.butFilePatterns.Click += new System.EventHandler(this.butFilePatterns_Click);
      // 
      // butHelp
      // 
      this.butHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.butHelp.Location = new System.Drawing.Point(695, 488);
      this.butHelp.Name = "butHelp";
      this.butHelp.Size = new System.Drawing.Size(75, 23);
      this.butHelp.TabIndex = 17;
      this.butHelp.Text = "&Help";
      this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
      // 
      // butTransforms
      // 
      this.butTransforms.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.butTransforms.Location = new System.Drawing.Point(191, 488);
      this.butTransforms.Name = "butTransforms";
      this.butTransforms.Size = new System.Drawing.Size(136, 23);
      this.butTransforms.TabIndex = 18;
      this.butTransforms.Text = "Sync Transforms...";
      this.butTransforms.Click += new System.EventHandler(this.butTransforms_Click);
      // 
      // pbEncrypt
      // 
      this.pbEncrypt.AutoZoomIfLarger = false;
      this.pbEncrypt.Image = ((System.Drawing.Image)(TorteNor.Properties.Resources.Padlock32));
      this.pbEncrypt.Location = new System.Drawing.Point(333, 483);
      this.pbEncrypt.Name = "pbEncrypt";
      this.pbEncrypt.Size = new System.Drawing.Size(32, 32);
      this.pbEncrypt.TabIndex = 19;
      this.pbEncrypt.TabStop = false;
      // 
      // pbZip
      // 
      this.pbZip.AutoZoomIfLarger = false;
      this.pbZip.Image = ((System.Drawing.Image)(TorteNor.Properties.Resources.WinZip32));
      this.pbZip.Location = new System.Drawing.Point(153, 483);
      this.pbZip.Name = "pbZip";
      this.pbZip.Size = new System.Drawing.Size(32, 32);
      this.pbZip.TabIndex = 20;
      this.pbZip.TabStop = false;
      // 
      // chkMoveDeleteEmptyDir
      // 
      this.chkMoveDeleteEmptyDir.AutoSize = true;
      this.chkMoveDeleteEmptyDir.Location = new System.Drawing.Point(118, 224);
      this.chkMoveDeleteEmptyDir.Name = "chkMoveDeleteEmptyDir";
      this.chkMoveDeleteEmptyDir.Size = new System.Drawing.Size(208, 17);
      this.chkMoveDeleteEmptyDir.TabIndex = 11;
      this.chkMoveDeleteEmptyDir.Text = "Delete empty folders for moved files";
      // 
      // SyncPairDisplay
      // 
      this.SyncPairDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.SyncPairDisplay.BackColor = System.Drawing.SystemColors.Window;
      this.SyncPairDisplay.CustomSyncLogic = null;
      this.SyncPairDisplay.ImageSize = LorneTor.SyncPairImageSize.Large;
      this.SyncPairDisplay.LeftFileName = "";
      this.SyncPairDisplay.Location = new System.Drawing.Point(3, 24);
      this.SyncPairDisplay.MultiplePairs = false;
      this.SyncPairDisplay.Name = "SyncPairDisplay";
      this.SyncPairDisplay.RightFileName = "";
      this.SyncPairDisplay.ShowDescription = false;
      this.SyncPairDisplay.ShowLogic = false;
      this.SyncPairDisplay.ShowStatus = false;
      this.SyncPairDisplay.Size = new System.Drawing.Size(775, 99);
      this.SyncPairDisplay.SyncPair = null;
      this.SyncPairDisplay.TabIndex = 10;
      this.SyncPairDisplay.Text = "SyncPairDisplay";
      // 
      // SyncLogicForm
      // 
      this.AcceptButton = this.butOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.butCancel;
      this.ClientSize = new System.Drawing.Size(782, 523);
      this.Controls.Add(this.pbZip);
      this.Controls.Add(this.pbEncrypt);
      this.Controls.Add(this.butTransforms);
      this.Controls.Add(this.butHelp);
      this.Controls.Add(this.butFilePatterns);
      this.Controls.Add(this.butBack);
      this.Controls.Add(this.butCancel);
      this.Controls.Add(this.butOk);
      this.Controls.Add(this.pnlMain);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Location = new System.Drawing.Point(0, 0);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SyncLogicForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Synchronization Logic";
      ((System.ComponentModel.ISupportInitialize)(this.pgsMain)).EndInit();
      this.pgsMain.ResumeLayout(false);
      this.pgStandard.ResumeLayout(false);
      this.pgStandard.PerformLayout();
      this.pgCustom.ResumeLayout(false);
      this.pgCustom.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.pnlMain.ResumeLayout(false);
      this.pnlMain.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbArrowLeft)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbArrowBoth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbArrowRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbEncrypt)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbZip)).EndInit();
      this.ResumeLayout(false);

		}
		#endregion
  }
}
