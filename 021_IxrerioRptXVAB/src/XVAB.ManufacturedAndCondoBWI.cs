/*
 * Answers report questions about manufactured-home, condo BWI and condo AB occupancies, and
 * gathers feature text for secondary occupancies. A query arrives as a chain of ABPair filters.
 * The first link must be the OCCUPANCY_LIST question, and its AnswerID picks a section handler.
 * Section handlers switch on the current QuestionID, store the result in _answer and return
 * ABStatus.OK, or return NotHandled so the caller can try elsewhere. The GetNextValueFrom* entry
 * points hand the rest of the chain (filter.Next) to per-collection iterators. The cost-breakdown
 * accessors read the description and amount collections by an index carried in the filter. The
 * LoadSecondary* helpers append to the shared
 * _secondaryOtherFeaturesName/_secondaryOtherFeaturesList pair.
 */
using System;
using Core.Data;
using Core.Sys;

using Core.Rpt.Data;

using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.Rpt.XVAB
{
    public partial class XVAB : AnswerBase
    {
        #region Utility Methods

        /// <summary>
        /// Builds one comma-separated feature string from the secondary occupancy's AC items and
        /// adds it, with its group, to the secondary-feature lists. Only items with a positive
        /// Percent count. For example, a PERCENT item of 50 described "A" followed by a non-PERCENT
        /// item of 2 described "B" yields "50% A, 2 B".
        /// </summary>
        private void LoadSecondaryAC(XVSecondaryOccupancyDoc secondaryOccupancy)
        {
            XVACItemsInfoDoc acItemsInfo = secondaryOccupancy.ACItemsInfo;
            XVQuestionSectionItemInfoDoc itemInfo = acItemsInfo.CreateItemInfoDoc();
            string group = string.Empty;
            string features = string.Empty;

            // GetFirst and GetNext both fill the same itemInfo object, so each loop pass reads the
            // current item's values from it. The loop runs while GetNext returns true, and an
            // empty collection skips it entirely.
            if (acItemsInfo.GetFirst(itemInfo))
            {
                // The group is taken from the first item only, and later items are assumed to
                // belong to the same group. If there are no items, group stays empty.
                group = itemInfo.Group;
                do
                {
                    double percent = itemInfo.Percent;
                    // Items at zero or below are left out of the text entirely, and they do not
                    // trigger a separator either.
                    if (percent > 0)
                    {
                        // The separator is added before every included item except the first, so
                        // the string never starts or ends with a comma.
                        if (features.Length > 0)
                            features += ", ";

                        string desc;
                        // A non-empty report-specific description wins over the general one, and
                        // either is passed through Translate before use.
                        if (itemInfo.ReportDesc.Length > 0)
                            desc = Translate(itemInfo.ReportDesc);
                        else
                            desc = Translate(itemInfo.Desc);

                        // Only the PERCENT item type gets a "%" sign. Any other type, such as a
                        // count, is printed as a bare number followed by a space.
                        // percent.ToString() uses the current culture's number format.
                        if (itemInfo.ItemType == "PERCENT")
                            features = features + percent.ToString() + "% " + desc;
                        else
                            features = features + percent.ToString() + " " + desc;
                    }
                } while (acItemsInfo.GetNext(itemInfo, itemInfo));
            }

            // Name and text are added together, so the two lists stay index-aligned. When no item
            // had a positive percent, neither list grows and the group name is dropped.
            if (features.Length > 0)
            {
                _secondaryOtherFeaturesName.Add(group);
                _secondaryOtherFeaturesList.Add(features);
            }
        }

        /// <summary>
        /// Same procedure as LoadSecondaryAC, applied to the heating/air items. It adds its own
        /// entry to the same aligned name/text lists, so a secondary occupancy with both AC and HA
        /// data contributes two entries, AC first if called in that order.
        /// </summary>
        private void LoadSecondaryHA(XVSecondaryOccupancyDoc secondaryOccupancy)
        {
            XVHAItemsInfoDoc heatAirItemsInfo = secondaryOccupancy.HAItemsInfo;
            XVQuestionSectionItemInfoDoc itemInfo = heatAirItemsInfo.CreateItemInfoDoc();
            string group = string.Empty;
            string features = string.Empty;

            // The group comes from the first HA item. Zero-percent items are skipped, and a
            // non-empty ReportDesc is preferred over Desc, exactly as in the AC routine.
            if (heatAirItemsInfo.GetFirst(itemInfo))
            {
                group = itemInfo.Group;
                do
                {
                    double percent = itemInfo.Percent;
                    if (percent > 0)
                    {
                        if (features.Length > 0)
                            features += ", ";

                        string desc;
                        if (itemInfo.ReportDesc.Length > 0)
                            desc = Translate(itemInfo.ReportDesc);
                        else
                            desc = Translate(itemInfo.Desc);

                        if (itemInfo.ItemType == "PERCENT")
                            features = features + percent.ToString() + "% " + desc;
                        else
                            features = features + percent.ToString() + " " + desc;
                    }
                } while (heatAirItemsInfo.GetNext(itemInfo, itemInfo));
            }

            if (features.Length > 0)
            {
                _secondaryOtherFeaturesName.Add(group);
                _secondaryOtherFeaturesList.Add(features);
            }
        }

        /// <summary>
        /// Walks the FE item collection and then the STF item collection, handing every item to
        /// LoadSecondaryCommonFixturesWhileBody. FE items are always processed before STF items.
        /// </summary>
        private void LoadSecondaryAgriculturalCommonFixtures(XVSecondaryOccupancyDoc secondaryOccupancy)
        {
            XVFEItemsInfoDoc feItemsInfo = secondaryOccupancy.FEItemsInfo;
            XVQuestionSectionItemInfoDoc itemInfo = feItemsInfo.CreateItemInfoDoc();
            string group = string.Empty;

            if (feItemsInfo.GetFirst(itemInfo))
            {
                do
                {
                    // group is passed by value and is an empty string for every call here, so the
                    // helper cannot pass a group from one item to the next through this variable.
                    LoadSecondaryCommonFixturesWhileBody(itemInfo, group);

                } while (feItemsInfo.GetNext(itemInfo, itemInfo));
            }

            // The STF walk uses a fresh item document created from the STF collection, rather than
            // reusing the FE one.
            XVSTFItemsInfoDoc stfItemsInfo = secondaryOccupancy.STFItemsInfo;
            itemInfo = stfItemsInfo.CreateItemInfoDoc();
            group = string.Empty;

            if (stfItemsInfo.GetFirst(itemInfo))
            {
                do
                {
                    LoadSecondaryCommonFixturesWhileBody(itemInfo, group);

                } while (stfItemsInfo.GetNext(itemInfo, itemInfo));
            }
        }

        #region AllElse Cost Breakdown Routines

        /// <summary>
        /// Resolves a cost-breakdown description or amount for a single-link filter on
        /// COST_BREAKDOWN. The integer answer in the filter is the row index into the parallel
        /// _costBreakdownsAllElseDesc/_costBreakdownsAllElseAmount collections.
        /// </summary>
        private ABStatus GetValueFromCostBreakdownsAllElse(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            // Only a one-link chain is served. Any further link means the request belongs to
            // another handler, so NotHandled is returned rather than an error.
            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            // The filter question selects which parallel collection pair is read. This method
            // takes only COST_BREAKDOWN, and the sibling methods take _ADDTL, _STF and _FE.
            if (filter.Question.QuestionID != (int)ABID.COST_BREAKDOWN)
                return ABStatus.NotHandled;

            // A filter whose answer is not a boxed int, such as a wildcard or a string, gives
            // NoAnswer instead of NotHandled, because the question did match.
            if (!(filter.Answer.Answer is int))
                return ABStatus.NoAnswer;

            // The index is not range-checked here. Callers must supply an index that lies within
            // the collections filled for this report.
            int filterIndex = filter.Answer.GetInt();

            // Both cost-breakdown question kinds read the same row index. For example, index 2
            // gives the third description or the third amount.
            switch (QuestionID)
            {
                case ABID.COST_BREAKDOWN_DESC:
                    _answer = _costBreakdownsAllElseDesc[filterIndex];
                    return ABStatus.OK;

                case ABID.COST_BREAKDOWN_AMOUNT:
                    _answer = _costBreakdownsAllElseAmount[filterIndex];
                    return ABStatus.OK;

                default:
                    return ABStatus.NotHandled;
            }
        }

        #endregion AllElse Cost Breakdown Routines

        #region Additional Cost Breakdown Routines

        /// <summary>
        /// Same contract as the AllElse accessor, but for filters on COST_BREAKDOWN_ADDTL, reading
        /// the _costBreakdownsAddtl* collection pair. A null or chained filter gives NotHandled,
        /// and a non-int answer gives NoAnswer.
        /// </summary>
        private ABStatus GetValueFromCostBreakdownsAddtl(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            // Answers to the same DESC/AMOUNT question IDs as the other breakdown kinds. Only this
            // filter question tells the additional breakdowns apart.
            if (filter.Question.QuestionID != (int)ABID.COST_BREAKDOWN_ADDTL)
                return ABStatus.NotHandled;

            if (!(filter.Answer.Answer is int))
                return ABStatus.NoAnswer;

            int filterIndex = filter.Answer.GetInt();

            switch (QuestionID)
            {
                case ABID.COST_BREAKDOWN_DESC:
                    _answer = _costBreakdownsAddtlDesc[filterIndex];
                    return ABStatus.OK;

                case ABID.COST_BREAKDOWN_AMOUNT:
                    _answer = _costBreakdownsAddtlAmount[filterIndex];
                    return ABStatus.OK;

                default:
                    return ABStatus.NotHandled;
            }
        }
        #endregion Additional Cost Breakdown Routines

        #region STF Cost Breakdown Routines

        /// <summary>
        /// Cost-breakdown accessor for filters on COST_BREAKDOWN_STF, indexing the
        /// _costBreakdownsSTF* description and amount collections with the filter's integer answer.
        /// </summary>
        private ABStatus GetValueFromCostBreakdownsSTF(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            // Any other filter question falls through as NotHandled, which lets a caller try the
            // other breakdown accessors in turn.
            if (filter.Question.QuestionID != (int)ABID.COST_BREAKDOWN_STF)
                return ABStatus.NotHandled;

            if (!(filter.Answer.Answer is int))
                return ABStatus.NoAnswer;

            int filterIndex = filter.Answer.GetInt();

            switch (QuestionID)
            {
                case ABID.COST_BREAKDOWN_DESC:
                    _answer = _costBreakdownsSTFDesc[filterIndex];
                    return ABStatus.OK;

                case ABID.COST_BREAKDOWN_AMOUNT:
                    _answer = _costBreakdownsSTFAmount[filterIndex];
                    return ABStatus.OK;

                default:
                    return ABStatus.NotHandled;
            }
        }
        #endregion STF Cost Breakdown Routines

        #region FE Cost Breakdown Routines

        /// <summary>
        /// Cost-breakdown accessor for filters on COST_BREAKDOWN_FE. It follows the same
        /// single-link, int-index rules as the other three, reading the _costBreakdownsFE* pair.
        /// </summary>
        private ABStatus GetValueFromCostBreakdownsFE(ABPair filter)
        {
            if (filter == null)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            if (next != null)
                return ABStatus.NotHandled;

            // Unlike the first two guards, an int answer is required only once the question has
            // matched, so a mismatched filter never yields NoAnswer.
            if (filter.Question.QuestionID != (int)ABID.COST_BREAKDOWN_FE)
                return ABStatus.NotHandled;

            if (!(filter.Answer.Answer is int))
                return ABStatus.NoAnswer;

            int filterIndex = filter.Answer.GetInt();

            switch (QuestionID)
            {
                case ABID.COST_BREAKDOWN_DESC:
                    _answer = _costBreakdownsFEDesc[filterIndex];
                    return ABStatus.OK;

                case ABID.COST_BREAKDOWN_AMOUNT:
                    _answer = _costBreakdownsFEAmount[filterIndex];
                    return ABStatus.OK;

                default:
                    return ABStatus.NotHandled;
            }
        }
        #endregion FE Cost Breakdown Routines

        #endregion Utility Methods

        #region Manufactured Handling

        /// <summary>
        /// Iteration entry point for a manufactured occupancy. The first link's AnswerID names the
        /// collection to iterate, and the rest of the chain is passed on unchanged.
        /// </summary>
        private ABStatus GetNextValueFromManufactured(ABPair filter)
        {
            // filter is dereferenced without a null check, so callers must pass a non-null chain.
            if (filter.Question.QuestionID != (int)ABID.OCCUPANCY_LIST)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                // The manufactured occupancy answer itself iterates rooms.
                case ABID.MANUFACTURED_OCCUP:
                    {
                        return GetNextValueFromRooms(next);
                    }
                case ABID.GARAGES:
                    {
                        return GetNextValueFromGarages(next);
                    }
                case ABID.ATTACHED:
                    {
                        return GetNextValueFromAttached(next);
                    }
                case ABID.ADDITIONS:
                    {
                        return GetNextValueFromAdditions(next);
                    }
                case ABID.COST_BREAKDOWNS:
                    {
                        return GetNextValueFromCostBreakdowns(next);
                    }
                case ABID.OCCUP_ATTACHED_SITE_BUILT:
                    {
                        return GetNextValueFromSiteBuiltAttachments(next);
                    }
                case ABID.AUX_STRUCTURES:
                    {
                        return GetNextValueFromAuxiliaryStructures(next);
                    }
                case ABID.ATTACHED_DECKS:
                    {
                        return GetNextValueFromAttachedDecks(next);
                    }
                case ABID.ATTACHED_PORCHES:
                    {
                        return GetNextValueFromAttachedPorches(next);
                    }
                case ABID.ATTACHED_OTHERS:
                    {
                        return GetNextValueFromAttachedOthers(next);
                    }
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// Single-value entry point for a manufactured occupancy. General, exterior and interior
        /// questions are answered here. Site-built attachments and auxiliary structures use the
        /// rest of the chain. Anything else goes to the shared GetValueFromSwitch.
        /// </summary>
        private ABStatus GetValueFromManufactured(ABPair filter)
        {
            // Wildcard answers are rejected before the question is checked, so a wildcard filter
            // gives WildcardNotSupported even when the question is not OCCUPANCY_LIST.
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Question.QuestionID != (int)ABID.OCCUPANCY_LIST)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.GENERAL:
                    {
                        return GetValueFromManufacturedGeneral();
                    }
                case ABID.EXTERIOR:
                    {
                        return GetValueFromManufacturedExterior();
                    }
                case ABID.INTERIOR:
                    {
                        return GetValueFromManufacturedInterior();
                    }
                // These two sections need the remaining links, such as which attachment, so next
                // is passed along. The general, exterior and interior handlers ignore it.
                case ABID.OCCUP_ATTACHED_SITE_BUILT:
                    {
                        return GetValueFromSiteBuiltAttachments(next);
                    }
                case ABID.AUX_STRUCTURES:
                    {
                        return GetValueFromAuxiliaryStructures(next);
                    }
                // The full filter, not only next, is handed on, so the shared switch can inspect
                // the occupancy answer itself.
                default:
                    {
                        return GetValueFromSwitch(filter, next);
                    }
            }
        }

        /// <summary>
        /// Answers the three general questions that are specific to manufactured homes. Every other
        /// general question is delegated to GetValueFromGeneralSwitch2, which condo BWI shares.
        /// </summary>
        private ABStatus GetValueFromManufacturedGeneral()
        {
            switch (QuestionID)
            {
                // Condo BWI answers the same question ID through GetUseCBWIACV, so each occupancy
                // reports its own cost-approach flag.
                case ABID.COST_APPROACH_MANUFACTURED:
                    {
                        _answer = GetUseManACV();
                        return ABStatus.OK;
                    }
                case ABID.AUX_STRUCT_EXIST:
                    {
                        _answer = GetAuxiliaryStructuresExist();
                        return ABStatus.OK;
                    }
                case ABID.AUX_STRUCT_SUBTOTAL:
                    {
                        _answer = GetAuxilaryStructuresTotal();
                        return ABStatus.OK;
                    }
                // Questions not listed here get the shared answers. An ID missing from both
                // switches ends as NotHandled.
                default:
                    {
                        return GetValueFromGeneralSwitch2();
                    }
            }
        }

        /// <summary>
        /// General questions common to manufactured and condo BWI occupancies. Each case fills
        /// _answer from the current estimate and returns OK, and unknown IDs return NotHandled for
        /// the caller to try elsewhere.
        /// </summary>
        private ABStatus GetValueFromGeneralSwitch2()
        {
            switch (QuestionID)
            {
                #region HOAB_LEGACY

                case ABID.MANUFACTURER:
                    {
                        _answer = GetManufacturer();
                        return ABStatus.OK;
                    }
                #endregion HOAB_LEGACY
                case ABID.COST_BREAKDOWNS_EXIST:
                    {
                        _answer = GetCostBreakdownsExist();
                        return ABStatus.OK;
                    }
                case ABID.CONFIGURATION:
                    {
                        _answer = GetConfiguration();
                        return ABStatus.OK;
                    }
                case ABID.GARAGES_EXIST:
                    {
                        _answer = GaragesExist();
                        return ABStatus.OK;
                    }
                case ABID.DECKS_EXIST:
                    {
                        _answer = DecksExist();
                        return ABStatus.OK;
                    }
                case ABID.PORCHES_EXIST:
                    {
                        _answer = PorchesExist();
                        return ABStatus.OK;
                    }
                case ABID.OTHER_ATTACHED_EXIST:
                    {
                        _answer = OtherAttachedExist();
                        return ABStatus.OK;
                    }
                case ABID.ADDITIONS_EXIST:
                    {
                        _answer = AdditionsExist();
                        return ABStatus.OK;
                    }
                case ABID.SOLVELIO:
                    {
                        _answer = IsSolveLio();
                        return ABStatus.OK;
                    }
                case ABID.SquareFeet:
                    {
                        _answer = GetSF();
                        return ABStatus.OK;
                    }
                case ABID.YEAR_BUILT:
                    {
                        _answer = GetYearBuilt();
                        return ABStatus.OK;
                    }
                case ABID.QUALITY:
                    {
                        _answer = GetQuality();
                        return ABStatus.OK;
                    }
                case ABID.STYLE:
                    {
                        _answer = GetStyle();
                        return ABStatus.OK;
                    }
                case ABID.PURPOSE:
                    {
                        _answer = GetResidentialPurpose();
                        return ABStatus.OK;
                    }
                case ABID.PROFILE:
                    {
                        _answer = GetPrimaryProfile();
                        return ABStatus.OK;
                    }
                case ABID.SUBTOTAL_FIN_COST_APP:
                    {
                        _answer = GetACVTotal();
                        return ABStatus.OK;
                    }
                case ABID.COST_PER_FIN_SF:
                    {
                        _answer = GetPricePerFinSF();
                        return ABStatus.OK;
                    }
                case ABID.EST_REPLACEMENT_COST:
                    {
                        _answer = GetEstimatedReplacementCost();
                        return ABStatus.OK;
                    }
                case ABID.MANUFACTURED_CALCULATED_DATE:
                    {
                        _answer = GetDateCalculated();
                        return ABStatus.OK;
                    }
                case ABID.BASEMENT_QUALITY:
                    {
                        _answer = GetBasementQuality();
                        return ABStatus.OK;
                    }
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// Interior questions for manufactured homes. WALL_FIN and CEIL_FIN are not answered here,
        /// although the condo BWI interior handler answers them, so for manufactured homes they
        /// return NotHandled.
        /// </summary>
        private ABStatus GetValueFromManufacturedInterior()
        {
            switch (QuestionID)
            {
                case ABID.AVE_WALL_HEIGHT:
                    {
                        _answer = GetAveWallHeight();
                        return ABStatus.OK;
                    }
                case ABID.INTERIOR_WALL_MATERIALS:
                    {
                        _answer = GetInteriorWallMaterials();
                        return ABStatus.OK;
                    }
                case ABID.INTERIOR_FEATURES:
                    {
                        _answer = GetManufacturedInteriorFeatures();
                        return ABStatus.OK;
                    }
                case ABID.KITCHENS_BATHROOMS:
                    {
                        _answer = GetManufacturedKitchensBathrooms();
                        return ABStatus.OK;
                    }
                case ABID.FLOOR_COV:
                    {
                        _answer = GetManufacturedFloorCoverings();
                        return ABStatus.OK;
                    }
                case ABID.SYSTEMS:
                    {
                        _answer = GetManufacturedSystems();
                        return ABStatus.OK;
                    }
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// Exterior questions for manufactured homes. The same four IDs are answered by the condo
        /// BWI exterior handler, except that EXTERIOR_FEATURES comes from a manufactured-specific
        /// getter.
        /// </summary>
        private ABStatus GetValueFromManufacturedExterior()
        {
            switch (QuestionID)
            {
                case ABID.ROOF_TYPE:
                    {
                        _answer = GetRoofType();
                        return ABStatus.OK;
                    }
                case ABID.ROOF_MAT:
                    {
                        _answer = GetRoofMaterials();
                        return ABStatus.OK;
                    }
                case ABID.NUM_DORMERS:
                    {
                        _answer = GetRoofNumDormers();
                        return ABStatus.OK;
                    }
                case ABID.EXTERIOR_FEATURES:
                    {
                        _answer = GetManufacturedExteriorFeatures();
                        return ABStatus.OK;
                    }
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// The ungrouped description getters pass a null grouping. The grouped overloads below pass
        /// the caller's GroupingDoc, so the same section can be described either for the whole
        /// estimate or for one grouping.
        /// </summary>
        private string GetConfiguration()
        {
            // GetConfiguration and GetStories are the only getters in this file that pass true as
            // the third argument. All others pass false.
            return GetSingleDescriptionFromSections(null, "C", true, ValueType.None);
        }

        /// <summary>
        /// Uses the same section and arguments as GetCondoBWIFloorCoverings, so both occupancies
        /// describe floor coverings identically.
        /// </summary>
        private string GetManufacturedFloorCoverings()
        {
            return GetSingleDescriptionFromSections(null, FLOOR_COVERING_SECTION, false, ValueType.None);
        }

        private string GetManufacturedInteriorFeatures()
        {
            return GetSingleDescriptionFromSections(null, INTERIOR_FEATURES_SECTION, false, ValueType.None);
        }

        private string GetManufacturedKitchensBathrooms()
        {
            return GetSingleDescriptionFromSections(null, KITCHENS_BATHROOMS_SECTION, false, ValueType.None);
        }

        private string GetManufacturedExteriorFeatures()
        {
            return GetSingleDescriptionFromSections(null, "E", false, ValueType.None);
        }

        private string GetManufacturedSystems()
        {
            return GetSingleDescriptionFromSections(null, HEATING_SYSTEMS_SECTION, false, ValueType.None);
        }

        /// <summary>
        /// Grouped getter: grp limits the description to one grouping, and ValueType.None means no
        /// value kind is attached to the items.
        /// </summary>
        private string GetRoofType(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, ROOF_TYPE_SECTION, false, ValueType.None);
        }

        private string GetFoundationMaterials(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            // Materials-style sections pass ValueType.Percent. The shape and roof-type sections
            // pass None.
            return GetSingleDescriptionFromSections(grp, FOUNDATION_MATERIALS_SECTION_2, false, ValueType.Percent);
        }

        private string GetFoundationShape(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, FOUNDATION_SHAPE_SECTION, false, ValueType.None);
        }

        private string GetFoundationType(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, FOUNDATION_TYPE, false, ValueType.Percent);
        }

        /// <summary>
        /// Stories is the only getter that asks for ValueType.Number, and it also passes true for
        /// the third argument, like GetConfiguration.
        /// </summary>
        private string GetStories(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, "P", true, ValueType.Number);
        }

        /// <summary>
        /// Roof coverings are read from the "RC" section with percentage values, and this method is
        /// the grouped counterpart of the parameterless roof-materials call used by the exterior
        /// handlers.
        /// </summary>
        private string GetRoofMaterials(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, "RC", false, ValueType.Percent);
        }

        private string GetExteriorWallFeatures(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, EXTERIOR_WALL_FINISHES_SECTION, false, ValueType.Percent);
        }

        private string GetFloorCovering(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, FLOOR_COVERING_SECTION_2, false, ValueType.Percent);
        }

        private string GetInteriorWallFeatures(Ixrerio.Data.ProjDoc.GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, INTERIOR_WALL_FINISHES_SECTION, false, ValueType.Percent);
        }
        #endregion Manufactured Handling

        #region CondoBWI

        /// <summary>
        /// Iteration entry point for condo BWI. It mirrors the manufactured version but has no
        /// cases for site-built attachments or auxiliary structures, so those answers return
        /// NotHandled here.
        /// </summary>
        private ABStatus GetNextValueFromCondoBWI(ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.OCCUPANCY_LIST)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.MANUFACTURED_OCCUP:
                    {
                        return GetNextValueFromRooms(next);
                    }
                case ABID.GARAGES:
                    {
                        return GetNextValueFromGarages(next);
                    }
                case ABID.ATTACHED:
                    {
                        return GetNextValueFromAttached(next);
                    }
                case ABID.ADDITIONS:
                    {
                        return GetNextValueFromAdditions(next);
                    }
                case ABID.COST_BREAKDOWNS:
                    {
                        return GetNextValueFromCostBreakdowns(next);
                    }
                case ABID.ATTACHED_DECKS:
                    {
                        return GetNextValueFromAttachedDecks(next);
                    }
                case ABID.ATTACHED_PORCHES:
                    {
                        return GetNextValueFromAttachedPorches(next);
                    }
                case ABID.ATTACHED_OTHERS:
                    {
                        return GetNextValueFromAttachedOthers(next);
                    }
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// Single-value entry point for condo BWI. It applies the same wildcard and OCCUPANCY_LIST
        /// guards as the manufactured version, without the site-built and auxiliary cases, so those
        /// fall to GetValueFromSwitch.
        /// </summary>
        private ABStatus GetValueFromCondoBWI(ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Question.QuestionID != (int)ABID.OCCUPANCY_LIST)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.GENERAL:
                    {
                        return GetValueFromCondoBWIGeneral();
                    }
                case ABID.EXTERIOR:
                    {
                        return GetValueFromCondoBWIExterior();
                    }
                case ABID.INTERIOR:
                    {
                        return GetValueFromCondoBWIInterior();
                    }
                // Everything besides general, exterior and interior is left to the shared switch
                // with the full filter and the rest of the chain.
                default:
                    {
                        return GetValueFromSwitch(filter, next);
                    }
            }
        }

        /// <summary>
        /// General questions specific to condo BWI: the cost-approach flag, site-built attachment
        /// presence, and a set of "includes" questions, each tied to one top-level tag. Other IDs
        /// fall through to the shared general switch.
        /// </summary>
        private ABStatus GetValueFromCondoBWIGeneral()
        {
            switch (QuestionID)
            {
                // The question ID is shared with manufactured homes, but the flag is read through
                // the condo BWI getter.
                case ABID.COST_APPROACH_MANUFACTURED:
                    {
                        _answer = GetUseCBWIACV();
                        return ABStatus.OK;
                    }
                // Presence of site-built attachments is checked from the estimate's root group, so
                // the whole estimate is considered.
                case ABID.SITE_BUILT_ATTACHMENTS_EXIST:
                    {
                        _answer = SiteBuiltAttachmentsExist(_estData.RootGroup);
                        return ABStatus.OK;
                    }
                // Every CONDO_INCLUDES_* question maps one-to-one to a tag constant and is
                // answered by GetCondoBWIItemIncluded. Adding a new include question means adding
                // a case and a tag here.
                case ABID.CONDO_INCLUDES_OTHER_ATTACHED_STRUCTURES:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_OTHER_ATTACHED_STRUCTURES);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_CABINETS_COUNTERTOPS:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_CABINETS_AND_COUNTERTOPS);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_APPLIANCES:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_APPLIANCES);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_INTERIOR_WALL_MATERIALS:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_INTERIOR_WALL_MATERIALS);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_EXTERIOR_DOORS:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_EXTERIOR_DOORS);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_INTERIOR_DOORS_MOLDING:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_INTERIOR_DOORS_AND_MOLDING);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_LIGHT_FIXTURES:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_LIGHT_FIXTURES);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_WINDOWS:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_WINDOWS);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_GARAGE_FINISHES:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_GARAGE_FINISHES);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_PLUMBING_FIXTURES:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_PLUMBING_FIXTURES);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_ELECTRICAL_ROUGH_INS:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_ELECTRICAL_ROUGH_IN);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_HEATING_ROUGH_INS:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_HEATING_ROUGH_IN);
                        return ABStatus.OK;
                    }
                case ABID.CONDO_INCLUDES_PLUMBING_ROUGH_INS:
                    {
                        _answer = GetCondoBWIItemIncluded(TAG_CONDO_INCLUDES_PLUMBING_ROUGH_IN);
                        return ABStatus.OK;
                    }
                default:
                    {
                        return GetValueFromGeneralSwitch2();
                    }
            }
        }

        /// <summary>
        /// Turns a top-level integer value into the INCLUDED/NOT_INCLUDED report strings. For
        /// example, 1 gives INCLUDED, while 0 or any negative value gives NOT_INCLUDED.
        /// </summary>
        private string GetCondoBWIItemIncluded(string tag)
        {
            string answer = XVRS.NOT_INCLUDED;
            // NOT_INCLUDED is the default, so only a strictly positive value changes the answer.
            if (GetTopLevelIntValue(tag) > 0)
                answer = XVRS.INCLUDED;
            return answer;
        }

        /// <summary>
        /// Interior questions for condo BWI. Beyond the manufactured set, it also answers interior
        /// wall finishes and ceiling finishes.
        /// </summary>
        private ABStatus GetValueFromCondoBWIInterior()
        {
            switch (QuestionID)
            {
                case ABID.AVE_WALL_HEIGHT:
                    {
                        _answer = GetAveWallHeight();
                        return ABStatus.OK;
                    }
                case ABID.INTERIOR_WALL_MATERIALS:
                    {
                        _answer = GetInteriorWallMaterials();
                        return ABStatus.OK;
                    }
                case ABID.INTERIOR_FEATURES:
                    {
                        _answer = GetCondoBWIInteriorFeatures();
                        return ABStatus.OK;
                    }
                case ABID.KITCHENS_BATHROOMS:
                    {
                        _answer = GetCondoBWIKitchensBathrooms();
                        return ABStatus.OK;
                    }
                case ABID.FLOOR_COV:
                    {
                        _answer = GetCondoBWIFloorCoverings();
                        return ABStatus.OK;
                    }
                // WALL_FIN and CEIL_FIN are answered only for condo BWI in this file, and neither
                // takes a grouping.
                case ABID.WALL_FIN:
                    {
                        _answer = GetInteriorWallFinishes();
                        return ABStatus.OK;
                    }
                case ABID.CEIL_FIN:
                    {
                        _answer = GetCeilingFinishes();
                        return ABStatus.OK;
                    }
                case ABID.SYSTEMS:
                    {
                        _answer = GetCondoBWISystems();
                        return ABStatus.OK;
                    }
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// Exterior questions for condo BWI. The roof questions use the same calls as the
        /// manufactured handler, and only EXTERIOR_FEATURES uses a condo BWI getter.
        /// </summary>
        private ABStatus GetValueFromCondoBWIExterior()
        {
            switch (QuestionID)
            {
                case ABID.ROOF_TYPE:
                    {
                        _answer = GetRoofType();
                        return ABStatus.OK;
                    }
                case ABID.ROOF_MAT:
                    {
                        _answer = GetRoofMaterials();
                        return ABStatus.OK;
                    }
                case ABID.NUM_DORMERS:
                    {
                        _answer = GetRoofNumDormers();
                        return ABStatus.OK;
                    }
                case ABID.EXTERIOR_FEATURES:
                    {
                        _answer = GetCondoBWIExteriorFeatures();
                        return ABStatus.OK;
                    }
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// The condo BWI description getters use the same sections and arguments as their
        /// manufactured counterparts, so their output is identical for identical estimate data.
        /// </summary>
        private string GetCondoBWIFloorCoverings()
        {
            return GetSingleDescriptionFromSections(null, FLOOR_COVERING_SECTION, false, ValueType.None);
        }

        private string GetCondoBWIInteriorFeatures()
        {
            return GetSingleDescriptionFromSections(null, INTERIOR_FEATURES_SECTION, false, ValueType.None);
        }

        private string GetCondoBWIKitchensBathrooms()
        {
            return GetSingleDescriptionFromSections(null, KITCHENS_BATHROOMS_SECTION, false, ValueType.None);
        }

        private string GetCondoBWIExteriorFeatures()
        {
            return GetSingleDescriptionFromSections(null, "E", false, ValueType.None);
        }

        private string GetCondoBWISystems()
        {
            return GetSingleDescriptionFromSections(null, HEATING_SYSTEMS_SECTION, false, ValueType.None);
        }

        #endregion CondoBWI

        #region CondoAB

        /// <summary>
        /// Iteration entry point for condo AB. Only cost breakdowns and kitchen notes can be
        /// iterated, and the cost breakdowns use a condo-AB-specific iterator.
        /// </summary>
        private ABStatus GetNextValueFromCondoAB(ABPair filter)
        {
            if (filter.Question.QuestionID != (int)ABID.OCCUPANCY_LIST)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.COST_BREAKDOWNS:
                    {
                        return GetNextValueFromCondoABCostBreakdowns(next);
                    }
                case ABID.KITCHEN_NOTES:
                    {
                        return GetNextValueFromKitchenNotes(next);
                    }
                // Collections the other occupancies iterate, such as garages or rooms, return
                // NotHandled for condo AB.
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        /// <summary>
        /// Single-value entry point for condo AB. It answers general questions, cost breakdowns and
        /// kitchen notes, and passes next to the latter two so they can read their row filters.
        /// </summary>
        private ABStatus GetValueFromCondoAB(ABPair filter)
        {
            if (filter.Answer.AllAnswers)
                return ABStatus.WildcardNotSupported;

            if (filter.Question.QuestionID != (int)ABID.OCCUPANCY_LIST)
                return ABStatus.NotHandled;

            ABPair next = filter.Next;
            switch ((ABID)filter.AnswerID)
            {
                case ABID.GENERAL:
                    {
                        return GetValueFromCondoABGeneral();
                    }
                case ABID.COST_BREAKDOWNS:
                    {
                        return GetValueFromCondoABCostBreakdowns(next);
                    }
                case ABID.KITCHEN_NOTES:
                    {
                        return GetValueFromKitchenNotes(next);
                    }
                // Unlike manufactured and condo BWI, there is no fallback to GetValueFromSwitch,
                // so every other section returns NotHandled.
                default:
                    {
                        return ABStatus.NotHandled;
                    }
            }
        }

        #endregion CondoAB
    }
}
