/*
 * Lets the user enter a count for each detached-structure question in a picklist inside a card. A
 * More/Less button either shows every item or hides the empty ones. The host calls Initialize with
 * the shared data and writer objects, then LoadData to read each question's answer into the
 * picklist, then SaveData to write the picklist values back as answers. Changes the user makes
 * outside loading mark the section and the changed tag as edited and flag the writer as changed.
 * Whenever the picklist resizes or the button toggles, the button, card and control are restacked
 * vertically, and a resize is passed on to the host.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Core.Sys;
using XV;
using Ixrerio.UI.Global;
using Ixrerio.UI.Writer;
using XVDataRes = XV.XVDataRes;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.XV;
using Core.Data;
using Ixrerio.Data.ProjDoc;

namespace XV.UI.Residential {

	public class DetachedStructureSection : UserControl {

        #region Events

        /// <summary>
        /// Raised when either the picklist or the More/Less button gets focus, with the focused
        /// child as the sender.
        /// </summary>
        public event EventHandler DetachedStructuresSectionGotFocus;
        /// <summary>
        /// Raised after a picklist resize has been laid out, so a host can reposition the sections
        /// below this one.
        /// </summary>
        public event EventHandler DetachedStructureSizeChangedEvent;

        #endregion

        #region Constructor

        public DetachedStructureSection() {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            LanguageReplacer.Replace(this);

            _mrlsDetachedStructures.TextLess = XVRS.LESS;
            _mrlsDetachedStructures.TextMore = XVRS.MORE;

            int largestWidth = 0;
            // The button is sized for the wider of its two localized captions plus a margin, so it
            // doesn't change width when toggled. For example, if Less measures 22 and More
            // measures 28 pixels, the width is 28 + 27 = 55.
            int l = TextRenderer.MeasureText(_mrlsDetachedStructures.TextLess, _mrlsDetachedStructures.Font).Width;
            int m = TextRenderer.MeasureText(_mrlsDetachedStructures.TextMore, _mrlsDetachedStructures.Font).Width;
            largestWidth = Math.Max(l, m);

            const int MARGIN = 27;
            largestWidth += MARGIN;

            _mrlsDetachedStructures.Width = largestWidth;
        }

        #endregion

        #region Values

        /// <summary>
        /// True while LoadData fills the picklist, so the change events raised during loading
        /// aren't recorded as user edits.
        /// </summary>
        bool _onLoad = true;

        private XV.XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;
        /// <summary>
        /// Set once any loaded item that isn't marked always-shown has a value other than the
        /// picklist's minimum. SetButtonStates reads it.
        /// </summary>
        private bool _showDetachedStructures = false;
        /// <summary>
        /// True from Initialize until the end of the next LoadData, so SetButtonStates runs only on
        /// the first load after initializing.
        /// </summary>
        private bool _onCreate = false;
 
        #endregion

        #region Initialization

        /// <summary>
        /// Must run before LoadData, which uses both stored objects. It also resets the has-data
        /// flag and subscribes the resize, focus and click handlers.
        /// </summary>
        public void Initialize(XV.XVDataRes xvData, XVWriterRes xvWrit) {
            _pXVData = xvData;
            _pXVWrit = xvWrit;
            _showDetachedStructures = false;
            _onCreate = true;

            _pklstDetachedStructures.SizeChanged += new EventHandler(DetachedStructureSizeChanged);
            _mrlsDetachedStructures.GotFocus += new EventHandler(MoreLessDetachedStructuresGotFocus);
            _pklstDetachedStructures.GotFocus += new EventHandler(PicklistDetachedStructuresGotFocus);
            _mrlsDetachedStructures.Click += new EventHandler(_mrlsDetachedStructures_Click);
        }

        public void SetEnabled(bool enabled) {
            _pklstDetachedStructures.Enabled = enabled;
            _mrlsDetachedStructures.Enabled = true;
        }

        private void DetachedStructureSizeChanged(object sender, EventArgs e) {
            CommonSizeChanges();
            OnDetachedStructureSizeChanged();
        }

        private void CommonSizeChanges() {
            // Stacks the controls with 4-pixel gaps. For example, a picklist ending at 80 puts the
            // button top at 84, a 24-pixel button makes the card 112 high, and the control becomes
            // 116 high.
            _mrlsDetachedStructures.Top = _pklstDetachedStructures.Bottom + 4;
            _crdDetachedStructures.Height = _mrlsDetachedStructures.Bottom + 4;
            this.Height = _crdDetachedStructures.Bottom + 4;
            
            // Repaints at once with the new layout instead of waiting for a later paint message.
            this.RaisePaintEvent(this, new PaintEventArgs(this.CreateGraphics(), ClientRectangle));
        }

        private void OnDetachedStructureSizeChanged() {
            if (DetachedStructureSizeChangedEvent != null) {
                DetachedStructureSizeChangedEvent(this, new EventArgs());
            }
        }

        private void MoreLessDetachedStructuresGotFocus(object sender, EventArgs e) {
            if (DetachedStructuresSectionGotFocus != null) {
                DetachedStructuresSectionGotFocus(sender, e);
            }
        }
        private void PicklistDetachedStructuresGotFocus(object sender, EventArgs e) {
            if (DetachedStructuresSectionGotFocus != null) {
                DetachedStructuresSectionGotFocus(sender, e);
            }
        }
        private void _mrlsDetachedStructures_Click(object sender, EventArgs e) {
            // A toggle is a user action, so any picklist changes after it are recorded as edits.
            _onLoad = false;

            // When MoreDetail is false, the click reveals every item. Otherwise it hides the items
            // that are empty.
            if (_mrlsDetachedStructures.MoreDetail == false) {
                //going from lesss to more
                _pklstDetachedStructures.ShowAll();
            } else {
                //going from more to less
                _pklstDetachedStructures.HideEmpty();
            }

            // The set of visible items may have changed, so the tab stop and the stacked layout
            // are recomputed.
            SetPicklistTabStop();
            CommonSizeChanges();
        }

        public void SetPicklistTabStop() {
            // The picklist stays out of the tab order when none of its items is visible.
            if (_pklstDetachedStructures.AreAnyVisible()) {
                _pklstDetachedStructures.TabStop = true;
            } else {
                _pklstDetachedStructures.TabStop = false;
            }
        }

        #endregion

        #region Automatically Generated

        private Core.UI.Card _crdDetachedStructures;
        public Core.UI.Picklist _pklstDetachedStructures;
        public Core.UI.MoreLessDetailButton _mrlsDetachedStructures;
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetachedStructureSection));
            this._crdDetachedStructures = new Core.UI.Card();
            this._mrlsDetachedStructures = new Core.UI.MoreLessDetailButton();
            this._pklstDetachedStructures = new Core.UI.Picklist();
            this._crdDetachedStructures.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdDetachedStructures
            // 
            this._crdDetachedStructures.CardBackColor = System.Drawing.Color.White;
            this._crdDetachedStructures.CardForeColor = System.Drawing.Color.Empty;
            this._crdDetachedStructures.Collapsible = false;
            this._crdDetachedStructures.Controls.Add(this._mrlsDetachedStructures);
            this._crdDetachedStructures.Controls.Add(this._pklstDetachedStructures);
            this._crdDetachedStructures.Dock = System.Windows.Forms.DockStyle.Top;
            this._crdDetachedStructures.Location = new System.Drawing.Point(0, 0);
            this._crdDetachedStructures.Name = "_crdDetachedStructures";
            this._crdDetachedStructures.Size = new System.Drawing.Size(544, 144);
            this._crdDetachedStructures.TabIndex = 0;
            this._crdDetachedStructures.TabStop = false;
            this._crdDetachedStructures.Text = "Detached Structures";
            // 
            // _mrlsDetachedStructures
            // 
            this._mrlsDetachedStructures.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(242)))), ((int)(((byte)(225)))));
            this._mrlsDetachedStructures.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mrlsDetachedStructures.Image = ((System.Drawing.Image)(resources.GetObject("_mrlsDetachedStructures.Image")));
            this._mrlsDetachedStructures.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._mrlsDetachedStructures.Location = new System.Drawing.Point(16, 96);
            this._mrlsDetachedStructures.MoreDetail = true;
            this._mrlsDetachedStructures.Name = "_mrlsDetachedStructures";
            this._mrlsDetachedStructures.Size = new System.Drawing.Size(56, 24);
            this._mrlsDetachedStructures.TabIndex = 1;
            this._mrlsDetachedStructures.Text = "More";
            this._mrlsDetachedStructures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._mrlsDetachedStructures.TextLess = "Less";
            this._mrlsDetachedStructures.TextMore = "More";
            this._mrlsDetachedStructures.UseVisualStyleBackColor = false;
            // 
            // _pklstDetachedStructures
            // 
            this._pklstDetachedStructures.AddRemoveButton = false;
            this._pklstDetachedStructures.AddRemoveLeft = 532;
            this._pklstDetachedStructures.AddRemoveSecondColumnLeft = 426;
            this._pklstDetachedStructures.AllowPast100 = false;
            this._pklstDetachedStructures.AllowUnder100 = false;
            this._pklstDetachedStructures.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstDetachedStructures.CheckBox = true;
            this._pklstDetachedStructures.CheckBoxLeft = 10;
            this._pklstDetachedStructures.CheckBoxSecondColumnWidth = 152;
            this._pklstDetachedStructures.CheckBoxWidth = 450;
            this._pklstDetachedStructures.ComboBox = false;
            this._pklstDetachedStructures.ComboBoxLeft = 475;
            this._pklstDetachedStructures.ComboBoxSecondColumnLeft = 172;
            this._pklstDetachedStructures.ComboBoxSecondColumnWidth = 152;
            this._pklstDetachedStructures.ComboBoxWidth = 152;
            this._pklstDetachedStructures.DistributePercentsOverGroupsOnly = false;
            this._pklstDetachedStructures.Location = new System.Drawing.Point(16, 24);
            this._pklstDetachedStructures.Name = "_pklstDetachedStructures";
            this._pklstDetachedStructures.NumberOfPicklistItems = 0;
            this._pklstDetachedStructures.OneColumn = true;
            this._pklstDetachedStructures.Percent = false;
            this._pklstDetachedStructures.PercentSignSecondColumnLeft = 400;
            this._pklstDetachedStructures.PicklistItemHeight = 25;
            this._pklstDetachedStructures.SecondColumnLeft = 0;
            this._pklstDetachedStructures.ShowErrorIcons = false;
            this._pklstDetachedStructures.Size = new System.Drawing.Size(504, 56);
            this._pklstDetachedStructures.SquareFootageSecondColumnLeft = 400;
            this._pklstDetachedStructures.SuspendColumnProperties = false;
            this._pklstDetachedStructures.SuspendTotalLabelsVisibilites = false;
            this._pklstDetachedStructures.TabIndex = 0;
            this._pklstDetachedStructures.UpDown = true;
            this._pklstDetachedStructures.UpDownDecrement = 1;
            this._pklstDetachedStructures.UpDownIncrement = 1;
            this._pklstDetachedStructures.UpDownLeft = 450;
            this._pklstDetachedStructures.UpDownMax = 9999;
            this._pklstDetachedStructures.UpDownMaxLength = 5;
            this._pklstDetachedStructures.UpDownMin = 0;
            this._pklstDetachedStructures.UpDownSecondColumnLeft = 358;
            this._pklstDetachedStructures.UpDownSecondColumnWidth = 42;
            this._pklstDetachedStructures.UpDownUseCommas = true;
            this._pklstDetachedStructures.UpDownWidth = 50;
            this._pklstDetachedStructures.UseSecondColumnProperties = false;
            this._pklstDetachedStructures.UseSystemColors = true;
            // 
            // DetachedStructureSection
            // 
            this.Controls.Add(this._crdDetachedStructures);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DetachedStructureSection";
            this.Size = new System.Drawing.Size(544, 148);
            this._crdDetachedStructures.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

		#region Data handling

        public void LoadData() {
            // Suppresses edit tracking while the picklist is filled. Both this flag and _onCreate
            // are cleared after the wait indicator is released.
            _onLoad = true;

            using (new WaitIndicator()) {
                LoadDetachedStructures();

                // Only the first load after Initialize sets the button state from the loaded
                // values.
                if (_onCreate) {
                    SetButtonStates();
                }

                // Records in the shared data that the detached-structures section has been seen.
                _pXVData.PutUISectionSeen((int)XVDataRes.XDR_UI_SECTION.XDR_UI_DETACHED_STRUCT, true);

                // A read-only writer disables the picklist.
                if (_pXVWrit.IsReadOnly) {
                    SetEnabled(false);
                } else {
                    SetEnabled(true);
                }

                WireUpEvents();

                // In more-detail state, empty items are hidden after loading so that only answered
                // items show.
                if (_mrlsDetachedStructures.MoreDetail) {
                    _pklstDetachedStructures.HideEmpty();
                }

                // The button is enabled only when the picklist reports that it can collapse.
                _mrlsDetachedStructures.Enabled = _pklstDetachedStructures.CanCollapse();
                SetPicklistTabStop();
            }
            _onCreate = false;
            _onLoad = false;
        }

        //picklists
        private void LoadDetachedStructures() {
            // Each question's tag is looked up in the estimate variables through a filter for this
            // section. The question's description and group are converted to display text for the
            // current profile before being shown.
            Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.DetachedStructures);
            ABSymbolTree3Doc EstVars = _pXVData.EstData.Info.XpertVars;
            ABPairSet listColl = new ABPairSet();
            int count = questions.Count;

            XVData.CreateSectionFilter(listColl, XV.XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.DetachedStructures]);

            for (int j = 0; j < count; j++) {
                bool showItems = false;

                string qu = ((Question)questions[j]).Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(((Question)questions[j]).Desc, _pXVData.ProfileCode);
                string group = _pXVWrit.Translator.IHEldaVioRealToDisp(((Question)questions[j]).Group, _pXVData.ProfileCode);

                // The pair starts at 0, GetAnswer fills in the stored answer, and the answer is
                // read as a double.
                ABPair qPair = new ABPair(qu, 0);
                EstVars.GetAnswer(listColl, qPair);
                double nVal = qPair.Answer.GetDouble();

                // Questions without a group are added as plain items; the others go under their
                // group heading.
                if (group.Length == 0) {
                    PopulateDetachedStructuresPicklist(desc, qu, nVal, showItems);
                } else {
                    PopulateDetachedStructuresPicklist(group, desc, qu, nVal, showItems);
                }
            }
        }

        public void ClearData() {
            _pklstDetachedStructures.ClearPicklist();
        }

        private void PopulateDetachedStructuresPicklist(string category, string type, string tag, double newValue, bool showAlways) {
            _pklstDetachedStructures.AddPicklistItem(category, type, tag, newValue, showAlways);
            if (!showAlways) {
                // An item that isn't always shown counts as having data when its value differs
                // from UpDownMin, which is 0 here. For example, a count of 2 sets the flag and a
                // count of 0 does not.
                if (newValue != _pklstDetachedStructures.UpDownMin) {
                    _showDetachedStructures = true;
                }
            }
        }

        private void PopulateDetachedStructuresPicklist(string desc, string tag, double newValue, bool showAlways) {
            _pklstDetachedStructures.AddPicklistItem(desc, tag, newValue, showAlways);
            if (!showAlways) {
                if (newValue != _pklstDetachedStructures.UpDownMin) {
                    _showDetachedStructures = true;
                }
            }
        }


        #region Button States

        private void SetButtonStates() {
            if (_showDetachedStructures) {
                _mrlsDetachedStructures.SetButtonState(true);
            }
        }

        #endregion

        private void WireUpEvents() {
            _pklstDetachedStructures.PicklistChanged += new PicklistChangedEventHandler(_pklstDetachedStructures_Changed);
        }

        private void _pklstDetachedStructures_Changed(object sender, PicklistChangedEventArgs e) {
            // Changes raised while LoadData runs aren't user edits, so they must not mark the
            // section as changed.
            if (!_onLoad) {
                _pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.DetachedStructures, true);
                _pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.DetachedStructures, e.Tag, true);
                SetChanged();
            }
            // Runs on every change, because a changed value can alter whether any empty items can
            // be collapsed.
            _mrlsDetachedStructures.Enabled = _pklstDetachedStructures.CanCollapse();
        }

        private void SetChanged() {
            _pXVWrit.SetChanged(true);
        }

        #endregion

        #region Save

        //saves data to the answer vector and clears the picklists
        public void SaveData(bool clearPicklists) {
            using (new WaitIndicator()) {
                SaveDetachedStructures(clearPicklists);
            }
        }

        private void SaveDetachedStructures(bool clearPicklists) {
            // Answers are written only for residential data, but the picklist may still be cleared
            // below.
            if (_pXVData.IsResidential) {
                Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.DetachedStructures);
                ABSymbolTree3Doc EstVars = _pXVData.EstData.Info.XpertVars;
                ABPairSet listColl = new ABPairSet();
                int count = questions.Count;

                XVData.CreateSectionFilter(listColl, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.DetachedStructures]);

                // record Xpert Xpert Variable Info
                for (int j = 0; j < count; j++) {
                    string qu = questions[j].Tag;
                    // Each question's answer is the picklist's integer value for that tag, saved
                    // under the same section filter used when loading.
                    int val = _pklstDetachedStructures.GetValueByKey(qu);
                    ABPair qPair = new ABPair(qu, val);
                    EstVars.SaveAnswer(listColl, qPair);
                }
            }

            // Clearing empties the picklist, so LoadData has to run before it shows values again.
            if (clearPicklists) {
                //clears the picklists to save memory
                _pklstDetachedStructures.ClearPicklist();
            }
        }
        #endregion
	}
}
