/*
 * Keeps the estimate's structure data and the project's XpertVars store in step. The Put methods
 * change one field and report the change through CommunicationInstance.Changed(), often also
 * marking the final valuation for refresh. The answer-group setters mark one question tag with 100
 * and every other tag in the section with 0. ReadFromEstData and WriteToEstData load and save
 * whole sets of fields through the shared Read and Write helpers, under the standard filter.
 * WriteToEstData sets the initialized flag that ReadFromEstData checks before it loads the scalar
 * fields. A final region works out above-grade square footage from the primary and secondary
 * occupancies.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;


namespace XV
{
	public abstract partial class XVData
	{
		/// <summary>
		/// Treats the foundation-shape section as a single choice: the question whose tag equals
		/// value is saved as 100 and every other question as 0. The section is flagged as edited,
		/// and a change and refresh are raised, only when the chosen tag did not already hold 100.
		/// If value matches no tag, every answer is zeroed and nothing is reported as changed.
		/// </summary>
		public void PutFoundationShape(string value)
		{
			int sectionIndex = FoundationShapeQuestionSection;
			Questions questions = GetQuestions(sectionIndex);
			ABSymbolTree3Doc pXpertVars = ((ProjectDoc)EstData).Info.XpertVars;
			
			ABPairSet pFilter = new ABPairSet();
			int count = questions.Count;
			
			string tag = GetQuestionSectionTag(sectionIndex);
			// The filter scopes GetAnswer and SaveAnswer to this section's tag, so answers in
			// other sections with the same question tag are untouched.
			CreateSectionFilter(pFilter, tag);

			for (int i = 0; i < count; i++) {
				string questionTag = questions[i].Tag;
				
				if (questionTag == value) {
					ABPair pXValPair = new ABPair(questionTag, 0);
					// The old answer must be read before the SaveAnswer below, or the comparison
					// would always see the newly saved 100.
					pXpertVars.GetAnswer(pFilter, pXValPair);
					
					ABPair qXValPair = new ABPair(questionTag, 100);
					pXpertVars.SaveAnswer(pFilter, qXValPair);

					// For example, choosing an already-selected shape reads back 100, so the save
					// is repeated but nothing is reported; a shape that read 0 triggers the edit
					// flag, Changed and refresh.
					if (pXValPair.Answer.GetInt()!=100)
					{
						PutQuestionSectionEdited(sectionIndex, true);
						CommunicationInstance.Changed();
						PutFinalNeedsRefresh();
					}
				}
				else {
					ABPair qXValPair = new ABPair(questionTag, 0);
					pXpertVars.SaveAnswer(pFilter, qXValPair);
				}
			}
		}

		public virtual void PutHVACSystemsSectionSeen(bool value) {		}

		

		/// <summary>
		/// Assigns and notifies only when the value really differs, so a repeated call does
		/// nothing. Passing setChanged as false stores the value silently, for bulk loads that
		/// should not mark the document changed. Most of the paired setters below follow this same
		/// shape.
		/// </summary>
		public void PutLoft(int loft, bool setChanged)
		{
			if (loft != Loft)
			{
				Loft = loft;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		/// <summary>
		/// Same as the two-argument form with setChanged fixed to true: any real change always
		/// raises Changed.
		/// </summary>
		public void PutLoft(int loft)
		{
			if (loft != Loft)
			{
				Loft = loft;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutLoftFinished(bool loftFinished, bool setChanged)
		{
			if (loftFinished != LoftFinished)
			{
				LoftFinished = loftFinished;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutLoftFinished(bool loftFinished)
		{
			if (loftFinished != LoftFinished)
			{
				LoftFinished = loftFinished;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutNumberOfWalls(int numberOfWalls, bool setChanged)
		{
			if (numberOfWalls != NumberOfWalls)
			{
				NumberOfWalls = numberOfWalls;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutNumberOfWalls(int numberOfWalls)
		{
			if (numberOfWalls != NumberOfWalls)
			{
				NumberOfWalls = numberOfWalls;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutUnfinished(bool unfinished, bool setChanged)
		{
			if (unfinished != Unfinished)
			{
				Unfinished = unfinished;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		/// <summary>
		/// The equality check comes first, so an unchanged value neither writes XpertVars nor
		/// notifies. Otherwise the field is updated. The "BGL" tag in the GBL section is written
		/// only when saveToXpertVars is true. Changed and the refresh flag are raised together,
		/// only when putFinalNeedsRefresh is true.
		/// </summary>
		public void PutBelowGradeLevels(int belowGradeLevels, bool putFinalNeedsRefresh, bool saveToXpertVars)
		{
			if (_belowGradeLevels == belowGradeLevels)
				return;

			_belowGradeLevels = belowGradeLevels;
			if (saveToXpertVars) SaveQuestionSectionTag(GBLSection, "BGL", belowGradeLevels);
			if (putFinalNeedsRefresh) {
				CommunicationInstance.Changed();
				PutFinalNeedsRefresh();
			}
		}

		/// <summary>
		/// The convenience form always saves to XpertVars and always requests a refresh.
		/// </summary>
		public void PutBelowGradeLevels(int value)
		{
			PutBelowGradeLevels(value, true, true);
		}

		public void PutUnfinished(bool unfinished)
		{
			if (unfinished != Unfinished)
			{
				Unfinished = unfinished;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutPageVisitedInInterview(int id, bool value)
		{
			// The id is turned into a single bit of the visited-pages mask, then set or cleared
			// according to value; for example, id 3 gives mask 8 (binary 1000). The mask does not
			// raise Changed.
			SysMath.AssignFlag(ref _pagesVisitedInInterview, (ulong)(1 << id), value);
		}

		/// <summary>
		/// Doubles are compared with plain != here, so even a tiny difference counts as a change
		/// and is stored.
		/// </summary>
		public void PutPerimeter(double value, bool setChanged)
		{
			if (value != this.Perimeter)
			{
				this.Perimeter = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutPerimeter(double value)
		{
			if (value != this.Perimeter)
			{
				this.Perimeter = value;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancyACVSubTotal(double value, bool setChanged)
		{
			if (value != PrimaryOccupancyACVSubTotal)
			{
				PrimaryOccupancyACVSubTotal = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancyACVSubTotal(double value)
		{
			if (value != PrimaryOccupancyACVSubTotal)
			{
				PrimaryOccupancyACVSubTotal = value;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancySubTotal(double value, bool setChanged)
		{
			if (value != PrimaryOccupancySubTotal)
			{
				PrimaryOccupancySubTotal = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancySubTotal(double value)
		{
			if (value != PrimaryOccupancySubTotal)
			{
				PrimaryOccupancySubTotal = value;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutProfile(double value, bool setChanged)
		{
			if (value != this.Profile)
			{
				this.Profile = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutProfile(double value)
		{
			if (value != this.Profile)
			{
				this.Profile = value;
				
					CommunicationInstance.Changed();
			}
		}


		/// <summary>
		/// C# string != compares contents, so assigning an equal string built elsewhere does not
		/// notify.
		/// </summary>
		public void PutPurposeOrUse(string value, bool setChanged)
		{
			if (value != _purposeOrUse)
			{
				_purposeOrUse = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutPurposeOrUse(string value)
		{
			if (value != _purposeOrUse)
			{
				_purposeOrUse = value;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutQuality(string value, bool setChanged)
		{
			if (value != _quality)
			{
				_quality = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutQuality(string value)
		{
			if (value != _quality)
			{
				_quality = value;
				
					CommunicationInstance.Changed();
			}
		}

		/// <summary>
		/// The incoming settings are copied into the existing Settings object through Assign, so
		/// the object reference stays the same for anyone holding it. Passing changed as true
		/// forces the copy, the notification and the refresh even when Equals reports no
		/// difference.
		/// </summary>
		public void PutSettings(XTSettingsDoc settings, bool changed)
		{
			if (!Settings.Equals(settings) || changed)
			{
				Settings.Assign(settings);
				
					CommunicationInstance.Changed();
				PutFinalNeedsRefresh();
			}
		}

		/// <summary>
		/// Same as the two-argument form with changed set to false, so the work happens only when
		/// the settings differ.
		/// </summary>
		public void PutSettings(XTSettingsDoc settings)
		{
			PutSettings(settings, false);
		}

		/// <summary>
		/// The same single-choice pattern as PutFoundationShape, applied to the slope question
		/// section.
		/// </summary>
		public void PutSlope(string value)
		{
			int sectionIndex = SlopeQuestionSection;
			Questions questions = GetQuestions(sectionIndex);
			ABSymbolTree3Doc pXpertVars = ((ProjectDoc)EstData).Info.XpertVars;
			
			ABPairSet pFilter = new ABPairSet();
			int count = questions.Count;
			
			string tag = GetQuestionSectionTag(sectionIndex);
			CreateSectionFilter(pFilter, tag);

			for (int i = 0; i < count; i++) {
				string questionTag = questions[i].Tag;
				
				if (questionTag == value) {
					ABPair pXValPair = new ABPair(questionTag, 0);
					pXpertVars.GetAnswer(pFilter, pXValPair);
					
					ABPair qXValPair = new ABPair(questionTag, 100);
					pXpertVars.SaveAnswer(pFilter, qXValPair);

					if (pXValPair.Answer.GetInt()!=100)
					{
						PutQuestionSectionEdited(sectionIndex, true);
						CommunicationInstance.Changed();
						PutFinalNeedsRefresh();
					}
				}
				else {
					ABPair qXValPair = new ABPair(questionTag, 0);
					pXpertVars.SaveAnswer(pFilter, qXValPair);
				}
			}
		}

		/// <summary>
		/// The single-choice pattern with the section index and filter tag supplied by the caller,
		/// so it serves any structure-quality section. The chosen tag is also cached in
		/// _structQuality, but only when a matching question exists; an unmatched value zeroes
		/// every answer and leaves the cache as it was.
		/// </summary>
		public void PutStructQuality(string value, int section, string sectionTag)
		{
			Questions questions = GetQuestions(section);
			ABSymbolTree3Doc pXpertVars = ((ProjectDoc)EstData).Info.XpertVars;
			
			ABPairSet pFilter = new ABPairSet();
			int count = questions.Count;

			CreateSectionFilter(pFilter, sectionTag);

			for (int i = 0; i < count; i++) {
				string questionTag = questions[i].Tag;
				
				if (questionTag == value) {
					ABPair pXValPair = new ABPair(questionTag, 0);
					pXpertVars.GetAnswer(pFilter, pXValPair);
					// The old answer is captured as an int before the save, because the pair
					// object is not read again after SaveAnswer.
					int oldValue = pXValPair.Answer.GetInt();
					
					ABPair qXValPair = new ABPair(questionTag, 100);
					pXpertVars.SaveAnswer(pFilter, qXValPair);

					_structQuality = questionTag;

					if (oldValue != 100)
					{
						PutQuestionSectionEdited(section, true);
						CommunicationInstance.Changed();
						PutFinalNeedsRefresh();
					}
				}
				else {
					ABPair qXValPair = new ABPair(questionTag, 0);
					pXpertVars.SaveAnswer(pFilter, qXValPair);
				}
			}
		}
		

		/// <summary>
		/// An index outside 0 to Count-1 is ignored without error, so callers cannot grow the list
		/// through this method.
		/// </summary>
		public void PutStructVarEdited(int var, bool value)
		{
			if (var > -1 && var < _structVarsEdited.Count) {
				_structVarsEdited[var] = value;
			}
		}

		/// <summary>
		/// Keeps a comma-separated list of edited question tags per section, in XpertVars under
		/// TAG_EDITED_TAGS_FOR_SECTION followed by the section tag. Setting value to true on an
		/// empty list gives "A", then adding "B" gives "A,B". The list is written back on every
		/// call, even when nothing changed.
		/// </summary>
		public void PutTagEditedForQuestionSection(int qs, string tag, bool value)
		{
			const string COMMA = ",";
			
			string questionSectionStr = GetQuestionSectionTag(qs);
			string tagEditedSectionTag = TAG_EDITED_TAGS_FOR_SECTION;
			tagEditedSectionTag += questionSectionStr;

			string editedTags = GetTagsEditedForQuestionSection(qs);
			if (value) {
				// The tag is appended only when its text is not already found in the list, which
				// keeps repeated edits from adding duplicates.
				if (editedTags.IndexOf(tag, 0, editedTags.Length) == -1) {
					if (editedTags.Length != 0)
						editedTags += COMMA;
					editedTags += tag;
				}
			}
			else if (editedTags.Contains(tag)) {
				// Removes entries equal to the tag together with their separators, so removing "B"
				// from "A,B,C" gives "A,C".
				editedTags = string.Join(COMMA, Array.FindAll(editedTags.Split(','), t => t != tag));
			}

			WriteString(((ProjectDoc)EstData).Info.XpertVars, GetStandardFilter(), tagEditedSectionTag, editedTags);
		}

		

		public void PutTotalSF(double value, bool setChanged)
		{
			if (value != TotalSF)
			{
				TotalSF = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutTotalSF(double value)
		{
			if (value != TotalSF)
			{
				TotalSF = value;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancySF(double value, bool setChanged)
		{
			if (value != PrimaryOccupancySF)
			{
				PrimaryOccupancySF = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancySF(double value)
		{
			if (value != PrimaryOccupancySF)
			{
				PrimaryOccupancySF = value;
				
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancyContainerSF(int value, bool setChanged)
		{
			if (value != PrimaryOccupancyContainerSF)
			{
				PrimaryOccupancyContainerSF = value;
				if (setChanged)
					CommunicationInstance.Changed();
			}
		}

		public void PutPrimaryOccupancyContainerSF(int value)
		{
			if (value != PrimaryOccupancyContainerSF)
			{
				PrimaryOccupancyContainerSF = value;
				
					CommunicationInstance.Changed();
			}
		}

		

		/// <summary>
		/// As with the struct-var flags, an index out of range is ignored.
		/// </summary>
		public void PutUISectionSeen(int uiSection, bool value)
		{
			if (uiSection > -1 && uiSection < _uiSectionsSeen.Count) {
				_uiSectionsSeen[uiSection] = value;
			}
		}

		/// <summary>
		/// Unlike the setChanged setters, Changed is always raised on a real change, and the flag
		/// only decides whether the final valuation is marked for refresh. The year-built, moldings
		/// and story-height setters below follow this shape.
		/// </summary>
		public void PutUserDefinedTotalSF(int v, bool putFinalNeedsRefresh)
		{
			if (UserDefinedTotalSF != v)
			{
				UserDefinedTotalSF = v;
				
				CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
					PutFinalNeedsRefresh();
			}
		}

		/// <summary>
		/// Always raises both Changed and the refresh request when the value differs.
		/// </summary>
		public void PutUserDefinedTotalSF(int v)
		{
			if (UserDefinedTotalSF != v)
			{
				UserDefinedTotalSF = v;
				
				CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
			}
		}

		public void PutYearBuilt(int value, bool putFinalNeedsRefresh)
		{
			if (YearBuilt != value)
			{
				YearBuilt = value;
				
				CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
					PutFinalNeedsRefresh();
			}
		}

		public void PutYearBuilt(int value)
		{
			if (YearBuilt != value)
			{
				YearBuilt = value;
				
				CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
			}
		}

		public void PutAdditionalMoldings(int value, bool putFinalNeedsRefresh)
		{
			if (AdditionalMoldings != value)
			{
				AdditionalMoldings = value;
				
				CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
					PutFinalNeedsRefresh();
			}
		}

		public void PutAdditionalMoldings(int value)
		{
			if (AdditionalMoldings != value)
			{
				AdditionalMoldings = value;
				
				CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
			}
		}

		public void PutAvgStoryHeight(int value, bool putFinalNeedsRefresh)
		{
			if (AvgStoryHeight != value)
			{
				AvgStoryHeight = value;
				
				CommunicationInstance.Changed();
				if (putFinalNeedsRefresh)
					PutFinalNeedsRefresh();
			}
		}

		public void PutAvgStoryHeight(int value)
		{
			if (AvgStoryHeight != value)
			{
				AvgStoryHeight = value;
				
				CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
			}
		}

		#region "Write" Methods (Saves to XpertVars)

		/// <summary>
		/// Unlike PutSettings, this replaces the OrigSettings reference with the caller's object
		/// instead of copying into it.
		/// </summary>
		protected void PutOrigSettings(XTSettingsDoc settings)
		{
			if (!OrigSettings.Equals(settings)) {
				OrigSettings = settings;
				CommunicationInstance.Changed();
			}
		}

		/// <summary>
		/// Only the false case does work: it clears the section's edited-tag list by writing an
		/// empty string under the section's edited-tags key. Passing true leaves XpertVars
		/// unchanged.
		/// </summary>
		protected void PutQuestionSectionEdited(bool value, string tag)
		{
			if (!value) {
				string sectionStr = tag;
				string name = TAG_EDITED_TAGS_FOR_SECTION + sectionStr;
				WriteString(((ProjectDoc)EstData).Info.XpertVars, GetStandardFilter(), name, "");
			}
		}

		/// <summary>
		/// Storing a new valuation clears _finalNeedsRefresh, because the stored value is now
		/// current. CompareDoubles decides whether the value differs; an equal value leaves both
		/// the field and the refresh flag as they are. The ACV and debris-removal setters below
		/// work the same way.
		/// </summary>
		void PutFinalValuation(double v)
		{
			if (SysMath.CompareDoubles(_finalValuation, v) != 0) {
				_finalValuation = v;
				_finalNeedsRefresh = false;
				CommunicationInstance.Changed();
			}
		}

		void PutFinalACVValuation(double v)
		{
			if (SysMath.CompareDoubles(_finalACVValuation, v) != 0) {
				_finalACVValuation = v;
				_finalNeedsRefresh = false;
				CommunicationInstance.Changed();
			}
		}

		protected void PutDebrisRemovalVal(double val)
		{
			if (SysMath.CompareDoubles(_debrisRemovalVal, val) != 0) {
				_debrisRemovalVal = val;
				_finalNeedsRefresh = false;
				CommunicationInstance.Changed();
			}
		}

		/// <summary>
		/// Splits total finished area into the above-grade and below-grade parts, taking basement
		/// area as all below grade; for example, 2000 total and 500 basement give 1500 above and
		/// 500 below. There is no clamping, so a basement larger than the total gives a negative
		/// above-grade value.
		/// </summary>
		protected virtual void PutAboveGradeSFAndBelowGradeSF(double totalFinishedSF, double basementSF)
		{
			double aboveGradeSF = totalFinishedSF - basementSF;
			double belowGradeSF = basementSF;

			AboveGradeSF = aboveGradeSF;
			BelowGradeSF = belowGradeSF;
		}


		#endregion

		#region "Read" Methods (Reads From XpertVars)
		/// <summary>
		/// When no stored answer is found, a newly constructed XWDateTime is returned instead of an
		/// error.
		/// </summary>
		public static XWDateTime ReadDate(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName)
		{
			ABPair pNamValPair = new ABPair(varName, 0.0);
			if (pXpertVars.GetAnswer(pFilter, pNamValPair)) {
				return pNamValPair.Answer.GetXWDate();
			}

			return new XWDateTime();
		}

		/// <summary>
		/// The ref value is always overwritten: with the stored answer if found, otherwise with
		/// 0.0, so a missing variable resets the caller's field.
		/// </summary>
		public static void ReadDouble(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, ref double value)
		{
			ABPair pNamValPair = new ABPair(varName, 0.0);
			if (pXpertVars.GetAnswer(pFilter, pNamValPair)) {
				value = pNamValPair.Answer.GetDouble();
				return;
			}

			value = 0.0;
		}

		/// <summary>
		/// Loads the question answers and the scalar fields from the project's XpertVars. It first
		/// walks the DOM from the head element through the project-info and xpert-vars elements to
		/// the SOLDEFEN variable. If every step is found, it reads each question section into the
		/// matching _questions and _dynamicQuestions entries. Then it checks the initialized flag
		/// written by WriteToEstData. When that flag is 0 or missing it returns false, after the
		/// question reads but before any scalar field is touched.
		/// </summary>
		public virtual bool ReadFromEstData()
		{
			const string SOLDEFEN = "SOLDEFEN";

			ABSymbolTree3Doc xpertVarsBapDoc = ((ProjectDoc)EstData).Info.XpertVars;
			ABPairSet wStandardFilter = GetStandardFilter();
			int xvInitialized = 0;
			string uiSectionsSeenString = "";
			int sectionCount = QuestionSectionCount;

			Document xmlDoc = xpertVarsBapDoc.GetDOM();

			Element xyz = xmlDoc.HeadElement;

			xyz = xyz.GetFirstChildByTag(ATTR_PROJECT_INFO);
			if (xyz != null) {
				xyz = xyz.GetFirstChildByTag(ATTR_XPERT_VARS);
				if (xyz != null) {
					// Each lookup may return null, and the nesting skips the question reads
					// whenever any element in the chain is absent.
					xyz = GetFirstXpertVarByName(xyz, SOLDEFEN);
					if (xyz != null) {
						for (int i = 0; i < sectionCount; i++) {
							ReadQuestions(xyz, GetQuestionSectionTag(i), _questions[i], _dynamicQuestions[i], IsCommercial);
						}
					}
				}
			}

			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_XV_INITIALIZED, ref xvInitialized);
			if (xvInitialized == 0)
				return false;

			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_CLIMATE_CODE, ref _climateCode);
			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_CLIMATE_ZONE_OVERRIDE, ref _climateZoneOverride);
			ReadString(xpertVarsBapDoc, wStandardFilter, TAG_SEISMIC_ZONE, ref _seismicZone);
			ReadString(xpertVarsBapDoc, wStandardFilter, TAG_SEISMIC_ZONE_OVERRIDE, ref _seismicZoneOverride);
			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_ACCESSIBILITY, ref _accessibility);
			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_SUPERVISION, ref _supervision);
			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_FINISH_INDICATOR, ref _finishIndicator);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_ZIP_CODE_PROCESSED, ref _zipCodeProcessed);
			// ReadInt, ReadDouble and ReadBool reset their target when a variable is missing, so a
			// field absent from XpertVars drops to 0 or false here rather than keeping its
			// in-memory value.
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_FINAL_REFRESH, ref _finalNeedsRefresh);
			ReadDouble(xpertVarsBapDoc, wStandardFilter, TAG_FINAL_VAL, ref _finalValuation);
			ReadDouble(xpertVarsBapDoc, wStandardFilter, TAG_FINAL_ACV_VAL, ref _finalACVValuation);
			ReadDouble(xpertVarsBapDoc, wStandardFilter, TAG_DEBRIS_REMOVAL_VAL, ref _debrisRemovalVal);
			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_ACV_ACTUAL_AGE, ref _ACVActualAge);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_ACV_BASED_ON_AGE, ref _ACVBasedOnAge);
			ReadDouble(xpertVarsBapDoc, wStandardFilter, TAG_ACV_CONDITION, ref _ACVCondition);
			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_ACV_EFFECTIVE_AGE, ref _ACVEffectiveAge);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_ACV_EFFECTIVE_AGE_EDITED, ref _ACVEffectiveAgeEdited);
			ReadInt(xpertVarsBapDoc, wStandardFilter, TAG_ACV_PERCENTAGE, ref _ACVPercentage);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_DEPRECIATE_MATERIALS_ONLY, ref _depreciateMaterialsOnly);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_DEPRECIATE_OVERHEAD_AND_PROFIT, ref _depreciateOverheadAndProfit);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_LOAD_DATE_ENTERED_DEFAULT, ref _loadDateEnteredDefault);
			// ReadString leaves its target unchanged on a miss, so the empty initial value above
			// is what gets converted when the tag is absent.
			ReadString(xpertVarsBapDoc, wStandardFilter, TAG_UI_SECTIONS_SEEN, ref uiSectionsSeenString);
			_uiSectionsSeen = UISectionValues.TagListToBitFlags(uiSectionsSeenString);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_CALC_AUX_STRUCT_ONLY, ref _calculateAuxiliaryStructuresOnly);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_SHOULD_CALCULATE_QUALITY_POINTS, ref _shouldCalculateQualityPoints);
			ReadDouble(xpertVarsBapDoc, wStandardFilter, TAG_QUALITY_POINTS, ref _qualityPoints);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_OLD_HOME_HAS_HARDWOOD, ref _oldHomeHasHardwood);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_OLD_HOME_HAS_WOOD_SIDING, ref _oldHomeHasWoodSiding);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_IS_HISTORICAL_HOME, ref _isHistoricalHome);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_PROMPT_FOR_NEW_VERSION_CALCULATIONS, ref _promptForNewVersionCalculations);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_USE_AUX_STRUCT_OP, ref _useAuxStructOP);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_USE_AUX_STRUCT_PERMITS, ref _useAuxStructPermits);
			ReadBool(xpertVarsBapDoc, wStandardFilter, TAG_USE_AUX_STRUCT_AF, ref _useAuxStructAF);
			
			
			// Settings are read last, after all the scalar fields.
			this.ReadSettings(Settings);
			
			return true;
		}

		public static void ReadInt(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, ref int value)
		{
			ABPair pNamValPair = new ABPair(varName, 0.0);
			if (pXpertVars.GetAnswer(pFilter, pNamValPair)) {
				value = pNamValPair.Answer.GetInt();
				return;
			}

			value = 0;
		}

		public static void ReadBool(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, ref bool value)
		{
			ABPair pNamValPair = new ABPair(varName, 0.0);
			if (pXpertVars.GetAnswer(pFilter, pNamValPair)) {
				// Only a stored 1 counts as true; 0, 2 or any other number reads as false. This
				// matches WriteBool, which stores 1 or 0.
				value = pNamValPair.Answer.GetInt() == 1;
				return;
			}

			value = false;
		}

		/// <summary>
		/// Unlike the number and bool readers, a missing variable leaves value as it was, so
		/// callers must set a default first.
		/// </summary>
		public void ReadString(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, ref string value)
		{
			ABPair pNamValPair = new ABPair(varName, 0.0);
			if (pXpertVars.GetAnswer(pFilter, pNamValPair)) {
				value = pNamValPair.Answer.GetString();
			}
		}

		#endregion

		#region "Write" Methods (Saves To XpertVars)
		

		public static void WriteDouble(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, double value)
		{
			ABPair pXValPair = new ABPair(varName, value);
			pXpertVars.SaveAnswer(pFilter, pXValPair);
		}

		/// <summary>
		/// A null string is skipped, so the value already stored under varName stays as it was.
		/// </summary>
		public static void WriteString(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, string value)
		{
			if (value != null) {
				ABPair pXValPair = new ABPair(varName, value);
				pXpertVars.SaveAnswer(pFilter, pXValPair);
			}
		}

		public static void WriteInt(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, int value)
		{
			ABPair pXValPair = new ABPair(varName, value);
			pXpertVars.SaveAnswer(pFilter, pXValPair);
		}

		public static void WriteBool(ABSymbolTree3Doc pXpertVars, ABPairSet pFilter, string varName, bool value)
		{
			int intVal = value ? 1 : 0;

			ABPair pXValPair = new ABPair(varName, intVal);
			pXpertVars.SaveAnswer(pFilter, pXValPair);
		}

		/// <summary>
		/// Saves each question section into the XpertVars DOM, then writes every scalar field under
		/// the standard filter, and finally the settings. The initialized flag is written as 1
		/// here, which is what allows a later ReadFromEstData to load the scalar fields instead of
		/// returning false.
		/// </summary>
		public virtual void WriteToEstData()
		{
			ABSymbolTree3Doc xpertVarsBapDoc = ((ProjectDoc)EstData).Info.XpertVars;
			ABPairSet wStandardFilter = GetStandardFilter();
			int sectionCount = QuestionSectionCount;

			Document xmlDoc = xpertVarsBapDoc.GetDOM();
			for (int i = 0; i < sectionCount; i++) {
				WriteQuestions(xmlDoc, GetQuestionSectionTag(i), _questions[i], IsCommercial);
			}
			
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_CLIMATE_CODE, _climateCode);
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_CLIMATE_ZONE_OVERRIDE, _climateZoneOverride);
			WriteString(xpertVarsBapDoc, wStandardFilter, TAG_SEISMIC_ZONE, _seismicZone);
			WriteString(xpertVarsBapDoc, wStandardFilter, TAG_SEISMIC_ZONE_OVERRIDE, _seismicZoneOverride);
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_ACCESSIBILITY, _accessibility);
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_SUPERVISION, _supervision);
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_FINISH_INDICATOR, _finishIndicator);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_ZIP_CODE_PROCESSED, _zipCodeProcessed);
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_XV_INITIALIZED, 1);
			WriteString(xpertVarsBapDoc, wStandardFilter, TAG_SEISMIC_ZONE, _seismicZone);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_FINAL_REFRESH, _finalNeedsRefresh);
			WriteDouble(xpertVarsBapDoc, wStandardFilter, TAG_FINAL_VAL, _finalValuation);
			WriteDouble(xpertVarsBapDoc, wStandardFilter, TAG_FINAL_ACV_VAL, _finalACVValuation);
			WriteDouble(xpertVarsBapDoc, wStandardFilter, TAG_DEBRIS_REMOVAL_VAL, _debrisRemovalVal);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_LOAD_DATE_ENTERED_DEFAULT, _loadDateEnteredDefault);
			WriteString(xpertVarsBapDoc, wStandardFilter, TAG_UI_SECTIONS_SEEN, UISectionValues.BitFlagsToTagList(_uiSectionsSeen));
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_ACV_ACTUAL_AGE, _ACVActualAge);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_ACV_BASED_ON_AGE, _ACVBasedOnAge);
			WriteDouble(xpertVarsBapDoc, wStandardFilter, TAG_ACV_CONDITION, _ACVCondition);
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_ACV_EFFECTIVE_AGE, _ACVEffectiveAge);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_ACV_EFFECTIVE_AGE_EDITED, _ACVEffectiveAgeEdited);
			WriteInt(xpertVarsBapDoc, wStandardFilter, TAG_ACV_PERCENTAGE, _ACVPercentage);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_DEPRECIATE_MATERIALS_ONLY, _depreciateMaterialsOnly);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_DEPRECIATE_OVERHEAD_AND_PROFIT, _depreciateOverheadAndProfit);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_VALUATION_CALCULATED_SUCCESSFULLY, _valuationCalculatedSuccessfully);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_CALC_AUX_STRUCT_ONLY, _calculateAuxiliaryStructuresOnly);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_SHOULD_CALCULATE_QUALITY_POINTS, _shouldCalculateQualityPoints);
			WriteDouble(xpertVarsBapDoc, wStandardFilter, TAG_QUALITY_POINTS, _qualityPoints);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_OLD_HOME_HAS_HARDWOOD, _oldHomeHasHardwood);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_OLD_HOME_HAS_WOOD_SIDING, _oldHomeHasWoodSiding);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_IS_HISTORICAL_HOME, _isHistoricalHome);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_PROMPT_FOR_NEW_VERSION_CALCULATIONS, _promptForNewVersionCalculations);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_USE_AUX_STRUCT_OP, _useAuxStructOP);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_USE_AUX_STRUCT_PERMITS, _useAuxStructPermits);
			WriteBool(xpertVarsBapDoc, wStandardFilter, TAG_USE_AUX_STRUCT_AF, _useAuxStructAF);
			
			this.WriteSettings(Settings);
		}

		/// <summary>
		/// For each subtotal group description, builds a filter made of the standard filter plus a
		/// cost-breakdown pair carrying the group's tag. It saves the description under that
		/// filter, so each group's text is stored separately.
		/// </summary>
		public void WriteSubTotalDescriptions()
		{
			Questions questions = GetSubtotalGrpDescArray();
			int count = questions.Count;

			for (int i = 0; i < count; i++) {
				string tag = questions[i].Tag;
				string desc = questions[i].Desc;

				ABSymbolTree3Doc pXpertVars = ((ProjectDoc)EstData).Info.XpertVars;
				ABPairSet wStandardFilter = GetStandardFilter();
				ABPair costBDPair = new ABPair(TAG_COST_BD, 0.0);
				pXpertVars.GetIndexedAnswer(wStandardFilter.StartPair, 1, costBDPair);

				// A new filter is built from the standard one on each pass, so the tag appended
				// below does not build up across iterations.
				ABPairSet pFilter = new ABPairSet(wStandardFilter);

				ABPair pXValPair = new ABPair(TAG_COST_BD, tag);
				pFilter.AddPairToTail(pXValPair);
				// After the group's pair is appended, the handler is set back to the filter's head
				// and the working handler is reset before the filter is used for the save.
				pFilter.HandlerPair = pFilter.Head;
				pFilter.ResetWorkingHandler();
				
				ABPair qXValPair = new ABPair(TAG_DESC, desc);
				pXpertVars.SaveAnswer(pFilter, qXValPair);
			}
		}
		#endregion


		#region Tax and Fees
		/// <summary>
		/// Works out above-grade square footage and also stores it in AboveGradeSF. Secondary
		/// occupancies are split by SFIsInAddition: false counts as built-in and true counts as
		/// attached, and each group is added only when its flag is set. Both branches walk the
		/// collection with GetFirst and GetNext, reusing one XVSecondaryOccupancyDoc as the cursor.
		/// </summary>
		protected double CalculateAboveGradeSquareFootage(bool addBuiltInSecondaryOccupancies, bool addAttachedSecondaryOccupancies, XVSecondaryOccupanciesDoc secondaryOccupanciesDoc)
		{
			// The commercial branch starts from the current AboveGradeSF and adds each selected
			// occupancy's AboveGradeSF directly, with no basement subtraction.
			if (IsCommercial)
			{
				double wAboveGradeSqFoot = AboveGradeSF;

				if (addBuiltInSecondaryOccupancies)
				{
					XVSecondaryOccupancyDoc aSecondaryOccupancyInfo = new XVSecondaryOccupancyDoc();
					if (secondaryOccupanciesDoc.GetFirst(aSecondaryOccupancyInfo))
					{
						do
						{
							if (!aSecondaryOccupancyInfo.SFIsInAddition)
							{
								double wCalcSquareFootage = aSecondaryOccupancyInfo.AboveGradeSF;
								wAboveGradeSqFoot += wCalcSquareFootage;
							}
						} while (secondaryOccupanciesDoc.GetNext(aSecondaryOccupancyInfo, aSecondaryOccupancyInfo));
					}
				}

				if (addAttachedSecondaryOccupancies)
				{
					XVSecondaryOccupancyDoc aSecondaryOccupancyInfo = new XVSecondaryOccupancyDoc();
					if (secondaryOccupanciesDoc.GetFirst(aSecondaryOccupancyInfo))
					{
						do
						{
							if (aSecondaryOccupancyInfo.SFIsInAddition)
							{
								double wCalcSquareFootage = aSecondaryOccupancyInfo.AboveGradeSF;
								wAboveGradeSqFoot += wCalcSquareFootage;
							}
						} while (secondaryOccupanciesDoc.GetNext(aSecondaryOccupancyInfo, aSecondaryOccupancyInfo));
					}
				}

				AboveGradeSF = wAboveGradeSqFoot;

				return wAboveGradeSqFoot;
			}
			else
			{
				// The residential branch starts from total primary area, adds the built-in
				// occupancies' CalculatedSF, subtracts basement area, then adds the attached
				// occupancies' above-grade area. For example, primary 2000 plus built-in 300,
				// minus basement 600, gives 1700; adding an attached 200 gives 1900.
				double wPrimaryOccupancySF = PrimaryOccupancySF;

				if (addBuiltInSecondaryOccupancies) {
					XVSecondaryOccupancyDoc aSecondaryOccupancyInfo = new XVSecondaryOccupancyDoc();
					if (secondaryOccupanciesDoc.GetFirst(aSecondaryOccupancyInfo)) {
						do {
							if (!aSecondaryOccupancyInfo.SFIsInAddition) {
								double wCalcSquareFootage = aSecondaryOccupancyInfo.CalculatedSF;
								wPrimaryOccupancySF += wCalcSquareFootage;
							}
						} while (secondaryOccupanciesDoc.GetNext(aSecondaryOccupancyInfo, aSecondaryOccupancyInfo));
					}
				}

				// The built-in flag is passed through but attached occupancies are excluded,
				// because attached ones add only their above-grade part afterwards.
				double tSF = CalculateBasementSquareFootage(addBuiltInSecondaryOccupancies, false, secondaryOccupanciesDoc);

				double wAboveGradeSqFoot = wPrimaryOccupancySF - tSF;

				if (addAttachedSecondaryOccupancies) {
					XVSecondaryOccupancyDoc aSecondaryOccupancyInfo = new XVSecondaryOccupancyDoc();
					if (secondaryOccupanciesDoc.GetFirst(aSecondaryOccupancyInfo)) {
						do {
							if (aSecondaryOccupancyInfo.SFIsInAddition) {
								double wCalcSquareFootage = aSecondaryOccupancyInfo.GetAboveGradeSquareFootage(IsCommercial);
								wAboveGradeSqFoot += wCalcSquareFootage;
							}
						} while (secondaryOccupanciesDoc.GetNext(aSecondaryOccupancyInfo, aSecondaryOccupancyInfo));
					}
				}

				AboveGradeSF = wAboveGradeSqFoot;

				return wAboveGradeSqFoot;
			}
		}

		/// <summary>
		/// Same as the longer overload with its final flag fixed to true.
		/// </summary>
		protected void CalculateArchitectFees(PriceList pl, PLRoomItemsInfoArray roomItemsInfoArray, Subtotals subTotals, Subtotals subTotalsACV, bool acvIsComponentBased)
		{
			CalculateArchitectFees(pl, roomItemsInfoArray, subTotals, subTotalsACV, acvIsComponentBased, true);
		}

		#endregion

	}
}
