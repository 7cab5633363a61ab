/*
 * Shows a tax-default combo box above a vertical stack of ExceptionCntrl rows, one row per
 * ExceptionDoc in the ExceptionsDoc passed to Initialize. Initialize must run first, because most
 * other members read the documents and flags it stores. Edits in a row come back here through
 * events: they re-evaluate the Add Rule link, save through Save, and raise ExceptionsCntrlChanged.
 * When a row is removed, the rows below it move up and its document is dropped. The
 * ExceptionRemoved subscriber then supplies a new items list, which every remaining row reloads.
 * Save writes the default, prunes empty entries and lets rows veto before any row saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.PLControls
{
    /// <summary>
    /// Lists the tax exception rules and the tax default.
    /// </summary>
    public class ExceptionsCntrl : Ixrerio.UI.Low.Xm8UserControl
    {
        #region Members
        // Instances of the data objects - these aren't created here since they should
        // be created from some other app object.
        private Ixrerio.Interface.ITables.IXm8State _xm8State;
        /// <summary>
        /// List of exception items that the rows choose from; after each removal it is replaced by
        /// whatever the ExceptionRemoved subscriber assigns to its out parameter.
        /// </summary>
        private ExceptionItemsListDoc _exsDoc;
        /// <summary>
        /// Rules being edited; each row binds one ExceptionDoc from it, and a blank row adds a new
        /// ExceptionDoc to it.
        /// </summary>
        private ExceptionsDoc _exceptionsDoc;
        private System.Windows.Forms.Label _lblFull;
        private System.Windows.Forms.Label _lblAmount;
        private System.Windows.Forms.Label _lblDefault;
        private System.Windows.Forms.Label _lblException;
        private System.Windows.Forms.ErrorProvider _reqInputErr;
        private System.Windows.Forms.LinkLabel _llAddRule;
        private System.Windows.Forms.Panel _cardTDs;
        private System.ComponentModel.IContainer components;

        // handler for delegates for viewing and removing exceptions
        public delegate void ViewExceptionChangedHandler(ExceptionDoc tdDoc, string exceptionName);
        public event ViewExceptionChangedHandler ViewExceptionEvent;
        /// <summary>
        /// The out parameter lets the subscriber hand back a fresh items list, which
        /// RemoveException stores straight into _exsDoc.
        /// </summary>
        public delegate void ExceptionRemovedHandler(out ExceptionItemsListDoc exsDoc);
        public event ExceptionRemovedHandler ExceptionRemoved;

        // Exception controls in the order in which they are created
        private readonly List<ExceptionCntrl> _exControls = new List<ExceptionCntrl>();
        private System.Windows.Forms.Panel _exceptionPnl;
        private System.Windows.Forms.Label _taxDefaultLbl;
        private Core.UI.SmartComboBox _cbTaxDefault;
        // Pixels between Exception controls when they are stacked
        private int _verticalSpacing = 2;
        private bool _readOnly;
        /// <summary>
        /// When true, the Add Rule link ignores whether every exception item already has a rule.
        /// </summary>
        private bool _isEstimate;
        // Semaphore to keep the re-draw from firing and event
        private bool _inInit;
        /// <summary>
        /// A public delegate field rather than an event, so outside code can assign or invoke it
        /// directly.
        /// </summary>
        public EventHandler ExceptionsCntrlChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public ExceptionsCntrl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Translate the text into foreign language based on the configuration
            LanguageReplacer.Replace(this);
        }
        #endregion

        #region Disposal

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                for (int i = 0, count = _exControls.Count; i < count; i++)
                {
                    ExceptionCntrl ctrl = _exControls[i];
                    // Removing a newly built delegate still detaches the handler, because delegate
                    // removal matches by target and method.
                    ctrl.RemoveLinkClickedEvent -= new EventHandler(this.Ctrl_RemoveLinkClickedEvent);
                    ctrl.ExceptionTypeChangedEvent -= new EventHandler(this.Ctrl_ExceptionTypeChangedEvent);
                    ctrl.ExceptionChangedEvent -= new ExceptionCntrl.ExceptionChangedHandler(this.Ctrl_ExceptionsChangedEvent);
                    ctrl.ViewExceptionEvent -= new ExceptionCntrl.ViewExceptionChangedHandler(this.exceptionCntrl_ViewExceptionEvent);
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Rebuilds the whole control from the given documents. It can be called again: the old
        /// rows are disposed and the list is cleared before the new rows are built.
        /// </summary>
        public void Initialize(Ixrerio.Interface.ITables.IXm8State xm8State, ExceptionItemsListDoc exsDoc, ExceptionsDoc exceptionsDoc,
            bool readOnly, bool isEstimate)
        {
            // Set while rows are being built so that OnChanged skips its automatic Save during
            // this setup.
            _inInit = true;
            _xm8State = xm8State;
            _exsDoc = exsDoc;
            _exceptionsDoc = exceptionsDoc;
            _readOnly = readOnly;
            _isEstimate = isEstimate;
            base.Initialize(_xm8State);
            
            foreach (ExceptionCntrl ctrl in _exControls)
            {
                ctrl.Dispose();
            }

            _exControls.Clear();

            _cbTaxDefault.SuspendLayout();
            _cbTaxDefault.Clear();
            // Index 0 is Taxable and index 1 is Not taxable; SelectCBTaxDefault and SaveTaxDefault
            // both depend on this order.
            _cbTaxDefault.AddDataRow(new string[] { RS.PLD_TAXABLE });
            _cbTaxDefault.AddDataRow(new string[] { RS.NOT_TAXABLE });
            _cbTaxDefault.ResumeLayout();
            // Any TaxDefault value other than the two handled leaves the selection unchanged.
            this.SelectCBTaxDefault(_exceptionsDoc.TaxDefault);
            _cbTaxDefault.Enabled = !_readOnly;

            // Runs before any rows exist, so with zero rows the link is enabled unless the control
            // is read-only.
            EnableDisableAddRuleLink();
            if (_exceptionsDoc.GetFirst(out ExceptionDoc tdDoc))
            {
                do
                {
                    AddException(tdDoc);
                } while (_exceptionsDoc.GetNext(ref tdDoc));
            }
            else
            {
                // Add the first one
                if (!_readOnly)
                    AddException(null);
            }
            _inInit = false;
        }

        private void SelectCBTaxDefault(ExceptionsDoc.TaxableDefault taxDefault)
        {
            switch (taxDefault)
            {
                case ExceptionsDoc.TaxableDefault.Taxable:
                    _cbTaxDefault.SelectedIndex = 0;
                    break;
                case ExceptionsDoc.TaxableDefault.NotTaxable:
                    _cbTaxDefault.SelectedIndex = 1;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Returns false when any row refuses AllowClose, and in that case no row is saved. The tax
        /// default and the pruning of empty entries have already been applied by then.
        /// </summary>
        public bool Save()
        {
            if (_exceptionsDoc != null)
            {
                SaveTaxDefault();
                // Pruning happens only when there is more than one entry, so a single blank rule
                // and its row survive.
                if (_exceptionsDoc.Count > 1)
                    RemoveEmptyException();
                if (_exControls.Count > 1)
                    RemoveEmptyControls();

                for (int i = 0, iEnd = _exControls.Count; i < iEnd; i++)
                {
                    if (!_exControls[i].AllowClose())
                        return false;
                }

                for (int i = 0, iEnd = _exControls.Count; i < iEnd; i++)
                {
                    _exControls[i].SaveInformation();
                }
            }
            return true;
        }
        /// <summary>
        /// A selection of -1 (none) leaves TaxDefault unchanged.
        /// </summary>
        private void SaveTaxDefault()
        {
            switch (_cbTaxDefault.SelectedIndex)
            {
                case 0:
                    _exceptionsDoc.TaxDefault = ExceptionsDoc.TaxableDefault.Taxable;
                    break;
                case 1:
                    _exceptionsDoc.TaxDefault = ExceptionsDoc.TaxableDefault.NotTaxable;
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Pushes the flag to every row, the combo box and the Add Rule link; rows already shown
        /// keep their remove links as they are.
        /// </summary>
        public void SetReadOnly(bool readOnly)
        {
            _readOnly = readOnly;
            foreach (ExceptionCntrl ctrl in _exControls)
            {
                ctrl.SetReadOnly(readOnly);
            }
            _cbTaxDefault.Enabled = !readOnly;
            EnableDisableAddRuleLink();
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lblFull = new System.Windows.Forms.Label();
            this._lblAmount = new System.Windows.Forms.Label();
            this._lblDefault = new System.Windows.Forms.Label();
            this._lblException = new System.Windows.Forms.Label();
            this._llAddRule = new System.Windows.Forms.LinkLabel();
            this._reqInputErr = new System.Windows.Forms.ErrorProvider(this.components);
            this._cardTDs = new System.Windows.Forms.Panel();
            this._exceptionPnl = new System.Windows.Forms.Panel();
            this._taxDefaultLbl = new System.Windows.Forms.Label();
            this._cbTaxDefault = new Core.UI.SmartComboBox();
            ((System.ComponentModel.ISupportInitialize)(this._reqInputErr)).BeginInit();
            this._cardTDs.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblFull
            // 
            this._lblFull.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblFull.Location = new System.Drawing.Point(406, 2);
            this._lblFull.Name = "_lblFull";
            this._lblFull.Size = new System.Drawing.Size(234, 14);
            this._lblFull.TabIndex = 3;
            this._lblFull.Text = "Full Or Excess Taxable";
            this._lblFull.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblAmount
            // 
            this._lblAmount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblAmount.Location = new System.Drawing.Point(253, 2);
            this._lblAmount.Name = "_lblAmount";
            this._lblAmount.Size = new System.Drawing.Size(147, 14);
            this._lblAmount.TabIndex = 2;
            this._lblAmount.Text = "Taxable Only If Greater Than";
            this._lblAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblDefault
            // 
            this._lblDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblDefault.Location = new System.Drawing.Point(140, 2);
            this._lblDefault.Name = "_lblDefault";
            this._lblDefault.Size = new System.Drawing.Size(107, 14);
            this._lblDefault.TabIndex = 1;
            this._lblDefault.Text = "Taxable Type";
            this._lblDefault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblException
            // 
            this._lblException.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblException.Location = new System.Drawing.Point(4, 2);
            this._lblException.Name = "_lblException";
            this._lblException.Size = new System.Drawing.Size(130, 14);
            this._lblException.TabIndex = 0;
            this._lblException.Text = "Exception Items";
            this._lblException.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _llAddRule
            // 
            this._llAddRule.AutoSize = true;
            this._llAddRule.Location = new System.Drawing.Point(649, 35);
            this._llAddRule.Name = "_llAddRule";
            this._llAddRule.Size = new System.Drawing.Size(51, 13);
            this._llAddRule.TabIndex = 4;
            this._llAddRule.TabStop = true;
            this._llAddRule.Text = "Add Rule";
            this._llAddRule.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._llAddRule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._llAddCoverage_LinkClicked);
            // 
            // _reqInputErr
            // 
            this._reqInputErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._reqInputErr.ContainerControl = this;
            // 
            // _cardTDs
            // 
            this._cardTDs.AutoSize = true;
            this._cardTDs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._cardTDs.Controls.Add(this._lblException);
            this._cardTDs.Controls.Add(this._lblDefault);
            this._cardTDs.Controls.Add(this._lblFull);
            this._cardTDs.Controls.Add(this._lblAmount);
            this._cardTDs.Location = new System.Drawing.Point(3, 32);
            this._cardTDs.Name = "_cardTDs";
            this._cardTDs.Size = new System.Drawing.Size(643, 16);
            this._cardTDs.TabIndex = 2;
            // 
            // _exceptionPnl
            // 
            this._exceptionPnl.Anchor = System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this._exceptionPnl.AutoScroll = true;
            this._exceptionPnl.Location = new System.Drawing.Point(0, 54);
            this._exceptionPnl.Name = "_exceptionPnl";
            this._exceptionPnl.Size = new System.Drawing.Size(735, 325);
            this._exceptionPnl.TabIndex = 3;
            // 
            // _taxDefaultLbl
            // 
            this._taxDefaultLbl.AutoSize = true;
            this._taxDefaultLbl.Location = new System.Drawing.Point(0, 11);
            this._taxDefaultLbl.Name = "_taxDefaultLbl";
            this._taxDefaultLbl.Size = new System.Drawing.Size(62, 13);
            this._taxDefaultLbl.TabIndex = 0;
            this._taxDefaultLbl.Text = "Tax Default";
            this._taxDefaultLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _cbTaxDefault
            // 
            this._cbTaxDefault.ColumnWidths = new int[] {
        150};
            this._cbTaxDefault.DropDownWidth = 150;
            this._cbTaxDefault.DroppedDown = false;
            this._cbTaxDefault.Location = new System.Drawing.Point(140, 5);
            this._cbTaxDefault.Name = "_cbTaxDefault";
            this._cbTaxDefault.ReadOnly = false;
            this._cbTaxDefault.SelectedIndex = -1;
            this._cbTaxDefault.SelectedItem = null;
            this._cbTaxDefault.SelectedKey = null;
            this._cbTaxDefault.SelectedText = "";
            this._cbTaxDefault.SelectedValue = null;
            this._cbTaxDefault.Size = new System.Drawing.Size(118, 21);
            this._cbTaxDefault.TabIndex = 1;
            this._cbTaxDefault.SelectionChangeCommitted += new System.EventHandler(this._cbTaxDefault_SelectionChangeCommitted);
            // 
            // ExceptionsCntrl
            // 
            this.Controls.Add(this._cbTaxDefault);
            this.Controls.Add(this._taxDefaultLbl);
            this.Controls.Add(this._exceptionPnl);
            this.Controls.Add(this._cardTDs);
            this.Controls.Add(this._llAddRule);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExceptionsCntrl";
            this.Size = new System.Drawing.Size(735, 379);
            ((System.ComponentModel.ISupportInitialize)(this._reqInputErr)).EndInit();
            this._cardTDs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Add, Remove, Resort
        /// <summary>
        /// A null tdDoc creates a new blank ExceptionDoc and registers it in _exceptionsDoc before
        /// the row is built.
        /// </summary>
        private void AddException(ExceptionDoc tdDoc)
        {
            if (tdDoc == null)
            {
                // Create the binding document.
                tdDoc = new ExceptionDoc();
                _exceptionsDoc.Add(tdDoc);
            }

            // Y position: the first row sits at _verticalSpacing, and each later row sits
            // _verticalSpacing below the bottom of the previous row. For example, with spacing 2
            // and a first row at Y=2 of height 25, the next row goes at 2+25+2=29.
            ExceptionCntrl ctrl = new ExceptionCntrl();
            // Set the coordinates for the control
            ctrl.Location = new Point(_lblException.Location.X,
                _exControls.Count == 0 ? _verticalSpacing : _verticalSpacing + _exControls[_exControls.Count - 1].Location.Y + _exControls[_exControls.Count - 1].Height);
            ctrl.Visible = true;
            // Initialize the control
            ctrl.Initialize(_xm8State, _exsDoc, _exceptionsDoc, tdDoc, _readOnly);
            ctrl.RemoveLinkClickedEvent += this.Ctrl_RemoveLinkClickedEvent;
            ctrl.ExceptionTypeChangedEvent += this.Ctrl_ExceptionTypeChangedEvent;
            ctrl.ExceptionChangedEvent += this.Ctrl_ExceptionsChangedEvent;
            ctrl.ViewExceptionEvent += this.exceptionCntrl_ViewExceptionEvent;
            this._exceptionPnl.Controls.Add(ctrl);
            ctrl.Focus();
            _exControls.Add(ctrl);
            ctrl.RemoveLinkVisible = !_readOnly;
            // Uses the new row's own name, so a row whose name is empty disables the link until a
            // name is chosen.
            EnableDisableAddRuleLink(ctrl);
        }

        private void exceptionCntrl_ViewExceptionEvent(ExceptionDoc tdDoc, string exceptionName)
        {
            if (ViewExceptionEvent != null)
                ViewExceptionEvent(tdDoc, exceptionName);
        }

        /// <summary>
        /// Removes at most one empty-named row per call, and stops right away because
        /// RemoveException changes _exControls, which would break the foreach.
        /// </summary>
        private void RemoveEmptyControls()
        {
            foreach (ExceptionCntrl ctrl in _exControls)
            {
                if (ctrl.Exception.ExceptionName.Length == 0 && _exControls.Count > 1)
                {
                    RemoveException(ctrl);
                    break;
                }
            }
        }

        /// <summary>
        /// Walks backwards so that each RemoveAt leaves the indices still to be visited valid;
        /// every row is removed.
        /// </summary>
        public void RemoveAllControls()
        {
            int i = _exControls.Count;
            for (int ii = i - 1; ii >= 0; ii = ii - 1)
            {
                ExceptionCntrl ec = _exControls[ii];
                RemoveException(ec);
            }
        }

        /// <summary>
        /// If the first entry is empty, it is removed and the scan stops there. Otherwise the walk
        /// starts at the second entry, fetching each successor before a possible Remove.
        /// CloneReferenceFrom then carries that successor into exceptionDoc for the next pass,
        /// until no successor is found.
        /// </summary>
        private void RemoveEmptyException()
        {
            if (_exceptionsDoc.GetFirst(out ExceptionDoc exceptionDoc))
            {
                if (exceptionDoc.ExceptionName.Length == 0)
                {
                    _exceptionsDoc.Remove(exceptionDoc);
                }
                else
                {
                    ExceptionDoc nextExceptionDoc = null;
                    bool nextFound;
                    if (_exceptionsDoc.GetNext(ref exceptionDoc))
                    {
                        do
                        {
                            nextFound = _exceptionsDoc.GetNext(exceptionDoc, out nextExceptionDoc);
                            if (exceptionDoc.ExceptionName.Length == 0)
                            {
                                _exceptionsDoc.Remove(exceptionDoc);
                            }
                            if (nextFound)
                                exceptionDoc.CloneReferenceFrom(nextExceptionDoc);
                        }
                        while (nextFound);
                    }
                }
            }

        }

        /// <summary>
        /// Sets DisableChangedEvent on every row; RemoveException brackets its Focus call with
        /// true/false.
        /// </summary>
        private void SetChangedSemaphore(bool setting)
        {
            for (int i = 0, iEnd = _exControls.Count; i < iEnd; i++)
            {
                _exControls[i].DisableChangedEvent = setting;
            }

        }

        /// <summary>
        /// Finds the sender's index by reference. If the sender is not a row, only the combo-box
        /// refill at the end runs.
        /// </summary>
        private void RemoveException(object sender)
        {
            int i = -1;
            int iEnd = _exControls.Count;
            for (int ii = 0; ii < iEnd; ii++)
            {
                if (sender == _exControls[ii])
                    i = ii;
            }
            if (i != -1)
            {
                ExceptionCntrl killThisControl = _exControls[i];
                Point takeTheSpotOf = killThisControl.Location;
                // Now re-locate the other controls based on this one's coords
                for (int ii = i + 1; ii < iEnd; ii++)
                {
                    ExceptionCntrl cntrl = _exControls[ii];
                    Point loc = cntrl.Location;
                    cntrl.Location = takeTheSpotOf;
                    takeTheSpotOf = loc;
                }
                // The document is removed only if _exceptionsDoc holds an entry with the row's
                // exception name.
                if (_exceptionsDoc.Get(killThisControl.Exception.ExceptionName, out ExceptionDoc tdDoc))
                {
                    _exceptionsDoc.Remove(killThisControl.Exception);
                }
                this._exceptionPnl.Controls.Remove(killThisControl);
                _exControls.RemoveAt(i);
                if (ExceptionRemoved != null)
                {
                    ExceptionRemoved(out _exsDoc);
                }
                iEnd--;
                SetChangedSemaphore(true);
                // Focus goes to the row that now holds the removed index, or to the one above it.
                // For example, removing index 2 of 3 leaves iEnd=2 and focuses index 1; removing
                // index 0 focuses the new index 0.
                int focus = i < iEnd ? i : i - 1;
                if (focus > -1 && focus < _exControls.Count)
                {
                    _exControls[focus].Focus();
                }
                SetChangedSemaphore(false);
                EnableDisableAddRuleLink();
            }
            // This is calculated in the exceptionsbiz object, so 'exsDoc' contains the new info... we want to fill our boxes based
            // on the fresh value of exsDoc, so call refresh on each of the columns
            foreach (ExceptionCntrl ec in this._exControls)
            {
                ec.FillExceptionComboBox(_exsDoc, true);
            }
        }
        /// <summary>
        /// True when every item name in _exsDoc has a matching ExceptionDoc, and also true when
        /// _exsDoc has no items.
        /// </summary>
        private bool AllExceptionsUsed( )
        {
            bool usedAll = true;
            if (_exsDoc.GetFirst(out ExceptionItemsDoc exceptionItemsDoc))
            {
                do
                {
                    if (!_exceptionsDoc.Get(exceptionItemsDoc.Name, out ExceptionDoc exceptionDoc))
                    {
                        usedAll = false;
                        break;
                    }
                }
                while (_exsDoc.GetNext(ref exceptionItemsDoc));
            }
            return usedAll;
        }
        private void EnableDisableAddRuleLink()
        {
            if (_exControls.Count >= 0)
            {
                // Outside estimates, adding also needs at least one unused exception item. In both
                // modes the last row must already have a name, unless there are no rows.
                if (!_isEstimate)
                    _llAddRule.Enabled = !_readOnly && ((_exControls.Count == 0) || ((!this.AllExceptionsUsed()) && (_exControls[_exControls.Count - 1].Exception.ExceptionName.Length != 0)));
                else
                    _llAddRule.Enabled = !_readOnly && ((_exControls.Count == 0) || (_exControls[_exControls.Count - 1].Exception.ExceptionName.Length != 0));

            }
        }
        /// <summary>
        /// Same rule as the parameterless overload, but it checks the given row's name instead of
        /// the last row's.
        /// </summary>
        private void EnableDisableAddRuleLink(ExceptionCntrl cntrl)
        {
            if (!_isEstimate)
                _llAddRule.Enabled = !_readOnly && ((_exControls.Count == 0) || ((!this.AllExceptionsUsed()) && (cntrl.Exception.ExceptionName.Length != 0)));
            else
                _llAddRule.Enabled = !_readOnly && ((_exControls.Count == 0) || (cntrl.Exception.ExceptionName.Length != 0));

        }
        #endregion

        #region Properties
        /// <summary>
        /// Pixels between Exception controls for layout purposes.
        /// </summary>
        public int VerticalSpacing
        {
            get { return _verticalSpacing; }
            // Only affects rows added afterwards; rows already placed keep their positions.
            set { this._verticalSpacing = value; }
        }

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// The event handler for the add-rule link label
        /// </summary>
        private void _llAddCoverage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Passing null creates both a new blank ExceptionDoc and its row.
            AddException(null);
        }

        /// <summary>
        /// Remove a control, and resort the layout
        /// </summary>
        private void Ctrl_RemoveLinkClickedEvent(object sender, EventArgs e)
        {
            // The sender is already out of _exControls, so the refill below reaches every
            // remaining row.
            RemoveException(sender);
            this.ResetExceptionComboBoxLists((ExceptionCntrl)sender);
        }
        private void Ctrl_ExceptionTypeChangedEvent(object sender, EventArgs e)
        {
            // The row that changed keeps its own list; only the other rows reload theirs.
            this.ResetExceptionComboBoxLists((ExceptionCntrl)sender);
        }


        private void Ctrl_ExceptionsChangedEvent(ExceptionCntrl covCtrl)
        {
            EnableDisableAddRuleLink();
            OnChanged();
        }

        /// <summary>
        /// During Initialize the Save is skipped, but ExceptionsCntrlChanged is still raised, and
        /// Save's false result is not passed on.
        /// </summary>
        private void OnChanged()
        {
            if (!_inInit)
                this.Save();

            if (this.ExceptionsCntrlChanged != null)
            {
                ExceptionsCntrlChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Refills the exception lists of all rows except covCtrl, by reference comparison.
        /// </summary>
        private void ResetExceptionComboBoxLists(ExceptionCntrl covCtrl)
        {
            for (int i = this._exControls.Count, ii = 0; ii < i; ii = ii + 1)
            {
                if (this._exControls[ii] != covCtrl)
                    this._exControls[ii].FillExceptionComboBox(true);
            }
        }

        private void _cbTaxDefault_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SaveTaxDefault();
            for (int i = _exControls.Count, ii = 0; ii < i; ii = ii + 1)
            {
                // Each row receives the new default and the opposite taxable type. For example, a
                // Taxable default passes NotTaxable as the second argument.
                _exControls[ii].ResetCBDefault(_exceptionsDoc.TaxDefault, 
                    _exceptionsDoc.TaxDefault == ExceptionsDoc.TaxableDefault.Taxable ?
                        ExceptionDoc.TaxableType.NotTaxable : ExceptionDoc.TaxableType.Taxable);
            }
            OnChanged();
        }

        #endregion Control Event Handlers
    }
}
