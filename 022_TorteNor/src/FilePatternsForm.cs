/*
 * Edits the file and folder pattern lists and the three attribute filters of a sync logic object.
 * The constructor copies the four pattern lists and three flags into the text boxes and check
 * boxes, and the OK handler writes them back only after validation passes, then closes with OK.
 * Cancel writes nothing.
 */
using System;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TorteNor
{
	/// <summary>
	/// A form for selecting file pattern settings
	/// </summary>
	public partial class FilePatternsForm : 
    TORTALIX.WinControls.AdvancedForm
	{
    /// <summary>
    /// Set once in the constructor and written to only from the OK handler.
    /// </summary>
    private LorneTor.SyncLogic _SyncLogic;

		/// <summary>
		/// Creates the form for the specified sync logic
		/// </summary>
    public FilePatternsForm(LorneTor.SyncLogic SyncLogic)
		{
			InitializeComponent();
      HelpTopicId = 46;
      // Checked before any property is read, so a null argument fails here with a clear message.
      if (SyncLogic == null)
      {
        throw new Exception("No sync type selected");
      }
      _SyncLogic = SyncLogic;
      // Each text box line holds one pattern, as the form's prompt asks.
      txtFileIncludePatterns.Lines = _SyncLogic.FileIncludePatterns;
      txtFileExcludePatterns.Lines = _SyncLogic.FileExcludePatterns;
      txtFolderIncludePatterns.Lines = _SyncLogic.FolderIncludePatterns;
      txtFolderExcludePatterns.Lines = _SyncLogic.FolderExcludePatterns;
      chkIncludeHiddenItems.Checked = _SyncLogic.IncludeHiddenFiles;
      chkIncludeSystemItems.Checked = _SyncLogic.IncludeSystemFiles;
      chkOnlyItemsReadyForArchiving.Checked = _SyncLogic.OnlyItemsReadyForArchiving;
		}

    private void butOk_Click(object sender, EventArgs e)
    {
      // If validation fails, the form stays open and nothing is written, so the settings are never
      // partly updated.
      if (!ValidControls()) return;
      _SyncLogic.FileIncludePatterns = txtFileIncludePatterns.Lines;
      _SyncLogic.FileExcludePatterns = txtFileExcludePatterns.Lines;
      _SyncLogic.FolderIncludePatterns = txtFolderIncludePatterns.Lines;
      _SyncLogic.FolderExcludePatterns = txtFolderExcludePatterns.Lines;
      _SyncLogic.IncludeHiddenFiles = chkIncludeHiddenItems.Checked;
      _SyncLogic.IncludeSystemFiles = chkIncludeSystemItems.Checked;
      _SyncLogic.OnlyItemsReadyForArchiving = chkOnlyItemsReadyForArchiving.Checked;
      // Setting DialogResult closes the modal dialog. Enter also reaches this handler, because
      // butOk is the AcceptButton.
      DialogResult = DialogResult.OK;
    }

    private void butHelp_Click(object sender, EventArgs e)
    {
      HelpTools.ShowTopic(this, HelpTopicId);
    }
	}
}
