/*
 * Runs a step-by-step wizard that compares and merges price lists. The left panel holds a tree of
 * status labels that mirrors the Tasks enum, and the right panel hosts one page control for the
 * current task, rebuilt each time the task changes. A single MergeProgressInfo is created in
 * Initialize and handed to every page and every CompareProgressForm run; it holds the chosen price
 * lists, the per-group compare flags, the compare results and the final save. Next saves the
 * current page, then AdvanceToNextTask walks forward: entering each selected group runs that
 * group's compare and merges the group before it, and Finish merges labor minimums and saves. Back
 * walks backward over disabled rows, while AutoMerge and the ICompareMergeDialog members let pages
 * jump into sub-tasks or select everything for merge without user input. Initialize must be called
 * before any navigation, because it creates both _mergeInfo and the _orderedTasks array that every
 * step indexes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Core.Data;
using Core.MP;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.PLCompareMerge;
using Ixrerio.UI.Low;
using Ixrerio.UI.PLCompareMerge;

namespace Ixrerio.UI.PLCompareMerge
{
	//=================================================================================
	// CompareMergeDialog 
	//
	/// <summary>
	/// CompareMergeDialog class.
	/// </summary>
	//=================================================================================
	public class CompareMergeDialog : Xm8Form, ICompareMergeDialog
	{
		/// <summary>
		/// Wizard steps in display order. Each value's integer is its index into _orderedTasks, and
		/// the navigation code relies on that order: it steps with ++/--, compares with &lt; and
		/// &gt;, and scans backward from LaborMinimums. Each indented member is a sub-task of the
		/// "Results" value just above it (see IsSubTask).
		/// </summary>
		public enum Tasks
		{
			Instructions,
			PriceLists,
			Preferences,
			BurdenResults,
				BurdenLabor,
				BurdenWC,
				BurdenFB,
				BurdenGL,
			ComponentsResults,
				ComponentsLab,
				ComponentsMat,
				ComponentsEquip,
			SupEvResults,
				SupEvLab,
				SupEvMat,
				SupEvEquip,
			ItemsResults,
				Items,
			LaborMinimumsResults,
				LaborMinimums,
		}

		/// <summary>
		/// Shared merge state for the whole wizard, passed to every page control and progress form;
		/// also the source of the CreatedNewPL and NewPLDoc results.
		/// </summary>
		private MergeProgressInfo	_mergeInfo;
		/// <summary>
		/// Page control currently docked in _rightPanel. This dialog owns it and disposes it
		/// whenever the page is replaced.
		/// </summary>
		private Control				_rightControl;
		/// <summary>
		/// Step being shown. It starts at Instructions, the enum's zero value, because it is never
		/// assigned before the first page loads.
		/// </summary>
		private Tasks				_currentTask;
		private int					_numTasks;
		/// <summary>
		/// Tree labels indexed by (int)Tasks. Each label's ImageIndex also records that step's
		/// state: a row set to COMPLETE_ICON_NUMBER is skipped by Next and counts as done in
		/// NoTasksLeft.
		/// </summary>
		private AlignedImageLabel[]	_orderedTasks;
		/// <summary>
		/// Set by Abort so that an AutoMerge loop in progress stops before its next step.
		/// </summary>
		private bool				_aborted;
		private const int			PANEL_SPACING = 8;
		/// <summary>
		/// The three icon constants are indices into _treeImages, whose entries 0, 1 and 2 are
		/// named in that order in InitializeComponent.
		/// </summary>
		private const int			TODO_ICON_NUMBER = 0;
		private const int			IN_PROGRESS_ICON_NUMBER = 1;
		private const int			COMPLETE_ICON_NUMBER = 2;
		private System.Windows.Forms.ImageList _treeImages;
		private System.Windows.Forms.Button _nextButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel _panelProgress;
		private System.Windows.Forms.Button _backButton;
		private AlignedImageLabel _alignedImageLabelItemsResults;
		private AlignedImageLabel _alignedImageLabelSupEvEquip;
		private AlignedImageLabel _alignedImageLabelSupEvMat;
		private AlignedImageLabel _alignedImageLabelSupEvLabor;
		private AlignedImageLabel _alignedImageLabelSupEv;
		private AlignedImageLabel _alignedImageLabelComponentsEquip;
		private AlignedImageLabel _alignedImageLabelComponentsMat;
		private AlignedImageLabel _alignedImageLabelComponentsLabor;
		private AlignedImageLabel _alignedImageLabelComponents;
		private AlignedImageLabel _alignedImageLabelBurdenFringeBenefits;
		private AlignedImageLabel _alignedImageLabelBurdenWorkersComp;
		private AlignedImageLabel _alignedImageLabelBurdenLaborTaxes;
		private AlignedImageLabel _alignedImageLabelBurden;
		private AlignedImageLabel _alignedImageLabelPreferences;
		private AlignedImageLabel _alignedImageLabelPriceLists;
		private AlignedImageLabel _alignedImageLabelInstructions;
		private AlignedImageLabel _alignedImageLabelItems;
		private AlignedImageLabel _alignedImageLabelLaborMinimumResults;
		private AlignedImageLabel _alignedImageLabelLaborMinimums;
		private System.Windows.Forms.Button _buttonShowHideTree;
		private System.Windows.Forms.Panel _rightPanel;
		private System.Windows.Forms.Button _printButton;

		#region API for Summary Report

		private AlignedImageLabel _alignedImageLabelGeneralLiability;

		/// <summary>
		/// Raised by the Print button. The button is hidden on every page change and shown again
		/// only through SetPrintButtonVisible.
		/// </summary>
		public event EventHandler PrintButtonClicked;

		#endregion

		//---------------------------------------------------------------------------------
		// con- and destruction
		//---------------------------------------------------------------------------------
		public CompareMergeDialog()
		{
			// Builds the tree labels and buttons. _orderedTasks stays null until Initialize runs.
			InitializeComponent();

			ReplaceLanguage();
		}

		public void Initialize(Ixrerio.Interface.ITables.IXm8State xm8State,
			string sourcePL, string sourcePLProfileCode, string targetPL, string targetPLProfileCode)
		{
			// Hands the shared state to the base form before anything else reads Xm8State.
			base.Initialize(xm8State);

			_mergeInfo = new MergeProgressInfo(xm8State);
			_mergeInfo.SetSourcePL(sourcePL, sourcePLProfileCode);

			// A null target leaves the target price list unset in _mergeInfo; only the source is
			// set unconditionally.
			if (targetPL != null)
			{
				_mergeInfo.SetTargetPL(targetPL, targetPLProfileCode);
			}

			// Array must be in same order as task enums
			_orderedTasks = new AlignedImageLabel[] 
				{ 
					_alignedImageLabelInstructions,
					_alignedImageLabelPriceLists,
					_alignedImageLabelPreferences,
					_alignedImageLabelBurden,
						_alignedImageLabelBurdenLaborTaxes,
						_alignedImageLabelBurdenWorkersComp,
						_alignedImageLabelBurdenFringeBenefits,
						_alignedImageLabelGeneralLiability,
					_alignedImageLabelComponents,
						_alignedImageLabelComponentsLabor,
						_alignedImageLabelComponentsMat,
						_alignedImageLabelComponentsEquip,
					_alignedImageLabelSupEv,
						_alignedImageLabelSupEvLabor,
						_alignedImageLabelSupEvMat,
						_alignedImageLabelSupEvEquip,
					_alignedImageLabelItemsResults,
						_alignedImageLabelItems,
					_alignedImageLabelLaborMinimumResults,
						_alignedImageLabelLaborMinimums
				};
			// Every loop over the tree uses this count as its upper bound, so it must equal the
			// number of Tasks values.
			_numTasks = _orderedTasks.Length;

			// Hides every row from BurdenResults onward. SetFieldStates reveals them once the
			// Preferences page is reached.
			MakeLabelsVisible(false);
			SetFieldStates();

			// Captures the designer title so that later appends of price list names always start
			// from the bare title.
			_origTitle = this.Text;
		}

		protected override void Dispose( bool disposing )
		{
			// Standard designer disposal of the components container, which owns the image list.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		//---------------------------------------------------------------------------------
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareMergeDialog));
            this._treeImages = new System.Windows.Forms.ImageList(this.components);
            this._nextButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._panelProgress = new System.Windows.Forms.Panel();
            this._alignedImageLabelGeneralLiability = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelItems = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelItemsResults = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelSupEvEquip = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelSupEvMat = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelSupEvLabor = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelSupEv = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelComponentsEquip = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelComponentsMat = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelComponentsLabor = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelComponents = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelBurdenFringeBenefits = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelBurdenWorkersComp = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelBurdenLaborTaxes = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelBurden = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelPreferences = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelPriceLists = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelInstructions = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelLaborMinimumResults = new Core.UI.AlignedImageLabel();
            this._alignedImageLabelLaborMinimums = new Core.UI.AlignedImageLabel();
            this._backButton = new System.Windows.Forms.Button();
            this._buttonShowHideTree = new System.Windows.Forms.Button();
            this._rightPanel = new System.Windows.Forms.Panel();
            this._printButton = new System.Windows.Forms.Button();
            this._panelProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // _treeImages
            // 
            this._treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_treeImages.ImageStream")));
            this._treeImages.TransparentColor = System.Drawing.Color.Transparent;
            this._treeImages.Images.SetKeyName(0, "None.bmp");
            this._treeImages.Images.SetKeyName(1, "Current.png");
            this._treeImages.Images.SetKeyName(2, "Complete.png");
            // 
            // _nextButton
            // 
            this._nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._nextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._nextButton.Location = new System.Drawing.Point(757, 582);
            this._nextButton.Name = "_nextButton";
            this._nextButton.Size = new System.Drawing.Size(75, 23);
            this._nextButton.TabIndex = 0;
            this._nextButton.Text = "&Next >";
            this._nextButton.Click += new System.EventHandler(this._nextButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelButton.Location = new System.Drawing.Point(837, 582);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _panelProgress
            // 
            this._panelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._panelProgress.BackColor = System.Drawing.SystemColors.Window;
            this._panelProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panelProgress.Controls.Add(this._alignedImageLabelGeneralLiability);
            this._panelProgress.Controls.Add(this._alignedImageLabelItems);
            this._panelProgress.Controls.Add(this._alignedImageLabelItemsResults);
            this._panelProgress.Controls.Add(this._alignedImageLabelSupEvEquip);
            this._panelProgress.Controls.Add(this._alignedImageLabelSupEvMat);
            this._panelProgress.Controls.Add(this._alignedImageLabelSupEvLabor);
            this._panelProgress.Controls.Add(this._alignedImageLabelSupEv);
            this._panelProgress.Controls.Add(this._alignedImageLabelComponentsEquip);
            this._panelProgress.Controls.Add(this._alignedImageLabelComponentsMat);
            this._panelProgress.Controls.Add(this._alignedImageLabelComponentsLabor);
            this._panelProgress.Controls.Add(this._alignedImageLabelComponents);
            this._panelProgress.Controls.Add(this._alignedImageLabelBurdenFringeBenefits);
            this._panelProgress.Controls.Add(this._alignedImageLabelBurdenWorkersComp);
            this._panelProgress.Controls.Add(this._alignedImageLabelBurdenLaborTaxes);
            this._panelProgress.Controls.Add(this._alignedImageLabelBurden);
            this._panelProgress.Controls.Add(this._alignedImageLabelPreferences);
            this._panelProgress.Controls.Add(this._alignedImageLabelPriceLists);
            this._panelProgress.Controls.Add(this._alignedImageLabelInstructions);
            this._panelProgress.Controls.Add(this._alignedImageLabelLaborMinimumResults);
            this._panelProgress.Controls.Add(this._alignedImageLabelLaborMinimums);
            this._panelProgress.Location = new System.Drawing.Point(8, 8);
            this._panelProgress.Name = "_panelProgress";
            this._panelProgress.Size = new System.Drawing.Size(188, 566);
            this._panelProgress.TabIndex = 11;
            // 
            // _alignedImageLabelGeneralLiability
            // 
            this._alignedImageLabelGeneralLiability.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelGeneralLiability.ImageIndex = 0;
            this._alignedImageLabelGeneralLiability.ImageList = this._treeImages;
            this._alignedImageLabelGeneralLiability.LabelText = "General Liability";
            this._alignedImageLabelGeneralLiability.Location = new System.Drawing.Point(24, 120);
            this._alignedImageLabelGeneralLiability.Name = "_alignedImageLabelGeneralLiability";
            this._alignedImageLabelGeneralLiability.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelGeneralLiability.TabIndex = 7;
            this._alignedImageLabelGeneralLiability.TabStop = false;
            // 
            // _alignedImageLabelItems
            // 
            this._alignedImageLabelItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelItems.ImageIndex = 0;
            this._alignedImageLabelItems.ImageList = this._treeImages;
            this._alignedImageLabelItems.LabelText = "Items";
            this._alignedImageLabelItems.Location = new System.Drawing.Point(24, 280);
            this._alignedImageLabelItems.Name = "_alignedImageLabelItems";
            this._alignedImageLabelItems.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelItems.TabIndex = 17;
            this._alignedImageLabelItems.TabStop = false;
            // 
            // _alignedImageLabelItemsResults
            // 
            this._alignedImageLabelItemsResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelItemsResults.ImageIndex = 0;
            this._alignedImageLabelItemsResults.ImageList = this._treeImages;
            this._alignedImageLabelItemsResults.LabelText = "Items Results";
            this._alignedImageLabelItemsResults.Location = new System.Drawing.Point(8, 264);
            this._alignedImageLabelItemsResults.Name = "_alignedImageLabelItemsResults";
            this._alignedImageLabelItemsResults.Size = new System.Drawing.Size(171, 16);
            this._alignedImageLabelItemsResults.TabIndex = 16;
            this._alignedImageLabelItemsResults.TabStop = false;
            // 
            // _alignedImageLabelSupEvEquip
            // 
            this._alignedImageLabelSupEvEquip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelSupEvEquip.ImageIndex = 0;
            this._alignedImageLabelSupEvEquip.ImageList = this._treeImages;
            this._alignedImageLabelSupEvEquip.LabelText = "Equipment";
            this._alignedImageLabelSupEvEquip.Location = new System.Drawing.Point(24, 248);
            this._alignedImageLabelSupEvEquip.Name = "_alignedImageLabelSupEvEquip";
            this._alignedImageLabelSupEvEquip.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelSupEvEquip.TabIndex = 15;
            this._alignedImageLabelSupEvEquip.TabStop = false;
            // 
            // _alignedImageLabelSupEvMat
            // 
            this._alignedImageLabelSupEvMat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelSupEvMat.ImageIndex = 0;
            this._alignedImageLabelSupEvMat.ImageList = this._treeImages;
            this._alignedImageLabelSupEvMat.LabelText = "Material";
            this._alignedImageLabelSupEvMat.Location = new System.Drawing.Point(24, 232);
            this._alignedImageLabelSupEvMat.Name = "_alignedImageLabelSupEvMat";
            this._alignedImageLabelSupEvMat.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelSupEvMat.TabIndex = 14;
            this._alignedImageLabelSupEvMat.TabStop = false;
            // 
            // _alignedImageLabelSupEvLabor
            // 
            this._alignedImageLabelSupEvLabor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelSupEvLabor.ImageIndex = 0;
            this._alignedImageLabelSupEvLabor.ImageList = this._treeImages;
            this._alignedImageLabelSupEvLabor.LabelText = "Labor";
            this._alignedImageLabelSupEvLabor.Location = new System.Drawing.Point(24, 216);
            this._alignedImageLabelSupEvLabor.Name = "_alignedImageLabelSupEvLabor";
            this._alignedImageLabelSupEvLabor.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelSupEvLabor.TabIndex = 13;
            this._alignedImageLabelSupEvLabor.TabStop = false;
            // 
            // _alignedImageLabelSupEv
            // 
            this._alignedImageLabelSupEv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelSupEv.ImageIndex = 0;
            this._alignedImageLabelSupEv.ImageList = this._treeImages;
            this._alignedImageLabelSupEv.LabelText = "Supporting Events";
            this._alignedImageLabelSupEv.Location = new System.Drawing.Point(8, 200);
            this._alignedImageLabelSupEv.Name = "_alignedImageLabelSupEv";
            this._alignedImageLabelSupEv.Size = new System.Drawing.Size(172, 16);
            this._alignedImageLabelSupEv.TabIndex = 12;
            this._alignedImageLabelSupEv.TabStop = false;
            // 
            // _alignedImageLabelComponentsEquip
            // 
            this._alignedImageLabelComponentsEquip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelComponentsEquip.ImageIndex = 0;
            this._alignedImageLabelComponentsEquip.ImageList = this._treeImages;
            this._alignedImageLabelComponentsEquip.LabelText = "Equipment";
            this._alignedImageLabelComponentsEquip.Location = new System.Drawing.Point(24, 184);
            this._alignedImageLabelComponentsEquip.Name = "_alignedImageLabelComponentsEquip";
            this._alignedImageLabelComponentsEquip.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelComponentsEquip.TabIndex = 11;
            this._alignedImageLabelComponentsEquip.TabStop = false;
            // 
            // _alignedImageLabelComponentsMat
            // 
            this._alignedImageLabelComponentsMat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelComponentsMat.ImageIndex = 0;
            this._alignedImageLabelComponentsMat.ImageList = this._treeImages;
            this._alignedImageLabelComponentsMat.LabelText = "Material";
            this._alignedImageLabelComponentsMat.Location = new System.Drawing.Point(24, 168);
            this._alignedImageLabelComponentsMat.Name = "_alignedImageLabelComponentsMat";
            this._alignedImageLabelComponentsMat.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelComponentsMat.TabIndex = 10;
            this._alignedImageLabelComponentsMat.TabStop = false;
            // 
            // _alignedImageLabelComponentsLabor
            // 
            this._alignedImageLabelComponentsLabor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelComponentsLabor.ImageIndex = 0;
            this._alignedImageLabelComponentsLabor.ImageList = this._treeImages;
            this._alignedImageLabelComponentsLabor.LabelText = "Labor";
            this._alignedImageLabelComponentsLabor.Location = new System.Drawing.Point(24, 152);
            this._alignedImageLabelComponentsLabor.Name = "_alignedImageLabelComponentsLabor";
            this._alignedImageLabelComponentsLabor.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelComponentsLabor.TabIndex = 9;
            this._alignedImageLabelComponentsLabor.TabStop = false;
            // 
            // _alignedImageLabelComponents
            // 
            this._alignedImageLabelComponents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelComponents.ImageIndex = 0;
            this._alignedImageLabelComponents.ImageList = this._treeImages;
            this._alignedImageLabelComponents.LabelText = "Components";
            this._alignedImageLabelComponents.Location = new System.Drawing.Point(8, 136);
            this._alignedImageLabelComponents.Name = "_alignedImageLabelComponents";
            this._alignedImageLabelComponents.Size = new System.Drawing.Size(172, 16);
            this._alignedImageLabelComponents.TabIndex = 8;
            this._alignedImageLabelComponents.TabStop = false;
            // 
            // _alignedImageLabelBurdenFringeBenefits
            // 
            this._alignedImageLabelBurdenFringeBenefits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelBurdenFringeBenefits.ImageIndex = 0;
            this._alignedImageLabelBurdenFringeBenefits.ImageList = this._treeImages;
            this._alignedImageLabelBurdenFringeBenefits.LabelText = "Fringe Benefits";
            this._alignedImageLabelBurdenFringeBenefits.Location = new System.Drawing.Point(24, 104);
            this._alignedImageLabelBurdenFringeBenefits.Name = "_alignedImageLabelBurdenFringeBenefits";
            this._alignedImageLabelBurdenFringeBenefits.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelBurdenFringeBenefits.TabIndex = 6;
            this._alignedImageLabelBurdenFringeBenefits.TabStop = false;
            // 
            // _alignedImageLabelBurdenWorkersComp
            // 
            this._alignedImageLabelBurdenWorkersComp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelBurdenWorkersComp.ImageIndex = 0;
            this._alignedImageLabelBurdenWorkersComp.ImageList = this._treeImages;
            this._alignedImageLabelBurdenWorkersComp.LabelText = "Workers Comp.";
            this._alignedImageLabelBurdenWorkersComp.Location = new System.Drawing.Point(24, 88);
            this._alignedImageLabelBurdenWorkersComp.Name = "_alignedImageLabelBurdenWorkersComp";
            this._alignedImageLabelBurdenWorkersComp.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelBurdenWorkersComp.TabIndex = 5;
            this._alignedImageLabelBurdenWorkersComp.TabStop = false;
            // 
            // _alignedImageLabelBurdenLaborTaxes
            // 
            this._alignedImageLabelBurdenLaborTaxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelBurdenLaborTaxes.ImageIndex = 0;
            this._alignedImageLabelBurdenLaborTaxes.ImageList = this._treeImages;
            this._alignedImageLabelBurdenLaborTaxes.LabelText = "Labor Taxes";
            this._alignedImageLabelBurdenLaborTaxes.Location = new System.Drawing.Point(24, 72);
            this._alignedImageLabelBurdenLaborTaxes.Name = "_alignedImageLabelBurdenLaborTaxes";
            this._alignedImageLabelBurdenLaborTaxes.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelBurdenLaborTaxes.TabIndex = 4;
            this._alignedImageLabelBurdenLaborTaxes.TabStop = false;
            // 
            // _alignedImageLabelBurden
            // 
            this._alignedImageLabelBurden.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelBurden.ImageIndex = 0;
            this._alignedImageLabelBurden.ImageList = this._treeImages;
            this._alignedImageLabelBurden.LabelText = "Burden";
            this._alignedImageLabelBurden.Location = new System.Drawing.Point(8, 56);
            this._alignedImageLabelBurden.Name = "_alignedImageLabelBurden";
            this._alignedImageLabelBurden.Size = new System.Drawing.Size(172, 16);
            this._alignedImageLabelBurden.TabIndex = 3;
            this._alignedImageLabelBurden.TabStop = false;
            // 
            // _alignedImageLabelPreferences
            // 
            this._alignedImageLabelPreferences.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelPreferences.ImageIndex = 0;
            this._alignedImageLabelPreferences.ImageList = this._treeImages;
            this._alignedImageLabelPreferences.LabelText = "Preferences";
            this._alignedImageLabelPreferences.Location = new System.Drawing.Point(8, 40);
            this._alignedImageLabelPreferences.Name = "_alignedImageLabelPreferences";
            this._alignedImageLabelPreferences.Size = new System.Drawing.Size(172, 16);
            this._alignedImageLabelPreferences.TabIndex = 2;
            this._alignedImageLabelPreferences.TabStop = false;
            // 
            // _alignedImageLabelPriceLists
            // 
            this._alignedImageLabelPriceLists.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelPriceLists.ImageIndex = 0;
            this._alignedImageLabelPriceLists.ImageList = this._treeImages;
            this._alignedImageLabelPriceLists.LabelText = "Price Lists";
            this._alignedImageLabelPriceLists.Location = new System.Drawing.Point(8, 24);
            this._alignedImageLabelPriceLists.Name = "_alignedImageLabelPriceLists";
            this._alignedImageLabelPriceLists.Size = new System.Drawing.Size(172, 16);
            this._alignedImageLabelPriceLists.TabIndex = 1;
            this._alignedImageLabelPriceLists.TabStop = false;
            // 
            // _alignedImageLabelInstructions
            // 
            this._alignedImageLabelInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelInstructions.ImageIndex = 1;
            this._alignedImageLabelInstructions.ImageList = this._treeImages;
            this._alignedImageLabelInstructions.LabelText = "Instructions";
            this._alignedImageLabelInstructions.Location = new System.Drawing.Point(8, 8);
            this._alignedImageLabelInstructions.Name = "_alignedImageLabelInstructions";
            this._alignedImageLabelInstructions.Size = new System.Drawing.Size(172, 16);
            this._alignedImageLabelInstructions.TabIndex = 0;
            this._alignedImageLabelInstructions.TabStop = false;
            // 
            // _alignedImageLabelLaborMinimumResults
            // 
            this._alignedImageLabelLaborMinimumResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelLaborMinimumResults.ImageIndex = 0;
            this._alignedImageLabelLaborMinimumResults.ImageList = this._treeImages;
            this._alignedImageLabelLaborMinimumResults.LabelText = "Labor Minimum Results";
            this._alignedImageLabelLaborMinimumResults.Location = new System.Drawing.Point(8, 296);
            this._alignedImageLabelLaborMinimumResults.Name = "_alignedImageLabelLaborMinimumResults";
            this._alignedImageLabelLaborMinimumResults.Size = new System.Drawing.Size(171, 16);
            this._alignedImageLabelLaborMinimumResults.TabIndex = 18;
            this._alignedImageLabelItems.TabStop = false;
            // 
            // _alignedImageLabelLaborMinimums
            // 
            this._alignedImageLabelLaborMinimums.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._alignedImageLabelLaborMinimums.ImageIndex = 0;
            this._alignedImageLabelLaborMinimums.ImageList = this._treeImages;
            this._alignedImageLabelLaborMinimums.LabelText = "Labor Minimums";
            this._alignedImageLabelLaborMinimums.Location = new System.Drawing.Point(24, 312);
            this._alignedImageLabelLaborMinimums.Name = "_alignedImageLabelLaborMinimums";
            this._alignedImageLabelLaborMinimums.Size = new System.Drawing.Size(156, 16);
            this._alignedImageLabelLaborMinimums.TabIndex = 19;
            this._alignedImageLabelItems.TabStop = false;
            // 
            // _backButton
            // 
            this._backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._backButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._backButton.Location = new System.Drawing.Point(597, 582);
            this._backButton.Name = "_backButton";
            this._backButton.Size = new System.Drawing.Size(75, 23);
            this._backButton.TabIndex = 5;
            this._backButton.Text = "< &Back";
            this._backButton.Visible = false;
            this._backButton.Click += new System.EventHandler(this._backButton_Click);
            // 
            // _buttonShowHideTree
            // 
            this._buttonShowHideTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._buttonShowHideTree.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonShowHideTree.Location = new System.Drawing.Point(8, 582);
            this._buttonShowHideTree.Name = "_buttonShowHideTree";
            this._buttonShowHideTree.Size = new System.Drawing.Size(128, 23);
            this._buttonShowHideTree.TabIndex = 3;
            this._buttonShowHideTree.Text = "&Hide Tree";
            this._buttonShowHideTree.Click += new System.EventHandler(this.OnHideTreeClick);
            // 
            // _rightPanel
            // 
            this._rightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
            this._rightPanel.Location = new System.Drawing.Point(204, 8);
            this._rightPanel.Name = "_rightPanel";
            this._rightPanel.Size = new System.Drawing.Size(705, 566);
            this._rightPanel.TabIndex = 14;
            // 
            // _printButton
            // 
            this._printButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._printButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._printButton.Location = new System.Drawing.Point(204, 582);
            this._printButton.Name = "_printButton";
            this._printButton.Size = new System.Drawing.Size(75, 23);
            this._printButton.TabIndex = 4;
            this._printButton.Text = "&Print";
            this._printButton.Visible = false;
            this._printButton.Click += new System.EventHandler(this._printButton_Click);
            // 
            // CompareMergeDialog
            // 
            this.AcceptButton = this._nextButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(917, 611);
            this.Controls.Add(this._printButton);
            this.Controls.Add(this._rightPanel);
            this.Controls.Add(this._backButton);
            this.Controls.Add(this._panelProgress);
            this.Controls.Add(this._nextButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._buttonShowHideTree);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(900, 550);
            this.Name = "CompareMergeDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Price List Compare/Merge Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CompareMergeDialog_FormClosing);
            this.Load += new System.EventHandler(this.OnLoadForm);
            this._panelProgress.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Recomputes which tree rows can be visited. Each group row is enabled by its compare
		/// flag, and each sub-task row is enabled only while its results still have unmerged
		/// entries (NonMergedCount != 0). If a group has no results yet, every row in that group is
		/// disabled. Example: when burden results exist with labor taxes NonMergedCount 0 and
		/// workers comp 3, Next skips Labor Taxes and stops at Workers Comp.
		/// </summary>
		private void SetFieldStates()
		{
			// Group rows first appear when the user reaches Preferences, where the groups to
			// compare are chosen.
			if (_currentTask == Tasks.Preferences)
			{
				MakeLabelsVisible(true);
			}

			if (_mergeInfo.CompareBurdenResults != null)
			{
				_orderedTasks[(int)Tasks.BurdenLabor].Enabled = 
					_mergeInfo.CompareBurdenResults.LaborBurdenResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.BurdenWC].Enabled = 
					_mergeInfo.CompareBurdenResults.WorkersCompResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.BurdenFB].Enabled = 
					_mergeInfo.CompareBurdenResults.FringeBenefitsResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.BurdenGL].Enabled = 
					_mergeInfo.CompareBurdenResults.GeneralLiabilityResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.BurdenResults].Enabled = _mergeInfo.CompareBurden;
			}
			else
			{
				_orderedTasks[(int)Tasks.BurdenLabor].Enabled = false;
				_orderedTasks[(int)Tasks.BurdenWC].Enabled = false;
				_orderedTasks[(int)Tasks.BurdenFB].Enabled = false;
				_orderedTasks[(int)Tasks.BurdenGL].Enabled = false;
				_orderedTasks[(int)Tasks.BurdenResults].Enabled = false;
			}

			if (_mergeInfo.CompareComponentResults != null)
			{
				_orderedTasks[(int)Tasks.ComponentsLab].Enabled = 
					_mergeInfo.CompareComponentResults.LaborComponentResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.ComponentsMat].Enabled = 
					_mergeInfo.CompareComponentResults.MaterialComponentResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.ComponentsEquip].Enabled = 
					_mergeInfo.CompareComponentResults.EquipmentComponentResults.NonMergedCount != 0;

				_orderedTasks[(int)Tasks.ComponentsResults].Enabled = _mergeInfo.CompareComponents;
			}
			else
			{
				_orderedTasks[(int)Tasks.ComponentsLab].Enabled = false;
				_orderedTasks[(int)Tasks.ComponentsMat].Enabled = false;
				_orderedTasks[(int)Tasks.ComponentsEquip].Enabled = false;
				_orderedTasks[(int)Tasks.ComponentsResults].Enabled = false;
			}

			if (_mergeInfo.CompareSupEvResults != null)
			{
				_orderedTasks[(int)Tasks.SupEvLab].Enabled = 
					_mergeInfo.CompareSupEvResults.LaborSupportingEventResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.SupEvMat].Enabled = 
					_mergeInfo.CompareSupEvResults.MaterialSupportingEventResults.NonMergedCount != 0;
				_orderedTasks[(int)Tasks.SupEvEquip].Enabled = 
					_mergeInfo.CompareSupEvResults.EquipmentSupportingEventResults.NonMergedCount != 0;

				_orderedTasks[(int)Tasks.SupEvResults].Enabled = _mergeInfo.CompareSupportingEvents;
			}
			else
			{
				_orderedTasks[(int)Tasks.SupEvLab].Enabled = false;
				_orderedTasks[(int)Tasks.SupEvMat].Enabled = false;
				_orderedTasks[(int)Tasks.SupEvEquip].Enabled = false;
				_orderedTasks[(int)Tasks.SupEvResults].Enabled = false;
			}

			if (_mergeInfo.CompareItemResults != null)
			{
				_orderedTasks[(int)Tasks.Items].Enabled = 
					_mergeInfo.CompareItemResults.ItemCombinedResults.NonMergedCount != 0;

				_orderedTasks[(int)Tasks.ItemsResults].Enabled = _mergeInfo.CompareItems;
			}
			else
			{
				_orderedTasks[(int)Tasks.Items].Enabled = false;
				_orderedTasks[(int)Tasks.ItemsResults].Enabled = false;
			}

			if (_mergeInfo.CompareLaborMinimumResults != null)
			{
				_orderedTasks[(int)Tasks.LaborMinimums].Enabled = 
					_mergeInfo.CompareLaborMinimumResults.LabMinResults.NonMergedCount != 0;

				_orderedTasks[(int)Tasks.LaborMinimumsResults].Enabled = _mergeInfo.CompareLaborMinimums;
			}
			else
			{
				_orderedTasks[(int)Tasks.LaborMinimums].Enabled = false;
				_orderedTasks[(int)Tasks.LaborMinimumsResults].Enabled = false;
			}
		}

		/// <summary>
		/// Shows or hides only the group and sub-task rows (BurdenResults through the last task).
		/// Instructions, Price Lists and Preferences always stay visible.
		/// </summary>
		private void MakeLabelsVisible(bool visible)
		{
			for (int tsk = (int)Tasks.BurdenResults; tsk < _numTasks; ++tsk)
			{
				_orderedTasks[tsk].Visible = visible;
			}
		}
    
		/// <summary>
		/// Replaces the page in the right panel, disposing the previous page. The new control is
		/// reparented and docked to fill the panel while hidden, then shown and given focus.
		/// </summary>
		private void SetRightControl (Control control)
		{
			if (_rightControl != null)
			{
				_rightControl.Hide();
				_rightControl.Dispose();
			}

			_rightControl = control;
			_rightControl.Hide();
			_rightControl.Parent = _rightPanel;
			_rightControl.Dock = DockStyle.Fill;
			_rightControl.Show();
			_rightControl.Focus();
		}

        /// <summary>
        /// Creates the page for _currentTask and sets the button states. Back becomes visible from
        /// the first results page onward but is enabled only on manual merge pages, and the button
        /// reads Finish only on the LaborMinimums page. AdvanceToNextTask and AdvanceToSubtask may
        /// switch the button to Finish afterwards when no enabled step remains.
        /// </summary>
        private void SetCurrentRightControl()
        {
            // Print is hidden on every page change; a results page can show it again through
            // SetPrintButtonVisible.
            _printButton.Visible = false;
            bool finishButton = false;
            bool enableBack = false;
            switch (_currentTask)
            {
                case Tasks.Instructions:
                    {
						Control control = new InstructionsControl();
						control.TabStop = false;
						SetRightControl(control);
						break;
                    }

                case Tasks.PriceLists:
                    {
                        PriceListControl plControl = new PriceListControl();
                        plControl.Initialize(_mergeInfo, this, Xm8State);
                        SetRightControl(plControl);
                        break;
                    }

                case Tasks.Preferences:
                    {
                        PreferencesControl prefControl = new PreferencesControl();
                        prefControl.Initialize(_mergeInfo);
                        SetRightControl(prefControl);
                        break;
                    }
                    
                // Results pages are given this dialog so that they can call AdvanceToSubtask and
                // AutoMergeTask on it.
                case Tasks.BurdenResults:
                    {
						CompareResultsControl resControl = new CompareResultsControl();
						resControl.Initialize(_mergeInfo, CompareResultsControl.ResultsSection.Burden, this);
                        SetRightControl(resControl);
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.BurdenLabor:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.LaborTaxes, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.BurdenWC:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.WorkersComp, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.BurdenFB:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.FringeBenefits, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.BurdenGL:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.GeneralLiability, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.ComponentsResults:
                    {
						CompareResultsControl resControl = new CompareResultsControl();
						resControl.Initialize(_mergeInfo, CompareResultsControl.ResultsSection.Components, this);
                        SetRightControl(resControl);
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.ComponentsLab:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.LaborComponent, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.ComponentsMat:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.MaterialComponent, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.ComponentsEquip:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.EquipmentComponent, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.SupEvResults:
                    {
						CompareResultsControl resControl = new CompareResultsControl();
						resControl.Initialize(_mergeInfo, CompareResultsControl.ResultsSection.SupportingEvents, this);
                        SetRightControl(resControl);
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.SupEvLab:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.LaborSupEv, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.SupEvMat:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.MaterialSupEv, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.SupEvEquip:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.EquipmentSupEv, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }
                    
                case Tasks.ItemsResults:
                    {
						CompareResultsControl resControl = new CompareResultsControl();
						resControl.Initialize(_mergeInfo, CompareResultsControl.ResultsSection.Items, this);
                        SetRightControl(resControl);
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.Items:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.Items, this, Xm8State);
						SetRightControl(plControl);
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }
                    
                case Tasks.LaborMinimumsResults:
                    {
						CompareResultsControl resControl = new CompareResultsControl();
						resControl.Initialize(_mergeInfo, CompareResultsControl.ResultsSection.LaborMinimums, this);
                        SetRightControl(resControl);
                        _backButton.Visible = true;
                        break;
                    }

                case Tasks.LaborMinimums:
                    {
						ManualMergeControl plControl = new ManualMergeControl();
						plControl.Initialize(_mergeInfo, ManualMergeControl.MergeItemType.LaborMinimums, this, Xm8State);
						SetRightControl(plControl);
                        finishButton = true;
                        enableBack = true;
                        _backButton.Visible = true;
                        break;
                    }

                default:
                {
                    // Reached only for a Tasks value that has no case above. AdvanceToNextTask
                    // catches the exception and closes the dialog.
                    throw new Exception(RS.PL_COMP_MERGE_INVALID_TASK(_currentTask.ToString()));
                }
            }

            if (finishButton)
            {
                _nextButton.Text = RS.PL_COMP_MERGE_FINISH;
            }
            else
            {
                _nextButton.Text = RS.PL_COMP_MERGE_NEXT;
            }

            _backButton.Enabled = enableBack;
        }

        /// <summary>
        /// Rebuilds the current page after a compare run has replaced the results. The old page is
        /// released and _rightControl is cleared first so that SetRightControl does not dispose it
        /// a second time. This requires a page to already be showing.
        /// </summary>
        private void RefreshControl()
        {
            SetFieldStates();

            _rightControl.Hide();
            _rightControl.Parent = null;
            _rightControl.Dispose();
            _rightControl = null;
            SetCurrentRightControl();
        }

        /// <summary>
        /// Final step: runs the labor minimums merge without a compare, then saves the result. If
        /// the progress form is not confirmed, Cancel is re-enabled and Back is restored to its
        /// earlier state. If the save fails, a warning is shown and the dialog stays open with
        /// Cancel still disabled. On success the page is disabled and the dialog closes with OK.
        /// </summary>
        private void Finish()
        {
            bool backEnabled = _backButton.Enabled;
            _cancelButton.Enabled = false;
            _backButton.Enabled = false;

            // Each group's merge runs as the next group is entered (see DoMergeAndCompare). Labor
            // minimums is the last group, so it is merged only here.
            using (CompareProgressForm dlg = new CompareProgressForm())
            {
                dlg.Initialize(_mergeInfo, CompareProgressForm.CompareType.None, CompareProgressForm.MergeType.LaborMinimums, this);
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    _cancelButton.Enabled = true;
                    _backButton.Enabled = backEnabled;
                    return;
                }
            }

            using (new Core.Sys.WaitIndicator())
            {
                // An error message was issued by the object.
                // leave this dialog open in order to save results,
                // or try other options.
                if (!_mergeInfo.SaveTargetToDestination())
                {
                    MessageBoxOld.Warning(this, RS.PL_COMP_MERGE_CANT_SAVE_PL);

                    return;
                }

                if (_rightControl != null)
                {
                    _rightControl.Enabled = false;
                }

                // Close raises FormClosing, which can still ask about unmerged rows on the current
                // manual merge page.
                DialogResult = DialogResult.OK;

                Close();
            }
            
            // Counted only when the save step does not return early, that is, on the success path.
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PLCompareMerge);
        }

		/// <summary>
		/// Moves to the next step the user can visit. The current row is marked complete, then the
		/// loop steps forward, skipping rows that are disabled or already complete. Stepping past
		/// the last task calls Finish. Entering a group start page whose group was selected first
		/// runs DoMergeAndCompare and recomputes the row states, so the skip test uses fresh
		/// results. Example: leaving Preferences with only components selected, the loop passes
		/// disabled BurdenResults, runs the compare at ComponentsResults and stops there.
		/// </summary>
		private void AdvanceToNextTask()
		{
            try
            {
                int task = (int)_currentTask;

                // turn off the current row on the tree
                if (task >= 0)
                {
                    _orderedTasks[task].ImageIndex = COMPLETE_ICON_NUMBER;
                }


                do
                {
                    _currentTask = ++_currentTask;
                    task = (int)_currentTask;

                    if (task >= _numTasks)
                    {
                        Finish();
                        return;
                    }

                    if (IsSelectedGroupStartPage())
                    {
                        // If nothing to merge, go back to previous
                        // state. Error message will have been displayed.
                        if (!DoMergeAndCompare())
                        {
                            // The compare was cancelled or did not finish, so the wizard steps
                            // back to a visitable row instead of leaving a group page with no
                            // results.
                            _backButton_Click(null, null);
                            return;
                        }

                        SetFieldStates();
                    }
                } while (!_orderedTasks[task].Enabled || _orderedTasks[task].ImageIndex == COMPLETE_ICON_NUMBER);

                // turn on the new current row on the tree
                _orderedTasks[task].ImageIndex = IN_PROGRESS_ICON_NUMBER;

                SetCurrentRightControl();

                // Switches Next to Finish early when every later row is disabled or already
                // complete.
                if (NoTasksLeft())
                {
                    _nextButton.Text = RS.PL_COMP_MERGE_FINISH;
                }
            }
            catch (Exception ex)
            {
                // Any failure during navigation, including a page that fails to build, ends the
                // wizard after a warning.
                MessageBoxOld.WarningNoParent(RS.PL_COMP_MERGE_UNEXPECTED_ERROR(ex.Message));

                Close();
            }
		}

		/// <summary>
		/// Scans from the last task down to the step just after the current one. It returns false
		/// as soon as it finds an enabled row that is not marked complete. Example: with current =
		/// Items and both labor minimum rows disabled, the loop checks two rows and returns true.
		/// </summary>
		private bool NoTasksLeft()
		{
			for (Tasks task = Tasks.LaborMinimums; task > _currentTask; --task)
			{
				if (_orderedTasks[(int)task].Enabled && _orderedTasks[(int)task].ImageIndex != COMPLETE_ICON_NUMBER)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True only when the current step is a group's results page and that group was selected
		/// for comparison. Every other step returns false.
		/// </summary>
		private bool IsSelectedGroupStartPage()
		{
			if (_currentTask == Tasks.BurdenResults)
			{
				return _mergeInfo.CompareBurden;
			}
			else if (_currentTask == Tasks.ComponentsResults)
			{
				return _mergeInfo.CompareComponents;
			}
			else if (_currentTask == Tasks.SupEvResults)
			{
				return _mergeInfo.CompareSupportingEvents;
			}
			else if (_currentTask == Tasks.ItemsResults)
			{
				return _mergeInfo.CompareItems;
			}
			else if (_currentTask == Tasks.LaborMinimumsResults)
			{
				return _mergeInfo.CompareLaborMinimums;
			}
			return false;
		}

		/// <summary>
		/// Do all the merges and comparisons for the upcoming group
		/// </summary>
		/// <returns>true if there is actually stuff to merge in the group</returns>
		private bool DoMergeAndCompare()
		{
			// Locks Cancel, Next and Back while the progress form runs.
			Busy = true;

			CompareProgressForm.CompareType comp;
			// The burden group has nothing before it to merge. Every later group start merges the
			// group before it while comparing its own group, so merges follow tree order.
			CompareProgressForm.MergeType merge = CompareProgressForm.MergeType.None;
			switch (_currentTask)
			{
				case Tasks.BurdenResults:	
					comp = CompareProgressForm.CompareType.Burden;
					break;

				case Tasks.ComponentsResults:
					merge = CompareProgressForm.MergeType.Burden;
					comp = CompareProgressForm.CompareType.Components;
					break;

				case Tasks.SupEvResults:
					merge = CompareProgressForm.MergeType.Components;
					comp = CompareProgressForm.CompareType.SupportingEvents;
					break;

				case Tasks.ItemsResults:
					merge = CompareProgressForm.MergeType.SupEv;
					comp = CompareProgressForm.CompareType.Items;
					break;

				case Tasks.LaborMinimumsResults:
					merge = CompareProgressForm.MergeType.Items;
					comp = CompareProgressForm.CompareType.LaborMinimums;
					break;

				default:
					// Non-group steps start no compare and return false.
					return false;
			}

			using (CompareProgressForm dlg = new CompareProgressForm())
			{
				dlg.Initialize(_mergeInfo, comp, merge, this);

				// Any result other than OK leaves the existing results and the page unchanged and
				// reports false to the caller.
				if(dlg.ShowDialog(this) != DialogResult.OK)
				{
					Busy = false;
					return false;
				}
			}

			// Clearing Busy re-enables all three buttons, including Back. RefreshControl then
			// rebuilds the page, and SetCurrentRightControl reapplies the correct Back state.
			Busy = false;
			RefreshControl();
			return true;
		}

		/// <summary>
		/// Mirrors the indentation of the Tasks enum. AdvanceToSubtask uses it to allow a jump from
		/// a results page only into that results page's own sub-tasks.
		/// </summary>
		private static bool IsSubTask(Tasks child, Tasks parent)
		{
			switch (parent)
			{
				case Tasks.BurdenResults:
					if (child == Tasks.BurdenLabor ||
						child == Tasks.BurdenWC ||
						child == Tasks.BurdenFB ||
						child == Tasks.BurdenGL)
					{
						return true;
					}
					break;

				case Tasks.ComponentsResults:
					if (child == Tasks.ComponentsLab ||
						child == Tasks.ComponentsMat ||
						child == Tasks.ComponentsEquip)
					{
						return true;
					}
					break;

				case Tasks.SupEvResults:
					if (child == Tasks.SupEvLab ||
						child == Tasks.SupEvMat ||
						child == Tasks.SupEvEquip)
					{
						return true;
					}
					break;

				case Tasks.ItemsResults:
					if (child == Tasks.Items)
					{
						return true;
					}
					break;

				case Tasks.LaborMinimumsResults:
					if (child == Tasks.LaborMinimums)
					{
						return true;
					}
					break;
			}
			return false;
		}

		/// <summary>
		/// Write-only switch: true disables Cancel, Next and Back, and false enables all three.
		/// </summary>
		private bool Busy
		{
			set
			{
				_cancelButton.Enabled = !value;
				_nextButton.Enabled = !value;
				_backButton.Enabled = !value;
			}
		}

		#region Event handlers

		/// <summary>
		/// Designer title captured in Initialize, used as the fixed prefix for GetPLNameTitleText.
		/// </summary>
		private string _origTitle;
		/// <summary>
		/// Returns the text to append to the dialog title bar to indicate
		///		the names of the source, target, and destination price
		///		lists.  This gets called after the user uses the inspect
		///		source and target instance buttons (if they get used).
		/// </summary>
		private string GetPLNameTitleText()
		{
			// With source A, target B and destination C the suffix is "    A + B >> C". When the
			// destination is the target, it is "    A >> B".
			if(_mergeInfo == null) return string.Empty;
			if(_mergeInfo.DestSameAsTarget)
			{
				return string.Format("    {0} >> {1}", 
					_mergeInfo.SourcePLName,
					_mergeInfo.TargetPLName);
			}
			return string.Format("    {0} + {1} >> {2}", 
				_mergeInfo.SourcePLName,
				_mergeInfo.TargetPLName,
				_mergeInfo.DestPLName);
		}

		/// <summary>
		/// Returns true when the current page is not a manual merge page, or when it has nothing to
		/// merge, or when the user answers Yes. Both Next and closing the form go through this
		/// check.
		/// </summary>
		private bool ContinueWithoutMerge()
		{
			// If in a merge page and can merge, continue only with confirmation
			// If can't merge, continue without confirmation
			ManualMergeControl manualMergeCtrl = _rightControl as ManualMergeControl;
			return manualMergeCtrl == null || !manualMergeCtrl.CanMerge() ||
				MessageBoxOld.YesNoQuestionNoParent(RS.PL_COMP_CONTINUE_WO_MERGE) == DialogResult.Yes;
		}

		private void _nextButton_Click(object sender, EventArgs e)
		{
			using (new Core.Sys.WaitIndicator())
			{
				// If on PriceListControl page, Save will also create all
				// the compare results
				if (_rightControl != null)
				{
					// The cast requires that every page control implements IMerge. A failed Save
					// keeps the user on the current page.
					if (!((IMerge)_rightControl).Save())
					{
						return;
					}
				
					// If they're on the PriceListControl, and it saved
					// properly then the source and target price lists
					// are filled in, so append that text to the title bar
					if(_rightControl is PriceListControl)
					{
						this.Text = _origTitle + GetPLNameTitleText();
					}

					// Saving a page can create or change compare results, so the row states are
					// recomputed before navigation.
					SetFieldStates();
				}

				if(false == ContinueWithoutMerge()) return;

				// The action is chosen by the button's current text, which SetCurrentRightControl,
				// AdvanceToNextTask, AdvanceToSubtask and AutoMergeTask set to one of these two
				// resource strings.
				if (_nextButton.Text == RS.PL_COMP_MERGE_NEXT)
				{
					AdvanceToNextTask();
				}
				else if (_nextButton.Text == RS.PL_COMP_MERGE_FINISH)
				{
					Finish();
				}

				_nextButton.Select();
			}
		}

		/// <summary>
		/// Steps backward, marking the row being left as not yet done. The loop stops at the first
		/// row that is enabled or is a selected group start page. The row reached is marked in
		/// progress and its page is rebuilt from the existing results, without rerunning the
		/// compare. AdvanceToNextTask also calls this handler when a compare run fails.
		/// </summary>
		private void _backButton_Click(object sender, EventArgs e)
		{
			using (new Core.Sys.WaitIndicator())
			{
				int task = (int)_currentTask;

				// turn off the current row on the tree
				if (task >= 0)
				{
					_orderedTasks[task].ImageIndex = TODO_ICON_NUMBER;
				}

				do
				{
					_currentTask = --_currentTask;
					task = (int)_currentTask;
				} while (!_orderedTasks[task].Enabled && !IsSelectedGroupStartPage());

				// turn on the new current row on the tree
				_orderedTasks[task].ImageIndex = IN_PROGRESS_ICON_NUMBER;

				SetCurrentRightControl();
			}
		}

		private void _cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Shows the first page (Instructions). If the form is taller than the screen's working
		/// area, it is moved 5 pixels below the area's top and made 20 pixels shorter than the
		/// area. Example: a 560-pixel area at top 0 gives Top 5 and Height 540.
		/// </summary>
		private void OnLoadForm(object sender, EventArgs e)
		{
			SetCurrentRightControl();

			Rectangle rect = Screen.GetWorkingArea(this);
			if(this.Height > rect.Height)
			{
				this.Top = rect.Top + 5;
				this.Height = rect.Height - 20;
			}
		}

		/// <summary>
		/// Hiding the tree moves the right panel to the tree's left edge and widens it by the gap;
		/// showing the tree reverses this. With the designer sizes, hiding moves the panel from 204
		/// to 8 and widens it from 705 to 901; showing places it at 8 + 188 + 8 = 204 and narrows
		/// it back to 705.
		/// </summary>
		private void OnHideTreeClick(object sender, EventArgs e)
		{
			if (_panelProgress.Visible)
			{
				_panelProgress.Visible = false;

				int dif = _rightPanel.Left - _panelProgress.Left;
				_rightPanel.Left = _panelProgress.Left;
				_rightPanel.Width += dif;

				_buttonShowHideTree.Text = RS.PL_COMP_MERGE_SHOW_TREE;
			}
			else
			{
				_panelProgress.Visible = true;

				_rightPanel.Left = _panelProgress.Right + PANEL_SPACING;

				int dif = _rightPanel.Left - _panelProgress.Left;
				_rightPanel.Width -= dif;

				_buttonShowHideTree.Text = RS.PL_COMP_MERGE_HIDE_TREE;
			}
		}

		#endregion

        /// <summary>
        /// Runs the wizard without user input. It sets AutoMergeAll on the shared state, starts
        /// from Preferences and keeps advancing until it reaches LaborMinimumsResults, then calls
        /// Finish. The loop checks _aborted before each step, so a call to Abort from a page during
        /// a step stops the run, and Finish is then skipped.
        /// </summary>
        internal void AutoMerge()
        {
            _mergeInfo.AutoMergeAll = true;
            using (new WaitIndicator())
            {
                _currentTask = Tasks.Preferences;
                while (_currentTask < Tasks.LaborMinimumsResults)
                {
                    if (_aborted)
                    {
                        return;
                    }
                    AdvanceToNextTask();
                }
            }

            if (!_aborted && _currentTask == Tasks.LaborMinimumsResults)
            {
                Finish();
            }
        }

        #region ICompareMergeDialog Members

        /// <summary>
        /// Lets a results page jump straight into one of its own sub-tasks. It returns false and
        /// changes nothing when the requested task is not a child of the current step. Otherwise
        /// the results row is marked complete, so Next will not return to it, and the sub-task
        /// becomes current.
        /// </summary>
        public bool AdvanceToSubtask(Tasks task)
        {
            if (!IsSubTask(task, _currentTask))
            {
                return false;
            }

            // Turn off the current row on the tree
            int cur = (int)_currentTask;
            if (cur >= 0)
            {
                _orderedTasks[cur].ImageIndex = COMPLETE_ICON_NUMBER;
            }

            _currentTask = task;

            _orderedTasks[(int)task].ImageIndex = IN_PROGRESS_ICON_NUMBER;

            SetCurrentRightControl();

            // We checked for disabled tasks early; and once they do the next
            // page, this is set.
            //
            // If this is the last page, this sets up the Finish button
            if (NoTasksLeft())
            {
                _nextButton.Text = RS.PL_COMP_MERGE_FINISH;
            }

            return true;
        }

        /// <summary>
        /// Selects every row of one sub-task's results for merge and marks that tree row complete
        /// without showing its page, so later Next presses skip it. It reads the group's results
        /// directly, so the group's compare must already have run. Other tasks return false and
        /// change nothing.
        /// </summary>
        public bool AutoMergeTask(Tasks task)
        {
            switch (task)
            {
                case Tasks.BurdenLabor:
                    _mergeInfo.CompareBurdenResults.LaborBurdenResults.SelectAllForMerge();
                    break;

                case Tasks.BurdenWC:
                    _mergeInfo.CompareBurdenResults.WorkersCompResults.SelectAllForMerge();
                    break;

                case Tasks.BurdenFB:
                    _mergeInfo.CompareBurdenResults.FringeBenefitsResults.SelectAllForMerge();
                    break;

                case Tasks.BurdenGL:
                    _mergeInfo.CompareBurdenResults.GeneralLiabilityResults.SelectAllForMerge();
                    break;

                case Tasks.ComponentsLab:
                    _mergeInfo.CompareComponentResults.LaborComponentResults.SelectAllForMerge();
                    break;

                case Tasks.ComponentsMat:
                    _mergeInfo.CompareComponentResults.MaterialComponentResults.SelectAllForMerge();
                    break;

                case Tasks.ComponentsEquip:
                    _mergeInfo.CompareComponentResults.EquipmentComponentResults.SelectAllForMerge();
                    break;

                case Tasks.SupEvLab:
                    _mergeInfo.CompareSupEvResults.LaborSupportingEventResults.SelectAllForMerge();
                    break;

                case Tasks.SupEvMat:
                    _mergeInfo.CompareSupEvResults.MaterialSupportingEventResults.SelectAllForMerge();
                    break;

                case Tasks.SupEvEquip:
                    _mergeInfo.CompareSupEvResults.EquipmentSupportingEventResults.SelectAllForMerge();
                    break;

                case Tasks.Items:
                    _mergeInfo.CompareItemResults.ItemCombinedResults.SelectAllForMerge();
                    break;

                case Tasks.LaborMinimums:
                    _mergeInfo.CompareLaborMinimumResults.LabMinResults.SelectAllForMerge();
                    break;

                default:
                    return false;
            }

            _orderedTasks[(int)task].ImageIndex = COMPLETE_ICON_NUMBER;

            if (NoTasksLeft())
            {
                _nextButton.Text = RS.PL_COMP_MERGE_FINISH;
            }
            return true;
        }

        /// <summary>
        /// Flags the abort for AutoMerge and closes the dialog with Cancel. FormClosing may still
        /// ask before the close goes through.
        /// </summary>
        public void Abort()
        {
            _aborted = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #region API for Summary Report

        public void SetPrintButtonVisible(bool visible)
        {
            _printButton.Visible = visible;
        }

        private void _printButton_Click(object sender, EventArgs e)
        {
            if (PrintButtonClicked != null)
            {
                PrintButtonClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ICompareMergeDialog Members


        /// <summary>
        /// Both properties pass through to the shared merge state, so callers can read the outcome
        /// after the dialog has closed.
        /// </summary>
        public bool CreatedNewPL
        {
            get { return _mergeInfo.CreatedNewPL; }
        }

        public PLDoc NewPLDoc
        {
            get { return _mergeInfo.NewPLDoc; }
        }


        #endregion

        /// <summary>
        /// Every close path, including Cancel, Finish, Abort and the title bar, is cancelled here
        /// if the user declines to leave a manual merge page that still has rows to merge.
        /// </summary>
        private void CompareMergeDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!ContinueWithoutMerge())
            {
                e.Cancel = true;
            }
        }
	}
}
