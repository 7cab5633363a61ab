/*
 * A WinForms page of the valuation writer that edits an estimate's pricing parameters: checkpoint
 * and main price lists, tax jurisdiction, company header, overhead, profit and permit add-ons,
 * and, for commercial or agricultural work, three cards for overhead and profit, permits and
 * architect fees. The public Initialize must run first; it binds the page to the writer, its
 * XVData and its EDPL, then hides or moves cards by project type. LoadData copies values from the
 * estimate's Prm document and the XVData settings into the controls, and SaveData writes changed
 * values back. ValidatePage gathers the per-field checks into one PageErrorInfo chain. Field
 * events report edits through the writer's SetChanged, and the _updating and _readOnly flags keep
 * loading and read-only sessions from doing so.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.UI.EWD;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Core.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.Res;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.MP.Global.Model;
using Ixrerio.Interface;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.PL;
using Core.UI.Extended;
using Ixrerio.UI.Setup;
using Ixrerio.MP.Proj.Presenter.Preferences.Valuation;
using Ixrerio.MP.Proj.Model.Preferences.Valuation;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.ProjPLShared.Model;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.UI.ProjPLShared;
using Ixrerio.UI.Global;
using Ixrerio.MP.Proj.ViewModel;
using Core.MP.Model;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.UI.Proj;
using Core.MP.ViewModel;
using Core.Interface.ITables;
using Core.UI.WPF;

namespace XV.UI
{
    /// <summary>
    /// Derives from XVWriterChild and overrides its LoadData, SaveData, ValidatePage, SetFocus,
    /// ClearData and EndEdit members; the page ID, EDPL and writer delegates are stored in
    /// inherited fields.
    /// </summary>
    public class XVParamInfo : XVWriterChild
    {
        /// <summary>
        /// Stays true until the first SaveData. While it is true and the writer has not yet shown
        /// the results page, the empty price list and empty jurisdiction checks show no error icon,
        /// though ValidatePL(int) still returns the page error.
        /// </summary>
        private bool _firstTime = true;

        private XVWriter _xvWriter;
        /// <summary>
        /// Fetched once from the writer in Initialize; its Settings document is what the
        /// residential checkboxes and the commercial or agricultural cards read and write.
        /// </summary>
        private XVData _xvData;
        /// <summary>
        /// True while Initialize and LoadData fill the controls; every change handler checks it so
        /// that loading values does not report an edit to the writer.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// Set by Initialize, by SetAccessLevel, or from the writer's IsReadOnly each time LoadData
        /// runs; it blocks editing, change reporting and most validation.
        /// </summary>
        private bool _readOnly;
        /// <summary>
        /// Horizontal gap between the permit label and the O&amp;P group box. With the designer
        /// positions it is 199 - 13 = 186 pixels, and the permit and button controls are moved left
        /// by it when the group box is hidden.
        /// </summary>
        private int _offset;
        /// <summary>
        /// True when the estimate's add-ons are not all zero. Without such values the O&amp;P
        /// controls are hidden unless the state allows commercial or agricultural O&amp;P without
        /// values.
        /// </summary>
        private bool _hasOnPValues;

        /// <summary>
        /// Builds the designer controls, makes the cards direct children of the page, passes the
        /// page to LanguageReplacer.Replace and then measures _offset from the resulting positions.
        /// </summary>
        public XVParamInfo()
        {
            InitializeComponent();

            // Add the cards directly to the control so they are not clipped by the parent panel (can't turn off clipping for scroll child panel)
            Controls.Add(_cardPL);
            Controls.Add(_cardONP);
            Controls.Add(_cardPermits);
            Controls.Add(_cardArchFees);
            Controls.Add(_cardAddOns);
            Controls.Add(_cardCoverText);

            Core.UI.LanguageReplacer.Replace(this);

            // Measured here, before Initialize or LoadData can move _lblPermit, so later shifts
            // slide the controls into the space the hidden group box leaves.
            _offset = _lblPermit.Left - _onpGrp.Left;
        }

        /// <summary>
        /// Stores the page ID, subscribes the add-on card controls and the overhead, profit and
        /// permit boxes to their change handlers, and computes the first enabled state. _readOnly
        /// has not been set yet at this point; LoadData applies it later through SetupForReadOnly,
        /// which runs SetControlEnabling again.
        /// </summary>
        private void Initialize(int paramsID)
        {
            _type = paramsID;

            _cbIncludeArchFees.CheckedChanged += _cbIncludeArchFees_CheckedChanged;
            _rbAFUseDefaults.CheckedChanged += _rbAFUseDefaults_CheckedChanged;
            _afDefinition.ValueChanged += _afDefinition_ValueChanged;

            _cbIncludePermits.CheckedChanged += _cbIncludePermits_CheckedChanged;
            _rbPermitsUseDefaults.CheckedChanged += _rbPermitsUseDefaults_CheckedChanged;
            _permitsDefinition.ValueChanged += _permitsDefinition_ValueChanged;

            _cbIncludeONP.CheckedChanged += _cbIncludeONP_CheckedChanged;
            _rbONPUseDefaults.CheckedChanged += _rbONPUseDefaults_CheckedChanged;
            _onpDefinition.ValueChanged += _onpDefinition_ValueChanged;

            // Value changes on these three boxes only report an edit; the values themselves reach
            // the Prm document in SaveData.
            _overhead.ValueChanged += _overhead_ValueChanged;
            _profit.ValueChanged += _profit_ValueChanged;
            _permit.ValueChanged += _permit_ValueChanged;

            SetControlEnabling();
        }


        /// <summary>
        /// Binds the page to a writer and must run before LoadData, which returns early while
        /// _xvWriter is null. It caches the XVData and EDPL, hides the checkpoint price list row,
        /// and adapts the layout: commercial and agricultural projects keep the three add-on cards
        /// and get a compact Add Ons card, other types lose those cards, and only residential
        /// projects keep the pricing options group.
        /// </summary>
        public void Initialize(XVWriter xvWrit, bool readOnly, int paramsID, XVWriterDelegates wrDel)
        {
            Initialize(paramsID);

            // Kept true until the end so that Checked changes made below, such as clearing
            // _cbIncludeONP, report no edit to the writer.
            _updating = true;

            _xvWriter = xvWrit;
            _xvData = xvWrit.GetXVData();

            _readOnly = readOnly;
            _edpl = _xvWriter.GetEDPL();
            _wrDel = wrDel;

            // Read once here; later changes to the add-on amounts do not update this flag.
            _hasOnPValues = !_edpl.ED.IsAddonsAllZero();


            _chkPL.Mask = 20 + "U";
            _pl.Mask = 20 + "U";
            _juris.Mask = 40 + "c";
            _compHeader.Mask = 32 + "U";

            // The checkpoint editor and its label are hidden, yet LoadData, SaveData and
            // ValidatePage still read and check its value.
            _chkPL.Hide();
            _checkPLLbl.Hide();

            if (_xvWriter.IsCommercial || _xvWriter.IsAgricultural)
            {
                LayoutForCmcAg();
            }
            else
            {
                _cardONP.Visible = false;
                _cardPermits.Visible = false;
                _cardArchFees.Visible = false;
            }

            // Non-residential projects drop the pricing options group and shrink the pricing card
            // to 8 pixels below the jurisdiction editor; with designer positions that is 85 + 20 +
            // 8 = 113.
            if (!_xvWriter.IsResidential)
            {
                _groupBoxPricingOptions.Visible = false;
                _cardPL.Height = _juris.Bottom + 8;
            }
            else
            {
                // Residential projects keep the group box but size it to its widest child plus 4
                // pixels, measured from the checkboxes' current Right edges because they auto-size
                // to their text.
                int maxRight = 0;

                foreach (Control ctl in _groupBoxPricingOptions.Controls)
                {
                    if (ctl.Right > maxRight)
                    {
                        maxRight = ctl.Right;
                    }
                }

                _groupBoxPricingOptions.Width = maxRight + 4;
            }


            // With no O&P values and no permission to show O&P without them, O&P is switched off:
            // the card is hidden for commercial or agricultural work, the residential O&P group
            // box is hidden with the remaining add-on controls slid left by _offset, and both
            // commercial O&P settings are cleared.
            if (!_hasOnPValues && !_edpl.ED.Xm8State.IsAvailable(AvailableEnum.AllowCommercialAgOnPWithoutValues))
            {
                if (_xvWriter.IsCommercial || _xvWriter.IsAgricultural)
                {
                    _cbIncludeONP.Checked = false;
                    _cardONP.Visible = false;
                }
                // The shift by _offset is tied to hiding the group box, so the controls move only
                // when the box goes from visible to hidden.
                if (_onpGrp.Visible)
                {
                    _onpGrp.Visible = false;

                    _lblPermit.Left -= _offset;
                    _permit.Left -= _offset;
                    _laborBurdens.Left -= _offset;
                    _salesTaxes.Left -= _offset;
                }
                // These two commercial settings are cleared whatever the project type.
                _xvData.Settings.CmcIncludeOP = false;
                _xvData.Settings.CmcUseOverheadAndProfit = false;
            }

            _updating = false;

        }

        /// <summary>
        /// The overhead, profit, permit and three definition box handlers share one rule: outside
        /// loading and read-only mode they only report an edit, and the edited values reach the
        /// estimate in SaveData or SaveCmcAgValues.
        /// </summary>
        void _profit_ValueChanged(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            _xvWriter.SetChanged();
        }

        void _permit_ValueChanged(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            _xvWriter.SetChanged();
        }

        void _overhead_ValueChanged(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            _xvWriter.SetChanged();
        }

        void _permitsDefinition_ValueChanged(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            _xvWriter.SetChanged();
        }

        void _onpDefinition_ValueChanged(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            _xvWriter.SetChanged();
        }

        void _afDefinition_ValueChanged(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            _xvWriter.SetChanged();
        }

        /// <summary>
        /// Gives focus to the checkpoint price list editor, the first field of the pricing card.
        /// </summary>
        public void SetFocusToFirstField()
        {
            _chkPL.Focus();
        }

        /// <summary>
        /// NONE and READ_ONLY both make the page read-only and any other access type makes it
        /// editable. The flag is applied to the controls at once; a later LoadData replaces it with
        /// the writer's IsReadOnly.
        /// </summary>
        public void SetAccessLevel(AccessType accessRights)
        {
            _readOnly = accessRights == AccessType.NONE || accessRights == AccessType.READ_ONLY;
            SetupForReadOnly();
        }

        /// <summary>
        /// Copies the estimate's parameters into the controls and refreshes _readOnly from the
        /// writer on each call. Residential options come from XVData, commercial or agricultural
        /// card values from LoadCmcAgValues, and other types get O&amp;P and permit values from the
        /// Prm document; IsManHome projects get only the permit amount, at fixed positions.
        /// </summary>
        public override void LoadData()
        {
            if (_xvWriter != null) _readOnly = _xvWriter.IsReadOnly;
            else return;

            _updating = true;

            PrmDoc prmDoc = _edpl.ED.Prm;

            _compHeader.Text = prmDoc.CompanyHeader.Code;
            _chkPL.Text = prmDoc.CheckPointPriceList;
            _pl.Text = prmDoc.PriceList;
            _juris.Text = prmDoc.Jurisdiction;

            // Setting these Checked values raises their handlers, which write the same values back
            // to Settings; _updating stops them from reporting an edit.
            if (_xvWriter.IsResidential)
            {
                _cbUseArchFees.Checked = _xvData.Settings.ResUseArchitectFees;
                _cbOldHomeAssum.Checked = _xvData.Settings.ResUseOldHomeAssumptions;
                _cbFoundationValue.Checked = _xvData.Settings.ResIncludeFoundationValue;
                _cbFootingsValue.Checked = _xvData.Settings.ResIncludeUndergroundFootingsValue;
                _cbDebrisRemoval.Checked = _xvData.Settings.ResIncludeDebrisRemoval;
            }

            if (_xvWriter.IsCommercial || _xvWriter.IsAgricultural)
            {
                LoadCmcAgValues();
            }
            else
            {
                // The IsManHome branch hides the O&P group and places the permit controls at fixed
                // positions rather than shifting by _offset; the numbers equal the designer
                // positions minus 186, for example 344 - 186 = 158.
                if (_xvWriter.IsManHome)
                {
                    _onpGrp.Visible = false;
                    _permit.DoubleVal = prmDoc.PermitsAndFees.GetFirstAmount();

                    // 4002990: The permit controls appear off, even though this is a ManHome project.
                    // Replication Steps: Added a new project, selected Mobile Home work type and 'Create from ProjectWorks', added in SketchWorks, then click on Add On/Add On button. The Location of Permits control is off my couple of pixel from the lable for it.
                    _lblPermit.Left = 13;
                    _permit.Left = 158;
                    _salesTaxes.Left = 259;
                    _laborBurdens.Left = 158;
                }
                else
                {
                    // Other non-commercial types load overhead, profit, the cumulative flag and
                    // the first permits-and-fees amount from Prm.
                    _overhead.DoubleVal = prmDoc.Overhead;
                    _profit.DoubleVal = prmDoc.Profit;
                    _cumONP.Checked = prmDoc.CumulativeOP;
                    _permit.DoubleVal = prmDoc.PermitsAndFees.GetFirstAmount();
                }
            }

            // Applies the freshly read _readOnly flag to every editor once the values are in
            // place.
            SetupForReadOnly();
            _updating = false;
        }

        /// <summary>
        /// Writes the control values back into the estimate under a wait indicator. Each Prm field
        /// is assigned only when it differs from the control, and a changed price list name reopens
        /// the list before the name and its stamp are stored. Residential options go to XVData
        /// settings, the company header is resolved through its table, and commercial or
        /// agricultural card values go through SaveCmcAgValues. The first save clears _firstTime,
        /// which lets the empty-field error icons appear.
        /// </summary>
        public override void SaveData(bool clearPicklists)
        {
            using (WaitIndicator wait = new WaitIndicator())
            {
                // save the checkpoint price list
                string chkPriceList = _chkPL.UnmaskedText;
                EstData ed = _edpl.ED;
                if (chkPriceList != ed.Prm.CheckPointPriceList)
                {
                    ed.Prm.CheckPointPriceList = chkPriceList;
                    // A changed checkpoint name is opened through EDPL.OpenPL and replaces the
                    // EDPL's checkpoint PriceList object.
                    _edpl.CheckPointPL = new PriceList(EDPL.OpenPL(chkPriceList, ed.Xm8State));
                }

                // save the price list
                string priceList = _pl.UnmaskedText;
                if (priceList != ed.Prm.PriceList)
                {
                    // The list is opened with the stored filter selection; the name is stored
                    // either way, but the assignment stamp is copied only when opening succeeded.
                    _edpl.PL = _edpl.BaseXactOpenPl(priceList, ed.Prm.PLFilterSelection);
                    ed.Prm.PriceList = priceList;
                    if (_edpl.PL != null) ed.Prm.PLStamp = _edpl.PL.PLDoc.PLInfo.AssignmentStamp;
                }

                // save the jurisdiction
                string juris = _juris.UnmaskedText;
                // SaveJuris can reset sales taxes from the price list, so it is called only when
                // the jurisdiction text differs from the stored one.
                if (ed.Prm.Jurisdiction != juris) SaveJuris(juris);

                if (ed.Prm.Overhead != _overhead.DoubleVal) ed.Prm.Overhead = _overhead.DoubleVal;
                if (ed.Prm.Profit != _profit.DoubleVal) ed.Prm.Profit = _profit.DoubleVal;
                if (ed.Prm.CumulativeOP != _cumONP.Checked) ed.Prm.CumulativeOP = _cumONP.Checked;

                // save the permit amount
                if (ed.Prm.PermitsAndFees.GetFirstAmount() != _permit.DoubleVal) ed.Prm.PermitsAndFees.SetFirstAmount(_permit.DoubleVal, null);

                if (_xvWriter.IsResidential)
                {
                    _xvData.Settings.ResUseArchitectFees = _cbUseArchFees.Checked;
                    _xvData.Settings.ResUseOldHomeAssumptions = _cbOldHomeAssum.Checked;
                    _xvData.Settings.ResIncludeFoundationValue = _cbFoundationValue.Checked;
                    _xvData.Settings.ResIncludeUndergroundFootingsValue = _cbFootingsValue.Checked;
                    _xvData.Settings.ResIncludeDebrisRemoval = _cbDebrisRemoval.Checked;
                }

                // check if we had an illegal address that got cleared out
                string compHeader = _compHeader.UnmaskedText;
                // An empty field that differs from the stored code means the header was cleared:
                // references held by the old header are removed and an empty CompanyHeaderDoc
                // takes its place.
                if (compHeader != ed.Prm.CompanyHeader.Code && _compHeader.Text.Length == 0)
                {
                    ed.Prm.CompanyHeader.RemoveAllExternalReferences();
                    ed.Prm.CompanyHeader = new CompanyHeaderDoc();
                }
                else
                {
                    // Otherwise the typed code is looked up in the table's profile. A miss drops
                    // the old header's references and stores an empty document, so an unknown code
                    // is not kept; a hit stores the fetched document even when the code is
                    // unchanged.
                    ICompanyHeader companyHdrTable = ed.Xm8Tables.CompanyHeader;
                    CompanyHeaderDoc companyHdrDoc;
                    if (!companyHdrTable.Get(companyHdrTable.Profile, _compHeader.Text, out companyHdrDoc))
                    {
                        ed.Prm.CompanyHeader.RemoveAllExternalReferences();
                        companyHdrDoc = new CompanyHeaderDoc();
                    }

                    ed.Prm.CompanyHeader = companyHdrDoc;
                }

                if (_xvWriter.IsCommercial || _xvWriter.IsAgricultural)
                {
                    SaveCmcAgValues();
                }

                if (_firstTime) _firstTime = false;
            }
        }

        /// <summary>
        /// Read-only pages report nothing. The page ID is picked by project type and stays -1 when
        /// none of the type flags is set; the four field checks then run in order and their results
        /// are chained, so the returned object is the first error found with later ones added to
        /// it, or null when all pass.
        /// </summary>
        public override PageErrorInfo ValidatePage()
        {
            if (_readOnly) return null;

            int pageID = -1;

            if (_xvWriter.IsResidential || _xvWriter.IsCondoBWI)
            {
                if (_xvWriter.CurrentModeIsInterview)
                    pageID = 11;
                else
                    pageID = 19;
            }
            else if (_xvWriter.IsAgricultural)
            {
                pageID = 7;
            }
            else if (_xvWriter.IsCommercial)
            {
                pageID = 7;
            }
            else if (_xvWriter.IsCondoAB)
            {
                pageID = 3;
            }
            else if (_xvWriter.IsManHome)
            {
                pageID = 3;
            }

            int id = pageID;

            PageErrorInfo info = ValidateChkPL(id);
            info = AddPageErrorInfo(info, ValidatePL(id));
            info = AddPageErrorInfo(info, ValidateJuris(id));
            info = AddPageErrorInfo(info, ValidateCompanyHeader(id));

            return info;
        }

        /// <summary>
        /// Merges one field's result into the running chain: a null section changes nothing, the
        /// first non-null section becomes the head and later ones are added to its list. For
        /// example, results null, A, null, B give A with B added.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, PageErrorInfo section)
        {
            if (section != null)
            {
                if (info == null) info = section;
                else info.AddToList(section);
            }

            return info;
        }

        public override void SetFocus()
        {
            SetFocusToFirstField();
        }

        public override void ClearData()
        {
        }

        /// <summary>
        /// Write-only; replaces the page ID that Initialize stored in _type.
        /// </summary>
        public int PageID { set { _type = value; } }

        /// <summary>
        /// Save the jurisdiction value to the estimate. If it changes, the sales tax rates are resetted to the PL defaults.
        /// </summary>
        /// <param name="juris">New juris value</param>
        private void SaveJuris(string juris)
        {
            // Does nothing without an EDPL or when the value is unchanged. The new name is stored
            // first, and the writer is told of the edit outside loading and read-only mode whether
            // or not taxes were reset.
            if (_edpl != null)
            {
                EstData ed = _edpl.ED;
                PriceList pl = _edpl.PL;
                if (ed.Prm.Jurisdiction != juris)
                {
                    string oldjuris = ed.Prm.Jurisdiction;
                    ed.Prm.Jurisdiction = juris;
                    // NoJurisdiction is recomputed from the price list state, not from the new
                    // name: true when the estimate has no price list code, no open list, or a list
                    // without jurisdictions.
                    ed.Prm.NoJurisdiction = ed.PLCode.Length == 0 || pl == null || pl.PLDoc.Jurisdictions.Count == 0;
                    if (pl != null)
                    {
                        JurisdictionDoc jurisdictionDoc;
                        // Sales taxes are reset from the list and the change written to the audit
                        // trail only when the name exists in the list, is empty, or is the none
                        // string; an unknown name is stored without either.
                        if (pl.PLDoc.Jurisdictions.Get(juris, out jurisdictionDoc) ||
                            juris.Length == 0 || juris == Strings.NoneString)
                        {
                            _edpl.SetSalesTaxesFromPL(pl, true);
                            ed.ProjectAuditTrailFromTo(AuditType.PrmTaxJurisdiction, oldjuris, juris, "", "", "");
                        }
                    }
                    if (!_updating && !_readOnly) _xvWriter.SetChanged();
                }
            }
        }

        /// <summary>
        /// The six include and use-defaults handlers report an edit when editing is live and
        /// recompute enabling, since each checkbox or radio gates the controls after it in its
        /// card.
        /// </summary>
        private void _rbPermitsUseDefaults_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
            SetControlEnabling();
        }

        private void _cbIncludePermits_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
            SetControlEnabling();
        }

        private void _rbONPUseDefaults_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
            SetControlEnabling();
        }

        private void _cbIncludeONP_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
            SetControlEnabling();
        }

        private void _rbAFUseDefaults_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
            SetControlEnabling();
        }

        private void _cbIncludeArchFees_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
            SetControlEnabling();
        }

        #region Pricing

        /// <summary>
        /// If the price list editor was changed try to open it and populate the jurisdiction editor with the appropriate values.
        /// </summary>
        private void _chkPL_Leave(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            // Only reports an edit when the unmasked name differs from the stored checkpoint list;
            // the name itself is stored later in SaveData.
            string chkPriceList = _chkPL.UnmaskedText;

            //ok to set up variables since it will not get hit if each is null (no point in doing unnecessary work in the null case)
            if (_edpl != null &&
                chkPriceList != _edpl.ED.Prm.CheckPointPriceList && !_updating && !_readOnly)
            {
                _xvWriter.SetChanged();
            }
        }

        /// <summary>
        /// Together with _plClicked, records which editor's button opened the shared price list
        /// dialog so SelectPLClosed knows which field gets the chosen name.
        /// </summary>
        private bool _chkPLClicked = false;

        /// <summary>
        /// Opens the price list picker for the checkpoint field. The choice is locked on read-only
        /// pages and on assignments whose stamp is non-empty and not "CHECKPOINT"; assignments also
        /// get the restricted search. The field's current text is passed to the view model in a
        /// one-item list.
        /// </summary>
        private void _chkPL_SmartListButtonClick(object sender, EventArgs e)
        {
            _chkPLClicked = true;

            SelectPLFlags flags = SelectPLFlags.ValidPrice | SelectPLFlags.ValidChkPoint;

            EstData ed = _edpl.ED;

            if (_readOnly || ((ed.Info.IsAsgn && ed.Info.Stamp.Length > 0 && ed.Info.Stamp != "CHECKPOINT")))
            {
                flags |= SelectPLFlags.PriceLocked;
            }

            SelectPLViewModel viewModel = new SelectPLViewModel(ed.Xm8State, flags, new List<string>() { _chkPL.Text },
                                                                     _edpl.PriceListProfileFilter,
                                                                     (ed.Info.IsAsgn ? PLSelectionRestriction.AccessibilityRestrictionSearch : PLSelectionRestriction.None));
            viewModel.DialogClosing += SelectPLClosed;

            var dialog = new SelectPLView();
            dialog.SetOwner(this);
            dialog.Initialize(viewModel);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Handles the close of either price list dialog. On OK, the first selected row's name, or
        /// an empty string when no row was selected, goes to the field whose button opened the
        /// dialog. At the end the handler detaches itself and asks the view model to free its
        /// memory.
        /// </summary>
        private void SelectPLClosed(DialogSmartListViewModelBase<PriceListRow> viewModel)
        {
            if (viewModel.DialogResult)
            {
                string primaryKeyString = string.Empty;
                var selected = viewModel.SelectedRows;
                if (selected != null && selected.Count > 0)
                {
                    primaryKeyString = ((PriceListRow)selected[0]).Name;
                }

                if (_chkPLClicked)
                {
                    _chkPL.Text = primaryKeyString;
                    _chkPL.SelectAll();
                    string validationMessage;
                    // ChangeChkPntPriceList reports a refused name through validationMessage; the
                    // field keeps the chosen text after the warning.
                    if (!_edpl.ChangeChkPntPriceList(primaryKeyString, out validationMessage))
                    {
                        MessageBoxOld.Warning(this, validationMessage);
                    }

                    // Always set changed to force full estimate update when PL changes. This is so eave accessories values are updated.
                    if (!_updating && !_readOnly) _xvWriter.SetChanged();
                }
                else if (_plClicked)
                {
                    _pl.Text = primaryKeyString;
                    _pl.SelectAll();
                    bool cancelPriceListChange;
                    // ChangePriceList can cancel the change through cancelPriceListChange, in
                    // which case nothing below runs.
                    WriterPrmWin.ChangePriceList(_edpl, primaryKeyString, _wrDel, ParentForm, out cancelPriceListChange);
                    if (cancelPriceListChange)
                    {
                        return;
                    }



                    EstData ed = _edpl.ED;
                    PriceList pl = _edpl.PL;
                    // Here the list is opened with an empty filter; the name, stamp, trade refresh
                    // and Changed flag apply only when opening succeeds.
                    pl = _edpl.BaseXactOpenPl(primaryKeyString, "");
                    if (pl != null)
                    {
                        ed.Prm.PriceList = primaryKeyString;
                        ed.Prm.PLStamp = pl.PLDoc.PLInfo.AssignmentStamp;
                        _edpl.TradesModified("");
                        _edpl.ED.Changed = true;
                    }

                    // CheckJuris enables or clears the jurisdiction editor to suit the newly
                    // opened list, and the checkpoint field is then refreshed from Prm.
                    CheckJuris();

                    _chkPL.Text = ed.Prm.CheckPointPriceList;

                    if (!_updating && !_readOnly) _xvWriter.SetChanged();
                }

                _chkPLClicked = false;
                _plClicked = false;
            }

            viewModel.DialogClosing -= SelectPLClosed;
            viewModel.CleanUpMemory();
        }

        /// <summary>
        /// Unmasked text has changed so we should validate.
        /// </summary>
        private void _chkPL_TextChanged(object sender, EventArgs e)
        {
            ValidateChkPL();
        }

        /// <summary>
        /// If the price list editor was changed try to open it and populate the jurisdiction editor with the appropriate values.
        /// </summary>
        private void _pl_Leave(object sender, EventArgs e)
        {
            // Runs when the price list editor loses focus. A changed name may be cancelled by
            // ChangePriceList; otherwise the list is opened, and a name that fails to open empties
            // the field instead of being stored. The jurisdiction editor and checkpoint field are
            // refreshed afterwards.
            if (_edpl == null || _updating || _readOnly) return;

            string priceList = _pl.UnmaskedText;
            EstData ed = _edpl.ED;
            PriceList pl = _edpl.PL;
            if (priceList != ed.Prm.PriceList)
            {
                bool cancelPriceListChange;
                WriterPrmWin.ChangePriceList(_edpl, priceList, _wrDel, ParentForm, out cancelPriceListChange);
                if (cancelPriceListChange)
                {
                    return;
                }


                pl = _edpl.BaseXactOpenPl(priceList, ed.Prm.PLFilterSelection);
                if (pl != null)
                {
                    ed.Prm.PriceList = priceList;
                    ed.Prm.PLStamp = pl.PLDoc.PLInfo.AssignmentStamp;
                    ed.Changed = true;
                }
                else
                {
                    _pl.Text = "";
                }

                CheckJuris();

                _chkPL.Text = ed.Prm.CheckPointPriceList;

                if (!_updating && !_readOnly) _xvWriter.SetChanged();
            }
        }

        /// <summary>
        /// Follows ActiveControl down through nested containers to the innermost focused control,
        /// stopping at a SmartComboBox so the combo itself is returned rather than its inner child;
        /// null when nothing is active.
        /// </summary>
        private Control GetActiveControl()
        {
            Control lastActive = ActiveControl;

            while (lastActive is IContainerControl && !(lastActive is SmartComboBox)) // Unwrap ContainerControl for all but SmartList fields
            {
                lastActive = ((IContainerControl)lastActive).ActiveControl;
            }
            return lastActive;
        }
        
        /// <summary>
        /// After the base EndEdit, focus goes to the price list label and then back to the
        /// innermost active control, if there is one; the method returns true in every case.
        /// </summary>
        public override bool EndEdit()
        {
            base.EndEdit();
            
            Control lastActive = GetActiveControl();
            if (lastActive != null)
            {
                _plLbl.Focus();
                lastActive.Focus();
            }

            return true;
        }

        private bool _plClicked = false;

        /// <summary>
        /// Same picker as the checkpoint button, but the choice is locked only on read-only pages
        /// and the unmasked text is passed as the current name.
        /// </summary>
        private void _pl_SmartListButtonClick(object sender, EventArgs e)
        {
            _plClicked = true;
            SelectPLFlags flags = SelectPLFlags.ValidPrice | SelectPLFlags.ValidChkPoint;

            EstData ed = _edpl.ED;
            if (_readOnly)
            {
                flags |= SelectPLFlags.PriceLocked;
            }
            SelectPLViewModel viewModel = new SelectPLViewModel(ed.Xm8State, flags, new List<string> { _pl.UnmaskedText },
                                                                     _edpl.PriceListProfileFilter,
                                                                     ed.Info.IsAsgn ? PLSelectionRestriction.AccessibilityRestrictionSearch : PLSelectionRestriction.None);
            viewModel.DialogClosing += SelectPLClosed;

            var dialog = new SelectPLView();
            dialog.SetOwner(this);
            dialog.Initialize(viewModel);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Unmasked text has changed so we should validate.
        /// </summary>
        private void _pl_TextChanged(object sender, EventArgs e)
        {
            // The jurisdiction editor's enabled state depends on whether the price list text is
            // empty, so enabling is recomputed on each text change.
            ValidatePL();

            SetControlEnabling();
        }

        /// <summary>
        /// Save the jurisdiction value whenever the control is left.
        /// </summary>
        private void _juris_Leave(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            string juris = _juris.UnmaskedText;

            SaveJuris(juris);
        }

        /// <summary>
        /// Call up the tax jurisdiction selector to change the internally stored jurisidictions list in the estdata class.
        /// </summary>
        private void _juris_SmartListButtonClick(object sender, EventArgs e)
        {
            // The jurisdiction picker needs an open price list and does nothing without one. On OK
            // the field shows the list's SmartFieldText while SaveJuris receives its Text, and the
            // auto-complete callback is attached again.
            if (_edpl.PL == null) return;

            Core.MP.Model.SmartListModel.SLFlags flags = Core.MP.Model.SmartListModel.SLFlags.ManualOrder;
            if (_readOnly) flags |= Core.MP.Model.SmartListModel.SLFlags.DisablePrint;
            var model = new TaxJurisdictionSLModel(_edpl, _edpl.ED.Xm8State, _edpl.PL.PLDoc.PLInfo.Name, null, null, null, flags);
            var presenter = new TaxJurisdictionSLPresenter(model);
            var view = new TaxJurisdictionSLView();
            view.SetOwner(this);
            view.Initialize(presenter);
            view.ShowDialog();

            if (model.DialogResult == Core.MP.Model.Result.OK)
            {
                JurisdictionList jurisList = model.Jurisdictions;
                _juris.Text = jurisList.SmartFieldText;
                _juris.SelectAll();

                SaveJuris(jurisList.Text);

                // SaveJuris already reports an edit when the name changed; this call reports one
                // even when it did not.
                if (!_updating && !_readOnly) _xvWriter.SetChanged();

                _juris.AutoCompleteValuesCallback = GetTaxJurisAutoCompleteValues;
            }

            // Called whether or not the dialog returned OK.
            model.CleanUpMemory();
        }

        /// <summary>
        /// Validate the unmasked text.
        /// </summary>
        private void _juris_TextChanged(object sender, EventArgs e)
        {
            ValidateJuris();
        }

        /// <summary>
        /// Unlike the other add-on boxes, the cumulative O&amp;P flag is written to Prm at once;
        /// SaveData compares again and finds nothing left to write.
        /// </summary>
        private void _cumOP_CheckedChanged(object sender, EventArgs e)
        {
            if (_updating || _readOnly) return;

            if (_edpl.ED.Prm.CumulativeOP != _cumONP.Checked)
            {
                _edpl.ED.Prm.CumulativeOP = _cumONP.Checked;
                if (!_updating && !_readOnly) _xvWriter.SetChanged();
            }
        }

        /// <summary>
        /// The five residential option handlers write their flag to XVData settings even while
        /// _updating, so values loaded by LoadData are written back unchanged; only the edit report
        /// is suppressed.
        /// </summary>
        private void _cbUseArchFees_CheckedChanged(object sender, EventArgs e)
        {
            _xvData.Settings.ResUseArchitectFees = _cbUseArchFees.Checked;
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
        }

        private void _cbOldHomeAssum_CheckedChanged(object sender, EventArgs e)
        {
            _xvData.Settings.ResUseOldHomeAssumptions = _cbOldHomeAssum.Checked;
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
        }

        private void _cbFoundationValue_CheckedChanged(object sender, EventArgs e)
        {
            _xvData.Settings.ResIncludeFoundationValue = _cbFoundationValue.Checked;
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
        }

        private void _cbFootingsValue_CheckedChanged(object sender, EventArgs e)
        {
            _xvData.Settings.ResIncludeUndergroundFootingsValue = _cbFootingsValue.Checked;
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
        }

        private void _cbDebrisRemoval_CheckedChanged(object sender, EventArgs e)
        {
            _xvData.Settings.ResIncludeDebrisRemoval = _cbDebrisRemoval.Checked;
            if (!_updating && !_readOnly) _xvWriter.SetChanged();
        }
        #endregion

        #region Cover Text

        /// <summary>
        /// Applies the company header when the editor loses focus, by the same rules as SaveData: a
        /// cleared field stores an empty header, an unknown code stores an empty header after
        /// dropping the old one's references, and a known code stores the fetched document. Every
        /// path past the guard reports an edit, even when the code matches the stored one.
        /// </summary>
        private void _compHeader_Leave(object sender, EventArgs e)
        {
            if (_updating || _readOnly || _edpl == null) return;

            EstData ed = _edpl.ED;
            string compHeader = _compHeader.UnmaskedText;
            if (compHeader != ed.Prm.CompanyHeader.Code &&
                _compHeader.Text.Length == 0)
            {
                ed.Prm.CompanyHeader.RemoveAllExternalReferences();
                ed.Prm.CompanyHeader = new CompanyHeaderDoc();
                _xvWriter.SetChanged();
                return;
            }

            ICompanyHeader companyHdrTable = ed.Xm8Tables.CompanyHeader;
            CompanyHeaderDoc companyHdrDoc;
            if (!companyHdrTable.Get(companyHdrTable.Profile, _compHeader.Text, out companyHdrDoc))
            {
                ed.Prm.CompanyHeader.RemoveAllExternalReferences();
                companyHdrDoc = new CompanyHeaderDoc();
            }

            ed.Prm.CompanyHeader = companyHdrDoc;
            _xvWriter.SetChanged();
        }

        /// <summary>
        /// Opens the paged company header list in a 500 by 350 dialog, limited to profiles that
        /// allow company headers and given the active profile in a one-item list; the result
        /// arrives in HandleCompanyHeaderFinished.
        /// </summary>
        private void _compHeader_SmartListButtonClick(object sender, EventArgs e)
        {
            var xm8State = _edpl.ED.Xm8State;

            Dictionary<string, string> globalProfile = new Dictionary<string, string>(1);
            foreach (var profile in xm8State.CoreTables.GetValidProfileRecs())
            {
                ProfileRecord nextProfile = profile.Profile;
                if (nextProfile.Code == xm8State.ProfileCode)
                {
                    globalProfile.Add(nextProfile.Code, nextProfile.Name);
                    break;
                }
            }
            if (globalProfile.Count == 0)
            {
                //just in case...
                globalProfile.Add(string.Empty, string.Empty);
            }

            string activeProfile = xm8State.ProfileCode;
            var filteredProfiles = xm8State.GetProfilesWithAvailable(AvailableEnum.AllowCompanyHeaders);
            var model = new Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel(xm8State,
                                                                                 new HashSet<string>(filteredProfiles),
                                                                                 new List<string> { activeProfile });
            model.IsDialog = true;
            model.ViewModelFinished += HandleCompanyHeaderFinished;

            var dialog = ViewDialogExtensions.CreateSmartListDialog<CompanyHeaderPagedSLView, Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel, CompanyHeaderPagedSlRow>
                (null, model, 500, 350, RS.COMPANY_HEADER);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Detaches itself from the view model, then turns a none choice into an empty row, which
        /// clears the header, or applies the first selected row; when neither holds, nothing
        /// changes.
        /// </summary>
        private void HandleCompanyHeaderFinished(object sender, SmartListFinishedEventArgs<CompanyHeaderPagedSlRow> e)
        {
            Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel viewModel = sender as Ixrerio.MP.Global.ViewModel.CompanyHeaderSLViewModel;
            if (viewModel != null)
            {
                viewModel.ViewModelFinished -= HandleCompanyHeaderFinished;
            }

            if (e.WasNoneSelected)
            {
                CompHeadSLPresenterCompanyHeaderRowSelected(new CompanyHeaderPagedSlRow(null, null, null, null));
            }
            else if (e.SelectedRows != null)
            {
                CompHeadSLPresenterCompanyHeaderRowSelected(e.SelectedRows.First());
            }
        }

        /// <summary>
        /// A row with a code is looked up in its own profile and applied only when found, so an
        /// unknown row leaves the field and estimate as they were. A row without a code stores an
        /// empty header without the reference removal that SaveData performs.
        /// </summary>
        private void CompHeadSLPresenterCompanyHeaderRowSelected(CompanyHeaderPagedSlRow row)
        {
            var ed = _edpl.ED;

            if (!string.IsNullOrEmpty(row.Code))
            {
                ICompanyHeader companyHdrTable = ed.Xm8State.Xm8Tables.CompanyHeader;
                CompanyHeaderDoc companyHdrDoc;
                if (companyHdrTable.Get(row.ProfileCode, row.Code, out companyHdrDoc))
                {
                    ed.Prm.CompanyHeader = companyHdrDoc;
                    _compHeader.Text = row.Code;
                    _compHeader.SelectAll();
                    if (!_updating && !_readOnly) _xvWriter.SetChanged();
                    _compHeader.AutoCompleteValuesCallback = GetCHAutoCompleteValues;
                }
            }
            else
            {
                ed.Prm.CompanyHeader = new CompanyHeaderDoc();
                _compHeader.Text = string.Empty;
                if (!_updating && !_readOnly) _xvWriter.SetChanged();
                _compHeader.AutoCompleteValuesCallback = GetCHAutoCompleteValues;
            }
        }

        private void _compHeader_TextChanged(object sender, EventArgs e)
        {
            ValidateCompanyHeader();
        }

        #endregion

        #region Add Ons

        /// <summary>
        /// Sums burden taxes across contractor labor components, stopping after the first component
        /// that has any; for components with 0, 2 and 5 burdens the loop stops at the second with a
        /// count of 2. With no burdens it warns and returns; otherwise it opens the labor burden
        /// dialog and reports an edit on OK.
        /// </summary>
        private void _lbrBurdens_Click(object sender, EventArgs e)
        {
            Ixrerio.Data.ProjDoc.ComponentDoc comp;
            int burdenCount = 0;
            ContractorLabComponentsDoc contractorLabComponents = _edpl.ED.Components.ContractorLabComponents;
            if (contractorLabComponents.GetFirst(out comp))
            {
                do
                {
                    burdenCount += comp.BurdenTaxes.Count;
                } while (burdenCount == 0 && contractorLabComponents.GetNext(ref comp));
            }
            if (burdenCount == 0)
            {
                MessageBoxOld.WarningNoParent(RS.EWD2_NO_LABOR_BURDENS_V);
                return;
            }

            using (EstLaborBurden macro = new EstLaborBurden())
            {
                macro.Initialize(_edpl.ED);
                if (macro.ShowDialog(this) == DialogResult.OK)
                    if (!_updating && !_readOnly) _xvWriter.SetChanged();
            }
        }

        /// <summary>
        /// Sales taxes count as read-only when the page is read-only or the state lacks
        /// AllowSalesTaxes; then an estimate without taxes gets a warning instead of the dialog.
        /// </summary>
        private void _salesTaxes_Click(object sender, EventArgs e)
        {
            bool readOnly = _readOnly || !(_edpl.ED.Xm8State.IsAvailable(AvailableEnum.AllowSalesTaxes));
            if (readOnly && _edpl.ED.SalesTaxes.Count == 0)
            {
                MessageBoxOld.WarningNoParent(RS.EWD2_NO_SALES_TAXES);
                return;
            }

            EstimateSalesTaxModel model = new EstimateSalesTaxModel(_edpl);
            _salesTaxPresenter = new EstimateSalesTaxPresenter(model);
            _salesTaxPresenter.WindowClosedEvent += SalesTaxClosed;

            EstimateSalesTax view = new EstimateSalesTax();
            view.SetOwner(this);
            view.ShowDialog(_salesTaxPresenter);
        }

        /// <summary>
        /// Held in a field so SalesTaxClosed can read the dialog result and detach from the
        /// presenter that raised the event.
        /// </summary>
        private EstimateSalesTaxPresenter _salesTaxPresenter;

        /// <summary>
        /// Reports an edit only for a true dialog result outside loading and read-only mode; a null
        /// or false result changes nothing.
        /// </summary>
        private void SalesTaxClosed(EstimateSalesTaxModel model)
        {
            _salesTaxPresenter.WindowClosedEvent -= SalesTaxClosed;
            if (_salesTaxPresenter.DialogResult.HasValue)
            {
                if (_salesTaxPresenter.DialogResult.Value && !_updating && !_readOnly) _xvWriter.SetChanged();
            }
        }

        #endregion

        /// <summary>
        /// Every time a control is entered set the focus section to this form.
        /// </summary>
        private void FieldEntry(object sender, EventArgs e)
        {
            _xvWriter.FocusSection = this;
        }

        #region View Schedules

        private delegate void PresenterClosed();

        /// <summary>
        /// Raised by CleanUpPresenter, which clears all subscribers after invoking them.
        /// </summary>
        private event PresenterClosed PresenterClosedEvent;
        
        /// <summary>
        /// Shows the O&amp;P schedule, reading the agricultural schedule for agricultural projects
        /// and the commercial one otherwise. Each entry is copied into an OverheadAndProfit item
        /// with its beginning amount, end amount and rate, and the second list passed to the model
        /// stays empty. An entry that is not an XTOverheadAndProfitDoc makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void _btnONPView_Click(object sender, EventArgs e)
        {
            List<ValuationPricingSchedule> commPricingSchedule = new List<ValuationPricingSchedule>();
            List<ValuationPricingSchedule> bpPricingSchedule = new List<ValuationPricingSchedule>();

            XTSettingsDoc settingsDoc = _xvWriter.GetXVData().Settings;

            List<XTPricingScheduleDoc> ohpList;
            if (_xvWriter.IsAgricultural)
            {
                ohpList = settingsDoc.AgrOverheadAndProfitsSchedule;
            }
            else
            {
                ohpList = settingsDoc.CmcOverheadAndProfitsSchedule;
            }

            int count = ohpList.Count;
            for (int i = 0; i < count; i++)
            {
                // Cast the generic type to our subclass
                XTOverheadAndProfitDoc doc = (XTOverheadAndProfitDoc)ohpList[i];
                // Create a platform specific object to use in the view.
                var item = new OverheadAndProfit
                {
                    beginningAmount = doc.BeginningAmount,
                    endingAmount = doc.EndAmount,
                    percentageRate = doc.PercentageRate
                };
                commPricingSchedule.Add(item);
            }

            EldaVioScheduleModel model = new EldaVioScheduleModel(
                commPricingSchedule,
                bpPricingSchedule,
                EldaVioScheduleType.OverheadAndProfit,
                true); // Quantities are disabled for valuation

            EldaVioSchedulePresenter presenter = new EldaVioSchedulePresenter(model);
            EldaVioScheduleDialogView view = new EldaVioScheduleDialogView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        /// <summary>
        /// Same pattern as the O&amp;P view for the permits schedule, copying each XTPermitDoc into
        /// a Permit item for a Permits-type dialog.
        /// </summary>
        private void _btnPermitsView_Click(object sender, EventArgs e)
        {
            List<ValuationPricingSchedule> commPricingSchedule = new List<ValuationPricingSchedule>();
            List<ValuationPricingSchedule> bpPricingSchedule = new List<ValuationPricingSchedule>();

            XTSettingsDoc settingsDoc = _xvWriter.GetXVData().Settings;

            List<XTPricingScheduleDoc> permsList;
            if (_xvWriter.IsAgricultural)
            {
                permsList = settingsDoc.AgrPermitsSchedule;
            }
            else
            {
                permsList = settingsDoc.CmcPermitsSchedule;
            }

            int count = permsList.Count;
            for (int i = 0; i < count; i++)
            {
                // Cast the generic type to our subclass
                XTPermitDoc doc = (XTPermitDoc)permsList[i];
                // Create a platform specific object to use in the view.
                var item = new Permit
                {
                    beginningAmount = doc.BeginningAmount,
                    endingAmount = doc.EndAmount,
                    percentageRate = doc.PercentageRate
                };
                commPricingSchedule.Add(item);
            }

            EldaVioScheduleModel model = new EldaVioScheduleModel(
                commPricingSchedule,
                bpPricingSchedule,
                EldaVioScheduleType.Permits,
                true); // Quantities are disabled for valuation

            EldaVioSchedulePresenter presenter = new EldaVioSchedulePresenter(model);
            EldaVioScheduleDialogView view = new EldaVioScheduleDialogView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        /// <summary>
        /// Same pattern again for architect fees, copying each XTArchitectFeeDoc into an
        /// ArchitectFee item.
        /// </summary>
        private void _btnAFView_Click(object sender, EventArgs e)
        {
            List<ValuationPricingSchedule> commPricingSchedule = new List<ValuationPricingSchedule>();
            List<ValuationPricingSchedule> bpPricingSchedule = new List<ValuationPricingSchedule>();

            XTSettingsDoc settingsDoc = _xvWriter.GetXVData().Settings;

            List<XTPricingScheduleDoc> archFeeList;
            if (_xvWriter.IsAgricultural)
            {
                archFeeList = settingsDoc.AgrArchitectFeesSchedule;
            }
            else
            {
                archFeeList = settingsDoc.CmcArchitectFeesSchedule;
            }

            int count = archFeeList.Count;
            for (int i = 0; i < count; i++)
            {
                // Cast the generic type to our subclass
                XTArchitectFeeDoc doc = (XTArchitectFeeDoc)archFeeList[i];
                // Create a platform specific object to use in the view.
                var item = new ArchitectFee
                {
                    beginningAmount = doc.BeginningAmount,
                    endingAmount = doc.EndAmount,
                    percentageRate = doc.PercentageRate
                };
                commPricingSchedule.Add(item);
            }

            EldaVioScheduleModel model = new EldaVioScheduleModel(
                commPricingSchedule,
                bpPricingSchedule,
                EldaVioScheduleType.ArchitectFees,
                true); // Quantities are disabled for valuation

            EldaVioSchedulePresenter presenter = new EldaVioSchedulePresenter(model);
            EldaVioScheduleDialogView view = new EldaVioScheduleDialogView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }
        #endregion

        #region Help Methods

        /// <summary>
        /// Recomputes enabling for the three add-on cards with one cascade: the include checkbox is
        /// editable unless read-only, both radios need the checkbox ticked, the View button needs
        /// Use Defaults and the percentage box needs Define. For example, Include Permits ticked
        /// with Use Defaults selected enables both radios and View but not the permits box. The
        /// jurisdiction editor is enabled whenever the price list text is non-empty, read-only or
        /// not.
        /// </summary>
        private void SetControlEnabling()
        {
            _cbIncludeONP.Enabled = !_readOnly;
            _rbONPUseDefaults.Enabled = _cbIncludeONP.Checked && !_readOnly;
            _rbONPDefine.Enabled = _cbIncludeONP.Checked && !_readOnly;
            _btnONPView.Enabled = _cbIncludeONP.Checked && _rbONPUseDefaults.Checked && !_readOnly;
            _onpDefinition.Enabled = _cbIncludeONP.Checked && _rbONPDefine.Checked && !_readOnly;

            _cbIncludePermits.Enabled = !_readOnly;
            _rbPermitsUseDefaults.Enabled = _cbIncludePermits.Checked && !_readOnly;
            _rbPermitsDefine.Enabled = _cbIncludePermits.Checked && !_readOnly;
            _btnPermitsView.Enabled = _cbIncludePermits.Checked && _rbPermitsUseDefaults.Checked && !_readOnly;
            _permitsDefinition.Enabled = _cbIncludePermits.Checked && _rbPermitsDefine.Checked && !_readOnly;

            _cbIncludeArchFees.Enabled = !_readOnly;
            _rbAFUseDefaults.Enabled = _cbIncludeArchFees.Checked && !_readOnly;
            _rbAFDefine.Enabled = _cbIncludeArchFees.Checked && !_readOnly;
            _btnAFView.Enabled = _cbIncludeArchFees.Checked && _rbAFUseDefaults.Checked && !_readOnly;
            _afDefinition.Enabled = _cbIncludeArchFees.Checked && _rbAFDefine.Checked && !_readOnly;

            _juris.Enabled = _pl.UnmaskedText.Length > 0;
        }

        /// <summary>
        /// Checks the jurisdiction against the price list data and enables or disables it as appopriate.
        /// </summary>
        private void CheckJuris()
        {
            // With no price list text or no open list the editor is disabled, removed from the tab
            // order and emptied. Otherwise the stored jurisdiction is shown and kept only if
            // ValidateJuris accepts it.
            if (_pl.UnmaskedText.Length == 0 || _edpl.PL == null)
            {
                _juris.Enabled = false;
                _juris.TabStop = false;
                _juris.Text = string.Empty;
            }
            else
            {
                _juris.Enabled = true;
                _juris.TabStop = true;
                _juris.ReadOnly = _readOnly;

                _juris.Text = _edpl.ED.Prm.Jurisdiction;
                if (!ValidateJuris())
                {
                    _juris.Text = string.Empty;
                }

                _juris.AutoCompleteValuesCallback = GetTaxJurisAutoCompleteValues;
            }
        }

        /// <summary>
        /// The bool validators set or clear the error icon beside a label as the user types, while
        /// the int overloads build PageErrorInfo entries for ValidatePage; both sets use PLIsValid.
        /// </summary>
        private bool ValidateChkPL()
        {
            if (!PLIsValid(_chkPL.UnmaskedText, true))
            {
                _invalidDataErr.SetError(_checkPLLbl, XVRS.PL_0_DOES_NOT_EXISTDOT(_chkPL.UnmaskedText));
                _invalidDataErr.SetIconAlignment(_checkPLLbl, ErrorIconAlignment.MiddleLeft);
                return false;
            }

            if (_invalidDataErr.GetError(_checkPLLbl).Length > 0)
            {
                _invalidDataErr.SetError(_checkPLLbl, string.Empty);
            }
            return true;
        }

        private PageErrorInfo ValidateChkPL(int pageID)
        {
            if (!PLIsValid(_chkPL.UnmaskedText, true))
            {
                return new PageErrorInfo(pageID, _chkPL, XVRS.PL_0_DOES_NOT_EXISTDOT(_chkPL.UnmaskedText));
            }

            return null;
        }

        /// <summary>
        /// Read-only pages pass. An invalid name is reported before the empty case; since an empty
        /// name passes PLIsValid, the no-selection icon comes from the second check.
        /// </summary>
        private bool ValidatePL()
        {
            if (_readOnly) return true;

            if (!PLIsValid(_pl.UnmaskedText, false))
            {
                _invalidDataErr.SetError(_plLbl, XVRS.PL_0_DOES_NOT_EXISTDOT(_pl.UnmaskedText));
                _invalidDataErr.SetIconAlignment(_plLbl, ErrorIconAlignment.MiddleLeft);
                return false;
            }

            if (_pl.UnmaskedText.Length == 0)
            {
                _invalidDataErr.SetError(_plLbl, XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT);
                _invalidDataErr.SetIconAlignment(_plLbl, ErrorIconAlignment.MiddleLeft);
                return false;
            }

            if (_invalidDataErr.GetError(_plLbl).Length > 0)
            {
                _invalidDataErr.SetError(_plLbl, string.Empty);
            }
            return true;
        }

        /// <summary>
        /// An empty price list is returned as an error every time, but its icon is shown only after
        /// the results page has been seen or the page has been saved once.
        /// </summary>
        private PageErrorInfo ValidatePL(int pageID)
        {
            if (_readOnly) return null;

            if (!PLIsValid(_pl.UnmaskedText, false))
            {
                return new PageErrorInfo(pageID, _pl, XVRS.PL_0_DOES_NOT_EXISTDOT(_pl.UnmaskedText));
            }

            if (_pl.UnmaskedText.Length == 0)
            {
                string err = XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT;

                if (_xvWriter.GetResultsPageSeen() || !_firstTime)
                {
                    _invalidDataErr.SetError(_plLbl, err);
                    _invalidDataErr.SetIconAlignment(_plLbl, ErrorIconAlignment.MiddleLeft);
                }

                return new PageErrorInfo(pageID, _pl, err);
            }

            return null;
        }

        /// <summary>
        /// Checks a price list name for either the checkpoint field or the main price list field.
        /// An empty name counts as valid, so the "none selected" message is raised by the callers,
        /// not here. A name must exist in one of the profiles given by GetPriceListProfiles(true)
        /// and must also resolve through table.Get. A checkpoint list is refused unless the record
        /// has FendanexPricing set, or it has ProtectModify set on an estimate that is not an
        /// assignment.
        /// </summary>
        private bool PLIsValid(string pl, bool checkpoint)
        {
            // edpl.Pl, edpl.ED.PLCode, edpl.ED.Prm.PriceList - won't get the checkpoint pl, only the assigned pl

            bool valid = true;

            if (pl.Length == 0)
            {
                return valid;
            }

            EstData ed = _edpl.ED;
            IPriceList table = ed.Xm8Tables.PriceList;
            // Existence is checked across the state's price list profiles, while the record is
            // then fetched by name alone; a name that exists but fails Get is rejected.
            if (!table.Exists(ed.Xm8State.GetPriceListProfiles(true), pl))
            {
                return false;
            }

            PriceListRecord rec;
            if (table.Get(pl, out rec))
            {
                // For a checkpoint list, the record passes if FendanexPricing is set, or if
                // ProtectModify is set and the estimate is not an assignment. Any other record
                // returns false, even though the name exists.
                if (checkpoint && !rec.FendanexPricing &&
                    (!rec.ProtectModify || ed.Info.IsAsgn))
                {
                    return false;
                }

                return valid;
            }

            return false;
        }

        /// <summary>
        /// Passes the none string, clearing any icon, and passes an empty name, which shows a
        /// no-selection icon only when a price list is set and the results page was seen or the
        /// page was saved. A non-empty name passes only when the open list contains it; a found
        /// name equal to the stored jurisdiction returns at once, leaving the icon as it is. Any
        /// other name, including any name while no list is open, shows the not-found icon and
        /// returns false.
        /// </summary>
        private bool ValidateJuris()
        {
            if (_readOnly) return true;

            string juris = _juris.UnmaskedText;

            if (juris == Strings.NoneString)
            {
                // Do not show "No tax jurisdiction has been selected."
                if (_invalidDataErr.GetError(_jurisLbl).Length > 0)
                {
                    _invalidDataErr.SetError(_jurisLbl, string.Empty);
                }
                return true;
            }

            if (juris.Length == 0)
            {
                if (_pl.UnmaskedText.Length != 0)
                {
                    if (_xvWriter.GetResultsPageSeen() || !_firstTime)
                    {
                        _invalidDataErr.SetError(_jurisLbl, XVRS.NO_TAX_JURISDICTION_HAS_BEEN_SELECTEDDOT);
                        _invalidDataErr.SetIconAlignment(_jurisLbl, ErrorIconAlignment.MiddleLeft);
                    }
                }

                return true;
            }

            if (juris.Length != 0 && _edpl.PL != null)
            {
                JurisdictionDoc jurisDoc;
                bool found = _edpl.PL.PLDoc.Jurisdictions.Get(juris, out jurisDoc);

                if (juris == _edpl.ED.Prm.Jurisdiction)
                {
                    if (found)
                    {
                        return true;
                    }
                }

                if (found)
                {
                    if (_invalidDataErr.GetError(_jurisLbl).Length > 0)
                    {
                        _invalidDataErr.SetError(_jurisLbl, string.Empty);
                    }
                    return true;
                }
            }

            _invalidDataErr.SetError(_jurisLbl, RS.EWD2_TAX_JURIS_NOT_FOUND);
            _invalidDataErr.SetIconAlignment(_jurisLbl, ErrorIconAlignment.MiddleLeft);
            return false;
        }

        /// <summary>
        /// Follows ValidateJuris but returns a PageErrorInfo: null for the none string, an empty
        /// name, or a name found in the open list, and a not-found entry with its icon otherwise.
        /// An empty name is never a page error here, even when its icon is shown.
        /// </summary>
        private PageErrorInfo ValidateJuris(int pageID)
        {
            if (_readOnly) return null;

            string juris = _juris.UnmaskedText;

            if (juris == Strings.NoneString)
            {
                return null;
            }

            if (juris.Length == 0)
            {
                if (_pl.UnmaskedText.Length != 0)
                {
                    if (_xvWriter.GetResultsPageSeen() || !_firstTime)
                    {
                        _invalidDataErr.SetError(_jurisLbl, XVRS.NO_TAX_JURISDICTION_HAS_BEEN_SELECTEDDOT);
                        _invalidDataErr.SetIconAlignment(_jurisLbl, ErrorIconAlignment.MiddleLeft);
                    }
                }
                return null;
            }

            JurisdictionDoc jurisDoc;
            bool found;
            if (juris.Length != 0 && _edpl.PL != null)
            {
                found = _edpl.PL.PLDoc.Jurisdictions.Get(juris, out jurisDoc);

                if (juris == _edpl.ED.Prm.Jurisdiction)
                {
                    if (found)
                    {
                        return null;
                    }
                }

                if (found)
                {
                    return null;
                }
            }



            string err = RS.EWD2_TAX_JURIS_NOT_FOUND;
            _invalidDataErr.SetError(_jurisLbl, err);
            _invalidDataErr.SetIconAlignment(_jurisLbl, ErrorIconAlignment.MiddleLeft);
            return new PageErrorInfo(pageID, _juris, err);
        }

        /// <summary>
        /// An empty field or the stored code passes without a lookup; any other code must exist in
        /// the table's profile, and the icon beside the editor is set or cleared to match.
        /// </summary>
        private bool ValidateCompanyHeader()
        {
            string compHeader = _compHeader.UnmaskedText;

            if (compHeader.Length == 0 ||
                compHeader == _edpl.ED.Prm.CompanyHeader.Code)
            {
                return true;
            }

            ICompanyHeader companyHdrTable = _edpl.ED.Xm8Tables.CompanyHeader;
            bool found = companyHdrTable.Exists(companyHdrTable.Profile, compHeader);
            if (found)
            {
                if (_invalidDataErr.GetError(_compHeader).Length > 0)
                {
                    _invalidDataErr.SetError(_compHeader, string.Empty);
                }
            }
            else
            {
                _invalidDataErr.SetError(_compHeader, RS.EWD2_COMPANY_HEADER_NOT_FOUND);
                _invalidDataErr.SetIconAlignment(_compHeader, ErrorIconAlignment.MiddleLeft);
            }

            return found;
        }

        /// <summary>
        /// Same rules as the bool version, without touching the error icon.
        /// </summary>
        private PageErrorInfo ValidateCompanyHeader(int pageID)
        {
            string compHeader = _compHeader.UnmaskedText;

            if (compHeader.Length == 0 ||
                compHeader == _edpl.ED.Prm.CompanyHeader.Code)
            {
                return null;
            }

            ICompanyHeader companyHdrTable = _edpl.ED.Xm8Tables.CompanyHeader;
            bool found = companyHdrTable.Exists(companyHdrTable.Profile, compHeader);

            return found ? null : new PageErrorInfo(pageID, _compHeader, RS.EWD2_COMPANY_HEADER_NOT_FOUND);
        }

        /// <summary>
        /// Builds the jurisdiction auto-complete list from the open price list's jurisdiction
        /// names, sorted with the default string comparer; an empty array when no list is open.
        /// </summary>
        private string[] GetTaxJurisAutoCompleteValues(SmartEditor sender)
        {
            string[] values = new string[0];

            if (_edpl.PL != null)
            {
                JurisdictionsDoc jurisdictions = _edpl.PL.PLDoc.Jurisdictions;
                values = new string[jurisdictions.Count];

                JurisdictionDoc juris;
                int resultCount = 0;
                if (jurisdictions.GetFirst(out juris))
                {
                    do
                    {
                        values[resultCount++] = juris.Name;
                    }
                    while (jurisdictions.GetNext(juris, out juris));
                }
                Array.Sort<string>(values);
            }
            
            return values;
        }

        /// <summary>
        /// Lists company header codes from the table's profile, passing null when Profile is null,
        /// sorted without regard to case; "b", "A", "c" become "A", "b", "c".
        /// </summary>
        private string[] GetCHAutoCompleteValues(SmartEditor sender)
        {
            ICompanyHeader companyHdrTable = _edpl.ED.Xm8Tables.CompanyHeader;

            List<string> targetProfiles = companyHdrTable.Profile == null
                ? null
                : new List<string>() { companyHdrTable.Profile };

            List<CompanyHeaderSelectionItem> items = companyHdrTable.GetSelectionItems(targetProfiles, true);
            List<string> results = new List<string>();
            foreach (CompanyHeaderSelectionItem item in items)
            {
                results.Add(item.Code);
            }
            results.Sort((item1, item2) => string.Compare(item1, item2, true));

            return results.ToArray();
        }

        /// <summary>
        /// Compacts the Add Ons card for commercial or agricultural projects: the pricing options,
        /// O&amp;P group and permit controls are hidden, the labor burden button takes the O&amp;P
        /// group's place and the sales tax button sits 8 pixels to its right. With designer sizes
        /// the buttons land at x 13 and 13 + 95 + 8 = 116, and the card height becomes 25 + 23 + 8
        /// = 56.
        /// </summary>
        private void LayoutForCmcAg()
        {
            _groupBoxPricingOptions.Visible = false;
            _onpGrp.Visible = false;
            _lblPermit.Visible = false;
            _permit.Visible = false;

            _laborBurdens.Location = _onpGrp.Location;
            _salesTaxes.Location = new Point(_laborBurdens.Right + 8, _laborBurdens.Top);

            _cardAddOns.Height = _laborBurdens.Bottom + 8;
        }

        /// <summary>
        /// Fills each card from settings: the commercial values are read first and replaced by the
        /// agricultural ones for agricultural projects. Define is set to the opposite of Use
        /// Defaults so one radio is checked. LoadData calls this while _updating is true, so the
        /// Checked changes only recompute enabling.
        /// </summary>
        private void LoadCmcAgValues()
        {
            bool on = _xvData.Settings.CmcUseOverheadAndProfit;
            bool useDef = _xvData.Settings.CmcUseOverheadAndProfitDefaults;
            double defPer = _xvData.Settings.CmcOverheadAndProfitPercent;

            if (_xvWriter.IsAgricultural)
            {
                on = _xvData.Settings.AgrUseOverheadAndProfit;
                useDef = _xvData.Settings.AgrUseOverheadAndProfitDefaults;
                defPer = _xvData.Settings.AgrOverheadAndProfitPercent;
            }
            _cbIncludeONP.Checked = on;
            _rbONPUseDefaults.Checked = useDef;
            _rbONPDefine.Checked = !useDef;
            _onpDefinition.DoubleVal = defPer;

            on = _xvData.Settings.CmcUsePermits;
            useDef = _xvData.Settings.CmcUsePermitDefaults;
            defPer = _xvData.Settings.CmcPermitPercent;

            if (_xvWriter.IsAgricultural)
            {
                on = _xvData.Settings.AgrUsePermits;
                useDef = _xvData.Settings.AgrUsePermitDefaults;
                defPer = _xvData.Settings.AgrPermitPercent;
            }
            _cbIncludePermits.Checked = on;
            _rbPermitsUseDefaults.Checked = useDef;
            _rbPermitsDefine.Checked = !useDef;
            _permitsDefinition.DoubleVal = defPer;

            on = _xvData.Settings.CmcUseArchitectFees;
            useDef = _xvData.Settings.CmcUseArchitectFeesDefaults;
            defPer = _xvData.Settings.CmcArchitectFeesPercent;

            if (_xvWriter.IsAgricultural)
            {
                on = _xvData.Settings.AgrUseArchitectFees;
                useDef = _xvData.Settings.AgrUseArchitectFeesDefaults;
                defPer = _xvData.Settings.AgrArchitectFeesPercent;
            }
            _cbIncludeArchFees.Checked = on;
            _rbAFUseDefaults.Checked = useDef;
            _rbAFDefine.Checked = !useDef;
            _afDefinition.DoubleVal = defPer;
        }

        /// <summary>
        /// Writes the three cards into the commercial or the agricultural settings; other project
        /// types write nothing. Use Defaults is stored directly and Define is implied as its
        /// opposite.
        /// </summary>
        private void SaveCmcAgValues()
        {
            XTSettingsDoc settingsDoc = _xvData.Settings;

            if (_xvWriter.IsCommercial)
            {
                settingsDoc.CmcUseOverheadAndProfit = _cbIncludeONP.Checked;
                settingsDoc.CmcUseOverheadAndProfitDefaults = _rbONPUseDefaults.Checked;
                settingsDoc.CmcOverheadAndProfitPercent = _onpDefinition.DoubleVal;

                settingsDoc.CmcUsePermits = _cbIncludePermits.Checked;
                settingsDoc.CmcUsePermitDefaults = _rbPermitsUseDefaults.Checked;
                settingsDoc.CmcPermitPercent = _permitsDefinition.DoubleVal;

                settingsDoc.CmcUseArchitectFees = _cbIncludeArchFees.Checked;
                settingsDoc.CmcUseArchitectFeesDefaults = _rbAFUseDefaults.Checked;
                settingsDoc.CmcArchitectFeesPercent = _afDefinition.DoubleVal;
            }
            else if (_xvWriter.IsAgricultural)
            {
                settingsDoc.AgrUseOverheadAndProfit = _cbIncludeONP.Checked;
                settingsDoc.AgrUseOverheadAndProfitDefaults = _rbONPUseDefaults.Checked;
                settingsDoc.AgrOverheadAndProfitPercent = _onpDefinition.DoubleVal;

                settingsDoc.AgrUsePermits = _cbIncludePermits.Checked;
                settingsDoc.AgrUsePermitDefaults = _rbPermitsUseDefaults.Checked;
                settingsDoc.AgrPermitPercent = _permitsDefinition.DoubleVal;

                settingsDoc.AgrUseArchitectFees = _cbIncludeArchFees.Checked;
                settingsDoc.AgrUseArchitectFeesDefaults = _rbAFUseDefaults.Checked;
                settingsDoc.AgrArchitectFeesPercent = _afDefinition.DoubleVal;
            }
        }
#endregion

        /// <summary>
        /// Applies _readOnly to every editor, then re-runs the add-on card cascade. The
        /// jurisdiction editor's ReadOnly set here is separate from its Enabled state, which
        /// follows the price list text.
        /// </summary>
        private void SetupForReadOnly()
        {
            _chkPL.ReadOnly = _readOnly;
            _pl.ReadOnly = _readOnly;
            _juris.ReadOnly = _readOnly;

            _cbFoundationValue.Enabled = !_readOnly;
            _cbFootingsValue.Enabled = !_readOnly;
            _cbDebrisRemoval.Enabled = !_readOnly;
            _cbUseArchFees.Enabled = !_readOnly;
            _cbOldHomeAssum.Enabled = !_readOnly;
            SetControlEnabling();
            _overhead.ReadOnly = _readOnly;
            _profit.ReadOnly = _readOnly;
            _cumONP.Enabled = !_readOnly;
            _permit.ReadOnly = _readOnly;
            _compHeader.ReadOnly = _readOnly;
        }

        /// <summary>
        /// Copies the event to a local before invoking it, raises it once and then drops all
        /// subscribers, so a second call does nothing.
        /// </summary>
        public void CleanUpPresenter()
        {
            PresenterClosed handler = PresenterClosedEvent;
            if (handler != null)
            {
                handler();
                PresenterClosedEvent = null;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer container; the two error providers are created with it, so disposing it
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Core.UI.Card _cardPL;
        private Core.UI.Card _cardONP;
        private Core.UI.Card _cardPermits;
        /// <summary>
        /// Residential pricing options; Initialize hides it for other project types and otherwise
        /// resizes it to its children.
        /// </summary>
        private Core.UI.NoFlickerGroupBox _groupBoxPricingOptions;
        private System.Windows.Forms.CheckBox _cbFoundationValue;
        private System.Windows.Forms.CheckBox _cbOldHomeAssum;
        private System.Windows.Forms.CheckBox _cbUseArchFees;
        private System.Windows.Forms.Label _checkPLLbl;
        private Core.UI.SmartEditor _chkPL;
        private System.Windows.Forms.Label _plLbl;
        private Core.UI.SmartEditor _pl;
        private System.Windows.Forms.Label _jurisLbl;
        private Core.UI.SmartEditor _juris;
        /// <summary>
        /// Shows the validation icons beside the price list, jurisdiction and company header
        /// fields.
        /// </summary>
        private System.Windows.Forms.ErrorProvider _invalidDataErr;
        private System.Windows.Forms.ErrorProvider _reqInputErr;
        private Core.UI.Card _cardCoverText;
        private System.Windows.Forms.Label label5;
        private Core.UI.SmartEditor _compHeader;
        private Core.UI.Card _cardAddOns;
        private System.Windows.Forms.Button _salesTaxes;
        private System.Windows.Forms.Button _laborBurdens;
        private System.Windows.Forms.Label _lblPermit;
        private Core.UI.Extended.CalcBox _permit;
        /// <summary>
        /// Its position is the reference for _offset and for the labor burden button in
        /// LayoutForCmcAg.
        /// </summary>
        private Core.UI.NoFlickerGroupBox _onpGrp;
        private System.Windows.Forms.CheckBox _cumONP;
        private Core.UI.Extended.CalcBox _profit;
        private Core.UI.Extended.CalcBox _overhead;
        private System.Windows.Forms.Label _lblProfit;
        private System.Windows.Forms.Label _lblOverhead;
        private Core.UI.Card _cardArchFees;
        private System.Windows.Forms.CheckBox _cbIncludeONP;
        private System.Windows.Forms.CheckBox _cbIncludePermits;
        private System.Windows.Forms.CheckBox _cbIncludeArchFees;
        private System.Windows.Forms.RadioButton _rbONPDefine;
        private System.Windows.Forms.RadioButton _rbONPUseDefaults;
        private System.Windows.Forms.RadioButton _rbPermitsDefine;
        private System.Windows.Forms.RadioButton _rbPermitsUseDefaults;
        private System.Windows.Forms.RadioButton _rbAFDefine;
        private System.Windows.Forms.RadioButton _rbAFUseDefaults;
        private System.Windows.Forms.Button _btnONPView;
        private System.Windows.Forms.Button _btnPermitsView;
        private System.Windows.Forms.Button _btnAFView;
        private Core.UI.Extended.CalcBox _onpDefinition;
        private Core.UI.Extended.CalcBox _permitsDefinition;
        private Core.UI.Extended.CalcBox _afDefinition;
        private System.Windows.Forms.CheckBox _cbDebrisRemoval;
        private System.Windows.Forms.CheckBox _cbFootingsValue;

        /// <summary>
        /// Disposes the designer container and its components when called with disposing true, then
        /// the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates every card and editor, sets sizes and positions, and wires the
        /// TextChanged, Leave, Enter, CheckedChanged and Click events. Card heights and some
        /// positions set here are changed later by Initialize and LayoutForCmcAg.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._cardPL = new Core.UI.Card();
            this._checkPLLbl = new System.Windows.Forms.Label();
            this._chkPL = new Core.UI.SmartEditor();
            this._plLbl = new System.Windows.Forms.Label();
            this._pl = new Core.UI.SmartEditor();
            this._jurisLbl = new System.Windows.Forms.Label();
            this._juris = new Core.UI.SmartEditor();
            this._groupBoxPricingOptions = new Core.UI.NoFlickerGroupBox();
            this._cbDebrisRemoval = new System.Windows.Forms.CheckBox();
            this._cbFootingsValue = new System.Windows.Forms.CheckBox();
            this._cbFoundationValue = new System.Windows.Forms.CheckBox();
            this._cbOldHomeAssum = new System.Windows.Forms.CheckBox();
            this._cbUseArchFees = new System.Windows.Forms.CheckBox();
            this._cardONP = new Core.UI.Card();
            this._onpDefinition = new Core.UI.Extended.CalcBox();
            this._btnONPView = new System.Windows.Forms.Button();
            this._rbONPDefine = new System.Windows.Forms.RadioButton();
            this._rbONPUseDefaults = new System.Windows.Forms.RadioButton();
            this._cbIncludeONP = new System.Windows.Forms.CheckBox();
            this._cardPermits = new Core.UI.Card();
            this._permitsDefinition = new Core.UI.Extended.CalcBox();
            this._btnPermitsView = new System.Windows.Forms.Button();
            this._rbPermitsDefine = new System.Windows.Forms.RadioButton();
            this._rbPermitsUseDefaults = new System.Windows.Forms.RadioButton();
            this._cbIncludePermits = new System.Windows.Forms.CheckBox();
            this._invalidDataErr = new System.Windows.Forms.ErrorProvider(this.components);
            this._reqInputErr = new System.Windows.Forms.ErrorProvider(this.components);
            this._cardArchFees = new Core.UI.Card();
            this._afDefinition = new Core.UI.Extended.CalcBox();
            this._btnAFView = new System.Windows.Forms.Button();
            this._rbAFDefine = new System.Windows.Forms.RadioButton();
            this._rbAFUseDefaults = new System.Windows.Forms.RadioButton();
            this._cbIncludeArchFees = new System.Windows.Forms.CheckBox();
            this._cardAddOns = new Core.UI.Card();
            this._salesTaxes = new System.Windows.Forms.Button();
            this._laborBurdens = new System.Windows.Forms.Button();
            this._lblPermit = new System.Windows.Forms.Label();
            this._permit = new Core.UI.Extended.CalcBox();
            this._onpGrp = new Core.UI.NoFlickerGroupBox();
            this._cumONP = new System.Windows.Forms.CheckBox();
            this._profit = new Core.UI.Extended.CalcBox();
            this._overhead = new Core.UI.Extended.CalcBox();
            this._lblProfit = new System.Windows.Forms.Label();
            this._lblOverhead = new System.Windows.Forms.Label();
            this._cardCoverText = new Core.UI.Card();
            this.label5 = new System.Windows.Forms.Label();
            this._compHeader = new Core.UI.SmartEditor();
            this._cardPL.SuspendLayout();
            this._groupBoxPricingOptions.SuspendLayout();
            this._cardONP.SuspendLayout();
            this._cardPermits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._invalidDataErr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._reqInputErr)).BeginInit();
            this._cardArchFees.SuspendLayout();
            this._cardAddOns.SuspendLayout();
            this._onpGrp.SuspendLayout();
            this._cardCoverText.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cardPL
            // 
            this._cardPL.CardBackColor = System.Drawing.Color.White;
            this._cardPL.CardForeColor = System.Drawing.Color.Empty;
            this._cardPL.Collapsible = false;
            this._cardPL.Controls.Add(this._checkPLLbl);
            this._cardPL.Controls.Add(this._chkPL);
            this._cardPL.Controls.Add(this._plLbl);
            this._cardPL.Controls.Add(this._pl);
            this._cardPL.Controls.Add(this._jurisLbl);
            this._cardPL.Controls.Add(this._juris);
            this._cardPL.Controls.Add(this._groupBoxPricingOptions);
            this._cardPL.Location = new System.Drawing.Point(0, 547);
            this._cardPL.Name = "_cardPL";
            this._cardPL.Size = new System.Drawing.Size(656, 161);
            this._cardPL.TabIndex = 0;
            this._cardPL.TabStop = false;
            this._cardPL.Text = "Pricing";
            // 
            // _checkPLLbl
            // 
            this._checkPLLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._checkPLLbl.Location = new System.Drawing.Point(23, 41);
            this._checkPLLbl.Name = "_checkPLLbl";
            this._checkPLLbl.Size = new System.Drawing.Size(111, 16);
            this._checkPLLbl.TabIndex = 7;
            this._checkPLLbl.Text = "Checkpoint Price List:";
            // 
            // _chkPL
            // 
            this._chkPL.BackGroundImageBegin = null;
            this._chkPL.BackGroundImageEnd = null;
            this._chkPL.BorderAdjustX = 1;
            this._chkPL.BorderAdjustY = 1;
            this._chkPL.IgnoreAutoCompleteCase = false;
            this._chkPL.Location = new System.Drawing.Point(140, 37);
            this._chkPL.MaskType = Core.Data.MaskType.Custom;
            this._chkPL.Name = "_chkPL";
            this._chkPL.Size = new System.Drawing.Size(161, 20);
            this._chkPL.TabIndex = 8;
            this._chkPL.SmartListButtonClick += new System.EventHandler(this._chkPL_SmartListButtonClick);
            this._chkPL.TextChanged += new System.EventHandler(this._chkPL_TextChanged);
            this._chkPL.Enter += new System.EventHandler(this.FieldEntry);
            this._chkPL.Leave += new System.EventHandler(this._chkPL_Leave);
            // 
            // _plLbl
            // 
            this._plLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._plLbl.Location = new System.Drawing.Point(23, 65);
            this._plLbl.Name = "_plLbl";
            this._plLbl.Size = new System.Drawing.Size(111, 16);
            this._plLbl.TabIndex = 9;
            this._plLbl.Text = "Price List:";
            // 
            // _pl
            // 
            this._pl.BackGroundImageBegin = null;
            this._pl.BackGroundImageEnd = null;
            this._pl.BorderAdjustX = 1;
            this._pl.BorderAdjustY = 1;
            this._pl.IgnoreAutoCompleteCase = false;
            this._pl.Location = new System.Drawing.Point(140, 61);
            this._pl.MaskType = Core.Data.MaskType.Custom;
            this._pl.Name = "_pl";
            this._pl.Size = new System.Drawing.Size(161, 20);
            this._pl.TabIndex = 10;
            this._pl.SmartListButtonClick += new System.EventHandler(this._pl_SmartListButtonClick);
            this._pl.TextChanged += new System.EventHandler(this._pl_TextChanged);
            this._pl.Enter += new System.EventHandler(this.FieldEntry);
            this._pl.Leave += new System.EventHandler(this._pl_Leave);
            // 
            // _jurisLbl
            // 
            this._jurisLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._jurisLbl.Location = new System.Drawing.Point(23, 89);
            this._jurisLbl.Name = "_jurisLbl";
            this._jurisLbl.Size = new System.Drawing.Size(111, 16);
            this._jurisLbl.TabIndex = 11;
            this._jurisLbl.Text = "Tax Jurisdiction:";
            // 
            // _juris
            // 
            this._juris.BackGroundImageBegin = null;
            this._juris.BackGroundImageEnd = null;
            this._juris.BorderAdjustX = 1;
            this._juris.BorderAdjustY = 1;
            this._juris.IgnoreAutoCompleteCase = false;
            this._juris.Location = new System.Drawing.Point(140, 85);
            this._juris.MaskType = Core.Data.MaskType.Custom;
            this._juris.Name = "_juris";
            this._juris.Size = new System.Drawing.Size(161, 20);
            this._juris.TabIndex = 12;
            this._juris.SmartListButtonClick += new System.EventHandler(this._juris_SmartListButtonClick);
            this._juris.TextChanged += new System.EventHandler(this._juris_TextChanged);
            this._juris.Enter += new System.EventHandler(this.FieldEntry);
            this._juris.Leave += new System.EventHandler(this._juris_Leave);
            // 
            // _groupBoxPricingOptions
            // 
            this._groupBoxPricingOptions.Controls.Add(this._cbDebrisRemoval);
            this._groupBoxPricingOptions.Controls.Add(this._cbFootingsValue);
            this._groupBoxPricingOptions.Controls.Add(this._cbFoundationValue);
            this._groupBoxPricingOptions.Controls.Add(this._cbOldHomeAssum);
            this._groupBoxPricingOptions.Controls.Add(this._cbUseArchFees);
            this._groupBoxPricingOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupBoxPricingOptions.Location = new System.Drawing.Point(344, 14);
            this._groupBoxPricingOptions.Name = "_groupBoxPricingOptions";
            this._groupBoxPricingOptions.Size = new System.Drawing.Size(220, 140);
            this._groupBoxPricingOptions.TabIndex = 6;
            this._groupBoxPricingOptions.TabStop = false;
            this._groupBoxPricingOptions.Text = "Pricing Options";
            // 
            // _cbDebrisRemoval
            // 
            this._cbDebrisRemoval.AutoSize = true;
            this._cbDebrisRemoval.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDebrisRemoval.Location = new System.Drawing.Point(21, 118);
            this._cbDebrisRemoval.Name = "_cbDebrisRemoval";
            this._cbDebrisRemoval.Size = new System.Drawing.Size(137, 18);
            this._cbDebrisRemoval.TabIndex = 7;
            this._cbDebrisRemoval.Text = "Debris Removal Value";
            this._cbDebrisRemoval.UseVisualStyleBackColor = true;
            this._cbDebrisRemoval.CheckedChanged += new System.EventHandler(this._cbDebrisRemoval_CheckedChanged);
            this._cbDebrisRemoval.Enter += new System.EventHandler(this.FieldEntry);
            // 
            // _cbFootingsValue
            // 
            this._cbFootingsValue.AutoSize = true;
            this._cbFootingsValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbFootingsValue.Location = new System.Drawing.Point(21, 94);
            this._cbFootingsValue.Name = "_cbFootingsValue";
            this._cbFootingsValue.Size = new System.Drawing.Size(102, 18);
            this._cbFootingsValue.TabIndex = 4;
            this._cbFootingsValue.Text = "Footings Value";
            this._cbFootingsValue.UseVisualStyleBackColor = true;
            this._cbFootingsValue.CheckedChanged += new System.EventHandler(this._cbFootingsValue_CheckedChanged);
            this._cbFootingsValue.Enter += new System.EventHandler(this.FieldEntry);
            // 
            // _cbFoundationValue
            // 
            this._cbFoundationValue.AutoSize = true;
            this._cbFoundationValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbFoundationValue.Location = new System.Drawing.Point(21, 70);
            this._cbFoundationValue.Name = "_cbFoundationValue";
            this._cbFoundationValue.Size = new System.Drawing.Size(115, 18);
            this._cbFoundationValue.TabIndex = 2;
            this._cbFoundationValue.Text = "Foundation Value";
            this._cbFoundationValue.UseVisualStyleBackColor = true;
            this._cbFoundationValue.CheckedChanged += new System.EventHandler(this._cbFoundationValue_CheckedChanged);
            this._cbFoundationValue.Enter += new System.EventHandler(this.FieldEntry);
            // 
            // _cbOldHomeAssum
            // 
            this._cbOldHomeAssum.AutoSize = true;
            this._cbOldHomeAssum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOldHomeAssum.Location = new System.Drawing.Point(21, 46);
            this._cbOldHomeAssum.Name = "_cbOldHomeAssum";
            this._cbOldHomeAssum.Size = new System.Drawing.Size(141, 18);
            this._cbOldHomeAssum.TabIndex = 1;
            this._cbOldHomeAssum.Text = "Old Home Assumptions";
            this._cbOldHomeAssum.UseVisualStyleBackColor = true;
            this._cbOldHomeAssum.CheckedChanged += new System.EventHandler(this._cbOldHomeAssum_CheckedChanged);
            this._cbOldHomeAssum.Enter += new System.EventHandler(this.FieldEntry);
            // 
            // _cbUseArchFees
            // 
            this._cbUseArchFees.AutoSize = true;
            this._cbUseArchFees.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbUseArchFees.Location = new System.Drawing.Point(21, 23);
            this._cbUseArchFees.Name = "_cbUseArchFees";
            this._cbUseArchFees.Size = new System.Drawing.Size(129, 18);
            this._cbUseArchFees.TabIndex = 0;
            this._cbUseArchFees.Text = "Use Architect's Fees";
            this._cbUseArchFees.UseVisualStyleBackColor = true;
            this._cbUseArchFees.CheckedChanged += new System.EventHandler(this._cbUseArchFees_CheckedChanged);
            this._cbUseArchFees.Enter += new System.EventHandler(this.FieldEntry);
            // 
            // _cardONP
            // 
            this._cardONP.CardBackColor = System.Drawing.Color.White;
            this._cardONP.CardForeColor = System.Drawing.Color.Empty;
            this._cardONP.Collapsible = false;
            this._cardONP.Controls.Add(this._onpDefinition);
            this._cardONP.Controls.Add(this._btnONPView);
            this._cardONP.Controls.Add(this._rbONPDefine);
            this._cardONP.Controls.Add(this._rbONPUseDefaults);
            this._cardONP.Controls.Add(this._cbIncludeONP);
            this._cardONP.Location = new System.Drawing.Point(0, 445);
            this._cardONP.Name = "_cardONP";
            this._cardONP.Size = new System.Drawing.Size(656, 98);
            this._cardONP.TabIndex = 1;
            this._cardONP.TabStop = false;
            this._cardONP.Text = "Overhead and Profit";
            // 
            // _onpDefinition
            // 
            this._onpDefinition.Format = Core.MP.Model.CalcBoxFormat.PERCENT;
            this._onpDefinition.Location = new System.Drawing.Point(210, 66);
            this._onpDefinition.MaxValue = new decimal(new int[] { 9999, 0, 0, 65536 });
            this._onpDefinition.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._onpDefinition.Name = "_onpDefinition";
            this._onpDefinition.NumDecPlaces = 1;
            this._onpDefinition.NumDigits = 3;
            this._onpDefinition.ShowCalcButton = false;
            this._onpDefinition.Size = new System.Drawing.Size(54, 24);
            this._onpDefinition.TabIndex = 4;
            this._onpDefinition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _btnONPView
            // 
            this._btnONPView.Location = new System.Drawing.Point(210, 44);
            this._btnONPView.Name = "_btnONPView";
            this._btnONPView.Size = new System.Drawing.Size(54, 23);
            this._btnONPView.TabIndex = 3;
            this._btnONPView.Text = "View";
            this._btnONPView.UseVisualStyleBackColor = true;
            this._btnONPView.Click += new System.EventHandler(this._btnONPView_Click);
            // 
            // _rbONPDefine
            // 
            this._rbONPDefine.AutoSize = true;
            this._rbONPDefine.Location = new System.Drawing.Point(48, 71);
            this._rbONPDefine.Name = "_rbONPDefine";
            this._rbONPDefine.Size = new System.Drawing.Size(137, 17);
            this._rbONPDefine.TabIndex = 2;
            this._rbONPDefine.TabStop = true;
            this._rbONPDefine.Text = "Define for this Valuation";
            this._rbONPDefine.UseVisualStyleBackColor = true;
            // 
            // _rbONPUseDefaults
            // 
            this._rbONPUseDefaults.AutoSize = true;
            this._rbONPUseDefaults.Location = new System.Drawing.Point(48, 48);
            this._rbONPUseDefaults.Name = "_rbONPUseDefaults";
            this._rbONPUseDefaults.Size = new System.Drawing.Size(86, 17);
            this._rbONPUseDefaults.TabIndex = 1;
            this._rbONPUseDefaults.TabStop = true;
            this._rbONPUseDefaults.Text = "Use Defaults";
            this._rbONPUseDefaults.UseVisualStyleBackColor = true;
            this._rbONPUseDefaults.CheckedChanged += new System.EventHandler(this._rbONPUseDefaults_CheckedChanged);
            // 
            // _cbIncludeONP
            // 
            this._cbIncludeONP.AutoSize = true;
            this._cbIncludeONP.Location = new System.Drawing.Point(26, 25);
            this._cbIncludeONP.Name = "_cbIncludeONP";
            this._cbIncludeONP.Size = new System.Drawing.Size(159, 17);
            this._cbIncludeONP.TabIndex = 0;
            this._cbIncludeONP.Text = "Include Overhead and Profit";
            this._cbIncludeONP.UseVisualStyleBackColor = true;
            // 
            // _cardPermits
            // 
            this._cardPermits.CardBackColor = System.Drawing.Color.White;
            this._cardPermits.CardForeColor = System.Drawing.Color.Empty;
            this._cardPermits.Collapsible = false;
            this._cardPermits.Controls.Add(this._permitsDefinition);
            this._cardPermits.Controls.Add(this._btnPermitsView);
            this._cardPermits.Controls.Add(this._rbPermitsDefine);
            this._cardPermits.Controls.Add(this._rbPermitsUseDefaults);
            this._cardPermits.Controls.Add(this._cbIncludePermits);
            this._cardPermits.Location = new System.Drawing.Point(0, 337);
            this._cardPermits.Name = "_cardPermits";
            this._cardPermits.Size = new System.Drawing.Size(656, 104);
            this._cardPermits.TabIndex = 2;
            this._cardPermits.TabStop = false;
            this._cardPermits.Text = "Permits";
            // 
            // _permitsDefinition
            // 
            this._permitsDefinition.Format = Core.MP.Model.CalcBoxFormat.PERCENT;
            this._permitsDefinition.Location = new System.Drawing.Point(210, 66);
            this._permitsDefinition.MaxValue = new decimal(new int[] { 9999, 0, 0, 65536 });
            this._permitsDefinition.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._permitsDefinition.Name = "_permitsDefinition";
            this._permitsDefinition.NumDecPlaces = 1;
            this._permitsDefinition.NumDigits = 3;
            this._permitsDefinition.ShowCalcButton = false;
            this._permitsDefinition.Size = new System.Drawing.Size(54, 24);
            this._permitsDefinition.TabIndex = 5;
            this._permitsDefinition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _btnPermitsView
            // 
            this._btnPermitsView.Location = new System.Drawing.Point(210, 44);
            this._btnPermitsView.Name = "_btnPermitsView";
            this._btnPermitsView.Size = new System.Drawing.Size(54, 23);
            this._btnPermitsView.TabIndex = 5;
            this._btnPermitsView.Text = "View";
            this._btnPermitsView.UseVisualStyleBackColor = true;
            this._btnPermitsView.Click += new System.EventHandler(this._btnPermitsView_Click);
            // 
            // _rbPermitsDefine
            // 
            this._rbPermitsDefine.AutoSize = true;
            this._rbPermitsDefine.Location = new System.Drawing.Point(48, 71);
            this._rbPermitsDefine.Name = "_rbPermitsDefine";
            this._rbPermitsDefine.Size = new System.Drawing.Size(137, 17);
            this._rbPermitsDefine.TabIndex = 4;
            this._rbPermitsDefine.TabStop = true;
            this._rbPermitsDefine.Text = "Define for this Valuation";
            this._rbPermitsDefine.UseVisualStyleBackColor = true;
            // 
            // _rbPermitsUseDefaults
            // 
            this._rbPermitsUseDefaults.AutoSize = true;
            this._rbPermitsUseDefaults.Location = new System.Drawing.Point(48, 48);
            this._rbPermitsUseDefaults.Name = "_rbPermitsUseDefaults";
            this._rbPermitsUseDefaults.Size = new System.Drawing.Size(86, 17);
            this._rbPermitsUseDefaults.TabIndex = 3;
            this._rbPermitsUseDefaults.TabStop = true;
            this._rbPermitsUseDefaults.Text = "Use Defaults";
            this._rbPermitsUseDefaults.UseVisualStyleBackColor = true;
            this._rbPermitsUseDefaults.CheckedChanged += new System.EventHandler(this._rbPermitsUseDefaults_CheckedChanged);
            // 
            // _cbIncludePermits
            // 
            this._cbIncludePermits.AutoSize = true;
            this._cbIncludePermits.Location = new System.Drawing.Point(26, 25);
            this._cbIncludePermits.Name = "_cbIncludePermits";
            this._cbIncludePermits.Size = new System.Drawing.Size(98, 17);
            this._cbIncludePermits.TabIndex = 1;
            this._cbIncludePermits.Text = "Include Permits";
            this._cbIncludePermits.UseVisualStyleBackColor = true;
            this._cbIncludePermits.CheckedChanged += new System.EventHandler(this._cbIncludePermits_CheckedChanged);
            // 
            // _invalidDataErr
            // 
            this._invalidDataErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._invalidDataErr.ContainerControl = this;
            // 
            // _reqInputErr
            // 
            this._reqInputErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._reqInputErr.ContainerControl = this;
            // 
            // _cardArchFees
            // 
            this._cardArchFees.CardBackColor = System.Drawing.Color.White;
            this._cardArchFees.CardForeColor = System.Drawing.Color.Empty;
            this._cardArchFees.Collapsible = false;
            this._cardArchFees.Controls.Add(this._afDefinition);
            this._cardArchFees.Controls.Add(this._btnAFView);
            this._cardArchFees.Controls.Add(this._rbAFDefine);
            this._cardArchFees.Controls.Add(this._rbAFUseDefaults);
            this._cardArchFees.Controls.Add(this._cbIncludeArchFees);
            this._cardArchFees.Location = new System.Drawing.Point(0, 225);
            this._cardArchFees.Name = "_cardArchFees";
            this._cardArchFees.Size = new System.Drawing.Size(656, 108);
            this._cardArchFees.TabIndex = 3;
            this._cardArchFees.TabStop = false;
            this._cardArchFees.Text = "Architect Fees";
            // 
            // _afDefinition
            // 
            this._afDefinition.Format = Core.MP.Model.CalcBoxFormat.PERCENT;
            this._afDefinition.Location = new System.Drawing.Point(210, 66);
            this._afDefinition.MaxValue = new decimal(new int[] { 9999, 0, 0, 65536 });
            this._afDefinition.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._afDefinition.Name = "_afDefinition";
            this._afDefinition.NumDecPlaces = 1;
            this._afDefinition.NumDigits = 3;
            this._afDefinition.ShowCalcButton = false;
            this._afDefinition.Size = new System.Drawing.Size(54, 24);
            this._afDefinition.TabIndex = 6;
            this._afDefinition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _btnAFView
            // 
            this._btnAFView.Location = new System.Drawing.Point(210, 44);
            this._btnAFView.Name = "_btnAFView";
            this._btnAFView.Size = new System.Drawing.Size(54, 23);
            this._btnAFView.TabIndex = 5;
            this._btnAFView.Text = "View";
            this._btnAFView.UseVisualStyleBackColor = true;
            this._btnAFView.Click += new System.EventHandler(this._btnAFView_Click);
            // 
            // _rbAFDefine
            // 
            this._rbAFDefine.AutoSize = true;
            this._rbAFDefine.Location = new System.Drawing.Point(48, 71);
            this._rbAFDefine.Name = "_rbAFDefine";
            this._rbAFDefine.Size = new System.Drawing.Size(137, 17);
            this._rbAFDefine.TabIndex = 4;
            this._rbAFDefine.TabStop = true;
            this._rbAFDefine.Text = "Define for this Valuation";
            this._rbAFDefine.UseVisualStyleBackColor = true;
            // 
            // _rbAFUseDefaults
            // 
            this._rbAFUseDefaults.AutoSize = true;
            this._rbAFUseDefaults.Location = new System.Drawing.Point(48, 48);
            this._rbAFUseDefaults.Name = "_rbAFUseDefaults";
            this._rbAFUseDefaults.Size = new System.Drawing.Size(86, 17);
            this._rbAFUseDefaults.TabIndex = 3;
            this._rbAFUseDefaults.TabStop = true;
            this._rbAFUseDefaults.Text = "Use Defaults";
            this._rbAFUseDefaults.UseVisualStyleBackColor = true;
            // 
            // _cbIncludeArchFees
            // 
            this._cbIncludeArchFees.AutoSize = true;
            this._cbIncludeArchFees.Location = new System.Drawing.Point(26, 25);
            this._cbIncludeArchFees.Name = "_cbIncludeArchFees";
            this._cbIncludeArchFees.Size = new System.Drawing.Size(132, 17);
            this._cbIncludeArchFees.TabIndex = 1;
            this._cbIncludeArchFees.Text = "Include Architect Fees";
            this._cbIncludeArchFees.UseVisualStyleBackColor = true;
            // 
            // _cardAddOns
            // 
            this._cardAddOns.CardBackColor = System.Drawing.Color.White;
            this._cardAddOns.CardForeColor = System.Drawing.Color.Empty;
            this._cardAddOns.Collapsible = false;
            this._cardAddOns.Controls.Add(this._salesTaxes);
            this._cardAddOns.Controls.Add(this._laborBurdens);
            this._cardAddOns.Controls.Add(this._lblPermit);
            this._cardAddOns.Controls.Add(this._permit);
            this._cardAddOns.Controls.Add(this._onpGrp);
            this._cardAddOns.Location = new System.Drawing.Point(0, 77);
            this._cardAddOns.Name = "_cardAddOns";
            this._cardAddOns.Size = new System.Drawing.Size(656, 144);
            this._cardAddOns.TabIndex = 4;
            this._cardAddOns.TabStop = false;
            this._cardAddOns.Text = "Add Ons";
            // 
            // _salesTaxes
            // 
            this._salesTaxes.Location = new System.Drawing.Point(445, 100);
            this._salesTaxes.Name = "_salesTaxes";
            this._salesTaxes.Size = new System.Drawing.Size(95, 23);
            this._salesTaxes.TabIndex = 23;
            this._salesTaxes.Text = "Sales Taxes";
            this._salesTaxes.UseVisualStyleBackColor = true;
            this._salesTaxes.Click += new System.EventHandler(this._salesTaxes_Click);
            // 
            // _laborBurdens
            // 
            this._laborBurdens.Location = new System.Drawing.Point(344, 100);
            this._laborBurdens.Name = "_laborBurdens";
            this._laborBurdens.Size = new System.Drawing.Size(95, 23);
            this._laborBurdens.TabIndex = 22;
            this._laborBurdens.Text = "Labor Burdens";
            this._laborBurdens.UseVisualStyleBackColor = true;
            this._laborBurdens.Click += new System.EventHandler(this._lbrBurdens_Click);
            // 
            // _lblPermit
            // 
            this._lblPermit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPermit.Location = new System.Drawing.Point(199, 64);
            this._lblPermit.Name = "_lblPermit";
            this._lblPermit.Size = new System.Drawing.Size(117, 16);
            this._lblPermit.TabIndex = 21;
            this._lblPermit.Text = "Permit Amount:";
            // 
            // _permit
            // 
            this._permit.AccessibleDescription = "";
            this._permit.Location = new System.Drawing.Point(344, 58);
            this._permit.MaxValue = new decimal(new int[] { 1410065407, 2, 0, 131072 });
            this._permit.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._permit.Name = "_permit";
            this._permit.NumDecPlaces = 2;
            this._permit.NumDigits = 10;
            this._permit.Size = new System.Drawing.Size(108, 24);
            this._permit.TabIndex = 20;
            this._permit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _onpGrp
            // 
            this._onpGrp.Controls.Add(this._cumONP);
            this._onpGrp.Controls.Add(this._profit);
            this._onpGrp.Controls.Add(this._overhead);
            this._onpGrp.Controls.Add(this._lblProfit);
            this._onpGrp.Controls.Add(this._lblOverhead);
            this._onpGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._onpGrp.Location = new System.Drawing.Point(13, 25);
            this._onpGrp.Name = "_onpGrp";
            this._onpGrp.Size = new System.Drawing.Size(152, 98);
            this._onpGrp.TabIndex = 1;
            this._onpGrp.TabStop = false;
            this._onpGrp.Text = "Overhead && Profit";
            // 
            // _cumONP
            // 
            this._cumONP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cumONP.Location = new System.Drawing.Point(16, 68);
            this._cumONP.Name = "_cumONP";
            this._cumONP.Size = new System.Drawing.Size(120, 24);
            this._cumONP.TabIndex = 2;
            this._cumONP.Text = "Cumulative O&&P";
            this._cumONP.CheckedChanged += new System.EventHandler(this._cumOP_CheckedChanged);
            // 
            // _profit
            // 
            this._profit.Format = Core.MP.Model.CalcBoxFormat.PERCENT;
            this._profit.Location = new System.Drawing.Point(96, 40);
            this._profit.MaxValue = new decimal(new int[] { 9999, 0, 0, 65536 });
            this._profit.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._profit.Name = "_profit";
            this._profit.NumDecPlaces = 1;
            this._profit.NumDigits = 3;
            this._profit.ShowCalcButton = false;
            this._profit.Size = new System.Drawing.Size(48, 24);
            this._profit.TabIndex = 1;
            this._profit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _overhead
            // 
            this._overhead.Format = Core.MP.Model.CalcBoxFormat.PERCENT;
            this._overhead.Location = new System.Drawing.Point(96, 16);
            this._overhead.MaxValue = new decimal(new int[] { 9999, 0, 0, 65536 });
            this._overhead.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this._overhead.Name = "_overhead";
            this._overhead.NumDecPlaces = 1;
            this._overhead.NumDigits = 3;
            this._overhead.ShowCalcButton = false;
            this._overhead.Size = new System.Drawing.Size(48, 24);
            this._overhead.TabIndex = 0;
            this._overhead.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblProfit
            // 
            this._lblProfit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblProfit.Location = new System.Drawing.Point(16, 44);
            this._lblProfit.Name = "_lblProfit";
            this._lblProfit.Size = new System.Drawing.Size(80, 16);
            this._lblProfit.TabIndex = 4;
            this._lblProfit.Text = "Profit:";
            // 
            // _lblOverhead
            // 
            this._lblOverhead.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblOverhead.Location = new System.Drawing.Point(16, 20);
            this._lblOverhead.Name = "_lblOverhead";
            this._lblOverhead.Size = new System.Drawing.Size(80, 16);
            this._lblOverhead.TabIndex = 3;
            this._lblOverhead.Text = "Overhead:";
            // 
            // _cardCoverText
            // 
            this._cardCoverText.CardBackColor = System.Drawing.Color.White;
            this._cardCoverText.CardForeColor = System.Drawing.Color.Empty;
            this._cardCoverText.Collapsible = false;
            this._cardCoverText.Controls.Add(this.label5);
            this._cardCoverText.Controls.Add(this._compHeader);
            this._cardCoverText.Location = new System.Drawing.Point(0, 0);
            this._cardCoverText.Name = "_cardCoverText";
            this._cardCoverText.Size = new System.Drawing.Size(656, 73);
            this._cardCoverText.TabIndex = 5;
            this._cardCoverText.TabStop = false;
            this._cardCoverText.Text = "Cover Text";
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(16, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(128, 16);
            this.label5.TabIndex = 2;
            this.label5.Text = "Company Header:";
            // 
            // _compHeader
            // 
            this._compHeader.BackGroundImageBegin = null;
            this._compHeader.BackGroundImageEnd = null;
            this._compHeader.BorderAdjustX = 1;
            this._compHeader.BorderAdjustY = 1;
            this._compHeader.IgnoreAutoCompleteCase = false;
            this._compHeader.Location = new System.Drawing.Point(151, 33);
            this._compHeader.MaskType = Core.Data.MaskType.Custom;
            this._compHeader.Name = "_compHeader";
            this._compHeader.Size = new System.Drawing.Size(161, 20);
            this._compHeader.TabIndex = 3;
            this._compHeader.SmartListButtonClick += new System.EventHandler(this._compHeader_SmartListButtonClick);
            this._compHeader.TextChanged += new System.EventHandler(this._compHeader_TextChanged);
            this._compHeader.Leave += new System.EventHandler(this._compHeader_Leave);
            // 
            // XVParamInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.Name = "XVParamInfo";
            this.Size = new System.Drawing.Size(656, 708);
            this._cardPL.ResumeLayout(false);
            this._groupBoxPricingOptions.ResumeLayout(false);
            this._groupBoxPricingOptions.PerformLayout();
            this._cardONP.ResumeLayout(false);
            this._cardONP.PerformLayout();
            this._cardPermits.ResumeLayout(false);
            this._cardPermits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._invalidDataErr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._reqInputErr)).EndInit();
            this._cardArchFees.ResumeLayout(false);
            this._cardArchFees.PerformLayout();
            this._cardAddOns.ResumeLayout(false);
            this._onpGrp.ResumeLayout(false);
            this._cardCoverText.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
