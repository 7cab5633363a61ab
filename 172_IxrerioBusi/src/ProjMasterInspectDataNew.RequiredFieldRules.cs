/*
 * Inspection rules of ProjMasterInspectDataNew that check an estimate and append Violation objects
 * to a list the caller passes in. Each Inspect method first asks ShouldRun for its rule name and
 * gets help and description overrides plus the doNotShow and hideBypassField flags. It skips the
 * rule when ShouldRun is false and doNotShow is also false; otherwise it passes those values on to
 * SetViolation. Contents rules collect offending estimate item ids, while required-field rules
 * turn a RequiredField into a RequiredInputStatus through GetRequiredInputStatus and its check
 * helpers. The Async rules run oncomplete on every path, after any violation is added inside the
 * status callback, so the list is complete only once it fires. Several rules write the shared
 * TempViolation field, and the static date and time checks compare entered values with the
 * computer clock across time zones.
 */
using System;
using Core.Sys;
using Core.Interface.ITables;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.IDatabase;
using System.Linq;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.Monetary;
using Core.Busi.SmartObjects;
using Core.Data.ContentsScope;
using Ixrerio.Data.InspRes;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Busi
{
    public partial class ProjMasterInspectDataNew
    {
        /// <summary>
        /// The XactNet numbers these rules pass to SetViolation; no part of the tree holds them. The contents
        /// rules take 1001 to 1007, the range LogContentsSublimit (sublimits: 1003 to 1007) and LogResolution
        /// (contents: 1001 to 1007) test, the sublimits in the order ContentsCodes lists them and the quantity
        /// rule first (its editor is ContentsQtyUnitCost). The others are 0, the number of a violation that has none.
        /// </summary>
        private enum PhraseId
        {
            InsMsgContentsLargeQuantityDescrFmt = 1001,
            InsMsgContentsSublimitFirearmsDescrFmt = 1003,
            InsMsgContentsSublimitJewelryDescrFmt = 1004,
            InsMsgContentsSublimitMoneyDescrFmt = 1005,
            InsMsgContentsSublimitDocumentsDescrFmt = 1006,
            InsMsgContentsSublimitPropertyDescrFmt = 1007,
            /// <summary>
            /// Five members share the value 0, so once cast to int for SetViolation they cannot be
            /// told apart, and Enum.ToString on a 0 value may return any of these names.
            /// </summary>
            InsMsgAdjusterSignatureMissing = 0,
            InsMsgCheckPointPriceListDescr = 0,
            InsMsgChecklistTextDescrFmt = 0,
            InsMsgFactorAndTypeOfLossDescrFmt = 0,
            InsMsgPriceListDescrFmt = 0,
        }

        #region Public Methods

        #region Specific Inspectors Methods

        /// <summary>
        /// Flags the project's type of loss when it is absent from the list stored in the rule's
        /// RuleRelatedString setting and at least one coverage has a nonzero Factor. At most one
        /// violation is added, and its MiscStorage carries the display text of the type of loss.
        /// Nothing is reported when coverages are not available, when the setting is null or empty,
        /// or when there are no coverages.
        /// </summary>
        private void InspectFactorAndTypeOfLoss([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (!_estData.Xm8State.IsAvailable(AvailableEnum.Coverages))
            {
                return;
            }

            ProjAmounts amts;
            ProjAccumUtils.CalculateProjAmounts(_estData, ProjAmountsIgnore.IgnoreAll, out amts);
            // ShouldRun false with doNotShow true does not return here, so the rule still runs and
            // SetViolation receives doNotShow as true.
            if (!ShouldRun(Inspect_Factor_And_Type_Of_Loss, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField))
            {
                if (!doNotShow)
                {
                    return;
                }
            }

            var projTypeOfLoss = _estData.Adm.CoverageLossInfo.TOLCode;
            
            var inspectTypeOfLossString = InspectionSettings.GetStringValue(Inspect_Factor_And_Type_Of_Loss, InspSettingsEnum.RuleRelatedString);
            // A null or empty setting turns the rule off: with no exempt list nothing is reported,
            // whatever the coverages hold.
            if (string.IsNullOrEmpty(inspectTypeOfLossString))
                return;

            // RemoveEmptyEntries drops empty pieces between adjacent separators, but pieces are
            // not trimmed, so a code written with surrounding spaces does not match. List.Contains
            // uses ordinal, case-sensitive string equality.
            var tolsForInspection = new List<string>(inspectTypeOfLossString.Split(Util.COMMA, StringSplitOptions.RemoveEmptyEntries));

            // Types of loss listed in the setting are exempt; the rule reports only codes outside
            // the list.
            if (tolsForInspection.Contains(projTypeOfLoss))
                return;

            var coverages = _estData.Adm.CoverageLossInfo.Coverages;
            if (coverages.Count == 0)
                return;

            // GetFirst and GetNext walk the coverages, and the loop stops at the first coverage
            // whose Factor is not exactly 0. This is a plain != test, so even a tiny nonzero value
            // counts.
            if (coverages.GetFirst(true, out var cov))
            {
                do
                {
                    if (cov.Factor != 0)
                    {
                        TempViolation = SetViolation(grp,
                            Inspect_Factor_And_Type_Of_Loss,
                            (int)PhraseId.InsMsgFactorAndTypeOfLossDescrFmt,
                            0.0,
                            "",
                            ViolationEditor.FactorAndTypeOfLoss,
                            helpStringOverride, descStringOverride, doNotShow, hideBypassField);
                        
                        // The stored TOLDesc and the TOL code go to the translator, and its result
                        // becomes the text shown with the violation.
                        var tolDescFromDb = _estData.Adm.CoverageLossInfo.TOLDesc;
                        TempViolation.MiscStorage =
                            _estData.Xm8State.Translator.TOLDescToDisplay(projTypeOfLoss, tolDescFromDb);
                        violations.Add(TempViolation);
                        // Returning here keeps the rule to one violation even when several
                        // coverages have a nonzero Factor.
                        return;
                    }
                }
                while (coverages.GetNext(true, ref cov));
            }
        }

        /// <summary>
        /// Builds the large-quantity exception table on the first call by handing the
        /// pipe-separated category and selector codes below to ContentsSublimitsCodes. Its
        /// CatSelCodes dictionary is kept in _contentsLargeQuantityExceptionList, so later calls
        /// return that same dictionary. This includes the call made for each item in
        /// InspectContentsLargeQuantity.
        /// </summary>
        [NotNull]
        private Dictionary<string, List<string>> GetContentsLLargeQuantityExceptionList()
        {
            if (_contentsLargeQuantityExceptionList == null)
            {
                var exclusions = new ContentsSublimitsCodes(
                    "BGE|BMP|CAP|CAS GC|CAS MON|CAS SEC|" +
                    "CCE CFIL|CCE MEM4|CCE MEM7|CCE MEMCD|CDC|CEL|CGN|CHF|CLH|CLM|" +
                    "CMP CABL|CMP GAME|CMP INKC|CMP SFTW|CMP SOFTWR|" +
                    "CPS|CUP|CWH|" +
                    "DOC PSPRT|DOC VDOC|" +
                    "ELC AVCB|ELC AVCD|ELC AVCS|ELC EACM|ELC EAHD|ELC HDPH|ELC RCBC|ELC RECM|" +
                    "FCC|FRN BKCS|FRN CHAR|FRN CHKITC|FRN STOOL|" +
                    "GUN AMBP|GUN AMHG|GUN AMRF|GUN AMSG|GUN FACC|GUN KNIV|" +
                    "HDF CBWC|HDF CBWS|HDF CBWV|HDF CCS|HDF CCUP|HDF CCUS|HDF CDRI|HDF CDRS|HDF CFBA|" +
                    "HDF CFCS|HDF CFPD|HDF CFPDS|HDF CFPLS|HDF CFPS|HDF CFPSL|HDF CFSPS|HDF CFTCP|HDF CMUG|" +
                    "HDF CPLD|HDF CPLS|HDF FFD|HDF FFS|HDF FFST|" +
                    "HDF FFSV|HDF FKB|HDF FLSS|HDF FLTWR|HDF FPS|HDF FSB|HDF FSS|HDF FST|HDF FSTE|HDF SDC|HDF SPLT|" +
                    "HDF STRY|HLT MEDS|HOB|" +
                    "HSW ALBM|HSW ARTP|HSW BOWLV|HSW BSKT|HSW CDOS|HSW CNDL|HSW CNDLH|HSW DECOR|HSW DECPRDT|HSW DRAP|" +
                    "HSW FIGU|HSW FRME|HSW HNG|HSW JWLS|HSW LSTBN|HSW ORNA|HSW PFLO|HSW PRNT|HSW SPELIT|HSW VASE|HSW WDEC|HSW WST|" +
                    "JWL ANKLETS|JWL BRD|JWL BRF|JWL BRG|JWL BRGM|JWL BRSS|JWL CHRM|" +
                    "JWL EACZ|JWL EAD|JWL EAF|JWL EAG|JWL EAGM|JWL EARRING|JWL EASS|" +
                    "JWL MSC|JWL NEC|JWL NECF|JWL NECG|JWL NECP|JWL NECS|JWL PBCB|JWL PBCC|JWL PBCP|JWL PND|" +
                    "JWL RND|JWL RNF|JWL RNG|JWL RNGM|JWL RNSS|JWL STNE|JWL USER|JWL WATCHES|JWL WTST|JWL WTWR|" +
                    "KCW BAKW|KCW BWBD|KCW BWCS|KCW BWLF|KCW BWMX|KCW BWSH|KCW CNSR|KCW CWPO|KCW KLAD|KCW KNF|" +
                    "KCW KSMC|KCW KSPA|KCW KTON|KCW KTRV|KCW MIKW|KCW UTNS|" +
                    "LGP CHP|LGP GRGL|LGP HNDS|LGP HNDT|LGP OLNL|LGP PLTR|" +
                    "LIN BDSE|LIN BEDDING|LIN BLKT|LIN BTHLIN|LIN CHRP|LIN CMF|LIN LNPH|LIN LNPM|LIN PIL|LIN PILC|" +
                    "LIN QILT|LIN RUGA|LIN RUGBR|LIN SHSF|LIN SHSK|LIN SHSQ|LIN SHST|LIN TBLL|LIN TOPPERS|LIN TOWELS|" +
                    "LIN TWLB|LIN TWLC|LIN TWLH|LIN TWLK|LIN TWLW|" +
                    "LUG BAFN|LUG BAKPK|LUG BAPUR|LUG DUFF|LUG HOBO|LUG UMBR|LUG UPRIG|LUG WLTS|" +
                    "MMM|" +
                    "OFS BNDR|OFS FOLD|OFS MARK|OFS PAPR|OFS PEN|OFS SCISR|OFS TAPE|PCB CSMT|PCB PCLG|PER|PET PTDA|PET RSTR|" +
                    "SPG ARCH|SPG BBAT|SPG BBGV|SPG BOCA|SPG CEFC|SPG CEWB|SPG FISHING|SPG FLSH|SPG FRCF|SPG FRD|SPG FRDC|" +
                    "SPG FREL|SPG FTBL|SPG FTLJ|SPG GFBL|SPG LJFV|SPG LURES|SPG SLBG|TMP TARP|TOL CHPA|TOL CIRS|" +
                    "TOL CMP|TOL EC|TOL HMRM|TOL HNDNOPW|TOL PAINT|TOL PLII|TOL PNTR|TOL SDSI|TOL SOCI|TOL SWTB|TOL WRC|TOL WRCS|" +
                    "TOY ACTF|TOY BLLG|TOY DLBR|TOY DLFG|TOY DOLLS|TOY GAMES|TOY GMAC|TOY GMBD|TOY GMCG|TOY GMDV|" +
                    "TOY MDLKT|TOY PZLE|TOY STFD|TOY VAWI|TOY VGAM|TOY VGDS|TOY VGGA|TOY VGGC|TOY VGPP|TOY VGPS|" +
                    "TOY VGPT|TOY VGWI|TOY VGXB|TOY VGXT|TOY VHCT|TOY VIDGAME||");
                // Only the CatSelCodes dictionary is kept; the ContentsSublimitsCodes object
                // itself is not stored.
                _contentsLargeQuantityExceptionList = exclusions.CatSelCodes;
            }
            return _contentsLargeQuantityExceptionList;
        }
        /// <summary>
        /// Reports contents line items with a quantity of 10 or more as one violation listing all
        /// of them, leaving out items whose category and selector are in the exception table.
        /// Example: a contents item with Qty 12 whose code is not in the table becomes an offending
        /// item, while one with Qty 9 does not. The violation is added only when it holds at least
        /// one item.
        /// </summary>
        private void InspectContentsLargeQuantity([NotNull] GroupingDoc grp, List<string> rules, 
            List<Violation> violations)
        {
            if (!ShouldRun(Contents_Large_Quantity, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField))
            {
                if (!doNotShow)
                {
                    return;
                }
            }

            // The violation is created before the items are scanned and stored in TempViolation.
            // When nothing offends it is simply not added, though TempViolation still refers to
            // it.
            TempViolation = SetViolation(grp,
                Contents_Large_Quantity,
                (int)(PhraseId.InsMsgContentsLargeQuantityDescrFmt),
                0.0,
                "",
                ViolationEditor.ContentsQtyUnitCost, helpStringOverride, descStringOverride, doNotShow, hideBypassField);
            
            // CompareDoubles(item.Qty, 10.0) >= 0 makes 10 itself inclusive; non-contents items
            // are never examined.
            foreach (EstItem item in EstimateItemList.Where(item => item.IsContents && SysMath.CompareDoubles(item.Qty, 10.0) >= 0 && !CatSelIsInAuditRule(item.Cat, item.Sel, GetContentsLLargeQuantityExceptionList(), false)))
            {
                // Offending items are recorded by Id, in EstimateItemList order.
                TempViolation.AddOffendingItem(item.Id);
            }

            if (TempViolation.OffendingItems.Count > 0)
            {
                violations.Add(TempViolation);
            }
        }
        /// <summary>
        /// Each sublimit rule has the same shape: the ShouldRun gate, then InspectContentsSublimit
        /// with the rule name, its phrase number, the ContentsCodes list for its category, the
        /// overrides and the violations list. Here the category is Firearms, with phrase 1003.
        /// </summary>
        private void InspectContentsSublimitFirearms([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (!ShouldRun(Contents_Sublimits_Firearms, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField))
            {
                if (!doNotShow)
                {
                    return;
                }
            }

            InspectContentsSublimit(grp,
                Contents_Sublimits_Firearms,
                (int)(PhraseId.InsMsgContentsSublimitFirearmsDescrFmt),
                ContentsCodes.Firearms,helpStringOverride, descStringOverride, doNotShow, violations,hideBypassField);
        }
        /// <summary>
        /// Same gate and hand-off as the firearms rule, with the Jewelry codes and phrase 1004.
        /// </summary>
        private void InspectContentsSublimitJewelry([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {

            if (!ShouldRun(Contents_Sublimits_Jewelry, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField))
            {
                if (!doNotShow)
                {
                    return;
                }
            }
            InspectContentsSublimit(grp,
                Contents_Sublimits_Jewelry,
                (int)(PhraseId.InsMsgContentsSublimitJewelryDescrFmt),
                ContentsCodes.Jewelry, helpStringOverride, descStringOverride, doNotShow, violations, hideBypassField);
        }
        /// <summary>
        /// Same gate and hand-off, with the Money codes and phrase 1005.
        /// </summary>
        private void InspectContentsSublimitMoney([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (!ShouldRun(Contents_Sublimits_Money, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField))
            {
                if (!doNotShow)
                {
                    return;
                }
            }
            InspectContentsSublimit(grp,
                Contents_Sublimits_Money,
                (int)(PhraseId.InsMsgContentsSublimitMoneyDescrFmt),
                ContentsCodes.Money, helpStringOverride, descStringOverride, doNotShow, violations, hideBypassField);
        }
        /// <summary>
        /// Same gate and hand-off, with the Documents codes and phrase 1006.
        /// </summary>
        private void InspectContentsSublimitDocuments([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (!ShouldRun(Contents_Sublimits_Documents, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField))
            {
                if (!doNotShow)//ShouldRun=false and doNotShow==false
                {
                    return;
                }
            }
            InspectContentsSublimit(grp,
                Contents_Sublimits_Documents,
                (int)(PhraseId.InsMsgContentsSublimitDocumentsDescrFmt),
                ContentsCodes.Documents, helpStringOverride, descStringOverride, doNotShow, violations, hideBypassField);
        }
        /// <summary>
        /// Same gate and hand-off under the Contents_Sublimits_Business_Property rule, with the
        /// Property codes and phrase 1007.
        /// </summary>
        private void InspectContentsSublimitProperty([NotNull] GroupingDoc grp, List<string> rules, List<Violation> violations)
        {
            if (!ShouldRun(Contents_Sublimits_Business_Property, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField))
            {
                if (!doNotShow)
                {
                    return;
                }
            }
            InspectContentsSublimit(grp,
                Contents_Sublimits_Business_Property,
                (int)(PhraseId.InsMsgContentsSublimitPropertyDescrFmt),
                ContentsCodes.Property, helpStringOverride, descStringOverride, doNotShow, violations, hideBypassField);
        }

        /// <summary>
        /// Generic rule for one required field: the caller supplies the rule name, phrase number,
        /// field, editor and the editor tab to open. With femaFloodOnly set it applies only to
        /// FemaFlood projects. A non-OK status from GetRequiredInputStatus becomes a violation
        /// carrying a RequiredFieldStatus; this method uses a local violation rather than
        /// TempViolation.
        /// </summary>
        private void InspectRequiredField([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations, 
            bool femaFloodOnly, string ruleName, int ruleId, RequiredField field, ViolationEditor violationEditor, int selectedTabIndex = 0)
        {
            if (femaFloodOnly && _estData.Info.ProjType != ProjectType.FemaFlood)
            {
                return;
            }

            bool shouldRun = ShouldRun(ruleName, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField);
            // ShouldRun false with doNotShow true still falls through, so the field is checked and
            // any violation is built with doNotShow passed on.
            if (!shouldRun && !doNotShow) 
            {
                return;
            }
            // The field is recorded for the profile's required-field list before its status is
            // checked, so it is listed even when it passes. This happens only when ShouldRun
            // itself is true, not when the rule continues only because doNotShow is set.
            if (shouldRun && ShouldGenerateRequiredFieldList)
                AddRequiredFieldForProfile(ruleName, violationEditor);
            
            RequiredInputStatus fieldStatus = GetRequiredInputStatus(field);
            // OK means the field passed, so no violation is added.
            if (fieldStatus == RequiredInputStatus.OK)
            {
                return;
            }

            // Amount 0.0 and an empty string are passed as in the other rules. The
            // RequiredFieldStatus carries the field and its failed status to the violation.
            var violation = SetViolation(grp, ruleName, ruleId, 0.0, "", violationEditor, helpStringOverride, descStringOverride, doNotShow, hideBypassField, new RequiredFieldStatus(field, fieldStatus));
            // Passes the caller's tab index (0 when not given) on to the editor control.
            violation.SelectedTabIndexOnEditorControl = selectedTabIndex;
            violations.Add(violation);
        }

        /// <summary>
        /// The status of one required field, from the check written for it. The date checks also give the date's
        /// name, which SetViolation sets again through SetRequiredFieldStatusName. Fields the tree has no check
        /// for (the other flood form fields, rooms affected, printed on-site, overhead and profit, reserve to
        /// advance) and the fields inspected by their own asynchronous rules (price lists, checklist, signature)
        /// are OK here.
        /// </summary>
        private RequiredInputStatus GetRequiredInputStatus(RequiredField field)
        {
            // adm is read once for the projected dates, onsite answers and construction questions
            // below.
            AdmDoc adm = _estData.Adm;
            switch (field)
            {
                case RequiredField.ADM_FIRST_NAME: return CheckAdminFirstName();
                case RequiredField.ADM_ADDRESS: return CheckAdminAddress();
                case RequiredField.ADM_PHONE: return CheckAdminPhone();
                case RequiredField.ADM_EMAIL: return CheckAdminEmail();
                // The date checks also output a name through out, which is discarded here.
                case RequiredField.ADM_DATE_CONTENTS_COMPLETED: return CheckAdminDateContentsCompleted(field, out _);
                case RequiredField.ADM_DATE_CONTACTED: return CheckAdminDateContacted(field, out _);
                case RequiredField.ADM_DATE_OF_LOSS: return CheckAdminDateOfLoss(field, out _);
                case RequiredField.ADM_DATE_RECEIVED: return CheckAdminDateRecieved(field, out _);
                case RequiredField.ADM_DATE_ASSIGNED: return CheckAdminDateAssigned(field, out _);
                case RequiredField.ADM_DATE_INSPECTED: return CheckAdminDateInspected(field, out _);
                case RequiredField.ADM_DATE_ENTERED: return CheckAdminDateEntered(field, out _);
                // Both projected dates use CheckAdminProjectRanges, with the checked date first
                // and the other date second. The bool is true for the start date and false for the
                // completion date.
                case RequiredField.ADM_DATE_PROJECTED_START: return CheckAdminProjectRanges(field, adm.DateProjectedStart, adm.DateProjectedComplete, true, out _);
                case RequiredField.ADM_DATE_PROJECTED_COMPLETE: return CheckAdminProjectRanges(field, adm.DateProjectedComplete, adm.DateProjectedStart, false, out _);
                // Each onsite answer is checked together with the availability flag for its
                // control.
                case RequiredField.ADM_ONSITE: return OnsiteCheck(AvailableEnum.OnsiteCheckbox, adm.OnsiteAnswered);
                case RequiredField.ADM_ESTIMATED_ONSITE: return OnsiteCheck(AvailableEnum.EstimatedOnsiteCheckbox, adm.EstimatedOnsiteAnswered);
                case RequiredField.ADM_ONSITE_PAYMENT: return OnsiteCheck(AvailableEnum.RecommendedPaymentAmount, adm.OnsitePaymentAnswered);
                case RequiredField.ADM_CLAIM_REP: return CheckAdminClaimRep();
                case RequiredField.ADM_ESTIMATOR: return CheckAdminEstimator();
                case RequiredField.ADM_REFERENCE: return CheckAdminReference();
                case RequiredField.ADM_CONTRACTOR: return CheckAdminContractor();
                case RequiredField.ADM_AGENCY: return CheckAdminAgency();
                case RequiredField.LOSS_INFO_CLAIM_NUM: return CheckLossInfoClaimNum();
                case RequiredField.LOSS_INFO_POLICY_NUM: return CheckLossInfoPolicyNum();
                case RequiredField.LOSS_INFO_POLICY_DATES: return CheckPolicyDates();
                case RequiredField.LOSS_INFO_TOL: return CheckLossInfoTol();
                case RequiredField.LOSS_INFO_COL: return CheckLossInfoCol();
                case RequiredField.LOSS_INFO_CATASTROPHE: return CheckLossInfoCatastrophe();
                case RequiredField.LOSS_INFO_AFO: return CheckLossInfoAFO();
                case RequiredField.LOSS_INFO_ADJ_FILE_NO: return CheckAdjusterFileNumber();
                case RequiredField.ADM_WATER_LOSS_CAT: return CheckAdminWaterLossCat();
                case RequiredField.LOSS_INFO_WATER_CLASS: return CheckWaterClass();
                case RequiredField.ADM_DENIAL_NOTES: return CheckAdminDenialNotes();
                case RequiredField.ADM_DENIAL_OPTION: return CheckAdminDenialOption();
                case RequiredField.PRM_ACT_SELECT: return CheckPRMActSelect();
                case RequiredField.ADM_TYPE_OF_EST: return CheckAdminTypeOfEstimate();
                case RequiredField.PRM_LIMIT: return CheckCoverageAndLimits();
                case RequiredField.MANAGEMENT_INFORMATION_REVIEW: return CheckManagementInformationReview();
                // The two construction questions are required to be answered (see RequiredField).
                case RequiredField.ADM_30_WORKING_DAYS: return CheckWorkingDays(!adm.GreaterThan30WorkingDaysAnswered);
                // The 500 person-days question is checked the same way: CheckWorkingDays gets true
                // when the question is unanswered.
                case RequiredField.ADM_500_PERSON_DAYS: return CheckWorkingDays(!adm.GreaterThan500PersonDaysAnswered);
                case RequiredField.APP_REFERENCE:
                case RequiredField.APP_CLAIM_VALIDITY:
                case RequiredField.APP_METHOD_OF_SETTLEMENT:
                case RequiredField.APP_TEST_FOR_ASBESTOS_REQUIRED:
                case RequiredField.APP_INSPECTION_TYPE:
                    // All five appraisal fields go to one check on the appraisal form, which gets
                    // the field and the IsAvailable method as a delegate.
                    return IsAppraisalValid(_estData.AppraisalFormDoc, field, _estData.Xm8State.IsAvailable);
                case RequiredField.ADM_ROOF_REPLACEMENT: return CheckAdminRoofReplacement();
                case RequiredField.FLD_RISK_PILES_PIERS_WALLS: return CheckFoundation(_estData.ClaimInfo.PreliminaryRpt.Foundation);
                case RequiredField.FLD_RISK_EXTERIOR_WALL_STRUCTURE: return CheckExteriorStructure(_estData.ClaimInfo.PreliminaryRpt.ExteriorStructure);
                case RequiredField.FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT: return CheckWallSurface(_estData.ClaimInfo.PreliminaryRpt.ExteriorWalls);
                case RequiredField.FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING: return CheckGeneralAndTempConditionOfFlooding(_estData.ClaimInfo.PreliminaryRpt);
                case RequiredField.FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING: return CheckWaterInfoDates(_estData.ClaimInfo.PreliminaryRpt.Origin);
                case RequiredField.FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION: return CheckWaterHeightOrWaveAction(_estData.ClaimInfo.PreliminaryRpt.Origin);
                case RequiredField.FLD_PARTIAL_AMOUNT_CLAIMED: return CheckPartialAmountClaimed();
                case RequiredField.FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE: return CheckBuildingAndContentsCoverage();
                // The four adjuster fields share CheckAdjusterInfo, which receives the field to
                // tell them apart.
                case RequiredField.ADJUSTING_COMPANY:
                case RequiredField.ADJUSTER_ADDRESS:
                case RequiredField.ADJUSTER_PHONE_NUMBER:
                case RequiredField.ADJUSTER_FCN_NUMBER:
                    return CheckAdjusterInfo(field);
                // Preliminary and final reports use the same date-of-report check, each on its own
                // ReportDate.
                case RequiredField.PRELIM_RPT_DATE_OF_REPORT: return CheckDateOfReport(_estData.ClaimInfo.PreliminaryRpt.ReportDate);
                case RequiredField.FINAL_RPT_DATE_OF_REPORT: return CheckDateOfReport(_estData.ClaimInfo.FinalRpt.ReportDate);
                case RequiredField.ADM_MORTGAGEE: return CheckMortgagee();
                case RequiredField.ADM_LOSS_PAYEE: return CheckLossPayee();
                case RequiredField.LOSS_RECAP_BLDG_OR_PERSONAL_PROP: return CheckLossRecapBldgOrPersonalProp();
                case RequiredField.FLD_HOME_ADDRESS: return CheckHomeAddressAdvancePaymentReport();
                case RequiredField.FLD_PROPERTY_ADDRESS: return CheckPropertyAddressAdvancePaymentReport();
                case RequiredField.FLD_TYPE_OF_PROPERTY_INVOLVED: return CheckTypeOfPropertyInvolved();
                case RequiredField.RCV_ACV_DETACHED: return CheckRcvAcvDetached();
                case RequiredField.RCV_ACV_BUILDING: return CheckRcvAcvBuilding();
                case RequiredField.RCV_ACV_PERSONAL_PROPERTY: return CheckRcvAcvPersonalProperty();
                case RequiredField.ADVANCE_TO_RESERVE: return CheckAdvanceToReserve();
                default: return RequiredInputStatus.OK;
            }
        }

        /// <summary>
        /// Checks the estimate's price list against _priceList asynchronously. When the rule is
        /// skipped oncomplete runs at once; otherwise it runs inside the status callback after any
        /// violation is added, so callers must wait for oncomplete before reading violations.
        /// </summary>
        private void InspectPrmPriceListAsync([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations, Action oncomplete)
        {
            bool shouldRun = ShouldRun(INSPECT_PRM_PRICE_LIST, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField);
            if (!shouldRun && !doNotShow)
            {
                // oncomplete must run on this skip path too, or whoever waits on it is never
                // notified.
                SysAction.RunAction(oncomplete);
                return;
            }

            // The callback may run after this method returns, and it writes TempViolation, which
            // the other rules also use.
            CheckPriceListAsync(_estData.Prm.PriceList, _priceList, status =>
            {
                if (status == RequiredInputStatus.OK)
                {
                    SysAction.RunAction(oncomplete);
                    return;
                }

                // The status goes into a RequiredFieldStatus for PRM_PRICE_LIST, and the violation
                // opens the ParamPricing editor.
                TempViolation = SetViolation(grp, INSPECT_PRM_PRICE_LIST, (int)PhraseId.InsMsgPriceListDescrFmt, 0.0, "",
                    ViolationEditor.ParamPricing, helpStringOverride, descStringOverride, doNotShow, hideBypassField,
                    new RequiredFieldStatus(RequiredField.PRM_PRICE_LIST, status));

                violations.Add(TempViolation);
                SysAction.RunAction(oncomplete);
            });
        }

        /// <summary>
        /// Same flow as the price list rule, but for the check-point price list. It runs only when
        /// Info.IsAsgn is true; otherwise it completes at once.
        /// </summary>
        private void InspectPrmChkPriceListAsync([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations, Action oncomplete)
        {
            if (!_estData.Info.IsAsgn)
            {
                SysAction.RunAction(oncomplete);
                return;
            }

            bool shouldRun = ShouldRun(INSPECT_PRM_CHK_PRICE_LIST, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField);
            if (!shouldRun && !doNotShow)
            {
                SysAction.RunAction(oncomplete);
                return;
            }

            // The check-point list from the estimate parameters is compared with the one _edpl
            // holds, and a non-OK status is reported as PRM_CHK_PRICE_LIST.
            CheckPriceListAsync(_estData.Prm.CheckPointPriceList, _edpl.CheckPointPL, status =>
            {
                if (status == RequiredInputStatus.OK)
                {
                    SysAction.RunAction(oncomplete);
                    return;
                }

                TempViolation = SetViolation(grp, INSPECT_PRM_CHK_PRICE_LIST, (int)PhraseId.InsMsgCheckPointPriceListDescr, 0.0, "",
                    ViolationEditor.ParamPricing, helpStringOverride, descStringOverride, doNotShow, hideBypassField,
                    new RequiredFieldStatus(RequiredField.PRM_CHK_PRICE_LIST, status));

                violations.Add(TempViolation);
                SysAction.RunAction(oncomplete);
            });
        }

        /// <summary>
        /// Same flow for the checklist: CheckCheckListAsync reports a status, and a non-OK one
        /// becomes a CHECKLIST violation that opens the Checklist editor.
        /// </summary>
        private void InspectChecklistAsync([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations, Action oncomplete)
        {
            bool shouldRun = ShouldRun(INSPECT_CHECKLIST, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField);
            if (!shouldRun && !doNotShow)
            {
                SysAction.RunAction(oncomplete);
                return;
            }

            CheckCheckListAsync(status =>
            {
                if (status == RequiredInputStatus.OK)
                {
                    SysAction.RunAction(oncomplete);
                    return;
                }

                TempViolation = SetViolation(grp, INSPECT_CHECKLIST, (int)PhraseId.InsMsgChecklistTextDescrFmt, 0.0, "",
                    ViolationEditor.Checklist, helpStringOverride, descStringOverride, doNotShow, hideBypassField,
                    new RequiredFieldStatus(RequiredField.CHECKLIST, status));

                violations.Add(TempViolation);
                SysAction.RunAction(oncomplete);
            });
        }
        /// <summary>
        /// Runs only on FemaFlood projects, and only when rules is null or names this rule. A
        /// non-OK status from the signature check becomes an ADJUSTER_SIGNATURE violation that
        /// opens the SignatureCapture editor.
        /// </summary>
        private void InspectAdjustorSignatureAsync([NotNull] GroupingDoc grp, List<string> rules, 
            [NotNull] List<Violation> violations, Action oncomplete)
        {
            // Don't run this rule for estimates, unless it's being explicitly to validate, as in ValidateFloodEstimate()
            if (_estData.Info.ProjType != ProjectType.FemaFlood) 
            {
                SysAction.RunAction(oncomplete);
                return;
            }

            // ValidateFloodEstimate() will pass this rule, for validation work.  If so, we want to run the rule.
            if (rules != null && !rules.Contains(INSPECT_ADJUSTER_SIGNATURE))
            {
                SysAction.RunAction(oncomplete);
                return;
            }

            // A null rules list passes the gate above and leaves the decision to ShouldRun.
            bool shouldRun = ShouldRun(INSPECT_ADJUSTER_SIGNATURE, rules, out var helpStringOverride, out var descStringOverride, out var doNotShow,
                out var hideBypassField);
            // _validatingSignature lets the check run even when ShouldRun is false and doNotShow
            // is not set.
            if (!shouldRun && !doNotShow && !_validatingSignature)
            {
                SysAction.RunAction(oncomplete);
                return;
            }

            CheckAdjusterSignatureAsync(status =>
            {
                if (status == RequiredInputStatus.OK)
                {
                    SysAction.RunAction(oncomplete);
                    return;
                }

                TempViolation = SetViolation(grp, INSPECT_ADJUSTER_SIGNATURE, (int)PhraseId.InsMsgAdjusterSignatureMissing, 0.0, "",
                    ViolationEditor.SignatureCapture, helpStringOverride, descStringOverride, doNotShow, hideBypassField,
                    new RequiredFieldStatus(RequiredField.ADJUSTER_SIGNATURE, status));

                violations.Add(TempViolation);
                SysAction.RunAction(oncomplete);
            });
        }

        #endregion Specific Inspectors Methods

        /// <summary>
        /// True when _dates holds an entry whose Type is the DateType for field, found by a linear
        /// scan. For fields with no date mapping FieldToDate gives DateType.None, so the result
        /// then depends on whether any entry has that type.
        /// </summary>
        private bool IsDateShowing(RequiredField field)
        {
            var dt = FieldToDate(field);
            int count = _dates.Count;
            for (int i = 0; i < count; i++)
            {
                if (dt != _dates[i].Type)
                    continue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the nine admin date fields to their DateType; every other field gives
        /// DateType.None.
        /// </summary>
        private static DateType FieldToDate(RequiredField field)
        {
            switch (field)
            {
                case RequiredField.ADM_DATE_ASSIGNED:
                    return DateType.DateAssigned;
                case RequiredField.ADM_DATE_CONTACTED:
                    return DateType.DateContacted;
                case RequiredField.ADM_DATE_ENTERED:
                    return DateType.DateEntered;
                case RequiredField.ADM_DATE_INSPECTED:
                    return DateType.DateInspected;
                case RequiredField.ADM_DATE_OF_LOSS:
                    return DateType.DateOfLoss;
                case RequiredField.ADM_DATE_RECEIVED:
                    return DateType.DateReceived;
                case RequiredField.ADM_DATE_CONTENTS_COMPLETED:
                    return DateType.DateContentsCompleted;
                case RequiredField.ADM_DATE_PROJECTED_COMPLETE:
                    return DateType.DateProjectedComplete;
                case RequiredField.ADM_DATE_PROJECTED_START:
                    return DateType.DateProjectedStart;
                default:
                    return DateType.None;
            }
        }

        //Check that the dates are valid with the estimates timezone
        public static RequiredInputStatus CheckValidDate([NotNull] XWDateTime dt, TimeSpan estimateUTCDiff)
        {
            //If dates are empty fill with noDate
            if (dt.IsEmpty)
                return RequiredInputStatus.EMPTY;

            //Current time
            DateTime computerTime = DateTime.Now;
            //Current computers timezone
            TimeSpan timeZone = TimeZone.CurrentTimeZone.GetUtcOffset(computerTime);
            //Difference between the computer timezone and the estimate timezone
            TimeSpan diffUTCTime = timeZone - estimateUTCDiff;

            //Adjust the estimate date to match the diffUTCTime 
            DateTime dateAdjusted = dt.Date.Add(diffUTCTime);
            //Current time set to the 23:59 to account for time zone differences
            DateTime datePlusDay = new DateTime(computerTime.Year, computerTime.Month, computerTime.Day, 23, 59, 59);
            //If the estimate date is greater than the current time plus 23:59 fill with Future Date
            if (dateAdjusted.Date > datePlusDay)
                return RequiredInputStatus.FUTURE_DATE;

            // Reached when the shifted date falls on today or earlier, since only its day is
            // compared with today at 23:59:59. Example: with the computer at UTC-5 and the
            // estimate at UTC-8, diffUTCTime is -5 - (-8) = +3 hours, so today at 22:00 becomes
            // tomorrow 01:00 and is FUTURE_DATE. With the zones reversed the shift is -3 hours, so
            // tomorrow at 01:00 becomes today 22:00 and passes.
            return RequiredInputStatus.OK;
        }

        //Check that the time is valid with the estimate zip file timezone (We need the difference between those two timezones so we can)
        //check if a time is valid in the timezone of the estimate zip, it also needs to be adjusted with the computer time. this way we know if the time is wrong for the current
        // person checking it.
        public static RequiredInputStatus CheckValidTime([NotNull] XWDateTime dt, TimeSpan zipUTCDiff, bool useDayLightSavings)
        {
            //If the time is exactly midnight then return that as an invalid time
            if (dt.Hour == 0 && dt.Minute == 0 && dt.Second == 0 && !dt.SavesTime)
                return RequiredInputStatus.TIME_EMPTY;

            //Current time on the computer
            DateTime dtCurComputer = DateTime.Now;
            //Create a time XWDateTime with the current time on the computer
            XWDateTime XWdtCurComputer = new XWDateTime(dtCurComputer.Year, dtCurComputer.Month, dtCurComputer.Day, dtCurComputer.Hour, dtCurComputer.Minute, dtCurComputer.Second, SaveFormat.DateTime);
            //This is the timezone that the computer is currently in.
            // Ex: (UTC - 5:00) Eastern Time (US & Canada) 
            TimeSpan timeZone = TimeZone.CurrentTimeZone.GetUtcOffset(dtCurComputer);

            //The time that the user entered needs to be adjusted from the zip file timezone to the computer time zone
            TimeSpan diffUTCTime = zipUTCDiff - timeZone;

            // The current time is shifted into the zip file's zone only when dt saves a time zone;
            // otherwise dt is compared with the unshifted computer time. The sign is the opposite
            // of CheckValidDate: zipUTCDiff minus the computer offset moves the current time, not
            // the entered value.
            if (dt.SavesTimeZone)
            {
                // Online builds add one hour when the computer's local zone is in daylight saving
                // time now. Other builds add it when the caller passes useDayLightSavings.
                if (BuildType.Online == BuildOnlineEnum.Online)
                {
                    if (TimeZoneInfo.Local.IsDaylightSavingTime(dtCurComputer))
                    {
                        diffUTCTime = diffUTCTime.Add(new TimeSpan(hours: 1, minutes: 0, seconds: 0));
                    }
                }
                else if (useDayLightSavings)
                {
                    diffUTCTime = diffUTCTime.Add(new TimeSpan(hours: 1, minutes: 0, seconds: 0));
                }

                // apply the diff between the time zones to get local time
                // AKA need to map from a to b to c. a -> b is one time zone diff. b -> c is another
                XWdtCurComputer = XWdtCurComputer.Add(diffUTCTime);
            }

            // Example: a zip zone of UTC-5 and a computer at UTC-8 showing 10:00 give diffUTCTime
            // +3 hours and a shifted now of 13:00, or 14:00 with the daylight hour. An entered
            // 12:30 then passes, and 13:30 is FUTURE_DATE.
            if (dt > XWdtCurComputer)
                return RequiredInputStatus.FUTURE_DATE;

            // A time of exactly 00:00:00 whose SavesTime is false never gets this far; it is
            // reported as TIME_EMPTY before any shifting.
            return RequiredInputStatus.OK;
        }
        
        /// <summary>
        /// Returns the inspection name of the first _dates entry whose Type matches the field's
        /// DateType. On FemaFlood projects the assigned date instead gets the resource string
        /// INS_ADM_DATE_EST_ASSIGNED.
        /// </summary>
        internal string GetDateName(RequiredField field)
        {
            // Bug 445675 - specify unique message for estimate programs - this is difference for validation support
            if (field == RequiredField.ADM_DATE_ASSIGNED && _estData.Info.ProjType == ProjectType.FemaFlood)
            {
                return RS.INS_ADM_DATE_EST_ASSIGNED;
            }

            var dt = FieldToDate(field);
            int count = _dates.Count;
            for (int i = 0; i < count; i++)
            {
                if (dt != _dates[i].Type)
                {
                    continue;
                }

                return _dates[i].InspectionName;
            }
            // Fields with no matching entry get an empty name.
            return "";
        }

        /// <summary>
        /// Maps the address check onto a status: INCOMPLETE_ADDRESS when neither the property nor the
        /// home address passes CheckAddress.
        /// </summary>
        RequiredInputStatus CheckAdminAddress()
        {
            bool addressDataGood = CheckAddresses();
            if (!addressDataGood)
                return RequiredInputStatus.INCOMPLETE_ADDRESS;
            return RequiredInputStatus.OK;
         
        }

        
        /// <summary>
        /// for all project type, check that their is an address set for the "Property" or "Home" identifier.
        /// Also checks to make sure that the address is good by checking that the street and city are at least filled in.
        /// </summary>
        /// <returns>Return true if the admin contact has an Address, false otherwise</returns>
        bool CheckAddresses()
        {
            // The "Property" address is checked first, and the "Home" address is examined only
            // when the property address is missing or fails CheckAddress. With no estimate data or
            // no address collection the result is false, so CheckAdminAddress reports
            // INCOMPLETE_ADDRESS.
            bool propertyAddressExists;
            bool homeAddressExists;
            if(_estData!= null && _estData.Client.Addresses != null)
            {
                AddressDoc propertyAddress;
                AddressDoc homeAddress;
                propertyAddressExists = _estData.Client.Addresses.Get("Property", out propertyAddress);
                homeAddressExists = _estData.Client.Addresses.Get("Home", out homeAddress);
                if (propertyAddressExists && propertyAddress != null)
                {
                    propertyAddressExists = CheckAddress(propertyAddress);
                }

                if (!propertyAddressExists)
                {
                    if (homeAddressExists && homeAddress != null)
                    {
                        homeAddressExists = CheckAddress(homeAddress);
                    }
                }

                // Either address passing is enough.
                if (propertyAddressExists)
                    return true;
                return homeAddressExists;
            }
            return false;    
        }

        /// <summary>
        /// When the estimate or address collection is null, this returns OK, so nothing is
        /// flagged.
        /// </summary>
        RequiredInputStatus CheckPropertyAddressAdvancePaymentReport()
        {

            // The output value of Get decides: a null "Property" entry gives EMPTY, and one
            // failing CheckAddress gives INCOMPLETE_ADDRESS.
            if (_estData != null && _estData.Client.Addresses != null)
            {
                AddressDoc propertyAddress;
                _estData.Client.Addresses.Get("Property", out propertyAddress);
                if (propertyAddress == null)
                    return RequiredInputStatus.EMPTY;
                if (!CheckAddress(propertyAddress))
                    return RequiredInputStatus.INCOMPLETE_ADDRESS;
            }

            return RequiredInputStatus.OK;
        }
        /// <summary>
        /// Mirrors the property check for the "Home" entry, with the same OK result when the
        /// estimate or the address collection is null.
        /// </summary>
        RequiredInputStatus CheckHomeAddressAdvancePaymentReport()
        {

            if (_estData != null && _estData.Client.Addresses != null)
            {
                AddressDoc homeAddress;
                _estData.Client.Addresses.Get("Home", out homeAddress);
                if (homeAddress == null)
                    return RequiredInputStatus.EMPTY;
                if (!CheckAddress(homeAddress))
                    return RequiredInputStatus.INCOMPLETE_ADDRESS;
            }

            return RequiredInputStatus.OK;
        }
        /// <summary>
        /// Any non-empty PropertyType on the replacement cost report passes, even one made only of
        /// spaces; null or "" gives EMPTY.
        /// </summary>
        RequiredInputStatus CheckTypeOfPropertyInvolved()
        {
            var type = _estData.ClaimInfo.ReplacementCostRpt.PropertyType;
            if (!string.IsNullOrEmpty(type))
                return RequiredInputStatus.OK;
            return RequiredInputStatus.EMPTY;
        }

        /// <summary>
        /// Reports INCOMPLETE only when the first other-structures coverage shows a loss and a
        /// recap value is missing. A loss means RCL above 0 or a positive DetachedGarage total from
        /// GetTotalLoss; missing means ValACV or ValRCV equal to 0 under CompareDoubles. Example:
        /// RCL 1200, ValRCV 5000 and ValACV 0 give INCOMPLETE, while RCL 0 and a total of 0 give OK
        /// whatever the values. Non-FemaFlood projects always pass.
        /// </summary>
        RequiredInputStatus CheckRcvAcvDetached()
        {
            // non-estimate programs do not have RCV/ACV values
            if (_estData.Info.ProjType != ProjectType.FemaFlood)
            {
                return RequiredInputStatus.OK;
            }

            CoverageDoc osCov = _estData.Adm.CoverageLossInfo.Coverages.GetFirstOtherStructures();
            LossDataDoc ld = osCov.LossRecapData;
            double rcv = ld.RCL;
            double taxAndOh = GetTotalLoss(osCov, FemaCoverageTypeEnum.DetachedGarage);
            // Negative amounts do not count as a loss, since both tests require a result above 0.
            bool containsLoss = (SysMath.CompareDoubles(rcv, 0.0) > 0 || SysMath.CompareDoubles(taxAndOh, 0.0) > 0);
            bool valuesMissing = SysMath.CompareDoubles(ld.ValACV, 0.0) == 0 || SysMath.CompareDoubles(ld.ValRCV, 0.0) == 0;

            // Passing when there is no loss, or when both values are set, leaves INCOMPLETE for
            // the one case of a loss with a missing value.
            if (!containsLoss || !valuesMissing)
            {
                return RequiredInputStatus.OK;
            }

            return RequiredInputStatus.INCOMPLETE;
        }

        /// <summary>
        /// Same test as the detached check, on the first structural coverage and the Building loss
        /// total.
        /// </summary>
        RequiredInputStatus CheckRcvAcvBuilding()
        {
            // non-estimate programs do not have RCV/ACV values
            if (_estData.Info.ProjType != ProjectType.FemaFlood)
            {
                return RequiredInputStatus.OK;
            }

            CoverageDoc bldgCov = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructural();
            LossDataDoc ld = bldgCov.LossRecapData;
            double rcv = ld.RCL;
            double taxAndOh = GetTotalLoss(bldgCov, FemaCoverageTypeEnum.Building);
            bool containsLoss = (SysMath.CompareDoubles(rcv, 0.0) > 0 || SysMath.CompareDoubles(taxAndOh, 0.0) > 0);
            bool valuesMissing = SysMath.CompareDoubles(ld.ValACV, 0.0) == 0 || SysMath.CompareDoubles(ld.ValRCV, 0.0) == 0;
            if (!containsLoss || !valuesMissing)
            {
                return RequiredInputStatus.OK;
            }

            return RequiredInputStatus.INCOMPLETE;
        }

        /// <summary>
        /// Same test again, on the first contents coverage and the PersonalProperty loss total.
        /// </summary>
        RequiredInputStatus CheckRcvAcvPersonalProperty()
        {
            // non-estimate programs do not have RCV/ACV values
            if (_estData.Info.ProjType != ProjectType.FemaFlood)
            {
                return RequiredInputStatus.OK;
            }

            CoverageDoc bldgCov = _estData.Adm.CoverageLossInfo.Coverages.GetFirstContents();
            LossDataDoc ld = bldgCov.LossRecapData;
            double rcv = ld.RCL;
            double taxAndOh = GetTotalLoss(bldgCov, FemaCoverageTypeEnum.PersonalProperty);
            bool containsLoss = (SysMath.CompareDoubles(rcv, 0.0) > 0 || SysMath.CompareDoubles(taxAndOh, 0.0) > 0);
            bool valuesMissing = SysMath.CompareDoubles(ld.ValACV, 0.0) == 0 || SysMath.CompareDoubles(ld.ValRCV, 0.0) == 0;

            if (!containsLoss || !valuesMissing)
            {
                return RequiredInputStatus.OK;
            }

            return RequiredInputStatus.INCOMPLETE;
        }

        #endregion
    }

}
