/*
 * Answers report questions about a mobile home worksheet by reading the claim's
 * MobileHomeWorksheet document, which the constructor takes once. GetValue first looks at the
 * filter's next level. With no next level, or for question ID 319, it answers from this class's
 * own properties, or from the sketch level for IMAGE. With an APPR_1 or APPR_2 next level it hands
 * the question to the nested Appurtenant1 or Appurtenant2 object; these are built over the same
 * document and read its Appr1 or Appr2 fields. Several string properties switch to the preliminary
 * report when UseNewFloodFormUI is set, and the totals come from calls on the worksheet document.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Busi;
using System;
using Jalterel.Core.Project.Extensions.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB
{
    /// <summary>
    /// One instance holds one estimate's worksheet. It owns the two appurtenant helpers that
    /// GetValue delegates to.
    /// </summary>
    public class MobileHomeWorksheetAB : IAnswerBase
    {
        #region Private Members

        /// <summary>
        /// Estimate data used by the UseNewFloodFormUI lookups and by the sketch and image calls.
        /// </summary>
        private EstDataBase _estData;
        /// <summary>
        /// Worksheet document read by the direct properties. The same reference is handed to both
        /// appurtenant helpers, so all three objects read one document.
        /// </summary>
        private IMobileHomeWorksheetDoc _mobileHomeWorksheetDoc;

        #endregion

        #region Ctor

        /// <summary>
        /// If Estimate or ClaimInfo is null, construction throws when the worksheet is fetched.
        /// </summary>
        public MobileHomeWorksheetAB(EstDataBase estData)
        {
            _estData = estData;
            _mobileHomeWorksheetDoc = _estData.Estimate.ClaimInfo.MobileHomeWorksheet;

            // The helpers are created here so they exist before any GetValue call can route to
            // them.
            this.Appr1 = new Appurtenant1(_mobileHomeWorksheetDoc);
            this.Appr2 = new Appurtenant2(_mobileHomeWorksheetDoc);
        }

        #endregion

        #region IAnswerBase Methods

        /// <summary>
        /// Dispatches on the shape of the filter. When filter.Next is null, or the question ID is
        /// 319, the question ID itself picks a property. Otherwise the next level's question ID
        /// picks a helper, and the original filter and question are passed on unchanged. Example: a
        /// next level asking APPR_2 with the question VALUE returns the worksheet's Appr2Value
        /// through Appurtenant2.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            answer = null;

            ABStatus status = ABStatus.OK;

            // Checked before the next-level test, so an all-answers filter gets NotHandled here
            // and is not routed to a helper.
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            ABPair nextLevel = filter.Next;
            // Question ID 319 is answered at this level even when a next level exists.
            if (nextLevel == null || question.QuestionID == 319)
            {
                ABID qId = (ABID)question.QuestionID;
                switch (qId)
                {
                    case ABID.FOUNDATION:
                        answer = this.Foundation;
                        break;
                    case ABID.MANUFACTURER:
                        answer = this.Manufacturer;
                        break;
                    case ABID.SIZE:
                        answer = this.Size;
                        break;
                    case ABID.NUM_ROOMS:
                        answer = this.NumRooms;
                        break;
                    case ABID.AXLE:
                        answer = this.Axle;
                        break;
                    case ABID.MODEL:
                        answer = this.Model;
                        break;
                    case ABID.SERIAL_NUM:
                        answer = this.SerialNum;
                        break;
                    case ABID.TIE_DOWN:
                        answer = this.TieDown;
                        break;
                    case ABID.WHEELS:
                        answer = this.Wheels;
                        break;
                    case ABID.YEAR:
                        answer = this.Year;
                        break;
                    case ABID.COLOR:
                        answer = this.Color;
                        break;
                    case ABID.PURCHASE_DATE:
                        answer = this.PurchaseDate;
                        break;
                    case ABID.COST:
                        answer = this.Cost;
                        break;
                    case ABID.NEW:
                        answer = this.New;
                        break;
                    case ABID.FURNITURE:
                        answer = this.Furniture;
                        break;
                    case ABID.REPAIRABLE:
                        answer = this.Repairable;
                        break;
                    case ABID.SALVAGE:
                        answer = this.Salvage;
                        break;
                    case ABID.BOOK_VALUE:
                        answer = this.BookValue;
                        break;
                    case ABID.AMOUNT:
                        answer = this.Amount;
                        break;
                    case ABID.SALVAGE_SALVOR:
                        answer = this.SalvageSalvor;
                        break;
                    case ABID.OTHER_INS:
                        answer = this.OtherIns;
                        break;
                    case ABID.POLICY_NUM:
                        answer = this.PolicyNum;
                        break;
                    case ABID.COVERS_FLOOD:
                        answer = this.CoversFlood;
                        break;
                    case ABID.B_AMOUNT:
                        answer = this.BAmount;
                        break;
                    case ABID.C_AMOUNT:
                        answer = this.CAmount;
                        break;
                    case ABID.LAND_INC:
                        answer = this.LandIncluded;
                        break;
                    case ABID.VALUE_NEW:
                        answer = this.ValueNew;
                        break;
                    case ABID.STRUCT_DEPR:
                        answer = this.StructureDepreciation;
                        break;
                    case ABID.VALUE_USED:
                        answer = this.ValueUsed;
                        break;
                    case ABID.ADDN_OPTS_RC:
                        answer = this.AdditionalOptionsRC;
                        break;
                    case ABID.ADDN_OPTS_RC_DEPR:
                        answer = this.AdditionalOptionsRCDepreciation;
                        break;
                    case ABID.ADDN_OPTS_AC:
                        answer = this.AdditionalOptionsAC;
                        break;
                    case ABID.TOTAL_RC:
                        answer = this.TotalRC;
                        break;
                    case ABID.TOTAL_DEPR:
                        answer = this.TotalDepreciation;
                        break;
                    case ABID.TOTAL_ACV:
                        answer = this.TotalACV;
                        break;
                    case ABID.USED_BOOK_VALUE:
                        answer = this.UsedBookValue;
                        break;
                    case ABID.MULTIPLIER:
                        answer = this.Multiplier;
                        break;
                    case ABID.RC_ACTS_OPTS:
                        answer = this.RCActionsOptions;
                        break;
                    // MAX returns the payable amount that GetMaxPayableAmt computes.
                    case ABID.MAX: 
                        answer = this.Max;
                        break;
                    case ABID.EXAMINER:
                        answer = this.Examiner;
                        break;
                    // IMAGE asks ClaimAB.GetValueFromSketchLevel for sketch callback parameters
                    // using the full filter. On success the parameters object itself is the
                    // answer; on failure the status is NotFound and answer stays null.
                    case ABID.IMAGE:
                        SketchCallbackParams callbackParams;
                        if (ClaimAB.GetValueFromSketchLevel(filter, _estData, out callbackParams))
                            answer = callbackParams;
                        else
                            status = ABStatus.NotFound;
                        break;
                    default:
                        // Any other ID at this level, including the appurtenant question IDs,
                        // gives NotFound.
                        status = ABStatus.NotFound;
                        break;
                }
            }
            else
            {
                // In this branch the next level's question, not the asked question, chooses the
                // route.
                ABID qId = (ABID)nextLevel.Question.QuestionID;
                switch (qId)
                {
                    case ABID.APPR_1:
                        // The helper repeats the AllAnswers check and matches the original
                        // question ID against its own four cases.
                        status = this.Appr1.GetValue(filter, question, out answer);
                        break;
                    case ABID.APPR_2:
                        status = this.Appr2.GetValue(filter, question, out answer);
                        break;
                    default:
                        // A next level other than APPR_1 or APPR_2 gives NotFound with a null
                        // answer.
                        status = ABStatus.NotFound;
                        break;
                }
            }
            return status;

        }

        #region Properties

        /// <summary>
        /// Builds callback parameters with zero width and height and returns their string form. It
        /// returns null when the out parameter comes back null. Only the out parameter decides the
        /// result here.
        /// </summary>
        public string SketchImageCallBackParams
        {
            get 
            { 
                SketchCallbackParams callbackParams;
                SketchUtils.GetSketchCallbackParamsForBuildingWks(_estData, 0, 0, out callbackParams, 8208u);
                return callbackParams != null ? callbackParams.ConvertToString() : null;
            }
        }

        /// <summary>
        /// Requests callback parameters for a 100 by 100 size, loads the sketch document with them,
        /// and renders the level print image. The rendered bytes are returned as Base64 text.
        /// </summary>
        public string SketchImageBytes
        {
            get
            {
                double imageWidthInInches = 100;
                double imageHeightInInches = 100;
                SketchCallbackParams callbackParams;
                // The double sizes are cast to int for the call; 100.0 becomes 100.
                SketchUtils.GetSketchCallbackParamsForBuildingWks(_estData, (int)imageWidthInInches, (int)imageHeightInInches, out callbackParams, 8208u);
                return Convert.ToBase64String(SketchUtils.GetLevelPrintImage(SketchUtils.GetSketchDocumentObj(_estData, callbackParams), callbackParams));
            }
        }

        /// <summary>
        /// Set only in the constructor; the private setter keeps outside code from replacing the
        /// helper.
        /// </summary>
        public Appurtenant1 Appr1
        {
            get;
            private set;
        }

        public Appurtenant2 Appr2
        {
            get;
            private set;
        }

        public bool CoversFlood
        {
            get { return _mobileHomeWorksheetDoc.CoversFlood; }
        }

        public bool LandIncluded
        {
            get { return _mobileHomeWorksheetDoc.LandIncluded; }
        }

        public bool New
        {
            get { return _mobileHomeWorksheetDoc.New; }
        }

        /// <summary>
        /// Localized label chosen from the New flag: true gives the resource token marked New, and
        /// false gives the one marked Used.
        /// </summary>
        public string NewOrUsed
        {
            get
            {
                string retVal = this.New ?
                                Jalterel.Core.ResourceStrings.Report.RS.RES_TOK_11785 /*"New"*/ :
                                Jalterel.Core.ResourceStrings.Report.RS.RES_TOK_17372/*"Used"*/;
                return retVal;
            }
        }

        public bool Furniture
        {
            get { return _mobileHomeWorksheetDoc.FurnitureIncl; }
        }

        public bool Repairable
        {
            get { return _mobileHomeWorksheetDoc.Repairable; }
        }

        /// <summary>
        /// Reads the worksheet's WheelsOnUnit flag.
        /// </summary>
        public bool Wheels
        {
            get { return _mobileHomeWorksheetDoc.WheelsOnUnit; }
        }

        /// <summary>
        /// Foundation, Manufacturer, Model and SerialNum depend on UseNewFloodFormUI through the
        /// private methods further down. The other strings read the worksheet directly.
        /// </summary>
        public string Foundation
        {
            get { return GetFoundationValueFromMobileHome(); }
        }

        public string Manufacturer
        {
            get { return GetManufacturerValueFromMobileHome(); }
        }

        public string Size
        {
            get { return _mobileHomeWorksheetDoc.Size; }
        }

        public string Model
        {
            get { return GetModelValueFromMobileHome(); }
        }

        public string SerialNum
        {
            get { return GetSerialNoValueFromMobileHome(); }
        }

        public string TieDown
        {
            get { return _mobileHomeWorksheetDoc.TypeTieDown; }
        }

        public string Year
        {
            get { return _mobileHomeWorksheetDoc.Year; }
        }

        public string Color
        {
            get { return _mobileHomeWorksheetDoc.Color; }
        }

        public DateTime PurchaseDate
        {
            get { return _mobileHomeWorksheetDoc.PurchaseDate; }
        }

        /// <summary>
        /// Returns the worksheet's Salvor field for the SALVAGE_SALVOR question.
        /// </summary>
        public string SalvageSalvor
        {
            get { return _mobileHomeWorksheetDoc.Salvor; }
        }

        public string OtherIns
        {
            get { return _mobileHomeWorksheetDoc.OtherInsCo; }
        }

        public string PolicyNum
        {
            get { return _mobileHomeWorksheetDoc.PolicyNum; }
        }

        public string Examiner
        {
            get { return _mobileHomeWorksheetDoc.Examiner; }
        }

        public double Cost
        {
            get { return _mobileHomeWorksheetDoc.Cost; }
        }

        /// <summary>
        /// Returns the worksheet's NumBedrooms value as a double.
        /// </summary>
        public double NumRooms
        {
            get { return _mobileHomeWorksheetDoc.NumBedrooms; }
        }

        /// <summary>
        /// Returns the worksheet's NumAxles value as a double.
        /// </summary>
        public double Axle
        {
            get { return _mobileHomeWorksheetDoc.NumAxles; }
        }

        public double Salvage
        {
            get { return _mobileHomeWorksheetDoc.SalvageVal; }
        }

        public double BookValue
        {
            get { return _mobileHomeWorksheetDoc.BookVal; }
        }

        public double Amount
        {
            get { return _mobileHomeWorksheetDoc.Amount; }
        }

        /// <summary>
        /// BAmount and CAmount read the worksheet's AmountsB and AmountsC fields.
        /// </summary>
        public double BAmount
        {
            get { return _mobileHomeWorksheetDoc.AmountsB; }
        }

        public double CAmount
        {
            get { return _mobileHomeWorksheetDoc.AmountsC; }
        }

        public double ValueNew
        {
            get { return _mobileHomeWorksheetDoc.ValueNew; }
        }

        public double StructureDepreciation
        {
            get { return _mobileHomeWorksheetDoc.StructureDepreciation; }
        }

        /// <summary>
        /// Reads the same UsedBookValue field as the UsedBookValue property, so VALUE_USED and
        /// USED_BOOK_VALUE give equal answers.
        /// </summary>
        public double ValueUsed
        {
            get { return _mobileHomeWorksheetDoc.UsedBookValue; }
        }

        public double AdditionalOptionsRC
        {
            get { return _mobileHomeWorksheetDoc.AdditionalOptionsRC; }
        }

        public double AdditionalOptionsRCDepreciation
        {
            get { return _mobileHomeWorksheetDoc.AdditionalOptionsRCDepreciation; }
        }

        /// <summary>
        /// This property and the totals after it are computed by method calls on the worksheet each
        /// time they are read, not taken from stored fields.
        /// </summary>
        public double AdditionalOptionsAC
        {
            get { return _mobileHomeWorksheetDoc.GetAdditionalOptionsAC(); }
        }

        public double TotalRC
        {
            get { return _mobileHomeWorksheetDoc.GetTotalRC(); }
        }

        public double TotalDepreciation
        {
            get { return _mobileHomeWorksheetDoc.GetTotalDepreciation(); }
        }

        public double TotalACV
        {
            get { return _mobileHomeWorksheetDoc.GetTotalACV(); }
        }

        public double UsedBookValue
        {
            get { return _mobileHomeWorksheetDoc.UsedBookValue; }
        }

        /// <summary>
        /// MULTIPLIER answers with the value from GetMultipliedUsedBookValue.
        /// </summary>
        public double Multiplier
        {
            get { return _mobileHomeWorksheetDoc.GetMultipliedUsedBookValue(); }
        }

        /// <summary>
        /// Unlike the neighbouring totals, this is a stored worksheet field read directly.
        /// </summary>
        public double RCActionsOptions
        {
            get { return _mobileHomeWorksheetDoc.RCActionsOptions; }
        }

        public double Max
        {
            get { return _mobileHomeWorksheetDoc.GetMaxPayableAmt(); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// With UseNewFloodFormUI set, the foundation text is formatted by FloodFormUtils from the
        /// preliminary report's Foundation value. Otherwise the worksheet's TypeFoundation text is
        /// returned unchanged.
        /// </summary>
        private string GetFoundationValueFromMobileHome()
        {
            IClaimInfoDoc claimInfo     = _estData.Estimate.ClaimInfo;
            string foundation;
            if (claimInfo.UseNewFloodFormUI)
                foundation = Accumulation.FloodFormUtils.GetFoundationTypeString(claimInfo.PreliminaryRpt.Foundation, true);
            else
                foundation = claimInfo.MobileHomeWorksheet.TypeFoundation;
            return foundation;
        }

        /// <summary>
        /// Uses the same flag switch as the foundation lookup: Make from the preliminary report's
        /// building, or Manufacturer from the worksheet.
        /// </summary>
        private string GetManufacturerValueFromMobileHome()
        {
            IClaimInfoDoc claimInfo = _estData.Estimate.ClaimInfo;
            string make;
            if (claimInfo.UseNewFloodFormUI)
                make = claimInfo.PreliminaryRpt.Building.Make;
            else
                make = claimInfo.MobileHomeWorksheet.Manufacturer;
            return make;
        }

        /// <summary>
        /// Uses the same flag switch: Model from the preliminary report's building, or Model from
        /// the worksheet.
        /// </summary>
        private string GetModelValueFromMobileHome()
        {
            IClaimInfoDoc claimInfo = _estData.Estimate.ClaimInfo;
            string model;
            if (claimInfo.UseNewFloodFormUI)
                model = claimInfo.PreliminaryRpt.Building.Model;
            else
                model = claimInfo.MobileHomeWorksheet.Model;
            return model;
        }

        /// <summary>
        /// Uses the same flag switch: SerialNo from the preliminary report's building, or SerialNum
        /// from the worksheet.
        /// </summary>
        private string GetSerialNoValueFromMobileHome()
        {
            IClaimInfoDoc claimInfo = _estData.Estimate.ClaimInfo;
            string serialNo;
            if (claimInfo.UseNewFloodFormUI)
                serialNo = claimInfo.PreliminaryRpt.Building.SerialNo;
            else
                serialNo = claimInfo.MobileHomeWorksheet.SerialNum;
            return serialNo;
        }

        #endregion

        #endregion

        #region Temporary Classes

        /// <summary>
        /// Answers the four first-appurtenant questions from the Appr1 fields of the shared
        /// worksheet document. The outer GetValue routes here when the filter's next level is
        /// APPR_1.
        /// </summary>
        public class Appurtenant1
        {
            /// <summary>
            /// Same document reference as the outer class holds, passed in by its constructor.
            /// </summary>
            private IMobileHomeWorksheetDoc _mobileHomeWorksheetDoc;

            public Appurtenant1(IMobileHomeWorksheetDoc mobileHomeWorksheetDoc)
            {
                _mobileHomeWorksheetDoc = mobileHomeWorksheetDoc;
            }

            /// <summary>
            /// Returns OK with the boxed value for DEALER, VALUE, REPL_AVAIL or MAKE_OF_REPL, and
            /// NotFound otherwise; answer starts as null.
            /// </summary>
            public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
            {
                answer = null;

                ABStatus status = ABStatus.OK;

                // Repeats the outer check, so a direct call with an all-answers filter still
                // yields NotHandled.
                if (filter.Answer.AllAnswers)
                    return ABStatus.NotHandled;

                switch ((ABID)question.QuestionID)
                {
                    case ABID.DEALER:
                        answer = this.Dealer;
                        break;
                    case ABID.VALUE:
                        answer = this.Value;
                        break;
                    case ABID.REPL_AVAIL:
                        answer = this.ReplAvail;
                        break;
                    case ABID.MAKE_OF_REPL:
                        answer = this.MakeOfRepl;
                        break;
                    // Any other question, including the outer-level IDs, gives NotFound.
                    default:
                        status = ABStatus.NotFound;
                        break;
                }
                return status;
            }

            #region Properties

            public string Dealer
            {
                get { return _mobileHomeWorksheetDoc.Appr1Dealer; }
            }

            public double Value
            {
                get { return _mobileHomeWorksheetDoc.Appr1Value; }
            }

            public bool ReplAvail
            {
                get { return _mobileHomeWorksheetDoc.Appr1ReplAvail; }
            }

            public string MakeOfRepl
            {
                get { return _mobileHomeWorksheetDoc.Appr1MakeOfRepl; }
            }

            #endregion
        }

        /// <summary>
        /// Mirrors Appurtenant1 with the same question IDs but reads the Appr2 fields. The outer
        /// GetValue picks it for an APPR_2 next level.
        /// </summary>
        public class Appurtenant2
        {
            private IMobileHomeWorksheetDoc _mobileHomeWorksheetDoc;

            public Appurtenant2(IMobileHomeWorksheetDoc mobileHomeWorksheetDoc)
            {
                _mobileHomeWorksheetDoc = mobileHomeWorksheetDoc;
            }

            public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
            {
                answer = null;

                ABStatus status = ABStatus.OK;

                // Same early NotHandled return as in Appurtenant1, leaving answer null.
                if (filter.Answer.AllAnswers)
                    return ABStatus.NotHandled;

                switch ((ABID)question.QuestionID)
                {
                    case ABID.DEALER:
                        answer = this.Dealer;
                        break;
                    case ABID.VALUE:
                        answer = this.Value;
                        break;
                    case ABID.REPL_AVAIL:
                        answer = this.ReplAvail;
                        break;
                    case ABID.MAKE_OF_REPL:
                        answer = this.MakeOfRepl;
                        break;
                    // An unmatched question gives NotFound with the answer still null.
                    default:
                        status = ABStatus.NotFound;
                        break;
                }
                return status;
            }

            #region Properties

            public string Dealer
            {
                get { return _mobileHomeWorksheetDoc.Appr2Dealer; }
            }

            public double Value
            {
                get { return _mobileHomeWorksheetDoc.Appr2Value; }
            }

            public bool ReplAvail
            {
                get { return _mobileHomeWorksheetDoc.Appr2ReplAvail; }
            }

            public string MakeOfRepl
            {
                get { return _mobileHomeWorksheetDoc.Appr2MakeOfRepl; }
            }

            #endregion
        }

        #endregion
    }
}
