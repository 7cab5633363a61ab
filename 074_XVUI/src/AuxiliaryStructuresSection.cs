/*
 * Hosts an auxiliary-structure editor, an optional user-defined-features panel and a
 * calculate-only checkbox inside one card, and moves their values between the XV document and
 * those controls. Initialize must run first to bind the data and writer objects. LoadData then
 * fills the controls from NewXVDoc with _loading set, so the change events it causes neither mark
 * the writer changed nor allow a rewrite. SaveData writes the controls back, but the stored
 * structure list is rebuilt only after a user edit made outside loading. The features panel is
 * shown only for residential data with at least one row holding a valid structure tag, and
 * AdjustHeight restacks the children whenever their sizes change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

namespace XV.UI
{
	/// <summary>
	/// Section control for one page; callers pair Initialize with LoadData, SaveData, ClearData and
	/// ValidatePage.
	/// </summary>
	public class AuxiliaryStructuresSection : UserControl
	{
		// Flag set when processing base load.  Don't want to trigger change events.
		private bool              _loading;
        /// <summary>
        /// Supplies the document, settings and lookup tables used by nearly every member; set by
        /// Initialize.
        /// </summary>
        private XVData            _pXVData;
        /// <summary>
        /// Receives the changed flag and reports the read-only state and whether the results page
        /// has been seen.
        /// </summary>
        private XVWriter          _pXVWrit;
        /// <summary>
        /// Set by an edit made outside loading and reset at the start of each LoadData;
        /// SaveAuxiliaryStructures rewrites the stored structures and the calculate-only value only
        /// while it is true, so a load followed by a save with no edits leaves them as they were.
        /// </summary>
        private bool              _canClearOldAuxiliaryStructures;
        /// <summary>
        /// True from Initialize until the first SaveData; while it is true and the results page is
        /// unseen, LoadData hides structure errors.
        /// </summary>
        private bool              _firstTime;
        /// <summary>
        /// Cached by Initialize; gates loading, saving and showing the user-defined features.
        /// </summary>
        private bool              _isResidential;

        protected Card            _crdAuxiliaryStructures;
        private System.Windows.Forms.CheckBox _chkCalculateAuxiliaryStructuresOnly;
        private AuxiliaryStructuresControl _auxiliaryStructuresControl;
        private System.Windows.Forms.Panel _pnlUserDefinedFeatures;
        private System.Windows.Forms.Label _lblUserDefinedFeatures;
        private UserDefinedFeature _userDefinedFeaturesControl;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Double buffering with all painting done in WM_PAINT keeps redraws in one pass; the
		/// designer code builds the children and wires their events before LanguageReplacer.Replace
		/// walks the finished control tree.
		/// </summary>
		public AuxiliaryStructuresSection()
		{
			// This call is required by the Windows.Forms Designer.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
		}

        /// <summary>
        /// Binds the data and writer, hands them to the structure control and, only for residential
        /// data, subscribes to the features control's events. Assigning Checked raises
        /// CheckedChanged when the value differs, and that handler runs here with _loading false.
        /// </summary>
        public void Initialize(XVData xvData, XVWriter xvWrit)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;

            _firstTime         = true;
            _isResidential     = _pXVData.IsResidential;

            _auxiliaryStructuresControl.Initialize(_pXVData, _pXVWrit);
            if( _isResidential )
                InitializeUserDefinedFeatures();

            _chkCalculateAuxiliaryStructuresOnly.Checked = _pXVData.CalculateAuxiliaryStructuresOnly;
            AdjustHeight();
        }

        /// <summary>
        /// Copies the negative-amount setting onto the features control; its size changes restack
        /// this section and its edits mark the writer changed.
        /// </summary>
        public void InitializeUserDefinedFeatures()
        {
            _userDefinedFeaturesControl.AllowNegative = _pXVData.Settings.ResAllowNegativeUserDefinedFeatures;
            _userDefinedFeaturesControl.SizeChanged += AuxiliaryStructuresSizeChanged;
            _userDefinedFeaturesControl.UserDefinedFeatureChanged += UserDefinedFeaturesChanged;
        }

        /// <summary>
        /// Reading this property also applies the result to the panel's Visible state, so each call
        /// from AdjustHeight or SaveUserDefinedFeatures both decides and shows or hides the panel.
        /// </summary>
        private bool ShowUserDefinedFeatures
        {
            get
            {
                bool show = _isResidential && ValidAuxiliaryStructureExists();
                if( _pnlUserDefinedFeatures.Visible != show )
                    _pnlUserDefinedFeatures.Visible = show;

                return show;
            }
        }

        /// <summary>
        /// Scans rows in index order and returns at the first whose selected tag the data accepts;
        /// rows the control cannot return are skipped. With no rows, or only invalid tags, the
        /// result is false and the features panel stays hidden.
        /// </summary>
        private bool ValidAuxiliaryStructureExists()
        {
            int count = _auxiliaryStructuresControl.GetAuxiliaryStructureCount();
            for( int i = 0; i < count; i++ )
            {
                AuxiliaryStructure structure;
                if( _auxiliaryStructuresControl.GetAuxiliaryStructureByIndex( i, out structure ) )
                {
                    String structTag = structure.GetSelectedStructureTag();
                    if( _pXVData.IsValidAuxiliaryStructureTag( structTag ) )
                        return true;
                }
            }
            return false;
        }

		/// <summary>
        /// An auxiliary structure or the calculate-only option changed.
		/// </summary>
        protected virtual void AuxiliaryStructuresChanged(object sender, EventArgs e)
        {
            SetChanged();
            if( !_loading )
                _canClearOldAuxiliaryStructures = true;
        }

        private void UserDefinedFeaturesChanged( object sender, EventArgs e )
        {
            SetChanged();
        }

        /// <summary>
        /// Single gate that keeps load-time changes from marking the writer changed.
        /// </summary>
        private void SetChanged()
        {
            if( _loading )
                return;

            _pXVWrit.SetChanged( true );
        }

        /// <summary>
        /// Parent must be set; layout is suspended on the parent and then on this control so the
        /// restack is applied in one pass when both resume.
        /// </summary>
        private void AuxiliaryStructuresSizeChanged( object sender, EventArgs e )
        {
            Parent.SuspendLayout();
            SuspendLayout();

            AdjustHeight();

            ResumeLayout( );
            Parent.ResumeLayout();
        }

        /// <summary>
        /// Stacks the rows, optional panel and checkbox with 4-pixel gaps. With the designer sizes,
        /// the structure control bottom is 21 + 315 = 336, the panel top is 340, the panel height
        /// is 79 and the checkbox top is 419, giving Height 419 + 24 + 4 = 447; with the panel
        /// hidden the checkbox sits at 336 and Height becomes 364.
        /// </summary>
        public void AdjustHeight()
        {
            if (ShowUserDefinedFeatures)
            {
                _pnlUserDefinedFeatures.Top = _auxiliaryStructuresControl.Bottom + 4;
                AdjustUserDefinedFeaturesHeight();
                _chkCalculateAuxiliaryStructuresOnly.Top = _pnlUserDefinedFeatures.Bottom;
            }
            else
            {
                _chkCalculateAuxiliaryStructuresOnly.Top = _auxiliaryStructuresControl.Bottom;
            }

            Height = _chkCalculateAuxiliaryStructuresOnly.Bottom + 4;
        }

        /// <summary>
        /// The panel height follows the features control's bottom inside the panel plus a 4-pixel
        /// margin, e.g. 27 + 48 + 4 = 79.
        /// </summary>
        private void AdjustUserDefinedFeaturesHeight()
        {
            _pnlUserDefinedFeatures.Height = _userDefinedFeaturesControl.Bottom + 4;
        }

        /// <summary>
        /// Only UserDefinedFeature children of the panel are switched; the panel's label is left as
        /// it is.
        /// </summary>
        public void SetEnabled(bool enabled)
		{
            _auxiliaryStructuresControl.SetEnabled(enabled);
            _chkCalculateAuxiliaryStructuresOnly.Enabled = enabled;
            foreach (Object ctrl in _pnlUserDefinedFeatures.Controls)
            {
                if( ctrl is UserDefinedFeature )
                    ((UserDefinedFeature)ctrl).SetEnabled( enabled );
            }
		}

        public void ClearData()
        {
            _auxiliaryStructuresControl.Clear();
            _userDefinedFeaturesControl.ClearUserDefinedFeature();
        }

        /// <summary>
        /// Errors stay hidden only while the results page is unseen and no save has happened yet.
        /// The rewrite permission is reset before _loading is raised, so no edit made during
        /// loading can re-enable it, and the enabled state then follows the writer's read-only
        /// flag.
        /// </summary>
        public void LoadData()
        {
            //Don't show the error if this is the first time through
            _auxiliaryStructuresControl.ShowError = _pXVWrit.GetResultsPageSeen() || !_firstTime;

            using (new WaitIndicator())
            {
                _canClearOldAuxiliaryStructures = false;
                _loading = true;
                LoadAuxiliaryStructures();

                if( _isResidential )
                    LoadUserDefinedFeatures();
                
                if (_pXVWrit.IsReadOnly)
                    SetEnabled(false);
                else
                    SetEnabled(true);

                _loading = false;
            }
        }

        /// <summary>
        /// Adds the stored structures in document order through GetFirst and GetNext; an empty list
        /// gets one blank row instead, so the editor always has at least one row.
        /// </summary>
        private void LoadAuxiliaryStructures()
        {
            XVDoc xvDoc = _pXVData.NewXVDoc;
            XVAuxiliaryStructuresDoc auxStructs = xvDoc.AuxiliaryStructures;
            XVAuxiliaryStructureDoc auxStructDoc;
            if (auxStructs.GetFirst(out auxStructDoc)) //at least one item has been found
            {
                do //loop through the doc
                {
                    _auxiliaryStructuresControl.AddExistingAuxiliaryStructure(auxStructDoc);
                }
                while (auxStructs.GetNext(ref auxStructDoc));
            }
            else //no items
            {
                LoadDefault();
            }
        }

        /// <summary>
        /// A blank default item is added first; then each stored feature is added with its
        /// description passed twice, its count as text and its amount, and only the first stored
        /// feature receives true.
        /// </summary>
        private void LoadUserDefinedFeatures()
        {
            // Add a UserDefinedFeatureItem for the default case.
            _userDefinedFeaturesControl.AddUserDefinedFeatureItem(new UserDefinedFeatureItem());
            bool first = true;

            XVDoc doc = _pXVData.NewXVDoc;
            XVAuxiliaryStructuresDoc auxStruct = doc.AuxiliaryStructures;
            XVAddFeaturesDoc features = auxStruct.AddFeatures;
            foreach (XVAddFeatureDoc feature in features)
            {
                String desc = feature.Feature;
                String number = feature.Count.ToString();
                double amt = feature.Amount;
                if (first)
                {
                    _userDefinedFeaturesControl.AddUserDefinedFeatureItem(desc, desc, number, amt, true);
                    first = false;
                }
                else
                {
                    _userDefinedFeaturesControl.AddUserDefinedFeatureItem(desc, desc, number, amt, false);
                }
            }
        }

        /// <summary>
        /// Adds one blank structure row; also used when the document holds no structures.
        /// </summary>
        public void LoadDefault()
        {
            _auxiliaryStructuresControl.AddBlankAuxiliaryStructure();
        }

        /// <summary>
        /// After the first save, later loads show structure errors. User-defined features are saved
        /// inside SaveAuxiliaryStructures.
        /// </summary>
        public void SaveData( Boolean clearData )
        {
            using (new WaitIndicator())
            {
                SaveAuxiliaryStructures(clearData);

                if( _firstTime )
                    _firstTime = false;
            }
        }

        /// <summary>
        /// Rewrites the stored structures only when the writer is not read-only and an edit
        /// happened since the last load; the list is emptied and rebuilt from rows with a valid
        /// tag, so rows with invalid tags are dropped. Features are saved for residential data
        /// either way, and clearAuxiliaryStructures empties the rows only after everything has been
        /// written.
        /// </summary>
        private void SaveAuxiliaryStructures(Boolean clearAuxiliaryStructures)
        {
            if( !_pXVWrit.IsReadOnly && _canClearOldAuxiliaryStructures )
            {
                XVDoc doc = _pXVData.NewXVDoc;
                XVAuxiliaryStructuresDoc auxStructs = doc.AuxiliaryStructures;
                auxStructs.RemoveAll();

                // The row count is read once before the loop.
                for( int count = _auxiliaryStructuresControl.GetAuxiliaryStructureCount(), i = 0; i < count; i++ )
                {
                    // A new document entry is made for each row but added to the list only when
                    // the row's tag is valid.
                    XVAuxiliaryStructureDoc auxDoc = new XVAuxiliaryStructureDoc();

                    AuxiliaryStructure structure;
                    if( _auxiliaryStructuresControl.GetAuxiliaryStructureByIndex( i, out structure ) )
                    {
                        String selectedTag = structure.GetSelectedStructureTag();
                        if( _pXVData.IsValidAuxiliaryStructureTag( selectedTag ) )
                        {
                            auxDoc.Tag = selectedTag;
                            auxDoc.Desc = GetAuxiliaryStructureDescription( selectedTag );

                            auxDoc.IncludeArchitectFees = _pXVData.AuxiliaryStructureArchFeesApply( selectedTag );
                            auxDoc.IncludePermits       = _pXVData.AuxiliaryStructurePermitsApply( selectedTag );

                            List<String> questionList = _pXVData.GetAuxiliaryStructureQuestionList( selectedTag );
                            AuxiliaryStructureQuestions dialogQuestions = _pXVData.AuxStructQuestions;
                            // Each question listed for the tag is saved by its type; question
                            // types other than Count and List store nothing.
                            foreach( String question in questionList )
                            {
                                AuxiliaryStructureQuestion auxQuest = dialogQuestions[ question ];
                                AuxiliaryStructureQuestionType questionType = auxQuest.Type;
                                AuxiliaryStructureQuestionAttribute attr = auxQuest.Attr;
                                switch( questionType )
                                {
                                    case AuxiliaryStructureQuestionType.Count:
                                        int questionCount = structure.GetCountQuestionValue( question );
                                        _pXVData.SaveCountQuestion( attr, questionCount, auxDoc );
                                        break;
                                    case AuxiliaryStructureQuestionType.List:
                                        String questionValue = structure.GetListQuestionValue( question );
                                        // The stored description is resolved from the list
                                        // question table; an unknown value yields an empty
                                        // description.
                                        String questionDesc = GetQuestionDescription( question, questionValue );
                                        _pXVData.SaveListQuestion( attr, questionValue, questionDesc, auxDoc );
                                        break;
                                }
                            }
                            auxStructs.Add( auxDoc );
                        }
                    }
                }

                {
                    // The checkbox value is written back only inside the rewrite branch.
                    Boolean canCalc = CalculateAuxiliaryStructuresOnly;
                    _pXVData.CalculateAuxiliaryStructuresOnly = canCalc;
                }
            }

            if( _isResidential )
                SaveUserDefinedFeatures( clearAuxiliaryStructures );

            if( clearAuxiliaryStructures )
                _auxiliaryStructuresControl.Clear();
        }

        /// <summary>
        /// Always empties and rewrites the stored features, whatever the read-only state or the
        /// rewrite permission. If no row has a valid structure, the list stays empty; otherwise
        /// rows with empty text are skipped, so rows "Deck", "" and "Shed" store two features.
        /// </summary>
        private void SaveUserDefinedFeatures(Boolean clearFeatures)
        {
            XVDoc doc = _pXVData.NewXVDoc;
            XVAuxiliaryStructuresDoc auxStruct = doc.AuxiliaryStructures;
            XVAddFeaturesDoc features = auxStruct.AddFeatures;
            features.RemoveAll();
            if (ShowUserDefinedFeatures)
            {
                for (int i = 0, icnt = _userDefinedFeaturesControl.Count; i < icnt; i++)
                {
                    String feature = _userDefinedFeaturesControl.GetFeatureText(i);
                    if (!String.IsNullOrEmpty(feature))
                    {
                        int featureCount = _userDefinedFeaturesControl.GetFeatureCount(i);
                        double amt = _userDefinedFeaturesControl.GetFeatureAmount(i);
                        XVAddFeatureDoc featuresDoc = new XVAddFeatureDoc() { Feature = feature, Count = featureCount, Amount = amt };

                        features.Add(featuresDoc);
                    }
                }
            }

            if (clearFeatures)
                _userDefinedFeaturesControl.ClearUserDefinedFeature();
        }

        /// <summary>
        /// Linear search by tag with string.Compare, stopping at the first match; an unknown tag
        /// returns an empty description.
        /// </summary>
        private String GetAuxiliaryStructureDescription( string structureTag )
        {
            String desc = "";
            AuxiliaryStructureInputs inputs = _pXVData.AuxStructInputs;
            foreach( AuxiliaryStructureInput input in inputs )
            {
                if( string.Compare( input.Tag, structureTag ) == 0 )
                {
                    desc = input.Desc;
                    break;
                }
            }

            return desc;
        }

        /// <summary>
        /// Returns an empty string when the question is unknown; the loop does not stop, so if
        /// several entries share a tag, the last one's description wins.
        /// </summary>
        private String GetQuestionDescription( string questionTag, string listQuestionTag )
        {
            String desc = "";
            AuxiliaryStructureListQuestions listQuestions = _pXVData.AuxStructListQuestions;
            if( listQuestions.ContainsKey( questionTag ) )
            {
                AuxiliaryStructureQuestionLists dialogLists = listQuestions[ questionTag ];
                foreach( AuxiliaryStructureListQuestion listQuestion in dialogLists )
                {
                    String tag = listQuestion.Tag;
                    if( string.Compare( tag, listQuestionTag ) == 0 )
                        desc = listQuestion.Desc;
                }
            }
            return desc;
        }

        /// <summary>
        /// Setting this raises CheckedChanged when the value differs, which reaches
        /// AuxiliaryStructuresChanged.
        /// </summary>
        public bool CalculateAuxiliaryStructuresOnly
        {
            get
            {
                return _chkCalculateAuxiliaryStructuresOnly.Checked;
            }
            set
            {
                _chkCalculateAuxiliaryStructuresOnly.Checked = value;
            }
        }

        /// <summary>
        /// Checks only commercial, residential or manufactured-home data; the completeness test
        /// belongs to the data object, and null means no error.
        /// </summary>
        public PageErrorInfo ValidatePage(int pageID)
        {
            PageErrorInfo errorInfo = null;
            bool isApplicable = _pXVData.IsCommercial || _pXVData.IsResidential || _pXVData.IsManHome;

            if( isApplicable && !_pXVData.GetAuxiliaryStructuresAreValid() )
                errorInfo = AddPageErrorInfo( errorInfo, pageID, _auxiliaryStructuresControl, XVRS.AT_LEAST_ONE_AUXILIARY_STRUCTURE_IS_NOT_COMPLETE );

            return errorInfo;
        }

        /// <summary>
        /// The first error creates the info object with its focus control and later errors are
        /// appended, so callers can chain several checks.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(PageErrorInfo errorInfo, int pageID, Control focusControl, string errorMsg)
        {
            if (errorInfo == null)
            {
                errorInfo = new PageErrorInfo(pageID, focusControl, errorMsg);
            }
            else
            {
                errorInfo.AddToList(pageID, focusControl, errorMsg);
            }
            return errorInfo;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal.
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._crdAuxiliaryStructures = new Core.UI.Card();
            this._pnlUserDefinedFeatures = new System.Windows.Forms.Panel();
            this._lblUserDefinedFeatures = new System.Windows.Forms.Label();
            this._chkCalculateAuxiliaryStructuresOnly = new System.Windows.Forms.CheckBox();
            this._userDefinedFeaturesControl = new XV.UI.UserDefinedFeature();
            this._auxiliaryStructuresControl = new XV.UI.AuxiliaryStructuresControl();
            this._crdAuxiliaryStructures.SuspendLayout();
            this._pnlUserDefinedFeatures.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdAuxiliaryStructures
            // 
            this._crdAuxiliaryStructures.CardBackColor = System.Drawing.Color.White;
            this._crdAuxiliaryStructures.CardForeColor = System.Drawing.Color.Empty;
            this._crdAuxiliaryStructures.Collapsible = false;
            this._crdAuxiliaryStructures.Controls.Add(this._pnlUserDefinedFeatures);
            this._crdAuxiliaryStructures.Controls.Add(this._auxiliaryStructuresControl);
            this._crdAuxiliaryStructures.Controls.Add(this._chkCalculateAuxiliaryStructuresOnly);
            this._crdAuxiliaryStructures.Dock = System.Windows.Forms.DockStyle.Fill;
            this._crdAuxiliaryStructures.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._crdAuxiliaryStructures.Location = new System.Drawing.Point(0, 0);
            this._crdAuxiliaryStructures.Name = "_crdAuxiliaryStructures";
            this._crdAuxiliaryStructures.Size = new System.Drawing.Size(590, 460);
            this._crdAuxiliaryStructures.TabIndex = 0;
            this._crdAuxiliaryStructures.TabStop = false;
            this._crdAuxiliaryStructures.Text = "Auxiliary Structures";
            // 
            // _pnlUserDefinedFeatures
            // 
            this._pnlUserDefinedFeatures.Controls.Add(this._userDefinedFeaturesControl);
            this._pnlUserDefinedFeatures.Controls.Add(this._lblUserDefinedFeatures);
            this._pnlUserDefinedFeatures.Location = new System.Drawing.Point(2, 340);
            this._pnlUserDefinedFeatures.Name = "_pnlUserDefinedFeatures";
            this._pnlUserDefinedFeatures.Size = new System.Drawing.Size(586, 79);
            this._pnlUserDefinedFeatures.TabIndex = 1;
            // 
            // _lblUserDefinedFeatures
            // 
            this._lblUserDefinedFeatures.AutoSize = true;
            this._lblUserDefinedFeatures.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this._lblUserDefinedFeatures.Location = new System.Drawing.Point(20, 4);
            this._lblUserDefinedFeatures.Name = "_lblUserDefinedFeatures";
            this._lblUserDefinedFeatures.Size = new System.Drawing.Size(261, 13);
            this._lblUserDefinedFeatures.TabIndex = 0;
            this._lblUserDefinedFeatures.Text = "User Defined Features  (Auxiliary Structures)";
            // 
            // _chkCalculateAuxiliaryStructuresOnly
            // 
            this._chkCalculateAuxiliaryStructuresOnly.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._chkCalculateAuxiliaryStructuresOnly.Location = new System.Drawing.Point(100, 419);
            this._chkCalculateAuxiliaryStructuresOnly.Name = "_chkCalculateAuxiliaryStructuresOnly";
            this._chkCalculateAuxiliaryStructuresOnly.Size = new System.Drawing.Size(320, 24);
            this._chkCalculateAuxiliaryStructuresOnly.TabIndex = 2;
            this._chkCalculateAuxiliaryStructuresOnly.Text = "Calculate Auxiliary Structures Only";
            this._chkCalculateAuxiliaryStructuresOnly.CheckedChanged += new System.EventHandler(this.AuxiliaryStructuresChanged);
            // 
            // _userDefinedFeaturesControl
            // 
            this._userDefinedFeaturesControl.AllowNegative = false;
            this._userDefinedFeaturesControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._userDefinedFeaturesControl.Location = new System.Drawing.Point(31, 27);
            this._userDefinedFeaturesControl.Name = "_userDefinedFeaturesControl";
            this._userDefinedFeaturesControl.NumberOfItems = 0;
            this._userDefinedFeaturesControl.Size = new System.Drawing.Size(528, 48);
            this._userDefinedFeaturesControl.TabIndex = 1;
            this._userDefinedFeaturesControl.UserDefinedFeatureItemHeight = 30;
            // 
            // _auxiliaryStructuresControl
            // 
            this._auxiliaryStructuresControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._auxiliaryStructuresControl.Location = new System.Drawing.Point(4, 21);
            this._auxiliaryStructuresControl.Name = "_auxiliaryStructuresControl";
            this._auxiliaryStructuresControl.ShowError = false;
            this._auxiliaryStructuresControl.Size = new System.Drawing.Size(549, 315);
            this._auxiliaryStructuresControl.TabIndex = 0;
            this._auxiliaryStructuresControl.AuxiliaryStructuresControlChanged += new XV.UI.AuxiliaryStructuresControlChangedEventHandler(this.AuxiliaryStructuresChanged);
            this._auxiliaryStructuresControl.SizeChanged += new System.EventHandler(this.AuxiliaryStructuresSizeChanged);
            // 
            // AuxiliaryStructuresSection
            // 
            this.Controls.Add(this._crdAuxiliaryStructures);
            this.Name = "AuxiliaryStructuresSection";
            this.Size = new System.Drawing.Size(590, 460);
            this._crdAuxiliaryStructures.ResumeLayout(false);
            this._pnlUserDefinedFeatures.ResumeLayout(false);
            this._pnlUserDefinedFeatures.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

    }
}
