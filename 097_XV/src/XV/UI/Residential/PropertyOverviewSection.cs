using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Sys;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
	/// <summary>
	/// Summary description for PropertyOverviewSection.
	/// </summary>
	public class PropertyOverviewSection : XV.UI.PropertyOverviewSection
	{
		private const int SCROLL_BAR_ADJUST = 20;

		public delegate void ResYearBuiltChangedDelegate();

		public event ResYearBuiltChangedDelegate ResYearBuiltChanged;


		QualityWizard    _pQualityWizard;
		XV.XVDataRes    _pXVData;
		XVWriterRes      _pXVWrit;

		HomeStyle _homeStyle;
		bool _profileEdited;
		bool _editingProfile;

		/// <summary>
		/// Hides the base Initialize. It keeps typed references, fixes the home style from whether
		/// the estimate is residential, and restores whether the profile was edited.
		/// </summary>
		public new void Initialize(XV.XVDataRes xvData, XVWriterRes xvWrit)
		{
			base.Initialize(xvData, xvWrit);

			_pXVData = xvData;
			_pXVWrit = xvWrit;

			_homeStyle = ( _pXVData.IsResidential ) ? HomeStyle.Residential : HomeStyle.Condo;
			_profileEdited = _pXVData.ProfileEdited;
		}

		/// <summary>
		/// Fills every control from the estimate. _onLoad suppresses change handling throughout and
		/// is cleared only on success.
		/// </summary>
		public void LoadData()
		{
			// Don't show the "changed" sign when we display the info.
			_onLoad = true;

			WaitIndicator pWI = new WaitIndicator();
			try
			{
				XV.Questions pPropQuests = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Profile);
				ABPairSet pPropFilter = new ABPairSet();

				int questSize2 = pPropQuests.Count;
				XVData.CreateSectionFilter(pPropFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Profile]);
				int arrInd = 0;
				for (int i = 0; i < questSize2; i++)
				{
					string strTag = (pPropQuests[i]).Tag;
					if (strTag == Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(1) ||
						strTag == Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(3) ||
						strTag == Ixrerio.Data.XV.QualityWizardPointSystem.GetProfileTag(8))
					{
						// Only the profile questions tagged 1, 3 and 8 fill _profiles, in question
						// order, starting at index 0.
						PropertyOverviewSection._profiles[arrInd] = _pXVWrit.Translator.IHEldaVioRealToDisp((pPropQuests[i]).Desc, _pXVData.ProfileCode);
						arrInd++;
					}
				}
				SetOQWIcon(0);

				LoadQuality();
				LoadUsage();
				LoadYearBuilt();
				LoadStyle();
				LoadCoverageType();
				LoadProfile();
				LoadPercentHalfStoryFinished();
				LoadSquareFootage();
				// Site access is loaded only when its panel is shown; SaveData likewise saves it
				// only for residential estimates.
				if (_pnlSiteAccess.Visible)
				{
					LoadSiteAccess();
				}

				bool bCondoBWI = _pXVData.IsCondoBWI;
				_pnlCoverageType.Visible = bCondoBWI;
				_pnlUsage.Visible = !bCondoBWI;
				_lnkLblAdditions.Visible = !bCondoBWI;
				SetupForCondo();

				// WireUpEvents is skipped on later reloads, such as after a dialog closes, so
				// handlers are not attached twice.
				if (!_initialized)
				{
					WireUpEvents();
				}

                _pXVData.PutUISectionSeen((int)XVDataRes.XDR_UI_SECTION.XDR_UI_PROPERTY, true);

				if (_pXVWrit.IsReadOnly)
					SetEnabled(false);
				else
					SetEnabled(true);

				_initialized = true;
				_onLoad = false;
			}
			finally
			{
				if (pWI != null) pWI.Dispose();
			}
		}

		public void LoadQuality()
		{
			_cmbQuality.Items.Clear();

			List<string> pDescs = _pXVData.GetQualityDescriptions();
			foreach (string strDesc in pDescs)
			{
				_cmbQuality.Items.Add(strDesc);
			}

			_cmbQuality.SelectedIndex = _pXVData.GetQualityIndex(false, false);

			int currWidth = _cmbQuality.Width;
			AdjustDropdownWidth(_cmbQuality);
			// The icon moves right by however much the combo widened so it stays beside it.
			_picBoxOQW.Left += (_cmbQuality.Width - currWidth);
		}

		private void LoadUsage()
		{
			//********************
			// Load usage
			//********************
			_cmbUsage.Items.Clear();
			List<string> pDescs = _pXVData.GetDescriptionsFromQuestionSection(XVDataRes.ResQuestSection.Purpose);
			foreach (string pDesc in pDescs)
			{
				_cmbUsage.Items.Add(pDesc);
			}

			_cmbUsage.SelectedIndex = _pXVData.GetSelectedIndexFromSingleAnswerQuestionSection(
				XVDataRes.ResQuestSection.Purpose, true);

			AdjustDropdownWidth(_cmbUsage);
		}

		private void LoadYearBuilt()
		{
			// Values below 1600 are rejected by the spinner; SetMaxYear sets the upper bound.
			_upDownYearBuilt.MinValue = 1600;

			SetMaxYear();

			int intYear = _pXVData.YearBuilt;
			// A stored year of 0 means none has been saved yet, so the default year is used
			// instead.
			if (0 == intYear)
			{
				intYear = _pXVData.InitialDefaultYearBuilt;
			}
			_upDownYearBuilt.Value = intYear;
			_pXVData.GetLoadedYearBuilt = intYear;
		}

		private static void AdjustDropdownWidth(ComboBox cb)
		{
			int drpMaxWidth = 0;
			foreach(object o in cb.Items)
			{
				string objStr = o.ToString();

				if (objStr.Length > 0)
				{
					// Each item gets a margin added to its measured width, plus a second margin
					// when the list scrolls (more items than MaxDropDownItems). The combo only
					// ever widens, never shrinks.
					int drpWidth = TextRenderer.MeasureText(objStr, cb.Font).Width + SCROLL_BAR_ADJUST;

					if (cb.Items.Count > cb.MaxDropDownItems)
					{
						drpWidth += SCROLL_BAR_ADJUST;
					}

					if (drpWidth > drpMaxWidth && drpWidth > cb.Width && drpWidth > cb.DropDownWidth)
					{
						cb.Width = drpWidth; 
						drpMaxWidth = drpWidth;
					}
				}
			}
		}

		private void LoadStyle()
		{
			bool bCondoBWI = _pXVData.IsCondoBWI;
			_cmbStyle.Items.Clear();

			if (bCondoBWI)
			{
				string strDesc = Ixrerio.Data.XVRes.XVRS.CONDO_UNIT;
				_cmbStyle.Items.Add(strDesc);
				_cmbStyle.SelectedIndex = 0;
			}
			else
			{
				int iSelectedIndex = 0;
				string strStyle = _pXVData.StructStyle;
				XV.Questions pStyles = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Style);
				ABPairSet pStyleFilter = new ABPairSet();

				int nQuests = pStyles.Count;
				XVData.CreateSectionFilter(pStyleFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Style]);
				for (int nQuest=0; nQuest<nQuests; nQuest++)
				{
					string strTag  = pStyles[nQuest].Tag;
					string strDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(pStyles[nQuest].Desc, _pXVData.ProfileCode);

					_cmbStyle.Items.Add(strDesc);

					if (strTag == strStyle)
					{
						iSelectedIndex = nQuest;
						_pXVData.GetLoadedStyle = strTag;
					}
				}

				if (_cmbStyle.Items.Count > 0)
				{
					_cmbStyle.SelectedIndex = iSelectedIndex;
				}
			}

			AdjustDropdownWidth(_cmbStyle);
		}

		private void LoadCoverageType()
		{
			bool bCondoBWI = _pXVData.IsCondoBWI;
			_cmbCoverageType.Items.Clear();

			if (bCondoBWI)
			{
				string strDesc = Ixrerio.Data.XVRes.XVRS.BARE_WALLS_IN;
				_cmbCoverageType.Items.Add(strDesc);
				_cmbCoverageType.SelectedIndex = 0;
			}

			AdjustDropdownWidth(_cmbCoverageType);
		}

		private void LoadProfile(bool fullList = false)
		{
			_cmbProfile.Items.Clear();

			//********************
			// See if we have details for ground level
			//********************
			Ixrerio.Data.ProjDoc.XVDoc pXVDoc = _pXVData.NewXVDoc;
			Ixrerio.Data.ProjDoc.XVSqFtDetailsDoc pSqFtDetails = pXVDoc.XVSqFtDetails;
			List<XVSqFtDetailDoc> pSqFtDetailItems;

			// With ground-level detail rows present, the profile list is built from those rows
			// instead of from the stored percentages.
			if (!fullList && pSqFtDetails.Count > 0 && XVData.GetGroundLevelDetailItem(pSqFtDetails, out pSqFtDetailItems))
			{
				CalculateProfile();
				return;
			}

			//********************
			// find out which struct type there is the most of, and set the profile combo
			//********************
			int iMax = 0;
			int iMaxIdx = 0;

			int nQuests = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Profile).Count;
			for (int i=0; i<nQuests; i++)
			{
				string strTag		 = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataRes.ResQuestSection.Profile,i);
				string strDescEN_US	 = _pXVData.GetStructTypeDesc(strTag);
				string strDescXXAA = _pXVWrit.Translator.IHEldaVioRealToDisp(strDescEN_US,_pXVWrit.ProfileCode);
				_cmbProfile.Items.Add(strDescXXAA);

				int intPercent = _pXVData.GetPercentStructType(strTag);

				// The >= lets a later type with an equal share win, so a tie picks the last one.
				// Zero percentages never win, so if every type is 0 the first entry (index 0) is
				// shown.
				if (intPercent >= iMax && intPercent != 0)
				{
					iMaxIdx	= i;
					iMax	= intPercent;
					_pXVData.GetLoadedProfile = strTag;
				}
			}

			if (_cmbProfile.Items.Count > 0)
			{
				string strTag = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataRes.ResQuestSection.Profile,iMaxIdx);
				string strDescEN_US = _pXVData.GetStructTypeDesc(strTag);
				_cmbProfile.Text = _pXVWrit.Translator.IHEldaVioRealToDisp(strDescEN_US,_pXVWrit.ProfileCode);
			}

			int currWidth = _cmbProfile.Width;
			AdjustDropdownWidth(_cmbProfile);
			// The width change of the combo shifts the additions link and its error icon by the
			// same amount.
			currWidth = (_cmbProfile.Width - currWidth);
			_lnkLblAdditions.Left   += currWidth;
			_picBoxErrorAdditions.Left += currWidth;
		}

		private void LoadPercentHalfStoryFinished()
		{
			// The up step is 5 and the down step is 1.
			_upDownPercentHalfStoryFinished.Increment = 5;
			_upDownPercentHalfStoryFinished.Decrement = 1;

			//********************
			// See if we have details for ground level
			//********************
			Ixrerio.Data.ProjDoc.XVDoc pXVDoc = _pXVData.NewXVDoc;
			Ixrerio.Data.ProjDoc.XVSqFtDetailsDoc pSqFtDetails = pXVDoc.XVSqFtDetails;
			List<XVSqFtDetailDoc> pSqFtDetailItems;

			// With ground-level detail present, the finished share is derived from those rows and
			// the spinner is disabled.
			if (pSqFtDetails.Count > 0 && XVData.GetGroundLevelDetailItem(pSqFtDetails, out pSqFtDetailItems))
			{
				CalculateAtticPercentFinished();
				return;
			}

			_upDownPercentHalfStoryFinished.Value = _pXVData.PercentHalfStoryFinished;
			_upDownPercentHalfStoryFinished.Enabled = true;
		}

		private void LoadSquareFootage()
		{
			//********************
			// See if we have details for ground level
			//********************
			Ixrerio.Data.ProjDoc.XVDoc pXVDoc = _pXVData.NewXVDoc;
			Ixrerio.Data.ProjDoc.XVSqFtDetailsDoc pSqFtDetails = pXVDoc.XVSqFtDetails;
			List<XVSqFtDetailDoc> pSqFtDetailItems;

			// With ground-level detail present, the total is derived from those rows and the box
			// is disabled.
			if (pSqFtDetails.Count > 0 && XVData.GetGroundLevelDetailItem(pSqFtDetails, out pSqFtDetailItems))
			{
				CalculateSquareFootage();
				return;
			}

			int intSquareFootage = _pXVData.UserDefinedTotalSF;

			_calcBoxSF.IntVal = intSquareFootage;
			_pXVData.GetLoadedSquareFootage = intSquareFootage;

			// Reenable the textbox
			_calcBoxSF.Enabled = true;
		}

		private void LoadSiteAccess()
		{
			_cmbSiteAccess.Items.Clear();

			//********************
			// Load site access
			//********************
			int iSelectedIndex = 0;
			string strStyle = _pXVData.SiteAccess;
			XV.Questions pSiteAccessQuest = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.SiteAccess);
			ABPairSet pSiteAccessFilter = new ABPairSet();

			int nQuests = pSiteAccessQuest.Count;
			XVData.CreateSectionFilter(pSiteAccessFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.SiteAccess]);
			for (int nQuest=0; nQuest<nQuests; nQuest++)
			{
				string strTag  = pSiteAccessQuest[nQuest].Tag;
				string strDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(pSiteAccessQuest[nQuest].Desc, _pXVData.ProfileCode);

				_cmbSiteAccess.Items.Add(strDesc);

				if (String.Compare(strTag, strStyle) == 0)
				{
					iSelectedIndex = nQuest;
				}
			}

			if (_cmbSiteAccess.Items.Count > 0)
			{
				_cmbSiteAccess.SelectedIndex = iSelectedIndex;
			}

			AdjustDropdownWidth(_cmbSiteAccess);
		}

		protected override void WireUpEvents()
		{
			_cmbUsage.SelectedIndexChanged			 += new EventHandler(_cmbUsage_SelectedIndexChanged);
			_picBoxOQW.Click						 += new EventHandler(_picBoxOQW_Click);
			_lnkLblAdditions.Click					 += new EventHandler(_additions_Click);
			StyleIndexChanged						 += new EventHandler(PropertyOverviewSection_StyleIndexChanged);
			ProfileIndexChanged						 += new EventHandler(PropertyOverviewSection_ProfileIndexChanged);
			_cmbProfile.Enter                        += new EventHandler(_cmbProfile_Enter);
			_cmbProfile.Leave                        += new EventHandler(_cmbProfile_Leave);
			_lnkLblSquareFootageDetail.Click		 += new EventHandler(_lnkLblSquareFootageDetail_Click);
			_lnkLblEditSFDetail.LinkClicked          += new LinkLabelLinkClickedEventHandler(_lnkLblEditSFDetail_LinkClicked);
			_upDownYearBuilt.Leave					 += new EventHandler(_upDownYearBuilt_Leave);

			base.WireUpEvents();
		}


		private void PropertyOverviewSection_StyleIndexChanged(object sender, EventArgs e)
		{
			// Setting SelectedIndex while loading raises this event, so _onLoad keeps a reload
			// from re-running the style defaults and overwriting the loaded profile.
			if (_onLoad) return;
			SetStyleDefaults();
			_cmbStyle.Focus();
		}

		private void _cmbProfile_Enter(object sender, EventArgs e)
		{
			_editingProfile = true;
		}

		private void _cmbProfile_Leave(object sender, EventArgs e)
		{
			_editingProfile = false;
		}

		private void PropertyOverviewSection_ProfileIndexChanged(object sender, EventArgs e)
		{
			// Only changes made while the profile combo has focus count as user edits;
			// CalculateProfile and LoadProfile also change the selection, and those must not mark
			// the profile as edited or save it.
			if (!_editingProfile) return;
			_profileEdited = true;
			_pXVData.ProfileEdited = _profileEdited;

			SaveProfile();
		}

		private void SetStyleDefaults()
		{
			// Square footage is saved before the style so that the style-defaults step sees the
			// current total; SaveSquareFootage also records the previous total for the reapply
			// call.
			SaveSquareFootage(); // Save this in case the XVS reports that it was not successful
			SaveStyle(); // Save this now in case the XVS needs to find it

			bool bPresent;
			_pXVWrit.HandleStyleDefaults(out bPresent);

			// Load profile (will grab from xvs)
			LoadProfile();
		}

		private void _cmbUsage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_onLoad)
			{
				SetChanged();
				// Index 0 is the first usage entry; any later entry on a residential estimate
				// shows the alert unless the user has turned it off.
				if ((_cmbUsage.SelectedIndex > 0) && _pXVData.IsResidential && (false == _pXVData.Settings.ResHideMultiplexAlert))
				{
#if false // MultiplexAlert (the multiplex usage alert dialog) is in no part.
					using (MultiplexAlert multiplexAlert = new MultiplexAlert())
					{
						bool bMultiplexAlertDSTOChecked = multiplexAlert.ShowDialog(this, false);

						// Store setting based on checkbox
						XTSettingsDoc pSettings = _pXVData.Settings;

						if (bMultiplexAlertDSTOChecked)
						{
							pSettings.ResHideMultiplexAlert = true;
							_pXVData.EstData.Xm8State.XTSettings.ResHideMultiplexAlert = true;
						}
						else
						{
							pSettings.ResHideMultiplexAlert = false;
							_pXVData.EstData.Xm8State.XTSettings.ResHideMultiplexAlert = false;
						}
					}
#endif
					_cmbUsage.Focus(); // Work around an OS issue
				}
			}

		}

		private void SetupForCondo()
		{
			bool bCondoBWI = _pXVData.IsCondoBWI;
			_pnlUsage.Visible			 = !bCondoBWI;
			_lnkLblAdditions.Visible     = !bCondoBWI;
			_pnlCoverageType.Visible	 = bCondoBWI;
			// Condo BWI shows a single fixed style and coverage type and hides usage and
			// additions.
			_condoStyleSelected          = bCondoBWI;
			ArrangeControls();

			FillQualities();

			// Homestyle identifier
			if (bCondoBWI)
			{
				_homeStyle = HomeStyle.Condo;

				// Condos don't have additions
				Ixrerio.Data.ProjDoc.XVDoc pXVDoc = _pXVData.NewXVDoc;
				Ixrerio.Data.ProjDoc.XVAdditionsDoc pAdditions = pXVDoc.Additions;

				int nAdditions = pAdditions.Count;
				XVAdditionDoc pAddt = default(XVAdditionDoc);
				for (int i = 0; i < nAdditions; i++)
				{
					// Always reads index 0 because each Remove shifts the rest down; the loop runs
					// the starting count of times so every addition is removed.
					pAdditions.Get(0, out pAddt);
					pAdditions.Remove(pAddt);
				}

				// Condos don't have half-stories
				_upDownPercentHalfStoryFinished.Value = 0;
			}
			else
			{
				_homeStyle = HomeStyle.Residential;
			}
		}

		private void _picBoxOQW_Click(object sender, EventArgs e)
		{
			// Focus is moved first because ArrangeControls, which runs during the reload, expects
			// the combo to have it.
			_cmbQuality.Focus(); // arrangecontrols() assumes combobox has focus.
			SetOQWIcon(0);

			SaveData(true);
			// The zip code is processed again only if it had already been processed, so the wizard
			// works with current data.
			if (_pXVData.ZipCodeProcessed)
			{
				_pXVData.ProcessZipCode();
			}
			_pQualityWizard = new QualityWizard();
			_pQualityWizard.Initialize(_pXVData, _pXVWrit, _homeStyle);
			_pQualityWizard.LoadData();
			_pQualityWizard.StartPosition = FormStartPosition.CenterScreen;
			_pQualityWizard.ShowDialog(this);
			_pQualityWizard.Dispose();

			// A full reload picks up whatever the wizard changed. _initialized stops events from
			// being wired a second time.
			LoadData();
			_cmbQuality.Focus();
		}

		// Event handlers
		private void _additions_Click(object sender, EventArgs e)
		{
			// update quality in case it changed.
			SaveData(true);
			Additions additions;
			DialogResult dialogResult;

			// Additions section (created and destroyed while form is shown)
			using (AdditionsSection additionsSection = new AdditionsSection())
			{
				additionsSection.Initialize(_pXVData, _pXVWrit);
				additionsSection.LoadData();

				// Additions form
				using (additions = new Additions())
				{
					additions.Initialize(additionsSection);
					dialogResult = additions.ShowDialog(this);
				}
			}

			// A read-only estimate is never marked changed, even when the dialog returns OK.
			if ((dialogResult == DialogResult.OK) && (!_pXVWrit.IsReadOnly))
			{
				SetChanged();
			}

			// Additions can change the year built and square footage limits, so the section is
			// reloaded before both are validated.
			LoadData();
			ValidateYearBuiltAgainstAdditions();
			ValidateSFAgainstAdditions();
			_cmbProfile.Focus();
		}

		private void SetSFDetailEditVisible()
		{
			_pnlSFDetailEdit.Visible = _lblSFAsterisk.Visible || _lblAtticAsterisk.Visible;
		}

		private void _lnkLblSquareFootageDetail_Click(object sender, EventArgs e)
		{
			HandleSquareFootageDetail();
		}

		private void _lnkLblEditSFDetail_LinkClicked(object sender, EventArgs e)
		{
			HandleSquareFootageDetail();
		}

		private void HandleSquareFootageDetail()
		{
			// Show the square footage detail dialog
			ResSFDetail sfDetail = new ResSFDetail();
			using (sfDetail)
			{
				sfDetail.Initialize(_pXVData, _pXVWrit);
				DialogResult dlgRes = sfDetail.ShowDialog(this);
				// On cancel, nothing is recalculated. The using block still disposes the dialog on
				// this early return.
				if (dlgRes != DialogResult.OK)
				{
					return;
				}
			}

			// Square footage, then profile, then attic share are recalculated from the new detail
			// rows before the foundation values are written.
			CalculateSquareFootage();
			CalculateProfile();
			CalculateAtticPercentFinished();

			_pXVData.PutFoundationValues();
			ArrangeControls();
		}

		private void CalculateSquareFootage()
		{
			// Calculate total SF
			_pXVData.PutSquareFootageValues();
			double aboveGradeSF = _pXVData.AboveGradeSF;
			double belowGradeSF = _pXVData.BelowGradeSF;

			// Example: 1234.6 above grade plus 500.2 below grade gives 1734.8, which rounds to
			// 1735. The display then never shows less than XVData.MININUM_SQUARE_FOOTAGE.
			int totalSF = SysMath.RoundDoubleToInt(aboveGradeSF + belowGradeSF);

			// Display the value calculated
			_calcBoxSF.IntVal = Math.Max(totalSF, XVData.XV_MIN_SF);

			// The total is read-only whenever any square-footage detail rows exist; the asterisk
			// marks it as derived from them.
			bool bEnabled = (_pXVData.NewXVDoc.XVSqFtDetails.Count == 0);
			_calcBoxSF.Enabled = bEnabled;
			_lblSFAsterisk.Visible = !bEnabled;
			SetSFDetailEditVisible();
		}

		private void CalculateProfile()
		{
			//********************
			// Calculate profile
			//********************
			_cmbProfile.Items.Clear();

			// List of structure types chosen
			List<string> pStructChosenTags = _pXVData.PutProfileTags();
			// With no chosen structure types there is nothing to filter on, so this falls back to
			// the full list. LoadProfile only calls back here when ground-level detail exists.
			if (pStructChosenTags.Count == 0)
			{
				LoadProfile(true);
				return;
			}

			// List of all struct types available
			XV.Questions pStructAvailQuests = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Profile);
			int nStructAvail = pStructAvailQuests.Count;
			int iPropToSel = -1;

			int iQuestInd = 0;
			for (int iPropUsed = 0; iPropUsed < nStructAvail; iPropUsed++)
			{
				XV.Question pAvailQuest = pStructAvailQuests[iPropUsed];
				string strTag = pAvailQuest.Tag;
				string strDescXXAA = _pXVWrit.Translator.IHEldaVioRealToDisp(pAvailQuest.Desc, _pXVData.ProfileCode);

				if (pStructChosenTags.Contains(strTag))
				{
					_cmbProfile.Items.Add(strDescXXAA);
					if (String.Compare(strTag, _pXVData.GetLoadedProfile) == 0)
					{
						iPropToSel = iQuestInd;
					}
					iQuestInd++;
				}
			}

			// Stays -1, which clears the selection, when the loaded profile is not among the
			// chosen structure types.
			_cmbProfile.SelectedIndex = iPropToSel;
		}

		private void CalculateAtticPercentFinished()
		{
			//********************
			// Calculate percent attic finished
			//********************
			_pXVData.PutAtticPercentFinishedValue();
			_upDownPercentHalfStoryFinished.Value = _pXVData.PercentHalfStoryFinished;

			bool bEnabled = (_pXVData.NewXVDoc.XVSqFtDetails.Count == 0);
			_upDownPercentHalfStoryFinished.Enabled = bEnabled;
			_lblAtticAsterisk.Visible = !bEnabled;
			SetSFDetailEditVisible();
		}

		/// <summary>
		/// The clearPicklists argument is not used by this method.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
			// determine if we need to change something
			WaitIndicator pWI = new WaitIndicator();
			try
			{
				// first check to see if we need to save the data.
				bool bEDPLChanged = _pXVWrit.GetEDPL().ED.Changed;
				// When the estimate has no pending changes, nothing is written. This includes the
				// condo clean-up below.
				if (!bEDPLChanged)
				{
					return;
				}
				SaveStyle();
				SaveUsage();
				SaveYearBuilt();
				SaveQuality();
				SaveProfile();
				SavePercentHalfStoryFinished();
				SaveSquareFootage();
				// Site access is saved only for residential estimates, matching LoadSiteAccess,
				// which runs only while its panel is visible.
				if (_pXVData.IsResidential)
				{
					SaveSiteAccess();
				}

				// Delete current additions/picks and additional character sets that don't apply to condos
				_pXVData.DeleteItemsThatDoNotApplyToCondos();

				// The changed flag is set again after saving, so the estimate still counts as
				// changed.
				_pXVWrit.GetEDPL().ED.Changed = true;
				if (_firstTime)
				{
					_firstTime = false;
				}
			}
			finally
			{
				if (pWI != null) pWI.Dispose();
			}
		}

		private void SaveQuality()
		{
			string strQualityDesc = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbQuality.Text, _pXVData.ProfileCode);

			XV.Questions pQuestData = _pXVData.GetQualities(false, false, false);
			ABPairSet pQuestDataFilter = new ABPairSet();

			int nQuests = pQuestData.Count;
			XVData.CreateSectionFilter(pQuestDataFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Quality]);
			for (int nQuest=0; nQuest<nQuests; nQuest++)
			{
				string strDesc = pQuestData[nQuest].Desc;

				if (strDesc == strQualityDesc)
				{
					string strTag = pQuestData[nQuest].Tag;
					_pXVData.StructQuality = strTag;

					// Tie basement quality to chosen quality if it hasn't been done so manually
					if (!_pXVData.GetStructVarEdited((int)XVDataRes.ResStructVar.BasementQuality))
					{
						_pXVData.PutBasementQuality(strTag);
					}

					// The previous loaded tag goes in before GetLoadedQuality is updated, so the
					// reapply step can compare the old value with the new one. The other Save
					// methods follow the same order.
					_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedQuality, strTag);
					_pXVData.GetLoadedQuality = strTag;

					// Calculate quality points
					_pXVData.QualityPoints = _pXVData.GetQualityPointsFromTag(strTag);

					return;
				}
			}
		}

		private void SaveUsage()
		{
			string strUsageDesc;
			string strUsageTag;

			ABPair pStructOccupValPair;

			if (_pXVData.IsResidential)
			{
				strUsageDesc = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbUsage.Text, _pXVData.ProfileCode);

				XV.Questions pStructOccupValQuest = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Purpose);
				ABSymbolTree3Doc pXpertVars = _pXVData.EstData.Info.XpertVars;

				ABPairSet pStructOccupValFilter = new ABPairSet();
				int nQuests = pStructOccupValQuest.Count;
				XVData.CreateSectionFilter(pStructOccupValFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Purpose]);
				for (int nQuest=0; nQuest<nQuests; nQuest++)
				{
					string strDesc = pStructOccupValQuest[nQuest].Desc;

					if (strDesc == strUsageDesc)
					{
						strUsageTag = pStructOccupValQuest[nQuest].Tag;

						// Save in session - but not in the value - it's special
						pStructOccupValPair = new ABPair(strUsageTag, 100);
						pXpertVars.SaveAnswer(pStructOccupValFilter, pStructOccupValPair);

						// Save in API
						_pXVData.StructPurpose = strUsageTag;

						// Save in foundation profile selection cache
						_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedUsage, strUsageTag);
						_pXVData.GetLoadedUsage = strUsageTag;

						return;
					}
				}
			}
			else if (_pXVData.IsCondoBWI)
			{
				// Save in API
				_pXVData.StructPurpose = "1";
				_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedUsage, "1");
				_pXVData.GetLoadedUsage = "1";
			}
		}

		private void SaveStyle()
		{
			string strStyleDesc = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbStyle.Text, _pXVData.ProfileCode);

			XV.Questions pStyleData = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Style);
			ABPairSet pStyleDataFilter = new ABPairSet();
			int nQuests = pStyleData.Count;
			XVData.CreateSectionFilter(pStyleDataFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Style]);

			// Quality points are recalculated before the style tag changes.
			_pXVData.CalculateQualityPoints();

			// Set value in session for req'd styles to be selected by xvs
			for (int nQuest = 0; nQuest < nQuests; nQuest++)
			{
				string strDesc = pStyleData[nQuest].Desc;

				if (strDesc == strStyleDesc)
				{
					string strTag = pStyleData[nQuest].Tag;

					// Save in API
					_pXVData.StructStyle = strTag;

					// Save in foundation profile selection cache
					_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedStyle, strTag);
					// The style reapply defaults use the same old/new pair as the foundation
					// defaults, and both run before GetLoadedStyle is overwritten.
					_pXVData.PutReapplyStyleDefaults(_pXVData.GetLoadedStyle, strTag);

					_pXVData.GetLoadedStyle = strTag;

					return;
				}
			}
		}

		private void _upDownYearBuilt_Leave(object sender, EventArgs e)
		{
			// Saved when focus leaves the spinner, not on each change, then listeners are told the
			// year changed.
			int intValue = _upDownYearBuilt.Value;
			_pXVData.PutYearBuilt(intValue);
			// The event field is copied to a local so a handler that unsubscribes between the null
			// check and the call cannot cause an error.
			ResYearBuiltChangedDelegate pDel = ResYearBuiltChanged;
			if (pDel != null)
			{
				pDel();
			}
		}

		private void SaveYearBuilt()
		{
			int intValue = _upDownYearBuilt.Value;
			_pXVData.PutYearBuilt(intValue);

			// Save in foundation profile selection cache
			_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedYearBuilt, intValue);
			_pXVData.GetLoadedYearBuilt = intValue;

			XWDateTime pXWDate = new XWDateTime(true);
			// The age is the current year minus the year built, for example 2 for a current year 2
			// after it. The effective age follows it only until a user edits the effective age.
			int intAge = pXWDate.Year - intValue;
			_pXVData.ACVActualAge = intAge;
			if (!_pXVData.ACVEffectiveAgeEdited)
			{
				_pXVData.ACVEffectiveAge = intAge;
			}
		}

		private void SaveProfile()
		{
			string strProfileDesc = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbProfile.Text, _pXVWrit.ProfileCode);

			int nQuestions			   = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.Profile).Count;
			for( int i=0; i<nQuestions; i++ )
			{
				string strTag = _pXVData.GetTagForQuestionSectionAndIndex((int)XVDataRes.ResQuestSection.Profile, i);

				if (strProfileDesc == _pXVData.GetStructTypeDesc(strTag))
				{
					// Exactly one profile gets 100 percent and all others 0. If the text matches
					// no description, every type ends up at 0.
					_pXVData.PutPercentStructType(strTag, 100);

					// Save in foundation profile selection cache
					_pXVData.PutReapplyFoundationDefaults(_pXVData.GetLoadedProfile, strTag);
					_pXVData.GetLoadedProfile = strTag;
				}
				else
				{
					_pXVData.PutPercentStructType(strTag, 0);
				}
			}
		}

		private void SavePercentHalfStoryFinished()
		{
			// Update the updown
			if (_halfStorySelected)
			{
				// The spinner value is kept only while a half story is selected; otherwise the
				// finished share is forced to 0.
				int intPercentHalfStoryFinished = _upDownPercentHalfStoryFinished.Value;
				_pXVData.PercentHalfStoryFinished = intPercentHalfStoryFinished;
			}
			else
			{
				_pXVData.PercentHalfStoryFinished = 0;
			}
		}

		private void SaveSquareFootage()
		{
			int intCalcStructSF = _calcBoxSF.IntVal;
			_pXVData.PutUserDefinedTotalSF(intCalcStructSF);

			// Save in foundation profile selection cache
			_pXVData.PutReapplyStyleDefaults(		_pXVData.GetLoadedSquareFootage, intCalcStructSF);
			_pXVData.PutReapplyFoundationDefaults(	_pXVData.GetLoadedSquareFootage, intCalcStructSF);
			if (_pXVData.IsCondoBWI)
			{
				_pXVData.PutReapplyNonFoundationDefaults(_pXVData.GetLoadedSquareFootage, intCalcStructSF);
			}
			_pXVData.GetLoadedSquareFootage = intCalcStructSF;
			// A total of zero or less marks the square footage as unknown.
			_pXVData.SFKnown = (intCalcStructSF > 0);
		}

		private void SaveSiteAccess()
		{
			string strSiteAccessDesc = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbSiteAccess.Text, _pXVData.ProfileCode);

			XV.Questions pSiteAccessQuest = _pXVData.GetQuestions((int)XVDataRes.ResQuestSection.SiteAccess);

			ABPairSet pSiteAccessFilter = new ABPairSet();
			int nQuests = pSiteAccessQuest.Count;
			XVData.CreateSectionFilter(pSiteAccessFilter, XVData.xvDataQuestSectTags[(int)XVDataRes.ResQuestSection.Style]);
			for (int nQuest=0; nQuest<nQuests; nQuest++)
			{
				string strDesc = pSiteAccessQuest[nQuest].Desc;

				if (String.Compare(strDesc, strSiteAccessDesc) == 0)
				{
					string strTag = pSiteAccessQuest[nQuest].Tag;
					_pXVData.SiteAccess = strTag;
					return;
				}
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyOverviewSection));
			this._crdPropertyOverview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._picBoxOQW)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._picBoxErrorAdditions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epSF)).BeginInit();
			this._pnlUsage.SuspendLayout();
			this._pnlCoverageType.SuspendLayout();
			this._pnlQuality.SuspendLayout();
			this._pnlStories.SuspendLayout();
			this._pnlHalfStoryPercent.SuspendLayout();
			this._pnlSquareFeet.SuspendLayout();
			this._pnlSiteAccess.SuspendLayout();
			this.SuspendLayout();
			// 
			// _imageListOQW
			// 
			this._imageListOQW.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageListOQW.ImageStream")));
			this._imageListOQW.Images.SetKeyName(0, "");
			this._imageListOQW.Images.SetKeyName(1, "");
			// 
			// _lblQuality
			// 
			this._lblQuality.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// _lblUsage
			// 
			this._lblUsage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// _lblStyle
			// 
			this._lblStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// _lblProfile
			// 
			this._lblProfile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// _lblSquareFootage
			// 
			this._lblSquareFootage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// _lblYearBuilt
			// 
			this._lblYearBuilt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// _lblSiteAccess
			// 
			this._lblSiteAccess.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// _lblCoverageType
			// 
			this._lblCoverageType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			// 
			// PropertyOverviewSection
			// 
			this.Name = "PropertyOverviewSection";
			this._crdPropertyOverview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._picBoxOQW)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._picBoxErrorAdditions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epSF)).EndInit();
			this._pnlUsage.ResumeLayout(false);
			this._pnlCoverageType.ResumeLayout(false);
			this._pnlQuality.ResumeLayout(false);
			this._pnlStories.ResumeLayout(false);
			this._pnlHalfStoryPercent.ResumeLayout(false);
			this._pnlSquareFeet.ResumeLayout(false);
			this._pnlSquareFeet.PerformLayout();
			this._pnlSiteAccess.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
