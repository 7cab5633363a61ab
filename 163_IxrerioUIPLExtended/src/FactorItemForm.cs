/*
 * A dialog that applies bulk changes to a price list's items: it factors unit prices by a
 * percentage and can also set the O&P flag, the tax flag and the coverage. Initialize must run
 * before the form is shown, because it stores the price list and state and fills the combos. The
 * scope combo picks all items, checked categories or checked items. For the last two, the check
 * list is bound to DataTables that are built on first use and then cached. On OK the scope becomes
 * a list of item codes, each requested change runs against the price list with progress fed back
 * through ProgressFunc, and the list is stamped as modified only if something ran.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Core.UI;
using Ixrerio.Interface.ITables;
using Core.Sys;

using Res = Ixrerio.Data.Res.RS;
using Ixrerio.Busi.PL;

namespace Ixrerio.UI.PLExtended
{
	/// <summary>
	/// Summary description for FactorItemForm.
	/// </summary>
	public class FactorItemForm : FormBase
	{
		readonly string _ItemsAll               = Res.PL_UI_EXT_ALL;
		readonly string _ItemsSelectedCategories= Res.PL_UI_EXT_SEL_CAT;
		readonly string _ItemsSelectedItems     = Res.PL_UI_EXT_SEL_ITEMS;

		readonly string _NoChange   = Res.PL_UI_EXT_DONT_CHANGE;
		/// <summary>
		/// Not readonly because Initialize may swap in the M&amp;M wording before the O&amp;P combo
		/// is filled.
		/// </summary>
		string _OPable              = Res.PL_UI_EXT_O_P;
		string _OPNonOPable         = Res.PL_UI_EXT_NON_O_P;
		readonly string _Taxable      = Res.PL_UI_EXT_TAXABLE;
		readonly string _TaxableExempt= Res.PL_UI_EXT_EXEMPT;

		private DataTable _dataTableCategories = null;
		private DataTable _dataTableItems = null;
		/// <summary>
		/// Cache of the price list's complete item code list, filled on the first read of AllItems.
		/// </summary>
		private List<string> _allItems = null;
		/// <summary>
		/// Bound to the check list for the "all items" scope so the list shows nothing.
		/// </summary>
		private readonly List<string> _dataSourceEmpty = new List<string>();

		private IXm8State _xm8State = null;

		//Needed to calculate and show which items are being updated
		private PriceList _pl = null;
		/// <summary>
		/// Progress callback wrapping ProgressFunc, handed to every price-list operation so the bar
		/// advances while it runs.
		/// </summary>
		private ItemTreeDoc.FilterProgressInfo _progInfo = null;

		private Button _buttonNone;
		private Button _buttonAll;
		private CheckedListBox _checkedListBoxItems;
		private ComboBox _comboBoxItems;
		private Label _labelItems;
		private Button _buttonCancel;
		private Button _buttonOK;
		private Label _labelOther;
		private Label _labelOP;
		private ComboBox _comboBoxOP;
		private Label _labelTaxable;
		private ComboBox _comboBoxTaxable;
		private ComboBox _comboBoxCoverage;
		private Label _labelPercent;
		private ProgressBar _progressBar;
		private NumberField _numberFieldPercent;
		private Label _labelAction;
		private Label _labelCoverage;
		private Label _laborEfficiency;
		private ComboBox _cbFactorType;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FactorItemForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ReplaceLanguage();
		}

		/// <summary>
		/// Must be called before showing the form: GetCategoriesDataTable, GetItemsDataTable and
		/// the OK handler dereference _pl and _xm8State, which stay null until this runs.
		/// </summary>
		public void Initialize(PriceList pl, IXm8State xm8State)
		{
			_xm8State = xm8State;
            _pl = pl;
			_progInfo = new ItemTreeDoc.FilterProgressInfo(ProgressFunc);

			_laborEfficiency.Text = Res.PL_UI_EXT_FACTOR_NOTE(LaborEfficienciesText.GetRSRWithFactor(xm8State));
			// The wizard variant relabels the O&P option and hides coverage. This must happen
			// before InitOtherCombos, which fills the combo from these strings.
			// The flag under which the price-list editor (098's GetOPChoices) shows the same M&M wording.
			if (xm8State.IsAvailable(AvailableEnum.EPICM_2014))
			{
				_labelOP.Text = Res.EWD2_M_M;
				_OPable = Res.EWD2_M_M;
				_OPNonOPable = Res.EWD2_NON_M_M;
				
				_labelCoverage.Visible = false;
				_comboBoxCoverage.Visible = false;
			}

            // Clears the designer placeholder text; Update repaints the label immediately instead
            // of waiting for the message loop.
            _labelAction.Text = "";
			_labelAction.Update();
			InitItemsCombo();
			InitOtherCombos();
			// Index 0 is "Increase", the first entry the designer adds to this combo.
			_cbFactorType.SelectedIndex = 0;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FactorItemForm));
            this._buttonNone = new System.Windows.Forms.Button();
            this._buttonAll = new System.Windows.Forms.Button();
            this._checkedListBoxItems = new System.Windows.Forms.CheckedListBox();
            this._comboBoxItems = new System.Windows.Forms.ComboBox();
            this._labelItems = new System.Windows.Forms.Label();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._labelPercent = new System.Windows.Forms.Label();
            this._labelOther = new System.Windows.Forms.Label();
            this._comboBoxOP = new System.Windows.Forms.ComboBox();
            this._labelOP = new System.Windows.Forms.Label();
            this._labelTaxable = new System.Windows.Forms.Label();
            this._comboBoxTaxable = new System.Windows.Forms.ComboBox();
            this._labelCoverage = new System.Windows.Forms.Label();
            this._comboBoxCoverage = new System.Windows.Forms.ComboBox();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._numberFieldPercent = new Core.UI.NumberField();
            this._labelAction = new System.Windows.Forms.Label();
            this._laborEfficiency = new System.Windows.Forms.Label();
            this._cbFactorType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _buttonNone
            // 
            this._buttonNone.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonNone.Location = new System.Drawing.Point(32, 76);
            this._buttonNone.Name = "_buttonNone";
            this._buttonNone.Size = new System.Drawing.Size(88, 23);
            this._buttonNone.TabIndex = 3;
            this._buttonNone.Text = "Select &None";
            this._buttonNone.Click += new System.EventHandler(this._buttonNone_Click);
            // 
            // _buttonAll
            // 
            this._buttonAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonAll.Location = new System.Drawing.Point(32, 44);
            this._buttonAll.Name = "_buttonAll";
            this._buttonAll.Size = new System.Drawing.Size(88, 23);
            this._buttonAll.TabIndex = 2;
            this._buttonAll.Text = "Select &All";
            this._buttonAll.Click += new System.EventHandler(this._buttonAll_Click);
            // 
            // _checkedListBoxItems
            // 
            this._checkedListBoxItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._checkedListBoxItems.CheckOnClick = true;
            this._checkedListBoxItems.Location = new System.Drawing.Point(128, 44);
            this._checkedListBoxItems.Name = "_checkedListBoxItems";
            this._checkedListBoxItems.Size = new System.Drawing.Size(264, 169);
            this._checkedListBoxItems.TabIndex = 4;
            this._checkedListBoxItems.SelectedIndexChanged += new System.EventHandler(this._checkedListBoxItems_SelectedIndexChanged);
            // 
            // _comboBoxItems
            // 
            this._comboBoxItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxItems.Location = new System.Drawing.Point(172, 16);
            this._comboBoxItems.Name = "_comboBoxItems";
            this._comboBoxItems.Size = new System.Drawing.Size(176, 21);
            this._comboBoxItems.TabIndex = 1;
            this._comboBoxItems.SelectedIndexChanged += new System.EventHandler(this._comboBoxItems_SelectedIndexChanged);
            // 
            // _labelItems
            // 
            this._labelItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelItems.Location = new System.Drawing.Point(8, 18);
            this._labelItems.Name = "_labelItems";
            this._labelItems.Size = new System.Drawing.Size(152, 16);
            this._labelItems.TabIndex = 0;
            this._labelItems.Text = "&Items to Factor:";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonCancel.Location = new System.Drawing.Point(319, 406);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(72, 23);
            this._buttonCancel.TabIndex = 15;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonOK
            // 
            this._buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonOK.Location = new System.Drawing.Point(239, 406);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new System.Drawing.Size(75, 23);
            this._buttonOK.TabIndex = 14;
            this._buttonOK.Text = "OK";
            this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
            // 
            // _labelPercent
            // 
            this._labelPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labelPercent.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelPercent.Location = new System.Drawing.Point(8, 222);
            this._labelPercent.Name = "_labelPercent";
            this._labelPercent.Size = new System.Drawing.Size(236, 17);
            this._labelPercent.TabIndex = 5;
            this._labelPercent.Text = "&Factor Unit Price By*:";
            // 
            // _labelOther
            // 
            this._labelOther.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labelOther.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelOther.Location = new System.Drawing.Point(8, 302);
            this._labelOther.Name = "_labelOther";
            this._labelOther.Size = new System.Drawing.Size(376, 16);
            this._labelOther.TabIndex = 7;
            this._labelOther.Text = "Other Global Changes:";
            // 
            // _comboBoxOP
            // 
            this._comboBoxOP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._comboBoxOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxOP.Location = new System.Drawing.Point(248, 326);
            this._comboBoxOP.Name = "_comboBoxOP";
            this._comboBoxOP.Size = new System.Drawing.Size(144, 21);
            this._comboBoxOP.TabIndex = 9;
            // 
            // _labelOP
            // 
            this._labelOP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labelOP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelOP.Location = new System.Drawing.Point(124, 328);
            this._labelOP.Name = "_labelOP";
            this._labelOP.Size = new System.Drawing.Size(117, 16);
            this._labelOP.TabIndex = 8;
            this._labelOP.Text = "&O&&P:";
            // 
            // _labelTaxable
            // 
            this._labelTaxable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labelTaxable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelTaxable.Location = new System.Drawing.Point(124, 352);
            this._labelTaxable.Name = "_labelTaxable";
            this._labelTaxable.Size = new System.Drawing.Size(117, 16);
            this._labelTaxable.TabIndex = 10;
            this._labelTaxable.Text = "&Taxable:";
            // 
            // _comboBoxTaxable
            // 
            this._comboBoxTaxable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._comboBoxTaxable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxTaxable.Location = new System.Drawing.Point(248, 350);
            this._comboBoxTaxable.Name = "_comboBoxTaxable";
            this._comboBoxTaxable.Size = new System.Drawing.Size(144, 21);
            this._comboBoxTaxable.TabIndex = 11;
            // 
            // _labelCoverage
            // 
            this._labelCoverage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._labelCoverage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelCoverage.Location = new System.Drawing.Point(124, 376);
            this._labelCoverage.Name = "_labelCoverage";
            this._labelCoverage.Size = new System.Drawing.Size(117, 16);
            this._labelCoverage.TabIndex = 12;
            this._labelCoverage.Text = "Coverage:";
            // 
            // _comboBoxCoverage
            // 
            this._comboBoxCoverage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._comboBoxCoverage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxCoverage.Location = new System.Drawing.Point(248, 374);
            this._comboBoxCoverage.Name = "_comboBoxCoverage";
            this._comboBoxCoverage.Size = new System.Drawing.Size(144, 21);
            this._comboBoxCoverage.TabIndex = 13;
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.Location = new System.Drawing.Point(8, 437);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(384, 13);
            this._progressBar.TabIndex = 17;
            this._progressBar.Visible = false;
            // 
            // _numberFieldPercent
            // 
            this._numberFieldPercent.AllowNegative = false;
            this._numberFieldPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._numberFieldPercent.Location = new System.Drawing.Point(327, 222);
            this._numberFieldPercent.Name = "_numberFieldPercent";
            this._numberFieldPercent.NumberDecimalPlaces = 1;
            this._numberFieldPercent.NumberIntegerPlaces = 3;
            this._numberFieldPercent.Size = new System.Drawing.Size(65, 20);
            this._numberFieldPercent.TabIndex = 6;
            this._numberFieldPercent.Text = "0";
            this._numberFieldPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._numberFieldPercent.Value = 0;
            // 
            // _labelAction
            // 
            this._labelAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelAction.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelAction.Location = new System.Drawing.Point(8, 418);
            this._labelAction.Name = "_labelAction";
            this._labelAction.Size = new System.Drawing.Size(128, 15);
            this._labelAction.TabIndex = 16;
            this._labelAction.Text = "Gathering user input";
            this._labelAction.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _laborEfficiency
            // 
            this._laborEfficiency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._laborEfficiency.Location = new System.Drawing.Point(32, 246);
            this._laborEfficiency.Name = "_laborEfficiency";
            this._laborEfficiency.Size = new System.Drawing.Size(360, 44);
            this._laborEfficiency.TabIndex = 20;
            // 
            // _cbFactorType
            // 
            this._cbFactorType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbFactorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbFactorType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbFactorType.FormattingEnabled = true;
            this._cbFactorType.Items.AddRange(new object[] {
            "Increase",
            "Decrease"});
            this._cbFactorType.Location = new System.Drawing.Point(250, 222);
            this._cbFactorType.Name = "_cbFactorType";
            this._cbFactorType.Size = new System.Drawing.Size(71, 21);
            this._cbFactorType.TabIndex = 5;
            // 
            // FactorItemForm
            // 
            this.AcceptButton = this._buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(400, 453);
            this.Controls.Add(this._cbFactorType);
            this.Controls.Add(this._laborEfficiency);
            this.Controls.Add(this._labelAction);
            this.Controls.Add(this._numberFieldPercent);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._labelCoverage);
            this.Controls.Add(this._comboBoxCoverage);
            this.Controls.Add(this._labelTaxable);
            this.Controls.Add(this._comboBoxTaxable);
            this.Controls.Add(this._labelOP);
            this.Controls.Add(this._comboBoxOP);
            this.Controls.Add(this._labelOther);
            this.Controls.Add(this._labelPercent);
            this.Controls.Add(this._buttonNone);
            this.Controls.Add(this._buttonAll);
            this.Controls.Add(this._checkedListBoxItems);
            this.Controls.Add(this._comboBoxItems);
            this.Controls.Add(this._labelItems);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(408, 391);
            this.Name = "FactorItemForm";
            this.Text = "Factor Price List Items";
            this.Load += new System.EventHandler(this.FactorItemForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void InitItemsCombo()
		{
			_comboBoxItems.Items.Clear();
			_comboBoxItems.BeginUpdate();
			_comboBoxItems.Items.AddRange(new Object[] {_ItemsAll, _ItemsSelectedCategories, _ItemsSelectedItems});
			_comboBoxItems.EndUpdate();
			_comboBoxItems.Text = _ItemsAll;
			// Called explicitly so the check list matches the "all items" scope: empty, with it
			// and the Select All/None buttons disabled.
			InitCheckList();
		}

		private void InitOtherCombos()
		{
			_comboBoxOP.Items.Clear();
			_comboBoxOP.BeginUpdate();
			_comboBoxOP.Items.AddRange(new Object[] {_NoChange, _OPable, _OPNonOPable});
			_comboBoxOP.EndUpdate();
			_comboBoxOP.Text = _NoChange;

			_comboBoxTaxable.Items.Clear();
			_comboBoxTaxable.BeginUpdate();
			_comboBoxTaxable.Items.AddRange(new Object[] {_NoChange, _Taxable, _TaxableExempt});
			_comboBoxTaxable.EndUpdate();
			_comboBoxTaxable.Text = _NoChange;

			// The usage choices of the price-list editor (098's GetUsageChoices), in its order: Structural, Contents, Other Structures.
			_comboBoxCoverage.Items.Clear();
			_comboBoxCoverage.BeginUpdate();
			_comboBoxCoverage.Items.AddRange(new Object[] {_NoChange, Coverage.GetDescriptionFromType(CovBaseType.Structural), 
				Coverage.GetDescriptionFromType(CovBaseType.Contents), Coverage.GetDescriptionFromType(CovBaseType.OtherStructures)});
			_comboBoxCoverage.EndUpdate();
			_comboBoxCoverage.Text = _NoChange;
		}

		/// <summary>
		/// Builds the table once and reuses it afterwards. Rows follow the order in which the
		/// Categories collection enumerates, and the OK handler depends on that because it maps
		/// checked indices straight to row indices. "Category" keeps the raw code, and "Display"
		/// keeps the translated code and description.
		/// </summary>
		private DataTable GetCategoriesDataTable()
		{
			CategoryDoc c;
			if (_dataTableCategories == null)
			{
				_dataTableCategories = new DataTable("Categories");
				_dataTableCategories.Columns.AddRange(new DataColumn[] {new DataColumn("Category"), new DataColumn("Display")});
				
				_dataTableCategories.BeginLoadData();
				// When the collection is empty, GetFirst returns false and the table is left with
				// columns but no rows.
				if (_pl.PLDoc.Categories.GetFirst(out c))
				{
					DataRow r;
					do
					{
						r = _dataTableCategories.NewRow();
						r["Category"] = c.Code;
						r["Display"] = _xm8State.Translator.CatCodeToDisplay(c.Code) + " - " + _xm8State.Translator.CatDescToDisplay(c.Code, c.Desc);
						_dataTableCategories.Rows.Add(r);
					} while (_pl.PLDoc.Categories.GetNext(ref c));
				}
				
				_dataTableCategories.EndLoadData();
			}
			
			return _dataTableCategories;
		}

		/// <summary>
		/// Fetched from the price list on first use and then shared by the item table, the "all
		/// items" scope and every progress maximum.
		/// </summary>
		private List<string> AllItems
		{
			get
			{
				if (_allItems == null)
				{
					_allItems = _pl.GetCompleteItemList();
				}
				return _allItems;
			}
		}

		/// <summary>
		/// Codes that GetItem cannot resolve are skipped, so this table can have fewer rows than
		/// AllItems; checked indices refer to these rows, not to AllItems positions.
		/// </summary>
		private DataTable GetItemsDataTable()
		{
			if (_dataTableItems == null)
			{
				_dataTableItems = new DataTable("Items");
				_dataTableItems.Columns.AddRange(new DataColumn[] {new DataColumn("Category"), new DataColumn("Selector"), new DataColumn("Display")});
				
				_dataTableItems.BeginLoadData();

				List<string> items = AllItems;
				for(int i = 0; i < items.Count; i++)
				{
					ItemDoc itemdoc;
					string c, s;
					
					// Splits a combined item code into its category and selector parts, the
					// reverse of Item.BuildCode.
					Item.ExtractCodePieces(items[i], out c, out s);
					if (_pl.GetItem(c, s, out itemdoc))
					{
						DataRow r = _dataTableItems.NewRow();
						r["Category"] = itemdoc.Category;
						r["Selector"] = itemdoc.Selector;
						r["Display"] = _xm8State.Translator.ItemCodeToDisplay(Item.BuildCode(itemdoc.Category, itemdoc.Selector)) + " - " + 
							_xm8State.Translator.ItemDescToDisplay(itemdoc.Category, itemdoc.Selector, itemdoc.Description);
						_dataTableItems.Rows.Add(r);
					}
				}
				
				_dataTableItems.EndLoadData();
			}
			return _dataTableItems;
		}

		private void InitCheckList()
		{
			using (WaitIndicator wi = new WaitIndicator())
			{
				_checkedListBoxItems.BeginUpdate();

				bool enable = true;
				// The scope is chosen by comparing displayed text against the resource strings. If
				// none match, the data source is left as it was and the controls stay enabled.
				if (_comboBoxItems.Text == _ItemsAll)
				{
					_checkedListBoxItems.DataSource = _dataSourceEmpty;
					enable = false;
				}
				else if (_comboBoxItems.Text == _ItemsSelectedCategories)
				{
					_checkedListBoxItems.DataSource = GetCategoriesDataTable();
					_checkedListBoxItems.DisplayMember = "Display";
				}
				else if (_comboBoxItems.Text == _ItemsSelectedItems)
				{
					_checkedListBoxItems.DataSource = GetItemsDataTable();
					_checkedListBoxItems.DisplayMember = "Display";
				}
				
				_checkedListBoxItems.Enabled = enable;
				_buttonAll.Enabled = enable;
				_buttonNone.Enabled = enable;

				_checkedListBoxItems.EndUpdate();
			}
		}
	
		/// <summary>
		/// Called by the price list through _progInfo; count must lie within the bar's
		/// Minimum–Maximum range, which each caller sets before starting an operation.
		/// </summary>
		public void ProgressFunc(int count)
		{
			_progressBar.Value = count;
		}

		private void _buttonAll_Click(object sender, System.EventArgs e)
		{
			for(int i = 0; i < _checkedListBoxItems.Items.Count; i++)
			{
				_checkedListBoxItems.SetItemChecked(i, true);
			}
		}

		private void _buttonNone_Click(object sender, System.EventArgs e)
		{
			for(int i = 0; i < _checkedListBoxItems.Items.Count; i++)
			{
				_checkedListBoxItems.SetItemChecked(i, false);
			}
		}

		private void _buttonOK_Click(object sender, System.EventArgs e)
		{
			_progressBar.Visible = true;
			using(WaitIndicator wi = new WaitIndicator())
			{
				_progressBar.Value = 0;
				_labelAction.Text = Res.PL_UI_EXT_GATHERING;
				_labelAction.Update();

				// Starts empty, so a scope that matches no branch yields no items and every
				// operation works on nothing.
				List<string> items = new List<string>();
				if (_comboBoxItems.Text == _ItemsAll)
				{
					// This points at the cached list itself, so the operations below receive the
					// same instance AllItems holds.
					items = AllItems;
				}
				else if (_comboBoxItems.Text == _ItemsSelectedItems)
				{
					// CheckedIndices line up with _dataTableItems rows because the check list is
					// bound to that table in row order.
					foreach(int i in _checkedListBoxItems.CheckedIndices)
					{
						string c = (string)_dataTableItems.Rows[i]["Category"];
						string s = (string)_dataTableItems.Rows[i]["Selector"];
						items.Add(Item.BuildCode(c, s));
					}
				}
				else if (_comboBoxItems.Text == _ItemsSelectedCategories)
				{
					List<string> categories = new List<string>();
					foreach(int i in _checkedListBoxItems.CheckedIndices)
					{
						categories.Add((string)_dataTableCategories.Rows[i]["Category"]);
					}
					
					_progressBar.Maximum = AllItems.Count;
					items = _pl.GetItemListForCategories(_progInfo, categories);
				}

				bool didSomething = false;

				// Turns the entry into a percentage of the current price. For example, 10 with
				// Increase gives 110, a multiplier of 1.1. 10 with Decrease gives 90, or 0.9. 150
				// with Decrease gives Max(0, -50) = 0, which zeroes prices. An entry of 0 gives
				// 100, so no factoring is done.
				double percent = _numberFieldPercent.Value;
				if (_cbFactorType.SelectedIndex == 0)
				{
					percent += 100;
				}
				else
				{
					percent = System.Math.Max(0, 100 - percent);
				}

				// Compared through SysMath.CompareDoubles; when the result equals 100, the
				// factoring pass is skipped entirely.
				if (SysMath.CompareDoubles(percent, 100) != 0)
				{
					DoFactoring(items, percent);
					didSomething = true;
				}

				// Choices are matched by text. The "don't change" entry matches neither branch, so
				// the flag is left alone.
				if (_comboBoxOP.Text == _OPable)
				{
					DoChangeOP(items, true);
					didSomething = true;
				}
				else if (_comboBoxOP.Text == _OPNonOPable)
				{
					DoChangeOP(items, false);
					didSomething = true;
				}
				
				if (_comboBoxTaxable.Text == _Taxable)
				{
					DoChangeTaxable(items, true);
					didSomething = true;
				}
				else if (_comboBoxTaxable.Text == _TaxableExempt)
				{
					DoChangeTaxable(items, false);
					didSomething = true;
				}

				// Matched against the same descriptions InitOtherCombos added. When the coverage
				// combo is hidden it still shows "don't change", so no coverage change runs.
				if (_comboBoxCoverage.Text == Coverage.GetDescriptionFromType(CovBaseType.OtherStructures))
				{
					DoChangeCoverage(items, CovBaseType.OtherStructures);
					didSomething = true;
				}
				else if (_comboBoxCoverage.Text == Coverage.GetDescriptionFromType(CovBaseType.Contents))
				{
					DoChangeCoverage(items, CovBaseType.Contents);
					didSomething = true;
				}
				else if (_comboBoxCoverage.Text == Coverage.GetDescriptionFromType(CovBaseType.Structural))
				{
					DoChangeCoverage(items, CovBaseType.Structural);
					didSomething = true;
				}
			
				// Only when at least one operation ran are the modification time and user stamped
				// and OK returned; otherwise the dialog reports Cancel even though OK was pressed.
				if (didSomething)
				{
					_pl.PLDoc.PLInfo.Modified = new XWDateTime(true);
					_pl.PLDoc.PLInfo.User = _xm8State.UserCode;
					DialogResult = DialogResult.OK;
				}
				else
				{
					DialogResult = DialogResult.Cancel;
				}
			}
			// Capture the factoring price list Items Usage.
			UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PLFactorItem);
			Close();
		}

		/// <summary>
		/// percentage is relative to the current price, with 100 meaning unchanged; dividing by 100
		/// gives the multiplier, e.g. 85 becomes 0.85.
		/// </summary>
		private void DoFactoring(List<string> items, double percentage)
		{
			double mult = percentage/100;
			_progressBar.Value = 0;
            // Maximum is set before FactorUnitPrices starts reporting so the reported counts stay
            // in range.
            _progressBar.Maximum = AllItems.Count;
			_labelAction.Text = Res.PL_UI_EXT_UNIT_PRICES;
			_labelAction.Update();
			_pl.FactorUnitPrices(_progInfo, items, mult);
		}

		private void DoChangeOP(List<string> items, bool opable)
		{
			_progressBar.Value = 0;
			// The maximum covers both the target list and the full item list.
			_progressBar.Maximum = items.Count + AllItems.Count;
			_labelAction.Text = Res.PL_UI_EXT_OP;
			_labelAction.Update();
			_pl.ChangeOPFlag(_progInfo, items, opable);
		}

		private void DoChangeTaxable(List<string> items, bool taxable)
		{
			_progressBar.Value = 0;
			_progressBar.Maximum = items.Count + AllItems.Count;
			_labelAction.Text = Res.PL_UI_EXT_TAXABLE;
			_labelAction.Update();
			_pl.ChangeTaxFlag(_progInfo, items, taxable);
		}

		private void DoChangeCoverage(List<string> items, CovBaseType coverage)
		{
			_progressBar.Value = 0;
			_progressBar.Maximum = items.Count + AllItems.Count;
			_labelAction.Text = Res.PL_UI_EXT_ITEM_USAGE;
			_labelAction.Update();
			_pl.ChangeCoverage(_progInfo, items, coverage);
		}

		private void _buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// The tables are cached, so switching scopes back and forth rebinds the list without
		/// rebuilding the data.
		/// </summary>
		private void _comboBoxItems_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitCheckList();
		}

		private void _checkedListBoxItems_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void FactorItemForm_Load(object sender, System.EventArgs e)
		{
		}
	}
}
