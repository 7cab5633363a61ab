/*
 * Shows and edits one group of roof questions in a Windows Forms user control: a roof-type
 * drop-down, a dormer count spinner and two percentage picklists for roof structure and roof
 * materials, all placed on one card. Initialize must be called with the data and writer objects
 * after construction and before LoadData, because the load, save, focus and validation paths all
 * read them. LoadData fills the controls from question lists and stored answers while _onLoad
 * mutes the change handlers, so only later user edits mark the matching question section and tag
 * as edited and flag the writer as changed. SaveData writes the control values back as answers,
 * ValidatePage checks the two picklist sections, and focus events record both this section and the
 * last focused control so SetFocusControl can restore it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Ixrerio.MP.Proj;
using Core.Sys;
using Core.UI;
using Ixrerio.UI.Low;
using System.Collections.Generic;
using Ixrerio.UI.Writer;
using Ixrerio.UI.Global;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using XV;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential
{
	#region RoofSection Section.

	/// <summary>
	/// Section that contains the questions dealing with the Roof, and other related items on page 1 of the Residential Questionnaire.
	/// </summary>
	public class RoofSection : UserControl
	{
        #region Events
        /// <summary>
        /// Backing delegate for RoofSectionGotFocus; it is read once into a local before invoking,
        /// so a concurrent unsubscribe cannot null it between the check and the call.
        /// </summary>
        private EventHandler myRoofSectionGotFocus;
        public event EventHandler RoofSectionGotFocus
        {
            add
            {
                // Lock-free add: combine the new handler with a snapshot, then swap it in only if
                // the field still holds that snapshot; if another thread changed it meanwhile,
                // CompareExchange returns the newer value and the loop retries with it.
                EventHandler current = myRoofSectionGotFocus;
                EventHandler handler;
                do
                {
                    handler = current;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(handler, value);
                    current =
                        System.Threading.Interlocked.CompareExchange(ref myRoofSectionGotFocus, newHandler, handler);
                } while (current != handler);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the chain unchanged.
                EventHandler current = myRoofSectionGotFocus;
                EventHandler handler;
                do
                {
                    handler = current;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(handler, value);
                    current =
                        System.Threading.Interlocked.CompareExchange(ref myRoofSectionGotFocus, newHandler, handler);
                } while (current != handler);
            }
        }

        /// <summary>
        /// Backing delegate for RoofSizeChangedEvent, raised after the picklists resize so a
        /// container can re-layout around the new height.
        /// </summary>
        private EventHandler myRoofSizeChanged;
        public event EventHandler RoofSizeChangedEvent
        {
            add
            {
                EventHandler current = myRoofSizeChanged;
                EventHandler handler;
                do
                {
                    handler = current;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(handler, value);
                    current =
                        System.Threading.Interlocked.CompareExchange(ref myRoofSizeChanged, newHandler, handler);
                } while (current != handler);
            }
            remove
            {
                EventHandler current = myRoofSizeChanged;
                EventHandler handler;
                do
                {
                    handler = current;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(handler, value);
                    current =
                        System.Threading.Interlocked.CompareExchange(ref myRoofSizeChanged, newHandler, handler);
                } while (current != handler);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Data and writer objects supplied by Initialize; they stay null until then, and every
        /// handler and load/save method dereferences them.
        /// </summary>
        private XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;
        /// <summary>
        /// True only while LoadData runs, so change events caused by filling the controls from code
        /// are not recorded as user edits.
        /// </summary>
        private bool _onLoad;
        /// <summary>
        /// Set true by Initialize and cleared by the first SaveData; while it is still true and the
        /// results page has not been seen, LoadData leaves the picklist error icons hidden.
        /// </summary>
        private bool _firstTime;
        #endregion

        #region Constructor/Initializer
        #region Designer Begin.

        #region Components Declaration.
        private Card _crdRoof;
		private ComboBox _cmbRoofType;
		private Picklist _pklstRoofMaterials;
        private Picklist _pklstRoofStructure;
		private Label _lblRoofMaterials;
        private Label _lblRoofStructure;
		private Label _lblRoofType;
        private Label _lblNumberOfDormers;
        private AsymSpinner2 _upDownNumberOfDormers;
        public ErrorProvider _epType;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public RoofSection()
		{
            // Double buffering with user painting in WM_PAINT only reduces flicker when the card
            // and picklists repaint during resizing.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // It is always necessary to run the LanguageReplacer after creating controls,
            // to complete any translations of strings from English to other languages.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Must run once before LoadData or any focus event; besides storing the two objects it
        /// wires the picklist resize and per-control focus handlers, and each further call adds
        /// another subscription to the same events.
        /// </summary>
        public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;
            _firstTime = true;
            // A picklist changes size when rows are added or removed, so both picklists route
            // SizeChanged to AddRemoveClicked to re-stack the layout.
            _pklstRoofMaterials.SizeChanged += new System.EventHandler(this.AddRemoveClicked);
            _pklstRoofStructure.SizeChanged += new System.EventHandler(this.AddRemoveClicked);
            _cmbRoofType.GotFocus += new EventHandler(this.RoofTypeGotFocus);
            _pklstRoofMaterials.GotFocus += new EventHandler(this.PicklistRoofMaterialsGotFocus);
            _pklstRoofStructure.GotFocus += new EventHandler(this.PicklistRoofStructureGotFocus);
            _upDownNumberOfDormers.GotFocus += new EventHandler(this.NumberOfDormersGotFocus);
            // Places the error icon to the left of the roof-type combo box instead of the default
            // right side.
            _epType.SetIconAlignment(_cmbRoofType, ErrorIconAlignment.MiddleLeft);
        }

        /// <summary>
        /// Each of these four focus handlers only forwards to OnRoofSectionGotFocus, keeping the
        /// original control as sender.
        /// </summary>
        private void RoofTypeGotFocus(object sender, EventArgs e)
        {
            OnRoofSectionGotFocus(sender, e);
        }

        private void PicklistRoofMaterialsGotFocus(object sender, EventArgs e)
        {
            OnRoofSectionGotFocus(sender, e);
        }

        private void PicklistRoofStructureGotFocus(object sender, EventArgs e)
        {
            OnRoofSectionGotFocus(sender, e);
        }

        private void NumberOfDormersGotFocus(object sender, EventArgs e)
        {
            OnRoofSectionGotFocus(sender, e);
        }

        /// <summary>
        /// Only the four input controls are toggled; labels and the card stay as they are.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _cmbRoofType.Enabled = enabled;
            _pklstRoofMaterials.Enabled = enabled;
            _pklstRoofStructure.Enabled = enabled;
            _upDownNumberOfDormers.Enabled = enabled;
        }

        #region event handlers

        /// <summary>
        /// Copies the delegate to a local first so an unsubscribe between the null check and the
        /// call cannot cause a null call.
        /// </summary>
        private void OnRoofSizeChanged()
        {
            EventHandler handler = myRoofSizeChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// The picklist heights have already changed, so the layout is recomputed before listeners
        /// are told the section's size changed.
        /// </summary>
        private void AddRemoveClicked(object sender, EventArgs e)
        {
            AdjustHeights();
            OnRoofSizeChanged();
        }

        #endregion

        /// <summary>
        /// Stacks the materials label and picklist below the structure picklist and sizes the card
        /// and control to fit. Example with the designer sizes: structure picklist bottom
        /// 96+64=160, label top 168 and bottom 184, materials top 190 and bottom 254, card height
        /// 258, card bottom 4+258=262 (top padding 4), control height 272 and width 792+4=796.
        /// </summary>
        public void AdjustHeights()
        {
            _lblRoofMaterials.Top = _pklstRoofStructure.Bottom + 8;
            _pklstRoofMaterials.Top = _lblRoofMaterials.Bottom + 6;
            _crdRoof.Height = _pklstRoofMaterials.Bottom + 4;
            // The card must be resized first, since the control's height is taken from the card's
            // new Bottom.
            this.Height = _crdRoof.Bottom + 10;
            this.Width = _pklstRoofMaterials.Width + 4;
        }

        #region dispose pattern
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the ErrorProvider, so disposing it here releases that provider
            // along with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._crdRoof = new Core.UI.Card();
            this._upDownNumberOfDormers = new Core.UI.AsymSpinner2();
            this._pklstRoofMaterials = new Core.UI.Picklist();
            this._pklstRoofStructure = new Core.UI.Picklist();
            this._lblRoofMaterials = new System.Windows.Forms.Label();
            this._lblRoofStructure = new System.Windows.Forms.Label();
            this._cmbRoofType = new System.Windows.Forms.ComboBox();
            this._lblRoofType = new System.Windows.Forms.Label();
            this._lblNumberOfDormers = new System.Windows.Forms.Label();
            this._epType = new System.Windows.Forms.ErrorProvider(this.components);
            this._crdRoof.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._epType)).BeginInit();
            this.SuspendLayout();
            // 
            // _crdRoof
            // 
            this._crdRoof.AutoAdjustHeight = true;
            this._crdRoof.CardBackColor = System.Drawing.Color.White;
            this._crdRoof.CardForeColor = System.Drawing.Color.Empty;
            this._crdRoof.Collapsible = false;
            this._crdRoof.Controls.Add(this._upDownNumberOfDormers);
            this._crdRoof.Controls.Add(this._pklstRoofStructure);
            this._crdRoof.Controls.Add(this._lblRoofStructure);
            this._crdRoof.Controls.Add(this._pklstRoofMaterials);
            this._crdRoof.Controls.Add(this._lblRoofMaterials);
            this._crdRoof.Controls.Add(this._cmbRoofType);
            this._crdRoof.Controls.Add(this._lblRoofType);
            this._crdRoof.Controls.Add(this._lblNumberOfDormers);
            this._crdRoof.Dock = System.Windows.Forms.DockStyle.Top;
            this._crdRoof.Location = new System.Drawing.Point(0, 4);
            this._crdRoof.Name = "_crdRoof";
            this._crdRoof.Size = new System.Drawing.Size(799, 266);
            this._crdRoof.TabIndex = 1;
            this._crdRoof.TabStop = false;
            this._crdRoof.Text = "Roof";
            // 
            // _upDownNumberOfDormers
            // 
            this._upDownNumberOfDormers.Increment = 1;
            this._upDownNumberOfDormers.Location = new System.Drawing.Point(390, 32);
            this._upDownNumberOfDormers.Name = "_upDownNumberOfDormers";
            this._upDownNumberOfDormers.Size = new System.Drawing.Size(48, 23);
            this._upDownNumberOfDormers.TabIndex = 3;
            // 
            // _pklstRoofMaterials
            // 
            this._pklstRoofMaterials.AddRemoveButton = true;
            this._pklstRoofMaterials.AddRemoveLeft = 389;
            this._pklstRoofMaterials.AddRemoveSecondColumnLeft = 426;
            this._pklstRoofMaterials.AllowPast100 = false;
            this._pklstRoofMaterials.AllowUnder100 = false;
            this._pklstRoofMaterials.AllowZero = true;
            this._pklstRoofMaterials.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstRoofMaterials.CheckBox = true;
            this._pklstRoofMaterials.CheckBoxLeft = 10;
            this._pklstRoofMaterials.CheckBoxSecondColumnWidth = 152;
            this._pklstRoofMaterials.CheckBoxWidth = 210;
            this._pklstRoofMaterials.ComboBox = true;
            this._pklstRoofMaterials.ComboBoxLeft = 125;
            this._pklstRoofMaterials.ComboBoxSecondColumnLeft = 172;
            this._pklstRoofMaterials.ComboBoxSecondColumnWidth = 152;
            this._pklstRoofMaterials.ComboBoxWidth = 175;
            this._pklstRoofMaterials.DistributePercentsOverGroupsOnly = false;
            this._pklstRoofMaterials.Location = new System.Drawing.Point(1, 174);
            this._pklstRoofMaterials.Name = "_pklstRoofMaterials";
            this._pklstRoofMaterials.NumberOfPicklistItems = 0;
            this._pklstRoofMaterials.OneColumn = false;
            this._pklstRoofMaterials.Percent = true;
            this._pklstRoofMaterials.PercentSignSecondColumnLeft = 400;
            this._pklstRoofMaterials.PicklistItemHeight = 25;
            this._pklstRoofMaterials.SecondColumnLeft = 0;
            this._pklstRoofMaterials.ShowErrorIcons = false;
            this._pklstRoofMaterials.Size = new System.Drawing.Size(792, 64);
            this._pklstRoofMaterials.SquareFootageSecondColumnLeft = 400;
            this._pklstRoofMaterials.SuspendColumnProperties = true;
            this._pklstRoofMaterials.SuspendTotalLabelsVisibilites = false;
            this._pklstRoofMaterials.TabIndex = 7;
            this._pklstRoofMaterials.UpDown = true;
            this._pklstRoofMaterials.UpDownDecrement = 1;
            this._pklstRoofMaterials.UpDownIncrement = 10;
            this._pklstRoofMaterials.UpDownLeft = 315;
            this._pklstRoofMaterials.UpDownMax = 100;
            this._pklstRoofMaterials.UpDownMaxLength = 3;
            this._pklstRoofMaterials.UpDownMin = 0;
            this._pklstRoofMaterials.UpDownSecondColumnLeft = 358;
            this._pklstRoofMaterials.UpDownSecondColumnWidth = 42;
            this._pklstRoofMaterials.UpDownUseCommas = false;
            this._pklstRoofMaterials.UpDownWidth = 42;
            this._pklstRoofMaterials.UseSecondColumnProperties = false;
            this._pklstRoofMaterials.UseSystemColors = true;
            // 
            // _pklstRoofStructure
            // 
            this._pklstRoofStructure.AddRemoveButton = true;
            this._pklstRoofStructure.AddRemoveLeft = 389;
            this._pklstRoofStructure.AddRemoveSecondColumnLeft = 426;
            this._pklstRoofStructure.AllowPast100 = false;
            this._pklstRoofStructure.AllowUnder100 = false;
            this._pklstRoofStructure.AllowZero = true;
            this._pklstRoofStructure.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstRoofStructure.CheckBox = true;
            this._pklstRoofStructure.CheckBoxLeft = 10;
            this._pklstRoofStructure.CheckBoxSecondColumnWidth = 152;
            this._pklstRoofStructure.CheckBoxWidth = 210;
            this._pklstRoofStructure.ComboBox = true;
            this._pklstRoofStructure.ComboBoxLeft = 125;
            this._pklstRoofStructure.ComboBoxSecondColumnLeft = 172;
            this._pklstRoofStructure.ComboBoxSecondColumnWidth = 152;
            this._pklstRoofStructure.ComboBoxWidth = 175;
            this._pklstRoofStructure.DistributePercentsOverGroupsOnly = false;
            this._pklstRoofStructure.Location = new System.Drawing.Point(1, 96);
            this._pklstRoofStructure.Name = "_pklstRoofStructure";
            this._pklstRoofStructure.NumberOfPicklistItems = 0;
            this._pklstRoofStructure.OneColumn = false;
            this._pklstRoofStructure.Percent = true;
            this._pklstRoofStructure.PercentSignSecondColumnLeft = 400;
            this._pklstRoofStructure.PicklistItemHeight = 25;
            this._pklstRoofStructure.SecondColumnLeft = 0;
            this._pklstRoofStructure.ShowErrorIcons = false;
            this._pklstRoofStructure.Size = new System.Drawing.Size(792, 64);
            this._pklstRoofStructure.SquareFootageSecondColumnLeft = 400;
            this._pklstRoofStructure.SuspendColumnProperties = true;
            this._pklstRoofStructure.SuspendTotalLabelsVisibilites = false;
            this._pklstRoofStructure.TabIndex = 5;
            this._pklstRoofStructure.UpDown = true;
            this._pklstRoofStructure.UpDownDecrement = 1;
            this._pklstRoofStructure.UpDownIncrement = 10;
            this._pklstRoofStructure.UpDownLeft = 315;
            this._pklstRoofStructure.UpDownMax = 100;
            this._pklstRoofStructure.UpDownMaxLength = 3;
            this._pklstRoofStructure.UpDownMin = 0;
            this._pklstRoofStructure.UpDownSecondColumnLeft = 358;
            this._pklstRoofStructure.UpDownSecondColumnWidth = 42;
            this._pklstRoofStructure.UpDownUseCommas = false;
            this._pklstRoofStructure.UpDownWidth = 42;
            this._pklstRoofStructure.UseSecondColumnProperties = false;
            this._pklstRoofStructure.UseSystemColors = true;
            // 
            // _lblRoofMaterials
            // 
            this._lblRoofMaterials.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblRoofMaterials.Location = new System.Drawing.Point(16, 170);
            this._lblRoofMaterials.Name = "_lblRoofMaterials";
            this._lblRoofMaterials.Size = new System.Drawing.Size(216, 16);
            this._lblRoofMaterials.TabIndex = 6;
            this._lblRoofMaterials.Text = "Roof materials:";
            this._lblRoofMaterials.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblRoofStructure
            // 
            this._lblRoofStructure.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblRoofStructure.Location = new System.Drawing.Point(16, 74);
            this._lblRoofStructure.Name = "_lblRoofStructure";
            this._lblRoofStructure.Size = new System.Drawing.Size(216, 16);
            this._lblRoofStructure.TabIndex = 4;
            this._lblRoofStructure.Text = "Roof structure:";
            this._lblRoofStructure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cmbRoofType
            // 
            this._cmbRoofType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbRoofType.Location = new System.Drawing.Point(128, 32);
            this._cmbRoofType.Name = "_cmbRoofType";
            this._cmbRoofType.Size = new System.Drawing.Size(134, 21);
            this._cmbRoofType.TabIndex = 1;
            // 
            // _lblRoofType
            // 
            this._lblRoofType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblRoofType.Location = new System.Drawing.Point(16, 34);
            this._lblRoofType.Name = "_lblRoofType";
            this._lblRoofType.Size = new System.Drawing.Size(104, 16);
            this._lblRoofType.TabIndex = 0;
            this._lblRoofType.Text = "Roof type:";
            this._lblRoofType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblNumberOfDormers
            // 
            this._lblNumberOfDormers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblNumberOfDormers.Location = new System.Drawing.Point(278, 34);
            this._lblNumberOfDormers.Name = "_lblNumberOfDormers";
            this._lblNumberOfDormers.Size = new System.Drawing.Size(112, 16);
            this._lblNumberOfDormers.TabIndex = 2;
            this._lblNumberOfDormers.Text = "Number of dormers:";
            this._lblNumberOfDormers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _epType
            // 
            this._epType.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epType.ContainerControl = this;
            // 
            // RoofSection
            // 
            this.Controls.Add(this._crdRoof);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RoofSection";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.Size = new System.Drawing.Size(799, 280);
            this._crdRoof.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._epType)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Designer Finish.
        /// <summary>
        /// Change and focus-name handlers are wired here rather than in the constructor, once the
        /// control is created; these focus handlers run alongside the ones added in Initialize.
        /// </summary>
        protected override void OnCreateControl()
		{
			base.OnCreateControl();

			_cmbRoofType.SelectedIndexChanged += new EventHandler(_cmbRoofType_Selected_IndexChanged);
			_upDownNumberOfDormers.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownNumberOfDormers_ValueChanged);
			_pklstRoofMaterials.PicklistChanged += new Core.UI.PicklistChangedEventHandler(_pklstRoofMaterials_Changed);
            _pklstRoofStructure.PicklistChanged += new Core.UI.PicklistChangedEventHandler(_pklstRoofStructure_Changed);
            _cmbRoofType.GotFocus +=new EventHandler(Control_GotFocus);
			_pklstRoofMaterials.GotFocus +=new EventHandler(Control_GotFocus);
            _pklstRoofStructure.GotFocus += new EventHandler(Control_GotFocus);
			_upDownNumberOfDormers.GotFocus +=new EventHandler(Control_GotFocus);
		}

        #region event handlers

        /// <summary>
        /// Sets Changed and QuestionSectionEdited when
        /// the roof type combobox index has been changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _cmbRoofType_Selected_IndexChanged(object sender, EventArgs e)
        {
            // Changes made by LoadRoofType while _onLoad is true are ignored; only user selections
            // mark question section 69, the same section LoadRoofType reads, as edited.
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited(69, true);
                SetChanged();
            }

        }

        /// <summary>
        /// Sets Changed, QuestionSectionEdited and TagEditedForQuestionSection when
        /// the symmetrical dormer number has changed..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _upDownNumberOfDormers_ValueChanged(object sender, EventArgs e)
        {
            if (!_onLoad)
            {
                // Marks section 68 and its "ND" tag as edited so the dormer answer is known to
                // come from the user.
                _pXVData.PutQuestionSectionEdited(68, true);
                _pXVData.PutTagEditedForQuestionSection(68, "ND", true);
                
                SetChanged();
            }
        }

        /// <summary>
        /// Sets Changed, QuestionSectionEdited and TagEditedForQuestionSection when
        /// the roof material picklist settings are changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _pklstRoofMaterials_Changed(object sender, PicklistChangedEventArgs e)
        {
            // A null argument carries no tag, so it is skipped rather than recording an edit
            // without a tag.
            if (!_onLoad && e != null)
            {
                // Section 10 is the same question section LoadRoofMaterials and SaveRoofMaterials
                // use, and e.Tag identifies the single picklist row that changed.
                _pXVData.PutQuestionSectionEdited(10, true);
                _pXVData.PutTagEditedForQuestionSection(10, e.Tag, true);
               
                SetChanged();
            }
        }

        /// <summary>
        /// Sets Changed, QuestionSectionEdited and TagEditedForQuestionSection when
        /// the roof structure picklist settings are changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _pklstRoofStructure_Changed(object sender, PicklistChangedEventArgs e)
        {
            if (!_onLoad && e != null)
            {
                // Section 92 matches the one LoadRoofStructure and SaveRoofStructure use; the
                // row's tag is recorded as edited.
                _pXVData.PutQuestionSectionEdited(92, true);
                _pXVData.PutTagEditedForQuestionSection(92, e.Tag, true);
               
                SetChanged();
            }
        }

        /// <summary>
        /// Sets this section as the focus section and raises RoofSectionGotFocus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRoofSectionGotFocus(object sender, EventArgs e)
        {
            // The writer's suspend flag is one-shot: when set, this focus event does not claim the
            // focus section, and it is always reset afterwards so the next focus event does.
            if (_pXVWrit.GetSuspendSettingFocusSection() == false)
            {
                _pXVWrit.FocusSection = this;
            }
            _pXVWrit.PutSuspendSettingFocusSection(false);

            // Raised whether or not the focus section was claimed, with the control that got focus
            // as sender.
            EventHandler handler = myRoofSectionGotFocus;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Stores the name of the control that received focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_GotFocus(object sender, EventArgs e)
        {
            // Records the name of the control that gained focus; SetFocusControl later searches
            // the card's children for this name. Senders that are not controls are ignored.
            Control ctrl = sender as Control;
            if (ctrl != null)
            {
                _pXVWrit.PutFocusControlName(ctrl.Name);
            }
        }
        #endregion
        #endregion // Designer Finish.

        /// <summary>
        /// Every user edit both marks the writer as changed and requests a quality-point
        /// recalculation; the two flags are always set together.
        /// </summary>
        private void SetChanged()
        {
            _pXVWrit.SetChanged(true);
            _pXVData.ShouldCalculateQualityPoints = true;
        }

        #endregion //Constructor/Initializer

        #region Public Methods

        #region Load Data.
        /// <summary>
        /// This method is used to load data, it accomplishes its task by calling
        /// the Load- methods for each control to be displayed, when necessary.
        /// </summary>
        public void LoadData()
        {
            // Suppresses the edit-tracking handlers while the controls are filled from stored
            // data.
            _onLoad = true;
            using (new WaitIndicator())
            {

                // Error icons are shown once the user has seen the results page or after at least
                // one save; on a first, unsaved visit they remain hidden.
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                {
                    ShowRoofMaterialsErrorIcons = true;
                    ShowRoofStructureErrorIcons = true;
                }

                LoadRoofType();
                LoadNumberOfDormers();
                LoadRoofStructure();
                LoadRoofMaterials();

                // Marks UI section 16 as seen every time data is loaded.
                _pXVData.PutUISectionSeen(16, true);
                // Enabled state follows the writer's read-only flag on each load, so a section
                // loaded read-only becomes editable again on a later writable load.
                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false);
                }
                else
                {
                    SetEnabled(true);
                }

                _onLoad = false;
            }
        }
        #endregion // Load Data.

        #region Clear Data.

        /// <summary>
        /// Clears only the materials picklist; the structure picklist, combo box and spinner keep
        /// their contents.
        /// </summary>
        public void ClearData()
        {
            _pklstRoofMaterials.ClearPicklist();
        }

        #endregion // Clear Data.

        #endregion // Public Methods

        #region Private Methodss

        /// <summary>
        /// Rebuilds the combo items in question order, so combo index i corresponds to question i
        /// and SelectedIndex can be taken directly from the loop counter.
        /// </summary>
        private void LoadRoofType()
        {
            _cmbRoofType.Items.Clear();

            // Stays 0 when no question tag equals the stored roof type, so the first entry is
            // selected by default.
            int index = 0;
            string roofType = _pXVData.RoofType;

            Questions roofTypeQuestions = _pXVData.GetQuestions(69);          
            ABPairSet hset = new ABPairSet();
            int xvDataQuestionCount = roofTypeQuestions.Count;
            XVData.CreateSectionFilter(hset, XVData.xvDataQuestSectTags[69]);

            for (int i = 0; i < xvDataQuestionCount; i++)
            {
                string tag = roofTypeQuestions[i].Tag;
                // Descriptions are translated from stored text to display text for the profile;
                // SaveRoofType converts the selected text back the opposite way to match it.
                string question = _pXVWrit.Translator.IHEldaVioRealToDisp(roofTypeQuestions[i].Desc, _pXVData.ProfileCode);

                _cmbRoofType.Items.Add(question);
                if (tag == roofType) { index = i; }
            }

            // With no questions the combo stays empty and no index is set, since SelectedIndex 0
            // would be out of range.
            if (_cmbRoofType.Items.Count > 0)
            {
                _cmbRoofType.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Assigning the value here fires Spinner2ValueChanged, which is ignored because LoadData
        /// has set _onLoad.
        /// </summary>
        private void LoadNumberOfDormers()
        {
            _upDownNumberOfDormers.Value = _pXVData.NumberOfDormers;
        }

        private void LoadRoofMaterials()
        {
            // Load overrides the designer step of 10 with 5, while the step down stays 1.
            _pklstRoofMaterials.UpDownIncrement = 5;
            _pklstRoofMaterials.UpDownDecrement = 1;

            // For each section 10 question, the stored answer for its tag is read through the
            // section filter and added as a picklist row with that value.
            Questions roofQuestions = _pXVData.GetQuestions(10);
            ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
            ABPairSet hset = new ABPairSet();
            int xvDataQuestionCount = roofQuestions.Count;
            XVData.CreateSectionFilter(hset, XVData.xvDataQuestSectTags[10]);

            for (int i = 0; i < xvDataQuestionCount; i++)
            {
                string tag = roofQuestions[i].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(roofQuestions[i].Desc, _pXVData.ProfileCode);
                string group = _pXVWrit.Translator.IHEldaVioRealToDisp(roofQuestions[i].Group, _pXVData.ProfileCode);

                ABPair roofPair = new ABPair(tag, 0);
                xpertVars.GetAnswer(hset, roofPair);
                double newValue = roofPair.Answer.GetDouble();


                // Questions with an empty translated group become plain rows; those with a group
                // use the overload that takes the group as category and the description as type.
                if (group.Length == 0)
                {
                    PopulateRoofMaterialsPicklist(desc, tag, newValue, true);
                }
                else
                {
                    PopulateRoofMaterialsPicklist(group, desc, tag, newValue, true);
                }
                

                
            }

            // Two-column layout and the percent total are set only after all rows are added, so
            // the total covers every row.
            _pklstRoofMaterials.SetPropertiesForTwoColumns(true);
            _pklstRoofMaterials.SetTotalPercent();
        }

        /// <summary>
        /// Same flow as LoadRoofMaterials for section 92, except the stored answer is read as an
        /// int before being passed on as a double.
        /// </summary>
        private void LoadRoofStructure()
        {
            _pklstRoofStructure.UpDownIncrement = 5;
            _pklstRoofStructure.UpDownDecrement = 1;

            Questions roofStructureQuestions = _pXVData.GetQuestions(92);
            ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
            ABPairSet hset = new ABPairSet();
            int xvDataQuestionCount = roofStructureQuestions.Count;
            XVData.CreateSectionFilter(hset, XVData.xvDataQuestSectTags[92]);

            for (int i = 0; i < xvDataQuestionCount; i++)
            {
                string tag = roofStructureQuestions[i].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(roofStructureQuestions[i].Desc, _pXVData.ProfileCode);
                string group = _pXVWrit.Translator.IHEldaVioRealToDisp(roofStructureQuestions[i].Group, _pXVData.ProfileCode);

                ABPair roofPair = new ABPair(tag, 0);
                xpertVars.GetAnswer(hset, roofPair);
                int newValue = roofPair.Answer.GetInt();
                           
                if (group.Length == 0)
                {
                    PopulateRoofStructurePicklist(desc, tag, newValue, true);
                }
                else
                {
                    PopulateRoofStructurePicklist(group, desc, tag, newValue, true);
                }

                
            }

            _pklstRoofStructure.SetPropertiesForTwoColumns(true);
            _pklstRoofStructure.SetTotalPercent();
        }

        /// <summary>
        /// The two overloads differ only in whether a category is passed; each adds one row with
        /// showAlways as given.
        /// </summary>
        private void PopulateRoofMaterialsPicklist(string category, string type, string tag, double newValue, bool showAlways)
        {
            _pklstRoofMaterials.AddPicklistItem(category, type, tag, newValue, showAlways);
        }

        private void PopulateRoofMaterialsPicklist(string desc, string tag, double newValue, bool showAlways)
        {
            _pklstRoofMaterials.AddPicklistItem(desc, tag, newValue, showAlways);
        }

        /// <summary>
        /// Structure counterparts of the materials overloads above.
        /// </summary>
        private void PopulateRoofStructurePicklist(string category, string type, string tag, double newValue, bool showAlways)
        {
            _pklstRoofStructure.AddPicklistItem(category, type, tag, newValue, showAlways);
        }

        private void PopulateRoofStructurePicklist(string desc, string tag, double newValue, bool showAlways)
        {
            _pklstRoofStructure.AddPicklistItem(desc, tag, newValue, showAlways);
        }
        #endregion // Private Methods

        #region Save Data.

        /// <summary>
        /// Method to save the data.  It accomplishes this by calling the save- method
        /// for each control on the RoofSection.
        /// </summary>
        public void SaveData(bool clearPicklists)
        {
            // Order matters: each save writes to the same answer store, and the Condo-BWI block
            // below runs after them.
            using (new WaitIndicator())
            {                
                SaveRoofType();
                SaveNumberOfDormers();
                SaveRoofStructure(clearPicklists);
                SaveRoofMaterials(clearPicklists);               

                // After the first save, later LoadData calls show picklist error icons even if the
                // results page has not been seen.
                if (_firstTime)
                {
                    _firstTime = false;
                }

                // For Condo-BWI the roof type, dormer count and materials just saved are cleared
                // again from the data.
                if (_pXVData.IsCondoBWI)
                {
                    // Roof values are cleared for Condo-BWI.
                    _pXVData.ClearRoofType();
                    _pXVData.ClearNumberOfDormers();
                    _pXVData.ClearRoofMaterials();
                }
            }
        }

        /// <summary>
        /// Writes 100 for each question whose stored description equals the selected text converted
        /// back from display form, and 0 for every other. Example: questions A, B, C with B
        /// selected save A=0, B=100, C=0; an empty selection matches none, so all save 0.
        /// </summary>
        private void SaveRoofType()
        {
            if (_pXVData.IsResidential)
            {
                string roofTypeValue = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbRoofType.Text, _pXVData.ProfileCode);

                Questions roofTypeQuestions = _pXVData.GetQuestions(69);
                ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
                ABPairSet hset = new ABPairSet();
                int xvDataQuestionCount = roofTypeQuestions.Count;
                XVData.CreateSectionFilter(hset, XVData.xvDataQuestSectTags[69]);

                for (int i = 0; i < xvDataQuestionCount; i++)
                {
                    string desc = roofTypeQuestions[i].Desc;

                    if (desc == roofTypeValue)
                    {
                        string tag = roofTypeQuestions[i].Tag;
                        ABPair roofPair = new ABPair(tag, 100);
                        xpertVars.SaveAnswer(hset, roofPair);
                    }
                    else
                    {
                        string tag = roofTypeQuestions[i].Tag;
                        ABPair roofPair = new ABPair(tag, 0);
                        xpertVars.SaveAnswer(hset, roofPair);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the selected number of symmetrical
        /// dormers
        /// </summary>
        private void SaveNumberOfDormers()
        {
            // Only residential data keeps the dormer count; otherwise the spinner value is not
            // saved.
            if (_pXVData.IsResidential)
            {
                int dormerNumber = _upDownNumberOfDormers.Value;              
                _pXVData.NumberOfDormers = dormerNumber;
            }
        }

        /// <summary>
        /// Saves the selected roof materials choices.
        /// </summary>
        private void SaveRoofMaterials(bool clearPicklists)
        {
            // Each section 10 question's tag is looked up in the picklist and its whole-number
            // value saved as that tag's answer.
            if (_pXVData.IsResidential)
            {
                Questions roofQuestions = _pXVData.GetQuestions(10);
                ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
                ABPairSet hset = new ABPairSet();
                int xvDataQuestionCount = roofQuestions.Count;
                XVData.CreateSectionFilter(hset, XVData.xvDataQuestSectTags[10]);

                for (int i = 0; i < xvDataQuestionCount; i++)
                {
                    string tag = roofQuestions[i].Tag;
                    int roofPct = _pklstRoofMaterials.GetValueByKey(tag);
                    ABPair roofPair = new ABPair(tag, roofPct);
                    xpertVars.SaveAnswer(hset, roofPair);
                }
            }

            // Clearing depends only on the argument, so the picklist is cleared even when nothing
            // was saved because the data is not residential.
            if (clearPicklists)
            {
                _pklstRoofMaterials.ClearPicklist();
            }
        }

        /// <summary>
        /// Saves the selected roof structure choices.
        /// </summary>
        private void SaveRoofStructure(bool clearPicklists)
        {
            // Mirror of SaveRoofMaterials for section 92 and the structure picklist.
            if (_pXVData.IsResidential)
            {
                Questions roofStructureQuestions = _pXVData.GetQuestions(92);
                ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
                ABPairSet hset = new ABPairSet();
                int xvDataQuestionCount = roofStructureQuestions.Count;
                XVData.CreateSectionFilter(hset, XVData.xvDataQuestSectTags[92]);

                for (int i = 0; i < xvDataQuestionCount; i++)
                {
                    string tag = roofStructureQuestions[i].Tag;
                    int roofPct = _pklstRoofStructure.GetValueByKey(tag);
                    ABPair roofPair = new ABPair(tag, roofPct);
                    xpertVars.SaveAnswer(hset, roofPair);
                }
            }
            if (clearPicklists)
            {
                _pklstRoofStructure.ClearPicklist();
            }
        }
        #endregion // Save Data.

        #region Validate Page.
        /// <summary>
        /// Returns null when the data is Condo-BWI or both sections pass; otherwise a single
        /// PageErrorInfo listing each failing picklist with its message.
        /// </summary>
        public PageErrorInfo ValidatePage(int pageID)
        {
            if (_pXVData.IsCondoBWI)
            {
                // No validation for Condo BWI.
                return null;
            }

            PageErrorInfo isHereErrors = null;

            ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;

            // Roof Structure
            if (!_pXVData.ValidateSection(xpertVars, 92, _pXVData.GetQuestionSectionTag(92), false, false))
            {
                isHereErrors = AddPageErrorInfo(isHereErrors, pageID, _pklstRoofStructure, XVRS.ERROR_MESSAGE_ROS);
            }

            // Roof Materials
            if (!_pXVData.ValidateSection(xpertVars, 10, _pXVData.GetQuestionSectionTag(10), false, false))
            {
                isHereErrors = AddPageErrorInfo(isHereErrors, pageID, _pklstRoofMaterials, XVRS.ERROR_MESSAGE_RC);
            }
            
            return isHereErrors;
        }

        /// <summary>
        /// Creates the error info on the first failure and appends to it on later ones, so callers
        /// can thread one value through several checks.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
        {
            if (info == null)
            {
                info = new PageErrorInfo(pageID, focusControl, message);
            }
            else
            {
                info.AddToList(pageID, focusControl, message);
            }
            return info;
        }
        #endregion // Validate Data.

        #region SetFocus

        /// <summary>
        /// Sets focus for the Roof Section.
        /// </summary>
        public void SetFocus()
        {
            // The roof-type combo box is the first input on the card, so it takes focus for the
            // section.
            _cmbRoofType.Focus();
        }

        #endregion

        #region Property Accessors

        /// <summary>
        /// ShowErrorIcons property of the Roof Materials picklist.
        /// </summary>
        public bool ShowRoofMaterialsErrorIcons
        {
            // Passes straight through to the picklist; LoadData sets it to true under the
            // error-icon rule above.
            get
            {
                return _pklstRoofMaterials.ShowErrorIcons;
            }
            set
            {
                _pklstRoofMaterials.ShowErrorIcons = value;
            }
        }

        /// <summary>
        /// ShowErrorIcons property of the Roof Structure picklist.
        /// </summary>
        public bool ShowRoofStructureErrorIcons
        {
            get
            {
                return _pklstRoofStructure.ShowErrorIcons;
            }
            set
            {
                _pklstRoofStructure.ShowErrorIcons = value;
            }
        }

        /// <summary>
        /// Clears only the picklist rows; stored answers are unchanged until the next save.
        /// </summary>
        public void ClearRoofMaterials()
        {
            _pklstRoofMaterials.ClearPicklist();
        }

        public void ClearRoofStructure()
        {
            _pklstRoofStructure.ClearPicklist();
        }

        #endregion // Property Accessors.

        #region SetFocusControl
        /// <summary>
        /// Set Focus based on information
        /// last stored at one point to GetFocusControlName.
        /// </summary>
        /// 
        public void SetFocusControl()
        {

            //
            // Get the name of the control to receive focus.  The name may be blank.
            //

            string focusControl = "";
            // The stored name may be empty, which matches no named child, so focus is left
            // unchanged.
            focusControl = _pXVWrit.GetFocusControlName();


            // InitializeComponent adds only the card to this control, so the single copied element
            // is the card whose children hold the inputs.
            Control[] controls = new Control[1];
            this.Controls.CopyTo(controls, 0);
            Control sec = controls[0];


            //
            // Now walk through the controls and find the one with that
            // name.  If we find it, then move the focus to it.
            //

            int xvDataQuestionCount = sec.Controls.Count;
            Control[] controls2 = new Control[xvDataQuestionCount];
            sec.Controls.CopyTo(controls2, 0);
            // Only the card's direct children are searched; the first one whose Name equals the
            // stored name gets focus, and if none matches, focus is left unchanged.
            for (int j = 0; j < xvDataQuestionCount; j++)
            {
                Control c = controls2[j];
                string s = c.Name;

                if (s == focusControl)
                {
                    c.Focus();
                    return;
                }
            }
        }
        #endregion // SetFocusControl
    }
	#endregion // RoofSection Section.
}
// end namespace
