/*
 * Shows the comparison results for one section of a merge and lets the user open or auto-merge
 * each category in it. The designer builds five panes (burden, component, supporting event, items,
 * labor minimum), all hidden and disabled. Initialize then shows only the pane for the chosen
 * ResultsSection, moves it to the top slot, sizes the results pane around it, and fills its count
 * labels from the MergeProgressInfo. Every View and Automatic Merge link carries a
 * CompareMergeDialog.Tasks value in its Tag, and both click handlers pass that value to the
 * ICompareMergeDialog parent. Initialize must therefore run before any link can be clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.UI;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// A user control that reports results and forwards link clicks. Save holds no state of its own
	/// to write.
	/// </summary>
	public class CompareResultsControl : System.Windows.Forms.UserControl, IMerge
	{
		/// <summary>
		/// Added above and below the visible pane when the results pane is resized. For example,
		/// the 134-pixel burden pane gives a results pane of 134 + 24*2 = 182.
		/// </summary>
		private const int VERTICAL_RES_PANE_MARGIN = 24;

		/// <summary>
		/// The large heading, centered over _resultsPane by AlignControls.
		/// </summary>
		private System.Windows.Forms.Label _topLabel;
		private System.Windows.Forms.Panel _burdenPane;
		private System.Windows.Forms.LinkLabel _workersCompMerge;
		private System.Windows.Forms.LinkLabel _fringeBenefitsMerge;
		private System.Windows.Forms.LinkLabel _laborTaxesMerge;
		/// <summary>
		/// The Core.UI.Line fields draw the gray grid around each pane's rows; they take no input.
		/// </summary>
		private Core.UI.Line line9;
		private System.Windows.Forms.LinkLabel _workersCompView;
		private System.Windows.Forms.LinkLabel _fringeBenefitsView;
		private System.Windows.Forms.LinkLabel _laborTaxesView;
		private Core.UI.Line line8;
		private System.Windows.Forms.Label _workersCompCount;
		private System.Windows.Forms.Label _fringeBenefitsCount;
		private System.Windows.Forms.Label _laborTaxesCount;
		private Core.UI.Line line7;
		private System.Windows.Forms.Label _workersCompLabel;
		private System.Windows.Forms.Label _fringeBenefitsLabel;
		private System.Windows.Forms.Label _laborTaxesLabel;
		private Core.UI.Line line6;
		private Core.UI.Line line5;
		private Core.UI.Line line4;
		private Core.UI.Line line3;
		private Core.UI.Line line2;
		private Core.UI.Line line1;
		private System.Windows.Forms.Label _burdenComparisonLabel;
		private System.Windows.Forms.Panel _componentPane;
		private System.Windows.Forms.LinkLabel _equCmpMerge;
		private System.Windows.Forms.LinkLabel _matCmpMerge;
		private System.Windows.Forms.LinkLabel _labCmpMerge;
		private Core.UI.Line line10;
		private System.Windows.Forms.LinkLabel _equCmpView;
		private System.Windows.Forms.LinkLabel _matCmpView;
		private System.Windows.Forms.LinkLabel _labCmpView;
		private Core.UI.Line line11;
		private System.Windows.Forms.Label _equCmpCount;
		private System.Windows.Forms.Label _matCmpCount;
		private System.Windows.Forms.Label _labCmpCount;
		private Core.UI.Line line12;
		private System.Windows.Forms.Label _equCmpLabel;
		private System.Windows.Forms.Label _matCmpLabel;
		private System.Windows.Forms.Label _labCmpLabel;
		private Core.UI.Line line13;
		private Core.UI.Line line14;
		private Core.UI.Line line15;
		private Core.UI.Line line16;
		private Core.UI.Line line17;
		private Core.UI.Line line18;
		private System.Windows.Forms.Label _componentComparisonLabel;
		private System.Windows.Forms.Panel _supportingEventPane;
		private System.Windows.Forms.LinkLabel _equSptMerge;
		private System.Windows.Forms.LinkLabel _matSptMerge;
		private System.Windows.Forms.LinkLabel _labSptMerge;
		private Core.UI.Line line19;
		private System.Windows.Forms.LinkLabel _equSptView;
		private System.Windows.Forms.LinkLabel _matSptView;
		private System.Windows.Forms.LinkLabel _labSptView;
		private Core.UI.Line line20;
		private System.Windows.Forms.Label _equSptCount;
		private System.Windows.Forms.Label _matSptCount;
		private System.Windows.Forms.Label _labSptCount;
		private Core.UI.Line line21;
		private System.Windows.Forms.Label _equSptLabel;
		private System.Windows.Forms.Label _matSptLabel;
		private System.Windows.Forms.Label _labSptLabel;
		private Core.UI.Line line22;
		private Core.UI.Line line23;
		private Core.UI.Line line24;
		private Core.UI.Line line25;
		private Core.UI.Line line26;
		private Core.UI.Line line27;
		private System.Windows.Forms.Label _supportingEventComparisonLabel;
		private System.Windows.Forms.Panel _itemsPane;
		private System.Windows.Forms.LinkLabel _itemsMerge;
		private Core.UI.Line line28;
		private System.Windows.Forms.LinkLabel _itemsView;
		private Core.UI.Line line29;
		private System.Windows.Forms.Label _itemsCount;
		private Core.UI.Line line30;
		private System.Windows.Forms.Label _itemsLabel;
		private Core.UI.Line line31;
		private Core.UI.Line line33;
		private Core.UI.Line line35;
		private Core.UI.Line line36;
		private System.Windows.Forms.Label _itemComparisonLabel;
		/// <summary>
		/// Holds all five section panes; its height is recomputed for whichever pane is shown.
		/// </summary>
		private System.Windows.Forms.Panel _resultsPane;
		private Core.UI.Line line32;
		private System.Windows.Forms.LinkLabel _generalLiabilityMerge;
		private System.Windows.Forms.LinkLabel _generalLiabilityView;
		private System.Windows.Forms.Label _generalLiabilityCount;
		private System.Windows.Forms.Label _generalLiabilityLabel;
		private System.Windows.Forms.Panel _laborMinimumPane;
		private System.Windows.Forms.LinkLabel _laborMinimumsMerge;
		private Core.UI.Line line34;
		private System.Windows.Forms.LinkLabel _laborMinimumsView;
		private Core.UI.Line line37;
		private System.Windows.Forms.Label _laborMinimumsCount;
		private Core.UI.Line line38;
		private System.Windows.Forms.Label _laborMinimumsLabel;
		private Core.UI.Line line39;
		private Core.UI.Line line40;
		private Core.UI.Line line41;
		private Core.UI.Line line42;
		private System.Windows.Forms.Label _LaborMinimumComparisonLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CompareResultsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Ensure the replacement has been done in this user control.
			Core.UI.LanguageReplacer.Replace(this);
			
		}

        /// <summary>
        /// These three fields are null or default until Initialize assigns them. The SetFormFor
        /// methods and the click handlers read them without checking.
        /// </summary>
        private MergeProgressInfo _mergeInfo = null;
        private ResultsSection _resultsSection;
        private ICompareMergeDialog _parent = null;

        /// <summary>
        /// Picks the single pane FillFields shows. Items is reached through the switch's default
        /// branch rather than its own case.
        /// </summary>
        public enum ResultsSection
        {
            Burden,
            Components,
            SupportingEvents,
            LaborMinimums,
			Items
        }

        /// <summary>
        /// Tags are set before FillFields enables a pane, so any link that becomes clickable
        /// already carries its task. AlignControls runs last, after FillFields has changed the
        /// results pane's height.
        /// </summary>
        public void Initialize(MergeProgressInfo mergeInfo, ResultsSection section, ICompareMergeDialog parent)
        {
            _parent = parent;
            _mergeInfo = mergeInfo;
            _resultsSection = section;
            SetLinkTags();
            FillFields();
            AlignControls();
        }

		/// <summary>
		/// Centers only _topLabel, relative to _resultsPane, using CenterAlign.
		/// </summary>
		private void AlignControls()
		{
			Core.UI.MiscUI.AlignControls(_resultsPane, new Control[] { _topLabel }, Core.UI.AlignType.CenterAlign);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true. The base class disposes
			// the child controls either way.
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
		private void InitializeComponent() {
			this.components = null;
			this._topLabel = new System.Windows.Forms.Label();
			this._resultsPane = new System.Windows.Forms.Panel();
			this._itemsPane = new System.Windows.Forms.Panel();
			this._itemsMerge = new System.Windows.Forms.LinkLabel();
			this.line28 = new Core.UI.Line();
			this._itemsView = new System.Windows.Forms.LinkLabel();
			this.line29 = new Core.UI.Line();
			this._itemsCount = new System.Windows.Forms.Label();
			this.line30 = new Core.UI.Line();
			this._itemsLabel = new System.Windows.Forms.Label();
			this.line31 = new Core.UI.Line();
			this.line33 = new Core.UI.Line();
			this.line35 = new Core.UI.Line();
			this.line36 = new Core.UI.Line();
			this._itemComparisonLabel = new System.Windows.Forms.Label();
			this._supportingEventPane = new System.Windows.Forms.Panel();
			this._equSptMerge = new System.Windows.Forms.LinkLabel();
			this._matSptMerge = new System.Windows.Forms.LinkLabel();
			this._labSptMerge = new System.Windows.Forms.LinkLabel();
			this.line19 = new Core.UI.Line();
			this._equSptView = new System.Windows.Forms.LinkLabel();
			this._matSptView = new System.Windows.Forms.LinkLabel();
			this._labSptView = new System.Windows.Forms.LinkLabel();
			this.line20 = new Core.UI.Line();
			this._equSptCount = new System.Windows.Forms.Label();
			this._matSptCount = new System.Windows.Forms.Label();
			this._labSptCount = new System.Windows.Forms.Label();
			this.line21 = new Core.UI.Line();
			this._equSptLabel = new System.Windows.Forms.Label();
			this._matSptLabel = new System.Windows.Forms.Label();
			this._labSptLabel = new System.Windows.Forms.Label();
			this.line22 = new Core.UI.Line();
			this.line23 = new Core.UI.Line();
			this.line24 = new Core.UI.Line();
			this.line25 = new Core.UI.Line();
			this.line26 = new Core.UI.Line();
			this.line27 = new Core.UI.Line();
			this._supportingEventComparisonLabel = new System.Windows.Forms.Label();
			this._componentPane = new System.Windows.Forms.Panel();
			this._equCmpMerge = new System.Windows.Forms.LinkLabel();
			this._matCmpMerge = new System.Windows.Forms.LinkLabel();
			this._labCmpMerge = new System.Windows.Forms.LinkLabel();
			this.line10 = new Core.UI.Line();
			this._equCmpView = new System.Windows.Forms.LinkLabel();
			this._matCmpView = new System.Windows.Forms.LinkLabel();
			this._labCmpView = new System.Windows.Forms.LinkLabel();
			this.line11 = new Core.UI.Line();
			this._equCmpCount = new System.Windows.Forms.Label();
			this._matCmpCount = new System.Windows.Forms.Label();
			this._labCmpCount = new System.Windows.Forms.Label();
			this.line12 = new Core.UI.Line();
			this._equCmpLabel = new System.Windows.Forms.Label();
			this._matCmpLabel = new System.Windows.Forms.Label();
			this._labCmpLabel = new System.Windows.Forms.Label();
			this.line13 = new Core.UI.Line();
			this.line14 = new Core.UI.Line();
			this.line15 = new Core.UI.Line();
			this.line16 = new Core.UI.Line();
			this.line17 = new Core.UI.Line();
			this.line18 = new Core.UI.Line();
			this._componentComparisonLabel = new System.Windows.Forms.Label();
			this._burdenPane = new System.Windows.Forms.Panel();
			this._generalLiabilityMerge = new System.Windows.Forms.LinkLabel();
			this._generalLiabilityView = new System.Windows.Forms.LinkLabel();
			this._generalLiabilityCount = new System.Windows.Forms.Label();
			this._generalLiabilityLabel = new System.Windows.Forms.Label();
			this.line32 = new Core.UI.Line();
			this._workersCompMerge = new System.Windows.Forms.LinkLabel();
			this._fringeBenefitsMerge = new System.Windows.Forms.LinkLabel();
			this._laborTaxesMerge = new System.Windows.Forms.LinkLabel();
			this.line9 = new Core.UI.Line();
			this._workersCompView = new System.Windows.Forms.LinkLabel();
			this._fringeBenefitsView = new System.Windows.Forms.LinkLabel();
			this._laborTaxesView = new System.Windows.Forms.LinkLabel();
			this.line8 = new Core.UI.Line();
			this._workersCompCount = new System.Windows.Forms.Label();
			this._fringeBenefitsCount = new System.Windows.Forms.Label();
			this._laborTaxesCount = new System.Windows.Forms.Label();
			this.line7 = new Core.UI.Line();
			this._workersCompLabel = new System.Windows.Forms.Label();
			this._fringeBenefitsLabel = new System.Windows.Forms.Label();
			this._laborTaxesLabel = new System.Windows.Forms.Label();
			this.line6 = new Core.UI.Line();
			this.line5 = new Core.UI.Line();
			this.line4 = new Core.UI.Line();
			this.line3 = new Core.UI.Line();
			this.line2 = new Core.UI.Line();
			this.line1 = new Core.UI.Line();
			this._burdenComparisonLabel = new System.Windows.Forms.Label();
			this._laborMinimumPane = new System.Windows.Forms.Panel();
			this._laborMinimumsMerge = new System.Windows.Forms.LinkLabel();
			this.line34 = new Core.UI.Line();
			this._laborMinimumsView = new System.Windows.Forms.LinkLabel();
			this.line37 = new Core.UI.Line();
			this._laborMinimumsCount = new System.Windows.Forms.Label();
			this.line38 = new Core.UI.Line();
			this._laborMinimumsLabel = new System.Windows.Forms.Label();
			this.line39 = new Core.UI.Line();
			this.line40 = new Core.UI.Line();
			this.line41 = new Core.UI.Line();
			this.line42 = new Core.UI.Line();
			this._LaborMinimumComparisonLabel = new System.Windows.Forms.Label();
			this._resultsPane.SuspendLayout();
			this._itemsPane.SuspendLayout();
			this._supportingEventPane.SuspendLayout();
			this._componentPane.SuspendLayout();
			this._burdenPane.SuspendLayout();
			this._laborMinimumPane.SuspendLayout();
			this.SuspendLayout();
			// 
			// _topLabel
			// 
			this._topLabel.AutoSize = true;
			this._topLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._topLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._topLabel.Location = new System.Drawing.Point(232, 16);
			this._topLabel.Name = "_topLabel";
			this._topLabel.Size = new System.Drawing.Size(248, 29);
			this._topLabel.TabIndex = 0;
			this._topLabel.Text = "Comparison Results";
			// 
			// _resultsPane
			// 
			this._resultsPane.BackColor = System.Drawing.SystemColors.Window;
			this._resultsPane.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._resultsPane.Controls.Add(this._laborMinimumPane);
			this._resultsPane.Controls.Add(this._itemsPane);
			this._resultsPane.Controls.Add(this._supportingEventPane);
			this._resultsPane.Controls.Add(this._componentPane);
			this._resultsPane.Controls.Add(this._burdenPane);
			this._resultsPane.Location = new System.Drawing.Point(8, 56);
			this._resultsPane.Name = "_resultsPane";
			this._resultsPane.Size = new System.Drawing.Size(688, 560);
			this._resultsPane.TabIndex = 1;
			// 
			// _itemsPane
			// 
			this._itemsPane.Controls.Add(this._itemsMerge);
			this._itemsPane.Controls.Add(this.line28);
			this._itemsPane.Controls.Add(this._itemsView);
			this._itemsPane.Controls.Add(this.line29);
			this._itemsPane.Controls.Add(this._itemsCount);
			this._itemsPane.Controls.Add(this.line30);
			this._itemsPane.Controls.Add(this._itemsLabel);
			this._itemsPane.Controls.Add(this.line31);
			this._itemsPane.Controls.Add(this.line33);
			this._itemsPane.Controls.Add(this.line35);
			this._itemsPane.Controls.Add(this.line36);
			this._itemsPane.Controls.Add(this._itemComparisonLabel);
			this._itemsPane.Enabled = false;
			this._itemsPane.Location = new System.Drawing.Point(8, 390);
			this._itemsPane.Name = "_itemsPane";
			this._itemsPane.Size = new System.Drawing.Size(672, 72);
			this._itemsPane.TabIndex = 88;
			this._itemsPane.Visible = false;
			// 
			// _itemsMerge
			// 
			this._itemsMerge.AutoSize = true;
			this._itemsMerge.Location = new System.Drawing.Point(538, 40);
			this._itemsMerge.Name = "_itemsMerge";
			this._itemsMerge.Size = new System.Drawing.Size(87, 13);
			this._itemsMerge.TabIndex = 20;
			this._itemsMerge.TabStop = true;
			this._itemsMerge.Text = "Automatic Merge";
			this._itemsMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// line28
			// 
			this.line28.LineColor = System.Drawing.Color.Gray;
			this.line28.Location = new System.Drawing.Point(532, 34);
			this.line28.Name = "line28";
			this.line28.Size = new System.Drawing.Size(1, 24);
			this.line28.TabIndex = 96;
			this.line28.TabStop = false;
			// 
			// _itemsView
			// 
			this._itemsView.AutoSize = true;
			this._itemsView.Location = new System.Drawing.Point(470, 40);
			this._itemsView.Name = "_itemsView";
			this._itemsView.Size = new System.Drawing.Size(30, 13);
			this._itemsView.TabIndex = 19;
			this._itemsView.TabStop = true;
			this._itemsView.Text = "View";
			this._itemsView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// line29
			// 
			this.line29.LineColor = System.Drawing.Color.Gray;
			this.line29.Location = new System.Drawing.Point(464, 34);
			this.line29.Name = "line29";
			this.line29.Size = new System.Drawing.Size(1, 24);
			this.line29.TabIndex = 95;
			this.line29.TabStop = false;
			// 
			// _itemsCount
			// 
			this._itemsCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemsCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._itemsCount.Location = new System.Drawing.Point(252, 40);
			this._itemsCount.Name = "_itemsCount";
			this._itemsCount.Size = new System.Drawing.Size(204, 16);
			this._itemsCount.TabIndex = 88;
			this._itemsCount.Text = "(99999  Items Found)";
			// 
			// line30
			// 
			this.line30.LineColor = System.Drawing.Color.Gray;
			this.line30.Location = new System.Drawing.Point(246, 34);
			this.line30.Name = "line30";
			this.line30.Size = new System.Drawing.Size(1, 24);
			this.line30.TabIndex = 94;
			this.line30.TabStop = false;
			// 
			// _itemsLabel
			// 
			this._itemsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._itemsLabel.Location = new System.Drawing.Point(24, 40);
			this._itemsLabel.Name = "_itemsLabel";
			this._itemsLabel.Size = new System.Drawing.Size(220, 16);
			this._itemsLabel.TabIndex = 86;
			this._itemsLabel.Text = "Items";
			// 
			// line31
			// 
			this.line31.LineColor = System.Drawing.Color.Gray;
			this.line31.Location = new System.Drawing.Point(662, 34);
			this.line31.Name = "line31";
			this.line31.Size = new System.Drawing.Size(1, 24);
			this.line31.TabIndex = 93;
			this.line31.TabStop = false;
			// 
			// line33
			// 
			this.line33.LineColor = System.Drawing.Color.Gray;
			this.line33.Location = new System.Drawing.Point(18, 34);
			this.line33.Name = "line33";
			this.line33.Size = new System.Drawing.Size(1, 24);
			this.line33.TabIndex = 91;
			this.line33.TabStop = false;
			// 
			// line35
			// 
			this.line35.LineColor = System.Drawing.Color.Gray;
			this.line35.Location = new System.Drawing.Point(18, 58);
			this.line35.Name = "line35";
			this.line35.Size = new System.Drawing.Size(644, 1);
			this.line35.TabIndex = 89;
			this.line35.TabStop = false;
			// 
			// line36
			// 
			this.line36.LineColor = System.Drawing.Color.Gray;
			this.line36.Location = new System.Drawing.Point(18, 34);
			this.line36.Name = "line36";
			this.line36.Size = new System.Drawing.Size(644, 1);
			this.line36.TabIndex = 87;
			this.line36.TabStop = false;
			// 
			// _itemComparisonLabel
			// 
			this._itemComparisonLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemComparisonLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._itemComparisonLabel.Location = new System.Drawing.Point(2, 2);
			this._itemComparisonLabel.Name = "_itemComparisonLabel";
			this._itemComparisonLabel.Size = new System.Drawing.Size(540, 23);
			this._itemComparisonLabel.TabIndex = 85;
			this._itemComparisonLabel.Text = "Items Comparison";
			// 
			// _supportingEventPane
			// 
			this._supportingEventPane.Controls.Add(this._equSptMerge);
			this._supportingEventPane.Controls.Add(this._matSptMerge);
			this._supportingEventPane.Controls.Add(this._labSptMerge);
			this._supportingEventPane.Controls.Add(this.line19);
			this._supportingEventPane.Controls.Add(this._equSptView);
			this._supportingEventPane.Controls.Add(this._matSptView);
			this._supportingEventPane.Controls.Add(this._labSptView);
			this._supportingEventPane.Controls.Add(this.line20);
			this._supportingEventPane.Controls.Add(this._equSptCount);
			this._supportingEventPane.Controls.Add(this._matSptCount);
			this._supportingEventPane.Controls.Add(this._labSptCount);
			this._supportingEventPane.Controls.Add(this.line21);
			this._supportingEventPane.Controls.Add(this._equSptLabel);
			this._supportingEventPane.Controls.Add(this._matSptLabel);
			this._supportingEventPane.Controls.Add(this._labSptLabel);
			this._supportingEventPane.Controls.Add(this.line22);
			this._supportingEventPane.Controls.Add(this.line23);
			this._supportingEventPane.Controls.Add(this.line24);
			this._supportingEventPane.Controls.Add(this.line25);
			this._supportingEventPane.Controls.Add(this.line26);
			this._supportingEventPane.Controls.Add(this.line27);
			this._supportingEventPane.Controls.Add(this._supportingEventComparisonLabel);
			this._supportingEventPane.Enabled = false;
			this._supportingEventPane.Location = new System.Drawing.Point(8, 266);
			this._supportingEventPane.Name = "_supportingEventPane";
			this._supportingEventPane.Size = new System.Drawing.Size(672, 108);
			this._supportingEventPane.TabIndex = 87;
			this._supportingEventPane.Visible = false;
			// 
			// _equSptMerge
			// 
			this._equSptMerge.AutoSize = true;
			this._equSptMerge.Location = new System.Drawing.Point(538, 88);
			this._equSptMerge.Name = "_equSptMerge";
			this._equSptMerge.Size = new System.Drawing.Size(87, 13);
			this._equSptMerge.TabIndex = 18;
			this._equSptMerge.TabStop = true;
			this._equSptMerge.Text = "Automatic Merge";
			this._equSptMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// _matSptMerge
			// 
			this._matSptMerge.AutoSize = true;
			this._matSptMerge.Location = new System.Drawing.Point(538, 64);
			this._matSptMerge.Name = "_matSptMerge";
			this._matSptMerge.Size = new System.Drawing.Size(87, 13);
			this._matSptMerge.TabIndex = 16;
			this._matSptMerge.TabStop = true;
			this._matSptMerge.Text = "Automatic Merge";
			this._matSptMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// _labSptMerge
			// 
			this._labSptMerge.AutoSize = true;
			this._labSptMerge.Location = new System.Drawing.Point(538, 40);
			this._labSptMerge.Name = "_labSptMerge";
			this._labSptMerge.Size = new System.Drawing.Size(87, 13);
			this._labSptMerge.TabIndex = 14;
			this._labSptMerge.TabStop = true;
			this._labSptMerge.Text = "Automatic Merge";
			this._labSptMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// line19
			// 
			this.line19.LineColor = System.Drawing.Color.Gray;
			this.line19.Location = new System.Drawing.Point(532, 34);
			this.line19.Name = "line19";
			this.line19.Size = new System.Drawing.Size(1, 72);
			this.line19.TabIndex = 84;
			this.line19.TabStop = false;
			// 
			// _equSptView
			// 
			this._equSptView.AutoSize = true;
			this._equSptView.Location = new System.Drawing.Point(470, 88);
			this._equSptView.Name = "_equSptView";
			this._equSptView.Size = new System.Drawing.Size(30, 13);
			this._equSptView.TabIndex = 17;
			this._equSptView.TabStop = true;
			this._equSptView.Text = "View";
			this._equSptView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// _matSptView
			// 
			this._matSptView.AutoSize = true;
			this._matSptView.Location = new System.Drawing.Point(470, 64);
			this._matSptView.Name = "_matSptView";
			this._matSptView.Size = new System.Drawing.Size(30, 13);
			this._matSptView.TabIndex = 15;
			this._matSptView.TabStop = true;
			this._matSptView.Text = "View";
			this._matSptView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// _labSptView
			// 
			this._labSptView.AutoSize = true;
			this._labSptView.Location = new System.Drawing.Point(470, 40);
			this._labSptView.Name = "_labSptView";
			this._labSptView.Size = new System.Drawing.Size(30, 13);
			this._labSptView.TabIndex = 13;
			this._labSptView.TabStop = true;
			this._labSptView.Text = "View";
			this._labSptView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// line20
			// 
			this.line20.LineColor = System.Drawing.Color.Gray;
			this.line20.Location = new System.Drawing.Point(464, 34);
			this.line20.Name = "line20";
			this.line20.Size = new System.Drawing.Size(1, 72);
			this.line20.TabIndex = 83;
			this.line20.TabStop = false;
			// 
			// _equSptCount
			// 
			this._equSptCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._equSptCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._equSptCount.Location = new System.Drawing.Point(252, 88);
			this._equSptCount.Name = "_equSptCount";
			this._equSptCount.Size = new System.Drawing.Size(204, 16);
			this._equSptCount.TabIndex = 79;
			this._equSptCount.Text = "(99999  Items Found)";
			// 
			// _matSptCount
			// 
			this._matSptCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._matSptCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._matSptCount.Location = new System.Drawing.Point(252, 64);
			this._matSptCount.Name = "_matSptCount";
			this._matSptCount.Size = new System.Drawing.Size(204, 16);
			this._matSptCount.TabIndex = 75;
			this._matSptCount.Text = "(99999  Items Found)";
			// 
			// _labSptCount
			// 
			this._labSptCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labSptCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labSptCount.Location = new System.Drawing.Point(252, 40);
			this._labSptCount.Name = "_labSptCount";
			this._labSptCount.Size = new System.Drawing.Size(204, 16);
			this._labSptCount.TabIndex = 66;
			this._labSptCount.Text = "(99999  Items Found)";
			// 
			// line21
			// 
			this.line21.LineColor = System.Drawing.Color.Gray;
			this.line21.Location = new System.Drawing.Point(246, 34);
			this.line21.Name = "line21";
			this.line21.Size = new System.Drawing.Size(1, 72);
			this.line21.TabIndex = 80;
			this.line21.TabStop = false;
			// 
			// _equSptLabel
			// 
			this._equSptLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._equSptLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._equSptLabel.Location = new System.Drawing.Point(24, 88);
			this._equSptLabel.Name = "_equSptLabel";
			this._equSptLabel.Size = new System.Drawing.Size(220, 16);
			this._equSptLabel.TabIndex = 78;
			this._equSptLabel.Text = "Equipment";
			// 
			// _matSptLabel
			// 
			this._matSptLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._matSptLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._matSptLabel.Location = new System.Drawing.Point(24, 64);
			this._matSptLabel.Name = "_matSptLabel";
			this._matSptLabel.Size = new System.Drawing.Size(220, 16);
			this._matSptLabel.TabIndex = 72;
			this._matSptLabel.Text = "Material";
			// 
			// _labSptLabel
			// 
			this._labSptLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labSptLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labSptLabel.Location = new System.Drawing.Point(24, 40);
			this._labSptLabel.Name = "_labSptLabel";
			this._labSptLabel.Size = new System.Drawing.Size(220, 16);
			this._labSptLabel.TabIndex = 64;
			this._labSptLabel.Text = "Labor";
			// 
			// line22
			// 
			this.line22.LineColor = System.Drawing.Color.Gray;
			this.line22.Location = new System.Drawing.Point(662, 34);
			this.line22.Name = "line22";
			this.line22.Size = new System.Drawing.Size(1, 72);
			this.line22.TabIndex = 74;
			this.line22.TabStop = false;
			// 
			// line23
			// 
			this.line23.LineColor = System.Drawing.Color.Gray;
			this.line23.Location = new System.Drawing.Point(18, 106);
			this.line23.Name = "line23";
			this.line23.Size = new System.Drawing.Size(644, 1);
			this.line23.TabIndex = 73;
			this.line23.TabStop = false;
			// 
			// line24
			// 
			this.line24.LineColor = System.Drawing.Color.Gray;
			this.line24.Location = new System.Drawing.Point(18, 34);
			this.line24.Name = "line24";
			this.line24.Size = new System.Drawing.Size(1, 72);
			this.line24.TabIndex = 70;
			this.line24.TabStop = false;
			// 
			// line25
			// 
			this.line25.LineColor = System.Drawing.Color.Gray;
			this.line25.Location = new System.Drawing.Point(18, 82);
			this.line25.Name = "line25";
			this.line25.Size = new System.Drawing.Size(644, 1);
			this.line25.TabIndex = 68;
			this.line25.TabStop = false;
			// 
			// line26
			// 
			this.line26.LineColor = System.Drawing.Color.Gray;
			this.line26.Location = new System.Drawing.Point(18, 58);
			this.line26.Name = "line26";
			this.line26.Size = new System.Drawing.Size(644, 1);
			this.line26.TabIndex = 67;
			this.line26.TabStop = false;
			// 
			// line27
			// 
			this.line27.LineColor = System.Drawing.Color.Gray;
			this.line27.Location = new System.Drawing.Point(18, 34);
			this.line27.Name = "line27";
			this.line27.Size = new System.Drawing.Size(644, 1);
			this.line27.TabIndex = 65;
			this.line27.TabStop = false;
			// 
			// _supportingEventComparisonLabel
			// 
			this._supportingEventComparisonLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._supportingEventComparisonLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._supportingEventComparisonLabel.Location = new System.Drawing.Point(2, 2);
			this._supportingEventComparisonLabel.Name = "_supportingEventComparisonLabel";
			this._supportingEventComparisonLabel.Size = new System.Drawing.Size(540, 23);
			this._supportingEventComparisonLabel.TabIndex = 63;
			this._supportingEventComparisonLabel.Text = "Supporting Event Comparison";
			// 
			// _componentPane
			// 
			this._componentPane.Controls.Add(this._equCmpMerge);
			this._componentPane.Controls.Add(this._matCmpMerge);
			this._componentPane.Controls.Add(this._labCmpMerge);
			this._componentPane.Controls.Add(this.line10);
			this._componentPane.Controls.Add(this._equCmpView);
			this._componentPane.Controls.Add(this._matCmpView);
			this._componentPane.Controls.Add(this._labCmpView);
			this._componentPane.Controls.Add(this.line11);
			this._componentPane.Controls.Add(this._equCmpCount);
			this._componentPane.Controls.Add(this._matCmpCount);
			this._componentPane.Controls.Add(this._labCmpCount);
			this._componentPane.Controls.Add(this.line12);
			this._componentPane.Controls.Add(this._equCmpLabel);
			this._componentPane.Controls.Add(this._matCmpLabel);
			this._componentPane.Controls.Add(this._labCmpLabel);
			this._componentPane.Controls.Add(this.line13);
			this._componentPane.Controls.Add(this.line14);
			this._componentPane.Controls.Add(this.line15);
			this._componentPane.Controls.Add(this.line16);
			this._componentPane.Controls.Add(this.line17);
			this._componentPane.Controls.Add(this.line18);
			this._componentPane.Controls.Add(this._componentComparisonLabel);
			this._componentPane.Enabled = false;
			this._componentPane.Location = new System.Drawing.Point(8, 148);
			this._componentPane.Name = "_componentPane";
			this._componentPane.Size = new System.Drawing.Size(672, 108);
			this._componentPane.TabIndex = 86;
			this._componentPane.Visible = false;
			// 
			// _equCmpMerge
			// 
			this._equCmpMerge.AutoSize = true;
			this._equCmpMerge.Location = new System.Drawing.Point(538, 88);
			this._equCmpMerge.Name = "_equCmpMerge";
			this._equCmpMerge.Size = new System.Drawing.Size(87, 13);
			this._equCmpMerge.TabIndex = 12;
			this._equCmpMerge.TabStop = true;
			this._equCmpMerge.Text = "Automatic Merge";
			this._equCmpMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// _matCmpMerge
			// 
			this._matCmpMerge.AutoSize = true;
			this._matCmpMerge.Location = new System.Drawing.Point(538, 64);
			this._matCmpMerge.Name = "_matCmpMerge";
			this._matCmpMerge.Size = new System.Drawing.Size(87, 13);
			this._matCmpMerge.TabIndex = 10;
			this._matCmpMerge.TabStop = true;
			this._matCmpMerge.Text = "Automatic Merge";
			this._matCmpMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// _labCmpMerge
			// 
			this._labCmpMerge.AutoSize = true;
			this._labCmpMerge.Location = new System.Drawing.Point(538, 40);
			this._labCmpMerge.Name = "_labCmpMerge";
			this._labCmpMerge.Size = new System.Drawing.Size(87, 13);
			this._labCmpMerge.TabIndex = 8;
			this._labCmpMerge.TabStop = true;
			this._labCmpMerge.Text = "Automatic Merge";
			this._labCmpMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// line10
			// 
			this.line10.LineColor = System.Drawing.Color.Gray;
			this.line10.Location = new System.Drawing.Point(532, 34);
			this.line10.Name = "line10";
			this.line10.Size = new System.Drawing.Size(1, 72);
			this.line10.TabIndex = 62;
			this.line10.TabStop = false;
			// 
			// _equCmpView
			// 
			this._equCmpView.AutoSize = true;
			this._equCmpView.Location = new System.Drawing.Point(470, 88);
			this._equCmpView.Name = "_equCmpView";
			this._equCmpView.Size = new System.Drawing.Size(30, 13);
			this._equCmpView.TabIndex = 11;
			this._equCmpView.TabStop = true;
			this._equCmpView.Text = "View";
			this._equCmpView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// _matCmpView
			// 
			this._matCmpView.AutoSize = true;
			this._matCmpView.Location = new System.Drawing.Point(470, 64);
			this._matCmpView.Name = "_matCmpView";
			this._matCmpView.Size = new System.Drawing.Size(30, 13);
			this._matCmpView.TabIndex = 9;
			this._matCmpView.TabStop = true;
			this._matCmpView.Text = "View";
			this._matCmpView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// _labCmpView
			// 
			this._labCmpView.AutoSize = true;
			this._labCmpView.Location = new System.Drawing.Point(470, 40);
			this._labCmpView.Name = "_labCmpView";
			this._labCmpView.Size = new System.Drawing.Size(30, 13);
			this._labCmpView.TabIndex = 7;
			this._labCmpView.TabStop = true;
			this._labCmpView.Text = "View";
			this._labCmpView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// line11
			// 
			this.line11.LineColor = System.Drawing.Color.Gray;
			this.line11.Location = new System.Drawing.Point(464, 34);
			this.line11.Name = "line11";
			this.line11.Size = new System.Drawing.Size(1, 72);
			this.line11.TabIndex = 61;
			this.line11.TabStop = false;
			// 
			// _equCmpCount
			// 
			this._equCmpCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._equCmpCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._equCmpCount.Location = new System.Drawing.Point(252, 88);
			this._equCmpCount.Name = "_equCmpCount";
			this._equCmpCount.Size = new System.Drawing.Size(204, 16);
			this._equCmpCount.TabIndex = 57;
			this._equCmpCount.Text = "(99999  Items Found)";
			// 
			// _matCmpCount
			// 
			this._matCmpCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._matCmpCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._matCmpCount.Location = new System.Drawing.Point(252, 64);
			this._matCmpCount.Name = "_matCmpCount";
			this._matCmpCount.Size = new System.Drawing.Size(204, 16);
			this._matCmpCount.TabIndex = 53;
			this._matCmpCount.Text = "(99999  Items Found)";
			// 
			// _labCmpCount
			// 
			this._labCmpCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labCmpCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labCmpCount.Location = new System.Drawing.Point(252, 40);
			this._labCmpCount.Name = "_labCmpCount";
			this._labCmpCount.Size = new System.Drawing.Size(204, 16);
			this._labCmpCount.TabIndex = 44;
			this._labCmpCount.Text = "(99999  Items Found)";
			// 
			// line12
			// 
			this.line12.LineColor = System.Drawing.Color.Gray;
			this.line12.Location = new System.Drawing.Point(246, 34);
			this.line12.Name = "line12";
			this.line12.Size = new System.Drawing.Size(1, 72);
			this.line12.TabIndex = 58;
			this.line12.TabStop = false;
			// 
			// _equCmpLabel
			// 
			this._equCmpLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._equCmpLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._equCmpLabel.Location = new System.Drawing.Point(24, 88);
			this._equCmpLabel.Name = "_equCmpLabel";
			this._equCmpLabel.Size = new System.Drawing.Size(220, 16);
			this._equCmpLabel.TabIndex = 56;
			this._equCmpLabel.Text = "Equipment";
			// 
			// _matCmpLabel
			// 
			this._matCmpLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._matCmpLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._matCmpLabel.Location = new System.Drawing.Point(24, 64);
			this._matCmpLabel.Name = "_matCmpLabel";
			this._matCmpLabel.Size = new System.Drawing.Size(220, 16);
			this._matCmpLabel.TabIndex = 50;
			this._matCmpLabel.Text = "Material";
			// 
			// _labCmpLabel
			// 
			this._labCmpLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labCmpLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._labCmpLabel.Location = new System.Drawing.Point(24, 40);
			this._labCmpLabel.Name = "_labCmpLabel";
			this._labCmpLabel.Size = new System.Drawing.Size(220, 16);
			this._labCmpLabel.TabIndex = 42;
			this._labCmpLabel.Text = "Labor";
			// 
			// line13
			// 
			this.line13.LineColor = System.Drawing.Color.Gray;
			this.line13.Location = new System.Drawing.Point(662, 34);
			this.line13.Name = "line13";
			this.line13.Size = new System.Drawing.Size(1, 72);
			this.line13.TabIndex = 52;
			this.line13.TabStop = false;
			// 
			// line14
			// 
			this.line14.LineColor = System.Drawing.Color.Gray;
			this.line14.Location = new System.Drawing.Point(20, 106);
			this.line14.Name = "line14";
			this.line14.Size = new System.Drawing.Size(644, 1);
			this.line14.TabIndex = 51;
			this.line14.TabStop = false;
			// 
			// line15
			// 
			this.line15.LineColor = System.Drawing.Color.Gray;
			this.line15.Location = new System.Drawing.Point(18, 34);
			this.line15.Name = "line15";
			this.line15.Size = new System.Drawing.Size(1, 72);
			this.line15.TabIndex = 48;
			this.line15.TabStop = false;
			// 
			// line16
			// 
			this.line16.LineColor = System.Drawing.Color.Gray;
			this.line16.Location = new System.Drawing.Point(18, 82);
			this.line16.Name = "line16";
			this.line16.Size = new System.Drawing.Size(644, 1);
			this.line16.TabIndex = 46;
			this.line16.TabStop = false;
			// 
			// line17
			// 
			this.line17.LineColor = System.Drawing.Color.Gray;
			this.line17.Location = new System.Drawing.Point(18, 58);
			this.line17.Name = "line17";
			this.line17.Size = new System.Drawing.Size(644, 1);
			this.line17.TabIndex = 45;
			this.line17.TabStop = false;
			// 
			// line18
			// 
			this.line18.LineColor = System.Drawing.Color.Gray;
			this.line18.Location = new System.Drawing.Point(18, 34);
			this.line18.Name = "line18";
			this.line18.Size = new System.Drawing.Size(644, 1);
			this.line18.TabIndex = 43;
			this.line18.TabStop = false;
			// 
			// _componentComparisonLabel
			// 
			this._componentComparisonLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._componentComparisonLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._componentComparisonLabel.Location = new System.Drawing.Point(2, 2);
			this._componentComparisonLabel.Name = "_componentComparisonLabel";
			this._componentComparisonLabel.Size = new System.Drawing.Size(540, 23);
			this._componentComparisonLabel.TabIndex = 41;
			this._componentComparisonLabel.Text = "Component Comparison";
			// 
			// _burdenPane
			// 
			this._burdenPane.Controls.Add(this._generalLiabilityMerge);
			this._burdenPane.Controls.Add(this._generalLiabilityView);
			this._burdenPane.Controls.Add(this._generalLiabilityCount);
			this._burdenPane.Controls.Add(this._generalLiabilityLabel);
			this._burdenPane.Controls.Add(this.line32);
			this._burdenPane.Controls.Add(this._workersCompMerge);
			this._burdenPane.Controls.Add(this._fringeBenefitsMerge);
			this._burdenPane.Controls.Add(this._laborTaxesMerge);
			this._burdenPane.Controls.Add(this.line9);
			this._burdenPane.Controls.Add(this._workersCompView);
			this._burdenPane.Controls.Add(this._fringeBenefitsView);
			this._burdenPane.Controls.Add(this._laborTaxesView);
			this._burdenPane.Controls.Add(this.line8);
			this._burdenPane.Controls.Add(this._workersCompCount);
			this._burdenPane.Controls.Add(this._fringeBenefitsCount);
			this._burdenPane.Controls.Add(this._laborTaxesCount);
			this._burdenPane.Controls.Add(this.line7);
			this._burdenPane.Controls.Add(this._workersCompLabel);
			this._burdenPane.Controls.Add(this._fringeBenefitsLabel);
			this._burdenPane.Controls.Add(this._laborTaxesLabel);
			this._burdenPane.Controls.Add(this.line6);
			this._burdenPane.Controls.Add(this.line5);
			this._burdenPane.Controls.Add(this.line4);
			this._burdenPane.Controls.Add(this.line3);
			this._burdenPane.Controls.Add(this.line2);
			this._burdenPane.Controls.Add(this.line1);
			this._burdenPane.Controls.Add(this._burdenComparisonLabel);
			this._burdenPane.Enabled = false;
			this._burdenPane.Location = new System.Drawing.Point(8, 10);
			this._burdenPane.Name = "_burdenPane";
			this._burdenPane.Size = new System.Drawing.Size(672, 134);
			this._burdenPane.TabIndex = 85;
			this._burdenPane.Visible = false;
			// 
			// _generalLiabilityMerge
			// 
			this._generalLiabilityMerge.AutoSize = true;
			this._generalLiabilityMerge.Location = new System.Drawing.Point(538, 112);
			this._generalLiabilityMerge.Name = "_generalLiabilityMerge";
			this._generalLiabilityMerge.Size = new System.Drawing.Size(87, 13);
			this._generalLiabilityMerge.TabIndex = 43;
			this._generalLiabilityMerge.TabStop = true;
			this._generalLiabilityMerge.Text = "Automatic Merge";
			this._generalLiabilityMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// _generalLiabilityView
			// 
			this._generalLiabilityView.AutoSize = true;
			this._generalLiabilityView.Location = new System.Drawing.Point(470, 112);
			this._generalLiabilityView.Name = "_generalLiabilityView";
			this._generalLiabilityView.Size = new System.Drawing.Size(30, 13);
			this._generalLiabilityView.TabIndex = 42;
			this._generalLiabilityView.TabStop = true;
			this._generalLiabilityView.Text = "View";
			this._generalLiabilityView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// _generalLiabilityCount
			// 
			this._generalLiabilityCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._generalLiabilityCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._generalLiabilityCount.Location = new System.Drawing.Point(252, 112);
			this._generalLiabilityCount.Name = "_generalLiabilityCount";
			this._generalLiabilityCount.Size = new System.Drawing.Size(204, 16);
			this._generalLiabilityCount.TabIndex = 45;
			this._generalLiabilityCount.Text = "(99999  Items Found)";
			// 
			// _generalLiabilityLabel
			// 
			this._generalLiabilityLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._generalLiabilityLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._generalLiabilityLabel.Location = new System.Drawing.Point(24, 112);
			this._generalLiabilityLabel.Name = "_generalLiabilityLabel";
			this._generalLiabilityLabel.Size = new System.Drawing.Size(220, 16);
			this._generalLiabilityLabel.TabIndex = 44;
			this._generalLiabilityLabel.Text = "General Liability";
			// 
			// line32
			// 
			this.line32.LineColor = System.Drawing.Color.Gray;
			this.line32.Location = new System.Drawing.Point(18, 130);
			this.line32.Name = "line32";
			this.line32.Size = new System.Drawing.Size(644, 1);
			this.line32.TabIndex = 41;
			this.line32.TabStop = false;
			// 
			// _workersCompMerge
			// 
			this._workersCompMerge.AutoSize = true;
			this._workersCompMerge.Location = new System.Drawing.Point(538, 64);
			this._workersCompMerge.Name = "_workersCompMerge";
			this._workersCompMerge.Size = new System.Drawing.Size(87, 13);
			this._workersCompMerge.TabIndex = 4;
			this._workersCompMerge.TabStop = true;
			this._workersCompMerge.Text = "Automatic Merge";
			this._workersCompMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// _fringeBenefitsMerge
			// 
			this._fringeBenefitsMerge.AutoSize = true;
			this._fringeBenefitsMerge.Location = new System.Drawing.Point(538, 88);
			this._fringeBenefitsMerge.Name = "_fringeBenefitsMerge";
			this._fringeBenefitsMerge.Size = new System.Drawing.Size(87, 13);
			this._fringeBenefitsMerge.TabIndex = 6;
			this._fringeBenefitsMerge.TabStop = true;
			this._fringeBenefitsMerge.Text = "Automatic Merge";
			this._fringeBenefitsMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// _laborTaxesMerge
			// 
			this._laborTaxesMerge.AutoSize = true;
			this._laborTaxesMerge.Location = new System.Drawing.Point(538, 40);
			this._laborTaxesMerge.Name = "_laborTaxesMerge";
			this._laborTaxesMerge.Size = new System.Drawing.Size(87, 13);
			this._laborTaxesMerge.TabIndex = 1;
			this._laborTaxesMerge.TabStop = true;
			this._laborTaxesMerge.Text = "Automatic Merge";
			this._laborTaxesMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// line9
			// 
			this.line9.LineColor = System.Drawing.Color.Gray;
			this.line9.Location = new System.Drawing.Point(532, 34);
			this.line9.Name = "line9";
			this.line9.Size = new System.Drawing.Size(1, 96);
			this.line9.TabIndex = 40;
			this.line9.TabStop = false;
			// 
			// _workersCompView
			// 
			this._workersCompView.AutoSize = true;
			this._workersCompView.Location = new System.Drawing.Point(470, 64);
			this._workersCompView.Name = "_workersCompView";
			this._workersCompView.Size = new System.Drawing.Size(30, 13);
			this._workersCompView.TabIndex = 3;
			this._workersCompView.TabStop = true;
			this._workersCompView.Text = "View";
			this._workersCompView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// _fringeBenefitsView
			// 
			this._fringeBenefitsView.AutoSize = true;
			this._fringeBenefitsView.Location = new System.Drawing.Point(470, 88);
			this._fringeBenefitsView.Name = "_fringeBenefitsView";
			this._fringeBenefitsView.Size = new System.Drawing.Size(30, 13);
			this._fringeBenefitsView.TabIndex = 5;
			this._fringeBenefitsView.TabStop = true;
			this._fringeBenefitsView.Text = "View";
			this._fringeBenefitsView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// _laborTaxesView
			// 
			this._laborTaxesView.AutoSize = true;
			this._laborTaxesView.Location = new System.Drawing.Point(470, 40);
			this._laborTaxesView.Name = "_laborTaxesView";
			this._laborTaxesView.Size = new System.Drawing.Size(30, 13);
			this._laborTaxesView.TabIndex = 0;
			this._laborTaxesView.TabStop = true;
			this._laborTaxesView.Text = "View";
			this._laborTaxesView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// line8
			// 
			this.line8.LineColor = System.Drawing.Color.Gray;
			this.line8.Location = new System.Drawing.Point(464, 34);
			this.line8.Name = "line8";
			this.line8.Size = new System.Drawing.Size(1, 96);
			this.line8.TabIndex = 39;
			this.line8.TabStop = false;
			// 
			// _workersCompCount
			// 
			this._workersCompCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._workersCompCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._workersCompCount.Location = new System.Drawing.Point(252, 64);
			this._workersCompCount.Name = "_workersCompCount";
			this._workersCompCount.Size = new System.Drawing.Size(204, 16);
			this._workersCompCount.TabIndex = 35;
			this._workersCompCount.Text = "(99999  Items Found)";
			// 
			// _fringeBenefitsCount
			// 
			this._fringeBenefitsCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._fringeBenefitsCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._fringeBenefitsCount.Location = new System.Drawing.Point(252, 88);
			this._fringeBenefitsCount.Name = "_fringeBenefitsCount";
			this._fringeBenefitsCount.Size = new System.Drawing.Size(204, 16);
			this._fringeBenefitsCount.TabIndex = 31;
			this._fringeBenefitsCount.Text = "(99999  Items Found)";
			// 
			// _laborTaxesCount
			// 
			this._laborTaxesCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._laborTaxesCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._laborTaxesCount.Location = new System.Drawing.Point(252, 40);
			this._laborTaxesCount.Name = "_laborTaxesCount";
			this._laborTaxesCount.Size = new System.Drawing.Size(204, 16);
			this._laborTaxesCount.TabIndex = 22;
			this._laborTaxesCount.Text = "(99999  Items Found)";
			// 
			// line7
			// 
			this.line7.LineColor = System.Drawing.Color.Gray;
			this.line7.Location = new System.Drawing.Point(246, 34);
			this.line7.Name = "line7";
			this.line7.Size = new System.Drawing.Size(1, 96);
			this.line7.TabIndex = 36;
			this.line7.TabStop = false;
			// 
			// _workersCompLabel
			// 
			this._workersCompLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._workersCompLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._workersCompLabel.Location = new System.Drawing.Point(24, 64);
			this._workersCompLabel.Name = "_workersCompLabel";
			this._workersCompLabel.Size = new System.Drawing.Size(220, 16);
			this._workersCompLabel.TabIndex = 34;
			this._workersCompLabel.Text = "Workers Compensation";
			// 
			// _fringeBenefitsLabel
			// 
			this._fringeBenefitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._fringeBenefitsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._fringeBenefitsLabel.Location = new System.Drawing.Point(24, 88);
			this._fringeBenefitsLabel.Name = "_fringeBenefitsLabel";
			this._fringeBenefitsLabel.Size = new System.Drawing.Size(220, 16);
			this._fringeBenefitsLabel.TabIndex = 28;
			this._fringeBenefitsLabel.Text = "Fringe Benefits";
			// 
			// _laborTaxesLabel
			// 
			this._laborTaxesLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._laborTaxesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._laborTaxesLabel.Location = new System.Drawing.Point(24, 40);
			this._laborTaxesLabel.Name = "_laborTaxesLabel";
			this._laborTaxesLabel.Size = new System.Drawing.Size(220, 16);
			this._laborTaxesLabel.TabIndex = 20;
			this._laborTaxesLabel.Text = "Labor Taxes";
			// 
			// line6
			// 
			this.line6.LineColor = System.Drawing.Color.Gray;
			this.line6.Location = new System.Drawing.Point(662, 34);
			this.line6.Name = "line6";
			this.line6.Size = new System.Drawing.Size(1, 96);
			this.line6.TabIndex = 30;
			this.line6.TabStop = false;
			// 
			// line5
			// 
			this.line5.LineColor = System.Drawing.Color.Gray;
			this.line5.Location = new System.Drawing.Point(18, 106);
			this.line5.Name = "line5";
			this.line5.Size = new System.Drawing.Size(644, 1);
			this.line5.TabIndex = 29;
			this.line5.TabStop = false;
			// 
			// line4
			// 
			this.line4.LineColor = System.Drawing.Color.Gray;
			this.line4.Location = new System.Drawing.Point(18, 34);
			this.line4.Name = "line4";
			this.line4.Size = new System.Drawing.Size(1, 96);
			this.line4.TabIndex = 26;
			this.line4.TabStop = false;
			// 
			// line3
			// 
			this.line3.LineColor = System.Drawing.Color.Gray;
			this.line3.Location = new System.Drawing.Point(18, 82);
			this.line3.Name = "line3";
			this.line3.Size = new System.Drawing.Size(644, 1);
			this.line3.TabIndex = 24;
			this.line3.TabStop = false;
			// 
			// line2
			// 
			this.line2.LineColor = System.Drawing.Color.Gray;
			this.line2.Location = new System.Drawing.Point(18, 58);
			this.line2.Name = "line2";
			this.line2.Size = new System.Drawing.Size(644, 1);
			this.line2.TabIndex = 23;
			this.line2.TabStop = false;
			// 
			// line1
			// 
			this.line1.LineColor = System.Drawing.Color.Gray;
			this.line1.Location = new System.Drawing.Point(18, 34);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(644, 1);
			this.line1.TabIndex = 21;
			this.line1.TabStop = false;
			// 
			// _burdenComparisonLabel
			// 
			this._burdenComparisonLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._burdenComparisonLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._burdenComparisonLabel.Location = new System.Drawing.Point(2, 2);
			this._burdenComparisonLabel.Name = "_burdenComparisonLabel";
			this._burdenComparisonLabel.Size = new System.Drawing.Size(540, 23);
			this._burdenComparisonLabel.TabIndex = 19;
			this._burdenComparisonLabel.Text = "Burden Comparison";
			// 
			// _laborMinimumPane
			// 
			this._laborMinimumPane.Controls.Add(this._laborMinimumsMerge);
			this._laborMinimumPane.Controls.Add(this.line34);
			this._laborMinimumPane.Controls.Add(this._laborMinimumsView);
			this._laborMinimumPane.Controls.Add(this.line37);
			this._laborMinimumPane.Controls.Add(this._laborMinimumsCount);
			this._laborMinimumPane.Controls.Add(this.line38);
			this._laborMinimumPane.Controls.Add(this._laborMinimumsLabel);
			this._laborMinimumPane.Controls.Add(this.line39);
			this._laborMinimumPane.Controls.Add(this.line40);
			this._laborMinimumPane.Controls.Add(this.line41);
			this._laborMinimumPane.Controls.Add(this.line42);
			this._laborMinimumPane.Controls.Add(this._LaborMinimumComparisonLabel);
			this._laborMinimumPane.Enabled = false;
			this._laborMinimumPane.Location = new System.Drawing.Point(8, 470);
			this._laborMinimumPane.Name = "_laborMinimumPane";
			this._laborMinimumPane.Size = new System.Drawing.Size(672, 72);
			this._laborMinimumPane.TabIndex = 88;
			this._laborMinimumPane.Visible = false;
			// 
			// _laborMinimumsMerge
			// 
			this._laborMinimumsMerge.AutoSize = true;
			this._laborMinimumsMerge.Location = new System.Drawing.Point(538, 40);
			this._laborMinimumsMerge.Name = "_laborMinimumsMerge";
			this._laborMinimumsMerge.Size = new System.Drawing.Size(87, 13);
			this._laborMinimumsMerge.TabIndex = 20;
			this._laborMinimumsMerge.TabStop = true;
			this._laborMinimumsMerge.Text = "Automatic Merge";
			this._laborMinimumsMerge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAutoMergeLinkClicked);
			// 
			// line34
			// 
			this.line34.LineColor = System.Drawing.Color.Gray;
			this.line34.Location = new System.Drawing.Point(532, 34);
			this.line34.Name = "line34";
			this.line34.Size = new System.Drawing.Size(1, 24);
			this.line34.TabIndex = 96;
			this.line34.TabStop = false;
			// 
			// _laborMinimumsView
			// 
			this._laborMinimumsView.AutoSize = true;
			this._laborMinimumsView.Location = new System.Drawing.Point(470, 40);
			this._laborMinimumsView.Name = "_laborMinimumsView";
			this._laborMinimumsView.Size = new System.Drawing.Size(30, 13);
			this._laborMinimumsView.TabIndex = 19;
			this._laborMinimumsView.TabStop = true;
			this._laborMinimumsView.Text = "View";
			this._laborMinimumsView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnViewSubitemLinkClicked);
			// 
			// line37
			// 
			this.line37.LineColor = System.Drawing.Color.Gray;
			this.line37.Location = new System.Drawing.Point(464, 34);
			this.line37.Name = "line37";
			this.line37.Size = new System.Drawing.Size(1, 24);
			this.line37.TabIndex = 95;
			this.line37.TabStop = false;
			// 
			// _laborMinimumsCount
			// 
			this._laborMinimumsCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._laborMinimumsCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._laborMinimumsCount.Location = new System.Drawing.Point(252, 40);
			this._laborMinimumsCount.Name = "_laborMinimumsCount";
			this._laborMinimumsCount.Size = new System.Drawing.Size(204, 16);
			this._laborMinimumsCount.TabIndex = 88;
			this._laborMinimumsCount.Text = "(99999  Items Found)";
			// 
			// line38
			// 
			this.line38.LineColor = System.Drawing.Color.Gray;
			this.line38.Location = new System.Drawing.Point(246, 34);
			this.line38.Name = "line38";
			this.line38.Size = new System.Drawing.Size(1, 24);
			this.line38.TabIndex = 94;
			this.line38.TabStop = false;
			// 
			// _laborMinimumsLabel
			// 
			this._laborMinimumsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._laborMinimumsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._laborMinimumsLabel.Location = new System.Drawing.Point(24, 40);
			this._laborMinimumsLabel.Name = "_laborMinimumsLabel";
			this._laborMinimumsLabel.Size = new System.Drawing.Size(220, 16);
			this._laborMinimumsLabel.TabIndex = 86;
			this._laborMinimumsLabel.Text = "Labor Minimums";
			// 
			// line39
			// 
			this.line39.LineColor = System.Drawing.Color.Gray;
			this.line39.Location = new System.Drawing.Point(662, 34);
			this.line39.Name = "line39";
			this.line39.Size = new System.Drawing.Size(1, 24);
			this.line39.TabIndex = 93;
			this.line39.TabStop = false;
			// 
			// line40
			// 
			this.line40.LineColor = System.Drawing.Color.Gray;
			this.line40.Location = new System.Drawing.Point(18, 34);
			this.line40.Name = "line40";
			this.line40.Size = new System.Drawing.Size(1, 24);
			this.line40.TabIndex = 91;
			this.line40.TabStop = false;
			// 
			// line41
			// 
			this.line41.LineColor = System.Drawing.Color.Gray;
			this.line41.Location = new System.Drawing.Point(18, 58);
			this.line41.Name = "line41";
			this.line41.Size = new System.Drawing.Size(644, 1);
			this.line41.TabIndex = 89;
			this.line41.TabStop = false;
			// 
			// line42
			// 
			this.line42.LineColor = System.Drawing.Color.Gray;
			this.line42.Location = new System.Drawing.Point(18, 34);
			this.line42.Name = "line42";
			this.line42.Size = new System.Drawing.Size(644, 1);
			this.line42.TabIndex = 87;
			this.line42.TabStop = false;
			// 
			// _LaborMinimumComparisonLabel
			// 
			this._LaborMinimumComparisonLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._LaborMinimumComparisonLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._LaborMinimumComparisonLabel.Location = new System.Drawing.Point(2, 2);
			this._LaborMinimumComparisonLabel.Name = "_LaborMinimumComparisonLabel";
			this._LaborMinimumComparisonLabel.Size = new System.Drawing.Size(540, 23);
			this._LaborMinimumComparisonLabel.TabIndex = 85;
			this._LaborMinimumComparisonLabel.Text = "Labor Minimum Comparison";
			// 
			// CompareResultsControl
			// 
			this.AutoScroll = true;
			this.Controls.Add(this._resultsPane);
			this.Controls.Add(this._topLabel);
			this.Name = "CompareResultsControl";
			this.Size = new System.Drawing.Size(706, 640);
			this._resultsPane.ResumeLayout(false);
			this._itemsPane.ResumeLayout(false);
			this._itemsPane.PerformLayout();
			this._supportingEventPane.ResumeLayout(false);
			this._supportingEventPane.PerformLayout();
			this._componentPane.ResumeLayout(false);
			this._componentPane.PerformLayout();
			this._burdenPane.ResumeLayout(false);
			this._burdenPane.PerformLayout();
			this._laborMinimumPane.ResumeLayout(false);
			this._laborMinimumPane.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Always reports success. Merging happens through the parent's AutoMergeTask call, not
        /// here.
        /// </summary>
        public bool Save()
        {
            return true;
        }

        #region Misc. Methods

        /// <summary>
        /// Each row's View and Merge links get the same task, so both handlers resolve the same
        /// category. A link without a Tag would fail in the handler's cast, because unboxing null
        /// to an enum throws.
        /// </summary>
        private void SetLinkTags()
        {
            _itemsMerge.Tag      = CompareMergeDialog.Tasks.Items;
            _itemsView.Tag       = CompareMergeDialog.Tasks.Items;
            _equSptMerge.Tag     = CompareMergeDialog.Tasks.SupEvEquip;
            _equSptView.Tag      = CompareMergeDialog.Tasks.SupEvEquip;
            _matSptMerge.Tag     = CompareMergeDialog.Tasks.SupEvMat;
            _matSptView.Tag      = CompareMergeDialog.Tasks.SupEvMat;
            _labSptMerge.Tag     = CompareMergeDialog.Tasks.SupEvLab;
            _labSptView.Tag      = CompareMergeDialog.Tasks.SupEvLab;
            _equCmpMerge.Tag     = CompareMergeDialog.Tasks.ComponentsEquip;
            _equCmpView.Tag      = CompareMergeDialog.Tasks.ComponentsEquip;
            _matCmpMerge.Tag     = CompareMergeDialog.Tasks.ComponentsMat;
            _matCmpView.Tag      = CompareMergeDialog.Tasks.ComponentsMat;
            _labCmpMerge.Tag     = CompareMergeDialog.Tasks.ComponentsLab;
            _labCmpView.Tag      = CompareMergeDialog.Tasks.ComponentsLab;
            _generalLiabilityMerge.Tag = CompareMergeDialog.Tasks.BurdenGL;
            _generalLiabilityView.Tag  = CompareMergeDialog.Tasks.BurdenGL;
            _workersCompMerge.Tag= CompareMergeDialog.Tasks.BurdenWC;
            _workersCompView.Tag = CompareMergeDialog.Tasks.BurdenWC;
            _fringeBenefitsMerge.Tag = CompareMergeDialog.Tasks.BurdenFB;
            _fringeBenefitsView.Tag  = CompareMergeDialog.Tasks.BurdenFB;
            _laborTaxesMerge.Tag = CompareMergeDialog.Tasks.BurdenLabor;
            _laborTaxesView.Tag  = CompareMergeDialog.Tasks.BurdenLabor;
            _laborMinimumsMerge.Tag = CompareMergeDialog.Tasks.LaborMinimums;
			_laborMinimumsView.Tag = CompareMergeDialog.Tasks.LaborMinimums;
        }
		
        private void FillFields()
        {
            // Exactly one SetFormFor method runs for each Initialize. Each one makes its pane
            // visible and never hides the others.
            switch(_resultsSection)
            {
                case ResultsSection.Burden:
                    SetFormForBurden();
                    break;
                case ResultsSection.Components:
                    SetFormForComponents();
                    break;
                case ResultsSection.SupportingEvents:
                    SetFormForSupportingEvents();
                    break;
                case ResultsSection.LaborMinimums:
                    SetFormForLaborMinimums();
                    break;
            // Handles ResultsSection.Items and also any other value, including an out-of-range
            // cast integer.
            default:
                    SetFormForItems();
                    break;
            }
        }

        /// <summary>
        /// The burden pane keeps its designer location of (8, 10); the other sections copy this
        /// location so their pane takes the same top slot. Its height of 134 gives a results pane
        /// height of 182.
        /// </summary>
        private void SetFormForBurden()
        {
            _burdenPane.Visible = true;
            _resultsPane.Height = _burdenPane.Height + VERTICAL_RES_PANE_MARGIN*2;

            int nonMergedCount, count;
            // Each row passes the non-merged count as SetLabelFromCount's count argument and the
            // full count as its total argument.
            nonMergedCount  = _mergeInfo.CompareBurdenResults.LaborBurdenResults.NonMergedCount;
            count           = _mergeInfo.CompareBurdenResults.LaborBurdenResults.Count;
            SetLabelFromCount(_laborTaxesCount, _laborTaxesView, _laborTaxesMerge, nonMergedCount, count);
            
            nonMergedCount  = _mergeInfo.CompareBurdenResults.FringeBenefitsResults.NonMergedCount;
            count           = _mergeInfo.CompareBurdenResults.FringeBenefitsResults.Count;
            SetLabelFromCount(_fringeBenefitsCount, _fringeBenefitsView, _fringeBenefitsMerge, nonMergedCount, count);
            
            nonMergedCount  = _mergeInfo.CompareBurdenResults.WorkersCompResults.NonMergedCount;
            count           = _mergeInfo.CompareBurdenResults.WorkersCompResults.Count;
            SetLabelFromCount(_workersCompCount, _workersCompView, _workersCompMerge, nonMergedCount, count);

            nonMergedCount  = _mergeInfo.CompareBurdenResults.GeneralLiabilityResults.NonMergedCount;
            count           = _mergeInfo.CompareBurdenResults.GeneralLiabilityResults.Count;
            SetLabelFromCount(_generalLiabilityCount, _generalLiabilityView, _generalLiabilityMerge, nonMergedCount, count);

            // The counts are filled even when this section was not compared. The pane then stays
            // visible but disabled, so none of its links respond.
            if (_mergeInfo.CompareBurden)
            {
                _burdenPane.Enabled = true;
            }
        }
        
        /// <summary>
        /// The pane moves from (8, 148) up to the burden pane's location. Its height of 108 gives a
        /// results pane height of 156.
        /// </summary>
        private void SetFormForComponents()
        {
            _componentPane.Visible = true;
            _componentPane.Location = _burdenPane.Location;
            _resultsPane.Height = _componentPane.Height + VERTICAL_RES_PANE_MARGIN*2;

            int nonMergedCount, count;

            nonMergedCount  = _mergeInfo.CompareComponentResults.LaborComponentResults.NonMergedCount;
            count           = _mergeInfo.CompareComponentResults.LaborComponentResults.Count;
            SetLabelFromCount(_labCmpCount, _labCmpView, _labCmpMerge, nonMergedCount, count);
            
            nonMergedCount  = _mergeInfo.CompareComponentResults.MaterialComponentResults.NonMergedCount;
            count           = _mergeInfo.CompareComponentResults.MaterialComponentResults.Count;
            SetLabelFromCount(_matCmpCount, _matCmpView, _matCmpMerge, nonMergedCount, count);
            
            nonMergedCount  = _mergeInfo.CompareComponentResults.EquipmentComponentResults.NonMergedCount;
            count           = _mergeInfo.CompareComponentResults.EquipmentComponentResults.Count;
            SetLabelFromCount(_equCmpCount, _equCmpView, _equCmpMerge, nonMergedCount, count);

            // Same rule as burden: shown but disabled unless CompareComponents is set.
            if (_mergeInfo.CompareComponents)
            {
                _componentPane.Enabled = true;
            }
        }

        /// <summary>
        /// The pane moves from (8, 266) to (8, 10), and the results pane height becomes 108 + 48 =
        /// 156. The rows are filled labor first, then material, then equipment, matching their
        /// top-to-bottom order.
        /// </summary>
        private void SetFormForSupportingEvents()
        {
            _supportingEventPane.Visible = true;
            _supportingEventPane.Location = _burdenPane.Location;
            _resultsPane.Height = _supportingEventPane.Height + VERTICAL_RES_PANE_MARGIN*2;
            
            int nonMergedCount, count;

            nonMergedCount  = _mergeInfo.CompareSupEvResults.LaborSupportingEventResults.NonMergedCount;
            count           = _mergeInfo.CompareSupEvResults.LaborSupportingEventResults.Count;
            SetLabelFromCount(_labSptCount, _labSptView, _labSptMerge, nonMergedCount, count);
            
            nonMergedCount  = _mergeInfo.CompareSupEvResults.MaterialSupportingEventResults.NonMergedCount;
            count           = _mergeInfo.CompareSupEvResults.MaterialSupportingEventResults.Count;
            SetLabelFromCount(_matSptCount, _matSptView, _matSptMerge, nonMergedCount, count);
            
            nonMergedCount  = _mergeInfo.CompareSupEvResults.EquipmentSupportingEventResults.NonMergedCount;
            count           = _mergeInfo.CompareSupEvResults.EquipmentSupportingEventResults.Count;
            SetLabelFromCount(_equSptCount, _equSptView, _equSptMerge, nonMergedCount, count);

            // The pane is enabled only when CompareSupportingEvents is set; otherwise it shows
            // counts without clickable links.
            if (_mergeInfo.CompareSupportingEvents)
            {
                _supportingEventPane.Enabled = true;
            }
        }

        /// <summary>
        /// The pane moves from (8, 390) to (8, 10), and the results pane height becomes 72 + 48 =
        /// 120. It has a single row, read from ItemCombinedResults.
        /// </summary>
        private void SetFormForItems()
        {
            _itemsPane.Visible = true;
            _itemsPane.Location = _burdenPane.Location;
            _resultsPane.Height = _itemsPane.Height + VERTICAL_RES_PANE_MARGIN*2;
            
            int nonMergedCount, count;

            nonMergedCount  = _mergeInfo.CompareItemResults.ItemCombinedResults.NonMergedCount;
            count           = _mergeInfo.CompareItemResults.ItemCombinedResults.Count;
            SetLabelFromCount(_itemsCount, _itemsView, _itemsMerge, nonMergedCount, count);
            
            if (_mergeInfo.CompareItems)
            {
                _itemsPane.Enabled = true;
            }
        }

        /// <summary>
        /// The pane moves from (8, 470) to (8, 10), and the results pane height becomes 72 + 48 =
        /// 120. It has a single row, read from LabMinResults.
        /// </summary>
        private void SetFormForLaborMinimums()
        {
            _laborMinimumPane.Visible = true;
            _laborMinimumPane.Location = _burdenPane.Location;
            _resultsPane.Height = _laborMinimumPane.Height + VERTICAL_RES_PANE_MARGIN*2;
            
            int nonMergedCount, count;

            nonMergedCount  = _mergeInfo.CompareLaborMinimumResults.LabMinResults.NonMergedCount;
            count           = _mergeInfo.CompareLaborMinimumResults.LabMinResults.Count;
            SetLabelFromCount(_laborMinimumsCount, _laborMinimumsView, _laborMinimumsMerge, nonMergedCount, count);
            
            if (_mergeInfo.CompareLaborMinimums)
            {
                _laborMinimumPane.Enabled = true;
            }
        }

        /// <summary>
        /// Chooses a resource string from the non-merged count and the total. With count 0 and
        /// total 0, nothing differed, so it returns the no-variations text. With count 0 and total
        /// 5, all five are merged, so it returns the merge-complete text. A count of 1 gets the
        /// singular text, and 7 passes "7" to the plural formatter. A negative count falls through
        /// to the plural formatter as well.
        /// </summary>
        private static string MakeCountText(int count, int total)
        {
            if (count == 0)
            {
                // Zero remaining out of zero found means no variations were found, not that a
                // merge finished.
                if (count == total)
                {
                    return RS.PL_COMP_MERGE_NO_VARIATIONS;
                }
                else
                {
                    return RS.PL_COMP_MERGE_MERGE_COMPLETE;
                }
            }
            else if (count == 1)
            {
                return RS.PL_COMP_MERGE_1_ITEM_FOUND;
            }
            // Reached for every count other than 0 and 1.
            return RS.PL_COMP_MERGE_ITEMS_FOUND(count.ToString());
        }

        /// <summary>
        /// Writes the text and, when nothing is left to merge, disables the label and both links.
        /// It never sets Enabled back to true, so a row disabled here stays disabled for the life
        /// of the control.
        /// </summary>
        private static void SetLabelFromCount(Label label, LinkLabel view, LinkLabel merge, int count, int total)
        {
            label.Text = MakeCountText(count, total);
            if (count == 0)
            {
                label.Enabled = false;
                view.Enabled = false;
                merge.Enabled = false;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The sender is always one of the Automatic Merge links wired in InitializeComponent, so
        /// the cast holds. The Tag is cast back to the task set by SetLinkTags.
        /// </summary>
        private void OnAutoMergeLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel linkLabel = (LinkLabel)sender;
            // The link is marked visited only when the parent reports that the merge succeeded. On
            // a false result it keeps its unvisited color.
            if (_parent.AutoMergeTask((CompareMergeDialog.Tasks)linkLabel.Tag))
            {
                linkLabel.LinkVisited = true;
            }
        }

        /// <summary>
        /// Hands the task to the parent to move to that category's detail step. The link is not
        /// marked visited, and nothing is returned to check.
        /// </summary>
        private void OnViewSubitemLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel linkLabel = (LinkLabel)sender;
            _parent.AdvanceToSubtask((CompareMergeDialog.Tasks)linkLabel.Tag);
        }

        #endregion

    }
}
