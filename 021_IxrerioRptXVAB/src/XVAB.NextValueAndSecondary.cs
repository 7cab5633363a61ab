/*
 * Answers report questions about a project for the XV report views, either by working out one
 * value for the current question or by stepping through a list of items one call at a time.
 * GetNextValue first routes on the top-level project type in GetNextValue2, which records the
 * valuation type in valType, and falls back to _projAB when that routing does not return OK.
 * Enumerators use _abEnum.ItemNum to tell a first call from later ones and keep their position in
 * _abEnum.LastAnswer. Value getters read item keys from the filter chain's answers and write
 * results to _answer. Commercial and agricultural "other features" are held as parallel name and
 * list collections that are loaded on demand and read by index; the secondary-occupancy copies are
 * reloaded only when the occupancy key changes.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.Rpt.XVAB
{
    /// <summary>
    /// This is the report that XV uses to access the ABs
    /// Implements all the requirements for report writing to access the project through the report views
    /// </summary>
    public partial class XVAB : AnswerBase
    {
        #region Commercial Items

        /// <summary>
        /// Picks one commercial construction getter for the current question and stores its result
        /// in _answer. A question outside this set returns NotHandled and leaves _answer untouched,
        /// so the caller can try other handlers.
        /// </summary>
        private ABStatus GetValueFromCommercialConstruction()
        {
            switch ((ABID)_question.QuestionID)
            {
                case ABID.QuestionCommercialWallConstructionType:
                    _answer = GetCommercialConstructionType();
                    break;

                case ABID.QuestionXV31ExteriorWallSystemCommercial:
                    _answer = GetCommercialExteriorWallSystem();
                    break;

                case ABID.QuestionXV31ExteriorWallFinishCommercial:
                    _answer = GetExteriorWallFinishes();
                    break;

                case ABID.QuestionCommercialFloorSystemBuilding:
                    _answer = GetCommercialFloorSystem();
                    break;

                case ABID.QuestionXV31RoofFramingSystemCommercial:
                    _answer = GetCommercialRoofSystem();
                    break;

                case ABID.QuestionXV31InteriorWallSystemCommercial:
                    _answer = GetCommercialInteriorWallSystem();
                    break;

                case ABID.QuestionCommercialBasementFinishedPercent:
                    _answer = GetFinishedBasementPercentCommercial();
                    break;

                case ABID.QuestionXV31RoofCoverAndFormCommercial:
                    _answer = GetCommercialRoofType();
                    break;

                case ABID.QuestionXV31RoofCoverAndFormMaterialsCommercial:
                    _answer = GetCommercialRoofMaterials();
                    break;

                case ABID.QuestionCommercialFoundation:
                    _answer = GetCommercialFoundation();
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Answers the name or list entry of one "other feature". The filter must be a single level
        /// whose question is the commercial other index and whose answer is an int. That int is a
        /// position in the parallel _otherFeaturesName and _otherFeaturesList collections, so one
        /// index gives the matching name and list entry. A deeper chain or another question gives
        /// NotFound, and a non-int answer gives NotHandled.
        /// </summary>
        private ABStatus GetValueFromOther(ABPair filter)
        {
            ABPair fNext = filter.Next;
            if (fNext != null)
                return ABStatus.NotFound;

            if (filter.Question.QuestionID != (int)ABID.QuestionCommercialOtherIndex)
                return ABStatus.NotFound;

            if (!(filter.Answer.Answer is Int32))
                return ABStatus.NotHandled;

            int questionIndex = filter.Answer.GetInt();

            // valType is whatever the last GetNextValue2 routing set. LoadCommercialOtherFeatures
            // returns at once when its lists already exist.
            if (valType == ValuationType.Commercial)
                LoadCommercialOtherFeatures();
            else if (valType == ValuationType.Agricultural)
                LoadAgriculturalOtherFeatures();

            switch ((ABID)_question.QuestionID)
            {
                case ABID.QuestionXV1xSecondaryAdditionalCommonFixturesOtherIndex:
                    _answer = _otherFeaturesName[questionIndex];
                    break;

                case ABID.QuestionXV1xSecondaryAdditionalCommonFixturesOtherList:
                    _answer = _otherFeaturesList[questionIndex];
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// Fills the two parallel lists once per instance, because the null check on
        /// _otherFeaturesName makes every later call return immediately. The steps run in a fixed
        /// order: the commercial other section, balconies, heating/cooling, then fireplaces. Index
        /// positions read by GetValueFromOther therefore follow this order.
        /// </summary>
        private void LoadCommercialOtherFeatures()
        {
            if (_otherFeaturesName != null)
                return;

            _otherFeaturesName = new List<string>();
            _otherFeaturesList = new List<string>();
            LoadSection(COMMERCIAL_OTHER_SECTION, "SECTION", "COUNT");
            
            // A fresh XVDoc view of _estData supplies the primary structure's balconies. Both
            // lists go by ref so the balcony loader can add to them.
            XVDoc doc = XVDoc.NewFromProjDoc(_estData);

            LoadCommercialBalconies(doc.Balconies, ref _otherFeaturesName, ref _otherFeaturesList);

            LoadSection(HEATING_COOLING_SECTION, "GROUP", "PERCENT");

            //Fire Places
            LoadSection(FIRE_PLACE_SECTION, "GROUP", "COUNT");
        }

        #endregion

        /// <summary>
        /// Tries this class's own answer lookup first; any status other than OK hands the request
        /// to the general project answer source.
        /// </summary>
        protected override ABStatus GetNextValue([NotNull] ABPair filter)
        {
            ABStatus status = GetNextValue2(filter);
            if (status == ABStatus.OK)
                return status;
            else
            {
                // On the fallback path _projAB answers with the same question and enumerator and
                // writes directly into _answer.
                status = _projAB.GetNextValue(filter, _question, _abEnum, out _answer);
                // ItemNum is lowered by one after the fallback call, so the counter ends one below
                // where _projAB left it. This class's enumerators share that counter and treat
                // ItemNum == 0 as a first call.
                _abEnum.ItemNum--;
                return status;
            }
        }

        /// <summary>
        /// Runs the top-level filter check, then routes on that level's answer (the project type)
        /// and records valType before passing the next filter level down. valType stays set after
        /// the call and decides which other-features loader is used later. As written, condominium
        /// as-built sets CondoBareWallsIn and condominium conforming sets CondoAsBuilt.
        /// </summary>
        private ABStatus GetNextValue2([NotNull] ABPair filter)
        {
            ABStatus status = TopLevelFilterCheck(filter);

            // A failing top-level check is returned unchanged, which makes GetNextValue fall back
            // to _projAB.
            if (status != ABStatus.OK)
                return status;

            ABPair nextFilter = filter.Next;

            switch ((ABID)filter.AnswerID)
            {
                case ABID.AProjectResidential:
                    valType = ValuationType.Residential;
                    return GetNextValueFromResidential(nextFilter);

                case ABID.AProjectCommercial:
                    valType = ValuationType.Commercial;
                    return GetNextValueFromCommercial(nextFilter);

                case ABID.AProjectAgricultural:
                    valType = ValuationType.Agricultural;
                    return GetNextValueFromAgricultural(nextFilter);

                case ABID.AProjectManufacturedHome:
                    valType = ValuationType.ManufacturedHome;
                    return GetNextValueFromManufactured(nextFilter);

                case ABID.AProjectCondominiumAsBuilt:
                    valType = ValuationType.CondoBareWallsIn;
                    return GetNextValueFromCondoBWI(nextFilter);

                case ABID.AProjectCondominiumConforming:
                    valType = ValuationType.CondoAsBuilt;
                    return GetNextValueFromCondoAB(nextFilter);

                // An unrecognised project type gives NotHandled, which also sends GetNextValue to
                // the fallback.
                default:
                    return ABStatus.NotHandled;
            }
        }


        #region Garages
        /// <summary>
        /// Enumerates garage IDs, one per call. It only answers at the last filter level (filter
        /// null) and only for the garage ID question. On the first call (ItemNum 0) the search
        /// starts from 0; later calls resume from the ID kept in LastAnswer. For example, if the
        /// helpers yield 4 and then 9: call one returns 4 and stores it, call two passes 4 to
        /// GetNextGarageID and gets 9, and call three gets false and returns EndOfList.
        /// </summary>
        private ABStatus GetNextValueFromGarages(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionXV31PorchesGaragesGarageID)
                return ABStatus.NotFound;
            bool success;
            int answer;
            if (_abEnum.ItemNum == 0)
            {
                answer = 0;
                success = GetFirstGarageID(ref answer);
            }
            else
            {
                // LastAnswer holds the ID this method stored on the previous call; it is cast back
                // to int to seed the next search.
                answer = (int)_abEnum.LastAnswer;
                success = GetNextGarageID(ref answer);
            }
            if (!success)
                return ABStatus.EndOfList;

            // The answer also goes into LastAnswer, which is what lets the next call continue from
            // it.
            _answer = answer;
            _abEnum.LastAnswer = answer;

            return ABStatus.OK;
        }
        #endregion
        #region Rooms
        /// <summary>
        /// Uses the same first/next scheme as the garages, over standard room IDs for the room grid
        /// question.
        /// </summary>
        private ABStatus GetNextValueFromRooms(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionRoomGridStandardRoomID)
                return ABStatus.NotFound;
            bool success;
            int answer;
            if (_abEnum.ItemNum == 0)
            {
                answer = 0;
                success = GetFirstStandardRoomID(ref answer);
            }
            else
            {
                answer = (int)_abEnum.LastAnswer;
                success = GetNextStandardRoomID(ref answer);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = answer;
            _abEnum.LastAnswer = answer;

            return ABStatus.OK;
        }
        #endregion

        #region Attached/Built-int

        /// <summary>
        /// Uses the same first/next scheme over attached-room IDs. A non-null filter or another
        /// question gives NotFound, so other handlers can be tried.
        /// </summary>
        private ABStatus GetNextValueFromAttached(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionRoomGridAttachedID)
                return ABStatus.NotFound;
            bool success;
            int answer;
            if (_abEnum.ItemNum == 0)
            {
                answer = 0;
                success = GetFirstAttachedRoomID(ref answer);
            }
            else
            {
                answer = (int)_abEnum.LastAnswer;
                success = GetNextAttachedRoomID(ref answer);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = answer;
            _abEnum.LastAnswer = answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// Uses the same first/next scheme over attached deck IDs.
        /// </summary>
        private ABStatus GetNextValueFromAttachedDecks(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionRoomGridAttachedDecksID)
                return ABStatus.NotFound;
            bool success;
            int answer;
            if (_abEnum.ItemNum == 0)
            {
                answer = 0;
                success = GetFirstAttachedDeckID(ref answer);
            }
            else
            {
                answer = (int)_abEnum.LastAnswer;
                success = GetNextAttachedDeckID(ref answer);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = answer;
            _abEnum.LastAnswer = answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// Uses the same first/next scheme over site-built attachment IDs for the site-built room
        /// decks question.
        /// </summary>
        private ABStatus GetNextValueFromSiteBuiltAttachments(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionXVSBRoomDecksID)
                return ABStatus.NotFound;
            bool success;
            int answer;
            if (_abEnum.ItemNum == 0)
            {
                answer = 0;
                success = GetFirstSiteBuiltAttachmentID(ref answer);
            }
            else
            {
                answer = (int)_abEnum.LastAnswer;
                success = GetNextSiteBuiltAttachmentID(ref answer);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = answer;
            _abEnum.LastAnswer = answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// Uses the same first/next scheme over attached porch IDs.
        /// </summary>
        private ABStatus GetNextValueFromAttachedPorches(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionRoomGridAttachedPorchesID)
                return ABStatus.NotFound;
            bool success;
            int answer;
            if (_abEnum.ItemNum == 0)
            {
                answer = 0;
                success = GetFirstAttachedPorchID(ref answer);
            }
            else
            {
                answer = (int)_abEnum.LastAnswer;
                success = GetNextAttachedPorchID(ref answer);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = answer;
            _abEnum.LastAnswer = answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// Uses the same first/next scheme over IDs of other attached items.
        /// </summary>
        private ABStatus GetNextValueFromAttachedOthers(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionRoomGridAttachedOthersID)
                return ABStatus.NotFound;
            bool success;
            int answer;
            if (_abEnum.ItemNum == 0)
            {
                answer = 0;
                success = GetFirstAttachedOtherID(ref answer);
            }
            else
            {
                answer = (int)_abEnum.LastAnswer;
                success = GetNextAttachedOtherID(ref answer);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = answer;
            _abEnum.LastAnswer = answer;

            return ABStatus.OK;
        }
        #endregion

        #region Additions

        /// <summary>
        /// Enumerates additions by position, not by ID. The answer is 0 on the first call and
        /// LastAnswer + 1 afterwards, and the collection's Get decides whether that position
        /// exists. With three additions that Get accepts at 1 and 2, the calls return 0, 1 and 2,
        /// and the fourth call ends the list. addDoc is fetched only to test existence.
        /// </summary>
        private ABStatus GetNextValueFromAdditions(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            if (_question.QuestionID != (int)ABID.QuestionXV1xAdditionalAdditionsIndex)
                return ABStatus.NotFound;

            bool success;
            int index;
            // A new XVDoc is built from _estData on every call, so each step reads the current
            // project data.
            XVDoc doc = XVDoc.NewFromProjDoc(_estData);
            XVAdditionsDoc additionsDoc = doc.Additions;
            XVAdditionDoc addDoc;
            if (_abEnum.ItemNum == 0)
            {
                index = 0;
                success = additionsDoc.GetFirst(out addDoc);
            }
            else
            {
                index = (int)_abEnum.LastAnswer + 1;
                success = additionsDoc.Get(index, out addDoc);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = index;
            _abEnum.LastAnswer = index;
            return ABStatus.OK;
        }

        #endregion

        #region Auxiliary Structures

        /// <summary>
        /// Uses the same positional enumeration as the additions, but with no question check: any
        /// question at the last filter level is answered with auxiliary structure positions.
        /// </summary>
        private ABStatus GetNextValueFromAuxiliaryStructures(ABPair filter)
        {
            if (filter != null)
                return ABStatus.NotFound;

            bool success;
            int index;
            XVDoc doc = XVDoc.NewFromProjDoc(_estData);
            XVAuxiliaryStructuresDoc auxiliaryStructuresDoc = doc.AuxiliaryStructures;
            XVAuxiliaryStructureDoc auxDoc;
            if (_abEnum.ItemNum == 0)
            {
                index = 0;
                success = auxiliaryStructuresDoc.GetFirst(out auxDoc);
            }
            else
            {
                index = (int)_abEnum.LastAnswer + 1;
                success = auxiliaryStructuresDoc.Get(index, out auxDoc);
            }
            if (!success)
                return ABStatus.EndOfList;

            _answer = index;
            _abEnum.LastAnswer = index;
            return ABStatus.OK;
        }

        #endregion

        #region Secondary Occupancies

        /// <summary>
        /// At the last level (filter null), enumerates secondary occupancy positions the same way
        /// as the additions. One level above that, for the common fixtures index question, it
        /// enumerates that occupancy's fixtures instead. Every other shape gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromSecondaryOccupancies(ABPair filter)
        {
            if (filter == null)
            {
                bool success;
                int index;
                XVDoc doc = XVDoc.NewFromProjDoc(_estData);
                XVSecondaryOccupanciesDoc secondaryOccupancies = doc.SecondaryOccupancies;

                // GetFirst and Get fill this caller-made occupancy doc rather than handing one
                // back through out.
                XVSecondaryOccupancyDoc secDoc = new XVSecondaryOccupancyDoc();
                if (_abEnum.ItemNum == 0)
                {
                    index = 0;
                    success = secondaryOccupancies.GetFirst(secDoc);
                }
                else
                {
                    index = (int)_abEnum.LastAnswer + 1;
                    success = secondaryOccupancies.Get(index, secDoc);
                }
                if (!success)
                    return ABStatus.EndOfList;

                _answer = index;
                _abEnum.LastAnswer = index;
                return ABStatus.OK;
            }

            ABPair nextFilter = filter.Next;

            // Here the filter is the last level and carries the occupancy key; only the fixtures
            // index question is served from it.
            if (nextFilter == null)
            {
                if (_question.QuestionID == (int)ABID.QuestionXV1xSecondaryAdditionalCommonFixturesIndex)
                {
                    return GetNextValueFromSecondaryCommonFixtures(filter);
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Answers fixture positions 0, 1, 2 and so on straight from ItemNum, and ends once ItemNum
        /// reaches the number of loaded names. The occupancy key in the filter's answer selects
        /// whose feature lists are loaded first. LastAnswer plays no part here. With two fixtures,
        /// ItemNum 0 and 1 return 0 and 1, and ItemNum 2 gives EndOfList.
        /// </summary>
        private ABStatus GetNextValueFromSecondaryCommonFixtures(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotFound;

            int secondaryKey = filter.Answer.GetInt();

            if (valType == ValuationType.Commercial)
                LoadSecondaryCommercialOtherFeatures(secondaryKey);
            else if (valType == ValuationType.Agricultural)
                LoadSecondaryAgriculturalOtherFeatures(secondaryKey);

            // The count is read after loading, so it reflects the occupancy named by secondaryKey
            // when that load succeeded.
            if ((int)_abEnum.ItemNum >= _secondaryOtherFeaturesName.Count)
                return ABStatus.EndOfList;

            _answer = _abEnum.ItemNum;
            return ABStatus.OK;
        }

        #endregion

        #region Auxiliary Structures

        /// <summary>
        /// Answers one field of an auxiliary structure chosen by the single filter level's int
        /// answer. That answer goes to the same Get the enumeration uses, so a position handed out
        /// there selects the same structure here. A missing filter, a deeper chain or a key Get
        /// rejects gives NotFound; a non-int answer or an unlisted question gives NotHandled.
        /// </summary>
        private ABStatus GetValueFromAuxiliaryStructures(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotFound;

            ABPair fNext = filter.Next;
            if (fNext == null)
            {
                if (!(filter.Answer.Answer is Int32))
                    return ABStatus.NotHandled;

                int auxiliaryStructureKey = filter.Answer.GetInt();

                XVDoc doc = XVDoc.NewFromProjDoc(_estData);
                XVAuxiliaryStructuresDoc auxiliaryStructuresDoc = doc.AuxiliaryStructures;
                XVAuxiliaryStructureDoc auxDoc;
                if (!auxiliaryStructuresDoc.Get(auxiliaryStructureKey, out auxDoc))
                    return ABStatus.NotFound;

                switch ((ABID)_question.QuestionID)
                {
                    case ABID.QuestionXV1xAuxStrucAdditionalSize:
                        _answer = auxDoc.Total;
                        break;

                    case ABID.QuestionXV1xAuxStrucAdditionalItemDescription:
                        // The description is translated before use; the size is returned as
                        // stored.
                        _answer = Translate(auxDoc.Desc);
                        break;

                    case ABID.QuestionXV1xAuxStrucAdditionalAttributeDetail:
                        _answer = GetAuxiliaryStructureAttributes(auxDoc);
                        break;

                    default:
                        return ABStatus.NotHandled;
                }

                return ABStatus.OK;

            }

            return ABStatus.NotFound;
        }

        #endregion

        /// <summary>
        /// Translates a purpose description that may be two parts joined by " -- ", translating
        /// each part on its own and rejoining them. "A -- B" returns Translate("A") + " -- " +
        /// Translate("B"). Empty parts are dropped before counting, so "A -- " counts as one part.
        /// Three or more parts, or none, return an empty string.
        /// </summary>
        private string GetDisplayPurposeDesc(string purposeDesc)
        {
            string returnValue = "";
            string[] subStrings, strArr;
            strArr = new string[] { " -- " };
            subStrings = purposeDesc.Split(strArr, StringSplitOptions.RemoveEmptyEntries);
            if (subStrings.Length == 1)
            {
                returnValue = Translate(subStrings[0]);
            }
            else if (subStrings.Length == 2)
            {
                returnValue += Translate(subStrings[0]);
                returnValue += " -- ";
                returnValue += Translate(subStrings[1]);
            }
            return returnValue;
        }

        /// <summary>
        /// Answers one field of a secondary occupancy. With a single filter level, the int answer
        /// is the occupancy key passed to Get, and the question picks a stored value, a translated
        /// description, a flag turned into an XVRS text, or a string built by a helper. With a
        /// second level whose question is the common fixtures index, the request goes to
        /// GetValueFromSecondaryCommonFixtures. Any other shape gives NotFound.
        /// </summary>
        private ABStatus GetValueFromSecondaryOccupancies(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotFound;

            ABPair fNext = filter.Next;
            if (fNext == null)
            {
                if (!(filter.Answer.Answer is Int32))
                    return ABStatus.NotHandled;

                int secondaryKey = filter.Answer.GetInt();

                XVDoc doc = XVDoc.NewFromProjDoc(_estData);
                XVSecondaryOccupanciesDoc secondaryOccupanciesDoc = doc.SecondaryOccupancies;
                XVSecondaryOccupancyDoc secDoc = new XVSecondaryOccupancyDoc();
                // Get fills secDoc; a false result means there is no occupancy for this key.
                if (!secondaryOccupanciesDoc.Get(secondaryKey, secDoc))
                    return ABStatus.NotFound;

                switch ((ABID)_question.QuestionID)
                {
                    case ABID.QuestionXV1xSecondarySummaryPurposeDesc:
                        _answer = GetDisplayPurposeDesc(secDoc.PurposeDesc);
                        break;

                    case ABID.QuestionXV1xSecondarySummaryStories:
                        _answer = secDoc.Stories;
                        break;

                    case ABID.QuestionFoundationFoundationType:
                        _answer = GetSecondaryOccupancyFoundationType(secDoc);
                        break;

                    case ABID.QuestionIWSIWSType:
                        _answer = GetSecondaryOccupancyIWS(secDoc);
                        break;

                    case ABID.QuestionFinishedBasementQualityDesc:
                        _answer = Translate(secDoc.QualityDesc);
                        break;

                    case ABID.QuestionXV1x2ndAttachedCD:
                        // The Attached flag picks one of two XVRS texts, attached or built-in.
                        if (secDoc.Attached)
                            _answer = XVRS.ATTACHED;
                        else
                            _answer = XVRS.BUILT_IN;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesSF:
                        _answer = secDoc.SF;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesSFSQFTIS:
                        // SFIsInAddition picks whether the square footage is reported as in
                        // addition to the primary structure or not.
                        if (secDoc.SFIsInAddition)
                            _answer = XVRS.SQFT_IS_IN_ADDITION_TO_PRIMARY_STRUCTURE;
                        else
                            _answer = XVRS.SQFT_IS_NOT_IN_ADDITION_TO_PRIMARY_STRUCTURE;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesNumberPit:
                        _answer = secDoc.Number;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesYearBuilt:
                        _answer = secDoc.YearBuilt;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesAverageStoryHeight:
                        _answer = secDoc.AverageStoryHeight;
                        break;

                    case ABID.QuestionXV1xSupportingWallsPrecinctSupportingWallsTotalPercent:
                        _answer = GetSecondarySupportingWall(secDoc);
                        break;

                    case ABID.QuestionFoundationShapeDesc:
                        _answer = Translate(secDoc.FoundationShapeDesc);
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesFoundationEconomicUsePercent:
                        _answer = secDoc.BelowGradeUse;
                        break;

                    case ABID.QuestionBasementFinishedBasementQuality:
                        _answer = Translate(secDoc.BasementQualityDesc);
                        break;

                    case ABID.QuestionTotalSFTotal:
                        _answer = secDoc.Subtotal;
                        break;

                    case ABID.QuestionXV1x2ndAttachedCDName:
                        // Unlike the other cases, this one needs the whole collection as well as
                        // the single occupancy.
                        _answer = GetAttachedBuiltInString(secondaryOccupanciesDoc, secDoc);
                        break;

                    case ABID.QuestionXV31RoofCoverAndFormResidential:
                        _answer = GetSecondaryRoofTypeDescription(secDoc);
                        break;

                    case ABID.QuestionXV31RoofElevationFormResidential:
                        _answer = GetSecondaryRoofMaterial(secDoc);
                        break;

                    case ABID.QuestionXV31ExteriorWallFinishResidential:
                        _answer = GetSecondaryExteriorWallFinish(secDoc);
                        break;

                    case ABID.QuestionXV31RoofFramingSystemResidential:
                        _answer = GetSecondaryRoofSystem(secDoc);
                        break;

                    case ABID.QuestionXV31FloorSystemBuildingType:
                        _answer = GetSecondaryFloorSystem(secDoc);
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesSize:
                        _answer = secDoc.Length;
                        break;

                    case ABID.QuestionSpecificationFoundationWidth:
                        _answer = secDoc.Width;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesBasementLoft:
                        _answer = secDoc.Loft;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesHt:
                        _answer = secDoc.Height;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesWallsNumber:
                        _answer = secDoc.NumberOfWalls;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesDiameter:
                        _answer = secDoc.Diameter;
                        break;

                    case ABID.QuestionXV1xSecondaryOccupanciesBushelCapacity:
                        _answer = secDoc.BushelCapacity;
                        break;

                    case ABID.QuestionXV1xSecondaryCommonFixturesExist:
                        // Passes the key rather than secDoc, because the existence test loads the
                        // feature lists through the cached loader.
                        _answer = GetSecondaryCommonFixturesExist(secondaryKey);
                        break;

                    default:
                        return ABStatus.NotHandled;
                }

                return ABStatus.OK;
            }
            else
            {
                // At the second level only the fixtures index question is accepted; anything else
                // falls through to NotFound.
                if ((ABID)fNext.Question.QuestionID == ABID.QuestionXV1xSecondaryAdditionalCommonFixturesIndex)
                {
                    return GetValueFromSecondaryCommonFixtures(filter);
                }
            }

            return ABStatus.NotFound;
        }

        /// <summary>
        /// Expects exactly two filter levels. The first answer is the occupancy key and the second
        /// is the position in that occupancy's parallel name and list collections. A third level
        /// gives NotFound, and a non-int answer at either level gives NotHandled. The caller has
        /// already made sure filter.Next exists.
        /// </summary>
        private ABStatus GetValueFromSecondaryCommonFixtures(ABPair filter)
        {
            ABPair fNext = filter.Next;
            if (fNext.Next != null)
                return ABStatus.NotFound;

            if ((!(filter.Answer.Answer is Int32)) || (!(fNext.Answer.Answer is Int32)))
                return ABStatus.NotHandled;

            int index = fNext.Answer.GetInt();
            int secondaryKey = filter.Answer.GetInt();

            // The commercial loader skips work when the key matches the last one loaded, so the
            // lists used during enumeration are read again here.
            if (valType == ValuationType.Commercial)
                LoadSecondaryCommercialOtherFeatures(secondaryKey);
            else if (valType == ValuationType.Agricultural)
                LoadSecondaryAgriculturalOtherFeatures(secondaryKey);


            switch ((ABID)_question.QuestionID)
            {
                case ABID.QuestionXV1xSecondaryAdditionalCommonFixturesOtherIndex:
                    _answer = _secondaryOtherFeaturesName[index];
                    break;

                case ABID.QuestionXV1xSecondaryAdditionalCommonFixturesOtherList:
                    _answer = _secondaryOtherFeaturesList[index];
                    break;

                default:
                    return ABStatus.NotHandled;
            }

            return ABStatus.OK;
        }

        /// <summary>
        /// True when the loaded lists hold at least one feature name. For commercial and
        /// agricultural valuations, the lists for this key are loaded first.
        /// </summary>
        private bool GetSecondaryCommonFixturesExist(int secondaryKey)
        {
            if (valType == ValuationType.Commercial)
                LoadSecondaryCommercialOtherFeatures(secondaryKey);
            else if (valType == ValuationType.Agricultural)
                LoadSecondaryAgriculturalOtherFeatures(secondaryKey);
            return _secondaryOtherFeaturesName.Count > 0;
        }

        /// <summary>
        /// Rebuilds _secondaryOtherFeaturesName and _secondaryOtherFeaturesList for one secondary
        /// occupancy and caches by _lastSecondary, so repeated questions about the same occupancy
        /// do no loading. Key 0 uses GetFirst and any other key uses Get. Fresh lists replace the
        /// old ones, then entries are added in order: common fixtures, balconies, heating/cooling,
        /// fireplaces. Indexes read by GetValueFromSecondaryCommonFixtures follow that order.
        /// </summary>
        private void LoadSecondaryCommercialOtherFeatures(int secondaryKey)
        {
            if (secondaryKey != _lastSecondary)
            {
                _lastSecondary = secondaryKey;
                XVDoc doc = XVDoc.NewFromProjDoc(_estData);
                XVSecondaryOccupanciesDoc secondaryOccupanciesDoc = doc.SecondaryOccupancies;

                XVSecondaryOccupancyDoc secDoc = new XVSecondaryOccupancyDoc();
                bool success;
                if (secondaryKey == 0)
                {
                    success = secondaryOccupanciesDoc.GetFirst(secDoc);
                }
                else
                {
                    success = secondaryOccupanciesDoc.Get(secondaryKey, secDoc);
                }

                // When the lookup fails, the method returns before creating new lists, so the
                // existing lists stay as they were.
                if (!success)
                    return;

                _secondaryOtherFeaturesName = new List<string>();
                _secondaryOtherFeaturesList = new List<string>();

                LoadSecondaryCommercialCommonFixtures(secDoc);

                // Both secondary lists go by ref so the shared balcony loader can add to them, as
                // it does for the primary structure.
                LoadCommercialBalconies(secDoc.Balconies, ref _secondaryOtherFeaturesName, ref _secondaryOtherFeaturesList);

                //Heating/Cooling
                LoadSecondaryCommercialHC(secDoc);

                LoadSecondaryFireplaces(secDoc);
            }
        }

        /// <summary>
        /// Builds a text such as "60% A, 40% B" from the occupancy's foundation items. Each item
        /// with a positive percent adds its percent, "% " and its translated description, with
        /// entries separated by ", ". Items at zero or below are skipped, and with none left the
        /// result is empty. percent.ToString() follows the current culture, so 62.5 may print as
        /// "62,5".
        /// </summary>
        private string GetSecondaryOccupancyFoundationType(XVSecondaryOccupancyDoc secondaryOccupancy)
        {
            XVFoundationItemsInfoDoc doc = secondaryOccupancy.FoundationItemsInfo;
            // One item doc is created and reused: GetFirst fills it, and GetNext receives it as
            // both arguments.
            XVQuestionSectionItemInfoDoc itemInfoDoc = doc.CreateItemInfoDoc();
            string foundationType = "";
            if (doc.GetFirst(itemInfoDoc))
            {
                do
                {
                    double percent = itemInfoDoc.Percent;
                    if (percent > 0.0)
                    {
                        // A separator goes in only before the second and later entries.
                        if (foundationType.Length > 0)
                        {
                            foundationType += ", ";
                        }
                        string itemName = Translate(itemInfoDoc.Desc);
                        foundationType += percent.ToString() + "% " + itemName;
                    }

                } while (doc.GetNext(itemInfoDoc, itemInfoDoc));
            }
            return foundationType;
        }

        /// <summary>
        /// Uses the same percent-list format as the foundation type, over the occupancy's interior
        /// wall system items.
        /// </summary>
        private string GetSecondaryOccupancyIWS(XVSecondaryOccupancyDoc secondaryOccupancy)
        {
            XVIwsItemsInfoDoc doc = secondaryOccupancy.IWSItemsInfo;
            XVQuestionSectionItemInfoDoc itemInfoDoc = doc.CreateItemInfoDoc();
            string iwsType = "";
            if (doc.GetFirst(itemInfoDoc))
            {
                do
                {
                    double percent = itemInfoDoc.Percent;
                    if (percent > 0.0)
                    {
                        if (iwsType.Length > 0)
                        {
                            iwsType += ", ";
                        }
                        string itemName = Translate(itemInfoDoc.Desc);
                        iwsType += percent.ToString() + "% " + itemName;
                    }

                } while (doc.GetNext(itemInfoDoc, itemInfoDoc));
            }
            return iwsType;
        }

        /// <summary>
        /// Uses the same percent-list format over supporting wall items; the text answers the
        /// supporting walls total percent question.
        /// </summary>
        private string GetSecondarySupportingWall(XVSecondaryOccupancyDoc secondaryOccupancy)
        {
            XVSupportingWallsItemsInfoDoc doc = secondaryOccupancy.SupportingWallsItemsInfo;
            XVQuestionSectionItemInfoDoc itemInfoDoc = doc.CreateItemInfoDoc();
            string supportingWall = "";
            if (doc.GetFirst(itemInfoDoc))
            {
                do
                {
                    double percent = itemInfoDoc.Percent;
                    if (percent > 0.0)
                    {
                        if (supportingWall.Length > 0)
                        {
                            supportingWall += ", ";
                        }
                        string itemName = Translate(itemInfoDoc.Desc);
                        supportingWall += percent.ToString() + "% " + itemName;
                    }

                } while (doc.GetNext(itemInfoDoc, itemInfoDoc));
            }
            return supportingWall;
        }
    }
}
