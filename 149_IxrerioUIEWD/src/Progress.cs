/*
 * Runs an item-by-item repricing pass in a dialog that shows an estimate item beside a price list
 * item and lets the user edit prices on a copy. Loading the form starts a timer, and its first
 * tick raises RepriceStart, so the caller's loop runs once the form is up. The caller sets the
 * item count, then for each item calls FillInfo and WaitForButton, and reads RepriceClicked,
 * AbortClicked and TargetTrItem; ItemRepriced counts a second pass on the same bar. WaitForButton
 * blocks only while _waiting is set. FillInfo sets it only for a Pause action, and the Re-price,
 * Skip and confirmed Abort paths clear it.
 */
using System;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EWD
{
	public class Progress : Xm8Form
	{
		public delegate void RepriceStartEvent();
		/// <summary>
		/// Raised once, from the first timer tick; with no subscriber nothing happens.
		/// </summary>
		public RepriceStartEvent RepriceStart;

		/// <summary>
		/// Filled by GetExtendedSummaryInfo in FillInfo, then read by FillItemInfo,
		/// FillRepriceItemInfo and CalcUnitPrice for quantity and extended prices.
		/// </summary>
		private double _qty;
		private Busi.EDPL.EDPL _edpl;
		/// <summary>
		/// Left unedited so Get From Price List can clone it again.
		/// </summary>
		private TransferItemDoc _plTrItem;
		/// <summary>
		/// Tells which pass the bar counts: false while FillInfo steps it, true while ItemRepriced
		/// does; each switch resets the bar to 0.
		/// </summary>
		private bool _repriceStarted = false;
		/// <summary>
		/// Once Shrink sets it, FillInfo updates only the header fields and progress bar.
		/// </summary>
		private bool _shrunk;
		/// <summary>
		/// Polled by WaitForButton; only FillInfo with RepriceAction.Pause sets it, and reprice,
		/// skip or a confirmed abort clears it.
		/// </summary>
		private bool _waiting;
		private Label _estimateLabel;
		private Label _itemLabel;
		private Label _totalLabel;
		private Label _adjustedLabel;
		private Label _changeLabel;
		private Label _removeLabel;
		private Label _replaceLabel;
		private Label _unitPriceLabel;
		private Label _plusLabel;
		private Label _equals1Label;
		private Label _equals2Label;
		private Label _timesLabel;
		private Button _getFromPriceListButton;
		private Button _repriceButton;
		private Button _skipButton;
		private Button _abortButton;
		private TextBox _estimateText;
		private TextBox _itemText;
		private TextBox _totalText;
		private TextBox _adjustedText;
		private TextBox _changeText;
		private TextBox _qtyText;
		private TextBox _unitPriceText;
		private TextBox _itemTotalText;
		private TextBox _unitText;
		private GroupBox _estItemGB;
		private GroupBox _plItemGB;
		private GroupBox _repricedGB;
		private ItemInfo _estItemInfo;
		private ItemInfo _PLItemInfo;
		private CalcBox _removePriceText;
		private CalcBox _replacePriceText;
		private ProgressBar _progressBar;
		private Timer _timer;

		private System.ComponentModel.IContainer components = null;

		public Progress()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._estItemGB = new System.Windows.Forms.GroupBox();
			this._estItemInfo = new Ixrerio.UI.EWD.ItemInfo();
			this._plItemGB = new System.Windows.Forms.GroupBox();
			this._PLItemInfo = new Ixrerio.UI.EWD.ItemInfo();
			this._estimateLabel = new System.Windows.Forms.Label();
			this._estimateText = new System.Windows.Forms.TextBox();
			this._itemText = new System.Windows.Forms.TextBox();
			this._itemLabel = new System.Windows.Forms.Label();
			this._totalText = new System.Windows.Forms.TextBox();
			this._totalLabel = new System.Windows.Forms.Label();
			this._adjustedText = new System.Windows.Forms.TextBox();
			this._adjustedLabel = new System.Windows.Forms.Label();
			this._changeText = new System.Windows.Forms.TextBox();
			this._changeLabel = new System.Windows.Forms.Label();
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this._repricedGB = new System.Windows.Forms.GroupBox();
			this._getFromPriceListButton = new System.Windows.Forms.Button();
			this._itemTotalText = new System.Windows.Forms.TextBox();
			this._equals2Label = new System.Windows.Forms.Label();
			this._unitText = new System.Windows.Forms.TextBox();
			this._qtyText = new System.Windows.Forms.TextBox();
			this._timesLabel = new System.Windows.Forms.Label();
			this._equals1Label = new System.Windows.Forms.Label();
			this._plusLabel = new System.Windows.Forms.Label();
			this._replacePriceText = new Core.UI.Extended.CalcBox();
			this._removePriceText = new Core.UI.Extended.CalcBox();
			this._unitPriceLabel = new System.Windows.Forms.Label();
			this._replaceLabel = new System.Windows.Forms.Label();
			this._removeLabel = new System.Windows.Forms.Label();
			this._unitPriceText = new System.Windows.Forms.TextBox();
			this._repriceButton = new System.Windows.Forms.Button();
			this._skipButton = new System.Windows.Forms.Button();
			this._abortButton = new System.Windows.Forms.Button();
			this._timer = new System.Windows.Forms.Timer(this.components);
			this.backgroundWorkerProgressFormViewModel1 = new Core.MP.Presenter.UI.BackgroundWorkerProgressFormViewModel();
			this._estItemGB.SuspendLayout();
			this._plItemGB.SuspendLayout();
			this._repricedGB.SuspendLayout();
			this.SuspendLayout();
			// 
			// _estItemInfo
			// 
			this._estItemInfo.Location = new System.Drawing.Point(15, 18);
			this._estItemInfo.Name = "_estItemInfo";
			this._estItemInfo.Size = new System.Drawing.Size(447, 128);
			this._estItemInfo.TabIndex = 0;
			// 
			// _estItemGB
			// 
			this._estItemGB.Controls.Add(this._estItemInfo);
			this._estItemGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._estItemGB.Location = new System.Drawing.Point(16, 120);
			this._estItemGB.Name = "_estItemGB";
			this._estItemGB.Size = new System.Drawing.Size(464, 152);
			this._estItemGB.TabIndex = 0;
			this._estItemGB.TabStop = false;
			this._estItemGB.Text = "Estimate Item:";
			// 
			// _PLItemInfo
			// 
			this._PLItemInfo.Location = new System.Drawing.Point(15, 18);
			this._PLItemInfo.Name = "_PLItemInfo";
			this._PLItemInfo.Size = new System.Drawing.Size(447, 128);
			this._PLItemInfo.TabIndex = 0;
			// 
			// _plItemGB
			// 
			this._plItemGB.Controls.Add(this._PLItemInfo);
			this._plItemGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._plItemGB.Location = new System.Drawing.Point(16, 280);
			this._plItemGB.Name = "_plItemGB";
			this._plItemGB.Size = new System.Drawing.Size(464, 152);
			this._plItemGB.TabIndex = 1;
			this._plItemGB.TabStop = false;
			this._plItemGB.Text = "Price List Item:";
			// 
			// _estimateLabel
			// 
			this._estimateLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._estimateLabel.Location = new System.Drawing.Point(24, 16);
			this._estimateLabel.Name = "_estimateLabel";
			this._estimateLabel.Size = new System.Drawing.Size(68, 16);
			this._estimateLabel.TabIndex = 2;
			this._estimateLabel.Text = "Estimate:";
			// 
			// _estimateText
			// 
			this._estimateText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._estimateText.Location = new System.Drawing.Point(98, 16);
			this._estimateText.Name = "_estimateText";
			this._estimateText.ReadOnly = true;
			this._estimateText.Size = new System.Drawing.Size(142, 13);
			this._estimateText.TabIndex = 3;
			this._estimateText.TabStop = false;
			this._estimateText.WordWrap = false;
			// 
			// _itemText
			// 
			this._itemText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._itemText.Location = new System.Drawing.Point(80, 40);
			this._itemText.Name = "_itemText";
			this._itemText.ReadOnly = true;
			this._itemText.Size = new System.Drawing.Size(136, 13);
			this._itemText.TabIndex = 5;
			this._itemText.TabStop = false;
			this._itemText.WordWrap = false;
			// 
			// _itemLabel
			// 
			this._itemLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemLabel.Location = new System.Drawing.Point(24, 40);
			this._itemLabel.Name = "_itemLabel";
			this._itemLabel.Size = new System.Drawing.Size(48, 16);
			this._itemLabel.TabIndex = 4;
			this._itemLabel.Text = "Item:";
			// 
			// _totalText
			// 
			this._totalText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._totalText.Location = new System.Drawing.Point(376, 16);
			this._totalText.Name = "_totalText";
			this._totalText.ReadOnly = true;
			this._totalText.Size = new System.Drawing.Size(96, 13);
			this._totalText.TabIndex = 7;
			this._totalText.TabStop = false;
			this._totalText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._totalText.WordWrap = false;
			// 
			// _totalLabel
			// 
			this._totalLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._totalLabel.Location = new System.Drawing.Point(304, 16);
			this._totalLabel.Name = "_totalLabel";
			this._totalLabel.Size = new System.Drawing.Size(48, 16);
			this._totalLabel.TabIndex = 6;
			this._totalLabel.Text = "Total:";
			// 
			// _adjustedText
			// 
			this._adjustedText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._adjustedText.Location = new System.Drawing.Point(376, 40);
			this._adjustedText.Name = "_adjustedText";
			this._adjustedText.ReadOnly = true;
			this._adjustedText.Size = new System.Drawing.Size(96, 13);
			this._adjustedText.TabIndex = 9;
			this._adjustedText.TabStop = false;
			this._adjustedText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._adjustedText.WordWrap = false;
			// 
			// _adjustedLabel
			// 
			this._adjustedLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._adjustedLabel.Location = new System.Drawing.Point(304, 40);
			this._adjustedLabel.Name = "_adjustedLabel";
			this._adjustedLabel.Size = new System.Drawing.Size(48, 16);
			this._adjustedLabel.TabIndex = 8;
			this._adjustedLabel.Text = "Adjusted:";
			// 
			// _changeText
			// 
			this._changeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._changeText.Location = new System.Drawing.Point(376, 64);
			this._changeText.Name = "_changeText";
			this._changeText.ReadOnly = true;
			this._changeText.Size = new System.Drawing.Size(96, 13);
			this._changeText.TabIndex = 11;
			this._changeText.TabStop = false;
			this._changeText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._changeText.WordWrap = false;
			// 
			// _changeLabel
			// 
			this._changeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._changeLabel.Location = new System.Drawing.Point(304, 64);
			this._changeLabel.Name = "_changeLabel";
			this._changeLabel.Size = new System.Drawing.Size(75, 16);
			this._changeLabel.TabIndex = 10;
			this._changeLabel.Text = "Change:";
			// 
			// _progressBar
			// 
			this._progressBar.Location = new System.Drawing.Point(16, 88);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(464, 24);
			this._progressBar.TabIndex = 12;
			// 
			// _repricedGB
			// 
			this._repricedGB.Controls.Add(this._getFromPriceListButton);
			this._repricedGB.Controls.Add(this._itemTotalText);
			this._repricedGB.Controls.Add(this._equals2Label);
			this._repricedGB.Controls.Add(this._unitText);
			this._repricedGB.Controls.Add(this._qtyText);
			this._repricedGB.Controls.Add(this._timesLabel);
			this._repricedGB.Controls.Add(this._equals1Label);
			this._repricedGB.Controls.Add(this._plusLabel);
			this._repricedGB.Controls.Add(this._replacePriceText);
			this._repricedGB.Controls.Add(this._removePriceText);
			this._repricedGB.Controls.Add(this._unitPriceLabel);
			this._repricedGB.Controls.Add(this._replaceLabel);
			this._repricedGB.Controls.Add(this._removeLabel);
			this._repricedGB.Controls.Add(this._unitPriceText);
			this._repricedGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._repricedGB.Location = new System.Drawing.Point(16, 448);
			this._repricedGB.Name = "_repricedGB";
			this._repricedGB.Size = new System.Drawing.Size(464, 136);
			this._repricedGB.TabIndex = 13;
			this._repricedGB.TabStop = false;
			this._repricedGB.Text = "Re-priced Estimate Item";
			// 
			// _getFromPriceListButton
			// 
			this._getFromPriceListButton.AutoSize = true;
			this._getFromPriceListButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._getFromPriceListButton.Location = new System.Drawing.Point(136, 104);
			this._getFromPriceListButton.Name = "_getFromPriceListButton";
			this._getFromPriceListButton.Size = new System.Drawing.Size(152, 23);
			this._getFromPriceListButton.TabIndex = 22;
			this._getFromPriceListButton.Text = "Get From Price List";
			this._getFromPriceListButton.Click += new System.EventHandler(this._getFromPriceListButton_Click);
			// 
			// _itemTotalText
			// 
			this._itemTotalText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._itemTotalText.Location = new System.Drawing.Point(296, 80);
			this._itemTotalText.Name = "_itemTotalText";
			this._itemTotalText.ReadOnly = true;
			this._itemTotalText.Size = new System.Drawing.Size(88, 13);
			this._itemTotalText.TabIndex = 21;
			this._itemTotalText.TabStop = false;
			this._itemTotalText.WordWrap = false;
			// 
			// _equals2Label
			// 
			this._equals2Label.Location = new System.Drawing.Point(264, 80);
			this._equals2Label.Name = "_equals2Label";
			this._equals2Label.Size = new System.Drawing.Size(24, 16);
			this._equals2Label.TabIndex = 20;
			this._equals2Label.Text = "=";
			// 
			// _unitText
			// 
			this._unitText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._unitText.Location = new System.Drawing.Point(224, 80);
			this._unitText.Name = "_unitText";
			this._unitText.ReadOnly = true;
			this._unitText.Size = new System.Drawing.Size(28, 13);
			this._unitText.TabIndex = 19;
			this._unitText.TabStop = false;
			this._unitText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._unitText.WordWrap = false;
			// 
			// _qtyText
			// 
			this._qtyText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._qtyText.Location = new System.Drawing.Point(160, 80);
			this._qtyText.Name = "_qtyText";
			this._qtyText.ReadOnly = true;
			this._qtyText.Size = new System.Drawing.Size(56, 13);
			this._qtyText.TabIndex = 18;
			this._qtyText.TabStop = false;
			this._qtyText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._qtyText.WordWrap = false;
			// 
			// _timesLabel
			// 
			this._timesLabel.Location = new System.Drawing.Point(136, 80);
			this._timesLabel.Name = "_timesLabel";
			this._timesLabel.Size = new System.Drawing.Size(16, 16);
			this._timesLabel.TabIndex = 17;
			this._timesLabel.Text = "x";
			// 
			// _equals1Label
			// 
			this._equals1Label.Location = new System.Drawing.Point(248, 53);
			this._equals1Label.Name = "_equals1Label";
			this._equals1Label.Size = new System.Drawing.Size(16, 16);
			this._equals1Label.TabIndex = 16;
			this._equals1Label.Text = "=";
			// 
			// _plusLabel
			// 
			this._plusLabel.Location = new System.Drawing.Point(121, 53);
			this._plusLabel.Name = "_plusLabel";
			this._plusLabel.Size = new System.Drawing.Size(14, 16);
			this._plusLabel.TabIndex = 11;
			this._plusLabel.Text = "+";
			// 
			// _replacePriceText
			// 
			this._replacePriceText.Location = new System.Drawing.Point(144, 48);
			this._replacePriceText.MaxValue = 9999999999.99M;
			this._replacePriceText.MinValue = 0M;
			this._replacePriceText.Name = "_replacePriceText";
			this._replacePriceText.NumDecPlaces = 2;
			this._replacePriceText.NumDigits = 10;
			this._replacePriceText.ShowCalcButton = false;
			this._replacePriceText.Size = new System.Drawing.Size(96, 24);
			this._replacePriceText.TabIndex = 4;
			this._replacePriceText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._replacePriceText.ValueChanged += new System.EventHandler(this._replacePriceText_ValueChanged);
			// 
			// _removePriceText
			// 
			this._removePriceText.Location = new System.Drawing.Point(16, 48);
			this._removePriceText.MaxValue = 9999999999.99M;
			this._removePriceText.MinValue = 0M;
			this._removePriceText.Name = "_removePriceText";
			this._removePriceText.NumDecPlaces = 2;
			this._removePriceText.NumDigits = 10;
			this._removePriceText.ShowCalcButton = false;
			this._removePriceText.Size = new System.Drawing.Size(96, 24);
			this._removePriceText.TabIndex = 3;
			this._removePriceText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._removePriceText.ValueChanged += new System.EventHandler(this._removePriceText_ValueChanged);
			// 
			// _unitPriceLabel
			// 
			this._unitPriceLabel.Location = new System.Drawing.Point(280, 24);
			this._unitPriceLabel.Name = "_unitPriceLabel";
			this._unitPriceLabel.Size = new System.Drawing.Size(100, 16);
			this._unitPriceLabel.TabIndex = 2;
			this._unitPriceLabel.Text = "Unit Price:";
			// 
			// _replaceLabel
			// 
			this._replaceLabel.Location = new System.Drawing.Point(144, 24);
			this._replaceLabel.Name = "_replaceLabel";
			this._replaceLabel.Size = new System.Drawing.Size(130, 16);
			this._replaceLabel.TabIndex = 1;
			this._replaceLabel.Text = "Replace Price:";
			// 
			// _removeLabel
			// 
			this._removeLabel.Location = new System.Drawing.Point(16, 24);
			this._removeLabel.Name = "_removeLabel";
			this._removeLabel.Size = new System.Drawing.Size(122, 16);
			this._removeLabel.TabIndex = 0;
			this._removeLabel.Text = "Remove Price:";
			// 
			// _unitPriceText
			// 
			this._unitPriceText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._unitPriceText.Location = new System.Drawing.Point(280, 54);
			this._unitPriceText.Name = "_unitPriceText";
			this._unitPriceText.ReadOnly = true;
			this._unitPriceText.Size = new System.Drawing.Size(96, 13);
			this._unitPriceText.TabIndex = 14;
			this._unitPriceText.TabStop = false;
			this._unitPriceText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._unitPriceText.WordWrap = false;
			// 
			// _repriceButton
			// 
			this._repriceButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._repriceButton.Location = new System.Drawing.Point(117, 592);
			this._repriceButton.Name = "_repriceButton";
			this._repriceButton.Size = new System.Drawing.Size(163, 23);
			this._repriceButton.TabIndex = 14;
			this._repriceButton.Text = "Re-price Item";
			this._repriceButton.Click += new System.EventHandler(this._repriceButton_Click);
			// 
			// _skipButton
			// 
			this._skipButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._skipButton.Location = new System.Drawing.Point(290, 592);
			this._skipButton.Name = "_skipButton";
			this._skipButton.Size = new System.Drawing.Size(90, 23);
			this._skipButton.TabIndex = 15;
			this._skipButton.Text = "Skip Item";
			this._skipButton.Click += new System.EventHandler(this._skipButton_Click);
			// 
			// _abortButton
			// 
			this._abortButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._abortButton.Location = new System.Drawing.Point(390, 592);
			this._abortButton.Name = "_abortButton";
			this._abortButton.Size = new System.Drawing.Size(90, 23);
			this._abortButton.TabIndex = 16;
			this._abortButton.Text = "Abort";
			this._abortButton.Click += new System.EventHandler(this._abortButton_Click);
			// 
			// _timer
			// 
			this._timer.Tick += new System.EventHandler(this._timer_Tick);
			// 
			// backgroundWorkerProgressFormViewModel1
			// 
			this.backgroundWorkerProgressFormViewModel1.ShowProcessedCount = false;
			this.backgroundWorkerProgressFormViewModel1.Title = "";
			// 
			// Progress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 622);
			this.Controls.Add(this._abortButton);
			this.Controls.Add(this._skipButton);
			this.Controls.Add(this._repriceButton);
			this.Controls.Add(this._repricedGB);
			this.Controls.Add(this._progressBar);
			this.Controls.Add(this._changeText);
			this.Controls.Add(this._changeLabel);
			this.Controls.Add(this._adjustedText);
			this.Controls.Add(this._adjustedLabel);
			this.Controls.Add(this._totalText);
			this.Controls.Add(this._totalLabel);
			this.Controls.Add(this._itemText);
			this.Controls.Add(this._itemLabel);
			this.Controls.Add(this._estimateText);
			this.Controls.Add(this._estimateLabel);
			this.Controls.Add(this._plItemGB);
			this.Controls.Add(this._estItemGB);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Progress";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Progress_FormClosing);
			this.Load += new System.EventHandler(this.Progress_Load);
			this._estItemGB.ResumeLayout(false);
			this._plItemGB.ResumeLayout(false);
			this._repricedGB.ResumeLayout(false);
			this._repricedGB.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Progress_Load(object sender, EventArgs e)
		{
			// No Interval is set, so the WinForms default of 100 ms applies; the delay lets the
			// form show before the repricing loop starts.
			_timer.Start();
		}

		private void _timer_Tick(object sender, EventArgs e)
		{
			// Stopped first so RepriceStart fires once instead of every interval.
			_timer.Stop();

			if (RepriceStart != null)
			{
				RepriceStart();
			}
		}

		/// <summary>
		/// Both false after a wait means the item was skipped.
		/// </summary>
		public bool RepriceClicked { get; private set; }

		public bool AbortClicked { get; private set; }

		/// <summary>
		/// Null until the first FillInfo, which is why the price ValueChanged handlers return early
		/// on null.
		/// </summary>
		public TransferItemDoc TargetTrItem { get; private set; }

		public void Shrink()
		{
			// Cuts from the estimate group's top to the reprice button's bottom plus 8 px: with
			// the designer layout, 592 + 23 - 120 + 8 = 503 px removed.
			Height = Height - (_repriceButton.Bottom - _estItemGB.Top + 8);
			_shrunk = true;
		}

		public void SetNumItemsToProcess(int n)
		{
			_progressBar.Value = 0;
			// Each FillInfo or ItemRepriced call adds one, and the WinForms ProgressBar throws if
			// Value passes Maximum, so a pass must not exceed n calls.
			_progressBar.Maximum = n;
		}

		public void FillInfo([NotNull] Busi.EDPL.EDPL edpl, int sumID, RepriceParams rprParams, TransferItemDoc estTrItem,
			TransferItemDoc plTrItem, RepriceReason reason, RepriceAction action)
		{
			// remember current edpl for later use.
			_edpl = edpl;

			if (_repriceStarted)
			{
				_repriceStarted = false;
				_progressBar.Value = 0;
			}

			_progressBar.Value++;

			_plTrItem = plTrItem;
			// Edits go to this clone, so the caller's price list item stays unchanged unless
			// TargetTrItem is used.
			TargetTrItem = plTrItem.Clone(); // start editing a copy of the PL tr item

			string projCode = rprParams.EdPL.ED.Info.ProjCode;
			string cat = estTrItem.Cat;
			string sel = estTrItem.Sel;
			string act = estTrItem.Act;
			string catDisplay = Xm8State.Translator.CatCodeToDisplay(cat);
			string selDisplay = Xm8State.Translator.SelCodeToDisplay(cat, sel);
			string actDisplay = Xm8State.Translator.ActCodeToDisplay(act);
			_estimateText.Text = projCode;
			_itemText.Text = catDisplay + " " + selDisplay + " " + actDisplay;

			_totalText.Text = rprParams.EstTotalBefore.ToString("n2");
			// For example, 1000.00 before and a change of -50 show 950.00; only a positive change
			// gets a "+", since negatives already carry "-" and zero stays bare.
			double adjustedTotal = rprParams.EstTotalBefore + rprParams.EstChange;
			_adjustedText.Text = adjustedTotal.ToString("n2");
			string changeText = rprParams.EstChange.ToString("n2");

			if (rprParams.EstChange > 0)
			{
				changeText = "+" + changeText;
			}

			_changeText.Text = changeText;

			int count = 0;
			double extendedPrice = 0;
			// This fills _qty. It has to run before FillItemInfo and FillRepriceItemInfo,
			// which both read _qty.
			rprParams.EdPL.ED.GetExtendedSummaryInfo(sumID, null, null, true, false, out count, out _qty, out extendedPrice, estTrItem);

			if (!_shrunk)
			{
				FillItemInfo(_edpl, _estItemInfo, estTrItem, true);

				// For RepriceAll the price list panel is disabled and not refilled, so it keeps
				// whatever it showed before.
				if (reason == RepriceReason.RepriceAll)
				{
					_plItemGB.Enabled = false;
				}
				else
				{
					_plItemGB.Enabled = true;
					FillItemInfo(_edpl, _PLItemInfo, plTrItem, false);
				}

				// Zeroing every activity price on the clone means the editable area starts at 0,
				// and the button is disabled after filling until a price edit runs CalcUnitPrice.
				EmptyTargetTrItem();
				FillRepriceItemInfo(TargetTrItem);
				_repriceButton.Enabled = false;

				// Only a paused item makes WaitForButton block; other actions return from it at
				// once.
				if (action == RepriceAction.Pause)
				{
					_getFromPriceListButton.Focus();
					_waiting = true;
				}
			}

			// Forces a repaint, since the caller's loop may not pump messages between items.
			Update();
		}

		public void ItemRepriced()
		{
			if (!_repriceStarted)
			{
				_repriceStarted = true;
				_progressBar.Value = 0;
			}

			_progressBar.Value++;
		}

		public void WaitForButton()
		{
			// Sleeps 50 ms per loop and pumps messages so button clicks and closing can run and
			// clear _waiting; those handlers run inside this call.
			while (_waiting)
			{
				System.Threading.Thread.Sleep(50);
				Application.DoEvents();
			}
		}
		
		/// <summary>
		/// Fills one ItemInfo panel from tr. Act "&amp;" shows both the "-" and "+" activity
		/// prices, "-" shows only the remove price, and any other act shows its own price under a
		/// label naming that act.
		/// </summary>
		private void FillItemInfo([NotNull] Busi.EDPL.EDPL edpl, [NotNull] ItemInfo itemInfo, [NotNull] TransferItemDoc tr, bool isEst)
		{			
			string desc = tr.Desc;
			string descDisplay = Xm8State.Translator.ItemDescToDisplay(tr.Cat, tr.Sel, desc);
			string unit = tr.Unit;
			string unitDisplay = Xm8State.Translator.UnitCodeToDisplay(unit);
			int decPlaces = edpl.ED.QuickLookup.UnitPriceDecPlaces;
			double unitPrice = tr.GetUnitPrice(tr.Act, decPlaces);
			// Extended price uses _qty, so FillInfo must have read the summary before this call.
			double extendedPrice = tr.GetExtendedPrice(tr.Act, _qty, decPlaces);
			itemInfo.TrItem = tr;
			itemInfo.EDPL = edpl;
			itemInfo._descText.Text = descDisplay;
			itemInfo._priceAttrText.Text = BuildAttributeString(tr, isEst);
			itemInfo._unitPriceText.Text = SysString.FormatCurrency(unitPrice, decPlaces);
			itemInfo._qtyText.Text = _qty.ToString("n2");
			itemInfo._unitText.Text = unitDisplay;
			itemInfo._itemTotalText.Text = extendedPrice.ToString("n2");

			// Cleared first so a field not refilled below doesn't show the previous item's value.
			itemInfo._removePriceText.Text = "";
			itemInfo._replacePriceText.Text = "";

			string act = tr.Act;

			if (act == "&")
			{
				itemInfo._removePriceLabel.Visible = true;
				itemInfo._replacePriceLabel.Visible = true;
				itemInfo._plusLabel.Visible = true;

				string actDisplay = Xm8State.Translator.ActDescToDisplay("+", Act.GetActivityDescription("+"));
				string replacePriceLabelText = RS.REPRICE_ACT_PRICE(actDisplay);
				itemInfo._replacePriceLabel.Text = replacePriceLabelText;
				itemInfo._removePriceText.Text = SysString.FormatCurrency(tr.GetUnitPrice("-", decPlaces), decPlaces);
				itemInfo._replacePriceText.Text = SysString.FormatCurrency(tr.GetUnitPrice("+", decPlaces), decPlaces);
			}
			else
			{
				itemInfo._plusLabel.Visible = false;

				if (act == "-")
				{
					itemInfo._removePriceLabel.Visible = true;
					itemInfo._replacePriceLabel.Visible = false;
					itemInfo._removePriceText.Text = SysString.FormatCurrency(unitPrice, decPlaces);
				}
				else
				{
					itemInfo._removePriceLabel.Visible = false;
					itemInfo._replacePriceLabel.Visible = true;
					string actDisplay = Xm8State.Translator.ActDescToDisplay(act, Act.GetActivityDescription(act));
					string replacePriceLabelText = RS.REPRICE_ACT_PRICE(actDisplay);
					itemInfo._replacePriceLabel.Text = replacePriceLabelText;
					itemInfo._replacePriceText.Text = SysString.FormatCurrency(unitPrice, decPlaces);
				}
			}
		}

		/// <summary>
		/// Applies the same act switch as FillItemInfo to the editable CalcBoxes, hiding the boxes
		/// as well as the labels that don't apply.
		/// </summary>
		private void FillRepriceItemInfo([NotNull] TransferItemDoc tr)
		{
			string act = tr.Act;
			int decPlaces = _edpl.ED.QuickLookup.UnitPriceDecPlaces;
			double unitPrice = tr.GetUnitPrice(act, decPlaces);

			if (act == "&")
			{
				_removeLabel.Visible = true;
				_removePriceText.Visible = true;
				_replaceLabel.Visible = true;
				_replacePriceText.Visible = true;
				_plusLabel.Visible = true;
				string actDisplay = Xm8State.Translator.ActDescToDisplay("+", Act.GetActivityDescription("+"));
				_replaceLabel.Text = actDisplay;
				_removePriceText.Text = SysString.FormatCurrency(tr.GetUnitPrice("-", decPlaces), decPlaces);
				_replacePriceText.Text = SysString.FormatCurrency(tr.GetUnitPrice("+", decPlaces), decPlaces);
			}
			else
			{
				_plusLabel.Visible = false;

				if (act == "-")
				{
					_removeLabel.Visible = true;
					_removePriceText.Visible = true;
					_replaceLabel.Visible = false;
					_replacePriceText.Visible = false;
					_removePriceText.Text = SysString.FormatCurrency(unitPrice, decPlaces);
				}
				else
				{
					_removeLabel.Visible = false;
					_removePriceText.Visible = false;
					_replaceLabel.Visible = true;
					_replacePriceText.Visible = true;
					string actDisplay = Xm8State.Translator.ActDescToDisplay(act, Act.GetActivityDescription(act));
					string replacePriceLabelText = RS.REPRICE_ACT_PRICE(actDisplay);
					_replaceLabel.Text = replacePriceLabelText;
					_replacePriceText.Text = SysString.FormatCurrency(unitPrice, decPlaces);
				}
			}

			string unit = tr.Unit;
			string unitDisplay = Xm8State.Translator.UnitCodeToDisplay(unit);
			_qtyText.Text = _qty.ToString("n2");
			_unitText.Text = unitDisplay;
		}

		/// <summary>
		/// Walks the activities with GetFirst/GetNext and sets each unit price to 0; an item with
		/// no activities is left as is.
		/// </summary>
		private void EmptyTargetTrItem()
		{
			TransferItemActivityDoc tria;
			if (TargetTrItem.ItemActivities.GetFirst(out tria))
			{
				int decPlaces = _edpl.ED.QuickLookup.UnitPriceDecPlaces;

				do
				{
					tria.SetUnitPrice(0, TargetTrItem.Homeowner, decPlaces);
				}
				while (TargetTrItem.ItemActivities.GetNext(ref tria));
			}
		}

		/// <summary>
		/// Builds "OP part / tax status", plus "/ homeowner or contractor" and an optional "/
		/// credit item" for the estimate item. The OP wording depends on whether OPPriceToCredit is
		/// available.
		/// </summary>
		private string BuildAttributeString([NotNull] TransferItemDoc tr, bool isEstItem)
		{
			string s;

			if (tr.RawOPable)
			{
				if (Xm8State.IsAvailable(AvailableEnum.OPPriceToCredit))
				{
					s = RS.EWD2_M_M;
				}
				else
				{
					s = RS.REPRICE_ATTR_OP;
				}
			}
			else //non-op
			{
				if (Xm8State.IsAvailable(AvailableEnum.OPPriceToCredit))
				{
					s = RS.EWD2_NON_M_M;
				}
				else
				{
					s = RS.REPRICE_ATTR_NON_OP;
				}
			}

			s += " / ";

			if (tr.Taxable)
			{
				s += RS.TAXABLE;
			}
			else
			{
				s += RS.EXEMPT;
			}

			if (isEstItem)
			{
				s += " / ";

				if (tr.Homeowner)
				{
					s += RS.REP_BY_HOMEOWNER;
				}
				else
				{
					s += RS.REP_BY_CONTRACTOR;
				}

				if (tr.CreditItem)
				{
					s += " / ";
					s += RS.EDPL_CREDIT_ITEM;
				}
			}

			return s;
		}

		/// <summary>
		/// Recomputes from the activity prices just stored on TargetTrItem; the item total uses
		/// currency format "c2" while quantities use "n2". Any price edit enables Re-price.
		/// </summary>
		private void CalcUnitPrice()
		{
			int decPlaces = _edpl.ED.QuickLookup.UnitPriceDecPlaces;
			double unitPrice = TargetTrItem.GetUnitPrice(TargetTrItem.Act, decPlaces);
			_unitPriceText.Text = SysString.FormatCurrency(unitPrice, decPlaces);
			double extendedPrice = TargetTrItem.GetExtendedPrice(TargetTrItem.Act, _qty, decPlaces);
			_itemTotalText.Text = extendedPrice.ToString("c2");
			_repriceButton.Enabled = true;
		}

		private void DoAbort()
		{
			// Answering anything but Yes leaves _waiting and the flags unchanged, so the wait
			// continues.
			if (Core.UI.MessageBoxOld.YesNoQuestion(this, RS.REPRICE_ABORT_QUEST) != DialogResult.Yes)
			{
				return;
			}

			RepriceClicked = false;
			AbortClicked = true;
			_waiting = false;
		}
		
		private void _getFromPriceListButton_Click(object sender, EventArgs e)
		{
			// Discards any manual edits and reloads the price list prices into the editable boxes.
			TargetTrItem = _plTrItem.Clone();
			FillRepriceItemInfo(TargetTrItem);
		}

		private void _repriceButton_Click(object sender, EventArgs e)
		{
			RepriceClicked = true;
			AbortClicked = false;
			_waiting = false;
		}

		private void _skipButton_Click(object sender, EventArgs e)
		{
			RepriceClicked = false;
			AbortClicked = false;
			_waiting = false;
		}

		private void _abortButton_Click(object sender, EventArgs e)
		{
			DoAbort();
		}

		private void _removePriceText_ValueChanged(object sender, EventArgs e)
		{
			if (TargetTrItem == null)
			{
				return;
			}

			TransferItemActivityDoc tria;
			// Only an item that has a "-" activity takes the value; otherwise just the displayed
			// totals are refreshed.
			if(TargetTrItem.ItemActivities.Get("-", out tria))
			{
				tria.SetUnitPrice(_removePriceText.DoubleVal, TargetTrItem.Homeowner, _edpl.ED.QuickLookup.UnitPriceDecPlaces);
			}

			CalcUnitPrice();
		}

		private void _replacePriceText_ValueChanged(object sender, EventArgs e)
		{
			if (TargetTrItem == null)
			{
				return;
			}

			TransferItemActivityDoc tria;
			// For "&" the replace box edits the "+" activity; for other acts it edits the item's
			// own act.
			if (TargetTrItem.Act == "&")
			{
				if (TargetTrItem.ItemActivities.Get("+", out tria))
				{
					tria.SetUnitPrice(_replacePriceText.DoubleVal, TargetTrItem.Homeowner, _edpl.ED.QuickLookup.UnitPriceDecPlaces);
				}
			}
			else if(TargetTrItem.ItemActivities.Get(TargetTrItem.Act, out tria))
			{
				tria.SetUnitPrice(_replacePriceText.DoubleVal, TargetTrItem.Homeowner, _edpl.ED.QuickLookup.UnitPriceDecPlaces);
			}

			CalcUnitPrice();
		}
		private void Progress_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_waiting)
			{
				DoAbort();
				// If the user declines the abort, _waiting stays true and the close is cancelled;
				// when not waiting, the form closes without asking.
				e.Cancel = _waiting;
			}
		}

		private Core.MP.Presenter.UI.BackgroundWorkerProgressFormViewModel backgroundWorkerProgressFormViewModel1;
	}
}
