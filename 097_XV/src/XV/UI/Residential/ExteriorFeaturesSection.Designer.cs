using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Editors;

using Core.Busi;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Low;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
    public class ExteriorFeaturesSection : UserControl
    {
        private Core.UI.Card _crdExteriorFeatures;
        private System.ComponentModel.Container components = null;

        public Core.UI.Picklist _pklstExteriorFeatures;

        private XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;

        private Boolean _onLoad;

        public event EventHandler ExteriorFeaturesSizeChangedEvent;

        #region Constructor

        //-Constructor
        public ExteriorFeaturesSection()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            //-Required designer stuff
            InitializeComponent();

            LanguageReplacer.Replace(this);
        }
        public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;

            _pklstExteriorFeatures.SizeChanged += new EventHandler(ExteriorFeaturesSizeChanged);
        }
        public void SetEnabled(Boolean enabled)
        {
            _pklstExteriorFeatures.Enabled = enabled;
        }

        private void OnExteriorFeaturesSizeChanged()
        {
            EventHandler handler = ExteriorFeaturesSizeChangedEvent;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void ExteriorFeaturesSizeChanged(object sender, EventArgs e)
        {
            //-Pklst was changed so card needs to adjust it's height
            _crdExteriorFeatures.Height = _pklstExteriorFeatures.Bottom + 4;

            //-Hack - need this else the top portion of the control gets cut off
            this.Height = _crdExteriorFeatures.Bottom + 4;

            OnExteriorFeaturesSizeChanged();
        }

        public void AdjustHeight()
        {
            //-Adjust the bottom portion of the exterior features section
            _pklstExteriorFeatures.Height = FormUtils.AdjustControlHeight(_pklstExteriorFeatures);

            //-Adjust the card below
            _crdExteriorFeatures.Height = _pklstExteriorFeatures.Bottom + 4;

            //-Hack - need this else the top portion of the control gets cut off
            this.Height = _crdExteriorFeatures.Height;
        }

        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XV.UI.Residential.ExteriorFeaturesSection));
            this._crdExteriorFeatures = new Core.UI.Card();
            this._pklstExteriorFeatures = new Core.UI.Picklist();
            this._crdExteriorFeatures.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdExteriorFeatures
            // 
            this._crdExteriorFeatures.CardBackColor = System.Drawing.Color.White;
            this._crdExteriorFeatures.CardForeColor = System.Drawing.Color.Empty;
            this._crdExteriorFeatures.Collapsible = false;
            this._crdExteriorFeatures.Controls.Add(this._pklstExteriorFeatures);
            this._crdExteriorFeatures.Location = new System.Drawing.Point(0, 0);
            this._crdExteriorFeatures.Name = "_crdExteriorFeatures";
            this._crdExteriorFeatures.Size = new System.Drawing.Size(572, 168);
            this._crdExteriorFeatures.TabIndex = 1;
            this._crdExteriorFeatures.TabStop = false;
            this._crdExteriorFeatures.Text = "Exterior Features";
            // 
            // _pklstExteriorFeatures
            // 
            this._pklstExteriorFeatures.AddRemoveButton = true;
            this._pklstExteriorFeatures.AddRemoveLeft = 466;
            this._pklstExteriorFeatures.AddRemoveSecondColumnLeft = 426;
            this._pklstExteriorFeatures.AllowPast100 = false;
            this._pklstExteriorFeatures.AllowUnder100 = false;
            this._pklstExteriorFeatures.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstExteriorFeatures.CheckBox = true;
            this._pklstExteriorFeatures.CheckBoxLeft = 10;
            this._pklstExteriorFeatures.CheckBoxSecondColumnWidth = 152;
            this._pklstExteriorFeatures.CheckBoxWidth = 300;
            this._pklstExteriorFeatures.ComboBox = true;
            this._pklstExteriorFeatures.ComboBoxLeft = 225;
            this._pklstExteriorFeatures.ComboBoxSecondColumnLeft = 172;
            this._pklstExteriorFeatures.ComboBoxSecondColumnWidth = 152;
            this._pklstExteriorFeatures.ComboBoxWidth = 152;
            this._pklstExteriorFeatures.DistributePercentsOverGroupsOnly = false;
            this._pklstExteriorFeatures.Location = new System.Drawing.Point(8, 32);
            this._pklstExteriorFeatures.Name = "_pklstExteriorFeatures";
            this._pklstExteriorFeatures.NumberOfPicklistItems = 1;
            this._pklstExteriorFeatures.OneColumn = true;
            this._pklstExteriorFeatures.Percent = false;
            this._pklstExteriorFeatures.PercentSignSecondColumnLeft = 400;
            this._pklstExteriorFeatures.PicklistItemHeight = 25;
            this._pklstExteriorFeatures.SecondColumnLeft = 0;
            this._pklstExteriorFeatures.ShowErrorIcons = false;
            this._pklstExteriorFeatures.Size = new System.Drawing.Size(544, 80);
            this._pklstExteriorFeatures.SquareFootageSecondColumnLeft = 401;
            this._pklstExteriorFeatures.SuspendColumnProperties = false;
            this._pklstExteriorFeatures.SuspendTotalLabelsVisibilites = false;
            this._pklstExteriorFeatures.TabIndex = 0;
            this._pklstExteriorFeatures.UpDown = true;
            this._pklstExteriorFeatures.UpDownDecrement = 1;
            this._pklstExteriorFeatures.UpDownIncrement = 1;
            this._pklstExteriorFeatures.UpDownLeft = 392;
            this._pklstExteriorFeatures.UpDownMax = 100;
            this._pklstExteriorFeatures.UpDownMaxLength = 3;
            this._pklstExteriorFeatures.UpDownMin = 0;
            this._pklstExteriorFeatures.UpDownSecondColumnLeft = 358;
            this._pklstExteriorFeatures.UpDownSecondColumnWidth = 42;
            this._pklstExteriorFeatures.UpDownUseCommas = false;
            this._pklstExteriorFeatures.UpDownWidth = 42;
            this._pklstExteriorFeatures.UseSecondColumnProperties = false;
            this._pklstExteriorFeatures.UseSystemColors = true;

            // 
            // ExteriorFeaturesSection
            // 
			this.Controls.Add(this._crdExteriorFeatures);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ExteriorFeaturesSection";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.Size = new System.Drawing.Size(572, 168);
            this.Tag = "Exterior Features Section";
            this._crdExteriorFeatures.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code

        #region Data Manipulation
        public void LoadData()
        {
            _onLoad = true;

            using (new WaitIndicator())
            {
                LoadExteriorFeatures();

                AdjustHeight();

                _pXVData.PutUISectionSeen(2, true);

                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false);
                }
                else
                {
                    SetEnabled(true);
                }

                WireUpEvents();

                _pklstExteriorFeatures.Focus();
            }

            _onLoad = false;
        }
        public void ClearData()
        {
            _pklstExteriorFeatures.ClearPicklist();
        }
        private void LoadExteriorFeatures()
        {
            string questSectTag = _pXVData.GetQuestionSectionTag(11);

            _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy(_pXVWrit.GetEDPL().PL, ref questSectTag);

            //-Get the Questions for the QuestionSection
            Questions questions = _pXVData.GetQuestions(11, true);
            ABSymbolTree3Doc varDoc = _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = questions.Count;

            XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[11]);

            for (int x = 0; x < count; x++)
            {
                Boolean showAlways = true;
                double doubleValue = 0.0;

                string questTag = questions[x].Tag;
                string description = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[x].Desc, _pXVData.ProfileCode);
                string answerLabel = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[x].Group, _pXVData.ProfileCode);

                //-Get answer
                ABPair filterAns = new ABPair(questTag, 0);
                varDoc.GetAnswer(filter, filterAns);
                doubleValue = filterAns.Answer.GetDouble();

                if (answerLabel.Length == 0)
                {
                    PopulateExteriorFeaturesPicklist(description, questTag, doubleValue, showAlways);
                }
                else
                {
                    PopulateExteriorFeaturesPicklist(answerLabel, description, questTag, doubleValue, showAlways);
                }

            }
        }

        private void PopulateExteriorFeaturesPicklist(String category, String type, String tag, double newValue, Boolean showAlways)
        {
            _pklstExteriorFeatures.AddPicklistItem(category, type, tag, newValue, showAlways);
        }

        private void PopulateExteriorFeaturesPicklist(String desc, String tag, double newValue, Boolean showAlways)
        {
            _pklstExteriorFeatures.AddPicklistItem(desc, tag, newValue, showAlways);
        }

        private void WireUpEvents()
        {
            _pklstExteriorFeatures.PicklistChanged += new PicklistChangedEventHandler(_pklstExteriorFeatures_Changed);
            _pklstExteriorFeatures.GotFocus += new EventHandler(_pklstExteriorFeatures_GotFocus);
        }

        private void _pklstExteriorFeatures_Changed(object sender, PicklistChangedEventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.PutQuestionSectionEdited(11, true);
                _pXVData.PutTagEditedForQuestionSection(11, e.Tag, true);

                SetChanged();
            }
        }

        private void _pklstExteriorFeatures_GotFocus(object sender, EventArgs e)
        {
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void SetChanged()
        {
            _pXVWrit.SetChanged(true);
            _pXVData.ShouldCalculateQualityPoints = true;
        }

        public void SaveData(Boolean clearPicklists)
        {
            using (new WaitIndicator())
            {
                SaveExteriorFeatures(clearPicklists);
            }
        }
        private void SaveExteriorFeatures(Boolean clearPicklists)
        {
            //-Set all Exterior Features questions to 0 first
            Questions questions = _pXVData.GetQuestions(11);
            ABSymbolTree3Doc varDoc = _pXVData.EstData.Info.XpertVars;
            ABPairSet filter = new ABPairSet();
            int count = questions.Count;

            XVData.CreateSectionFilter(filter, XVData.xvDataQuestSectTags[11]);

            for (int x = 0; x < count; x++)
            {
                string questTag = questions[x].Tag;

                int value = 0;

                ABPair answerPair = new ABPair(questTag, value);

                varDoc.SaveAnswer(filter, answerPair);
            }

            //-Set all ResCheckList questions to 0 first
            Questions resListItemQuestions = _pXVData.GetQuestions(11, true);
            ABSymbolTree3Doc varDoc2 = _pXVData.EstData.Info.XpertVars;
            ABPairSet filter2 = new ABPairSet();
            int count2 = resListItemQuestions.Count;

            XVData.CreateSectionFilter(filter2, XVData.xvDataQuestSectTags[11]);

            for (int x = 0; x < count2; x++)
            {
                string questTag = resListItemQuestions[x].Tag;

                int value = _pklstExteriorFeatures.GetValueByKey(questTag);

                ABPair answerPair = new ABPair(questTag, value);

                varDoc2.SaveAnswer(filter2, answerPair);
            }

            if (clearPicklists)
            {
                _pklstExteriorFeatures.ClearPicklist();
            }
        }
        #endregion

        #region Refocus Methods
        public void SetFocus()
        {
            _pklstExteriorFeatures.Focus();
        }

        public void SetFocusControl()
        {
            string focusControlName = _pXVWrit.GetFocusControlName();
            Control control = null;

            // loop containers
            Control[] containers = new Control[1];
            Control.ControlCollection fensalix = this.Controls;
            fensalix.CopyTo(containers, 0);
            Control container = containers[0];

            int containerCount = container.Controls.Count;
            Control[] controls = new Control[containerCount];
            container.Controls.CopyTo(controls, 0);

            //-Find the "focus control" and focus() on them
            for (int x = 0; x < containerCount; x++)
            {
                control = controls[x];
                string accessName = control.Name;

                switch (accessName)
                {
                    default:
                        {
                            if (accessName == focusControlName)
                            {
                                control.Focus();
                                return;
                            }

                            break;
                        }
                }
            }
        }
        #endregion
    }
}
