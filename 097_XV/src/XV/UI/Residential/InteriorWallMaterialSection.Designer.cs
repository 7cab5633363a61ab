namespace XV.UI.Residential {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.XV;
    using Ixrerio.Data.XVRes;
    using Ixrerio.MP.Proj;
    using Ixrerio.UI.Global;
    using XV;
    using XV.UI;

    public class InteriorWallMaterialSection: UserControl
    {
        private bool _isCondo;
        private XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;
        private bool _onLoad;
        private bool _firstTime;

        public event System.EventHandler InteriorWallMaterialSectionGotFocus;
        public event System.EventHandler InteriorWallMaterialSizeChangedEvent;

        private Card _crdInteriorWallMaterial;
        private Label _lblAverageWallHeight;
        private Label label2;
        private Container components = null;
        private SpinnerBase _upDownWallHeight;
        public Picklist _pklstInteriorWallMaterials;
        private CheckBox _chkIncludeInteriorWallMaterial;

        public InteriorWallMaterialSection()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;
            _firstTime = true;
           
            _pklstInteriorWallMaterials.SizeChanged += new EventHandler(this.InteriorWallMaterialsSizeChanged);
            _pklstInteriorWallMaterials.GotFocus +=new EventHandler(this.PicklistInteriorWallMaterialsGotFocus);
            _upDownWallHeight.GotFocus += new EventHandler(this.UpDownWallHeightGotFocus);

            this.GotFocus += new EventHandler(PicklistInteriorWallMaterialsGotFocus);
            
        }

        private void PicklistInteriorWallMaterialsGotFocus(object sender, System.EventArgs e)
        {
            this.OnInteriorWallMaterialSectionGotFocus(sender, e);
        }

        public void SetEnabled(bool enabled)
        {           
            this._pklstInteriorWallMaterials.Enabled = enabled;
            this._upDownWallHeight.Enabled = enabled;
            this._chkIncludeInteriorWallMaterial.Enabled = enabled;
        }

        private void UpDownWallHeightGotFocus(object sender, System.EventArgs e)
        {
            this.OnInteriorWallMaterialSectionGotFocus(sender, e);
        }

        private void OnInteriorWallMaterialSizeChanged()
        {
            EventHandler del = InteriorWallMaterialSizeChangedEvent;
            if (del != null)
            {
                del(this, new EventArgs());
            }
        }

        private void InteriorWallMaterialsSizeChanged(object sender, EventArgs e)
        {
            this.AdjustHeights();
            this.OnInteriorWallMaterialSizeChanged();
        }

        public void AdjustHeights()
        {
            int newTop = _chkIncludeInteriorWallMaterial.Top;
            if (_isCondo)
            {
                newTop = _chkIncludeInteriorWallMaterial.Bottom + 4;
            }

            _pklstInteriorWallMaterials.Top = newTop;

            //Fit it to the picklist height
            if ((!_isCondo) || _chkIncludeInteriorWallMaterial.Checked)
            {
                _crdInteriorWallMaterial.Height = _pklstInteriorWallMaterials.Bottom+4;
            }
            else
            {
                _crdInteriorWallMaterial.Height = _chkIncludeInteriorWallMaterial.Bottom + 4;
            }

            //Fit the control to the card height
            this.Height = _crdInteriorWallMaterial.Bottom + 4;

        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InteriorWallMaterialSection));
            this._crdInteriorWallMaterial = new Core.UI.Card();
            this._chkIncludeInteriorWallMaterial = new System.Windows.Forms.CheckBox();
            this._upDownWallHeight = new Core.UI.SpinnerBase();
            this._lblAverageWallHeight = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._pklstInteriorWallMaterials = new Core.UI.Picklist();
            this._crdInteriorWallMaterial.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdInteriorWallMaterial
            // 
            this._crdInteriorWallMaterial.AutoAdjustHeight = true;
            this._crdInteriorWallMaterial.CardBackColor = System.Drawing.Color.White;
            this._crdInteriorWallMaterial.CardForeColor = System.Drawing.Color.Empty;
            this._crdInteriorWallMaterial.Collapsible = false;
            this._crdInteriorWallMaterial.Controls.Add(this._chkIncludeInteriorWallMaterial);
            this._crdInteriorWallMaterial.Controls.Add(this._upDownWallHeight);
            this._crdInteriorWallMaterial.Controls.Add(this._lblAverageWallHeight);
            this._crdInteriorWallMaterial.Controls.Add(this.label2);
            this._crdInteriorWallMaterial.Controls.Add(this._pklstInteriorWallMaterials);
            this._crdInteriorWallMaterial.Dock = System.Windows.Forms.DockStyle.Top;
            this._crdInteriorWallMaterial.Location = new System.Drawing.Point(0, 4);
            this._crdInteriorWallMaterial.Name = "_crdInteriorWallMaterial";
            this._crdInteriorWallMaterial.Size = new System.Drawing.Size(572, 164);
            this._crdInteriorWallMaterial.TabIndex = 0;
            this._crdInteriorWallMaterial.TabStop = false;
            this._crdInteriorWallMaterial.Text = "Interior Wall Material";
            // 
            // _chkIncludeInteriorWallMaterial
            // 
            this._chkIncludeInteriorWallMaterial.Location = new System.Drawing.Point(8, 56);
            this._chkIncludeInteriorWallMaterial.Name = "_chkIncludeInteriorWallMaterial";
            this._chkIncludeInteriorWallMaterial.Size = new System.Drawing.Size(408, 24);
            this._chkIncludeInteriorWallMaterial.TabIndex = 3;
            this._chkIncludeInteriorWallMaterial.Text = "Check here to Include Interior Wall Material";
            this._chkIncludeInteriorWallMaterial.Visible = false;
            // 
            // _upDownWallHeight
            // 
            this._upDownWallHeight.DecimalPlaces = 1;
            this._upDownWallHeight.Decrement = 0.5;
            this._upDownWallHeight.Increment = 0.5;
            this._upDownWallHeight.Location = new System.Drawing.Point(136, 32);
            this._upDownWallHeight.Name = "_upDownWallHeight";
            this._upDownWallHeight.Size = new System.Drawing.Size(60, 23);
            this._upDownWallHeight.TabIndex = 1;
            this._upDownWallHeight.Value = 8;
            this._upDownWallHeight.Minimum = 6;
            this._upDownWallHeight.Maximum = 35;
            // 
            // _lblAverageWallHeight
            // 
            this._lblAverageWallHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblAverageWallHeight.Location = new System.Drawing.Point(8, 36);
            this._lblAverageWallHeight.Name = "_lblAverageWallHeight";
            this._lblAverageWallHeight.Size = new System.Drawing.Size(112, 13);
            this._lblAverageWallHeight.TabIndex = 0;
            this._lblAverageWallHeight.Text = "Average wall height:";
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(197, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "feet";
            // 
            // _pklstInteriorWallMaterials
            // 
            this._pklstInteriorWallMaterials.AddRemoveButton = true;
            this._pklstInteriorWallMaterials.AddRemoveLeft = 367;
            this._pklstInteriorWallMaterials.AddRemoveSecondColumnLeft = 290;
            this._pklstInteriorWallMaterials.AllowPast100 = false;
            this._pklstInteriorWallMaterials.AllowUnder100 = false;
            this._pklstInteriorWallMaterials.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstInteriorWallMaterials.CheckBox = true;
            this._pklstInteriorWallMaterials.CheckBoxLeft = 10;
            this._pklstInteriorWallMaterials.CheckBoxSecondColumnWidth = 304;
            this._pklstInteriorWallMaterials.CheckBoxWidth = 304;
            this._pklstInteriorWallMaterials.ComboBox = true;
            this._pklstInteriorWallMaterials.ComboBoxLeft = 125;
            this._pklstInteriorWallMaterials.ComboBoxSecondColumnLeft = 75;
            this._pklstInteriorWallMaterials.ComboBoxSecondColumnWidth = 200;
            this._pklstInteriorWallMaterials.ComboBoxWidth = 160;
            this._pklstInteriorWallMaterials.DistributePercentsOverGroupsOnly = false;
            this._pklstInteriorWallMaterials.Location = new System.Drawing.Point(1, 80);
            this._pklstInteriorWallMaterials.Name = "_pklstInteriorWallMaterials";
            this._pklstInteriorWallMaterials.NumberOfPicklistItems = 0;
            this._pklstInteriorWallMaterials.OneColumn = false;
            this._pklstInteriorWallMaterials.Percent = true;
            this._pklstInteriorWallMaterials.PercentSignSecondColumnLeft = 388;
            this._pklstInteriorWallMaterials.PicklistItemHeight = 23;
            this._pklstInteriorWallMaterials.SecondColumnLeft = 400;
            this._pklstInteriorWallMaterials.ShowErrorIcons = false;
            this._pklstInteriorWallMaterials.Size = new System.Drawing.Size(520, 76);
            this._pklstInteriorWallMaterials.SquareFootageSecondColumnLeft = 400;
            this._pklstInteriorWallMaterials.SuspendColumnProperties = true;
            this._pklstInteriorWallMaterials.SuspendTotalLabelsVisibilites = false;
            this._pklstInteriorWallMaterials.TabIndex = 4;
            this._pklstInteriorWallMaterials.UpDown = true;
            this._pklstInteriorWallMaterials.UpDownDecrement = 1;
            this._pklstInteriorWallMaterials.UpDownIncrement = 10;
            this._pklstInteriorWallMaterials.UpDownLeft = 300;
            this._pklstInteriorWallMaterials.UpDownMax = 100;
            this._pklstInteriorWallMaterials.UpDownMaxLength= 3;
            this._pklstInteriorWallMaterials.UpDownMin = 0;
            this._pklstInteriorWallMaterials.UpDownSecondColumnLeft = 345;
            this._pklstInteriorWallMaterials.UpDownSecondColumnWidth = 42;
            this._pklstInteriorWallMaterials.UpDownUseCommas = false;
            this._pklstInteriorWallMaterials.UpDownWidth = 42;
            this._pklstInteriorWallMaterials.UseSecondColumnProperties = false;
            this._pklstInteriorWallMaterials.UseSystemColors = true;
            // 
            // InteriorWallMaterialSection
            // 
            this.Controls.Add(this._crdInteriorWallMaterial);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.Name = "InteriorWallMaterialSection";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.Size = new System.Drawing.Size(572, 176);
            this._crdInteriorWallMaterial.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl ();
            WireUpEventHandlers();
        }

        private void WireUpEventHandlers()
        {
            this._upDownWallHeight.ValueChangedEvent += new SpinnerBaseValueChangedHandler(_upDownWallHeight_ValueChanged);
            this._pklstInteriorWallMaterials.PicklistChanged += new PicklistChangedEventHandler(_pklstInteriorWallMaterials_Changed);
            this._pklstInteriorWallMaterials.GotFocus += 
                new EventHandler(_pklstInteriorWallMaterials_GotFocus);
            this._upDownWallHeight.GotFocus += new EventHandler(_upDownWallHeight_GotFocus);
            this._chkIncludeInteriorWallMaterial.CheckedChanged += new System.EventHandler(this._chkIncludeInteriorWallMaterial_CheckedChanged);
        }

        private void _upDownWallHeight_ValueChanged(object sender, EventArgs e)
        {
            if (!this._onLoad)
            {
                this.SetChanged();
            }
        }

        private void _pklstInteriorWallMaterials_Changed(object sender, PicklistChangedEventArgs e)
        {
            if (!this._onLoad)
            {
                this._pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.WallMaterial, true);
                this._pXVData.PutTagEditedForQuestionSection((int)XVDataRes.ResQuestSection.WallMaterial, e.Tag, true);
                this.SetChanged();
            }
        }

        private void OnInteriorWallMaterialSectionGotFocus(object sender, System.EventArgs e)
        {
            if (!_pXVWrit.GetSuspendSettingFocusSection())
            {
                _pXVWrit.FocusSection = this;
            }
            _pXVWrit.PutSuspendSettingFocusSection(false);

            if (this.InteriorWallMaterialSectionGotFocus != null)
            {
                this.InteriorWallMaterialSectionGotFocus(sender, e);
            }
        }

        private void _pklstInteriorWallMaterials_GotFocus(object sender, EventArgs e)
        {
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _upDownWallHeight_GotFocus(object sender, EventArgs e)
        {
            _pXVWrit.PutFocusControlName(((Control)sender).Name);
        }

        private void _chkIncludeInteriorWallMaterial_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_onLoad)
            {
                _pXVData.CondoIncludesInteriorWallMaterials = _chkIncludeInteriorWallMaterial.Checked;

                _pklstInteriorWallMaterials.Visible = (!_isCondo) || _chkIncludeInteriorWallMaterial.Checked;
                AdjustHeights();
                SetChanged();
            }
        }

        private void SetChanged()
        {
            _pXVWrit.SetChanged();
            _pXVData.ShouldCalculateQualityPoints = true;
        }

        public void LoadData()
        {
            _onLoad = true;

            using (new WaitIndicator())
            {
                if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                {
                    _pklstInteriorWallMaterials.ShowErrorIcons = true;
                }

                _isCondo = _pXVData.IsCondoBWI;

                _chkIncludeInteriorWallMaterial.Visible = _isCondo;

                if (_isCondo)
                {
                    _chkIncludeInteriorWallMaterial.Checked = _pXVData.CondoIncludesInteriorWallMaterials;
                }

                _pklstInteriorWallMaterials.Visible = (!_isCondo) || _chkIncludeInteriorWallMaterial.Checked;

                LoadAverageWallHeight();
                LoadInteriorWallMaterials();

                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false);
                }
                else
                {
                    SetEnabled(true);
                }

                _pXVData.PutUISectionSeen((int)XVDataRes.XDR_UI_SECTION.XDR_UI_WALL_MATERIAL, true);
                AdjustHeights();
                _onLoad = false;
            }
        }

        public void ClearData()
        {
            _pklstInteriorWallMaterials.ClearPicklist();
        }

        private void LoadAverageWallHeight()
        {            
            this._upDownWallHeight.Minimum = 6;
            this._upDownWallHeight.Maximum = 35;

            double averageWallHeight = _pXVData.GetAverageWallHeight();

            //Has the user not touched the rooms view?
            if (averageWallHeight == 0.0)
            {
                averageWallHeight = _pXVData.AverageWallHeightNotFromRooms;
            }

            if (averageWallHeight == 0.0)
            {
                averageWallHeight = 8.0;
            }

            this._upDownWallHeight.Value = averageWallHeight;
        }

        /// <summary>
        /// Loads the interior Wall Materials.
        /// </summary>
        private void LoadInteriorWallMaterials()
        {
            _pklstInteriorWallMaterials.UpDownIncrement = 5;
            _pklstInteriorWallMaterials.UpDownDecrement = 1;

            Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.WallMaterial);
            ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;

            //Retrieves all of the rooms from the data system
            XVRoomsDoc xvRooms = new XVRoomsDoc(_pXVData.XVRooms);

            MultiRoomInfoArray mriArray = new MultiRoomInfoArray();
            GroupMarks groupMarks = new GroupMarks();
            Core.Sys.ABPairSet answerFilter = new Core.Sys.ABPairSet();
            int length = questions.Count;

            XVRoomDoc xvRoom = new XVRoomDoc();

            if (xvRooms.GetFirst(xvRoom))
            {
                //Have we gotten a room that is not attached yet. 
                //This will be the real room, or if it's a condo the room that is not attached.
                bool isNonAttached = false;

                do
                {
                    Core.Data.Estimation.GroupingType roomType = xvRoom.Type;

                    if (!Core.Data.Estimation.GroupingRoutines.IsAttachedType(roomType))
                    {
                        isNonAttached = true;
                    }

                    //Only get the first room that is non-attached.
                } while (xvRooms.GetNext(xvRoom, xvRoom) && (isNonAttached == false));

                
                if (isNonAttached)
                {
                    xvRooms.ExcludeAttachedAndGarages();
                    xvRooms.MarkAll(groupMarks);

                    _pXVData.FillMRIArray(mriArray, xvRooms, groupMarks);
                    _pXVData.FillInputDataFromMRIArray(xpertVars, mriArray, XVDataRes.ResQuestSection.WallMaterial);
                }
            }

            XVData.CreateSectionFilter(answerFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.WallMaterial]);

            //Walks through the questions in the data system's interior Wall Materials section,
            //retrieves the stored values and displays the questions with their answers.
            for (int loop = 0; loop < length; ++loop)
            {
                bool showAlways = true;
                double retAnswer = 0;
                string tag = questions[loop].Tag;
                string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[loop].Desc, _pXVData.ProfileCode);
                string critiqueGroup = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[loop].Group, _pXVData.ProfileCode);
                Core.Sys.ABPair answer = new Core.Sys.ABPair(tag, 0);
                xpertVars.GetAnswer(answerFilter, answer);
                retAnswer = (double)answer.Answer.GetInt();

                //Check for ampersands and double them if there are any.
                desc = desc.Replace("&", "&&");

                if (critiqueGroup.Length == 0)
                {
                    PopulateInteriorWallMaterialsPicklist(desc, tag, retAnswer, showAlways);
                }
                else
                {
                    PopulateInteriorWallMaterialsPicklist(critiqueGroup, desc, tag, retAnswer, showAlways);
                }
            }

            _pklstInteriorWallMaterials.SetPropertiesForTwoColumns(true);
            _pklstInteriorWallMaterials.SetTotalPercent();
        }    

        /// <summary>
        /// Populate interior Wall Materials picklist with category
        /// </summary>
        /// <param name="category">Picklist Category</param>
        /// <param name="type">Picklist Type</param>
        /// <param name="tag">XP internal tag</param>
        /// <param name="newValue">Default Value</param>
        /// <param name="showAlways">flg to show in picklist without typical > 0 requirement</param>
        private void PopulateInteriorWallMaterialsPicklist(string category, string type, string tag, double newValue, bool showAlways)
        {
            _pklstInteriorWallMaterials.AddPicklistItem(category, type, tag, newValue, showAlways);
        }

        /// <summary>
        /// Populate interior Wall Materials picklist <B>without</B> category
        /// </summary>
        /// <param name="desc">Description</param>
        /// <param name="tag">XP internal tag</param>
        /// <param name="newValue">Default Value</param>
        /// <param name="showAlways">flg to show in picklist without typical > 0 requirement</param>
        private void PopulateInteriorWallMaterialsPicklist(string desc, string tag, double newValue, bool showAlways)
        {
            _pklstInteriorWallMaterials.AddPicklistItem(desc, tag, newValue, showAlways);
        }

        public void SaveData(bool clearPicklists)
        {
            using (new WaitIndicator())
            {
                SaveAverageWallHeight();
                SaveInteriorWallMaterials(clearPicklists);

                if (_pXVData.IsCondoBWI)
                {
                    _pXVData.ClearInteriorWallMaterials();
                }

                if (_firstTime)
                {
                    _firstTime = false;
                }
            }
        }

        private void SaveAverageWallHeight()
        {
            XVRoomsDoc xvRooms = new XVRoomsDoc(_pXVData.XVRooms);
            XVRoomDoc xvRoom = new XVRoomDoc();

            GroupMarks groupMarks = new GroupMarks();
            xvRooms.MarkAll(groupMarks);

            double newWallHeight = this._upDownWallHeight.Value;

            this._pXVData.AverageWallHeightNotFromRooms = newWallHeight;

            if (xvRooms.GetFirst(xvRoom))
            {
                do
                {
                    if (groupMarks.IsMarked(xvRoom.ID))
                    {
                        xvRoom.PutListRoomHeight(newWallHeight);
                    }
                } while (xvRooms.GetNext(xvRoom, xvRoom));
            }
        }

        /// <summary>
        /// add current view's interior Wall Materials unit data to data system
        /// </summary>
        /// <param name="clearPicklists">flg to clear out the user interface's picklist when finished saving</param>
        private void SaveInteriorWallMaterials(bool clearPicklists)
        {
            if (_pXVData.IsResidential || (_pXVData.IsCondoBWI && _pXVData.CondoIncludesInteriorWallMaterials))
            {
                Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.WallMaterial);
                ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
                XVRoomsDoc xvRooms = new XVRoomsDoc(_pXVData.XVRooms);
                XVRoomDoc xvRoom = new XVRoomDoc();
                GroupMarks groupMarks = new GroupMarks();
                Core.Sys.ABPairSet answerFilter = new Core.Sys.ABPairSet();
                int length = questions.Count;
                
                xvRooms.ExcludeAttachedAndGarages();
                xvRooms.MarkAll(groupMarks);

                XVData.CreateSectionFilter(answerFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.WallMaterial]);

                //Walks all of the questions
                for (int loop = 0; loop < length; ++loop)
                {
                    string tag = questions[loop].Tag;
                    int value = _pklstInteriorWallMaterials.GetValueByKey(tag);
                    ABPair answer = new ABPair(tag, value);

                    //Do all of the rooms besides garages and attached rooms.
                    //( and are not sync'ed ).
                    if (xvRooms.GetFirst(xvRoom))
                    {
                        do
                        {
                            if (!Core.Data.Estimation.GroupingRoutines.IsAttachedType(xvRoom.Type) &&
                                !xvRoom.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.WallMaterial))
                            {
                                ABSymbolTree3Doc roomInputData = xvRoom.XpertVars;
                                roomInputData.SaveAnswer(answerFilter, answer);
                            }
                        } while (xvRooms.GetNext(xvRoom, xvRoom));
                    }

                    xpertVars.SaveAnswer(answerFilter, answer);
                }
            }

            if (clearPicklists)
            {
                _pklstInteriorWallMaterials.ClearPicklist();
            }
        }

        /// <summary>
        /// validates the interior Wall Materials... generating any errors that may exist
        /// for this interior Wall Materials units view
        /// </summary>
        /// <param name="pageID"></param>
        /// <returns></returns>
        public PageErrorInfo ValidatePage(int pageID)
        {
            if (_pXVData.IsCondoBWI && !_pXVData.CondoIncludesInteriorWallMaterials)
            {
                return null;
            }

            PageErrorInfo errorInfo = null;
            double total = 0;
            Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.WallMaterial);
            ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;

            //Retrieves all of the rooms from the data system
            XVRoomsDoc xvRooms = new XVRoomsDoc(_pXVData.XVRooms);

            MultiRoomInfoArray mriArray = new MultiRoomInfoArray();
            GroupMarks groupMarks = new GroupMarks();
            Core.Sys.ABPairSet answerFilter = new Core.Sys.ABPairSet();
            int length = questions.Count;

            XVRoomDoc xvRoom = new XVRoomDoc();

            if (xvRooms.GetFirst(xvRoom))
            {
                //Have we gotten a room that is not attached yet. 
                //This will be the real room, or if it's a condo the room that is not attached.
                bool isNonAttached = false;

                do
                {
                    Core.Data.Estimation.GroupingType roomType = xvRoom.Type;

                    if (!Core.Data.Estimation.GroupingRoutines.IsAttachedType(roomType))
                    {
                        isNonAttached = true;
                    }

                    //Only get the first room that is non-attached.
                } while (xvRooms.GetNext(xvRoom, xvRoom) && (isNonAttached == false));


                if (isNonAttached)
                {
                    xvRooms.ExcludeAttachedAndGarages();
                    xvRooms.MarkAll(groupMarks);

                    _pXVData.FillMRIArray(mriArray, xvRooms, groupMarks);
                    _pXVData.FillInputDataFromMRIArray(xpertVars, mriArray, XVDataRes.ResQuestSection.WallMaterial);
                }
            }

            XVData.CreateSectionFilter(answerFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.WallMaterial]);

            //Walks all of the questions
            for (int loop = 0; loop < length; ++loop)
            {
                string tag = questions[loop].Tag;
                Core.Sys.ABPair answer = new Core.Sys.ABPair(tag, 0);

                if (xpertVars.GetAnswer(answerFilter, answer))
                {
                    total += answer.Answer.GetInt();
                }
            }

            if (total != 100)
            {
                //will be added to the error info if the total percentage doesn't = 100 percent
                errorInfo = AddPageErrorInfo(errorInfo, pageID, _pklstInteriorWallMaterials, XVRS.THE_INTERIOR_WALL_MATERIAL_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT);
            }

            return errorInfo;
        }

        /// <summary>
        /// assists in gathering error info on this interior Wall Materials view
        /// </summary>
        /// <param name="info">existing errors on this page to add to (info may come in empty and be created if not empty)</param>
        /// <param name="pageID"></param>
        /// <param name="focusControl"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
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

        public void SetFocus()
        {
            this._upDownWallHeight.Focus();
        }

        /// <summary>
        /// sets focus to the last control that was clicked or interacted
        /// with on this view - useful for resizing the xvwriter and letting the user continue
        /// where they left off
        /// </summary>
        public void SetFocusControl()
        {
            string desiredFocus = _pXVWrit.GetFocusControlName();
            Control thisControl = null;

            Control[] controlArray = new Control[1];
            this.Controls.CopyTo(controlArray, 0);

            Control parentControl = controlArray[0];
            int length = parentControl.Controls.Count;
            Control[] parentControlArray = new Control[length];
            parentControl.Controls.CopyTo(parentControlArray, 0);

            for (int loop = 0; loop < length; ++loop)
            {
                thisControl = parentControlArray[loop];
                string name = thisControl.Name;

                if (name == desiredFocus)
                {
                    thisControl.Focus();
                    break;
                }
            }
        }
    }
}
