/*
 * Edits one ExceptionDoc row with an exception-name combo, a default-taxability combo, a
 * full-or-excess combo and an amount box. Initialize stores the documents, fills the lists from
 * them, copies the document into the fields and then enables controls in a cascade. A new
 * exception choice is written to the document at once, but the other fields reach it only when
 * SaveInformation runs. Every edit raises ExceptionChangedEvent, so the owner can react to each
 * field change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ixrerio.UI.PLControls
{
    public partial class ExceptionCntrl : Ixrerio.UI.Low.Xm8UserControl
    {
        public delegate void ExceptionChangedHandler(ExceptionCntrl covCtrl);

        public delegate void TaxableDefaultSizeChangedHandler(ExceptionCntrl covCtrl, int change);

        /// <summary>
        /// Receives the edited document and its exception name as it stood when the View link was
        /// clicked.
        /// </summary>
        public delegate void ViewExceptionChangedHandler(Ixrerio.Data.ProjPLShared.ExceptionDoc tdDoc, string exceptionName);

        private Ixrerio.Interface.ITables.IXm8State _xm8State;
        /// <summary>
        /// The document this row edits and writes back to.
        /// </summary>
        private Ixrerio.Data.ProjPLShared.ExceptionDoc _tdDoc;
        /// <summary>
        /// The collection holding this document's siblings and the TaxDefault that decides the
        /// default combo's first row.
        /// </summary>
        private Ixrerio.Data.ProjPLShared.ExceptionsDoc _tdsDoc;
        private bool _disableChangedEvent;
        /// <summary>
        /// The exception items that may be offered in the exception combo.
        /// </summary>
        private Ixrerio.Data.ProjPLShared.ExceptionItemsListDoc _exsDoc;
        bool _readOnly;


        public event EventHandler RemoveLinkClickedEvent;
        public event ExceptionChangedHandler ExceptionChangedEvent;
        public event EventHandler ExceptionTypeChangedEvent;
        public event ViewExceptionChangedHandler ViewExceptionEvent;


        public ExceptionCntrl()
        {
            InitializeComponent();
            // Called after InitializeComponent so that the child controls it works on already
            // exist.
            Core.UI.LanguageReplacer.Replace(this);
        }

        public void Initialize(Ixrerio.Interface.ITables.IXm8State xm8State, Ixrerio.Data.ProjPLShared.ExceptionItemsListDoc exsDoc, Ixrerio.Data.ProjPLShared.ExceptionsDoc tdsDoc, Ixrerio.Data.ProjPLShared.ExceptionDoc tdDoc, bool readOnly)
        {
            _xm8State = xm8State;
            _exsDoc = exsDoc;
            _readOnly = readOnly;

            base.Initialize(_xm8State);
            // _tdDoc and _tdsDoc must be set before SetLists, which reads _tdsDoc.TaxDefault and
            // _tdDoc.ExceptionName.
            _tdDoc = tdDoc;
            _tdsDoc = tdsDoc;
            
            _disableChangedEvent = true;
            
            // The lists are filled before Init because FillFields looks up the document's name
            // among the combo rows.
            SetLists();
            Init();
            
            _disableChangedEvent = false;
        }

        /// <summary>
        /// Each level narrows the one before. The exception combo needs only write access, the
        /// Remove link and default combo also need a selected exception, and the portion combo and
        /// amount also need default index 1 (taxable only if). For example, with edit access, an
        /// exception chosen and default index 0, Remove and default are on, and portion and amount
        /// are off.
        /// </summary>
        private void SetStates()
        {
            bool enable = !_readOnly;
            _cbException.Enabled = enable;

            if (_cbException.SelectedIndex == -1)
            {
                enable = false;
            }
            _llblRemove.Visible = enable;
            _cbDefault.Enabled = enable;

            if (_cbDefault.SelectedIndex != 1)
            {
                enable = false;
            }
            _cbFullOrExcessTaxable.Enabled = enable;
            _nbTaxableGreaterAmt.Enabled = enable;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public Ixrerio.Data.ProjPLShared.ExceptionDoc Exception
        {
            get
            {
                return _tdDoc;
            }
        }

        private void SetLists()
        {
            FillCBDefault(_tdsDoc.TaxDefault);
            
            _cbFullOrExcessTaxable.SuspendLayout();
            _cbFullOrExcessTaxable.Clear();
            // Each comma-separated piece becomes one row in resource order, and
            // SaveCBFullOrExcessTaxable depends on that order.
            string[] items = Ixrerio.Data.Res.RS.ST_FULL_OR_EXCESS.Split(',');
            foreach (string item in items)
            {
                _cbFullOrExcessTaxable.AddDataRow(new string[] { item });
            }
            _cbFullOrExcessTaxable.ResumeLayout();

            FillExceptionComboBox(false);
        }

        public void SetReadOnly(bool readOnly)
        {
            _readOnly = readOnly;
            _cbException.Enabled = !readOnly;
            SetStates();
        }


        private void Init()
        {
            FillFields();
            SetStates();
        }

        /// <summary>
        /// Row 0 stands for the collection-wide default, either not taxable or taxable, and row 1
        /// is always "taxable only if".
        /// </summary>
        private void FillCBDefault(Ixrerio.Data.ProjPLShared.ExceptionsDoc.TaxableDefault taxDefault)
        {
            _cbDefault.SuspendLayout();
            _cbDefault.Clear();
            if (taxDefault == Ixrerio.Data.ProjPLShared.ExceptionsDoc.TaxableDefault.NotTaxable)
            {
                _cbDefault.AddDataRow(new string[] { Ixrerio.Data.Res.RS.NOT_TAXABLE });
                _cbDefault.AddDataRow(new string[] { Ixrerio.Data.Res.RS.TAXABLE_ONLY_IF });
            }
            else
            {
                _cbDefault.AddDataRow(new string[] { Ixrerio.Data.Res.RS.PLD_TAXABLE });
                _cbDefault.AddDataRow(new string[] { Ixrerio.Data.Res.RS.TAXABLE_ONLY_IF });
            }
            _cbDefault.ResumeLayout();
        }

        public void FillExceptionComboBox(Ixrerio.Data.ProjPLShared.ExceptionItemsListDoc exsDoc, bool restore)
        {
            _exsDoc = exsDoc;
            FillExceptionComboBox(restore);
        }

        /// <summary>
        /// Lists only the exception items that no sibling document already uses, while this
        /// document's own name stays listed. For example, if the siblings use A (this row) and B,
        /// and the items are A, B and C, the combo shows A and C. With restore, the prior selection
        /// is selected again; otherwise a single remaining choice is selected automatically.
        /// </summary>
        public void FillExceptionComboBox(bool restore)
        {
            object selectedException = _cbException.SelectedItem;

            // The dictionary is used only as a set of taken names, so its values are null.
            Dictionary<string, object> exceptionList = new Dictionary<string, object>();
            foreach (Ixrerio.Data.ProjPLShared.ExceptionDoc tdDoc in _tdsDoc)
            {
                if (tdDoc.ExceptionName != _tdDoc.ExceptionName)
                {
                    exceptionList[tdDoc.ExceptionName] = null;
                }
            }

            _cbException.SuspendLayout();
            _cbException.Clear();
            foreach (Ixrerio.Data.ProjPLShared.ExceptionItemsDoc exDoc in _exsDoc)
            {
                if (!exceptionList.ContainsKey(exDoc.Name))
                {
                    _cbException.AddDataRow(new string[] { exDoc.Name });
                }
            }
            if (restore)
            {
                _cbException.SelectedItem = selectedException;
            }
            else if (_cbException.ItemCount == 1)
            {
                _cbException.SelectedIndex = 0;
            }
            _cbException.ResumeLayout();
        }

        /// <summary>
        /// This may enable the exception combo even when the row is read-only. Init and
        /// RefreshControl call SetStates afterwards, which applies the read-only setting again.
        /// </summary>
        private void FillFields()
        {
            _cbException.SelectedIndex = _cbException.GetRowIndex(_tdDoc.ExceptionName);
            if (_cbException.SelectedIndex >= 0)
            {
                _cbException.Enabled = true;
            }

            SelectCBDefault(_tdDoc.Taxable);
            SelectCBFullOrExcessTaxable(_tdDoc.PortionTaxable);

            // The document stores the amount as a double, while the box holds a decimal with 2
            // decimal places and 9 digits.
            _nbTaxableGreaterAmt.DecVal = Convert.ToDecimal(_tdDoc.Amount);
        }

        public void ResetCBDefault(Ixrerio.Data.ProjPLShared.ExceptionsDoc.TaxableDefault taxDefault, Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType taxableType)
        {
            FillCBDefault(taxDefault);
            SelectCBDefault(taxableType);

            SetStates();
        }

        /// <summary>
        /// Taxable and NotTaxable both map to row 0, because that row shows whichever default
        /// FillCBDefault listed. A value not handled here leaves the selection unchanged.
        /// </summary>
        public void SelectCBDefault(Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType taxableType)
        {
            switch (taxableType)
            {
                case Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType.Taxable:
                    _cbDefault.SelectedIndex = 0;
                    break;

                case Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType.NotTaxable:
                    _cbDefault.SelectedIndex = 0;
                    break;

                case Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType.TaxableOnlyIf:
                    _cbDefault.SelectedIndex = 1;
                    break;
            }
        }

        private void SelectCBFullOrExcessTaxable(Ixrerio.Data.ProjPLShared.ExceptionDoc.PortionTaxableType portionTaxableType)
        {
            switch (portionTaxableType)
            {
                case Ixrerio.Data.ProjPLShared.ExceptionDoc.PortionTaxableType.FullAmount:
                    _cbFullOrExcessTaxable.SelectedIndex = 0;
                    break;

                case Ixrerio.Data.ProjPLShared.ExceptionDoc.PortionTaxableType.OnlyAmountInExcess:
                    _cbFullOrExcessTaxable.SelectedIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// This reverses SelectCBDefault. Row 0 becomes the collection's default type. Any other
        /// index, including -1 after ClearFields, becomes TaxableOnlyIf.
        /// </summary>
        private void SaveCBDefault()
        {
            if (_tdsDoc.TaxDefault == Ixrerio.Data.ProjPLShared.ExceptionsDoc.TaxableDefault.NotTaxable)
            {
                if (_cbDefault.SelectedIndex == 0)
                {
                    _tdDoc.Taxable = Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType.NotTaxable;
                }
                else
                {
                    _tdDoc.Taxable = Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType.TaxableOnlyIf;
                }
            }
            else
            {
                if (_cbDefault.SelectedIndex == 0)
                {
                    _tdDoc.Taxable = Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType.Taxable;
                }
                else
                {
                    _tdDoc.Taxable = Ixrerio.Data.ProjPLShared.ExceptionDoc.TaxableType.TaxableOnlyIf;
                }
            }
        }

        private void SaveCBFullOrExcessTaxable()
        {
            // The cast relies on row order matching the enum's numeric values, as
            // SelectCBFullOrExcessTaxable maps FullAmount to 0 and OnlyAmountInExcess to 1.
            _tdDoc.PortionTaxable = (Ixrerio.Data.ProjPLShared.ExceptionDoc.PortionTaxableType)_cbFullOrExcessTaxable.SelectedIndex;
        }

        /// <summary>
        /// Copies all four fields into the document. Apart from the exception name, edits stay in
        /// the controls until this runs.
        /// </summary>
        public void SaveInformation()
        {
            SaveException();
            SaveCBDefault();
            SaveCBFullOrExcessTaxable();
            _tdDoc.Amount = Convert.ToDouble(_nbTaxableGreaterAmt.DecVal);
        }

        private void SaveException()
        {
            _tdDoc.ExceptionName = GetExceptionFromField();
        }

        public bool IsComplete()
        {
            if (!IsValid())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A row counts as valid, and so complete and closable, only when an exception is selected.
        /// </summary>
        public bool IsValid()
        {
            if (_cbException.SelectedIndex < 0)
            {
                return false;
            }
            return true;
        }
        
        public bool AllowClose()
        {
            return IsValid();
        }

        /// <summary>
        /// After every selection is cleared, SetStates leaves only the exception combo enabled,
        /// unless the row is read-only.
        /// </summary>
        public void ClearFields()
        {
            _disableChangedEvent = true;
            _nbTaxableGreaterAmt.DoubleVal = 0.0;
            _cbException.SelectedIndex = -1;
            _cbDefault.SelectedIndex = -1;
            _cbFullOrExcessTaxable.SelectedIndex = -1;
            _disableChangedEvent = false;
            SetStates();
        }
         
        /// <summary>
        /// Returns "" when nothing is selected; otherwise it returns the first column of the
        /// selected row.
        /// </summary>
        public string GetExceptionFromField()
        {
            int selInd = _cbException.SelectedIndex;
            if (selInd < 0)
            {
                return "";
            }

            string[] ary;
            _cbException.GetDataRow(selInd, out ary);

            return ary[0];
        }

        /// <summary>
        /// This swaps the edited document but does not rebuild the lists. The exception combo still
        /// excludes names as they were computed against the earlier document.
        /// </summary>
        public void RefreshControl(Ixrerio.Data.ProjPLShared.ExceptionDoc tdDoc)
        {
            _tdDoc = tdDoc;
            FillFields();
            SetStates();
        }

        public bool DisableChangedEvent
        {
            get { return _disableChangedEvent; }
            set { _disableChangedEvent = value; }
        }

        public bool RemoveLinkVisible
        {
            get { return _llblRemove.Visible; }
            set { _llblRemove.Visible = value; }
        }

        public bool RemoveLinkEnabled
        {
            get { return _llblRemove.Enabled; }
            set { _llblRemove.Enabled = value; }
        }
        # region Event Handlers

        /// <summary>
        /// Listeners are told about the removal before the general change event is raised.
        /// </summary>
        private void _llblRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (RemoveLinkClickedEvent != null)
            {
                RemoveLinkClickedEvent(this, new EventArgs());
            }

            OnChanged();
        }
         
        /// <summary>
        /// The name is saved before the events are raised, so handlers of ExceptionTypeChangedEvent
        /// read the new name from Exception.
        /// </summary>
        private void _cbException_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SaveException();
            SetStates();
            OnChanged();
            OnExceptionTypeChanged();
        }

        private void OnExceptionTypeChanged()
        {
            if (ExceptionTypeChangedEvent != null)
            {
                ExceptionTypeChangedEvent(this, new EventArgs());
            }
        }

        private void OnChanged()
        {
            if (ExceptionChangedEvent != null)
            {
                ExceptionChangedEvent(this);
            }
        }

        private void _cbDefault_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetStates();
            OnChanged();
        }

        private void _cbFullOrExcessTaxable_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SetStates();
            OnChanged();
        }

        private void lLblViewException_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ViewExceptionEvent != null)
            {
                // The name passed is the one last saved, which matches the combo because selection
                // changes save it at once.
                ViewExceptionEvent(this._tdDoc, this._tdDoc.ExceptionName);
            }
        }
        # endregion

        /// <summary>
        /// This fires for every text edit, but the amount reaches the document only in
        /// SaveInformation.
        /// </summary>
        private void _nbTaxableGreaterAmt_TextChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

    }
}
