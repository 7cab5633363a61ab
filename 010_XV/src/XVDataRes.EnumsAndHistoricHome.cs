/*
 * Holds the residential tag tables and question-section enums, and fills residential answers from
 * the square-footage details in NewXVDoc.XVSqFtDetails. From those details it derives above- and
 * below-grade SF, the profile tag, the full and half basement answers and the attic percent
 * finished. It also runs the historic-home checkbox section: on first read every box is defaulted
 * to checked, then answers are read into display groups and written back from them. Answers live
 * in EstData.Info.XpertVars, scoped by a filter that CreateSectionFilter builds from the section's
 * entry in xvDataQuestSectTags. Each historic-home method builds that filter before it saves or
 * reads.
 */
namespace XV {
	using System;
	using System.Collections.Generic;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.Sys;
	using Ixrerio.Busi.EDPL;
	using Ixrerio.Data;
	using Ixrerio.Data.Contact;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.ProjPLShared;
	using Ixrerio.Data.Res;
	using Ixrerio.Data.SystemDoc;
	using Ixrerio.Data.XV;
	using Ixrerio.Data.XVRes;
	using Ixrerio.Interface.ITables;

	public partial class XVDataRes : XVData {

		#region Internal Fields


		// --- NOTE: Each element MUST be initialized with the appropriate string for each Xpert
		//             question!!!

		internal static string[] xvDataUISectionTags = { "ADDL",		// XDR_UI_ADDL_FEATURES
														"DET",		// XDR_UI_DETACHED_STRUCT
														"EFTR",		// XDR_UI_EXT_FEATURES
														"EFIN",		// XDR_UI_EXT_FINISH
														"FND",		// XDR_UI_FOUNDATION
														"FSHP",		// XDR_UI_FOUND_SHAPE
														"ATT",		// XDR_UI_ATTACHED_STRUCT
														"HCF",		// XDR_UI_HEATING_COOLING
														"ICFIN",	// XDR_UI_CEILING_FINISH
														"IFMAT",	// XDR_UI_INTERIOR_FEATURES
														"IFTR",		// XDR_UI_FLOOR_MATERIAL
														"IWFIN",	// XDR_UI_WALL_FINISH
														"WMAT",		// XDR_UI_WALL_MATERIAL
														"INTV",		// XDR_UI_INTERVIEW_INFO
														"OWNER",	// XDR_UI_OWNER
														"PROP",		// XDR_UI_PROPERTY
														"ROOF",		// XDR_UI_ROOF
														"ROOMS",	// XDR_UI_ROOMS
														"SSYS",		// XDR_UI_SPECIAL_SYS
														"USER",		// XDR_UI_USER_FEATURES
														"ECONST"	// XDR_UI_EXT_CONST
													  };

		/// <summary>
		/// The tag array is passed with the first XDR_UI_SECTION value and XDR_UI_COUNT, so its 21
		/// entries line up with the enum in declaration order. A new section needs its tag inserted
		/// at the matching position, with XDR_UI_COUNT kept last.
		/// </summary>
		private static readonly XVValues _uiSectionValues = new XVValues(xvDataUISectionTags,
								(int) XDR_UI_SECTION.XDR_UI_ADDL_FEATURES, (int) XDR_UI_SECTION.XDR_UI_COUNT);

		/// <summary>
		/// One tag per ResStructVar value before Count, in the same order: YearBuilt,
		/// PercentHalfStory, TotalSF, BasementQuality.
		/// </summary>
		internal static string[] xvDataStructVars = { "YB", "PER_HALF", "SF", "BQ" };

		/// <summary>
		/// Built the same way as _uiSectionValues, bounded by ResStructVar.YearBuilt and
		/// ResStructVar.Count. Unlike that field it is not readonly.
		/// </summary>
		private static XVValues _structVars = new XVValues(xvDataStructVars, (int) ResStructVar.YearBuilt,
													       (int) ResStructVar.Count);

		#endregion
		#region Enumerations

		/// <summary>
		/// Cast to int to index GetQuestions, the edited-flag methods and xvDataQuestSectTags.
		/// Values are implicit from 0, so inserting a member anywhere but just before Count shifts
		/// the number of every later section.
		/// </summary>
		public enum ResQuestSection {
			WallMaterial = 0,
			InteriorWallFinish,
			CeilingFinish,
			FloorCovering,
			RoomFeatures,
			KitchenAppliances,
			BathroomFeatures,
			CounterVanityTops,
			CabinetVanityFeatures,
			ExteriorWallFinish,
			RoofCovering,
			ExteriorFeatures,
			HeatingAppliances,
			HomeSystems,
			AttachedWallMaterial,
			AttachedInteriorWallFinish,
			AttachedCeilingFinish,
			AttachedFloorCovering,
			AttachedExteriorWallFinish,
			AttachedRoofCovering,
			DetachedStructures,
			AdditionalFeatures,
			DeckCeilingFinish,
			DeckExteriorWallFinish,
			DeckFloorCovering,
			DeckInteriorWallFinish,
			DeckRoofCovering,
			DeckRoomFeatures,
			DeckWallMaterials,
			GarageCeilingFinish,
			GarageExteriorWallFinish,
			GarageFloorCovering,
			GarageInteriorWallFinish,
			GarageRoofCovering,
			GarageWallMaterial,
			PorchCeilingFinish,
			PorchExteriorWallFinish,
			PorchFloorCovering,
			PorchInteriorWallFinish,
			PorchRoofCovering,
			PorchWallMaterial,
			CarportCeilingFinish,
			CarportExteriorWallFinish,
			CarportFloorCovering,
			CarportInteriorWallFinish,
			CarportRoofCovering,
			CarportWallMaterial,
			InteriorFeatures,
			AirConditioning,
			Fireplaces,
			SunroomCeilingFinish,
			SunroomExeriorWallFinish,
			SunroomFloorCovering,
			SunroomInteriorWallFinish,
			SunroomRoofCovering,
			SunroomWallMaterial,
			GreenhouseCeilingFinish,
			GreenhouseExteriorWallFinish,
			GreenhouseFloorCovering,
			GreenhouseInteriorWallFinish,
			GreenhouseRoofCovering,
			GreenhouseWallMaterial,
			AdditionalFireplaceOptions,
			Foundation,
			FoundationMaterial,
			FoundationOptions,
			FoundationShape,
			FoundationSlope,
			RoofFeatures,
			RoofTypes,
			InteriorOptions,
			Purpose,
			Profile,
			Style,
			Quality,
			ExteriorDoorsAndWindows,
			PoolsAndSpas,
			Lighting,
			StaircasesAndConveyances,
			ElectricalFeatures,
			SiteAccess,
			CarportStorage,
			HandicapAccess,
			WindowType,
			WindowMaterial,
			WindowSize,
			WindowFeatures,
			SportCourtRoomFeatures,
			ExteriorWallType,
			PoolMaterial,
			HistoricHomes,
			AlternativeEnergy,
			RoofStructure,
			OutdoorCountertopMaterial,
			OutdoorAppliances,
			OutdoorFloorCovering,
			LanaiQuality,
			AttachedExteriorWallType,

			Count , // must be last!
		}

		/// <summary>
		/// Indexes xvDataStructVars; Count equals that array's length of 4.
		/// </summary>
		public enum ResStructVar {
			YearBuilt = 0,
			PercentHalfStory,
			TotalSF,
			BasementQuality,

			Count, // must be last!
		}

		/// <summary>
		/// XDR_UI_ADDL_FEATURES (0) and XDR_UI_COUNT (21) are the bounds passed to
		/// _uiSectionValues, which is why the first and last positions are fixed.
		/// </summary>
		public enum XDR_UI_SECTION {
			XDR_UI_ADDL_FEATURES = 0,	// must be first!
			XDR_UI_DETACHED_STRUCT,
			XDR_UI_EXT_FEATURES,
			XDR_UI_EXT_FINISH,
			XDR_UI_FOUNDATION,
			XDR_UI_FOUND_SHAPE,
			XDR_UI_ATTACHED_STRUCT,
			XDR_UI_HEATING_COOLING,
			XDR_UI_CEILING_FINISH,
			XDR_UI_INTERIOR_FEATURES,
			XDR_UI_FLOOR_MATERIAL,
			XDR_UI_WALL_FINISH,
			XDR_UI_WALL_MATERIAL,
			XDR_UI_INTERVIEW_INFO,
			XDR_UI_OWNER,
			XDR_UI_PROPERTY,
			XDR_UI_ROOF,
			XDR_UI_ROOMS,
			XDR_UI_SPECIAL_SYS,
			XDR_UI_USER_FEATURES,
			XDR_UI_EXT_CONST,

			XDR_UI_COUNT // must be last!
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Marks the section edited and then saves 1 for every historic-home question tag, marking
		/// each tag edited as well. GetHistoricHomeGroupInfos calls this only while the section is
		/// not yet edited, so the all-checked defaults are applied once.
		/// </summary>
		private void SetHistoricHomeDefaultValues() {
			PutQuestionSectionEdited((int)ResQuestSection.HistoricHomes, true);
			Questions questions = GetQuestions((int)ResQuestSection.HistoricHomes);

			ABSymbolTree3Doc xblttDoc = EstData.Info.XpertVars;

			ABPairSet filter = new ABPairSet();

			int theCount = questions.Count;
			CreateSectionFilter(filter, xvDataQuestSectTags[(int)ResQuestSection.HistoricHomes]);

			for (int i = 0; i < theCount; i = checked(i + 1)) {
				Question question = questions[i];
				string tag = question.Tag;
				// 1 stands for checked; GetHistoricHomeGroupInfos treats any value above 0 as
				// checked.
				ABPair answer = new ABPair(tag, 1);
				xblttDoc.SaveAnswer(filter, answer);
				PutTagEditedForQuestionSection((int)ResQuestSection.HistoricHomes, tag, true);
			}

		}
		#region XSQPutSquareFootageSFs

		/// <summary>
		/// Above grade is the ground level's finished SF plus every Above item plus the attic,
		/// which counts only when exactly one attic item exists. Below grade is the single Below
		/// item, and it is ignored when there are 0 or several. Example: ground 1200, Above 800 and
		/// 600, one attic 300, one basement 1000 gives AboveGradeSF 2900 and BelowGradeSF 1000.
		/// With no ground level both are set to 0.
		/// </summary>
		public void PutSquareFootageValues() {
			int aboveGradeSf = 0;
			int belowGradeSf = 0;

			XVSqFtDetailsDoc sqftDoc = NewXVDoc.XVSqFtDetails;

			List<XVSqFtDetailDoc> groundLevels;
			if (!GetGroundLevelDetailItem(sqftDoc, out groundLevels)) {
				AboveGradeSF = 0;
				BelowGradeSF = 0;
				return;
			}

			// Only the first ground-level item is used.
			aboveGradeSf += groundLevels[0].FinishedSF;

			groundLevels = GetSFDetailItems(sqftDoc, XVSqFtUtil.GradeType.Above);
			foreach (XVSqFtDetailDoc sqftDetailDoc in groundLevels) {
				aboveGradeSf += sqftDetailDoc.FinishedSF;
			}

			groundLevels = GetSFDetailItems(sqftDoc, XVSqFtUtil.GradeType.Attic); // attic SF counts as above grade in res
			if (groundLevels.Count == 1) {
				aboveGradeSf += groundLevels[0].FinishedSF;
			}

			// Now for below grade levels . . .
			groundLevels = GetSFDetailItems(sqftDoc, XVSqFtUtil.GradeType.Below);

			if (groundLevels.Count == 1) {
				belowGradeSf += groundLevels[0].FinishedSF;
			}

			// Must present ABOVE THEN BELOW in that order!
			AboveGradeSF = aboveGradeSf;
			BelowGradeSF = belowGradeSf;
		}

		/// <summary>
		/// Level count is 1 for the ground level plus one per Above item, plus 0.5 when exactly one
		/// attic exists. For example, ground plus one Above plus an attic gives 2.5. Profile
		/// questions are scanned in order and the first matching tag wins. The returned list holds
		/// at most that one tag and is empty when there are no details, no ground level or no
		/// match.
		/// </summary>
		public List<string> PutProfileTags() {
			List<string> profileList = new List<string>();

			int levels = 0;

			XVSqFtDetailsDoc sqftDoc = NewXVDoc.XVSqFtDetails;

			if (sqftDoc.Count == 0) {
				return profileList;
			}

			List<XVSqFtDetailDoc> groundLevels;
			if (!GetGroundLevelDetailItem(sqftDoc, out groundLevels)) {
				return profileList;
			}

			XVSqFtDetailDoc groundLevelDetail = groundLevels[0];
			levels = levels + 1;

			var isBiLevel = groundLevelDetail.IsBiLevel;
			var isSplitLevel = groundLevelDetail.IsSplitLevel;

			// Now get all "Above" grade levels
			groundLevels = GetSFDetailItems(sqftDoc, XVSqFtUtil.GradeType.Above);
			levels = levels + groundLevels.Count;

			// Now get the one item "Attic" if thar be any
			groundLevels = GetSFDetailItems(sqftDoc, XVSqFtUtil.GradeType.Attic);
			var includesAttic = groundLevels.Count == 1;

			// A double is needed so the attic can add a half story.
			double levelCount = levels;
			if (includesAttic) {
				levelCount += 0.5F;
			}

			Questions questions = GetQuestions((int)ResQuestSection.Profile);
			int theCount = questions.Count;

			string validTag = "";
			bool validTagFound = false;

			for (int i = 0; i < theCount; i = checked(i + 1)) {
				Question question = questions[i];
				string tag = question.Tag;

				// When the ground level is bi-level or split-level, levelCount is not consulted.
				// If the matching bi- or split-level tag is not among the questions, nothing is
				// selected.
				if (isBiLevel || isSplitLevel) {
					if (string.Equals(tag, PROFILE_TAG_BI_LEVEL) && isBiLevel) {
						validTagFound = true;
					}
					if (string.Equals(tag, PROFILE_TAG_SPLIT_LEVEL) && isSplitLevel) {
						validTagFound = true;
					}
				} else {
					if (IsValidProfileTag(tag, levelCount)) {
						validTagFound = true;
					}
				}

				if (validTagFound) {
					profileList.Add(tag);
					validTag = tag;
					break;
				}
			}

			if (validTagFound) {
				// The chosen tag gets 100 percent.
				PutPercentStructType(validTag, 100);

				// PutReapplyFoundationDefaults must receive the previous GetLoadedProfile before
				// that property is overwritten on the next line.
				PutReapplyFoundationDefaults(GetLoadedProfile, validTag);
				GetLoadedProfile = validTag;

				PutQuestionSectionEdited((int)ResQuestSection.Profile, true);
			}

			return profileList;
		}

		/// <summary>
		/// Writes the full basement answer B and the half basement answer HB as percentages of the
		/// ground level's finished SF. ratio = min(below TotalSF / ground FinishedSF, 1). B =
		/// round(ratio × PercentFullBasement) and HB = round(ratio × (100 − PercentFullBasement)).
		/// Example: ground 1500, below 1200 at 75 percent full gives ratio 0.8, B = 60 and HB = 20.
		/// </summary>
		public void PutFoundationValues() {

			// Sets PercentBasementFinished if Basement or Half Basement exists

			ABSymbolTree3Doc xblttDoc = EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();
			CreateSectionFilter(filter, xvDataQuestSectTags[(int)ResQuestSection.Foundation]);

			double halfBasementPercentage = 0;
			int potentialHalfBasementTotalSf = 0;
			int percentFin = 0;

			XVSqFtDetailsDoc sqftDoc = NewXVDoc.XVSqFtDetails;

			List<XVSqFtDetailDoc> groundLevels;
			if (!GetGroundLevelDetailItem(sqftDoc, out groundLevels)) {
				ClearBasementSelectionsFromSFDetail();
				return; // This should not happen, but it happened in the past . . .
			}

			XVSqFtDetailDoc detail = groundLevels[0];

			// A zero ground SF returns here, which also keeps the division below from dividing by
			// zero.
			int totalSf = detail.FinishedSF;
			if (totalSf == 0) {
				ClearBasementSelectionsFromSFDetail();
				return;
			}

			bool isBiLevel = detail.IsBiLevel;

			groundLevels = GetSFDetailItems(sqftDoc, XVSqFtUtil.GradeType.Below);
			if (groundLevels.Count == 1) {
				detail = groundLevels[0];
				// For a bi-level only the basement percent finished is copied. B and HB are left
				// unwritten and the section is not marked edited.
				if (isBiLevel) {
					int jikes = detail.PercentFinished;
					PercentBasementFinished = jikes;
					GetLoadedPercentBasementFinished = jikes;
					return;
				}
				halfBasementPercentage = detail.PercentFullBasement / 100.0;

				potentialHalfBasementTotalSf = detail.TotalSF;
				percentFin = detail.PercentFinished;
			}

			// Without exactly one Below item the total stays 0, so the ratio, B, HB and the
			// percent finished all come out 0 and are still saved.
			double ratiodTotalSfs = Math.Min((double) potentialHalfBasementTotalSf / totalSf, 1.0F);

			double percentageV = ratiodTotalSfs * halfBasementPercentage * 100.0F;

			var averageB = SysMath.RoundDoubleToInt(percentageV);

			double oneMinusFullBasement = 1.0F - halfBasementPercentage;

			double percentageH = ratiodTotalSfs * oneMinusFullBasement * 100.0F;
			var averageH = SysMath.RoundDoubleToInt(percentageH);

			PutQuestionSectionEdited((int) ResQuestSection.Foundation, true);

			ABPair answer = new ABPair("B", averageB);
			xblttDoc.SaveAnswer(filter, answer);  // Full basement
			PutTagEditedForQuestionSection((int) ResQuestSection.Foundation, "B", true);

			answer = new ABPair("HB", averageH);
			xblttDoc.SaveAnswer(filter, answer);  // Half basement
			PutTagEditedForQuestionSection((int) ResQuestSection.Foundation, "HB", true);
			// The current and loaded basement percent finished are kept equal.
			PercentBasementFinished = percentFin;
			GetLoadedPercentBasementFinished = percentFin;
		}

		/// <summary>
		/// Copies PercentFinished of the single attic item. It sets 0 when there are no details or
		/// when the attic count is not exactly 1.
		/// </summary>
		public void PutAtticPercentFinishedValue() {
			XVSqFtDetailsDoc sqftDoc = NewXVDoc.XVSqFtDetails;

			if (sqftDoc.Count == 0) {
				PercentHalfStoryFinished = 0;
				return;
			}

			List<XVSqFtDetailDoc> atticLevels = GetSFDetailItems(sqftDoc, XVSqFtUtil.GradeType.Attic);

			if (atticLevels.Count != 1) {
				PercentHalfStoryFinished = 0;
				return;
			}
			XVSqFtDetailDoc atticLevelDetail = atticLevels[0];
			int percentFin = atticLevelDetail.PercentFinished;

			PercentHalfStoryFinished = percentFin;
		}

		/// <summary>
		/// Gets a list of group names, each with the checkbox item infos of its questions.
		/// </summary>
		/// <returns>list of checkbox groups</returns>
		public List< KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> GetHistoricHomeGroupInfos() {

			// The first read applies the all-checked defaults and marks the section edited.
			if (!GetQuestionSectionEdited((int)ResQuestSection.HistoricHomes)) {
				SetHistoricHomeDefaultValues();
			}

			Questions questions = GetQuestions((int)ResQuestSection.HistoricHomes);
			int theCount = questions.Count;
			ABSymbolTree3Doc xblttDoc = EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();

			CreateSectionFilter(filter, xvDataQuestSectTags[(int)ResQuestSection.HistoricHomes]);

			var prevGroup = string.Empty;

			List<CheckboxSectionData.ItemInfo> sectionInfo = new List<CheckboxSectionData.ItemInfo>();
			List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> groupInfos = new List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>>();

			for (int i = 0; i < theCount; i = checked(i + 1)) {

				Question question = questions[i];
				string tag = question.Tag;
				// The description and the group name are both translated with ProfileCode, so the
				// group key is display text.
				var desc = EstData.Translator.IHEldaVioRealToDisp(question.Desc, ProfileCode);
				var group = EstData.Translator.IHEldaVioRealToDisp(question.Group, ProfileCode);

				// Groups are formed from consecutive questions only. Group names A, A, B, A give
				// three entries, [A:2], [B:1] and [A:1], and a repeated name is never merged with
				// an earlier group.
				var addNewGroup = group != prevGroup && sectionInfo.Count > 0;

				// The first item of each new list fixes prevGroup, which starts as an empty
				// string.
				if (sectionInfo.Count == 0) {
					prevGroup = group;
				}

				if (addNewGroup) {
					groupInfos.Add(new KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>(prevGroup, sectionInfo));
					sectionInfo = new List<CheckboxSectionData.ItemInfo>();
					prevGroup = group;
				}

				// The answer starts at 0 and GetAnswer fills it from the stored value.
				ABPair answer = new ABPair(tag, 0);
				xblttDoc.GetAnswer(filter, answer);

				int answerValue = answer.Answer.GetInt();

				sectionInfo.Add(new CheckboxSectionData.ItemInfo(tag, desc, (answerValue > 0)));
			}
			// Flushes the last open group; with no questions an empty list is returned.
			if (sectionInfo.Count > 0) {
				groupInfos.Add(new KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>(prevGroup, sectionInfo));
			}

			return groupInfos;
		}

		/// <summary>
		/// Saves the historic home question section.
		/// </summary>
		/// <param name="groupInfos">The group infos.</param>
		/// <exception cref="System.NullReferenceException"></exception>
		public void SaveHistoricHomeQuestionSection([NotNull] List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> groupInfos) {

			// Every question tag in the section is written as 1 or 0 from the flattened checkbox
			// list, and tags absent from groupInfos are saved as 0. Edited flags are not changed
			// here.
			List<CheckboxSectionData.ItemInfo> sectionInfo = GetHistoricHomeSectionList(groupInfos);
			Questions questions = GetQuestions((int)ResQuestSection.HistoricHomes);
			ABSymbolTree3Doc xblttDoc = EstData.Info.XpertVars;
			ABPairSet filter = new ABPairSet();

			int theCount = questions.Count;
			CreateSectionFilter(filter, xvDataQuestSectTags[(int)ResQuestSection.HistoricHomes]);

			for (int i = 0; i < theCount; i = checked(i + 1)) {
				Question question = questions[i];
				string tag = question.Tag;
				var answerValue = GetHistoricHomeItemValueToSave(tag, sectionInfo);
				ABPair answer = new ABPair(tag, answerValue);

				xblttDoc.SaveAnswer(filter, answer);
			}
		}

		/// <summary>
		/// Gets a collection of historic home section items.
		/// </summary>
		/// <param name="groupInfos">The structures information.</param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException"></exception>
		[NotNull]
		static List<CheckboxSectionData.ItemInfo> GetHistoricHomeSectionList([NotNull] List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> groupInfos) {

			// Flattening keeps the items in group order; group names are dropped.
			var sectionList = new List<CheckboxSectionData.ItemInfo>();
			foreach (KeyValuePair<string, List<CheckboxSectionData.ItemInfo>> structInfo in groupInfos) {
				var itemInfos = structInfo.Value;
				foreach (var itemInfo in itemInfos) {
					sectionList.Add(itemInfo);
				}
			}
			return sectionList;
		}

		/// <summary>
		/// Returns answer value of the checkbox item having the specified tag from collection.
		/// </summary>
		/// <param name="tag">The tag.</param>
		/// <param name="sectionInfo">Collection of item infos of the historic home section.</param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException"></exception>
		private static int GetHistoricHomeItemValueToSave(string tag, [NotNull] List<CheckboxSectionData.ItemInfo> sectionInfo) {
			// A linear search where the first item with an equal tag decides the value; with no
			// match the value is 0.
			foreach (CheckboxSectionData.ItemInfo itemInfo in sectionInfo) {
				if (string.Equals(tag, itemInfo.Tag)) {
					return itemInfo.IsChecked ? 1 : 0;
				}
			}
			return 0;
		}
		#endregion

		/// <summary>
		/// Each entry of _defaultRoomSizes becomes its key plus its SF values as en-US strings, and
		/// entries keep their enumeration order.
		/// </summary>
		public KeyValuePair<string, string[]>[] GetDefaultRoomSizeData() {
			var roomSizes = new List<KeyValuePair<string, string[]>>();
			foreach (KeyValuePair<string, XVRoomSizes> roomSizeDataKp in _defaultRoomSizes) {
				var sizesLength = roomSizeDataKp.Value.size.Length;
				string[] size = new string[sizesLength];
				for (var i = 0; i < sizesLength; i = checked(i + 1)) {
					// Only index 3 gets the "> " prefix, so an SF of 250 there shows as "> 250".
					var gtr = (i == 3) ? "> " : string.Empty;
					size[i] = gtr + roomSizeDataKp.Value.size[i].SF.ToString(SysLang.CULTURE_INFO_ENGLISH_US);
				}
				roomSizes.Add(new KeyValuePair<string, string[]>(roomSizeDataKp.Key, size));
			}
			return roomSizes.ToArray();
		}

		#endregion
	}
}
