/*
 * A WinForms user control that edits one deck or patio entry: square footage, material, covered
 * and enclosed percentages, plus a collapsible detail section for shape, average height, levels
 * and built-in benches. Changes from every spinner and combo box funnel into DeckPatioItemChanged,
 * the add/remove link raises AddRemoveClicked, and the more/less detail button shows or hides the
 * detail rows and then raises MoreDetailClicked. Each covered or enclosed checkbox and its
 * percentage spinner keep each other in step, with _manualChange stopping the two handlers from
 * driving each other. Collapsing the detail rebuilds a one-line summary of the values that differ
 * from their defaults. Focus on any child control is forwarded as this control's own GotFocus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Core.UI;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential {
	public class DeckPatioItem : System.Windows.Forms.UserControl {
		/// <summary>
		/// Each of these three events is raised with this control as sender and a new empty
		/// EventArgs, through the matching protected virtual On method.
		/// </summary>
		public event AddRemoveClickedEventHandler AddRemoveClicked;
		public event MoreDetailClickedEventHandler MoreDetailClicked;
		public event DeckPatioItemChangedEventHandler DeckPatioItemChanged;

		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label _lblMoreDetailSummary;
		protected System.Windows.Forms.Label _lblBuiltInBenchesUnit;

		protected System.Windows.Forms.CheckBox _chkCovered;
		protected System.Windows.Forms.CheckBox _chkEnclosed;

		protected System.Windows.Forms.ComboBox _cmbMaterial;
		public System.Windows.Forms.ComboBox _cmbShape;

		public System.Windows.Forms.LinkLabel _lblAddRemove;

		public MoreLessDetailButton _btnMoreLessDetail;

		private EmphasisLabel _lblShape;
		private EmphasisLabel _lblLevels;
		private EmphasisLabel _lblBenches;
		private EmphasisLabel _lblHeight;

		public AsymSpinner2 _upDownSquareFeet;
		public AsymSpinner2 _upDownCovered;
		public AsymSpinner2 _upDownEnclosed;
		public AsymSpinner2 _upDownHeight;
		public AsymSpinner2 _upDownLevels;
		public AsymSpinner2 _upDownBenches;
	
		private const int CONTROL_MARGIN = 4;
		private const int VERTICAL_BUFFER_SPACE = 8;
		private const int DEFAULT_HEIGHT = 64;

		/// <summary>
		/// Baselines for UpdateSummaryLabel: a detail value appears in the collapsed summary only
		/// when it differs from these, and a blank shape is treated like the default.
		/// </summary>
		const string DEFAULT_SHAPE = "Rectangle";
		const int DEFAULT_DECK_HEIGHT = 3;
		const int DEFAULT_LEVELS = 1;
		const int DEFAULT_BENCHES = 0;

		/// <summary>
		/// The increment and decrement values are kept here as well as on the spinners so the
		/// getters can report them; the covered getters report 0 while the covered panel is hidden.
		/// </summary>
		private int _percentCoveredIncrement;
		private int _percentCoveredDecrement;
		private int _percentEnclosedIncrement;
		private int _percentEnclosedDecrement;
		/// <summary>
		/// Passed by ref to FormUtils.AdjustDropdownWidth for both the material and the shape combo
		/// boxes, so the two lists share one running value.
		/// </summary>
		private int _greatestWidth;
		private bool _hideCovered;
		/// <summary>
		/// True only while a spinner handler is setting its checkbox, so the checkbox handler does
		/// not push the spinner back to its max or min.
		/// </summary>
		private bool _manualChange;
		
		private System.Windows.Forms.Panel _panelCovered;
		private System.Windows.Forms.Panel _panelEnclosed;
		
		protected System.Windows.Forms.Label _lblAverageHeightUnit;

		#region Properties
		public int Key {
			get { return mKey; }
			set { mKey = value;}
		}
		public int PercentCoveredIncrement {
			// While covered is hidden this reports 0, although the stored value and the spinner
			// keep theirs.
			get { 
				if (!_hideCovered)
					return _percentCoveredIncrement;
				else
					return 0; 
			}
			set { 
				_percentCoveredIncrement = value;
				_upDownCovered.Increment = _percentCoveredIncrement;
			}
		} 
		public int PercentCoveredDecrement {
			get { 
				if (!_hideCovered)
					return _percentCoveredDecrement;
				else
					return 0;
			}
			set { 
				_percentCoveredDecrement = value;
				_upDownCovered.Decrement = _percentCoveredDecrement;
			}
		} 
		public int PercentEnclosedIncrement {
			get { return _percentEnclosedIncrement; }
			set { 
				_percentEnclosedIncrement = value;
				_upDownEnclosed.Increment = _percentEnclosedIncrement;
			}
		} 
		public int PercentEnclosedDecrement {
			get { return _percentEnclosedDecrement; }
			set { 
				_percentEnclosedDecrement = value;
				_upDownEnclosed.Decrement = _percentEnclosedDecrement;
			}
		} 

		public string AddRemoveText {
			get { return _lblAddRemove.Text;}
			set { _lblAddRemove.Text = value;}
		}
		public bool IsAddItem {
			get { return mIsAddItem;}
			set { mIsAddItem = value;}
		}
		public int ComboBoxMaterialItemCount {
			get { return _cmbMaterial.Items.Count;}
		}

		public int ComboBoxShapeItemCount {
			get { return _cmbShape.Items.Count;}
		}

		/// <summary>
		/// Hiding cuts the control off at the button's top, dropping the button row and summary;
		/// with the designer layout the button top is 36 and its bottom is 60, so hiding gives
		/// height 36 and showing gives 68.
		/// </summary>
		public bool MoreDetailVisible {
			get { return _btnMoreLessDetail.Visible;}
			set { 
				_btnMoreLessDetail.Visible = value;
				if (!_btnMoreLessDetail.Visible) {
					this.Height = _btnMoreLessDetail.Top; }
				else {
					this.Height = _btnMoreLessDetail.Bottom + 8;}
			}
		}

		public bool MoreDetail {
			get { return _btnMoreLessDetail.MoreDetail; }
			set { _btnMoreLessDetail.MoreDetail = value; }
		}
		#endregion Properties

		#region Constructor/destructor
		public DeckPatioItem() {
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		
			InitializeComponent();

			Core.UI.LanguageReplacer.Replace(this);

			// Initialize variables.
			_manualChange = false;

			// Attach event handlers.
			_upDownCovered.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.OnUpDownCoveredValueChanged);
			// The covered and enclosed spinners each get two handlers; delegates run in
			// subscription order, so the checkbox sync runs before the handlers added below raise
			// DeckPatioItemChanged.
			_upDownEnclosed.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.OnUpDownEnclosedValueChanged);
			_upDownSquareFeet.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.SquareFeetChanged);
			_cmbMaterial.SelectedIndexChanged += new System.EventHandler(this.MaterialChanged);
			_upDownCovered.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.CoveredChanged);
			_upDownEnclosed.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.EnclosedChanged);
			_cmbShape.SelectedIndexChanged += new System.EventHandler(this.ShapeChanged);
			_upDownHeight.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.AverageHeightChanged);
			_upDownLevels.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.LevelsChanged);
			_upDownBenches.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this.BenchesChanged);
			// The checkbox backgrounds are recomputed on every paint of this control, so they
			// follow later changes to this control's or its parent's BackColor.
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintCheckBoxes);

			// Adjust position and size.
			this.Height = DEFAULT_HEIGHT;

			// Leave fires when focus moves out of the whole control, not just out of the
			// square-feet spinner.
			this.Leave += new System.EventHandler(SquareFeetLostFocus);

			// The summary starts as "(" and UpdateSummaryLabel shows it only if some detail value
			// already differs from its default.
			_lblMoreDetailSummary.Text = "(";
			UpdateSummaryLabel();

			// Attach event handlers for GotFocus events.
			// These get passed through to any subscribers of this class's GotFocus event.
			_upDownSquareFeet.GotFocus += new System.EventHandler(SquareFeetGotFocus);
			_cmbMaterial.GotFocus += new System.EventHandler(MaterialGotFocus);
			_chkCovered.GotFocus += new System.EventHandler(CoveredGotFocus);
			_upDownCovered.GotFocus += new System.EventHandler(UpDownCoveredGotFocus);
			_chkEnclosed.GotFocus += new System.EventHandler(EnclosedGotFocus);
			_upDownEnclosed.GotFocus += new System.EventHandler(UpDownEnclosedGotFocus);
			_lblAddRemove.GotFocus += new System.EventHandler(AddRemoveGotFocus);
			_btnMoreLessDetail.GotFocus += new System.EventHandler(MoreLessDetailGotFocus);
			_cmbShape.GotFocus += new System.EventHandler(ShapeGotFocus);
			_upDownHeight.GotFocus += new System.EventHandler(HeightGotFocus);
			_upDownLevels.GotFocus += new System.EventHandler(LevelsGotFocus);
			_upDownBenches.GotFocus += new System.EventHandler(BenchesGotFocus);

			// Set labels on the buttons.
			_btnMoreLessDetail.TextLess = XVRS.LESS_DETAIL;
			_btnMoreLessDetail.TextMore = XVRS.MORE_DETAIL;

			#region Button size adjustment

			// Adjust the width of the MoreLessDetailButton to fit the larger
			//  of the two possible text values.
			int widthLess, widthMore, widthLarger;
			widthLess = TextRenderer.MeasureText(_btnMoreLessDetail.TextLess, _btnMoreLessDetail.Font).Width;
			widthMore = TextRenderer.MeasureText(_btnMoreLessDetail.TextMore, _btnMoreLessDetail.Font).Width;
			// Example: if "Less Detail" measures 62 pixels and "More Detail" 64, the button
			// becomes 64 + 27 = 91 wide, so neither caption is clipped when it toggles.
			widthLarger = Math.Max(widthLess, widthMore) + 27; // system scrollbar width + margins around text.
			_btnMoreLessDetail.Width = widthLarger;

			// Move up the summary label.
			_lblMoreDetailSummary.Left = _btnMoreLessDetail.Right + CONTROL_MARGIN;

			#endregion Button size adjustment

			InitializeEmphasisLabels();
		}

		private void InitializeEmphasisLabels()
		{
			_lblShape.InitializeRichTextBox();
			_lblLevels.InitializeRichTextBox();
			_lblBenches.InitializeRichTextBox();
			_lblHeight.InitializeRichTextBox();
		}

		private void SquareFeetChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		private void MaterialChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		private void CoveredChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		private void EnclosedChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		private void ShapeChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		private void AverageHeightChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		private void LevelsChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		private void BenchesChanged(object sender, EventArgs e)
		{
			OnDeckPatioItemChanged();
		}

		/// <summary>
		/// The delegate is copied to a local first so the null check and the call see the same
		/// subscriber list, even if a subscriber is removed in between.
		/// </summary>
		protected virtual void OnDeckPatioItemChanged() {
			DeckPatioItemChangedEventHandler handler = this.DeckPatioItemChanged;
			if(handler != null)
				handler(this, new EventArgs());
		}

		#endregion Constructor/destructor

		#region Accessor methods

		public string Material {
			get { return _cmbMaterial.Text; }
			set { _cmbMaterial.Text = value; }
		}

		/// <summary>
		/// The setter always writes the spinner even when covered is hidden, so the value returns
		/// once the panel is shown again.
		/// </summary>
		public int CoveredPercent {
			get { 
				if (!_hideCovered)
					return _upDownCovered.Value;
				else
					return 0;
			}
			set { 
				_upDownCovered.Value = value;
			}
		}

		public int EnclosedPercent {
			get { return _upDownEnclosed.Value; }
			set { 
				_upDownEnclosed.Value = value;
			}
		}

		#endregion Accessor methods

		#region Methods

		/// <summary>
		/// When covered is hidden the enclosed panel takes its place and the link follows; with the
		/// designer layout, covered spans 329 to 453, so hidden puts enclosed at 329 and the link
		/// at 465, shown puts enclosed at 453 and the link at 589. The designer positions stay
		/// until HideCovered is first set.
		/// </summary>
		private void ArrangeForCoveredHidden() {
			_panelCovered.Visible = !_hideCovered;
			if (_hideCovered) {
				_panelEnclosed.Left = _panelCovered.Left;
				_lblAddRemove.Left = _panelEnclosed.Right + CONTROL_MARGIN;
			}
			else {
				_panelEnclosed.Left = _panelCovered.Right;
				_lblAddRemove.Left = _panelEnclosed.Right + CONTROL_MARGIN;
			}
		}

		/// <summary>
		/// The checkboxes have UseVisualStyleBackColor off and a fixed Control background, so
		/// without this they would not match a coloured or transparent host; a transparent control
		/// with no parent leaves them unchanged.
		/// </summary>
		private void PaintCheckBoxes(object sender, PaintEventArgs pe) {
			if (this.BackColor == Color.FromKnownColor(KnownColor.Transparent)) {
				if (this.Parent != null) {
					_chkCovered.BackColor = this.Parent.BackColor;
					_chkEnclosed.BackColor = this.Parent.BackColor;
				}
			}
			else {
				_chkCovered.BackColor = this.BackColor;
				_chkEnclosed.BackColor = this.BackColor;
			}
		}

		public string Shape {
			get { return _cmbShape.Text; }
			set { _cmbShape.Text = value; }
		}

		public int AverageHeight {
			get { return _upDownHeight.Value; }
			set { _upDownHeight.Value = value; }
		}

		public int Levels {
			get { return _upDownLevels.Value; }
			set { _upDownLevels.Value = value; }
		}

		public int Benches {
			get { return _upDownBenches.Value; }
			set { _upDownBenches.Value = value; }
		}

		/// <summary>
		/// Setting this re-runs the layout at once, so it can be toggled at any time after
		/// construction.
		/// </summary>
		public bool HideCovered {
			get { return _hideCovered; }
			set {
				_hideCovered = value;
				ArrangeForCoveredHidden();
			}
		}

		public int ComboBoxMaterialSelectedIndex {
			get { return _cmbMaterial.SelectedIndex; }
			set { _cmbMaterial.SelectedIndex = value; }
		}
		
		public int SquareFootage {
			get { return _upDownSquareFeet.Value; }
			set { _upDownSquareFeet.Value = value; }
		}
		#endregion Accessor methods

		/// <summary>
		/// Only the child controls are switched; this control's own Enabled is left alone.
		/// </summary>
		public void SetEnabled(bool enabled) {
			_chkCovered.Enabled = enabled;
			_chkEnclosed.Enabled = enabled;
			_cmbMaterial.Enabled = enabled;
			_cmbShape.Enabled = enabled;
			_lblAddRemove.Enabled = enabled;
			_upDownBenches.Enabled = enabled;
			_upDownCovered.Enabled = enabled;
			_upDownEnclosed.Enabled = enabled;
			_upDownHeight.Enabled = enabled;
			_upDownLevels.Enabled = enabled;
			_upDownSquareFeet.Enabled = enabled;
			_btnMoreLessDetail.Enabled = true;	// We want more/less detail to appear that it can
												// always be changed.
		}

		#region DNSC GetText/SetText methods

		public void SetUpDownSquareFeetFocus() {
			this._upDownSquareFeet.Focus();
		}

		/// <summary>
		/// IsAddItem is not consulted here; subscribers decide whether the click means add or
		/// remove.
		/// </summary>
		protected virtual void OnAddRemoveClicked() {
			AddRemoveClickedEventHandler handler = this.AddRemoveClicked;
			if(handler != null)
				handler(this, new EventArgs());
		}

		private void _lblAddRemove_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			OnAddRemoveClicked();
		}
	
		/// <summary>
		/// Checking the box fills the spinner to its MaxValue and unchecking drops it to MinValue;
		/// both steps are skipped when the change came from the spinner handler below.
		/// </summary>
		private void _chkCovered_CheckedChanged(object sender, System.EventArgs e) {
			if (!_manualChange) {
				if (_chkCovered.Checked)
					_upDownCovered.Value = _upDownCovered.MaxValue;
				else
					_upDownCovered.Value = _upDownCovered.MinValue;
			}
		}

		private void _chkEnclosed_CheckedChanged(object sender, System.EventArgs e) {
			if (!_manualChange) {
				if (_chkEnclosed.Checked) {
					_upDownEnclosed.Value = _upDownEnclosed.MaxValue;
				}
				else
					_upDownEnclosed.Value = _upDownEnclosed.MinValue;
			}
		}
		
		/// <summary>
		/// Any value other than MinValue checks the box. Example: the user types 40, the box
		/// becomes checked, and because _manualChange is true the checkbox handler does not snap
		/// the spinner up to MaxValue.
		/// </summary>
		private void OnUpDownCoveredValueChanged(object sender, System.EventArgs e) {
			_manualChange = true;
			_chkCovered.Checked = !(_upDownCovered.Value == _upDownCovered.MinValue);
			_manualChange = false;
		}

		private void OnUpDownEnclosedValueChanged(object sender, System.EventArgs e) {
			_manualChange = true;
			_chkEnclosed.Checked = !(_upDownEnclosed.Value == _upDownEnclosed.MinValue);
			_manualChange = false;
		}

		/// <summary>
		/// Null or empty items are ignored, so they never enter the list or affect the shared
		/// width.
		/// </summary>
		public void AddMaterialComboBoxItem(string item) {
			if (!string.IsNullOrEmpty(item)) {
				_cmbMaterial.Items.Add(item);
				if (_cmbMaterial != null)
					FormUtils.AdjustDropdownWidth(_cmbMaterial, item, ref _greatestWidth);
			}
		}

		/// <summary>
		/// Items are cast to string, so an index outside the list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public string GetMaterialComboBoxItem(int index) {
			return (string)_cmbMaterial.Items[index];
		}

		public string GetMaterialComboBoxText() {
			return _cmbMaterial.Text;
		}

		/// <summary>
		/// Shares _greatestWidth with the material list, so both drop-downs are sized against the
		/// same running value.
		/// </summary>
		public void AddShapeComboBoxItem(string item) {
			if (!string.IsNullOrEmpty(item)) {
				_cmbShape.Items.Add(item);
				if (_cmbShape != null)
					FormUtils.AdjustDropdownWidth(_cmbShape, item, ref _greatestWidth);
			}
		}
		public string GetShapeComboBoxItem(int index) {
			return (string)_cmbShape.Items[index];
		}
		public string GetShapeComboBoxText() {
			return _cmbShape.Text;
		}

		/// <summary>
		/// The button's MoreDetail flag is read as it stands when this handler runs: false shows
		/// the questions, true hides them, and MoreDetailClicked is raised either way.
		/// </summary>
		private void _btnMoreLessDetail_Click(object sender, System.EventArgs e) {

			// Display or hide the detail.
			if (!_btnMoreLessDetail.MoreDetail)
				ShowMoreDetailQuestions();
			else
				HideMoreDetailQuestions();

			// Let everyone know somethig changed.
			OnMoreDetailClicked();
		}

		/// <summary>
		/// The summary is hidden while the full questions are visible, and the detail controls
		/// rejoin the tab order only while shown.
		/// </summary>
		public void ShowMoreDetailQuestions() {
			// Display all the detail text/controls.
			_lblMoreDetailSummary.Visible = false;
			_lblShape.Visible = true;
			_lblHeight.Visible = true;
			_lblLevels.Visible = true;
			_lblBenches.Visible = true;
			_lblAverageHeightUnit.Visible = true;
			_lblBuiltInBenchesUnit.Visible = true;
			_cmbShape.Visible = true;
			_upDownHeight.Visible = true;
			_upDownLevels.Visible = true;
			_upDownBenches.Visible = true;

			// Make them tabstop.
			_cmbShape.TabStop = true;
			_upDownHeight.TabStop = true;
			_upDownLevels.TabStop = true;
			_upDownBenches.TabStop = true;

			// Give the ComboBox a default value.
			if (_cmbShape.Text.Length == 0) _cmbShape.SelectedIndex = 0;
			
			// Adjust the height of the control
			this.Height = this._upDownBenches.Bottom + VERTICAL_BUFFER_SPACE;

		}

		/// <summary>
		/// The summary is rebuilt before hiding so it reflects the values just edited; the height
		/// then returns to the button bottom plus 8, which is 68 with the designer layout.
		/// </summary>
		public void HideMoreDetailQuestions() {
			// Update the summary label before hiding the details.
			UpdateSummaryLabel();

			// Hide all the text/controls not in the summary.
			_lblShape.Visible = false;
			_lblHeight.Visible = false;
			_lblLevels.Visible = false;
			_lblBenches.Visible = false;
			_lblAverageHeightUnit.Visible = false;
			_lblBuiltInBenchesUnit.Visible = false;
			_cmbShape.Visible = false;
			_upDownHeight.Visible = false;
			_upDownLevels.Visible = false;
			_upDownBenches.Visible = false;

			// Remove from tab stop.
			_cmbShape.TabStop = false;
			_upDownHeight.TabStop = false;
			_upDownLevels.TabStop = false;
			_upDownBenches.TabStop = false;

			// Adjust the height of the control
			this.Height = _btnMoreLessDetail.Bottom + 8;
		}

		protected virtual void OnMoreDetailClicked() {
			MoreDetailClickedEventHandler handler = this.MoreDetailClicked;
			if(handler != null)
				handler(this, new EventArgs());
		}

		/// <summary>
		/// Example: shape "Rectangle", height 5, levels 1, benches 12 gives "(" + the height
		/// caption + " 5 " + height unit text + ",  " + the benches caption + " 12 " + benches unit
		/// text + ")"; shape and levels are left out because they equal their defaults.
		/// </summary>
		public void UpdateSummaryLabel() {
			// Hide the label for now so it doesn't reformat on display.
			_lblMoreDetailSummary.Visible = false;
			_lblMoreDetailSummary.Text = "(";

			// Add info from shapes combobox, deck height, levels and built in benches
			//  wherever they differ from their defaults.
			if ((_cmbShape.Text != DEFAULT_SHAPE) && (_cmbShape.Text.Length > 0))
				_lblMoreDetailSummary.Text += Ixrerio.Data.XVRes.XVRS.SHAPECOLON_ + " " + _cmbShape.Text;
			if (_upDownHeight.Value != DEFAULT_DECK_HEIGHT) {
				// The text is still exactly "(" only if nothing was appended yet, so the separator
				// goes between entries and never before the first.
				if (_lblMoreDetailSummary.Text != "(")
					_lblMoreDetailSummary.Text += ",  ";
				_lblMoreDetailSummary.Text += Ixrerio.Data.XVRes.XVRS.HEIGHTCOLON_ + " " + _upDownHeight.Value + " " + _lblAverageHeightUnit.Text;
			}
			if (_upDownLevels.Value != DEFAULT_LEVELS) {
				if (_lblMoreDetailSummary.Text != "(")
					_lblMoreDetailSummary.Text += ",  ";
				_lblMoreDetailSummary.Text += Ixrerio.Data.XVRes.XVRS.LEVELSCOLON_ + " " + _upDownLevels.Value;
			}
			if (_upDownBenches.Value != DEFAULT_BENCHES) {
				if (_lblMoreDetailSummary.Text != "(")
					_lblMoreDetailSummary.Text += ",  ";
				_lblMoreDetailSummary.Text += Ixrerio.Data.XVRes.XVRS.BUILT_IN_BENCHESCOLON_ + " " + _upDownBenches.Value + " " + _lblBuiltInBenchesUnit.Text;
			}

			// If anything changed, unhide the label.
			if (_lblMoreDetailSummary.Text != "(") {
				_lblMoreDetailSummary.Text += ")";
				_lblMoreDetailSummary.Visible = true;
			}
		}

		/// <summary>
		/// Whenever focus leaves the control, the square-feet spinner is put back into the tab
		/// order.
		/// </summary>
		private void SquareFeetLostFocus(object sender, EventArgs e)
		{
			_upDownSquareFeet.TabStop = true;
		}
		#region Passed through GotFocus events

		/// <summary>
		/// Each child's focus is forwarded with the child's EventArgs, so subscribers to this
		/// control's GotFocus see focus landing anywhere inside it.
		/// </summary>
		private void SquareFeetGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void MaterialGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void CoveredGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void UpDownCoveredGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void EnclosedGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void UpDownEnclosedGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void AddRemoveGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void MoreLessDetailGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void ShapeGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void HeightGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void LevelsGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}

		private void BenchesGotFocus(object sender, EventArgs e)
		{
			this.OnGotFocus(e);
		}
		#endregion Passed through GotFocus events

		#endregion DNSC GetText/SetText methods

		protected override void Dispose( bool disposing ) { base.Dispose(disposing); }

		#region Windows.Forms Designer generated code

		/// <summary>
		/// Backing fields for Key and IsAddItem; this class only stores them for its host.
		/// </summary>
		private int mKey;
		private bool mIsAddItem;

		/// <summary>
		/// The covered and enclosed checkboxes, spinners and percent labels sit inside their own
		/// panels, so ArrangeForCoveredHidden moves or hides each group by moving only the panel.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeckPatioItem));
			this.label3 = new System.Windows.Forms.Label();
			this._cmbMaterial = new System.Windows.Forms.ComboBox();
			this._chkCovered = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this._chkEnclosed = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this._cmbShape = new System.Windows.Forms.ComboBox();
			this._lblBuiltInBenchesUnit = new System.Windows.Forms.Label();
			this._lblAverageHeightUnit = new System.Windows.Forms.Label();
			this._lblMoreDetailSummary = new System.Windows.Forms.Label();
			this._lblAddRemove = new System.Windows.Forms.LinkLabel();
			this._btnMoreLessDetail = new Core.UI.MoreLessDetailButton();
			this._lblShape = new Core.UI.EmphasisLabel();
			this._lblHeight = new Core.UI.EmphasisLabel();
			this._lblLevels = new Core.UI.EmphasisLabel();
			this._lblBenches = new Core.UI.EmphasisLabel();
			this._upDownSquareFeet = new Core.UI.AsymSpinner2();
			this._upDownCovered = new Core.UI.AsymSpinner2();
			this._upDownEnclosed = new Core.UI.AsymSpinner2();
			this._upDownHeight = new Core.UI.AsymSpinner2();
			this._upDownLevels = new Core.UI.AsymSpinner2();
			this._upDownBenches = new Core.UI.AsymSpinner2();
			this._panelCovered = new System.Windows.Forms.Panel();
			this._panelEnclosed = new System.Windows.Forms.Panel();
			this._panelCovered.SuspendLayout();
			this._panelEnclosed.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(53, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(19, 16);
			this.label3.TabIndex = 1;
			this.label3.Text = "SF";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cmbMaterial
			// 
			this._cmbMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbMaterial.Location = new System.Drawing.Point(70, 8);
			this._cmbMaterial.Name = "_cmbMaterial";
			this._cmbMaterial.Size = new System.Drawing.Size(253, 21);
			this._cmbMaterial.TabIndex = 2;
			// 
			// _chkCovered
			// 
			this._chkCovered.BackColor = System.Drawing.SystemColors.Control;
			this._chkCovered.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkCovered.Location = new System.Drawing.Point(4, 12);
			this._chkCovered.Name = "_chkCovered";
			this._chkCovered.Size = new System.Drawing.Size(71, 13);
			this._chkCovered.TabIndex = 3;
			this._chkCovered.Text = "Covered:";
			this._chkCovered.UseVisualStyleBackColor = false;
			this._chkCovered.CheckedChanged += new System.EventHandler(this._chkCovered_CheckedChanged);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(112, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(12, 16);
			this.label6.TabIndex = 5;
			this.label6.Text = "%";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _chkEnclosed
			// 
			this._chkEnclosed.BackColor = System.Drawing.SystemColors.Control;
			this._chkEnclosed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkEnclosed.Location = new System.Drawing.Point(4, 12);
			this._chkEnclosed.Name = "_chkEnclosed";
			this._chkEnclosed.Size = new System.Drawing.Size(80, 13);
			this._chkEnclosed.TabIndex = 6;
			this._chkEnclosed.Text = "Enclosed:";
			this._chkEnclosed.UseVisualStyleBackColor = false;
			this._chkEnclosed.CheckedChanged += new System.EventHandler(this._chkEnclosed_CheckedChanged);
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(120, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(12, 16);
			this.label7.TabIndex = 8;
			this.label7.Text = "%";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cmbShape
			// 
			this._cmbShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbShape.Location = new System.Drawing.Point(294, 62);
			this._cmbShape.Name = "_cmbShape";
			this._cmbShape.Size = new System.Drawing.Size(90, 21);
			this._cmbShape.TabIndex = 13;
			this._cmbShape.TabStop = false;
			this._cmbShape.Visible = false;
			// 
			// _lblBuiltInBenchesUnit
			// 
			this._lblBuiltInBenchesUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblBuiltInBenchesUnit.Location = new System.Drawing.Point(339, 136);
			this._lblBuiltInBenchesUnit.Name = "_lblBuiltInBenchesUnit";
			this._lblBuiltInBenchesUnit.Size = new System.Drawing.Size(24, 16);
			this._lblBuiltInBenchesUnit.TabIndex = 21;
			this._lblBuiltInBenchesUnit.Text = "feet";
			this._lblBuiltInBenchesUnit.Visible = false;
			// 
			// _lblAverageHeightUnit
			// 
			this._lblAverageHeightUnit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblAverageHeightUnit.Location = new System.Drawing.Point(339, 88);
			this._lblAverageHeightUnit.Name = "_lblAverageHeightUnit";
			this._lblAverageHeightUnit.Size = new System.Drawing.Size(24, 16);
			this._lblAverageHeightUnit.TabIndex = 16;
			this._lblAverageHeightUnit.Text = "feet";
			this._lblAverageHeightUnit.Visible = false;
			// 
			// _lblMoreDetailSummary
			// 
			this._lblMoreDetailSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblMoreDetailSummary.Location = new System.Drawing.Point(104, 44);
			this._lblMoreDetailSummary.Name = "_lblMoreDetailSummary";
			this._lblMoreDetailSummary.Size = new System.Drawing.Size(408, 16);
			this._lblMoreDetailSummary.TabIndex = 11;
			// 
			// _lblAddRemove
			// 
			this._lblAddRemove.Location = new System.Drawing.Point(597, 10);
			this._lblAddRemove.Name = "_lblAddRemove";
			this._lblAddRemove.Size = new System.Drawing.Size(84, 16);
			this._lblAddRemove.TabIndex = 9;
			this._lblAddRemove.TabStop = true;
			this._lblAddRemove.Text = "Add";
			this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
			// 
			// _btnMoreLessDetail
			// 
			this._btnMoreLessDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnMoreLessDetail.Image = ((System.Drawing.Image)(resources.GetObject("_btnMoreLessDetail.Image")));
			this._btnMoreLessDetail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnMoreLessDetail.Location = new System.Drawing.Point(8, 36);
			this._btnMoreLessDetail.MoreDetail = true;
			this._btnMoreLessDetail.Name = "_btnMoreLessDetail";
			this._btnMoreLessDetail.Size = new System.Drawing.Size(88, 24);
			this._btnMoreLessDetail.TabIndex = 10;
			this._btnMoreLessDetail.Text = "More Detail";
			this._btnMoreLessDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnMoreLessDetail.TextLess = "Less Detail";
			this._btnMoreLessDetail.TextMore = "More Detail";
			this._btnMoreLessDetail.Click += new System.EventHandler(this._btnMoreLessDetail_Click);
			// 
			// _lblShape
			// 
			this._lblShape.BackColor = System.Drawing.SystemColors.Control;
			this._lblShape.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblShape.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblShape.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblShape.LabelText = "Choose the <b>shape</b> that describes your deck:";
			this._lblShape.Location = new System.Drawing.Point(24, 67);
			this._lblShape.Name = "_lblShape";
			this._lblShape.ReadOnly = true;
			this._lblShape.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblShape.Size = new System.Drawing.Size(267, 16);
			this._lblShape.TabIndex = 12;
			this._lblShape.TabStop = false;
			this._lblShape.Text = "Choose the shape that describes your deck:";
			// 
			// _lblHeight
			// 
			this._lblHeight.BackColor = System.Drawing.SystemColors.Control;
			this._lblHeight.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblHeight.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblHeight.LabelText = "Enter the <b>average height</b> (decks only):";
			this._lblHeight.Location = new System.Drawing.Point(24, 91);
			this._lblHeight.Name = "_lblHeight";
			this._lblHeight.ReadOnly = true;
			this._lblHeight.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblHeight.Size = new System.Drawing.Size(267, 16);
			this._lblHeight.TabIndex = 14;
			this._lblHeight.TabStop = false;
			this._lblHeight.Text = "Enter the average height (decks only):";
			// 
			// _lblLevels
			// 
			this._lblLevels.BackColor = System.Drawing.SystemColors.Control;
			this._lblLevels.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblLevels.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblLevels.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblLevels.LabelText = "Enter the number of <b>levels</b>:";
			this._lblLevels.Location = new System.Drawing.Point(24, 115);
			this._lblLevels.Name = "_lblLevels";
			this._lblLevels.ReadOnly = true;
			this._lblLevels.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblLevels.Size = new System.Drawing.Size(267, 16);
			this._lblLevels.TabIndex = 17;
			this._lblLevels.TabStop = false;
			this._lblLevels.Text = "Enter the number of levels:";
			// 
			// _lblBenches
			// 
			this._lblBenches.BackColor = System.Drawing.SystemColors.Control;
			this._lblBenches.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblBenches.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblBenches.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblBenches.LabelText = "Enter the <b>linear length of built-in benches</b>:";
			this._lblBenches.Location = new System.Drawing.Point(24, 139);
			this._lblBenches.Name = "_lblBenches";
			this._lblBenches.ReadOnly = true;
			this._lblBenches.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblBenches.Size = new System.Drawing.Size(267, 26);
			this._lblBenches.TabIndex = 19;
			this._lblBenches.TabStop = false;
			this._lblBenches.Text = "Enter the linear length of built-in benches:";
			// 
			// _upDownSquareFeet
			// 
			this._upDownSquareFeet.Increment = 1;
			this._upDownSquareFeet.Location = new System.Drawing.Point(1, 8);
			this._upDownSquareFeet.MaxLength = 5;
			this._upDownSquareFeet.MaxValue = 9999;
			this._upDownSquareFeet.Name = "_upDownSquareFeet";
			this._upDownSquareFeet.Size = new System.Drawing.Size(50, 23);
			this._upDownSquareFeet.TabIndex = 0;
			this._upDownSquareFeet.UseCommas = true;
			// 
			// _upDownCovered
			// 
			this._upDownCovered.Increment = 1;
			this._upDownCovered.Location = new System.Drawing.Point(68, 8);
			this._upDownCovered.Name = "_upDownCovered";
			this._upDownCovered.Size = new System.Drawing.Size(42, 23);
			this._upDownCovered.TabIndex = 4;
			// 
			// _upDownEnclosed
			// 
			this._upDownEnclosed.Increment = 1;
			this._upDownEnclosed.Location = new System.Drawing.Point(76, 8);
			this._upDownEnclosed.Name = "_upDownEnclosed";
			this._upDownEnclosed.Size = new System.Drawing.Size(42, 23);
			this._upDownEnclosed.TabIndex = 7;
			// 
			// _upDownHeight
			// 
			this._upDownHeight.Increment = 1;
			this._upDownHeight.Location = new System.Drawing.Point(294, 86);
			this._upDownHeight.Name = "_upDownHeight";
			this._upDownHeight.Size = new System.Drawing.Size(42, 23);
			this._upDownHeight.TabIndex = 15;
			this._upDownHeight.TabStop = false;
			// 
			// _upDownLevels
			// 
			this._upDownLevels.Increment = 1;
			this._upDownLevels.Location = new System.Drawing.Point(294, 110);
			this._upDownLevels.MaxLength = 1;
			this._upDownLevels.MaxValue = 3;
			this._upDownLevels.Name = "_upDownLevels";
			this._upDownLevels.Size = new System.Drawing.Size(42, 23);
			this._upDownLevels.TabIndex = 18;
			this._upDownLevels.TabStop = false;
			// 
			// _upDownBenches
			// 
			this._upDownBenches.Increment = 1;
			this._upDownBenches.Location = new System.Drawing.Point(294, 134);
			this._upDownBenches.Name = "_upDownBenches";
			this._upDownBenches.Size = new System.Drawing.Size(42, 23);
			this._upDownBenches.TabIndex = 20;
			this._upDownBenches.TabStop = false;
			// 
			// _panelCovered
			// 
			this._panelCovered.Controls.Add(this.label6);
			this._panelCovered.Controls.Add(this._upDownCovered);
			this._panelCovered.Controls.Add(this._chkCovered);
			this._panelCovered.Location = new System.Drawing.Point(329, 0);
			this._panelCovered.Name = "_panelCovered";
			this._panelCovered.Size = new System.Drawing.Size(124, 32);
			this._panelCovered.TabIndex = 3;
			// 
			// _panelEnclosed
			// 
			this._panelEnclosed.Controls.Add(this.label7);
			this._panelEnclosed.Controls.Add(this._upDownEnclosed);
			this._panelEnclosed.Controls.Add(this._chkEnclosed);
			this._panelEnclosed.Location = new System.Drawing.Point(459, 0);
			this._panelEnclosed.Name = "_panelEnclosed";
			this._panelEnclosed.Size = new System.Drawing.Size(132, 32);
			this._panelEnclosed.TabIndex = 6;
			// 
			// DeckPatioItem
			// 
			this.Controls.Add(this._panelCovered);
			this.Controls.Add(this._upDownBenches);
			this.Controls.Add(this._upDownLevels);
			this.Controls.Add(this._upDownHeight);
			this.Controls.Add(this._upDownSquareFeet);
			this.Controls.Add(this._lblBenches);
			this.Controls.Add(this._lblLevels);
			this.Controls.Add(this._lblHeight);
			this.Controls.Add(this._lblShape);
			this.Controls.Add(this._btnMoreLessDetail);
			this.Controls.Add(this._lblAddRemove);
			this.Controls.Add(this._lblMoreDetailSummary);
			this.Controls.Add(this._cmbShape);
			this.Controls.Add(this._cmbMaterial);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._lblBuiltInBenchesUnit);
			this.Controls.Add(this._lblAverageHeightUnit);
			this.Controls.Add(this._panelEnclosed);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "DeckPatioItem";
			this.Size = new System.Drawing.Size(684, 168);
			this._panelCovered.ResumeLayout(false);
			this._panelEnclosed.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows.Forms Designer generated code
	}
}
