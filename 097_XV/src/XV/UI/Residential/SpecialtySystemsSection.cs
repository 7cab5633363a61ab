/*
 * A user control that shows the home-systems questions as a checkbox and up-down picklist inside a
 * card, with a More/Less button and an Additional Features link stacked beneath it. Initialize
 * must be called first to supply the data and writer objects and to attach the focus and size
 * handlers. LoadData then reads each question's answer from the symbol tree into the picklist, and
 * SaveData writes the picklist values back under the same section filter. Whenever the picklist or
 * the More/Less toggle changes height, the button and link are restacked 4 pixels apart, the card
 * and control heights follow, and resize events are raised for the owning page. The _onLoad flag
 * keeps the filling done by loading from marking the section as edited.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using XV;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential
{
	/// <summary>
	/// Summary description for SpecialtySystemsSection.
	/// </summary>
    public class SpecialtySystemsSection : UserControl, IPickListResizable
    {
		#region Data Elements
		private Card _crdSpecialtySystems;
        public Picklist _pklstSpecialtySystems;
        private MoreLessDetailButton _mrlsSpecialtySystems;
		private System.Windows.Forms.LinkLabel _btnAdditionalFeatures;

		private System.ComponentModel.Container components = null;

		private XVDataRes		_pXVData;
		private XVWriterRes		_pXVWrit;	// The writer that owns this control

        private AdditionalFeatures _pAdditionalFeatures;

        /// <summary>
        /// True from construction and again during LoadData, so picklist change events raised while
        /// filling are not recorded as edits; LoadData and any More/Less click set it back to
        /// false.
        /// </summary>
        private bool _onLoad = true;
		/// <summary>
		/// Set while loading when any question after the first five has a value other than the
		/// picklist's up-down minimum; SetButtonStates reads it.
		/// </summary>
		private bool _showSpecialtyNonTopFive;
		/// <summary>
		/// True from Initialize until the end of the first LoadData, so button states are set only
		/// on that first load.
		/// </summary>
		private bool _onCreate;
		#endregion

        #region event sinks

        /// <summary>
        /// Raised after the section's focus bookkeeping whenever the link, the More/Less button or
        /// the picklist gains focus.
        /// </summary>
        public event System.EventHandler SpecialtySystemsSectionGotFocus;

        /// <summary>
        /// Raised at the end of SpecialtySystemsSizeChanged, after the picklist's new height has
        /// been carried into this control's height.
        /// </summary>
        public event System.EventHandler SpecialtySystemSizeChangedEvent;

        #endregion /* event sinks */

        #region Constructor/Destructor

		public SpecialtySystemsSection()
		{
			// Together these three styles make the control paint through an off-screen buffer,
			// which reduces flicker when RaisePaintEvent repaints after each restack.
			SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Localize strings
			LanguageReplacer.Replace( this );

            // Force the Less/More buttons to be the same width
            _mrlsSpecialtySystems.TextLess = XVRS.LESS;
            _mrlsSpecialtySystems.TextMore = XVRS.MORE;
            int moreLessWidth = 0;
            int lessWidth = TextRenderer.MeasureText(_mrlsSpecialtySystems.TextLess, _mrlsSpecialtySystems.Font).Width;
            int moreWidth = TextRenderer.MeasureText(_mrlsSpecialtySystems.TextMore, _mrlsSpecialtySystems.Font).Width;
            // The width is the wider measured caption plus 27 pixels, so the button keeps one
            // width when its text switches; captions measuring 30 and 24 pixels give a width of
            // 57.
            moreLessWidth = Math.Max(lessWidth, moreWidth) + 27;
            _mrlsSpecialtySystems.Width = moreLessWidth;
        }
		#endregion

		#region Initialization
		/// <summary>
		/// Must run before LoadData, SaveData or any of the event handlers, because all of them
		/// dereference the stored data and writer objects.
		/// </summary>
		public void Initialize( XVDataRes xvData, XVWriterRes xvWrit )
		{
			_pXVData			= xvData;
			_pXVWrit			= xvWrit;

			_showSpecialtyNonTopFive = false;

			// Set flag for OnCreate to set button states
			_onCreate			= true;

			// add an event sink to change the bottom button positions
			_pklstSpecialtySystems.SizeChanged += new System.EventHandler(this.SpecialtySystemsSizeChanged);

			// Fire events when these controls gets focus
			_btnAdditionalFeatures.GotFocus +=new EventHandler(this.ButtonAdditionalFeaturesGotFocus);
			_mrlsSpecialtySystems.GotFocus +=new EventHandler(this.MoreLessSpecialtySystemsGotFocus);
			_pklstSpecialtySystems.GotFocus +=new EventHandler(this.PicklistSpecialtySystemsGotFocus);
		}
		#endregion

		#region Event Handlers
			/// <summary>
			/// The three focus handlers all route to OnSpecialtySystemsSectionGotFocus, so the
			/// writer records this section as focused whichever child received focus.
			/// </summary>
			private void ButtonAdditionalFeaturesGotFocus( object sender,System.EventArgs e )
			{
				OnSpecialtySystemsSectionGotFocus( sender,e );
			}

			private void MoreLessSpecialtySystemsGotFocus( object sender,System.EventArgs e )
			{
				OnSpecialtySystemsSectionGotFocus( sender,e );
			}

			private void PicklistSpecialtySystemsGotFocus( object sender,System.EventArgs e )
			{
				OnSpecialtySystemsSectionGotFocus( sender,e );
			}

        #endregion Event Handlers

        /// <summary>
        /// Only the picklist follows the argument; the link and the More/Less button are set
        /// enabled either way, and LoadData afterwards recomputes the button's state from
        /// CanCollapse.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _pklstSpecialtySystems.Enabled = enabled;
            _btnAdditionalFeatures.Enabled = true;
            _mrlsSpecialtySystems.Enabled = true;
        }

        private void OnSpecialtySystemSizeChanged()
        {
            if (SpecialtySystemSizeChangedEvent != null)
            {
                SpecialtySystemSizeChangedEvent(this, new EventArgs());
            }
            return;
        }

        #region IPickListResizable Members
        public event PicklistStartResizeEventHandler PicklistStartResize;

        public event PicklistFinishResizeEventHandler PicklistFinishResize;

        /// <summary>
        /// The start event is raised with this control as sender before the More/Less toggle
        /// rearranges the layout, and the finish event after it, so listeners can bracket the
        /// resize.
        /// </summary>
        private void OnPicklistStartResize()
        {
            if (PicklistStartResize != null)
            {
                PicklistStartResize(this, new EventArgs());
            }
        }

        private void OnPicklistFinishResize(object visibleCntrl)
        {
            if (PicklistFinishResize != null)
            {
                PicklistFinishResize(visibleCntrl, new EventArgs());
            }
        }
        #endregion /* IPickListResizable Members */

        #region Auto-generated code
		
		/// <summary>
		/// Handler for the picklist's SizeChanged. A picklist ending at y=88 puts the 24-high
		/// button at 92 to 116 and the link at 120; with the link's 16-pixel height, the card,
		/// docked at the top, becomes 140 tall and the control 144.
		/// </summary>
		private void SpecialtySystemsSizeChanged( object sender,System.EventArgs e )
		{
			// Set the "More Detail" button below the picklist
			_mrlsSpecialtySystems.Top = _pklstSpecialtySystems.Bottom + 4;
			_btnAdditionalFeatures.Top = _mrlsSpecialtySystems.Bottom + 4;

			// Set the overall Card Height
			_crdSpecialtySystems.Height = _btnAdditionalFeatures.Bottom + 4;

			// Set the Section Height
			this.Height = _crdSpecialtySystems.Bottom + 4;

			// Paint
			this.RaisePaintEvent( this,new PaintEventArgs( CreateGraphics(), ClientRectangle ) );

			// Notify XVWriter of size changed
			OnSpecialtySystemSizeChanged();
		}

		/// <summary>
		/// A false MoreDetail calls ShowAll and a true one calls HideEmpty; the layout then repeats
		/// the SizeChanged stacking directly, and the whole change sits between the start and
		/// finish resize events.
		/// </summary>
		private void _mrlsSpecialtySystems_Click( object sender,System.EventArgs e )
		{
            // The _onLoad flag cleared next means any picklist changes raised from this point on
            // are recorded as edits.
            OnPicklistStartResize();

			// Turn off changed flag when the entries are hidden
			_onLoad = false;

            if (!_mrlsSpecialtySystems.MoreDetail)
            {
                _pklstSpecialtySystems.ShowAll();
            }
            else
            {
                _pklstSpecialtySystems.HideEmpty();
            }
		
			// Set the "More Detail" button below the picklist
			_mrlsSpecialtySystems.Top = _pklstSpecialtySystems.Bottom + 4;
			_btnAdditionalFeatures.Top = _mrlsSpecialtySystems.Bottom + 4;

			// Set the overall Card Height
			_crdSpecialtySystems.Height = _btnAdditionalFeatures.Bottom + 4;

			// Set the Section Height
			this.Height = _crdSpecialtySystems.Bottom + 4;

			// Paint
			this.RaisePaintEvent( this,new PaintEventArgs( CreateGraphics(), ClientRectangle ) );

            OnPicklistFinishResize(this);
		}
		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecialtySystemsSection));
            this._crdSpecialtySystems = new Core.UI.Card();
            this._pklstSpecialtySystems = new Core.UI.Picklist();
            this._btnAdditionalFeatures = new System.Windows.Forms.LinkLabel();
            this._mrlsSpecialtySystems = new Core.UI.MoreLessDetailButton();
            this._crdSpecialtySystems.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdSpecialtySystems
            // 
            this._crdSpecialtySystems.CardBackColor = System.Drawing.Color.White;
            this._crdSpecialtySystems.CardForeColor = System.Drawing.Color.Empty;
            this._crdSpecialtySystems.Collapsible = false;
            this._crdSpecialtySystems.Controls.Add(this._pklstSpecialtySystems);
            this._crdSpecialtySystems.Controls.Add(this._btnAdditionalFeatures);
            this._crdSpecialtySystems.Controls.Add(this._mrlsSpecialtySystems);
            this._crdSpecialtySystems.Dock = System.Windows.Forms.DockStyle.Top;
            this._crdSpecialtySystems.Location = new System.Drawing.Point(0, 0);
            this._crdSpecialtySystems.Name = "_crdSpecialtySystems";
            this._crdSpecialtySystems.Size = new System.Drawing.Size(799, 152);
            this._crdSpecialtySystems.TabIndex = 2;
            this._crdSpecialtySystems.TabStop = false;
            this._crdSpecialtySystems.Text = "Specialty Systems";
            // 
            // _pklstSpecialtySystems
            // 
            this._pklstSpecialtySystems.AddRemoveButton = false;
            this._pklstSpecialtySystems.AddRemoveLeft = 524;
            this._pklstSpecialtySystems.AddRemoveSecondColumnLeft = 426;
            this._pklstSpecialtySystems.AllowPast100 = false;
            this._pklstSpecialtySystems.AllowUnder100 = false;
            this._pklstSpecialtySystems.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstSpecialtySystems.CheckBox = true;
            this._pklstSpecialtySystems.CheckBoxLeft = 10;
            this._pklstSpecialtySystems.CheckBoxSecondColumnWidth = 152;
            this._pklstSpecialtySystems.CheckBoxWidth = 445;
            this._pklstSpecialtySystems.ComboBox = false;
            this._pklstSpecialtySystems.ComboBoxLeft = 470;
            this._pklstSpecialtySystems.ComboBoxSecondColumnLeft = 172;
            this._pklstSpecialtySystems.ComboBoxSecondColumnWidth = 152;
            this._pklstSpecialtySystems.ComboBoxWidth = 152;
            this._pklstSpecialtySystems.DistributePercentsOverGroupsOnly = false;
            this._pklstSpecialtySystems.Location = new System.Drawing.Point(8, 32);
            this._pklstSpecialtySystems.Name = "_pklstSpecialtySystems";
            this._pklstSpecialtySystems.NumberOfPicklistItems = 0;
            this._pklstSpecialtySystems.OneColumn = true;
            this._pklstSpecialtySystems.Percent = false;
            this._pklstSpecialtySystems.PercentSignSecondColumnLeft = 400;
            this._pklstSpecialtySystems.PicklistItemHeight = 25;
            this._pklstSpecialtySystems.SecondColumnLeft = 0;
            this._pklstSpecialtySystems.ShowErrorIcons = false;
            this._pklstSpecialtySystems.Size = new System.Drawing.Size(512, 56);
            this._pklstSpecialtySystems.SquareFootageSecondColumnLeft = 400;
            this._pklstSpecialtySystems.SuspendColumnProperties = false;
            this._pklstSpecialtySystems.SuspendTotalLabelsVisibilites = false;
            this._pklstSpecialtySystems.TabIndex = 0;
            this._pklstSpecialtySystems.UpDown = true;
            this._pklstSpecialtySystems.UpDownDecrement = 1;
            this._pklstSpecialtySystems.UpDownIncrement = 1;
            this._pklstSpecialtySystems.UpDownLeft = 450;
            this._pklstSpecialtySystems.UpDownMax = 100;
            this._pklstSpecialtySystems.UpDownMaxLength = 3;
            this._pklstSpecialtySystems.UpDownMin = 0;
            this._pklstSpecialtySystems.UpDownSecondColumnLeft = 358;
            this._pklstSpecialtySystems.UpDownSecondColumnWidth = 42;
            this._pklstSpecialtySystems.UpDownUseCommas = false;
            this._pklstSpecialtySystems.UpDownWidth = 42;
            this._pklstSpecialtySystems.UseSecondColumnProperties = false;
            this._pklstSpecialtySystems.UseSystemColors = true;
            // 
            // _btnAdditionalFeatures
            // 
            this._btnAdditionalFeatures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAdditionalFeatures.Location = new System.Drawing.Point(8, 120);
            this._btnAdditionalFeatures.Name = "_btnAdditionalFeatures";
            this._btnAdditionalFeatures.Size = new System.Drawing.Size(784, 16);
            this._btnAdditionalFeatures.TabIndex = 2;
            this._btnAdditionalFeatures.TabStop = true;
            this._btnAdditionalFeatures.Text = "Additional Features";
            this._btnAdditionalFeatures.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _mrlsSpecialtySystems
            // 
            this._mrlsSpecialtySystems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(242)))), ((int)(((byte)(225)))));
            this._mrlsSpecialtySystems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mrlsSpecialtySystems.Image = ((System.Drawing.Image)(resources.GetObject("_mrlsSpecialtySystems.Image")));
            this._mrlsSpecialtySystems.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._mrlsSpecialtySystems.Location = new System.Drawing.Point(18, 96);
            this._mrlsSpecialtySystems.MoreDetail = true;
            this._mrlsSpecialtySystems.Name = "_mrlsSpecialtySystems";
            this._mrlsSpecialtySystems.Size = new System.Drawing.Size(56, 24);
            this._mrlsSpecialtySystems.TabIndex = 1;
            this._mrlsSpecialtySystems.Text = "More";
            this._mrlsSpecialtySystems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._mrlsSpecialtySystems.TextLess = "Less";
            this._mrlsSpecialtySystems.TextMore = "More";
            this._mrlsSpecialtySystems.UseVisualStyleBackColor = false;
            this._mrlsSpecialtySystems.Click += new System.EventHandler(this._mrlsSpecialtySystems_Click);
            // 
            // SpecialtySystemsSection
            // 
            this.Controls.Add(this._crdSpecialtySystems);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SpecialtySystemsSection";
            this.Size = new System.Drawing.Size(799, 156);
            this._crdSpecialtySystems.ResumeLayout(false);
            this.ResumeLayout(false);

		}
            #endregion

        #region Events
        /// <summary>
        /// The change, click and name-tracking focus handlers are attached here, when the control
        /// is created, rather than in Initialize; each child therefore also records its Name for
        /// SetFocusControl.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            _pklstSpecialtySystems.PicklistChanged += new PicklistChangedEventHandler(_pklstSpecialtySystems_Changed);
            _btnAdditionalFeatures.Click += new System.EventHandler(_btnAdditionalFeatures_Click);

            // Fire events when these controls gets focus
            _btnAdditionalFeatures.GotFocus += new EventHandler(_btnAdditionalFeatures_GotFocus);
            _mrlsSpecialtySystems.GotFocus += new EventHandler(_mrlsSpecialtySystems_GotFocus);
            _pklstSpecialtySystems.GotFocus += new EventHandler(_pklstSpecialtySystems_GotFocus);
        }

		/// <summary>
		/// Outside loading, marks both the home-systems section and the changed question's tag as
		/// edited and flags the writer as changed; in every case the More/Less button is left
		/// enabled only when the picklist can collapse.
		/// </summary>
		private void _pklstSpecialtySystems_Changed( object sender,PicklistChangedEventArgs e )
		{
            if ( !_onLoad )
            {
                _pXVData.PutQuestionSectionEdited( (int)XVDataRes.ResQuestSection.HomeSystems, true );
                _pXVData.PutTagEditedForQuestionSection( (int)XVDataRes.ResQuestSection.HomeSystems, e.Tag, true);

                SetChanged();
            }

            _mrlsSpecialtySystems.Enabled = _pklstSpecialtySystems.CanCollapse();
		}

		/// <summary>
		/// Interview mode navigates to the interview Additional Features page, and any other mode
		/// goes to the FS page.
		/// </summary>
		private void _btnAdditionalFeatures_Click(object sender, System.EventArgs e)
		{
			if (_pXVWrit.CurrentModeIsInterview)
			{
				_pXVWrit.Navigate (NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.AdditionalFeatures);
			}
			else
			{
				_pXVWrit.Navigate (NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.AdditionalFeaturesFS);
			}
		}

        /// <summary>
        /// Chooses the page ID by the same mode test as the link click, builds an
        /// AdditionalFeatures form, loads its data while it is not visible and disposes it straight
        /// away.
        /// </summary>
        public void OpenAdditionalFeaturesPopUp()
        {
            int pageID = (int)XVData.ToolBarIDInt.AdditionalFeaturesFS;
            if (_pXVWrit.CurrentModeIsInterview)
            {
                pageID = (int)XVData.ToolBarIDInt.AdditionalFeatures;
            }

            _pAdditionalFeatures = new AdditionalFeatures(_pXVData, _pXVWrit, pageID);
            _pAdditionalFeatures.Text = XVRS.ADDITIONAL_FEATURES;

            _pAdditionalFeatures.LoadData();
            _pAdditionalFeatures.Visible = false;
            _pAdditionalFeatures.Dispose();
            return;
        }

		#endregion

        #region Events
            /// <summary>
            /// The suspend flag is read and then always cleared, so a focus change that starts in
            /// the writer skips the FocusSection update only once.
            /// </summary>
            private void OnSpecialtySystemsSectionGotFocus( object sender,System.EventArgs e )
            {
                // Dont reset focus if the focus has already come from XVWriter
                if ( !_pXVWrit.GetSuspendSettingFocusSection() )
                    _pXVWrit.FocusSection = this;

                // Reset flag
                _pXVWrit.PutSuspendSettingFocusSection( false );

                // Fire the event
                if(SpecialtySystemsSectionGotFocus != null)
		            SpecialtySystemsSectionGotFocus(sender, e);
            }
            #endregion Events
            #region Get_Focus_Name
            /// <summary>
            /// Stores the focused child's Name in the writer; SetFocusControl later matches against
            /// this name to restore focus.
            /// </summary>
            private void _btnAdditionalFeatures_GotFocus( object sender,EventArgs e )
            {
                _pXVWrit.PutFocusControlName( ((Control)sender).Name );
            }

            private void _mrlsSpecialtySystems_GotFocus( object sender,EventArgs e )
            {
                _pXVWrit.PutFocusControlName( ((Control)sender).Name );
            }
            private void _pklstSpecialtySystems_GotFocus( object sender,EventArgs e )
            {
                _pXVWrit.PutFocusControlName( ((Control)sender).Name );
            }
            #endregion

        #region Base Methods

        /// <summary>
        /// Guarded by _onLoad, so loading never marks the writer changed or asks for quality points
        /// to be recalculated.
        /// </summary>
        private void SetChanged()
		{
            if (!_onLoad)
            {
                _pXVWrit.SetChanged(true);
                _pXVData.ShouldCalculateQualityPoints = true;
            }
        }

        /// <summary>
        /// Runs under a wait indicator in a fixed order: fill the picklist, set the button state on
        /// the first load only, mark the section as seen, set enablement from the writer's
        /// read-only flag, hide empty rows when MoreDetail is set, refresh the button from
        /// CanCollapse, and only then clear both flags.
        /// </summary>
        public void LoadData()
        {
            using (new WaitIndicator() )
			{
                _onLoad = true;

                // Load data
                LoadSpecialtySystems();

                // Set More/Less States
                if (_onCreate)
                {
                    SetButtonStates();
                }

                // Show the section as viewed
                _pXVData.PutUISectionSeen((int)XVDataRes.XDR_UI_SECTION.XDR_UI_SPECIAL_SYS, true);

                // Set the card to disabled if the section is read only
                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false);
                }
                else
                {
                    SetEnabled(true);
                }

                if (_mrlsSpecialtySystems.MoreDetail)
                {
                    _pklstSpecialtySystems.HideEmpty();
                }

                _mrlsSpecialtySystems.Enabled = _pklstSpecialtySystems.CanCollapse();

                _onCreate = false;
                _onLoad = false;
            }
        }

        public void ClearData()
        {
            _pklstSpecialtySystems.ClearPicklist();
		}
		#endregion

        #region Base Methods Local
        /// <summary>
        /// Walks the home-systems questions in order, and indices 0 to 4 are always shown. Each
        /// answer is read from the expert-variable tree through a filter built from the section's
        /// tags, and a question whose translated group is empty gets a single-level item while the
        /// rest get a category and description item.
        /// </summary>
        private void LoadSpecialtySystems()
        {
            _showSpecialtyNonTopFive = false;
            // set up our question section
            Questions	questions	= _pXVData.GetQuestions( (int) XVDataRes.ResQuestSection.HomeSystems );
            int			numQuests	= questions.Count;

            // set up filters and initial variables
            Core.Sys.ABSymbolTree3Doc       docTree     = _pXVData.EstData.Info.XpertVars;
            Core.Sys.ABPairSet              filter      = new Core.Sys.ABPairSet();
            Core.Sys.ABPair                 ansPair;
            XVData.CreateSectionFilter( filter,XVData.xvDataQuestSectTags[ (int) XVDataRes.ResQuestSection.HomeSystems ] );

            for( int i = 0; i < numQuests; i++ )
            {
                // determine how the "topfive" mechanism will work
                bool showAlways = false;
                if(i < 5)
                    showAlways = true;

                // get the values for the controls
                string tag = questions[ i ].Tag;

				// Both the description and the group are converted to display text for the data's
				// profile code before being used as picklist labels.
				string description = _pXVWrit.Translator.IHEldaVioRealToDisp( questions[ i ].Desc, _pXVData.ProfileCode );
				string category = _pXVWrit.Translator.IHEldaVioRealToDisp( questions[ i ].Group, _pXVData.ProfileCode );

                // set up the answer pair and retrieve the answer
                ansPair = new Core.Sys.ABPair( tag,0 );
                docTree.GetAnswer( filter,ansPair );
                double answer = ansPair.Answer.GetDouble();
                
                // put the answer in the picklist
                if( category.Length == 0 )
                    PopulateSpecialtyPicklist( description,tag,answer,showAlways );
                else
                    PopulateSpecialtyPicklist( category,description,tag,answer,showAlways );
	        }
        }

        /// <summary>
        /// A question at index 5 or later whose value differs from UpDownMin, which the designer
        /// sets to 0, sets _showSpecialtyNonTopFive; a sixth question answered 2 sets it, and one
        /// answered 0 does not.
        /// </summary>
        private void PopulateSpecialtyPicklist( string category,string type,string tag,double newValue,bool showAlways)
        {
            _pklstSpecialtySystems.AddPicklistItem(category,type,tag,newValue,showAlways);
            if(showAlways == false && newValue != _pklstSpecialtySystems.UpDownMin)
                _showSpecialtyNonTopFive = true;
        }
		/// <summary>
		/// Single-level counterpart of the overload above, applying the same rule for showing the
		/// More/Less button.
		/// </summary>
		private void PopulateSpecialtyPicklist( string desc,string tag,double newValue,bool showAlways )
		{
			_pklstSpecialtySystems.AddPicklistItem( desc,tag,newValue,showAlways );

			// If any of the fields are non-empty then show the specialty systems button
			if( !showAlways )
				if( newValue != _pklstSpecialtySystems.UpDownMin )
					_showSpecialtyNonTopFive = true;
		}

        /// <summary>
        /// Only ever sets the state to true; when no question after the first five has a value, the
        /// button keeps its designer state.
        /// </summary>
        private void SetButtonStates()
        {
            if(_showSpecialtyNonTopFive)
            {
                _mrlsSpecialtySystems.SetButtonState(true);
            }
        }

		public void SaveData(bool clearPicklists)
		{
            using (new WaitIndicator() )
            {
                SaveSpecialtySystems(clearPicklists);
            }
		}
		
        /// <summary>
        /// The reverse of LoadSpecialtySystems: for each home-systems question, reads the picklist
        /// value for its tag as an integer and saves it in the symbol tree under the same section
        /// filter, then clears the picklist only when asked to.
        /// </summary>
        private void SaveSpecialtySystems(bool clearPicklists)
		{
			Questions	questions = _pXVData.GetQuestions( (int) XVDataRes.ResQuestSection.HomeSystems );
			int			numQuests = questions.Count;

			// set up filters and initial variables
			Core.Sys.ABSymbolTree3Doc	docTree = _pXVData.EstData.Info.XpertVars;
			Core.Sys.ABPairSet			filter	= new Core.Sys.ABPairSet();
			Core.Sys.ABPair				ansPair;
			XVData.CreateSectionFilter( filter,XVData.xvDataQuestSectTags[ (int) XVDataRes.ResQuestSection.HomeSystems ] );

			for (int i = 0; i < numQuests; i++)
			{
				string	tag		= questions[ i ].Tag;
				int		answer	= _pklstSpecialtySystems.GetValueByKey( tag );
				
					// store the answer in Symbol Tree
				ansPair = new Core.Sys.ABPair( tag,answer );
				docTree.SaveAnswer( filter,ansPair );
			}

			if (clearPicklists)
				_pklstSpecialtySystems.ClearPicklist();	
		}

        // Skip this level, is called by Systems
        public PageErrorInfo ValidatePage(int pageID)
        {
            // Currently no validation is needed
            return null;
        }

        /// <summary>
        /// Takes this control's first child, which is the card added in InitializeComponent, copies
        /// the card's children into an array and focuses the first one whose Name equals the name
        /// the writer last recorded; if none matches, focus is left unchanged.
        /// </summary>
        public void SetFocusControl()
        {
            // Set the focus control in the specialty systems section.
            string sFocusControl = _pXVWrit.GetFocusControlName();
            Control ctrlFocus = null;
            Control[] _controlsBase = new Control[this.Controls.Count];
            this.Controls.CopyTo(_controlsBase, 0);

            Control cntrlBase = _controlsBase[0];
            int iControlCount = cntrlBase.Controls.Count;
            Control[] controls = new Control[iControlCount];
            cntrlBase.Controls.CopyTo(controls, 0);  // Creates a snapshot of the Controls collection, so SOME exceptions are avoided.

            for (int i = 0; i < iControlCount ; i++)
            {
                ctrlFocus = controls[i];
                string cName = ctrlFocus.Name;
                if (cName == sFocusControl)
                {
                    ctrlFocus.Focus();
                    return;
                }
            }
            return;
        }
		#endregion
	}
}
