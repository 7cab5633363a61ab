/*
 * Hosts the foundation part of a manufactured-home estimate as a WinForms user control: a type
 * picklist, a material picklist shown only when a type that needs material is present, shape and
 * slope combo boxes, and two optional basement inputs. Initialize must run first to hand over the
 * data object and writer. LoadData then reads answers from the estimate's answer tree, filtered
 * per question section, into the controls. User edits mark the writer as changed. SaveData writes
 * the controls back, and ValidatePage checks the saved sections. The flags _onLoad, _initialized,
 * _firstTime and _reloadMaterial, shared across these methods, decide when handlers act, when
 * combo items are added and when error icons appear.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;
using Core.Data;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.UI.Writer;
using Ixrerio.UI.Low;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using XV.UI;
#endregion


namespace XV.UI.ManufacturedHome {
    /// <summary>
    /// Summary description for FoundationSection.
    /// </summary>
    public class FoundationMHSection : System.Windows.Forms.UserControl {


        /// <summary>
        /// Raised when the type picklist, the material picklist or the slope combo gets focus, with
        /// the inner control as sender; the first LoadData subscribes this control's own
        /// FoundationMHSectionGotFocusResponse to it.
        /// </summary>
        public event EventHandler FoundationMHSectionGotFocus;
        /// <summary>
        /// Raised only after a user-driven type change has been saved and laid out; never during
        /// LoadData, because HandleFoundationTypeChanged returns early while _onLoad is set.
        /// </summary>
        public event EventHandler FoundationTypeChanged;

        /// <summary>
        /// Keeps the flag and the panel's visibility in step; AdjustHeights reads the flag, which
        /// holds the set value even where the panel's Visible getter would report false because a
        /// parent is hidden.
        /// </summary>
        private bool MaterialPanelVisible {
            get { return _materialPanelVisible; }
            set { 
                _materialPanelVisible = value;
                _panelFoundationMaterial.Visible = value;
            }
        }
            
        /// <summary>
        /// Shows or hides the label, spinner and percent sign as one group; when false,
        /// SaveFoundationOptions writes 0 for the "FIN" option whatever the spinner holds.
        /// </summary>
        private bool ShowPercentBsmtFinished {
            get { return _showPercentBsmtFinished; }
            set {
                _showPercentBsmtFinished = value;
                _lblPctBsmtFinished.Visible = value;
                _upDownPctBsmtFinished.Visible = value;
                _lblPercentSign.Visible = value;            
            }
        }

        /// <summary>
        /// Also decides whether AdjustHeights moves the checkbox and whether a checked box is saved
        /// as 1 for the "WO" option.
        /// </summary>
        private bool ShowWalkOutBsmt {
            get { return _showWalkOutBsmt; }
            set {
                _showWalkOutBsmt = value;
                _chkWalkOut.Visible = value;
            }
        }
        
        #region Member variables

        private bool _materialPanelVisible;
        /// <summary>
        /// True from Initialize until the first SaveData; while true, and until the results page
        /// has been seen, error icons on the picklists and the shape error provider stay off.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// False until the first LoadData finishes; it gates the one-time event wiring and the
        /// adding of combo items, so later loads reuse the combo item lists built the first time.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Set for the length of LoadData so that setting controls in code neither saves answers
        /// nor marks the writer as changed.
        /// </summary>
        private bool _onLoad;
        /// <summary>
        /// Set by SaveFoundationMaterial when it cleared the material picklist because no type
        /// needed material; SetMaterialVisibility reloads the picklist when this is set.
        /// </summary>
        private bool _reloadMaterial;
        private XVDataMH _pXVData;
        private XVWriterMH _pXVWrit;
        private bool _showPercentBsmtFinished;
        private bool _showWalkOutBsmt;

        private Core.UI.Card _card;
        private Core.UI.Picklist _pklstFoundationType;
        private System.Windows.Forms.Label _labelFoundationType;
        private System.Windows.Forms.Panel _panelFoundationMaterial;
        private System.Windows.Forms.Label _labelFoundationMaterial;
        private Core.UI.Picklist _pklstFoundationMaterial;
        private System.Windows.Forms.ComboBox _comboBoxSlope;
        protected System.Windows.Forms.ComboBox _cmbFoundationShape;
        private System.Windows.Forms.Label _lblFoundationShape;
        protected Core.UI.AsymSpinner2 _upDownPctBsmtFinished;
        private System.Windows.Forms.Label _lblPercentSign;
        private System.Windows.Forms.Label _lblPctBsmtFinished;
        protected System.Windows.Forms.CheckBox _chkWalkOut;
        private System.Windows.Forms.ErrorProvider _epShape;
        private System.Windows.Forms.Label _labelSlope;

        /// <summary>
        /// Maps a question's position in the shape question section to its tag; SaveFoundationShape
        /// looks it up by the combo's selected index.
        /// </summary>
        private Dictionary<int, string> _fndShapeMap = new Dictionary<int, string>();

        #endregion


        #region Constructor & Initialization


        /// <summary>
        /// Constructor
        /// </summary>
        public FoundationMHSection() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Pass "this" to the LanguageReplacer class to force it to 
            // replace any Ixrerio words with localized words.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Must be called before LoadData; it stores the data object and writer, resets the load
        /// and save flags, and subscribes the handlers that Dispose later removes.
        /// </summary>
        public void Initialize(XVDataMH xvData, XVWriterMH xvWrit) {
        
            _pXVWrit = xvWrit;
            _firstTime = true;
            _initialized = false;
            _reloadMaterial = false;
            _pXVData = xvData;

            _pklstFoundationType.GotFocus += new EventHandler(_pklstFoundationType_GotFocus);
            _pklstFoundationMaterial.GotFocus += new EventHandler(_pklstFoundationMaterial_GotFocus);
            _comboBoxSlope.GotFocus += new EventHandler(_comboBoxSlope_GotFocus);

            // Type picklist changes are handled from here on; change handlers for the other inputs
            // are added by WireUpEvents only during the first LoadData.
            _pklstFoundationType.PicklistChanged += new PicklistChangedEventHandler(HandleFoundationTypeChanged);

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Places the shape error icon to the left of the shape combo box.
            if (_epShape != null && _cmbFoundationShape != null) {
                _epShape.SetIconAlignment(_cmbFoundationShape, ErrorIconAlignment.MiddleLeft);
            }
        }
        #endregion


        #region Dispose


        /// <summary>
        /// Avoid memory leaks
        /// </summary>
        protected override void Dispose( bool disposing ) {
			
            // Only when disposing: each child control has its handlers detached, is disposed and
            // its field nulled; the null checks skip controls already handled by an earlier call.
            if( disposing ) {

                if (_pklstFoundationType != null) {
                    _pklstFoundationType.GotFocus -= new EventHandler
                        (this._pklstFoundationType_GotFocus);
                    _pklstFoundationType.PicklistChanged -=
                        new PicklistChangedEventHandler(HandleFoundationTypeChanged);
                    _pklstFoundationType.Dispose();
                    _pklstFoundationType = null;
                }

                if (_pklstFoundationMaterial != null) {
                    _pklstFoundationMaterial.GotFocus -= new EventHandler
                        (this._pklstFoundationMaterial_GotFocus);
                    _pklstFoundationMaterial.PicklistChanged -=
                        new PicklistChangedEventHandler(SectionChangedResponse);
                    _pklstFoundationMaterial.Dispose();
                    _pklstFoundationMaterial = null;
                }

                if (_cmbFoundationShape != null) {
                    _cmbFoundationShape.SelectedIndexChanged -=
                        new EventHandler(FoundationShapeChanged);
                    _cmbFoundationShape.Dispose();
                    _cmbFoundationShape = null;
                }

                if (_comboBoxSlope != null) {
                    _comboBoxSlope.GotFocus -= new EventHandler
                        (this._comboBoxSlope_GotFocus);
                    _comboBoxSlope.SelectedIndexChanged -=
                        new EventHandler(SectionChangedResponse);
                    _comboBoxSlope.Dispose();
                    _comboBoxSlope = null;
                }

                if (_upDownPctBsmtFinished != null) {
                    _upDownPctBsmtFinished.Spinner2ValueChanged -= SectionChangedResponse;
                    _upDownPctBsmtFinished.Dispose();
                    _upDownPctBsmtFinished = null;
                }

                if (_chkWalkOut != null) {
                    _chkWalkOut.CheckedChanged -= SectionChangedResponse;
                    _chkWalkOut.Dispose();
                    _chkWalkOut = null;
                }

                if (_epShape != null) {
                    _epShape.Dispose();
                    _epShape = null;
                }

                // Removes the section's own focus response, which WireUpEvents added to this
                // control's event.
                if (FoundationMHSectionGotFocus != null) {
                    FoundationMHSectionGotFocus -=
                        new EventHandler
                        (FoundationMHSectionGotFocusResponse);
                }

            }
            
            // The base class then disposes whatever is left, including the designer container.
            base.Dispose( disposing );
        }
		

        #region Form Hookup methods

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._card = new Core.UI.Card();
            this._cmbFoundationShape = new System.Windows.Forms.ComboBox();
            this._lblFoundationShape = new System.Windows.Forms.Label();
            this._upDownPctBsmtFinished = new Core.UI.AsymSpinner2();
            this._lblPercentSign = new System.Windows.Forms.Label();
            this._lblPctBsmtFinished = new System.Windows.Forms.Label();
            this._chkWalkOut = new System.Windows.Forms.CheckBox();
            this._comboBoxSlope = new System.Windows.Forms.ComboBox();
            this._labelSlope = new System.Windows.Forms.Label();
            this._panelFoundationMaterial = new System.Windows.Forms.Panel();
            this._pklstFoundationMaterial = new Core.UI.Picklist();
            this._labelFoundationMaterial = new System.Windows.Forms.Label();
            this._labelFoundationType = new System.Windows.Forms.Label();
            this._pklstFoundationType = new Core.UI.Picklist();
            this._epShape = new System.Windows.Forms.ErrorProvider(this.components);
            this._card.SuspendLayout();
            this._panelFoundationMaterial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._epShape)).BeginInit();
            this.SuspendLayout();
            // 
            // _card
            // 
            this._card.CardBackColor = System.Drawing.Color.White;
            this._card.CardForeColor = System.Drawing.Color.Empty;
            this._card.Collapsible = false;
            this._card.Controls.Add(this._cmbFoundationShape);
            this._card.Controls.Add(this._lblFoundationShape);
            this._card.Controls.Add(this._upDownPctBsmtFinished);
            this._card.Controls.Add(this._lblPercentSign);
            this._card.Controls.Add(this._lblPctBsmtFinished);
            this._card.Controls.Add(this._chkWalkOut);
            this._card.Controls.Add(this._comboBoxSlope);
            this._card.Controls.Add(this._labelSlope);
            this._card.Controls.Add(this._panelFoundationMaterial);
            this._card.Controls.Add(this._labelFoundationType);
            this._card.Controls.Add(this._pklstFoundationType);
            this._card.Dock = System.Windows.Forms.DockStyle.Fill;
            this._card.Location = new System.Drawing.Point(0, 0);
            this._card.Name = "_card";
            this._card.Size = new System.Drawing.Size(799, 274);
            this._card.TabIndex = 0;
            this._card.TabStop = false;
            this._card.Text = "Foundation";
            // 
            // _cmbFoundationShape
            // 
            this._cmbFoundationShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbFoundationShape.Location = new System.Drawing.Point(145, 182);
            this._cmbFoundationShape.Name = "_cmbFoundationShape";
            this._cmbFoundationShape.Size = new System.Drawing.Size(200, 21);
            this._cmbFoundationShape.TabIndex = 4;
            // 
            // _lblFoundationShape
            // 
            this._lblFoundationShape.AutoSize = true;
            this._lblFoundationShape.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblFoundationShape.Location = new System.Drawing.Point(8, 185);
            this._lblFoundationShape.Name = "_lblFoundationShape";
            this._lblFoundationShape.Size = new System.Drawing.Size(98, 13);
            this._lblFoundationShape.TabIndex = 3;
            this._lblFoundationShape.Text = "Foundation Shape:";
            // 
            // _upDownPctBsmtFinished
            // 
            this._upDownPctBsmtFinished.Increment = 10;
            this._upDownPctBsmtFinished.Location = new System.Drawing.Point(297, 241);
            this._upDownPctBsmtFinished.Name = "_upDownPctBsmtFinished";
            this._upDownPctBsmtFinished.Size = new System.Drawing.Size(48, 23);
            this._upDownPctBsmtFinished.TabIndex = 9;
            this._upDownPctBsmtFinished.Visible = false;
            // 
            // _lblPercentSign
            // 
            this._lblPercentSign.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPercentSign.Location = new System.Drawing.Point(345, 243);
            this._lblPercentSign.Name = "_lblPercentSign";
            this._lblPercentSign.Size = new System.Drawing.Size(16, 21);
            this._lblPercentSign.TabIndex = 10;
            this._lblPercentSign.Text = "%";
            this._lblPercentSign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblPercentSign.Visible = false;
            // 
            // _lblPctBsmtFinished
            // 
            this._lblPctBsmtFinished.AutoSize = true;
            this._lblPctBsmtFinished.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPctBsmtFinished.Location = new System.Drawing.Point(8, 245);
            this._lblPctBsmtFinished.Name = "_lblPctBsmtFinished";
            this._lblPctBsmtFinished.Size = new System.Drawing.Size(184, 13);
            this._lblPctBsmtFinished.TabIndex = 8;
            this._lblPctBsmtFinished.Text = "Percent of basement that is finished:";
            // 
            // _chkWalkOut
            // 
            this._chkWalkOut.AutoSize = true;
            this._chkWalkOut.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._chkWalkOut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._chkWalkOut.Location = new System.Drawing.Point(351, 212);
            this._chkWalkOut.Name = "_chkWalkOut";
            this._chkWalkOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._chkWalkOut.Size = new System.Drawing.Size(81, 18);
            this._chkWalkOut.TabIndex = 7;
            this._chkWalkOut.Text = "Walk-out?";
            this._chkWalkOut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _comboBoxSlope
            // 
            this._comboBoxSlope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxSlope.Location = new System.Drawing.Point(145, 210);
            this._comboBoxSlope.Name = "_comboBoxSlope";
            this._comboBoxSlope.Size = new System.Drawing.Size(200, 21);
            this._comboBoxSlope.TabIndex = 6;
            // 
            // _labelSlope
            // 
            this._labelSlope.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelSlope.Location = new System.Drawing.Point(8, 210);
            this._labelSlope.Name = "_labelSlope";
            this._labelSlope.Size = new System.Drawing.Size(131, 16);
            this._labelSlope.TabIndex = 5;
            this._labelSlope.Text = "Property Slope:";
            // 
            // _panelFoundationMaterial
            // 
            this._panelFoundationMaterial.Controls.Add(this._pklstFoundationMaterial);
            this._panelFoundationMaterial.Controls.Add(this._labelFoundationMaterial);
            this._panelFoundationMaterial.Location = new System.Drawing.Point(4, 100);
            this._panelFoundationMaterial.Name = "_panelFoundationMaterial";
            this._panelFoundationMaterial.Size = new System.Drawing.Size(784, 80);
            this._panelFoundationMaterial.TabIndex = 2;
            this._panelFoundationMaterial.Visible = false;
            // 
            // _pklstFoundationMaterial
            // 
            this._pklstFoundationMaterial.AddRemoveButton = true;
            this._pklstFoundationMaterial.AddRemoveLeft = 349;
            this._pklstFoundationMaterial.AddRemoveSecondColumnLeft = 426;
            this._pklstFoundationMaterial.AllowPast100 = false;
            this._pklstFoundationMaterial.AllowUnder100 = false;
            this._pklstFoundationMaterial.AllowZero = true;
            this._pklstFoundationMaterial.AlternatingBackColor = System.Drawing.Color.Empty;
            this._pklstFoundationMaterial.CheckBox = false;
            this._pklstFoundationMaterial.CheckBoxLeft = 10;
            this._pklstFoundationMaterial.CheckBoxSecondColumnWidth = 152;
            this._pklstFoundationMaterial.CheckBoxWidth = 152;
            this._pklstFoundationMaterial.ComboBox = true;
            this._pklstFoundationMaterial.ComboBoxLeft = 10;
            this._pklstFoundationMaterial.ComboBoxSecondColumnLeft = 172;
            this._pklstFoundationMaterial.ComboBoxSecondColumnWidth = 152;
            this._pklstFoundationMaterial.ComboBoxWidth = 200;
            this._pklstFoundationMaterial.DistributePercentsOverGroupsOnly = false;
            this._pklstFoundationMaterial.Location = new System.Drawing.Point(131, 4);
            this._pklstFoundationMaterial.Name = "_pklstFoundationMaterial";
            this._pklstFoundationMaterial.NumberOfPicklistItems = 0;
            this._pklstFoundationMaterial.OneColumn = true;
            this._pklstFoundationMaterial.Percent = true;
            this._pklstFoundationMaterial.PercentSignSecondColumnLeft = 400;
            this._pklstFoundationMaterial.PicklistItemHeight = 25;
            this._pklstFoundationMaterial.SecondColumnLeft = 0;
            this._pklstFoundationMaterial.ShowErrorIcons = false;
            this._pklstFoundationMaterial.Size = new System.Drawing.Size(648, 72);
            this._pklstFoundationMaterial.SquareFootageSecondColumnLeft = 400;
            this._pklstFoundationMaterial.SuspendColumnProperties = false;
            this._pklstFoundationMaterial.SuspendTotalLabelsVisibilites = false;
            this._pklstFoundationMaterial.TabIndex = 1;
            this._pklstFoundationMaterial.UpDown = true;
            this._pklstFoundationMaterial.UpDownDecrement = 1;
            this._pklstFoundationMaterial.UpDownIncrement = 10;
            this._pklstFoundationMaterial.UpDownLeft = 275;
            this._pklstFoundationMaterial.UpDownMax = 100;
            this._pklstFoundationMaterial.UpDownMaxLength = 3;
            this._pklstFoundationMaterial.UpDownMin = 0;
            this._pklstFoundationMaterial.UpDownSecondColumnLeft = 358;
            this._pklstFoundationMaterial.UpDownSecondColumnWidth = 42;
            this._pklstFoundationMaterial.UpDownUseCommas = false;
            this._pklstFoundationMaterial.UpDownWidth = 42;
            this._pklstFoundationMaterial.UseSecondColumnProperties = false;
            this._pklstFoundationMaterial.UseSystemColors = true;
            this._pklstFoundationMaterial.SizeChanged += new System.EventHandler(this._pklstFoundationMaterial_SizeChanged);
            // 
            // _labelFoundationMaterial
            // 
            this._labelFoundationMaterial.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelFoundationMaterial.Location = new System.Drawing.Point(4, 8);
            this._labelFoundationMaterial.Name = "_labelFoundationMaterial";
            this._labelFoundationMaterial.Size = new System.Drawing.Size(120, 23);
            this._labelFoundationMaterial.TabIndex = 0;
            this._labelFoundationMaterial.Text = "Foundation Material:";
            // 
            // _labelFoundationType
            // 
            this._labelFoundationType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelFoundationType.Location = new System.Drawing.Point(8, 28);
            this._labelFoundationType.Name = "_labelFoundationType";
            this._labelFoundationType.Size = new System.Drawing.Size(112, 23);
            this._labelFoundationType.TabIndex = 0;
            this._labelFoundationType.Text = "Foundation Type:";
            // 
            // _pklstFoundationType
            // 
            this._pklstFoundationType.AddRemoveButton = true;
            this._pklstFoundationType.AddRemoveLeft = 349;
            this._pklstFoundationType.AddRemoveSecondColumnLeft = 426;
            this._pklstFoundationType.AllowPast100 = false;
            this._pklstFoundationType.AllowUnder100 = false;
            this._pklstFoundationType.AllowZero = true;
            this._pklstFoundationType.AlternatingBackColor = System.Drawing.Color.Empty;
            this._pklstFoundationType.CheckBox = false;
            this._pklstFoundationType.CheckBoxLeft = 10;
            this._pklstFoundationType.CheckBoxSecondColumnWidth = 152;
            this._pklstFoundationType.CheckBoxWidth = 152;
            this._pklstFoundationType.ComboBox = true;
            this._pklstFoundationType.ComboBoxLeft = 10;
            this._pklstFoundationType.ComboBoxSecondColumnLeft = 172;
            this._pklstFoundationType.ComboBoxSecondColumnWidth = 152;
            this._pklstFoundationType.ComboBoxWidth = 200;
            this._pklstFoundationType.DistributePercentsOverGroupsOnly = false;
            this._pklstFoundationType.Location = new System.Drawing.Point(135, 24);
            this._pklstFoundationType.Name = "_pklstFoundationType";
            this._pklstFoundationType.NumberOfPicklistItems = 0;
            this._pklstFoundationType.OneColumn = true;
            this._pklstFoundationType.Percent = true;
            this._pklstFoundationType.PercentSignSecondColumnLeft = 400;
            this._pklstFoundationType.PicklistItemHeight = 25;
            this._pklstFoundationType.SecondColumnLeft = 300;
            this._pklstFoundationType.ShowErrorIcons = false;
            this._pklstFoundationType.Size = new System.Drawing.Size(648, 72);
            this._pklstFoundationType.SquareFootageSecondColumnLeft = 400;
            this._pklstFoundationType.SuspendColumnProperties = false;
            this._pklstFoundationType.SuspendTotalLabelsVisibilites = false;
            this._pklstFoundationType.TabIndex = 1;
            this._pklstFoundationType.UpDown = true;
            this._pklstFoundationType.UpDownDecrement = 1;
            this._pklstFoundationType.UpDownIncrement = 10;
            this._pklstFoundationType.UpDownLeft = 275;
            this._pklstFoundationType.UpDownMax = 100;
            this._pklstFoundationType.UpDownMaxLength = 3;
            this._pklstFoundationType.UpDownMin = 0;
            this._pklstFoundationType.UpDownSecondColumnLeft = 358;
            this._pklstFoundationType.UpDownSecondColumnWidth = 42;
            this._pklstFoundationType.UpDownUseCommas = false;
            this._pklstFoundationType.UpDownWidth = 42;
            this._pklstFoundationType.UseSecondColumnProperties = false;
            this._pklstFoundationType.UseSystemColors = true;
            this._pklstFoundationType.SizeChanged += new System.EventHandler(this._pklstFoundationType_SizeChanged);
            // 
            // _epShape
            // 
            this._epShape.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epShape.ContainerControl = this;
            // 
            // FoundationMHSection
            // 
            this.Controls.Add(this._card);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FoundationMHSection";
            this.Size = new System.Drawing.Size(799, 274);
            this._card.ResumeLayout(false);
            this._card.PerformLayout();
            this._panelFoundationMaterial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._epShape)).EndInit();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Stacks the rows from the type picklist downward, each 4 pixels below the previous
        /// bottom. With the designer sizes and the material panel hidden: type picklist bottom 96
        /// puts shape at 100, slope at 125 with its label at 127; slope bottom 146 gives 150. If
        /// the percent row shows, the spinner goes to 154, its labels to 158, and the spinner
        /// bottom 177 gives 181, so Height is 189; without it Height is 158.
        /// </summary>
        private void AdjustHeights() {

            int top = _pklstFoundationType.Bottom + 4;
            if (MaterialPanelVisible) {
                _panelFoundationMaterial.Top = top;
                // The panel height is set again after ShowAll so it matches the picklist bottom as
                // it stands after that call.
                _panelFoundationMaterial.Height = _pklstFoundationMaterial.Bottom;
                _pklstFoundationMaterial.ShowAll();
                _panelFoundationMaterial.Height = _pklstFoundationMaterial.Bottom;
                top = _panelFoundationMaterial.Bottom + 4;
            }
            _cmbFoundationShape.Top = top;
            _lblFoundationShape.Top = top;

            top = _cmbFoundationShape.Bottom + 4;
            _comboBoxSlope.Top = top;
            _labelSlope.Top = top + 2;
            // A hidden walk-out checkbox keeps its last position.
            if (ShowWalkOutBsmt) {
                _chkWalkOut.Top = top + 2;
            }

            top = _comboBoxSlope.Bottom + 4;
            if (ShowPercentBsmtFinished) {
                top += 4;
                _upDownPctBsmtFinished.Top = top;
                top += 4;
                _lblPctBsmtFinished.Top = top;
                _lblPercentSign.Top = top;
                top = _upDownPctBsmtFinished.Bottom + 4;
            }

            this.Height = top + 8;
        }


        /// <summary>
        /// Turns all inputs on or off together; LoadData uses it to make the section read-only when
        /// the writer is read-only.
        /// </summary>
        private void SetEnabled(bool enabled) {
            _pklstFoundationType.Enabled = enabled;
            _pklstFoundationMaterial.Enabled = enabled;
            _comboBoxSlope.Enabled = enabled;
            _cmbFoundationShape.Enabled = enabled;
            _upDownPctBsmtFinished.Enabled = enabled;
            _chkWalkOut.Enabled = enabled;
        }


        #endregion


        #region Control change event handlers


        /// <summary>
        /// We have to track in this way to see "section got focus" events.
        /// </summary>
        private void _pklstFoundationType_GotFocus(object sender, System.EventArgs e) {
			
            // Forwards the inner control as sender, not this section.
            if (FoundationMHSectionGotFocus != null) {
                FoundationMHSectionGotFocus(sender, e); 
            }
        }


        /// <summary>
        /// We have to track in this way to see "section got focus" events.
        /// </summary>
        private void _pklstFoundationMaterial_GotFocus(object sender, System.EventArgs e) {
			
            if (FoundationMHSectionGotFocus != null) {
                FoundationMHSectionGotFocus(sender, e); 
            }
        }


        /// <summary>
        /// We have to track in this way to see "section got focus" events.
        /// </summary>
        private void _comboBoxSlope_GotFocus(object sender, System.EventArgs e) {
			
            if (FoundationMHSectionGotFocus != null) {
                FoundationMHSectionGotFocus(sender, e); 
            }
        }


        /// <summary>
        /// Adjust the section height.
        /// </summary>
        private void _pklstFoundationType_SizeChanged(object sender, System.EventArgs e) {
            // Wired in InitializeComponent, so it can run before Initialize; the panel flag then
            // still has its default false.
            AdjustHeights();
        }


        /// <summary>
        /// Adjust the section height.
        /// </summary>
        private void _pklstFoundationMaterial_SizeChanged(object sender, System.EventArgs e) {
            // A material picklist that grows or shrinks pushes the rows below it down or up.
            AdjustHeights();
        }

        /// <summary>
        /// Sender is this section, with empty event arguments.
        /// </summary>
        protected virtual void OnFoundationTypeChanged() {
            if (FoundationTypeChanged != null) {
                FoundationTypeChanged(this, EventArgs.Empty);
            }
        }


        #endregion


        #endregion
        #region Member functions


        
        /// <summary>
        /// The user made a change to the foundation.
        /// </summary>
        private void HandleFoundationTypeChanged(object sender, PicklistChangedEventArgs e) {
            // We occassionally do a programmatic change. We don't want to handle
            // a change we made programmatically.

            if (_onLoad) {
                // Values set by LoadFoundationType fire this handler; returning here keeps a load
                // from saving or marking the writer as changed.
                return;
            }

            // Track section changed.
            this.SectionChangedResponse(sender, e);
            
            // Save general type.
            this.SaveFoundationType(false);

            // Update material visibility.
            this.SetMaterialVisibility();

            // Update other visibility.
            this.SetFoundationOptionsVisibility();

            // Mark changed, write the new type percentages into the answer tree without clearing
            // the picklist, recompute both visibilities, then relayout before telling listeners.
            this.AdjustHeights();

            OnFoundationTypeChanged();
        }

        #region Loading


        /// <summary>
        /// Load any data that we have into the controls.
        /// </summary>
        public void LoadData() {
            // Set before any control is filled and cleared only after the whole block, so every
            // handler fired by the loads below sees it.
            _onLoad = true;

            // The wait indicator lasts until the end of the using block.
            using (new WaitIndicator()) {
                // General foundation type.
                LoadFoundationType();

                // Foundation material.
                LoadFoundationMaterial();

                // Foundation shape.
                LoadFoundationShape();

                // Slope
                LoadSlope();

                // Other items (percent finished, walkout)
                LoadFoundationOptions();

                // Update material visibility.
                SetMaterialVisibility();

                // Update other visibility
                SetFoundationOptionsVisibility();

                // Wiring comes after the values are loaded, so on the first load the setters above
                // find no change handlers attached.
                if (!_initialized) {
                    WireUpEvents();
                }

                // This runs after LoadFoundationType has read the same flag, so the "BLS" default
                // of 100 applies only to loads made before this line has first run.
                _pXVData.PutUISectionSeen(3, true);
            
                // A read-only writer disables every input; otherwise all inputs are enabled again.
                if (_pXVWrit.IsReadOnly) {
                    SetEnabled(false);
                } else {
                    SetEnabled(true);
                }
                AdjustHeights();
            }

            // Treat the first load specially.
            _initialized = true;
            // From now on loads skip adding combo items and wiring events.
            _onLoad = false;
        }


        /// <summary>
        /// Empties only the two picklists; the shape and slope combos keep their items and
        /// selection.
        /// </summary>
        public void ClearData() {
            _pklstFoundationType.ClearPicklist();
            _pklstFoundationMaterial.ClearPicklist();
        }

        /// <summary>
        /// Reads each question of section 1 through the section filter, translates its description
        /// and group for display, and adds it with its stored percentage; the increment of 5
        /// replaces the designer value of 10.
        /// </summary>
        private void LoadFoundationType() {
            _pklstFoundationType.UpDownIncrement = 5;
            _pklstFoundationType.UpDownDecrement = 1;

            Questions qs = _pXVData.GetQuestions(1);
            ABSymbolTree3Doc xpertVars =
                _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 1);

            // Once a save has happened or the results page was seen, both picklists show error
            // icons; nothing here turns them off again.
            if (!_firstTime || _pXVWrit.GetResultsPageSeen()) {
                _pklstFoundationType.ShowErrorIcons = true;
                _pklstFoundationMaterial.ShowErrorIcons = true;
            }

            bool sectionNotSeen = !_pXVData.GetUISectionSeen(3);
            for (int i = 0; i < count; i++) {
                string tag = qs[i].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(qs[i].Desc, _pXVWrit.ProfileCode);
                string cat = _pXVWrit.Translator.IHEldaVioRealToDisp(qs[i].Group, _pXVWrit.ProfileCode);

                ABPair answer = new ABPair(tag, 0);
                xpertVars.GetAnswer(filter, answer);

                double newValue = answer.Answer.GetDouble();
                // On a fresh estimate "BLS" shows 100 whatever its stored answer, while every
                // other tag shows its stored value; the 100 reaches the answer tree only on a
                // later save or type change.
                if (sectionNotSeen && tag == "BLS") {
                    newValue = 100;// default to this value
                }

                PopulateFoundationTypePicklist(cat, desc, tag, newValue, true);
            }
            // Totals are computed once, after every item has been added.
            _pklstFoundationType.SetTotalPercent();
        }

        /// <summary>
        /// Items with an empty display text are skipped.
        /// </summary>
        private void PopulateFoundationTypePicklist(
            string category, string type, string tag, double newValue, bool showAlways) {

            if (!String.IsNullOrEmpty(type)) {
                // Screen out whether to show.
                string showType = type.Replace("&", "&&");
                // Each '&' is doubled, the escape WinForms uses for a literal ampersand in control
                // text.
                _pklstFoundationType.AddPicklistItem(category, showType, tag, newValue, showAlways);
            }
        }

        /// <summary>
        /// Clears the reload flag first, then fills the material picklist from section 2 in the
        /// same way as the type picklist, adding every item without screening empty text.
        /// </summary>
        private void LoadFoundationMaterial() {
            _reloadMaterial = false;

            _pklstFoundationMaterial.UpDownIncrement = 5;
            _pklstFoundationMaterial.UpDownDecrement = 1;

            Questions qs = _pXVData.GetQuestions(2);
            ABSymbolTree3Doc xpertVars =
                _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 2);

            for (int i = 0; i < count; i++) {
                string tag = qs[i].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(qs[i].Desc, _pXVWrit.ProfileCode);
                string cat = _pXVWrit.Translator.IHEldaVioRealToDisp(qs[i].Group, _pXVWrit.ProfileCode);

                ABPair answer = new ABPair(tag, 0);
                xpertVars.GetAnswer(filter, answer);

                double newValue = answer.Answer.GetDouble();
                _pklstFoundationMaterial.AddPicklistItem(cat, desc, tag, newValue, true);
            }
            _pklstFoundationMaterial.SetTotalPercent();
        }

        /// <summary>
        /// The tag map is rebuilt on every load, while combo items are added only on the first
        /// load; the selection is set only when the stored tag is found and its index exists in the
        /// combo, otherwise the current selection stays.
        /// </summary>
        private void LoadFoundationShape() {
            _fndShapeMap.Clear();
            int indexOfDefault = -1;
            // The shape tag currently stored for the estimate, matched against each question tag
            // below.
            string fndShape = _pXVData.GetTagForSingleAnswerQuestionSection(_pXVData.FoundationShapeQuestionSection);
            Questions qs = _pXVData.GetQuestions(28);
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 28);
            for (int i = 0; i < count; i++) {
                string tag = qs[i].Tag;
                string desc = _pXVData.EstData.Translator.
                    IHEldaVioRealToDisp(qs[i].Desc, _pXVData.ProfileCode);
                _fndShapeMap.Add(i, tag);
                if (!_initialized &&
                    !String.IsNullOrEmpty(desc)) {
                    _cmbFoundationShape.Items.Add(desc);
                }
                if (tag == fndShape) {
                    indexOfDefault = i;
                }
            }
            if (indexOfDefault >= 0 &&
                indexOfDefault < _cmbFoundationShape.Items.Count) {
                _cmbFoundationShape.SelectedIndex = indexOfDefault;
            }            
        }

        /// <summary>
        /// Selects the slope whose tag matches the stored slope and records it as LoadedSlope; when
        /// none matches, index 0 stays the default, so the first item is selected.
        /// </summary>
        private void LoadSlope() {
            int indexOfDefault = 0;
            string defaultSlope = _pXVData.GetSlope();
            Questions qs = _pXVData.GetQuestions(3);
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 3);
            for (int i = 0; i < count; i++) {
                string tag = qs[i].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(
                    qs[i].Desc, _pXVWrit.ProfileCode);
                if (!_initialized && !String.IsNullOrEmpty(desc)) {
                    _comboBoxSlope.Items.Add(desc);
                }
                if (tag == defaultSlope) {
                    indexOfDefault = i;
                    _pXVData.LoadedSlope = tag;
                }
            }
            // An empty combo is left with no selection.
            if (_comboBoxSlope.Items.Count > 0) {
                _comboBoxSlope.SelectedIndex = indexOfDefault;
            }
        }

        /// <summary>
        /// Reads each option of section 27 as an integer answer and hands it to
        /// LoadFoundationOption by tag.
        /// </summary>
        private void LoadFoundationOptions() {
            Questions qs = _pXVData.GetQuestions(27);
            ABSymbolTree3Doc xpertVars =
                _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 27);
            for (int i = 0; i < count; i++) {
                Question q = qs[i];
                string tag = q.Tag;

                ABPair answer = new ABPair(tag, 0);
                xpertVars.GetAnswer(filter, answer);

                int newValue = answer.Answer.GetInt();
                LoadFoundationOption(tag, newValue);
            }
        }

        /// <summary>
        /// "FIN" sets the spinner to the stored value; "WO" checks the box for any positive value,
        /// so 1 checks it and 0 clears it; any other tag is ignored.
        /// </summary>
        private void LoadFoundationOption([NotNull] string tag, int val) {
            switch (tag) {
                case "FIN":
                    _upDownPctBsmtFinished.Value = val;
                    break;
                case "WO":
                    _chkWalkOut.Checked = val > 0;
                    break;
                default:
                    break;
            }           
        }

        /// <summary>
        /// Both options are hidden first and then shown only for tags found in section 27 once it
        /// has been filled from the EDPL's PL; if the writer returns no EDPL, both stay hidden.
        /// </summary>
        private void SetFoundationOptionsVisibility() {
            // Default values.
            ShowPercentBsmtFinished = false;
            ShowWalkOutBsmt = false;

            string QStagFoundationOptions = _pXVData.GetQuestionSectionTag(27);
            EDPL edpl = _pXVWrit.GetEDPL();
            if (edpl == null) return;
            // The section tag is passed by reference, so this call can change it.
            _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(edpl.PL, ref QStagFoundationOptions);
            Questions qs = _pXVData.GetQuestions(27, true);
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 27);
            for (int i = 0; i < count; i++) {
                Question q = qs[i];
                string tag = q.Tag;
                SetFoundationOptionVisibility(tag);
            }
        }

        /// <summary>
        /// Only "FIN" and "WO" have inputs here; other tags leave visibility as it is.
        /// </summary>
        private void SetFoundationOptionVisibility([NotNull] string tag) {
            switch (tag) {
                case "FIN":
                    ShowPercentBsmtFinished = true;
                    break;
                case "WO":
                    ShowWalkOutBsmt = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Called once, from the first LoadData; the shape combo goes through
        /// FoundationShapeChanged for its error check, the other inputs go straight to
        /// SectionChangedResponse.
        /// </summary>
        private void WireUpEvents() {
            // Subscribe to picklist events.
            _pklstFoundationMaterial.PicklistChanged +=
                new PicklistChangedEventHandler(this.SectionChangedResponse);

            _comboBoxSlope.SelectedIndexChanged += new EventHandler(SectionChangedResponse);

            // NOTE. not a rectangle type question anymore.
            _cmbFoundationShape.SelectedIndexChanged += new EventHandler(FoundationShapeChanged);

            _upDownPctBsmtFinished.Spinner2ValueChanged += SectionChangedResponse;

            _chkWalkOut.CheckedChanged += SectionChangedResponse;

            // Subscribe an event to track when section got focus.s
            FoundationMHSectionGotFocus +=
                new EventHandler
                (this.FoundationMHSectionGotFocusResponse);
        }

        /// <summary>
        /// Sets the shape error when nothing is selected and either the results page was seen or a
        /// save has happened, clears it otherwise, then marks the section changed.
        /// </summary>
        private void FoundationShapeChanged(object sender, EventArgs e) {
            // We usually do a programmatic change when we set the combobox
            // on initial load. so we skip some things on load.
            if (_onLoad) {
                return;
            }

            // Check for errors.
            if (_cmbFoundationShape != null) {
                if (_cmbFoundationShape.SelectedIndex < 0 &&
                    (_pXVWrit.GetResultsPageSeen() || !_firstTime)) {
                    _epShape.SetError(_cmbFoundationShape, XVRS.FOUNDATION_SHAPE_IS_INVALIDDOT);
                } else {
                    _epShape.SetError(_cmbFoundationShape, string.Empty);
                }
            }

            SectionChangedResponse(sender, e);
        }

        #endregion


        #region Interactivity with picklists and others.

        /// <summary>
        /// Track section changed.
        /// </summary>
        private void SectionChangedResponse(object sender, System.EventArgs e) {

            // Ignored during a load; SetChanged checks the same flag again.
            if (!_onLoad) {
                this.SetChanged();
            }
        }


        /// <summary>
        /// Determine if the fdn needs material and set the visibility
        /// on the controls.
        /// </summary>
        private void SetMaterialVisibility() {
            // Visibility follows the type picklist's current values; a pending reload refills the
            // material picklist that SaveFoundationMaterial emptied, e.g. after saving with no
            // type that needs material and then setting "CR" to 20.
            this.MaterialPanelVisible = GetFoundationNeedsMaterial();
            if (_reloadMaterial) {
                LoadFoundationMaterial();
                _reloadMaterial = false;
            }
        }

        /// <summary>
        /// True when any of the tags "B", "HB", "CR", "E", "ES" or "PIL" has a value above zero in
        /// the type picklist; e.g. "B" at 0 and "CR" at 30 gives true.
        /// </summary>
        private bool GetFoundationNeedsMaterial() {
            int baseWhole = _pklstFoundationType.
                GetValueByKey("B");

            int basePartial = _pklstFoundationType.
                GetValueByKey("HB");

            int crawl = _pklstFoundationType.
                GetValueByKey("CR");

            int pierAndBeam = _pklstFoundationType.
                GetValueByKey("E");

            int pierAndBeamSlab = _pklstFoundationType.
                GetValueByKey("ES");

            int pModular = _pklstFoundationType.
                GetValueByKey("PIL");

            return baseWhole > 0 || basePartial > 0 || crawl > 0 ||
                pierAndBeam > 0 || pierAndBeamSlab > 0 || pModular > 0;
        }


        /// <summary>
        /// The user clicked on the section which gives focus to the control that
        /// has the focus location set and not the first control.
        /// </summary>
        private void FoundationMHSectionGotFocusResponse(object sender, System.EventArgs e) {
            // Make sure that if we just saved or loaded the data, that we don't
            // try to set the focus because this causes an annoying flicker in the
            // scroll control panel--on some machines. "Just saved or loaded" means
            // any call to the LoadData or SaveData.
            if (!_pXVWrit.GetSuspendSettingFocusSection()) {
                // Focus is moved to this section only when the writer is not suspending it.
                _pXVWrit.FocusSection = this;
            }
                
            // The suspend flag is always reset, so a suspension covers a single focus event.
            _pXVWrit.PutSuspendSettingFocusSection(false);
        }

        /// <summary>
        /// Set the "dirty" flag on the entity object.
        /// </summary>
        private void SetChanged() {
            // Set the "dirty" flag on the entity object.
            if (!_onLoad) {
                // Passes the change on to the writer's changed flag.
                _pXVWrit.SetChanged();
            }
        }

        #endregion


        #region Saving

        /// <summary>
        /// Save any data.
        /// </summary>
        public void SaveData(bool clearPicklists) {
            // Material is saved before type because SaveFoundationMaterial reads the type
            // picklist, which SaveFoundationType clears when clearPicklists is true.
            using (new WaitIndicator()) {
                // Foundation Material.
                SaveFoundationMaterial(clearPicklists);
            
                // Foundation type.
                SaveFoundationType(clearPicklists);

                // Foundation shape.
                SaveFoundationShape();

                // Save slope.
                SaveSlope();

                // Save other options.
                SaveFoundationOptions();

                // The first save ends the first-time state, so later loads show error icons and an
                // empty shape selection is flagged.
                if (_firstTime) {
                    _firstTime = false;
                }
            }
        }


        /// <summary>
        /// Writes every section 1 tag with its picklist value as an integer; when clearPicklists is
        /// true it then empties the picklist and drops any pending material reload.
        /// </summary>
        private void SaveFoundationType(bool clearPicklists) {
            Questions qs = _pXVData.GetQuestions(1);
            ABSymbolTree3Doc xpertVars =
                _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 1);

            for (int i = 0; i < count; i++) {
                string tag = qs[i].Tag;
                int val = _pklstFoundationType.GetValueByKey(tag);
                ABPair answer = new ABPair(tag, val);
                xpertVars.SaveAnswer(filter, answer);
            }

            // We may just want to clear the picklists.
            if (clearPicklists) {
                _pklstFoundationType.ClearPicklist();
                _reloadMaterial = false;
            }
        }


        /// <summary>
        /// Builds a list from the current type picklist values with untranslated descriptions,
        /// renaming tag "BLS" to "CS" while keeping its percent: "BLS" at 100 becomes an item with
        /// tag "CS" and percent 100.
        /// </summary>
        public QuestionSectionItemsInfo GetDefaultSiteBuiltAdditionFoundationTypes() {
            // We need to put up default values for site built addition.
            Questions qs = _pXVData.GetQuestions(1);
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 1);

            QuestionSectionItemsInfo qsii = new QuestionSectionItemsInfo();

            for (int i = 0; i < count; i++) {
                QuestionSectionItemInfo qsi = new QuestionSectionItemInfo();
                string tag = qs[i].Tag;
                string desc = qs[i].Desc;
                int val = _pklstFoundationType.GetValueByKey(tag);
                if (tag == "BLS") {
                    tag = "CS";
                }
                qsi.Tag = tag;
                qsi.Percent = val;
                qsi.Desc = desc;
                qsii.Add(qsi);
            }

            return qsii;
        }

        /// <summary>
        /// If the material picklist is visible, we check if any items
        /// are checked. Otherwise, we clear them.
        /// </summary>
        private void SaveFoundationMaterial(bool clearPicklists) {
            // Decided from the type picklist, not from the panel; every material tag gets its
            // picklist value when material is needed, otherwise 0. With only "BLS" at 100, all
            // material answers become 0, the picklist is cleared and a reload is flagged.
            bool visible = GetFoundationNeedsMaterial();
            Questions qs = _pXVData.GetQuestions(2);
            ABSymbolTree3Doc xpertVars =
                _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 2);

            for (int i = 0; i < count; i++) {
                string tag = qs[i].Tag;
                int val = 0;
                if (visible) {
                    val = _pklstFoundationMaterial.GetValueByKey(tag);
                } 
                ABPair answer = new ABPair(tag, val);
                xpertVars.SaveAnswer(filter, answer);
            }

            // We may just want to clear the picklists or the material picklist
            // will be invisible.
            if (clearPicklists || !visible) {
                _pklstFoundationMaterial.ClearPicklist();
                // A clear caused only by clearPicklists, with material still needed, leaves no
                // reload pending.
                _reloadMaterial = !visible;
            }
        }

        /// <summary>
        /// Turns the selected index into a tag through the shape map; with no selection (index -1
        /// is never a key) or an empty tag, nothing is written and the stored shape stays as it
        /// was.
        /// </summary>
        private void SaveFoundationShape() {
            int fshInd = _cmbFoundationShape.SelectedIndex;
            if (_fndShapeMap.ContainsKey(fshInd)) {
                string tag = _fndShapeMap[fshInd];
                if (!String.IsNullOrEmpty(tag)) {
                    _pXVData.PutValueForSingleAnswerQuestionSection(
                        _pXVData.FoundationShapeQuestionSection, tag);
                }
            }
        }

        /// <summary>
        /// Translates the combo text back and compares it with each question's description; the
        /// match is saved as 100 and recorded as LoadedSlope, every other slope as 0, so unmatched
        /// text saves all slopes as 0.
        /// </summary>
        private void SaveSlope() {
            string slopeDesc = _pXVWrit.Translator.IHEldaVioDispToReal(
                _comboBoxSlope.Text, _pXVWrit.ProfileCode);
            Questions qs = _pXVData.GetQuestions(3);
            ABSymbolTree3Doc xpertVars =
                _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 3);
            for (int i = 0; i < count; i++) {
                string desc = qs[i].Desc;
                if (desc == slopeDesc) {
                    string tag = qs[i].Tag;
                    ABPair answer = new ABPair(tag, 100);
                    xpertVars.SaveAnswer(filter, answer);
                    _pXVData.LoadedSlope = tag;

                } else {
                    // Clear out the others.
                    string tag = qs[i].Tag;
                    ABPair answer = new ABPair(tag, 0);
                    xpertVars.SaveAnswer(filter, answer);
                }
            }
        }

        /// <summary>
        /// Hidden options are saved as 0 whatever the control holds; e.g. a checked walk-out box
        /// whose option is hidden saves 0.
        /// </summary>
        private void SaveFoundationOptions() {
            Questions qs = _pXVData.GetQuestions(27);
            ABPairSet filter = new ABPairSet();
            int count = qs.Count;
            _pXVData.CreateSectionFilter(filter, 27);
            for (int i = 0; i < count; i++) {
                string tag = qs[i].Tag;
                int val;
                switch (tag) {
                    case "FIN":
                        val = (ShowPercentBsmtFinished ? _upDownPctBsmtFinished.Value : 0);
                        break;
                    case "WO":
                        val = (ShowWalkOutBsmt && _chkWalkOut.Checked ? 1 : 0);
                        break;
                    default:
                        val = 0;
                        break;
                }

                _pXVData.PutFoundationOptionValue(tag, val);
            }
        }

        #endregion
        #region validation

        /// <summary>
        /// Returns null when all checks pass; otherwise one PageErrorInfo collects a message and a
        /// control to focus for each failed check: type total, material total and shape.
        /// </summary>
        public PageErrorInfo ValidatePage(int pageID) {
            PageErrorInfo info = null;
            ABSymbolTree3Doc root = _pXVData.EstData.Info.XpertVars;

            if (!_pXVData.ValidateSection(root, 1,
                _pXVData.GetQuestionSectionTag(1), false, false)) {
                info = AddPageErrorInfo(
                    info, pageID, _pklstFoundationType,
                    XVRS.THE_FOUNDATION_TYPE_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT);
            }

            // The material total is validated only when a type that needs material is above zero
            // in the saved data, not when the picklist shows it.
            if (_pXVData.GetPercentFoundConstr("B") > 0 ||
                _pXVData.GetPercentFoundConstr("HB") > 0 ||
                _pXVData.GetPercentFoundConstr("CR") > 0 ||
                _pXVData.GetPercentFoundConstr("E") > 0 ||
                _pXVData.GetPercentFoundConstr("ES") > 0 ||
                _pXVData.GetPercentFoundConstr("PIL") > 0) {
                if (!_pXVData.ValidateSection(root, 2,
                    _pXVData.GetQuestionSectionTag(2), false, false)) {
                    info = AddPageErrorInfo(
                        info, pageID, _pklstFoundationMaterial,
                        XVRS.THE_FOUNDATION_MATERIAL_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT);
                }
            }

            // The error provider icon appears only after a save or once the results page was seen,
            // the same rule FoundationShapeChanged uses.
            if (!_pXVData.ValidateSection(root, _pXVData.FoundationShapeQuestionSection,
                _pXVData.GetQuestionSectionTag(_pXVData.FoundationShapeQuestionSection), false, false)) {
                if (_cmbFoundationShape != null) {
                    info = AddPageErrorInfo(
                        info, pageID, _cmbFoundationShape,
                        XVRS.THE_FOUNDATION_SHAPE_WAS_NOT_SELECTEDDOT);
                    if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
                        _epShape.SetError(_cmbFoundationShape, XVRS.THE_FOUNDATION_SHAPE_WAS_NOT_SELECTEDDOT);
                    }
                }
            }

            return info;
        }


        /// <summary>
        /// The first error creates the info and later ones are appended to it; a failing type total
        /// and a missing shape give one info with two entries.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(
            PageErrorInfo info, int pageID, Control focusControl, string message) {
            if (info == null) {
                info = new PageErrorInfo(pageID, focusControl, message);
            } else {
                info.AddToList(pageID, focusControl, message);
            }
            return info;
        }


        #endregion

        #endregion
    }
}
