using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Management;
using System.Xml.Serialization;

using LorneTor;
using TORTALIX.WinControls;
using TORTALIX.General;
using TORTALIX.WinTree;
using TORTALIX.DiffApp;
using TORTALIX.ArchiveCommon;

using DevComponents.DotNetBar;
using DevComponents.Editors;


using Microsoft.Win32;

using Microsoft.Win32.TaskScheduler;

namespace TorteNor
{
    public partial class NewProjectWizardForm
    {
        private System.ComponentModel.IContainer components;
        private TORTALIX.WinControls.AdvancedPages pgsWizard;
        private TORTALIX.WinControls.AdvancedButton butBack;
        private TORTALIX.WinControls.AdvancedButton butNext;
        private TORTALIX.WinControls.AdvancedButton butCancel;
        private TORTALIX.WinControls.AdvancedPage pgStart;
        private TORTALIX.WinControls.AdvancedPage pgArchiving;
        private DevComponents.DotNetBar.ItemPanel ipMain;
        private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox1;
        private TORTALIX.WinControls.AdvancedLabel labCreateSyncPair;
        private TORTALIX.WinControls.AdvancedLabel labAdSyncP;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
        private TORTALIX.WinControls.AdvancedPictureBox pbProjectSettings;
        private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox4;
        private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox3;
        private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox2;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel2;
        private TORTALIX.WinControls.AdvancedLabel labChooseALeftLocation;
        private TORTALIX.WinControls.AdvancedLabel labNo5Desc;
        private TORTALIX.WinControls.AdvancedLabel labNo5;
        private TORTALIX.WinControls.AdvancedLabel labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel6;
        private TORTALIX.WinControls.AdvancedLabel labChooseARightLocation;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel4;
        private TORTALIX.WinControls.AdvancedLabel labSyncPairName;
        private TORTALIX.WinControls.AdvancedTextBox txtPairDescription;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel3;
        private DevComponents.DotNetBar.ItemPanel itemPanel1;
        private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox6;
        private TORTALIX.WinControls.AdvancedLabel labDefBaseFolder;
        private TORTALIX.WinControls.AdvancedLabel labDefaultBaseFolderLab;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel7;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel5;
        private TORTALIX.WinControls.AdvancedLabel labArchiveBaseFolder;
        private TORTALIX.WinControls.AdvancedDirEdit deArchiveBaseDir;
        private TORTALIX.WinControls.AdvancedCheckBox chkArchivingOn;
        private TORTALIX.WinControls.AdvancedLabel labArchiving;
        private TORTALIX.WinControls.AdvancedPage pgEnd;
        private DevComponents.DotNetBar.ItemPanel itemPanel2;
        private TORTALIX.WinControls.AdvancedPictureBox advancedPictureBox7;
        private TORTALIX.WinControls.AdvancedLabel labNo4Desc;
        private TORTALIX.WinControls.AdvancedLabel labNo4;
        private TORTALIX.WinControls.AdvancedPictureBox pbArchiving;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel11;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel14;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel13;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel12;
        private TORTALIX.WinControls.AdvancedCheckBox chkCreatePlanOnOpen;
        private TORTALIX.WinControls.AdvancedLabel labTitle;
        private TORTALIX.WinControls.AdvancedTextBox txtTitle;
        private TORTALIX.WinControls.AdvancedRadioButton rbCreateSyncPlanNow;
        private TORTALIX.WinControls.AdvancedRadioButton rbHome;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel15;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel16;
        private TORTALIX.WinControls.AdvancedButton butHelp;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkReadMoreAboutTheArchivingSystem;
        private TORTALIX.WinControls.AdvancedLinkLabel lnkQuickFolders;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProjectWizardForm));
            this.pgsWizard = new TORTALIX.WinControls.AdvancedPages();
            this.pgStart = new TORTALIX.WinControls.AdvancedPage();
            this.labNo4Desc = new TORTALIX.WinControls.AdvancedLabel();
            this.labNo4 = new TORTALIX.WinControls.AdvancedLabel();
            this.pbArchiving = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel3 = new TORTALIX.WinControls.AdvancedLabel();
            this.txtPairDescription = new TORTALIX.WinControls.AdvancedTextBox();
            this.labSyncPairName = new TORTALIX.WinControls.AdvancedLabel();
            this.labNo5Desc = new TORTALIX.WinControls.AdvancedLabel();
            this.labNo5 = new TORTALIX.WinControls.AdvancedLabel();
            this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel6 = new TORTALIX.WinControls.AdvancedLabel();
            this.labChooseARightLocation = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel4 = new TORTALIX.WinControls.AdvancedLabel();
            this.labChooseALeftLocation = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.pbProjectSettings = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox4 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox3 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedPictureBox2 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.labAdSyncP = new TORTALIX.WinControls.AdvancedLabel();
            this.labCreateSyncPair = new TORTALIX.WinControls.AdvancedLabel();
            this.ipMain = new DevComponents.DotNetBar.ItemPanel();
            this.advancedPictureBox1 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.pgArchiving = new TORTALIX.WinControls.AdvancedPage();
            this.lnkReadMoreAboutTheArchivingSystem = new TORTALIX.WinControls.AdvancedLinkLabel();
            this.labArchiving = new TORTALIX.WinControls.AdvancedLabel();
            this.labDefBaseFolder = new TORTALIX.WinControls.AdvancedLabel();
            this.labDefaultBaseFolderLab = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel7 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel5 = new TORTALIX.WinControls.AdvancedLabel();
            this.labArchiveBaseFolder = new TORTALIX.WinControls.AdvancedLabel();
            this.deArchiveBaseDir = new TORTALIX.WinControls.AdvancedDirEdit();
            this.chkArchivingOn = new TORTALIX.WinControls.AdvancedCheckBox();
            this.itemPanel1 = new DevComponents.DotNetBar.ItemPanel();
            this.advancedPictureBox6 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.pgEnd = new TORTALIX.WinControls.AdvancedPage();
            this.advancedLabel16 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel15 = new TORTALIX.WinControls.AdvancedLabel();
            this.rbHome = new TORTALIX.WinControls.AdvancedRadioButton();
            this.rbCreateSyncPlanNow = new TORTALIX.WinControls.AdvancedRadioButton();
            this.advancedLabel14 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel13 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel12 = new TORTALIX.WinControls.AdvancedLabel();
            this.chkCreatePlanOnOpen = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labTitle = new TORTALIX.WinControls.AdvancedLabel();
            this.txtTitle = new TORTALIX.WinControls.AdvancedTextBox();
            this.advancedLabel11 = new TORTALIX.WinControls.AdvancedLabel();
            this.itemPanel2 = new DevComponents.DotNetBar.ItemPanel();
            this.advancedPictureBox7 = new TORTALIX.WinControls.AdvancedPictureBox();
            this.butBack = new TORTALIX.WinControls.AdvancedButton();
            this.butNext = new TORTALIX.WinControls.AdvancedButton();
            this.butCancel = new TORTALIX.WinControls.AdvancedButton();
            this.butHelp = new TORTALIX.WinControls.AdvancedButton();
            this.lnkQuickFolders = new TORTALIX.WinControls.AdvancedLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pgsWizard)).BeginInit();
            this.pgsWizard.SuspendLayout();
            this.pgStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbArchiving)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProjectSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).BeginInit();
            this.pgArchiving.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox6)).BeginInit();
            this.pgEnd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox7)).BeginInit();
            this.SuspendLayout();
            // 
            // pgsWizard
            // 
            this.pgsWizard.ActivePage = this.pgStart;
            this.pgsWizard.BackColor = System.Drawing.SystemColors.Window;
            this.pgsWizard.CheckInitPage = TORTALIX.WinControls.CheckInitPageType.MovingForwards;
            this.pgsWizard.Controls.Add(this.pgStart);
            this.pgsWizard.Controls.Add(this.pgEnd);
            this.pgsWizard.Controls.Add(this.pgArchiving);
            this.pgsWizard.DescriptionLabel = null;
            this.pgsWizard.KeepHistory = true;
            this.pgsWizard.Location = new System.Drawing.Point(0, 0);
            this.pgsWizard.Name = "pgsWizard";
            this.pgsWizard.Pages.Add(this.pgStart);
            this.pgsWizard.Pages.Add(this.pgArchiving);
            this.pgsWizard.Pages.Add(this.pgEnd);
            this.pgsWizard.Size = new System.Drawing.Size(783, 474);
            this.pgsWizard.TabIndex = 0;
            this.pgsWizard.TabStop = false;
            this.pgsWizard.Text = "pgsWizard";
            this.pgsWizard.TitleLabel = null;
            this.pgsWizard.WizardBackButton = this.butBack;
            this.pgsWizard.WizardNextButton = this.butNext;
            // 
            // pgStart
            // 
            this.pgStart.AdvancedImageButton = null;
            this.pgStart.Controls.Add(this.labNo4Desc);
            this.pgStart.Controls.Add(this.labNo4);
            this.pgStart.Controls.Add(this.pbArchiving);
            this.pgStart.Controls.Add(this.advancedLabel3);
            this.pgStart.Controls.Add(this.txtPairDescription);
            this.pgStart.Controls.Add(this.labSyncPairName);
            this.pgStart.Controls.Add(this.labNo5Desc);
            this.pgStart.Controls.Add(this.labNo5);
            this.pgStart.Controls.Add(this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData);
            this.pgStart.Controls.Add(this.advancedLabel6);
            this.pgStart.Controls.Add(this.labChooseARightLocation);
            this.pgStart.Controls.Add(this.advancedLabel4);
            this.pgStart.Controls.Add(this.labChooseALeftLocation);
            this.pgStart.Controls.Add(this.advancedLabel2);
            this.pgStart.Controls.Add(this.pbProjectSettings);
            this.pgStart.Controls.Add(this.advancedPictureBox4);
            this.pgStart.Controls.Add(this.advancedPictureBox3);
            this.pgStart.Controls.Add(this.advancedPictureBox2);
            this.pgStart.Controls.Add(this.advancedLabel1);
            this.pgStart.Controls.Add(this.labAdSyncP);
            this.pgStart.Controls.Add(this.labCreateSyncPair);
            this.pgStart.Controls.Add(this.ipMain);
            this.pgStart.Controls.Add(this.advancedPictureBox1);
            this.pgStart.Location = new System.Drawing.Point(0, 0);
            this.pgStart.Name = "pgStart";
            this.pgStart.Size = new System.Drawing.Size(783, 474);
            this.pgStart.TabIndex = 0;
            this.pgStart.ToolButton = null;
            this.pgStart.PageInit += new TORTALIX.WinControls.AdvancedPage.AdvancedPageInitEventHandler(this.pgStart_PageInit);
            this.pgStart.PageLeave += new TORTALIX.WinControls.AdvancedPage.AdvancedPageLeaveEventHandler(this.pgStart_PageLeave);
            // 
            // labNo4Desc
            // 
            this.labNo4Desc.Location = new System.Drawing.Point(271, 364);
            this.labNo4Desc.Name = "labNo4Desc";
            this.labNo4Desc.Size = new System.Drawing.Size(470, 32);
            this.labNo4Desc.TabIndex = 29;
            this.labNo4Desc.Text = "You probably want to setup archiving so that all conflicting file versions are ke" +
                "pt in the archive as long as possible.";
            // 
            // labNo4
            // 
            this.labNo4.AutoSize = true;
            this.labNo4.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labNo4.Location = new System.Drawing.Point(227, 368);
            this.labNo4.Name = "labNo4";
            this.labNo4.Size = new System.Drawing.Size(25, 25);
            this.labNo4.TabIndex = 28;
            this.labNo4.Text = "4.";
            // 
            // pbArchiving
            // 
            this.pbArchiving.Image = global::TorteNor.Properties.Resources.Archive48;
            this.pbArchiving.Location = new System.Drawing.Point(161, 356);
            this.pbArchiving.Name = "pbArchiving";
            this.pbArchiving.Size = new System.Drawing.Size(48, 48);
            this.pbArchiving.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbArchiving.TabIndex = 27;
            this.pbArchiving.TabStop = false;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.AutoSize = true;
            this.advancedLabel3.Location = new System.Drawing.Point(271, 97);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(377, 13);
            this.advancedLabel3.TabIndex = 26;
            this.advancedLabel3.Text = "Enter a name for the new Sync Pair (minimum 8 letters is recommended)";
            // 
            // txtPairDescription
            // 
            this.txtPairDescription.Location = new System.Drawing.Point(272, 120);
            this.txtPairDescription.Name = "txtPairDescription";
            this.txtPairDescription.Size = new System.Drawing.Size(365, 20);
            this.txtPairDescription.TabIndex = 0;
            // 
            // labSyncPairName
            // 
            this.labSyncPairName.AutoSize = true;
            this.labSyncPairName.Location = new System.Drawing.Point(161, 124);
            this.labSyncPairName.Name = "labSyncPairName";
            this.labSyncPairName.Size = new System.Drawing.Size(105, 13);
            this.labSyncPairName.TabIndex = 24;
            this.labSyncPairName.Text = "Sync Pair Name:";
            // 
            // labNo5Desc
            // 
            this.labNo5Desc.AutoSize = true;
            this.labNo5Desc.Location = new System.Drawing.Point(271, 433);
            this.labNo5Desc.Name = "labNo5Desc";
            this.labNo5Desc.Size = new System.Drawing.Size(206, 13);
            this.labNo5Desc.TabIndex = 23;
            this.labNo5Desc.Text = "A final step lets you create a Sync Plan.";
            // 
            // labNo5
            // 
            this.labNo5.AutoSize = true;
            this.labNo5.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labNo5.Location = new System.Drawing.Point(227, 427);
            this.labNo5.Name = "labNo5";
            this.labNo5.Size = new System.Drawing.Size(25, 25);
            this.labNo5.TabIndex = 22;
            this.labNo5.Text = "5.";
            // 
            // labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData
            // 
            this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData.AutoSize = true;
            this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData.Location = new System.Drawing.Point(271, 315);
            this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData.Name = "labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData";
            this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData.Size = new System.Drawing.Size(363, 13);
            this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData.TabIndex = 21;
            this.labSelectSomeSyncLogicToDefineHowYouWantToSyncOrBackupYourData.Text = "Select some Sync Logic for the Sync Pair as a whole.";
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.AutoSize = true;
            this.advancedLabel6.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel6.Location = new System.Drawing.Point(227, 309);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(25, 25);
            this.advancedLabel6.TabIndex = 20;
            this.advancedLabel6.Text = "3.";
            // 
            // labChooseARightLocation
            // 
            this.labChooseARightLocation.AutoSize = true;
            this.labChooseARightLocation.Location = new System.Drawing.Point(271, 256);
            this.labChooseARightLocation.Name = "labChooseARightLocation";
            this.labChooseARightLocation.Size = new System.Drawing.Size(236, 13);
            this.labChooseARightLocation.TabIndex = 19;
            this.labChooseARightLocation.Text = "Choose a location to be on the right.";
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.AutoSize = true;
            this.advancedLabel4.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel4.Location = new System.Drawing.Point(227, 250);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(25, 25);
            this.advancedLabel4.TabIndex = 18;
            this.advancedLabel4.Text = "2.";
            // 
            // labChooseALeftLocation
            // 
            this.labChooseALeftLocation.AutoSize = true;
            this.labChooseALeftLocation.Location = new System.Drawing.Point(271, 197);
            this.labChooseALeftLocation.Name = "labChooseALeftLocation";
            this.labChooseALeftLocation.Size = new System.Drawing.Size(230, 13);
            this.labChooseALeftLocation.TabIndex = 17;
            this.labChooseALeftLocation.Text = "Choose a location to be on the left.";
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.AutoSize = true;
            this.advancedLabel2.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel2.Location = new System.Drawing.Point(227, 191);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(25, 25);
            this.advancedLabel2.TabIndex = 16;
            this.advancedLabel2.Text = "1.";
            // 
            // pbProjectSettings
            // 
            this.pbProjectSettings.Image = global::TorteNor.Properties.Resources.Settings48;
            this.pbProjectSettings.Location = new System.Drawing.Point(161, 415);
            this.pbProjectSettings.Name = "pbProjectSettings";
            this.pbProjectSettings.Size = new System.Drawing.Size(48, 48);
            this.pbProjectSettings.TabIndex = 15;
            this.pbProjectSettings.TabStop = false;
            // 
            // advancedPictureBox4
            // 
            this.advancedPictureBox4.Image = global::TorteNor.Properties.Resources.ArrowSyncBoth;
            this.advancedPictureBox4.Location = new System.Drawing.Point(161, 297);
            this.advancedPictureBox4.Name = "advancedPictureBox4";
            this.advancedPictureBox4.Size = new System.Drawing.Size(48, 48);
            this.advancedPictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.advancedPictureBox4.TabIndex = 14;
            this.advancedPictureBox4.TabStop = false;
            // 
            // advancedPictureBox3
            // 
            this.advancedPictureBox3.Image = global::TorteNor.Properties.Resources.OpenRed48;
            this.advancedPictureBox3.Location = new System.Drawing.Point(161, 179);
            this.advancedPictureBox3.Name = "advancedPictureBox3";
            this.advancedPictureBox3.Size = new System.Drawing.Size(48, 48);
            this.advancedPictureBox3.TabIndex = 13;
            this.advancedPictureBox3.TabStop = false;
            // 
            // advancedPictureBox2
            // 
            this.advancedPictureBox2.Image = global::TorteNor.Properties.Resources.OpenGreen48;
            this.advancedPictureBox2.Location = new System.Drawing.Point(161, 238);
            this.advancedPictureBox2.Name = "advancedPictureBox2";
            this.advancedPictureBox2.Size = new System.Drawing.Size(48, 48);
            this.advancedPictureBox2.TabIndex = 12;
            this.advancedPictureBox2.TabStop = false;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.AutoSize = true;
            this.advancedLabel1.Location = new System.Drawing.Point(271, 157);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(203, 13);
            this.advancedLabel1.TabIndex = 11;
            this.advancedLabel1.Text = "This is simply for the user to recognise it.";
            // 
            // labAdSyncP
            // 
            this.labAdSyncP.Location = new System.Drawing.Point(161, 47);
            this.labAdSyncP.Name = "labAdSyncP";
            this.labAdSyncP.Size = new System.Drawing.Size(551, 46);
            this.labAdSyncP.TabIndex = 10;
            this.labAdSyncP.Text = resources.GetString("labAdSyncP.Text");
            // 
            // labCreateSyncPair
            // 
            this.labCreateSyncPair.AutoSize = true;
            this.labCreateSyncPair.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCreateSyncPair.Location = new System.Drawing.Point(161, 12);
            this.labCreateSyncPair.Name = "labCreateSyncPair";
            this.labCreateSyncPair.Size = new System.Drawing.Size(161, 24);
            this.labCreateSyncPair.TabIndex = 9;
            this.labCreateSyncPair.Text = "Create Sync Pair";
            // 
            // ipMain
            // 
            // 
            // 
            // 
            this.ipMain.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.ipMain.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.ipMain.BackgroundStyle.BackColorGradientAngle = 90;
            this.ipMain.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderBottomWidth = 1;
            this.ipMain.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.ipMain.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderLeftWidth = 1;
            this.ipMain.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderRightWidth = 1;
            this.ipMain.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ipMain.BackgroundStyle.BorderTopWidth = 1;
            this.ipMain.BackgroundStyle.PaddingBottom = 1;
            this.ipMain.BackgroundStyle.PaddingLeft = 1;
            this.ipMain.BackgroundStyle.PaddingRight = 1;
            this.ipMain.BackgroundStyle.PaddingTop = 1;
            this.ipMain.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top;
            this.ipMain.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.ipMain.Location = new System.Drawing.Point(0, 134);
            this.ipMain.Name = "ipMain";
            this.ipMain.Size = new System.Drawing.Size(139, 337);
            this.ipMain.TabIndex = 8;
            this.ipMain.Text = "itemPanel1";
            // 
            // advancedPictureBox1
            // 
            this.advancedPictureBox1.Image = global::TorteNor.Properties.Resources.AddSyncPair128;
            this.advancedPictureBox1.Location = new System.Drawing.Point(0, 0);
            this.advancedPictureBox1.Name = "advancedPictureBox1";
            this.advancedPictureBox1.Size = new System.Drawing.Size(139, 134);
            this.advancedPictureBox1.TabIndex = 7;
            this.advancedPictureBox1.TabStop = false;
            // 
            // pgArchiving
            // 
            this.pgArchiving.AdvancedImageButton = null;
            this.pgArchiving.Controls.Add(this.lnkReadMoreAboutTheArchivingSystem);
            this.pgArchiving.Controls.Add(this.labArchiving);
            this.pgArchiving.Controls.Add(this.labDefBaseFolder);
            this.pgArchiving.Controls.Add(this.labDefaultBaseFolderLab);
            this.pgArchiving.Controls.Add(this.advancedLabel7);
            this.pgArchiving.Controls.Add(this.advancedLabel5);
            this.pgArchiving.Controls.Add(this.labArchiveBaseFolder);
            this.pgArchiving.Controls.Add(this.deArchiveBaseDir);
            this.pgArchiving.Controls.Add(this.chkArchivingOn);
            this.pgArchiving.Controls.Add(this.itemPanel1);
            this.pgArchiving.Controls.Add(this.advancedPictureBox6);
            this.pgArchiving.Location = new System.Drawing.Point(0, 0);
            this.pgArchiving.Name = "pgArchiving";
            this.pgArchiving.Size = new System.Drawing.Size(783, 474);
            this.pgArchiving.TabIndex = 5;
            this.pgArchiving.ToolButton = null;
            this.pgArchiving.PageInit += new TORTALIX.WinControls.AdvancedPage.AdvancedPageInitEventHandler(this.pgArchiving_PageInit);
            this.pgArchiving.PageLeave += new TORTALIX.WinControls.AdvancedPage.AdvancedPageLeaveEventHandler(this.pgArchiving_PageLeave);
            // 
            // lnkReadMoreAboutTheArchivingSystem
            // 
            this.lnkReadMoreAboutTheArchivingSystem.AutoSize = true;
            this.lnkReadMoreAboutTheArchivingSystem.Location = new System.Drawing.Point(160, 308);
            this.lnkReadMoreAboutTheArchivingSystem.Name = "lnkReadMoreAboutTheArchivingSystem";
            this.lnkReadMoreAboutTheArchivingSystem.Size = new System.Drawing.Size(188, 13);
            this.lnkReadMoreAboutTheArchivingSystem.TabIndex = 23;
            this.lnkReadMoreAboutTheArchivingSystem.TabStop = true;
            this.lnkReadMoreAboutTheArchivingSystem.Text = "Read more about the archiving system.";
            this.lnkReadMoreAboutTheArchivingSystem.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkReadMoreAboutArchiving_LinkClicked);
            // 
            // labArchiving
            // 
            this.labArchiving.AutoSize = true;
            this.labArchiving.BackColor = System.Drawing.SystemColors.Window;
            this.labArchiving.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labArchiving.Location = new System.Drawing.Point(160, 9);
            this.labArchiving.Name = "labArchiving";
            this.labArchiving.Size = new System.Drawing.Size(65, 15);
            this.labArchiving.TabIndex = 22;
            this.labArchiving.Text = "Archiving";
            // 
            // labDefBaseFolder
            // 
            this.labDefBaseFolder.AutoSize = true;
            this.labDefBaseFolder.Location = new System.Drawing.Point(315, 209);
            this.labDefBaseFolder.Name = "labDefBaseFolder";
            this.labDefBaseFolder.Size = new System.Drawing.Size(96, 13);
            this.labDefBaseFolder.TabIndex = 21;
            this.labDefBaseFolder.Text = "Default Base folder:";
            // 
            // labDefaultBaseFolderLab
            // 
            this.labDefaultBaseFolderLab.AutoSize = true;
            this.labDefaultBaseFolderLab.Location = new System.Drawing.Point(211, 209);
            this.labDefaultBaseFolderLab.Name = "labDefaultBaseFolderLab";
            this.labDefaultBaseFolderLab.Size = new System.Drawing.Size(96, 13);
            this.labDefaultBaseFolderLab.TabIndex = 20;
            this.labDefaultBaseFolderLab.Text = "Default Base folder:";
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel7.Location = new System.Drawing.Point(160, 143);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(581, 38);
            this.advancedLabel7.TabIndex = 19;
            this.advancedLabel7.Text = resources.GetString("advancedLabel7.Text");
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel5.Location = new System.Drawing.Point(160, 36);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(581, 50);
            this.advancedLabel5.TabIndex = 18;
            this.advancedLabel5.Text = resources.GetString("advancedLabel5.Text");
            // 
            // labArchiveBaseFolder
            // 
            this.labArchiveBaseFolder.AutoSize = true;
            this.labArchiveBaseFolder.Location = new System.Drawing.Point(211, 242);
            this.labArchiveBaseFolder.Name = "labArchiveBaseFolder";
            this.labArchiveBaseFolder.Size = new System.Drawing.Size(98, 13);
            this.labArchiveBaseFolder.TabIndex = 17;
            this.labArchiveBaseFolder.Text = "Archive Base folder:";
            // 
            // deArchiveBaseDir
            // 
            this.deArchiveBaseDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deArchiveBaseDir.BackColor = System.Drawing.SystemColors.Window;
            this.deArchiveBaseDir.Location = new System.Drawing.Point(315, 238);
            this.deArchiveBaseDir.Name = "deArchiveBaseDir";
            this.deArchiveBaseDir.Size = new System.Drawing.Size(342, 20);
            this.deArchiveBaseDir.TabIndex = 1;
            this.deArchiveBaseDir.TextBackColor = System.Drawing.SystemColors.Window;
            this.deArchiveBaseDir.TextForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // chkArchivingOn
            // 
            this.chkArchivingOn.AutoSize = true;
            this.chkArchivingOn.Location = new System.Drawing.Point(315, 100);
            this.chkArchivingOn.Name = "chkArchivingOn";
            this.chkArchivingOn.Size = new System.Drawing.Size(91, 17);
            this.chkArchivingOn.TabIndex = 0;
            this.chkArchivingOn.Text = "Enable archiving";
            // 
            // itemPanel1
            // 
            // 
            // 
            // 
            this.itemPanel1.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.itemPanel1.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.itemPanel1.BackgroundStyle.BackColorGradientAngle = 90;
            this.itemPanel1.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.itemPanel1.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel1.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel1.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel1.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel1.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel1.BackgroundStyle.PaddingRight = 1;
            this.itemPanel1.BackgroundStyle.PaddingTop = 1;
            this.itemPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top;
            this.itemPanel1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel1.Location = new System.Drawing.Point(0, 134);
            this.itemPanel1.Name = "itemPanel1";
            this.itemPanel1.Size = new System.Drawing.Size(139, 337);
            this.itemPanel1.TabIndex = 10;
            this.itemPanel1.Text = "itemPanel1";
            // 
            // advancedPictureBox6
            // 
            this.advancedPictureBox6.Image = global::TorteNor.Properties.Resources.Archive128;
            this.advancedPictureBox6.Location = new System.Drawing.Point(0, 0);
            this.advancedPictureBox6.Name = "advancedPictureBox6";
            this.advancedPictureBox6.Size = new System.Drawing.Size(139, 134);
            this.advancedPictureBox6.TabIndex = 9;
            this.advancedPictureBox6.TabStop = false;
            // 
            // pgEnd
            // 
            this.pgEnd.AdvancedImageButton = null;
            this.pgEnd.Controls.Add(this.advancedLabel16);
            this.pgEnd.Controls.Add(this.advancedLabel15);
            this.pgEnd.Controls.Add(this.rbHome);
            this.pgEnd.Controls.Add(this.rbCreateSyncPlanNow);
            this.pgEnd.Controls.Add(this.advancedLabel14);
            this.pgEnd.Controls.Add(this.advancedLabel13);
            this.pgEnd.Controls.Add(this.advancedLabel12);
            this.pgEnd.Controls.Add(this.chkCreatePlanOnOpen);
            this.pgEnd.Controls.Add(this.labTitle);
            this.pgEnd.Controls.Add(this.txtTitle);
            this.pgEnd.Controls.Add(this.advancedLabel11);
            this.pgEnd.Controls.Add(this.itemPanel2);
            this.pgEnd.Controls.Add(this.advancedPictureBox7);
            this.pgEnd.Location = new System.Drawing.Point(0, 0);
            this.pgEnd.Name = "pgEnd";
            this.pgEnd.Size = new System.Drawing.Size(783, 474);
            this.pgEnd.TabIndex = 6;
            this.pgEnd.ToolButton = null;
            this.pgEnd.PageInit += new TORTALIX.WinControls.AdvancedPage.AdvancedPageInitEventHandler(this.pgEnd_PageInit);
            this.pgEnd.PageLeave += new TORTALIX.WinControls.AdvancedPage.AdvancedPageLeaveEventHandler(this.pgEnd_PageLeave);
            // 
            // advancedLabel16
            // 
            this.advancedLabel16.Location = new System.Drawing.Point(183, 390);
            this.advancedLabel16.Name = "advancedLabel16";
            this.advancedLabel16.Size = new System.Drawing.Size(543, 52);
            this.advancedLabel16.TabIndex = 33;
            this.advancedLabel16.Text = resources.GetString("advancedLabel16.Text");
            // 
            // advancedLabel15
            // 
            this.advancedLabel15.Location = new System.Drawing.Point(183, 264);
            this.advancedLabel15.Name = "advancedLabel15";
            this.advancedLabel15.Size = new System.Drawing.Size(543, 38);
            this.advancedLabel15.TabIndex = 32;
            this.advancedLabel15.Text = resources.GetString("advancedLabel15.Text");
            // 
            // rbHome
            // 
            this.rbHome.AutoSize = true;
            this.rbHome.Checked = true;
            this.rbHome.Location = new System.Drawing.Point(165, 358);
            this.rbHome.Name = "rbHome";
            this.rbHome.Size = new System.Drawing.Size(118, 17);
            this.rbHome.TabIndex = 2;
            this.rbHome.TabStop = true;
            this.rbHome.Text = "Save Settings Only";
            this.rbHome.CheckedChanged += new System.EventHandler(this.rbHome_CheckedChanged);
            // 
            // rbCreateSyncPlanNow
            // 
            this.rbCreateSyncPlanNow.AutoSize = true;
            this.rbCreateSyncPlanNow.Location = new System.Drawing.Point(165, 233);
            this.rbCreateSyncPlanNow.Name = "rbCreateSyncPlanNow";
            this.rbCreateSyncPlanNow.Size = new System.Drawing.Size(127, 17);
            this.rbCreateSyncPlanNow.TabIndex = 1;
            this.rbCreateSyncPlanNow.Text = "Create Sync Plan Now";
            this.rbCreateSyncPlanNow.CheckedChanged += new System.EventHandler(this.rbCreateSyncPlanNow_CheckedChanged);
            // 
            // advancedLabel14
            // 
            this.advancedLabel14.AutoSize = true;
            this.advancedLabel14.Location = new System.Drawing.Point(230, 107);
            this.advancedLabel14.Name = "advancedLabel14";
            this.advancedLabel14.Size = new System.Drawing.Size(282, 13);
            this.advancedLabel14.TabIndex = 29;
            this.advancedLabel14.Text = "Change the title if you want (the title can be changed later).";
            // 
            // advancedLabel13
            // 
            this.advancedLabel13.Location = new System.Drawing.Point(165, 47);
            this.advancedLabel13.Name = "advancedLabel13";
            this.advancedLabel13.Size = new System.Drawing.Size(561, 38);
            this.advancedLabel13.TabIndex = 28;
            this.advancedLabel13.Text = resources.GetString("advancedLabel13.Text");
            // 
            // advancedLabel12
            // 
            this.advancedLabel12.AutoSize = true;
            this.advancedLabel12.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel12.Location = new System.Drawing.Point(165, 199);
            this.advancedLabel12.Name = "advancedLabel12";
            this.advancedLabel12.Size = new System.Drawing.Size(223, 16);
            this.advancedLabel12.TabIndex = 27;
            this.advancedLabel12.Text = "Which one would you like to do next?";
            // 
            // chkCreatePlanOnOpen
            // 
            this.chkCreatePlanOnOpen.AutoSize = true;
            this.chkCreatePlanOnOpen.Location = new System.Drawing.Point(253, 305);
            this.chkCreatePlanOnOpen.Name = "chkCreatePlanOnOpen";
            this.chkCreatePlanOnOpen.Size = new System.Drawing.Size(307, 17);
            this.chkCreatePlanOnOpen.TabIndex = 26;
            this.chkCreatePlanOnOpen.Text = "Automatically create Sync Plan when loading the project in future";
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Location = new System.Drawing.Point(165, 134);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(59, 13);
            this.labTitle.TabIndex = 24;
            this.labTitle.Text = "Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(230, 130);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(359, 20);
            this.txtTitle.TabIndex = 0;
            // 
            // advancedLabel11
            // 
            this.advancedLabel11.AutoSize = true;
            this.advancedLabel11.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedLabel11.Location = new System.Drawing.Point(161, 12);
            this.advancedLabel11.Name = "advancedLabel11";
            this.advancedLabel11.Size = new System.Drawing.Size(137, 24);
            this.advancedLabel11.TabIndex = 13;
            this.advancedLabel11.Text = "Project Settings";
            // 
            // itemPanel2
            // 
            // 
            // 
            // 
            this.itemPanel2.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.itemPanel2.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.itemPanel2.BackgroundStyle.BackColorGradientAngle = 90;
            this.itemPanel2.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanel2.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.itemPanel2.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanel2.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanel2.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.itemPanel2.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanel2.BackgroundStyle.PaddingBottom = 1;
            this.itemPanel2.BackgroundStyle.PaddingLeft = 1;
            this.itemPanel2.BackgroundStyle.PaddingRight = 1;
            this.itemPanel2.BackgroundStyle.PaddingTop = 1;
            this.itemPanel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top;
            this.itemPanel2.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemPanel2.Location = new System.Drawing.Point(0, 134);
            this.itemPanel2.Name = "itemPanel2";
            this.itemPanel2.Size = new System.Drawing.Size(139, 337);
            this.itemPanel2.TabIndex = 12;
            this.itemPanel2.Text = "itemPanel2";
            // 
            // advancedPictureBox7
            // 
            this.advancedPictureBox7.Image = global::TorteNor.Properties.Resources.Settings128;
            this.advancedPictureBox7.Location = new System.Drawing.Point(0, 0);
            this.advancedPictureBox7.Name = "advancedPictureBox7";
            this.advancedPictureBox7.Size = new System.Drawing.Size(139, 134);
            this.advancedPictureBox7.TabIndex = 11;
            this.advancedPictureBox7.TabStop = false;
            // 
            // butBack
            // 
            this.butBack.Location = new System.Drawing.Point(453, 488);
            this.butBack.Name = "butBack";
            this.butBack.Size = new System.Drawing.Size(75, 23);
            this.butBack.TabIndex = 1;
            this.butBack.Text = "< &Back";
            // 
            // butNext
            // 
            this.butNext.Location = new System.Drawing.Point(534, 488);
            this.butNext.Name = "butNext";
            this.butNext.Size = new System.Drawing.Size(75, 23);
            this.butNext.TabIndex = 2;
            this.butNext.Text = "&Next >";
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(615, 488);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 3;
            this.butCancel.Text = "Cancel";
            // 
            // butHelp
            // 
            this.butHelp.Location = new System.Drawing.Point(696, 488);
            this.butHelp.Name = "butHelp";
            this.butHelp.Size = new System.Drawing.Size(75, 23);
            this.butHelp.TabIndex = 4;
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // lnkQuickFolders
            // 
            this.lnkQuickFolders.AutoSize = true;
            this.lnkQuickFolders.Location = new System.Drawing.Point(12, 493);
            this.lnkQuickFolders.Name = "lnkQuickFolders";
            this.lnkQuickFolders.Size = new System.Drawing.Size(311, 13);
            this.lnkQuickFolders.TabIndex = 5;
            this.lnkQuickFolders.TabStop = true;
            this.lnkQuickFolders.Text = "Quick Sync Pairs (not recommended for inexperienced users)";
            this.lnkQuickFolders.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkQuickFolders_LinkClicked);
            // 
            // NewProjectWizardForm
            // 
            this.AcceptButton = this.butNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(783, 523);
            this.Controls.Add(this.lnkQuickFolders);
            this.Controls.Add(this.butHelp);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butNext);
            this.Controls.Add(this.butBack);
            this.Controls.Add(this.pgsWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewProjectWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create New Project";
            ((System.ComponentModel.ISupportInitialize)(this.pgsWizard)).EndInit();
            this.pgsWizard.ResumeLayout(false);
            this.pgStart.ResumeLayout(false);
            this.pgStart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbArchiving)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProjectSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox1)).EndInit();
            this.pgArchiving.ResumeLayout(false);
            this.pgArchiving.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox6)).EndInit();
            this.pgEnd.ResumeLayout(false);
            this.pgEnd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPictureBox7)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
