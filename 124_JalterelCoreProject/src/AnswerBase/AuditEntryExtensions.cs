/*
 * Turns one audit entry into display text. The extension method switches on the entry's type,
 * picks localized text from the resource strings and fills it with the entry's Note, From, To or
 * Extra fields. Some cases return finished text at once. Others set a base text and break to a
 * shared last step that appends the Note. Two private helpers carry the shared patterns: one picks
 * "set to" or "changed from" wording from which of To and From are empty, the other joins a text
 * and the note with a space. A third helper maps payment types for void entries. No state is kept
 * between calls.
 */
using System;
using System.Linq;

// ReSharper disable InconsistentNaming
// ReSharper disable IdentifierTypo

/* Interfaces used in this file */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;

using Jalterel;

namespace Jalterel.Core.Project.AnswerBase
{
    /// <summary>
    /// Extensions for audit entries that allow conversion into an audit entry displayable string
    /// </summary>
    public static class AuditEntryExtensions
    {
        /// <summary>
        /// Gets an audit extended note.
        /// </summary>
        /// <param name="auditEntry">The audit entry.</param>
        /// <param name="generalDataProvider">The general data.</param>
        /// <param name="profileCode">The profile code.</param>
        /// <returns>The extended note or empty string</returns>
        public static string GetAuditExtendedNote(this IAuditEntryDoc auditEntry, IGeneralDataProvider generalDataProvider, string profileCode, ITranslator translator)
        {
            // Every case that breaks instead of returning assigns this, including the default
            // case, so it is definitely assigned when control reaches the final append step.
            string noteResourceString;            
            switch (auditEntry.Type)
            {
                // Cases that only set noteResourceString and break end with the Note appended
                // after a space, e.g. Note "abc" gives the copied text, a space, then "abc".
                case AuditType.Copied:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_COPIED;
                    break;
                case AuditType.Saveas:
                    // Passes false for useNoteAsTo, so with an empty To the Save-as text is
                    // returned with the note appended rather than treated as the new value.
                    return CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.AUDIT_SAVEAS, ResourceStrings.Data.RS.GLOBAL_PROJ_NAME, ResourceStrings.Data.RS.GLOBAL_PROJ_NAME, false);
                case AuditType.Completed:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_COMPLETED;
                    break;
                case AuditType.NotCompleted:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_NOT_COMPLETED;
                    break;
                case AuditType.Reprice:
                    // The note goes into the formatter as its argument and is not appended again.
                    return ResourceStrings.Data.RS.AUDIT_REPRICE(auditEntry.Note);
                case AuditType.Pended:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_PENDED;
                    break;
                case AuditType.Uploaded:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_UPLOADED;
                    break;
                case AuditType.Save:
                    // Only the exact string "1" picks the "with change" wording; "0", an empty
                    // note or any other value gives the "without change" wording.
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_SAVE_W_CHANGE : ResourceStrings.Data.RS.AUDIT_SAVE_WO_CHANGE;
                case AuditType.Deductible:
                    {
                        // The same label serves all three wordings, so only the choice between
                        // appended note, "set to" and "changed from" varies.
                        string toString = CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.AUDIT_DEDUCTIBLE, ResourceStrings.Data.RS.AUDIT_DEDUCTIBLE, ResourceStrings.Data.RS.AUDIT_DEDUCTIBLE, false);
                        // Note must be non-null here because its Length is read. When it has text,
                        // the translator's coverage display form of the note is put in front,
                        // separated by one space.
                        if (auditEntry.Note.Length > 0)
                        {
                            string s = auditEntry.Note;
                            toString = string.Format("{0} {1}", translator.CoverageDescToDisplay(s), toString);
                        }
                        return toString;
                    }
                case AuditType.CovFactor:
                    {
                        // Same shape as the deductible case, using the factor label and the same
                        // coverage prefix from the note.
                        string toString = CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.PL_UI_FACTOR, ResourceStrings.Data.RS.PL_UI_FACTOR, ResourceStrings.Data.RS.PL_UI_FACTOR, false);
                        if (auditEntry.Note.Length > 0)
                        {
                            string s = auditEntry.Note;
                            toString = string.Format("{0} {1}", translator.CoverageDescToDisplay(s), toString);
                        }
                        return toString;
                    }
                case AuditType.Tol:
                    // The label depends on whether the general data provider reports EstTitle as
                    // available, and that one label is used for all three wordings.
                    string totalTypeOfEstimate = generalDataProvider.IsAvailable(AvailableEnum.EstTitle) ? ResourceStrings.Data.RS.AUDIT_TYPE_OF_ESTIMATE : ResourceStrings.Data.RS.AUDIT_TOL;
                    return CreateAuditFromToNote(auditEntry, totalTypeOfEstimate, totalTypeOfEstimate, totalTypeOfEstimate, false);

                case AuditType.CheckpointPL:
                    // useNoteAsTo is true, so with an empty To a non-empty Note is shown as "set
                    // to" the note, and an empty Note gives the plain no-checkpoint text.
                    return CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.AUDIT_NO_CHECKPOINT_PL, ResourceStrings.Data.RS.AUDIT_CHECKPOINT_PL, ResourceStrings.Data.RS.AUDIT_CHECKPOINT_PL, true);
                case AuditType.Pl:
                    // Same rule as the checkpoint case: with To empty, Note "X" gives "set to X"
                    // under the pricelist label, while an empty note gives the no-pricelist text.
                    return CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.AUDIT_NO_PL, ResourceStrings.Data.RS.AUDIT_PL, ResourceStrings.Data.RS.AUDIT_PL, true);
                case AuditType.Juris:
                    // Unlike the two cases above, one label serves every wording, so an empty To
                    // with an empty Note shows just that label.
                    return CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.AUDIT_JURIS, ResourceStrings.Data.RS.AUDIT_JURIS, ResourceStrings.Data.RS.AUDIT_JURIS, true);
                case AuditType.ActDefault:
                    // To and From must be non-null because their lengths are read. When both are
                    // empty the note is taken as the value that was set.
                    if (auditEntry.To.Length == 0 && auditEntry.From.Length == 0)
                    {
                        return ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_ACT_DEFAULT, auditEntry.Note);
                    }
                    else
                    {
                        // An empty side is shown as the pricelist-defaults text, e.g. From "" and
                        // To "X" give a change from pricelist defaults to "X".
                        string toAct = auditEntry.To.Length > 0 ? auditEntry.To : ResourceStrings.Data.RS.AUDIT_ACT_PL_DEFAULTS;
                        string fromAct = auditEntry.From.Length > 0 ? auditEntry.From : ResourceStrings.Data.RS.AUDIT_ACT_PL_DEFAULTS;
                        return ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(ResourceStrings.Data.RS.AUDIT_ACT_DEFAULT, fromAct, toAct);
                    }
                case AuditType.Overhead:
                    {
                        // The profile code is compared exactly with "2T" to choose between the two
                        // overhead labels.
                        string overheadResourceString = profileCode == "2T" ? ResourceStrings.Data.RS.AUDIT_OVERHEAD_SF : ResourceStrings.Data.RS.AUDIT_OVERHEAD;

                        // Only To is tested: an empty To shows the note as the value set, even if
                        // From has text; otherwise From and To are shown as they stand, even when
                        // From is empty.
                        return auditEntry.To.Length == 0
                                   ? ResourceStrings.Data.RS.AUDIT_SET_TO(overheadResourceString, auditEntry.Note)
                                   : ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(overheadResourceString, auditEntry.From, auditEntry.To);
                    }
                case AuditType.Profit:
                    {
                        // Same label choice by profile code as the overhead case.
                        string profitResourceString = profileCode == "2T" ? ResourceStrings.Data.RS.AUDIT_PROFIT_SF : ResourceStrings.Data.RS.AUDIT_PROFIT;

                        // Same decision as the overhead case: an empty To means the note is the
                        // value set.
                        return auditEntry.To.Length == 0
                                   ? ResourceStrings.Data.RS.AUDIT_SET_TO(profitResourceString, auditEntry.Note)
                                   : ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(profitResourceString, auditEntry.From, auditEntry.To);
                    }
                case AuditType.CumOP:
                    // A note of two or more characters is free text, shown after the generic label
                    // by the final append step.
                    if (auditEntry.Note.Length > 1)
                    {
                        noteResourceString = ResourceStrings.Data.RS.AUDIT_CUM_OP;
                    }
                    else
                    {
                        // For a note of at most one character, only "0" means off; "1", an empty
                        // note or any other single character reads as on.
                        return auditEntry.Note == "0" ? ResourceStrings.Data.RS.AUDIT_CUM_OP_TURNED_OFF : ResourceStrings.Data.RS.AUDIT_CUM_OP_TURNED_ON;
                    }
                    // Reached only when the note was longer than one character.
                    break;
                case AuditType.ShowOpAsPwiToggled:
                    // Same rule as the cumulative case: long notes are appended after the label,
                    // short notes are read as a switch.
                    if (auditEntry.Note.Length > 1)
                    {
                        noteResourceString = ResourceStrings.Data.RS.AUDIT_SHOW_OP_AS_PWI;
                    }
                    else
                    {
                        return auditEntry.Note == "0" ? ResourceStrings.Data.RS.AUDIT_SHOW_OP_AS_PWI_TURNED_OFF : ResourceStrings.Data.RS.AUDIT_SHOW_OP_AS_PWI_TURNED_ON;
                    }
                    // Reached only on the long-note path, which then appends the note.
                    break;
                case AuditType.SalvageRet:
                    // An empty To means the note holds the value that was set.
                    if (auditEntry.To.Length == 0)
                    {
                        return ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_SALVAGE_RET, auditEntry.Note);
                    }
                    else
                    {
                        return ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(ResourceStrings.Data.RS.AUDIT_SALVAGE_RET, auditEntry.From, auditEntry.To);
                    }
                case AuditType.LinCat:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_CAT;
                    break;
                case AuditType.LinSel:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_SEL;
                    break;
                case AuditType.LinAct:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_ACT;
                    break;
                case AuditType.LinDesc:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_DESC;
                    break;
                case AuditType.LinQty:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_QTY;
                    break;
                case AuditType.LinUnit:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_UNIT;
                    break;
                case AuditType.LinDepr:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_DEPR;
                    break;
                case AuditType.LinDeprType:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_DEPR_TYPE;
                    break;
                case AuditType.LinOP:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_OP;
                    break;
                case AuditType.LinTaxSts:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_TAX_STS;
                    break;
                case AuditType.LinRepairedBy:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_REPAIRED_BY;
                    break;
                case AuditType.LinItemType:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_ITEM_TYPE;
                    break;
                case AuditType.LinPrcNote:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_PRC_NOTE;
                    break;
                case AuditType.LinUnitPrc:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LIN_UNIT_PRC;
                    break;
                case AuditType.LabEffType:
                    // The note is always shown as the value set; From and To are not read.
                    return ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_LAB_EFF, auditEntry.Note);
                case AuditType.LineItem:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_LINE_ITEM;
                    break;
                case AuditType.Margin:
                    // useNoteAsTo is false, so an empty To gives the margin label with the note
                    // appended.
                    return CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.AUDIT_MARGIN, ResourceStrings.Data.RS.AUDIT_MARGIN, ResourceStrings.Data.RS.AUDIT_MARGIN, false);
                case AuditType.Markup:
                    return CreateAuditFromToNote(auditEntry, ResourceStrings.Data.RS.AUDIT_MARKUP, ResourceStrings.Data.RS.AUDIT_MARKUP, ResourceStrings.Data.RS.AUDIT_MARKUP, false);
                case AuditType.IsMargin:
                    string isMarginValue = auditEntry.Note;
                    // Only the exact strings "0" and "1" give the false and true wordings;
                    // anything else gives the generic label.
                    if (isMarginValue == "0")
                    {
                        return ResourceStrings.Data.RS.AUDIT_IS_MARGIN_FALSE;
                    }
                    if (isMarginValue == "1")
                    {
                        return ResourceStrings.Data.RS.AUDIT_IS_MARGIN_TRUE;
                    }
                    return ResourceStrings.Data.RS.AUDIT_IS_MARGIN;
                case AuditType.SketchElectricalWiz:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_SKETCH_ELECTRICAL_WIZ;
                    break;
                case AuditType.SketchPlumbingWiz:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_SKETCH_PLUMBING_WIZ;
                    break;
                case AuditType.SketchInsulationWiz:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_SKETCH_INSULATION_WIZ;
                    break;
                case AuditType.SketchThirdPartyRoof:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_SKETCH_THIRD_PARTY_ROOF;
                    break;
                case AuditType.SketchHVACWiz:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_SKETCH_HVAC_WIZ;
                    break;
                case AuditType.SketchTemplateImport:
                    // The formatted text already takes Note and Extra1, and then goes through the
                    // shared append step like the other break cases.
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_SKETCH_TEMPLATE_IMPORT(auditEntry.Note, auditEntry.Extra1);
                    break;
                case AuditType.ClaimNumber:
                    // This case and the next two test From, not To: an empty From shows To as the
                    // value set, otherwise From and To are shown as a change.
                    return auditEntry.From.Length == 0
                               ? ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_CLAIM_NUMBER, auditEntry.To)
                               : ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(ResourceStrings.Data.RS.AUDIT_CLAIM_NUMBER, auditEntry.From, auditEntry.To);
                case AuditType.PolicyNumber:
                    return auditEntry.From.Length == 0
                               ? ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_POLICY_NUMBER, auditEntry.To)
                               : ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(ResourceStrings.Data.RS.AUDIT_POLICY_NUMBER, auditEntry.From, auditEntry.To);
                case AuditType.Catastrophe:
                    return auditEntry.From.Length == 0
                               ? ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_CATASTROPHE, auditEntry.To)
                               : ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(ResourceStrings.Data.RS.AUDIT_CATASTROPHE, auditEntry.From, auditEntry.To);
                case AuditType.Macro:
                    // Extra1 and Note go into the formatter in that order.
                    return ResourceStrings.Data.RS.AUDIT_MACRO(auditEntry.Extra1, auditEntry.Note);
                case AuditType.Factor:
                    return ResourceStrings.Data.RS.AUDIT_FACTOR;
                case AuditType.EstTotalChanged:
                    return ResourceStrings.Data.RS.AUDIT_ESTIMATE_TOTAL_CHANGED;
                case AuditType.DeprDefault:
                    return ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_DEPR_DEFAULT, auditEntry.Note);
                case AuditType.RepByDefault:
                    return ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_REP_BY_DEFAULT, auditEntry.Note);
                case AuditType.SalvageOpt:
                    return auditEntry.To.Length == 0
                               ? ResourceStrings.Data.RS.AUDIT_SET_TO(ResourceStrings.Data.RS.AUDIT_SALVAGE_OPT, auditEntry.Note)
                               : ResourceStrings.Data.RS.AUDIT_CHANGED_FROM(ResourceStrings.Data.RS.AUDIT_SALVAGE_OPT, auditEntry.From, auditEntry.To);
                case AuditType.MergedFromProj:
                    // A non-empty note replaces the default merged text completely instead of
                    // being appended.
                    return !string.IsNullOrEmpty(auditEntry.Note) ? auditEntry.Note : ResourceStrings.Data.RS.AUDIT_ESTIMATE_MERGED;
                case AuditType.CopyFromEstimate:
                    // Extra1, From and Extra3 feed the formatter; the Note is not used.
                    return ResourceStrings.Data.RS.AUDIT_COPY_FROM(auditEntry.Extra1, auditEntry.From, auditEntry.Extra3);
                case AuditType.NewProjFromMerge:
                    return !string.IsNullOrEmpty(auditEntry.Note) ? auditEntry.Note : ResourceStrings.Data.RS.AUDIT_NEW_PROJ_FROM_MERGE;
                case AuditType.PrintNonEnglishRpt:
                    // From holds a culture name compared exactly and case-sensitively, so "fr-ca"
                    // falls through to the plain print text; To is passed on in every branch.
                    if (auditEntry.From == "fr-CA")
                    {
                        return ResourceStrings.Data.RS.AUDIT_PRINT_FRENCH(auditEntry.To);
                    }
                    if (auditEntry.From == "es-MX")
                    {
                        return ResourceStrings.Data.RS.AUDIT_PRINT_SPANISH(auditEntry.To);
                    }
                    if (auditEntry.From == "nl-NL")
                    {
                        return ResourceStrings.Data.RS.AUDIT_PRINT_DUTCH(auditEntry.To);
                    }
                    // Any culture name other than the three checked, including an empty From, gets
                    // the plain print wording.
                    return ResourceStrings.Data.RS.AUDIT_PRINT(auditEntry.To);
                case AuditType.RestoredFromCrash:
                    return ResourceStrings.Data.RS.AUDIT_RESTORE_FROM_CRASH;
                case AuditType.ResetPayments:
                    // The payment and pricing-task cases below share the append path, so any note
                    // follows the label after a space.
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_RESET_PAYMENTS;
                    break;
                case AuditType.PricingTaskComplete:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_PRICING_TASK_COMPLETED;
                    break;
                case AuditType.PricingTaskCreated:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_PRICING_TASK_CREATED;
                    break;
                case AuditType.PricingTaskItemsReclaimed:
                    noteResourceString = ResourceStrings.Data.RS.AUDIT_PRICING_TASK_RECLAIMED;
                    break;
                case AuditType.SignatureCaptured:
                    return ResourceStrings.Data.RS.AUDIT_SIGNATURE_CAPTURED(auditEntry.Note);
                case AuditType.AdditionalCharges:
                    // A fixed text is returned; none of the entry's fields are read.
                    return ResourceStrings.Data.RS.SETUP_PERMITS_FEES_DEFAULTS;
                case AuditType.PasteFromClipBoard:
                    // As with the merge cases, a non-empty note replaces the default paste text.
                    return !string.IsNullOrEmpty(auditEntry.Note) ? auditEntry.Note : ResourceStrings.Data.RS.AUDIT_PASTE;
                case AuditType.DistributeMktCond:
                    // This and the following toggle cases treat only the exact note "1" as on; any
                    // other value, including an empty note, gives the off wording.
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_DIST_MKT_COND : ResourceStrings.Data.RS.AUDIT_DO_NOT_DIST_MKT_COND;
                case AuditType.IncludeAdvPayments:
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_INCLUDE_ADV_PAY_ON : ResourceStrings.Data.RS.AUDIT_INCLUDE_ADV_PAY_OFF;
                case AuditType.ApplyDeductible:
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_DEDUCT_ACROSS : ResourceStrings.Data.RS.AUDIT_DEDUCT_SPECIFIC;
                case AuditType.DepreciateRemoval:
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_DEPRECIATE_REMOVAL : ResourceStrings.Data.RS.AUDIT_DO_NOT_DEPRECIATE_REMOVAL;
                case AuditType.AdvancePaymentMade:
                    return ResourceStrings.Data.RS.AUDIT_ADVANCE_PAYMENT_MADE(auditEntry.Note);
                case AuditType.DeprOPChange:
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_DEPR_OP : ResourceStrings.Data.RS.AUDIT_DO_NOT_DEPR_OP;
                case AuditType.DeprMaterialChange:
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_DEPR_MATERIAL : ResourceStrings.Data.RS.AUDIT_DO_NOT_DEPR_MATERIAL;
                case AuditType.DepreciateNonMaterialChange:
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_DEPR_NON_MATERIAL : ResourceStrings.Data.RS.AUDIT_DO_NOT_DEPR_NON_MATERIAL;
                case AuditType.DepreciateSalesTaxChange:
                    return auditEntry.Note == "1" ? ResourceStrings.Data.RS.AUDIT_DEPR_SALES : ResourceStrings.Data.RS.AUDIT_DO_NOT_DEPR_SALES;
                case AuditType.MaxDeprChange:
                    // From and To go straight into the formatter with no check for empty values.
                    return ResourceStrings.Data.RS.AUDIT_MAX_DEPR_CHANGED_FROM_TO(auditEntry.From, auditEntry.To);
                case AuditType.IgnoreDeprLessThanChanged:
                    return ResourceStrings.Data.RS.AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO(auditEntry.From, auditEntry.To);
                case AuditType.LanneraUpdateProcessed:
                    return ResourceStrings.Data.RS.AUDIT_LANNERA_UPDATE_PROCESSED(auditEntry.Note);
                case AuditType.ComponentUnitPriceChange:
                    return ResourceStrings.Data.RS.AUDIT_COMPONENT_PRICE_CHANGE_FROM_TO(auditEntry.From, auditEntry.To);
                case AuditType.SuppEventsPercentChanged:
					{
                        // The note is split on single spaces and must give exactly three tokens,
                        // e.g. "a b c" passes, while two adjacent spaces add an empty token and
                        // make the count wrong, giving the unknown text.
                        string[] suppEvent = auditEntry.Note.Split(' ');
	        			if (suppEvent.Length == 3)
		        		{
			        		return ResourceStrings.Data.RS.AUDIT_SUPPORTING_EVENT_PERCENT_CHANGED(
				        		suppEvent[0], suppEvent[1], suppEvent[2]);
					    }

					    return ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
				    }
                case AuditType.GlobalChangeAndOption:
                    return ResourceStrings.Data.RS.AUDIT_GLOBAL_CHANGE_AND_OPTION(auditEntry.Note);
                case AuditType.RetrieveScope:
                    return ResourceStrings.Data.RS.AUDIT_RETRIEVE_SCOPE(auditEntry.From, auditEntry.To);
                case AuditType.MakeScenarioPermanent:
                    return ResourceStrings.Data.RS.AUDIT_MAKE_SCENARIO_PERMANENT(auditEntry.Note);
                case AuditType.XactContentsExcelImport:
                    return ResourceStrings.Data.RS.AUDIT_CONTENTS_EXCEL_IMPORT(auditEntry.Note);
                case AuditType.ContentsScopeInventoryImport:
                    return ResourceStrings.Data.RS.AUDIT_CONTENTS_MOBILE_INVENTORY_IMPORT(auditEntry.Note);
                case AuditType.ContentsCollaborationInvetorySubmitted:
                    return ResourceStrings.Data.RS.AUDIT_CC_INV_SUBMITTED(auditEntry.Note);
                case AuditType.ContentsCollaborationAddlInfoSubmitted:
                    return ResourceStrings.Data.RS.AUDIT_CC_ADDL_INFO_RCVD(auditEntry.Note);
                case AuditType.ContentsCollaborationReceiptSubmitted:
                    return ResourceStrings.Data.RS.AUDIT_CC_RECEIPT_SUBMITTED(auditEntry.Note);
                case AuditType.PasteItemFromClipBoard:
                case AuditType.PasteGroupingFromClipBoard:
                    // The note is returned as it is, with no label.
                    return auditEntry.Note;
                case AuditType.DefaultDeprRecoverable:
                {
                    bool isRecoverable;
                    // bool.TryParse accepts "true" or "false" in any letter case with surrounding
                    // white space; "1", "0" or an empty note fail and give the unknown text.
                    if (!bool.TryParse(auditEntry.Note, out isRecoverable))
                    {
                        return ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
                    }

                    return isRecoverable ? ResourceStrings.Data.RS.AUDIT_DEFAULT_DEPR_RECOVERABLE : ResourceStrings.Data.RS.AUDIT_DEFAULT_DEPR_NONRECOVERABLE;
                }
                case AuditType.SubmitPayment:
                {
                    // Exactly two space-separated tokens are needed, e.g. "A B" is passed on as
                    // two arguments; any other count gives the unknown text.
                    var paymentType = auditEntry.Note.Split(' ');
                    if (paymentType.Length == 2 )
                    {
                        return ResourceStrings.Data.RS.AUDIT_SUBMIT_PAYMENT(paymentType[0], paymentType[1]);
                    }

                    return ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
                }
                case AuditType.VoidPayment:
                {
                    var voidPayment = auditEntry.Note.Split(' ');
                    // The middle of three tokens is parsed by name with Enum.TryParse, which is
                    // case-sensitive here and also accepts a numeric string; a number that parses
                    // but matches none of the mapped members still shows as unknown.
                    if (voidPayment.Length == 3)
                    {
                        PTPaymentType ptPaymentType;
                        string paymentType = Enum.TryParse(voidPayment[1], out ptPaymentType) ? GetDisplayableString(ptPaymentType) : ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
                        return ResourceStrings.Data.RS.AUDIT_VOID_PAYMENT(voidPayment[0], paymentType, voidPayment[2]);
                    }

                    return ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
                }
                case AuditType.SaveAndSend:
                {
                    PaymentSessionChangeType changeType;
                    // A failed parse shows the unknown text with the raw note appended, so the
                    // unreadable value is still visible.
                    if (!Enum.TryParse(auditEntry.Note, out changeType))
                    {
                        return AuditAppendNotes(auditEntry, ResourceStrings.Data.RS.GLOBAL_UNKNOWN);
                    }

                    // The flags are listed in a fixed order, advance payments, voids, then
                    // submitted, joined by ", " only between items; e.g. a value with Voided and
                    // Submitted set gives the voids text, a comma, then the submitted text.
                    string changeTypesFlags = "";
                    if ((changeType & PaymentSessionChangeType.AdvancePayment) == PaymentSessionChangeType.AdvancePayment)
                    {
                        changeTypesFlags += ResourceStrings.Data.RS.AUDIT_ADVANCE_PAYMENTS_CHANGED;
                    }
                    if ((changeType & PaymentSessionChangeType.Voided) == PaymentSessionChangeType.Voided)
                    {
                        if (changeTypesFlags.Length > 0)
                        {
                            changeTypesFlags += ", ";
                        }
                        changeTypesFlags += ResourceStrings.Data.RS.AUDIT_VOIDS_CHANGED;
                    }
                    if ((changeType & PaymentSessionChangeType.Submitted) == PaymentSessionChangeType.Submitted)
                    {
                        if (changeTypesFlags.Length > 0)
                        {
                            changeTypesFlags += ", ";
                        }
                        changeTypesFlags += ResourceStrings.Data.RS.AUDIT_SUBMITTED_CHANGED;
                    }
                    // If the parsed value has none of the three flags set, an empty list is passed
                    // to the formatter.
                    return ResourceStrings.Data.RS.AUDIT_SAVE_AND_SEND(changeTypesFlags);
                }
                case AuditType.SalesTaxChanged:
                    return ResourceStrings.Data.RS.AUDIT_SALES_TAX_CHANGED;
                case AuditType.ExportedToJobView:
                    return ResourceStrings.Data.RS.AUDIT_EXPORTED_TO_JOBVIEW(auditEntry.Note);
                case AuditType.ExportedToPsaRestorationContractor:
                    return ResourceStrings.Data.RS.AUDIT_EXPORTED_TO_PSARC;
                case AuditType.EstimateMoves:
                case AuditType.AerialImagesDownloaded:
                case AuditType.ImagesBlankedOut:
                case AuditType.ContentsExported: 
                case AuditType.ContentsExportCanceled:
                case AuditType.ContentsExportReturned:
                    // All six of these types return the note itself with no label.
                    return auditEntry.Note;
                case AuditType.GrandTotalAdjustment:
                    // Only Extra1 is shown here; the note and From/To are ignored.
                    return ResourceStrings.Data.RS.AUDIT_GRAND_TOTAL_ADJUSTMENT(auditEntry.Extra1);
                case AuditType.NonNFCPItemUsed:
                {
                    // Extra1 and Extra2 go into the formatter in that order.
                    return ResourceStrings.Data.RS.AUDIT_NON_NFCP_ITEM_USED(auditEntry.Extra1, auditEntry.Extra2);
                }
                default:
                    // Any type not listed gets the unknown label, followed by the note if one
                    // exists.
                    noteResourceString = ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
                    break;
            }

            // Shared exit for every case that set a base text: the note is appended after a space
            // when it is non-empty.
            return AuditAppendNotes(auditEntry, noteResourceString);
        }

        /// <summary>
        /// Creates strings specific to an auditEntry's to and from values
        /// </summary>
        /// <param name="auditEntry"></param>
        /// <param name="noToString">string used when there is not set value and from value</param>
        /// <param name="noFromString">string used when there is not set from value</param>
        /// <param name="toAndFromString">string when there is a set to and a set from value</param>
        /// <param name="useNoteAsTo"></param>
        /// <returns>string of auditEntry to and from data</returns>
        private static string CreateAuditFromToNote(IAuditEntryDoc auditEntry, string noToString, string noFromString, string toAndFromString, bool useNoteAsTo )
        {
            // To and From must be non-null since their lengths are read; Note may be null in the
            // note branch because it is checked with IsNullOrEmpty.
            if ( auditEntry.To.Length == 0 )
            {
                if ( ! useNoteAsTo )
                {
                    // Without useNoteAsTo, an empty To gives noToString with the note appended,
                    // e.g. margin label plus " abc" for Note "abc".
                    return AuditAppendNotes( auditEntry, noToString );
                }
                else
                {
                    string to = auditEntry.Note;
                    // With useNoteAsTo, the note is the new value: Note "X" gives "set to X" under
                    // noFromString, while a null or empty note gives noToString alone with nothing
                    // appended.
                    return string.IsNullOrEmpty( to ) ? noToString : ResourceStrings.Data.RS.AUDIT_SET_TO( noFromString, to );
                }
            }

            if ( auditEntry.From.Length == 0 )
            {
                // A set To with an empty From is shown as a first setting, not as a change.
                return ResourceStrings.Data.RS.AUDIT_SET_TO( noFromString, auditEntry.To );
            }
                
            // Only when both To and From have text is the change wording used, with From before
            // To.
            return ResourceStrings.Data.RS.AUDIT_CHANGED_FROM( toAndFromString, auditEntry.From, auditEntry.To );
        }

        /// <summary>
        /// Appends Audit Entry notes to the provided entry
        /// </summary>
        /// <param name="auditEntry">an auditEntry that might have Notes</param>
        /// <param name="entry">string to concatenate notes to</param>
        /// <returns>an auditEntry's Note concatenated to the provided string</returns>
        private static string AuditAppendNotes( IAuditEntryDoc auditEntry, string entry )
        {
            // An empty base text gives an empty result even if the entry has a note, so the note
            // is never shown on its own.
            if ( string.IsNullOrEmpty( entry ) )
            {
                return string.Empty;
            }

            string entryNote = auditEntry.Note;
            // Joins with exactly one space, e.g. entry "Copied" and note "abc" give "Copied abc";
            // a null or empty note returns the entry unchanged.
            return ! string.IsNullOrEmpty( entryNote ) ? string.Format( "{0} {1}", entry, entryNote ) : entry;
        }

        /// <summary>
        /// Maps a parsed payment type to its display text for void entries. Only three members have
        /// their own text; every other value, including numbers that parse but match no named
        /// member, gives the unknown text.
        /// </summary>
        private static string GetDisplayableString(PTPaymentType type)
        {
            switch (type)
            {
                case PTPaymentType.Advanced: return ResourceStrings.Data.RS.PAYMENT_TYPE_ADVANCED;
                case PTPaymentType.ACV_RCDeferred: return ResourceStrings.Data.RS.PAYMENT_TYPE_RCDEFERRED;
                case PTPaymentType.LossOfUse: return ResourceStrings.Data.RS.PAYMENT_TYPE_LOSSOFUSE;
                default: return ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
            }
                
            
        }
    }
}
