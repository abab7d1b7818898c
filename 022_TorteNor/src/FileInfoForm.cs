/*
 * A dialog that shows the modified time and size of one item's left and right files, plus an
 * optional panel that compares them with the same item as saved in a snapshot. The constructor
 * stores the current item and loads the snapshot copy only when the pair is connected to a
 * snapshot and is in it. It also passes the pair and file names to the display control and picks a
 * large icon from the primary side's file extension. The labels are filled later, in OnShowing, by
 * calling SetInfo once for the current item and once for the snapshot item.
 */
using System;
using System.Windows.Forms;
using LorneTor;
using TORTALIX.General;
using System.IO;

namespace TorteNor
{
    public class FileInfoForm : TORTALIX.WinControls.AdvancedForm
    {
	    private LorneTor.SyncPair _SyncPair;

	    private string _CombinedFileName;
	    private string _LeftFileName;
	    private string _RightFileName;

	    private LorneTor.DualDirectoryListItem _Item;
        /// <summary>
        /// Snapshot copy of the item. It stays null when no snapshot applies, and OnShowing then
        /// hides pnlOld.
        /// </summary>
        private LorneTor.DualDirectoryListItem _OldItem;
	    /// <summary>
	    /// Set through the out parameter of LoadSnapshotFile. It is only shown when _OldItem was
	    /// loaded.
	    /// </summary>
	    private DateTime _LastUpdatedTime;

	    private TORTALIX.WinControls.AdvancedLabel labLeftModified;
	    private TORTALIX.WinControls.AdvancedLabel labRightModified;
	    private TORTALIX.WinControls.AdvancedLabel labOldLeftModified;
	    private TORTALIX.WinControls.AdvancedLabel labOldRightModified;
	    private SyncPairDisplay SyncPairDisplay;
	    private TORTALIX.WinControls.AdvancedPanel advancedPanel1;
	    private TORTALIX.WinControls.AdvancedButton butClose;
	    private TORTALIX.WinControls.AdvancedLabel labLeftSide;
	    private TORTALIX.WinControls.AdvancedLabel labRightSide;
	    private TORTALIX.WinControls.AdvancedLabel labModifiedTime;
	    private TORTALIX.WinControls.AdvancedLabel labSize;
	    private TORTALIX.WinControls.AdvancedLabel labLeftSize;
	    private TORTALIX.WinControls.AdvancedLabel labRightSize;
	    private TORTALIX.WinControls.AdvancedLabel labOldLeftSize;
	    private TORTALIX.WinControls.AdvancedLabel labOldRightSize;
	    private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
	    private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
	    private TORTALIX.WinControls.AdvancedLabel labModSign;
	    private TORTALIX.WinControls.AdvancedLabel labSizeSign;
	    private TORTALIX.WinControls.AdvancedLabel labOldModSign;
	    private TORTALIX.WinControls.AdvancedLabel labOldSizeSign;
	    private TORTALIX.WinControls.AdvancedLabel labComparisonWithCurrentFiles;
	    private TORTALIX.WinControls.AdvancedLabel labCompLeft;
	    private TORTALIX.WinControls.AdvancedLabel labCompRight;
	    private TORTALIX.WinControls.AdvancedLabel labOldInfo;
	    private TORTALIX.WinControls.AdvancedPanel pnlOld;
	    private TORTALIX.WinControls.AdvancedButton butHelp;
	    private TORTALIX.WinControls.AdvancedPictureBox pbIcon;
        private System.ComponentModel.IContainer components;

	    public FileInfoForm(LorneTor.SyncPair SyncPair, string CombinedFileName, 
		    string LeftFileName, string RightFileName, LorneTor.DualDirectoryListItem Item, LorneTor.Side PrimaryFileNameSide) : base()
	    {
		    //This call is required by the Windows Form Designer.
		    InitializeComponent();

            // butHelp_Click passes this id to HelpTools.ShowTopic.
            this.HelpTopicId = 26;

		    _SyncPair = SyncPair;

		    _CombinedFileName = CombinedFileName;
		    _LeftFileName = LeftFileName;
		    _RightFileName = RightFileName;


		    _Item = Item;

            // Both conditions must hold, otherwise no snapshot lookup is made.
            if (SyncPair.SnapshotConnected && SyncPair.IsInSnapshot)
            {
                _OldItem = SyncPair.LoadSnapshotFile(LeftFileName, RightFileName, out _LastUpdatedTime);
            }

            SyncPairDisplay.SyncPair = SyncPair;
            SyncPairDisplay.LeftFileName = LeftFileName;
            SyncPairDisplay.RightFileName = RightFileName;

		    string ExtensionFileName = null;
		    // The chosen side only decides which file name gives the extension. Any other Side
		    // value throws here, so the form is never built.
		    switch (PrimaryFileNameSide)
		    {
		        case Side.Left:
			        ExtensionFileName = LeftFileName;
			        break;

		        case Side.Right:
			        ExtensionFileName = RightFileName;
			        break;

		        default:
			        throw new Exception("Unexpected PrimaryFileNameSide");
		    }

		    // The extension comes from the primary side's name, while Item.Side is passed
		    // alongside it to choose the image.
		    pbIcon.Image = DualFileIcons.GetFileImage32(FileTools.GetFileExt(ExtensionFileName), Item.Side);

	    }

        protected override void OnShowing(TORTALIX.WinControls.AdvancedFormShowingEventArgs e)
        {
	        base.OnShowing (e);

	        // The current item is filled before the snapshot check, so it shows even when the old
	        // panel is hidden.
	        SetInfo(_Item, labLeftModified, labRightModified, labLeftSize, labRightSize, labModSign, labSizeSign);

            if (_OldItem == null)
            {
                // The old labels keep their designer text, but hidden inside the panel.
                pnlOld.Visible = false;
                return;
            }

		    SetInfo(_OldItem, labOldLeftModified, labOldRightModified, labOldLeftSize, labOldRightSize, labOldModSign, labOldSizeSign);

		    labOldInfo.Text = "Info at " + _LastUpdatedTime.ToString();

            // For directories the comparison lines are blanked, while the old times and sizes
            // above stay filled.
            if (_Item.Directory)
            {
                labCompLeft.Text = "";
                labCompRight.Text = "";
                return;
            }

		    // For example, if CompareLeftLastWriteTime gives -1 and CompareLeftSize gives 0, this
		    // reads "Time difference is old file is older, Size difference is old file is the
		    // same".
		    labCompLeft.Text = "Time difference is " + OldCompText(_Item.CompareLeftLastWriteTime(_OldItem)) +
			    ", Size difference is " + OldCompText(_Item.CompareLeftSize(_OldItem));

		    labCompRight.Text = "Time difference is " + OldCompText(_Item.CompareRightLastWriteTime(_OldItem)) +
			    ", Size difference is " + OldCompText(_Item.CompareRightSize(_OldItem));
	    }


	    /// <summary>
	    /// Maps a -1/0/1 comparison result to a phrase. Any other value returns null, which
	    /// concatenates as an empty string.
	    /// </summary>
	    private string OldCompText(int Value)
	    {
		    switch (Value)
		    {
			    case -1:
				    return "old file is older";

			    case 0:
				    return "old file is the same";

			    case 1:
				    return "old file is newer";

		    }

		    return null;
	    }

	    /// <summary>
	    /// Fills one set of six labels from an item. A null item clears the time and size texts but
	    /// leaves the two sign labels unchanged.
	    /// </summary>
	    private void SetInfo(LorneTor.DualDirectoryListItem Item, TORTALIX.WinControls.AdvancedLabel LeftMod, TORTALIX.WinControls.AdvancedLabel RightMod,
		    TORTALIX.WinControls.AdvancedLabel LeftSize, TORTALIX.WinControls.AdvancedLabel RightSize, TORTALIX.WinControls.AdvancedLabel ModSign,
            TORTALIX.WinControls.AdvancedLabel SizeSign)
	    {
            if (Item == null)
            {
                LeftMod.Text = string.Empty;
                RightMod.Text = string.Empty;
                LeftSize.Text = string.Empty;
                RightSize.Text = string.Empty;
                return;
            }

		    LeftMod.Text = Item.LeftLastWriteTimeLocalDisplay;
		    RightMod.Text = Item.RightLastWriteTimeLocalDisplay;
		    // The format "#,##0" groups digits using the current culture, so 1234567 shows as
		    // "1,234,567" under en-US and 0 shows as "0".
		    LeftSize.Text = Item.LeftSize.ToString("#,##0");
		    RightSize.Text = Item.RightSize.ToString("#,##0");

		    // The order matters: plain values first, then "(directory)", then "(Not present)". A
		    // missing side of a directory item therefore ends as "(Not present)".
		    if (Item.Directory)
		    {
			    if (Item.HasLeft)
			    {
				    LeftMod.Text = "(directory)";
			    }
			    if (Item.HasRight)
			    {
				    RightMod.Text = "(directory)";
			    }
		    }

		    if (!Item.HasLeft)
		    {
			    LeftMod.Text = "(Not present)";
		    }

		    if (!Item.HasRight)
		    {
			    RightMod.Text = "(Not present)";
		    }

		    // The sign texts come from the item as they are, with no check for presence or
		    // directory.
		    ModSign.Text = Item.LastWriteTimeSign;
		    SizeSign.Text = Item.SizeSign;
	    }

        private void butClose_Click(object sender, EventArgs e)
        {
	        Close();
        }

        private void butHelp_Click(object sender, EventArgs e)
        {
            TORTALIX.WinControls.HelpTools.ShowTopic(this, this.HelpTopicId);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labLeftModified = new TORTALIX.WinControls.AdvancedLabel();
            this.labRightModified = new TORTALIX.WinControls.AdvancedLabel();
            this.labOldLeftModified = new TORTALIX.WinControls.AdvancedLabel();
            this.labOldRightModified = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedPanel1 = new TORTALIX.WinControls.AdvancedPanel();
            this.pbIcon = new TORTALIX.WinControls.AdvancedPictureBox();
            this.SyncPairDisplay = new TorteNor.SyncPairDisplay();
            this.butClose = new TORTALIX.WinControls.AdvancedButton();
            this.labLeftSide = new TORTALIX.WinControls.AdvancedLabel();
            this.labRightSide = new TORTALIX.WinControls.AdvancedLabel();
            this.labModifiedTime = new TORTALIX.WinControls.AdvancedLabel();
            this.labSize = new TORTALIX.WinControls.AdvancedLabel();
            this.labLeftSize = new TORTALIX.WinControls.AdvancedLabel();
            this.labRightSize = new TORTALIX.WinControls.AdvancedLabel();
            this.labOldLeftSize = new TORTALIX.WinControls.AdvancedLabel();
            this.labOldRightSize = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.labModSign = new TORTALIX.WinControls.AdvancedLabel();
            this.labSizeSign = new TORTALIX.WinControls.AdvancedLabel();
            this.labOldModSign = new TORTALIX.WinControls.AdvancedLabel();
            this.labOldSizeSign = new TORTALIX.WinControls.AdvancedLabel();
            this.labComparisonWithCurrentFiles = new TORTALIX.WinControls.AdvancedLabel();
            this.labCompLeft = new TORTALIX.WinControls.AdvancedLabel();
            this.labCompRight = new TORTALIX.WinControls.AdvancedLabel();
            this.labOldInfo = new TORTALIX.WinControls.AdvancedLabel();
            this.pnlOld = new TORTALIX.WinControls.AdvancedPanel();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            this.advancedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.pnlOld.SuspendLayout();
            this.SuspendLayout();
            // 
            // labLeftModified
            // 
            this.labLeftModified.Location = new System.Drawing.Point(232, 200);
            this.labLeftModified.Name = "labLeftModified";
            this.labLeftModified.Size = new System.Drawing.Size(130, 23);
            this.labLeftModified.TabIndex = 0;
            this.labLeftModified.Text = "Left Modified";
            this.labLeftModified.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labRightModified
            // 
            this.labRightModified.Location = new System.Drawing.Point(383, 200);
            this.labRightModified.Name = "labRightModified";
            this.labRightModified.Size = new System.Drawing.Size(130, 23);
            this.labRightModified.TabIndex = 1;
            this.labRightModified.Text = "Right Modified";
            // 
            // labOldLeftModified
            // 
            this.labOldLeftModified.Location = new System.Drawing.Point(223, 61);
            this.labOldLeftModified.Name = "labOldLeftModified";
            this.labOldLeftModified.Size = new System.Drawing.Size(130, 23);
            this.labOldLeftModified.TabIndex = 2;
            this.labOldLeftModified.Text = "Old left modified";
            this.labOldLeftModified.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labOldRightModified
            // 
            this.labOldRightModified.Location = new System.Drawing.Point(374, 61);
            this.labOldRightModified.Name = "labOldRightModified";
            this.labOldRightModified.Size = new System.Drawing.Size(130, 23);
            this.labOldRightModified.TabIndex = 3;
            this.labOldRightModified.Text = "Old right modified";
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.advancedPanel1.Controls.Add(this.pbIcon);
            this.advancedPanel1.Controls.Add(this.SyncPairDisplay);
            this.advancedPanel1.Location = new System.Drawing.Point(0, 0);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.Size = new System.Drawing.Size(745, 148);
            this.advancedPanel1.TabIndex = 5;
            // 
            // pbIcon
            // 
            this.pbIcon.AutoZoomIfLarger = false;
            this.pbIcon.Image = null;
            this.pbIcon.Location = new System.Drawing.Point(339, 30);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(64, 64);
            this.pbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbIcon.TabIndex = 5;
            this.pbIcon.TabStop = false;
            // 
            // SyncPairDisplay
            // 
            this.SyncPairDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SyncPairDisplay.CustomSyncLogic = null;
            this.SyncPairDisplay.ImageSize = LorneTor.SyncPairImageSize.Large;
            this.SyncPairDisplay.LeftFileName = "";
            this.SyncPairDisplay.Location = new System.Drawing.Point(12, 12);
            this.SyncPairDisplay.MultiplePairs = false;
            this.SyncPairDisplay.Name = "SyncPairDisplay";
            this.SyncPairDisplay.RightFileName = "";
            this.SyncPairDisplay.ShowDescription = false;
            this.SyncPairDisplay.ShowLogic = false;
            this.SyncPairDisplay.ShowStatus = false;
            this.SyncPairDisplay.Size = new System.Drawing.Size(718, 133);
            this.SyncPairDisplay.SyncPair = null;
            this.SyncPairDisplay.TabIndex = 4;
            this.SyncPairDisplay.Text = "SyncPairDisplay";
            // 
            // butClose
            // 
            this.butClose.Location = new System.Drawing.Point(574, 414);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 0;
            this.butClose.Text = "Close";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // labLeftSide
            // 
            this.labLeftSide.AutoSize = true;
            this.labLeftSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labLeftSide.Location = new System.Drawing.Point(306, 161);
            this.labLeftSide.Name = "labLeftSide";
            this.labLeftSide.Size = new System.Drawing.Size(56, 13);
            this.labLeftSide.TabIndex = 7;
            this.labLeftSide.Text = "Left Side";
            // 
            // labRightSide
            // 
            this.labRightSide.AutoSize = true;
            this.labRightSide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labRightSide.Location = new System.Drawing.Point(383, 161);
            this.labRightSide.Name = "labRightSide";
            this.labRightSide.Size = new System.Drawing.Size(64, 13);
            this.labRightSide.TabIndex = 8;
            this.labRightSide.Text = "Right Side";
            // 
            // labModifiedTime
            // 
            this.labModifiedTime.AutoSize = true;
            this.labModifiedTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labModifiedTime.Location = new System.Drawing.Point(144, 200);
            this.labModifiedTime.Name = "labModifiedTime";
            this.labModifiedTime.Size = new System.Drawing.Size(82, 13);
            this.labModifiedTime.TabIndex = 9;
            this.labModifiedTime.Text = "Modified Time";
            // 
            // labSize
            // 
            this.labSize.AutoSize = true;
            this.labSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSize.Location = new System.Drawing.Point(147, 224);
            this.labSize.Name = "labSize";
            this.labSize.Size = new System.Drawing.Size(79, 13);
            this.labSize.TabIndex = 10;
            this.labSize.Text = "Size in Bytes";
            // 
            // labLeftSize
            // 
            this.labLeftSize.Location = new System.Drawing.Point(232, 224);
            this.labLeftSize.Name = "labLeftSize";
            this.labLeftSize.Size = new System.Drawing.Size(130, 23);
            this.labLeftSize.TabIndex = 11;
            this.labLeftSize.Text = "Left Size";
            this.labLeftSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labRightSize
            // 
            this.labRightSize.Location = new System.Drawing.Point(383, 224);
            this.labRightSize.Name = "labRightSize";
            this.labRightSize.Size = new System.Drawing.Size(130, 23);
            this.labRightSize.TabIndex = 12;
            this.labRightSize.Text = "Right Size";
            // 
            // labOldLeftSize
            // 
            this.labOldLeftSize.Location = new System.Drawing.Point(223, 84);
            this.labOldLeftSize.Name = "labOldLeftSize";
            this.labOldLeftSize.Size = new System.Drawing.Size(130, 23);
            this.labOldLeftSize.TabIndex = 13;
            this.labOldLeftSize.Text = "Old left size";
            this.labOldLeftSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labOldRightSize
            // 
            this.labOldRightSize.Location = new System.Drawing.Point(374, 84);
            this.labOldRightSize.Name = "labOldRightSize";
            this.labOldRightSize.Size = new System.Drawing.Size(130, 23);
            this.labOldRightSize.TabIndex = 14;
            this.labOldRightSize.Text = "Old right size";
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.AutoSize = true;
            this.advancedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel1.Location = new System.Drawing.Point(135, 61);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(82, 13);
            this.advancedLabel1.TabIndex = 15;
            this.advancedLabel1.Text = "Modified Time";
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.AutoSize = true;
            this.advancedLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel2.Location = new System.Drawing.Point(138, 84);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(79, 13);
            this.advancedLabel2.TabIndex = 16;
            this.advancedLabel2.Text = "Size in Bytes";
            // 
            // labModSign
            // 
            this.labModSign.Location = new System.Drawing.Point(363, 200);
            this.labModSign.Name = "labModSign";
            this.labModSign.Size = new System.Drawing.Size(20, 23);
            this.labModSign.TabIndex = 17;
            this.labModSign.Text = "<>";
            this.labModSign.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labSizeSign
            // 
            this.labSizeSign.Location = new System.Drawing.Point(363, 224);
            this.labSizeSign.Name = "labSizeSign";
            this.labSizeSign.Size = new System.Drawing.Size(20, 23);
            this.labSizeSign.TabIndex = 18;
            this.labSizeSign.Text = "<>";
            this.labSizeSign.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labOldModSign
            // 
            this.labOldModSign.Location = new System.Drawing.Point(354, 61);
            this.labOldModSign.Name = "labOldModSign";
            this.labOldModSign.Size = new System.Drawing.Size(20, 23);
            this.labOldModSign.TabIndex = 19;
            this.labOldModSign.Text = "<>";
            this.labOldModSign.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labOldSizeSign
            // 
            this.labOldSizeSign.Location = new System.Drawing.Point(354, 84);
            this.labOldSizeSign.Name = "labOldSizeSign";
            this.labOldSizeSign.Size = new System.Drawing.Size(20, 23);
            this.labOldSizeSign.TabIndex = 20;
            this.labOldSizeSign.Text = "<>";
            this.labOldSizeSign.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labComparisonWithCurrentFiles
            // 
            this.labComparisonWithCurrentFiles.AutoSize = true;
            this.labComparisonWithCurrentFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labComparisonWithCurrentFiles.Location = new System.Drawing.Point(47, 35);
            this.labComparisonWithCurrentFiles.Name = "labComparisonWithCurrentFiles";
            this.labComparisonWithCurrentFiles.Size = new System.Drawing.Size(170, 13);
            this.labComparisonWithCurrentFiles.TabIndex = 21;
            this.labComparisonWithCurrentFiles.Text = "Comparison with current files";
            // 
            // labCompLeft
            // 
            this.labCompLeft.Location = new System.Drawing.Point(223, 35);
            this.labCompLeft.Name = "labCompLeft";
            this.labCompLeft.Size = new System.Drawing.Size(130, 23);
            this.labCompLeft.TabIndex = 22;
            this.labCompLeft.Text = "Old Left Comparison";
            this.labCompLeft.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labCompRight
            // 
            this.labCompRight.Location = new System.Drawing.Point(374, 35);
            this.labCompRight.Name = "labCompRight";
            this.labCompRight.Size = new System.Drawing.Size(130, 23);
            this.labCompRight.TabIndex = 23;
            this.labCompRight.Text = "Old right comparison";
            // 
            // labOldInfo
            // 
            this.labOldInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labOldInfo.Location = new System.Drawing.Point(3, 8);
            this.labOldInfo.Name = "labOldInfo";
            this.labOldInfo.Size = new System.Drawing.Size(718, 23);
            this.labOldInfo.TabIndex = 24;
            this.labOldInfo.Text = "Old Info at:";
            this.labOldInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlOld
            // 
            this.pnlOld.Controls.Add(this.labOldInfo);
            this.pnlOld.Controls.Add(this.labCompRight);
            this.pnlOld.Controls.Add(this.labCompLeft);
            this.pnlOld.Controls.Add(this.labComparisonWithCurrentFiles);
            this.pnlOld.Controls.Add(this.labOldSizeSign);
            this.pnlOld.Controls.Add(this.labOldModSign);
            this.pnlOld.Controls.Add(this.advancedLabel2);
            this.pnlOld.Controls.Add(this.advancedLabel1);
            this.pnlOld.Controls.Add(this.labOldRightSize);
            this.pnlOld.Controls.Add(this.labOldLeftSize);
            this.pnlOld.Controls.Add(this.labOldRightModified);
            this.pnlOld.Controls.Add(this.labOldLeftModified);
            this.pnlOld.Location = new System.Drawing.Point(9, 277);
            this.pnlOld.Name = "pnlOld";
            this.pnlOld.Size = new System.Drawing.Size(720, 114);
            this.pnlOld.TabIndex = 25;
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(655, 414);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 1;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // FileInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 449);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.pnlOld);
            this.Controls.Add(this.labSizeSign);
            this.Controls.Add(this.labModSign);
            this.Controls.Add(this.labRightSize);
            this.Controls.Add(this.labSize);
            this.Controls.Add(this.labModifiedTime);
            this.Controls.Add(this.labRightSide);
            this.Controls.Add(this.labLeftSide);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.advancedPanel1);
            this.Controls.Add(this.labRightModified);
            this.Controls.Add(this.labLeftModified);
            this.Controls.Add(this.labLeftSize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FileInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comparison Info";
            this.advancedPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.pnlOld.ResumeLayout(false);
            this.pnlOld.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
