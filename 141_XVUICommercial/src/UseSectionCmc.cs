/*
 * Commercial version of the building-use section: it wires the primary and attached building
 * items, stores use defaults, lays out the panels below the attached buildings, and handles
 * square-footage detail. GetDataForSFDetail supplies one data set that both configures the detail
 * editors and validates edited details before they are saved. Saving copies the edited details
 * into the stored document objects. When the original then reports a change, the writer is marked
 * changed and profile, foundation and below-grade levels are pushed for the primary use, or only
 * the profile for a secondary use.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.UI.Low;
using Ixrerio.UI.Writer;
using Ixrerio.Data.XV;
using XV.UI;
using  Ixrerio.Data.ProjDoc;

namespace XV.UI.Commercial
{
    /// <summary>
    /// Summary description for UseSection.
    /// </summary>
    class UseSectionCmc : UseSection
    {
        private readonly XVDataCmc _pXVData;
        private readonly XVWriterCmc _pXVWrit;

        public UseSectionCmc(XVDataCmc xvData, XVWriterCmc xvWrit, int uiSectionSeen)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // Base setup with the typed data and writer runs before the private Initialize below,
            // which then sets up the primary item, the attached buildings and the use information
            // in that order.
            base.Initialize(xvData, xvWrit, uiSectionSeen, false);

            Initialize();
        }//constructor

        private void Initialize()
        {
            base.SetupPrimaryBuildingItem();
            base.SetupAttachedBuildings(false);
            // The click handler is attached after the base attached-building setup, so each later
            // Add click re-applies SF detail settings to the attached buildings.
            RegisterCmcEventsForAttachedBuildings();
            base.InitializeUseInformation();
        }// Initialize()

        protected override void ChangeGraphic(string imageName)
        {
            FormUtils fu = new FormUtils();
            // If the image resource is missing, FormUtils returns its placeholder graphic instead.
            System.Drawing.Bitmap tempGraphic = fu.GetImage (imageName);
            
            base.SetGraphic (tempGraphic);
        }//ChangeGraphic

        protected override void SaveDefaults(UseDataToSave primaryUseDataToSave)
        {
		    _pXVData.PutAvgStoryHeight(primaryUseDataToSave.AverageStoryHeight);		    
        }//SaveDefaults
		
		protected override void SaveDefaults(ref XVSecondaryOccupancyDoc secondaryOccupancyDoc, UseDataToSave primaryUseDataToSave)
		{
			// A null secondary document is left untouched; otherwise it takes the primary story
			// height and a default build year.
			if (secondaryOccupancyDoc != null)
			{
				secondaryOccupancyDoc.AverageStoryHeight = primaryUseDataToSave.AverageStoryHeight;
				Core.Sys.XWDateTime xwDateTime = new Core.Sys.XWDateTime(true);
				// The default year built is five years before the year reported by XWDateTime.
				secondaryOccupancyDoc.YearBuilt = xwDateTime.Year - 5;
			}
		}//SaveDefaults
		
		protected override void SaveTotalPerimeterLength(UseDataToSave primaryUseDataToSave)
		{
			// The argument is not read here; the stored perimeter is set to 0.
			_pXVData.PutPerimeter(0);
		}//SaveTotalPerimeterLength
		
		protected override void SaveTotalSquareFootage(UseDataToSave primaryUseDataToSave)
        {            
		    double newSF = primaryUseDataToSave.SF;
		    _pXVData.PutTotalSF(newSF);
        }//SaveTotalSquareFootage
		
		protected override void AdjustBelowAttachedBuildings()
		{
			int controlBottom = _attachedBuildings.Bottom;
			if (_pXVData.IsCommercial)
			{
				// Commercial data adds an 8-pixel gap under the attached buildings list; e.g. a
				// bottom of 200 places the square-footage panel at 208.
				controlBottom += 8;
			}//endif
			_pnlTotalSquareFootage.Top = controlBottom;
			
			// The slope panel sits directly under the square-footage panel, and the edit label 20
			// pixels below the slope panel's top; the base layout then continues below the slope
			// panel.
			_pnlPropertySlope.Top = _pnlTotalSquareFootage.Bottom;
			_lblEditSFDetail.Top = _pnlPropertySlope.Top + 20;			
			base.AdjustBelowPropertySlope();
		}//AdjustBelowAttachedBuildings
        #region SqFtDetail
        
		/// <summary>
		/// All six outputs are filled from the commercial data. The result is true only when every
		/// collection is non-empty and both numeric limits are positive, so any missing piece makes
		/// callers skip SF detail setup or validation.
		/// </summary>
		private bool GetDataForSFDetail(out Dictionary<string,string> useInfo,
			out Dictionary<string,int> aboveGradeLimits,
			out int belowGradeLimit,
			out List<string> belowGradeInclusions,
			out List<string> belowGradeExclusions,
			out int minAboveGradeLevelsRequired)
		{
			useInfo = _pXVData.GetQuestionSectionTagsAndDescs(0);
			aboveGradeLimits = _pXVData.GetAboveGradeLimits();
			belowGradeLimit = _pXVData.GetBelowGradeLimit();
			belowGradeInclusions = _pXVData.GetBelowGradeInclusions();
			belowGradeExclusions = _pXVData.GetBelowGradeExclusions();
			minAboveGradeLevelsRequired = _pXVData.GetMinAboveGradeRequired();

			return ((useInfo.Count > 0) && (aboveGradeLimits.Count > 0) &&
				(belowGradeLimit > 0) &&
				(belowGradeInclusions.Count > 0) && (belowGradeExclusions.Count > 0)
				&& (minAboveGradeLevelsRequired > 0));
		}//GetDataForSFDetail
		
		protected override void SetSFDetailForPrimaryBuilding()
		{
			// The item is always offered as editable; read-only mode comes separately from the
			// writer.
			bool editable = true;
			Dictionary<string,string> useInfo;
			Dictionary<string,int> aboveGradeLimits;
			int belowGradeLimit;
			List<string> belowGradeInclusions;
			List<string> belowGradeExclusions;
			int minAboveGradeLevelsRequired;

			// retrieve data for SF Detail
			if (!GetDataForSFDetail(out useInfo, out aboveGradeLimits,
				out belowGradeLimit, out belowGradeInclusions,
				out belowGradeExclusions,out minAboveGradeLevelsRequired))
			{
				return;
			}//endif
			
			_primaryBuildingItem.SetDataForSFDetail(editable, 
				_pXVWrit.IsReadOnly, 
				useInfo, 
				aboveGradeLimits,
				belowGradeLimit,
				belowGradeInclusions,
				belowGradeExclusions,
				minAboveGradeLevelsRequired);
		}//SetSFDetailForPrimaryBuilding
		
		protected override void SetSFDetailForAttachedBuildings()
		{
			bool editable = true;
			Dictionary<string,string> useInfo;
			Dictionary<string,int> aboveGradeLimits;
			int belowGradeLimit;
			List<string> belowGradeInclusions;
			List<string> belowGradeExclusions;
			int minAboveGradeLevelsRequired;

			// retrieve data for SF Detail
			if (!GetDataForSFDetail(out useInfo, out aboveGradeLimits,
				out belowGradeLimit, out belowGradeInclusions,
				out belowGradeExclusions, out minAboveGradeLevelsRequired))
			{
				return;
			}//endif
			
			_attachedBuildings.SetDataForSFDetail(editable, 
				_pXVWrit.IsReadOnly, 
				useInfo, 
				aboveGradeLimits,
				belowGradeLimit,
				belowGradeInclusions,
				belowGradeExclusions,
				minAboveGradeLevelsRequired);
		}//SetSFDetailForAttachedBuildings
		
		private void _attachedBuildings_AddAttachedBuildingClicked()
        {
			// Clicks raised while the section is loading or saving are ignored.
			if (_onLoadOrSave)
			{
				return;
			}//endif

			SetSFDetailForAttachedBuildings();
        }//_attachedBuildings_AddAttachedBuildingClicked
        
		private void RegisterCmcEventsForAttachedBuildings()
		{ 
            _attachedBuildings.AddAttachedBuildingClicked += new XV.UI.AttachedBuildings.AddAttachedBuildingClickedEventHandler(_attachedBuildings_AddAttachedBuildingClicked);           
		}//RegisterCmcEventsForAttachedBuildings
		
		protected override void SaveSFDetailForPrimaryUse(string useTag, 
														XVSqFtDetailsDoc sfDetails)				
		{
			// Do Edit checks
			ValidateSquareFootageDetail(useTag, sfDetails);
			
            // The original must be updated to prevent a Job Changed event
            // To be notified of changes, we must watch the original
			
			// Now copy the edited object to the original

            XVDoc originalDoc = _pXVData.NewXVDoc;
            // The edited details are copied into the document held by the data object; after the
            // copy, the change flag on that original decides whether the follow-up updates run.
            XVSqFtDetailsDoc originalSFDetails = originalDoc.XVSqFtDetails;
            XVData.CopySquareFootageDetail(originalSFDetails, sfDetails);
			
			if (originalSFDetails.SquareFootageDetailsChanged)
			{
				_pXVWrit.SetChanged();
				// update Profile, Foundation, BelowGradeLevels
				_pXVData.PutProfileFromSFDetail(sfDetails, false, null);
				_pXVData.PutFoundationFromSFDetail(sfDetails, false, null);
				_pXVData.PutBelowGradeLevelsFromSFDetail(sfDetails, false, null);
				
				// reset flag
				originalSFDetails.SquareFootageDetailsChanged = false;
			}//endif
		}//SaveSFDetailForPrimaryUse
		
		protected override void SaveSFDetailForAttachedSecondaryUse(		
				string useTag, 			
				XVSecondaryOccupancyDoc secOcc,
				XVSqFtDetailsDoc sfDetails)				
		{
			// Do Edit checks
			ValidateSquareFootageDetail(useTag, sfDetails);
						
            // The original must be updated to prevent a Job Changed event
            // To be notified of changes, we must watch the original

			XVSqFtDetailsDoc originalSFDetails = secOcc.SqFtDetails;
			// The copy goes into the occupancy's own SqFtDetails object, not the primary document.
			XVData.CopySquareFootageDetail(originalSFDetails, sfDetails);
						
			if (originalSFDetails.SquareFootageDetailsChanged)
			{
				// Mark as changed
				_pXVWrit.SetChanged();
							
				// update Profile
				_pXVData.PutProfileFromSFDetail(sfDetails, true, secOcc);						
			}//endif
		}//SaveSFDetailForAttachedSecondaryUse

		protected override void UpdateSFDetailVisible()
		{
			// Both calls always run, and the label shows when either control reports it should be
			// visible.
			bool primaryVisible = _primaryBuildingItem.ShowSFEditLabel();
			bool attachedVisible = _attachedBuildings.ShowSFEditLabel();
			_lblEditSFDetail.Visible = (primaryVisible || attachedVisible);
		}//UpdateSFDetailVisible

		private void ValidateSquareFootageDetail(string useTag, XVSqFtDetailsDoc sfDetails)
		{
			// Do Edit Checks
			Dictionary<string,string> useInfo;
			Dictionary<string,int> aboveGradeLimits;
			int belowGradeLimit;
			List<string> belowGradeInclusions;
			List<string> belowGradeExclusions;
			int minAboveGradeLevelsRequired;

			// retrieve data for SF Detail - if not there, done
			if (!GetDataForSFDetail(out useInfo, out aboveGradeLimits,
				out belowGradeLimit, out belowGradeInclusions,
				out belowGradeExclusions,out minAboveGradeLevelsRequired))
			{
				return;
			}//endif
			
			// Get Params for the Use
			bool isBelowGradeExceptionUse = !belowGradeExclusions.Contains(useTag);
			bool isAboveGradeExceptionUse = belowGradeInclusions.Contains(useTag);
			// Uses without an entry in the limits table get an above-grade limit of 0.
			int aboveGradeLimit = 0;
			if (aboveGradeLimits.ContainsKey(useTag))
			{
				aboveGradeLimit = aboveGradeLimits[useTag];
			}//endif
			
			// Determine whether at least one above grade level is being exceeded
			int aboveGradeCount = 0;

			List<XVSqFtDetailDoc> groundLevels;
			if (XVData.GetGroundLevelDetailItem(sfDetails, out groundLevels))
			{
				// Ground level counts as one above-grade level; e.g. ground plus two above-grade
				// items give 3, which qualifies when the minimum is 3 or less. Without a
				// ground-level item the count stays 0 and never qualifies, because the minimum is
				// positive.
				aboveGradeCount += 1; // ground level

				// if ground level detail item was retrieved,
				// above grade detail items will exist
				
				// Get all above-grade detail items in a list
				List<XVSqFtDetailDoc> aboveDetails = 
					XVData.GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Above);

				aboveGradeCount += aboveDetails.Count;				
			}//endif
			bool aboveGradeLevelQualify = (aboveGradeCount >= minAboveGradeLevelsRequired);
			// The below-grade maximum comes from the commercial rules applied to the two exception
			// flags, the qualification result and the general limit; both limits are then checked
			// against the details.
			int maxBelowGradeLevels = XVDataCmc.CalculateMaxBelowGradeLevels(isBelowGradeExceptionUse,
																	isAboveGradeExceptionUse,
																	aboveGradeLevelQualify,
																	belowGradeLimit);

			XVDataCmc.ValidateSFDetails(sfDetails, aboveGradeLimit, maxBelowGradeLevels);
		}//ValidateSquareFootageDetail
 
 
        #endregion SqFtDetail
    }//end class UseSectionCmc
}//End namespace
