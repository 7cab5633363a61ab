/*
 * A WinForms user control edits the exterior upgrades section of an as-built document: doors,
 * windows, other added exterior features, patios and decks, patio and deck covers, enclosures, and
 * free-text notes. Initialize must run before LoadData or SaveData, because both read the data and
 * writer objects it stores. LoadData fills each child group from the document through WorksheetAB
 * helpers, and SaveData writes the groups back in the same order. When a child group changes size,
 * LayoutControls runs again, stacking the sections vertically and resizing this control.
 * ValidateData chains each group's PageErrorInfo into one result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Data;
using Core.UI;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace XV.UI.AsBuilt
{
	public class ExteriorFeatureUpgrades : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label _labelQuality;
		private System.Windows.Forms.Label _labelReplacedWith;
		private System.Windows.Forms.Label _labelOriginalItem;
		private System.Windows.Forms.Label _labelQuantityReplaced;
		private ItemReplacementGroupControl _irgControlDoors;
		private NewFeatureGroupControl _nfgOtherFeaturesAdded;
		private System.Windows.Forms.Label _labelQuantityReplaced2;
		private ItemReplacementGroupControl _irgControlPatioDeckCover;
		private ItemReplacementGroupControl _irgControlPatioDecks;
		private System.Windows.Forms.Label _labelQuality2;
		private System.Windows.Forms.Label _labelReplacedWith2;
		private System.Windows.Forms.Label _labelOriginalItem2;
		private ItemReplacementGroupControl _irgControlEnclosure;
		private System.Windows.Forms.Label _labelNotes;
		private System.Windows.Forms.TextBox _textBoxNotes;
		private ItemReplacementGroupControl _irgControlWindows;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ExteriorFeatureUpgrades()
		{
			// Double buffering, user painting and painting only in WM_PAINT are enabled together
			// to reduce flicker while sections move and resize.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// translate at runtime for other languages
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Stores the data and writer objects that load, save and change tracking rely on. It then
		/// points the notes box and the DataChanged event of the six groups at OnDataChanged, so
		/// any edit marks the writer as changed.
		/// </summary>
		public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;

			_textBoxNotes.TextChanged += new EventHandler(OnDataChanged);
			_irgControlDoors.DataChanged += new EventHandler(OnDataChanged);
			_irgControlWindows.DataChanged += new EventHandler(OnDataChanged);
			_irgControlPatioDecks.DataChanged += new EventHandler(OnDataChanged);
			_irgControlPatioDeckCover.DataChanged += new EventHandler(OnDataChanged);
			_irgControlEnclosure.DataChanged += new EventHandler(OnDataChanged);
			_nfgOtherFeaturesAdded.DataChanged += new EventHandler(OnDataChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExteriorFeatureUpgrades));
			this._labelQuality = new System.Windows.Forms.Label();
			this._labelReplacedWith = new System.Windows.Forms.Label();
			this._labelOriginalItem = new System.Windows.Forms.Label();
			this._labelQuantityReplaced = new System.Windows.Forms.Label();
			this._labelQuantityReplaced2 = new System.Windows.Forms.Label();
			this._labelQuality2 = new System.Windows.Forms.Label();
			this._labelReplacedWith2 = new System.Windows.Forms.Label();
			this._labelOriginalItem2 = new System.Windows.Forms.Label();
			this._labelNotes = new System.Windows.Forms.Label();
			this._textBoxNotes = new System.Windows.Forms.TextBox();
			this._irgControlEnclosure = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this._irgControlPatioDeckCover = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this._irgControlPatioDecks = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this._nfgOtherFeaturesAdded = new XV.UI.AsBuilt.NewFeatureGroupControl();
			this._irgControlWindows = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this._irgControlDoors = new XV.UI.AsBuilt.ItemReplacementGroupControl();
			this.SuspendLayout();
			// 
			// _labelQuality
			// 
			this._labelQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelQuality.Location = new System.Drawing.Point(648, 12);
			this._labelQuality.Name = "_labelQuality";
			this._labelQuality.Size = new System.Drawing.Size(80, 16);
			this._labelQuality.TabIndex = 11;
			this._labelQuality.Text = "Quality";
			this._labelQuality.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._labelQuality.Visible = false;
			// 
			// _labelReplacedWith
			// 
			this._labelReplacedWith.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelReplacedWith.Location = new System.Drawing.Point(467, 12);
			this._labelReplacedWith.Name = "_labelReplacedWith";
			this._labelReplacedWith.Size = new System.Drawing.Size(159, 16);
			this._labelReplacedWith.TabIndex = 10;
			this._labelReplacedWith.Text = "Replaced With";
			this._labelReplacedWith.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelOriginalItem
			// 
			this._labelOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelOriginalItem.Location = new System.Drawing.Point(160, 4);
			this._labelOriginalItem.Name = "_labelOriginalItem";
			this._labelOriginalItem.Size = new System.Drawing.Size(197, 23);
			this._labelOriginalItem.TabIndex = 14;
			this._labelOriginalItem.Text = "Original Item";
			this._labelOriginalItem.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelQuantityReplaced
			// 
			this._labelQuantityReplaced.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelQuantityReplaced.Location = new System.Drawing.Point(388, 0);
			this._labelQuantityReplaced.Name = "_labelQuantityReplaced";
			this._labelQuantityReplaced.Size = new System.Drawing.Size(81, 28);
			this._labelQuantityReplaced.TabIndex = 0;
			this._labelQuantityReplaced.Text = "Quantity Replaced";
			this._labelQuantityReplaced.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _labelQuantityReplaced2
			// 
			this._labelQuantityReplaced2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelQuantityReplaced2.Location = new System.Drawing.Point(383, 125);
			this._labelQuantityReplaced2.Name = "_labelQuantityReplaced2";
			this._labelQuantityReplaced2.Size = new System.Drawing.Size(88, 28);
			this._labelQuantityReplaced2.TabIndex = 19;
			this._labelQuantityReplaced2.Text = "Sq Ft. Replaced";
			this._labelQuantityReplaced2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// _labelQuality2
			// 
			this._labelQuality2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelQuality2.Location = new System.Drawing.Point(648, 125);
			this._labelQuality2.Name = "_labelQuality2";
			this._labelQuality2.Size = new System.Drawing.Size(80, 28);
			this._labelQuality2.TabIndex = 21;
			this._labelQuality2.Text = "Quality";
			this._labelQuality2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this._labelQuality2.Visible = false;
			// 
			// _labelReplacedWith2
			// 
			this._labelReplacedWith2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelReplacedWith2.Location = new System.Drawing.Point(467, 125);
			this._labelReplacedWith2.Name = "_labelReplacedWith2";
			this._labelReplacedWith2.Size = new System.Drawing.Size(159, 28);
			this._labelReplacedWith2.TabIndex = 20;
			this._labelReplacedWith2.Text = "Replaced With";
			this._labelReplacedWith2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelOriginalItem2
			// 
			this._labelOriginalItem2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelOriginalItem2.Location = new System.Drawing.Point(160, 125);
			this._labelOriginalItem2.Name = "_labelOriginalItem2";
			this._labelOriginalItem2.Size = new System.Drawing.Size(197, 28);
			this._labelOriginalItem2.TabIndex = 24;
			this._labelOriginalItem2.Text = "Original Item";
			this._labelOriginalItem2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// _labelNotes
			// 
			this._labelNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._labelNotes.Location = new System.Drawing.Point(8, 239);
			this._labelNotes.Name = "_labelNotes";
			this._labelNotes.Size = new System.Drawing.Size(66, 20);
			this._labelNotes.TabIndex = 26;
			this._labelNotes.Text = "Notes:";
			// 
			// _textBoxNotes
			// 
			this._textBoxNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._textBoxNotes.Location = new System.Drawing.Point(76, 239);
			this._textBoxNotes.Multiline = true;
			this._textBoxNotes.Name = "_textBoxNotes";
			this._textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._textBoxNotes.Size = new System.Drawing.Size(652, 84);
			this._textBoxNotes.TabIndex = 27;
			// 
			// _irgControlEnclosure
			// 
			this._irgControlEnclosure.CheckBoxText = "";
			this._irgControlEnclosure.DisplayText = "Enclosures:";
			this._irgControlEnclosure.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irgControlEnclosure.LabelWidth = 150;
			this._irgControlEnclosure.Location = new System.Drawing.Point(8, 211);
			this._irgControlEnclosure.MaxQuantity = 9999;
			this._irgControlEnclosure.Name = "_irgControlEnclosure";
			this._irgControlEnclosure.OriginalItemWidth = 235;
			this._irgControlEnclosure.PercentVisible = false;
			this._irgControlEnclosure.QualityVisible = false;
			this._irgControlEnclosure.QuantityVisible = true;
			this._irgControlEnclosure.ReplacementItemVisible = true;
			this._irgControlEnclosure.ReplacementItemWidth = 235;
			this._irgControlEnclosure.ShowErrorIcons = false;
			this._irgControlEnclosure.Size = new System.Drawing.Size(764, 29);
			this._irgControlEnclosure.TabIndex = 25;
			this._irgControlEnclosure.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irgControlPatioDeckCover
			// 
			this._irgControlPatioDeckCover.CheckBoxText = "";
			this._irgControlPatioDeckCover.DisplayText = "Patios / Deck Covers:";
			this._irgControlPatioDeckCover.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irgControlPatioDeckCover.LabelWidth = 150;
			this._irgControlPatioDeckCover.Location = new System.Drawing.Point(8, 183);
			this._irgControlPatioDeckCover.MaxQuantity = 9999;
			this._irgControlPatioDeckCover.Name = "_irgControlPatioDeckCover";
			this._irgControlPatioDeckCover.OriginalItemWidth = 235;
			this._irgControlPatioDeckCover.PercentVisible = false;
			this._irgControlPatioDeckCover.QualityVisible = false;
			this._irgControlPatioDeckCover.QuantityVisible = true;
			this._irgControlPatioDeckCover.ReplacementItemVisible = true;
			this._irgControlPatioDeckCover.ReplacementItemWidth = 235;
			this._irgControlPatioDeckCover.ShowErrorIcons = false;
			this._irgControlPatioDeckCover.Size = new System.Drawing.Size(764, 29);
			this._irgControlPatioDeckCover.TabIndex = 23;
			this._irgControlPatioDeckCover.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irgControlPatioDecks
			// 
			this._irgControlPatioDecks.CheckBoxText = "";
			this._irgControlPatioDecks.DisplayText = "Patios / Decks:";
			this._irgControlPatioDecks.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irgControlPatioDecks.LabelWidth = 150;
			this._irgControlPatioDecks.Location = new System.Drawing.Point(8, 155);
			this._irgControlPatioDecks.MaxQuantity = 9999;
			this._irgControlPatioDecks.Name = "_irgControlPatioDecks";
			this._irgControlPatioDecks.OriginalItemWidth = 235;
			this._irgControlPatioDecks.PercentVisible = false;
			this._irgControlPatioDecks.QualityVisible = false;
			this._irgControlPatioDecks.QuantityVisible = true;
			this._irgControlPatioDecks.ReplacementItemVisible = true;
			this._irgControlPatioDecks.ReplacementItemWidth = 235;
			this._irgControlPatioDecks.ShowErrorIcons = false;
			this._irgControlPatioDecks.Size = new System.Drawing.Size(764, 29);
			this._irgControlPatioDecks.TabIndex = 22;
			this._irgControlPatioDecks.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _nfgOtherFeaturesAdded
			// 
			this._nfgOtherFeaturesAdded.CheckBoxWidth = 200;
			this._nfgOtherFeaturesAdded.LabelColumnWidth = 200;
			this._nfgOtherFeaturesAdded.LabelText = "Other Exterior Features Added:";
			this._nfgOtherFeaturesAdded.Location = new System.Drawing.Point(8, 85);
			this._nfgOtherFeaturesAdded.Name = "_nfgOtherFeaturesAdded";
			this._nfgOtherFeaturesAdded.ShowErrorIcons = false;
			this._nfgOtherFeaturesAdded.ShowLabelText = true;
			this._nfgOtherFeaturesAdded.ShowQuality = false;
			this._nfgOtherFeaturesAdded.ShowQuantity = true;
			this._nfgOtherFeaturesAdded.Size = new System.Drawing.Size(761, 40);
			this._nfgOtherFeaturesAdded.TabIndex = 18;
			this._nfgOtherFeaturesAdded.SizeChanged += new System.EventHandler(this._nfgOtherFeaturesAdded_SizeChanged);
			// 
			// _irgControlWindows
			// 
			this._irgControlWindows.CheckBoxText = "";
			this._irgControlWindows.DisplayText = "Windows:";
			this._irgControlWindows.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irgControlWindows.LabelWidth = 150;
			this._irgControlWindows.Location = new System.Drawing.Point(8, 57);
			this._irgControlWindows.MaxQuantity = 100;
			this._irgControlWindows.Name = "_irgControlWindows";
			this._irgControlWindows.OriginalItemWidth = 235;
			this._irgControlWindows.PercentVisible = false;
			this._irgControlWindows.QualityVisible = false;
			this._irgControlWindows.QuantityVisible = true;
			this._irgControlWindows.ReplacementItemVisible = true;
			this._irgControlWindows.ReplacementItemWidth = 235;
			this._irgControlWindows.ShowErrorIcons = false;
			this._irgControlWindows.Size = new System.Drawing.Size(764, 29);
			this._irgControlWindows.TabIndex = 13;
			this._irgControlWindows.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// _irgControlDoors
			// 
			this._irgControlDoors.CheckBoxText = "";
			this._irgControlDoors.DisplayText = "Doors:";
			this._irgControlDoors.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._irgControlDoors.LabelWidth = 150;
			this._irgControlDoors.Location = new System.Drawing.Point(8, 29);
			this._irgControlDoors.MaxQuantity = 100;
			this._irgControlDoors.Name = "_irgControlDoors";
			this._irgControlDoors.OriginalItemWidth = 235;
			this._irgControlDoors.PercentVisible = false;
			this._irgControlDoors.QualityVisible = false;
			this._irgControlDoors.QuantityVisible = true;
			this._irgControlDoors.ReplacementItemVisible = true;
			this._irgControlDoors.ReplacementItemWidth = 235;
			this._irgControlDoors.ShowErrorIcons = false;
			this._irgControlDoors.Size = new System.Drawing.Size(764, 29);
			this._irgControlDoors.TabIndex = 12;
			this._irgControlDoors.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
			// 
			// ExteriorFeatureUpgrades
			// 
			this.Controls.Add(this._textBoxNotes);
			this.Controls.Add(this._labelNotes);
			this.Controls.Add(this._irgControlEnclosure);
			this.Controls.Add(this._labelQuantityReplaced2);
			this.Controls.Add(this._irgControlPatioDeckCover);
			this.Controls.Add(this._irgControlPatioDecks);
			this.Controls.Add(this._labelQuality2);
			this.Controls.Add(this._labelReplacedWith2);
			this.Controls.Add(this._labelOriginalItem2);
			this.Controls.Add(this._nfgOtherFeaturesAdded);
			this.Controls.Add(this._labelQuantityReplaced);
			this.Controls.Add(this._irgControlWindows);
			this.Controls.Add(this._irgControlDoors);
			this.Controls.Add(this._labelQuality);
			this.Controls.Add(this._labelReplacedWith);
			this.Controls.Add(this._labelOriginalItem);
			this.Name = "ExteriorFeatureUpgrades";
			this.Size = new System.Drawing.Size(772, 335);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Gap in pixels placed between stacked sections and below the notes box in LayoutControls.
		/// </summary>
		const int SECTION_VERTICAL_SPACING = 4;

		XVDataAB _pXVData = null;
		XVWriterAB _pXVWrit = null;

		/// <summary>
		/// True while LoadData fills the controls, so OnDataChanged ignores the change events that
		/// the load itself raises.
		/// </summary>
		bool _onLoad = false;
		bool _showErrorIcons = false;

		/// <summary>
		/// Guard against starting a second layout pass while LayoutControls is moving children and
		/// this control's height is changing.
		/// </summary>
		bool _sizing = false;

		/// <summary>
		/// Stacks the sections downward from the doors group, which keeps its designer position.
		/// Each Top comes from the Bottom of the control above, so a group that grows pushes
		/// everything below it. Example: doors at Top 29 with height 29 puts windows at 58; a
		/// windows Bottom of 87 puts the features group at 91.
		/// </summary>
		void LayoutControls()
		{
			// lay out the screen items
			_irgControlWindows.Top = _irgControlDoors.Bottom;
			_nfgOtherFeaturesAdded.Top = _irgControlWindows.Bottom + SECTION_VERTICAL_SPACING;

			_labelOriginalItem2.Top = _nfgOtherFeaturesAdded.Bottom + SECTION_VERTICAL_SPACING;
			// The second header row's labels share one Top, taken from _labelOriginalItem2, so
			// they stay aligned as the row moves.
			_labelQuantityReplaced2.Top = _labelOriginalItem2.Top;
			_labelReplacedWith2.Top = _labelQuantityReplaced2.Top;
			_labelQuality2.Top = _labelReplacedWith2.Top;

			_irgControlPatioDecks.Top = _labelOriginalItem2.Bottom + SECTION_VERTICAL_SPACING;
			_irgControlPatioDeckCover.Top = _irgControlPatioDecks.Bottom;
			_irgControlEnclosure.Top = _irgControlPatioDeckCover.Bottom;

			// The notes label and box share one row. The control's Height then follows the box, so
			// a notes Bottom of 323 gives a Height of 327.
			_labelNotes.Top = _irgControlEnclosure.Bottom + SECTION_VERTICAL_SPACING;
			_textBoxNotes.Top = _labelNotes.Top;

			// set our height
			Height = _textBoxNotes.Bottom + SECTION_VERTICAL_SPACING;
		}

		/// <summary>
		/// If section is null, info comes back unchanged. If info is null, section becomes the head
		/// of the chain. Otherwise section is appended through AddToList and the existing head is
		/// returned.
		/// </summary>
		PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section)
		{
			if (section != null)
			{
				if (info == null)
				{
					info = section;
				}
				else
				{
					info.AddToList(section);
				}
			}
			return info;
		}

		/// <summary>
		/// Switches the six groups and the notes box together. Header labels are left alone.
		/// </summary>
		void SetEnabled(bool enabled)
		{
			_irgControlDoors.SetEnabled(enabled);
			_irgControlEnclosure.SetEnabled(enabled);
			_irgControlPatioDeckCover.SetEnabled(enabled);
			_irgControlPatioDecks.SetEnabled(enabled);
			_irgControlWindows.SetEnabled(enabled);
			_nfgOtherFeaturesAdded.SetEnabled(enabled);
			_textBoxNotes.Enabled = enabled;
		}

		/// <summary>
		/// Shared by the five replacement groups. A resize of any of them relays out the whole
		/// page, and the _sizing flag keeps a nested call from starting another pass.
		/// </summary>
		void ItemReplacementControl_SizeChanged(object sender, System.EventArgs e)
		{
			if (!_sizing)
			{
				_sizing = true;
				LayoutControls();
			}
			_sizing = false;
		}

		/// <summary>
		/// Same re-layout as for the replacement groups, triggered when the new-features group
		/// grows or shrinks.
		/// </summary>
		void _nfgOtherFeaturesAdded_SizeChanged(object sender, System.EventArgs e)
		{
			if (!_sizing)
			{
				_sizing = true;
				LayoutControls();
			}
			_sizing = false;
		}

		/// <summary>
		/// Validates the groups in screen order: doors, windows, other features, patios and decks,
		/// covers, then enclosures. Errors are chained in that same order, and the result is null
		/// when no group reports anything. pageID, two nulls and zero are passed to every group
		/// unchanged.
		/// </summary>
		public PageErrorInfo ValidateData(int pageID)
		{
			PageErrorInfo info = null;

			// doors
			PageErrorInfo section = _irgControlDoors.ValidateData(pageID, null, null, 0);
			if (section != null)
			{
				info = AddErrorInfo(info, section);
			}

			// windows
			section = _irgControlWindows.ValidateData(pageID, null, null, 0);
			if (section != null)
			{
				info = AddErrorInfo(info, section);
			}

			// other exterior features added
			section = _nfgOtherFeaturesAdded.ValidateData(pageID, null, null, 0);
			if (section != null)
			{
				info = AddErrorInfo(info, section);
			}

			// patio / decks
			section = _irgControlPatioDecks.ValidateData(pageID, null, null, 0);
			if (section != null)
			{
				info = AddErrorInfo(info, section);
			}

			// patio / deck cover
			section = _irgControlPatioDeckCover.ValidateData(pageID, null, null, 0);
			if (section != null)
			{
				info = AddErrorInfo(info, section);
			}

			// enclosure
			section = _irgControlEnclosure.ValidateData(pageID, null, null, 0);
			if (section != null)
			{
				info = AddErrorInfo(info, section);
			}
			return info;
		}

		/// <summary>
		/// Returns true as soon as any one of the six groups reports data. The notes text is not
		/// checked, so a page holding only notes returns false.
		/// </summary>
		public bool HasData
		{
			get
			{
				if (_irgControlDoors.HasData)
				{
					return true;
				}

				if (_nfgOtherFeaturesAdded.HasData)
				{
					return true;
				}

				if (_irgControlPatioDeckCover.HasData)
				{
					return true;
				}

				if (_irgControlPatioDecks.HasData)
				{
					return true;
				}

				if (_irgControlEnclosure.HasData)
				{
					return true;
				}

				if (_irgControlWindows.HasData)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The setter copies the flag to all six groups. The getter returns the last value set,
		/// which is false until something sets it.
		/// </summary>
		public bool ShowErrorIcons
		{
			set
			{
				_showErrorIcons = value;

				_irgControlDoors.ShowErrorIcons = value;
				_irgControlPatioDeckCover.ShowErrorIcons = value;
				_irgControlPatioDecks.ShowErrorIcons = value;
				_irgControlEnclosure.ShowErrorIcons = value;
				_irgControlWindows.ShowErrorIcons = value;
				_nfgOtherFeaturesAdded.ShowErrorIcons = value;
			}
			get {return _showErrorIcons;}
		}

		/// <summary>
		/// Walks from NewXVDoc through AsBuiltDoc to this section's document, then loads each
		/// section in screen order. The _onLoad flag stays set for the whole load so no change is
		/// reported.
		/// </summary>
		public void LoadData()
		{
			_onLoad = true;

			XVDoc newXvDoc = _pXVData.NewXVDoc;
			XVAsBuiltDoc asBuiltDoc = newXvDoc.AsBuiltDoc;
			ExteriorFeatureUpgradesDoc extFeatUpgradesDoc = asBuiltDoc.ExteriorFeatureUpgradesDoc;

			// section load division
			LoadDoorsData(extFeatUpgradesDoc);
			LoadWindowsData(extFeatUpgradesDoc);
			LoadOtherExteriorFeaturesData(extFeatUpgradesDoc);
			LoadPatioDecksData(extFeatUpgradesDoc);
			LoadPatioDeckCoverData(extFeatUpgradesDoc);
			LoadEnclosureData(extFeatUpgradesDoc);

			_textBoxNotes.Text = extFeatUpgradesDoc.Notes;

			// The editing state follows the writer's read-only flag again on every load.
			if (_pXVWrit.IsReadOnly)
			{
				SetEnabled(false);
			}
			else
			{
				SetEnabled(true);
			}

			// Cleared only after all controls are filled, so later user edits call SetChanged.
			_onLoad = false;
		}

		/// <summary>
		/// Loads the pick-list selections for the ExteriorDoors question section first. When a
		/// section document exists, the saved replacement items are then loaded into the group.
		/// </summary>
		void LoadDoorsData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.ExteriorDoors, _irgControlDoors, _pXVData, _pXVWrit);

			if (pExtFeatUpgradesDoc != null)
			{
				XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.DoorsItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlDoors, _pXVWrit);
			}
		}

		/// <summary>
		/// Same selections-then-items pattern as doors, using the Windows question section and the
		/// windows item document.
		/// </summary>
		void LoadWindowsData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.Windows, _irgControlWindows, _pXVData, _pXVWrit);

			if (pExtFeatUpgradesDoc != null)
			{
				XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.WindowsItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlWindows, _pXVWrit);
			}
		}

		/// <summary>
		/// The new-features variant fills its selections with LoadNFGroupSelections and its saved
		/// rows with LoadNewFeaturesFromDoc, which takes no writer.
		/// </summary>
		void LoadOtherExteriorFeaturesData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
		{
			WorksheetAB.LoadNFGroupSelections((int)XVDataAB.ABQuestionSection.OtherExteriorFeatures, _nfgOtherFeaturesAdded, _pXVData, _pXVWrit);

			if (pExtFeatUpgradesDoc != null)
			{
				XVNewFeaturesDoc newFeaturesDoc = pExtFeatUpgradesDoc.OtherExteriorFeaturesAddedDoc;
				WorksheetAB.LoadNewFeaturesFromDoc(newFeaturesDoc, _nfgOtherFeaturesAdded);
			}
		}

		/// <summary>
		/// Same pattern as doors, for the PatioDecks question section.
		/// </summary>
		void LoadPatioDecksData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.PatioDecks, _irgControlPatioDecks, _pXVData, _pXVWrit);

			if (pExtFeatUpgradesDoc != null)
			{
				XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.PatioDecksItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlPatioDecks, _pXVWrit);
			}
		}

		/// <summary>
		/// Same pattern as doors, for the PatioDeckCover question section.
		/// </summary>
		void LoadPatioDeckCoverData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.PatioDeckCover, _irgControlPatioDeckCover, _pXVData, _pXVWrit);

			if (pExtFeatUpgradesDoc != null)
			{
				XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.PatioDeckCoverItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlPatioDeckCover, _pXVWrit);
			}
		}

		/// <summary>
		/// Same pattern as doors, for the Enclosure question section.
		/// </summary>
		void LoadEnclosureData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
		{
			WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.Enclosure, _irgControlEnclosure, _pXVData, _pXVWrit);

			if (pExtFeatUpgradesDoc != null)
			{
				XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.EnclosureItemsDoc;
				WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlEnclosure, _pXVWrit);
			}
		}

		/// <summary>
		/// Writes the groups back in the same order LoadData reads them. clearPicklists is passed
		/// to the five replacement-group saves but not to the new-features save.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			XVDoc newXvDoc = _pXVData.NewXVDoc;
			XVAsBuiltDoc asBuiltDoc = newXvDoc.AsBuiltDoc;
			ExteriorFeatureUpgradesDoc extFeatUpgradesDoc = asBuiltDoc.ExteriorFeatureUpgradesDoc;

			// section save division
			SaveDoorsData(extFeatUpgradesDoc, clearPicklists);
			SaveWindowsData(extFeatUpgradesDoc, clearPicklists);
			SaveOtherExteriorFeaturesData(extFeatUpgradesDoc);
			SavePatioDecksData(extFeatUpgradesDoc, clearPicklists);
			SavePatioDeckCoverData(extFeatUpgradesDoc, clearPicklists);
			SaveEnclosureData(extFeatUpgradesDoc, clearPicklists);

			// The notes are written last, straight from the text box.
			extFeatUpgradesDoc.Notes = _textBoxNotes.Text;
		}

		/// <summary>
		/// Each save method fetches its section's item document and passes it to WorksheetAB
		/// together with the matching group and the writer.
		/// </summary>
		void SaveDoorsData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc, bool clearPicklists)
		{
			XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.DoorsItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlDoors, clearPicklists, _pXVWrit);
		}

		void SaveWindowsData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc, bool clearPicklists)
		{
			XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.WindowsItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlWindows, clearPicklists, _pXVWrit);
		}

		/// <summary>
		/// Uses SaveNewFeaturesToDoc, which takes no clearPicklists argument.
		/// </summary>
		void SaveOtherExteriorFeaturesData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc)
		{
			XVNewFeaturesDoc newFeaturesDoc = pExtFeatUpgradesDoc.OtherExteriorFeaturesAddedDoc;
			WorksheetAB.SaveNewFeaturesToDoc(newFeaturesDoc, _nfgOtherFeaturesAdded, _pXVWrit);
		}

		void SavePatioDecksData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc, bool clearPicklists)
		{
			XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.PatioDecksItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlPatioDecks, clearPicklists, _pXVWrit);
		}

		void SavePatioDeckCoverData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc, bool clearPicklists)
		{
			XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.PatioDeckCoverItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlPatioDeckCover, clearPicklists, _pXVWrit);
		}

		void SaveEnclosureData(ExteriorFeatureUpgradesDoc pExtFeatUpgradesDoc, bool clearPicklists)
		{
			XVReplItemsDoc itemsDoc = pExtFeatUpgradesDoc.EnclosureItemsDoc;
			WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlEnclosure, clearPicklists, _pXVWrit);
		}

		// Since it would be real difficult to restructure all the existing page's logic to
		// have individual ValidateSection methods, we will fake it to get things working
		public PageErrorInfo ValidatePage()
		{
			// Page ID zero is what every group's validation receives when the page is validated as
			// a whole.
			return ValidateData(0);
		}

		/// <summary>
		/// Marks the writer changed for any edit made outside LoadData. Events raised while a load
		/// is filling the controls are ignored.
		/// </summary>
		private void OnDataChanged(object sender, System.EventArgs e)
		{
			if (!_onLoad)
			{
				_pXVWrit.SetChanged();
			}
		}
	}
}
