/*
 * Answers report questions about a claim's building worksheet by reading the worksheet document
 * held in the estimate's claim info. GetValue routes each query by its filter chain. With no
 * further filter step it answers a worksheet-level field through the matching property. A
 * question-ID-123 step selects one item by index and hands the rest of the query to a
 * BuildingWksItemAB, and image questions go to the sketch helpers. Building type, wall, foundation
 * and finished-basement values come either from the worksheet itself or from the preliminary
 * report, chosen on each call by the claim's UseNewFloodFormUI flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB
{
    public class BuildingWksAB: IAnswerBase
    {
        /// <summary>
        /// Source of the estimate; the flood-form helpers below re-read ClaimInfo through it on
        /// every call instead of using _buildingWksDoc.
        /// </summary>
        private EstDataBase _estData;
        /// <summary>
        /// Captured once in the constructor. Worksheet-level properties and item lookups read this
        /// reference, so a different worksheet object later placed on ClaimInfo is not seen by
        /// them.
        /// </summary>
        private IBuildingWksDoc _buildingWksDoc;

        public BuildingWksAB(EstDataBase estData)
        {
            _estData = estData;
            _buildingWksDoc = _estData.Estimate.ClaimInfo.BuildingWks;
        }

        /// <summary>
        /// Wildcard filters (AllAnswers) give NotHandled. With filter.Next null, the question is
        /// answered at worksheet level, and an unknown question ID falls out of the switch to
        /// NotHandled with a null answer.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            ABPair nextFilter = filter.Next;
            // IMAGE skips the item branch even when more filter steps follow; the sketch lookup is
            // given the current filter, not nextFilter.
            if (nextFilter == null || question.QuestionID == (int)ABID.IMAGE)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.AGE:
                        answer = Age;
                        return ABStatus.OK;
                    case ABID.ACV:
                        answer = ACV;
                        return ABStatus.OK;
                    case ABID.BATHS:
                        answer = Baths;
                        return ABStatus.OK;
                    case ABID.BLDG_TYPE:
                        answer = BuildingType;
                        return ABStatus.OK;
                    case ABID.DATE:
                        answer = Date;
                        return ABStatus.OK;
                    case ABID.DEPREC:
                        answer = Depreciation;
                        return ABStatus.OK;
                    case ABID.DIMENSIONS:
                        answer = Dimensions;
                        return ABStatus.OK;
                    case ABID.EXT_WALL:
                        answer = ExtWall;
                        return ABStatus.OK;
                    case ABID.FINISHED:
                        answer = Finished;
                        return ABStatus.OK;
                    case ABID.FOUNDATION:
                        answer = Foundation;
                        return ABStatus.OK;
                    case ABID.INT_WALL:
                        answer = IntWall;
                        return ABStatus.OK;
                    case ABID.REPLACEMENT_COST:
                        answer = ReplacementCost;
                        return ABStatus.OK;
                    case ABID.ROOMS:
                        answer = Rooms;
                        return ABStatus.OK;
                    case ABID.SQ_FEET:
                        answer = SquareFeet;
                        return ABStatus.OK;
                    case ABID.STORIES:
                        answer = Stories;
                        return ABStatus.OK;
                    case ABID.IMAGE:
                        return GetSketchImageCallBackParams(filter, out answer);
                }
            }
            else if (nextFilter.Question.QuestionID == 123)
            {
                // Question 123 selects a worksheet item. Its answer must be a boxed int, otherwise
                // InvalidAnswerType is returned before any index is read.
                if (nextFilter.Answer.Answer is int == false)
                {
                    return ABStatus.InvalidAnswerType;
                }

                int itemIdx = nextFilter.Answer.GetInt();
                IList<IBuildingWksItemDoc> buildingWksItemsDoc = _buildingWksDoc.Items.Items;
                // Bounds and null are checked so a bad index yields NotFound instead of an
                // exception. For example, with 3 items index 2 is delegated, while 3 or -1 give
                // NotFound.
                if (itemIdx < buildingWksItemsDoc.Count() && itemIdx >= 0 && buildingWksItemsDoc[itemIdx] != null)
                {
                    // The item wrapper receives nextFilter, so it checks that step's AllAnswers
                    // flag and answers the same question against the chosen item.
                    return new BuildingWksItemAB(buildingWksItemsDoc[itemIdx]).GetValue(nextFilter, question, out answer);
                }
                
                return ABStatus.NotFound;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Fills answer with the SketchCallbackParams found by ClaimAB.GetValueFromSketchLevel for
        /// this filter, or with null and NotFound when that lookup fails.
        /// </summary>
        public ABStatus GetSketchImageCallBackParams(ABPair filter, out object answer)
        {
            SketchCallbackParams callbackParams;
            if (ClaimAB.GetValueFromSketchLevel(filter, _estData, out callbackParams))
            {
                answer = callbackParams;
                return ABStatus.OK;
            }
            else
            {
                answer = null;
                return ABStatus.NotFound;
            }
        }
        

        /// <summary>
        /// Builds a fresh list of wrappers on every read, one per worksheet item in document order.
        /// Adding to or removing from the returned list does not touch the document, and null
        /// entries are wrapped too and later answer NotFound.
        /// </summary>
        public List<BuildingWksItemAB> Items
        {
            get
            {
                List<BuildingWksItemAB> items = new List<BuildingWksItemAB>();
                foreach (var item in _buildingWksDoc.Items.Items)
                {
                    items.Add(new BuildingWksItemAB(item));
                }
                return items;
            }
        }

        public double Age
        {
            get
            {
                return _buildingWksDoc.Age;
            }
        }

        /// <summary>
        /// Actual cash value is derived, not stored: estimated replacement cost minus depreciation,
        /// e.g. 120000 - 30000 = 90000. No floor is applied, so depreciation above the cost gives a
        /// negative value.
        /// </summary>
        public double ACV
        {
            get
            {
                return _buildingWksDoc.EstReplCost - _buildingWksDoc.Depreciation;
            }
        }

        public double Baths
        {
            get
            {
                return _buildingWksDoc.Baths;
            }
        }

        public string BuildingType
        {
            get
            {
                return GetValueFromBuildingType();
            }
        }

        public DateTime Date
        {
            get
            {
                return _buildingWksDoc.ReportDate;
            }
        }

        public double Depreciation
        {
            get
            {
                return _buildingWksDoc.Depreciation;
            }
        }

        public string Dimensions
        {
            get
            {
                return _buildingWksDoc.Dimensions;
            }
        }

        public string ExtWall
        {
            get
            {
                return GetValueFromExteriorWallConst();
            }
        }

        public bool Finished
        {
            get
            {
                return GetValueFromFinishedBasement();
            }
        }

        public string Foundation
        {
            get
            {
                return GetValueFromFoundationType();
            }
        }

        public string IntWall
        {
            get
            {
                return GetValueFromInteriorWallConst();
            }
        }

        public double ReplacementCost
        {
            get
            {
                return _buildingWksDoc.EstReplCost;
            }
        }

        public double Rooms
        {
            get
            {
                return _buildingWksDoc.Rooms;
            }
        }

        public double SquareFeet
        {
            get
            {
                return _buildingWksDoc.SquareFeet;
            }
        }

        public double Stories
        {
            get
            {
                return _buildingWksDoc.Stories;
            }
        }

        /// <summary>
        /// Requests sketch parameters with zero width and height and serializes them to a string,
        /// or returns null when SketchUtils produces no parameters.
        /// </summary>
        public string SketchImageCallBackParams
        {
            get
            {
                SketchCallbackParams callbackParams;
                SketchUtils.GetSketchCallbackParamsForBuildingWks(_estData, 0, 0, out  callbackParams, 128u);
                return callbackParams != null ? callbackParams.ConvertToString() : null;
            }
        }

        /// <summary>
        /// Renders the worksheet sketch at 500 by 500 and returns the image bytes as Base64.
        /// </summary>
        public string SketchImage
        {
            get
            {
                double width = 500;
                double height = 500;

                SketchCallbackParams callbackParams;
                SketchUtils.GetSketchCallbackParamsForBuildingWks(_estData, (int)width, (int)height, out  callbackParams, 128u);
                byte [] imageData = null;
                // The sketch document is fetched only when parameters exist, and the image only
                // when that document exists; a missing step at any point leaves imageData null.
                global::Sketch.CoreInterface.IDocumentObject sketchDocObj = callbackParams != null ? SketchUtils.GetSketchDocumentObj(_estData, callbackParams) : null;
                if (sketchDocObj != null)
                {
                    imageData = SketchUtils.GetLevelPrintImage(sketchDocObj, callbackParams);
                }

                // A null image becomes an empty array, so the result is an empty Base64 string
                // rather than null.
                return Convert.ToBase64String(imageData ?? new byte[0]);
            }
        }


        /// <summary>
        /// With the old flood form the worksheet's own FinishedBasement flag is returned. With the
        /// new one the value is derived by FloodFormUtils from the preliminary report's basement
        /// type.
        /// </summary>
        private bool GetValueFromFinishedBasement()
        {
            IClaimInfoDoc claimInfo = _estData.Estimate.ClaimInfo;

            if (claimInfo.UseNewFloodFormUI == false)
            {
                return _estData.Estimate.ClaimInfo.BuildingWks.FinishedBasement;
            }
            else
            {
                return Accumulation.FloodFormUtils.GetFinishedBasement(claimInfo.PreliminaryRpt.Basement.Type);
            }
        }

        /// <summary>
        /// useOtherDesc is passed to FloodFormUtils only on the new-form path; every caller in this
        /// class relies on the default true.
        /// </summary>
        private string GetValueFromFoundationType(bool useOtherDesc = true)
        {
            if (_estData.Estimate.ClaimInfo.UseNewFloodFormUI == false)
            {
                return _estData.Estimate.ClaimInfo.BuildingWks.FoundationType;
            }
            else
            {
                return Accumulation.FloodFormUtils.GetFoundationTypeString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Foundation, useOtherDesc);
            }
        }

        /// <summary>
        /// On the new-form path the preliminary report's building type enum is converted to text
        /// through an out parameter, and that text is returned as is.
        /// </summary>
        private string GetValueFromBuildingType()
        {
            if (_estData.Estimate.ClaimInfo.UseNewFloodFormUI == false)
            {
                return _estData.Estimate.ClaimInfo.BuildingWks.BuildingType;
            }
            else
            {
                string type;
                Accumulation.FloodFormUtils.BuildingTypeEnumToString(_estData.Estimate.ClaimInfo.PreliminaryRpt.Building.Type, out type);
                return type;
            }
        }

        /// <summary>
        /// Old form: the worksheet's InteriorWall text. New form: text built by FloodFormUtils from
        /// the preliminary report's ExteriorStructure section.
        /// </summary>
        private string GetValueFromInteriorWallConst(bool useOtherDesc = true)
        {
            if (_estData.Estimate.ClaimInfo.UseNewFloodFormUI == false)
            {
                return _estData.Estimate.ClaimInfo.BuildingWks.InteriorWall;
            }
            else
            {
                return Accumulation.FloodFormUtils.GetIntWallConstString(_estData.Estimate.ClaimInfo.PreliminaryRpt.ExteriorStructure, useOtherDesc);
            }
        }

        /// <summary>
        /// Old form: the worksheet's ExteriorWall text. New form: text built by FloodFormUtils from
        /// the preliminary report's ExteriorWalls section.
        /// </summary>
        private string GetValueFromExteriorWallConst(bool useOtherDesc = true)
        {
            if (_estData.Estimate.ClaimInfo.UseNewFloodFormUI == false)
            {
                return _estData.Estimate.ClaimInfo.BuildingWks.ExteriorWall;
            }
            else
            {
                return Accumulation.FloodFormUtils.GetExtWallConstString(_estData.Estimate.ClaimInfo.PreliminaryRpt.ExteriorWalls, useOtherDesc);
            }
        }
    }
}
