/*
 * Answers proof-of-loss questions on an actual-cash-value basis in four variants. ACVProofOfLossAB
 * answers a few document fields and passes other question IDs on to its base ProofOfLossAB. The
 * EVVEZO and general variants hand their own document to that base, answer their own IDs first,
 * and call the base GetValue for the rest. ACVProofOfLossCombinedAB stands alone: it computes
 * repair, depreciation, loss, net claim and deductible from the estimate's coverages on every
 * read, and takes only its flags, amounts and comments from the combined document. In the general
 * variant, a filter chain of more than one pair is sent to a POLAmountsAB that is created on first
 * use.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.ProofOfLossAB
{
    /// <summary>
    /// Answers BLDG_VAL, BLANKET, BLANKET_AMT, CONTENTS and COVERAGE from the ACV document. Every
    /// other ID goes to ProofOfLossAB.GetValue.
    /// </summary>
    public class ACVProofOfLossAB : ProofOfLossAB
    {
        /// <summary>
        /// The same document the base constructor receives, kept here under its ACV-specific
        /// interface.
        /// </summary>
        IAcvProofOfLossDoc _acvProofOfLoss;

        public ACVProofOfLossAB(EstDataBase estData, IAcvProofOfLossDoc acvProofOfLoss)
            : base(estData, acvProofOfLoss)
        {
            _acvProofOfLoss = acvProofOfLoss;
        }

        /// <summary>
        /// Because this is an override, the subclasses below put their own cases first and call
        /// this one, which in turn falls back to the base.
        /// </summary>
        public override ABStatus GetValue(ABID question, out object answer)
        {
            switch (question)
            {
                case ABID.BLDG_VAL:
                    answer = BuildingVal; 
                    return ABStatus.OK;
                case ABID.BLANKET:
                    answer = Blanket;
                    return ABStatus.OK;
                case ABID.BLANKET_AMT:
                    answer = BlanketAmount;
                    return ABStatus.OK;
                case ABID.CONTENTS:
                    answer = Contents;
                    return ABStatus.OK;
                case ABID.COVERAGE:
                    answer = Coverage;
                    return ABStatus.OK;
            }
            return base.GetValue(question, out answer);
        }


        public double BuildingVal
        {
            get
            {
                return _acvProofOfLoss.BuildingAmount;
            }
        }

        public bool Blanket
        {
            get
            {
                return _acvProofOfLoss.Blanket;
            }
        }

        public double BlanketAmount
        {
            get
            {
                return _acvProofOfLoss.BlanketAmount;

            }
        }

        public double Contents
        {
            get
            {
                return _acvProofOfLoss.ContentsAmount;
            }
        }

        public double Coverage
        {
            get
            {
                // Comes from the GetCoverageAmt() extension on the document, not from a stored
                // field.
                return _acvProofOfLoss.GetCoverageAmt();
            }
        }

     }

    /// <summary>
    /// Unlike the classes derived from ProofOfLossAB, this one takes its money figures from the
    /// estimate's coverage lookups rather than from a document. It uses the combined document only
    /// for the building and blanket flags, the partial proof, the blanket amount and the comments.
    /// </summary>
    public class ACVProofOfLossCombinedAB : IAnswerBase
    {
        EstDataBase _estData;

        ICombinedACV_POL _combinedACV_POL;

        public ACVProofOfLossCombinedAB(EstDataBase estData, ICombinedACV_POL combinedACV_POL)
        {
            _estData = estData;
            _combinedACV_POL = combinedACV_POL;
        }

        /// <summary>
        /// Returns true with an answer for each listed ID. For any other ID it returns false and
        /// sets answer to null, and the filter overload turns that result into an ABStatus.
        /// </summary>
        public bool GetValue(ABID question, out object answer)
        {
            switch (question)
            {
                case ABID.BLDG_ACV:
                    answer = BuildingACV;
                    return true;
                case ABID.CONTENTS_ACV:
                    answer = ContentsACV;
                    return true;
                case ABID.ACV:
                    answer = ACV;
                    return true;
                case ABID.REPAIR:
                    answer = Repair;
                    return true;
                case ABID.DEPREC:
                    answer = Depreciation;
                    return true;
                case ABID.LOSS:
                    answer = Loss;
                    return true;
                case ABID.DEDUCT:
                    answer = Deduct;
                    return true;
                case ABID.NET_CLAIM:
                    answer = NetClaim;
                    return true;
                case ABID.BUILDING:
                    answer = Building;
                    return true;
                case ABID.BLANKET:
                    answer = Blanket;
                    return true;
                case ABID.BLANKET_AMT:
                    answer = BlanketAMT;
                    return true;
                case ABID.PART_PROOF:
                    answer = PartialProof;
                    return true;
                case ABID.PART_AMT:
                    answer = PartialAmount;
                    return true;
                case ABID.COMMENTS:
                    answer = Comments;
                    return true;
                case ABID.COVERAGE:
                    answer = Coverage;
                    return true;
            }

            answer = null;
            return false;
        }


        /// <summary>
        /// Answers only a single-pair chain whose ID the bool overload handles. All other cases
        /// return NotHandled with a null answer.
        /// </summary>
        public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer)
        {
            answer = null;
            // not dealing with all filtering just yet so pass - Code Pertinent:CHCK-8
            if (filter.Answer.AllAnswers) return ABStatus.NotHandled;

            // are we at the end of the list, we don't have any filtering
            if (filter.Next == null && GetValue((ABID)question.QuestionID, out answer))
            {
                    return ABStatus.OK;
            }
            return ABStatus.NotHandled;
        }
    

        /// <summary>
        /// This flag comes from the estimate's ClaimInfo.ProofOfLoss.ACVProofOfLoss, not from
        /// _combinedACV_POL. It decides whether other structures count in the building figures and
        /// in Coverage.
        /// </summary>
        bool IncludeOtherStructure
        {
            get
            {
                return _estData.Estimate.ClaimInfo.ProofOfLoss.ACVProofOfLoss.IncludeOtherStructure;
            }
        }

        /// <summary>
        /// True for a FEMA flood estimate. It is passed to every repair, depreciation and claim
        /// lookup below, but not to the ACV valuations.
        /// </summary>
        bool IncludeRemovalProtection
        {
            get
            {
                return _estData.Estimate.Info.IsFemaFlood();
            }
        }

        public double BuildingACV
        {
            get
            {
                // The building ACV takes the other-structure flag, while the contents ACV lookup
                // takes no flag at all.
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVValuation(IncludeOtherStructure);
            }
        }

        public double ContentsACV
        {
            get
            {
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstContentsACVValuation();
            }
        }

        
        public double ACV
        {
            get
            {
                // The sum of the two valuations, for example building 120000 plus contents 30000
                // gives 150000. Each read queries the coverages again.
                return BuildingACV + ContentsACV;
            }

        }

        public double Repair
        {
            get
            {
                return BuildingRepair + ContentsRepair;
            }
        }

        public double BuildingRepair
        {
            get
            {
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructuralRCL(IncludeOtherStructure, IncludeRemovalProtection);
            }
        }

        public double ContentsRepair
        {
            get
            {
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstContentsRCL(IncludeRemovalProtection);
            }
        }


        public double Depreciation
        {
            get
            {
                return BuildingDepreciation + ContentsDepreciation;
            }
        }

        public double BuildingDepreciation
        {
            get
            {
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructuralBetterment(IncludeOtherStructure, IncludeRemovalProtection);
            }
        }

        public double ContentsDepreciation
        {
            get
            {
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstContentsBetterment(IncludeRemovalProtection);
            }
        }
        
        public double Loss
        {
            get
            {
                // For example, Repair 10000 minus Depreciation 2000 gives Loss 8000. Unlike the
                // general variant, this value is not kept from going below zero.
                return Repair - Depreciation;
            }
        }

        public double BuildingLoss
        {
            get
            {
                return BuildingRepair - BuildingDepreciation;
            }
        }

        public double ContentsLoss
        {
            get
            {
                return ContentsRepair - ContentsDepreciation;
            }
        }

        public double Deduct
        {
            get
            {
                // The deductible is worked backward from the claim rather than read from a
                // document. With Loss 8000 and NetClaim 7000, Deduct is 1000. Each read evaluates
                // every repair, depreciation and claim lookup again.
                return Loss - NetClaim;
            }
        }

        public double BuildingDeduct
        {
            get
            {
                return BuildingLoss - BuildingNetClaim;
            }
        }

        public double ContentsDeuct
        {
            get
            {
                return ContentsLoss - ContentsNetClaim;
            }
        }

        public double NetClaim
        {
            get
            {
                return BuildingNetClaim + ContentsNetClaim;
            }
        }

        public double BuildingNetClaim
        {
            get
            {
                // The third argument is fixed at false for every call made here.
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVClaim(IncludeOtherStructure, IncludeRemovalProtection, false);
            }
        }

        public double ContentsNetClaim
        {
            get
            {
                return _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstContentsACVClaim(IncludeRemovalProtection);
            }
        }

        
        /// <summary>
        /// The flags, amounts and comments from here on are read straight from the combined
        /// document.
        /// </summary>
        public bool Building
        {
            get
            {
                return _combinedACV_POL.Building;
            }
        }

        
        public bool Blanket
        {
            get
            {
                return _combinedACV_POL.Blanket;
            }
        }

        public double BlanketAMT
        {
            get
            {
                return _combinedACV_POL.BlanketAmount;
            }

        }

        public bool PartialProof
        {
            get
            {
                return _combinedACV_POL.PartialProof;
            }
        }


        public double PartialAmount
        {
            get
            {
                return _combinedACV_POL.PartialProofAmount;
            }
        }


        public string Comments
        {
            get
            {
                return _combinedACV_POL.Comments;
            }
        }

        public double Coverage
        {
            get
            {
                // When blanket coverage is set, the blanket amount is returned no matter what
                // IncludeOtherStructure says.
                if (_combinedACV_POL.Blanket)
                {
                    return _combinedACV_POL.BlanketAmount;
                }

                // The additional amount counts only when both flags are true. For example,
                // IncludeOtherStructure true with AddlAmtInsurance false gives false.
                bool includeAddlAmt = IncludeOtherStructure && _estData.Estimate.ClaimInfo.ProofOfLoss.ACVProofOfLoss.AddlAmtInsurance;
                return FloodFormUtils.GetTotalInsuranceAmt(_estData, includeAddlAmt);
            }
        }

        public double BuildingCoverage
        {
            get
            {
                // Unlike Coverage, this property does not check the blanket flag first.
                bool includeAddlAmt = IncludeOtherStructure && _estData.Estimate.ClaimInfo.ProofOfLoss.ACVProofOfLoss.AddlAmtInsurance;
                return FloodFormUtils.GetBuildingInsuranceAmt(_estData, includeAddlAmt);
            }
        }
        
        public double ContentsCoverage
        {
            get
            {
                return FloodFormUtils.GetContentsInsuranceAmt(_estData);
            }
        }

    }

    /// <summary>
    /// EVVEZO variant. Its values come from the EVVEZO document fields rather than from the estimate's
    /// coverages.
    /// </summary>
    public class EvvezoACVProofOfLossAB : ACVProofOfLossAB, IAnswerBase
    {
        /// <summary>
        /// The same object that the constructor passes to the base as its ACV document.
        /// </summary>
        IEvvezoACVProofOfLossDoc _evvezoACVProofOfLossdoc;

        /// <summary>
        /// The EVVEZO document is also handed to the base as its ACV document, so base answers such
        /// as BLDG_VAL and COVERAGE read the same object.
        /// </summary>
        public EvvezoACVProofOfLossAB(EstDataBase estData)
            : base(estData, estData.Estimate.ClaimInfo.EvvezoACVProofOfLoss) // I have to pass evvezoACVProofOfLoss as acvProofOfLoss to the base, but I reset _evvezoACVProofOfLossdoc too.
        {
            // _estData here is the field inherited from the base, set from the same estData the
            // constructor received.
            _evvezoACVProofOfLossdoc = _estData.Estimate.ClaimInfo.EvvezoACVProofOfLoss;
        }

        /// <summary>
        /// These cases take their values from the EVVEZO document. Any other ID goes to
        /// ACVProofOfLossAB.GetValue, then to ProofOfLossAB.
        /// </summary>
        public override ABStatus GetValue(ABID question, out object answer)
        {
            switch (question)
            {
                case ABID.ACV:   
                    answer = ACV;
                    return ABStatus.OK;
                case ABID.LOSS:
                    answer = Loss;
                    return ABStatus.OK;
                case ABID.AMOUNT:
                    answer = Amount;
                    return ABStatus.OK;
                case ABID.BLDG_ACV:
                    answer = BuildingACV;
                    return ABStatus.OK;
                case ABID.CONTENTS_ACV:
                    answer = ContentsACV;
                    return ABStatus.OK;
                case ABID.LOSS_TYPE:
                    answer = LossType;
                    return ABStatus.OK;
                case ABID.DEDUCT:
                    answer = Deduct;
                    return ABStatus.OK;
                case ABID.DEPREC:
                    answer = Depreciation;
                    return ABStatus.OK;
                case ABID.NET_CLAIM:
                    answer = NetClaim;
                    return ABStatus.OK;
                case ABID.REPAIR:
                    answer = Repair;
                    return ABStatus.OK;
            }

            return base.GetValue(question, out answer);
        }

        /// <summary>
        /// Unlike the other filter overloads in this file, this one has no AllAnswers check. A
        /// single-pair chain returns whatever status the ABID overload gives.
        /// </summary>
        public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer)
        {
            answer = null;

            // are we at the end of the list, we don't have any filtering
            if (filter.Next == null)
            {
                return this.GetValue((ABID)question.QuestionID, out answer);
            }
            return ABStatus.NotHandled;
        }

        public double ACV
        {
            get
            {
                return _evvezoACVProofOfLossdoc.GetAllPropertyAcv();
            }
        }

        public double Loss
        {
            get
            {
                return _evvezoACVProofOfLossdoc.GetAcvLoss();
            }
        }

        public double Amount
        {
            get
            {
                // With blanket set this returns BlanketAmount. Otherwise it is the sum, for
                // example building 50000 plus contents 20000 gives 70000.
                return _evvezoACVProofOfLossdoc.Blanket ? _evvezoACVProofOfLossdoc.BlanketAmount : BuildingAmount + ContentsAmount;
            }
        }

        public double BuildingAmount
        {
            get
            {
                return _evvezoACVProofOfLossdoc.BuildingAmount;
            }
        }

        public double ContentsAmount
        {
            get
            {
                return _evvezoACVProofOfLossdoc.ContentsAmount;
            }
        }

        public double BuildingACV
        {
            get
            {
                return _evvezoACVProofOfLossdoc.BuildingACV;
            }
        }

        public double ContentsACV
        {
            get
            {
                return _evvezoACVProofOfLossdoc.ContentsACV;
            }
        }

        public string LossType
        {
            get
            {
                return _evvezoACVProofOfLossdoc.LossType;
            }
        }

        public double Deduct
        {
            get
            {
                return _evvezoACVProofOfLossdoc.Deductibles;
            }
        }

        public double Depreciation
        {
            get
            {
                return _evvezoACVProofOfLossdoc.Depreciation;
            }
        }


        public double NetClaim
        {
            get
            {
                // GetNetAmtClaimed, GetAcvLoss and GetAllPropertyAcv are computed by calls on the
                // document, while the other values here are read as stored fields.
                return _evvezoACVProofOfLossdoc.GetNetAmtClaimed();
            }

        }

        public double Repair
        {
            get
            {
                return _evvezoACVProofOfLossdoc.RepairCost;
            }
        }
    }

    /// <summary>
    /// The general variant adds the time of loss, partial proof fields and per-section drill-down
    /// for ACV, depreciation and repair cost. Any other ID falls back to ACVProofOfLossAB.
    /// </summary>
    public class GenACVProofOfLossAB : ACVProofOfLossAB, IAnswerBase
    {
        IGenACVProofOfLossDoc _genACVProofOfLossdoc;

        public GenACVProofOfLossAB(EstDataBase estData)
            : base(estData, estData.Estimate.ClaimInfo.GenACVProofOfLoss) // I have to pass genACVProofOfLoss as acvProofOfLoss to the base, but I reset _genACVProofOfLossdoc too.
        {
            _genACVProofOfLossdoc = _estData.Estimate.ClaimInfo.GenACVProofOfLoss;
        }

        /// <summary>
        /// These cases win over the same IDs in the base. Because the method is an override, the
        /// base's COVERAGE case and the others there stay reachable only through the base.GetValue
        /// call at the end.
        /// </summary>
        public override ABStatus GetValue(ABID question, out object answer)
        {
            switch (question)
            {
                case ABID.TIME_LOSS:
                    answer = TimeLoss;
                    return ABStatus.OK;
                case ABID.HOURS:
                    answer = Hours;
                    return ABStatus.OK;
                case ABID.AM_OR_PM:
                    answer = AMOrPM;
                    return ABStatus.OK;
                case ABID.BLDG_ACV:
                    answer = BuildingACV;
                    return ABStatus.OK;
                case ABID.CONTENTS_ACV:
                    answer = ContentsACV;
                    return ABStatus.OK;
                case ABID.ACV:
                    answer = ACV;
                    return ABStatus.OK;
                case ABID.REPAIR:
                    answer = Repair;
                    return ABStatus.OK;
                case ABID.DEPREC:
                    answer = Depreciation;
                    return ABStatus.OK;
                case ABID.LOSS:
                    answer = Loss;
                    return ABStatus.OK;
                case ABID.DEDUCT:
                    answer = Deduct;
                    return ABStatus.OK;
                case ABID.NET_CLAIM:
                    answer = NetClaim;
                    return ABStatus.OK;
                case ABID.PART_PROOF:
                    answer = PartialProof;
                    return ABStatus.OK;
                case ABID.PART_AMT:
                    answer = PartialAmount;
                    return ABStatus.OK;
            }

            return base.GetValue(question, out answer);
        }

        public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer)
        {
            answer = null;

            // not dealing with all filtering just yet so pass - Code Pertinent:CHCK-8
            if (filter.Answer.AllAnswers) return ABStatus.NotHandled;


            // In a longer chain, the next pair's question chooses the amounts object. That object
            // gets next rather than filter, so it reads the chain from its own position onward.
            ABSymbolTree3Doc.ABPair next = filter.Next;
            if (next == null)
            {
                return this.GetValue((ABID)question.QuestionID, out answer);
            }

            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.ACV:                
                    return ACVDetail.GetValue(next, question, out answer);

                case ABID.DEPREC:
                    return POLAmountsDepreciation.GetValue(next, question, out answer);

                case ABID.REPAIR:
                    return POlAmountsRepairCost.GetValue(next, question, out answer);
            }

            // A next pair whose ID is not ACV, DEPREC or REPAIR ends with NotHandled and a null
            // answer.
            return ABStatus.NotHandled;
        }

        POLAmountsAB POlAmountsRepairCost
        {
            get
            {
                // Created on first access with ?? and stored, so later filtered questions reuse
                // the same POLAmountsAB. The two properties below follow the same pattern.
                return _polAmountsRepairCost ?? (_polAmountsRepairCost = new POLAmountsAB(_estData, _genACVProofOfLossdoc.RepairCost));
            }
        }
        POLAmountsAB _polAmountsRepairCost;

        POLAmountsAB POLAmountsDepreciation
        {
            get
            {
                return _polAmountsDepreciation ?? (_polAmountsDepreciation = new POLAmountsAB(_estData, _genACVProofOfLossdoc.Depreciation));
            }
        }
        POLAmountsAB _polAmountsDepreciation;


        POLAmountsAB ACVDetail
        {
            get
            {
                return _polAmountsACV ?? (_polAmountsACV = new POLAmountsAB(_estData, _genACVProofOfLossdoc.ACV));
            }
        }
        POLAmountsAB _polAmountsACV;

        public string TimeLoss
        {
            get
            {
                // All three time answers are derived from the estimate's DateOfLoss. This one
                // gives its short time text, and the next two use DateTimeExt helpers for the hour
                // and the AM or PM part.
                return _estData.Estimate.Adm.DateOfLoss.ToShortTimeString();
            }
        }

        public string Hours
        {
            get
            {
                return DateTimeExt.GetHourTextFromInt(_estData.Estimate.Adm.DateOfLoss);
            }
        }

        public string AMOrPM
        {
            get
            {
                return DateTimeExt.GetAMPMTextFromDate(_estData.Estimate.Adm.DateOfLoss);
            }
        }

        public double BuildingACV
        {
            get
            {
                return _genACVProofOfLossdoc.ACV.Building;
            }
        }

        public double ContentsACV
        {
            get
            {
                return _genACVProofOfLossdoc.ACV.Contents;
            }
        }


        public double ACV
        {
            get
            {
                // The totals for ACV, repair cost, depreciation and deductible come from GetTotal
                // with the Blanket flag. The Building and Contents parts are read directly,
                // without that flag.
                return _genACVProofOfLossdoc.ACV.GetTotal(_genACVProofOfLossdoc.Blanket);
            }

        }

        public double Repair
        {
            get
            {
                return _genACVProofOfLossdoc.RepairCost.GetTotal(_genACVProofOfLossdoc.Blanket);
            }
        }

        public double ContentsRepair
        {
            get
            {
                return _genACVProofOfLossdoc.RepairCost.Contents;
            }
        }

        public double BuildingRepair
        {
            get
            {
                return _genACVProofOfLossdoc.RepairCost.Building;
            }
        }

        public double Depreciation
        {
            get
            {
                return _genACVProofOfLossdoc.Depreciation.GetTotal(_genACVProofOfLossdoc.Blanket);
            }
        }

        public double ContentsDepreciation
        {
            get
            {
                return _genACVProofOfLossdoc.Depreciation.Contents;
            }
        }

        public double BuildingDepreciation
        {
            get
            {
                return _genACVProofOfLossdoc.Depreciation.Building;
            }
        }

        public double Loss
        {
            get
            {
                // A negative total is kept at zero. For example, Repair 3000 with Depreciation
                // 3500 gives −500, so Loss returns 0. BuildingLoss and ContentsLoss have no such
                // floor.
                double lossTotal = Repair - Depreciation;

                if (lossTotal > 0)
                {
                    return lossTotal;
                }

                return 0;
            }
        }

        public double BuildingLoss
        {
            get
            {
                return BuildingRepair - BuildingDepreciation;
            }
        }

        public double ContentsLoss
        {
            get
            {
                return ContentsRepair - ContentsDepreciation;
            }
        }

        public double Deduct
        {
            get
            {
                return _genACVProofOfLossdoc.Deductible.GetTotal(_genACVProofOfLossdoc.Blanket);
            }
        }

        public double ContentsDeduct
        {
            get
            {
                return _genACVProofOfLossdoc.Deductible.Contents;
            }
        }

        public double BuildingDeduct
        {
            get
            {
                return _genACVProofOfLossdoc.Deductible.Building;
            }
        }

        public double NetClaim
        {
            get
            {
                // Loss minus Deduct goes to KeepInRange with 0.0 as the low bound and
                // GetCoverageAmt() as the high bound. For Loss 8000 and Deduct 1000, the value
                // passed in is 7000.
                return SysMath.KeepInRange(Loss - Deduct, 0.0, _genACVProofOfLossdoc.GetCoverageAmt());
            }

        }

        public double NetClaimBuilding
        {
            get
            {
                // The building net claim is bounded by BuildingAmount and the contents net claim
                // by ContentsAmount, each with 0.0 as the low bound.
                return SysMath.KeepInRange(BuildingLoss - BuildingDeduct, 0.0, _genACVProofOfLossdoc.BuildingAmount);
            }
        }

        public double NetClaimContents
        {
            get
            {
                return SysMath.KeepInRange(ContentsLoss - ContentsDeduct, 0.0, _genACVProofOfLossdoc.ContentsAmount);
            }
        }
    }
}
