using System;
using Core.Data; 
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.ProjAB {
	public partial class ClaimAB {

		#region Preliminary Report

		private ABStatus GetValueFromPreliminaryRptBuilding([NotNull] BuildingDoc doc, [NotNull] ABPair filter) {
			// When the filter asks for all answers, this method reports NotExist before reading
			// anything. Each section reader below starts with the same guard, so such a filter
			// never yields a value from the preliminary report.
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			var next = filter.Next;
			// With no further filter step, the current question is matched directly against the
			// building's own fields. Otherwise the next step's question picks a sub-section, and
			// the sub-section then matches the current question.
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.MngBuildingMake:
						_answer = doc.Make;
						return ABStatus.Success;
					case ABID.MngBuildingModel:
						_answer = doc.Model;
						return ABStatus.Success;
					case ABID.MngBuildingSerialNo:
						_answer = doc.SerialNo;
						return ABStatus.Success;
					case ABID.MngBuildingSource:
						_answer = doc.SourceOfVerification;
						return ABStatus.Success;
					case ABID.MngBuildingTitleVerified:
						_answer = doc.TitleVerified;
						return ABStatus.Success;
				}
				// Any question not listed for this level leaves _answer untouched and reports
				// NotExist.
				return ABStatus.NotExist;
			}
			// Routing keys on the next filter step's question ID, not on _question. The sub-reader
			// then switches on _question, so both IDs must agree for a value to come back.
			switch ((ABID)next.Question.QuestionID)
			{
				case ABID.MngBldgPriorCondition:
					return GetValueFromPreliminaryRptConditions(doc);
				case ABID.MngBldgUnderConstruction:
					return GetValueFromPreliminaryRptBldgConst(doc);
				case ABID.MngBldgOccupancy:
					return GetValueFromPreliminaryRptBldgOccupancy(doc);
				case ABID.MngBldgResidency:
					return GetValueFromPreliminaryRptBldgResidency(doc);
				case ABID.MngBldgType:
					return GetValueFromPreliminaryRptBldgType(doc);
				case ABID.MngBldgFirm:
					return GetValueFromPreliminaryRptFIRM(doc);
			}
			return ABStatus.NotExist;
		}

		/// <summary>
		/// Enum-backed sections follow one pattern. The first case returns the stored enum value,
		/// and each later case returns a bool that is true only for one member. Exactly one flag is
		/// true when the stored value matches one of the listed members; none is true for any other
		/// value.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptConditions([NotNull] ConditionsDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBuildingPriorCondition:
					_answer = doc.PriorCondition;
					return ABStatus.Success;
				case ABID.MngBldgPriorOperConf:
					_answer = doc.PriorCondition == PriorConditionEnum.OperativeConform;
					return ABStatus.Success;
				case ABID.MngBldgPriorOperNoConf:
					_answer = doc.PriorCondition == PriorConditionEnum.OperativeNotConform;
					return ABStatus.Success;
				case ABID.MngBldgPriorInopConf:
					_answer = doc.PriorCondition == PriorConditionEnum.InoperativeConform;
					return ABStatus.Success;
				case ABID.MngBldgPriorInopNoConf:
					_answer = doc.PriorCondition == PriorConditionEnum.InoperativeNotConform;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		private ABStatus GetValueFromPreliminaryRptBldgConst([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgUnderConstruction:
					_answer = doc.UnderConstruction;
					return ABStatus.Success;
				case ABID.MngBldgUnderConstYes:
					_answer = doc.UnderConstruction == UnderConstructionEnum.Yes;
					return ABStatus.Success;
				case ABID.MngBldgUnderConstNo:
					_answer = doc.UnderConstruction == UnderConstructionEnum.No;
					return ABStatus.Success;
				case ABID.MngBldgUnderConstWindows:
					_answer = doc.UnderConstruction == UnderConstructionEnum.NotInUntilWindows;
					return ABStatus.Success;
				default:
					return ABStatus.NotExist;
			}
		}
		
		private ABStatus GetValueFromPreliminaryRptBldgOccupancy([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgOccupancy:
					_answer = doc.Occupancy;
					return ABStatus.Success;
				case ABID.MngBldgOccupancyVacant:
					_answer = doc.Occupancy == OccupancyEnum.Vacant;
					return ABStatus.Success;
				case ABID.MngBldgOccupancyOccupied:
					_answer = doc.Occupancy == OccupancyEnum.Occupied;
					return ABStatus.Success;
				case ABID.MngBldgOccupancyOther:
					_answer = doc.Occupancy == OccupancyEnum.Other;
					return ABStatus.Success;
				case ABID.MngBldgOccupancyPartial:
					_answer = doc.Occupancy == OccupancyEnum.Partial;
					return ABStatus.Success;
                    }
            return ABStatus.NotExist;
        }
		private ABStatus GetValueFromPreliminaryRptBldgResidency([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBuildingResidency:
					_answer = doc.Residency;
					return ABStatus.Success;
				case ABID.MngBldgPermanent:
					_answer = doc.Residency == ResidencyEnum.Permanent;
					return ABStatus.Success;
				case ABID.MngBldgTemporary:
					_answer = doc.Residency == ResidencyEnum.Temporary;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		private ABStatus GetValueFromPreliminaryRptBldgType([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgType:
					_answer = doc.Type;
					return ABStatus.Success;
				case ABID.MngBldgTypeMfgHome:
					_answer = doc.Type == BuildingTypeEnum.MfgHome;
					return ABStatus.Success;
				case ABID.MngBldgTypeMobileHome:
					_answer = doc.Type == BuildingTypeEnum.MobileHome;
					return ABStatus.Success;
				case ABID.MngBldgTypeModularDwell:
					_answer = doc.Type == BuildingTypeEnum.ModularDwell;
					return ABStatus.Success;
				case ABID.MngBldgTypeModularOther:
					_answer = doc.Type == BuildingTypeEnum.ModularNotDwell;
					return ABStatus.Success;
				case ABID.MngBldgTypeOther:
					_answer = doc.Type == BuildingTypeEnum.Other;
					return ABStatus.Success;
				case ABID.MngBldgTypeSingle:
					_answer = doc.Type == BuildingTypeEnum.Single;
					return ABStatus.Success;
				case ABID.MngBldgTypeSingleAtt:
					_answer = doc.Type == BuildingTypeEnum.SingleAtt;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		/// <summary>
		/// Pre- and post-FIRM values are returned as two separate stored fields. Nothing here keeps
		/// them mutually exclusive.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFIRM([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgPostFirm:
					_answer = doc.PostFirm;
					return ABStatus.Success;
				case ABID.MngBldgPreFirm:
					_answer = doc.PreFirm;
					return ABStatus.Success;
				case ABID.MngBldgFirmDate:
					_answer = doc.FirmDate;
					return ABStatus.Success;
				default:
					return ABStatus.NotExist;
			}
		}
		/// <summary>
		/// Contents have no direct fields at this level, so a filter without a next step always
		/// gives NotExist.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptContents([NotNull] ContentsDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			var next = filter.Next;
			// Only the prior-condition, location and type sub-sections are reachable from
			// contents.
			if (next != null) {
				switch ((ABID)next.Question.QuestionID) {
					case ABID.MngBldgPriorCondition:
						return GetValueFromPreliminaryRptConditions(doc);
					case ABID.MngContentsLocation:
						return GetValueFromPreliminaryRptContentsLocation(doc);
					case ABID.MngContentsType:
						return GetValueFromPreliminaryRptContentsType(doc);
				}
			}
			return ABStatus.NotExist;
		}

		
		/// <summary>
		/// Each location is a separate stored field, so several locations may answer at once. None
		/// is derived from another.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptContentsLocation([NotNull] ContentsDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngContentsBasement:
					_answer = doc.Basement;
					return ABStatus.Success;
				case ABID.MngContentsBsmtAndFirst:
					_answer = doc.BasementAndFirstFloor;
					return ABStatus.Success;
				case ABID.MngContentsFirst:
					_answer = doc.FirstFloor;
					return ABStatus.Success;
				case ABID.MngContentsFirstAndAbove:
					_answer = doc.FirstFloorAndAbove;
					return ABStatus.Success;
				case ABID.MngContentsSecondAndAbove:
					_answer = doc.SecondFloorAndAbove;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		private ABStatus GetValueFromPreliminaryRptContentsType([NotNull] ContentsDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngBldgOther:
					_answer = doc.OtherThanHousehold;
					return ABStatus.Success;
				case ABID.MngContentsHousehold:
					_answer = doc.Household;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		
		/// <summary>
		/// No filter is taken here, so the all-answers guard used by the section readers does not
		/// apply.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptEdition([NotNull] PreliminaryRptDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngPreliminaryRptEdition:
					_answer = doc.Edition;
					return ABStatus.Success;
				case ABID.MngPrelimRptEditionECF:
					_answer = doc.Edition == EditionEnum.Ecf;
					return ABStatus.Success;
				case ABID.MngPrelimRptEditionLastYear:
					_answer = doc.Edition == EditionEnum.LastYear;
					return ABStatus.Success;
				case ABID.MngPrelimRptEditionZA:
					_answer = doc.Edition == EditionEnum.ZeroAge;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		/// <summary>
		/// This section ignores filter.Next. Every question is matched directly against the
		/// exterior structure fields, however deep the filter goes.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptExtStruct([NotNull] ExtStructDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			switch ((ABID)_question.QuestionID) {
				case ABID.MngExtStructBrick:
					_answer = doc.BrickOrStone;
					return ABStatus.Success;
				case ABID.MngExtStructBlock:
					_answer = doc.ConcreteBlock;
					return ABStatus.Success;
				case ABID.MngExtStructDescription:
					_answer = doc.Description;
					return ABStatus.Success;
				case ABID.MngExtStructOther:
					_answer = doc.Other;
					return ABStatus.Success;
				case ABID.MngExtStructConcrete:
					_answer = doc.ReinforcedConcrete;
					return ABStatus.Success;
				case ABID.MngExtStructSteel:
					_answer = doc.SteelAndGlass;
					return ABStatus.Success;
				case ABID.MngExtStructWood:
					_answer = doc.WoodStud;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		
		/// <summary>
		/// Like the exterior structure, walls take no sub-step and match the question directly.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptExtWall([NotNull] ExtWallsDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			switch ((ABID)_question.QuestionID) {
				case ABID.MngExtWallMetal:
					_answer = doc.MetalSiding;
					return ABStatus.Success;
				case ABID.MngExtWallDesc:
					_answer = doc.Description;
					return ABStatus.Success;
				case ABID.MngExtWallStoneBrickVeneer:
					_answer = doc.StoneBrickVeneer;
					return ABStatus.Success;
				case ABID.MngExtWallOther:
					_answer = doc.Other;
					return ABStatus.Success;
				case ABID.MngExtWallStucco:
					_answer = doc.Stucco;
					return ABStatus.Success;
				case ABID.MngExtWallUnfin:
					_answer = doc.Unfinished;
					return ABStatus.Success;
				case ABID.MngExtWallVinyl:
					_answer = doc.VinylSiding;
					return ABStatus.Success;
				case ABID.MngExtWallWoodSiding:
					_answer = doc.WoodSiding;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		
		/// <summary>
		/// Takes no filter, so the all-answers guard is not applied.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptForm([NotNull] PreliminaryRptDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngPreliminaryRptForm:
					_answer = doc.Form;
					return ABStatus.Success;
				case ABID.AdmAdmFormNum:
					// For flood projects the form flag comes from the policy type in the coverage
					// and loss info, and the form recorded on the report is ignored. For any other
					// project type the report's own Form decides. A flood claim on a condominium
					// policy answers true here even when doc.Form is FormTwo.
					_answer = _estData.Info.ProjType == ProjectType.Flood ?
						         _estData.Adm.CoverageLossInfo.PolicyType == CovLossInfoDoc.PolicyTypeEnum.Condominium
						         : doc.Form == FormEnum.FormOne;
					return ABStatus.Success;
				case ABID.MngPrelimRptForm2:
					// Same split as the form-one flag: a Dwelling policy on a flood project
					// answers true, whatever form the report names.
					_answer = _estData.Info.ProjType == ProjectType.Flood ?
						         _estData.Adm.CoverageLossInfo.PolicyType == CovLossInfoDoc.PolicyTypeEnum.Dwelling
						         : doc.Form == FormEnum.FormTwo;
					return ABStatus.Success;
				case ABID.MngPrelimRptForm3:
					// Same split again: on a flood project only a General policy answers true.
					_answer = _estData.Info.ProjType == ProjectType.Flood ? 
						         _estData.Adm.CoverageLossInfo.PolicyType == CovLossInfoDoc.PolicyTypeEnum.General 
						         : doc.Form == FormEnum.FormThree;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		
		/// <summary>
		/// A foundation answer comes either from its description, when the filter stops here, or
		/// from one of three sub-documents chosen by the next step.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFoundation([NotNull] FoundationDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.MngFoundationDesc:
						_answer = doc.Description;
						return ABStatus.Success;
				}
				return ABStatus.NotExist;
			}
			switch ((ABID)next.Question.QuestionID)
			{
				case ABID.MngFoundationPiers:
					// The next step is passed on as the filter, so the sub-reader applies the
					// all-answers guard to that step rather than to this one.
					return GetValueFromPreliminaryRptFoundationPiers(doc.Piers, next); // Pier
				case ABID.MngFoundationPiles:
					return GetValueFromPreliminaryRptFoundationPiles(doc.Piles, next); // Pile
				case ABID.MngFoundationWall:
					return GetValueFromPreliminaryRptFoundationWalls(doc.Walls, next); // Wall
			}
			return ABStatus.NotExist;
		}

		
		/// <summary>
		/// Each foundation sub-reader checks its own filter step again, because the step it
		/// receives is the one below the foundation level.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFoundationPiers([NotNull]FoundationPiersDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngFoundationPiersBrick:
					_answer = doc.Brick;
					return ABStatus.Success;
				case ABID.MngFoundationPiersOther:
					_answer = doc.Other;
					return ABStatus.Success;
				case ABID.MngFoundationPiersReinforcedBlock:
					_answer = doc.ReinforcedBlock;
					return ABStatus.Success;
				case ABID.MngFoundationPiersReinforcedConcrete:
					_answer = doc.ReinforcedConcrete;
					return ABStatus.Success;
				case ABID.MngFoundationPiersUnreinforcedBlock:
					_answer = doc.UnreinforcedBlock;
					return ABStatus.Success;
				case ABID.MngFoundationPiersOtherDesc:
					_answer = doc.OtherDesc;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		private ABStatus GetValueFromPreliminaryRptFoundationPiles([NotNull] FoundationPilesDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngFoundationPilesConcrete:
					_answer = doc.Concrete;
					return ABStatus.Success;
				case ABID.MngFoundationPilesConcreteSlab:
					// These two answers are read from the report's Foundation.Other section
					// through _estData, not from the piles document passed in. They therefore
					// answer the same whichever piles document the caller supplies.
					_answer = _estData.ClaimInfo.PreliminaryRpt.Foundation.Other.ConcreteSlab;
					return ABStatus.Success;
				case ABID.MngFoundationPilesSteel:
					_answer = doc.Steel;
					return ABStatus.Success;
				case ABID.MngFoundationPilesWood:
					_answer = doc.Wood;
					return ABStatus.Success;
				case ABID.MngFoundationPilesWoodPosts:
					_answer = _estData.ClaimInfo.PreliminaryRpt.Foundation.Other.WoodPosts;
					return ABStatus.Success;
				case ABID.MngFoundationPilesOther:
					_answer = doc.Other;
					return ABStatus.Success;
				case ABID.MngFoundationPilesOtherDesc:
					_answer = doc.OtherDesc;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		
		private ABStatus GetValueFromPreliminaryRptFoundationWalls([NotNull] FoundationWallsDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngFoundationWallBlock:
					_answer = doc.Block;
					return ABStatus.Success;
				case ABID.MngFoundationWallBrick:
					_answer = doc.Brick;
					return ABStatus.Success;
				case ABID.MngFoundationWallReinforcedConcreteShear:
					_answer = doc.ReinforcedConcreteShear;
					return ABStatus.Success;
				case ABID.MngFoundationWallOther:
					_answer = doc.Other;
					return ABStatus.Success;
				case ABID.MngFoundationWallOtherDesc:
					_answer = doc.OtherDesc;
					return ABStatus.Success;
				case ABID.MngFoundationWallTreatedPlywood:
					_answer = doc.TreatedPlywood;
					return ABStatus.Success;
				case ABID.MngFoundationWallConcrete:
					_answer = doc.ReinforcedConcrete;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		
		/// <summary>
		/// Without a next step, the per-level occupancy fields are answered directly. The number of
		/// floors is reachable only through the floors sub-step.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOccupancy([NotNull] OccupancyDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			var next = filter.Next;
			if (next == null) {
				switch ((ABID)_question.QuestionID) {
					case ABID.MngOccupancyBasement:
						_answer = doc.Basement;
						return ABStatus.Success;
					case ABID.MngOccupancyFirst:
						_answer = doc.First;
						return ABStatus.Success;
					case ABID.MngOccupancySecond:
						_answer = doc.Second;
						return ABStatus.Success;
					case ABID.MngOccupancySplit:
						_answer = doc.SplitLevel;
						return ABStatus.Success;
				}
				return ABStatus.NotExist;
			}
			// Floors is the only sub-step recognised here; any other next step reports NotExist.
			if (next.Question.QuestionID == (int)ABID.MngOccupancyFloors) {
				return GetValueFromPreliminaryRptOccupancyFloors(doc);
			}
			return ABStatus.NotExist;
		}
		
		/// <summary>
		/// The floor flags cover One, Two and Three only. A stored value outside these three makes
		/// every flag false, though the plain floors question still returns it.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOccupancyFloors([NotNull] OccupancyDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngOccupancyFloors:
					_answer = doc.Floors;
					return ABStatus.Success;
				case ABID.MngOccupancyFloorsOne:
					_answer = doc.Floors == NumberOfFloorsEnum.One;
					return ABStatus.Success;
				case ABID.MngOccupancyFloorsTwo:
					_answer = doc.Floors == NumberOfFloorsEnum.Two;
					return ABStatus.Success;
				case ABID.MngOccupancyFloorsThree:
					_answer = doc.Floors == NumberOfFloorsEnum.Three;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		
		/// <summary>
		/// With no next step, the direct origin fields are answered. Cause, characteristics and
		/// flooding state are reached only through their sub-steps.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOrigin([NotNull] OriginDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.NotExist;
			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.MngOriginApptExterior:
						// Depths are formatted into an inches string by FloodFormUtils rather than
						// returned as the stored number. Callers receive text here, while the
						// other origin answers keep their stored types.
						_answer = FloodFormUtils.GetInchesString(doc.ApptExterior);
						return ABStatus.Success;
					case ABID.MngOriginApptInterior:
						_answer = FloodFormUtils.GetInchesString(doc.ApptInterior);
						return ABStatus.Success;
					case ABID.MngOriginDamFail:
						_answer = doc.DamFailure;
						return ABStatus.Success;
					case ABID.MngOriginEntered:
						_answer = doc.Entered;
						return ABStatus.Success;
					case ABID.MngOriginReceeded:
						_answer = doc.Receeded;
						return ABStatus.Success;
					case ABID.MngOriginRemained:
						_answer = doc.WaterRemained;
						return ABStatus.Success;
					case ABID.MngOriginMainExterior:
						_answer = FloodFormUtils.GetInchesString(doc.MainExterior);
						return ABStatus.Success;
					case ABID.MngOriginMainInterior:
						_answer = FloodFormUtils.GetInchesString(doc.MainInterior);
						return ABStatus.Success;
					case ABID.MngOriginNatural:
						_answer = doc.UnnaturalCause;
						return ABStatus.Success;
				}
				return ABStatus.NotExist;
			}
			// Each origin sub-reader switches on _question, so the next step only selects which
			// group of IDs is recognised.
			switch ((ABID)next.Question.QuestionID) {
				case ABID.MngOriginCauseOfFlood:
					return GetValueFromPreliminaryRptOriginCause(doc);
				case ABID.MngOriginFloodCharacteristics:
					return GetValueFromPreliminaryRptOriginCharacteristics(doc);
				case ABID.MngOriginFlooding:
					return GetValueFromPreliminaryRptOriginFlooding(doc);
			}
			return ABStatus.NotExist;
		}

		private ABStatus GetValueFromPreliminaryRptOriginCause([NotNull] OriginDoc doc) {
			// The cause flags are true only while the origin is marked as current flooding. A
			// recorded cause with Flooding set to History still answers false for every flag. The
			// plain cause question above them still returns the stored value either way.
			var flooding = doc.Flooding == FloodingEnum.Flooding;
			var cause = doc.Cause;
			switch ((ABID)_question.QuestionID) {
				case ABID.MngOriginCauseOfFlood:
					// The raw cause is returned without the flooding check, so it can be non-empty
					// while every cause flag below is false.
					_answer = cause;
					return ABStatus.Success;
				case ABID.MngOriginCauseFLD:
					_answer = flooding && cause == CauseEnum.Riverine;
					return ABStatus.Success;
				case ABID.MngOriginCauseHural:
					_answer = flooding && cause == CauseEnum.Oceanic;
					return ABStatus.Success;
				case ABID.MngOriginCauseLandMud:
					_answer = flooding && cause == CauseEnum.LandOrMudslide;
					return ABStatus.Success;
				case ABID.MngOriginCauseUn:
					_answer = flooding && cause == CauseEnum.Unknown;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		private ABStatus GetValueFromPreliminaryRptOriginCharacteristics([NotNull] OriginDoc doc)
		{
			// Same gate as the cause flags: each characteristic flag needs Flooding to equal
			// FloodingEnum.Flooding, as well as a matching characteristic.
			var flooding = doc.Flooding == FloodingEnum.Flooding;
			var characteristics = doc.Characteristics;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngOriginFloodCharacteristics:
					// Returned as stored, with no flooding check, unlike the flags that follow.
					_answer = characteristics;
					return ABStatus.Success;
				case ABID.MngOriginHtBasement:
					_answer = flooding && characteristics == CharacteristicEnum.Flood;
					return ABStatus.Success;
				case ABID.MngOriginHtFirstFloor:
					_answer = flooding && characteristics == CharacteristicEnum.FlashFlood;
					return ABStatus.Success;
				case ABID.MngOriginHtTidal:
					_answer = flooding && characteristics == CharacteristicEnum.TidalWave;
					return ABStatus.Success;
				case ABID.MngOriginHtTsunami:
					_answer = flooding && characteristics == CharacteristicEnum.Tsunami;
					return ABStatus.Success;
				case ABID.MngOriginHtUn:
					_answer = flooding && characteristics == CharacteristicEnum.Unknown;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}

		/// <summary>
		/// The flooding state also gates the cause and characteristic flags. A change to how
		/// Flooding is set alters those answers as well.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOriginFlooding([NotNull] OriginDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngOriginFlooding:
					_answer = doc.Flooding;
					return ABStatus.Success;
				case ABID.MngOriginHisFlooded:
					_answer = doc.Flooding == FloodingEnum.History;
					return ABStatus.Success;
				case ABID.MngOriginOmFlooding:
					_answer = doc.Flooding == FloodingEnum.Flooding;
					return ABStatus.Success;
			}
			return ABStatus.NotExist;
		}
		#endregion
	}
}
