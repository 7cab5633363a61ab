/*
 * Builds flood claim report XML from an estimate's data and returns it as bytes for display or
 * upload. GenerateFloodReport picks one of four private builders by the requested report kind,
 * then serializes the built document's DOM; GetFloodXmlFileName maps the same kind to a fixed file
 * name. The final, preliminary and proof-of-loss builders fill a new outer document's inner part
 * with the claim number as assignment id and the fixed firm id, then add report-specific fields.
 * The advance builder returns a bare report document with neither id. The preliminary builder
 * totals every coverage and its additional coverages through DoSumCoverages and AddToSum.
 */
using System;
using Core.Data;
using Core.Sys;
using ScaledXML = Core.Sys.ScaledXML;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.DataReports
{
    /// <summary>
    /// Class with static methods that generate flood report xmls for ELBEREN.
    /// </summary>
    public class NFSfloodReports
    {
        /// <summary>
        /// Generates a flood report for display or sending to ELBEREN.
        /// </summary>
        public static byte[] GenerateFloodReport(EstData estData, FloodReportXmlToUpload xmlToUpload)
        {
            // Define the return doc.
            XactDoc doc = null;

            // Create the appropriate doc.
            switch (xmlToUpload)
            {
                case FloodReportXmlToUpload.Final:
                    doc = GenerateFinalFloodReport(estData);
                    break;
                case FloodReportXmlToUpload.Prelim:
                    doc = GeneratePreliminaryFloodReport(estData);
                    break;
                case FloodReportXmlToUpload.ProofOfLoss:
                    doc = GenerateProofOfLossFloodReport(estData);
                    break;
                case FloodReportXmlToUpload.Advance:
                    doc = GenerateAdvancePaymentRequestReport(estData);
                    break;
                // None and any unlisted kind produce no document, so callers get null rather than
                // an empty byte array.
                default:
                    return null;
            }

            // Create byte[] from xml doc.
            ScaledXML.Document estimateDom = doc.GetDOM();
            Byte[] fileData;
            estimateDom.Write(out fileData, false, true);
            return fileData;
        }

        /// <summary>
        /// Gives back the filename (e.g. 'FINAL.xml') for the assigned flood xml to upload.
        /// </summary>
        public static string GetFloodXmlFileName(FloodReportXmlToUpload xmlToUpload)
        {
            // None and any kind not matched in the switch both yield an empty string; only the
            // four report kinds get a name, e.g. ProofOfLoss gives PROOF_OF_LOSS.xml.
            if (xmlToUpload == FloodReportXmlToUpload.None)
            {
                return string.Empty;
            }

            string floodXmlFileName = "";
            switch (xmlToUpload)
            {
                case FloodReportXmlToUpload.Final:
                    floodXmlFileName = "FINAL.xml";
                    break;
                case FloodReportXmlToUpload.Prelim:
                    floodXmlFileName = "PRELIM.xml";
                    break;
                case FloodReportXmlToUpload.ProofOfLoss:
                    floodXmlFileName = "PROOF_OF_LOSS.xml";
                    break;
                case FloodReportXmlToUpload.Advance:
                    floodXmlFileName = "ADVANCE.xml";
                    break;
            }

            return floodXmlFileName;
        }

        /// <summary>
        /// Generate inner xml for the final flood report.
        /// </summary>
        private static XactDoc GenerateFinalFloodReport(EstData estData)
        {
            // The final report uses four coverage columns: building main, building appurtenant
            // unit, contents main and contents appurtenant unit. Each group of assignments below
            // copies the same property from all four columns into the matching fields.
            FinalRptDoc final = estData.ClaimInfo.FinalRpt;
            CovValueDoc mainBuilding = final.BldgMain;
            CovValueDoc unitBuilding = final.BldgUnit;
            CovValueDoc mainContents = final.CntsMain;
            CovValueDoc unitContents = final.CntsUnit;

            SubmitFinalReportOuterDoc outerDoc = new SubmitFinalReportOuterDoc();
            SubmitFinalReportInnerDoc innerDoc = outerDoc.SubmitFinalReportInner;

            innerDoc.AssignmentId = GetAssignmentId(estData);
            innerDoc.AdjustingFirmId = GetAdjustingFirmId();

            FinalReportDoc finalInner = innerDoc.FinalReport;

            // The report date is written as a hyphen-delimited year-month-day string, while
            // DateOfLoss further down is assigned without that conversion.
            finalInner.FinalReportDate = final.ReportDate.ToYearMonthDayStringHyphenDelimited();
            finalInner.AdjustingFileNumber = estData.Adm.FileNumber;
            finalInner.RcvPropertyValueBuildingMainAssn = mainBuilding.RCV;
            finalInner.RcvPropertyValueBuildingAppurtenantUnit = unitBuilding.RCV;
            finalInner.RcvPropertyValueContentsMainAssn = mainContents.RCV;
            finalInner.RcvPropertyValueContentsAppurtenantUnit = unitContents.RCV;
            finalInner.AcvPropertyValueBuildingMainAssn = mainBuilding.ACV;
            finalInner.AcvPropertyValueBuildingAppurtenantUnit = unitBuilding.ACV;
            finalInner.AcvPropertyValueContentsMainAssn = mainContents.ACV;
            finalInner.AcvPropertyValueContentsAppurtenantUnit = unitContents.ACV;
            finalInner.RcvGrossLossBuildingMainAssn = mainBuilding.GrossLoss;
            finalInner.RcvGrossLossBuildingAppurtenantUnit = unitBuilding.GrossLoss;
            finalInner.RcvGrossLossContentsMainAssn = mainContents.GrossLoss;
            finalInner.RcvGrossLossContentsAppurtenantUnit = unitContents.GrossLoss;
            finalInner.AcvCoveredDamageBuildingMainAssn = mainBuilding.Damage;
            finalInner.AcvCoveredDamageBuildingAppurtenantUnit = unitBuilding.Damage;
            finalInner.AcvCoveredDamageContentsMainAssn = mainContents.Damage;
            finalInner.AcvCoveredDamageContentsAppurtenantUnit = unitContents.Damage;
            finalInner.RemovalProtectionBuildingMainAssn = mainBuilding.Removal;
            finalInner.RemovalProtectionBuildingAppurtenantUnit = unitBuilding.Removal;
            finalInner.RemovalProtectionContentsMainAssn = mainContents.Removal;
            finalInner.RemovalProtectionContentsAppurtenantUnit = unitContents.Removal;
            finalInner.AcvTotalLossBuildingMainAssn = mainBuilding.TotalLoss;
            finalInner.AcvTotalLossBuildingAppurtenantUnit = unitBuilding.TotalLoss;
            finalInner.AcvTotalLossContentsMainAssn = mainContents.TotalLoss;
            finalInner.AcvTotalLossContentsAppurtenantUnit = unitContents.TotalLoss;
            finalInner.LessSalvageBuildingMainAssn = mainBuilding.Salvage;
            finalInner.LessSalvageBuildingAppurtenantUnit = unitBuilding.Salvage;
            finalInner.LessSalvageContentsMainAssn = mainContents.Salvage;
            finalInner.LessSalvageContentsAppurtenantUnit = unitContents.Salvage;
            finalInner.LessDeductibleBuildingMainAssn = mainBuilding.Deductible;
            finalInner.LessDeductibleBuildingAppurtenantUnit = unitBuilding.Deductible;
            finalInner.LessDeductibleContentsMainAssn = mainContents.Deductible;
            finalInner.LessDeductibleContentsAppurtenantUnit = unitContents.Deductible;
            finalInner.ExcessOverLimitBuildingMainAssn = mainBuilding.Excess;
            finalInner.ExcessOverLimitBuildingAppurtenantUnit = unitBuilding.Excess;
            finalInner.ExcessOverLimitContentsMainAssn = mainContents.Excess;
            finalInner.ExcessOverLimitContentsAppurtenantUnit = unitContents.Excess;
            finalInner.AcvClaimPayableBuildingMainAssn = mainBuilding.ClaimPayable;
            finalInner.AcvClaimPayableBuildingAppurtenantUnit = unitBuilding.ClaimPayable;
            finalInner.AcvClaimPayableContentsMainAssn = mainContents.ClaimPayable;
            finalInner.AcvClaimPayableContentsAppurtenantUnit = unitContents.ClaimPayable;
            finalInner.DamageFromOtherCauseBuildingMainAssn = mainBuilding.FromOtherCause;
            finalInner.DamageFromOtherCauseBuildingAppurtenantUnit = unitBuilding.FromOtherCause;
            finalInner.DamageFromOtherCauseContentsMainAssn = mainContents.FromOtherCause;
            finalInner.DamageFromOtherCauseContentsAppurtenantUnit = unitContents.FromOtherCause;
            finalInner.RcClaim = final.RCClaim;

            finalInner.Insured1Name = estData.Client.Name;
            // The mortgagees arrive as one string; a null or empty value clears all four name
            // slots.
            string mortgageeNames = estData.Client.Mortgages.GetMortgageeList();
            if (string.IsNullOrEmpty(mortgageeNames))
            {
                finalInner.Mortgagee1Name = "";
                finalInner.Mortgagee2Name = "";
                finalInner.Mortgagee3Name = "";
                finalInner.Mortgagee4Name = "";
            }
            else
            {
                // Names are split on comma plus space and only the first four are kept. For
                // example, "A, B, C, D, E" fills slots one to four with A to D and drops E, while
                // "A, B" leaves slots three and four empty.
                string[] mortgageList = mortgageeNames.Split(new[] { ", " }, StringSplitOptions.None);
                finalInner.Mortgagee1Name = mortgageList[0];
                finalInner.Mortgagee2Name = mortgageList.Length > 1 ? mortgageList[1] : "";
                finalInner.Mortgagee3Name = mortgageList.Length > 2 ? mortgageList[2] : "";
                finalInner.Mortgagee4Name = mortgageList.Length > 3 ? mortgageList[3] : "";
            }

            finalInner.DateOfLoss = estData.Adm.DateOfLoss;
            YesNoNaEnum qualifiesForRcCoverage = final.QualifiesForRC;
            // The enum value is mapped to its stored code through the report's YesNoNa lookup; a
            // value absent from the lookup is written as the literal Unknown.
            finalInner.QualifiedForRcCoverage = final.YesNoNaList.ContainsKey(qualifiesForRcCoverage) ? final.YesNoNaList[qualifiesForRcCoverage].DBValue : "Unknown";

            return outerDoc;
        }

        /// <summary>
        /// Generate doc for the proof of loss flood report.
        /// </summary>
        private static XactDoc GenerateProofOfLossFloodReport(EstData estData)
        {
            SubmitProofOfLossReportOuterDoc outerDoc = new SubmitProofOfLossReportOuterDoc();
            SubmitProofOfLossReportInnerDoc innerDoc = outerDoc.SubmitProofOfLossReportInner;

            innerDoc.AssignmentId = GetAssignmentId(estData);
            innerDoc.AdjustingFirmId = GetAdjustingFirmId();

            // Beyond the ids, only the cause-of-loss code and description are filled; the
            // description goes in as the element's inner text.
            innerDoc.ProofOfLossFlood.CauseOfLoss = estData.Adm.CoverageLossInfo.TOL.Code;
            innerDoc.ProofOfLossFlood.CauseOfLossDescriptionDoc.SetInnerText(estData.Adm.CoverageLossInfo.TOL.CauseOfLossDoc.Desc);

            return outerDoc;
        }

        /// <summary>
        /// Generate doc for the advance payment request flood report.
        /// </summary>
        private static XactDoc GenerateAdvancePaymentRequestReport(EstData estData)
        {
            PreliminaryRptDoc prelim = estData.ClaimInfo.PreliminaryRpt;
            CovLossInfoDoc covLoss = estData.Adm.CoverageLossInfo;
            // Find first structural coverage.
            double buildingReserveAmount = 0.0;
            // Only the first structural coverage and the first contents coverage supply reserves,
            // and each reserve stays zero when that coverage is absent. Unlike the preliminary
            // report, other coverages are not summed.
            CoverageDoc buildingCoverage = covLoss.Coverages.GetFirstStructural();
            if (buildingCoverage != null)
            {
                buildingReserveAmount = buildingCoverage.ReserveAmount;
            }
            // Find first contents coverage.
            CoverageDoc contentsCoverage = covLoss.Coverages.GetFirstContents();
            double contentsReserveAmount = 0.0;
            if (contentsCoverage != null)
            {
                contentsReserveAmount = contentsCoverage.ReserveAmount;
            }

            // The report document is returned as is, without the outer and inner wrappers, and so
            // carries no assignment or firm id.
            AdvancePaymentRequestReportDoc apInner = new AdvancePaymentRequestReportDoc
                            {
                                BuildingAdvance = prelim.AdvancePayment.Building, 
                                ContentsAdvance = prelim.AdvancePayment.Contents, 
                                BuildingReserve = buildingReserveAmount, 
                                ContentsReserve = contentsReserveAmount
                            };

            return apInner;
        }

        /// <summary>
        /// Generate doc for the preliminary flood report.
        /// </summary>
        private static XactDoc GeneratePreliminaryFloodReport(EstData estData)
        {
            PreliminaryRptDoc prelim = estData.ClaimInfo.PreliminaryRpt;

            SubmitPreliminaryReportOuterDoc outerDoc = new SubmitPreliminaryReportOuterDoc();
            SubmitPreliminaryReportInnerDoc innerDoc = outerDoc.SubmitPreliminaryReportInner;

            innerDoc.AssignmentId = GetAssignmentId(estData);
            innerDoc.AdjustingFirmId = GetAdjustingFirmId();

            PreliminaryReportDoc preliminary = innerDoc.PreliminaryReport;

            preliminary.PreliminaryReportDate = prelim.ReportDate.ToYearMonthDayStringHyphenDelimited();
            preliminary.AdjustingFileNumber = estData.Adm.FileNumber;
            // The advance flag is written as the lowercase string true or false.
            preliminary.AdvanceRequested = prelim.AdvancePayment.Requested ? "true" : "false";
            preliminary.BuildingAdvance = prelim.AdvancePayment.Building;
            preliminary.ContentsAdvance = prelim.AdvancePayment.Contents;

            // Adds the reserve, limit and deductible of every coverage into the building and
            // contents totals of this newly created report.
            DoSumCoverages(estData, preliminary);

            preliminary.FirmDate = prelim.Building.FirmDate.ToYearMonthDayStringHyphenDelimited();
            preliminary.InsuredName = estData.Client.Name;
            // An occupancy value not found in the occupancy lookup is written as Unknown.
            preliminary.Occupancy = prelim.Building.OccupancyList.ContainsKey(prelim.Building.Occupancy) ? prelim.Building.OccupancyList[prelim.Building.Occupancy].DBValue : "Unknown";

            preliminary.PolicyStartDate = estData.Adm.CoverageLossInfo.PolicyStart.ToYearMonthDayStringHyphenDelimited();
            preliminary.PolicyExpireDate = estData.Adm.CoverageLossInfo.PolicyEnd.ToYearMonthDayStringHyphenDelimited();
            preliminary.LossDate = estData.Adm.DateOfLoss.ToYearMonthDayStringHyphenDelimited();
            
            // The address named Property is preferred, then the primary address. If there are no
            // addresses or neither lookup succeeds, the property address fields stay unset.
            AddressesDoc addrDoc = estData.Client.Addresses;
            if (addrDoc.Count > 0)
            {
                AddressDoc addr;
                if (addrDoc.Get("Property", out addr))
                {
                    SetAddressElements(preliminary, addr);
                }
                else if (addrDoc.GetPrimary(out addr))
                {
                    SetAddressElements(preliminary, addr);
                }
            }

            return outerDoc;
        }

        /// <summary>
        /// Gets the assignment id.  It is the claim number.
        /// </summary>
        private static string GetAssignmentId(EstData estData)
        {
            // The assignment id is the claim number from the coverage and loss info.
            return estData.Adm.CoverageLossInfo.Claim;
        }

        /// <summary>
        /// Gets the adjusting firm id.
        /// </summary>
        private static int GetAdjustingFirmId()
        {
            // Every report built here carries -1 as the adjusting firm id.
            return -1;
        }

        /// <summary>
        /// Copies one address into the report, joining all street lines with single spaces and
        /// using the postal code without formatting.
        /// </summary>
        private static void SetAddressElements(PreliminaryReportDoc prelimDoc, AddressDoc addr)
        {
            prelimDoc.PropertyAddress = addr.AllStreets(" ");
            prelimDoc.PropertyCity = addr.City;
            prelimDoc.PropertyState = addr.State;
            prelimDoc.PropertyPostalCode = addr.PostalUnformatted;
        }

        /// <summary>
        /// Walks each top-level coverage from GetFirst and GetNext and, for each one, the
        /// additional coverages linked to its ID, passing every coverage to AddToSum. For example,
        /// a building coverage reserving 10000 with one additional building coverage reserving 2000
        /// gives a BuildingReserve of 12000. With no coverages the totals are left untouched.
        /// </summary>
        private static void DoSumCoverages(EstData estData, PreliminaryReportDoc prelimDoc)
        {
            CoveragesDoc coveragesDoc = estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc coverageDoc;
            if (coveragesDoc.GetFirst(false, out coverageDoc))
            {
                CoverageDoc additionalCoverage = null;
                do
                {
                    AddToSum(prelimDoc, coverageDoc);
                    int id = coverageDoc.ID;
                    // Additional coverages are looked up by the parent's ID and iterated with that
                    // same ID, so each one is summed under its own parent.
                    if (coveragesDoc.GetFirstAdditionalCoverage(id, out additionalCoverage))
                    {
                        do
                        {
                            AddToSum(prelimDoc, additionalCoverage);
                        } while (coveragesDoc.GetNextAdditionalCoverage(id, ref additionalCoverage));
                    }
                }
                while (coveragesDoc.GetNext(false, ref coverageDoc));
            }
        }

        /// <summary>
        /// Contents coverages add to the contents totals, and Main and Unit coverages add to the
        /// building totals. Any other type is skipped and affects neither.
        /// </summary>
        private static void AddToSum(PreliminaryReportDoc prelimDoc, CoverageDoc coverage)
        {
            if (coverage.Type == CovBaseType.Contents)
            {
                prelimDoc.ContentsReserve += coverage.ReserveAmount;
                prelimDoc.ContentsCoverage += coverage.PolicyLimit;
                prelimDoc.ContentsDeductible += coverage.Deductible;
            }
            else if (coverage.Type == CovBaseType.Main || coverage.Type == CovBaseType.Unit)
            {
                prelimDoc.BuildingReserve += coverage.ReserveAmount;
                prelimDoc.BuildingCoverage += coverage.PolicyLimit;
                prelimDoc.BuildingDeductible += coverage.Deductible;
            }
        }
    }
}
