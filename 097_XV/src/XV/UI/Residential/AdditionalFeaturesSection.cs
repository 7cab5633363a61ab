/*
 * Shows the additional-features questions as a one-column picklist of checkboxes and up-down
 * counts inside a card, with a More/Less button below it that shows all rows or hides empty ones.
 * Initialize must run before LoadData, because loading and saving use the data and writer objects
 * it stores, and it also hooks the size, focus and click handlers. LoadData reads each question's
 * answer from the estimate's symbol tree into the picklist, and SaveAdditionalFeatures writes the
 * picklist values back under the same section filter. Whenever the picklist changes size, the
 * button, card and control are restacked and AdditionalFeaturesSizeChangedEvent tells listeners
 * the height changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Writer;
using XV;
using XV.UI;
using XV.UI.Residential;


namespace XV.UI.Residential
{
	public class AdditionalFeaturesSection : System.Windows.Forms.UserControl
	{
        private const int VERTICAL_BUFFER_SPACE = 4;

        #region Events

        public event EventHandler AdditionalFeaturesSectionGotFocus;
        public event EventHandler AdditionalFeaturesSizeChangedEvent;

        #endregion
        #region COMPONENTS
        private XV.XVDataRes _pXVData;
		private XVWriterRes _pXVWrit;

		/// <summary>
		/// While true, picklist changes are not marked as user edits; it is set during LoadData and
		/// cleared at its end or by a More/Less click.
		/// </summary>
		private bool _onLoad = true;
		/// <summary>
		/// Set while loading when an item past the first five has a value other than the picklist's
		/// UpDownMin, and it decides the button state on first load.
		/// </summary>
		private bool _showAdditionalFeaturesNonTopFive = false;
		/// <summary>
		/// Set by Initialize and cleared at the end of LoadData, so SetButtonStates runs only on
		/// the first load after Initialize.
		/// </summary>
		private bool _onCreate;

        private Card _crdAdditionalFeatures;
		public  Picklist _pklstAdditionalFeatures;
        private MoreLessDetailButton _mrlsAdditionalFeatures;
        private System.ComponentModel.Container components;
		#endregion

		#region CONSTRUCTOR / DISPOSE

		public AdditionalFeaturesSection()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();

            LanguageReplacer.Replace(this);

            _mrlsAdditionalFeatures.TextLess = XVRS.LESS;
            _mrlsAdditionalFeatures.TextMore = XVRS.MORE;

            // The button is sized to the wider of its two labels plus 27 pixels; if the labels
            // measure 30 and 33, the width becomes 60.
            int maxTextWidth = 0;
            int moreTextWidth = TextRenderer.MeasureText(_mrlsAdditionalFeatures.TextLess, _mrlsAdditionalFeatures.Font).Width;
            int lessTextWidth = TextRenderer.MeasureText(_mrlsAdditionalFeatures.TextMore, _mrlsAdditionalFeatures.Font).Width;
            maxTextWidth = (System.Math.Max(moreTextWidth, lessTextWidth) + 27); // space for TextAlign to MiddleLeft + space for the image since the image is on the right.

            _mrlsAdditionalFeatures.Width = maxTextWidth;
        }
		#endregion

		#region PUBLIC METHODS

		// Initialize
		//
		public void Initialize(XVDataRes xvData, XVWriterRes xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
            _showAdditionalFeaturesNonTopFive = false;

            _onCreate = true;

            _pklstAdditionalFeatures.SizeChanged += new EventHandler(AdditionalFeaturesSizeChanged);
            _pklstAdditionalFeatures.GotFocus += new EventHandler(PicklistAdditionalFeaturesGotFocus);
 
            _mrlsAdditionalFeatures.GotFocus += new EventHandler(MoreLessAdditionalFeaturesGotFocus);
            _mrlsAdditionalFeatures.Click += new EventHandler(_mrlsAdditionalFeatures_Click);
		}

        //SetEnabled
        //
        public void SetEnabled(Boolean enabled)
        {
            _pklstAdditionalFeatures.Enabled = enabled;
          
            _mrlsAdditionalFeatures.Enabled = true;
        }

        #region EVENT HANDLERS
       
        // AdditionalFeaturesSizeChanged
        //
        private void AdditionalFeaturesSizeChanged(object sender, EventArgs e)
        {
            // The layout cascades from the picklist: if its Bottom is 80, the 24-high button sits
            // at 80–104, the card (docked top at 0) becomes 108 high, and the control becomes 112.
            SuspendLayout();
            _mrlsAdditionalFeatures.Top = _pklstAdditionalFeatures.Bottom;
            _crdAdditionalFeatures.Height = _mrlsAdditionalFeatures.Bottom + VERTICAL_BUFFER_SPACE;
            Height = _crdAdditionalFeatures.Bottom + VERTICAL_BUFFER_SPACE;
            RaisePaintEvent(this, new PaintEventArgs(this.CreateGraphics(), this.ClientRectangle));
            // The event lets the parent page restack its sections after this control's height
            // changes.
            OnAdditionalFeaturesSizeChanged();
            ResumeLayout();
        }
        private void OnAdditionalFeaturesSizeChanged()
        {
            if (AdditionalFeaturesSizeChangedEvent != null)
            {
                AdditionalFeaturesSizeChangedEvent(this, new EventArgs());
            }
        }
        // AdditionalFeaturesGotFocus
        //
        private void PicklistAdditionalFeaturesGotFocus(object sender, EventArgs e)
        {
            EventHandler ev = AdditionalFeaturesSectionGotFocus;
            if (ev != null)
                ev(sender, e);
        }

        private void MoreLessAdditionalFeaturesGotFocus(object sender, EventArgs e)
        {
            EventHandler ev = AdditionalFeaturesSectionGotFocus;
            if (ev != null)
                ev(sender, e);
        }

        private void _mrlsAdditionalFeatures_Click(object sender, EventArgs e)
        {
            SuspendLayout();
            _onLoad = false;
            // With MoreDetail false, every row is shown; otherwise rows with no value are hidden.
            // The layout is then recomputed as in the size handler, but no size-changed event is
            // raised here.
            if (!_mrlsAdditionalFeatures.MoreDetail)
            {
                _pklstAdditionalFeatures.ShowAll();
            }
            else
            {
                _pklstAdditionalFeatures.HideEmpty();
            }

            _mrlsAdditionalFeatures.Top = _pklstAdditionalFeatures.Bottom;
            _crdAdditionalFeatures.Height = _mrlsAdditionalFeatures.Bottom + VERTICAL_BUFFER_SPACE;
            Height = _crdAdditionalFeatures.Bottom + VERTICAL_BUFFER_SPACE;
            RaisePaintEvent(this, new PaintEventArgs(this.CreateGraphics(), this.ClientRectangle));
            ResumeLayout();
        }
        #endregion
        // Dispose
        //
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region COMPONENT INIT

		// InitializeComponent
		//
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalFeaturesSection));
            this._crdAdditionalFeatures = new Card();
            this._mrlsAdditionalFeatures = new MoreLessDetailButton();
            this._pklstAdditionalFeatures = new Picklist();
            this._crdAdditionalFeatures.SuspendLayout();
            this.SuspendLayout();
            // 
            // _crdAdditionalFeatures
            // 
            this._crdAdditionalFeatures.CardBackColor = System.Drawing.Color.White;
            this._crdAdditionalFeatures.CardForeColor = System.Drawing.Color.Empty;
            this._crdAdditionalFeatures.Collapsible = false;
            this._crdAdditionalFeatures.Controls.Add(this._mrlsAdditionalFeatures);
            this._crdAdditionalFeatures.Controls.Add(this._pklstAdditionalFeatures);
            this._crdAdditionalFeatures.Dock = System.Windows.Forms.DockStyle.Top;
            this._crdAdditionalFeatures.Location = new System.Drawing.Point(0, 0);
            this._crdAdditionalFeatures.Name = "_crdAdditionalFeatures";
            this._crdAdditionalFeatures.Size = new System.Drawing.Size(536, 136);
            this._crdAdditionalFeatures.TabIndex = 0;
            this._crdAdditionalFeatures.TabStop = false;
            this._crdAdditionalFeatures.Text = "Additional Features";
            // 
            // _mrlsAdditionalFeatures
            // 
            this._mrlsAdditionalFeatures.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(242)))), ((int)(((byte)(225)))));
            this._mrlsAdditionalFeatures.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._mrlsAdditionalFeatures.Image = ((System.Drawing.Image)(resources.GetObject("_mrlsAdditionalFeatures.Image")));
            this._mrlsAdditionalFeatures.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._mrlsAdditionalFeatures.Location = new System.Drawing.Point(16, 96);
            this._mrlsAdditionalFeatures.MoreDetail = true;
            this._mrlsAdditionalFeatures.Name = "_mrlsAdditionalFeatures";
            this._mrlsAdditionalFeatures.Size = new System.Drawing.Size(56, 24);
            this._mrlsAdditionalFeatures.TabIndex = 1;
            this._mrlsAdditionalFeatures.Text = "More";
            this._mrlsAdditionalFeatures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._mrlsAdditionalFeatures.TextLess = "Less";
            this._mrlsAdditionalFeatures.TextMore = "More";
            this._mrlsAdditionalFeatures.UseVisualStyleBackColor = false;
            // 
            // _pklstAdditionalFeatures
            // 
            this._pklstAdditionalFeatures.AddRemoveButton = false;
            this._pklstAdditionalFeatures.AddRemoveLeft = 532;
            this._pklstAdditionalFeatures.AddRemoveSecondColumnLeft = 426;
            this._pklstAdditionalFeatures.AllowPast100 = false;
            this._pklstAdditionalFeatures.AllowUnder100 = false;
            this._pklstAdditionalFeatures.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._pklstAdditionalFeatures.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(242)))), ((int)(((byte)(225)))));
            this._pklstAdditionalFeatures.CheckBox = true;
            this._pklstAdditionalFeatures.CheckBoxLeft = 10;
            this._pklstAdditionalFeatures.CheckBoxSecondColumnWidth = 152;
            this._pklstAdditionalFeatures.CheckBoxWidth = 445;
            this._pklstAdditionalFeatures.ComboBox = false;
            this._pklstAdditionalFeatures.ComboBoxLeft = 10;
            this._pklstAdditionalFeatures.ComboBoxSecondColumnLeft = 172;
            this._pklstAdditionalFeatures.ComboBoxSecondColumnWidth = 152;
            this._pklstAdditionalFeatures.ComboBoxWidth = 10;
            this._pklstAdditionalFeatures.DistributePercentsOverGroupsOnly = false;
            this._pklstAdditionalFeatures.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._pklstAdditionalFeatures.Location = new System.Drawing.Point(16, 24);
            this._pklstAdditionalFeatures.Name = "_pklstAdditionalFeatures";
            this._pklstAdditionalFeatures.NumberOfPicklistItems = 0;
            this._pklstAdditionalFeatures.OneColumn = true;
            this._pklstAdditionalFeatures.Percent = false;
            this._pklstAdditionalFeatures.PercentSignSecondColumnLeft = 400;
            this._pklstAdditionalFeatures.PicklistItemHeight = 25;
            this._pklstAdditionalFeatures.SecondColumnLeft = 0;
            this._pklstAdditionalFeatures.ShowErrorIcons = false;
            this._pklstAdditionalFeatures.Size = new System.Drawing.Size(504, 56);
            this._pklstAdditionalFeatures.SquareFootageSecondColumnLeft = 400;
            this._pklstAdditionalFeatures.SuspendColumnProperties = false;
            this._pklstAdditionalFeatures.SuspendTotalLabelsVisibilites = false;
            this._pklstAdditionalFeatures.TabIndex = 0;
            this._pklstAdditionalFeatures.UpDown = true;
            this._pklstAdditionalFeatures.UpDownDecrement = 1;
            this._pklstAdditionalFeatures.UpDownIncrement = 1;
            this._pklstAdditionalFeatures.UpDownLeft = 450;
            this._pklstAdditionalFeatures.UpDownMax = 9999;
            this._pklstAdditionalFeatures.UpDownMaxLength = 5;
            this._pklstAdditionalFeatures.UpDownMin = 0;
            this._pklstAdditionalFeatures.UpDownSecondColumnLeft = 358;
            this._pklstAdditionalFeatures.UpDownSecondColumnWidth = 42;
            this._pklstAdditionalFeatures.UpDownUseCommas = true;
            this._pklstAdditionalFeatures.UpDownWidth = 50;
            this._pklstAdditionalFeatures.UseSecondColumnProperties = false;
            this._pklstAdditionalFeatures.UseSystemColors = true;
            // 
            // AdditionalFeaturesSection
            // 
            this.Controls.Add(this._crdAdditionalFeatures);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AdditionalFeaturesSection";
            this.Size = new System.Drawing.Size(536, 140);
            this._crdAdditionalFeatures.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region LOAD / CLEAR
		// LoadData
		//
		public void LoadData()
		{
			using ( new WaitIndicator() )
			{
				// Keeps _pklstAdditionalFeatures_Changed from flagging the section as edited while
				// values are filled in.
				_onLoad = true;

				LoadAdditionalFeatureSystems();

				// Only set states on first loading to keep user from changing the page up on them.
				//
				if ( _onCreate )
				{
					SetButtonStates();
				}

				// Save off on screen indicator
				//
				_pXVData.PutUISectionSeen( (int) XVDataRes.XDR_UI_SECTION.XDR_UI_ADDL_FEATURES, true );

				if ( _pXVWrit.IsReadOnly )
				{
					SetEnabled( false );
				}
				else 
				{
					SetEnabled( true );
				}
  
				WireUpEvents();
 
				_onCreate = false;
				_onLoad   = false;
				// The designer sets MoreDetail to true, so on a normal load only non-empty rows
				// stay visible.
				if (_mrlsAdditionalFeatures.MoreDetail)
				{
					_pklstAdditionalFeatures.HideEmpty();
				}

                // The More/Less button stays enabled only when the picklist has rows it can
                // collapse; this overrides the true set by SetEnabled.
                _mrlsAdditionalFeatures.Enabled = _pklstAdditionalFeatures.CanCollapse() ;
			}
		}

		// LoadAdditionalFeatureSystems
		//
		private void LoadAdditionalFeatureSystems()
		{
			// Set flags to show buttons if there are non top five items.
			//
			this._showAdditionalFeaturesNonTopFive  = false;

            Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.AdditionalFeatures);
			ABSymbolTree3Doc pDoc   = _pXVData.EstData.Info.XpertVars;
			ABPairSet pairSet = new ABPairSet();
			int nQuests = questions.Count;
			// The filter scopes GetAnswer to this question section's tag; SaveAdditionalFeatures
			// builds the same filter so answers round-trip to the same place.
			XVData.CreateSectionFilter( pairSet, XVData.xvDataQuestSectTags[ (int) XVDataRes.ResQuestSection.AdditionalFeatures] );

			for ( int i = 0; i < nQuests; i++ )
			{
				// Get item data
				//
				bool 	showAlways;

				// The first five questions in list order are shown whatever their value; later
				// ones are shown only when non-empty or when the user expands the list.
				if ( i < 5 )
				{
					showAlways = true;
				}
				else
				{
					showAlways = false;
				}

                String tag = questions[i].Tag;
                String type = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
                String category = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Group, _pXVData.ProfileCode);
                ABPair pair = new ABPair(tag, 0);
				pDoc.GetAnswer(pairSet, pair);
				
				double newValue = pair.Answer.GetDouble();

				// Questions with no translated group use the overload without a category.
				if ( category.Length == 0 )
					PopulateAdditionalFeaturesPicklist(type, tag, newValue, showAlways);
				else
					PopulateAdditionalFeaturesPicklist(category, type, tag, newValue, showAlways);
			}
		}

		// ClearData
		//
		public void ClearData()
		{
			_pklstAdditionalFeatures.ClearPicklist();
		}
		#endregion
  
		#region HELPER METHODS
		// PopulateAdditionalFeaturesPicklist
		//
		private void PopulateAdditionalFeaturesPicklist(String category, String type, string tag,double newValue, bool showAlways)
		{
			_pklstAdditionalFeatures.AddPicklistItem(category, type, tag, newValue, showAlways);
			
			// Set flag of the top five
			//
			if ( showAlways == false )
			{
				// UpDownMin is 0 as designed, so any nonzero answer past the top five counts as
				// present.
				if ( newValue != (double)this._pklstAdditionalFeatures.UpDownMin )
				{
					_showAdditionalFeaturesNonTopFive = true;
				}
			}
		}

		// PopulateAdditionalFeaturesPicklist
		//
		private void PopulateAdditionalFeaturesPicklist(string desc, string tag,double newValue, bool showAlways)
		{
			_pklstAdditionalFeatures.AddPicklistItem(desc, tag, newValue, showAlways);
			
			// Set flag of the top five
			//
			if ( !showAlways )
			{
				if ( newValue != _pklstAdditionalFeatures.UpDownMin )
				{
					_showAdditionalFeaturesNonTopFive = true;
				}
			}
		}
		
		// SetButtonStates
		//
		private void SetButtonStates()
		{
			// Are there items in the additional features?
			//
			if (_showAdditionalFeaturesNonTopFive)
			{
				_mrlsAdditionalFeatures.SetButtonState(true);
			}
		}

		// Changed
		// Called when the new question is picked
		//
		private void _pklstAdditionalFeatures_Changed(object sender, PicklistChangedEventArgs e)
		{
			// Only real user changes after loading mark the section and the question's tag as
			// edited and flag the page as changed.
			if (!_onLoad)
			{
				_pXVData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.AdditionalFeatures, true);
				_pXVData.PutTagEditedForQuestionSection((int) XVDataRes.ResQuestSection.AdditionalFeatures, e.Tag, true); 
				SetChanged();
			}

            // Button availability is re-evaluated on every change, because a new value can change
            // whether the list can collapse.
            _mrlsAdditionalFeatures.Enabled = _pklstAdditionalFeatures.CanCollapse();
		}



		// WireUpEvents
		//
		private void WireUpEvents()
		{
            _pklstAdditionalFeatures.PicklistChanged += new PicklistChangedEventHandler(_pklstAdditionalFeatures_Changed);
		}
        
		// SetChanged
		//
		private void SetChanged()
		{
			_pXVWrit.SetChanged(true);

            // Set that the quality points need to be recalculated because of a change in the AdditionalFeatures Section.
            //
            _pXVData.ShouldCalculateQualityPoints = true;  
		}

		// SaveData
		//
		public void SaveData(bool clearPicklists)
		{
			using ( new WaitIndicator() )
			{
				SaveAdditionalFeatures(clearPicklists);
			}
		}
		// SaveAdditionalFeatures
		//
		// Save AdditionalFeaturesSection Picklist
		//
		private void SaveAdditionalFeatures(bool clearPicklists)
		{
            Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.AdditionalFeatures);
			ABSymbolTree3Doc	pDoc = _pXVData.EstData.Info.XpertVars;
			ABPairSet pairSet = new ABPairSet();
			int nQuests = questions.Count;
            XVData.CreateSectionFilter(pairSet, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.AdditionalFeatures]);

			for ( int i = 0; i < nQuests; i++ )
			{
				// Get item data
				//
                string tag = questions[i].Tag;

				// Values are read back as ints by question tag, so each answer is written for
				// every question in the section, not only the changed ones.
				int newValue =  _pklstAdditionalFeatures.GetValueByKey(tag);
				ABPair pPair = new ABPair(tag, newValue);

                // Save Data
                pDoc.SaveAnswer(pairSet, pPair);
			}
			// Clearing happens only after all answers are written, since the loop reads its values
			// from the picklist.
			if (clearPicklists)
			{
				_pklstAdditionalFeatures.ClearPicklist();
			}
		}

		// SetFocus
		//
		public void SetFocus()
		{
			_pklstAdditionalFeatures.Focus();
		}

		// SetFocusControl
		//
		public void SetFocusControl()
		{
			String pName = _pXVWrit.GetFocusControlName();
			Control pControl = null;
			// This assumes the control's only direct child is the card; it is copied out and its
			// direct children are searched.
			Control [] pContainer = new Control [1];
			Controls.CopyTo(pContainer, 0);
			
			Control pSection = pContainer[0];

			// Loop through all of the controls to find the right control
			//
			Control [] pControls = new Control[pSection.Controls.Count];
			int nControls = pSection.Controls.Count;
			pSection.Controls.CopyTo(pControls, 0);

			for (int i = 0; i < nControls; i++)
			{
				pControl = pControls[i];
				string controlName = pControl.Name;

				// Only the card's direct children are matched by name; if none matches, focus is
				// left unchanged.
				if (controlName == pName)
				{
					pControl.Focus();
					return;
				}
			}
		}
        #endregion
    }
}
