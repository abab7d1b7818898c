namespace TORTALIX.RevisionArchiveApp
{
    partial class RevisionArchiveForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevisionArchiveForm));
            this.RibbonControl = new DevComponents.DotNetBar.RibbonControl();
            this.rpHome = new DevComponents.DotNetBar.RibbonPanel();
            this.rbMisc = new DevComponents.DotNetBar.RibbonBar();
            this.butTools = new DevComponents.DotNetBar.ButtonItem();
            this.butOptions = new DevComponents.DotNetBar.ButtonItem();
            this.butSystemInfo = new DevComponents.DotNetBar.ButtonItem();
            this.butHelp = new DevComponents.DotNetBar.ButtonItem();
            this.butManual = new DevComponents.DotNetBar.ButtonItem();
            this.butForum = new DevComponents.DotNetBar.ButtonItem();
            this.butSupport = new DevComponents.DotNetBar.ButtonItem();
            this.butSuvey = new DevComponents.DotNetBar.ButtonItem();
            this.butResetHintDialogs = new DevComponents.DotNetBar.ButtonItem();
            this.butAbout = new DevComponents.DotNetBar.ButtonItem();
            this.rbRevisions = new DevComponents.DotNetBar.RibbonBar();
            this.butAdd = new DevComponents.DotNetBar.ButtonItem();
            this.butExtract = new DevComponents.DotNetBar.ButtonItem();
            this.butExtractSingle = new DevComponents.DotNetBar.ButtonItem();
            this.butExtractMulti = new DevComponents.DotNetBar.ButtonItem();
            this.butOpenRevision = new DevComponents.DotNetBar.ButtonItem();
            this.butOpenAssociated = new DevComponents.DotNetBar.ButtonItem();
            this.butOpenTextEditor = new DevComponents.DotNetBar.ButtonItem();
            this.butUndo = new DevComponents.DotNetBar.ButtonItem();
            this.butDescription = new DevComponents.DotNetBar.ButtonItem();
            this.butDiff = new DevComponents.DotNetBar.ButtonItem();
            this.butDiff2 = new DevComponents.DotNetBar.ButtonItem();
            this.butDiffFile = new DevComponents.DotNetBar.ButtonItem();
            this.butDelete = new DevComponents.DotNetBar.ButtonItem();
            this.butFind = new DevComponents.DotNetBar.ButtonItem();
            this.butFindRevisions = new DevComponents.DotNetBar.ButtonItem();
            this.butFindDiffs = new DevComponents.DotNetBar.ButtonItem();
            this.rbArchive = new DevComponents.DotNetBar.RibbonBar();
            this.butNew = new DevComponents.DotNetBar.ButtonItem();
            this.butOpen = new DevComponents.DotNetBar.ButtonItem();
            this.butRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.butPurge = new DevComponents.DotNetBar.ButtonItem();
            this.butIntegrityCheck = new DevComponents.DotNetBar.ButtonItem();
            this.rtHome = new DevComponents.DotNetBar.RibbonTabItem();
            this.butColorScheme = new DevComponents.DotNetBar.ButtonItem();
            this.butColorSchemeBlue = new DevComponents.DotNetBar.ButtonItem();
            this.butColorSchemeBlack = new DevComponents.DotNetBar.ButtonItem();
            this.butColorSchemeSilver = new DevComponents.DotNetBar.ButtonItem();
            this.butStyleOffice2013 = new DevComponents.DotNetBar.ButtonItem();
            this.butStyleWindows7Blue = new DevComponents.DotNetBar.ButtonItem();
            this.butColorSchemeOffice2007Blue = new DevComponents.DotNetBar.ButtonItem();
            this.butColorSchemeOffice2007Black = new DevComponents.DotNetBar.ButtonItem();
            this.butColorSchemeOffice2007Silver = new DevComponents.DotNetBar.ButtonItem();
            this.butStyleGlass = new DevComponents.DotNetBar.ButtonItem();
            this.butOnTop = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.office2007StartButton = new DevComponents.DotNetBar.Office2007StartButton();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.butNewStart = new DevComponents.DotNetBar.ButtonItem();
            this.butOpenStart = new DevComponents.DotNetBar.ButtonItem();
            this.butClose = new DevComponents.DotNetBar.ButtonItem();
            this.gcFileHistory = new DevComponents.DotNetBar.GalleryContainer();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.butOptionsStart = new DevComponents.DotNetBar.ButtonItem();
            this.butExitStart = new DevComponents.DotNetBar.ButtonItem();
            this.StatusBar = new DevComponents.DotNetBar.Bar();
            this.labStatus = new DevComponents.DotNetBar.LabelItem();
            this.panelMain = new TORTALIX.WinControls.AdvancedPanel();
            this.pnlHeader = new TORTALIX.WinControls.AdvancedPanel();
            this.lnkWhatChangedThisYear = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.lnkWhatChangedThisMonth = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.lnkWhatChangedThisWeek = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.lnkWhatChangedToday = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.lnkDiffLatestChange = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.lnkDiffToLatestFile = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.labArchiveSize = new TORTALIX.WinControls.AdvancedLabel();
            this.labLatestFile = new TORTALIX.WinControls.AdvancedLabel();
            this.vtRevisions = new RevisionsDisplayTree();
            this.tcRevision = new Infralution.Controls.VirtualTree.Column();
            this.tcAdded = new Infralution.Controls.VirtualTree.Column();
            this.tcModified = new Infralution.Controls.VirtualTree.Column();
            this.tcSize = new Infralution.Controls.VirtualTree.Column();
            this.tcFileName = new Infralution.Controls.VirtualTree.Column();
            this.cmsMain = new TORTALIX.WinControls.AdvancedContextMenuStrip();
            this.miExtract = new System.Windows.Forms.ToolStripMenuItem();
            this.miExtractMulti = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miOpenRevision = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpenTextEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.miDescription = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.miDiff = new System.Windows.Forms.ToolStripMenuItem();
            this.miDiffFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.sttMain = new DevComponents.DotNetBar.SuperTooltip();
            this.butVersionNotes = new DevComponents.DotNetBar.ButtonItem();
            this.butPrivacyPolicy = new DevComponents.DotNetBar.ButtonItem();
            this.RibbonControl.SuspendLayout();
            this.rpHome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatusBar)).BeginInit();
            this.panelMain.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vtRevisions)).BeginInit();
            this.cmsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RibbonControl.CaptionVisible = true;
            this.RibbonControl.Controls.Add(this.rpHome);
            this.RibbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.RibbonControl.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rtHome,
            this.butColorScheme,
            this.butOnTop});
            this.RibbonControl.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.RibbonControl.Location = new System.Drawing.Point(5, 1);
            this.RibbonControl.MouseWheelTabScrollEnabled = false;
            this.RibbonControl.Name = "RibbonControl";
            this.RibbonControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.RibbonControl.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.qatCustomizeItem1,
            this.office2007StartButton});
            this.RibbonControl.Size = new System.Drawing.Size(911, 148);
            this.RibbonControl.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RibbonControl.SystemText.MaximizeRibbonText = "&Maximize the Ribbon";
            this.RibbonControl.SystemText.MinimizeRibbonText = "Mi&nimize the Ribbon";
            this.RibbonControl.SystemText.QatAddItemText = "&Add to Quick Access Toolbar";
            this.RibbonControl.SystemText.QatCustomizeMenuLabel = "<b>Customize Quick Access Toolbar</b>";
            this.RibbonControl.SystemText.QatCustomizeText = "&Customize Quick Access Toolbar...";
            this.RibbonControl.SystemText.QatDialogAddButton = "&Add >>";
            this.RibbonControl.SystemText.QatDialogCancelButton = "Cancel";
            this.RibbonControl.SystemText.QatDialogCaption = "Customize Quick Access Toolbar";
            this.RibbonControl.SystemText.QatDialogCategoriesLabel = "&Choose commands from:";
            this.RibbonControl.SystemText.QatDialogOkButton = "OK";
            this.RibbonControl.SystemText.QatDialogPlacementCheckbox = "&Place Quick Access Toolbar below the Ribbon";
            this.RibbonControl.SystemText.QatDialogRemoveButton = "&Remove";
            this.RibbonControl.SystemText.QatPlaceAboveRibbonText = "&Place Quick Access Toolbar above the Ribbon";
            this.RibbonControl.SystemText.QatPlaceBelowRibbonText = "&Place Quick Access Toolbar below the Ribbon";
            this.RibbonControl.SystemText.QatRemoveItemText = "&Remove from Quick Access Toolbar";
            this.RibbonControl.TabGroupHeight = 14;
            this.RibbonControl.TabIndex = 26;
            this.RibbonControl.Text = "RibbonControl";
            // 
            // rpHome
            // 
            this.rpHome.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rpHome.Controls.Add(this.rbMisc);
            this.rpHome.Controls.Add(this.rbRevisions);
            this.rpHome.Controls.Add(this.rbArchive);
            this.rpHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpHome.Location = new System.Drawing.Point(0, 56);
            this.rpHome.Name = "rpHome";
            this.rpHome.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rpHome.Size = new System.Drawing.Size(911, 89);
            this.rpHome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHome.TabIndex = 1;
            // 
            // rbMisc
            // 
            this.rbMisc.AutoOverflowEnabled = true;
            this.rbMisc.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbMisc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbMisc.ContainerControlProcessDialogKey = true;
            this.rbMisc.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbMisc.DragDropSupport = true;
            this.rbMisc.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butTools,
            this.butHelp,
            this.butAbout});
            this.rbMisc.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbMisc.Location = new System.Drawing.Point(701, 0);
            this.rbMisc.Name = "rbMisc";
            this.rbMisc.Size = new System.Drawing.Size(127, 86);
            this.rbMisc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbMisc.TabIndex = 4;
            this.rbMisc.Text = "Misc";
            this.rbMisc.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbMisc.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butTools
            // 
            this.butTools.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Options32;
            this.butTools.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butTools.Name = "butTools";
            this.butTools.SplitButton = true;
            this.butTools.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butOptions,
            this.butSystemInfo});
            this.butTools.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butTools, new DevComponents.DotNetBar.SuperTooltipInfo("Tools, Options", "", "Settings for this application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butTools.Text = "Tools";
            this.butTools.Click += new System.EventHandler(this.butTools_Click);
            // 
            // butOptions
            // 
            this.butOptions.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Options16;
            this.butOptions.Name = "butOptions";
            this.sttMain.SetSuperTooltip(this.butOptions, new DevComponents.DotNetBar.SuperTooltipInfo("Options", "", "Settings for this application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOptions.Text = "Options";
            this.butOptions.Click += new System.EventHandler(this.butOptions_Click);
            // 
            // butSystemInfo
            // 
            this.butSystemInfo.BeginGroup = true;
            this.butSystemInfo.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.SystemInfo16;
            this.butSystemInfo.Name = "butSystemInfo";
            this.sttMain.SetSuperTooltip(this.butSystemInfo, new DevComponents.DotNetBar.SuperTooltipInfo("System info", "", "Info about the software and your setup etc", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSystemInfo.Text = "System info";
            this.butSystemInfo.Click += new System.EventHandler(this.butSystemInfo_Click);
            // 
            // butHelp
            // 
            this.butHelp.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Help32;
            this.butHelp.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHelp.Name = "butHelp";
            this.butHelp.SplitButton = true;
            this.butHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butManual,
            this.butVersionNotes,
            this.butForum,
            this.butSupport,
            this.butPrivacyPolicy,
            this.butSuvey,
            this.butResetHintDialogs});
            this.butHelp.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butHelp, new DevComponents.DotNetBar.SuperTooltipInfo("Help, Read manual", "", "Read the help file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // butManual
            // 
            this.butManual.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Help16;
            this.butManual.Name = "butManual";
            this.sttMain.SetSuperTooltip(this.butManual, new DevComponents.DotNetBar.SuperTooltipInfo("Read manual", "", "Read help file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butManual.Text = "Read manual";
            this.butManual.Click += new System.EventHandler(this.butManual_Click);
            // 
            // butForum
            // 
            this.butForum.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Forum16;
            this.butForum.Name = "butForum";
            this.sttMain.SetSuperTooltip(this.butForum, new DevComponents.DotNetBar.SuperTooltipInfo("User forum", "", "Get support in the user forum and chat to other users", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butForum.Text = "User forum";
            this.butForum.Click += new System.EventHandler(this.butForum_Click);
            // 
            // butSupport
            // 
            this.butSupport.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.EmailSupport16;
            this.butSupport.Name = "butSupport";
            this.sttMain.SetSuperTooltip(this.butSupport, new DevComponents.DotNetBar.SuperTooltipInfo("Contact support", "", "Send an email to support", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSupport.Text = "Contact support";
            this.butSupport.Click += new System.EventHandler(this.butSupport_Click);
            // 
            // butSuvey
            // 
            this.butSuvey.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Survey16;
            this.butSuvey.Name = "butSuvey";
            this.sttMain.SetSuperTooltip(this.butSuvey, new DevComponents.DotNetBar.SuperTooltipInfo("Answer survey", "", "Tell us how we can make this software better", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSuvey.Text = "Answer survey";
            this.butSuvey.Click += new System.EventHandler(this.butSuvey_Click);
            // 
            // butResetHintDialogs
            // 
            this.butResetHintDialogs.BeginGroup = true;
            this.butResetHintDialogs.Name = "butResetHintDialogs";
            this.sttMain.SetSuperTooltip(this.butResetHintDialogs, new DevComponents.DotNetBar.SuperTooltipInfo("Reset hint dialogs", "", "Make all of the popup help windows appear again to help the beginner user.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butResetHintDialogs.Text = "Reset hint dialogs";
            this.butResetHintDialogs.Click += new System.EventHandler(this.butResetHintDialogs_Click);
            // 
            // butAbout
            // 
            this.butAbout.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Logo32;
            this.butAbout.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butAbout.Name = "butAbout";
            this.butAbout.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butAbout, new DevComponents.DotNetBar.SuperTooltipInfo("About", "", "Software version and license etc", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butAbout.Text = "About";
            this.butAbout.Click += new System.EventHandler(this.butAbout_Click);
            // 
            // rbRevisions
            // 
            this.rbRevisions.AutoOverflowEnabled = true;
            this.rbRevisions.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbRevisions.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbRevisions.ContainerControlProcessDialogKey = true;
            this.rbRevisions.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbRevisions.DragDropSupport = true;
            this.rbRevisions.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butAdd,
            this.butExtract,
            this.butOpenRevision,
            this.butUndo,
            this.butDescription,
            this.butDiff,
            this.butDelete,
            this.butFind});
            this.rbRevisions.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbRevisions.Location = new System.Drawing.Point(235, 0);
            this.rbRevisions.Name = "rbRevisions";
            this.rbRevisions.Size = new System.Drawing.Size(466, 86);
            this.rbRevisions.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbRevisions.TabIndex = 1;
            this.rbRevisions.Text = "Revisions";
            this.rbRevisions.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbRevisions.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butAdd
            // 
            this.butAdd.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.AddRevision32;
            this.butAdd.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butAdd.Name = "butAdd";
            this.butAdd.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butAdd, new DevComponents.DotNetBar.SuperTooltipInfo("Add", "", "Add a new revision to the archive.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butAdd.Text = "Add";
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butExtract
            // 
            this.butExtract.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Extract32;
            this.butExtract.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExtract.Name = "butExtract";
            this.butExtract.SplitButton = true;
            this.butExtract.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExtractSingle,
            this.butExtractMulti});
            this.butExtract.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butExtract, new DevComponents.DotNetBar.SuperTooltipInfo("Extract", "", "Extract the selected revision from the archive.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butExtract.Text = "Extract";
            this.butExtract.Click += new System.EventHandler(this.butExtract_Click);
            // 
            // butExtractSingle
            // 
            this.butExtractSingle.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Extract16;
            this.butExtractSingle.Name = "butExtractSingle";
            this.sttMain.SetSuperTooltip(this.butExtractSingle, new DevComponents.DotNetBar.SuperTooltipInfo("Extract revision", "", "Extract the selected revision from the archive.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butExtractSingle.Text = "Extract revision";
            this.butExtractSingle.Click += new System.EventHandler(this.butExtractSingle_Click);
            // 
            // butExtractMulti
            // 
            this.butExtractMulti.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Extract16;
            this.butExtractMulti.Name = "butExtractMulti";
            this.sttMain.SetSuperTooltip(this.butExtractMulti, new DevComponents.DotNetBar.SuperTooltipInfo("Extract multiple revisions", "", "Extract all selected revisions from the archive into a folder.", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.butExtractMulti.Text = "Extract multiple revisions";
            this.butExtractMulti.Click += new System.EventHandler(this.butExtractMulti_Click);
            // 
            // butOpenRevision
            // 
            this.butOpenRevision.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.OpenRevision32;
            this.butOpenRevision.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butOpenRevision.Name = "butOpenRevision";
            this.butOpenRevision.SplitButton = true;
            this.butOpenRevision.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butOpenAssociated,
            this.butOpenTextEditor});
            this.butOpenRevision.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butOpenRevision, new DevComponents.DotNetBar.SuperTooltipInfo("Open", "", "Open the selected revision with the associated application.  This will extract the revision to a temp file first.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOpenRevision.Text = "Open";
            this.butOpenRevision.Click += new System.EventHandler(this.butOpenRevision_Click);
            // 
            // butOpenAssociated
            // 
            this.butOpenAssociated.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.OpenRevision16;
            this.butOpenAssociated.Name = "butOpenAssociated";
            this.sttMain.SetSuperTooltip(this.butOpenAssociated, new DevComponents.DotNetBar.SuperTooltipInfo("Open with associated app", "", "Open the selected revision with the associated application.  This will extract the revision to a temp file first.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOpenAssociated.Text = "Open with associated app";
            this.butOpenAssociated.Click += new System.EventHandler(this.butOpenAssociated_Click);
            // 
            // butOpenTextEditor
            // 
            this.butOpenTextEditor.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.OpenRevision16;
            this.butOpenTextEditor.Name = "butOpenTextEditor";
            this.sttMain.SetSuperTooltip(this.butOpenTextEditor, new DevComponents.DotNetBar.SuperTooltipInfo("Open with text editor", "", "Open the selected revision with the text editor.  This will extract the revision to a temp file first.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOpenTextEditor.Text = "Open with text editor";
            this.butOpenTextEditor.Click += new System.EventHandler(this.butOpenTextEditor_Click);
            // 
            // butUndo
            // 
            this.butUndo.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Undo32;
            this.butUndo.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butUndo.Name = "butUndo";
            this.butUndo.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butUndo, new DevComponents.DotNetBar.SuperTooltipInfo("Undo", "", "Undo to the selected revision by extracting the revision to the original file location.  Any revisions above this point will be deleted.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butUndo.Text = "Undo";
            this.butUndo.Click += new System.EventHandler(this.butUndo_Click);
            // 
            // butDescription
            // 
            this.butDescription.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Edit32;
            this.butDescription.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butDescription.Name = "butDescription";
            this.butDescription.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butDescription, new DevComponents.DotNetBar.SuperTooltipInfo("Edit description", "", "Edit the text description for the selected revision.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butDescription.Text = "Edit description";
            this.butDescription.Click += new System.EventHandler(this.butDescription_Click);
            // 
            // butDiff
            // 
            this.butDiff.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.TORTALIXDiff32;
            this.butDiff.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butDiff.Name = "butDiff";
            this.butDiff.SplitButton = true;
            this.butDiff.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butDiff2,
            this.butDiffFile});
            this.butDiff.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butDiff, new DevComponents.DotNetBar.SuperTooltipInfo("Differences", "", "Compare the two selected revisions or if one revision is selected compare to the file on disk.  If the file on disk does not exist, select a file.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butDiff.Text = "Differences";
            this.butDiff.Click += new System.EventHandler(this.butDiff_Click);
            // 
            // butDiff2
            // 
            this.butDiff2.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.TORTALIXDiff16;
            this.butDiff2.Name = "butDiff2";
            this.sttMain.SetSuperTooltip(this.butDiff2, new DevComponents.DotNetBar.SuperTooltipInfo("Differences", "", "Compare the two selected revisions or if one revision is selected compare to the file on disk.  If the file on disk does not exist, select a file.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butDiff2.Text = "Differences";
            this.butDiff2.Click += new System.EventHandler(this.butDiff2_Click);
            // 
            // butDiffFile
            // 
            this.butDiffFile.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.TORTALIXDiff16;
            this.butDiffFile.Name = "butDiffFile";
            this.sttMain.SetSuperTooltip(this.butDiffFile, new DevComponents.DotNetBar.SuperTooltipInfo("Differences against selected file", "", "Compare the selected revision against a file you select.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butDiffFile.Text = "Differences against selected file";
            this.butDiffFile.Click += new System.EventHandler(this.butDiffFile_Click);
            // 
            // butDelete
            // 
            this.butDelete.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.DeleteRevision32;
            this.butDelete.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butDelete.Name = "butDelete";
            this.butDelete.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butDelete, new DevComponents.DotNetBar.SuperTooltipInfo("Delete", "", "Delete the selected revisions from the archive.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butDelete.Text = "Delete";
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // butFind
            // 
            this.butFind.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Find32;
            this.butFind.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butFind.Name = "butFind";
            this.butFind.SplitButton = true;
            this.butFind.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butFindRevisions,
            this.butFindDiffs});
            this.butFind.SubItemsExpandWidth = 14;
            this.butFind.Text = "Find";
            this.butFind.Click += new System.EventHandler(this.butFind_Click);
            // 
            // butFindRevisions
            // 
            this.butFindRevisions.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Find16;
            this.butFindRevisions.Name = "butFindRevisions";
            this.butFindRevisions.Text = "Find text in revisions";
            this.butFindRevisions.Click += new System.EventHandler(this.butFindRevisions_Click);
            // 
            // butFindDiffs
            // 
            this.butFindDiffs.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Find16;
            this.butFindDiffs.Name = "butFindDiffs";
            this.butFindDiffs.Text = "Find text in diffs between revisions";
            this.butFindDiffs.Click += new System.EventHandler(this.butFindDiffs_Click);
            // 
            // rbArchive
            // 
            this.rbArchive.AutoOverflowEnabled = true;
            this.rbArchive.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbArchive.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbArchive.ContainerControlProcessDialogKey = true;
            this.rbArchive.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbArchive.DragDropSupport = true;
            this.rbArchive.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butNew,
            this.butOpen,
            this.butRefresh,
            this.butPurge,
            this.butIntegrityCheck});
            this.rbArchive.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.rbArchive.Location = new System.Drawing.Point(3, 0);
            this.rbArchive.Name = "rbArchive";
            this.rbArchive.Size = new System.Drawing.Size(232, 86);
            this.rbArchive.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbArchive.TabIndex = 0;
            this.rbArchive.Text = "Archive";
            this.rbArchive.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbArchive.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butNew
            // 
            this.butNew.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Clear32;
            this.butNew.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butNew.Name = "butNew";
            this.butNew.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butNew, new DevComponents.DotNetBar.SuperTooltipInfo("New archive", "", "Create a new archive", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butNew.Text = "&New archive";
            this.butNew.Click += new System.EventHandler(this.butNew_Click);
            // 
            // butOpen
            // 
            this.butOpen.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Open32;
            this.butOpen.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butOpen.Name = "butOpen";
            this.butOpen.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butOpen, new DevComponents.DotNetBar.SuperTooltipInfo("Open archive", "", "Open an existing archive", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOpen.Text = "&Open archive";
            this.butOpen.Click += new System.EventHandler(this.butOpen_Click);
            // 
            // butRefresh
            // 
            this.butRefresh.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Refresh32;
            this.butRefresh.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butRefresh.Name = "butRefresh";
            this.butRefresh.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butRefresh, new DevComponents.DotNetBar.SuperTooltipInfo("Refresh view", "", "Re-read the archive file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butRefresh.Text = "&Refresh view";
            this.butRefresh.Click += new System.EventHandler(this.butRefresh_Click);
            // 
            // butPurge
            // 
            this.butPurge.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Purge32;
            this.butPurge.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPurge.Name = "butPurge";
            this.butPurge.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butPurge, new DevComponents.DotNetBar.SuperTooltipInfo("Purge archive", "", "Remove revisions from the archive according to criteria you specify to make the archive smaller.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butPurge.Text = "&Purge archive";
            this.butPurge.Click += new System.EventHandler(this.butPurge_Click);
            // 
            // butIntegrityCheck
            // 
            this.butIntegrityCheck.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.IntegrityCheck32;
            this.butIntegrityCheck.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butIntegrityCheck.Name = "butIntegrityCheck";
            this.butIntegrityCheck.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butIntegrityCheck, new DevComponents.DotNetBar.SuperTooltipInfo("Integrity check", "", "Make sure that all of the revisions can be extracted ok.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butIntegrityCheck.Text = "&Integrity check";
            this.butIntegrityCheck.Click += new System.EventHandler(this.butIntegrityCheck_Click);
            // 
            // rtHome
            // 
            this.rtHome.Checked = true;
            this.rtHome.Name = "rtHome";
            this.rtHome.Panel = this.rpHome;
            this.rtHome.Text = "Home";
            // 
            // butColorScheme
            // 
            this.butColorScheme.AutoExpandOnClick = true;
            this.butColorScheme.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Colors16;
            this.butColorScheme.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.butColorScheme.Name = "butColorScheme";
            this.butColorScheme.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butColorSchemeBlue,
            this.butColorSchemeBlack,
            this.butColorSchemeSilver,
            this.butStyleOffice2013,
            this.butStyleWindows7Blue,
            this.butColorSchemeOffice2007Blue,
            this.butColorSchemeOffice2007Black,
            this.butColorSchemeOffice2007Silver,
            this.butStyleGlass});
            this.butColorScheme.Text = "Color scheme";
            // 
            // butColorSchemeBlue
            // 
            this.butColorSchemeBlue.Name = "butColorSchemeBlue";
            this.butColorSchemeBlue.Text = "Office 2010 Blue";
            this.butColorSchemeBlue.Click += new System.EventHandler(this.butColorSchemeBlue_Click);
            // 
            // butColorSchemeBlack
            // 
            this.butColorSchemeBlack.Name = "butColorSchemeBlack";
            this.butColorSchemeBlack.Text = "Office 2010 Black";
            this.butColorSchemeBlack.Click += new System.EventHandler(this.butColorSchemeBlack_Click);
            // 
            // butColorSchemeSilver
            // 
            this.butColorSchemeSilver.Name = "butColorSchemeSilver";
            this.butColorSchemeSilver.Text = "Office 2010 Silver";
            this.butColorSchemeSilver.Click += new System.EventHandler(this.butColorSchemeSilver_Click);
            // 
            // butStyleOffice2013
            // 
            this.butStyleOffice2013.Name = "butStyleOffice2013";
            this.butStyleOffice2013.Text = "Office 2013";
            this.butStyleOffice2013.Click += new System.EventHandler(this.butStyleOffice2013_Click);
            // 
            // butStyleWindows7Blue
            // 
            this.butStyleWindows7Blue.Name = "butStyleWindows7Blue";
            this.butStyleWindows7Blue.Text = "Windows 7 Blue";
            this.butStyleWindows7Blue.Click += new System.EventHandler(this.butStyleWindows7Blue_Click);
            // 
            // butColorSchemeOffice2007Blue
            // 
            this.butColorSchemeOffice2007Blue.Name = "butColorSchemeOffice2007Blue";
            this.butColorSchemeOffice2007Blue.Text = "Office 2007 Blue";
            this.butColorSchemeOffice2007Blue.Click += new System.EventHandler(this.butColorSchemeOffice2007Blue_Click);
            // 
            // butColorSchemeOffice2007Black
            // 
            this.butColorSchemeOffice2007Black.Name = "butColorSchemeOffice2007Black";
            this.butColorSchemeOffice2007Black.Text = "Office 2007 Black";
            this.butColorSchemeOffice2007Black.Click += new System.EventHandler(this.butColorSchemeOffice2007Black_Click);
            // 
            // butColorSchemeOffice2007Silver
            // 
            this.butColorSchemeOffice2007Silver.Name = "butColorSchemeOffice2007Silver";
            this.butColorSchemeOffice2007Silver.Text = "Office 2007 Silver";
            this.butColorSchemeOffice2007Silver.Click += new System.EventHandler(this.butColorSchemeOffice2007Silver_Click);
            // 
            // butStyleGlass
            // 
            this.butStyleGlass.BeginGroup = true;
            this.butStyleGlass.Name = "butStyleGlass";
            this.butStyleGlass.Text = "Glass";
            this.butStyleGlass.Click += new System.EventHandler(this.butStyleGlass_Click);
            // 
            // butOnTop
            // 
            this.butOnTop.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Pin16;
            this.butOnTop.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.butOnTop.Name = "butOnTop";
            this.sttMain.SetSuperTooltip(this.butOnTop, new DevComponents.DotNetBar.SuperTooltipInfo("Stay on top", "", "Pin the window so it stays on top of other windows", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, false, new System.Drawing.Size(0, 0)));
            this.butOnTop.Text = "Stay on top";
            this.butOnTop.Click += new System.EventHandler(this.butOnTop_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            // 
            // office2007StartButton
            // 
            this.office2007StartButton.AutoExpandOnClick = true;
            this.office2007StartButton.CanCustomize = false;
            this.office2007StartButton.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.office2007StartButton.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.TORTALIXRevisionArchive32;
            this.office2007StartButton.ImagePaddingHorizontal = 2;
            this.office2007StartButton.ImagePaddingVertical = 2;
            this.office2007StartButton.Name = "office2007StartButton";
            this.office2007StartButton.ShowSubItems = false;
            this.office2007StartButton.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
            this.office2007StartButton.Text = "&File";
            this.office2007StartButton.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.office2007StartButton_PopupOpen);
            // 
            // itemContainer1
            // 
            this.itemContainer1.BackgroundStyle.Class = "RibbonFileMenuContainer";
            this.itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer2,
            this.itemContainer4});
            this.itemContainer1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer2
            // 
            this.itemContainer2.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            this.itemContainer2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer2.ItemSpacing = 0;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3,
            this.gcFileHistory});
            this.itemContainer2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer3
            // 
            this.itemContainer3.BackgroundStyle.Class = "RibbonFileMenuColumnOneContainer";
            this.itemContainer3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butNewStart,
            this.butOpenStart,
            this.butClose});
            this.itemContainer3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butNewStart
            // 
            this.butNewStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butNewStart.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Clear32;
            this.butNewStart.Name = "butNewStart";
            this.butNewStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butNewStart, new DevComponents.DotNetBar.SuperTooltipInfo("New archive", "", "Create a new archive", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butNewStart.Text = "New archive";
            this.butNewStart.Click += new System.EventHandler(this.butNewStart_Click);
            // 
            // butOpenStart
            // 
            this.butOpenStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butOpenStart.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Open32;
            this.butOpenStart.Name = "butOpenStart";
            this.butOpenStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butOpenStart, new DevComponents.DotNetBar.SuperTooltipInfo("Open archive", "", "Open an existing archive", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOpenStart.Text = "Open archive";
            this.butOpenStart.Click += new System.EventHandler(this.butOpenStart_Click);
            // 
            // butClose
            // 
            this.butClose.BeginGroup = true;
            this.butClose.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butClose.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Close32;
            this.butClose.Name = "butClose";
            this.sttMain.SetSuperTooltip(this.butClose, new DevComponents.DotNetBar.SuperTooltipInfo("Close", "", "Close this application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butClose.Text = "Close";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // gcFileHistory
            // 
            this.gcFileHistory.BackgroundStyle.Class = "RibbonFileMenuColumnTwoContainer";
            this.gcFileHistory.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gcFileHistory.EnableGalleryPopup = false;
            this.gcFileHistory.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.gcFileHistory.MinimumSize = new System.Drawing.Size(400, 300);
            this.gcFileHistory.MultiLine = false;
            this.gcFileHistory.Name = "gcFileHistory";
            this.gcFileHistory.PopupUsesStandardScrollbars = false;
            this.gcFileHistory.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem8});
            this.gcFileHistory.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // labelItem8
            // 
            this.labelItem8.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.labelItem8.BorderType = DevComponents.DotNetBar.eBorderType.Etched;
            this.labelItem8.CanCustomize = false;
            this.labelItem8.Name = "labelItem8";
            this.labelItem8.PaddingBottom = 2;
            this.labelItem8.PaddingTop = 2;
            this.labelItem8.Stretch = true;
            this.labelItem8.Text = "Recent Archives";
            // 
            // itemContainer4
            // 
            this.itemContainer4.BackgroundStyle.Class = "RibbonFileMenuBottomContainer";
            this.itemContainer4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer4.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butOptionsStart,
            this.butExitStart});
            this.itemContainer4.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butOptionsStart
            // 
            this.butOptionsStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butOptionsStart.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.butOptionsStart.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Options16;
            this.butOptionsStart.Name = "butOptionsStart";
            this.butOptionsStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butOptionsStart, new DevComponents.DotNetBar.SuperTooltipInfo("Options", "", "Settings for this application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOptionsStart.Text = "Opt&ions";
            this.butOptionsStart.Click += new System.EventHandler(this.butOptions_Click);
            // 
            // butExitStart
            // 
            this.butExitStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butExitStart.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.butExitStart.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Cancel16;
            this.butExitStart.Name = "butExitStart";
            this.butExitStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butExitStart, new DevComponents.DotNetBar.SuperTooltipInfo("Exit", "", "Exit this application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butExitStart.Text = "E&xit";
            this.butExitStart.Click += new System.EventHandler(this.butExitStart_Click);
            // 
            // StatusBar
            // 
            this.StatusBar.AccessibleDescription = "DotNetBar Bar (StatusBar)";
            this.StatusBar.AccessibleName = "DotNetBar Bar";
            this.StatusBar.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.StatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusBar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.StatusBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.StatusBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labStatus});
            this.StatusBar.Location = new System.Drawing.Point(5, 555);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(911, 19);
            this.StatusBar.Stretch = true;
            this.StatusBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.StatusBar.TabIndex = 27;
            this.StatusBar.TabStop = false;
            this.StatusBar.Text = "Status bar";
            // 
            // labStatus
            // 
            this.labStatus.Name = "labStatus";
            this.labStatus.Text = "Status";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.pnlHeader);
            this.panelMain.Controls.Add(this.vtRevisions);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(5, 149);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(911, 406);
            this.panelMain.TabIndex = 29;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.SystemColors.Window;
            this.pnlHeader.Controls.Add(this.lnkWhatChangedThisYear);
            this.pnlHeader.Controls.Add(this.lnkWhatChangedThisMonth);
            this.pnlHeader.Controls.Add(this.lnkWhatChangedThisWeek);
            this.pnlHeader.Controls.Add(this.lnkWhatChangedToday);
            this.pnlHeader.Controls.Add(this.lnkDiffLatestChange);
            this.pnlHeader.Controls.Add(this.lnkDiffToLatestFile);
            this.pnlHeader.Controls.Add(this.labArchiveSize);
            this.pnlHeader.Controls.Add(this.labLatestFile);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(911, 77);
            this.pnlHeader.TabIndex = 1;
            // 
            // lnkWhatChangedThisYear
            // 
            this.lnkWhatChangedThisYear.AutoSize = true;
            this.lnkWhatChangedThisYear.Location = new System.Drawing.Point(555, 52);
            this.lnkWhatChangedThisYear.Name = "lnkWhatChangedThisYear";
            this.lnkWhatChangedThisYear.Size = new System.Drawing.Size(120, 13);
            this.sttMain.SetSuperTooltip(this.lnkWhatChangedThisYear, new DevComponents.DotNetBar.SuperTooltipInfo("What changed this year", "", resources.GetString("lnkWhatChangedThisYear.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.lnkWhatChangedThisYear.TabIndex = 7;
            this.lnkWhatChangedThisYear.TabStop = true;
            this.lnkWhatChangedThisYear.Text = "What changed this year";
            this.lnkWhatChangedThisYear.Visible = false;
            this.lnkWhatChangedThisYear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWhatChangedThisYear_LinkClicked);
            // 
            // lnkWhatChangedThisMonth
            // 
            this.lnkWhatChangedThisMonth.AutoSize = true;
            this.lnkWhatChangedThisMonth.Location = new System.Drawing.Point(420, 52);
            this.lnkWhatChangedThisMonth.Name = "lnkWhatChangedThisMonth";
            this.lnkWhatChangedThisMonth.Size = new System.Drawing.Size(129, 13);
            this.sttMain.SetSuperTooltip(this.lnkWhatChangedThisMonth, new DevComponents.DotNetBar.SuperTooltipInfo("What changed this month", "", resources.GetString("lnkWhatChangedThisMonth.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.lnkWhatChangedThisMonth.TabIndex = 6;
            this.lnkWhatChangedThisMonth.TabStop = true;
            this.lnkWhatChangedThisMonth.Text = "What changed this month";
            this.lnkWhatChangedThisMonth.Visible = false;
            this.lnkWhatChangedThisMonth.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWhatChangedThisMonth_LinkClicked);
            // 
            // lnkWhatChangedThisWeek
            // 
            this.lnkWhatChangedThisWeek.AutoSize = true;
            this.lnkWhatChangedThisWeek.Location = new System.Drawing.Point(288, 52);
            this.lnkWhatChangedThisWeek.Name = "lnkWhatChangedThisWeek";
            this.lnkWhatChangedThisWeek.Size = new System.Drawing.Size(126, 13);
            this.sttMain.SetSuperTooltip(this.lnkWhatChangedThisWeek, new DevComponents.DotNetBar.SuperTooltipInfo("What changed this week", "", resources.GetString("lnkWhatChangedThisWeek.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.lnkWhatChangedThisWeek.TabIndex = 5;
            this.lnkWhatChangedThisWeek.TabStop = true;
            this.lnkWhatChangedThisWeek.Text = "What changed this week";
            this.lnkWhatChangedThisWeek.Visible = false;
            this.lnkWhatChangedThisWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWhatChangedThisWeek_LinkClicked);
            // 
            // lnkWhatChangedToday
            // 
            this.lnkWhatChangedToday.AutoSize = true;
            this.lnkWhatChangedToday.Location = new System.Drawing.Point(175, 52);
            this.lnkWhatChangedToday.Name = "lnkWhatChangedToday";
            this.lnkWhatChangedToday.Size = new System.Drawing.Size(107, 13);
            this.sttMain.SetSuperTooltip(this.lnkWhatChangedToday, new DevComponents.DotNetBar.SuperTooltipInfo("What changed today", "", resources.GetString("lnkWhatChangedToday.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.lnkWhatChangedToday.TabIndex = 4;
            this.lnkWhatChangedToday.TabStop = true;
            this.lnkWhatChangedToday.Text = "What changed today";
            this.lnkWhatChangedToday.Visible = false;
            this.lnkWhatChangedToday.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWhatChangedToday_LinkClicked);
            // 
            // lnkDiffLatestChange
            // 
            this.lnkDiffLatestChange.AutoSize = true;
            this.lnkDiffLatestChange.Location = new System.Drawing.Point(89, 52);
            this.lnkDiffLatestChange.Name = "lnkDiffLatestChange";
            this.lnkDiffLatestChange.Size = new System.Drawing.Size(75, 13);
            this.sttMain.SetSuperTooltip(this.lnkDiffLatestChange, new DevComponents.DotNetBar.SuperTooltipInfo("Diff top 2 revisions", "", "Show what the latest change is by comparing the file on disk with the second revision from the top of the archive.\r\n\r\nIf the file on disk does not exist this will compare the top two revisions.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.lnkDiffLatestChange.TabIndex = 3;
            this.lnkDiffLatestChange.TabStop = true;
            this.lnkDiffLatestChange.Text = "Latest change";
            this.lnkDiffLatestChange.Visible = false;
            this.lnkDiffLatestChange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDiffLatestChange_LinkClicked);
            // 
            // lnkDiffToLatestFile
            // 
            this.lnkDiffToLatestFile.AutoSize = true;
            this.lnkDiffToLatestFile.Location = new System.Drawing.Point(4, 52);
            this.lnkDiffToLatestFile.Name = "lnkDiffToLatestFile";
            this.lnkDiffToLatestFile.Size = new System.Drawing.Size(79, 13);
            this.sttMain.SetSuperTooltip(this.lnkDiffToLatestFile, new DevComponents.DotNetBar.SuperTooltipInfo("Diff to latest file", "", resources.GetString("lnkDiffToLatestFile.SuperTooltip"), null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.lnkDiffToLatestFile.TabIndex = 2;
            this.lnkDiffToLatestFile.TabStop = true;
            this.lnkDiffToLatestFile.Text = "Diff to latest file";
            this.lnkDiffToLatestFile.Visible = false;
            this.lnkDiffToLatestFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDiffToLatestFile_LinkClicked);
            // 
            // labArchiveSize
            // 
            this.labArchiveSize.AutoSize = true;
            this.labArchiveSize.Location = new System.Drawing.Point(4, 29);
            this.labArchiveSize.Name = "labArchiveSize";
            this.labArchiveSize.Size = new System.Drawing.Size(64, 13);
            this.labArchiveSize.TabIndex = 1;
            this.labArchiveSize.Text = "Archive size";
            // 
            // labLatestFile
            // 
            this.labLatestFile.AutoSize = true;
            this.labLatestFile.Location = new System.Drawing.Point(4, 7);
            this.labLatestFile.Name = "labLatestFile";
            this.labLatestFile.Size = new System.Drawing.Size(52, 13);
            this.labLatestFile.TabIndex = 0;
            this.labLatestFile.Text = "Latest file";
            // 
            // vtRevisions
            // 
            this.vtRevisions.AllowDrop = true;
            this.vtRevisions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vtRevisions.Columns.Add(this.tcRevision);
            this.vtRevisions.Columns.Add(this.tcAdded);
            this.vtRevisions.Columns.Add(this.tcModified);
            this.vtRevisions.Columns.Add(this.tcSize);
            this.vtRevisions.Columns.Add(this.tcFileName);
            this.vtRevisions.ContextMenuStrip = this.cmsMain;
            this.vtRevisions.ExpandOnDoubleClick = false;
            this.vtRevisions.Location = new System.Drawing.Point(0, 78);
            this.vtRevisions.MainColumn = this.tcRevision;
            this.vtRevisions.Name = "vtRevisions";
            this.vtRevisions.ShowRootRow = false;
            this.vtRevisions.Size = new System.Drawing.Size(911, 328);
            this.vtRevisions.StyleTemplate = Infralution.Controls.VirtualTree.StyleTemplate.Vista;
            this.vtRevisions.SuppressBindingExceptions = false;
            this.vtRevisions.TabIndex = 0;
            this.vtRevisions.ViewItem += new System.EventHandler(this.vtRevisions_ViewItem);
            this.vtRevisions.DeleteItem += new System.EventHandler(this.vtRevisions_DeleteItem);
            this.vtRevisions.GetRowData += new Infralution.Controls.VirtualTree.GetRowDataHandler(this.vtRevisions_GetRowData);
            this.vtRevisions.GetCellData += new Infralution.Controls.VirtualTree.GetCellDataHandler(this.vtRevisions_GetCellData);
            this.vtRevisions.GetChildren += new Infralution.Controls.VirtualTree.GetChildrenHandler(this.vtRevisions_GetChildren);
            this.vtRevisions.SelectionChanged += new System.EventHandler(this.vtRevisions_SelectionChanged);
            this.vtRevisions.Enter += new System.EventHandler(this.vtRevisions_Enter);
            // 
            // tcRevision
            // 
            this.tcRevision.Caption = "Revision";
            this.tcRevision.CellStyle.BorderWidth = 0;
            this.tcRevision.CellStyle.VertAlignment = System.Drawing.StringAlignment.Center;
            this.tcRevision.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcRevision.Movable = false;
            this.tcRevision.Name = "tcRevision";
            this.tcRevision.Sortable = false;
            this.tcRevision.Width = 70;
            // 
            // tcAdded
            // 
            this.tcAdded.Caption = "Revision added on";
            this.tcAdded.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcAdded.Name = "tcAdded";
            this.tcAdded.Sortable = false;
            this.tcAdded.Width = 130;
            // 
            // tcModified
            // 
            this.tcModified.Caption = "File modified date";
            this.tcModified.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcModified.Name = "tcModified";
            this.tcModified.Sortable = false;
            this.tcModified.Width = 130;
            // 
            // tcSize
            // 
            this.tcSize.Caption = "File size";
            this.tcSize.CellStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcSize.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Far;
            this.tcSize.Name = "tcSize";
            this.tcSize.Sortable = false;
            // 
            // tcFileName
            // 
            this.tcFileName.AutoSizePolicy = Infralution.Controls.VirtualTree.ColumnAutoSizePolicy.AutoSize;
            this.tcFileName.Caption = "Name of file added";
            this.tcFileName.HeaderStyle.HorzAlignment = System.Drawing.StringAlignment.Near;
            this.tcFileName.MinWidth = 150;
            this.tcFileName.Name = "tcFileName";
            this.tcFileName.Sortable = false;
            this.tcFileName.Width = 150;
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miExtract,
            this.miExtractMulti,
            this.toolStripMenuItem1,
            this.miOpenRevision,
            this.miOpenTextEditor,
            this.toolStripMenuItem2,
            this.miUndo,
            this.toolStripMenuItem3,
            this.miDescription,
            this.toolStripMenuItem4,
            this.miDiff,
            this.miDiffFile,
            this.toolStripMenuItem5,
            this.miDelete});
            this.cmsMain.Name = "cmsMain";
            this.cmsMain.Size = new System.Drawing.Size(240, 232);
            // 
            // miExtract
            // 
            this.miExtract.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Extract16;
            this.miExtract.Name = "miExtract";
            this.miExtract.Size = new System.Drawing.Size(239, 22);
            this.miExtract.Text = "Extract revision";
            this.miExtract.Click += new System.EventHandler(this.miExtract_Click);
            // 
            // miExtractMulti
            // 
            this.miExtractMulti.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Extract16;
            this.miExtractMulti.Name = "miExtractMulti";
            this.miExtractMulti.Size = new System.Drawing.Size(239, 22);
            this.miExtractMulti.Text = "Extract multiple revisions";
            this.miExtractMulti.Click += new System.EventHandler(this.miExtractMulti_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(236, 6);
            // 
            // miOpenRevision
            // 
            this.miOpenRevision.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.OpenRevision16;
            this.miOpenRevision.Name = "miOpenRevision";
            this.miOpenRevision.Size = new System.Drawing.Size(239, 22);
            this.miOpenRevision.Text = "Open with associated app";
            this.miOpenRevision.Click += new System.EventHandler(this.miOpenRevision_Click);
            // 
            // miOpenTextEditor
            // 
            this.miOpenTextEditor.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.OpenRevision16;
            this.miOpenTextEditor.Name = "miOpenTextEditor";
            this.miOpenTextEditor.Size = new System.Drawing.Size(239, 22);
            this.miOpenTextEditor.Text = "Open with text editor";
            this.miOpenTextEditor.Click += new System.EventHandler(this.miOpenTextEditor_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(236, 6);
            // 
            // miUndo
            // 
            this.miUndo.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Undo16;
            this.miUndo.Name = "miUndo";
            this.miUndo.Size = new System.Drawing.Size(239, 22);
            this.miUndo.Text = "Undo";
            this.miUndo.Click += new System.EventHandler(this.miUndo_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(236, 6);
            // 
            // miDescription
            // 
            this.miDescription.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Edit16;
            this.miDescription.Name = "miDescription";
            this.miDescription.Size = new System.Drawing.Size(239, 22);
            this.miDescription.Text = "Edit description";
            this.miDescription.Click += new System.EventHandler(this.miDescription_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(236, 6);
            // 
            // miDiff
            // 
            this.miDiff.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.TORTALIXDiff16;
            this.miDiff.Name = "miDiff";
            this.miDiff.Size = new System.Drawing.Size(239, 22);
            this.miDiff.Text = "Differences";
            this.miDiff.Click += new System.EventHandler(this.miDiff_Click);
            // 
            // miDiffFile
            // 
            this.miDiffFile.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.TORTALIXDiff16;
            this.miDiffFile.Name = "miDiffFile";
            this.miDiffFile.Size = new System.Drawing.Size(239, 22);
            this.miDiffFile.Text = "Differences against selected file";
            this.miDiffFile.Click += new System.EventHandler(this.miDiffFile_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(236, 6);
            // 
            // miDelete
            // 
            this.miDelete.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Delete16;
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(239, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // sttMain
            // 
            this.sttMain.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.System);
            this.sttMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.sttMain.PositionBelowControl = false;
            this.sttMain.BeforeTooltipDisplay += new DevComponents.DotNetBar.SuperTooltipEventHandler(this.sttMain_BeforeTooltipDisplay);
            // 
            // butVersionNotes
            // 
            this.butVersionNotes.Image = global::TORTALIX.RevisionArchiveApp.Properties.Resources.Help16;
            this.butVersionNotes.Name = "butVersionNotes";
            this.butVersionNotes.Text = "Whats new";
            this.butVersionNotes.Click += new System.EventHandler(this.butVersionNotes_Click);
            // 
            // butPrivacyPolicy
            // 
            this.butPrivacyPolicy.Name = "butPrivacyPolicy";
            this.butPrivacyPolicy.Text = "Privacy policy";
            this.butPrivacyPolicy.Click += new System.EventHandler(this.butPrivacyPolicy_Click);
            // 
            // RevisionArchiveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(921, 576);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.RibbonControl);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "RevisionArchiveForm";
            this.SaveForm = TORTALIX.WinControls.FormSaveType.SizeAndPosition;
            this.Text = "TORTALIX Revision Archive";
            this.RibbonControl.ResumeLayout(false);
            this.RibbonControl.PerformLayout();
            this.rpHome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StatusBar)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vtRevisions)).EndInit();
            this.cmsMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.RibbonControl RibbonControl;
        private DevComponents.DotNetBar.RibbonPanel rpHome;
        private DevComponents.DotNetBar.RibbonBar rbArchive;
        private DevComponents.DotNetBar.RibbonTabItem rtHome;
        private DevComponents.DotNetBar.Office2007StartButton office2007StartButton;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ItemContainer itemContainer2;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ButtonItem butNewStart;
        private DevComponents.DotNetBar.ButtonItem butOpenStart;
        private DevComponents.DotNetBar.GalleryContainer gcFileHistory;
        private DevComponents.DotNetBar.LabelItem labelItem8;
        private DevComponents.DotNetBar.ItemContainer itemContainer4;
        private DevComponents.DotNetBar.ButtonItem butOptionsStart;
        private DevComponents.DotNetBar.ButtonItem butExitStart;
        private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
        private DevComponents.DotNetBar.ButtonItem butNew;
        private DevComponents.DotNetBar.ButtonItem butOpen;
        private DevComponents.DotNetBar.RibbonBar rbMisc;
        private DevComponents.DotNetBar.ButtonItem butTools;
        private DevComponents.DotNetBar.ButtonItem butHelp;
        private DevComponents.DotNetBar.ButtonItem butAbout;
        private DevComponents.DotNetBar.ButtonItem butManual;
        private DevComponents.DotNetBar.ButtonItem butSupport;
        private DevComponents.DotNetBar.Bar StatusBar;
        private TORTALIX.WinControls.AdvancedPanel panelMain;
        private DevComponents.DotNetBar.ButtonItem butOptions;
        private DevComponents.DotNetBar.ButtonItem butSystemInfo;
        private DevComponents.DotNetBar.ButtonItem butClose;
        private DevComponents.DotNetBar.ButtonItem butResetHintDialogs;
        private DevComponents.DotNetBar.ButtonItem butSuvey;
        private DevComponents.DotNetBar.ButtonItem butColorScheme;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeBlue;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeBlack;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeSilver;
        private DevComponents.DotNetBar.SuperTooltip sttMain;
        private DevComponents.DotNetBar.ButtonItem butRefresh;
        private DevComponents.DotNetBar.RibbonBar rbRevisions;
        private DevComponents.DotNetBar.ButtonItem butAdd;
        private DevComponents.DotNetBar.ButtonItem butExtract;
        private DevComponents.DotNetBar.ButtonItem butUndo;
        private DevComponents.DotNetBar.ButtonItem butDescription;
        private DevComponents.DotNetBar.ButtonItem butOpenRevision;
        private DevComponents.DotNetBar.ButtonItem butDiff;
        private DevComponents.DotNetBar.ButtonItem butDelete;
        private DevComponents.DotNetBar.ButtonItem butPurge;
        private RevisionsDisplayTree vtRevisions;
        private Infralution.Controls.VirtualTree.Column tcRevision;
        private Infralution.Controls.VirtualTree.Column tcAdded;
        private Infralution.Controls.VirtualTree.Column tcModified;
        private Infralution.Controls.VirtualTree.Column tcSize;
        private Infralution.Controls.VirtualTree.Column tcFileName;
        private DevComponents.DotNetBar.ButtonItem butIntegrityCheck;
        private DevComponents.DotNetBar.ButtonItem butOpenAssociated;
        private DevComponents.DotNetBar.ButtonItem butOpenTextEditor;
        private DevComponents.DotNetBar.LabelItem labStatus;
        private DevComponents.DotNetBar.ButtonItem butForum;
        private TORTALIX.WinControls.AdvancedPanel pnlHeader;
        private TORTALIX.WinControls.AdvancedLabel labLatestFile;
        private TORTALIX.WinControls.AdvancedLabel labArchiveSize;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkDiffToLatestFile;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkWhatChangedToday;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkDiffLatestChange;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkWhatChangedThisMonth;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkWhatChangedThisWeek;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkWhatChangedThisYear;
        private DevComponents.DotNetBar.ButtonItem butDiff2;
        private DevComponents.DotNetBar.ButtonItem butDiffFile;
        private TORTALIX.WinControls.AdvancedContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem miExtract;
        private System.Windows.Forms.ToolStripMenuItem miOpenRevision;
        private System.Windows.Forms.ToolStripMenuItem miOpenTextEditor;
        private System.Windows.Forms.ToolStripMenuItem miDescription;
        private System.Windows.Forms.ToolStripMenuItem miDiff;
        private System.Windows.Forms.ToolStripMenuItem miDiffFile;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripMenuItem miUndo;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private DevComponents.DotNetBar.ButtonItem butStyleOffice2013;
        private DevComponents.DotNetBar.ButtonItem butStyleWindows7Blue;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Blue;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Black;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Silver;
        private DevComponents.DotNetBar.ButtonItem butStyleGlass;
        private DevComponents.DotNetBar.ButtonItem butExtractSingle;
        private DevComponents.DotNetBar.ButtonItem butExtractMulti;
        private System.Windows.Forms.ToolStripMenuItem miExtractMulti;
        private DevComponents.DotNetBar.ButtonItem butFind;
        private DevComponents.DotNetBar.ButtonItem butFindRevisions;
        private DevComponents.DotNetBar.ButtonItem butFindDiffs;
        private DevComponents.DotNetBar.ButtonItem butOnTop;
        private DevComponents.DotNetBar.ButtonItem butVersionNotes;
        private DevComponents.DotNetBar.ButtonItem butPrivacyPolicy;
    }
}
