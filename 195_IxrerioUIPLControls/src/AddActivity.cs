/*
 * Shows a screen offering to add an activity that doesn't yet exist on a header or item, and
 * creates that activity when the button is clicked. Initialize or SwitchItm stores the activity
 * code and path, then calls Init. Init builds the button caption and description from translated
 * codes and sets _isHeading, which the click handler later reads to choose between the header and
 * item branches. On click, undo is prepared and the activity is added through the data class into
 * the shared context's temp slot. A new path is then built from the activity's data path, the temp
 * slot is closed and the screen navigates to that path.
 */
using System;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.PLControls
{
    /// <summary>
    /// Represents the Add screen which is shown when you want to add a "missing" activity
    /// to a header or item.
    /// </summary>
    public class AddActivity : Ixrerio.UI.PLControls.PLScreen
    {
        #region Private Members

        /// <summary>
        /// Set by Init from the path's screen type, so Init must run before the add button can act
        /// correctly.
        /// </summary>
        private bool _isHeading = false;
        private System.Windows.Forms.Label _addDesc;
        private System.Windows.Forms.Button _add;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Activity code that is displayed and added, replaced on each Initialize or SwitchItm
        /// call.
        /// </summary>
        private string _act = string.Empty;

        #endregion Private Members

        #region Initialization

        /// <summary>
        /// Constructor that initializes the screen.
        /// </summary>
        public AddActivity()
        {
            // This call is needed to build the screen in the designer.
            InitializeComponent();
            // Replacing string.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Initializes the screen with the neccessary externals such as the Data class and the PLPath of the screen.
        /// </summary>
        /// <param name="plDataMod">Reference to the Data class.</param>
        /// <param name="plPath">The PLPath of the screen.</param>
        /// <param name="plDelegates">Delegate object to enable inter control messaging.</param>
        public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State, string act, bool dmo)
        {
            // Base setup comes first because the enable test below reads _readOnly and Init reads
            // _plPath.
            Initialize(plDataMod, plPath, plDelegates, xm8State);
            this.Tag = ScreenType.AddActivity;
            _act = act;
            // For example, when not read-only, act "-" with dmo true disables the button, while
            // the same act with dmo false leaves it enabled.
            _add.Enabled = ((!_readOnly) && ((act != "-") || (!dmo)));
            Init();
        }

        #endregion Initialization

        #region Dispose

        /// <summary>
        /// A IDisposable implementation. Disposes of all opened resources.
        /// </summary>
        /// <param name="disposing">True if managed objects should be disposed.</param>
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

        #endregion Dispose

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ixrerio.UI.PLControls.AddActivity));
            this._add = new System.Windows.Forms.Button();
            this._addDesc = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
            this.SuspendLayout();
            // 
            // _textEdit
            // 
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            // 
            // _rateEdit
            // 
            this._rateEdit.Properties.AllowFocused = false;
            this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
            this._rateEdit.Properties.FormatString = "0.000";
            // 
            // _dollarEdit
            // 
            this._dollarEdit.Properties.AllowFocused = false;
            this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
            this._dollarEdit.Properties.FormatString = "0.00";
            // 
            // _textROEdit
            // 
            this._textROEdit.Properties.AllowFocused = false;
            this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textROEdit.Properties.ReadOnly = true;
            // 
            // _checkEdit
            // 
            this._checkEdit.Properties.AllowFocused = false;
            this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.CenterCenter;
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this._checkEdit.Properties.ContextMenu =  _emptyMenu;
            // 
            // _timer
            // 
            this._timer.Enabled = false;
            // 
            // _placeHolder
            // 
            this._placeHolder.Location = new System.Drawing.Point(352, 224);
            this._placeHolder.Name = "_placeHolder";
            // 
            // _add
            // 
            this._add.ContextMenu = this._emptyMenu;
            this._add.FlatStyle = FlatStyle.System;
            this._add.Location = new System.Drawing.Point(148, 40);
            this._add.Name = "_add";
            this._add.Size = new System.Drawing.Size(91, 23);
            this._add.TabIndex = 47;
            this._add.Text = "Add";
            this._add.Click += new EventHandler(_add_Click);
            // 
            // _addDesc
            // 
            this._addDesc.ContextMenu = this._emptyMenu;
            this._addDesc.FlatStyle = FlatStyle.System;
            this._addDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._addDesc.Location = new System.Drawing.Point(16, 80);
            this._addDesc.Name = "_addDesc";
            this._addDesc.Size = new System.Drawing.Size(336, 144);
            this._addDesc.TabIndex = 48;
            // 
            // AddActivity
            // 
            this.Controls.Add(this._addDesc);
            this.Controls.Add(this._add);
            this.DockPadding.All = 5;
            this.Name = "AddActivity";
            this.Controls.SetChildIndex(this._placeHolder, 0);
            this.Controls.SetChildIndex(this._add, 0);
            this.Controls.SetChildIndex(this._addDesc, 0);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Base Class Overloads

        /// <summary>
        /// Switches the content of the screen.
        /// </summary>
        /// <param name="path">The new path to use.</param>
        public new void SwitchItm(PLPath path, string act)
        {
            _act = act;
            _plPath = path;
            _ctxt.CloseAll(); // we need to close the tree path cause possibly included data completely disappeared.
            Init();
        }

        #endregion Base Class Overloads

        #region Private

        /// <summary>
        /// Initializes the screen with all the data displayed etc.
        /// </summary>
        private void Init()
        {
            // For header paths Key serves as the category, while other paths are split into
            // category and selection below.
            _isHeading = _plPath.ScrType == ScreenType.Header;

            _add.Text = RS.PL_CONTROLS_ADD + " " + Xm8State.Translator.ActCodeToDisplay(_act);
            string _targetStr = "";
            if (_isHeading)
            {
                _targetStr = RS.PL_CONTROLS_HEADING(Xm8State.Translator.CatCodeToDisplay(_plPath.Key));
            }
            else
            {
                string cat, sel;
                _plPath.GetCatSel(out cat, out sel);
                _targetStr = RS.PL_CONTROLS_ITEM_0_1(Xm8State.Translator.CatCodeToDisplay(cat), Xm8State.Translator.SelCodeToDisplay(cat, sel));
            }
            // The description joins the translated activity with whichever target text the branch
            // above produced.
            _addDesc.Text = RS.PL_CONTROLS_DOESNT_EXIST_ADD(Xm8State.Translator.ActCodeToDisplay(_act), _targetStr);
        }
        
        private void _add_Click(object sender, EventArgs e)
        {
            // The target screen type is worked out from the heading flag and activity code before
            // any data changes are made.
            ScreenType scrType = PLCommon.GetDefActScrType(_isHeading, _act);
            PrepareUndo();

            PL_DataPath target = null;
            if (_isHeading)
            {
                Hdr_Context hdrCtxt;
                string[] hdrChain = _plPath.HdrChain;
                // Opens the header into the context's current slot using the header chain and key
                // before the activity is added.
                _plDataMod.OpenHdr(out _ctxt._current, null, hdrChain, _plPath.Key);
                hdrCtxt = _plDataMod.GetHdr(_ctxt._current);
                if (hdrCtxt != null)
                {
                    string cat = hdrCtxt.Cat;
                }
                // The new header activity is placed in the temp slot, and its data path becomes
                // the navigation target.
                _plDataMod.AddHdrAct(out _ctxt._temp, PLPath.GetHdrChain(_plPath.TreePath), _act);
                target = _plDataMod.GetHdrAct(_ctxt._temp).GetDataPath();
            }
            else
            {
                string cat, sel;
                _plPath.GetCatSel(out cat, out sel);
                // Item activities are addressed by the category and selection taken from the path.
                _plDataMod.AddItmAct(out _ctxt._temp, cat, sel, _act);
                target = _plDataMod.GetItmAct(_ctxt._temp).GetDataPath();
            }

            // target is disposed when this block ends, after the new path has been built from it
            // and navigation has been requested.
            using (target)
            {
                PLPath newPath = new PLPath(_plDataMod, target, scrType);
                
                // The temp slot holding the new activity is released before navigating away.
                _ctxt.CloseTemp();
                _plDelegates.Navigate(newPath);
            }
        }

        #endregion Private
    }
}
