/*
 * Edits a structure's square-footage detail docs: one ground level plus above-grade and
 * below-grade levels. Initialize stores the limits, validates the docs, sizes the window and the
 * level control, then loads the docs into the control while _loading is set, so the control's
 * change events do not mark the form dirty. Each later edit raises the totals-changed event, which
 * refreshes the totals, the add-levels controls and the level limits, and sets _okToSave. Submit
 * rebuilds the doc collection from the control in ground, above, below order. The square-footage
 * and percent spinners recompute each other, and _updatingAddSpinners stops that from looping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;

namespace XV.UI
{
	public class SFDetail : FormBase
	{
		#region Properties

		/// <summary>
		/// Initialize replaces this collection with the one passed in, and Submit rewrites its
		/// contents from the level control.
		/// </summary>
		[NotNull]	
		public XVSqFtDetailsDoc SFDetailDocs
		{
			get { return _sfDetailDocs; }
			set { _sfDetailDocs = value; }
		}
		[NotNull]
		private XVSqFtDetailsDoc _sfDetailDocs = new XVSqFtDetailsDoc();

		#endregion properties

		#region constants
		
		/// <summary>
		/// Scales the primary screen height to get the form's maximum height; for example, 1080 *
		/// 0.9 = 972.
		/// </summary>
		private const double PRIMARY_SCREEN_REDUCTION_FACTOR = 0.9;
		/// <summary>
		/// Subtracted from the form's maximum height to cap the levels card; with 972 the card may
		/// grow to 514.
		/// </summary>
		private const int CARD_LEVELS_MAX_HEIGHT_OFFSET = 458;
		/// <summary>
		/// Subtracted from the form's maximum height to give the height passed to the level
		/// control; with 972 that is 488.
		/// </summary>
		private const int SF_DETAIL_CONTROL_MAX_HEIGHT_OFFSET = 484;
		/// <summary>
		/// Space left below the button panel when the form height is recomputed after the card
		/// resizes.
		/// </summary>
		private const int BOTTOM_OFFSET = 37;

		#endregion

		#region constructors

		/// <summary>
		/// LanguageReplacer runs after InitializeComponent, so the controls it is given already
		/// exist.
		/// </summary>
		public SFDetail()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		#endregion constructors

		#region event handlers

		/// <summary>
		/// Returns early while LoadData fills the control, so loading alone never enables saving.
		/// </summary>
		private void _sfDetailControl_SquareFootageDetailControlSFTotalsChanged(object sender, EventArgs e)
		{
			if (_loading) return;
			UpdateSFTotalLabels();
			SetAddControlsEnabled();
			UpdateAddSpinners(_calcTypeToAdd);
			SetMaxLevelsToAdd();
			// Without this flag, SaveSquareFootageDetailItems returns without writing anything.
			_okToSave = true;
		}
		
		/// <summary>
		/// SaveData does nothing unless _okToSave is set, so Submit without edits leaves the docs
		/// untouched.
		/// </summary>
		private void _btnSubmit_Click(object sender, EventArgs e)
		{
			SaveData();
			Close();
		}

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void _btnAddLevels_Click(object sender, EventArgs e)
		{
			AddGroupOfLevels();
		}

		private void _btnClearLevels_Click(object sender, EventArgs e)
		{
			ClearAddFields();
		}

		/// <summary>
		/// Makes square footage the driving value and recomputes the percent spinner; the guard
		/// ignores the change that UpdateAddSpinners itself makes.
		/// </summary>
		private void _spnSqFt_Spinner2ValueChanged(object sender, EventArgs e)
		{
			if (_updatingAddSpinners) return;
			_calcTypeToAdd = XVSqFtUtil.CalcType.SF;
			UpdateAddSpinners(_calcTypeToAdd);
		}

		/// <summary>
		/// Makes percent the driving value and recomputes the square-footage spinner from it.
		/// </summary>
		private void _spnPct_Spinner2ValueChanged(object sender, EventArgs e)
		{
			if (_updatingAddSpinners) return;
			_calcTypeToAdd = XVSqFtUtil.CalcType.Percent;
			UpdateAddSpinners(XVSqFtUtil.CalcType.Percent);
		}

		private void _btnResetFields_Click(object sender, EventArgs e)
		{
			_sfDetailControl.Reset();
			ClearAddFields();
			SetMaxLevelsToAdd();
		}

		private void _rbAboveGrade_CheckedChanged(object sender, EventArgs e)
		{
			SetMaxLevelsToAdd();
			SetAddControlsEnabled();
		}

		/// <summary>
		/// Both radio buttons raise CheckedChanged when the selection flips, so this handler runs
		/// on every switch and keeps the height group's visibility current.
		/// </summary>
		private void _rbBelowGrade_CheckedChanged(object sender, EventArgs e)
		{
			SetMaxLevelsToAdd();
			SetAddControlsEnabled();
			SetHeightBreakdownVisible();
		}

		private void _spnLevelsToAdd_Spinner2ValueChanged(object sender, EventArgs e)
		{
			SetLevelsToAddEnabled();
		}
		
		/// <summary>
		/// The shallow-height label is updated even during loading so that it matches the loaded
		/// value; only a user change enables saving.
		/// </summary>
		private void _spnPctFullBsmt_Spinner2ValueChanged(object sender, EventArgs e)
		{
			UpdatePercentFullBasement();
			
			if(_loading) { return; }

			_okToSave = true;
		}
		
		/// <summary>
		/// The card auto-sizes as levels are added or removed, so the add-levels group and the
		/// buttons are restacked under it and the form height follows.
		/// </summary>
		private void _crdLevels_SizeChanged(object sender, EventArgs e)
		{
			_gbAddLevels.Top = _crdLevels.Bottom + 4;
			_pnlButtons.Top = _gbAddLevels.Bottom;
			Height = _pnlButtons.Bottom + BOTTOM_OFFSET;
		}
		
		#endregion event handlers

		#region methods

		/// <summary>
		/// The order matters here. _initializing makes CalculateMaxBelowGradeLevels count
		/// above-grade levels from the docs, because the control is still empty. SetMaxSize must
		/// run before the control is initialized, because the control's height limit is derived
		/// from MaximumSize.Height.
		/// </summary>
		public void Initialize(
			bool isReadOnly, 
			[NotNull]string useTag, 
			[NotNull]string headerText, 
			[NotNull]XVSqFtDetailsDoc sfDetails, 
			int aboveGradeLimit, 
			int belowGradeLimit,
			[NotNull]List<string> belowGradeInclusions,
			[NotNull]List<string> belowGradeExclusions,
			int minAboveGradeLevelsRequired)
		{
			_initializing = true;

			Text = headerText;
			_sfDetailDocs = sfDetails;
			SetGraphic();
			InitializeEmphasisLabels();
			_useTag = useTag;
			_aboveGradeLimit = aboveGradeLimit;
			_belowGradeLimit = belowGradeLimit;
			_belowGradeInclusions = belowGradeInclusions;
			_belowGradeExclusions = belowGradeExclusions;
			_minAboveGradeLevelsRequired = minAboveGradeLevelsRequired;

			// Validation runs against the docs before they are loaded, using the below-grade limit
			// computed from the docs.
			ValidateSFDetailDocs();
			SetMaxSize();


			// Initialize the controls
			_sfDetailControl.Initialize(
				aboveGradeLimit, 
				CalculateMaxBelowGradeLevels(), 
				MaximumSize.Height - SF_DETAIL_CONTROL_MAX_HEIGHT_OFFSET);

			// Cleared before loading, so from here on the level counts come from the control.
			_initializing = false;

			// Add existing levels
			LoadData();

			// The totals-changed events were ignored during loading, so the labels and limits are
			// refreshed once here.
			UpdateSFTotalLabels();
			SetMaxLevelsToAdd();
			SetAddControlsEnabled();
			SetHeightBreakdownVisible();

			// Check if the form should be readOnly
			if (isReadOnly) { MakeFormReadOnly(); }
		}

		#endregion methods

		#region Private methods

		/// <summary>
		/// Caps the form at 90% of the primary screen height and the levels card at that height
		/// minus its offset, so the card cannot push the buttons off screen.
		/// </summary>
		private void SetMaxSize() 
		{
			int maxHeight = 
				SysMath.RoundDoubleToInt(Screen.PrimaryScreen.Bounds.Height * PRIMARY_SCREEN_REDUCTION_FACTOR);
			MaximumSize = new Size(MaximumSize.Width, maxHeight);
			_crdLevels.MaximumSize = new Size(
				_crdLevels.MaximumSize.Width, 
				MaximumSize.Height - CARD_LEVELS_MAX_HEIGHT_OFFSET);
		}
		
		/// <summary>
		/// Full and shallow heights share 100%: a full-height value of 75 shows 25 as shallow.
		/// </summary>
		private void UpdatePercentFullBasement() 
		{
			int percentFullBsmt = _spnPctFullBsmt.Value;
			int percentShallowHeight = 100 - percentFullBsmt;
			_lblPctShallowHeightTotal.Text = percentShallowHeight.ToString();
		}

		/// <summary>
		/// Returns the add panel to its defaults: Above selected, minimum levels, and zero square
		/// feet and percent.
		/// </summary>
		private void ClearAddFields()
		{
			_rbAboveGrade.Checked = true;
			_spnLevelsToAdd.Value = _spnLevelsToAdd.MinValue;
			_spnSqFt.Value = 0;
			_spnPct.Value = 0;
		}

		/// <summary>
		/// The Add button needs both an enabled levels spinner and a positive count, so a zero
		/// count disables it even when the limits allow adding.
		/// </summary>
		private void SetLevelsToAddEnabled()
		{
			_btnAddLevels.Enabled = _spnLevelsToAdd.Enabled && _spnLevelsToAdd.Value > 0;
		}

		/// <summary>
		/// Disables every control, then re-enables the button panel so Cancel still closes the form
		/// while Submit stays disabled.
		/// </summary>
		private void MakeFormReadOnly() 
		{
			MakeFormModifiable(false);
			_pnlButtons.Enabled = true;
			_btnSubmit.Enabled = false;
		}

		/// <summary>
		/// "N0" formats with culture group separators and no decimals, for example 12345 as
		/// "12,345".
		/// </summary>
		private void UpdateSFTotalLabels()
		{
			int aboveGradeTotal = _sfDetailControl.AboveGradeTotal;
			int belowGradeTotal = _sfDetailControl.BelowGradeTotal;
			int total = aboveGradeTotal + belowGradeTotal;

			_lblAboveGradeSFTotal.Text = aboveGradeTotal.ToString("N0");
			_lblBelowGradeSFTotal.Text = belowGradeTotal.ToString("N0");
			_lblTotalSFTotal.Text = total.ToString("N0");
		}

		private void InitializeEmphasisLabels()
		{
			_lblAboveGradeSF.InitializeRichTextBox();
			_lblBelowGradeSF.InitializeRichTextBox();
			_lblTotalSF.InitializeRichTextBox();
		}

		/// <summary>
		/// Loads the embedded resource image and disposes of any previous image before replacing
		/// it; any exception is swallowed and the picture box keeps its current image.
		/// </summary>
		private void SetGraphic()
		{
			try 
			{
				Bitmap bm = new Bitmap(typeof(SFDetail), "CmcSFGraphic.jpg");
				if (_pbSquareFootageDetailImage.Image != null) 
				{
					_pbSquareFootageDetailImage.Image.Dispose();
				}
				_pbSquareFootageDetailImage.Image = (Image) bm;
			}
			catch(Exception) 
			{
			}
		}
		
		/// <summary>
		/// _loading is set only around the load, so the control events raised by the adds are
		/// ignored.
		/// </summary>
		private void LoadData() 
		{
			using(new WaitIndicator()) 
			{
				_loading = true;
				LoadSquareFootageDetailItems();
				_loading = false;
			}
		}

		/// <summary>
		/// Nothing is loaded unless a ground-level doc exists; without one, the above- and
		/// below-grade docs are not shown either.
		/// </summary>
		private void LoadSquareFootageDetailItems()
		{
			if (_sfDetailDocs.Count == 0) { return; }

			// Add Ground Level doc
			List<XVSqFtDetailDoc> sfDetails;
			if (XVData.GetGroundLevelDetailItem(_sfDetailDocs, out sfDetails))
			{
				// Only the first ground-level item returned is used.
				int totalSF = sfDetails[0].TotalSF;
				_sfDetailControl.SetGroundLevelItemSF(totalSF);
			}
			else
			{
				return;
			}

			// Add Above Grade docs
			sfDetails = XVData.GetSFDetailItems(_sfDetailDocs, XVSqFtUtil.GradeType.Above);
			foreach (XVSqFtDetailDoc sfDetail in sfDetails)
			{
				int level = sfDetail.Level;
				int totalSF = sfDetail.TotalSF;
				int percent = sfDetail.PercentOfGround;
				XVSqFtUtil.CalcType calcType = XVSqFtUtil.IntToCalcType(sfDetail.CalcType);

				_sfDetailControl.AddAboveGradeItem(level, totalSF, percent, calcType);
			}

			// Add Below Grade docs
			sfDetails = XVData.GetSFDetailItems(_sfDetailDocs, XVSqFtUtil.GradeType.Below);
			bool isFirstDoc = true;
			foreach (XVSqFtDetailDoc sfDetail in sfDetails)
			{
				int level = sfDetail.Level;
				int totalSF = sfDetail.TotalSF;
				int percent = sfDetail.PercentOfGround;
				XVSqFtUtil.CalcType calcType = XVSqFtUtil.IntToCalcType(sfDetail.CalcType);

				// Percent full basement is read from the first below-grade doc only; the form has
				// a single spinner for it.
				if (isFirstDoc) _spnPctFullBsmt.Value = sfDetail.PercentFullBasement;
				isFirstDoc = false;

				_sfDetailControl.AddBelowGradeItem(level, totalSF, percent, calcType);
			}

			// Finally, arrange all of the documents
			_sfDetailControl.ArrangeControls();
		}
		
		private void SaveData() 
		{
			using(new WaitIndicator()) 
			{
				SaveSquareFootageDetailItems();
			}
		}

		/// <summary>
		/// The collection is cleared before the ground item is checked, so a ground level with zero
		/// square feet leaves it empty, with the changed flag set and _okToSave still true.
		/// </summary>
		private void SaveSquareFootageDetailItems()
		{
			if (!_okToSave) { return; }

			UpdateSFTotalLabels();
			_sfDetailDocs.RemoveAll();
			_sfDetailDocs.SquareFootageDetailsChanged = true;

			// Save the Ground Level Doc
			XVSqFtDetailDoc sfDetailDoc;
			if (!GetSFDetailItem(0, XVSqFtUtil.GradeType.Ground, out sfDetailDoc))
			{
				return;
			}
			_sfDetailDocs.Add(sfDetailDoc);

			// Save the Above Grade Docs
			for (int i = 0; i < _sfDetailControl.AboveGradeCount; i++)
			{
				if (GetSFDetailItem(i, XVSqFtUtil.GradeType.Above, out sfDetailDoc))
				{
					_sfDetailDocs.Add(sfDetailDoc);
				}
			}

			// Save the Below Grade Docs
			for (int i = 0; i < _sfDetailControl.BelowGradeCount; i++) 
			{
				if (GetSFDetailItem(i, XVSqFtUtil.GradeType.Below, out sfDetailDoc))
				{
					_sfDetailDocs.Add(sfDetailDoc);
				}
			}
			_okToSave = false;
		}

		/// <summary>
		/// Every below-grade doc gets the current percent full basement value. Returns true only
		/// for a positive TotalSF, and the out doc is assigned in every case.
		/// </summary>
		private bool GetSFDetailItem(
		    int itemIndex,
			XVSqFtUtil.GradeType gradeType, 
			[NotNull]out XVSqFtDetailDoc sfDetailDoc)
		{
			sfDetailDoc = CreateSFDetailDoc(itemIndex, gradeType);
			if (gradeType == XVSqFtUtil.GradeType.Below)
				sfDetailDoc.PercentFullBasement = _spnPctFullBsmt.Value;
			return sfDetailDoc.TotalSF > 0;
		}

		/// <summary>
		/// Ground data comes from SFDetailControl's static level and percent plus the control's
		/// ground SF; other grades are read by index. Level numbers are then reassigned from the
		/// index, so stored levels always follow list order.
		/// </summary>
		[NotNull]
		private XVSqFtDetailDoc CreateSFDetailDoc(
			int itemIndex,
			XVSqFtUtil.GradeType gradeType)
		{
			var result = new XVSqFtDetailDoc();

			int levelNumber, percentOfGround, totalSF;
			if (gradeType == XVSqFtUtil.GradeType.Ground)
			{
				levelNumber = SFDetailControl.GetGroundItemLevel();
				percentOfGround = SFDetailControl.GetGroundItemPercent();
				totalSF = _sfDetailControl.GetGroundItemSF();
			}
			else
			{
				levelNumber = _sfDetailControl.GetDetailItemLevel(itemIndex, gradeType);
				percentOfGround = _sfDetailControl.GetDetailItemPercent(itemIndex, gradeType);
				totalSF = _sfDetailControl.GetDetailItemSF(itemIndex, gradeType);
			}
			var levelNumberIsValid = IsLevelNumberValid(itemIndex, ref levelNumber, gradeType);
			// An invalid level or zero square feet returns the doc with no fields set here.
			if (!levelNumberIsValid || totalSF == 0) return result;

			result.GradeType = XVSqFtUtil.GradeTypeToInt(gradeType);
			result.CalcType = XVSqFtUtil.CalcTypeToInt(
				_sfDetailControl.GetDetailItemCalcType(itemIndex, gradeType));
			result.Level = levelNumber;
			result.PercentOfGround = percentOfGround;
			result.TotalSF = totalSF;
			return result;
		}

		/// <summary>
		/// Derives the level from the item's position: above-grade index 0 becomes level 2 and
		/// index 3 becomes level 5, below-grade index 0 becomes level 1, and ground must already be
		/// 1. A negative index fails the check.
		/// </summary>
		private static bool IsLevelNumberValid(
			int itemIndex,
			ref int levelNumber, 
			XVSqFtUtil.GradeType gradeType)
		{
			switch (gradeType)
			{
				case XVSqFtUtil.GradeType.Above:
					// First above grade is level 2
					levelNumber = itemIndex + 2;
					return (levelNumber >= 2);
				case XVSqFtUtil.GradeType.Ground:
					return (levelNumber == 1);
				case XVSqFtUtil.GradeType.Below:
					// First below grade is level 1
					levelNumber = itemIndex + 1;
					return (levelNumber >= 1);
				default:
					return false;
			}
		}

		/// <summary>
		/// The current value is clamped before the maximum is lowered; for example, value 5 with a
		/// new maximum of 3 becomes 3.
		/// </summary>
		private void SetMaxLevelsToAdd()
		{
			XVSqFtUtil.GradeType gradeTypeToAdd = GetGradeTypeToAdd();
			int maxLevelsToAdd = GetMaxLevels(gradeTypeToAdd);
			_spnLevelsToAdd.Value = Math.Min(_spnLevelsToAdd.Value, maxLevelsToAdd);
			_spnLevelsToAdd.MaxValue = maxLevelsToAdd;
		}

		/// <summary>
		/// Returns how many more levels of the grade may be added. For Above with
		/// MaxAboveGradeLevels 10 (ground included) and 4 existing levels, the result is 9 - 4 = 5.
		/// When existing levels exceed the limit, the result is 0, never negative.
		/// </summary>
		private int GetMaxLevels(XVSqFtUtil.GradeType gradeType)
		{
			switch (gradeType)
			{
				case XVSqFtUtil.GradeType.Above:
					// Limit is max levels minus ground level
					int maxAboveGradeLevels = _sfDetailControl.MaxAboveGradeLevels - 1;
					// Don't let max levels be lower than existing number of levels
					int aboveGradeCount = _sfDetailControl.AboveGradeCount;
					if (maxAboveGradeLevels < aboveGradeCount) 
					{
						maxAboveGradeLevels = aboveGradeCount;
					}
					return maxAboveGradeLevels - aboveGradeCount;
				case XVSqFtUtil.GradeType.Below:
					// The below-grade limit depends on the current above-grade count, so it is
					// pushed to the control before it is read.
					ValidateBelowGradeLevels();
					int maxBelowGradeLevels = _sfDetailControl.MaxBelowGradeLevels;
					// Don't let max levels be lower than existing number of levels
					int belowGradeCount = _sfDetailControl.BelowGradeCount;
					if (maxBelowGradeLevels < belowGradeCount)
					{
						maxBelowGradeLevels = belowGradeCount;
					}
					return maxBelowGradeLevels - belowGradeCount;
				default:
					return 0;
			}
		}

		private void ValidateSFDetailDocs()
		{
			XVDataCmc.ValidateSFDetails(
				_sfDetailDocs,
				_aboveGradeLimit,
				CalculateMaxBelowGradeLevels());
		}
		
		private void ValidateBelowGradeLevels()
		{
			int maxBelowGradeLevels = CalculateMaxBelowGradeLevels();
			_sfDetailControl.MaxBelowGradeLevels = maxBelowGradeLevels;
			_sfDetailControl.ValidateBelowGradeLevels();
		}
		
		/// <summary>
		/// A use tag in the exclusion list turns off the inclusion lookup. During Initialize the
		/// above-grade count comes from the docs, and afterwards from the control.
		/// </summary>
		private int CalculateMaxBelowGradeLevels()
		{
			var lookForInclusionFlag = !_belowGradeExclusions.Contains(_useTag);
			var tagIsInList = _belowGradeInclusions.Contains(_useTag);
			bool minAboveGradeLevelsRequirementIsSatisfied;
			if (_initializing)
			{
				minAboveGradeLevelsRequirementIsSatisfied =
					GetAboveGradeCountFromSFDetail() >= _minAboveGradeLevelsRequired;
			}
			else
			{
				minAboveGradeLevelsRequirementIsSatisfied =
					GetAboveGradeCount() >= _minAboveGradeLevelsRequired;
			}
			var maxBelowGradeLevel = XVDataCmc.CalculateMaxBelowGradeLevels(
				lookForInclusionFlag,
				tagIsInList,
				minAboveGradeLevelsRequirementIsSatisfied,
				_belowGradeLimit);
			return maxBelowGradeLevel;
		}
		
		/// <summary>
		/// Counts the ground level as one level, but only if it has square footage; a ground level
		/// with 3 above-grade levels gives 4.
		/// </summary>
		private int GetAboveGradeCount()
		{
			if (_sfDetailControl.GetGroundItemSF() == 0) { return 0; }
			return _sfDetailControl.AboveGradeCount + 1;
		}
				
		/// <summary>
		/// Same count as GetAboveGradeCount but taken from the docs: 0 without a ground doc,
		/// otherwise 1 plus the above-grade docs.
		/// </summary>
		private int GetAboveGradeCountFromSFDetail()
		{
			List<XVSqFtDetailDoc> sfDetails;
			if (!XVData.GetGroundLevelDetailItem(_sfDetailDocs, out sfDetails)) { return 0; }
			int groundLevelCount = 1;
			sfDetails = XVData.GetSFDetailItems(_sfDetailDocs, XVSqFtUtil.GradeType.Above);
			groundLevelCount += sfDetails.Count;

			return groundLevelCount;
		}

		/// <summary>
		/// The guard stays set while the other spinner is assigned, so its change handler returns
		/// at once; it is cleared on the early return as well.
		/// </summary>
		private void UpdateAddSpinners(XVSqFtUtil.CalcType calcType)
		{
			_updatingAddSpinners = true;

			double groundSF = _sfDetailControl.GetGroundItemSF();
			if (groundSF == 0)
			{
				_updatingAddSpinners = false;
				return;
			}

			int spinnerValue = GetAddSpinnerValue(groundSF, calcType);
			switch (calcType)
			{
				case XVSqFtUtil.CalcType.SF:
					int maxPercent = 
						SFDetailControl.GetMaxPercent(_sfDetailControl.GetGroundItemSF());
					// The derived percent is capped by the maximum that SFDetailControl allows for
					// the current ground SF.
					_spnPct.Value = Math.Min(spinnerValue, maxPercent);
					break;
				case XVSqFtUtil.CalcType.Percent:
					_spnSqFt.Value = spinnerValue;
					break;
			}

			_updatingAddSpinners = false;
		}

		/// <summary>
		/// With ground 2000, a square-footage value of 1500 gives 75 percent, and a percent value
		/// of 60 gives 1200 square feet; both are rounded to int.
		/// </summary>
		private int GetAddSpinnerValue(
			double groundSF, 
			XVSqFtUtil.CalcType calcType)
		{
			if (groundSF == 0d) { return 0; }
			int result;

			switch (calcType)
			{
				case XVSqFtUtil.CalcType.SF:
					double totalSF = _spnSqFt.Value;
					double percent = totalSF / groundSF * 100d;
					result = SysMath.RoundDoubleToInt(percent);
					break;
				case XVSqFtUtil.CalcType.Percent:
					double percentToAdd = _spnPct.Value;
					double sf = groundSF * percentToAdd / 100d;
					result = SysMath.RoundDoubleToInt(sf);
					break;
				default:
					result = 0;
					break;
			}

			return result;
		}

		/// <summary>
		/// Adding needs ground square footage and room under the grade's limit. For Above with a
		/// limit of 3, ground plus 2 above-grade levels counts as 3 and disables the controls.
		/// SetLevelsToAddEnabled runs last to apply the zero-count rule to the Add button.
		/// </summary>
		private void SetAddControlsEnabled()
		{
			int groundItemSF = _sfDetailControl.GetGroundItemSF();
			var groundSFIsPresent = groundItemSF > 0;
			bool groundSFAndGradeLimitsSatisfied;
			if (GetGradeTypeToAdd() == XVSqFtUtil.GradeType.Above)
			{
				bool aboveGradeLimitIsSatisfied = GetAboveGradeCount() < _aboveGradeLimit;
				groundSFAndGradeLimitsSatisfied = groundSFIsPresent && aboveGradeLimitIsSatisfied;
			}
			else
			{
				int maxBelowGradeLevels = CalculateMaxBelowGradeLevels();
				bool belowGradeLimitIsSatisfied =
					_sfDetailControl.BelowGradeCount < maxBelowGradeLevels;
				groundSFAndGradeLimitsSatisfied = groundSFIsPresent && belowGradeLimitIsSatisfied;
			}
			_spnLevelsToAdd.Enabled = groundSFAndGradeLimitsSatisfied;
			_spnSqFt.Enabled = groundSFAndGradeLimitsSatisfied;
			_spnPct.Enabled = groundSFAndGradeLimitsSatisfied;
			_btnAddLevels.Enabled = groundSFAndGradeLimitsSatisfied;
			_btnClear.Enabled = groundSFAndGradeLimitsSatisfied;
			SetLevelsToAddEnabled();
		}

		/// <summary>
		/// _calcTypeToAdd tells the control which of the two spinner values the user entered last.
		/// </summary>
		private void AddGroupOfLevels()
		{
			SuspendLayout();

			int levels = _spnLevelsToAdd.Value;
			int sqFt = _spnSqFt.Value;
			int percent = _spnPct.Value;
			XVSqFtUtil.GradeType gradeType = GetGradeTypeToAdd();
			_sfDetailControl.AddLevelGroup(levels, sqFt, percent, gradeType, _calcTypeToAdd);

			ClearAddFields();
			SetHeightBreakdownVisible();

			ResumeLayout();
		}

		private XVSqFtUtil.GradeType GetGradeTypeToAdd()
		{
			if (_rbBelowGrade.Checked) { return XVSqFtUtil.GradeType.Below; }
			return XVSqFtUtil.GradeType.Above;
		}

		/// <summary>
		/// The height breakdown shows while Below is selected or any below-grade level exists.
		/// </summary>
		private void SetHeightBreakdownVisible()
		{
			bool visible = (_rbBelowGrade.Checked || _sfDetailControl.BelowGradeCount > 0);
			_gbHeight.Visible = visible;
		}

		#endregion private methods

		#region Loading

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_pnlButtons = new Panel();
			_btnResetFields = new Button();
			_btnCancel = new Button();
			_btnSubmit = new Button();
			_pbSquareFootageDetailImage = new PictureBox();
			_pnlSFTotals = new Panel();
			_lblSeparator = new Label();
			_lblTotalSFTotal = new Label();
			_lblBelowGradeSFTotal = new Label();
			_lblAboveGradeSFTotal = new Label();
			_lblTotalSF = new EmphasisLabel();
			_lblBelowGradeSF = new EmphasisLabel();
			_lblAboveGradeSF = new EmphasisLabel();
			_crdLevels = new Card();
			_sfDetailControl = new SFDetailControl();
			_gbAddLevels = new GroupBox();
			_pnlAddLevels = new Panel();
			_gbHeight = new GroupBox();
			_pnlHeightControls = new Panel();
			_lblPctShallowHeight = new Label();
			_lblPctShallowHeightTotal = new Label();
			_spnPctFullBsmt = new AsymSpinner2();
			_lblPctFullBsmt = new Label();
			_btnClear = new Button();
			_spnLevelsToAdd = new AsymSpinner2();
			_btnAddLevels = new Button();
			_lblPctGround = new Label();
			_lblSqFt = new Label();
			_lblLevels = new Label();
			_gbGradeType = new GroupBox();
			_rbBelowGrade = new RadioButton();
			_rbAboveGrade = new RadioButton();
			_spnPct = new AsymSpinner2();
			_spnSqFt = new AsymSpinner2();
			_pnlButtons.SuspendLayout();
			((ISupportInitialize) _pbSquareFootageDetailImage).BeginInit();
			_pnlSFTotals.SuspendLayout();
			_crdLevels.SuspendLayout();
			_gbAddLevels.SuspendLayout();
			_pnlAddLevels.SuspendLayout();
			_gbHeight.SuspendLayout();
			_pnlHeightControls.SuspendLayout();
			_gbGradeType.SuspendLayout();
			SuspendLayout();
			// 
			// _pnlButtons
			// 
			_pnlButtons.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			_pnlButtons.Controls.Add(_btnResetFields);
			_pnlButtons.Controls.Add(_btnCancel);
			_pnlButtons.Controls.Add(_btnSubmit);
			_pnlButtons.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_pnlButtons.Location = new Point(2, 483);
			_pnlButtons.Name = "_pnlButtons";
			_pnlButtons.Size = new Size(649, 30);
			_pnlButtons.TabIndex = 4;
			// 
			// _btnResetFields
			// 
			_btnResetFields.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			_btnResetFields.Location = new Point(3, 4);
			_btnResetFields.Name = "_btnResetFields";
			_btnResetFields.Size = new Size(83, 23);
			_btnResetFields.TabIndex = 3;
			_btnResetFields.Text = "Reset Form";
			_btnResetFields.UseVisualStyleBackColor = true;
			_btnResetFields.Click += _btnResetFields_Click;
			// 
			// _btnCancel
			// 
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnCancel.FlatStyle = FlatStyle.System;
			_btnCancel.Location = new Point(578, 3);
			_btnCancel.Name = "_btnCancel";
			_btnCancel.Size = new Size(64, 24);
			_btnCancel.TabIndex = 1;
			_btnCancel.Text = "Cancel";
			_btnCancel.UseVisualStyleBackColor = true;
			_btnCancel.Click += _btnCancel_Click;
			// 
			// _btnSubmit
			// 
			_btnSubmit.DialogResult = DialogResult.OK;
			_btnSubmit.FlatStyle = FlatStyle.System;
			_btnSubmit.Location = new Point(508, 3);
			_btnSubmit.Name = "_btnSubmit";
			_btnSubmit.Size = new Size(64, 24);
			_btnSubmit.TabIndex = 0;
			_btnSubmit.Text = "Submit";
			_btnSubmit.UseVisualStyleBackColor = true;
			_btnSubmit.Click += _btnSubmit_Click;
			// 
			// _pbSquareFootageDetailImage
			// 
			_pbSquareFootageDetailImage.BorderStyle = BorderStyle.FixedSingle;
			_pbSquareFootageDetailImage.Location = new Point(2, 2);
			_pbSquareFootageDetailImage.Name = "_pbSquareFootageDetailImage";
			_pbSquareFootageDetailImage.Size = new Size(250, 200);
			_pbSquareFootageDetailImage.SizeMode = PictureBoxSizeMode.StretchImage;
			_pbSquareFootageDetailImage.TabIndex = 1;
			_pbSquareFootageDetailImage.TabStop = false;
			// 
			// _pnlSFTotals
			// 
			_pnlSFTotals.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
			_pnlSFTotals.BackColor = SystemColors.ControlLight;
			_pnlSFTotals.BorderStyle = BorderStyle.FixedSingle;
			_pnlSFTotals.Controls.Add(_lblSeparator);
			_pnlSFTotals.Controls.Add(_lblTotalSFTotal);
			_pnlSFTotals.Controls.Add(_lblBelowGradeSFTotal);
			_pnlSFTotals.Controls.Add(_lblAboveGradeSFTotal);
			_pnlSFTotals.Controls.Add(_lblTotalSF);
			_pnlSFTotals.Controls.Add(_lblBelowGradeSF);
			_pnlSFTotals.Controls.Add(_lblAboveGradeSF);
			_pnlSFTotals.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_pnlSFTotals.Location = new Point(313, 40);
			_pnlSFTotals.Name = "_pnlSFTotals";
			_pnlSFTotals.Size = new Size(308, 128);
			_pnlSFTotals.TabIndex = 0;
			// 
			// _lblSeparator
			// 
			_lblSeparator.Location = new Point(9, 65);
			_lblSeparator.Name = "_lblSeparator";
			_lblSeparator.Size = new Size(275, 17);
			_lblSeparator.TabIndex = 6;
			_lblSeparator.Text = "___________________________________________";
			// 
			// _lblTotalSFTotal
			// 
			_lblTotalSFTotal.BackColor = SystemColors.Control;
			_lblTotalSFTotal.BorderStyle = BorderStyle.Fixed3D;
			_lblTotalSFTotal.Location = new Point(166, 91);
			_lblTotalSFTotal.Name = "_lblTotalSFTotal";
			_lblTotalSFTotal.Size = new Size(100, 16);
			_lblTotalSFTotal.TabIndex = 5;
			_lblTotalSFTotal.Text = "0";
			_lblTotalSFTotal.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblBelowGradeSFTotal
			// 
			_lblBelowGradeSFTotal.BackColor = SystemColors.Control;
			_lblBelowGradeSFTotal.BorderStyle = BorderStyle.Fixed3D;
			_lblBelowGradeSFTotal.Location = new Point(166, 49);
			_lblBelowGradeSFTotal.Name = "_lblBelowGradeSFTotal";
			_lblBelowGradeSFTotal.Size = new Size(100, 16);
			_lblBelowGradeSFTotal.TabIndex = 4;
			_lblBelowGradeSFTotal.Text = "0";
			_lblBelowGradeSFTotal.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblAboveGradeSFTotal
			// 
			_lblAboveGradeSFTotal.BackColor = SystemColors.Control;
			_lblAboveGradeSFTotal.BorderStyle = BorderStyle.Fixed3D;
			_lblAboveGradeSFTotal.Location = new Point(166, 15);
			_lblAboveGradeSFTotal.Name = "_lblAboveGradeSFTotal";
			_lblAboveGradeSFTotal.Size = new Size(100, 16);
			_lblAboveGradeSFTotal.TabIndex = 3;
			_lblAboveGradeSFTotal.Text = "0";
			_lblAboveGradeSFTotal.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _lblTotalSF
			// 
			_lblTotalSF.BackColor = SystemColors.ControlLight;
			_lblTotalSF.BorderStyle = BorderStyle.None;
			_lblTotalSF.Cursor = Cursors.Arrow;
			_lblTotalSF.LabelText = "<b>Total sq.ft.:</b>";
			_lblTotalSF.Location = new Point(56, 91);
			_lblTotalSF.Name = "_lblTotalSF";
			_lblTotalSF.ReadOnly = true;
			_lblTotalSF.ScrollBars = RichTextBoxScrollBars.None;
			_lblTotalSF.Size = new Size(104, 16);
			_lblTotalSF.TabIndex = 2;
			_lblTotalSF.TabStop = false;
			_lblTotalSF.Text = "Total sq.ft.:";
			// 
			// _lblBelowGradeSF
			// 
			_lblBelowGradeSF.BackColor = SystemColors.ControlLight;
			_lblBelowGradeSF.BorderStyle = BorderStyle.None;
			_lblBelowGradeSF.Cursor = Cursors.Arrow;
			_lblBelowGradeSF.LabelText = "<b>Below Grade sq.ft.:</b>";
			_lblBelowGradeSF.Location = new Point(20, 49);
			_lblBelowGradeSF.Name = "_lblBelowGradeSF";
			_lblBelowGradeSF.ReadOnly = true;
			_lblBelowGradeSF.ScrollBars = RichTextBoxScrollBars.None;
			_lblBelowGradeSF.Size = new Size(140, 16);
			_lblBelowGradeSF.TabIndex = 1;
			_lblBelowGradeSF.TabStop = false;
			_lblBelowGradeSF.Text = "Below Grade sq.ft.:";
			// 
			// _lblAboveGradeSF
			// 
			_lblAboveGradeSF.BackColor = SystemColors.ControlLight;
			_lblAboveGradeSF.BorderStyle = BorderStyle.None;
			_lblAboveGradeSF.Cursor = Cursors.Arrow;
			_lblAboveGradeSF.LabelText = "<b>Above Grade sq.ft.:</b>";
			_lblAboveGradeSF.Location = new Point(17, 15);
			_lblAboveGradeSF.Name = "_lblAboveGradeSF";
			_lblAboveGradeSF.ReadOnly = true;
			_lblAboveGradeSF.ScrollBars = RichTextBoxScrollBars.None;
			_lblAboveGradeSF.Size = new Size(143, 16);
			_lblAboveGradeSF.TabIndex = 0;
			_lblAboveGradeSF.TabStop = false;
			_lblAboveGradeSF.Text = "Above Grade sq.ft.:";
			// 
			// _crdLevels
			// 
			_crdLevels.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			_crdLevels.AutoSize = true;
			_crdLevels.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_crdLevels.CardBackColor = Color.White;
			_crdLevels.CardForeColor = Color.Empty;
			_crdLevels.Collapsible = false;
			_crdLevels.Controls.Add(_sfDetailControl);
			_crdLevels.Location = new Point(2, 208);
			_crdLevels.MaximumSize = new Size(646, 421);
			_crdLevels.MinimumSize = new Size(646, 106);
			_crdLevels.Name = "_crdLevels";
			_crdLevels.Size = new Size(646, 106);
			_crdLevels.TabIndex = 1;
			_crdLevels.TabStop = false;
			_crdLevels.Text = "Levels";
			_crdLevels.SizeChanged += _crdLevels_SizeChanged;
			// 
			// _sfDetailControl
			// 
			_sfDetailControl.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			_sfDetailControl.AutoScroll = true;
			_sfDetailControl.AutoSize = true;
			_sfDetailControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_sfDetailControl.BackColor = Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
			_sfDetailControl.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_sfDetailControl.Location = new Point(3, 23);
			_sfDetailControl.MaxAboveGradeLevels = 0;
			_sfDetailControl.MaxBelowGradeLevels = 0;
			_sfDetailControl.MaximumSize = new Size(640, 395);
			_sfDetailControl.MinimumSize = new Size(640, 66);
			_sfDetailControl.Name = "_sfDetailControl";
			_sfDetailControl.Size = new Size(640, 66);
			_sfDetailControl.TabIndex = 0;
			_sfDetailControl.SFDetailControlSFTotalsChanged += _sfDetailControl_SquareFootageDetailControlSFTotalsChanged;
			// 
			// _gbAddLevels
			// 
			_gbAddLevels.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			_gbAddLevels.Controls.Add(_pnlAddLevels);
			_gbAddLevels.Location = new Point(2, 318);
			_gbAddLevels.Name = "_gbAddLevels";
			_gbAddLevels.Size = new Size(646, 165);
			_gbAddLevels.TabIndex = 2;
			_gbAddLevels.TabStop = false;
			_gbAddLevels.Text = "Add Levels to Structure";
			// 
			// _pnlAddLevels
			// 
			_pnlAddLevels.Controls.Add(_gbHeight);
			_pnlAddLevels.Controls.Add(_btnClear);
			_pnlAddLevels.Controls.Add(_spnLevelsToAdd);
			_pnlAddLevels.Controls.Add(_btnAddLevels);
			_pnlAddLevels.Controls.Add(_lblPctGround);
			_pnlAddLevels.Controls.Add(_lblSqFt);
			_pnlAddLevels.Controls.Add(_lblLevels);
			_pnlAddLevels.Controls.Add(_gbGradeType);
			_pnlAddLevels.Controls.Add(_spnPct);
			_pnlAddLevels.Controls.Add(_spnSqFt);
			_pnlAddLevels.Dock = DockStyle.Fill;
			_pnlAddLevels.Location = new Point(3, 17);
			_pnlAddLevels.Name = "_pnlAddLevels";
			_pnlAddLevels.Size = new Size(640, 145);
			_pnlAddLevels.TabIndex = 0;
			// 
			// _gbHeight
			// 
			_gbHeight.Controls.Add(_pnlHeightControls);
			_gbHeight.Location = new Point(7, 85);
			_gbHeight.Name = "_gbHeight";
			_gbHeight.Size = new Size(625, 54);
			_gbHeight.TabIndex = 7;
			_gbHeight.TabStop = false;
			_gbHeight.Text = "Height Breakdown of First Below Grade Level";
			// 
			// _pnlHeightControls
			// 
			_pnlHeightControls.Controls.Add(_lblPctShallowHeight);
			_pnlHeightControls.Controls.Add(_lblPctShallowHeightTotal);
			_pnlHeightControls.Controls.Add(_spnPctFullBsmt);
			_pnlHeightControls.Controls.Add(_lblPctFullBsmt);
			_pnlHeightControls.Location = new Point(22, 20);
			_pnlHeightControls.Name = "_pnlHeightControls";
			_pnlHeightControls.Size = new Size(586, 32);
			_pnlHeightControls.TabIndex = 10;
			// 
			// _lblPctShallowHeight
			// 
			_lblPctShallowHeight.AutoSize = true;
			_lblPctShallowHeight.Location = new Point(322, 10);
			_lblPctShallowHeight.Name = "_lblPctShallowHeight";
			_lblPctShallowHeight.Size = new Size(115, 13);
			_lblPctShallowHeight.TabIndex = 8;
			_lblPctShallowHeight.Text = "Percent shallow height";
			_lblPctShallowHeight.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _lblPctShallowHeightTotal
			// 
			_lblPctShallowHeightTotal.Location = new Point(286, 8);
			_lblPctShallowHeightTotal.Name = "_lblPctShallowHeightTotal";
			_lblPctShallowHeightTotal.Size = new Size(30, 16);
			_lblPctShallowHeightTotal.TabIndex = 7;
			_lblPctShallowHeightTotal.Text = "0";
			_lblPctShallowHeightTotal.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _spnPctFullBsmt
			// 
			_spnPctFullBsmt.Increment = 1;
			_spnPctFullBsmt.Location = new Point(38, 6);
			_spnPctFullBsmt.Name = "_spnPctFullBsmt";
			_spnPctFullBsmt.RightToLeft = RightToLeft.Yes;
			_spnPctFullBsmt.Size = new Size(63, 23);
			_spnPctFullBsmt.TabIndex = 1;
			_spnPctFullBsmt.Value = 100;
			_spnPctFullBsmt.Spinner2ValueChanged += _spnPctFullBsmt_Spinner2ValueChanged;
			// 
			// _lblPctFullBsmt
			// 
			_lblPctFullBsmt.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			_lblPctFullBsmt.Location = new Point(107, 3);
			_lblPctFullBsmt.Name = "_lblPctFullBsmt";
			_lblPctFullBsmt.Size = new Size(162, 26);
			_lblPctFullBsmt.TabIndex = 2;
			_lblPctFullBsmt.Text = "Percent full height";
			_lblPctFullBsmt.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _btnClear
			// 
			_btnClear.Location = new Point(462, 44);
			_btnClear.Name = "_btnClear";
			_btnClear.Size = new Size(141, 23);
			_btnClear.TabIndex = 9;
			_btnClear.Text = "Clear";
			_btnClear.UseVisualStyleBackColor = true;
			_btnClear.Click += _btnClearLevels_Click;
			// 
			// _spnLevelsToAdd
			// 
			_spnLevelsToAdd.Increment = 1;
			_spnLevelsToAdd.Location = new Point(190, 6);
			_spnLevelsToAdd.MaxValue = 999;
			_spnLevelsToAdd.Name = "_spnLevelsToAdd";
			_spnLevelsToAdd.RightToLeft = RightToLeft.Yes;
			_spnLevelsToAdd.Size = new Size(63, 23);
			_spnLevelsToAdd.TabIndex = 1;
			_spnLevelsToAdd.Spinner2ValueChanged += _spnLevelsToAdd_Spinner2ValueChanged;
			// 
			// _btnAddLevels
			// 
			_btnAddLevels.Location = new Point(462, 15);
			_btnAddLevels.Name = "_btnAddLevels";
			_btnAddLevels.Size = new Size(141, 23);
			_btnAddLevels.TabIndex = 8;
			_btnAddLevels.Text = "Add Levels";
			_btnAddLevels.UseVisualStyleBackColor = true;
			_btnAddLevels.Click += _btnAddLevels_Click;
			// 
			// _lblPctGround
			// 
			_lblPctGround.AutoSize = true;
			_lblPctGround.Location = new Point(259, 60);
			_lblPctGround.Name = "_lblPctGround";
			_lblPctGround.Size = new Size(119, 13);
			_lblPctGround.TabIndex = 6;
			_lblPctGround.Text = "Percent of ground level";
			// 
			// _lblSqFt
			// 
			_lblSqFt.AutoSize = true;
			_lblSqFt.Location = new Point(259, 35);
			_lblSqFt.Name = "_lblSqFt";
			_lblSqFt.Size = new Size(79, 13);
			_lblSqFt.TabIndex = 4;
			_lblSqFt.Text = "Sq.ft. per level";
			// 
			// _lblLevels
			// 
			_lblLevels.AutoSize = true;
			_lblLevels.Location = new Point(259, 9);
			_lblLevels.Name = "_lblLevels";
			_lblLevels.Size = new Size(71, 13);
			_lblLevels.TabIndex = 2;
			_lblLevels.Text = "Levels to add";
			// 
			// _gbGradeType
			// 
			_gbGradeType.Controls.Add(_rbBelowGrade);
			_gbGradeType.Controls.Add(_rbAboveGrade);
			_gbGradeType.Location = new Point(29, 7);
			_gbGradeType.Name = "_gbGradeType";
			_gbGradeType.Size = new Size(109, 66);
			_gbGradeType.TabIndex = 0;
			_gbGradeType.TabStop = false;
			_gbGradeType.Text = "Grade Type";
			// 
			// _rbBelowGrade
			// 
			_rbBelowGrade.AutoSize = true;
			_rbBelowGrade.Location = new Point(15, 43);
			_rbBelowGrade.Name = "_rbBelowGrade";
			_rbBelowGrade.Size = new Size(53, 17);
			_rbBelowGrade.TabIndex = 1;
			_rbBelowGrade.Text = "Below";
			_rbBelowGrade.UseVisualStyleBackColor = true;
			_rbBelowGrade.CheckedChanged += _rbBelowGrade_CheckedChanged;
			// 
			// _rbAboveGrade
			// 
			_rbAboveGrade.AutoSize = true;
			_rbAboveGrade.Checked = true;
			_rbAboveGrade.Location = new Point(15, 20);
			_rbAboveGrade.Name = "_rbAboveGrade";
			_rbAboveGrade.Size = new Size(56, 17);
			_rbAboveGrade.TabIndex = 0;
			_rbAboveGrade.TabStop = true;
			_rbAboveGrade.Text = "Above";
			_rbAboveGrade.UseVisualStyleBackColor = true;
			_rbAboveGrade.CheckedChanged += _rbAboveGrade_CheckedChanged;
			// 
			// _spnPct
			// 
			_spnPct.Location = new Point(190, 56);
			_spnPct.MaxLength = 6;
			_spnPct.MaxValue = 999999;
			_spnPct.Name = "_spnPct";
			_spnPct.RightToLeft = RightToLeft.Yes;
			_spnPct.Size = new Size(63, 23);
			_spnPct.TabIndex = 5;
			_spnPct.Spinner2ValueChanged += _spnPct_Spinner2ValueChanged;
			// 
			// _spnSqFt
			// 
			_spnSqFt.Location = new Point(190, 31);
			_spnSqFt.MaxLength = 6;
			_spnSqFt.MaxValue = 999999;
			_spnSqFt.Name = "_spnSqFt";
			_spnSqFt.RightToLeft = RightToLeft.Yes;
			_spnSqFt.Size = new Size(63, 23);
			_spnSqFt.TabIndex = 3;
			_spnSqFt.UseCommas = true;
			_spnSqFt.Spinner2ValueChanged += _spnSqFt_Spinner2ValueChanged;
			// 
			// SFDetail
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			CancelButton = _btnCancel;
			ClientSize = new Size(653, 514);
			Controls.Add(_gbAddLevels);
			Controls.Add(_crdLevels);
			Controls.Add(_pnlSFTotals);
			Controls.Add(_pbSquareFootageDetailImage);
			Controls.Add(_pnlButtons);
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			MaximizeBox = false;
			MaximumSize = new Size(669, 879);
			MinimizeBox = false;
			MinimumSize = new Size(669, 550);
			Name = "SFDetail";
			Text = "Square Footage Detail";
			_pnlButtons.ResumeLayout(false);
			((ISupportInitialize) _pbSquareFootageDetailImage).EndInit();
			_pnlSFTotals.ResumeLayout(false);
			_crdLevels.ResumeLayout(false);
			_crdLevels.PerformLayout();
			_gbAddLevels.ResumeLayout(false);
			_pnlAddLevels.ResumeLayout(false);
			_pnlAddLevels.PerformLayout();
			_gbHeight.ResumeLayout(false);
			_pnlHeightControls.ResumeLayout(false);
			_pnlHeightControls.PerformLayout();
			_gbGradeType.ResumeLayout(false);
			_gbGradeType.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		private IContainer components;
		private Panel _pnlButtons;
		private Button _btnSubmit;
		private Button _btnCancel;
		private PictureBox _pbSquareFootageDetailImage;
		private Panel _pnlSFTotals;
		private EmphasisLabel _lblTotalSF;
		private EmphasisLabel _lblBelowGradeSF;
		private EmphasisLabel _lblAboveGradeSF;
		private Label _lblAboveGradeSFTotal;
		private Label _lblTotalSFTotal;
		private Label _lblBelowGradeSFTotal;
		private Label _lblSeparator;
		private Card _crdLevels;
		private SFDetailControl _sfDetailControl;
		private Button _btnResetFields;
		private GroupBox _gbAddLevels;
		private Panel _pnlAddLevels;
		private AsymSpinner2 _spnSqFt;
		private AsymSpinner2 _spnPct;
		private GroupBox _gbGradeType;
		private RadioButton _rbBelowGrade;
		private RadioButton _rbAboveGrade;
		private Label _lblLevels;
		private Label _lblPctGround;
		private Label _lblSqFt;
		private Button _btnAddLevels;
		private AsymSpinner2 _spnLevelsToAdd;
		private Button _btnClear;
		private Label _lblPctShallowHeight;
		private Label _lblPctShallowHeightTotal;
		private Label _lblPctFullBsmt;
		private AsymSpinner2 _spnPctFullBsmt;
		private Panel _pnlHeightControls;
		private GroupBox _gbHeight;
		#endregion Windows Form Designer generated code

		#region Private data
		
		/// <summary>
		/// True only inside Initialize, up to the control setup; it selects the doc-based
		/// above-grade count.
		/// </summary>
		private bool _initializing;
		/// <summary>
		/// True while docs are copied into the control; change handlers use it to avoid setting
		/// _okToSave.
		/// </summary>
		private bool _loading;
		/// <summary>
		/// Set by user edits and cleared after a full save; SaveSquareFootageDetailItems does
		/// nothing while it is false.
		/// </summary>
		private bool _okToSave;
		/// <summary>
		/// Breaks the cycle between the square-footage and percent spinner handlers.
		/// </summary>
		private bool _updatingAddSpinners;
		
		/// <summary>
		/// Looked up in the below-grade inclusion and exclusion lists.
		/// </summary>
		private string _useTag;
		private int _minAboveGradeLevelsRequired;
		private int _aboveGradeLimit;
		private int _belowGradeLimit;
		
		/// <summary>
		/// Records which add spinner the user edited last; it starts as square footage.
		/// </summary>
		private XVSqFtUtil.CalcType _calcTypeToAdd = XVSqFtUtil.CalcType.SF;
		/// <summary>
		/// These lists are empty until Initialize replaces them with the caller's lists.
		/// </summary>
		private List<string> _belowGradeInclusions = new List<string>();
		private List<string> _belowGradeExclusions = new List<string>();
		#endregion private data
		#endregion Loading
	}
}
