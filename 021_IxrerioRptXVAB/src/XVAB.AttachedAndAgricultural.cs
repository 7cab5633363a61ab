/*
 * Answers report questions about rooms, attached decks, porches and other attachments, site-built
 * attachments, additions, fireplaces and agricultural buildings for the XVAB answer class. Most
 * entry methods take an ABPair filter chain and check that its head names the expected question
 * with an int answer. They look up a GroupingDoc or addition by that number, then switch on the
 * current QuestionID to store a value in _answer and return an ABStatus. NotHandled means the
 * question or filter shape is not answered by that method. NotFound and InvalidAnswerType report a
 * missing grouping or a non-int filter value. Agricultural "other feature" names are loaded lazily
 * into fields, and the enumeration path indexes them by _abEnum.ItemNum.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.Rpt.XVAB
{
	public partial class XVAB : AnswerBase
	{
		#region private methods
		/// <summary>
		/// With no filter, only the total-standard-rooms question is answered. Otherwise exactly
		/// one filter link naming a room grouping number is required, and that grouping is fetched
		/// from _estData before the switch picks the room detail.
		/// </summary>
		private ABStatus GetValueFromRooms(ABPair filter)
		{
			if (filter == null)
			{
				if (QuestionID == ABID.RoomTotalsTotalNumberOfStandards)
				{
					_answer = GetNumberOfStandardRooms();
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}

			// Room answers take a single filter link, so any deeper chain is reported as
			// NotHandled.
			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Question.QuestionID != (int)ABID.RoomGroupingNumber)
			{
				return ABStatus.NotHandled;
			}

			// A filter value that is not a boxed int gives InvalidAnswerType, a different status
			// from NotHandled.
			if (!(filter.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}

			int groupingNum = filter.Answer.GetInt();
			GroupingDoc grp;
			// A grouping number with no GroupingDoc in the estimate gives NotFound before any
			// question is examined.
			if (!_estData.Get(groupingNum, out grp))
			{
				return ABStatus.NotFound;
			}

			switch(QuestionID)
			{
				case ABID.RoomNameNumber:
					_answer = GetRoomName(grp);
					break;

				case ABID.RoomSizeQuality:
					_answer = GetRoomSizeAndQuality(grp);
					break;

				case ABID.RoomFixturesNumber:
					_answer = GetRoomFixtures(grp);
					break;

				case ABID.RoomCountersNumber:
					_answer = GetRoomCounters(grp);
					break;

				case ABID.RoomFeaturesNumber:
					_answer = GetRoomFeatures(grp);
					break;

				case ABID.ROOM_QUALITY:
					_answer = GetRoomQuality(grp);
					break;

				case ABID.RoomNameSizeGrade:
					_answer = GetRoomNameSizeGrade(grp);
					break;

				case ABID.RoomCabinetsVanityFeatures:
					_answer = GetRoomCabinetsVanityFeatures(grp);
					break;

				case ABID.RoomKitchenAppliances:
					_answer = GetRoomKitchenAppliances(grp);
					break;

				case ABID.RoomBathFixturesFeatures:
					_answer = GetBathFixturesFeatures(grp);
					break;

				case ABID.RoomBasementRoom:
					_answer = GetBasementRoom(grp);
					break;

				case ABID.RoomSportsCourtRoomFeatures:
					_answer = GetSportsCourtRoomFeatures(grp);
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Sends deck, porch and other-attachment questions on to their own handlers once the
		/// filter names an existing attached grouping. Any other question is NotHandled.
		/// </summary>
		private ABStatus GetValueFromAttached(ABPair filter)
		{
			if (filter == null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Question.QuestionID != (int)ABID.AttachedGroupingNumber)
			{
				return ABStatus.NotHandled;
			}

			if (!(filter.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}

			int groupingNum = filter.Answer.GetInt();
			GroupingDoc grp;
			if (!_estData.Get(groupingNum, out grp))
			{
				return ABStatus.NotFound;
			}

			switch (QuestionID)
			{
				case ABID.ATTACHED_DECK:
					return GetValueFromAttachedDecks(filter.Next);

				case ABID.ATTACHED_PORCH:
					return GetValueFromAttachedPorches(filter.Next);

				case ABID.ATTACHED_OTHER:
					return GetValueFromAttachedOthers(filter.Next);
			}
			return ABStatus.NotHandled;
		}


		/// <summary>
		/// Answers deck and balcony questions for the grouping named by an AttachedFilterID filter.
		/// AttachedBase (total square feet) is shared with the porch and other-attachment handlers.
		/// </summary>
		private ABStatus GetValueFromAttachedDecks(ABPair filter)
		{
			if (filter == null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Question.QuestionID != (int)ABID.AttachedFilterID)
			{
				return ABStatus.NotHandled;
			}

			if (!(filter.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}

			int groupingNum = filter.Answer.GetInt();
			GroupingDoc grp;
			if (!_estData.Get(groupingNum, out grp))
			{
				return ABStatus.NotFound;
			}

			switch (QuestionID)
			{
				case ABID.AttachedBase:
					_answer = GetAttachedRoomTotalSF(grp);
					break;

				case ABID.AttachedBaseFloorCovering:
					_answer = GetAttachedRoomDeckFloorCovering(grp);
					break;

				case ABID.AttachedBaseCovered:
					_answer = GetAttachedRoomCovered(grp);
					break;

				case ABID.AttachedBaseEnclosed:
					_answer = GetAttachedRoomEnclosed(grp);
					break;

				case ABID.AttachedDetailsDeckShape:
					_answer = GetAttachedRoomDeckShape(grp);
					break;

				case ABID.AttachedDetailsHeight:
					// A foot mark is appended to the height, so a height of 8 becomes 8'.
					_answer = GetAttachedRoomHeight(grp) + "'";
					break;

				case ABID.AttachedDetailsLevels:
					_answer = GetAttachedRoomLevels(grp);
					break;

				case ABID.AttachedDetailsBenches:
					// Bench values get the same foot-mark suffix as heights.
					_answer = GetAttachedRoomBenches(grp) + "'";
					break;

				case ABID.AttachedNum:
					// The label is the deck/balcony resource text followed directly by the
					// grouping's sequence number; no separator is added here.
					_answer = XVRS.DECK_BALCONY_NUMBER + GetAttachedRoomSeqNum(grp);
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Unlike the attached handlers, this one accepts a chained filter. The head must name a
		/// site-built grouping, and any further link switches the answer to foundation questions.
		/// </summary>
		private ABStatus GetValueFromSiteBuiltAttachments(ABPair filter)
		{
			if (filter == null)
			{
				return ABStatus.NotHandled;
			}

			ABPair extendedFilter = filter.Next;

			if (filter.Question.QuestionID != (int)ABID.SiteBuiltAttachmentGroupingNumber)
			{
				return ABStatus.NotHandled;
			}

			if (!(filter.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}

			int groupingNum = filter.Answer.GetInt();
			GroupingDoc grp;
			if (!_estData.Get(groupingNum, out grp))
			{
				return ABStatus.NotFound;
			}

			// The second link's own question and answer are never inspected; its presence alone
			// selects the foundation switch.
			if (extendedFilter != null)
			{
				return GetSiteBuiltFoundation(grp);
			}

			switch (QuestionID)
			{
				case ABID.SiteBuiltFloors:
                    _answer = GetAttachedRoomTotalSF(grp);
					break;

				case ABID.SiteBuiltTypeConstruction:
                    // Construction type is returned straight from the grouping's Type.
                    _answer = grp.Type;
					break;

				case ABID.SiteBuiltRoofShape:
					_answer = GetRoofType(grp);
					break;

				case ABID.SiteBuiltStories:
					_answer = GetStories(grp);
					break;

				case ABID.SiteBuiltRoofMaterial:
					_answer = GetRoofMaterials(grp);
					break;

				case ABID.SiteBuiltInteriorWallsName:
					_answer = GetInteriorWallFeatures(grp);
					break;

				case ABID.SiteBuiltNumber:
					// Same label pattern as decks, using the site-built attachment resource text
					// as prefix.
					_answer = XVRS.SITE_BUILT_ATTACHMENT_NUMBER + GetAttachedRoomSeqNum(grp);
					break;

				case ABID.SiteBuiltYearBuilt:
					_answer = GetAttachedRoomYearBuilt(grp);
					break;

				case ABID.SiteBuiltFloorCovering:
					_answer = GetFloorCovering(grp);
					break;

				case ABID.SiteBuiltAdditionalFeatures:
					_answer = GetExteriorWallFeatures(grp);
					break;

				case ABID.SiteBuiltRoomFeatures:
					_answer = GetRoomFeatures(grp);
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Answers only foundation type, materials and shape for an already-resolved grouping;
		/// every other question is NotHandled.
		/// </summary>
		private ABStatus GetSiteBuiltFoundation(GroupingDoc grp)
		{
			switch(QuestionID)
			{
				case ABID.SiteBuiltFoundationType:
					_answer = GetFoundationType(grp);
					break;

				case ABID.SiteBuiltFoundationMaterials:
					_answer = GetFoundationMaterials(grp);
					break;

				case ABID.SiteBuiltFoundationShape:
					_answer = GetFoundationShape(grp);
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Porch and patio questions, keyed by an AttachedPorchExtID filter. Covered and enclosed
		/// use the same helpers as decks, but floor covering has its own porch helper.
		/// </summary>
		private ABStatus GetValueFromAttachedPorches(ABPair filter)
		{
			if (filter == null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Question.QuestionID != (int)ABID.AttachedPorchExtID)
			{
				return ABStatus.NotHandled;
			}

			if (!(filter.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}

			int groupingNum = filter.Answer.GetInt();
			GroupingDoc grp;
			if (!_estData.Get(groupingNum, out grp))
			{
				return ABStatus.NotFound;
			}

			switch(QuestionID)
			{
				case ABID.AttachedBase:
					_answer = GetAttachedRoomTotalSF(grp);
					break;

				case ABID.AttachedPorchExtFloorCovering:
					_answer = GetAttachedRoomPorchFloorCovering(grp);
					break;

				case ABID.AttachedPorchCovered:
					_answer = GetAttachedRoomCovered(grp);
					break;

				case ABID.AttachedPorchEnclosed:
					_answer = GetAttachedRoomEnclosed(grp);
					break;

				case ABID.AttachedNum:
					// The label uses the porch/patio resource text followed by the sequence
					// number.
					_answer = XVRS.PORCH_PATIO_NUMBER + GetAttachedRoomSeqNum(grp);
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}


		/// <summary>
		/// Other-attachment questions, keyed by an AttachedOtherGuidID filter whose answer must
		/// still be an int grouping number.
		/// </summary>
		private ABStatus GetValueFromAttachedOthers(ABPair filter)
		{
			if (filter == null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Question.QuestionID != (int)ABID.AttachedOtherGuidID)
			{
				return ABStatus.NotHandled;
			}

			if (!(filter.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}

			int groupingNum = filter.Answer.GetInt();
			GroupingDoc grp;
			if (!_estData.Get(groupingNum, out grp))
			{
				return ABStatus.NotFound;
			}

			switch (QuestionID)
			{
				case ABID.AttachedBase:
					_answer = GetAttachedRoomTotalSF(grp);
					break;

				case ABID.AttachedOtherNameBuilding:
					_answer = GetAttachedOtherName(grp);
					break;

				case ABID.AttachedOtherHeated:
					_answer = GetAttachedRoomHeated(grp);
					break;

				case ABID.AttachedNum:
					_answer = XVRS.OTHER_ATTACHMENT_NUMBER + GetAttachedRoomSeqNum(grp);
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// With no filter, only the total-additions question is answered, as a summary string. A
		/// filter must name one addition ID, which is looked up in the additions view of the
		/// estimate.
		/// </summary>
		private ABStatus GetValueFromAdditions(ABPair filter)
		{
			if (filter == null)
			{
				if (QuestionID == ABID.AdditionsTotalNumberOfAdditions)
				{
					_answer = GetAdditionsFormattedString();
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}

			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			if (filter.Question.QuestionID != (int)ABID.AdditionsAdditionID)
			{
				return ABStatus.NotHandled;
			}

			if (!(filter.Answer.Answer is int))
			{
				return ABStatus.InvalidAnswerType;
			}

			int additionID = filter.Answer.GetInt();
			// A new XVDoc is built from _estData on every call; nothing is cached between
			// questions.
			XVDoc xv = XVDoc.NewFromProjDoc(_estData);
			XVAdditionsDoc adds = xv.Additions;
			XVAdditionDoc add;
			if (!adds.Get(additionID, out add))
			{
				// A missing addition gives NotHandled, not the NotFound used for missing
				// groupings.
				return ABStatus.NotHandled;
			}

			switch(QuestionID)
			{
				case ABID.AdditionsName:
					_answer = Translate(add.Name);
					break;

				case ABID.AdditionsSF:
					_answer = add.SF;
					break;

				case ABID.AdditionsYear:
					_answer = add.Year;
					break;

				case ABID.AdditionsProfile:
					// The stored profile tag is turned into readable, translated text through the
					// profile section lookup.
					_answer = GetReadableAdditionProfile(add.Profile);
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Walks every addition with GetFirst/GetNext and joins entries of square feet, the
		/// square-foot unit text and the readable profile with ", ". N0 formats with group
		/// separators and no decimals, so 1200 becomes "1,200" in an en-US culture. With no
		/// additions, XVRS.NONE is returned instead of an empty string.
		/// </summary>
		private string GetAdditionsFormattedString()
		{
			XVDoc xv = XVDoc.NewFromProjDoc(_estData);
			XVAdditionsDoc adds = xv.Additions;
			XVAdditionDoc add;
			string str = "";
			bool fGotAddition = adds.GetFirst(out add);
			if (fGotAddition)
			{
				do
				{
					int addSF = add.SF;
					string addProfile = add.Profile;
					string readableProfile = GetReadableAdditionProfile(addProfile);
					if (str.Length > 0)
					{
						str += ", ";
					}
					str += addSF.ToString("N0") + " " + XVRS._SQDOT_FTDOT_ + " " + readableProfile;
				} while (adds.GetNext(add, out add));
				return str;
			}
			return XVRS.NONE;
		}

		/// <summary>
		/// Only the unfiltered total-fireplaces question is answered here; any filter gives
		/// NotHandled.
		/// </summary>
		private ABStatus GetValueFromFireplaces(ABPair filter)
		{
			if (filter == null)
			{
				if (QuestionID == ABID.FireplacesTotalNumberOfFireplaces)
				{
					_answer = GetFireplacesFormattedStringForDetails();
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Builds one entry per fireplace: its translated type, a colon, and its nonzero options.
		/// OptionValues and OptionDescs are parallel comma-separated lists, and each entry is
		/// followed by a newline. With no fireplaces, XVRS.NONE is returned.
		/// </summary>
		private string GetFireplacesFormattedStringForDetails()
		{
			XVDoc xv = XVDoc.NewFromProjDoc(_estData);
			XVFireplacesDoc fps = xv.Fireplaces;
			XVFireplaceDoc fp;
			string str = "";
			bool fGotFp = fps.GetFirst(out fp);
			if (fGotFp)
			{
				do
				{
					string fpValues = fp.OptionValues;
					string fpLabels = fp.OptionDescs;
					string fpType = fp.FireplaceType;
					if (str.Length > 0)
					{
						str += "\n";
					}
					string[] fpVals = fpValues.Split(",".ToCharArray());
					string[] fpLbls = fpLabels.Split(",".ToCharArray());
					string s = "";
					// Values and labels are paired by position. The loop runs over labels, so the
					// values list must have at least as many items as labels.
					for (int i = 0; i < fpLbls.Length; i++)
					{
						string fpVal = fpVals[i];
						int num;
						// Zero, negative or non-numeric counts are skipped. For example, values
						// "2,0" with labels "A,B" yield only "2" plus the translated "A".
						if (int.TryParse(fpVal, out num) && num > 0)
						{
							if (s.Length > 0)
							{
								s += ", ";
							}
							s += fpVal + " " + Translate(fpLbls[i]);
						}
					}
					// A fireplace with no positive option count is shown as its type followed by
					// XVRS.NONE.
					if (s.Length == 0)
					{
						s = XVRS.NONE;
					}
					str += Translate(fpType) + ": " + s + "\n";
				} while (fps.GetNext(fp, out fp));
				return str;
			}
			return XVRS.NONE;
		}

		/// <summary>
		/// Scans the indexed TAG entries under the "P" section of the estimate's XpertVars tree. At
		/// the first tag equal to profileTag it reads that entry's DESC and returns it translated.
		/// If the DESC lookup fails, scanning continues with later indexes. An empty string is
		/// returned when nothing matches.
		/// </summary>
		private string GetReadableAdditionProfile(string profileTag)
		{
			ABSymbolTree3Doc profileTree = _estData.Info.XpertVars;
			ABPairSet profilePath = GetQuestionSectionFilter("P");
			// This TAG pair receives each indexed answer from GetIndexedAnswer and is compared
			// after every call.
			ABPair tag = new ABPair("TAG", "");
			int index = 0;
			while (profileTree.GetIndexedAnswer(profilePath, index, tag))
			{
				if (tag.Answer.GetString() == profileTag)
				{
					// A separate path is built for the DESC lookup, with the matched tag appended
					// at its tail.
					ABPairSet path = new ABPairSet(profilePath);
					path.AddPairToTail(tag);
					ABPair desc = new ABPair("DESC", 0);
					if (profileTree.GetAnswer(path, desc))
					{
						return Translate(desc.Answer.GetString());
					}
				}
				index += 1;
			}
			return string.Empty;
		}

		/// <summary>
		/// Enumeration counterpart of GetValueFromAgricultural. It dispatches on the head filter's
		/// AnswerID and passes the rest of the chain, which may be null, to the matching next-value
		/// handler. The filter itself must be non-null, because it is dereferenced without a check.
		/// </summary>
		private ABStatus GetNextValueFromAgricultural(ABPair filter)
		{
			if (filter.Question.QuestionID != (int)ABID.QuestionIDAgricultural)
			{
				return ABStatus.NotHandled;
			}
			ABPair extendedFilter = filter.Next;
			ABID subfilterValue = (ABID)filter.AnswerID;
			switch(subfilterValue)
			{
				case ABID.AgriculturalOther:
					return GetNextValueFromAgriculturalOther(extendedFilter);

				case ABID.AgriculturalAll:
					return GetNextValueFromCostBreakdownsAllElse(extendedFilter);

				case ABID.COST_BREAKDOWNS_STF:
					return GetNextValueFromCostBreakdownsSTF(extendedFilter);

				case ABID.COST_BREAKDOWNS_FE:
					return GetNextValueFromCostBreakdownsFE(extendedFilter);

				case ABID.SECONDARY_OCCUPANCY:
					return GetNextValueFromSecondaryOccupancies(extendedFilter);
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Answers only the other-feature-name question with no further filter. The answer is the
		/// current enumeration index, not the name. With three loaded names, ItemNum 0, 1 and 2
		/// give OK and 3 gives NotFound.
		/// </summary>
		private ABStatus GetNextValueFromAgriculturalOther(ABPair filter)
		{
			// The lists are loaded before any filter check, so they exist even when this call
			// returns NotHandled.
			LoadAgriculturalOtherFeatures();
			if (filter != null)
			{
				return ABStatus.NotHandled;
			}
			if (QuestionID != ABID.AgriculturalOtherFeatureName)
			{
				return ABStatus.NotHandled;
			}
			if (_abEnum.ItemNum >= _otherFeaturesName.Count)
			{
				return ABStatus.NotFound;
			}
			_answer = _abEnum.ItemNum;
			return ABStatus.OK;
		}

		/// <summary>
		/// Loads once: a non-null _otherFeaturesName means both lists were already built, since
		/// they are created together. Structural and general agricultural features are read by
		/// SECTION/COUNT keys, and heating and cooling by GROUP/PERCENT keys.
		/// </summary>
		private void LoadAgriculturalOtherFeatures()
		{
            if (_otherFeaturesName != null)
            {
                return;
            }
            _otherFeaturesName = new List<string>();
			_otherFeaturesList = new List<string>();
			LoadSection(AGRICULTURAL_STRUCTURAL_FEATURES, "SECTION", "COUNT");
			LoadSection(AGRICULTURAL_FEATURES, "SECTION", "COUNT");
			LoadSection(HEATING_SYSTEMS_SECTION, "GROUP", "PERCENT");
			LoadSection(COOLING_SYSTEMS_SECTION, "GROUP", "PERCENT");
        }	
 		
        /// <summary>
        /// Wildcard answers are rejected before anything else. A filter with no further link
        /// answers general, commercial or user-defined questions, chosen by its AnswerID. A chained
        /// filter routes the remainder to the other, all-else, STF, FE or secondary-occupancy
        /// handlers. The filter must be non-null.
        /// </summary>
        private ABStatus GetValueFromAgricultural(ABPair filter)
		{
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			if (filter.Question.QuestionID != (int)ABID.QuestionIDAgricultural)
			{
				return ABStatus.NotHandled;
			}

			ABPair extendedFilter = filter.Next;
			if (extendedFilter == null)
			{
				switch((ABID)filter.AnswerID)
				{
					case ABID.AgriculturalGeneral:
						return GetValueFromAgriculturalGeneral();

					case ABID.COMMERCIAL:
						return GetValueFromCommercialConstruction();

					case ABID.UserDefinedFeatures:
						return GetValueFromUserDefFeatures();
				}
				return ABStatus.NotHandled;
			}

			// Uses the same sub-filter values as GetNextValueFromAgricultural, but Other goes to
			// GetValueFromOther rather than the enumeration handler.
			ABID subfilterValue = (ABID)filter.AnswerID;
			switch(subfilterValue)
			{
				case ABID.AgriculturalOther:
					return GetValueFromOther(extendedFilter);

				case ABID.AgriculturalAll:
					return GetValueFromCostBreakdownsAllElse(extendedFilter);

				case ABID.COST_BREAKDOWNS_STF:
					return GetValueFromCostBreakdownsSTF(extendedFilter);

				case ABID.COST_BREAKDOWNS_FE:
					return GetValueFromCostBreakdownsFE(extendedFilter);

				case ABID.SECONDARY_OCCUPANCY:
					return GetValueFromSecondaryOccupancies(extendedFilter);
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Primary-building questions for the general agricultural filter. Any question not listed
		/// falls through to GetValueFromGeneralSwitch, which returns NotHandled for anything it
		/// also lacks.
		/// </summary>
		private ABStatus GetValueFromAgriculturalGeneral()
		{
			switch(QuestionID)
			{
				case ABID.PrimaryUseAgrACV:
					_answer = GetUseAgrACV();
					break;

				case ABID.PrimaryNumberOfWalls:
					_answer = GetPrimaryNumberOfWalls();
					break;

				case ABID.PrimaryHeight:
					_answer = GetPrimaryHeight();
					break;

				case ABID.PrimaryWidth:
					_answer = GetPrimaryWidth();
					break;

				case ABID.PrimaryLength:
					_answer = GetPrimaryLength();
					break;

				case ABID.PrimaryLoft:
					_answer = GetPrimaryLoft();
					break;

				case ABID.PrimaryFeaturesExist:
					_answer = GetPrimaryFeaturesExist();
					break;

				case ABID.COST_BREAKDOWNS_STF_EXIST:
					_answer = GetCostBreakdownsSTFExist();
					break;

				case ABID.COST_BREAKDOWNS_FE_EXIST:
					_answer = GetCostBreakdownsFEExist();
					break;

				case ABID.PrimaryHeightToEavesApplies:
					_answer = GetPrimaryHeightToEavesApplies();
					break;

				case ABID.PrimaryDiameter:
					_answer = GetPrimaryDiameter();
					break;

				case ABID.PrimaryBushelCapacity:
					_answer = GetPrimaryBushelCapacity();
					break;

				default:
					// The fallback's status is returned directly, so its OK or NotHandled reaches
					// the caller unchanged.
					return GetValueFromGeneralSwitch();
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Second half of the general primary-building switch, covering cost, quality, year,
		/// foundation and commercial square-foot questions.
		/// </summary>
		private ABStatus GetValueFromGeneralSwitch()
		{
			switch(QuestionID)
			{
				case ABID.PrimaryCommercialSFQuality:
					_answer = GetCommercialSF();
					break;

				case ABID.PrimaryFoundationShapeSlope:
					_answer = GetFoundationShape();
					break;

				case ABID.PrimaryEstimatedReplacementCost:
					_answer = GetEstimatedReplacementCost();
					break;

				case ABID.PrimaryPurpose:
					_answer = GetPurpose();
					break;

				case ABID.PrimaryPriceSF:
					_answer = GetPricePerFinSFCommercial();
					break;

				case ABID.PrimaryQuality:
					_answer = GetQuality();
					break;

				case ABID.PrimaryYearBuilt:
					_answer = GetYearBuilt();
					break;

				case ABID.PrimaryDateCalculated:
					_answer = GetDateCalculated();
					break;

				case ABID.PrimarySubtotal:
					_answer = GetPrimarySubtotal();
					break;

				case ABID.PrimaryACVTotals:
					_answer = GetACVTotal();
					break;

				case ABID.PrimarySolveLio:
					_answer = IsSolveLio();
					break;

				case ABID.PrimaryAveStoryHeight:
					_answer = GetPrimaryAvgStoryHeight();
					break;

				case ABID.PrimaryFoundationSlope:
					_answer = GetFoundationSlope();
					break;

				case ABID.PrimaryBelowGradeUse:
					_answer = GetPrimaryBelowGradeUse();
					break;

				case ABID.BASEMENT_QUALITY:
					_answer = GetBasementQuality();
					break;

				case ABID.PrimaryPerimeter:
					_answer = GetPerimeter();
					break;

				case ABID.PrimaryCommercialSF:
					_answer = GetPrimaryNoBuiltInSF();
					break;

				case ABID.CostBreakdownsAllElseExist:
					_answer = GetCostBreakdownsAllElseExist();
					break;

				case ABID.PrimarySecondaryOccupancyExist:
					_answer = SecondaryOccupanciesExist();
					break;

				default:
					return ABStatus.NotHandled;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Reloads the secondary-occupancy feature lists only when secondaryKey differs from the
		/// last key seen, so repeated calls with one key do no work.
		/// </summary>
		private void LoadSecondaryAgriculturalOtherFeatures(int secondaryKey)
		{
            if (secondaryKey != _lastSecondary)
            {
                // The key is recorded before the lookup. A key that finds no occupancy is
                // therefore not retried, and the lists from the earlier key are left as they were.
                _lastSecondary = secondaryKey;
                XVDoc xv = XVDoc.NewFromProjDoc(_estData);
                XVSecondaryOccupanciesDoc secDocs = xv.SecondaryOccupancies;
                XVSecondaryOccupancyDoc doc = new XVSecondaryOccupancyDoc();
                bool fGot;
                // A key of 0 selects the first secondary occupancy instead of a lookup by key.
                if (secondaryKey == 0)
                {
                    fGot = secDocs.GetFirst(doc);
                }
                else
                {
                    fGot = secDocs.Get(secondaryKey, doc);
                }
                if (fGot)
                {
                    // Fresh lists are created only after an occupancy is found, then filled from
                    // its common fixtures and its two system sections.
                    _secondaryOtherFeaturesName = new List<string>();
                    _secondaryOtherFeaturesList = new List<string>();
                    LoadSecondaryAgriculturalCommonFixtures(doc);
                    LoadSecondaryAC(doc);
                    LoadSecondaryHA(doc);
                }
            }
        }
		#endregion
	}
}
