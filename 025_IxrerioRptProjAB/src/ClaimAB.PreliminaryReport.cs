/*
 * Answers report questions for a claim by reading fields of the preliminary report's documents.
 * Each method switches on the current question's ID in _question. On a match it stores the field,
 * or a value derived from it, in the shared _answer field and returns ABStatus.OK; for an ID it
 * does not list it returns ABStatus.NotHandled without touching _answer. Methods that take an
 * ABPair filter first refuse a wildcard answer with ABStatus.WildcardNotSupported, then use the
 * filter's Next pair, when present, to route to a narrower method chosen by that pair's question
 * ID. Enum-backed groups answer both the raw enum and one boolean per listed member, so a caller
 * can ask either what the value is or whether it is a given member.
 */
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

		/// <summary>
		/// Entry point for building questions. The filter decides the level: with no Next pair, the
		/// current question must be one of the building's own fields; with a Next pair, that pair's
		/// question ID selects a sub-group, and the current question is answered inside it. For
		/// example, a Next asking MngBldgType with a current question of MngBldgTypeSingle lands in
		/// GetValueFromPreliminaryRptBldgType and yields true only when doc.Type is SingleFamily.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBuilding([NotNull] BuildingDoc doc, [NotNull] ABPair filter) {
			// A wildcard answer cannot be resolved to one field, so it is refused before anything
			// is read, even when a Next pair would otherwise route the call.
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.MngBuildingMake:
						_answer = doc.Make;
						return ABStatus.OK;
					case ABID.MngBuildingModel:
						_answer = doc.Model;
						return ABStatus.OK;
					case ABID.MngBuildingSerialNo:
						_answer = doc.SerialNo;
						return ABStatus.OK;
					case ABID.MngBuildingSource:
						_answer = doc.SourceOfVerification;
						return ABStatus.OK;
					case ABID.MngBuildingTitleVerified:
						_answer = doc.TitleVerified;
						return ABStatus.OK;
				}
				// An ID not listed here leaves _answer as it was; the caller learns of it only
				// through the status.
				return ABStatus.NotHandled;
			}
			// Routing uses the nested pair's question ID, not the current question. The
			// sub-handler then switches on _question itself, so a current question outside the
			// chosen group yields NotHandled.
			switch ((ABID)next.Question.QuestionID)
			{
				case ABID.MngBldgPriorCondition:
					// The building document goes to the conditions handler, which contents
					// questions also use.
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
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Answers prior-condition questions. The first case returns the enum as it is; each of the
		/// others compares it to one member, so at most one of them is true. All four are false if
		/// PriorCondition holds a value other than the four listed.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptConditions([NotNull] ConditionsDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBuildingPriorCondition:
					_answer = doc.PriorCondition;
					return ABStatus.OK;
				case ABID.MngBldgPriorOperConf:
					_answer = doc.PriorCondition == PriorConditionEnum.OperativeConform;
					return ABStatus.OK;
				case ABID.MngBldgPriorOperNoConf:
					_answer = doc.PriorCondition == PriorConditionEnum.OperativeNotConform;
					return ABStatus.OK;
				case ABID.MngBldgPriorInopConf:
					_answer = doc.PriorCondition == PriorConditionEnum.InoperativeConform;
					return ABStatus.OK;
				case ABID.MngBldgPriorInopNoConf:
					_answer = doc.PriorCondition == PriorConditionEnum.InoperativeNotConform;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Same raw-enum-plus-flags pattern for UnderConstruction. The routing ID
		/// MngBldgUnderConstruction is also the case that returns the raw value, so the group's own
		/// question answers itself once routed here.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBldgConst([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgUnderConstruction:
					_answer = doc.UnderConstruction;
					return ABStatus.OK;
				case ABID.MngBldgUnderConstYes:
					_answer = doc.UnderConstruction == UnderConstructionEnum.Yes;
					return ABStatus.OK;
				case ABID.MngBldgUnderConstNo:
					_answer = doc.UnderConstruction == UnderConstructionEnum.No;
					return ABStatus.OK;
				case ABID.MngBldgUnderConstWindows:
					_answer = doc.UnderConstruction == UnderConstructionEnum.NotInUntilWindows;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
			}
		}
		
		/// <summary>
		/// Occupancy of the building as a whole, separate from the per-floor occupancy answered
		/// from OccupancyDoc further down. Example: if doc.Occupancy is Partial,
		/// MngBldgOccupancyPartial gives true and MngBldgOccupancyOccupied gives false.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBldgOccupancy([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgOccupancy:
					_answer = doc.Occupancy;
					return ABStatus.OK;
				case ABID.MngBldgOccupancyVacant:
					_answer = doc.Occupancy == OccupancyEnum.Vacant;
					return ABStatus.OK;
				case ABID.MngBldgOccupancyOccupied:
					_answer = doc.Occupancy == OccupancyEnum.Occupied;
					return ABStatus.OK;
				case ABID.MngBldgOccupancyOther:
					_answer = doc.Occupancy == OccupancyEnum.Other;
					return ABStatus.OK;
				case ABID.MngBldgOccupancyPartial:
					_answer = doc.Occupancy == OccupancyEnum.Partial;
					return ABStatus.OK;
                    }
            return ABStatus.NotHandled;
        }
		/// <summary>
		/// Residency flags cover only Permanent and Temporary. Any other residency value makes both
		/// false, while MngBuildingResidency still returns that value.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBldgResidency([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBuildingResidency:
					_answer = doc.Residency;
					return ABStatus.OK;
				case ABID.MngBldgPermanent:
					_answer = doc.Residency == ResidencyEnum.Permanent;
					return ABStatus.OK;
				case ABID.MngBldgTemporary:
					_answer = doc.Residency == ResidencyEnum.Temporary;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// Eight answers: the raw Type and seven single-member comparisons, so at most one flag is
		/// true. MngBldgTypeModularOther compares against ModularNotDwell. A Type member with no
		/// case here can be read only through the raw MngBldgType answer.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptBldgType([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgType:
					_answer = doc.Type;
					return ABStatus.OK;
				case ABID.MngBldgTypeMfgHome:
					_answer = doc.Type == BuildingTypeEnum.MfgHome;
					return ABStatus.OK;
				case ABID.MngBldgTypeMobileHome:
					_answer = doc.Type == BuildingTypeEnum.Mobile;
					return ABStatus.OK;
				case ABID.MngBldgTypeModularDwell:
					_answer = doc.Type == BuildingTypeEnum.ModularDwell;
					return ABStatus.OK;
				case ABID.MngBldgTypeModularOther:
					_answer = doc.Type == BuildingTypeEnum.ModularNotDwell;
					return ABStatus.OK;
				case ABID.MngBldgTypeOther:
					_answer = doc.Type == BuildingTypeEnum.Other;
					return ABStatus.OK;
				case ABID.MngBldgTypeSingle:
					_answer = doc.Type == BuildingTypeEnum.SingleFamily;
					return ABStatus.OK;
				case ABID.MngBldgTypeSingleAtt:
					_answer = doc.Type == BuildingTypeEnum.SingleAtt;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		/// <summary>
		/// PostFirm, PreFirm and FirmDate are passed through as stored. None is derived from
		/// another here, so whether they agree depends only on the document.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFIRM([NotNull] BuildingDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngBldgPostFirm:
					_answer = doc.PostFirm;
					return ABStatus.OK;
				case ABID.MngBldgPreFirm:
					_answer = doc.PreFirm;
					return ABStatus.OK;
				case ABID.MngBldgFirmDate:
					_answer = doc.FirmDate;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
			}
		}
		/// <summary>
		/// Contents questions are reached only through a Next pair. With no Next pair, or one whose
		/// ID is not listed, the result is NotHandled. The wildcard check still comes first.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptContents([NotNull] ContentsDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			var next = filter.Next;
			if (next != null) {
				switch ((ABID)next.Question.QuestionID) {
					case ABID.MngBldgPriorCondition:
						// Shares the conditions handler with buildings, so prior-condition IDs
						// answer the same way for contents.
						return GetValueFromPreliminaryRptConditions(doc);
					case ABID.MngContentsLocation:
						return GetValueFromPreliminaryRptContentsLocation(doc);
					case ABID.MngContentsType:
						return GetValueFromPreliminaryRptContentsType(doc);
				}
			}
			return ABStatus.NotHandled;
		}

		
		/// <summary>
		/// Each location answer is its own document field, not a comparison against a single enum.
		/// Several of them can therefore hold at once if the document stores them that way.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptContentsLocation([NotNull] ContentsDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngContentsBasement:
					_answer = doc.Basement;
					return ABStatus.OK;
				case ABID.MngContentsBsmtAndFirst:
					_answer = doc.BasementAndFirstFloor;
					return ABStatus.OK;
				case ABID.MngContentsFirst:
					_answer = doc.FirstFloor;
					return ABStatus.OK;
				case ABID.MngContentsFirstAndAbove:
					_answer = doc.FirstFloorAndAbove;
					return ABStatus.OK;
				case ABID.MngContentsSecondAndAbove:
					_answer = doc.SecondFloorAndAbove;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// The non-household answer is keyed by MngBldgOther, a building-named ID, and maps to the
		/// contents' OtherThanHousehold field only within this group.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptContentsType([NotNull] ContentsDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngBldgOther:
					_answer = doc.OtherThanHousehold;
					return ABStatus.OK;
				case ABID.MngContentsHousehold:
					_answer = doc.Household;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		
		/// <summary>
		/// Takes no filter, so no wildcard check happens here. Each edition flag compares against
		/// one member: Ecf, LastYear or ZeroAge.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptEdition([NotNull] PreliminaryRptDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngPreliminaryRptEdition:
					_answer = doc.Edition;
					return ABStatus.OK;
				case ABID.MngPrelimRptEditionECF:
					_answer = doc.Edition == EditionEnum.Ecf;
					return ABStatus.OK;
				case ABID.MngPrelimRptEditionLastYear:
					_answer = doc.Edition == EditionEnum.LastYear;
					return ABStatus.OK;
				case ABID.MngPrelimRptEditionZA:
					_answer = doc.Edition == EditionEnum.ZeroAge;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Exterior structure questions ignore filter.Next. After the wildcard check, the current
		/// question ID alone picks the field.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptExtStruct([NotNull] ExtStructDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			switch ((ABID)_question.QuestionID) {
				case ABID.MngExtStructBrick:
					_answer = doc.BrickOrStone;
					return ABStatus.OK;
				case ABID.MngExtStructBlock:
					_answer = doc.ConcreteBlock;
					return ABStatus.OK;
				case ABID.MngExtStructDescription:
					_answer = doc.Description;
					return ABStatus.OK;
				case ABID.MngExtStructOther:
					_answer = doc.Other;
					return ABStatus.OK;
				case ABID.MngExtStructConcrete:
					_answer = doc.ReinforcedConcrete;
					return ABStatus.OK;
				case ABID.MngExtStructSteel:
					_answer = doc.SteelAndGlass;
					return ABStatus.OK;
				case ABID.MngExtStructWood:
					_answer = doc.WoodStud;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		
		/// <summary>
		/// Same shape as exterior structure: the wildcard is refused, Next is ignored, and each ID
		/// maps to one field. MngExtWallDesc returns the free description alongside the material
		/// fields.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptExtWall([NotNull] ExtWallsDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			switch ((ABID)_question.QuestionID) {
				case ABID.MngExtWallMetal:
					_answer = doc.MetalSiding;
					return ABStatus.OK;
				case ABID.MngExtWallDesc:
					_answer = doc.Description;
					return ABStatus.OK;
				case ABID.MngExtWallStoneBrickVeneer:
					_answer = doc.StoneBrickVeneer;
					return ABStatus.OK;
				case ABID.MngExtWallOther:
					_answer = doc.Other;
					return ABStatus.OK;
				case ABID.MngExtWallStucco:
					_answer = doc.Stucco;
					return ABStatus.OK;
				case ABID.MngExtWallUnfin:
					_answer = doc.Unfinished;
					return ABStatus.OK;
				case ABID.MngExtWallVinyl:
					_answer = doc.VinylSiding;
					return ABStatus.OK;
				case ABID.MngExtWallWoodSiding:
					_answer = doc.WoodSiding;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		
		/// <summary>
		/// Takes no filter, so there is no wildcard check. The raw Form is always read from the
		/// document, but the three numbered answers depend on the project type.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptForm([NotNull] PreliminaryRptDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngPreliminaryRptForm:
					_answer = doc.Form;
					return ABStatus.OK;
				case ABID.AdmAdmFormNum:
					// For a FemaFlood project, doc.Form is ignored and the policy type from the
					// administrative coverage info decides; otherwise doc.Form decides. Example: a
					// FemaFlood project with a Dwelling policy answers true to MngPrelimRptForm2
					// and false to AdmAdmFormNum and MngPrelimRptForm3, whatever doc.Form holds.
					_answer = _estData.Info.ProjType == ProjectType.FemaFlood ?
						         _estData.Adm.CoverageLossInfo.PolicyType == CovLossInfoDoc.PolicyTypeEnum.Condominium
						         : doc.Form == FormEnum.FormOne;
					return ABStatus.OK;
				case ABID.MngPrelimRptForm2:
					_answer = _estData.Info.ProjType == ProjectType.FemaFlood ?
						         _estData.Adm.CoverageLossInfo.PolicyType == CovLossInfoDoc.PolicyTypeEnum.Dwelling
						         : doc.Form == FormEnum.FormTwo;
					return ABStatus.OK;
				case ABID.MngPrelimRptForm3:
					_answer = _estData.Info.ProjType == ProjectType.FemaFlood ? 
						         _estData.Adm.CoverageLossInfo.PolicyType == CovLossInfoDoc.PolicyTypeEnum.General 
						         : doc.Form == FormEnum.FormThree;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		
		/// <summary>
		/// Foundation questions. The description is a leaf answer; piers, piles and walls are
		/// nested documents, each selected by the Next pair.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFoundation([NotNull] FoundationDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.MngFoundationDesc:
						_answer = doc.Description;
						return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
			switch ((ABID)next.Question.QuestionID)
			{
				case ABID.MngFoundationPiers:
					// The nested pair, not the outer filter, is passed down, so its own AllAnswers
					// flag is checked again in the sub-handler.
					return GetValueFromPreliminaryRptFoundationPiers(doc.Piers, next); // Pier
				case ABID.MngFoundationPiles:
					return GetValueFromPreliminaryRptFoundationPiles(doc.Piles, next); // Pile
				case ABID.MngFoundationWall:
					return GetValueFromPreliminaryRptFoundationWalls(doc.Walls, next); // Wall
			}
			return ABStatus.NotHandled;
		}

		
		/// <summary>
		/// Pier answers are read straight from the piers document. OtherDesc carries the text that
		/// goes with the Other flag.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFoundationPiers([NotNull]FoundationPiersDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngFoundationPiersBrick:
					_answer = doc.Brick;
					return ABStatus.OK;
				case ABID.MngFoundationPiersOther:
					_answer = doc.Other;
					return ABStatus.OK;
				case ABID.MngFoundationPiersReinforcedBlock:
					_answer = doc.ReinforcedBlock;
					return ABStatus.OK;
				case ABID.MngFoundationPiersReinforcedConcrete:
					_answer = doc.ReinforcedConcrete;
					return ABStatus.OK;
				case ABID.MngFoundationPiersUnreinforcedBlock:
					_answer = doc.UnreinforcedBlock;
					return ABStatus.OK;
				case ABID.MngFoundationPiersOtherDesc:
					_answer = doc.OtherDesc;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Most pile answers come from the piles document passed in. The concrete slab and wood
		/// posts answers instead read the Other section of the foundation in _estData's preliminary
		/// report. Those two answers therefore depend on _estData and do not change with the doc
		/// argument.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFoundationPiles([NotNull] FoundationPilesDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngFoundationPilesConcrete:
					_answer = doc.Concrete;
					return ABStatus.OK;
				case ABID.MngFoundationPilesConcreteSlab:
					_answer = _estData.ClaimInfo.PreliminaryRpt.Foundation.Other.ConcreteSlab;
					return ABStatus.OK;
				case ABID.MngFoundationPilesSteel:
					_answer = doc.Steel;
					return ABStatus.OK;
				case ABID.MngFoundationPilesWood:
					_answer = doc.Wood;
					return ABStatus.OK;
				case ABID.MngFoundationPilesWoodPosts:
					_answer = _estData.ClaimInfo.PreliminaryRpt.Foundation.Other.WoodPosts;
					return ABStatus.OK;
				case ABID.MngFoundationPilesOther:
					_answer = doc.Other;
					return ABStatus.OK;
				case ABID.MngFoundationPilesOtherDesc:
					_answer = doc.OtherDesc;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		
		/// <summary>
		/// MngFoundationWallConcrete answers ReinforcedConcrete. ReinforcedConcreteShear is a
		/// separate field with its own ID.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptFoundationWalls([NotNull] FoundationWallsDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngFoundationWallBlock:
					_answer = doc.Block;
					return ABStatus.OK;
				case ABID.MngFoundationWallBrick:
					_answer = doc.Brick;
					return ABStatus.OK;
				case ABID.MngFoundationWallReinforcedConcreteShear:
					_answer = doc.ReinforcedConcreteShear;
					return ABStatus.OK;
				case ABID.MngFoundationWallOther:
					_answer = doc.Other;
					return ABStatus.OK;
				case ABID.MngFoundationWallOtherDesc:
					_answer = doc.OtherDesc;
					return ABStatus.OK;
				case ABID.MngFoundationWallTreatedPlywood:
					_answer = doc.TreatedPlywood;
					return ABStatus.OK;
				case ABID.MngFoundationWallConcrete:
					_answer = doc.ReinforcedConcrete;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		
		/// <summary>
		/// Per-floor occupancy. With no Next pair, the basement, first, second and split-level
		/// fields answer directly. The only nested group is the floor count.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOccupancy([NotNull] OccupancyDoc doc, [NotNull] ABPair filter) {
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			var next = filter.Next;
			if (next == null) {
				switch ((ABID)_question.QuestionID) {
					case ABID.MngOccupancyBasement:
						_answer = doc.Basement;
						return ABStatus.OK;
					case ABID.MngOccupancyFirst:
						_answer = doc.First;
						return ABStatus.OK;
					case ABID.MngOccupancySecond:
						_answer = doc.Second;
						return ABStatus.OK;
					case ABID.MngOccupancySplit:
						_answer = doc.SplitLevel;
						return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
			// A single int comparison against the cast ID stands in for a switch, since there is
			// only one nested group.
			if (next.Question.QuestionID == (int)ABID.MngOccupancyFloors) {
				return GetValueFromPreliminaryRptOccupancyFloors(doc);
			}
			return ABStatus.NotHandled;
		}
		
		/// <summary>
		/// The raw Floors value plus three flags, at most one of which is true.
		/// MngOccupancyFloorsThree compares against ThreeOrMore.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOccupancyFloors([NotNull] OccupancyDoc doc) {
			switch ((ABID)_question.QuestionID) {
				case ABID.MngOccupancyFloors:
					_answer = doc.Floors;
					return ABStatus.OK;
				case ABID.MngOccupancyFloorsOne:
					_answer = doc.Floors == NumberOfFloorsEnum.One;
					return ABStatus.OK;
				case ABID.MngOccupancyFloorsTwo:
					_answer = doc.Floors == NumberOfFloorsEnum.Two;
					return ABStatus.OK;
				case ABID.MngOccupancyFloorsThree:
					_answer = doc.Floors == NumberOfFloorsEnum.ThreeOrMore;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		
		/// <summary>
		/// Flood origin questions. For the four depth measurements, the leaf answers are the text
		/// produced by FloodFormUtils.GetInchesString, not the stored values. The other leaf
		/// answers return the fields as stored.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOrigin([NotNull] OriginDoc doc, [NotNull] ABPair filter)
		{
			if (filter.Answer.AllAnswers) return ABStatus.WildcardNotSupported;
			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.MngOriginApptExterior:
						_answer = FloodFormUtils.GetInchesString(doc.ApptExterior);
						return ABStatus.OK;
					case ABID.MngOriginApptInterior:
						_answer = FloodFormUtils.GetInchesString(doc.ApptInterior);
						return ABStatus.OK;
					case ABID.MngOriginDamFail:
						_answer = doc.DamFailure;
						return ABStatus.OK;
					case ABID.MngOriginEntered:
						_answer = doc.Entered;
						return ABStatus.OK;
					case ABID.MngOriginReceeded:
						_answer = doc.Receeded;
						return ABStatus.OK;
					case ABID.MngOriginRemained:
						_answer = doc.WaterRemained;
						return ABStatus.OK;
					case ABID.MngOriginMainExterior:
						_answer = FloodFormUtils.GetInchesString(doc.MainExterior);
						return ABStatus.OK;
					case ABID.MngOriginMainInterior:
						_answer = FloodFormUtils.GetInchesString(doc.MainInterior);
						return ABStatus.OK;
					case ABID.MngOriginNatural:
						_answer = doc.UnnaturalCause;
						return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}
			// Cause, characteristics and flooding each form a nested group chosen by the Next
			// pair.
			switch ((ABID)next.Question.QuestionID) {
				case ABID.MngOriginCauseOfFlood:
					return GetValueFromPreliminaryRptOriginCause(doc);
				case ABID.MngOriginFloodCharacteristics:
					return GetValueFromPreliminaryRptOriginCharacteristics(doc);
				case ABID.MngOriginFlooding:
					return GetValueFromPreliminaryRptOriginFlooding(doc);
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Cause flags are gated by the flooding state: each is true only when Flooding equals
		/// FloodingEnum.Flooding and the cause matches. Example: with Flooding set to History and
		/// Cause set to Riverine, MngOriginCauseFLD is false, while MngOriginCauseOfFlood still
		/// returns Riverine.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOriginCause([NotNull] OriginDoc doc) {
			// Computed once before the switch because every flag case shares it.
			var flooding = doc.Flooding == FloodingEnum.Flooding;
			var cause = doc.Cause;
			switch ((ABID)_question.QuestionID) {
				case ABID.MngOriginCauseOfFlood:
					_answer = cause;
					return ABStatus.OK;
				case ABID.MngOriginCauseFLD:
					_answer = flooding && cause == CauseEnum.Riverine;
					return ABStatus.OK;
				case ABID.MngOriginCauseHural:
					_answer = flooding && cause == CauseEnum.Oceanic;
					return ABStatus.OK;
				case ABID.MngOriginCauseLandMud:
					_answer = flooding && cause == CauseEnum.LandOrMudslide;
					return ABStatus.OK;
				case ABID.MngOriginCauseUn:
					_answer = flooding && cause == CauseEnum.Unknown;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Characteristic flags use the same gate as the cause flags; the raw characteristics value
		/// is returned ungated. Each flag compares against one characteristic member, so at most
		/// one is true.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOriginCharacteristics([NotNull] OriginDoc doc)
		{
			var flooding = doc.Flooding == FloodingEnum.Flooding;
			var characteristics = doc.Characteristics;
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngOriginFloodCharacteristics:
					_answer = characteristics;
					return ABStatus.OK;
				case ABID.MngOriginHtBasement:
					_answer = flooding && characteristics == CharacteristicEnum.Flood;
					return ABStatus.OK;
				case ABID.MngOriginHtFirstFloor:
					_answer = flooding && characteristics == CharacteristicEnum.FlashFlood;
					return ABStatus.OK;
				case ABID.MngOriginHtTidal:
					_answer = flooding && characteristics == CharacteristicEnum.TidalWave;
					return ABStatus.OK;
				case ABID.MngOriginHtTsunami:
					_answer = flooding && characteristics == CharacteristicEnum.Tsunami;
					return ABStatus.OK;
				case ABID.MngOriginHtUn:
					_answer = flooding && characteristics == CharacteristicEnum.Unknown;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Unlike the cause and characteristics groups, these flags are not gated; they read
		/// Flooding directly. MngOriginOmFlooding is the same test those two groups use as their
		/// gate.
		/// </summary>
		private ABStatus GetValueFromPreliminaryRptOriginFlooding([NotNull] OriginDoc doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.MngOriginFlooding:
					_answer = doc.Flooding;
					return ABStatus.OK;
				case ABID.MngOriginHisFlooded:
					_answer = doc.Flooding == FloodingEnum.History;
					return ABStatus.OK;
				case ABID.MngOriginOmFlooding:
					_answer = doc.Flooding == FloodingEnum.Flooding;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		#endregion
	}
}
