/*
 * Lets the user edit a margin or markup percentage for each category in a grid and returns the
 * result as a CategoryAddonsDoc. Initialize must run before the form loads: it builds the working
 * doc, decides whether the Addon1 or Addon2 pair is edited, and stores the category sources. On
 * load, LoadData merges the existing addons with project and price-list categories into
 * CatAddonRowData rows bound to the grid. The editor events keep each cell as either the
 * use-standard text or a number followed by the percent symbol. ModifiedDoc parses the rows back
 * into the working doc.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using Core.UI;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;

namespace Ixrerio.UI.Proj
{
    //This class allows the user to setup margin and markup for each category.
    public class CatAddonsForm : Low.Xm8Form
    {
        #region Constants, Flags, Variables

            /// <summary>
            /// Whole-digit limits read by _addonEraseEdt_ValueChanging. Markup accepts up to 999
            /// and margin up to 99, each with at most one decimal digit, so 99.5 is the largest
            /// margin entry.
            /// </summary>
            private const int ALLOWED_WHOLE_DIGITS_MARKUP = 3;
            private const int ALLOWED_WHOLE_DIGITS_MARGIN = 2;
            private const int ALLOWED_DECIMAL_DIGITS      = 1;

            /// <summary>
            /// Sentinel shown and stored in AddonValue for a category that uses the standard addon;
            /// ModifiedDoc turns it into a 0.0 value with the matching UseDefault flag set. It
            /// stays null until Initialize runs.
            /// </summary>
            public string USE_STANDARD_ADDON_TEXT;
            public string DESCRIPTION_UNAVAILABLE_TEXT;

            /// <summary>
            /// Percent symbol and percent decimal separator of the current culture, used both to
            /// format values and to strip or locate them during validation.
            /// </summary>
            private string                      PERCENT_SYMBOL;
            private string                      PERCENT_DECSEP;
            /// <summary>
            /// Selects which pair of the addon doc is edited: MARGIN uses Addon1/UseDefault1, and
            /// any other type uses Addon2/UseDefault2.
            /// </summary>
            private MP.Global.Enums.AddonTypeEnum  _addonType;
            private CategoryAddonsDoc           _catAddonsDoc;
            private CategoriesDoc               _projCatsDoc;
            private Data.PLDoc.CategoriesDoc    _plCatsDoc;
            /// <summary>
            /// Rows bound to the grid, rebuilt on every LoadData call; ModifiedDoc matches them to
            /// addon docs by CatCode.
            /// </summary>
            private List<CatAddonRowData>       _displayData;
            /// <summary>
            /// Set by LoadData so the Load handler does not rebuild rows that a price-list
            /// selection already loaded.
            /// </summary>
            private bool                        _dataLoaded;

        #endregion

        #region Controls

            private System.Windows.Forms.Button                               _okBtn;
            private System.Windows.Forms.Button                               _cancelBtn;
            private System.Windows.Forms.Button                               _addCatsBtn;
            private DevExpress.XtraGrid.GridControl                           _gridControl;
            private DevExpress.XtraEditors.Repository.PersistentRepository    persistentRepository1;
            private DevExpress.XtraGrid.Views.Grid.GridView                   _gridView;
            private DevExpress.XtraGrid.Columns.GridColumn                    _codeColumn;
            private DevExpress.XtraGrid.Columns.GridColumn                    _catDescColumn;
            private DevExpress.XtraGrid.Columns.GridColumn                    _addonColumn;
            private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit _addonEraseEdt;
            private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit  repositoryItemTextEdit1;

        #endregion

            public CatAddonsForm()
            {
                InitializeComponent();
                ReplaceLanguage();
            }

        #region Init

            #region Initialize

                /// <summary>
                /// Must be called before the form is shown, because the Load handler and LoadData
                /// rely on the fields it sets. A null addonsDoc starts from an empty doc, and when
                /// both category docs are null the form asks for a price list on load.
                /// </summary>
                public void Initialize(CategoryAddonsDoc         addonsDoc,
                                       MP.Global.Enums.AddonTypeEnum  addonType,
                                       bool                     showAddCatsBtn,
                                       CategoriesDoc            projCatsDoc,
                                       Data.PLDoc.CategoriesDoc    plCatsDoc,
                                       IXm8State                   xm8State)
                {
                    base.Initialize(xm8State);

                    USE_STANDARD_ADDON_TEXT = Ixrerio.Data.Res.RS.EWD2_USE_STANDARD_ADDON;
                    DESCRIPTION_UNAVAILABLE_TEXT = Ixrerio.Data.Res.RS.EWD2_DESCRIPTION_UNAVAILABLE;
                    PERCENT_SYMBOL = System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol;
                    PERCENT_DECSEP = System.Globalization.NumberFormatInfo.CurrentInfo.PercentDecimalSeparator;
                    _catAddonsDoc = addonsDoc != null ? new CategoryAddonsDoc(addonsDoc) : new CategoryAddonsDoc();
                    _addonType = addonType;
                    _projCatsDoc = projCatsDoc;
                    _plCatsDoc = plCatsDoc;

                    if (_addonType == MP.Global.Enums.AddonTypeEnum.MARGIN)
                    {
                        _addonColumn.Caption = Data.Res.RS.EWD2_ADDON_MARGIN;
                        Text = Data.Res.RS.EWD2_CAT_ADDON_MARGIN_TITLE;
                    }
                    else
                    {
                        _addonColumn.Caption = Data.Res.RS.EWD2_ADDON_MARKUP;
                        Text = Data.Res.RS.EWD2_CAT_ADDON_MARKUP_TITLE;
                    }

                    _addCatsBtn.Visible = showAddCatsBtn;
                    _addonEraseEdt.KeyUp += _addonEraseEdt_KeyUp;
                }

            #endregion

            /// <summary>
            /// Tab inside the addon editor moves the focused grid row, and Shift+Tab moves to the
            /// previous one, so the user can step along the column while typing values.
            /// </summary>
            private void _addonEraseEdt_KeyUp(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Tab)
                {
                    try
                    {
                        if (e.Shift)
                        {
                            _gridView.MovePrev();
                        }
                        else
                        {
                            _gridView.MoveNext();
                        }
                    }
                    catch (Exception) {}
                }
            }

            /// <summary>
            /// Builds the layout. Only the addon column uses _addonEraseEdt, whose glyph button,
            /// ValueChanging and KeyDown handlers control input; the other columns use the plain
            /// text edit. KeyUp on the addon editor is wired in Initialize instead.
            /// </summary>
            private void InitializeComponent()
            {
                var editorButton1 = new DevExpress.XtraEditors.Controls.EditorButton();
                var resources = new System.ComponentModel.ComponentResourceManager(typeof(CatAddonsForm));
                var columnFilterInfo1 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
                var columnFilterInfo2 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
                var columnFilterInfo3 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
                this._okBtn = new System.Windows.Forms.Button();
                this._cancelBtn = new System.Windows.Forms.Button();
                this._addCatsBtn = new System.Windows.Forms.Button();
                this._gridControl = new DevExpress.XtraGrid.GridControl();
                this.persistentRepository1 = new DevExpress.XtraEditors.Repository.PersistentRepository();
                this._addonEraseEdt = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
                this._codeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                this._catDescColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                this._addonColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                ((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this._addonEraseEdt)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
                this.SuspendLayout();
                // 
                // _okBtn
                // 
                this._okBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
                this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
                this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
                this._okBtn.Location = new System.Drawing.Point(317, 530);
                this._okBtn.Name = "_okBtn";
                this._okBtn.Size = new System.Drawing.Size(75, 23);
                this._okBtn.TabIndex = 0;
                this._okBtn.Text = "OK";
                // 
                // _cancelBtn
                // 
                this._cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
                this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
                this._cancelBtn.Location = new System.Drawing.Point(397, 530);
                this._cancelBtn.Name = "_cancelBtn";
                this._cancelBtn.Size = new System.Drawing.Size(75, 23);
                this._cancelBtn.TabIndex = 1;
                this._cancelBtn.Text = "Cancel";
                // 
                // _addCatsBtn
                // 
                this._addCatsBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
                this._addCatsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
                this._addCatsBtn.Location = new System.Drawing.Point(8, 530);
                this._addCatsBtn.Name = "_addCatsBtn";
                this._addCatsBtn.Size = new System.Drawing.Size(96, 23);
                this._addCatsBtn.TabIndex = 3;
                this._addCatsBtn.Text = "Add Categories";
                this._addCatsBtn.Click += new System.EventHandler(this._addCatsBtn_Click);
                // 
                // _gridControl
                // 
                this._gridControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this._gridControl.EditorsRepository = this.persistentRepository1;
                this._gridControl.Location = new System.Drawing.Point(8, 8);
                this._gridControl.MainView = this._gridView;
                this._gridControl.Name = "_gridControl";
                this._gridControl.Size = new System.Drawing.Size(464, 514);
                this._gridControl.TabIndex = 4;
                // 
                // persistentRepository1
                // 
                this.persistentRepository1.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                    this._addonEraseEdt,
                    this.repositoryItemTextEdit1});
                // 
                // _addonEraseEdt
                // 
                this._addonEraseEdt.Name = "_addonEraseEdt";
                this._addonEraseEdt.Properties.AllowFocused = false;
                this._addonEraseEdt.Properties.AutoHeight = false;
                this._addonEraseEdt.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                editorButton1.Caption = "";
                editorButton1.Image = (System.Drawing.Image)resources.GetObject("editorButton1.Image");
                editorButton1.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
                this._addonEraseEdt.Properties.Buttons.Add(editorButton1);
                this._addonEraseEdt.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
                this._addonEraseEdt.Properties.ContextMenuStrip = null;
                this._addonEraseEdt.Properties.Format = (System.IFormatProvider)resources.GetObject("_addonEraseEdt.Properties.Format");
                this._addonEraseEdt.Properties.MaskData.Blank = " ";
                this._addonEraseEdt.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonClickEventHandler(this._addonEraseEdt_ButtonClick);
                this._addonEraseEdt.ValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this._addonEraseEdt_ValueChanging);
                this._addonEraseEdt.KeyDown += new System.Windows.Forms.KeyEventHandler(this._addonEraseEdt_KeyDown);
                // 
                // repositoryItemTextEdit1
                // 
                this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
                this.repositoryItemTextEdit1.Properties.AllowFocused = false;
                this.repositoryItemTextEdit1.Properties.AutoHeight = false;
                this.repositoryItemTextEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                this.repositoryItemTextEdit1.Properties.ContextMenuStrip = null;
                // 
                // _gridView
                // 
                this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                    this._codeColumn,
                    this._catDescColumn,
                    this._addonColumn});
                this._gridView.DefaultEdit = this.repositoryItemTextEdit1;
                this._gridView.DisabledBackColor = System.Drawing.SystemColors.Control;
                this._gridView.MenuOptions = (DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)0;
                this._gridView.Name = "_gridView";
                this._gridView.SelectionAnchorRowHandle = -999999;
                this._gridView.ViewOptions = (DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)10630;
                this._gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._gridView_CellValueChanged);
                // 
                // _codeColumn
                // 
                this._codeColumn.BorderStyle = new DevExpress.Utils.ViewStyle("Style51", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions)1023, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
                this._codeColumn.Caption = "Code";
                this._codeColumn.FieldName = "CatCode";
                this._codeColumn.FilterInfo = columnFilterInfo1;
                this._codeColumn.Name = "_codeColumn";
                this._codeColumn.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)80;
                this._codeColumn.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
                this._codeColumn.VisibleIndex = 0;
                this._codeColumn.Width = 50;
                // 
                // _catDescColumn
                // 
                this._catDescColumn.BorderStyle = new DevExpress.Utils.ViewStyle("Style52", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions)1023, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
                this._catDescColumn.Caption = "Description";
                this._catDescColumn.FieldName = "CatDescription";
                this._catDescColumn.FilterInfo = columnFilterInfo2;
                this._catDescColumn.MinWidth = 50;
                this._catDescColumn.Name = "_catDescColumn";
                this._catDescColumn.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)24;
                this._catDescColumn.VisibleIndex = 1;
                this._catDescColumn.Width = 200;
                // 
                // _addonColumn
                // 
                this._addonColumn.BorderStyle = new DevExpress.Utils.ViewStyle("Style53", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", (DevExpress.Utils.StyleOptions)1023, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
                this._addonColumn.Caption = "Margin/Markup";
                this._addonColumn.ColumnEdit = this._addonEraseEdt;
                this._addonColumn.FieldName = "AddonValue";
                this._addonColumn.FilterInfo = columnFilterInfo3;
                this._addonColumn.MinWidth = 30;
                this._addonColumn.Name = "_addonColumn";
                this._addonColumn.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)152;
                this._addonColumn.VisibleIndex = 2;
                // 
                // CatAddonsForm
                // 
                this.AcceptButton = this._okBtn;
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
                this.CancelButton = this._cancelBtn;
                this.ClientSize = new System.Drawing.Size(480, 560);
                this.Controls.Add(this._gridControl);
                this.Controls.Add(this._addCatsBtn);
                this.Controls.Add(this._cancelBtn);
                this.Controls.Add(this._okBtn);
                this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.MinimizeBox = false;
                this.MinimumSize = new System.Drawing.Size(424, 496);
                this.Name = "CatAddonsForm";
                this.Text = "Setup Margin/Markup by Category";
                this.Load += new System.EventHandler(this.CatAddonsForm_Load);
                ((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this._addonEraseEdt)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
                this.ResumeLayout(false);
            }

        #endregion

        #region Properties

            /// <summary>
            /// Writes every grid row back into _catAddonsDoc and returns that same doc, so reading
            /// this property changes the form's state; LoadData relies on this to keep edits across
            /// reloads. Rows whose code Get does not find are skipped.
            /// </summary>
            public CategoryAddonsDoc ModifiedDoc
            {
                get
                {
                    CategoryAddonDoc             tempDoc = null;
                    double                       tempDouble;
                    double                       addonValue;

                    foreach (CatAddonRowData data in _displayData)
                    {
                        if (_catAddonsDoc.Get(data.CatCode, out tempDoc))
                        {
                            if (data.AddonValue == USE_STANDARD_ADDON_TEXT)
                            {
                                if (_addonType == MP.Global.Enums.AddonTypeEnum.MARGIN)
                                {
                                    tempDoc.Addon1 = 0.0;
                                    tempDoc.UseDefault1 = true;
                                }
                                else
                                {
                                    tempDoc.Addon2 = 0.0;
                                    tempDoc.UseDefault2 = true;
                                }
                            }
                            else
                            {
                                // Strips the percent symbol and parses with the current culture,
                                // and text that fails to parse becomes 0.0. With a point
                                // separator, "12.5%" becomes 12.5 and the UseDefault flag is
                                // cleared.
                                addonValue = double.TryParse(data.AddonValue.Replace(PERCENT_SYMBOL, string.Empty), out tempDouble) ? tempDouble : 0.0;

                                if (_addonType == MP.Global.Enums.AddonTypeEnum.MARGIN)
                                {
                                    tempDoc.Addon1 = addonValue;
                                    tempDoc.UseDefault1 = false;
                                }
                                else
                                {
                                    tempDoc.Addon2 = addonValue;
                                    tempDoc.UseDefault2 = false;
                                }
                            }
                        }
                    }

                    return _catAddonsDoc;
                }
            }

            private List<string> PriceListProfileFilter
            {
                get { return Xm8State.GetPriceListProfiles(true);}
            }
        #endregion

        #region Form Events

            /// <summary>
            /// Order matters: existing addons come first, then project categories, then price-list
            /// categories, so each later source only fills gaps. Project descriptions always
            /// overwrite, while price-list descriptions replace only a blank or placeholder one. A
            /// category from either source with no addon gets a new addon doc with both UseDefault
            /// flags set and a use-standard row.
            /// </summary>
            private void LoadData()
            {
                var previousData = _displayData;
                if (previousData != null)
                {
                    // The getter writes the grid values back into the working copy.
                    _ = ModifiedDoc;
                }

                _displayData = new List<CatAddonRowData>();

                // Existing addons come first with a placeholder description, or the one they
                // already showed, which the project and price-list categories below then fill in.
                LoadAddonsDoc(_catAddonsDoc, _displayData);

                // Restores descriptions from the previous rows, since LoadAddonsDoc resets them to
                // the placeholder. Without this step, categories taken from an earlier price list
                // would lose their text when another list is added.
                if (previousData != null)
                {
                    foreach (CatAddonRowData rowData in _displayData)
                    {
                        foreach (CatAddonRowData previousRow in previousData)
                        {
                            if (previousRow.CatCode == rowData.CatCode)
                            {
                                rowData.CatDescription = previousRow.CatDescription;
                                break;
                            }
                        }
                    }
                }

                if (_projCatsDoc != null)
                {
                    CategoryDoc projCatDoc;

                    if (_projCatsDoc.GetFirst(out projCatDoc))
                    {
                        do
                        {
                            var catRowFound = false;

                            // There is no break here, so every row with this code takes the
                            // project description.
                            foreach (CatAddonRowData addonRowData in _displayData)
                            {
                                if (addonRowData.CatCode == projCatDoc.Code)
                                {
                                    catRowFound = true;
                                    addonRowData.CatDescription = projCatDoc.Desc;
                                }
                            }

                            if (!catRowFound)
                            {
                                var categoryAddonDoc = new CategoryAddonDoc { CatCode = projCatDoc.Code, UseDefault1 = true, UseDefault2 = true };
                                _catAddonsDoc.Add(categoryAddonDoc);
                                _displayData.Add(new CatAddonRowData(projCatDoc.Code, projCatDoc.Desc, USE_STANDARD_ADDON_TEXT));
                            }
                        } while (_projCatsDoc.GetNext(ref projCatDoc));
                    }
                }

                if (_plCatsDoc != null)
                {
                    Data.PLDoc.CategoryDoc plCatDoc;

                    if (_plCatsDoc.GetFirst(out plCatDoc))
                    {
                        do
                        {
                            var catRowFound = false;

                            foreach (CatAddonRowData addonRowData in _displayData)
                            {
                                if (addonRowData.CatCode == plCatDoc.Code)
                                {
                                    catRowFound = true;

                                    // A description from an earlier source wins; the price list's
                                    // text is used only for a blank or placeholder description.
                                    if (!string.IsNullOrWhiteSpace(addonRowData.CatDescription) && addonRowData.CatDescription != DESCRIPTION_UNAVAILABLE_TEXT)
                                    {
                                        break;
                                    }
                                    
                                    addonRowData.CatDescription = plCatDoc.Desc;
                                    break;
                                }
                            }

                            if (!catRowFound)
                            {
                                // The category is added to the addon doc as well as to the grid,
                                // so ModifiedDoc finds it and later reloads keep it.
                                var addonDoc = new CategoryAddonDoc { CatCode = plCatDoc.Code, UseDefault1 = true, UseDefault2 = true };
                                _catAddonsDoc.Add(addonDoc);
                                _displayData.Add(new CatAddonRowData(plCatDoc.Code, plCatDoc.Desc, USE_STANDARD_ADDON_TEXT));
                            }
                        } while (_plCatsDoc.GetNext(ref plCatDoc));
                    }
                }

                _gridControl.DataSource = _displayData;
                _gridView.LayoutChanged();
                _dataLoaded = true;
            }
        
            /// <summary>
            /// Adds one row per addon doc, each with the placeholder description. The value is the
            /// double formatted in the current culture plus the percent symbol, so in margin mode
            /// an Addon1 of 12.5 gives "12.5%" under a point-separator culture. A set UseDefault
            /// flag gives the use-standard text instead.
            /// </summary>
            private void LoadAddonsDoc(CategoryAddonsDoc addonsDoc, List<CatAddonRowData> addonRowDataList)
            {
                string addonValue;

                foreach (CategoryAddonDoc addonDoc in addonsDoc)
                {
                    if (_addonType == MP.Global.Enums.AddonTypeEnum.MARGIN)
                    {
                        addonValue = addonDoc.UseDefault1 ? USE_STANDARD_ADDON_TEXT : addonDoc.Addon1 + PERCENT_SYMBOL;
                    }
                    else
                    {
                        addonValue = addonDoc.UseDefault2 ? USE_STANDARD_ADDON_TEXT : addonDoc.Addon2 + PERCENT_SYMBOL;
                    }
                    addonRowDataList.Add(new CatAddonRowData(addonDoc.CatCode, DESCRIPTION_UNAVAILABLE_TEXT, addonValue));
                }
            }

            /// <summary>
            /// Opens the price-list selector modally. The choice is handled in
            /// presenter_WindowClosedEvent, which is subscribed before ShowDialog.
            /// </summary>
            private void PromptAndGetPL()
            {
                var presenter = new MP.Proj.ViewModel.SelectPLViewModel(Xm8State, MP.Proj.ViewModel.SelectPLFlags.EmptyEntryFirst | MP.Proj.ViewModel.SelectPLFlags.MustExist, null, PriceListProfileFilter, Ixrerio.Interface.ITables.PLSelectionRestriction.None);
                var selectPLView = new Global.SelectPLView();

                selectPLView.SetOwner(this);
                selectPLView.Title = Ixrerio.Data.Res.RS.EWD2_CAT_ADDON_PLSL_TITLE;
                selectPLView.Initialize(presenter);
                presenter.DialogClosing += presenter_WindowClosedEvent;
                selectPLView.ShowDialog();
            }

            /// <summary>
            /// Acts only on a positive dialog result and uses the name of the first selected row,
            /// or an empty name when none is selected. On success the list's categories replace
            /// _plCatsDoc and LoadData merges them in; on failure an error is shown and the rows
            /// stay unchanged.
            /// </summary>
            private void presenter_WindowClosedEvent([Core.Sys.NotNull] Core.MP.ViewModel.DialogSmartListViewModelBase<Data.SmartListRows.PriceListRow> viewModel)
            {
                if (viewModel.DialogResult)
                {
                    var plName = string.Empty;

                    if (viewModel.SelectedRows.Count > 0)
                    {
                        plName = (viewModel.SelectedRows[0] as Data.SmartListRows.PriceListRow).Name; 
                    }

                    IPriceList priceList = Xm8State.Xm8Tables.PriceList;

                    string errMsg;
                    Data.PLDoc.PLDoc pl;
                    if (!priceList.SelectDoc(plName, out pl, out errMsg))
                    {
                        MessageBoxOld.SeriousError(this, Ixrerio.Data.Res.RS.EWD2_CAT_ADDON_OPEN_PL_FAILED(plName));
                    }
                    else
                    {
                        _plCatsDoc = pl.Categories;
                        
                        LoadData();
                    }             
                }
                viewModel.DialogClosing += presenter_WindowClosedEvent;
            }

        #endregion

        #region Form Events

            private void CatAddonsForm_Load(object sender, EventArgs e)
            {
                // With no category source, the user is asked for a price list first. If that
                // selection already loaded the rows, _dataLoaded skips a second LoadData; if it
                // was cancelled, the rows come from the addon doc alone.
                if (_projCatsDoc == null && _plCatsDoc == null) {PromptAndGetPL();}
                if (!_dataLoaded) {LoadData();}
            }

            private void _addCatsBtn_Click(object sender, EventArgs e)
            {
                PromptAndGetPL();
            }

            /// <summary>
            /// The glyph button resets the cell to the use-standard text.
            /// </summary>
            private void _addonEraseEdt_ButtonClick(object sender, ButtonClickEventArgs e)
            {
                _gridView.EditingValue = USE_STANDARD_ADDON_TEXT;
            }

            /// <summary>
            /// Accepts the use-standard text unchanged. Otherwise it drops a trailing percent
            /// symbol, checks the rest, and appends the symbol again. With a point separator,
            /// margin "12.5" passes (separator at 2, length 4) and becomes "12.5%". "12.55" fails
            /// because 2 &lt; 5 - 1 - 1, and "123" fails with 3 whole digits against the margin
            /// limit of 2.
            /// </summary>
            private void _addonEraseEdt_ValueChanging(object sender, ChangingEventArgs e)
            {
                int     digitsCount;
                int     decsepPos;
                int     allowedWholeDigits;
                string  beforeReplace;
                string  afterReplace;

                afterReplace = e.NewValue.ToString();

                if (afterReplace == USE_STANDARD_ADDON_TEXT) {return;}
                if (afterReplace.Length > 0 &&
                    afterReplace.Substring(afterReplace.Length - 1, 1) == PERCENT_SYMBOL)
                {
                    afterReplace = afterReplace.Remove(afterReplace.Length - 1, 1);
                }

                beforeReplace = afterReplace;
                digitsCount = afterReplace.Length;
                decsepPos = afterReplace.IndexOf(PERCENT_DECSEP);
                allowedWholeDigits = (_addonType == MP.Global.Enums.AddonTypeEnum.MARGIN ?
                                        ALLOWED_WHOLE_DIGITS_MARGIN : ALLOWED_WHOLE_DIGITS_MARKUP);

                //Is the value longer than the total digits allowed?
                if ((decsepPos < 0 && digitsCount > allowedWholeDigits) ||

                    //Are there more decimal digits or whole digits than allowed?
                    (decsepPos >= 0 &&
                     (decsepPos < digitsCount - ALLOWED_DECIMAL_DIGITS - 1 ||
                      decsepPos > allowedWholeDigits ||

                      //The value has more than one decimal-separator.
                      decsepPos != afterReplace.LastIndexOf(PERCENT_DECSEP))))
                {
                    e.Cancel = true;
                    return;
                }
                
                // Once the separator is removed only digits may remain, so signs, spaces and
                // letters cancel the edit.
                afterReplace = afterReplace.Replace(PERCENT_DECSEP, "");
                digitsCount = afterReplace.Length;

                for (int i = 0; i < digitsCount; i++)
                {
                    if (!char.IsDigit(afterReplace, i))
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Empty input stays empty rather than becoming a bare percent symbol;
                // _gridView_CellValueChanged then turns it into the use-standard text.
                if (beforeReplace.Length > 0)
                {
                    e.NewValue = beforeReplace + PERCENT_SYMBOL;
                }
            }

            /// <summary>
            /// Clears the use-standard text on the first key press, so the typed character starts a
            /// fresh number. Otherwise the character would join that text and ValueChanging would
            /// reject the result.
            /// </summary>
            private void _addonEraseEdt_KeyDown(object sender, KeyEventArgs e)
            {
                if ((_gridView.EditingValue is string) && ((string)_gridView.EditingValue == USE_STANDARD_ADDON_TEXT))
                {
                    _gridView.EditingValue = "";
                }
            }

            /// <summary>
            /// A committed value that is empty, blank or only the percent symbol is stored as the
            /// use-standard text, so ModifiedDoc sets UseDefault instead of parsing it to 0.0.
            /// </summary>
            private void _gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
            {
                var addon = e.Value.ToString().Replace(PERCENT_SYMBOL, "").Trim();
                if (addon.Length == 0)
                {
                    var data = (CatAddonRowData)_gridView.GetRow(e.RowHandle);
                    data.AddonValue = USE_STANDARD_ADDON_TEXT;
                }
            }
        #endregion
    }

    /// <summary>
    /// One grid row. CatCode links it to its CategoryAddonDoc, and as the form fills it, AddonValue
    /// holds the use-standard text or a number followed by the percent symbol.
    /// </summary>
    public class CatAddonRowData
    {
        private string _catCode;
        private string _catDesc;
        private string _addonValue;

        public CatAddonRowData(string catCode, string catDesc, string addonValue)
        {
            _catCode = catCode;
            _catDesc = catDesc;
            _addonValue = addonValue;
        }

        #region Properties

            public string CatCode
            {
                get {return _catCode;}
                set {_catCode = value;}
            }

            public string CatDescription
            {
                get {return _catDesc;}
                set {_catDesc = value;}
            }

            public string AddonValue
            {
                get {return _addonValue;}
                set {_addonValue = value;}
            }

        #endregion
    }
}
