/*
 * Builds and runs the property overview input card. The card is a user control whose panels hold
 * year built, square footage, quality, usage or coverage type, style, stories, attic percentage
 * and site access inputs. Initialize binds an XVData model and an XVWriter host and must run
 * before layout, enablement or validation, since those read both. Change handlers mark the host
 * changed unless _onLoad is set, and recheck year and square footage. Errors appear through two
 * ErrorProviders once the results page was seen or _firstTime is cleared. ArrangeControls stacks
 * the visible panels and resizes the control, and ValidatePage collects the same checks into a
 * PageErrorInfo.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WinForms;
using Core.Sys;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.UI.Writer;
using Ixrerio.UI.Global;
using Ixrerio.Data.XV;

namespace XV.UI
{
	/// <summary>
	/// Summary description for PropertyOverviewSection.
	/// </summary>
	public class PropertyOverviewSection : UserControl
	{
		#region Constants
		protected const int WIDTH_DIFFERENCE = 2;
		protected const int LABEL_OFFSET = 3;
		protected const int HEIGHT_DIFF_CONTROLS = 3;
		/// <summary>
		/// Image indexes into _imageListOQW passed to SetOQWIcon: WIZARD_OFF on mouse leave,
		/// WIZARD_ON on mouse enter.
		/// </summary>
		protected const int WIZARD_OFF = 0;
		protected const int WIZARD_ON = 1;
		/// <summary>
		/// Pixels added below the lowest visible panel when ArrangeControls sets Height.
		/// </summary>
		protected const int HEIGHT_PAD = 8;
		#endregion

		#region DataMembers
		public event		EventHandler PropertyOverviewSectionGotFocus;
		public event		EventHandler StyleIndexChanged;
		public event		EventHandler ProfileIndexChanged;
		public int			_warningYear;

		public Card			_crdPropertyOverview;
        /// <summary>
        /// When true, ArrangeControls hides the attic percentage row even if a listed profile is
        /// selected.
        /// </summary>
        protected bool 		_condoStyleSelected;
        protected bool 		_allowUserDefinedOverallQuality;
        /// <summary>
        /// Set by AdjustForProfiles when the profile combo text equals one of the given strings;
        /// with _condoStyleSelected clear it shows the attic row.
        /// </summary>
        protected bool 		_halfStorySelected;
		/// <summary>
		/// Set true by Initialize; while true and the results page is unseen, handlers and
		/// ValidatePage hold back error icons, though ValidatePage still records the errors.
		/// </summary>
		protected bool 		_firstTime;
        protected bool		_initialized;
        /// <summary>
        /// When set, change handlers and SetChanged skip marking the host changed, so filling
        /// controls from code does not count as an edit.
        /// </summary>
        protected bool		_onLoad;

        private XVData		_pXVData;
        private XVWriter	_pXVWrit;

		/// <summary>
		/// Lets the old-house warning show on the next focus exit; Initialize and each user edit of
		/// the year set it back to true.
		/// </summary>
		protected bool 		_showYearWarning;
		protected System.Windows.Forms.Label _lblPercentSignHalfStory;
		protected Label _lblPercentHalfStoryFinished;
		public ComboBox _cmbQuality;
		protected Label _lblSquareFootageD;
		protected ComboBox _cmbUsage;
		protected ComboBox _cmbProfile;
		public ImageList _imageListOQW;
		public PictureBox _picBoxOQW;
        public PictureBox _picBoxErrorAdditions;
        protected LinkLabel _lnkLblAdditions;
        protected ComboBox _cmbStyle;
        protected EmphasisLabel _lblQuality;
        protected EmphasisLabel _lblUsage;
        protected EmphasisLabel _lblStyle;
        protected EmphasisLabel _lblProfile;
        protected EmphasisLabel _lblSquareFootage;
        protected EmphasisLabel _lblYearBuilt;
        protected EmphasisLabel _lblSiteAccess;
        protected AsymSpinner2 _upDownYearBuilt;
        protected AsymSpinner2 _upDownPercentHalfStoryFinished;
        protected Label _lblExampleYear;
        public ErrorProvider _epYearBuilt;
        public ErrorProvider _epSF;
        private ToolTip _oqwToolTip;
        protected System.Windows.Forms.Panel _pnlUsage;
        protected EmphasisLabel _lblCoverageType;
        protected ComboBox _cmbCoverageType;
        protected Panel _pnlCoverageType;
        protected Panel _pnlQuality;
        protected Panel _pnlStories;
        protected Panel _pnlHalfStoryPercent;
        protected Panel _pnlSquareFeet;
        private Panel _pnlStyle;
        private Panel _pnlYearBuilt;
        protected CalcBox _calcBoxSF;
        protected System.Windows.Forms.Panel _pnlSiteAccess;
        protected ComboBox _cmbSiteAccess;
        protected System.Windows.Forms.LinkLabel _lnkLblSquareFootageDetail;
        protected System.Windows.Forms.Panel _pnlSFDetailEdit;
        protected System.Windows.Forms.Label _lblSFDetailWindow;
        protected System.Windows.Forms.LinkLabel _lnkLblEditSFDetail;
        protected System.Windows.Forms.Label _lblAsteriskDesc;
        protected System.Windows.Forms.Label _lblAtticAsterisk;
        protected System.Windows.Forms.Label _lblSFAsterisk;

        /// <summary>
        /// Profile texts handed to AdjustForProfiles by the handlers here; a match against the
        /// profile combo text shows the attic row.
        /// </summary>
        protected static string[] _profiles = new string[] {"", "", ""};

		System.ComponentModel.IContainer components;

		#endregion

		/// <summary>
		/// Localized unknown entry that FillQualities strips from the quality list.
		/// </summary>
		protected static string UNKNOWN_STRING
		{
			get
			{
				return XVRS.UNKNOWN;
			}
		}

		/// <summary>
		/// Turns on double buffering with all painting in WM_PAINT, builds the designer controls,
		/// then runs LanguageReplacer over the finished tree; no data is bound until Initialize.
		/// </summary>
		public PropertyOverviewSection()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();

			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Binds model and host and resets _firstTime and _showYearWarning. The quality choice runs
		/// the first ArrangeControls, so both fields must be set before it. Focus relays added here
		/// feed OnPropertyOverviewSectionGotFocus, and error icons sit left of their inputs.
		/// </summary>
		public void Initialize(XVData xvData, XVWriter xvWrit)
		{
			_pXVData = xvData;
			_pXVWrit = xvWrit;
			_firstTime = true;
			_showYearWarning = true;

			// Site access applies only when the host reports residential; ArrangeControls reads
			// the same flag for layout.
			_pnlSiteAccess.Visible = _pXVWrit.IsResidential;

            // Condo uses the same override points for both residential and commercial pages
            if ((_pXVData.IsResidential && _pXVData.Settings.ResAllowUserDefinedOverallQuality) || _pXVData.IsCondoBWI)
			{
				AllowUserDefinedOverallQuality(true); // Show OQW
			}
			else
			{
				AllowUserDefinedOverallQuality(false);  // Hide OQW
			}

			// Replaces the designer's fixed spinner maximum with the current year.
			SetMaxYear();

			_cmbProfile.GotFocus += new EventHandler(ProfileGotFocus);
			_cmbQuality.GotFocus += new EventHandler(QualityGotFocus);
			_cmbUsage.GotFocus += new EventHandler(UsageGotFocus);
			_cmbStyle.GotFocus += new EventHandler(StyleGotFocus);
			_upDownPercentHalfStoryFinished.GotFocus += new EventHandler(PercentHalfStoryGotFocus);
			_calcBoxSF.GotFocus += new EventHandler(SquareFootageGotFocus);
			_upDownYearBuilt.GotFocus += new EventHandler(YearBuiltGotFocus);
			_epYearBuilt.SetIconAlignment(_upDownYearBuilt, ErrorIconAlignment.MiddleLeft);
			_epSF.SetIconAlignment(_calcBoxSF, ErrorIconAlignment.MiddleLeft);

			_oqwToolTip.SetToolTip(_picBoxOQW, XVRS.QUALITY_WIZARD);

			InitializeEmphasisLabels();

			InitializeSFDetailLink();
		}

		/// <summary>
		/// Outside residential and condo data the detail link is removed from its panel rather than
		/// hidden, which also takes it out of layout and tab order.
		/// </summary>
		private void InitializeSFDetailLink()
		{
			bool usesSFDetailItems = (_pXVData.IsResidential || _pXVData.IsCondoBWI);
	
			if (!usesSFDetailItems)
			{
				_pnlSquareFeet.Controls.Remove(_lnkLblSquareFootageDetail);
			}
		}

		/// <summary>
		/// Prepares rich-text rendering for every emphasis label; an EmphasisLabel added to the
		/// card would need its own call here.
		/// </summary>
		private void InitializeEmphasisLabels()
		{
			_lblQuality.InitializeRichTextBox();
			_lblUsage.InitializeRichTextBox();
			_lblStyle.InitializeRichTextBox();
			_lblProfile.InitializeRichTextBox();
			_lblSquareFootage.InitializeRichTextBox();
			_lblYearBuilt.InitializeRichTextBox();
			_lblCoverageType.InitializeRichTextBox();
			_lblSiteAccess.InitializeRichTextBox();
		}


		/// <summary>
		/// Stores the flag that ArrangeControls reads for the quality panel. It also toggles that
		/// row's label, combo and wizard icon, then lays out again at once.
		/// </summary>
		public void AllowUserDefinedOverallQuality(bool allow)
		{
			_allowUserDefinedOverallQuality = allow;

			_lblQuality.Visible = allow;
			_cmbQuality.Visible = allow;
			_picBoxOQW.Visible = allow;

			ArrangeControls();
		}

		/// <summary>
		/// Uses the local clock's year, so years after the current one cannot be spun to.
		/// </summary>
		public void SetMaxYear()
		{
			System.DateTime curDate = System.DateTime.Now;

			int maxyear = curDate.Year;
			_upDownYearBuilt.MaxValue = maxyear;
		}


		/// <summary>
		/// Compares the profile combo text against every entry and sets _halfStorySelected on any
		/// exact match, then relays out. An empty array leaves it false. Example: text equal to
		/// profiles[1] sets true, and the attic row appears unless a condo style is selected.
		/// </summary>
		public void AdjustForProfiles(string[] profiles)
		{
			bool found = false;
			for(int cc = 0; cc < profiles.Length; cc++)
			{
				if(_cmbProfile.Text == profiles.GetValue(cc).ToString())
					found = true;
			}

			_halfStorySelected = found;

			ArrangeControls();
		}

		/// <summary>
		/// Releases the previous bitmap before assigning the next, so repeated hovering does not
		/// pile up images.
		/// </summary>
		public void SetOQWIcon(int index)
		{
			if (_picBoxOQW.Image != null)
				_picBoxOQW.Image.Dispose();

			_picBoxOQW.Image = _imageListOQW.Images[index];	
		}

		/// <summary>
		/// Enables or disables all inputs together. Square footage and attic go through
		/// HandleSFDetailEnabledCustomizations, which can keep them disabled even when enabled is
		/// true. The additions link stays enabled either way.
		/// </summary>
		public void SetEnabled (bool enabled)
		{
			_cmbProfile.Enabled = enabled;
			_cmbQuality.Enabled = enabled;
			_cmbStyle.Enabled = enabled;
			_cmbUsage.Enabled = enabled;

			_picBoxOQW.Enabled = enabled;
			_cmbSiteAccess.Enabled = enabled;
			HandleSFDetailEnabledCustomizations(enabled);

			_upDownYearBuilt.Enabled = enabled;
			_cmbCoverageType.Enabled = enabled;

			_lnkLblAdditions.Enabled = true;
		}

		/// <summary>
		/// Existing detail rows lock the total and attic inputs, mark them with asterisks and show
		/// the edit hint. Example: enabled with two rows, one an attic, disables both with
		/// asterisks and shows the hint. Disabled with no rows disables both, with no asterisks and
		/// no hint.
		/// </summary>
		private void HandleSFDetailEnabledCustomizations(bool enabled)
		{
			_pnlSFDetailEdit.Enabled = enabled;
			bool sfDetailItemsExist = (_pXVData.NewXVDoc.XVSqFtDetails.Count > 0);

		    bool canEnableSquareFootage = enabled && IsOkToEnableSquareFootage();
			bool showSFAsterisk = !canEnableSquareFootage && sfDetailItemsExist;
			_calcBoxSF.Enabled = canEnableSquareFootage;
			_lblSFAsterisk.Visible = showSFAsterisk;

			bool canEnableAttic = enabled && IsOkToEnableAttic();
			bool showAtticAsterisk = !canEnableAttic && sfDetailItemsExist;
			_upDownPercentHalfStoryFinished.Enabled = canEnableAttic;
			_lblAtticAsterisk.Visible = showAtticAsterisk;

			_pnlSFDetailEdit.Visible = showSFAsterisk || showAtticAsterisk;
		}

		/// <summary>
		/// Non-residential data or no detail rows leave the attic spinner editable. Otherwise it is
		/// editable unless exactly one attic row exists, so zero or two attics allow editing and
		/// one does not.
		/// </summary>
		private bool IsOkToEnableAttic()
		{
			XVDataRes resData = _pXVData as XVDataRes;
			if (resData == null)
			{
				return true;
			}

			XVSqFtDetailsDoc sfDetails = resData.NewXVDoc.XVSqFtDetails;
			if (sfDetails.Count == 0)
			{
				return true;
			}

			List<XVSqFtDetailDoc> attics = XVData.GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Attic);
			return (attics.Count != 1);
		}

		/// <summary>
		/// Total square footage is editable for non-residential data or when there are no detail
		/// rows; any detail row locks it.
		/// </summary>
		private bool IsOkToEnableSquareFootage()
		{
			XVDataRes resData = _pXVData as XVDataRes;
			if (resData == null)
			{
				return true;
			}

			return (resData.NewXVDoc.XVSqFtDetails.Count == 0);
		}

		/// <summary>
		/// Removes the unknown entry and, if that left nothing selected, selects the first item;
		/// with no unknown entry the list is untouched.
		/// </summary>
		protected void FillQualities()
		{
			if (_cmbQuality.Items.Contains(UNKNOWN_STRING))
			{
				_cmbQuality.Items.Remove(UNKNOWN_STRING);

				if (_cmbQuality.SelectedIndex < 0)
				{
					_cmbQuality.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Stacks rows by a running top that starts at the quality panel: quality if shown, usage
		/// and coverage in one slot, style, stories, then the optional attic row. Site access and
		/// the detail hint share the last slot side by side. Height is the bottom of the lowest row
		/// plus HEIGHT_PAD; year and square-feet panels stay put.
		/// </summary>
		protected void ArrangeControls()
		{
			bool showOQW = _allowUserDefinedOverallQuality;
            bool showPercentAtticFin = (!_condoStyleSelected && _halfStorySelected);
			bool showSiteAccess = _pXVWrit.IsResidential;
			bool showSFDetailEdit = (_pXVData.NewXVDoc.XVSqFtDetails.Count > 0);

            // Example with designer sizes (quality top 92, rows 24 high), quality and attic shown,
            // residential: usage 116, style 140, stories 164, attic 188, site access 212, Height
            // 236 + 8 = 244. With quality hidden everything moves up 24.
            int currentTop = _pnlQuality.Top;
			_pnlQuality.Visible = showOQW;
			if (showOQW)
			{
				currentTop += _pnlQuality.Height;
			}

            // Usage and coverage type get the same top and overlap if both are visible; only
            // usage's height advances the total.
            _pnlUsage.Top = currentTop;
			_pnlCoverageType.Top = currentTop;
			currentTop += _pnlUsage.Height;
			
			_pnlStyle.Top = currentTop;

			currentTop += _pnlStyle.Height;


			_pnlStories.Top = currentTop;
			currentTop += _pnlStories.Height;


			// The attic row takes the slot after stories only when shown; otherwise site access or
			// the hint moves into that slot.
			_pnlHalfStoryPercent.Visible = showPercentAtticFin;
			if (showPercentAtticFin)
			{
				_pnlHalfStoryPercent.Top = currentTop;

				if (showSiteAccess)
				{
					currentTop += _pnlHalfStoryPercent.Height;
					_pnlSiteAccess.Top = currentTop;
					
					if (showSFDetailEdit)
					{
						// The hint shares the site access top; its designer X of 600 places it
						// right of the 590-wide site access panel.
						_pnlSFDetailEdit.Top = currentTop;
					}

					// Height comes from site access even with the hint shown, since both share a
					// top and site access (24) is taller than the hint (22).
					Height = _pnlSiteAccess.Bottom + HEIGHT_PAD;
				}
				else if (showSFDetailEdit)
				{
					currentTop += _pnlHalfStoryPercent.Height;
					_pnlSFDetailEdit.Top = currentTop;

					Height = _pnlSFDetailEdit.Bottom + HEIGHT_PAD;
				}
				else
				{
					Height = _pnlHalfStoryPercent.Bottom + HEIGHT_PAD;
				}
			}
			else
			{
				if (showSiteAccess)
				{
					_pnlSiteAccess.Top = currentTop;
					
					if (showSFDetailEdit)
					{
						_pnlSFDetailEdit.Top = currentTop;
					}

					Height = _pnlSiteAccess.Bottom + HEIGHT_PAD;
				}
				else if (showSFDetailEdit)
				{
					_pnlSFDetailEdit.Top = currentTop;

					Height = _pnlSFDetailEdit.Bottom + HEIGHT_PAD;
				}
				else
				{
					Height = _pnlStories.Bottom + HEIGHT_PAD;
				}
			}
		}

		/// <summary>
		/// Public entry so callers can rerun the profile check with their own profile list.
		/// </summary>
		public void _cmbProfile_SelectedIndexChanged(string[] profiles)
		{		
			AdjustForProfiles(profiles);
		}

		/// <summary>
		/// One focus relay per input, each passing the original sender to
		/// OnPropertyOverviewSectionGotFocus.
		/// </summary>
		private void ProfileGotFocus( object sender, EventArgs e )
		{
			OnPropertyOverviewSectionGotFocus(sender, e);
		}
		private void QualityGotFocus( object sender, EventArgs e )
		{
			OnPropertyOverviewSectionGotFocus(sender, e);
		}

		private void UsageGotFocus( object sender, EventArgs e )
		{
			OnPropertyOverviewSectionGotFocus(sender, e);
		}

		private void StyleGotFocus( object sender, EventArgs e )
		{
			OnPropertyOverviewSectionGotFocus(sender, e);
		}

		private void PercentHalfStoryGotFocus( object sender, EventArgs e )
		{
			OnPropertyOverviewSectionGotFocus(sender, e);
		}

		private void SquareFootageGotFocus( object sender, EventArgs e )
		{
			OnPropertyOverviewSectionGotFocus(sender, e);
		}

		private void YearBuiltGotFocus( object sender, EventArgs e )
		{
			OnPropertyOverviewSectionGotFocus(sender, e);
		}

		/// <summary>
		/// Subscribes change, hover and focus-name handlers, then runs AdjustForProfiles once to
		/// set the initial attic visibility. Each call adds another set of subscriptions, so call
		/// it once.
		/// </summary>
		protected virtual void WireUpEvents()
		{			
			_cmbQuality.SelectedIndexChanged += new EventHandler(_cmbQuality_SelectedIndexChanged);
			_cmbStyle.SelectedIndexChanged += new EventHandler(_cmbStyle_SelectedIndexChanged);
			_upDownYearBuilt.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownYearBuilt_ValueChanged);
			_cmbProfile.SelectedIndexChanged +=new EventHandler(_cmbProfile_SelectedIndexChanged);
			_upDownPercentHalfStoryFinished.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(_upDownPercentHalfStoryFinished_ValueChanged);
			_calcBoxSF.ValueChanged +=new EventHandler(_calcBoxSF_ValueChanged);
			_upDownYearBuilt.LostFocus +=new EventHandler(_upDownYearBuilt_LostFocus);
			_picBoxOQW.MouseEnter +=new EventHandler(_picBoxOQW_MouseEnter);
			_picBoxOQW.MouseLeave +=new EventHandler(_picBoxOQW_MouseLeave);
			
			// These handlers record the focused control's name for SetFocusControl and run
			// alongside the section-focus relays added in Initialize.
			_cmbProfile.GotFocus += new EventHandler(_cmbProfile_GotFocus);
			_cmbQuality.GotFocus += new EventHandler(_cmbQuality_GotFocus);
			_cmbUsage.GotFocus += new EventHandler(_cmbUsage_GotFocus);			
			_cmbStyle.GotFocus += new EventHandler(_cmbStyle_GotFocus);
			_upDownPercentHalfStoryFinished.GotFocus += new EventHandler(_upDownPercentHalfStoryFinished_GotFocus);
			_calcBoxSF.GotFocus += new EventHandler(_calcBoxSF_GotFocus);
			_upDownYearBuilt.GotFocus += new EventHandler(_upDownYearBuilt_GotFocus);
			
			AdjustForProfiles(_profiles);
		}

		private void _cmbQuality_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		}

		/// <summary>
		/// StyleIndexChanged listeners are raised before the change is marked, including while
		/// loading.
		/// </summary>
		private void _cmbStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnStyleIndexChanged(sender, e);
			HandleStyleSelectedIndexChanged();
		}

		private void HandleStyleSelectedIndexChanged()
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		}

		/// <summary>
		/// A year edit resets the once-only warning, marks the change, rechecks the attic row and
		/// validates. Below 1600 it shows the invalid-year error and returns. Before results on
		/// first entry that case falls through to the additions check.
		/// </summary>
		private void _upDownYearBuilt_ValueChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				/* Reset the year warning so that the user gets the correct warning */
				_showYearWarning = true;
				SetChanged();
			}

			AdjustForProfiles(_profiles);

			int num = _upDownYearBuilt.Value;
			if( num < 1600 )
			{
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epYearBuilt.SetError(_upDownYearBuilt, XVRS.YEAR_BUILT_IS_INVALIDDOT);
					return;
				}
			}

			ValidateYearBuiltAgainstAdditions();
		}

		/// <summary>
		/// Sets the additions error when any addition predates yearBuilt and clears it otherwise.
		/// While errors are held back, a failing check leaves the earlier error text in place.
		/// </summary>
		protected void ValidateYearBuiltAgainstAdditions()
		{
			int yearBuilt = _upDownYearBuilt.Value;
			if (AdditionsYearBuiltIsLessThanYearBuilt(yearBuilt))
			{
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epYearBuilt.SetError(_upDownYearBuilt, XVRS.THE_YEAR_THE_STRUCTURE_WAS_BUILT_MUST_BE_EQUAL_TO_OR_LESS_THAN_THE_YEAR_THE_ADDITIONS_WERE_BUILTDOT);
				}
			}
			else
			{
				_epYearBuilt.SetError(_upDownYearBuilt, "");
			}
		}

		/// <summary>
		/// Errors when the additions' TotalSF exceeds the entry, e.g. additions 600 against 500;
		/// equal values pass.
		/// </summary>
		protected void ValidateSFAgainstAdditions()
		{
			int enteredSF = _calcBoxSF.IntVal;
			if (AdditionsSFIsGreaterThanSF(enteredSF))
			{
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epSF.SetError(_calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGEDOT);
				}
			}
			else
			{
				_epSF.SetError(_calcBoxSF, "");
			}
		}


		/// <summary>
		/// Walks the additions with GetFirst/GetNext and returns true at the first addition whose
		/// Year is before homeYearBuilt. No additions gives false. Example: home 1990 with
		/// additions 1995 then 1985 returns true at 1985.
		/// </summary>
		private bool AdditionsYearBuiltIsLessThanYearBuilt(int homeYearBuilt)
		{
			XVDoc doc = _pXVData.NewXVDoc;
			XVAdditionsDoc xvAdditionsDoc = doc.Additions;
			XVAdditionDoc xvAdditionDoc;
			if( xvAdditionsDoc.GetFirst(out xvAdditionDoc) )
			{
				do
				{
					int additionYearBuilt = xvAdditionDoc.Year;
					if (additionYearBuilt < homeYearBuilt)
					{
						return true;
					}

				}while( xvAdditionsDoc.GetNext(xvAdditionDoc, out xvAdditionDoc));
			}

			return false;
		}

		private bool AdditionsSFIsGreaterThanSF(int sf)
		{
			XVDoc doc = _pXVData.NewXVDoc;
			XVAdditionsDoc xvAdditionsDoc = doc.Additions;
			if (xvAdditionsDoc.TotalSF > sf)
			{
				return true;
			}

			return false;
		}

		private void _upDownPercentHalfStoryFinished_ValueChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		
		}

		/// <summary>
		/// Below 400 square feet the invalid error shows and the additions check is skipped; the
		/// same 400 floor is used by _calcBoxSF_Leave and ValidatePage.
		/// </summary>
		private void _calcBoxSF_ValueChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}

			int finalSF = _calcBoxSF.IntVal;
			if (finalSF < 400)
			{
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epSF.SetError( _calcBoxSF, XVRS.SQUARE_FOOTAGE_IS_INVALIDDOT );
					return;
				}
			}

			ValidateSFAgainstAdditions();
		}

		/// <summary>
		/// Clamps upward on leaving, e.g. 250 becomes 400, while 1200 stays.
		/// </summary>
		private void _calcBoxSF_Leave(object sender, EventArgs e)
		{
			/* Force the minimum value when the user leaves */
			int intValue = _calcBoxSF.IntVal;
			_calcBoxSF.IntVal = Math.Max(intValue, 400);
		}

		/// <summary>
		/// Order: notify ProfileIndexChanged listeners, mark the change, then recompute the attic
		/// row against _profiles.
		/// </summary>
		private void _cmbProfile_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnProfileIndexChanged(sender, e);

			if (!_onLoad)
			{
				SetChanged();
			}

			_cmbProfile_SelectedIndexChanged(_profiles);
		}


		private void _cmbSiteAccess_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
			}
		}

		/// <summary>
		/// The flag clears before the check, so any exit uses up the warning, including one at year
		/// 1900, until the year is edited again. Empty text skips the box; below 1850 a
		/// serious-error box opens over the host.
		/// </summary>
		private void _upDownYearBuilt_LostFocus(object sender, EventArgs e)
		{
			/* Warning for old house */
			if (_showYearWarning)
			{
				_showYearWarning = false; /* only warn once */
				string text = _upDownYearBuilt.Text;
				if (text.Length > 0 && _upDownYearBuilt.Value < 1850)
				{
					string warning = XVRS.WARNING__JALTEREL_NOT_DESIGNED_FOR_VALUATIONS_ON_HOMES_BUILT_BEFORE_0DOT(1850);
					MessageBoxOld.SeriousError(_pXVWrit, warning);
				}
			}
		}

		private void _picBoxOQW_MouseEnter(object sender, EventArgs e)
		{
			SetOQWIcon(WIZARD_ON);
		}

		private void _picBoxOQW_MouseLeave(object sender, EventArgs e)
		{
			SetOQWIcon(WIZARD_OFF);
		}

		#region other event handlers

		/// <summary>
		/// Makes this section the host's focus section unless the host asked to skip it. The
		/// request is then cleared, so only one focus event is skipped. The public event fires
		/// either way.
		/// </summary>
		private void OnPropertyOverviewSectionGotFocus( object sender, EventArgs e )
		{
			/* Only set the focus section if we aren't supposed to
			 * be igonring this, which is the case if the results
			 * page is set to delete as the focus section
			 * This value is set so that after the results page is
			 * deleted, we can set the focus to the results page*/
			if (!_pXVWrit.GetSuspendSettingFocusSection()) 
			{
				_pXVWrit.FocusSection = this;
			}
			
			/*After we have ignored the suspension once, lets unsuspend
				so we can detect the next time the user clicks on that page*/
			_pXVWrit.PutSuspendSettingFocusSection(false);

			if (PropertyOverviewSectionGotFocus != null)
			{
				PropertyOverviewSectionGotFocus(sender, e);
			}
		}

		private void OnStyleIndexChanged(object sender, EventArgs e)
		{
			if (StyleIndexChanged != null)
			{
				StyleIndexChanged(sender, e);
			}
		}
		private void OnProfileIndexChanged(object sender, EventArgs e)
		{
			if (ProfileIndexChanged != null)
			{
				ProfileIndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Saves the focused control's Name so SetFocusControl can restore focus by name.
		/// </summary>
		private void _cmbProfile_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName (((Control)sender).Name);
		}

		private void _cmbQuality_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName (((Control)sender).Name);
		}
		private void _cmbUsage_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName (((Control)sender).Name);
		}
		private void _cmbStyle_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName (((Control)sender).Name);
		}
		private void _upDownPercentHalfStoryFinished_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName (((Control)sender).Name);
		}
		private void _calcBoxSF_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName (((Control)sender).Name);
		}
		private void _upDownYearBuilt_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName (((Control)sender).Name);
		}
		#endregion


		/// <summary>
		/// Tells the host of an edit and flags quality points for recalculation; the _onLoad check
		/// repeats the callers' guard so direct calls are covered too.
		/// </summary>
		protected void SetChanged()
		{
			if (!_onLoad)
			{
				/* Mark the quality points for calculation */
				_pXVWrit.SetChanged();
				_pXVData.ShouldCalculateQualityPoints = true;
			}
		}

		/// <summary>
		/// Checks model values, not the controls. Year is tested against 1600, then against
		/// additions; square footage against 400, then against additions. That gives at most one
		/// error per field, or null when both pass. Icons follow the first-entry rule, and passing
		/// checks clear no icons here.
		/// </summary>
		public PageErrorInfo ValidatePage(int pageID)
		{
			PageErrorInfo pageErrorInfo = null;
			
			if (_pXVData.YearBuilt < 1600)
			{
				pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _upDownYearBuilt, XVRS.THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALIDDOT);

				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epYearBuilt.SetError(_upDownYearBuilt,XVRS.THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALIDDOT);
				}
			}
			else if (AdditionsYearBuiltIsLessThanYearBuilt(_pXVData.YearBuilt))
			{
				pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _upDownYearBuilt, XVRS.THE_YEAR_THE_STRUCTURE_WAS_BUILT_MUST_BE_EQUAL_TO_OR_LESS_THAN_THE_YEAR_THE_ADDITIONS_WERE_BUILTDOT);

				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epYearBuilt.SetError(_upDownYearBuilt, XVRS.THE_YEAR_THE_STRUCTURE_WAS_BUILT_MUST_BE_EQUAL_TO_OR_LESS_THAN_THE_YEAR_THE_ADDITIONS_WERE_BUILTDOT);
				}
			}

			if (_pXVData.UserDefinedTotalSF < 400)
			{
				pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);

				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epSF.SetError(_calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);
				}
			}
			else if (AdditionsSFIsGreaterThanSF(_pXVData.UserDefinedTotalSF))
			{
				pageErrorInfo = AddPageErrorInfo(pageErrorInfo, pageID, _calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGEDOT);

				if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{
					_epSF.SetError(_calcBoxSF, XVRS.TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGEDOT);
				}
			}

			return pageErrorInfo;
		}

		/// <summary>
		/// Creates the PageErrorInfo on the first error and appends later ones, so callers thread
		/// the returned value through each call.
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

		/// <summary>
		/// Searches only the direct children of the first control in Controls, the card, for the
		/// saved name and focuses the first match. No match leaves focus unchanged, and the method
		/// needs at least one child control.
		/// </summary>
		public void SetFocusControl()
		{
			string focoControlName = _pXVWrit.GetFocusControlName();

			Control foundControl;
			Control[] arrControl = new Control[1];
			Controls.CopyTo(arrControl, 0);
			Control subControl = arrControl[0];

			int nRetCount = subControl.Controls.Count;
			Control[] subControlsSet = new Control[nRetCount];
			subControl.Controls.CopyTo(subControlsSet, 0);

			for (int i = 0; i < nRetCount; ++i)
			{
				foundControl = subControlsSet[i];
				if (focoControlName == foundControl.Name)
				{
					foundControl.Focus();
					return;
				}
			}
		}

		/// <summary>
		/// The designer container owns the image list, error providers and tool tip, so disposing
		/// it releases them before base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: one card holding a panel per question, each with an emphasis label and
		/// an input mostly at x 316. ArrangeControls later rewrites the vertical positions of most
		/// panels at run time.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyOverviewSection));
			this._crdPropertyOverview = new Core.UI.Card();
			this._pnlSFDetailEdit = new System.Windows.Forms.Panel();
			this._lblSFDetailWindow = new System.Windows.Forms.Label();
			this._lnkLblEditSFDetail = new System.Windows.Forms.LinkLabel();
			this._lblAsteriskDesc = new System.Windows.Forms.Label();
			this._pnlSiteAccess = new System.Windows.Forms.Panel();
			this._lblSiteAccess = new Core.UI.EmphasisLabel();
			this._cmbSiteAccess = new System.Windows.Forms.ComboBox();
			this._pnlYearBuilt = new System.Windows.Forms.Panel();
			this._lblYearBuilt = new Core.UI.EmphasisLabel();
			this._lblExampleYear = new System.Windows.Forms.Label();
			this._upDownYearBuilt = new Core.UI.AsymSpinner2();
			this._pnlStyle = new System.Windows.Forms.Panel();
			this._lblStyle = new Core.UI.EmphasisLabel();
			this._cmbStyle = new System.Windows.Forms.ComboBox();
			this._pnlHalfStoryPercent = new System.Windows.Forms.Panel();
			this._lblAtticAsterisk = new System.Windows.Forms.Label();
			this._upDownPercentHalfStoryFinished = new Core.UI.AsymSpinner2();
			this._lblPercentHalfStoryFinished = new System.Windows.Forms.Label();
			this._lblPercentSignHalfStory = new System.Windows.Forms.Label();
			this._pnlQuality = new System.Windows.Forms.Panel();
			this._cmbQuality = new System.Windows.Forms.ComboBox();
			this._lblQuality = new Core.UI.EmphasisLabel();
			this._picBoxOQW = new System.Windows.Forms.PictureBox();
			this._pnlUsage = new System.Windows.Forms.Panel();
			this._lblUsage = new Core.UI.EmphasisLabel();
			this._cmbUsage = new System.Windows.Forms.ComboBox();
			this._pnlCoverageType = new System.Windows.Forms.Panel();
			this._lblCoverageType = new Core.UI.EmphasisLabel();
			this._cmbCoverageType = new System.Windows.Forms.ComboBox();
			this._pnlStories = new System.Windows.Forms.Panel();
			this._cmbProfile = new System.Windows.Forms.ComboBox();
			this._picBoxErrorAdditions = new System.Windows.Forms.PictureBox();
			this._lblProfile = new Core.UI.EmphasisLabel();
			this._lnkLblAdditions = new System.Windows.Forms.LinkLabel();
			this._pnlSquareFeet = new System.Windows.Forms.Panel();
			this._lblSFAsterisk = new System.Windows.Forms.Label();
			this._lnkLblSquareFootageDetail = new System.Windows.Forms.LinkLabel();
			this._calcBoxSF = new Core.UI.Extended.CalcBox();
			this._lblSquareFootage = new Core.UI.EmphasisLabel();
			this._lblSquareFootageD = new System.Windows.Forms.Label();
			this._imageListOQW = new System.Windows.Forms.ImageList(this.components);
			this._epYearBuilt = new System.Windows.Forms.ErrorProvider(this.components);
			this._epSF = new System.Windows.Forms.ErrorProvider(this.components);
			this._oqwToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._crdPropertyOverview.SuspendLayout();
			this._pnlSFDetailEdit.SuspendLayout();
			this._pnlSiteAccess.SuspendLayout();
			this._pnlYearBuilt.SuspendLayout();
			this._pnlStyle.SuspendLayout();
			this._pnlHalfStoryPercent.SuspendLayout();
			this._pnlQuality.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this._picBoxOQW)).BeginInit();
			this._pnlUsage.SuspendLayout();
			this._pnlCoverageType.SuspendLayout();
			this._pnlStories.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this._picBoxErrorAdditions)).BeginInit();
			this._pnlSquareFeet.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this._epYearBuilt)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this._epSF)).BeginInit();
			this.SuspendLayout();
			// 
			// _crdPropertyOverview
			// 
			this._crdPropertyOverview.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._crdPropertyOverview.CardBackColor = System.Drawing.Color.White;
			this._crdPropertyOverview.CardForeColor = System.Drawing.Color.Empty;
			this._crdPropertyOverview.Collapsible = false;
			this._crdPropertyOverview.Controls.Add(this._pnlSFDetailEdit);
			this._crdPropertyOverview.Controls.Add(this._pnlSiteAccess);
			this._crdPropertyOverview.Controls.Add(this._pnlYearBuilt);
			this._crdPropertyOverview.Controls.Add(this._pnlStyle);
			this._crdPropertyOverview.Controls.Add(this._pnlHalfStoryPercent);
			this._crdPropertyOverview.Controls.Add(this._pnlQuality);
			this._crdPropertyOverview.Controls.Add(this._pnlUsage);
			this._crdPropertyOverview.Controls.Add(this._pnlCoverageType);
			this._crdPropertyOverview.Controls.Add(this._pnlStories);
			this._crdPropertyOverview.Controls.Add(this._pnlSquareFeet);
			this._crdPropertyOverview.Location = new System.Drawing.Point(0, 0);
			this._crdPropertyOverview.Name = "_crdPropertyOverview";
			this._crdPropertyOverview.Size = new System.Drawing.Size(799, 248);
			this._crdPropertyOverview.TabIndex = 0;
			this._crdPropertyOverview.TabStop = false;
			this._crdPropertyOverview.Text = "Property Overview";
			// 
			// _pnlSFDetailEdit
			// 
			this._pnlSFDetailEdit.Controls.Add(this._lblSFDetailWindow);
			this._pnlSFDetailEdit.Controls.Add(this._lnkLblEditSFDetail);
			this._pnlSFDetailEdit.Controls.Add(this._lblAsteriskDesc);
			this._pnlSFDetailEdit.Location = new System.Drawing.Point(600, 214);
			this._pnlSFDetailEdit.Name = "_pnlSFDetailEdit";
			this._pnlSFDetailEdit.Size = new System.Drawing.Size(173, 22);
			this._pnlSFDetailEdit.TabIndex = 9;
			// 
			// _lblSFDetailWindow
			// 
			this._lblSFDetailWindow.AutoSize = true;
			this._lblSFDetailWindow.Location = new System.Drawing.Point(51, 3);
			this._lblSFDetailWindow.Name = "_lblSFDetailWindow";
			this._lblSFDetailWindow.Size = new System.Drawing.Size(113, 13);
			this._lblSFDetailWindow.TabIndex = 2;
			this._lblSFDetailWindow.Text = "in sq.ft. detail window";
			// 
			// _lnkLblEditSFDetail
			// 
			this._lnkLblEditSFDetail.AutoSize = true;
			this._lnkLblEditSFDetail.Location = new System.Drawing.Point(29, 3);
			this._lnkLblEditSFDetail.Name = "_lnkLblEditSFDetail";
			this._lnkLblEditSFDetail.Size = new System.Drawing.Size(25, 13);
			this._lnkLblEditSFDetail.TabIndex = 1;
			this._lnkLblEditSFDetail.TabStop = true;
			this._lnkLblEditSFDetail.Text = "edit";
			// 
			// _lblAsteriskDesc
			// 
			this._lblAsteriskDesc.AutoSize = true;
			this._lblAsteriskDesc.Location = new System.Drawing.Point(3, 3);
			this._lblAsteriskDesc.Name = "_lblAsteriskDesc";
			this._lblAsteriskDesc.Size = new System.Drawing.Size(27, 13);
			this._lblAsteriskDesc.TabIndex = 0;
			this._lblAsteriskDesc.Text = "* -- ";
			// 
			// _pnlSiteAccess
			// 
			this._pnlSiteAccess.Controls.Add(this._lblSiteAccess);
			this._pnlSiteAccess.Controls.Add(this._cmbSiteAccess);
			this._pnlSiteAccess.Location = new System.Drawing.Point(4, 212);
			this._pnlSiteAccess.Name = "_pnlSiteAccess";
			this._pnlSiteAccess.Size = new System.Drawing.Size(590, 24);
			this._pnlSiteAccess.TabIndex = 7;
			// 
			// _lblSiteAccess
			// 
			this._lblSiteAccess.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblSiteAccess.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblSiteAccess.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblSiteAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblSiteAccess.LabelText = "What is the <b>site access</b> of the home?";
			this._lblSiteAccess.Location = new System.Drawing.Point(4, 4);
			this._lblSiteAccess.Name = "_lblSiteAccess";
			this._lblSiteAccess.ReadOnly = true;
			this._lblSiteAccess.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblSiteAccess.Size = new System.Drawing.Size(256, 16);
			this._lblSiteAccess.TabIndex = 2;
			this._lblSiteAccess.TabStop = false;
			this._lblSiteAccess.Text = "What is the site access of the home?";
			// 
			// _cmbSiteAccess
			// 
			this._cmbSiteAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbSiteAccess.Location = new System.Drawing.Point(316, 0);
			this._cmbSiteAccess.Name = "_cmbSiteAccess";
			this._cmbSiteAccess.Size = new System.Drawing.Size(176, 21);
			this._cmbSiteAccess.TabIndex = 1;
			this._cmbSiteAccess.SelectedIndexChanged += new System.EventHandler(this._cmbSiteAccess_SelectedIndexChanged);
			// 
			// _pnlYearBuilt
			// 
			this._pnlYearBuilt.Controls.Add(this._lblYearBuilt);
			this._pnlYearBuilt.Controls.Add(this._lblExampleYear);
			this._pnlYearBuilt.Controls.Add(this._upDownYearBuilt);
			this._pnlYearBuilt.Location = new System.Drawing.Point(4, 28);
			this._pnlYearBuilt.Name = "_pnlYearBuilt";
			this._pnlYearBuilt.Size = new System.Drawing.Size(590, 24);
			this._pnlYearBuilt.TabIndex = 0;
			// 
			// _lblYearBuilt
			// 
			this._lblYearBuilt.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblYearBuilt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblYearBuilt.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblYearBuilt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblYearBuilt.LabelText = "Enter the <b>year</b> this home was built:";
			this._lblYearBuilt.Location = new System.Drawing.Point(4, 4);
			this._lblYearBuilt.Name = "_lblYearBuilt";
			this._lblYearBuilt.ReadOnly = true;
			this._lblYearBuilt.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblYearBuilt.Size = new System.Drawing.Size(256, 16);
			this._lblYearBuilt.TabIndex = 0;
			this._lblYearBuilt.TabStop = false;
			this._lblYearBuilt.Text = "Enter the year this home was built:";
			// 
			// _lblExampleYear
			// 
			this._lblExampleYear.BackColor = System.Drawing.Color.Transparent;
			this._lblExampleYear.Location = new System.Drawing.Point(364, 2);
			this._lblExampleYear.Name = "_lblExampleYear";
			this._lblExampleYear.Size = new System.Drawing.Size(88, 16);
			this._lblExampleYear.TabIndex = 2;
			this._lblExampleYear.Text = "(example 1980)";
			this._lblExampleYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _upDownYearBuilt
			// 
			this._upDownYearBuilt.Increment = 1;
			this._upDownYearBuilt.Location = new System.Drawing.Point(316, 2);
			this._upDownYearBuilt.MaxLength = 4;
			this._upDownYearBuilt.MaxValue = 2003;
			this._upDownYearBuilt.MinValue = 1600;
			this._upDownYearBuilt.Name = "_upDownYearBuilt";
			this._upDownYearBuilt.Size = new System.Drawing.Size(48, 23);
			this._upDownYearBuilt.TabIndex = 1;
			this._upDownYearBuilt.Value = 2003;
			// 
			// _pnlStyle
			// 
			this._pnlStyle.Controls.Add(this._lblStyle);
			this._pnlStyle.Controls.Add(this._cmbStyle);
			this._pnlStyle.Location = new System.Drawing.Point(4, 140);
			this._pnlStyle.Name = "_pnlStyle";
			this._pnlStyle.Size = new System.Drawing.Size(590, 24);
			this._pnlStyle.TabIndex = 4;
			// 
			// _lblStyle
			// 
			this._lblStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblStyle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblStyle.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblStyle.LabelText = "What <b>style</b> is the home?";
			this._lblStyle.Location = new System.Drawing.Point(4, 4);
			this._lblStyle.Name = "_lblStyle";
			this._lblStyle.ReadOnly = true;
			this._lblStyle.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblStyle.Size = new System.Drawing.Size(256, 16);
			this._lblStyle.TabIndex = 0;
			this._lblStyle.TabStop = false;
			this._lblStyle.Text = "What style is the home?";
			// 
			// _cmbStyle
			// 
			this._cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbStyle.Location = new System.Drawing.Point(316, 0);
			this._cmbStyle.Name = "_cmbStyle";
			this._cmbStyle.Size = new System.Drawing.Size(176, 21);
			this._cmbStyle.TabIndex = 1;
			// 
			// _pnlHalfStoryPercent
			// 
			this._pnlHalfStoryPercent.Controls.Add(this._lblAtticAsterisk);
			this._pnlHalfStoryPercent.Controls.Add(this._upDownPercentHalfStoryFinished);
			this._pnlHalfStoryPercent.Controls.Add(this._lblPercentHalfStoryFinished);
			this._pnlHalfStoryPercent.Controls.Add(this._lblPercentSignHalfStory);
			this._pnlHalfStoryPercent.Location = new System.Drawing.Point(16, 188);
			this._pnlHalfStoryPercent.Name = "_pnlHalfStoryPercent";
			this._pnlHalfStoryPercent.Size = new System.Drawing.Size(578, 24);
			this._pnlHalfStoryPercent.TabIndex = 6;
			this._pnlHalfStoryPercent.Visible = false;
			// 
			// _lblAtticAsterisk
			// 
			this._lblAtticAsterisk.AutoSize = true;
			this._lblAtticAsterisk.Location = new System.Drawing.Point(290, 6);
			this._lblAtticAsterisk.Name = "_lblAtticAsterisk";
			this._lblAtticAsterisk.Size = new System.Drawing.Size(13, 13);
			this._lblAtticAsterisk.TabIndex = 15;
			this._lblAtticAsterisk.Text = "*";
			// 
			// _upDownPercentHalfStoryFinished
			// 
			this._upDownPercentHalfStoryFinished.Increment = 10;
			this._upDownPercentHalfStoryFinished.Location = new System.Drawing.Point(304, 0);
			this._upDownPercentHalfStoryFinished.Name = "_upDownPercentHalfStoryFinished";
			this._upDownPercentHalfStoryFinished.Size = new System.Drawing.Size(42, 23);
			this._upDownPercentHalfStoryFinished.TabIndex = 13;
			// 
			// _lblPercentHalfStoryFinished
			// 
			this._lblPercentHalfStoryFinished.BackColor = System.Drawing.Color.Transparent;
			this._lblPercentHalfStoryFinished.Location = new System.Drawing.Point(16, 4);
			this._lblPercentHalfStoryFinished.Name = "_lblPercentHalfStoryFinished";
			this._lblPercentHalfStoryFinished.Size = new System.Drawing.Size(256, 16);
			this._lblPercentHalfStoryFinished.TabIndex = 12;
			this._lblPercentHalfStoryFinished.Text = "Percent of half story or attic that is finished:";
			this._lblPercentHalfStoryFinished.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblPercentSignHalfStory
			// 
			this._lblPercentSignHalfStory.BackColor = System.Drawing.Color.Transparent;
			this._lblPercentSignHalfStory.Location = new System.Drawing.Point(352, 4);
			this._lblPercentSignHalfStory.Name = "_lblPercentSignHalfStory";
			this._lblPercentSignHalfStory.Size = new System.Drawing.Size(16, 16);
			this._lblPercentSignHalfStory.TabIndex = 14;
			this._lblPercentSignHalfStory.Text = "%";
			this._lblPercentSignHalfStory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _pnlQuality
			// 
			this._pnlQuality.Controls.Add(this._cmbQuality);
			this._pnlQuality.Controls.Add(this._lblQuality);
			this._pnlQuality.Controls.Add(this._picBoxOQW);
			this._pnlQuality.Location = new System.Drawing.Point(4, 92);
			this._pnlQuality.Name = "_pnlQuality";
			this._pnlQuality.Size = new System.Drawing.Size(590, 24);
			this._pnlQuality.TabIndex = 2;
			this._pnlQuality.Visible = false;
			// 
			// _cmbQuality
			// 
			this._cmbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbQuality.Location = new System.Drawing.Point(316, 0);
			this._cmbQuality.Name = "_cmbQuality";
			this._cmbQuality.Size = new System.Drawing.Size(136, 21);
			this._cmbQuality.TabIndex = 6;
			this._cmbQuality.SelectedIndexChanged += new System.EventHandler(this._cmbQuality_SelectedIndexChanged);
			// 
			// _lblQuality
			// 
			this._lblQuality.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblQuality.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblQuality.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblQuality.LabelText = "What is the overall <b>quality</b> of the home?";
			this._lblQuality.Location = new System.Drawing.Point(4, 4);
			this._lblQuality.Name = "_lblQuality";
			this._lblQuality.ReadOnly = true;
			this._lblQuality.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblQuality.Size = new System.Drawing.Size(256, 16);
			this._lblQuality.TabIndex = 5;
			this._lblQuality.TabStop = false;
			this._lblQuality.Text = "What is the overall quality of the home?";
			// 
			// _picBoxOQW
			// 
			this._picBoxOQW.Image = ((System.Drawing.Image) (resources.GetObject("_picBoxOQW.Image")));
			this._picBoxOQW.Location = new System.Drawing.Point(452, 0);
			this._picBoxOQW.Name = "_picBoxOQW";
			this._picBoxOQW.Size = new System.Drawing.Size(23, 18);
			this._picBoxOQW.TabIndex = 8;
			this._picBoxOQW.TabStop = false;
			this._picBoxOQW.Tag = "Quality Wizard";
			// 
			// _pnlUsage
			// 
			this._pnlUsage.Controls.Add(this._lblUsage);
			this._pnlUsage.Controls.Add(this._cmbUsage);
			this._pnlUsage.Location = new System.Drawing.Point(4, 116);
			this._pnlUsage.Name = "_pnlUsage";
			this._pnlUsage.Size = new System.Drawing.Size(590, 24);
			this._pnlUsage.TabIndex = 3;
			// 
			// _lblUsage
			// 
			this._lblUsage.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblUsage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblUsage.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblUsage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblUsage.LabelText = "What is the <b>usage</b> of this home?";
			this._lblUsage.Location = new System.Drawing.Point(4, 4);
			this._lblUsage.Name = "_lblUsage";
			this._lblUsage.ReadOnly = true;
			this._lblUsage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblUsage.Size = new System.Drawing.Size(256, 16);
			this._lblUsage.TabIndex = 2;
			this._lblUsage.TabStop = false;
			this._lblUsage.Text = "What is the usage of this home?";
			// 
			// _cmbUsage
			// 
			this._cmbUsage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbUsage.Location = new System.Drawing.Point(316, 0);
			this._cmbUsage.Name = "_cmbUsage";
			this._cmbUsage.Size = new System.Drawing.Size(148, 21);
			this._cmbUsage.TabIndex = 3;
			// 
			// _pnlCoverageType
			// 
			this._pnlCoverageType.Controls.Add(this._lblCoverageType);
			this._pnlCoverageType.Controls.Add(this._cmbCoverageType);
			this._pnlCoverageType.Location = new System.Drawing.Point(4, 116);
			this._pnlCoverageType.Name = "_pnlCoverageType";
			this._pnlCoverageType.Size = new System.Drawing.Size(590, 24);
			this._pnlCoverageType.TabIndex = 2;
			this._pnlCoverageType.Visible = false;
			// 
			// _lblCoverageType
			// 
			this._lblCoverageType.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblCoverageType.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblCoverageType.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblCoverageType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblCoverageType.LabelText = "What is the <b>coverage type</b> of this home?";
			this._lblCoverageType.Location = new System.Drawing.Point(4, 4);
			this._lblCoverageType.Name = "_lblCoverageType";
			this._lblCoverageType.ReadOnly = true;
			this._lblCoverageType.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblCoverageType.Size = new System.Drawing.Size(256, 16);
			this._lblCoverageType.TabIndex = 22;
			this._lblCoverageType.TabStop = false;
			this._lblCoverageType.Text = "What is the coverage type of this home?";
			// 
			// _cmbCoverageType
			// 
			this._cmbCoverageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbCoverageType.Location = new System.Drawing.Point(316, 0);
			this._cmbCoverageType.Name = "_cmbCoverageType";
			this._cmbCoverageType.Size = new System.Drawing.Size(144, 21);
			this._cmbCoverageType.TabIndex = 4;
			// 
			// _pnlStories
			// 
			this._pnlStories.Controls.Add(this._cmbProfile);
			this._pnlStories.Controls.Add(this._picBoxErrorAdditions);
			this._pnlStories.Controls.Add(this._lblProfile);
			this._pnlStories.Controls.Add(this._lnkLblAdditions);
			this._pnlStories.Location = new System.Drawing.Point(4, 164);
			this._pnlStories.Name = "_pnlStories";
			this._pnlStories.Size = new System.Drawing.Size(590, 24);
			this._pnlStories.TabIndex = 5;
			// 
			// _cmbProfile
			// 
			this._cmbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbProfile.Location = new System.Drawing.Point(316, 0);
			this._cmbProfile.MaxDropDownItems = 10;
			this._cmbProfile.Name = "_cmbProfile";
			this._cmbProfile.Size = new System.Drawing.Size(136, 21);
			this._cmbProfile.TabIndex = 10;
			// 
			// _picBoxErrorAdditions
			// 
			this._picBoxErrorAdditions.BackColor = System.Drawing.Color.Transparent;
			this._picBoxErrorAdditions.Location = new System.Drawing.Point(496, 0);
			this._picBoxErrorAdditions.Name = "_picBoxErrorAdditions";
			this._picBoxErrorAdditions.Size = new System.Drawing.Size(24, 24);
			this._picBoxErrorAdditions.TabIndex = 20;
			this._picBoxErrorAdditions.TabStop = false;
			this._picBoxErrorAdditions.Visible = false;
			// 
			// _lblProfile
			// 
			this._lblProfile.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblProfile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblProfile.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblProfile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblProfile.LabelText = "How many <b>stories</b> is the home?";
			this._lblProfile.Location = new System.Drawing.Point(4, 4);
			this._lblProfile.Name = "_lblProfile";
			this._lblProfile.ReadOnly = true;
			this._lblProfile.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblProfile.Size = new System.Drawing.Size(256, 16);
			this._lblProfile.TabIndex = 9;
			this._lblProfile.TabStop = false;
			this._lblProfile.Text = "How many stories is the home?";
			// 
			// _lnkLblAdditions
			// 
			this._lnkLblAdditions.BackColor = System.Drawing.Color.Transparent;
			this._lnkLblAdditions.Location = new System.Drawing.Point(462, 6);
			this._lnkLblAdditions.Name = "_lnkLblAdditions";
			this._lnkLblAdditions.Size = new System.Drawing.Size(56, 16);
			this._lnkLblAdditions.TabIndex = 11;
			this._lnkLblAdditions.TabStop = true;
			this._lnkLblAdditions.Text = "Additions";
			// 
			// _pnlSquareFeet
			// 
			this._pnlSquareFeet.Controls.Add(this._lblSFAsterisk);
			this._pnlSquareFeet.Controls.Add(this._lnkLblSquareFootageDetail);
			this._pnlSquareFeet.Controls.Add(this._calcBoxSF);
			this._pnlSquareFeet.Controls.Add(this._lblSquareFootage);
			this._pnlSquareFeet.Controls.Add(this._lblSquareFootageD);
			this._pnlSquareFeet.Location = new System.Drawing.Point(4, 52);
			this._pnlSquareFeet.Name = "_pnlSquareFeet";
			this._pnlSquareFeet.Size = new System.Drawing.Size(590, 40);
			this._pnlSquareFeet.TabIndex = 1;
			// 
			// _lblSFAsterisk
			// 
			this._lblSFAsterisk.AutoSize = true;
			this._lblSFAsterisk.Location = new System.Drawing.Point(302, 7);
			this._lblSFAsterisk.Name = "_lblSFAsterisk";
			this._lblSFAsterisk.Size = new System.Drawing.Size(13, 13);
			this._lblSFAsterisk.TabIndex = 10;
			this._lblSFAsterisk.Text = "*";
			// 
			// _lnkLblSquareFootageDetail
			// 
			this._lnkLblSquareFootageDetail.Location = new System.Drawing.Point(402, 7);
			this._lnkLblSquareFootageDetail.Name = "_lnkLblSquareFootageDetail";
			this._lnkLblSquareFootageDetail.Size = new System.Drawing.Size(185, 26);
			this._lnkLblSquareFootageDetail.TabIndex = 19;
			this._lnkLblSquareFootageDetail.TabStop = true;
			this._lnkLblSquareFootageDetail.Text = "Square footage detail";
			// 
			// _calcBoxSF
			// 
			this._calcBoxSF.Format = Core.MP.Model.CalcBoxFormat.Number;
			this._calcBoxSF.Location = new System.Drawing.Point(316, 2);
			this._calcBoxSF.MaxLength = 5;
			this._calcBoxSF.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this._calcBoxSF.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._calcBoxSF.Name = "_calcBoxSF";
			this._calcBoxSF.NumDecPlaces = 0;
			this._calcBoxSF.NumDigits = 5;
			this._calcBoxSF.Size = new System.Drawing.Size(80, 23);
			this._calcBoxSF.TabIndex = 18;
			this._calcBoxSF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._calcBoxSF.Leave +=new EventHandler(_calcBoxSF_Leave);
			// 
			// _lblSquareFootage
			// 
			this._lblSquareFootage.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			this._lblSquareFootage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lblSquareFootage.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._lblSquareFootage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblSquareFootage.LabelText = "Enter the total <b>square feet</b> of <b>finished</b> living area:";
			this._lblSquareFootage.Location = new System.Drawing.Point(4, 4);
			this._lblSquareFootage.Name = "_lblSquareFootage";
			this._lblSquareFootage.ReadOnly = true;
			this._lblSquareFootage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this._lblSquareFootage.Size = new System.Drawing.Size(298, 16);
			this._lblSquareFootage.TabIndex = 0;
			this._lblSquareFootage.TabStop = false;
			this._lblSquareFootage.Text = "Enter the total square feet of finished living area:";
			// 
			// _lblSquareFootageD
			// 
			this._lblSquareFootageD.BackColor = System.Drawing.Color.Transparent;
			this._lblSquareFootageD.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._lblSquareFootageD.Location = new System.Drawing.Point(3, 23);
			this._lblSquareFootageD.Name = "_lblSquareFootageD";
			this._lblSquareFootageD.Size = new System.Drawing.Size(377, 13);
			this._lblSquareFootageD.TabIndex = 16;
			this._lblSquareFootageD.Text = "(including finished area in basements, attics, and additions)";
			this._lblSquareFootageD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _imageListOQW
			// 
			this._imageListOQW.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("_imageListOQW.ImageStream")));
			this._imageListOQW.TransparentColor = System.Drawing.Color.Aqua;
			this._imageListOQW.Images.SetKeyName(0, "");
			this._imageListOQW.Images.SetKeyName(1, "");
			// 
			// _epYearBuilt
			// 
			this._epYearBuilt.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epYearBuilt.ContainerControl = this;
			// 
			// _epSF
			// 
			this._epSF.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epSF.ContainerControl = this;
			// 
			// PropertyOverviewSection
			// 
			this.Controls.Add(this._crdPropertyOverview);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.Name = "PropertyOverviewSection";
			this.Size = new System.Drawing.Size(799, 248);
			this._crdPropertyOverview.ResumeLayout(false);
			this._pnlSFDetailEdit.ResumeLayout(false);
			this._pnlSFDetailEdit.PerformLayout();
			this._pnlSiteAccess.ResumeLayout(false);
			this._pnlYearBuilt.ResumeLayout(false);
			this._pnlStyle.ResumeLayout(false);
			this._pnlHalfStoryPercent.ResumeLayout(false);
			this._pnlHalfStoryPercent.PerformLayout();
			this._pnlQuality.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this._picBoxOQW)).EndInit();
			this._pnlUsage.ResumeLayout(false);
			this._pnlCoverageType.ResumeLayout(false);
			this._pnlStories.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this._picBoxErrorAdditions)).EndInit();
			this._pnlSquareFeet.ResumeLayout(false);
			this._pnlSquareFeet.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this._epYearBuilt)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this._epSF)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
