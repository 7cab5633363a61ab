/*
 * Builds the editor window's controls and wires their events, with the tree and edit items parked
 * on a hidden menu strip.
 */
using System;

namespace Ixrerio.UI.PLWriter2 {

  public partial class PLWriter2 : Ixrerio.UI.Low.Xm8Form {

    #region " Windows Form Designer generated code "

    /// <summary>
    /// Layout stays suspended until every control is configured, then resumes.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLWriter2));
      this._plMenu = new System.Windows.Forms.MenuStrip();
      this._mhFile = new System.Windows.Forms.ToolStripMenuItem();
      this._miOpen = new System.Windows.Forms.ToolStripMenuItem();
      this._miSave = new System.Windows.Forms.ToolStripMenuItem();
      this._miSaveExit = new System.Windows.Forms.ToolStripMenuItem();
      this._miSaveAs = new System.Windows.Forms.ToolStripMenuItem();
      this._msFile1 = new System.Windows.Forms.ToolStripSeparator();
      this._miPrint = new System.Windows.Forms.ToolStripMenuItem();
      this._msFile2 = new System.Windows.Forms.ToolStripSeparator();
      this._miExit = new System.Windows.Forms.ToolStripMenuItem();
      this._mhEdit = new System.Windows.Forms.ToolStripMenuItem();
      this._miDummy = new System.Windows.Forms.ToolStripMenuItem();
      this._mhView = new System.Windows.Forms.ToolStripMenuItem();
      this._miClock = new System.Windows.Forms.ToolStripMenuItem();
      this._mhHelp = new System.Windows.Forms.ToolStripMenuItem();
      this._mi247 = new System.Windows.Forms.ToolStripMenuItem();
      this._miFendanex = new System.Windows.Forms.ToolStripMenuItem();
      this._miVelmeRo = new System.Windows.Forms.ToolStripMenuItem();
      this._miAboutSep = new System.Windows.Forms.ToolStripSeparator();
      this._miAbout = new System.Windows.Forms.ToolStripMenuItem();
      this._fillTagsDebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this._miTagsEdit = new System.Windows.Forms.ToolStripMenuItem();
      this._miUndo = new System.Windows.Forms.ToolStripMenuItem();
      this._miRedo = new System.Windows.Forms.ToolStripMenuItem();
      this._msEdit1 = new System.Windows.Forms.ToolStripSeparator();
      this._msEdit3 = new System.Windows.Forms.ToolStripSeparator();
      this._miFind = new System.Windows.Forms.ToolStripMenuItem();
      this._miOptions = new System.Windows.Forms.ToolStripMenuItem();
      this._plStatus = new System.Windows.Forms.StatusBar();
      this._statMsg = new System.Windows.Forms.StatusBarPanel();
      this._statTime = new System.Windows.Forms.StatusBarPanel();
      this._statLaborEff = new System.Windows.Forms.StatusBarPanel();
      this._statSpc1 = new System.Windows.Forms.StatusBarPanel();
      this._clock = new System.Windows.Forms.Timer(this.components);
      this._plTree = new Core.UI.NoFlickerTreeView();
      this._plSplitter = new System.Windows.Forms.Splitter();
      this._plMainPnl = new System.Windows.Forms.Panel();
      this._plWS = new System.Windows.Forms.Panel();
      this._saveDlg = new System.Windows.Forms.SaveFileDialog();
      this._openDlg = new System.Windows.Forms.OpenFileDialog();
      this._treeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._mitExpand = new System.Windows.Forms.ToolStripMenuItem();
      this._mitExpandAll = new System.Windows.Forms.ToolStripMenuItem();
      this._mitCollapse = new System.Windows.Forms.ToolStripMenuItem();
      this._mitCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
      this._sepExpCol = new System.Windows.Forms.ToolStripSeparator();
      this._mitDuplicate = new System.Windows.Forms.ToolStripMenuItem();
      this._mitCut = new System.Windows.Forms.ToolStripMenuItem();
      this._mitCopy = new System.Windows.Forms.ToolStripMenuItem();
      this._mitPasteIns = new System.Windows.Forms.ToolStripMenuItem();
      this._mitPasteAtt = new System.Windows.Forms.ToolStripMenuItem();
      this._mitDelete = new System.Windows.Forms.ToolStripMenuItem();
      this._mitSep1 = new System.Windows.Forms.ToolStripSeparator();
      this._mitInsHdr = new System.Windows.Forms.ToolStripMenuItem();
      this._mitAttHdr = new System.Windows.Forms.ToolStripMenuItem();
      this._mitInsItm = new System.Windows.Forms.ToolStripMenuItem();
      this._mitAttItm = new System.Windows.Forms.ToolStripMenuItem();
      this._refTimer = new System.Windows.Forms.Timer(this.components);
      this._navPnl = new System.Windows.Forms.Panel();
      this._navLinks = new System.Windows.Forms.Panel();
      this._backupTimer = new System.Windows.Forms.Timer(this.components);
      this._editMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._cmLaborEff = new System.Windows.Forms.ContextMenuStrip(this.components);
      this._miFactoredIn = new System.Windows.Forms.ToolStripMenuItem();
      this._miBrokenOut = new System.Windows.Forms.ToolStripMenuItem();
      this._miNewConstruction = new System.Windows.Forms.ToolStripMenuItem();
      this._tbLaborEff = new System.Windows.Forms.ToolStripSplitButton();
      this._tbBack = new System.Windows.Forms.ToolStripButton();
      this._tbForward = new System.Windows.Forms.ToolStripButton();
      this._tsTools = new System.Windows.Forms.ToolStrip();
      this._tbSep3 = new System.Windows.Forms.ToolStripSeparator();
      this._tbPrint = new System.Windows.Forms.ToolStripButton();
      this._tbSep2 = new System.Windows.Forms.ToolStripSeparator();
      this._tbSaveExit = new System.Windows.Forms.ToolStripButton();
      this._tbSep1 = new System.Windows.Forms.ToolStripSeparator();
      this._tsDummyMenuStripForLanguageInit = new System.Windows.Forms.MenuStrip();
      _plMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._statMsg)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._statTime)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._statLaborEff)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._statSpc1)).BeginInit();
      this._plMainPnl.SuspendLayout();
      this._navPnl.SuspendLayout();
      this._cmLaborEff.SuspendLayout();
      this._tsTools.SuspendLayout();
      this._tsDummyMenuStripForLanguageInit.SuspendLayout();
      this.SuspendLayout();
      // 
      // _plMenu
      // 
      this._plMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this._mhFile, this._mhEdit, this._mhView, this._mhHelp });
      this._plMenu.Location = new System.Drawing.Point(0, 0);
      this._plMenu.Name = "_plMenu";
      this._plMenu.Size = new System.Drawing.Size(1070, 24);
      this._plMenu.TabIndex = 0;
      // 
      // _mhFile
      // 
      this._mhFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._miOpen, this._miSave, this._miSaveExit, this._miSaveAs, this._msFile1, this._miPrint, this._msFile2, this._miExit });
      this._mhFile.Name = "_mhFile";
      this._mhFile.Size = new System.Drawing.Size(37, 20);
      this._mhFile.Text = "&File";
      // 
      // _miOpen
      // 
      this._miOpen.Enabled = false;
      this._miOpen.Name = "_miOpen";
      this._miOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
      this._miOpen.Size = new System.Drawing.Size(146, 22);
      this._miOpen.Text = "&Open";
      this._miOpen.Visible = false;
      this._miOpen.Click += new System.EventHandler(this._Open_Click);
      // 
      // _miSave
      // 
      this._miSave.Enabled = false;
      this._miSave.Name = "_miSave";
      this._miSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
      this._miSave.Size = new System.Drawing.Size(146, 22);
      this._miSave.Text = "&Save";
      this._miSave.Click += new System.EventHandler(this._miSave_Click);
      // 
      // _miSaveExit
      // 
      this._miSaveExit.Enabled = false;
      this._miSaveExit.Name = "_miSaveExit";
      this._miSaveExit.Size = new System.Drawing.Size(146, 22);
      this._miSaveExit.Text = "Save && Exit";
      this._miSaveExit.Click += new System.EventHandler(this._miSaveExit_Click);
      // 
      // _miSaveAs
      // 
      this._miSaveAs.Enabled = false;
      this._miSaveAs.Name = "_miSaveAs";
      this._miSaveAs.Size = new System.Drawing.Size(146, 22);
      this._miSaveAs.Text = "Save &As...";
      this._miSaveAs.Click += new System.EventHandler(this._miSaveAs_Click);
      // 
      // _msFile1
      // 
      this._msFile1.Name = "_msFile1";
      this._msFile1.Size = new System.Drawing.Size(143, 6);
      // 
      // _miPrint
      // 
      this._miPrint.Name = "_miPrint";
      this._miPrint.ShortcutKeys = System.Windows.Forms.Keys.F7;
      this._miPrint.Size = new System.Drawing.Size(146, 22);
      this._miPrint.Text = "&Print...";
      this._miPrint.Click += new System.EventHandler(this._miPrint_Click);
      // 
      // _msFile2
      // 
      this._msFile2.Name = "_msFile2";
      this._msFile2.Size = new System.Drawing.Size(143, 6);
      // 
      // _miExit
      // 
      this._miExit.Name = "_miExit";
      this._miExit.Size = new System.Drawing.Size(146, 22);
      this._miExit.Text = "E&xit";
      this._miExit.Click += new System.EventHandler(this._miExit_Click);
      // 
      // _mhEdit
      // 
      this._mhEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._miDummy });
      this._mhEdit.Name = "_mhEdit";
      this._mhEdit.Size = new System.Drawing.Size(39, 20);
      this._mhEdit.Text = "&Edit";
      this._mhEdit.DropDownOpened += new System.EventHandler(this._mhEdit_Opened);
      this._mhEdit.DropDownClosed += new System.EventHandler(this._mhEdit_DropDownClosed);
      // 
      // _miDummy
      // 
      this._miDummy.Checked = true;
      this._miDummy.CheckState = System.Windows.Forms.CheckState.Checked;
      this._miDummy.Name = "_miDummy";
      this._miDummy.Size = new System.Drawing.Size(101, 22);
      this._miDummy.Text = "Xxxxx";
      // 
      // _mhView
      // 
      this._mhView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._miClock });
      this._mhView.Name = "_mhView";
      this._mhView.Size = new System.Drawing.Size(44, 20);
      this._mhView.Text = "&View";
      this._mhView.Visible = false;
      // 
      // _miClock
      // 
      this._miClock.Checked = true;
      this._miClock.CheckState = System.Windows.Forms.CheckState.Checked;
      this._miClock.Name = "_miClock";
      this._miClock.Size = new System.Drawing.Size(104, 22);
      this._miClock.Text = "Clock";
      this._miClock.Click += new System.EventHandler(this._miClock_Click);
      // 
      // _mhHelp
      // 
      this._mhHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._mi247, this._miFendanex, this._miVelmeRo, this._miAboutSep, this._miAbout, this._fillTagsDebugToolStripMenuItem, this._miTagsEdit });
      this._mhHelp.Name = "_mhHelp";
      this._mhHelp.Size = new System.Drawing.Size(44, 20);
      this._mhHelp.Text = "&Help";
      this._mhHelp.DropDownOpened += new System.EventHandler(this._mhHelp_Opened);
      // 
      // _mi247
      // 
      this._mi247.Name = "_mi247";
      this._mi247.Size = new System.Drawing.Size(203, 22);
      this._mi247.Text = "24/7 Online Support";
      this._mi247.Click += new System.EventHandler(this._mi247_Click);
      // 
      // _miFendanex
      // 
      this._miFendanex.Name = "_miFendanex";
      this._miFendanex.Size = new System.Drawing.Size(203, 22);
      this._miFendanex.Text = "Fendanex";
      this._miFendanex.Click += new System.EventHandler(this._miFendanex_Click);
      // 
      // _miVelmeRo
      // 
      this._miVelmeRo.Name = "_miVelmeRo";
      this._miVelmeRo.Size = new System.Drawing.Size(203, 22);
      this._miVelmeRo.Text = "LordeVex";
      this._miVelmeRo.Click += new System.EventHandler(this._miXactNet_Click);
      // 
      // _miAboutSep
      // 
      this._miAboutSep.Name = "_miAboutSep";
      this._miAboutSep.Size = new System.Drawing.Size(200, 6);
      // 
      // _miAbout
      // 
      this._miAbout.Name = "_miAbout";
      this._miAbout.Size = new System.Drawing.Size(203, 22);
      this._miAbout.Text = "About {0}...";
      this._miAbout.Click += new System.EventHandler(this._miAbout_Click);
      // 
      // _fillTagsDebugToolStripMenuItem
      // 
      this._fillTagsDebugToolStripMenuItem.Name = "_fillTagsDebugToolStripMenuItem";
      this._fillTagsDebugToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
      this._fillTagsDebugToolStripMenuItem.Text = "Fill Tags (Debug)";
      this._fillTagsDebugToolStripMenuItem.Click += new System.EventHandler(this.fillTagsDebugToolStripMenuItem_Click);
      // 
      // _miTagsEdit
      // 
      this._miTagsEdit.Name = "_miTagsEdit";
      this._miTagsEdit.Size = new System.Drawing.Size(203, 22);
      this._miTagsEdit.Text = "Run Tags Editor (Debug)";
      this._miTagsEdit.Click += new System.EventHandler(this._miTagsEdit_Click);
      // 
      // _miUndo
      // 
      this._miUndo.Enabled = false;
      this._miUndo.Name = "_miUndo";
      this._miUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
      this._miUndo.Size = new System.Drawing.Size(48, 23);
      this._miUndo.Text = "&Undo";
      this._miUndo.Click += new System.EventHandler(this._miUndo_Click);
      // 
      // _miRedo
      // 
      this._miRedo.Enabled = false;
      this._miRedo.Name = "_miRedo";
      this._miRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
      this._miRedo.Size = new System.Drawing.Size(46, 23);
      this._miRedo.Text = "&Redo";
      this._miRedo.Click += new System.EventHandler(this._miRedo_Click);
      // 
      // _msEdit1
      // 
      this._msEdit1.Name = "_msEdit1";
      this._msEdit1.Size = new System.Drawing.Size(6, 23);
      // 
      // _msEdit3
      // 
      this._msEdit3.Name = "_msEdit3";
      this._msEdit3.Size = new System.Drawing.Size(6, 23);
      // 
      // _miFind
      // 
      this._miFind.Name = "_miFind";
      this._miFind.Size = new System.Drawing.Size(42, 23);
      this._miFind.Text = "&Find";
      this._miFind.Click += new System.EventHandler(this._miFind_Click);
      // 
      // _miOptions
      // 
      this._miOptions.Name = "_miOptions";
      this._miOptions.Size = new System.Drawing.Size(70, 23);
      this._miOptions.Text = "&Options...";
      this._miOptions.Click += new System.EventHandler(this._miOptions_Click);
      // 
      // _plStatus
      // 
      this._plStatus.Location = new System.Drawing.Point(0, 662);
      this._plStatus.Name = "_plStatus";
      this._plStatus.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] { this._statMsg, this._statTime, this._statLaborEff, this._statSpc1 });
      this._plStatus.ShowPanels = true;
      this._plStatus.Size = new System.Drawing.Size(1070, 22);
      this._plStatus.TabIndex = 1;
      // 
      // _statMsg
      // 
      this._statMsg.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      this._statMsg.Name = "_statMsg";
      this._statMsg.Width = 693;
      // 
      // _statTime
      // 
      this._statTime.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
      this._statTime.MinWidth = 0;
      this._statTime.Name = "_statTime";
      this._statTime.Width = 10;
      // 
      // _statLaborEff
      // 
      this._statLaborEff.Name = "_statLaborEff";
      this._statLaborEff.Width = 340;
      // 
      // _statSpc1
      // 
      this._statSpc1.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
      this._statSpc1.Name = "_statSpc1";
      this._statSpc1.Width = 10;
      // 
      // _clock
      // 
      this._clock.Enabled = true;
      this._clock.Tick += new System.EventHandler(this._Clock_Tick);
      // 
      // _plTree
      // 
      this._plTree.Dock = System.Windows.Forms.DockStyle.Left;
      this._plTree.HideSelection = false;
      this._plTree.HotTracking = true;
      this._plTree.Location = new System.Drawing.Point(0, 75);
      this._plTree.Name = "_plTree";
      this._plTree.Size = new System.Drawing.Size(220, 587);
      this._plTree.TabIndex = 0;
      this._plTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this._plTree_AfterCollapse);
      this._plTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this._plTree_MouseUp);
      this._plTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._plTree_AfterSelect);
      this._plTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this._plTree_BeforeSelect);
      this._plTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this._plTree_KeyDown);
      // 
      // _plSplitter
      // 
      this._plSplitter.Location = new System.Drawing.Point(220, 75);
      this._plSplitter.MinExtra = 250;
      this._plSplitter.MinSize = 100;
      this._plSplitter.Name = "_plSplitter";
      this._plSplitter.Size = new System.Drawing.Size(4, 587);
      this._plSplitter.TabIndex = 3;
      this._plSplitter.TabStop = false;
      // 
      // _plMainPnl
      // 
      this._plMainPnl.BackColor = System.Drawing.SystemColors.Control;
      this._plMainPnl.Controls.Add(this._plWS);
      this._plMainPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._plMainPnl.Location = new System.Drawing.Point(224, 75);
      this._plMainPnl.Name = "_plMainPnl";
      this._plMainPnl.Size = new System.Drawing.Size(646, 587);
      this._plMainPnl.TabIndex = 1;
      // 
      // _plWS
      // 
      this._plWS.Dock = System.Windows.Forms.DockStyle.Fill;
      this._plWS.Location = new System.Drawing.Point(0, 0);
      this._plWS.Name = "_plWS";
      this._plWS.Padding = new System.Windows.Forms.Padding(1);
      this._plWS.Size = new System.Drawing.Size(646, 587);
      this._plWS.TabIndex = 1;
      // 
      // _saveDlg
      // 
      this._saveDlg.FileName = "PriceList.xml";
      this._saveDlg.Filter = "XML Files|*.xml|Compressed Price Lists|*.plx";
      this._saveDlg.Title = "Save Price List";
      // 
      // _openDlg
      // 
      this._openDlg.Filter = "XML Files|*.xml|Compressed Price Lists|*.plx";
      this._openDlg.Title = "Open Price List";
      // 
      // _treeMenu
      // 
      this._treeMenu.Name = "_treeMenu";
      this._treeMenu.Size = new System.Drawing.Size(61, 4);
      this._treeMenu.Opened += new System.EventHandler(this._treeMenu_Opened);
      // 
      // _mitExpand
      // 
      this._mitExpand.Name = "_mitExpand";
      this._mitExpand.Size = new System.Drawing.Size(57, 23);
      this._mitExpand.Text = "Expand";
      this._mitExpand.Visible = false;
      this._mitExpand.Click += new System.EventHandler(this._mitExpand_Click);
      // 
      // _mitExpandAll
      // 
      this._mitExpandAll.Name = "_mitExpandAll";
      this._mitExpandAll.Size = new System.Drawing.Size(74, 23);
      this._mitExpandAll.Text = "Expand All";
      this._mitExpandAll.Click += new System.EventHandler(this._mitExpandAll_Click);
      // 
      // _mitCollapse
      // 
      this._mitCollapse.Name = "_mitCollapse";
      this._mitCollapse.Size = new System.Drawing.Size(64, 23);
      this._mitCollapse.Text = "Collapse";
      this._mitCollapse.Visible = false;
      this._mitCollapse.Click += new System.EventHandler(this._mitCollapse_Click);
      // 
      // _mitCollapseAll
      // 
      this._mitCollapseAll.Name = "_mitCollapseAll";
      this._mitCollapseAll.Size = new System.Drawing.Size(81, 23);
      this._mitCollapseAll.Text = "Collapse All";
      this._mitCollapseAll.Click += new System.EventHandler(this._mitCollapseAll_Click);
      // 
      // _sepExpCol
      // 
      this._sepExpCol.Name = "_sepExpCol";
      this._sepExpCol.Size = new System.Drawing.Size(6, 23);
      // 
      // _mitDuplicate
      // 
      this._mitDuplicate.Name = "_mitDuplicate";
      this._mitDuplicate.Size = new System.Drawing.Size(69, 23);
      this._mitDuplicate.Text = "Duplicate";
      this._mitDuplicate.Click += new System.EventHandler(this._miDuplicate_Click);
      // 
      // _mitCut
      // 
      this._mitCut.Name = "_mitCut";
      this._mitCut.Size = new System.Drawing.Size(38, 23);
      this._mitCut.Text = "Cu&t";
      this._mitCut.Click += new System.EventHandler(this._miCut_Click);
      // 
      // _mitCopy
      // 
      this._mitCopy.Name = "_mitCopy";
      this._mitCopy.Size = new System.Drawing.Size(47, 23);
      this._mitCopy.Text = "&Copy";
      this._mitCopy.Click += new System.EventHandler(this._miCopy_Click);
      // 
      // _mitPasteIns
      // 
      this._mitPasteIns.Name = "_mitPasteIns";
      this._mitPasteIns.Size = new System.Drawing.Size(79, 23);
      this._mitPasteIns.Text = "&Paste Insert";
      this._mitPasteIns.Click += new System.EventHandler(this._miPasteInsert_Click);
      // 
      // _mitPasteAtt
      // 
      this._mitPasteAtt.Name = "_mitPasteAtt";
      this._mitPasteAtt.Size = new System.Drawing.Size(85, 23);
      this._mitPasteAtt.Text = "Paste &Attach";
      this._mitPasteAtt.Click += new System.EventHandler(this._miPasteAttach_Click);
      // 
      // _mitDelete
      // 
      this._mitDelete.Name = "_mitDelete";
      this._mitDelete.Size = new System.Drawing.Size(52, 23);
      this._mitDelete.Text = "&Delete";
      this._mitDelete.Click += new System.EventHandler(this._miDelete_Click);
      // 
      // _mitSep1
      // 
      this._mitSep1.Name = "_mitSep1";
      this._mitSep1.Size = new System.Drawing.Size(6, 23);
      // 
      // _mitInsHdr
      // 
      this._mitInsHdr.Name = "_mitInsHdr";
      this._mitInsHdr.Size = new System.Drawing.Size(96, 23);
      this._mitInsHdr.Text = "Insert Heading";
      this._mitInsHdr.Click += new System.EventHandler(this._miInsertHeader_Click);
      // 
      // _mitAttHdr
      // 
      this._mitAttHdr.Name = "_mitAttHdr";
      this._mitAttHdr.Size = new System.Drawing.Size(102, 23);
      this._mitAttHdr.Text = "Attach Heading";
      this._mitAttHdr.Click += new System.EventHandler(this._miAttachHeader_Click);
      // 
      // _mitInsItm
      // 
      this._mitInsItm.Name = "_mitInsItm";
      this._mitInsItm.Size = new System.Drawing.Size(75, 23);
      this._mitInsItm.Text = "Insert Item";
      this._mitInsItm.Click += new System.EventHandler(this._miInsertItem_Click);
      // 
      // _mitAttItm
      // 
      this._mitAttItm.Name = "_mitAttItm";
      this._mitAttItm.Size = new System.Drawing.Size(81, 23);
      this._mitAttItm.Text = "Attach Item";
      this._mitAttItm.Click += new System.EventHandler(this._miAttachItem_Click);
      // 
      // _refTimer
      // 
      this._refTimer.Tick += new System.EventHandler(this._refTimer_Tick);
      // 
      // _navPnl
      // 
      this._navPnl.Controls.Add(this._navLinks);
      this._navPnl.Dock = System.Windows.Forms.DockStyle.Top;
      this._navPnl.Location = new System.Drawing.Point(0, 53);
      this._navPnl.Name = "_navPnl";
      this._navPnl.Padding = new System.Windows.Forms.Padding(3);
      this._navPnl.Size = new System.Drawing.Size(870, 22);
      this._navPnl.TabIndex = 11;
      // 
      // _navLinks
      // 
      this._navLinks.Dock = System.Windows.Forms.DockStyle.Fill;
      this._navLinks.Location = new System.Drawing.Point(3, 3);
      this._navLinks.Name = "_navLinks";
      this._navLinks.Size = new System.Drawing.Size(864, 16);
      this._navLinks.TabIndex = 11;
      this._navLinks.Resize += new System.EventHandler(this._navLinks_Resize);
      // 
      // _backupTimer
      // 
      this._backupTimer.Tick += new System.EventHandler(this._backupTimer_Tick);
      // 
      // _editMenu
      // 
      this._editMenu.Name = "_editMenu";
      this._editMenu.Size = new System.Drawing.Size(61, 4);
      // 
      // _cmLaborEff
      // 
      this._cmLaborEff.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this._miFactoredIn, this._miBrokenOut, this._miNewConstruction });
      this._cmLaborEff.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
      this._cmLaborEff.Name = "_cmLaborEff";
      this._cmLaborEff.OwnerItem = this._tbLaborEff;
      this._cmLaborEff.Size = new System.Drawing.Size(171, 70);
      // 
      // _miFactoredIn
      // 
      this._miFactoredIn.Name = "_miFactoredIn";
      this._miFactoredIn.Size = new System.Drawing.Size(170, 22);
      this._miFactoredIn.Text = "Factored In";
      this._miFactoredIn.Click += new System.EventHandler(this._miFactoredIn_Click);
      // 
      // _miBrokenOut
      // 
      this._miBrokenOut.Name = "_miBrokenOut";
      this._miBrokenOut.Size = new System.Drawing.Size(170, 22);
      this._miBrokenOut.Text = "Broken Out";
      this._miBrokenOut.Click += new System.EventHandler(this._miBrokenOut_Click);
      // 
      // _miNewConstruction
      // 
      this._miNewConstruction.Name = "_miNewConstruction";
      this._miNewConstruction.Size = new System.Drawing.Size(170, 22);
      this._miNewConstruction.Text = "New Construction";
      this._miNewConstruction.Click += new System.EventHandler(this._miNewConstruction_Click);
      // 
      // _tbLaborEff
      // 
      this._tbLaborEff.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this._tbLaborEff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tbLaborEff.DropDown = this._cmLaborEff;
      this._tbLaborEff.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._tbLaborEff.Name = "_tbLaborEff";
      this._tbLaborEff.Size = new System.Drawing.Size(115, 26);
      this._tbLaborEff.Text = "Labor Efficiencies";
      // 
      // _tbBack
      // 
      this._tbBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._tbBack.Image = ((System.Drawing.Image)(resources.GetObject("_tbBack.Image")));
      this._tbBack.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._tbBack.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
      this._tbBack.Name = "_tbBack";
      this._tbBack.Size = new System.Drawing.Size(29, 29);
      this._tbBack.Click += new System.EventHandler(this._tbBack_Click);
      // 
      // _tbForward
      // 
      this._tbForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this._tbForward.Image = ((System.Drawing.Image)(resources.GetObject("_tbForward.Image")));
      this._tbForward.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._tbForward.Margin = new System.Windows.Forms.Padding(0);
      this._tbForward.Name = "_tbForward";
      this._tbForward.Size = new System.Drawing.Size(29, 29);
      this._tbForward.Click += new System.EventHandler(this._tbForward_Click);
      // 
      // _tsTools
      // 
      this._tsTools.BackColor = System.Drawing.SystemColors.Control;
      this._tsTools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._tsTools.ImageScalingSize = new System.Drawing.Size(20, 20);
      this._tsTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this._tbBack, this._tbForward, this._tbSep3, this._tbPrint, this._tbSep2, this._tbSaveExit, this._tbSep1, this._tbLaborEff });
      this._tsTools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this._tsTools.Location = new System.Drawing.Point(0, 24);
      this._tsTools.MinimumSize = new System.Drawing.Size(0, 29);
      this._tsTools.Name = "_tsTools";
      this._tsTools.Size = new System.Drawing.Size(1070, 29);
      this._tsTools.TabIndex = 0;
      // 
      // _tbSep3
      // 
      this._tbSep3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this._tbSep3.Name = "_tbSep3";
      this._tbSep3.Size = new System.Drawing.Size(6, 29);
      // 
      // _tbPrint
      // 
      this._tbPrint.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this._tbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tbPrint.ImageTransparentColor = System.Drawing.Color.Transparent;
      this._tbPrint.Name = "_tbPrint";
      this._tbPrint.Size = new System.Drawing.Size(36, 26);
      this._tbPrint.Text = "Print";
      this._tbPrint.Click += new System.EventHandler(this._tbPrint_Click);
      // 
      // _tbSep2
      // 
      this._tbSep2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this._tbSep2.Name = "_tbSep2";
      this._tbSep2.Size = new System.Drawing.Size(6, 29);
      // 
      // _tbSaveExit
      // 
      this._tbSaveExit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this._tbSaveExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tbSaveExit.ImageTransparentColor = System.Drawing.Color.Transparent;
      this._tbSaveExit.Name = "_tbSaveExit";
      this._tbSaveExit.Size = new System.Drawing.Size(69, 26);
      this._tbSaveExit.Text = "Save && Exit";
      this._tbSaveExit.ToolTipText = "Save & Exit";
      this._tbSaveExit.Click += new System.EventHandler(this._tbSaveExit_Click);
      // 
      // _tbSep1
      // 
      this._tbSep1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this._tbSep1.Name = "_tbSep1";
      this._tbSep1.Size = new System.Drawing.Size(6, 29);
      // 
      // _tsDummyMenuStripForLanguageInit
      // 
      this._tsDummyMenuStripForLanguageInit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mitExpand,
            this._mitExpandAll,
            this._mitCollapse,
            this._mitCollapseAll,
            this._sepExpCol,
            this._mitDuplicate,
            this._mitCut,
            this._mitCopy,
            this._mitPasteIns,
            this._mitPasteAtt,
            this._mitDelete,
            this._mitSep1,
            this._mitInsHdr,
            this._mitAttHdr,
            this._mitInsItm,
            this._mitAttItm,
            this._miUndo,
            this._miRedo,
            this._msEdit1,
            this._msEdit3,
            this._miFind,
            this._miOptions});
      this._tsDummyMenuStripForLanguageInit.Location = new System.Drawing.Point(0, 0);
      this._tsDummyMenuStripForLanguageInit.Name = "_tsDummyMenuStripForLanguageInit";
      this._tsDummyMenuStripForLanguageInit.Size = new System.Drawing.Size(970, 27);
      this._tsDummyMenuStripForLanguageInit.TabIndex = 14;
      this._tsDummyMenuStripForLanguageInit.Text = "dummy strip";
      this._tsDummyMenuStripForLanguageInit.Visible = false;
      // 
      // PLWriter2
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1072, 684);
      this.Controls.Add(this._plMainPnl);
      this.Controls.Add(this._plSplitter);
      this.Controls.Add(this._plTree);
      this.Controls.Add(this._navPnl);
      this.Controls.Add(this._tsTools);
      this.Controls.Add(this._plMenu);
      this.Controls.Add(this._plStatus);
      this.Controls.Add(this._tsDummyMenuStripForLanguageInit);
      this.MainMenuStrip = this._plMenu;
      this.MinimumSize = new System.Drawing.Size(1080, 718);
      this.Name = "PLWriter2";
      this.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
      this.ShowInTaskbar = true;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Price List Editor";
      this.Load += new System.EventHandler(this.PLWriter2_Load);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.PLWriter2_Closing);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PLWriter2_KeyDown);
      _plMenu.ResumeLayout(false);
      _plMenu.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._statMsg)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._statTime)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._statLaborEff)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._statSpc1)).EndInit();
      this._plMainPnl.ResumeLayout(false);
      this._navPnl.ResumeLayout(false);
      this._cmLaborEff.ResumeLayout(false);
      this._tsTools.ResumeLayout(false);
      this._tsTools.PerformLayout();
      this._tsDummyMenuStripForLanguageInit.ResumeLayout(false);
      this._tsDummyMenuStripForLanguageInit.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

  }

}
