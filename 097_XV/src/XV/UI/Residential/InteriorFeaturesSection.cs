/*
 * A WinForms user control that shows the residential interior-feature questions as one picklist
 * inside a card, loads their current answers from the estimate's symbol tree and writes picked
 * values back. Initialize must run before LoadData or SaveData, because both use the data and
 * writer objects it stores. LoadData raises the _onLoad flag so that change events fired while
 * filling the picklist are not recorded as edits. User edits mark the section and tag as edited,
 * flag the writer as changed and ask for quality points to be recalculated. Picklist size changes
 * resize the card and the control before being passed to listeners, and focus events record this
 * section and the focused control's name so SetFocusControl can restore focus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using XV;

namespace XV.UI.Residential
{
   /// <summary>
	/// Summary description for InteriorFeaturesSection.
	/// </summary>
   public class InteriorFeaturesSection : System.Windows.Forms.UserControl
   {
      // Constants for sizing
      private const int SPACE_BETWEEN_CONTROLS = 4;

      #region Private Members
      // Private members for passed-in objects
      private XVDataRes _pXVData;
		private XVWriterRes _pXVWrit;

      /// <summary>
      /// True only while LoadData runs; the change handlers check it and skip edit tracking, so
      /// values set during loading do not count as user edits.
      /// </summary>
      private bool _onLoad;

      private System.ComponentModel.Container components = null;
      #endregion

      #region Event Members

      /// <summary>
      /// Raised after AdjustHeights has resized the card and the control, so a listener sees the
      /// final size.
      /// </summary>
      public event EventHandler InteriorFeaturesSizeChangedEvent;

      #endregion
      #region Picklists

      private Core.UI.Card _crdInteriorFeatures;
      /// <summary>
      /// Items are keyed by question tag; SaveInteriorFeatures and the item handlers read values
      /// and tags back through that key.
      /// </summary>
      public global::Core.UI.Picklist _pklstInteriorFeatures;

      #endregion

      #region Constructor - Dispose

      public InteriorFeaturesSection()
		{
			// This call is required by the Windows.Forms Designer.
			//
			// Do not remove!!!
         //
         SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
         SetStyle( ControlStyles.UserPaint, true );
         SetStyle( ControlStyles.AllPaintingInWmPaint, true );
         InitializeComponent();

         // Runs after InitializeComponent so the designer-created card and picklist exist when it
         // is applied.
         Core.UI.LanguageReplacer.Replace( this );
		}

      public void Initialize( XVDataRes xvData, XVWriterRes xvWrit )
      {
         _pXVData = xvData;
         _pXVWrit = xvWrit;

         _pklstInteriorFeatures.SizeChanged += new EventHandler( InteriorFeaturesSizeChanged );
         // The picklist's GotFocus has two handlers: this one records the section as the writer's
         // focus section, and the one added in WireUpEventHandlers records the control name.
         _pklstInteriorFeatures.GotFocus += new EventHandler( PicklistInteriorFeaturesGotFocus );
      }

      private void PicklistInteriorFeaturesGotFocus( object sender, EventArgs e )
      {
         this.InteriorFeaturesSectionGotFocus( sender, e );
      }

      public void SetEnabled( bool enabled )
      {
         _pklstInteriorFeatures.Enabled = enabled;
      }

      private void OnInteriorFeaturesSizeChanged()
      {
         // The delegate is copied to a local so a subscriber removed between the null check and
         // the call cannot cause a null reference.
         EventHandler handler = this.InteriorFeaturesSizeChangedEvent;
         if( handler != null )
         {
            handler( this, new EventArgs() );
         }
      }

      private void InteriorFeaturesSizeChanged( object sender, EventArgs e )
      {
         // Heights are adjusted before the event is raised so listeners see the new size.
         AdjustHeights();

         OnInteriorFeaturesSizeChanged();
      }

      public void AdjustHeights()
      {
         // With the designer values the picklist sits at y 24 with height 72, so Bottom is 96 and
         // the card height becomes 100; the card at y 4 then ends at 104, giving a control height
         // of 108 and a width of 536 + 4 = 540.
         _crdInteriorFeatures.Height = _pklstInteriorFeatures.Bottom + SPACE_BETWEEN_CONTROLS ;
         this.Height = _crdInteriorFeatures.Bottom + SPACE_BETWEEN_CONTROLS;
         this.Width = _pklstInteriorFeatures.Width + SPACE_BETWEEN_CONTROLS;
      }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

      private void InitializeComponent()
      {
         this._crdInteriorFeatures = new Core.UI.Card();
         this._pklstInteriorFeatures = new Core.UI.Picklist();
         this._crdInteriorFeatures.SuspendLayout();
         this.SuspendLayout();
         // 
         // _crdInteriorFeatures
         // 
         this._crdInteriorFeatures.AutoAdjustHeight = false;
         this._crdInteriorFeatures.CardBackColor = Color.White;
         this._crdInteriorFeatures.CardForeColor = Color.Empty;
         this._crdInteriorFeatures.Collapsible = false;
         this._crdInteriorFeatures.Controls.Add( this._pklstInteriorFeatures );
         this._crdInteriorFeatures.Dock = System.Windows.Forms.DockStyle.Top;
         this._crdInteriorFeatures.Location = new System.Drawing.Point( 0, 4 );
         this._crdInteriorFeatures.MaximumHeight = 0;
         this._crdInteriorFeatures.Name = "_crdInteriorFeatures";
         this._crdInteriorFeatures.Size = new System.Drawing.Size( 572, 104 );
         this._crdInteriorFeatures.SizingMethod = Core.UI.CardSizingMethod.SizeToControlsHeight;
         this._crdInteriorFeatures.State = Core.UI.CardState.Expanded;
         this._crdInteriorFeatures.TabIndex = 8;
         this._crdInteriorFeatures.TabStop = false;
         this._crdInteriorFeatures.Text = "Interior Features";
         this._crdInteriorFeatures.UseSystemColors = true;
         // 
         // _pklstInteriorFeatures
         // 
         this._pklstInteriorFeatures.AddRemoveButton = true;
         this._pklstInteriorFeatures.AddRemoveLeft = 812;
         this._pklstInteriorFeatures.AddRemoveSecondColumnLeft = 426;
         this._pklstInteriorFeatures.AllowPast100 = false;
         this._pklstInteriorFeatures.AlternatingBackColor = System.Drawing.SystemColors.Control;
         this._pklstInteriorFeatures.BackColor = Color.FromArgb( ((System.Byte)(246)), ((System.Byte)(242)), ((System.Byte)(225)) );
         this._pklstInteriorFeatures.CheckBox = true;
         this._pklstInteriorFeatures.CheckBoxLeft = 10;
         this._pklstInteriorFeatures.CheckBoxSecondColumnWidth = 152;
         this._pklstInteriorFeatures.CheckBoxWidth = 500;
         this._pklstInteriorFeatures.ComboBox = true;
         this._pklstInteriorFeatures.ComboBoxLeft = 525;
         this._pklstInteriorFeatures.ComboBoxSecondColumnLeft = 172;
         this._pklstInteriorFeatures.ComboBoxSecondColumnWidth = 152;
         this._pklstInteriorFeatures.ComboBoxWidth = 250;
         this._pklstInteriorFeatures.DistributePercentsOverGroupsOnly = false;
         this._pklstInteriorFeatures.Location = new System.Drawing.Point( 1, 24 );
         this._pklstInteriorFeatures.Name = "_pklstInteriorFeatures";
         this._pklstInteriorFeatures.NumberOfPicklistItems = 0;
         this._pklstInteriorFeatures.OneColumn = true;
         this._pklstInteriorFeatures.Percent = false;
         this._pklstInteriorFeatures.PercentSignSecondColumnLeft = 400;
         this._pklstInteriorFeatures.PicklistItemHeight = 23;
         this._pklstInteriorFeatures.SecondColumnLeft = 0;
         this._pklstInteriorFeatures.ShowErrorIcons = false;
         this._pklstInteriorFeatures.Size = new System.Drawing.Size( 536, 72 );
         this._pklstInteriorFeatures.SuspendColumnProperties = false;
         this._pklstInteriorFeatures.SuspendTotalLabelsVisibilites = false;
         this._pklstInteriorFeatures.TabIndex = 0;
         this._pklstInteriorFeatures.UpDown = true;
         this._pklstInteriorFeatures.UpDownDecrement = 1;
         this._pklstInteriorFeatures.UpDownIncrement = 1;
         this._pklstInteriorFeatures.UpDownLeft = 790;
         this._pklstInteriorFeatures.UpDownMax = 100;
         this._pklstInteriorFeatures.UpDownMin = 0;
         this._pklstInteriorFeatures.UpDownSecondColumnLeft = 358;
         this._pklstInteriorFeatures.UpDownSecondColumnWidth = 42;
         this._pklstInteriorFeatures.UpDownWidth = 42;
         this._pklstInteriorFeatures.UseSecondColumnProperties = false;
         this._pklstInteriorFeatures.UseSystemColors = true;
         // 
         // InteriorFeaturesSection
         // 
         this.Controls.Add( this._crdInteriorFeatures );
         this.DockPadding.Bottom = 4;
         this.DockPadding.Top = 4;
         this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)) );
         this.Name = "InteriorFeaturesSection";
         this.Size = new System.Drawing.Size( 572, 112 );
         this._crdInteriorFeatures.ResumeLayout( false );
         this.ResumeLayout( false );

      }
      #endregion

      #region Events

      protected override void OnCreateControl()
      {
         base.OnCreateControl();

         // Handlers are attached when the control is created rather than in the constructor.
         WireUpEventHandlers();
      }

      private void WireUpEventHandlers()
      {
         _pklstInteriorFeatures.PicklistChanged += new Core.UI.PicklistChangedEventHandler(_pklstInteriorFeatures_Changed);
         _pklstInteriorFeatures.GotFocus += new EventHandler( _pklstInteriorFeatures_GotFocus );
      }

      private void _pklstInteriorFeatures_Changed( object sender, Core.UI.PicklistChangedEventArgs e )
      {
         if( !_onLoad )
         {
            // Marks the whole section and the specific tag as edited, then flags the writer as
            // changed.
            _pXVData.PutQuestionSectionEdited( (int) XVDataRes.ResQuestSection.InteriorFeatures, true );
            _pXVData.PutTagEditedForQuestionSection( (int) XVDataRes.ResQuestSection.InteriorFeatures, e.Tag, true );
            SetChanged();
         }
      }

      private void InteriorFeaturesSectionGotFocus( object sender, System.EventArgs e )
      {
         // The writer can suspend focus-section tracking; the flag is cleared after every focus
         // event, so a suspension covers only the next one.
         if( !_pXVWrit.GetSuspendSettingFocusSection() )
         {
            _pXVWrit.FocusSection = this;
         }

         _pXVWrit.PutSuspendSettingFocusSection( false );
      }

      private void _pklstInteriorFeatures_GotFocus( object sender, EventArgs e )
      {
         // The sender is the picklist, so the stored name is the one SetFocusControl later matches
         // among the card's children.
         _pXVWrit.PutFocusControlName( ((Control)sender).Name );
      }

      private void SetChanged()
      {
         _pXVWrit.SetChanged( true );
         _pXVData.ShouldCalculateQualityPoints = true;
      }
      #endregion

      public void LoadData()
      {
         // Set before items are added so PicklistChanged and item value events raised by loading
         // are ignored.
         _onLoad = true;

         using( new Core.Sys.WaitIndicator() )
         {
            LoadInteriorFeatures();

            // A read-only writer disables the picklist; otherwise it is enabled again, which
            // undoes an earlier read-only load.
            if( _pXVWrit.IsReadOnly )
            {
               SetEnabled( false );
            }
            else
            {
               SetEnabled( true );
            }

            // Item events can only be wired after LoadInteriorFeatures has created the items.
            WireEventsForInteriorFeaturePicklistItems();

            _pXVData.PutUISectionSeen( (int) XVDataRes.XDR_UI_SECTION.XDR_UI_INTERIOR_FEATURES, true );

            // Changing the height raises SizeChanged, which runs AdjustHeights and the
            // size-changed event, so the card and its parent fit the newly filled picklist.
            _pklstInteriorFeatures.Height += 1;
         }

         _onLoad = false;
      }

      public void ClearData()
      {
         _pklstInteriorFeatures.ClearPicklist();
      }

      private void LoadInteriorFeatures()
      {
         // Get questions in section with culling.
         string codes = _pXVData.GetQuestionSectionTag( (int) XVDataRes.ResQuestSection.InteriorFeatures );
         // Fills the section's questions from the item hierarchy before GetQuestions reads them;
         // codes is passed by reference so the call can replace it.
         _pXVData.FillQuestionsForQuestionSectionFromItemHierarchy( _pXVWrit.GetEDPL().PL, ref codes );

         Questions questions = _pXVData.GetQuestions( (int) XVDataRes.ResQuestSection.InteriorFeatures, true );

         Core.Sys.ABSymbolTree3Doc sTree3Doc = _pXVData.EstData.Info.XpertVars;
         Core.Sys.ABPairSet sPairSet = new Core.Sys.ABPairSet();

         int questionCount = questions.Count;
         // The section filter is built once and reused for every answer lookup.
         XVDataRes.CreateSectionFilter( sPairSet, XVDataRes.xvDataQuestSectTags[ (int) XVDataRes.ResQuestSection.InteriorFeatures ] );
         for( int index = 0; index < questionCount; ++index )
         {
            bool showAlways = true; // No culling of questions - pass true.

            double questionValue = 0;
            string questionTag = questions[ index ].Tag;
            string questionValueDesc = _pXVWrit.Translator.IHEldaVioRealToDisp( questions[ index ].Desc, _pXVData.ProfileCode );
            string questionGroupDesc = _pXVWrit.Translator.IHEldaVioRealToDisp( questions[ index ].Group, _pXVData.ProfileCode );

            // The pair starts with value 0; GetAnswer fills its Answer, which is then read as a
            // double.
            Core.Sys.ABPair sPair = new Core.Sys.ABPair( questionTag, 0 );
            sTree3Doc.GetAnswer( sPairSet, sPair );
            questionValue = sPair.Answer.GetDouble();

            // A question with no group description becomes a single-level item; otherwise the
            // group is the category and the description the type.
            if( questionGroupDesc.Length == 0 )
            {
               PopulateInteriorFeaturesPicklist( questionValueDesc, questionTag, questionValue, showAlways );
            }
            else
            {
               PopulateInteriorFeaturesPicklist( questionGroupDesc, questionValueDesc, questionTag, questionValue, showAlways );
            }
         }

         // Totals are computed only after every item has been added.
         _pklstInteriorFeatures.SetTotalPercent();
      }

      private void PopulateInteriorFeaturesPicklist( string desc, string tag, double newValue, bool showAlways )
      {
         _pklstInteriorFeatures.AddPicklistItem( desc, tag, newValue, showAlways );
      }

      private void PopulateInteriorFeaturesPicklist( string category, string type, string tag, double newValue, bool showAlways )
      {
         _pklstInteriorFeatures.AddPicklistItem( category, type, tag, newValue, showAlways );
      }

      private void WireEventsForInteriorFeaturePicklistItems()
      {
         // The loop indexes this snapshot but is bounded by the live list's Count, so the two must
         // match during the loop.
         Core.UI.PicklistItem[] picklistItems = _pklstInteriorFeatures._picklistItemList.ToArray();

         for( int index = 0; index < _pklstInteriorFeatures._picklistItemList.Count; ++index )
         {
            Core.UI.PicklistItem pklstItem = picklistItems[ index ];
            pklstItem.NumericUpDownValueChanged += new Core.UI.UpDownValueChangedEventHandler( _pklstInteriorFeatures_ItemChanged );
            pklstItem.AddRemoveClicked += new Core.UI.AddRemoveClickedEventHandler( _pklstInteriorFeatures_AddRemoveClicked );
         }
      }

      private void _pklstInteriorFeatures_ItemChanged( object sender, EventArgs e )
      {
         // Only the per-tag edit flag is set here; unlike PicklistChanged, this path does not call
         // SetChanged.
         if( !_onLoad )
         {
            Core.UI.PicklistItem pklstItem = (Core.UI.PicklistItem) sender;
            string tag = "";
            tag = Core.UI.Picklist.GetKeyByPicklistItem( pklstItem );

            _pXVData.PutTagEditedForQuestionSection( (int) XVDataRes.ResQuestSection.InteriorFeatures, tag, true );
         }
      }

      private void _pklstInteriorFeatures_AddRemoveClicked( object sender, EventArgs e )
      {
         // Add and remove can change the item list, so handlers are first removed from every
         // current item and then rewired, leaving each item with one subscription; removal with
         // new delegate instances works because delegates compare by target and method.
         Core.UI.PicklistItem[] picklistItems = _pklstInteriorFeatures._picklistItemList.ToArray();

         for( int index = 0; index < _pklstInteriorFeatures._picklistItemList.Count; ++index )
         {
            Core.UI.PicklistItem pklstItem = picklistItems[ index ];
            pklstItem.NumericUpDownValueChanged -= new Core.UI.UpDownValueChangedEventHandler( _pklstInteriorFeatures_ItemChanged );
            pklstItem.AddRemoveClicked -= new Core.UI.AddRemoveClickedEventHandler( _pklstInteriorFeatures_AddRemoveClicked );
         }

         WireEventsForInteriorFeaturePicklistItems();
      }

      public void SaveData( bool clearPicklists )
      {
         using( new Core.Sys.WaitIndicator() )
         {
            SaveInteriorFeatures( clearPicklists );
         }
      }

      private void SaveInteriorFeatures( bool clearPicklists )
      {
			Questions questions = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.InteriorFeatures, true);
			Core.Sys.ABSymbolTree3Doc sTree3Doc = _pXVData.EstData.Info.XpertVars;
			Core.Sys.ABPairSet sPairSet = new Core.Sys.ABPairSet();

			int questionCount = questions.Count;
			XVDataRes.CreateSectionFilter( sPairSet, XVDataRes.xvDataQuestSectTags[ (int) XVDataRes.ResQuestSection.InteriorFeatures ] );
			for( int index = 0; index < questionCount; ++index )
			{
				string questionTag = questions[ index ].Tag;
				// The picked value is read as an int, so the answer is saved as an integer even
				// though loading read it as a double.
				int pickedValue = _pklstInteriorFeatures.GetValueByKey( questionTag );
				Core.Sys.ABPair sPair = new Core.Sys.ABPair( questionTag, (object)pickedValue );
				sTree3Doc.SaveAnswer( sPairSet, sPair );
			}

			// Clearing happens only after every answer has been saved.
			if( clearPicklists )
			{
				_pklstInteriorFeatures.ClearPicklist();
			}
      }

      public void SetFocus()
      {
         _pklstInteriorFeatures.Focus();
      }

      public void SetFocusControl()
      {
         string controlName = _pXVWrit.GetFocusControlName();

         Control ctrl = null;
         Control[] sctrl = new Control[ 1 ];
         // CopyTo into a one-element array assumes the control has exactly one child, the card
         // added in InitializeComponent.
         this.Controls.CopyTo( sctrl, 0 );
         Control sect = sctrl[ 0 ];
         int countCtrl0 = sect.Controls.Count;
         Control[] ctrlArray = new Control[ countCtrl0 ];

         sect.Controls.CopyTo( ctrlArray, 0 );
         // The first child of the card whose name equals the stored name gets focus; with no
         // match, focus stays where it is.
         for( int index = 0; index < countCtrl0; ++index )
         {
            ctrl = ctrlArray[ index ];
            string name = ctrl.Name;
            switch( name )
            {
               default:
                  if( name == controlName )
                  {
                     ctrl.Focus();
                     return;
                  }
                  break;
            }
         }
      }
   }
}
