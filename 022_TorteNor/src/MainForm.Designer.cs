using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorteNor
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo1 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo2 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo3 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo4 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo5 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo6 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo7 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo8 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo9 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo10 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo11 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo12 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo13 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo14 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo15 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo16 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo17 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo18 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo19 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo20 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo21 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo22 = new DevComponents.DotNetBar.SuperTooltipInfo();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo23 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo24 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo25 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo26 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo27 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo28 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo29 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo30 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo31 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo32 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo33 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo34 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo35 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo36 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo37 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo38 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo39 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo40 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo41 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo42 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo43 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo44 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo45 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo46 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo47 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo48 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo49 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo50 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo51 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo52 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo53 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo54 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo55 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo56 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo57 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo58 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo59 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo60 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo61 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo62 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo63 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo64 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo65 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo66 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo67 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo68 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo69 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo70 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo71 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo72 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo73 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo74 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo75 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo76 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo77 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo78 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo79 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo80 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo81 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo82 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo83 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo84 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo85 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo86 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo87 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo88 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo89 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo90 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo91 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo92 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo93 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo94 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo95 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo96 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo97 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo98 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo99 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo100 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo101 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo102 = new DevComponents.DotNetBar.SuperTooltipInfo();
            DevComponents.DotNetBar.SuperTooltipInfo superTooltipInfo103 = new DevComponents.DotNetBar.SuperTooltipInfo();
            this.RibbonControl = new DevComponents.DotNetBar.RibbonControl();
            this.rpHome = new DevComponents.DotNetBar.RibbonPanel();
            this.rbMisc = new DevComponents.DotNetBar.RibbonBar();
            this.butTools = new DevComponents.DotNetBar.ButtonItem();
            this.butOptions = new DevComponents.DotNetBar.ButtonItem();
            this.butMakeCmdLine = new DevComponents.DotNetBar.ButtonItem();
            this.butToolsAdvanced = new DevComponents.DotNetBar.ButtonItem();
            this.butViewEventLog = new DevComponents.DotNetBar.ButtonItem();
            this.butEmailEventLog = new DevComponents.DotNetBar.ButtonItem();
            this.butTraceLog = new DevComponents.DotNetBar.ButtonItem();
            this.butSystemInfo = new DevComponents.DotNetBar.ButtonItem();
            this.butHelp = new DevComponents.DotNetBar.ButtonItem();
            this.butQuickStart = new DevComponents.DotNetBar.ButtonItem();
            this.butManual = new DevComponents.DotNetBar.ButtonItem();
            this.butVersionNotes = new DevComponents.DotNetBar.ButtonItem();
            this.butForum = new DevComponents.DotNetBar.ButtonItem();
            this.butSupport = new DevComponents.DotNetBar.ButtonItem();
            this.butPrivacyPolicy = new DevComponents.DotNetBar.ButtonItem();
            this.butSuvey = new DevComponents.DotNetBar.ButtonItem();
            this.butResetHintDialogs = new DevComponents.DotNetBar.ButtonItem();
            this.butAbout = new DevComponents.DotNetBar.ButtonItem();
            this.rbSyncPairs = new DevComponents.DotNetBar.RibbonBar();
            this.butSyncPairsRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.butAddSyncPair = new DevComponents.DotNetBar.ButtonItem();
            this.butAddSyncPair2 = new DevComponents.DotNetBar.ButtonItem();
            this.butAddQuickFolders = new DevComponents.DotNetBar.ButtonItem();
            this.butCopyPair = new DevComponents.DotNetBar.ButtonItem();
            this.butImportPair = new DevComponents.DotNetBar.ButtonItem();
            this.butSyncPairSettings = new DevComponents.DotNetBar.ButtonItem();
            this.butDeleteSyncPair = new DevComponents.DotNetBar.ButtonItem();
            this.rbHomeSync = new DevComponents.DotNetBar.RibbonBar();
            this.butHomeSyncPlan = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSyncPlan2 = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSyncPlanSelected = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSyncPlanCustom = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSyncPlanCustom2 = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSyncPlanCustomSelected = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSync = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSync2 = new DevComponents.DotNetBar.ButtonItem();
            this.butHomeSyncSelected = new DevComponents.DotNetBar.ButtonItem();
            this.butSchedule = new DevComponents.DotNetBar.ButtonItem();
            this.rbProject = new DevComponents.DotNetBar.RibbonBar();
            this.butNewProject = new DevComponents.DotNetBar.ButtonItem();
            this.butOpen = new DevComponents.DotNetBar.ButtonItem();
            this.butSave = new DevComponents.DotNetBar.ButtonItem();
            this.butSave2 = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveAs = new DevComponents.DotNetBar.ButtonItem();
            this.butProjectSettings = new DevComponents.DotNetBar.ButtonItem();
            this.rpExplorer = new DevComponents.DotNetBar.RibbonPanel();
            this.rbExplorerArchive = new DevComponents.DotNetBar.RibbonBar();
            this.butExplorerViewArchive = new DevComponents.DotNetBar.ButtonItem();
            this.rbFileOp = new DevComponents.DotNetBar.RibbonBar();
            this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
            this.butCut = new DevComponents.DotNetBar.ButtonItem();
            this.butCopy = new DevComponents.DotNetBar.ButtonItem();
            this.butPaste = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer6 = new DevComponents.DotNetBar.ItemContainer();
            this.butAddFolder = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerDelete = new DevComponents.DotNetBar.ButtonItem();
            this.butRename = new DevComponents.DotNetBar.ButtonItem();
            this.rbExplorerInfo = new DevComponents.DotNetBar.RibbonBar();
            this.butExploreFileInfo = new DevComponents.DotNetBar.ButtonItem();
            this.butExploreDiff = new DevComponents.DotNetBar.ButtonItem();
            this.butExploreOpenFile = new DevComponents.DotNetBar.ButtonItem();
            this.butExploreOpenApp = new DevComponents.DotNetBar.ButtonItem();
            this.butExploreOpenText = new DevComponents.DotNetBar.ButtonItem();
            this.butExploreSpecialAttention = new DevComponents.DotNetBar.ButtonItem();
            this.rbFolders = new DevComponents.DotNetBar.RibbonBar();
            this.butExplorerRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.butUpFolder = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerCache = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerCacheLeft = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerCacheRight = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerCacheAll = new DevComponents.DotNetBar.ButtonItem();
            this.rbExplorerSync = new DevComponents.DotNetBar.RibbonBar();
            this.butExplorerSyncPlan = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSyncPlan2 = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSyncPlanSelected = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSyncPlanCustom = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSyncPlanCustom2 = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSyncPlanCustomSelected = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSync = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSync2 = new DevComponents.DotNetBar.ButtonItem();
            this.butExplorerSyncSelected = new DevComponents.DotNetBar.ButtonItem();
            this.rpSyncPlan = new DevComponents.DotNetBar.RibbonPanel();
            this.rbModifyPlan = new DevComponents.DotNetBar.RibbonBar();
            this.butTransferDirection = new DevComponents.DotNetBar.ButtonItem();
            this.butTransferDirectionSwap = new DevComponents.DotNetBar.ButtonItem();
            this.butTransferDirectionLeft = new DevComponents.DotNetBar.ButtonItem();
            this.butTransferDirectionRight = new DevComponents.DotNetBar.ButtonItem();
            this.butStampEqual = new DevComponents.DotNetBar.ButtonItem();
            this.butMarkDelete = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanRemove = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanRemovePerm = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanConfirmSpecialAttention = new DevComponents.DotNetBar.ButtonItem();
            this.rbPlanInfo = new DevComponents.DotNetBar.RibbonBar();
            this.butPlanFileInfo = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanDiff = new DevComponents.DotNetBar.ButtonItem();
            this.butExplore = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanOpenFile = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanOpenFileApp = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanOpenFileText = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanFind = new DevComponents.DotNetBar.ButtonItem();
            this.butSearchAction = new DevComponents.DotNetBar.ButtonItem();
            this.rbSearchActionNext = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbSearchActionAll = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbSearchActionPlan = new DevComponents.DotNetBar.CheckBoxItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.butQFRight = new DevComponents.DotNetBar.ButtonItem();
            this.butQFLeft = new DevComponents.DotNetBar.ButtonItem();
            this.butQFBoth = new DevComponents.DotNetBar.ButtonItem();
            this.butQFDel = new DevComponents.DotNetBar.ButtonItem();
            this.butQFNone = new DevComponents.DotNetBar.ButtonItem();
            this.butQFSpecialAttention = new DevComponents.DotNetBar.ButtonItem();
            this.butQFOlder = new DevComponents.DotNetBar.ButtonItem();
            this.butQFFileName = new DevComponents.DotNetBar.ButtonItem();
            this.butQFDiff = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.butFindRight = new DevComponents.DotNetBar.ButtonItem();
            this.butFindLeft = new DevComponents.DotNetBar.ButtonItem();
            this.butFindBoth = new DevComponents.DotNetBar.ButtonItem();
            this.butFindDel = new DevComponents.DotNetBar.ButtonItem();
            this.butFindNone = new DevComponents.DotNetBar.ButtonItem();
            this.butFindSpecialAttention = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem4 = new DevComponents.DotNetBar.LabelItem();
            this.butFindSide = new DevComponents.DotNetBar.ButtonItem();
            this.rbFindSideAny = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbFindSideLeft = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbFindSideRight = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbFindSideBoth = new DevComponents.DotNetBar.CheckBoxItem();
            this.butFindFiles = new DevComponents.DotNetBar.ButtonItem();
            this.rbFindFilesAny = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbFindFilesFiles = new DevComponents.DotNetBar.CheckBoxItem();
            this.rbFindFilesDirs = new DevComponents.DotNetBar.CheckBoxItem();
            this.butFindOlder = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.butAdvancedFind = new DevComponents.DotNetBar.ButtonItem();
            this.rbPlanView = new DevComponents.DotNetBar.RibbonBar();
            this.butPlanViewTree = new DevComponents.DotNetBar.ButtonItem();
            this.butPlanViewList = new DevComponents.DotNetBar.ButtonItem();
            this.rbSync = new DevComponents.DotNetBar.RibbonBar();
            this.butSyncPlanStartAll = new DevComponents.DotNetBar.ButtonItem();
            this.butSyncPlanStartAll2 = new DevComponents.DotNetBar.ButtonItem();
            this.butSyncPlanStartSelected = new DevComponents.DotNetBar.ButtonItem();
            this.butSyncPlanRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.rpHistory = new DevComponents.DotNetBar.RibbonPanel();
            this.rbHistoryArchiveMaintenance = new DevComponents.DotNetBar.RibbonBar();
            this.butHistoryArchiveIntegrity = new DevComponents.DotNetBar.ButtonItem();
            this.butHistoryArchivePurge = new DevComponents.DotNetBar.ButtonItem();
            this.rbHistoryArchive = new DevComponents.DotNetBar.RibbonBar();
            this.butHistoryViewArchive = new DevComponents.DotNetBar.ButtonItem();
            this.butHistoryUndo = new DevComponents.DotNetBar.ButtonItem();
            this.rpReport = new DevComponents.DotNetBar.RibbonPanel();
            this.rbReport = new DevComponents.DotNetBar.RibbonBar();
            this.butReportSave = new DevComponents.DotNetBar.ButtonItem();
            this.butFullReport = new DevComponents.DotNetBar.ButtonItem();
            this.butSummaryReport = new DevComponents.DotNetBar.ButtonItem();
            this.butReportNextError = new DevComponents.DotNetBar.ButtonItem();
            this.butReportPrevError = new DevComponents.DotNetBar.ButtonItem();
            this.office2007StartButton = new DevComponents.DotNetBar.Office2007StartButton();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.butNewProjectStart = new DevComponents.DotNetBar.ButtonItem();
            this.butOpenStart = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveStart = new DevComponents.DotNetBar.ButtonItem();
            this.butSaveAsStart = new DevComponents.DotNetBar.ButtonItem();
            this.butClose = new DevComponents.DotNetBar.ButtonItem();
            this.gcFileHistory = new DevComponents.DotNetBar.GalleryContainer();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.butOptionsStart = new DevComponents.DotNetBar.ButtonItem();
            this.butExitStart = new DevComponents.DotNetBar.ButtonItem();
            this.rtHome = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtExplorer = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtSyncPlan = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtHistory = new DevComponents.DotNetBar.RibbonTabItem();
            this.rtReport = new DevComponents.DotNetBar.RibbonTabItem();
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
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.comboItem6 = new DevComponents.Editors.ComboItem();
            this.comboItem7 = new DevComponents.Editors.ComboItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem8 = new DevComponents.Editors.ComboItem();
            this.comboItem9 = new DevComponents.Editors.ComboItem();
            this.comboItem10 = new DevComponents.Editors.ComboItem();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.labStatus = new DevComponents.DotNetBar.LabelItem();
            this.panelMain = new TORTALIX.WinControls.AdvancedPanel();
            this.pnlMain = new TORTALIX.WinControls.AdvancedPanel();
            this.TimerAnimate = new System.Windows.Forms.Timer(this.components);
            this.sttMain = new DevComponents.DotNetBar.SuperTooltip();
            this.styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this.RibbonControl.SuspendLayout();
            this.rpHome.SuspendLayout();
            this.rpExplorer.SuspendLayout();
            this.rpSyncPlan.SuspendLayout();
            this.rpHistory.SuspendLayout();
            this.rpReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RibbonControl.CaptionVisible = true;
            this.RibbonControl.Controls.Add(this.rpHome);
            this.RibbonControl.Controls.Add(this.rpExplorer);
            this.RibbonControl.Controls.Add(this.rpSyncPlan);
            this.RibbonControl.Controls.Add(this.rpHistory);
            this.RibbonControl.Controls.Add(this.rpReport);
            this.RibbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.RibbonControl.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.office2007StartButton,
            this.rtHome,
            this.rtExplorer,
            this.rtSyncPlan,
            this.rtHistory,
            this.rtReport,
            this.butColorScheme});
            this.RibbonControl.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.RibbonControl.Location = new System.Drawing.Point(5, 1);
            this.RibbonControl.MouseWheelTabScrollEnabled = false;
            this.RibbonControl.Name = "RibbonControl";
            this.RibbonControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.RibbonControl.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.qatCustomizeItem1});
            this.RibbonControl.Size = new System.Drawing.Size(788, 148);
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
            this.RibbonControl.SelectedRibbonTabChanged += new System.EventHandler(this.RibbonControl_SelectedRibbonTabChanged);
            // 
            // rpHome
            // 
            this.rpHome.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rpHome.Controls.Add(this.rbMisc);
            this.rpHome.Controls.Add(this.rbSyncPairs);
            this.rpHome.Controls.Add(this.rbHomeSync);
            this.rpHome.Controls.Add(this.rbProject);
            this.rpHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpHome.Location = new System.Drawing.Point(0, 53);
            this.rpHome.Name = "rpHome";
            this.rpHome.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rpHome.Size = new System.Drawing.Size(788, 92);
            // 
            // 
            // 
            this.rpHome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHome.TabIndex = 1;
            this.rpHome.Visible = true;
            // 
            // rbMisc
            // 
            this.rbMisc.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbMisc.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbMisc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbMisc.ContainerControlProcessDialogKey = true;
            this.rbMisc.Dock = DockStyle.Left;
            this.rbMisc.DragDropSupport = true;
            this.rbMisc.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butTools,
            this.butHelp,
            this.butAbout});
            this.rbMisc.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbMisc.Location = new System.Drawing.Point(590, 0);
            this.rbMisc.Name = "rbMisc";
            this.rbMisc.Size = new System.Drawing.Size(127, 89);
            this.rbMisc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbMisc.TabIndex = 3;
            this.rbMisc.Text = "Misc";
            // 
            // 
            // 
            this.rbMisc.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbMisc.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butTools
            // 
            this.butTools.Image = global::TorteNor.Properties.Resources.Options32;
            this.butTools.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butTools.Name = "butTools";
            this.butTools.SplitButton = true;
            this.butTools.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butOptions,
            this.butMakeCmdLine,
            this.butToolsAdvanced,
            this.butSystemInfo});
            this.butTools.SubItemsExpandWidth = 14;
            superTooltipInfo1.BodyText = "Options and other tools.";
            superTooltipInfo1.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo1.HeaderText = "Options and Tools";
            this.sttMain.SetSuperTooltip(this.butTools, superTooltipInfo1);
            this.butTools.Text = "&Options && Tools";
            this.butTools.Click += new System.EventHandler(this.butTools_Click);
            // 
            // butOptions
            // 
            this.butOptions.Image = global::TorteNor.Properties.Resources.Options16;
            this.butOptions.Name = "butOptions";
            superTooltipInfo2.BodyText = "Modify TorteNor options.";
            superTooltipInfo2.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo2.HeaderText = "TorteNor Options";
            this.sttMain.SetSuperTooltip(this.butOptions, superTooltipInfo2);
            this.butOptions.Text = "TorteNor Options";
            this.butOptions.Click += new System.EventHandler(this.butOptions_Click);
            // 
            // butMakeCmdLine
            // 
            this.butMakeCmdLine.Name = "butMakeCmdLine";
            superTooltipInfo3.BodyText = "Generates a fully parameterized command to run TorteNor. Assist in creating a bat" +
    "ch file. After creation, tool can be installed into Windows Explorer";
            superTooltipInfo3.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo3.HeaderText = "Command Line";
            this.sttMain.SetSuperTooltip(this.butMakeCmdLine, superTooltipInfo3);
            this.butMakeCmdLine.Text = "Command Line";
            this.butMakeCmdLine.Click += new System.EventHandler(this.butMakeCmdLine_Click);
            // 
            // butToolsAdvanced
            // 
            this.butToolsAdvanced.BeginGroup = true;
            this.butToolsAdvanced.Name = "butToolsAdvanced";
            this.butToolsAdvanced.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butViewEventLog,
            this.butEmailEventLog,
            this.butTraceLog});
            this.butToolsAdvanced.Text = "Advanced";
            // 
            // butViewEventLog
            // 
            this.butViewEventLog.Name = "butViewEventLog";
            this.butViewEventLog.Text = "View Event Log";
            this.butViewEventLog.Click += new System.EventHandler(this.butViewEventLog_Click);
            // 
            // butEmailEventLog
            // 
            this.butEmailEventLog.Name = "butEmailEventLog";
            this.butEmailEventLog.Text = "Email Event Log";
            this.butEmailEventLog.Click += new System.EventHandler(this.butEmailEventLog_Click);
            // 
            // butTraceLog
            // 
            this.butTraceLog.BeginGroup = true;
            this.butTraceLog.Name = "butTraceLog";
            this.butTraceLog.Text = "Trace Log";
            this.butTraceLog.Click += new System.EventHandler(this.butTraceLog_Click);
            // 
            // butSystemInfo
            // 
            this.butSystemInfo.BeginGroup = true;
            this.butSystemInfo.Image = global::TorteNor.Properties.Resources.SystemInfo16;
            this.butSystemInfo.Name = "butSystemInfo";
            superTooltipInfo4.BodyText = "Displays information about this computer and its connected storage drives.";
            superTooltipInfo4.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo4.HeaderText = "System Information";
            this.sttMain.SetSuperTooltip(this.butSystemInfo, superTooltipInfo4);
            this.butSystemInfo.Text = "System Information";
            this.butSystemInfo.Click += new System.EventHandler(this.butSystemInfo_Click);
            // 
            // butHelp
            // 
            this.butHelp.Image = global::TorteNor.Properties.Resources.Help32;
            this.butHelp.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHelp.Name = "butHelp";
            this.butHelp.SplitButton = true;
            this.butHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butQuickStart,
            this.butManual,
            this.butVersionNotes,
            this.butForum,
            this.butSupport,
            this.butPrivacyPolicy,
            this.butSuvey,
            this.butResetHintDialogs});
            this.butHelp.SubItemsExpandWidth = 14;
            superTooltipInfo5.BodyText = "Opens the full manual.";
            superTooltipInfo5.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo5.HeaderText = "Help";
            this.sttMain.SetSuperTooltip(this.butHelp, superTooltipInfo5);
            this.butHelp.Text = "Help";
            this.butHelp.Click += new System.EventHandler(this.butHelp_Click);
            // 
            // butQuickStart
            // 
            this.butQuickStart.Image = global::TorteNor.Properties.Resources.QuickStart16;
            this.butQuickStart.Name = "butQuickStart";
            superTooltipInfo6.BodyText = "Opens the Quick Start manual which explains how to use TorteNor in 10 steps or le" +
    "ss.";
            superTooltipInfo6.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo6.HeaderText = "Quick Start";
            this.sttMain.SetSuperTooltip(this.butQuickStart, superTooltipInfo6);
            this.butQuickStart.Text = "Quick Start";
            this.butQuickStart.Click += new System.EventHandler(this.butQuickStart_Click);
            // 
            // butManual
            // 
            this.butManual.Image = global::TorteNor.Properties.Resources.Help16;
            this.butManual.Name = "butManual";
            superTooltipInfo7.BodyText = "Opens the full manual.";
            superTooltipInfo7.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo7.HeaderText = "Manual";
            this.sttMain.SetSuperTooltip(this.butManual, superTooltipInfo7);
            this.butManual.Text = "Manual";
            this.butManual.Click += new System.EventHandler(this.butManual_Click);
            // 
            // butVersionNotes
            // 
            this.butVersionNotes.Image = global::TorteNor.Properties.Resources.Help16;
            this.butVersionNotes.Name = "butVersionNotes";
            this.butVersionNotes.Text = "Version Notes";
            this.butVersionNotes.Click += new System.EventHandler(this.butVersionNotes_Click);
            // 
            // butForum
            // 
            this.butForum.Image = global::TorteNor.Properties.Resources.Forum16;
            this.butForum.Name = "butForum";
            superTooltipInfo8.BodyText = "The on-line TorteNor forum (unofficial). Get help and answers from the " +
    "user community.";
            superTooltipInfo8.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo8.HeaderText = "Forum ( user community)";
            this.sttMain.SetSuperTooltip(this.butForum, superTooltipInfo8);
            this.butForum.Text = "Forum ( user community)";
            this.butForum.Visible = false;
            this.butForum.Click += new System.EventHandler(this.butForum_Click);
            // 
            // butSupport
            // 
            this.butSupport.Image = global::TorteNor.Properties.Resources.EmailSupport16;
            this.butSupport.Name = "butSupport";
            superTooltipInfo9.BodyText = "Opens your email client with a pre-addressed support email. Answers are prompt u" +
    "nless abused (or ignored).";
            superTooltipInfo9.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo9.HeaderText = "Technical Support";
            this.sttMain.SetSuperTooltip(this.butSupport, superTooltipInfo9);
            this.butSupport.Text = "Technical Support";
            this.butSupport.Click += new System.EventHandler(this.butSupport_Click);
            // 
            // butPrivacyPolicy
            // 
            this.butPrivacyPolicy.Image = global::TorteNor.Properties.Resources.MyDocs16;
            this.butPrivacyPolicy.Name = "butPrivacyPolicy";
            this.butPrivacyPolicy.Text = "Privacy Policy";
            this.butPrivacyPolicy.Click += new System.EventHandler(this.butPrivacyPolicy_Click);
            // 
            // butSuvey
            // 
            this.butSuvey.Image = global::TorteNor.Properties.Resources.Survey16;
            this.butSuvey.Name = "butSuvey";
            superTooltipInfo10.BodyText = "Please help us help you by telling us how we can improve your experience by taki" +
    "ng this 5 minute survey.";
            superTooltipInfo10.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo10.HeaderText = "Survey";
            this.sttMain.SetSuperTooltip(this.butSuvey, superTooltipInfo10);
            this.butSuvey.Text = "Survey";
            this.butSuvey.Click += new System.EventHandler(this.butSuvey_Click);
            // 
            // butResetHintDialogs
            // 
            this.butResetHintDialogs.BeginGroup = true;
            this.butResetHintDialogs.Name = "butResetHintDialogs";
            superTooltipInfo11.BodyText = "Reset any hint dialogs you have told the Overwatch to not display previously.";
            superTooltipInfo11.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo11.HeaderText = "Reset Hint Dialogs";
            this.sttMain.SetSuperTooltip(this.butResetHintDialogs, superTooltipInfo11);
            this.butResetHintDialogs.Text = "Reset Hint Dialogs";
            this.butResetHintDialogs.Click += new System.EventHandler(this.butResetHintDialogs_Click);
            // 
            // butAbout
            // 
            this.butAbout.Image = global::TorteNor.Properties.Resources.Logo32;
            this.butAbout.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butAbout.Name = "butAbout";
            this.butAbout.SubItemsExpandWidth = 14;
            superTooltipInfo12.BodyText = "Learn more about this copy of TorteNor.";
            superTooltipInfo12.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo12.HeaderText = "TorteNor Info";
            this.sttMain.SetSuperTooltip(this.butAbout, superTooltipInfo12);
            this.butAbout.Text = "TorteNor Info";
            this.butAbout.Click += new System.EventHandler(this.butAbout_Click);
            // 
            // rbSyncPairs
            // 
            this.rbSyncPairs.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbSyncPairs.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbSyncPairs.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSyncPairs.ContainerControlProcessDialogKey = true;
            this.rbSyncPairs.Dock = DockStyle.Left;
            this.rbSyncPairs.DragDropSupport = true;
            this.rbSyncPairs.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butSyncPairsRefresh,
            this.butAddSyncPair,
            this.butSyncPairSettings,
            this.butDeleteSyncPair});
            this.rbSyncPairs.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbSyncPairs.Location = new System.Drawing.Point(389, 0);
            this.rbSyncPairs.Name = "rbSyncPairs";
            this.rbSyncPairs.Size = new System.Drawing.Size(201, 89);
            this.rbSyncPairs.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbSyncPairs.TabIndex = 1;
            this.rbSyncPairs.Text = "Sync Pairs";
            // 
            // 
            // 
            this.rbSyncPairs.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbSyncPairs.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butSyncPairsRefresh
            // 
            this.butSyncPairsRefresh.CanCustomize = false;
            this.butSyncPairsRefresh.Image = global::TorteNor.Properties.Resources.Refresh32;
            this.butSyncPairsRefresh.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSyncPairsRefresh.Name = "butSyncPairsRefresh";
            this.butSyncPairsRefresh.SubItemsExpandWidth = 14;
            superTooltipInfo13.BodyText = "Refresh current information about file changes and sync per sync pair.";
            superTooltipInfo13.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo13.HeaderText = "Refresh Sync Pairs";
            this.sttMain.SetSuperTooltip(this.butSyncPairsRefresh, superTooltipInfo13);
            this.butSyncPairsRefresh.Text = "Refresh Sync Pairs";
            this.butSyncPairsRefresh.Click += new System.EventHandler(this.butSyncPairsRefresh_Click);
            // 
            // butAddSyncPair
            // 
            this.butAddSyncPair.CanCustomize = false;
            this.butAddSyncPair.Image = global::TorteNor.Properties.Resources.AddSyncPair32;
            this.butAddSyncPair.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butAddSyncPair.Name = "butAddSyncPair";
            this.butAddSyncPair.SplitButton = true;
            this.butAddSyncPair.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butAddSyncPair2,
            this.butAddQuickFolders,
            this.butCopyPair,
            this.butImportPair});
            this.butAddSyncPair.SubItemsExpandWidth = 14;
            superTooltipInfo14.BodyText = "Creates a new sync pair on left (left and right directory) and takes you to that" +
    " folder.";
            superTooltipInfo14.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo14.FooterVisible = false;
            superTooltipInfo14.HeaderText = "Add Sync Pair";
            this.sttMain.SetSuperTooltip(this.butAddSyncPair, superTooltipInfo14);
            this.butAddSyncPair.Text = "Add Sync Pair";
            this.butAddSyncPair.Click += new System.EventHandler(this.butAddSyncPair_Click);
            // 
            // butAddSyncPair2
            // 
            this.butAddSyncPair2.CanCustomize = false;
            this.butAddSyncPair2.Image = global::TorteNor.Properties.Resources.AddSyncPair16;
            this.butAddSyncPair2.Name = "butAddSyncPair2";
            superTooltipInfo15.BodyText = "Creates a new sync pair on left (left and right directory) and takes you to that" +
    " folder.";
            superTooltipInfo15.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo15.HeaderText = "Add Sync Pair";
            this.sttMain.SetSuperTooltip(this.butAddSyncPair2, superTooltipInfo15);
            this.butAddSyncPair2.Text = "Add Sync Pair";
            this.butAddSyncPair2.Click += new System.EventHandler(this.butAddSyncPair2_Click);
            // 
            // butAddQuickFolders
            // 
            this.butAddQuickFolders.Name = "butAddQuickFolders";
            superTooltipInfo16.BodyText = "Select a parent folder and all the child folders become sync pairs with left and" +
    " right folder of the same name.";
            superTooltipInfo16.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo16.HeaderText = "Quick Folders";
            this.sttMain.SetSuperTooltip(this.butAddQuickFolders, superTooltipInfo16);
            this.butAddQuickFolders.Text = "Quick Folders";
            this.butAddQuickFolders.Click += new System.EventHandler(this.butAddQuickFolders_Click);
            // 
            // butCopyPair
            // 
            this.butCopyPair.BeginGroup = true;
            this.butCopyPair.CanCustomize = false;
            this.butCopyPair.Name = "butCopyPair";
            superTooltipInfo17.BodyText = "Create a sync pair and copy current plan. Also creates an archive.";
            superTooltipInfo17.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo17.HeaderText = "Copy Sync Pair";
            this.sttMain.SetSuperTooltip(this.butCopyPair, superTooltipInfo17);
            this.butCopyPair.Text = "Copy Sync Pair";
            this.butCopyPair.Click += new System.EventHandler(this.butCopyPair_Click);
            // 
            // butImportPair
            // 
            this.butImportPair.CanCustomize = false;
            this.butImportPair.Name = "butImportPair";
            superTooltipInfo18.BodyText = "Imports a sync project containing sync pairs and adds these to the current pairs" +
    ".";
            superTooltipInfo18.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo18.HeaderText = "Import Sync Pair(s)";
            this.sttMain.SetSuperTooltip(this.butImportPair, superTooltipInfo18);
            this.butImportPair.Text = "Import Sync Pair(s)";
            this.butImportPair.Click += new System.EventHandler(this.butImportPair_Click);
            // 
            // butSyncPairSettings
            // 
            this.butSyncPairSettings.CanCustomize = false;
            this.butSyncPairSettings.Image = global::TorteNor.Properties.Resources.SyncPairSettngs32;
            this.butSyncPairSettings.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSyncPairSettings.Name = "butSyncPairSettings";
            this.butSyncPairSettings.SubItemsExpandWidth = 14;
            superTooltipInfo19.BodyText = "Modify selected sync pair. Transfer direction and comparison options.";
            superTooltipInfo19.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo19.FooterVisible = false;
            superTooltipInfo19.HeaderText = "Sync Pair Settings";
            this.sttMain.SetSuperTooltip(this.butSyncPairSettings, superTooltipInfo19);
            this.butSyncPairSettings.Text = "Sync Pair Settings";
            this.butSyncPairSettings.Click += new System.EventHandler(this.butSyncPairSettings_Click);
            // 
            // butDeleteSyncPair
            // 
            this.butDeleteSyncPair.CanCustomize = false;
            this.butDeleteSyncPair.Image = global::TorteNor.Properties.Resources.Delete32;
            this.butDeleteSyncPair.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butDeleteSyncPair.Name = "butDeleteSyncPair";
            this.butDeleteSyncPair.SubItemsExpandWidth = 14;
            superTooltipInfo20.BodyText = "Remove sync pairs (does not remove directories).";
            superTooltipInfo20.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo20.FooterVisible = false;
            superTooltipInfo20.HeaderText = "Delete Sync Pair(s)";
            this.sttMain.SetSuperTooltip(this.butDeleteSyncPair, superTooltipInfo20);
            this.butDeleteSyncPair.Text = "Delete Sync Pair(s)";
            this.butDeleteSyncPair.Click += new System.EventHandler(this.butDeleteSyncPair_Click);
            // 
            // rbHomeSync
            // 
            this.rbHomeSync.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbHomeSync.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbHomeSync.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbHomeSync.ContainerControlProcessDialogKey = true;
            this.rbHomeSync.Dock = DockStyle.Left;
            this.rbHomeSync.DragDropSupport = true;
            this.rbHomeSync.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butHomeSyncPlan,
            this.butHomeSyncPlanCustom,
            this.butHomeSync,
            this.butSchedule});
            this.rbHomeSync.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbHomeSync.Location = new System.Drawing.Point(201, 0);
            this.rbHomeSync.Name = "rbHomeSync";
            this.rbHomeSync.Size = new System.Drawing.Size(188, 89);
            this.rbHomeSync.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbHomeSync.TabIndex = 2;
            this.rbHomeSync.Text = "Sync";
            // 
            // 
            // 
            this.rbHomeSync.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbHomeSync.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butHomeSyncPlan
            // 
            this.butHomeSyncPlan.CanCustomize = false;
            this.butHomeSyncPlan.Image = global::TorteNor.Properties.Resources.SyncPlan32;
            this.butHomeSyncPlan.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHomeSyncPlan.Name = "butHomeSyncPlan";
            this.butHomeSyncPlan.SplitButton = true;
            this.butHomeSyncPlan.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butHomeSyncPlan2,
            this.butHomeSyncPlanSelected});
            this.butHomeSyncPlan.SubItemsExpandWidth = 14;
            superTooltipInfo21.BodyText = "A sync plan is a representation of any detected changes in a sync-pair. The abil" +
    "ity to see planned changes before syncing is a very important feature of \"safe \"" +
    "synchronizing.";
            superTooltipInfo21.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo21.HeaderText = "Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butHomeSyncPlan, superTooltipInfo21);
            this.butHomeSyncPlan.Text = "Sync Plan All";
            this.butHomeSyncPlan.Click += new System.EventHandler(this.butHomeSyncPlan_Click);
            // 
            // butHomeSyncPlan2
            // 
            this.butHomeSyncPlan2.CanCustomize = false;
            this.butHomeSyncPlan2.Image = global::TorteNor.Properties.Resources.SyncPlan16;
            this.butHomeSyncPlan2.Name = "butHomeSyncPlan2";
            superTooltipInfo22.BodyText = "A sync plan is a representation of any detected changes in a sync-pair. The abil" +
    "ity to see planned changes before syncing is a very important feature of \"safe \"" +
    "synchronizing.";
            superTooltipInfo22.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo22.HeaderText = "Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butHomeSyncPlan2, superTooltipInfo22);
            this.butHomeSyncPlan2.Text = "Sync Plan All";
            this.butHomeSyncPlan2.Click += new System.EventHandler(this.butHomeSyncPlan2_Click);
            // 
            // butHomeSyncPlanSelected
            // 
            this.butHomeSyncPlanSelected.CanCustomize = false;
            this.butHomeSyncPlanSelected.Image = global::TorteNor.Properties.Resources.SyncPlan16;
            this.butHomeSyncPlanSelected.Name = "butHomeSyncPlanSelected";
            superTooltipInfo23.BodyText = "A sync plan is a representation of any detected changes in a sync-pair. This opt" +
    "ion is often suitable when you have added a substantial amount of files to a la" +
    "rge directory and you need a quick sync.";
            superTooltipInfo23.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo23.HeaderText = "Sync Plan Selected";
            this.sttMain.SetSuperTooltip(this.butHomeSyncPlanSelected, superTooltipInfo23);
            this.butHomeSyncPlanSelected.Text = "Sync Plan Selected";
            this.butHomeSyncPlanSelected.Click += new System.EventHandler(this.butHomeSyncPlanSelected_Click);
            // 
            // butHomeSyncPlanCustom
            // 
            this.butHomeSyncPlanCustom.CanCustomize = false;
            this.butHomeSyncPlanCustom.Image = global::TorteNor.Properties.Resources.CustomSyncPlan32;
            this.butHomeSyncPlanCustom.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHomeSyncPlanCustom.Name = "butHomeSyncPlanCustom";
            this.butHomeSyncPlanCustom.SplitButton = true;
            this.butHomeSyncPlanCustom.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butHomeSyncPlanCustom2,
            this.butHomeSyncPlanCustomSelected});
            this.butHomeSyncPlanCustom.SubItemsExpandWidth = 14;
            superTooltipInfo24.BodyText = "A Custom sync plan is a sync plan with custom filters (right-click paste current" +
    " files copied by the context menu).<br/><br/>This option is set in the options u" +
    "nder the COMPARISON tab, and once selected, will stay custom.";
            superTooltipInfo24.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo24.HeaderText = "Custom Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butHomeSyncPlanCustom, superTooltipInfo24);
            this.butHomeSyncPlanCustom.Text = "Custom Sync Plan All";
            this.butHomeSyncPlanCustom.Click += new System.EventHandler(this.butHomeSyncPlanCustom_Click);
            // 
            // butHomeSyncPlanCustom2
            // 
            this.butHomeSyncPlanCustom2.BeginGroup = true;
            this.butHomeSyncPlanCustom2.CanCustomize = false;
            this.butHomeSyncPlanCustom2.Image = global::TorteNor.Properties.Resources.CustomSyncPlan16;
            this.butHomeSyncPlanCustom2.Name = "butHomeSyncPlanCustom2";
            superTooltipInfo25.BodyText = "A Custom sync plan is a sync plan with custom filters (right-click paste current" +
    " files copied by the context menu).<br/><br/>This option is set in the options u" +
    "nder the COMPARISON tab, and once selected, will stay custom.";
            superTooltipInfo25.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo25.HeaderText = "Custom Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butHomeSyncPlanCustom2, superTooltipInfo25);
            this.butHomeSyncPlanCustom2.Text = "Custom Sync Plan All";
            this.butHomeSyncPlanCustom2.Click += new System.EventHandler(this.butHomeSyncPlanCustom2_Click);
            // 
            // butHomeSyncPlanCustomSelected
            // 
            this.butHomeSyncPlanCustomSelected.CanCustomize = false;
            this.butHomeSyncPlanCustomSelected.Image = global::TorteNor.Properties.Resources.CustomSyncPlan16;
            this.butHomeSyncPlanCustomSelected.Name = "butHomeSyncPlanCustomSelected";
            superTooltipInfo26.BodyText = "A Custom sync plan is a sync plan with custom filters (right-click paste current" +
    " files copied by the context menu).<br/><br/>This option is set in the options u" +
    "nder the COMPARISON tab, and once selected, will stay custom.";
            superTooltipInfo26.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo26.HeaderText = "Custom Sync Plan Selected";
            this.sttMain.SetSuperTooltip(this.butHomeSyncPlanCustomSelected, superTooltipInfo26);
            this.butHomeSyncPlanCustomSelected.Text = "Custom Sync Plan Selected";
            this.butHomeSyncPlanCustomSelected.Click += new System.EventHandler(this.butHomeSyncPlanCustomSelected_Click);
            // 
            // butHomeSync
            // 
            this.butHomeSync.CanCustomize = false;
            this.butHomeSync.Image = global::TorteNor.Properties.Resources.SyncNow32;
            this.butHomeSync.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHomeSync.Name = "butHomeSync";
            this.butHomeSync.SplitButton = true;
            this.butHomeSync.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butHomeSync2,
            this.butHomeSyncSelected});
            this.butHomeSync.SubItemsExpandWidth = 14;
            superTooltipInfo27.BodyText = "Syncs all current sync pairs using a sync plan (a plan is created automatically " +
    "if one does not exist). You can also schedule a regular sync time using the Sch" +
    "edule button. Will error if a sync plan does not exist.";
            superTooltipInfo27.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo27.HeaderText = "Sync";
            this.sttMain.SetSuperTooltip(this.butHomeSync, superTooltipInfo27);
            this.butHomeSync.Text = "Sync";
            this.butHomeSync.Click += new System.EventHandler(this.butHomeSync_Click);
            // 
            // butHomeSync2
            // 
            this.butHomeSync2.CanCustomize = false;
            this.butHomeSync2.Image = global::TorteNor.Properties.Resources.SyncNow16;
            this.butHomeSync2.Name = "butHomeSync2";
            superTooltipInfo28.BodyText = "Syncs all current sync pairs using a sync plan (a plan is created automatically " +
    "if one does not exist). You can also schedule a regular sync time using the Sch" +
    "edule button. Will error if a sync plan does not exist.";
            superTooltipInfo28.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo28.HeaderText = "Sync";
            this.sttMain.SetSuperTooltip(this.butHomeSync2, superTooltipInfo28);
            this.butHomeSync2.Text = "Sync";
            this.butHomeSync2.Click += new System.EventHandler(this.butHomeSync2_Click);
            // 
            // butHomeSyncSelected
            // 
            this.butHomeSyncSelected.CanCustomize = false;
            this.butHomeSyncSelected.Image = global::TorteNor.Properties.Resources.SyncNow16;
            this.butHomeSyncSelected.Name = "butHomeSyncSelected";
            superTooltipInfo29.BodyText = "Syncs only the selected sync pairs using a sync plan (a plan is created automati" +
    "cally if one does not exist). This option will sync and save the sync plan you " +
    "are on and any other selected sync plans.";
            superTooltipInfo29.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo29.HeaderText = "Sync Selected";
            this.sttMain.SetSuperTooltip(this.butHomeSyncSelected, superTooltipInfo29);
            this.butHomeSyncSelected.Text = "Sync Selected";
            this.butHomeSyncSelected.Click += new System.EventHandler(this.butHomeSyncSelected_Click);
            // 
            // butSchedule
            // 
            this.butSchedule.Image = global::TorteNor.Properties.Resources.Schedule32;
            this.butSchedule.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSchedule.Name = "butSchedule";
            this.butSchedule.SubItemsExpandWidth = 14;
            superTooltipInfo30.BodyText = "Schedule TorteNor to sync at a certain time, either with specific time intervals " +
    "or to run as a service and sync at the click of a file in the archived folder.";
            superTooltipInfo30.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo30.HeaderText = "Schedule";
            this.sttMain.SetSuperTooltip(this.butSchedule, superTooltipInfo30);
            this.butSchedule.Text = "Schedule";
            this.butSchedule.Click += new System.EventHandler(this.butSchedule_Click);
            // 
            // rbProject
            // 
            this.rbProject.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbProject.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbProject.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbProject.ContainerControlProcessDialogKey = true;
            this.rbProject.Dock = DockStyle.Left;
            this.rbProject.DragDropSupport = true;
            this.rbProject.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butNewProject,
            this.butOpen,
            this.butSave,
            this.butProjectSettings});
            this.rbProject.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbProject.Location = new System.Drawing.Point(3, 0);
            this.rbProject.Name = "rbProject";
            this.rbProject.Size = new System.Drawing.Size(198, 89);
            this.rbProject.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbProject.TabIndex = 0;
            this.rbProject.Text = "Project";
            // 
            // 
            // 
            this.rbProject.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbProject.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butNewProject
            // 
            this.butNewProject.Image = global::TorteNor.Properties.Resources.Clear32;
            this.butNewProject.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butNewProject.Name = "butNewProject";
            this.butNewProject.SubItemsExpandWidth = 14;
            superTooltipInfo31.BodyText = "Remove current sync pairs to start a new sync project.";
            superTooltipInfo31.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo31.FooterVisible = false;
            superTooltipInfo31.HeaderText = "New";
            this.sttMain.SetSuperTooltip(this.butNewProject, superTooltipInfo31);
            this.butNewProject.Text = "New";
            this.butNewProject.Click += new System.EventHandler(this.butNewProject_Click);
            // 
            // butOpen
            // 
            this.butOpen.Image = global::TorteNor.Properties.Resources.Open32;
            this.butOpen.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butOpen.Name = "butOpen";
            this.butOpen.SubItemsExpandWidth = 14;
            superTooltipInfo32.BodyText = "Open an existing sync project and associated sync pairs.";
            superTooltipInfo32.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo32.FooterVisible = false;
            superTooltipInfo32.HeaderText = "Open";
            this.sttMain.SetSuperTooltip(this.butOpen, superTooltipInfo32);
            this.butOpen.Text = "Open";
            this.butOpen.Click += new System.EventHandler(this.butOpen_Click);
            // 
            // butSave
            // 
            this.butSave.Image = global::TorteNor.Properties.Resources.Save32;
            this.butSave.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSave.Name = "butSave";
            this.butSave.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlS);
            this.butSave.SplitButton = true;
            this.butSave.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butSave2,
            this.butSaveAs});
            this.butSave.SubItemsExpandWidth = 14;
            superTooltipInfo33.BodyText = "Save the current sync project and pairs.";
            superTooltipInfo33.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo33.FooterVisible = false;
            superTooltipInfo33.HeaderText = "Save (Ctrl-S)";
            this.sttMain.SetSuperTooltip(this.butSave, superTooltipInfo33);
            this.butSave.Text = "Save";
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butSave2
            // 
            this.butSave2.Image = global::TorteNor.Properties.Resources.Save16;
            this.butSave2.Name = "butSave2";
            superTooltipInfo34.BodyText = "Save the current sync project and pairs.";
            superTooltipInfo34.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo34.FooterVisible = false;
            superTooltipInfo34.HeaderText = "Save";
            this.sttMain.SetSuperTooltip(this.butSave2, superTooltipInfo34);
            this.butSave2.Text = "Save";
            this.butSave2.Click += new System.EventHandler(this.butSave2_Click);
            // 
            // butSaveAs
            // 
            this.butSaveAs.Image = global::TorteNor.Properties.Resources.Save16;
            this.butSaveAs.Name = "butSaveAs";
            superTooltipInfo35.BodyText = "Save as a new copy and set as current project.";
            superTooltipInfo35.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo35.FooterVisible = false;
            superTooltipInfo35.HeaderText = "Save As";
            this.sttMain.SetSuperTooltip(this.butSaveAs, superTooltipInfo35);
            this.butSaveAs.Text = "Save As";
            this.butSaveAs.Click += new System.EventHandler(this.butSaveAs_Click);
            // 
            // butProjectSettings
            // 
            this.butProjectSettings.Image = global::TorteNor.Properties.Resources.Settings32;
            this.butProjectSettings.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butProjectSettings.Name = "butProjectSettings";
            this.butProjectSettings.SubItemsExpandWidth = 14;
            superTooltipInfo36.BodyText = "Modify advanced project settings.";
            superTooltipInfo36.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo36.FooterVisible = false;
            superTooltipInfo36.HeaderText = "Project Settings";
            this.sttMain.SetSuperTooltip(this.butProjectSettings, superTooltipInfo36);
            this.butProjectSettings.Text = "Project Settings";
            this.butProjectSettings.Click += new System.EventHandler(this.butProjectSettings_Click);
            // 
            // rpExplorer
            // 
            this.rpExplorer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rpExplorer.Controls.Add(this.rbExplorerArchive);
            this.rpExplorer.Controls.Add(this.rbFileOp);
            this.rpExplorer.Controls.Add(this.rbExplorerInfo);
            this.rpExplorer.Controls.Add(this.rbFolders);
            this.rpExplorer.Controls.Add(this.rbExplorerSync);
            this.rpExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpExplorer.Location = new System.Drawing.Point(0, 53);
            this.rpExplorer.Name = "rpExplorer";
            this.rpExplorer.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rpExplorer.Size = new System.Drawing.Size(788, 92);
            // 
            // 
            // 
            this.rpExplorer.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpExplorer.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpExplorer.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpExplorer.TabIndex = 2;
            this.rpExplorer.Visible = false;
            // 
            // rbExplorerArchive
            // 
            this.rbExplorerArchive.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbExplorerArchive.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbExplorerArchive.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbExplorerArchive.ContainerControlProcessDialogKey = true;
            this.rbExplorerArchive.Dock = DockStyle.Left;
            this.rbExplorerArchive.DragDropSupport = true;
            this.rbExplorerArchive.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExplorerViewArchive});
            this.rbExplorerArchive.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbExplorerArchive.Location = new System.Drawing.Point(688, 0);
            this.rbExplorerArchive.Name = "rbExplorerArchive";
            this.rbExplorerArchive.Size = new System.Drawing.Size(49, 89);
            this.rbExplorerArchive.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbExplorerArchive.TabIndex = 4;
            this.rbExplorerArchive.Text = "Archive";
            // 
            // 
            // 
            this.rbExplorerArchive.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbExplorerArchive.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butExplorerViewArchive
            // 
            this.butExplorerViewArchive.CanCustomize = false;
            this.butExplorerViewArchive.Image = global::TorteNor.Properties.Resources.ViewArchive32;
            this.butExplorerViewArchive.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExplorerViewArchive.Name = "butExplorerViewArchive";
            this.butExplorerViewArchive.SubItemsExpandWidth = 14;
            superTooltipInfo37.BodyText = "Interface for viewing, restoring and managing your archive.";
            superTooltipInfo37.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo37.HeaderText = "View Archive";
            this.sttMain.SetSuperTooltip(this.butExplorerViewArchive, superTooltipInfo37);
            this.butExplorerViewArchive.Text = "View Archive";
            this.butExplorerViewArchive.Click += new System.EventHandler(this.butExplorerViewArchive_Click);
            // 
            // rbFileOp
            // 
            this.rbFileOp.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbFileOp.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbFileOp.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbFileOp.ContainerControlProcessDialogKey = true;
            this.rbFileOp.Dock = DockStyle.Left;
            this.rbFileOp.DragDropSupport = true;
            this.rbFileOp.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer5,
            this.itemContainer6});
            this.rbFileOp.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbFileOp.Location = new System.Drawing.Point(550, 0);
            this.rbFileOp.Name = "rbFileOp";
            this.rbFileOp.Size = new System.Drawing.Size(138, 89);
            this.rbFileOp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbFileOp.TabIndex = 2;
            this.rbFileOp.Text = "File Operations";
            // 
            // 
            // 
            this.rbFileOp.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbFileOp.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer5
            // 
            // 
            // 
            // 
            this.itemContainer5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butCut,
            this.butCopy,
            this.butPaste});
            // 
            // 
            // 
            this.itemContainer5.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butCut
            // 
            this.butCut.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butCut.CanCustomize = false;
            this.butCut.Image = global::TorteNor.Properties.Resources.Cut16;
            this.butCut.Name = "butCut";
            this.butCut.SubItemsExpandWidth = 14;
            superTooltipInfo38.BodyText = "Cut selected files to the clipboard. Paste these back to the left or right with" +
    " &quot;Paste&quot;.";
            superTooltipInfo38.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo38.HeaderText = "Cut";
            this.sttMain.SetSuperTooltip(this.butCut, superTooltipInfo38);
            this.butCut.Text = "Cut";
            this.butCut.Click += new System.EventHandler(this.butCut_Click);
            // 
            // butCopy
            // 
            this.butCopy.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butCopy.CanCustomize = false;
            this.butCopy.Image = global::TorteNor.Properties.Resources.Copy16;
            this.butCopy.Name = "butCopy";
            this.butCopy.SubItemsExpandWidth = 14;
            superTooltipInfo39.BodyText = "Copy selected files to the clipboard. Paste these back to the left or right with" +
    " &quot;Paste&quot;.";
            superTooltipInfo39.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo39.HeaderText = "Copy";
            this.sttMain.SetSuperTooltip(this.butCopy, superTooltipInfo39);
            this.butCopy.Text = "Copy";
            this.butCopy.Click += new System.EventHandler(this.butCopy_Click);
            // 
            // butPaste
            // 
            this.butPaste.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butPaste.CanCustomize = false;
            this.butPaste.Image = global::TorteNor.Properties.Resources.Paste16;
            this.butPaste.Name = "butPaste";
            this.butPaste.SubItemsExpandWidth = 14;
            superTooltipInfo40.BodyText = "Paste cut or copied files to the selected directory. May cause inconsistencies w" +
    "ith sync plan.";
            superTooltipInfo40.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo40.HeaderText = "Paste";
            this.sttMain.SetSuperTooltip(this.butPaste, superTooltipInfo40);
            this.butPaste.Text = "Paste";
            this.butPaste.Click += new System.EventHandler(this.butPaste_Click);
            // 
            // itemContainer6
            // 
            // 
            // 
            // 
            this.itemContainer6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer6.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butAddFolder,
            this.butExplorerDelete,
            this.butRename});
            // 
            // 
            // 
            this.itemContainer6.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butAddFolder
            // 
            this.butAddFolder.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butAddFolder.CanCustomize = false;
            this.butAddFolder.Image = global::TorteNor.Properties.Resources.FolderAdd16;
            this.butAddFolder.Name = "butAddFolder";
            this.butAddFolder.SubItemsExpandWidth = 14;
            superTooltipInfo41.BodyText = "Add a folder to current position.";
            superTooltipInfo41.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo41.HeaderText = "Add Folder";
            this.sttMain.SetSuperTooltip(this.butAddFolder, superTooltipInfo41);
            this.butAddFolder.Text = "Add Folder";
            this.butAddFolder.Click += new System.EventHandler(this.butAddFolder_Click);
            // 
            // butExplorerDelete
            // 
            this.butExplorerDelete.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butExplorerDelete.CanCustomize = false;
            this.butExplorerDelete.Image = global::TorteNor.Properties.Resources.Delete16;
            this.butExplorerDelete.Name = "butExplorerDelete";
            this.butExplorerDelete.SubItemsExpandWidth = 14;
            superTooltipInfo42.BodyText = "Delete current file or folder. Caution: No archive!";
            superTooltipInfo42.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo42.HeaderText = "Delete";
            this.sttMain.SetSuperTooltip(this.butExplorerDelete, superTooltipInfo42);
            this.butExplorerDelete.Text = "Delete";
            this.butExplorerDelete.Click += new System.EventHandler(this.butExplorerDelete_Click);
            // 
            // butRename
            // 
            this.butRename.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butRename.CanCustomize = false;
            this.butRename.Image = global::TorteNor.Properties.Resources.Rename16;
            this.butRename.Name = "butRename";
            this.butRename.SubItemsExpandWidth = 14;
            superTooltipInfo43.BodyText = "Rename current file or folder.";
            superTooltipInfo43.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo43.HeaderText = "Rename";
            this.sttMain.SetSuperTooltip(this.butRename, superTooltipInfo43);
            this.butRename.Text = "Rename";
            this.butRename.Click += new System.EventHandler(this.butRename_Click);
            // 
            // rbExplorerInfo
            // 
            this.rbExplorerInfo.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbExplorerInfo.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbExplorerInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbExplorerInfo.ContainerControlProcessDialogKey = true;
            this.rbExplorerInfo.Dock = DockStyle.Left;
            this.rbExplorerInfo.DragDropSupport = true;
            this.rbExplorerInfo.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExploreFileInfo,
            this.butExploreDiff,
            this.butExploreOpenFile,
            this.butExploreSpecialAttention});
            this.rbExplorerInfo.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbExplorerInfo.Location = new System.Drawing.Point(316, 0);
            this.rbExplorerInfo.Name = "rbExplorerInfo";
            this.rbExplorerInfo.Size = new System.Drawing.Size(234, 89);
            this.rbExplorerInfo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbExplorerInfo.TabIndex = 1;
            this.rbExplorerInfo.Text = "File Info";
            // 
            // 
            // 
            this.rbExplorerInfo.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbExplorerInfo.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butExploreFileInfo
            // 
            this.butExploreFileInfo.CanCustomize = false;
            this.butExploreFileInfo.Image = global::TorteNor.Properties.Resources.FileInfo32;
            this.butExploreFileInfo.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExploreFileInfo.Name = "butExploreFileInfo";
            this.butExploreFileInfo.SubItemsExpandWidth = 14;
            superTooltipInfo44.BodyText = "Shortcuts.  <font color=\"#000099\">[ Ctrl ] +  < shift >  + < Enter ></font><br/>Get a " +
    "detailed summary of the selected file or folder. Folders will produce disk spac" +
    "e analysis.";
            superTooltipInfo44.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo44.HeaderText = "File Info (F6)";
            this.sttMain.SetSuperTooltip(this.butExploreFileInfo, superTooltipInfo44);
            this.butExploreFileInfo.Text = "File Info";
            this.butExploreFileInfo.Click += new System.EventHandler(this.butExploreFileInfo_Click);
            // 
            // butExploreDiff
            // 
            this.butExploreDiff.CanCustomize = false;
            this.butExploreDiff.Image = global::TorteNor.Properties.Resources.TORTALIXDiff32;
            this.butExploreDiff.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExploreDiff.Name = "butExploreDiff";
            this.butExploreDiff.SubItemsExpandWidth = 14;
            superTooltipInfo45.BodyText = "Shortcuts. <font color=\"#000099\">[ Ctrl ] +  < Enter ></font><br/>Displays differences " +
    "of selected files with the TORTALIXDiff difference viewer.";
            superTooltipInfo45.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo45.HeaderText = "Visual Diff";
            this.sttMain.SetSuperTooltip(this.butExploreDiff, superTooltipInfo45);
            this.butExploreDiff.Text = "Visual Diff";
            this.butExploreDiff.Click += new System.EventHandler(this.butExploreDiff_Click);
            // 
            // butExploreOpenFile
            // 
            this.butExploreOpenFile.CanCustomize = false;
            this.butExploreOpenFile.Image = global::TorteNor.Properties.Resources.Open32;
            this.butExploreOpenFile.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExploreOpenFile.Name = "butExploreOpenFile";
            this.butExploreOpenFile.SplitButton = true;
            this.butExploreOpenFile.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExploreOpenApp,
            this.butExploreOpenText});
            this.butExploreOpenFile.SubItemsExpandWidth = 14;
            superTooltipInfo46.BodyText = "Shortcut: <font color=\"#000099\">[ Return ]</font> opens with default. use <font colo" +
    "r=\"#000099\"> [ shift ]</font>  <font color=\"#000099\">[ Return ]</font>   for other options.";
            superTooltipInfo46.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo46.HeaderText = "Open File";
            this.sttMain.SetSuperTooltip(this.butExploreOpenFile, superTooltipInfo46);
            this.butExploreOpenFile.Text = "Open File";
            this.butExploreOpenFile.Click += new System.EventHandler(this.butExploreOpenFile_Click);
            // 
            // butExploreOpenApp
            // 
            this.butExploreOpenApp.Image = global::TorteNor.Properties.Resources.Open16;
            this.butExploreOpenApp.Name = "butExploreOpenApp";
            superTooltipInfo47.BodyText = "Opens a file using the windows explorer default application. Works better in som" +
    "e cases for streaming media.";
            superTooltipInfo47.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo47.FooterVisible = false;
            superTooltipInfo47.HeaderText = "Open Using Application";
            this.sttMain.SetSuperTooltip(this.butExploreOpenApp, superTooltipInfo47);
            this.butExploreOpenApp.Text = "Open Using Application";
            this.butExploreOpenApp.Click += new System.EventHandler(this.butExploreOpenApp_Click);
            // 
            // butExploreOpenText
            // 
            this.butExploreOpenText.Image = global::TorteNor.Properties.Resources.Open16;
            this.butExploreOpenText.Name = "butExploreOpenText";
            superTooltipInfo48.BodyText = "Opens a file in a text editor.";
            superTooltipInfo48.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo48.FooterVisible = false;
            superTooltipInfo48.HeaderText = "Open As Text";
            this.sttMain.SetSuperTooltip(this.butExploreOpenText, superTooltipInfo48);
            this.butExploreOpenText.Text = "Open As Text";
            this.butExploreOpenText.Click += new System.EventHandler(this.butExploreOpenText_Click);
            // 
            // butExploreSpecialAttention
            // 
            this.butExploreSpecialAttention.CanCustomize = false;
            this.butExploreSpecialAttention.Image = global::TorteNor.Properties.Resources.Exclaim32;
            this.butExploreSpecialAttention.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExploreSpecialAttention.Name = "butExploreSpecialAttention";
            this.butExploreSpecialAttention.SubItemsExpandWidth = 14;
            superTooltipInfo49.BodyText = "Shortcut: <br><font color=\"#000099\">[ Ctrl ] + < \'? > </font>" + "\r\n" + "<br/>Place a NOTICE flag next to this " +
    "file or directory. These are only available by expanding a directory or diff sy" +
    "nc plan to view files.";
            superTooltipInfo49.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo49.HeaderText = "Mark Special Attention";
            this.sttMain.SetSuperTooltip(this.butExploreSpecialAttention, superTooltipInfo49);
            this.butExploreSpecialAttention.Text = "Mark Special Attention";
            this.butExploreSpecialAttention.Click += new System.EventHandler(this.butExploreSpecialAttention_Click);
            // 
            // rbFolders
            // 
            this.rbFolders.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbFolders.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbFolders.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbFolders.ContainerControlProcessDialogKey = true;
            this.rbFolders.Dock = DockStyle.Left;
            this.rbFolders.DragDropSupport = true;
            this.rbFolders.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExplorerRefresh,
            this.butUpFolder,
            this.butExplorerCache});
            this.rbFolders.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbFolders.Location = new System.Drawing.Point(136, 0);
            this.rbFolders.Name = "rbFolders";
            this.rbFolders.Size = new System.Drawing.Size(180, 89);
            this.rbFolders.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbFolders.TabIndex = 0;
            this.rbFolders.Text = "Folders";
            // 
            // 
            // 
            this.rbFolders.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbFolders.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butExplorerRefresh
            // 
            this.butExplorerRefresh.CanCustomize = false;
            this.butExplorerRefresh.Image = global::TorteNor.Properties.Resources.Refresh32;
            this.butExplorerRefresh.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExplorerRefresh.Name = "butExplorerRefresh";
            this.butExplorerRefresh.SubItemsExpandWidth = 14;
            superTooltipInfo50.BodyText = "<font color=\"#000099\">[ Ctrl ] + [ Shift ] + [ NumPad . ]</font><br/>Scan all folders" +
    " and refresh file information for safe synchronization.";
            superTooltipInfo50.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo50.HeaderText = "Refresh Directories (F5)";
            this.sttMain.SetSuperTooltip(this.butExplorerRefresh, superTooltipInfo50);
            this.butExplorerRefresh.Text = "Refresh Directories";
            this.butExplorerRefresh.Click += new System.EventHandler(this.butExplorerRefresh_Click);
            // 
            // butUpFolder
            // 
            this.butUpFolder.CanCustomize = false;
            this.butUpFolder.Image = global::TorteNor.Properties.Resources.FolderUp32;
            this.butUpFolder.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butUpFolder.Name = "butUpFolder";
            this.butUpFolder.SubItemsExpandWidth = 14;
            superTooltipInfo51.BodyText = "Moves up one folder, if possible.";
            superTooltipInfo51.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo51.HeaderText = "Up One Folder";
            this.sttMain.SetSuperTooltip(this.butUpFolder, superTooltipInfo51);
            this.butUpFolder.Text = "Up One Folder";
            this.butUpFolder.Click += new System.EventHandler(this.butUpFolder_Click);
            // 
            // butExplorerCache
            // 
            this.butExplorerCache.Image = global::TorteNor.Properties.Resources.Ram32;
            this.butExplorerCache.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExplorerCache.Name = "butExplorerCache";
            this.butExplorerCache.SplitButton = true;
            this.butExplorerCache.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExplorerCacheLeft,
            this.butExplorerCacheRight,
            this.butExplorerCacheAll});
            this.butExplorerCache.SubItemsExpandWidth = 14;
            superTooltipInfo52.BodyText = "Shift view to current selected folder in selected html sync.<br><br><b><font colo" +
    "r=\"#000088\">[Ctrl] + [Shift] + F</font></b>";
            superTooltipInfo52.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo52.FooterVisible = false;
            superTooltipInfo52.HeaderText = "Go to Corresponding Folder";
            this.sttMain.SetSuperTooltip(this.butExplorerCache, superTooltipInfo52);
            this.butExplorerCache.Text = "Go to Corresponding Folder";
            this.butExplorerCache.Click += new System.EventHandler(this.butExplorerCache_Click);
            // 
            // butExplorerCacheLeft
            // 
            this.butExplorerCacheLeft.Image = global::TorteNor.Properties.Resources.RamRed16;
            this.butExplorerCacheLeft.Name = "butExplorerCacheLeft";
            superTooltipInfo53.BodyText = "Shift view to current selected folder in left html sync.<br><br><b><font color=\"#000" +
    "088\">[Alt] + [Shift] + F</font></b>";
            superTooltipInfo53.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo53.FooterVisible = false;
            superTooltipInfo53.HeaderText = "Go to Corresponding Folder (LEFT)";
            this.sttMain.SetSuperTooltip(this.butExplorerCacheLeft, superTooltipInfo53);
            this.butExplorerCacheLeft.Text = "Go to Corresponding Folder (LEFT)";
            this.butExplorerCacheLeft.Click += new System.EventHandler(this.butExplorerCacheLeft_Click);
            // 
            // butExplorerCacheRight
            // 
            this.butExplorerCacheRight.Image = global::TorteNor.Properties.Resources.RamGreen16;
            this.butExplorerCacheRight.Name = "butExplorerCacheRight";
            superTooltipInfo54.BodyText = "Shift view to current selected folder in right html sync.<br><br><b><font color=\"#0" +
    "00088\">[Ctrl] + [Alt] + F</font></b>";
            superTooltipInfo54.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo54.FooterVisible = false;
            superTooltipInfo54.HeaderText = "Go to Corresponding Folder (W<font color=\"#CC0000\">R</font>)";
            this.sttMain.SetSuperTooltip(this.butExplorerCacheRight, superTooltipInfo54);
            this.butExplorerCacheRight.Text = "Go to Corresponding Folder (W<font color=\"#CC0000\">R</font>)";
            this.butExplorerCacheRight.Click += new System.EventHandler(this.butExplorerCacheRight_Click);
            // 
            // butExplorerCacheAll
            // 
            this.butExplorerCacheAll.BeginGroup = true;
            this.butExplorerCacheAll.Image = global::TorteNor.Properties.Resources.Ram16;
            this.butExplorerCacheAll.Name = "butExplorerCacheAll";
            superTooltipInfo55.BodyText = "Shift view to current selected folder in all html syncs.<br><br><b><font color=\"#00" +
    "0088\">[Ctrl] + [Alt] + [Shift] + F</font></b>";
            superTooltipInfo55.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo55.FooterVisible = false;
            superTooltipInfo55.HeaderText = "Go to Corresponding Folder (all)";
            this.sttMain.SetSuperTooltip(this.butExplorerCacheAll, superTooltipInfo55);
            this.butExplorerCacheAll.Text = "Go to Corresponding Folder (all)";
            this.butExplorerCacheAll.Click += new System.EventHandler(this.butExplorerCacheAll_Click);
            // 
            // rbExplorerSync
            // 
            this.rbExplorerSync.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbExplorerSync.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbExplorerSync.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbExplorerSync.ContainerControlProcessDialogKey = true;
            this.rbExplorerSync.Dock = DockStyle.Left;
            this.rbExplorerSync.DragDropSupport = true;
            this.rbExplorerSync.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExplorerSyncPlan,
            this.butExplorerSyncPlanCustom,
            this.butExplorerSync});
            this.rbExplorerSync.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbExplorerSync.Location = new System.Drawing.Point(3, 0);
            this.rbExplorerSync.Name = "rbExplorerSync";
            this.rbExplorerSync.Size = new System.Drawing.Size(133, 89);
            this.rbExplorerSync.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbExplorerSync.TabIndex = 3;
            this.rbExplorerSync.Text = "Sync";
            // 
            // 
            // 
            this.rbExplorerSync.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbExplorerSync.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butExplorerSyncPlan
            // 
            this.butExplorerSyncPlan.CanCustomize = false;
            this.butExplorerSyncPlan.Image = global::TorteNor.Properties.Resources.SyncPlan32;
            this.butExplorerSyncPlan.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExplorerSyncPlan.Name = "butExplorerSyncPlan";
            this.butExplorerSyncPlan.SplitButton = true;
            this.butExplorerSyncPlan.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExplorerSyncPlan2,
            this.butExplorerSyncPlanSelected});
            this.butExplorerSyncPlan.SubItemsExpandWidth = 14;
            superTooltipInfo56.BodyText = "A sync plan is a representation of any detected changes in a sync-pair. The abil" +
    "ity to see planned changes before syncing is a very important feature of \"safe \"" +
    "synchronizing.";
            superTooltipInfo56.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo56.HeaderText = "Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butExplorerSyncPlan, superTooltipInfo56);
            this.butExplorerSyncPlan.Text = "Sync Plan All";
            this.butExplorerSyncPlan.Click += new System.EventHandler(this.butExplorerSyncPlan_Click);
            // 
            // butExplorerSyncPlan2
            // 
            this.butExplorerSyncPlan2.CanCustomize = false;
            this.butExplorerSyncPlan2.Image = global::TorteNor.Properties.Resources.SyncPlan16;
            this.butExplorerSyncPlan2.Name = "butExplorerSyncPlan2";
            superTooltipInfo57.BodyText = "A sync plan is a representation of any detected changes in a sync-pair. The abil" +
    "ity to see planned changes before syncing is a very important feature of \"safe \"" +
    "synchronizing.";
            superTooltipInfo57.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo57.HeaderText = "Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butExplorerSyncPlan2, superTooltipInfo57);
            this.butExplorerSyncPlan2.Text = "Sync Plan All";
            this.butExplorerSyncPlan2.Click += new System.EventHandler(this.butExplorerSyncPlan2_Click);
            // 
            // butExplorerSyncPlanSelected
            // 
            this.butExplorerSyncPlanSelected.CanCustomize = false;
            this.butExplorerSyncPlanSelected.Image = global::TorteNor.Properties.Resources.SyncPlan16;
            this.butExplorerSyncPlanSelected.Name = "butExplorerSyncPlanSelected";
            superTooltipInfo58.BodyText = "A sync plan is a representation of any detected changes in a sync-pair. This opt" +
    "ion is often suitable when you have added a substantial amount of files to a la" +
    "rge directory and you need a quick sync.";
            superTooltipInfo58.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo58.HeaderText = "Sync Plan Selected";
            this.sttMain.SetSuperTooltip(this.butExplorerSyncPlanSelected, superTooltipInfo58);
            this.butExplorerSyncPlanSelected.Text = "Sync Plan Selected";
            this.butExplorerSyncPlanSelected.Click += new System.EventHandler(this.butExplorerSyncPlanSelected_Click);
            // 
            // butExplorerSyncPlanCustom
            // 
            this.butExplorerSyncPlanCustom.CanCustomize = false;
            this.butExplorerSyncPlanCustom.Image = global::TorteNor.Properties.Resources.CustomSyncPlan32;
            this.butExplorerSyncPlanCustom.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExplorerSyncPlanCustom.Name = "butExplorerSyncPlanCustom";
            this.butExplorerSyncPlanCustom.SplitButton = true;
            this.butExplorerSyncPlanCustom.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExplorerSyncPlanCustom2,
            this.butExplorerSyncPlanCustomSelected});
            this.butExplorerSyncPlanCustom.SubItemsExpandWidth = 14;
            superTooltipInfo59.BodyText = "A Custom sync plan is a sync plan with custom filters (right-click paste current" +
    " files copied by the context menu).<br/><br/>This option is set in the options u" +
    "nder the COMPARISON tab, and once selected, will stay custom.";
            superTooltipInfo59.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo59.HeaderText = "Custom Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butExplorerSyncPlanCustom, superTooltipInfo59);
            this.butExplorerSyncPlanCustom.Text = "Custom Sync Plan All";
            this.butExplorerSyncPlanCustom.Click += new System.EventHandler(this.butExplorerSyncPlanCustom_Click);
            // 
            // butExplorerSyncPlanCustom2
            // 
            this.butExplorerSyncPlanCustom2.BeginGroup = true;
            this.butExplorerSyncPlanCustom2.CanCustomize = false;
            this.butExplorerSyncPlanCustom2.Image = global::TorteNor.Properties.Resources.SyncPlan16;
            this.butExplorerSyncPlanCustom2.Name = "butExplorerSyncPlanCustom2";
            superTooltipInfo60.BodyText = "A Custom sync plan is a sync plan with custom filters (right-click paste current" +
    " files copied by the context menu).<br/><br/>This option is set in the options u" +
    "nder the COMPARISON tab, and once selected, will stay custom.";
            superTooltipInfo60.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo60.HeaderText = "Custom Sync Plan All";
            this.sttMain.SetSuperTooltip(this.butExplorerSyncPlanCustom2, superTooltipInfo60);
            this.butExplorerSyncPlanCustom2.Text = "Custom Sync Plan All";
            this.butExplorerSyncPlanCustom2.Click += new System.EventHandler(this.butExplorerSyncPlanCustom2_Click);
            // 
            // butExplorerSyncPlanCustomSelected
            // 
            this.butExplorerSyncPlanCustomSelected.CanCustomize = false;
            this.butExplorerSyncPlanCustomSelected.Image = global::TorteNor.Properties.Resources.SyncPlan16;
            this.butExplorerSyncPlanCustomSelected.Name = "butExplorerSyncPlanCustomSelected";
            superTooltipInfo61.BodyText = "A Custom sync plan is a sync plan with custom filters (right-click paste current" +
    " files copied by the context menu).<br/><br/>This option is set in the options u" +
    "nder the COMPARISON tab, and once selected, will stay custom.";
            superTooltipInfo61.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo61.HeaderText = "Custom Sync Plan Selected";
            this.sttMain.SetSuperTooltip(this.butExplorerSyncPlanCustomSelected, superTooltipInfo61);
            this.butExplorerSyncPlanCustomSelected.Text = "Custom Sync Plan Selected";
            this.butExplorerSyncPlanCustomSelected.Click += new System.EventHandler(this.butExplorerSyncPlanCustomSelected_Click);
            // 
            // butExplorerSync
            // 
            this.butExplorerSync.CanCustomize = false;
            this.butExplorerSync.Image = global::TorteNor.Properties.Resources.SyncNow32;
            this.butExplorerSync.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExplorerSync.Name = "butExplorerSync";
            this.butExplorerSync.SplitButton = true;
            this.butExplorerSync.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butExplorerSync2,
            this.butExplorerSyncSelected});
            this.butExplorerSync.SubItemsExpandWidth = 14;
            superTooltipInfo62.BodyText = "Syncs all current sync pairs using a sync plan (a plan is created automatically " +
    "if one does not exist). You can also schedule a regular sync time using the Sch" +
    "edule button. Will error if a sync plan does not exist.";
            superTooltipInfo62.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo62.HeaderText = "Sync";
            this.sttMain.SetSuperTooltip(this.butExplorerSync, superTooltipInfo62);
            this.butExplorerSync.Text = "Sync";
            this.butExplorerSync.Click += new System.EventHandler(this.butExplorerSync_Click);
            // 
            // butExplorerSync2
            // 
            this.butExplorerSync2.CanCustomize = false;
            this.butExplorerSync2.Image = global::TorteNor.Properties.Resources.SyncNow16;
            this.butExplorerSync2.Name = "butExplorerSync2";
            superTooltipInfo63.BodyText = "Syncs all current sync pairs using a sync plan (a plan is created automatically " +
    "if one does not exist). You can also schedule a regular sync time using the Sch" +
    "edule button. Will error if a sync plan does not exist.";
            superTooltipInfo63.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo63.HeaderText = "Sync";
            this.sttMain.SetSuperTooltip(this.butExplorerSync2, superTooltipInfo63);
            this.butExplorerSync2.Text = "Sync";
            this.butExplorerSync2.Click += new System.EventHandler(this.butExplorerSync2_Click);
            // 
            // butExplorerSyncSelected
            // 
            this.butExplorerSyncSelected.CanCustomize = false;
            this.butExplorerSyncSelected.Image = global::TorteNor.Properties.Resources.SyncNow16;
            this.butExplorerSyncSelected.Name = "butExplorerSyncSelected";
            superTooltipInfo64.BodyText = "Syncs only the selected sync pairs using a sync plan (a plan is created automati" +
    "cally if one does not exist). This option will sync and save the sync plan you " +
    "are on and any other selected sync plans.";
            superTooltipInfo64.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo64.HeaderText = "Sync Selected";
            this.sttMain.SetSuperTooltip(this.butExplorerSyncSelected, superTooltipInfo64);
            this.butExplorerSyncSelected.Text = "Sync Selected";
            this.butExplorerSyncSelected.Click += new System.EventHandler(this.butExplorerSyncSelected_Click);
            // 
            // rpSyncPlan
            // 
            this.rpSyncPlan.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rpSyncPlan.Controls.Add(this.rbModifyPlan);
            this.rpSyncPlan.Controls.Add(this.rbPlanInfo);
            this.rpSyncPlan.Controls.Add(this.rbPlanView);
            this.rpSyncPlan.Controls.Add(this.rbSync);
            this.rpSyncPlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpSyncPlan.Location = new System.Drawing.Point(0, 53);
            this.rpSyncPlan.Name = "rpSyncPlan";
            this.rpSyncPlan.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rpSyncPlan.Size = new System.Drawing.Size(788, 92);
            // 
            // 
            // 
            this.rpSyncPlan.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpSyncPlan.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpSyncPlan.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpSyncPlan.TabIndex = 3;
            this.rpSyncPlan.Visible = false;
            // 
            // rbModifyPlan
            // 
            this.rbModifyPlan.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbModifyPlan.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbModifyPlan.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbModifyPlan.ContainerControlProcessDialogKey = true;
            this.rbModifyPlan.Dock = DockStyle.Left;
            this.rbModifyPlan.DragDropSupport = true;
            this.rbModifyPlan.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butTransferDirection,
            this.butStampEqual,
            this.butMarkDelete,
            this.butPlanRemove,
            this.butPlanRemovePerm,
            this.butPlanConfirmSpecialAttention});
            this.rbModifyPlan.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbModifyPlan.Location = new System.Drawing.Point(461, 0);
            this.rbModifyPlan.Name = "rbModifyPlan";
            this.rbModifyPlan.Size = new System.Drawing.Size(321, 89);
            this.rbModifyPlan.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbModifyPlan.TabIndex = 2;
            this.rbModifyPlan.Text = "Modify Plan";
            // 
            // 
            // 
            this.rbModifyPlan.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbModifyPlan.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butTransferDirection
            // 
            this.butTransferDirection.CanCustomize = false;
            this.butTransferDirection.Image = global::TorteNor.Properties.Resources.SetTranDirection32;
            this.butTransferDirection.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butTransferDirection.Name = "butTransferDirection";
            this.butTransferDirection.SplitButton = true;
            this.butTransferDirection.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butTransferDirectionSwap,
            this.butTransferDirectionLeft,
            this.butTransferDirectionRight});
            this.butTransferDirection.SubItemsExpandWidth = 14;
            superTooltipInfo65.BodyText = "Optionally change the transfer direction of the files prior to sync!<br><br>Note" +
    ": The stored Modify Date and File Size will be set to the properties of the new " +
    "origin. <td>";
            superTooltipInfo65.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo65.HeaderText = "Change Transfer Direction";
            this.sttMain.SetSuperTooltip(this.butTransferDirection, superTooltipInfo65);
            this.butTransferDirection.Text = "Change Transfer Direction";
            this.butTransferDirection.Click += new System.EventHandler(this.butTransferDirection_Click);
            // 
            // butTransferDirectionSwap
            // 
            this.butTransferDirectionSwap.CanCustomize = false;
            this.butTransferDirectionSwap.Image = global::TorteNor.Properties.Resources.ArrowBothYellow16;
            this.butTransferDirectionSwap.Name = "butTransferDirectionSwap";
            superTooltipInfo66.BodyText = "Optionally change the transfer direction of the files prior to sync!<br><br>Note" +
    ": The stored Modify Date and File Size will be set to the properties of the new " +
    "origin. <td>";
            superTooltipInfo66.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo66.HeaderText = "Swap Transfer";
            this.sttMain.SetSuperTooltip(this.butTransferDirectionSwap, superTooltipInfo66);
            this.butTransferDirectionSwap.Text = "Swap Transfer";
            this.butTransferDirectionSwap.Click += new System.EventHandler(this.butTransferDirectionSwap_Click);
            // 
            // butTransferDirectionLeft
            // 
            this.butTransferDirectionLeft.CanCustomize = false;
            this.butTransferDirectionLeft.Image = global::TorteNor.Properties.Resources.ArrowLeftYellow16;
            this.butTransferDirectionLeft.Name = "butTransferDirectionLeft";
            superTooltipInfo67.BodyText = "Optionally change the transfer direction of selected items to go left!<br><br>Not" +
    "e: The stored Modify Date and File Size will be set to the properties of the new" +
    " origin. <td>";
            superTooltipInfo67.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo67.HeaderText = "Set/Set <font color=\"#CC0000\">L</font> Transfer";
            this.sttMain.SetSuperTooltip(this.butTransferDirectionLeft, superTooltipInfo67);
            this.butTransferDirectionLeft.Text = "Set/Set <font color=\"#CC0000\">L</font> Transfer";
            this.butTransferDirectionLeft.Click += new System.EventHandler(this.butTransferDirectionLeft_Click);
            // 
            // butTransferDirectionRight
            // 
            this.butTransferDirectionRight.CanCustomize = false;
            this.butTransferDirectionRight.Image = global::TorteNor.Properties.Resources.ArrowRightYellow16;
            this.butTransferDirectionRight.Name = "butTransferDirectionRight";
            superTooltipInfo68.BodyText = "Optionally change the transfer direction of selected items to go right!<br><br>No" +
    "te: The stored Modify Date and File Size will be set to the properties of the ne" +
    "w origin. <td>";
            superTooltipInfo68.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo68.HeaderText = "Set <font color=\"#009900\">R</font>/Set W Transfer";
            this.sttMain.SetSuperTooltip(this.butTransferDirectionRight, superTooltipInfo68);
            this.butTransferDirectionRight.Text = "Set <font color=\"#009900\">R</font>/Set W Transfer";
            this.butTransferDirectionRight.Click += new System.EventHandler(this.butTransferDirectionRight_Click);
            // 
            // butStampEqual
            // 
            this.butStampEqual.CanCustomize = false;
            this.butStampEqual.Image = global::TorteNor.Properties.Resources.StampEqual32;
            this.butStampEqual.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butStampEqual.Name = "butStampEqual";
            this.butStampEqual.SubItemsExpandWidth = 14;
            superTooltipInfo69.BodyText = "You can also right-click to: <br>- clear changes (reset)<br>- mark the file(s) for" +
    " deletion (shown in red)<br>- mark a directory for deletion (shown in red)<br>- " +
    "adjust a files date stamp on the left or right";
            superTooltipInfo69.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo69.HeaderText = "Stamp File/Folder Equal";
            this.sttMain.SetSuperTooltip(this.butStampEqual, superTooltipInfo69);
            this.butStampEqual.Text = "Stamp<br>File<br>Equal";
            this.butStampEqual.Click += new System.EventHandler(this.butStampEqual_Click);
            // 
            // butMarkDelete
            // 
            this.butMarkDelete.CanCustomize = false;
            this.butMarkDelete.Image = global::TorteNor.Properties.Resources.Trash32;
            this.butMarkDelete.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butMarkDelete.Name = "butMarkDelete";
            this.butMarkDelete.SubItemsExpandWidth = 14;
            superTooltipInfo70.BodyText = "Will mark a file on the left or right for deletion.";
            superTooltipInfo70.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo70.HeaderText = "Mark Delete";
            this.sttMain.SetSuperTooltip(this.butMarkDelete, superTooltipInfo70);
            this.butMarkDelete.Text = "Mark Delete";
            this.butMarkDelete.Click += new System.EventHandler(this.butMarkDelete_Click);
            // 
            // butPlanRemove
            // 
            this.butPlanRemove.CanCustomize = false;
            this.butPlanRemove.Image = global::TorteNor.Properties.Resources.Remove32;
            this.butPlanRemove.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanRemove.Name = "butPlanRemove";
            this.butPlanRemove.SubItemsExpandWidth = 14;
            superTooltipInfo71.BodyText = "Removes the selected file or folder from the sync plan. It will not be synced or" +
    " modified.";
            superTooltipInfo71.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo71.FooterVisible = false;
            superTooltipInfo71.HeaderText = "Remove";
            this.sttMain.SetSuperTooltip(this.butPlanRemove, superTooltipInfo71);
            this.butPlanRemove.Text = "Remove";
            this.butPlanRemove.Click += new System.EventHandler(this.butPlanRemove_Click);
            // 
            // butPlanRemovePerm
            // 
            this.butPlanRemovePerm.CanCustomize = false;
            this.butPlanRemovePerm.Image = global::TorteNor.Properties.Resources.RemovePermanent32;
            this.butPlanRemovePerm.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanRemovePerm.Name = "butPlanRemovePerm";
            this.butPlanRemovePerm.SubItemsExpandWidth = 14;
            superTooltipInfo72.BodyText = "Removes the selected file or folder from the sync plan. It will be permanently " +
    "ignored in future syncs (removed from comparisons). To reset these, clear the i" +
    "gnore list in Pair Settings under Filters.";
            superTooltipInfo72.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo72.FooterVisible = false;
            superTooltipInfo72.HeaderText = "Remove Permanently";
            this.sttMain.SetSuperTooltip(this.butPlanRemovePerm, superTooltipInfo72);
            this.butPlanRemovePerm.Text = "Remove Permanently";
            this.butPlanRemovePerm.Click += new System.EventHandler(this.butPlanRemovePerm_Click);
            // 
            // butPlanConfirmSpecialAttention
            // 
            this.butPlanConfirmSpecialAttention.CanCustomize = false;
            this.butPlanConfirmSpecialAttention.Image = global::TorteNor.Properties.Resources.ExclaimTick32;
            this.butPlanConfirmSpecialAttention.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanConfirmSpecialAttention.Name = "butPlanConfirmSpecialAttention";
            this.butPlanConfirmSpecialAttention.SubItemsExpandWidth = 14;
            superTooltipInfo73.BodyText = "Remove the flag next to files that have been marked for special attention. <br><" +
    "br<You can mark files for special attention on the sync plan or in the file expl" +
    "orer using CTRL + SHIFT + ENTER.";
            superTooltipInfo73.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo73.FooterVisible = false;
            superTooltipInfo73.HeaderText = "Confirm Special Attention Read";
            this.sttMain.SetSuperTooltip(this.butPlanConfirmSpecialAttention, superTooltipInfo73);
            this.butPlanConfirmSpecialAttention.Text = "Confirm<br>Special<br>Attention<br>Read";
            this.butPlanConfirmSpecialAttention.Click += new System.EventHandler(this.butPlanConfirmSpecialAttention_Click);
            // 
            // rbPlanInfo
            // 
            this.rbPlanInfo.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbPlanInfo.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbPlanInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbPlanInfo.ContainerControlProcessDialogKey = true;
            this.rbPlanInfo.Dock = DockStyle.Left;
            this.rbPlanInfo.DragDropSupport = true;
            this.rbPlanInfo.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butPlanFileInfo,
            this.butPlanDiff,
            this.butExplore,
            this.butPlanOpenFile,
            this.butPlanFind});
            this.rbPlanInfo.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbPlanInfo.Location = new System.Drawing.Point(182, 0);
            this.rbPlanInfo.Name = "rbPlanInfo";
            this.rbPlanInfo.Size = new System.Drawing.Size(279, 89);
            this.rbPlanInfo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbPlanInfo.TabIndex = 1;
            this.rbPlanInfo.Text = "File Info";
            // 
            // 
            // 
            this.rbPlanInfo.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbPlanInfo.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butPlanFileInfo
            // 
            this.butPlanFileInfo.CanCustomize = false;
            this.butPlanFileInfo.Image = global::TorteNor.Properties.Resources.FileInfo32;
            this.butPlanFileInfo.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanFileInfo.Name = "butPlanFileInfo";
            this.butPlanFileInfo.SubItemsExpandWidth = 14;
            superTooltipInfo74.BodyText = "Shortcuts.  <font color=\"#000099\">[ Ctrl ] +  < shift >  + < Enter ></font><br/>Get a " +
    "detailed summary of the selected file or folder. Folders will produce disk spac" +
    "e analysis.";
            superTooltipInfo74.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo74.HeaderText = "File Info (F6)";
            this.sttMain.SetSuperTooltip(this.butPlanFileInfo, superTooltipInfo74);
            this.butPlanFileInfo.Text = "File Info";
            this.butPlanFileInfo.Click += new System.EventHandler(this.butPlanFileInfo_Click);
            // 
            // butPlanDiff
            // 
            this.butPlanDiff.CanCustomize = false;
            this.butPlanDiff.Image = global::TorteNor.Properties.Resources.TORTALIXDiff32;
            this.butPlanDiff.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanDiff.Name = "butPlanDiff";
            this.butPlanDiff.SubItemsExpandWidth = 14;
            superTooltipInfo75.BodyText = "Shortcuts. <font color=\"#000099\">[ Ctrl ] +  < Enter ></font><br/>Displays differences " +
    "of selected files with the TORTALIXDiff difference viewer.";
            superTooltipInfo75.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo75.HeaderText = "Visual Diff";
            this.sttMain.SetSuperTooltip(this.butPlanDiff, superTooltipInfo75);
            this.butPlanDiff.Text = "Visual Diff";
            this.butPlanDiff.Click += new System.EventHandler(this.butPlanDiff_Click);
            // 
            // butExplore
            // 
            this.butExplore.CanCustomize = false;
            this.butExplore.Image = global::TorteNor.Properties.Resources.Explorer32;
            this.butExplore.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butExplore.Name = "butExplore";
            this.butExplore.SubItemsExpandWidth = 14;
            superTooltipInfo76.BodyText = "Modify TorteNor options.";
            superTooltipInfo76.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo76.HeaderText = "Explore Folder";
            this.sttMain.SetSuperTooltip(this.butExplore, superTooltipInfo76);
            this.butExplore.Text = "Explore";
            this.butExplore.Click += new System.EventHandler(this.butExplore_Click);
            // 
            // butPlanOpenFile
            // 
            this.butPlanOpenFile.CanCustomize = false;
            this.butPlanOpenFile.Image = global::TorteNor.Properties.Resources.Open32;
            this.butPlanOpenFile.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanOpenFile.Name = "butPlanOpenFile";
            this.butPlanOpenFile.SplitButton = true;
            this.butPlanOpenFile.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butPlanOpenFileApp,
            this.butPlanOpenFileText});
            this.butPlanOpenFile.SubItemsExpandWidth = 14;
            superTooltipInfo77.BodyText = "Shortcut: <font color=\"#000099\">[ Return ]</font> opens with default. use <font colo" +
    "r=\"#000099\"> [ shift ]</font>  <font color=\"#000099\">[ Return ]</font>   for ot" +
    "her options.";
            superTooltipInfo77.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo77.HeaderText = "Open File";
            this.sttMain.SetSuperTooltip(this.butPlanOpenFile, superTooltipInfo77);
            this.butPlanOpenFile.Text = "Open File";
            this.butPlanOpenFile.Click += new System.EventHandler(this.butPlanOpenFile_Click);
            // 
            // butPlanOpenFileApp
            // 
            this.butPlanOpenFileApp.Image = global::TorteNor.Properties.Resources.Open16;
            this.butPlanOpenFileApp.Name = "butPlanOpenFileApp";
            superTooltipInfo78.BodyText = "Opens a file using the windows explorer default application. Works better in som" +
    "e cases for streaming media.";
            superTooltipInfo78.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo78.FooterVisible = false;
            superTooltipInfo78.HeaderText = "Open Using Application";
            this.sttMain.SetSuperTooltip(this.butPlanOpenFileApp, superTooltipInfo78);
            this.butPlanOpenFileApp.Text = "Open Using Application";
            this.butPlanOpenFileApp.Click += new System.EventHandler(this.butPlanOpenFileApp_Click);
            // 
            // butPlanOpenFileText
            // 
            this.butPlanOpenFileText.Image = global::TorteNor.Properties.Resources.Open16;
            this.butPlanOpenFileText.Name = "butPlanOpenFileText";
            superTooltipInfo79.BodyText = "Opens a file in a text editor.";
            superTooltipInfo79.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo79.FooterVisible = false;
            superTooltipInfo79.HeaderText = "Open As Text";
            this.sttMain.SetSuperTooltip(this.butPlanOpenFileText, superTooltipInfo79);
            this.butPlanOpenFileText.Text = "Open As Text";
            this.butPlanOpenFileText.Click += new System.EventHandler(this.butPlanOpenFileText_Click);
            // 
            // butPlanFind
            // 
            this.butPlanFind.AutoExpandOnClick = true;
            this.butPlanFind.CanCustomize = false;
            this.butPlanFind.Image = global::TorteNor.Properties.Resources.Find32;
            this.butPlanFind.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanFind.Name = "butPlanFind";
            this.butPlanFind.SplitButton = true;
            this.butPlanFind.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butSearchAction,
            this.labelItem1,
            this.butQFRight,
            this.butQFLeft,
            this.butQFBoth,
            this.butQFDel,
            this.butQFNone,
            this.butQFSpecialAttention,
            this.butQFOlder,
            this.butQFFileName,
            this.butQFDiff,
            this.buttonItem1});
            this.butPlanFind.SubItemsExpandWidth = 14;
            superTooltipInfo80.BodyText = "Use this element to quickly find files and directories matching your search crit" +
    "eria. Searches will start at the current selected item. Select the action (defa" +
    "ult is jump to next) then the type of search (right, left, both, delete, none, " +
    "specialattention or older).<br/><br/>For advanced searching, click the find button.";
            superTooltipInfo80.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo80.HeaderText = "Find";
            this.sttMain.SetSuperTooltip(this.butPlanFind, superTooltipInfo80);
            this.butPlanFind.Text = "Find";
            this.butPlanFind.Click += new System.EventHandler(this.butPlanFind_Click);
            // 
            // butSearchAction
            // 
            this.butSearchAction.CanCustomize = false;
            this.butSearchAction.Name = "butSearchAction";
            this.butSearchAction.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rbSearchActionNext,
            this.rbSearchActionAll,
            this.rbSearchActionPlan});
            this.butSearchAction.Text = "Action";
            // 
            // rbSearchActionNext
            // 
            this.rbSearchActionNext.AutoCollapseOnClick = false;
            this.rbSearchActionNext.CanCustomize = false;
            this.rbSearchActionNext.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbSearchActionNext.Checked = true;
            this.rbSearchActionNext.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rbSearchActionNext.Name = "rbSearchActionNext";
            this.rbSearchActionNext.Text = "Jump to Next";
            this.rbSearchActionNext.Click += new System.EventHandler(this.rbSearchActionNext_Click);
            // 
            // rbSearchActionAll
            // 
            this.rbSearchActionAll.AutoCollapseOnClick = false;
            this.rbSearchActionAll.CanCustomize = false;
            this.rbSearchActionAll.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbSearchActionAll.Name = "rbSearchActionAll";
            this.rbSearchActionAll.Text = "Jump to Last";
            this.rbSearchActionAll.Click += new System.EventHandler(this.rbSearchActionAll_Click);
            // 
            // rbSearchActionPlan
            // 
            this.rbSearchActionPlan.AutoCollapseOnClick = false;
            this.rbSearchActionPlan.CanCustomize = false;
            this.rbSearchActionPlan.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbSearchActionPlan.Name = "rbSearchActionPlan";
            this.rbSearchActionPlan.Text = "Filter to Plan";
            this.rbSearchActionPlan.Click += new System.EventHandler(this.rbSearchActionPlan_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.labelItem1.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.labelItem1.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.labelItem1.CanCustomize = false;
            this.labelItem1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelItem1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.PaddingBottom = 1;
            this.labelItem1.PaddingLeft = 10;
            this.labelItem1.PaddingTop = 1;
            this.labelItem1.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.labelItem1.Text = "Files Only";
            // 
            // butQFRight
            // 
            this.butQFRight.CanCustomize = false;
            this.butQFRight.Image = global::TorteNor.Properties.Resources.ArrowRightYellow16;
            this.butQFRight.Name = "butQFRight";
            this.butQFRight.Text = "Right";
            this.butQFRight.Click += new System.EventHandler(this.butQFRight_Click);
            // 
            // butQFLeft
            // 
            this.butQFLeft.CanCustomize = false;
            this.butQFLeft.Image = global::TorteNor.Properties.Resources.ArrowLeftYellow16;
            this.butQFLeft.Name = "butQFLeft";
            this.butQFLeft.Text = "Left";
            this.butQFLeft.Click += new System.EventHandler(this.butQFLeft_Click);
            // 
            // butQFBoth
            // 
            this.butQFBoth.CanCustomize = false;
            this.butQFBoth.Image = global::TorteNor.Properties.Resources.ArrowBothYellow16;
            this.butQFBoth.Name = "butQFBoth";
            this.butQFBoth.Text = "Matching Files";
            this.butQFBoth.Click += new System.EventHandler(this.butQFBoth_Click);
            // 
            // butQFDel
            // 
            this.butQFDel.CanCustomize = false;
            this.butQFDel.Image = global::TorteNor.Properties.Resources.TrashYellow16;
            this.butQFDel.Name = "butQFDel";
            this.butQFDel.Text = "Deleted Files";
            this.butQFDel.Click += new System.EventHandler(this.butQFDel_Click);
            // 
            // butQFNone
            // 
            this.butQFNone.CanCustomize = false;
            this.butQFNone.Image = global::TorteNor.Properties.Resources.Question16;
            this.butQFNone.Name = "butQFNone";
            this.butQFNone.Text = "Unknown Files";
            this.butQFNone.Click += new System.EventHandler(this.butQFNone_Click);
            // 
            // butQFSpecialAttention
            // 
            this.butQFSpecialAttention.CanCustomize = false;
            this.butQFSpecialAttention.Image = global::TorteNor.Properties.Resources.Exclaim16;
            this.butQFSpecialAttention.Name = "butQFSpecialAttention";
            this.butQFSpecialAttention.Text = "Special Attention";
            this.butQFSpecialAttention.Click += new System.EventHandler(this.butQFSpecialAttention_Click);
            // 
            // butQFOlder
            // 
            this.butQFOlder.CanCustomize = false;
            this.butQFOlder.Name = "butQFOlder";
            this.butQFOlder.Text = "Is Older";
            this.butQFOlder.Click += new System.EventHandler(this.butQFOlder_Click);
            // 
            // butQFFileName
            // 
            this.butQFFileName.CanCustomize = false;
            this.butQFFileName.Name = "butQFFileName";
            this.butQFFileName.Text = "Is Same File Name";
            this.butQFFileName.Click += new System.EventHandler(this.butQFFileName_Click);
            // 
            // butQFDiff
            // 
            this.butQFDiff.CanCustomize = false;
            this.butQFDiff.Name = "butQFDiff";
            this.butQFDiff.Text = "Is Different";
            this.butQFDiff.Click += new System.EventHandler(this.butQFDiff_Click);
            // 
            // buttonItem1
            // 
            this.buttonItem1.BeginGroup = true;
            this.buttonItem1.CanCustomize = false;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem3,
            this.butFindRight,
            this.butFindLeft,
            this.butFindBoth,
            this.butFindDel,
            this.butFindNone,
            this.butFindSpecialAttention,
            this.labelItem4,
            this.butFindSide,
            this.butFindFiles,
            this.butFindOlder,
            this.labelItem2,
            this.butAdvancedFind});
            this.buttonItem1.Text = "Advanced Actions";
            // 
            // labelItem3
            // 
            this.labelItem3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.labelItem3.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.labelItem3.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.labelItem3.CanCustomize = false;
            this.labelItem3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.PaddingBottom = 1;
            this.labelItem3.PaddingLeft = 10;
            this.labelItem3.PaddingTop = 1;
            this.labelItem3.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.labelItem3.Text = "Side";
            // 
            // butFindRight
            // 
            this.butFindRight.AutoCheckOnClick = true;
            this.butFindRight.AutoCollapseOnClick = false;
            this.butFindRight.CanCustomize = false;
            this.butFindRight.Image = global::TorteNor.Properties.Resources.ArrowRightYellow16;
            this.butFindRight.Name = "butFindRight";
            this.butFindRight.Text = "Right";
            // 
            // butFindLeft
            // 
            this.butFindLeft.AutoCheckOnClick = true;
            this.butFindLeft.AutoCollapseOnClick = false;
            this.butFindLeft.CanCustomize = false;
            this.butFindLeft.Image = global::TorteNor.Properties.Resources.ArrowLeftYellow16;
            this.butFindLeft.Name = "butFindLeft";
            this.butFindLeft.Text = "Left";
            // 
            // butFindBoth
            // 
            this.butFindBoth.AutoCheckOnClick = true;
            this.butFindBoth.AutoCollapseOnClick = false;
            this.butFindBoth.CanCustomize = false;
            this.butFindBoth.Image = global::TorteNor.Properties.Resources.ArrowBothYellow16;
            this.butFindBoth.Name = "butFindBoth";
            this.butFindBoth.Text = "Matching Files";
            // 
            // butFindDel
            // 
            this.butFindDel.AutoCheckOnClick = true;
            this.butFindDel.AutoCollapseOnClick = false;
            this.butFindDel.CanCustomize = false;
            this.butFindDel.Image = global::TorteNor.Properties.Resources.TrashYellow16;
            this.butFindDel.Name = "butFindDel";
            this.butFindDel.Text = "Deleted Files";
            // 
            // butFindNone
            // 
            this.butFindNone.AutoCheckOnClick = true;
            this.butFindNone.AutoCollapseOnClick = false;
            this.butFindNone.CanCustomize = false;
            this.butFindNone.Image = global::TorteNor.Properties.Resources.Question16;
            this.butFindNone.Name = "butFindNone";
            this.butFindNone.Text = "Unknown Files";
            // 
            // butFindSpecialAttention
            // 
            this.butFindSpecialAttention.AutoCheckOnClick = true;
            this.butFindSpecialAttention.AutoCollapseOnClick = false;
            this.butFindSpecialAttention.CanCustomize = false;
            this.butFindSpecialAttention.Image = global::TorteNor.Properties.Resources.Exclaim16;
            this.butFindSpecialAttention.Name = "butFindSpecialAttention";
            this.butFindSpecialAttention.Text = "Special Attention";
            // 
            // labelItem4
            // 
            this.labelItem4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.labelItem4.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.labelItem4.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.labelItem4.CanCustomize = false;
            this.labelItem4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.labelItem4.Name = "labelItem4";
            this.labelItem4.PaddingBottom = 1;
            this.labelItem4.PaddingLeft = 10;
            this.labelItem4.PaddingTop = 1;
            this.labelItem4.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.labelItem4.Text = "Type";
            // 
            // butFindSide
            // 
            this.butFindSide.CanCustomize = false;
            this.butFindSide.Name = "butFindSide";
            this.butFindSide.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rbFindSideAny,
            this.rbFindSideLeft,
            this.rbFindSideRight,
            this.rbFindSideBoth});
            this.butFindSide.Text = "Side";
            // 
            // rbFindSideAny
            // 
            this.rbFindSideAny.AutoCollapseOnClick = false;
            this.rbFindSideAny.CanCustomize = false;
            this.rbFindSideAny.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbFindSideAny.Checked = true;
            this.rbFindSideAny.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rbFindSideAny.Name = "rbFindSideAny";
            this.rbFindSideAny.Text = "Any";
            this.rbFindSideAny.Click += new System.EventHandler(this.rbFindSideAny_Click);
            // 
            // rbFindSideLeft
            // 
            this.rbFindSideLeft.AutoCollapseOnClick = false;
            this.rbFindSideLeft.CanCustomize = false;
            this.rbFindSideLeft.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbFindSideLeft.Name = "rbFindSideLeft";
            this.rbFindSideLeft.Text = "Found in Left";
            this.rbFindSideLeft.Click += new System.EventHandler(this.rbFindSideLeft_Click);
            // 
            // rbFindSideRight
            // 
            this.rbFindSideRight.AutoCollapseOnClick = false;
            this.rbFindSideRight.CanCustomize = false;
            this.rbFindSideRight.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbFindSideRight.Name = "rbFindSideRight";
            this.rbFindSideRight.Text = "Found in Right";
            this.rbFindSideRight.Click += new System.EventHandler(this.rbFindSideRight_Click);
            // 
            // rbFindSideBoth
            // 
            this.rbFindSideBoth.AutoCollapseOnClick = false;
            this.rbFindSideBoth.CanCustomize = false;
            this.rbFindSideBoth.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbFindSideBoth.Name = "rbFindSideBoth";
            this.rbFindSideBoth.Text = "Found in Both";
            this.rbFindSideBoth.Click += new System.EventHandler(this.rbFindSideBoth_Click);
            // 
            // butFindFiles
            // 
            this.butFindFiles.CanCustomize = false;
            this.butFindFiles.Name = "butFindFiles";
            this.butFindFiles.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.rbFindFilesAny,
            this.rbFindFilesFiles,
            this.rbFindFilesDirs});
            this.butFindFiles.Text = "Files/Dirs";
            // 
            // rbFindFilesAny
            // 
            this.rbFindFilesAny.AutoCollapseOnClick = false;
            this.rbFindFilesAny.CanCustomize = false;
            this.rbFindFilesAny.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbFindFilesAny.Checked = true;
            this.rbFindFilesAny.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rbFindFilesAny.Name = "rbFindFilesAny";
            this.rbFindFilesAny.Text = "Any";
            this.rbFindFilesAny.Click += new System.EventHandler(this.rbFindFilesAny_Click);
            // 
            // rbFindFilesFiles
            // 
            this.rbFindFilesFiles.AutoCollapseOnClick = false;
            this.rbFindFilesFiles.CanCustomize = false;
            this.rbFindFilesFiles.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbFindFilesFiles.Name = "rbFindFilesFiles";
            this.rbFindFilesFiles.Text = "Files Only";
            this.rbFindFilesFiles.Click += new System.EventHandler(this.rbFindFilesFiles_Click);
            // 
            // rbFindFilesDirs
            // 
            this.rbFindFilesDirs.AutoCollapseOnClick = false;
            this.rbFindFilesDirs.CanCustomize = false;
            this.rbFindFilesDirs.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.rbFindFilesDirs.Name = "rbFindFilesDirs";
            this.rbFindFilesDirs.Text = "Dirs Only";
            this.rbFindFilesDirs.Click += new System.EventHandler(this.rbFindFilesDirs_Click);
            // 
            // butFindOlder
            // 
            this.butFindOlder.AutoCheckOnClick = true;
            this.butFindOlder.AutoCollapseOnClick = false;
            this.butFindOlder.CanCustomize = false;
            this.butFindOlder.Name = "butFindOlder";
            this.butFindOlder.Text = "Is Older";
            // 
            // labelItem2
            // 
            this.labelItem2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.labelItem2.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.labelItem2.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.labelItem2.CanCustomize = false;
            this.labelItem2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(110)))));
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.PaddingBottom = 1;
            this.labelItem2.PaddingLeft = 10;
            this.labelItem2.PaddingTop = 1;
            this.labelItem2.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.labelItem2.Text = "Criteria";
            // 
            // butAdvancedFind
            // 
            this.butAdvancedFind.BeginGroup = true;
            this.butAdvancedFind.CanCustomize = false;
            this.butAdvancedFind.Image = global::TorteNor.Properties.Resources.Find16;
            this.butAdvancedFind.Name = "butAdvancedFind";
            this.butAdvancedFind.Text = "Structured Find...";
            this.butAdvancedFind.Click += new System.EventHandler(this.butAdvancedFind_Click);
            // 
            // rbPlanView
            // 
            this.rbPlanView.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbPlanView.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbPlanView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbPlanView.ContainerControlProcessDialogKey = true;
            this.rbPlanView.Dock = DockStyle.Left;
            this.rbPlanView.DragDropSupport = true;
            this.rbPlanView.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butPlanViewTree,
            this.butPlanViewList});
            this.rbPlanView.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbPlanView.Location = new System.Drawing.Point(96, 0);
            this.rbPlanView.Name = "rbPlanView";
            this.rbPlanView.Size = new System.Drawing.Size(86, 89);
            this.rbPlanView.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbPlanView.TabIndex = 0;
            this.rbPlanView.Text = "View";
            // 
            // 
            // 
            this.rbPlanView.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbPlanView.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butPlanViewTree
            // 
            this.butPlanViewTree.CanCustomize = false;
            this.butPlanViewTree.Checked = true;
            this.butPlanViewTree.Image = global::TorteNor.Properties.Resources.Tree32;
            this.butPlanViewTree.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanViewTree.Name = "butPlanViewTree";
            this.butPlanViewTree.SubItemsExpandWidth = 14;
            superTooltipInfo81.BodyText = "Displays the current sync plan in a directory tree with detailed data about chan" +
    "ge plan per folder.";
            superTooltipInfo81.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo81.HeaderText = "Tree View";
            this.sttMain.SetSuperTooltip(this.butPlanViewTree, superTooltipInfo81);
            this.butPlanViewTree.Text = "Tree View";
            this.butPlanViewTree.Click += new System.EventHandler(this.butPlanViewTree_Click);
            // 
            // butPlanViewList
            // 
            this.butPlanViewList.CanCustomize = false;
            this.butPlanViewList.Image = global::TorteNor.Properties.Resources.List32;
            this.butPlanViewList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butPlanViewList.Name = "butPlanViewList";
            this.butPlanViewList.SubItemsExpandWidth = 14;
            superTooltipInfo82.BodyText = "Displays the current sync plan in a list. This list supports shortcut items, eas" +
    "ily locating separate files at similar locations in the sync and is automatical" +
    "ly refreshed after making changes to the plan. The ability to filter the tree by" +
    " <b>Find</b> by state and side.";
            superTooltipInfo82.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo82.HeaderText = "List View";
            this.sttMain.SetSuperTooltip(this.butPlanViewList, superTooltipInfo82);
            this.butPlanViewList.Text = "List View";
            this.butPlanViewList.Click += new System.EventHandler(this.butPlanViewList_Click);
            // 
            // rbSync
            // 
            this.rbSync.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbSync.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbSync.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbSync.ContainerControlProcessDialogKey = true;
            this.rbSync.Dock = DockStyle.Left;
            this.rbSync.DragDropSupport = true;
            this.rbSync.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butSyncPlanStartAll,
            this.butSyncPlanRefresh});
            this.rbSync.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbSync.Location = new System.Drawing.Point(3, 0);
            this.rbSync.Name = "rbSync";
            this.rbSync.Size = new System.Drawing.Size(93, 89);
            this.rbSync.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbSync.TabIndex = 3;
            this.rbSync.Text = "Sync";
            // 
            // 
            // 
            this.rbSync.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbSync.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butSyncPlanStartAll
            // 
            this.butSyncPlanStartAll.CanCustomize = false;
            this.butSyncPlanStartAll.Image = global::TorteNor.Properties.Resources.Sync32;
            this.butSyncPlanStartAll.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSyncPlanStartAll.KeyTips = "S";
            this.butSyncPlanStartAll.Name = "butSyncPlanStartAll";
            this.butSyncPlanStartAll.SplitButton = true;
            this.butSyncPlanStartAll.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butSyncPlanStartAll2,
            this.butSyncPlanStartSelected});
            this.butSyncPlanStartAll.SubItemsExpandWidth = 14;
            superTooltipInfo83.BodyText = "Syncs only the files in the plan based on the direction marked for transfer.<br/>" +
    "<br/>Any conflicts resolved by the <b>changed</b> directions in the plan are ga" +
    "ther up by the sync archive and allow you to revert if an error was caused in t" +
    "his process later on.";
            superTooltipInfo83.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo83.HeaderText = "Start Sync";
            this.sttMain.SetSuperTooltip(this.butSyncPlanStartAll, superTooltipInfo83);
            this.butSyncPlanStartAll.Text = "Start Sync";
            this.butSyncPlanStartAll.Click += new System.EventHandler(this.butSyncPlanStartAll_Click);
            // 
            // butSyncPlanStartAll2
            // 
            this.butSyncPlanStartAll2.CanCustomize = false;
            this.butSyncPlanStartAll2.Image = global::TorteNor.Properties.Resources.Sync16;
            this.butSyncPlanStartAll2.Name = "butSyncPlanStartAll2";
            superTooltipInfo84.BodyText = "Syncs only the files in the plan based on the direction marked for transfer.<br/>" +
    "<br/>Any conflicts resolved by the <b>changed</b> directions in the plan are ga" +
    "ther up by the sync archive and allow you to revert if an error was caused in t" +
    "his process later on.";
            superTooltipInfo84.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo84.HeaderText = "Start Sync";
            this.sttMain.SetSuperTooltip(this.butSyncPlanStartAll2, superTooltipInfo84);
            this.butSyncPlanStartAll2.Text = "Start Sync";
            this.butSyncPlanStartAll2.Click += new System.EventHandler(this.butSyncPlanStartAll2_Click);
            // 
            // butSyncPlanStartSelected
            // 
            this.butSyncPlanStartSelected.CanCustomize = false;
            this.butSyncPlanStartSelected.Image = global::TorteNor.Properties.Resources.Sync16;
            this.butSyncPlanStartSelected.Name = "butSyncPlanStartSelected";
            superTooltipInfo85.BodyText = "Syncs only this sync plan and sync pair based on the direction marked for transf" +
    "er.<br/><br/>Any conflicts resolved by the <b>changed</b> directions in the plan" +
    " are gathered up by the sync archive and allow you to revert if an error was ca" +
    "used in this process later on.";
            superTooltipInfo85.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo85.HeaderText = "Start Sync Selected";
            this.sttMain.SetSuperTooltip(this.butSyncPlanStartSelected, superTooltipInfo85);
            this.butSyncPlanStartSelected.Text = "Start Sync Selected";
            this.butSyncPlanStartSelected.Click += new System.EventHandler(this.butSyncPlanStartSelected_Click);
            // 
            // butSyncPlanRefresh
            // 
            this.butSyncPlanRefresh.CanCustomize = false;
            this.butSyncPlanRefresh.Image = global::TorteNor.Properties.Resources.SyncPlan32;
            this.butSyncPlanRefresh.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSyncPlanRefresh.Name = "butSyncPlanRefresh";
            this.butSyncPlanRefresh.SubItemsExpandWidth = 14;
            superTooltipInfo86.BodyText = "Refresh current information about file changes and sync per sync pair.";
            superTooltipInfo86.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo86.HeaderText = "Refresh Sync Pairs";
            this.sttMain.SetSuperTooltip(this.butSyncPlanRefresh, superTooltipInfo86);
            this.butSyncPlanRefresh.Text = "Refresh Sync Pairs";
            this.butSyncPlanRefresh.Click += new System.EventHandler(this.butSyncPlanRefresh_Click);
            // 
            // rpHistory
            // 
            this.rpHistory.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rpHistory.Controls.Add(this.rbHistoryArchiveMaintenance);
            this.rpHistory.Controls.Add(this.rbHistoryArchive);
            this.rpHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpHistory.Location = new System.Drawing.Point(0, 55);
            this.rpHistory.Name = "rpHistory";
            this.rpHistory.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rpHistory.Size = new System.Drawing.Size(790, 91);
            // 
            // 
            // 
            this.rpHistory.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHistory.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHistory.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpHistory.TabIndex = 4;
            this.rpHistory.Visible = false;
            // 
            // rbHistoryArchiveMaintenance
            // 
            this.rbHistoryArchiveMaintenance.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbHistoryArchiveMaintenance.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbHistoryArchiveMaintenance.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbHistoryArchiveMaintenance.ContainerControlProcessDialogKey = true;
            this.rbHistoryArchiveMaintenance.Dock = DockStyle.Left;
            this.rbHistoryArchiveMaintenance.DragDropSupport = true;
            this.rbHistoryArchiveMaintenance.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butHistoryArchiveIntegrity,
            this.butHistoryArchivePurge});
            this.rbHistoryArchiveMaintenance.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbHistoryArchiveMaintenance.Location = new System.Drawing.Point(113, 0);
            this.rbHistoryArchiveMaintenance.Name = "rbHistoryArchiveMaintenance";
            this.rbHistoryArchiveMaintenance.Size = new System.Drawing.Size(93, 88);
            this.rbHistoryArchiveMaintenance.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbHistoryArchiveMaintenance.TabIndex = 6;
            this.rbHistoryArchiveMaintenance.Text = "Maintenance";
            // 
            // 
            // 
            this.rbHistoryArchiveMaintenance.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbHistoryArchiveMaintenance.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butHistoryArchiveIntegrity
            // 
            this.butHistoryArchiveIntegrity.CanCustomize = false;
            this.butHistoryArchiveIntegrity.Image = global::TorteNor.Properties.Resources.IntegrityCheck32;
            this.butHistoryArchiveIntegrity.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHistoryArchiveIntegrity.Name = "butHistoryArchiveIntegrity";
            this.butHistoryArchiveIntegrity.SubItemsExpandWidth = 14;
            superTooltipInfo87.BodyText = "Every file has an MD5 checksum stored in the database. During Sync and transfer " +
    "to the archive that checksum is recalculated, and validated to assure that the " +
    "contents of the files match.";
            superTooltipInfo87.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo87.HeaderText = "File Integrity Check";
            this.sttMain.SetSuperTooltip(this.butHistoryArchiveIntegrity, superTooltipInfo87);
            this.butHistoryArchiveIntegrity.Text = "File<br/>Integrity<br/>Check";
            this.butHistoryArchiveIntegrity.Click += new System.EventHandler(this.butHistoryArchiveIntegrity_Click);
            // 
            // butHistoryArchivePurge
            // 
            this.butHistoryArchivePurge.CanCustomize = false;
            this.butHistoryArchivePurge.Image = global::TorteNor.Properties.Resources.Purge32;
            this.butHistoryArchivePurge.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHistoryArchivePurge.Name = "butHistoryArchivePurge";
            this.butHistoryArchivePurge.SubItemsExpandWidth = 14;
            superTooltipInfo88.BodyText = "Interface for viewing, restoring and managing your archive.";
            superTooltipInfo88.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo88.HeaderText = "View Archive";
            this.sttMain.SetSuperTooltip(this.butHistoryArchivePurge, superTooltipInfo88);
            this.butHistoryArchivePurge.Text = "Purge<br/>Files";
            this.butHistoryArchivePurge.Visible = false;
            this.butHistoryArchivePurge.Click += new System.EventHandler(this.butHistoryArchivePurge_Click);
            // 
            // rbHistoryArchive
            // 
            this.rbHistoryArchive.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbHistoryArchive.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbHistoryArchive.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbHistoryArchive.ContainerControlProcessDialogKey = true;
            this.rbHistoryArchive.Dock = DockStyle.Left;
            this.rbHistoryArchive.DragDropSupport = true;
            this.rbHistoryArchive.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butHistoryViewArchive,
            this.butHistoryUndo});
            this.rbHistoryArchive.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbHistoryArchive.Location = new System.Drawing.Point(3, 0);
            this.rbHistoryArchive.Name = "rbHistoryArchive";
            this.rbHistoryArchive.Size = new System.Drawing.Size(110, 88);
            this.rbHistoryArchive.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbHistoryArchive.TabIndex = 5;
            this.rbHistoryArchive.Text = "Archive";
            // 
            // 
            // 
            this.rbHistoryArchive.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbHistoryArchive.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butHistoryViewArchive
            // 
            this.butHistoryViewArchive.CanCustomize = false;
            this.butHistoryViewArchive.Image = global::TorteNor.Properties.Resources.ViewArchive32;
            this.butHistoryViewArchive.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHistoryViewArchive.Name = "butHistoryViewArchive";
            this.butHistoryViewArchive.SubItemsExpandWidth = 14;
            superTooltipInfo89.BodyText = "Interface for viewing, restoring and managing your archive.";
            superTooltipInfo89.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo89.HeaderText = "View Archive";
            this.sttMain.SetSuperTooltip(this.butHistoryViewArchive, superTooltipInfo89);
            this.butHistoryViewArchive.Text = "View Archive";
            this.butHistoryViewArchive.Click += new System.EventHandler(this.butHistoryViewArchive_Click);
            // 
            // butHistoryUndo
            // 
            this.butHistoryUndo.CanCustomize = false;
            this.butHistoryUndo.Image = global::TorteNor.Properties.Resources.Undo32;
            this.butHistoryUndo.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butHistoryUndo.Name = "butHistoryUndo";
            this.butHistoryUndo.SubItemsExpandWidth = 14;
            superTooltipInfo90.BodyText = "Undo last sync archiving.";
            superTooltipInfo90.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo90.HeaderText = "View Archive";
            this.sttMain.SetSuperTooltip(this.butHistoryUndo, superTooltipInfo90);
            this.butHistoryUndo.Text = "Undo";
            this.butHistoryUndo.Click += new System.EventHandler(this.butHistoryUndo_Click);
            // 
            // rpReport
            // 
            this.rpReport.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rpReport.Controls.Add(this.rbReport);
            this.rpReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpReport.Location = new System.Drawing.Point(0, 55);
            this.rpReport.Name = "rpReport";
            this.rpReport.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rpReport.Size = new System.Drawing.Size(790, 91);
            // 
            // 
            // 
            this.rpReport.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpReport.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpReport.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rpReport.TabIndex = 5;
            this.rpReport.Visible = false;
            // 
            // rbReport
            // 
            this.rbReport.AutoOverflowEnabled = true;
            // 
            // 
            // 
            this.rbReport.BackgroundMouseOverStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbReport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rbReport.ContainerControlProcessDialogKey = true;
            this.rbReport.Dock = DockStyle.Left;
            this.rbReport.DragDropSupport = true;
            this.rbReport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butReportSave,
            this.butFullReport,
            this.butSummaryReport,
            this.butReportNextError,
            this.butReportPrevError});
            this.rbReport.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.rbReport.Location = new System.Drawing.Point(3, 0);
            this.rbReport.Name = "rbReport";
            this.rbReport.Size = new System.Drawing.Size(241, 88);
            this.rbReport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.rbReport.TabIndex = 0;
            this.rbReport.Text = "Report";
            // 
            // 
            // 
            this.rbReport.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.rbReport.TitleStyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butReportSave
            // 
            this.butReportSave.CanCustomize = false;
            this.butReportSave.Image = global::TorteNor.Properties.Resources.Save32;
            this.butReportSave.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butReportSave.Name = "butReportSave";
            this.butReportSave.SubItemsExpandWidth = 14;
            superTooltipInfo91.BodyText = "Save one of the reports:<br/><ul><li>Full Sync Plan: Full report of planned modif" +
    "ications.</li><li>Full Transfer Errors: Report including all files and all erro" +
    "rs.</li><li>Summary Of Actions: Generalized summary of planned modifications.</l" +
    "i><li>Summary of Transfer Errors: Generalized summary of transfer errors.</li><" +
    "/ul>";
            superTooltipInfo91.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo91.HeaderText = "Save Transfer Results";
            this.sttMain.SetSuperTooltip(this.butReportSave, superTooltipInfo91);
            this.butReportSave.Text = "Save<br/>Report";
            this.butReportSave.Click += new System.EventHandler(this.butReportSave_Click);
            // 
            // butFullReport
            // 
            this.butFullReport.CanCustomize = false;
            this.butFullReport.Checked = true;
            this.butFullReport.Image = global::TorteNor.Properties.Resources.ReportFull32;
            this.butFullReport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butFullReport.Name = "butFullReport";
            this.butFullReport.SubItemsExpandWidth = 14;
            superTooltipInfo92.BodyText = "Generates a report after a transfer. This is not the same as the TorteNor block re" +
    "port which TORTALIX staff use to debug problems.";
            superTooltipInfo92.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo92.HeaderText = "Report Results";
            this.sttMain.SetSuperTooltip(this.butFullReport, superTooltipInfo92);
            this.butFullReport.Text = "Full<br/>Report";
            this.butFullReport.Click += new System.EventHandler(this.butFullReport_Click);
            // 
            // butSummaryReport
            // 
            this.butSummaryReport.CanCustomize = false;
            this.butSummaryReport.Image = global::TorteNor.Properties.Resources.ReportSummary32;
            this.butSummaryReport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butSummaryReport.Name = "butSummaryReport";
            this.butSummaryReport.SubItemsExpandWidth = 14;
            superTooltipInfo93.BodyText = "Generates a summary report after a transfer showing:<ul><li>errors found</li><li>" +
    "successful directions</li><li>directories affected</li><li>rolling calculation " +
    "of bytes per operation/direction</li></ul>";
            superTooltipInfo93.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo93.HeaderText = "Summary Report";
            this.sttMain.SetSuperTooltip(this.butSummaryReport, superTooltipInfo93);
            this.butSummaryReport.Text = "Summary<br/>Report";
            this.butSummaryReport.Click += new System.EventHandler(this.butSummaryReport_Click);
            // 
            // butReportNextError
            // 
            this.butReportNextError.CanCustomize = false;
            this.butReportNextError.Image = global::TorteNor.Properties.Resources.NextChange32;
            this.butReportNextError.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butReportNextError.Name = "butReportNextError";
            this.butReportNextError.SubItemsExpandWidth = 14;
            superTooltipInfo94.BodyText = "DETAILED REPORT: Automatically jump to next error and select it in the list. Wil" +
    "l wrap around.";
            superTooltipInfo94.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo94.HeaderText = "Next Error";
            this.sttMain.SetSuperTooltip(this.butReportNextError, superTooltipInfo94);
            this.butReportNextError.Text = "Next<br/>Error";
            this.butReportNextError.Click += new System.EventHandler(this.butReportNextError_Click);
            // 
            // butReportPrevError
            // 
            this.butReportPrevError.CanCustomize = false;
            this.butReportPrevError.Image = global::TorteNor.Properties.Resources.PreviousChange32;
            this.butReportPrevError.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.butReportPrevError.Name = "butReportPrevError";
            this.butReportPrevError.SubItemsExpandWidth = 14;
            superTooltipInfo95.BodyText = "DETAILED REPORT: Automatically jump to previous error and select it in the list." +
    " Will wrap around.";
            superTooltipInfo95.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo95.HeaderText = "Previous Error";
            this.sttMain.SetSuperTooltip(this.butReportPrevError, superTooltipInfo95);
            this.butReportPrevError.Text = "Prev<br/>Error";
            this.butReportPrevError.Click += new System.EventHandler(this.butReportPrevError_Click);
            // 
            // office2007StartButton
            // 
            this.office2007StartButton.AutoExpandOnClick = true;
            this.office2007StartButton.CanCustomize = false;
            this.office2007StartButton.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.office2007StartButton.Image = global::TorteNor.Properties.Resources.TorteNor32;
            this.office2007StartButton.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.office2007StartButton.ImagePaddingHorizontal = 0;
            this.office2007StartButton.ImagePaddingVertical = 0;
            this.office2007StartButton.Name = "office2007StartButton";
            this.office2007StartButton.ShowSubItems = false;
            this.office2007StartButton.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
            this.office2007StartButton.Text = "File";
            this.office2007StartButton.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.office2007StartButton_PopupOpen);
            // 
            // itemContainer1
            // 
            // 
            // 
            // 
            this.itemContainer1.BackgroundStyle.Class = "RibbonFileMenuContainer";
            this.itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer2,
            this.itemContainer4});
            // 
            // 
            // 
            this.itemContainer1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer2
            // 
            // 
            // 
            // 
            this.itemContainer2.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            this.itemContainer2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer2.ItemSpacing = 0;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3,
            this.gcFileHistory});
            // 
            // 
            // 
            this.itemContainer2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // itemContainer3
            // 
            // 
            // 
            // 
            this.itemContainer3.BackgroundStyle.Class = "RibbonFileMenuLeftColumnContainer";
            this.itemContainer3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butNewProjectStart,
            this.butOpenStart,
            this.butSaveStart,
            this.butSaveAsStart,
            this.butClose});
            // 
            // 
            // 
            this.itemContainer3.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butNewProjectStart
            // 
            this.butNewProjectStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butNewProjectStart.Image = global::TorteNor.Properties.Resources.Clear32;
            this.butNewProjectStart.Name = "butNewProjectStart";
            this.butNewProjectStart.SubItemsExpandWidth = 24;
            superTooltipInfo96.BodyText = "Remove current sync pairs to start a new sync project.";
            superTooltipInfo96.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo96.HeaderText = "New";
            this.sttMain.SetSuperTooltip(this.butNewProjectStart, superTooltipInfo96);
            this.butNewProjectStart.Text = "New";
            this.butNewProjectStart.Click += new System.EventHandler(this.butNewProjectStart_Click);
            // 
            // butOpenStart
            // 
            this.butOpenStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butOpenStart.Image = global::TorteNor.Properties.Resources.Open32;
            this.butOpenStart.Name = "butOpenStart";
            this.butOpenStart.SubItemsExpandWidth = 24;
            superTooltipInfo97.BodyText = "Open an existing sync project and associated sync pairs.";
            superTooltipInfo97.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo97.HeaderText = "Open";
            this.sttMain.SetSuperTooltip(this.butOpenStart, superTooltipInfo97);
            this.butOpenStart.Text = "Open";
            this.butOpenStart.Click += new System.EventHandler(this.butOpenStart_Click);
            // 
            // butSaveStart
            // 
            this.butSaveStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butSaveStart.Image = global::TorteNor.Properties.Resources.Save32;
            this.butSaveStart.Name = "butSaveStart";
            this.butSaveStart.SubItemsExpandWidth = 24;
            superTooltipInfo98.BodyText = "Save the current sync project and pairs.";
            superTooltipInfo98.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo98.HeaderText = "Save";
            this.sttMain.SetSuperTooltip(this.butSaveStart, superTooltipInfo98);
            this.butSaveStart.Text = "Save";
            this.butSaveStart.Click += new System.EventHandler(this.butSaveStart_Click);
            // 
            // butSaveAsStart
            // 
            this.butSaveAsStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butSaveAsStart.Image = global::TorteNor.Properties.Resources.Save32;
            this.butSaveAsStart.Name = "butSaveAsStart";
            this.butSaveAsStart.SubItemsExpandWidth = 24;
            superTooltipInfo99.BodyText = "Save as a new copy and set as current project.";
            superTooltipInfo99.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo99.HeaderText = "Save As";
            this.sttMain.SetSuperTooltip(this.butSaveAsStart, superTooltipInfo99);
            this.butSaveAsStart.Text = "Save As";
            this.butSaveAsStart.Click += new System.EventHandler(this.butSaveAsStart_Click);
            // 
            // butClose
            // 
            this.butClose.BeginGroup = true;
            this.butClose.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butClose.Image = global::TorteNor.Properties.Resources.Close32;
            this.butClose.Name = "butClose";
            superTooltipInfo100.BodyText = "Close TorteNor.";
            superTooltipInfo100.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo100.HeaderText = "Close Window";
            this.sttMain.SetSuperTooltip(this.butClose, superTooltipInfo100);
            this.butClose.Text = "Close Window";
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // gcFileHistory
            // 
            // 
            // 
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
            // 
            // 
            // 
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
            this.labelItem8.Text = "Recent projects.";
            // 
            // itemContainer4
            // 
            // 
            // 
            // 
            this.itemContainer4.BackgroundStyle.Class = "RibbonFileMenuBottomContainer";
            this.itemContainer4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer4.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.butOptionsStart,
            this.butExitStart});
            // 
            // 
            // 
            this.itemContainer4.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // butOptionsStart
            // 
            this.butOptionsStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butOptionsStart.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.butOptionsStart.Image = global::TorteNor.Properties.Resources.Options16;
            this.butOptionsStart.Name = "butOptionsStart";
            this.butOptionsStart.SubItemsExpandWidth = 24;
            superTooltipInfo101.BodyText = "Options and other tools.";
            superTooltipInfo101.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo101.HeaderText = "Options and Tools";
            this.sttMain.SetSuperTooltip(this.butOptionsStart, superTooltipInfo101);
            this.butOptionsStart.Text = "&Options && Tools";
            this.butOptionsStart.Click += new System.EventHandler(this.butOptions_Click);
            // 
            // butExitStart
            // 
            this.butExitStart.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.butExitStart.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.butExitStart.Image = global::TorteNor.Properties.Resources.Cancel16;
            this.butExitStart.Name = "butExitStart";
            this.butExitStart.SubItemsExpandWidth = 24;
            superTooltipInfo102.BodyText = "Exit this application (some company are silly).";
            superTooltipInfo102.Color = DevComponents.DotNetBar.eTooltipColor.Yellow;
            superTooltipInfo102.HeaderText = "Exit";
            this.sttMain.SetSuperTooltip(this.butExitStart, superTooltipInfo102);
            this.butExitStart.Text = "E&xit";
            this.butExitStart.Click += new System.EventHandler(this.butExitStart_Click);
            // 
            // rtHome
            // 
            this.rtHome.Checked = true;
            this.rtHome.Name = "rtHome";
            this.rtHome.Panel = this.rpHome;
            this.rtHome.Text = "&Home";
            // 
            // rtExplorer
            // 
            this.rtExplorer.Name = "rtExplorer";
            this.rtExplorer.Panel = this.rpExplorer;
            this.rtExplorer.Text = "&File Explorer";
            // 
            // rtSyncPlan
            // 
            this.rtSyncPlan.Name = "rtSyncPlan";
            this.rtSyncPlan.Panel = this.rpSyncPlan;
            this.rtSyncPlan.Text = "&Sync Plan";
            // 
            // rtHistory
            // 
            this.rtHistory.Name = "rtHistory";
            this.rtHistory.Panel = this.rpHistory;
            this.rtHistory.Text = "H&istory";
            // 
            // rtReport
            // 
            this.rtReport.Name = "rtReport";
            this.rtReport.Panel = this.rpReport;
            this.rtReport.Text = "R&eport";
            // 
            // butColorScheme
            // 
            this.butColorScheme.AutoExpandOnClick = true;
            this.butColorScheme.Image = global::TorteNor.Properties.Resources.Colors16;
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
            this.butColorScheme.Text = "Office 2010 Blue Color Scheme";
            // 
            // butColorSchemeBlue
            // 
            this.butColorSchemeBlue.Name = "butColorSchemeBlue";
            this.butColorSchemeBlue.Text = "Office 2010 Blue Color Scheme";
            this.butColorSchemeBlue.Click += new System.EventHandler(this.butColorSchemeBlue_Click);
            // 
            // butColorSchemeBlack
            // 
            this.butColorSchemeBlack.Name = "butColorSchemeBlack";
            this.butColorSchemeBlack.Text = "Office 2010 Black Color Scheme";
            this.butColorSchemeBlack.Click += new System.EventHandler(this.butColorSchemeBlack_Click);
            // 
            // butColorSchemeSilver
            // 
            this.butColorSchemeSilver.Name = "butColorSchemeSilver";
            this.butColorSchemeSilver.Text = "Office 2010  Silver Color Scheme";
            this.butColorSchemeSilver.Click += new System.EventHandler(this.butColorSchemeSilver_Click);
            // 
            // butStyleOffice2013
            // 
            this.butStyleOffice2013.Name = "butStyleOffice2013";
            this.butStyleOffice2013.Text = "Metro";
            this.butStyleOffice2013.Click += new System.EventHandler(this.butStyleOffice2013_Click);
            // 
            // butStyleWindows7Blue
            // 
            this.butStyleWindows7Blue.Name = "butStyleWindows7Blue";
            this.butStyleWindows7Blue.Text = "Windows Aero";
            this.butStyleWindows7Blue.Click += new System.EventHandler(this.butStyleWindows7Blue_Click);
            // 
            // butColorSchemeOffice2007Blue
            // 
            this.butColorSchemeOffice2007Blue.Name = "butColorSchemeOffice2007Blue";
            this.butColorSchemeOffice2007Blue.Text = "Office 2007 Blue Color Scheme";
            this.butColorSchemeOffice2007Blue.Click += new System.EventHandler(this.butColorSchemeOffice2007Blue_Click);
            // 
            // butColorSchemeOffice2007Black
            // 
            this.butColorSchemeOffice2007Black.Name = "butColorSchemeOffice2007Black";
            this.butColorSchemeOffice2007Black.Text = "Office 2007 Black Color Scheme";
            this.butColorSchemeOffice2007Black.Click += new System.EventHandler(this.butColorSchemeOffice2007Black_Click);
            // 
            // butColorSchemeOffice2007Silver
            // 
            this.butColorSchemeOffice2007Silver.Name = "butColorSchemeOffice2007Silver";
            this.butColorSchemeOffice2007Silver.Text = "Office 2007  Silver Color Scheme";
            this.butColorSchemeOffice2007Silver.Click += new System.EventHandler(this.butColorSchemeOffice2007Silver_Click);
            // 
            // butStyleGlass
            // 
            this.butStyleGlass.BeginGroup = true;
            this.butStyleGlass.Name = "butStyleGlass";
            this.butStyleGlass.Text = "Glass";
            this.butStyleGlass.Click += new System.EventHandler(this.butStyleGlass_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "is unknown";
            // 
            // comboItem6
            // 
            this.comboItem6.Text = "specified is newer date";
            // 
            // comboItem7
            // 
            this.comboItem7.Text = "specified is older date";
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "Any";
            // 
            // comboItem2
            // 
            this.comboItem2.Image = global::TorteNor.Properties.Resources.RedFile16;
            this.comboItem2.Text = "Found in Left";
            // 
            // comboItem3
            // 
            this.comboItem3.Image = global::TorteNor.Properties.Resources.GreenFile16;
            this.comboItem3.Text = "Found in Right";
            // 
            // comboItem4
            // 
            this.comboItem4.Image = global::TorteNor.Properties.Resources.File16;
            this.comboItem4.Text = "Found in Both";
            // 
            // comboItem8
            // 
            this.comboItem8.Text = "Any";
            // 
            // comboItem9
            // 
            this.comboItem9.Text = "Files Only";
            // 
            // comboItem10
            // 
            this.comboItem10.Text = "Dirs Only";
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.bar1.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labStatus});
            this.bar1.Location = new System.Drawing.Point(5, 475);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(788, 19);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 27;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // labStatus
            // 
            this.labStatus.Name = "labStatus";
            this.labStatus.Stretch = true;
            this.labStatus.Text = "Welcome to TorteNor!";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.pnlMain);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(5, 149);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(788, 326);
            this.panelMain.TabIndex = 29;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(788, 326);
            this.pnlMain.TabIndex = 0;
            // 
            // TimerAnimate
            // 
            this.TimerAnimate.Interval = 250;
            this.TimerAnimate.Tick += new System.EventHandler(this.TimerAnimate_Tick);
            // 
            // sttMain
            // 
            this.sttMain.CheckTooltipPosition = false;
            this.sttMain.DefaultTooltipSettings = superTooltipInfo103;
            this.sttMain.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.sttMain.PositionBelowControl = false;
            this.sttMain.BeforeTooltipDisplay += new DevComponents.DotNetBar.SuperTooltipEventHandler(this.sttMain_BeforeTooltipDisplay);
            // 
            // styleManager
            // 
            this.styleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2010Blue;
            this.styleManager.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154))))));
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(798, 496);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.RibbonControl);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(750, 400);
            this.Name = "MainForm";
            this.SaveForm = TORTALIX.WinControls.FormSaveType.SizeAndPosition;
            this.Text = "TorteNor - Sync One On Left and a Jillion on Right";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.RibbonControl.ResumeLayout(false);
            this.RibbonControl.PerformLayout();
            this.rpHome.ResumeLayout(false);
            this.rpExplorer.ResumeLayout(false);
            this.rpSyncPlan.ResumeLayout(false);
            this.rpHistory.ResumeLayout(false);
            this.rpReport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
