namespace XV.UI.AsBuilt {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using Core.UI;
	using Ixrerio.Data.XVRes;

	public class ItemReplPair {

		private string _tag;
		private string _desc;

		public ItemReplPair(string tag, string desc) {
			_tag = tag;
			_desc = desc;
		}

		public string Tag { get { return _tag; } }
		public string Desc { get { return _desc; } }
	}

	public class ItemReplSelections {

		public string OriginalItemTag;
		public string OriginalItemDesc;
		public string ReplacementItemTag;
		public string ReplacementItemDesc;
		public int Percent;
		public int Quantity;
		public bool Checked;
	}



	/// <summary>XactUserControl for displaying the "As-Built Changes" information.</summary>
	[Designer(typeof(IRGControlDesigner))]
	public class ItemReplacementGroupControl : XactUserControl, IErrorFocusControl {

		#region Consts ****************************************************

		/// <summary>Margin counted from the left and top of the control's
		/// Bounds.  Note that this is a non-standard BoundsSpecified.All
		/// margin; RelativeMargin is equivalent to All margin minus
		/// Right margin and Bottom margin.</summary>
		private const int CONTROL_MARGIN = 4;

		#endregion // Consts

		#region Events ****************************************************

		/// <summary>Event fired when the user changes data on one of the
		/// ItemReplacementControls that compose this.</summary>
		public event EventHandler DataChanged;

		#endregion // Events

		#region Data dictionaries and members *****************************

		private List<ItemReplPair> _availableSelections = new List<ItemReplPair>();

		private List<ItemReplPair> _availableQualities = new List<ItemReplPair>();

		private List<ItemReplacementControl> _itemReplacementControls = new List<ItemReplacementControl>();

		private List<LinkLabel> _links = new List<LinkLabel>();

		/// <summary>Number of ItemReplacementControls on our panel (this many among the
		/// _itemReplacementControls array may be visible).</summary>
		private int _lineCt;

		private bool _qualityVisible;
		private bool _quantityVisible;
		private bool _percentVisible;
		private bool _replacementItemVisible = true;

		#endregion // Data dictionaries and members

		private ItemReplacementControl _itemReplacementControl;
		private LinkLabel _linkLabelAdd;
		private bool _showErrorIcons;
		private int _maxQuantity = 100;
		private System.ComponentModel.Container components;

		#region Constructor ***********************************************

		/// <summary>
		/// Creates a new instance of the ItemReplacementGroupControl with default
		/// property values.
		/// </summary>
		public ItemReplacementGroupControl() {
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();

			LanguageReplacer.Replace(this);

			// The first row takes tag 0 so that later tags, which are the last tag plus one, match
			// each row's index in the list.
			_itemReplacementControl.Tag = 0;
			_itemReplacementControls.Add(_itemReplacementControl);
			_links.Add(_linkLabelAdd);
			_lineCt++;

			// InitializeComponent has already attached this handler, so with this line each size
			// change of the first row runs the layout twice.
			_itemReplacementControl.SizeChanged += new EventHandler(_itemReplacementControl_SizeChanged);
		}	

		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemReplacementGroupControl));
			this._linkLabelAdd = new System.Windows.Forms.LinkLabel();
			this._itemReplacementControl = new ItemReplacementControl();
			this.SuspendLayout();
			// 
			// _linkLabelAdd
			// 
			this._linkLabelAdd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._linkLabelAdd.Location = new System.Drawing.Point(688, 0);
			this._linkLabelAdd.Name = "_linkLabelAdd";
			this._linkLabelAdd.Size = new System.Drawing.Size(73, 24);
			this._linkLabelAdd.TabIndex = 1;
			this._linkLabelAdd.TabStop = true;
			this._linkLabelAdd.Text = "Add";
			this._linkLabelAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._linkLabelAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelAdd_LinkClicked);
			// 
			// _itemReplacementControl
			// 
			this._itemReplacementControl.CheckBoxText = "";
			this._itemReplacementControl.CheckboxVisible = false;
			this._itemReplacementControl.DisplayText = "Floor Covering";
			this._itemReplacementControl.ErrorIconText = null;
			this._itemReplacementControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._itemReplacementControl.LabelWidth = 100;
			this._itemReplacementControl.Location = new System.Drawing.Point(0, 0);
			this._itemReplacementControl.MaxQuantity = 100;
			this._itemReplacementControl.Name = "_itemReplacementControl";
			this._itemReplacementControl.OriginalItemWidth = 148;
			this._itemReplacementControl.PercentOver100 = false;
			this._itemReplacementControl.PercentVisible = true;
			this._itemReplacementControl.QualityVisible = true;
			this._itemReplacementControl.QuantityVisible = true;
			this._itemReplacementControl.ReplacementItemVisible = true;
			this._itemReplacementControl.ReplacementItemWidth = 236;
			this._itemReplacementControl.ShowErrorIcons = false;
			this._itemReplacementControl.Size = new System.Drawing.Size(620, 25);
			this._itemReplacementControl.TabIndex = 0;
			this._itemReplacementControl.UserSelections = null;
			this._itemReplacementControl.DataChanged += new System.EventHandler(this._itemReplacementControl_DataChanged);
			this._itemReplacementControl.SizeChanged += new System.EventHandler(this._itemReplacementControl_SizeChanged);
			// 
			// ItemReplacementGroupControl
			// 
			this.Controls.Add(this._linkLabelAdd);
			this.Controls.Add(this._itemReplacementControl);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "ItemReplacementGroupControl";
			this.Size = new System.Drawing.Size(780, 30);
			this.ResumeLayout(false);
		}

		private void _itemReplacementControl_SizeChanged(object sender, EventArgs e) {
			// Every link is moved to the right of the widest row, and the group's width then
			// follows the Add link.
			int maxRight = 0;
			foreach (ItemReplacementControl irc in _itemReplacementControls) {
				maxRight = Math.Max(maxRight, irc.Right);
			}
			foreach (LinkLabel levl in _links) {
				levl.Left = maxRight + CONTROL_MARGIN;
			}
			Width = _linkLabelAdd.Right + CONTROL_MARGIN;
			LayoutControls();
		}


		private void _linkLabelAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			this.SuspendLayout();
			int count = _itemReplacementControls.Count;
			// The new row is placed below the last control in the list, even if that control is
			// hidden; when a hidden row exists, AddLine shows it again instead of using these
			// arguments.
			ItemReplacementControl lastControl = _itemReplacementControls[count - 1];
			LinkLabel lastLink = _links[count - 1];
			AddLine(lastLink, lastControl);
			this.ResumeLayout();
		}


		private void removeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			this.SuspendLayout();
			LinkLabel remLink = (LinkLabel) sender;
			// The link's Tag holds the index of its row, set in AddLine.
			int tag = (int) remLink.Tag;
			ItemReplacementControl removeControl = _itemReplacementControls[tag];
			// HasData is read before removal because RemoveLine clears the row; DataChanged is
			// raised only if a non-empty row was removed.
			bool hasData = removeControl.HasData;
			RemoveLine(removeControl);
			EventHandler handler = DataChanged;
			if (hasData && handler != null) {
				handler(this, new EventArgs());
			}
			this.ResumeLayout();
		}

		private void _itemReplacementControl_DataChanged(object sender, EventArgs e) {
			EventHandler dc = DataChanged;
			if (dc != null) {
				dc(sender, e);
			}
			if (_showErrorIcons) {
				// The arguments are placeholders; the result is discarded and the call is only
				// made so the rows refresh their error state, including the over-100 flag.
				ValidateData(0, null, null, 0);  // causes all error icons to refresh
			}
		}
		#region Properties ***********************************************

		/// <summary>Text displayed in the checkbox that is part of the
		/// "Item Replacement" sub-controls.</summary>
		[Category("Appearance")]
		[Browsable(true)]
		public string DisplayText {
			get { return _itemReplacementControl.DisplayText; }
			set {
				_itemReplacementControl.DisplayText = value;
			}
		}

		/// <summary>Text displayed in the checkbox that is part of the
		/// "Item Replacement" sub-controls.</summary>
		[Category("Appearance")]
		[Browsable(true)]
		public string CheckBoxText {
			// The first row is also a member of the list, so it is set twice; that does no harm.
			get { return _itemReplacementControl.CheckBoxText; }
			set {
				_itemReplacementControl.CheckBoxText = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.CheckBoxText = value;
				}
			}
		}

		/// <summary>Length in pixels of the right edge of the "Tag" label of
		/// this ItemReplacementGroupControl.  This property is delegated to 
		/// the first ItemReplacementControl in the array of sub-controls, 
		/// whose LabelWidth value is used.</summary>
		[Category("Appearance")]
		[Browsable(true)]
		public int LabelWidth {
			get { return _itemReplacementControl.LabelWidth; }
			set {
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.LabelWidth = value;
				}
			}
		}

		/// <summary>Length in pixels of the left edge of the checkbox of the "Tag" associated 
		/// with original item of this ItemReplacementControl.  This property is delegated to 
		/// the first ItemReplacementControl in the array of sub-controls, 
		/// whose OriginalItemWidth value is used.</summary>
		[Browsable(true)]
		[Category("Appearance")]
		public int OriginalItemWidth {
			get { return _itemReplacementControl.OriginalItemWidth; }
			set {
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.OriginalItemWidth = value;
				}
			}
		}

		/// <summary>Length in pixels of the left edge of the "Tag" associated with the
		/// replacement item in this ItemReplacementControl.  This property is delegated to 
		/// the first ItemReplacementControl in the array of sub-controls, 
		/// whose ReplacementItemWidth value is used.</summary>
		[Browsable(true)]
		[Category("Appearance")]
		public int ReplacementItemWidth {
			get { return _itemReplacementControl.ReplacementItemWidth; }
			set {
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.ReplacementItemWidth = value;
				}
			}
		}

		/// <summary>Whether this displays a control for entering "percent" values.</summary>
		[Category("Behavior")]
		public bool PercentVisible {
			get { return _percentVisible; }
			set {
				_percentVisible = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.PercentVisible = value;
				}
			}
		}

		/// <summary>Whether this displays a control for entering "quantity" values.</summary>
		[Category("Behavior")]
		public bool QuantityVisible {
			get { return _quantityVisible; }
			set {
				_quantityVisible = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.QuantityVisible = value;
				}
			}
		}

		/// <summary>Whether this displays a combobox of specifications, like
		/// "Good", "Better", or "Best," for this replacement.</summary>
		[Category("Behavior")]
		public bool QualityVisible {
			get { return _qualityVisible; }
			set {
				_qualityVisible = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.QualityVisible = value;
				}
			}
		}

		/// <summary>Whether or not the "Replacement" item part of the control is
		/// visible.</summary>
		[Category("Behavior")]
		public bool ReplacementItemVisible {
			get { return _replacementItemVisible; }
			set { 
				_replacementItemVisible = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.ReplacementItemVisible = value;
				}
			}
		}

		/// <summary>A list of ReplPairs that - for each of which - the ItemReplacementControl 
		/// will assess whether the "original" item is consistent with the checked state of the 
		/// checkbox in the right portion of the <code>ItemReplacementGroupControl</code> for this combination. 
		/// There is
		/// only one checkbox that is managed by this class, so this list specifies the items that
		/// will control that checkbox.</summary>
		/// <remarks>NOTE:  If this list has count 0 then the behavior is undefined.  
		/// CheckBoxDisplayConditions should be specified to define how/when the checkbox is checked.
		/// If there are no conditions whatsoever, the purpose of this control is
		/// somewhat obscure.  A list with a single wildcard entry [e.g. new ItemReplPair("*", "")]
		/// might be appropriate in some cases.</remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<ItemReplPair> CheckBoxDisplayConditions {
			get { return _itemReplacementControl.CheckBoxDisplayConditions; }
			set { 
				_itemReplacementControl.CheckBoxDisplayConditions = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.CheckBoxDisplayConditions = value;
				}
			}
		}

		/// <summary>List of available selections that will be presented in the combo box.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<ItemReplPair> AvailableSelections {
			// This only changes rows that already exist and rows created later; a row that is
			// hidden and shown again keeps the list it was given.
			set { 
				_availableSelections = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.AvailableSelections = value;
				}
			}
		}

		/// <summary>The user's selections.  (null if no selections are made.)</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<ItemReplSelections> UserSelections {
			get { 
				List<ItemReplSelections> selections = new List<ItemReplSelections>();
				// Only visible rows are read, and rows with null selections are skipped, so the
				// returned list can be shorter than the row count and is never null.
				for (int i = 0; i < _lineCt; i++) {
					ItemReplacementControl irc = _itemReplacementControls[i];
					ItemReplSelections irsel = irc.UserSelections; 
					if (irsel != null) {
						selections.Add(irsel);
					}
				}
				return selections;
			}

			set { 
				// A null value throws here. Rows beyond count are hidden, and rows up to count
				// take the list's entries in order, including null entries.
				int count = value.Count;
				SetIRControlCount(count);

				for (int i = 0; i < count; i++) {
					ItemReplacementControl irc = _itemReplacementControls[i];
					ItemReplSelections irsel = value[i];
					irc.UserSelections = irsel;			
				}
			}
		}	   

		/// <summary>Returns whether the user has indeid provided data in this group control.</summary>
		[Browsable(false)]
		public bool HasData {
			get {
				// This checks every control, hidden rows too; those have been cleared when they
				// were hidden.
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					if (irc.HasData) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>Whether or not this ItemReplacementControl set should show a red outline
		/// when data are invalid.</summary>
		[Browsable(false)]
		public bool ShowErrorIcons {
			get { return _showErrorIcons; }
			set {
				_showErrorIcons = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.ShowErrorIcons = value;
				}
			}
		}

		/// <summary>Maximum quantity that user can enter here.</summary>
		[Category("Data")]
		public int MaxQuantity {
			get {
				return _maxQuantity;
			}
			set {
				_maxQuantity = value;
				foreach (ItemReplacementControl irc in _itemReplacementControls) {
					irc.MaxQuantity = value;
				}
			}
		}

		#endregion // Properties

		#region Methods ***************************************************

		/// <summary>Clears all sub-controls of data and layout so that no IRControls
		/// will be composed (except the basic 1 IRControl that is always composed).</summary>
		public void Clear() {
			// This drops the count to one row, then clears the first row.
			SetIRControlCount(1);
			_itemReplacementControl.Clear();
		}


		#region Error methods **************************************

		/// <summary>Checks the control for validity.  Returns a PageErrorInfo object identifying
		/// a specific problem if there exists one, or null if there is no problem.  (Only invalid
		/// rows are picked out for display.  Collectively, however, the set of rows in this control
		/// must not total 100%+.)</summary>
		/// <param name="parentError">PageErrorInfo that will either be modified with additional details
		/// on the bad data for the specific item replacement rows in our ItemReplacementGroupControl, or
		/// will be returned without modification if we find an error apparently at the level of our 
		/// ItemReplacementGroupControl, i.e. we cannot provide these details.</param>
		/// <returns>PageErrorInfo object in case of error.  Returns parentError argument if there 
		/// are no errors.</returns>
		public PageErrorInfo ValidateData(int pageID, Control kitchensControl, string kitchenID, int controlID) {
			// When no outer control is given, errors on individual rows point to this group.
			Control ctlKit = kitchensControl ?? this;
			PageErrorInfo info = null;
			int idx = 0;
			decimal totalPct = 0;
			string err;
			// The index only advances for rows that have selections, so an error's index counts
			// filled rows and does not point to a position in the list. SetFocusTo uses that
			// number directly as a list index.
			foreach (ItemReplacementControl irc in _itemReplacementControls) {
				err = irc.ValidateData();
				if (err != null) {
					info = AddErrorInfo(info, new PageErrorInfo(pageID, ctlKit, kitchenID, controlID, idx, err));
				}
				if (irc.UserSelections != null) {
					totalPct += irc.PercentValue;
					idx++;
				}
			}
			// The total is only checked while the percent column is shown. With rows of 60 and 50
			// the total is 110, which is reported once against the group and flagged on the first
			// row.
			if (_percentVisible && totalPct > 100) {
				info = AddErrorInfo(info, new PageErrorInfo(pageID, this, kitchenID, controlID, 0, XVRS.TOTAL_PERCENTAGE_REPLACED_IS_GREATER_THAN_100DOT));
				_itemReplacementControl.PercentOver100 = true;
			} else {
				_itemReplacementControl.PercentOver100 = false;
			}
			return info;
		}

		/// <summary>Removes a bit of overhead by removing any empty item replacement controls, corresponding to 
		/// empty Replacement Items on the As-Built Changes page.</summary>
		/// <remarks>Note that this removes empty Item Replacement Controls *except* the first ItemReplacementControl.  
		/// This is because the user must enter at least 1 item replacement for a given kitchen, unlike the more
		/// general case.  Also, note that users entering their own replacements (and no builder replacements) 
		/// for kitchen Floor Coverings is a case that should not occur.</remarks>
		public void RemoveEmpties() {
			// The loop runs from the bottom up because RemoveLine shifts later rows upward; going
			// down the list would skip the row that moves into the current index. Index 0 is left
			// for the separate handling below.
			for (int idx = _lineCt - 1; idx > 0; idx--) {
				ItemReplacementControl irc = _itemReplacementControls[idx];
				if (irc.UserSelections == null) {
					RemoveLine(irc);
				}
			}
			ItemReplacementControl firstInRow = _itemReplacementControls[0];
			// The first row cannot be removed, so when it is empty it is cleared, the rows below
			// shift their data up, and the last row is hidden instead.
			if (firstInRow.UserSelections == null) {  // clear this row and rearrange the remaining rows; 
													  // remove last row
				firstInRow.Clear();
				ItemReplacementControl prev = firstInRow;
				for (int idx = 1; idx < _lineCt; idx++) {
					ItemReplacementControl irc = _itemReplacementControls[idx];
					prev.UserSelections = irc.UserSelections;
					prev = irc;
				}
				// When only one row remains it stays visible, even if empty.
				if (_lineCt > 1) {  // if the original row is the only row then we don't remove it
					_lineCt--;
					ItemReplacementControl irc = _itemReplacementControls[_lineCt];
					irc.Clear();
					irc.Visible = false;
					LinkLabel removeLink = _links[_lineCt];
					removeLink.Visible = false;
					Height = irc.Top;
				}
			}
		}
		#endregion

		#region Private methods ********************************

		/// <summary>Enables or disables the controls within this control.</summary>
		public void SetEnabled(bool enabled) {
			foreach (ItemReplacementControl irc in _itemReplacementControls) {
				irc.SetEnabled(enabled);
			}
			foreach (LinkLabel ll in _links) {
				ll.Enabled = enabled;
			}
		}

		/// <summary>Changes the Label.  The expected caller is ITLanguageReplacer,
		/// which performs the task of language substitution for French/English in
		/// the application.</summary>
		/// <remarks>SPECIAL NOTE:  this only allows one Label per control
		/// for this type of control at present.</remarks>
		/// <param name="doc">LangReplDoc specifying changes to at least one
		/// Control, passed to the default handler of the WinForms object
		/// after possible transformations.</param>
		/// <seealso cref="XactControl.ReplaceLanguage">
		/// XactControl.ReplaceLanguage.</seealso>
		public override void ReplaceLanguage(LangReplControlDoc doc) {
			// This assumes doc is a LangReplSharedDoc; any other type throws InvalidCastException.
			_itemReplacementControl.DisplayText = ((LangReplSharedDoc) doc).Text;
		}

		/// <summary>Lays out the array of child controls in row by row fashion starting with the
		/// first control.</summary>
		private void LayoutControls() {
			ItemReplacementControl current = _itemReplacementControl;
			for (int i = 1; i < _lineCt; i++) {
				ItemReplacementControl irc = _itemReplacementControls[i];
				LinkLabel ll = _links[i];
				int newTop = current.Bottom + CONTROL_MARGIN;
				irc.Top = newTop;
				ll.Top = newTop;
				current = irc;
			}
			Height = current.Bottom + CONTROL_MARGIN;
		}

		/// <summary>Sets the number of sub-controls that are composed in this control.</summary>
		private void SetIRControlCount(int count) {
			// Extra rows are removed from the bottom so that no data has to shift; each row that
			// is added reuses the row before it as the layout template. Passing a count of 0 still
			// leaves the first row in place, because the removal loop stops before index 0.
			for (int i = _lineCt - 1; i >= count && i > 0; i--) {
				ItemReplacementControl irc = _itemReplacementControls[i];
				RemoveLine(irc);
			}
			for (int i = _lineCt; i < count; i ++) {
				ItemReplacementControl irc = _itemReplacementControls[i - 1];
				LinkLabel ll = _links[i - 1];
				AddLine(ll, irc);
			}
		}

		private int GetNextLineTag() {
			int lineTag = (int) _itemReplacementControls[_itemReplacementControls.Count - 1].Tag;
			return lineTag + 1;
		}

		private void AddLine(LinkLabel lastLink, ItemReplacementControl lastControl) {
			ItemReplacementControl newIRControl;
			LinkLabel newLink;
			// Rows between _lineCt and Count already exist but are hidden; they are shown again
			// before any new control is built, so the lists only ever grow.
			if (_lineCt < _itemReplacementControls.Count) {
				newIRControl = _itemReplacementControls[_lineCt];
				newLink = _links[_lineCt];
				newIRControl.Visible = true;
				newLink.Visible = true;
			} else {
				// The tag is taken from the last control in the list, not from _lineCt, so it
				// keeps matching the control's index (0, 1, 2, ...) even when hidden rows exist.
				// removeLink_LinkClicked depends on this to look up its row by tag.
				int lineTag = GetNextLineTag();
				newIRControl = new ItemReplacementControl();
				newIRControl.SizeChanged += new EventHandler(_itemReplacementControl_SizeChanged);
				newIRControl.DataChanged += new EventHandler(_itemReplacementControl_DataChanged);
				newIRControl.Location = new Point(lastControl.Left, lastControl.Bottom + CONTROL_MARGIN);
				// Tab order alternates between row and link: a row follows the link above it, and
				// its Remove link follows the row. For example, link 1 gives row 2, then link 3.
				newIRControl.TabIndex = lastLink.TabIndex + 1;
				newIRControl.ShowErrorIcons = _showErrorIcons;
				// Only the first row shows the display text; later rows leave it blank so the
				// label is not repeated.
				newIRControl.DisplayText = "";
				newIRControl.LabelWidth = _itemReplacementControl.LabelWidth;
				newIRControl.CheckBoxText = _itemReplacementControl.CheckBoxText;
				newIRControl.OriginalItemWidth = _itemReplacementControl.OriginalItemWidth;
				newIRControl.ReplacementItemWidth = _itemReplacementControl.ReplacementItemWidth;
				newIRControl.PercentVisible = _percentVisible;
				newIRControl.QuantityVisible = _quantityVisible;
				newIRControl.QualityVisible = _qualityVisible;
				newIRControl.ReplacementItemVisible = _replacementItemVisible;
				newIRControl.AvailableSelections = _availableSelections;
				newIRControl.AvailableQualities = _availableQualities;
				newIRControl.MaxQuantity = _maxQuantity;
				// Column settings are copied from the first row or from the stored fields, so a
				// new row matches rows made earlier even if those properties were set before it
				// existed.
				newIRControl.CheckBoxDisplayConditions = _itemReplacementControl.CheckBoxDisplayConditions;
				newIRControl.Tag = lineTag;
				this.Controls.Add(newIRControl);
				_itemReplacementControls.Add(newIRControl);
				newLink = new LinkLabel();
				newLink.Text = XVRS.REMOVE;
				newLink.TextAlign = lastLink.TextAlign;
				newLink.TabIndex = newIRControl.TabIndex + 1;
				newLink.LinkClicked += new LinkLabelLinkClickedEventHandler(removeLink_LinkClicked);
				newLink.Tag = lineTag;
				newLink.Location = new Point(lastLink.Left, lastControl.Bottom + CONTROL_MARGIN);
				newLink.Size = lastLink.Size;
				this.Controls.Add(newLink);
				_links.Add(newLink);
			}
			_lineCt++;
			Height = newIRControl.Bottom + CONTROL_MARGIN;
		}

		private void RemoveLine(ItemReplacementControl removeControl) {
			// Index 0 is never searched, so the first row is never removed here; passing the first
			// row, or a control not in the list, runs the index past the hidden rows and off the
			// end of the list.
			int removeIdx = 1;
			while (_itemReplacementControls[removeIdx] != removeControl) removeIdx++;
			// Rows below the removed one each take the selections of the next row down, so the
			// data moves up and the last visible row is the one that is hidden. Tags and links
			// keep their positions, so a remove link always refers to the same row slot.
			ItemReplacementControl prev = _itemReplacementControls[removeIdx];
			for (int rightIdx = removeIdx + 1; rightIdx < _lineCt; rightIdx++) {
				ItemReplacementControl irc = _itemReplacementControls[rightIdx];
				prev.UserSelections = irc.UserSelections;
				prev = irc;
			}
			_lineCt--;
			// The last row is cleared and hidden rather than disposed, so AddLine can show it
			// again with its handlers and settings still in place.
			ItemReplacementControl lastControl = _itemReplacementControls[_lineCt];
			lastControl.Clear();
			lastControl.Visible = false;
			LinkLabel lastLink = _links[_lineCt];
			lastLink.Visible = false;
			// Height ends at the top of the hidden row, which drops that row and its margin from
			// the visible area.
			Height = lastControl.Top;
		}


		#endregion // private methods

		/// <summary>Returns info if section is not null (and if info is null then info
		/// is changed to section.)</summary>
		private static PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section) {
			// A null section leaves info as it is; the first section that is not null becomes the
			// head, and later ones are added to its list.
			if (section != null) {
				if (info == null) {
					info = section;
				} else {
					info.AddToList(section);
				}
			}
			return info;
		}

		public void SetFocusTo(string kitchenID, int controlID, int subcontrolID) {
			ItemReplacementControl irc = _itemReplacementControls[subcontrolID];
			irc.Focus();
		}


		#endregion // Methods
	}

	#region Designer ***************************************************

	public class IRGControlDesigner : ControlDesigner {
	
		protected override void PreFilterProperties(IDictionary properties) {
			// UserSelections is hidden from the designer so that it is never shown or written to
			// designer code.
			properties.Remove("UserSelections");
			base.PreFilterProperties (properties);
		}
	}

	#endregion
}
