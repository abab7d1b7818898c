namespace TORTALIX.DiffApp
{
    partial class DiffForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.labFileName1 = new TORTALIX.WinControls.AdvancedLabel();
            this.labFileName2 = new TORTALIX.WinControls.AdvancedLabel();
            this.labFileSymbol = new TORTALIX.WinControls.AdvancedLabel();
            this.labDateSymbol = new TORTALIX.WinControls.AdvancedLabel();
            this.labDate2 = new TORTALIX.WinControls.AdvancedLabel();
            this.labDate1 = new TORTALIX.WinControls.AdvancedLabel();
            this.labStatus2 = new TORTALIX.WinControls.AdvancedLabel();
            this.labStatus1 = new TORTALIX.WinControls.AdvancedLabel();
            this.labSizeSymbol = new TORTALIX.WinControls.AdvancedLabel();
            this.labSize2 = new TORTALIX.WinControls.AdvancedLabel();
            this.labSize1 = new TORTALIX.WinControls.AdvancedLabel();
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
            this.rbSyntax = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer7 = new DevComponents.DotNetBar.ItemContainer();
            this.cmbLangLeft = new DevComponents.DotNetBar.ComboBoxItem();
            this.cmbLangRight = new DevComponents.DotNetBar.ComboBoxItem();
            this.chkSyntax = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbView = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.butFullText = new DevComponents.DotNetBar.ButtonItem();
            this.butContextDiff = new DevComponents.DotNetBar.ButtonItem();
            this.butDiffOnly = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.butLineNumbers = new DevComponents.DotNetBar.ButtonItem();
            this.butShowFixedFonts = new DevComponents.DotNetBar.ButtonItem();
            this.butLinkHorizontalScroll = new DevComponents.DotNetBar.ButtonItem();
            this.rbChanges = new DevComponents.DotNetBar.RibbonBar();
            this.butNext = new DevComponents.DotNetBar.ButtonItem();
            this.butPrevious = new DevComponents.DotNetBar.ButtonItem();
            this.butCopyRight = new DevComponents.DotNetBar.ButtonItem();
            this.butCopyLeft = new DevComponents.DotNetBar.ButtonItem();
            this.butUndoCopy = new DevComponents.DotNetBar.ButtonItem();
            this.rbFiles = new DevComponents.DotNetBar.RibbonBar();
            this.butClear = new DevComponents.DotNetBar.ButtonItem();
            this.butOpen = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveLeft = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveLeft2 = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveAsLeft = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveRight = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveRight2 = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveAsRight = new DevComponents.DotNetBar.ButtonItem();
            this.butCompare = new DevComponents.DotNetBar.ButtonItem();
            this.butPrintPreview = new DevComponents.DotNetBar.ButtonItem();
            this.butPrintPreview2 = new DevComponents.DotNetBar.ButtonItem();
            this.butPrint2 = new DevComponents.DotNetBar.ButtonItem();
            this.office2007StartButton = new DevComponents.DotNetBar.Office2007StartButton();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.butClearStart = new DevComponents.DotNetBar.ButtonItem();
            this.butOpenStart = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveLeftStart = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveRightStart = new DevComponents.DotNetBar.ButtonItem();
            this.butPrintStart = new DevComponents.DotNetBar.ButtonItem();
            this.butClose = new DevComponents.DotNetBar.ButtonItem();
            this.gcFileHistory = new DevComponents.DotNetBar.GalleryContainer();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.butOptionsStart = new DevComponents.DotNetBar.ButtonItem();
            this.butExitStart = new DevComponents.DotNetBar.ButtonItem();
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
            this.StatusBar = new DevComponents.DotNetBar.Bar();
            this.labStatus = new DevComponents.DotNetBar.LabelItem();
            this.panelInfo = new TORTALIX.WinControls.AdvancedPanel();
            this.labDescription2 = new TORTALIX.WinControls.AdvancedLabel();
            this.labDescription1 = new TORTALIX.WinControls.AdvancedLabel();
            this.DiffEditor = new TORTALIX.WinDiff.DiffEditor();
            this.panelMain = new TORTALIX.WinControls.AdvancedPanel();
            this.timerPrint = new System.Windows.Forms.Timer(this.components);
            this.sttMain = new DevComponents.DotNetBar.SuperTooltip();
            this.butVersionNotes = new DevComponents.DotNetBar.ButtonItem();
            this.butPrivacyPolicy = new DevComponents.DotNetBar.ButtonItem();
            this.RibbonControl.SuspendLayout();
            this.rpHome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatusBar)).BeginInit();
            this.panelInfo.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // labFileName1
            // 
            this.labFileName1.AutoEllipsis = true;
            this.labFileName1.ForeColor = System.Drawing.Color.DarkRed;
            this.labFileName1.Location = new System.Drawing.Point(39, 21);
            this.labFileName1.Name = "labFileName1";
            this.labFileName1.Size = new System.Drawing.Size(391, 13);
            this.labFileName1.TabIndex = 14;
            this.labFileName1.Text = "FileName1";
            this.labFileName1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labFileName2
            // 
            this.labFileName2.AutoEllipsis = true;
            this.labFileName2.ForeColor = System.Drawing.Color.DarkGreen;
            this.labFileName2.Location = new System.Drawing.Point(457, 21);
            this.labFileName2.Name = "labFileName2";
            this.labFileName2.Size = new System.Drawing.Size(376, 13);
            this.labFileName2.TabIndex = 15;
            this.labFileName2.Text = "FileName2";
            // 
            // labFileSymbol
            // 
            this.labFileSymbol.AutoSize = true;
            this.labFileSymbol.Location = new System.Drawing.Point(436, 21);
            this.labFileSymbol.Name = "labFileSymbol";
            this.labFileSymbol.Size = new System.Drawing.Size(19, 13);
            this.labFileSymbol.TabIndex = 16;
            this.labFileSymbol.Text = "<>";
            // 
            // labDateSymbol
            // 
            this.labDateSymbol.AutoSize = true;
            this.labDateSymbol.Location = new System.Drawing.Point(436, 39);
            this.labDateSymbol.Name = "labDateSymbol";
            this.labDateSymbol.Size = new System.Drawing.Size(19, 13);
            this.labDateSymbol.TabIndex = 19;
            this.labDateSymbol.Text = "<>";
            // 
            // labDate2
            // 
            this.labDate2.ForeColor = System.Drawing.Color.DarkGreen;
            this.labDate2.Location = new System.Drawing.Point(457, 39);
            this.labDate2.Name = "labDate2";
            this.labDate2.Size = new System.Drawing.Size(392, 13);
            this.labDate2.TabIndex = 18;
            this.labDate2.Text = "Date2";
            // 
            // labDate1
            // 
            this.labDate1.ForeColor = System.Drawing.Color.DarkRed;
            this.labDate1.Location = new System.Drawing.Point(28, 39);
            this.labDate1.Name = "labDate1";
            this.labDate1.Size = new System.Drawing.Size(402, 13);
            this.labDate1.TabIndex = 17;
            this.labDate1.Text = "Date1";
            this.labDate1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labStatus2
            // 
            this.labStatus2.ForeColor = System.Drawing.Color.DarkGreen;
            this.labStatus2.Location = new System.Drawing.Point(457, 76);
            this.labStatus2.Name = "labStatus2";
            this.labStatus2.Size = new System.Drawing.Size(392, 13);
            this.labStatus2.TabIndex = 24;
            this.labStatus2.Text = "Status2";
            // 
            // labStatus1
            // 
            this.labStatus1.ForeColor = System.Drawing.Color.DarkRed;
            this.labStatus1.Location = new System.Drawing.Point(28, 76);
            this.labStatus1.Name = "labStatus1";
            this.labStatus1.Size = new System.Drawing.Size(402, 13);
            this.labStatus1.TabIndex = 23;
            this.labStatus1.Text = "Status1";
            this.labStatus1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labSizeSymbol
            // 
            this.labSizeSymbol.AutoSize = true;
            this.labSizeSymbol.Location = new System.Drawing.Point(436, 58);
            this.labSizeSymbol.Name = "labSizeSymbol";
            this.labSizeSymbol.Size = new System.Drawing.Size(19, 13);
            this.labSizeSymbol.TabIndex = 22;
            this.labSizeSymbol.Text = "<>";
            // 
            // labSize2
            // 
            this.labSize2.ForeColor = System.Drawing.Color.DarkGreen;
            this.labSize2.Location = new System.Drawing.Point(457, 58);
            this.labSize2.Name = "labSize2";
            this.labSize2.Size = new System.Drawing.Size(392, 13);
            this.labSize2.TabIndex = 21;
            this.labSize2.Text = "Size2";
            // 
            // labSize1
            // 
            this.labSize1.ForeColor = System.Drawing.Color.DarkRed;
            this.labSize1.Location = new System.Drawing.Point(28, 58);
            this.labSize1.Name = "labSize1";
            this.labSize1.Size = new System.Drawing.Size(402, 13);
            this.labSize1.TabIndex = 20;
            this.labSize1.Text = "Size1";
            this.labSize1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RibbonControl
            // 
            this.RibbonControl.BackColor = System.Drawing.Color.White;
            this.RibbonControl.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RibbonControl.CaptionVisible = true;
            this.RibbonControl.Controls.Add(this.rpHome);
            this.RibbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.RibbonControl.ForeColor = System.Drawing.Color.Black;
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
            this.RibbonControl.Size = new System.Drawing.Size(974, 148);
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
            this.rpHome.Controls.Add(this.rbSyntax);
            this.rpHome.Controls.Add(this.rbView);
            this.rpHome.Controls.Add(this.rbChanges);
            this.rpHome.Controls.Add(this.rbFiles);
            this.rpHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpHome.Location = new System.Drawing.Point(0, 56);
            this.rpHome.Name = "rpHome";
            this.rpHome.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rpHome.Size = new System.Drawing.Size(974, 89);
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
            this.rbMisc.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.rbMisc.Location = new System.Drawing.Point(834, 0);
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
            this.butTools.Image = global::TORTALIX.DiffApp.Properties.Resources.Options32;
            this.butTools.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butTools.Name = "butTools";
            this.butTools.SplitButton = true;
            this.butTools.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butOptions,
            this.butSystemInfo});
            this.butTools.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butTools, new DevComponents.DotNetBar.SuperTooltipInfo("Tools, Options", "", "Settings for this application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butTools.Text = "&Tools";
            this.butTools.Click += new System.EventHandler(this.butTools_Click);
            // 
            // butOptions
            // 
            this.butOptions.Image = global::TORTALIX.DiffApp.Properties.Resources.Options16;
            this.butOptions.Name = "butOptions";
            this.sttMain.SetSuperTooltip(this.butOptions, new DevComponents.DotNetBar.SuperTooltipInfo("Options", "", "Settings for this application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOptions.Text = "Options";
            this.butOptions.Click += new System.EventHandler(this.butOptions_Click);
            // 
            // butSystemInfo
            // 
            this.butSystemInfo.BeginGroup = true;
            this.butSystemInfo.Image = global::TORTALIX.DiffApp.Properties.Resources.SystemInfo16;
            this.butSystemInfo.Name = "butSystemInfo";
            this.sttMain.SetSuperTooltip(this.butSystemInfo, new DevComponents.DotNetBar.SuperTooltipInfo("System info", "", "Info about the software and your setup etc", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSystemInfo.Text = "System info";
            this.butSystemInfo.Click += new System.EventHandler(this.butSystemInfo_Click);
            // 
            // butHelp
            // 
            this.butHelp.Image = global::TORTALIX.DiffApp.Properties.Resources.Help32;
            this.butHelp.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHelp.Name = "butHelp";
            this.butHelp.SplitButton = true;
            this.butHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butManual,
            this.butVersionNotes,
            this.butForum,
            this.butPrivacyPolicy,
            this.butSupport,
            this.butSuvey,
            this.butResetHintDialogs});
            this.butHelp.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butHelp, new DevComponents.DotNetBar.SuperTooltipInfo("Help, Read manual", "", "Read the help file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butHelp.Text = "&Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // butManual
            // 
            this.butManual.Image = global::TORTALIX.DiffApp.Properties.Resources.Help16;
            this.butManual.Name = "butManual";
            this.sttMain.SetSuperTooltip(this.butManual, new DevComponents.DotNetBar.SuperTooltipInfo("Read manual", "", "Read help file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butManual.Text = "Read manual";
            this.butManual.Click += new System.EventHandler(this.butManual_Click);
            // 
            // butForum
            // 
            this.butForum.Image = global::TORTALIX.DiffApp.Properties.Resources.Forum16;
            this.butForum.Name = "butForum";
            this.sttMain.SetSuperTooltip(this.butForum, new DevComponents.DotNetBar.SuperTooltipInfo("User forum", "", "Get support in the user forum and chat to other users", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butForum.Text = "User forum";
            this.butForum.Visible = false;
            this.butForum.Click += new System.EventHandler(this.butForum_Click);
            // 
            // butSupport
            // 
            this.butSupport.Image = global::TORTALIX.DiffApp.Properties.Resources.EmailSupport16;
            this.butSupport.Name = "butSupport";
            this.sttMain.SetSuperTooltip(this.butSupport, new DevComponents.DotNetBar.SuperTooltipInfo("Contact support", "", "Send an email to support", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSupport.Text = "Contact support";
            this.butSupport.Click += new System.EventHandler(this.butSupport_Click);
            // 
            // butSuvey
            // 
            this.butSuvey.Image = global::TORTALIX.DiffApp.Properties.Resources.Survey16;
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
            this.butAbout.Image = global::TORTALIX.DiffApp.Properties.Resources.Logo32;
            this.butAbout.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butAbout.Name = "butAbout";
            this.butAbout.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butAbout, new DevComponents.DotNetBar.SuperTooltipInfo("About", "", "Software version and license etc", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butAbout.Text = "About";
            this.butAbout.Click += new System.EventHandler(this.butAbout_Click);
            // 
            // rbSyntax
            // 
            this.rbSyntax.AutoOverflowEnabled = true;
            this.rbSyntax.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSyntax.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSyntax.ContainerControlProcessDialogKey = true;
            this.rbSyntax.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbSyntax.DragDropSupport = true;
            this.rbSyntax.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer7});
            this.rbSyntax.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.rbSyntax.Location = new System.Drawing.Point(717, 0);
            this.rbSyntax.Name = "rbSyntax";
            this.rbSyntax.Size = new System.Drawing.Size(117, 86);
            this.rbSyntax.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbSyntax.TabIndex = 3;
            this.rbSyntax.Text = "Syntax";
            this.rbSyntax.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSyntax.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer7
            // 
            this.itemContainer7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer7.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cmbLangLeft,
            this.cmbLangRight,
            this.chkSyntax});
            this.itemContainer7.Text = "Syntax highlighting";
            this.itemContainer7.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // cmbLangLeft
            // 
            this.cmbLangLeft.Caption = "comboBoxItem1";
            this.cmbLangLeft.DropDownHeight = 106;
            this.cmbLangLeft.Name = "cmbLangLeft";
            this.sttMain.SetSuperTooltip(this.cmbLangLeft, new DevComponents.DotNetBar.SuperTooltipInfo("Left syntax", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cmbLangLeft.SelectedIndexChanged += new System.EventHandler(this.cmbLangLeft_SelectedIndexChanged);
            // 
            // cmbLangRight
            // 
            this.cmbLangRight.Caption = "comboBoxItem2";
            this.cmbLangRight.DropDownHeight = 106;
            this.cmbLangRight.Name = "cmbLangRight";
            this.sttMain.SetSuperTooltip(this.cmbLangRight, new DevComponents.DotNetBar.SuperTooltipInfo("Right syntax", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.cmbLangRight.SelectedIndexChanged += new System.EventHandler(this.cmbLangRight_SelectedIndexChanged);
            // 
            // chkSyntax
            // 
            this.chkSyntax.Name = "chkSyntax";
            this.chkSyntax.Text = "Syntax highlighting";
            this.chkSyntax.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.chkSyntax_CheckedChanged);
            // 
            // rbView
            // 
            this.rbView.AutoOverflowEnabled = true;
            this.rbView.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbView.ContainerControlProcessDialogKey = true;
            this.rbView.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbView.DragDropSupport = true;
            this.rbView.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer5,
            this.itemContainer6});
            this.rbView.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.rbView.Location = new System.Drawing.Point(563, 0);
            this.rbView.Name = "rbView";
            this.rbView.Size = new System.Drawing.Size(154, 86);
            this.rbView.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbView.TabIndex = 2;
            this.rbView.Text = "View";
            this.rbView.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbView.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer5
            // 
            this.itemContainer5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butFullText,
            this.butContextDiff,
            this.butDiffOnly});
            this.itemContainer5.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butFullText
            // 
            this.butFullText.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butFullText.Checked = true;
            this.butFullText.Image = global::TORTALIX.DiffApp.Properties.Resources.ViewFullText16;
            this.butFullText.Name = "butFullText";
            this.sttMain.SetSuperTooltip(this.butFullText, new DevComponents.DotNetBar.SuperTooltipInfo("Show full text diff", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butFullText.Text = "Full text";
            this.butFullText.Click += new System.EventHandler(this.butFullText_Click);
            // 
            // butContextDiff
            // 
            this.butContextDiff.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butContextDiff.Image = global::TORTALIX.DiffApp.Properties.Resources.ViewContext16;
            this.butContextDiff.Name = "butContextDiff";
            this.sttMain.SetSuperTooltip(this.butContextDiff, new DevComponents.DotNetBar.SuperTooltipInfo("Show context diff", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butContextDiff.Text = "Context diff";
            this.butContextDiff.Click += new System.EventHandler(this.butContextDiff_Click);
            // 
            // butDiffOnly
            // 
            this.butDiffOnly.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butDiffOnly.Image = global::TORTALIX.DiffApp.Properties.Resources.ViewDiffOnly16;
            this.butDiffOnly.Name = "butDiffOnly";
            this.sttMain.SetSuperTooltip(this.butDiffOnly, new DevComponents.DotNetBar.SuperTooltipInfo("Show diffs only", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butDiffOnly.Text = "Diffs only";
            this.butDiffOnly.Click += new System.EventHandler(this.butDiffOnly_Click);
            // 
            // itemContainer6
            // 
            this.itemContainer6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer6.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butLineNumbers,
            this.butShowFixedFonts,
            this.butLinkHorizontalScroll});
            this.itemContainer6.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butLineNumbers
            // 
            this.butLineNumbers.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butLineNumbers.Image = global::TORTALIX.DiffApp.Properties.Resources.LineNos16;
            this.butLineNumbers.Name = "butLineNumbers";
            this.sttMain.SetSuperTooltip(this.butLineNumbers, new DevComponents.DotNetBar.SuperTooltipInfo("Show line numbers", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butLineNumbers.Text = "Line nos";
            this.butLineNumbers.Click += new System.EventHandler(this.butLineNumbers_Click);
            // 
            // butShowFixedFonts
            // 
            this.butShowFixedFonts.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butShowFixedFonts.Image = global::TORTALIX.DiffApp.Properties.Resources.Font16;
            this.butShowFixedFonts.Name = "butShowFixedFonts";
            this.sttMain.SetSuperTooltip(this.butShowFixedFonts, new DevComponents.DotNetBar.SuperTooltipInfo("Fixed width font", "", "Use the fixed with font for the text display and printing.  If this is turned off the proportional font will be used.\r\n\r\nYou can choose the fonts in the Tools, options.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butShowFixedFonts.Text = "Fixed";
            this.butShowFixedFonts.Click += new System.EventHandler(this.butShowFixedFonts_Click);
            // 
            // butLinkHorizontalScroll
            // 
            this.butLinkHorizontalScroll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butLinkHorizontalScroll.Image = global::TORTALIX.DiffApp.Properties.Resources.HScroll16;
            this.butLinkHorizontalScroll.Name = "butLinkHorizontalScroll";
            this.sttMain.SetSuperTooltip(this.butLinkHorizontalScroll, new DevComponents.DotNetBar.SuperTooltipInfo("Link horizontal scroll", "", "The horizonal scroll bar will scroll the same on both sides", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butLinkHorizontalScroll.Text = "Scroll";
            this.butLinkHorizontalScroll.Click += new System.EventHandler(this.butLinkHorizontalScroll_Click);
            // 
            // rbChanges
            // 
            this.rbChanges.AutoOverflowEnabled = true;
            this.rbChanges.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbChanges.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbChanges.ContainerControlProcessDialogKey = true;
            this.rbChanges.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbChanges.DragDropSupport = true;
            this.rbChanges.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butNext,
            this.butPrevious,
            this.butCopyRight,
            this.butCopyLeft,
            this.butUndoCopy});
            this.rbChanges.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.rbChanges.Location = new System.Drawing.Point(267, 0);
            this.rbChanges.Name = "rbChanges";
            this.rbChanges.Size = new System.Drawing.Size(296, 86);
            this.rbChanges.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbChanges.TabIndex = 1;
            this.rbChanges.Text = "Changes";
            this.rbChanges.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbChanges.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butNext
            // 
            this.butNext.Image = global::TORTALIX.DiffApp.Properties.Resources.NextChange32;
            this.butNext.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butNext.Name = "butNext";
            this.butNext.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butNext, new DevComponents.DotNetBar.SuperTooltipInfo("Next difference (CTRL-N)", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butNext.Text = "&Next difference";
            this.butNext.Click += new System.EventHandler(this.butNext_Click);
            // 
            // butPrevious
            // 
            this.butPrevious.Image = global::TORTALIX.DiffApp.Properties.Resources.PreviousChange32;
            this.butPrevious.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPrevious.Name = "butPrevious";
            this.butPrevious.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butPrevious, new DevComponents.DotNetBar.SuperTooltipInfo("Previous difference (CTRL-P)", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butPrevious.Text = "Pre&vious difference";
            this.butPrevious.Click += new System.EventHandler(this.butPrevious_Click);
            // 
            // butCopyRight
            // 
            this.butCopyRight.Image = global::TORTALIX.DiffApp.Properties.Resources.CopyRight32;
            this.butCopyRight.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butCopyRight.KeyTips = "R";
            this.butCopyRight.Name = "butCopyRight";
            this.butCopyRight.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butCopyRight, new DevComponents.DotNetBar.SuperTooltipInfo("Copy difference to right (CTRL-R)", "", "Copy difference from the left side to the right", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butCopyRight.Text = "Copy difference";
            this.butCopyRight.Click += new System.EventHandler(this.butCopyRight_Click);
            // 
            // butCopyLeft
            // 
            this.butCopyLeft.Image = global::TORTALIX.DiffApp.Properties.Resources.CopyLeft32;
            this.butCopyLeft.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butCopyLeft.KeyTips = "L";
            this.butCopyLeft.Name = "butCopyLeft";
            this.butCopyLeft.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butCopyLeft, new DevComponents.DotNetBar.SuperTooltipInfo("Copy difference to left (CTRL-L)", "", "Copy difference from the right side to the left", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butCopyLeft.Text = "Copy difference";
            this.butCopyLeft.Click += new System.EventHandler(this.butCopyLeft_Click);
            // 
            // butUndoCopy
            // 
            this.butUndoCopy.Image = global::TORTALIX.DiffApp.Properties.Resources.Undo32;
            this.butUndoCopy.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butUndoCopy.KeyTips = "L";
            this.butUndoCopy.Name = "butUndoCopy";
            this.butUndoCopy.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butUndoCopy, new DevComponents.DotNetBar.SuperTooltipInfo("Undo copy", "", "Undo the copy difference", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butUndoCopy.Text = "Undo copy";
            this.butUndoCopy.Click += new System.EventHandler(this.butUndoCopy_Click);
            // 
            // rbFiles
            // 
            this.rbFiles.AutoOverflowEnabled = true;
            this.rbFiles.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbFiles.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbFiles.ContainerControlProcessDialogKey = true;
            this.rbFiles.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbFiles.DragDropSupport = true;
            this.rbFiles.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butClear,
            this.butOpen,
            this.butSaveLeft,
            this.butSaveRight,
            this.butCompare,
            this.butPrintPreview});
            this.rbFiles.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.rbFiles.Location = new System.Drawing.Point(3, 0);
            this.rbFiles.Name = "rbFiles";
            this.rbFiles.Size = new System.Drawing.Size(264, 86);
            this.rbFiles.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbFiles.TabIndex = 0;
            this.rbFiles.Text = "Files";
            this.rbFiles.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbFiles.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butClear
            // 
            this.butClear.Image = global::TORTALIX.DiffApp.Properties.Resources.Clear32;
            this.butClear.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butClear.Name = "butClear";
            this.butClear.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butClear, new DevComponents.DotNetBar.SuperTooltipInfo("Clear", "", "Clear to enter your own text to compare", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butClear.Text = "&Clear";
            this.butClear.Click += new System.EventHandler(this.butClear_Click);
            // 
            // butOpen
            // 
            this.butOpen.Image = global::TORTALIX.DiffApp.Properties.Resources.Open32;
            this.butOpen.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butOpen.Name = "butOpen";
            this.butOpen.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butOpen, new DevComponents.DotNetBar.SuperTooltipInfo("Open files", "", "Open files to compare", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOpen.Text = "&Open files";
            this.butOpen.Click += new System.EventHandler(this.butOpen_Click);
            // 
            // butSaveLeft
            // 
            this.butSaveLeft.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveLeft32;
            this.butSaveLeft.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSaveLeft.Name = "butSaveLeft";
            this.butSaveLeft.SplitButton = true;
            this.butSaveLeft.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butSaveLeft2,
            this.butSaveAsLeft});
            this.butSaveLeft.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butSaveLeft, new DevComponents.DotNetBar.SuperTooltipInfo("Save left file (CTRL-S)", "", "Save left file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveLeft.Text = "&Save";
            this.butSaveLeft.Click += new System.EventHandler(this.butSaveLeft_Click);
            // 
            // butSaveLeft2
            // 
            this.butSaveLeft2.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveLeft16;
            this.butSaveLeft2.Name = "butSaveLeft2";
            this.sttMain.SetSuperTooltip(this.butSaveLeft2, new DevComponents.DotNetBar.SuperTooltipInfo("Save left file", "", "Save left file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveLeft2.Text = "Save left file";
            this.butSaveLeft2.Click += new System.EventHandler(this.butSaveLeft_Click);
            // 
            // butSaveAsLeft
            // 
            this.butSaveAsLeft.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveLeft16;
            this.butSaveAsLeft.Name = "butSaveAsLeft";
            this.sttMain.SetSuperTooltip(this.butSaveAsLeft, new DevComponents.DotNetBar.SuperTooltipInfo("Save left file as", "", "Save left file to a different location", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveAsLeft.Text = "Save left file as ...";
            this.butSaveAsLeft.Click += new System.EventHandler(this.butSaveAsLeft_Click);
            // 
            // butSaveRight
            // 
            this.butSaveRight.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveRight32;
            this.butSaveRight.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSaveRight.Name = "butSaveRight";
            this.butSaveRight.SplitButton = true;
            this.butSaveRight.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butSaveRight2,
            this.butSaveAsRight});
            this.butSaveRight.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butSaveRight, new DevComponents.DotNetBar.SuperTooltipInfo("Save right file (CTRL-S)", "", "Save right file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveRight.Text = "Sa&ve";
            this.butSaveRight.Click += new System.EventHandler(this.butSaveRight_Click);
            // 
            // butSaveRight2
            // 
            this.butSaveRight2.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveRight16;
            this.butSaveRight2.Name = "butSaveRight2";
            this.sttMain.SetSuperTooltip(this.butSaveRight2, new DevComponents.DotNetBar.SuperTooltipInfo("Save right file", "", "Save right file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveRight2.Text = "Save right file";
            this.butSaveRight2.Click += new System.EventHandler(this.butSaveRight_Click);
            // 
            // butSaveAsRight
            // 
            this.butSaveAsRight.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveRight16;
            this.butSaveAsRight.Name = "butSaveAsRight";
            this.sttMain.SetSuperTooltip(this.butSaveAsRight, new DevComponents.DotNetBar.SuperTooltipInfo("Save right file as", "", "Save right file to a different location", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveAsRight.Text = "Save right file as ...";
            this.butSaveAsRight.Click += new System.EventHandler(this.butSaveAsRight_Click);
            // 
            // butCompare
            // 
            this.butCompare.Image = global::TORTALIX.DiffApp.Properties.Resources.Refresh32;
            this.butCompare.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butCompare.Name = "butCompare";
            this.butCompare.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butCompare, new DevComponents.DotNetBar.SuperTooltipInfo("Compare (F5)", "", "Use this to re-compare the two sides when you have made edits to the text", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butCompare.Text = "Co&mpare";
            this.butCompare.Click += new System.EventHandler(this.butCompare_Click);
            // 
            // butPrintPreview
            // 
            this.butPrintPreview.Image = global::TORTALIX.DiffApp.Properties.Resources.PrintPreview32;
            this.butPrintPreview.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPrintPreview.Name = "butPrintPreview";
            this.butPrintPreview.SplitButton = true;
            this.butPrintPreview.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butPrintPreview2,
            this.butPrint2});
            this.butPrintPreview.SubItemsExpandWidth = 14;
            this.sttMain.SetSuperTooltip(this.butPrintPreview, new DevComponents.DotNetBar.SuperTooltipInfo("Print preview", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butPrintPreview.Text = "&Print";
            this.butPrintPreview.Click += new System.EventHandler(this.butPrintPreview_Click);
            // 
            // butPrintPreview2
            // 
            this.butPrintPreview2.Image = global::TORTALIX.DiffApp.Properties.Resources.PrintPreview16;
            this.butPrintPreview2.Name = "butPrintPreview2";
            this.sttMain.SetSuperTooltip(this.butPrintPreview2, new DevComponents.DotNetBar.SuperTooltipInfo("Print preview", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butPrintPreview2.Text = "Print preview";
            this.butPrintPreview2.Click += new System.EventHandler(this.butPrintPreview_Click);
            // 
            // butPrint2
            // 
            this.butPrint2.Image = global::TORTALIX.DiffApp.Properties.Resources.Print16;
            this.butPrint2.Name = "butPrint2";
            this.sttMain.SetSuperTooltip(this.butPrint2, new DevComponents.DotNetBar.SuperTooltipInfo("Print", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butPrint2.Text = "Print";
            this.butPrint2.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // office2007StartButton
            // 
            this.office2007StartButton.AutoExpandOnClick = true;
            this.office2007StartButton.CanCustomize = false;
            this.office2007StartButton.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.office2007StartButton.Image = global::TORTALIX.DiffApp.Properties.Resources.TORTALIXDiff32;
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
            this.butClearStart,
            this.butOpenStart,
            this.butSaveLeftStart,
            this.butSaveRightStart,
            this.butPrintStart,
            this.butClose});
            this.itemContainer3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butClearStart
            // 
            this.butClearStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butClearStart.Image = global::TORTALIX.DiffApp.Properties.Resources.Clear32;
            this.butClearStart.Name = "butClearStart";
            this.butClearStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butClearStart, new DevComponents.DotNetBar.SuperTooltipInfo("Clear", "", "Clear to enter your own text to compare", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butClearStart.Text = "Clear";
            this.butClearStart.Click += new System.EventHandler(this.butClear_Click);
            // 
            // butOpenStart
            // 
            this.butOpenStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butOpenStart.Image = global::TORTALIX.DiffApp.Properties.Resources.Open32;
            this.butOpenStart.Name = "butOpenStart";
            this.butOpenStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butOpenStart, new DevComponents.DotNetBar.SuperTooltipInfo("Open files", "", "Open files to compare", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butOpenStart.Text = "Open files";
            this.butOpenStart.Click += new System.EventHandler(this.butOpen_Click);
            // 
            // butSaveLeftStart
            // 
            this.butSaveLeftStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butSaveLeftStart.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveLeft32;
            this.butSaveLeftStart.Name = "butSaveLeftStart";
            this.butSaveLeftStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butSaveLeftStart, new DevComponents.DotNetBar.SuperTooltipInfo("Save left file", "", "Save left file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveLeftStart.Text = "&Save left file";
            this.butSaveLeftStart.Click += new System.EventHandler(this.butSaveLeft_Click);
            // 
            // butSaveRightStart
            // 
            this.butSaveRightStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butSaveRightStart.Image = global::TORTALIX.DiffApp.Properties.Resources.SaveRight32;
            this.butSaveRightStart.Name = "butSaveRightStart";
            this.sttMain.SetSuperTooltip(this.butSaveRightStart, new DevComponents.DotNetBar.SuperTooltipInfo("Save right file", "", "Save right file", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butSaveRightStart.Text = "Save right file";
            this.butSaveRightStart.Click += new System.EventHandler(this.butSaveRight_Click);
            // 
            // butPrintStart
            // 
            this.butPrintStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butPrintStart.Image = global::TORTALIX.DiffApp.Properties.Resources.Print32;
            this.butPrintStart.Name = "butPrintStart";
            this.butPrintStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butPrintStart, new DevComponents.DotNetBar.SuperTooltipInfo("Print", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butPrintStart.Text = "Print";
            this.butPrintStart.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butClose
            // 
            this.butClose.BeginGroup = true;
            this.butClose.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butClose.Image = global::TORTALIX.DiffApp.Properties.Resources.Close32;
            this.butClose.Name = "butClose";
            this.sttMain.SetSuperTooltip(this.butClose, new DevComponents.DotNetBar.SuperTooltipInfo("Close", "", "Close application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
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
            this.labelItem8.Text = "Recent Diffs";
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
            this.butOptionsStart.Image = global::TORTALIX.DiffApp.Properties.Resources.Options16;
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
            this.butExitStart.Image = global::TORTALIX.DiffApp.Properties.Resources.Cancel16;
            this.butExitStart.Name = "butExitStart";
            this.butExitStart.SubItemsExpandWidth = 24;
            this.sttMain.SetSuperTooltip(this.butExitStart, new DevComponents.DotNetBar.SuperTooltipInfo("Exit", "", "Exit application", null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            this.butExitStart.Text = "E&xit";
            this.butExitStart.Click += new System.EventHandler(this.butExitStart_Click);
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
            this.butColorScheme.Image = global::TORTALIX.DiffApp.Properties.Resources.Colors16;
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
            this.butOnTop.Image = global::TORTALIX.DiffApp.Properties.Resources.Pin16;
            this.butOnTop.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.butOnTop.Name = "butOnTop";
            this.sttMain.SetSuperTooltip(this.butOnTop, new DevComponents.DotNetBar.SuperTooltipInfo("Stay on top", "", "Pin the window so it stays on top of other windows.", null, null, DevComponents.DotNetBar.eTooltipColor.Gray, true, false, new System.Drawing.Size(0, 0)));
            this.butOnTop.Text = "Stay on top";
            this.butOnTop.Click += new System.EventHandler(this.butOnTop_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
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
            this.StatusBar.Location = new System.Drawing.Point(5, 516);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(974, 19);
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
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.SystemColors.Window;
            this.panelInfo.Controls.Add(this.labDescription2);
            this.panelInfo.Controls.Add(this.labDescription1);
            this.panelInfo.Controls.Add(this.labFileName2);
            this.panelInfo.Controls.Add(this.labFileName1);
            this.panelInfo.Controls.Add(this.labFileSymbol);
            this.panelInfo.Controls.Add(this.labStatus2);
            this.panelInfo.Controls.Add(this.labDate1);
            this.panelInfo.Controls.Add(this.labStatus1);
            this.panelInfo.Controls.Add(this.labDate2);
            this.panelInfo.Controls.Add(this.labSizeSymbol);
            this.panelInfo.Controls.Add(this.labDateSymbol);
            this.panelInfo.Controls.Add(this.labSize2);
            this.panelInfo.Controls.Add(this.labSize1);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInfo.Location = new System.Drawing.Point(5, 149);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(974, 94);
            this.panelInfo.TabIndex = 28;
            // 
            // labDescription2
            // 
            this.labDescription2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDescription2.ForeColor = System.Drawing.Color.DarkGreen;
            this.labDescription2.Location = new System.Drawing.Point(457, 2);
            this.labDescription2.Name = "labDescription2";
            this.labDescription2.Size = new System.Drawing.Size(376, 13);
            this.labDescription2.TabIndex = 26;
            this.labDescription2.Text = "Description2";
            // 
            // labDescription1
            // 
            this.labDescription1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDescription1.ForeColor = System.Drawing.Color.DarkRed;
            this.labDescription1.Location = new System.Drawing.Point(39, 2);
            this.labDescription1.Name = "labDescription1";
            this.labDescription1.Size = new System.Drawing.Size(391, 13);
            this.labDescription1.TabIndex = 25;
            this.labDescription1.Text = "Description1";
            this.labDescription1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DiffEditor
            // 
            this.DiffEditor.AutoChangeEncoding = true;
            this.DiffEditor.BackColor = System.Drawing.SystemColors.Window;
            this.DiffEditor.CompareDiffLines = true;
            this.DiffEditor.CurrentLineNo = 0;
            this.DiffEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DiffEditor.FileTypeDescription1 = "Text";
            this.DiffEditor.FileTypeDescription2 = "Text";
            this.DiffEditor.LineNoStartAt = ((long)(0));
            this.DiffEditor.Location = new System.Drawing.Point(0, 0);
            this.DiffEditor.Name = "DiffEditor";
            this.DiffEditor.PrintCenterHeaderText = null;
            this.DiffEditor.PrintCenterHeaderWidth = 0;
            this.DiffEditor.PrintHeaderText = null;
            this.DiffEditor.PrintLeftHeaderText = null;
            this.DiffEditor.PrintPageHeaderLine = null;
            this.DiffEditor.PrintRightHeaderText = null;
            this.DiffEditor.ShowFixedFonts = true;
            this.DiffEditor.Size = new System.Drawing.Size(974, 273);
            this.DiffEditor.TabIndex = 0;
            this.DiffEditor.TabStops = new int[] {
        4};
            this.DiffEditor.Text = "diffEditor1";
            this.DiffEditor.StateChanged += new System.EventHandler(this.DiffEditor_StateChanged);
            this.DiffEditor.AfterEdit += new System.EventHandler(this.DiffEditor_AfterEdit);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.DiffEditor);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(5, 243);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(974, 273);
            this.panelMain.TabIndex = 29;
            // 
            // timerPrint
            // 
            this.timerPrint.Tick += new System.EventHandler(this.timerPrint_Tick);
            // 
            // sttMain
            // 
            this.sttMain.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.System);
            this.sttMain.LicenseKey = "00000000-0000-0000-0000-000000000000";
            this.sttMain.PositionBelowControl = false;
            this.sttMain.BeforeTooltipDisplay += new DevComponents.DotNetBar.SuperTooltipEventHandler(this.sttMain_BeforeTooltipDisplay);
            // 
            // butVersionNotes
            // 
            this.butVersionNotes.Image = global::TORTALIX.DiffApp.Properties.Resources.Help16;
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
            // DiffForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(984, 537);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.RibbonControl);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "DiffForm";
            this.SaveForm = TORTALIX.WinControls.FormSaveType.SizeAndPosition;
            this.Text = "TORTALIX Diff";
            this.RibbonControl.ResumeLayout(false);
            this.RibbonControl.PerformLayout();
            this.rpHome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StatusBar)).EndInit();
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private TORTALIX.WinDiff.DiffEditor DiffEditor;
        private TORTALIX.WinControls.AdvancedLabel labFileName1;
        private TORTALIX.WinControls.AdvancedLabel labFileName2;
        private TORTALIX.WinControls.AdvancedLabel labFileSymbol;
        private TORTALIX.WinControls.AdvancedLabel labDateSymbol;
        private TORTALIX.WinControls.AdvancedLabel labDate2;
        private TORTALIX.WinControls.AdvancedLabel labDate1;
        private TORTALIX.WinControls.AdvancedLabel labStatus2;
        private TORTALIX.WinControls.AdvancedLabel labStatus1;
        private TORTALIX.WinControls.AdvancedLabel labSizeSymbol;
        private TORTALIX.WinControls.AdvancedLabel labSize2;
        private TORTALIX.WinControls.AdvancedLabel labSize1;
        private DevComponents.DotNetBar.RibbonControl RibbonControl;
        private DevComponents.DotNetBar.RibbonPanel rpHome;
        private DevComponents.DotNetBar.RibbonBar rbFiles;
        private DevComponents.DotNetBar.RibbonTabItem rtHome;
        private DevComponents.DotNetBar.Office2007StartButton office2007StartButton;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ItemContainer itemContainer2;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ButtonItem butClearStart;
        private DevComponents.DotNetBar.ButtonItem butOpenStart;
        private DevComponents.DotNetBar.ButtonItem butSaveLeftStart;
        private DevComponents.DotNetBar.ButtonItem butPrintStart;
        private DevComponents.DotNetBar.GalleryContainer gcFileHistory;
        private DevComponents.DotNetBar.LabelItem labelItem8;
        private DevComponents.DotNetBar.ItemContainer itemContainer4;
        private DevComponents.DotNetBar.ButtonItem butOptionsStart;
        private DevComponents.DotNetBar.ButtonItem butExitStart;
        private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
        private DevComponents.DotNetBar.ButtonItem butClear;
        private DevComponents.DotNetBar.ButtonItem butOpen;
        private DevComponents.DotNetBar.ButtonItem butSaveLeft;
        private DevComponents.DotNetBar.ButtonItem butSaveRight;
        private DevComponents.DotNetBar.ButtonItem butSaveLeft2;
        private DevComponents.DotNetBar.ButtonItem butSaveAsLeft;
        private DevComponents.DotNetBar.ButtonItem butSaveRight2;
        private DevComponents.DotNetBar.ButtonItem butSaveAsRight;
        private DevComponents.DotNetBar.RibbonBar rbChanges;
        private DevComponents.DotNetBar.ButtonItem butCompare;
        private DevComponents.DotNetBar.ButtonItem butNext;
        private DevComponents.DotNetBar.ButtonItem butPrevious;
        private DevComponents.DotNetBar.ButtonItem butCopyRight;
        private DevComponents.DotNetBar.ButtonItem butCopyLeft;
        private DevComponents.DotNetBar.RibbonBar rbView;
        private DevComponents.DotNetBar.ItemContainer itemContainer5;
        private DevComponents.DotNetBar.ButtonItem butFullText;
        private DevComponents.DotNetBar.ButtonItem butContextDiff;
        private DevComponents.DotNetBar.ButtonItem butDiffOnly;
        private DevComponents.DotNetBar.ButtonItem butPrintPreview;
        private DevComponents.DotNetBar.RibbonBar rbMisc;
        private DevComponents.DotNetBar.ButtonItem butTools;
        private DevComponents.DotNetBar.ButtonItem butHelp;
        private DevComponents.DotNetBar.ButtonItem butAbout;
        private DevComponents.DotNetBar.ButtonItem butManual;
        private DevComponents.DotNetBar.ButtonItem butSupport;
        private DevComponents.DotNetBar.ItemContainer itemContainer6;
        private DevComponents.DotNetBar.ButtonItem butShowFixedFonts;
        private DevComponents.DotNetBar.ButtonItem butLineNumbers;
        private DevComponents.DotNetBar.Bar StatusBar;
        private DevComponents.DotNetBar.ButtonItem butSaveRightStart;
        private TORTALIX.WinControls.AdvancedPanel panelInfo;
        private DevComponents.DotNetBar.ButtonItem butLinkHorizontalScroll;
        private DevComponents.DotNetBar.ButtonItem butPrintPreview2;
        private DevComponents.DotNetBar.ButtonItem butPrint2;
        private TORTALIX.WinControls.AdvancedPanel panelMain;
        private DevComponents.DotNetBar.RibbonBar rbSyntax;
        private DevComponents.DotNetBar.ItemContainer itemContainer7;
        private DevComponents.DotNetBar.ComboBoxItem cmbLangLeft;
        private DevComponents.DotNetBar.ComboBoxItem cmbLangRight;
        private DevComponents.DotNetBar.CheckBoxItem chkSyntax;
        private DevComponents.DotNetBar.ButtonItem butOptions;
        private DevComponents.DotNetBar.ButtonItem butSystemInfo;
        private TORTALIX.WinControls.AdvancedLabel labDescription2;
        private TORTALIX.WinControls.AdvancedLabel labDescription1;
        private DevComponents.DotNetBar.ButtonItem butClose;
        private System.Windows.Forms.Timer timerPrint;
        private DevComponents.DotNetBar.ButtonItem butResetHintDialogs;
        private DevComponents.DotNetBar.ButtonItem butSuvey;
        private DevComponents.DotNetBar.ButtonItem butColorScheme;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeBlue;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeBlack;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeSilver;
        private DevComponents.DotNetBar.SuperTooltip sttMain;
        private DevComponents.DotNetBar.LabelItem labStatus;
        private DevComponents.DotNetBar.ButtonItem butForum;
        private DevComponents.DotNetBar.ButtonItem butStyleOffice2013;
        private DevComponents.DotNetBar.ButtonItem butStyleWindows7Blue;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Blue;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Black;
        private DevComponents.DotNetBar.ButtonItem butColorSchemeOffice2007Silver;
        private DevComponents.DotNetBar.ButtonItem butStyleGlass;
        private DevComponents.DotNetBar.ButtonItem butOnTop;
        private DevComponents.DotNetBar.ButtonItem butUndoCopy;
        private DevComponents.DotNetBar.ButtonItem butVersionNotes;
        private DevComponents.DotNetBar.ButtonItem butPrivacyPolicy;
    }
}
