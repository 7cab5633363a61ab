/*
 * Turns stored audit entries into display text and collects item tags from the estimate's group
 * tree. GetAuditExtendedNote switches on the entry's Type and reads its Note, From and To strings,
 * whose meaning depends on that type. Most cases go through two private helpers: AuditAppendNotes
 * puts Note after a resource label, and CreateAuditFromToNote chooses a "set to" or "changed from"
 * phrase based on which of From and To are empty. The tag methods start at RootGroup and recurse
 * through child groups, and GetUniqueTagNames flattens the collected tags into names in first-seen
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.Res;
using Ixrerio.Busi.PL;

namespace Ixrerio.Busi.EstimateData
{
  /// <summary>
  /// Estimate Document
  /// </summary>
  /// <remarks>
  /// This is essentially a utility class that is not in with the
  /// other documents because its main reason for existence is
  /// to encapsulate business logic that was used to reside in
  /// Item.cs and ItemDoc.cs.
  /// </remarks>
  public partial class EstData : EstimateDoc, IJewelryInformationProvider
  {
    #region Methods

    #region Miscellaneous methods
    /// <summary>
    /// Returns a string describing the given audit entry.
    /// </summary>
    public string GetAuditExtendedNote([NotNull]AuditEntryDoc auditEntry)
    {
      // category codes used for extended audit notes
      switch (auditEntry.Type)
      {
        // Each case picks a localized resource and fills it from Note, From or To as that entry
        // type stores them, so the same field can hold a flag, a value or free text depending on
        // the case.
        case AuditType.Copied:
          return AuditAppendNotes(auditEntry, RS.AUDIT_COPIED);

        case AuditType.Saveas:
          // With false for useNoteAsTo, an empty To shows the save-as label followed by any Note;
          // a set To uses the project-name label whether or not From is empty.
          return CreateAuditFromToNote(auditEntry, RS.AUDIT_SAVEAS, RS.GLOBAL_PROJ_NAME, RS.GLOBAL_PROJ_NAME, false);

        case AuditType.Completed:
          return AuditAppendNotes(auditEntry, RS.AUDIT_COMPLETED);

        case AuditType.NotCompleted:
          return AuditAppendNotes(auditEntry, RS.AUDIT_NOT_COMPLETED);

        case AuditType.CheckpointPL:
          // Note is passed as an object argument to the formatted resource rather than being
          // appended.
          return RS.AUDIT_REPRICE((object)auditEntry.Note);

        case AuditType.Pended:
          return AuditAppendNotes(auditEntry, RS.AUDIT_PENDED);

        case AuditType.Uploaded:
          return AuditAppendNotes(auditEntry, RS.AUDIT_UPLOADED);

        case AuditType.Save:
          // Note acts as a flag here: only the exact string "1" gives the with-changes text, and
          // any other value, including empty, gives the without-changes text.
          if (auditEntry.Note == "1")
            return RS.AUDIT_SAVE_W_CHANGE;
          else
            return RS.AUDIT_SAVE_WO_CHANGE;

        case AuditType.Deductible:
          {
            // The from/to text is built first; a non-empty Note holds a coverage code that is
            // translated for display and put in front, separated by one space.
            string ret = CreateAuditFromToNote(auditEntry, RS.AUDIT_DEDUCTIBLE,
              RS.AUDIT_DEDUCTIBLE, RS.AUDIT_DEDUCTIBLE, false);
            if (auditEntry.Note.Length > 0)
            {
              string s = auditEntry.Note;
              ret = String.Format("{0} {1}", Translator.CoverageDescToDisplay(s), ret);
            }
            return ret;
          }
        case AuditType.CovFactor:
          {
            // Same pattern as the deductible case: the from/to text under the factor label,
            // prefixed by the translated coverage from Note when Note is present.
            string ret = CreateAuditFromToNote(auditEntry, RS.PL_UI_FACTOR, RS.PL_UI_FACTOR, RS.PL_UI_FACTOR, false);
            if (auditEntry.Note.Length > 0)
            {
              string s = auditEntry.Note;
              ret = String.Format("{0} {1}", Translator.CoverageDescToDisplay(s), ret);
            }
            return ret;
          }
        case AuditType.Tol:
          {
            // The label depends on whether the report feature is available in Xm8State, so the
            // same stored entry can read differently under different setups.
            string typeOfLoss = Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.regularToolReport) ?
              RS.AUDIT_TYPE_OF_ESTIMATE : RS.AUDIT_TOL;
            return CreateAuditFromToNote(auditEntry, typeOfLoss, typeOfLoss, typeOfLoss, false);
          }

        case AuditType.aeNoCheckPointPL:
          // useNoteAsTo is true, so with To empty the Note becomes the new value under the
          // checkpoint label, and an empty Note leaves just the no-checkpoint label.
          return CreateAuditFromToNote(auditEntry, RS.AUDIT_NO_CHECKPOINT_PL, RS.AUDIT_CHECKPOINT_PL,
            RS.AUDIT_CHECKPOINT_PL, true);

        case AuditType.Pl:
          return CreateAuditFromToNote(auditEntry, RS.AUDIT_NO_PL, RS.AUDIT_PL, RS.AUDIT_PL, true);

        case AuditType.Juris:
          return CreateAuditFromToNote(auditEntry, RS.AUDIT_JURIS, RS.AUDIT_JURIS, RS.AUDIT_JURIS, true);

        case AuditType.ActDefault:
          {
            // Both sides empty means a plain set using Note; if only one side is empty, that side
            // is shown as the defaults label, e.g. empty From and To "X" reads as changed from the
            // defaults label to X.
            if (auditEntry.To.Length == 0 && auditEntry.From.Length == 0)
              return RS.AUDIT_SET_TO(RS.AUDIT_ACT_DEFAULT, auditEntry.Note);
            else
            {
              string to = (auditEntry.To.Length == 0 ? RS.AUDIT_ACT_PL_DEFAULTS : auditEntry.To);
              string from = (auditEntry.From.Length == 0 ? RS.AUDIT_ACT_PL_DEFAULTS : auditEntry.From);
              return RS.AUDIT_CHANGED_FROM(RS.AUDIT_ACT_DEFAULT, from, to);
            }
          }

        case AuditType.Overhead:
          {
            // When the profile code is "2T" the alternative label is used; the profit case repeats
            // the same check.
            string overhead = (Xm8State.ProfileCode == "2T" ? RS.AUDIT_OVERHEAD_SF : RS.AUDIT_OVERHEAD);
            if (auditEntry.To.Length == 0)
              return RS.AUDIT_SET_TO(overhead, auditEntry.Note);
            else
              return RS.AUDIT_CHANGED_FROM(overhead, auditEntry.From, auditEntry.To);
          }

        case AuditType.Profit:
          {
            string profit = (Xm8State.ProfileCode == "2T" ? RS.AUDIT_PROFIT_SF : RS.AUDIT_PROFIT);
            if (auditEntry.To.Length == 0)
              return RS.AUDIT_SET_TO(profit, auditEntry.Note);
            else
              return RS.AUDIT_CHANGED_FROM(profit, auditEntry.From, auditEntry.To);
          }

        case AuditType.aeSetLosscatSalvage:
          {
            // A Note longer than one character is treated as free text; otherwise "0" means turned
            // off, and any other short Note, including an empty one, falls through to turned on.
            if (auditEntry.Note.Length > 1)
            {
              return AuditAppendNotes(auditEntry, RS.AUDIT_CUM_OP);
            }
            else if (auditEntry.Note == "0")
            {
              return RS.AUDIT_CUM_OP_TURNED_OFF;
            }
            else
            {
              return RS.AUDIT_CUM_OP_TURNED_ON;
            }
          }

        case AuditType.aeSetSalvage:
          {
            if (auditEntry.To.Length == 0)
              return RS.AUDIT_SET_TO(RS.AUDIT_SALVAGE_RET, auditEntry.Note);
            else
              return RS.AUDIT_CHANGED_FROM(RS.AUDIT_SALVAGE_RET, auditEntry.From, auditEntry.To);
          }

        case AuditType.LinCat:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_CAT);

        case AuditType.LinSel:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_SEL);

        case AuditType.LinAct:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_ACT);

        case AuditType.LinDesc:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_DESC);

        case AuditType.LinQty:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_QTY);

        case AuditType.LinUnit:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_UNIT);

        case AuditType.LinDepr:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_DEPR);

        case AuditType.LinDeprType:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_DEPR_TYPE);

        case AuditType.LinOP:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_OP);

        case AuditType.LinTaxSts:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_TAX_STS);

        case AuditType.LinRepairedBy:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_REPAIRED_BY);

        case AuditType.LinItemType:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_ITEM_TYPE);

        case AuditType.LinPrcNote:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_PRC_NOTE);

        case AuditType.LinUnitPrc:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LIN_UNIT_PRC);

        case AuditType.LabEffType:
          // This case always uses the set-to form with Note and ignores From and To.
          return (RS.AUDIT_SET_TO(RS.AUDIT_LAB_EFF, auditEntry.Note));

        case AuditType.LineItem:
          return AuditAppendNotes(auditEntry, RS.AUDIT_LINE_ITEM);

        case AuditType.Margin:
          return CreateAuditFromToNote(auditEntry, RS.AUDIT_MARGIN, RS.AUDIT_MARGIN, RS.AUDIT_MARGIN, false);

        case AuditType.Markup:
          return CreateAuditFromToNote(auditEntry, RS.AUDIT_MARKUP, RS.AUDIT_MARKUP, RS.AUDIT_MARKUP, false);

        case AuditType.IsMargin:
          // Only "0" and "1" map to explicit states; any other Note leaves the inner switch and
          // returns the generic label.
          switch (auditEntry.Note)
          {
            case "0":
              return RS.AUDIT_IS_MARGIN_FALSE;

            case "1":
              return RS.AUDIT_IS_MARGIN_TRUE;
          }
          return RS.AUDIT_IS_MARGIN;

        case AuditType.SketchElectricalWiz:
          return AuditAppendNotes(auditEntry, RS.AUDIT_SKETCH_ELECTRICAL_WIZ);

        case AuditType.SketchPlumbingWiz:
          return AuditAppendNotes(auditEntry, RS.AUDIT_SKETCH_PLUMBING_WIZ);

        case AuditType.SketchInsulationWiz:
          return AuditAppendNotes(auditEntry, RS.AUDIT_SKETCH_INSULATION_WIZ);

        case AuditType.SketchThirdPartyRoof:
          return AuditAppendNotes(auditEntry, RS.AUDIT_SKETCH_THIRD_PARTY_ROOF);

        case AuditType.SketchHVACWiz:
          return AuditAppendNotes(auditEntry, RS.AUDIT_SKETCH_HVAC_WIZ);
        case AuditType.SketchTemplateImport:
          return AuditAppendNotes(auditEntry, RS.AUDIT_SKETCH_TEMPLATE_IMPORT);
        case AuditType.ClaimNumber:
          // These three cases test From rather than To: an empty From reports To as the initial
          // value, otherwise both sides are shown.
          if (auditEntry.From.Length == 0)
            return RS.AUDIT_SET_TO(RS.AUDIT_CLAIM_NUMBER, auditEntry.To);
          else
            return RS.AUDIT_CHANGED_FROM(RS.AUDIT_CLAIM_NUMBER, auditEntry.From, auditEntry.To);

        case AuditType.PolicyNumber:
          if (auditEntry.From.Length == 0)
            return RS.AUDIT_SET_TO(RS.AUDIT_POLICY_NUMBER, auditEntry.To);
          else
            return RS.AUDIT_CHANGED_FROM(RS.AUDIT_POLICY_NUMBER, auditEntry.From, auditEntry.To);

        case AuditType.Catastrophe:
          if (auditEntry.From.Length == 0)
            return RS.AUDIT_SET_TO(RS.AUDIT_CATASTROPHE, auditEntry.To);
          else
            return RS.AUDIT_CHANGED_FROM(RS.AUDIT_CATASTROPHE, auditEntry.From, auditEntry.To);

        case AuditType.Macro:
          return RS.AUDIT_MACRO(auditEntry.Note);

        case AuditType.aeCoverageFactorChanged:
          return RS.AUDIT_FACTOR;

        case AuditType.aeSetMonetaryTotal:
          return RS.AUDIT_ESTIMATE_TOTAL_CHANGED;

        case AuditType.DeprDefault:
          return RS.AUDIT_SET_TO(RS.AUDIT_DEPR_DEFAULT, auditEntry.Note);

        case AuditType.RepByDefault:
          return RS.AUDIT_SET_TO(RS.AUDIT_REP_BY_DEFAULT, auditEntry.Note);

        case AuditType.SalvageOpt:
          // Unlike the claim-number cases, an empty To shows Note as the set value.
          if (auditEntry.To.Length == 0)
            return RS.AUDIT_SET_TO(RS.AUDIT_SALVAGE_OPT, auditEntry.Note);

          return RS.AUDIT_CHANGED_FROM(RS.AUDIT_SALVAGE_OPT, auditEntry.From, auditEntry.To);
        case AuditType.aeMergeRoom:
          // A non-empty Note replaces the generic merged text entirely instead of being appended
          // to it.
          if (string.IsNullOrEmpty(auditEntry.Note))
            return RS.AUDIT_ESTIMATE_MERGED;
          else
            return auditEntry.Note;

        case AuditType.aeCopiedOrganization:
          return RS.AUDIT_COPY_FROM(auditEntry.From);
        case AuditType.aeAssignInternalContactRole:
          // As with the merge case, a non-empty Note is returned verbatim in place of the resource
          // text.
          if (string.IsNullOrEmpty(auditEntry.Note))
            return RS.AUDIT_NEW_PROJ_FROM_MERGE;
          else
            return auditEntry.Note;
        case AuditType.aeScheduled:
          // From holds a culture name that selects a language-specific print message, and To is
          // passed as its argument; any other From, including empty, gives the generic print text.
          if (auditEntry.From == "fr-CA")
            return RS.AUDIT_PRINT_FRENCH(auditEntry.To);
          if (auditEntry.From == "es-MX")
            return RS.AUDIT_PRINT_SPANISH(auditEntry.To);
          if (auditEntry.From == "nl-NL")
            return RS.AUDIT_PRINT_DUTCH(auditEntry.To);
          else
            return RS.AUDIT_PRINT(auditEntry.To);

        case AuditType.RestoredFromCrash:
          return RS.AUDIT_RESTORE_FROM_CRASH;

        case AuditType.ResetPayments:
          return AuditAppendNotes(auditEntry, RS.AUDIT_RESET_PAYMENTS);

        case AuditType.PricingTaskComplete:
          return AuditAppendNotes(auditEntry, RS.AUDIT_PRICING_TASK_COMPLETED);

        case AuditType.aePricingTaskAccepted:
          return AuditAppendNotes(auditEntry, RS.AUDIT_PRICING_TASK_CREATED);

        case AuditType.aePricingTaskReclaimed:
          return AuditAppendNotes(auditEntry, RS.AUDIT_PRICING_TASK_RECLAIMED);

        case AuditType.SignatureCaptured:
          return RS.AUDIT_SIGNATURE_CAPTURED(auditEntry.Note);

        case AuditType.aeSetPermitsFeesDefaults:
          return RS.SETUP_PERMITS_FEES_DEFAULTS;

        case AuditType.PasteFromClipBoard:
          if (string.IsNullOrEmpty(auditEntry.Note))
            return RS.AUDIT_PASTE;
          else
            return auditEntry.Note;
        case AuditType.DistributeMktCond:
          // These toggles share one rule: Note "1" picks the on wording, and every other value,
          // including empty, picks the off wording.
          return auditEntry.Note == "1" ? RS.AUDIT_DIST_MKT_COND : RS.AUDIT_DO_NOT_DIST_MKT_COND;

        case AuditType.aeIgnoreAdvanceOffsets:
          return auditEntry.Note == "1" ? RS.AUDIT_INCLUDE_ADV_PAY_ON : RS.AUDIT_INCLUDE_ADV_PAY_OFF;

        case AuditType.aeSpecificOrAcrossLineDeduction:
          return auditEntry.Note == "1" ? RS.AUDIT_DEDUCT_ACROSS : RS.AUDIT_DEDUCT_SPECIFIC;

        case AuditType.DepreciateRemoval:
          return auditEntry.Note == "1" ? RS.AUDIT_DEPRECIATE_REMOVAL : RS.AUDIT_DO_NOT_DEPRECIATE_REMOVAL;

        case AuditType.AdvancePaymentMade:
          return RS.AUDIT_ADVANCE_PAYMENT_MADE(auditEntry.Note);

        case AuditType.DeprOPChange:
          return auditEntry.Note == "1" ? RS.AUDIT_DEPR_OP : RS.AUDIT_DO_NOT_DEPR_OP;

        case AuditType.DeprMaterialChange:
          return auditEntry.Note == "1" ? RS.AUDIT_DEPR_MATERIAL : RS.AUDIT_DO_NOT_DEPR_MATERIAL;

        case AuditType.DepreciateNonMaterialChange:
          return auditEntry.Note == "1" ? RS.AUDIT_DEPR_NON_MATERIAL : RS.AUDIT_DO_NOT_DEPR_NON_MATERIAL;

        case AuditType.DepreciateSalesTaxChange:
          return auditEntry.Note == "1" ? RS.AUDIT_DEPR_SALES : RS.AUDIT_DO_NOT_DEPR_SALES;

        case AuditType.MaxDeprChange:
          return RS.AUDIT_MAX_DEPR_CHANGED_FROM_TO(auditEntry.From, auditEntry.To);

        case AuditType.IgnoreDeprLessThanChanged:
          return RS.AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO(auditEntry.From, auditEntry.To);

        case AuditType.aeESXImportProcessed:
          return RS.AUDIT_LANNERA_UPDATE_PROCESSED(auditEntry.Note);

        case AuditType.ComponentUnitPriceChange:
          return RS.AUDIT_COMPONENT_PRICE_CHANGE_FROM_TO(auditEntry.From, auditEntry.To);

        case AuditType.SuppEventsPercentChanged:
          // Note must split on single spaces into exactly three tokens; "a b c" works, while a
          // double space creates an empty token, raises the count to four and gives the unknown
          // text.
          string[] entries = auditEntry.Note.Split(' ');
          if (entries.Length == 3)
          {
            return RS.AUDIT_SUPPORTING_EVENT_PERCENT_CHANGED(entries[0], entries[1], entries[2]);
          }
          return RS.GLOBAL_UNKNOWN;
        case AuditType.GlobalChangeAndOption:
          return RS.AUDIT_GLOBAL_CHANGE_AND_OPTION(auditEntry.Note);

        case AuditType.RetrieveScope:
          return RS.AUDIT_RETRIEVE_SCOPE(auditEntry.From, auditEntry.To);
        case AuditType.MakeScenarioPermanent:
          return RS.AUDIT_MAKE_SCENARIO_PERMANENT(auditEntry.Note);

        case AuditType.XactContentsExcelImport:
          return RS.AUDIT_CONTENTS_EXCEL_IMPORT(auditEntry.Note);
        case AuditType.ContentsScopeInventoryImport:
          return RS.AUDIT_CONTENTS_SCOPE_INVENTORY_IMPORT(auditEntry.Note);

        case AuditType.ContentsCollaborationInvetorySubmitted:
          return RS.AUDIT_CC_INV_SUBMITTED(auditEntry.Note);
        case AuditType.ContentsCollaborationAddlInfoSubmitted:
          return RS.AUDIT_CC_ADDL_INFO_RCVD(auditEntry.Note);

        case AuditType.aeFormatterTransferred:
        // Both formatter cases show Note verbatim, which can be an empty string.
        case AuditType.aeFormatterReceived:
          return auditEntry.Note;

        case AuditType.aeTaxDepreciationDefaultSet:
          bool taxDepr;
          // Boolean.TryParse accepts "true" or "false" in any letter case; values such as "1" or
          // an empty Note fail and give the unknown text.
          if (!Boolean.TryParse(auditEntry.Note, out taxDepr))
            return RS.GLOBAL_UNKNOWN;
          if (!taxDepr)
            return RS.AUDIT_DEFAULT_DEPR_NONRECOVERABLE;
          else
            return RS.AUDIT_DEFAULT_DEPR_RECOVERABLE;

        case AuditType.SubmitPayment:
          {
            // Note must be two space-separated tokens, passed in order to the resource; any other
            // count gives the unknown text.
            string[] splitSubmitPaymentNote = auditEntry.Note.Split(' ');
            if (splitSubmitPaymentNote.Length == 2)
            {
              return RS.AUDIT_SUBMIT_PAYMENT(splitSubmitPaymentNote[0], splitSubmitPaymentNote[1]);
            }
            return RS.GLOBAL_UNKNOWN;
          }
        case AuditType.VoidPayment:
          {
            string[] splitVoidPaymentNote = auditEntry.Note.Split(' ');
            if (splitVoidPaymentNote.Length == 3)
            {
              PTPaymentType type;
              // The middle token is parsed as a PTPaymentType name or number; Enum.TryParse also
              // accepts an undefined number such as "99", which parses and then shows the unknown
              // label through GetDisplayableString's default branch.
              string typeStr = Enum.TryParse(splitVoidPaymentNote[1], out type) ? GetDisplayableString(type) : RS.GLOBAL_UNKNOWN;
              return RS.AUDIT_VOID_PAYMENT(splitVoidPaymentNote[0], typeStr, splitVoidPaymentNote[2]);
            }
            return RS.GLOBAL_UNKNOWN;
          }
        case AuditType.aePaymentSessionSave:
          PaymentSessionChangeType changes;
          // Enum.TryParse also accepts comma-separated flag names, so Note "Deferred, Submitted"
          // parses to both flags; when parsing fails, the raw Note is appended to the unknown
          // text.
          if (!Enum.TryParse(auditEntry.Note, out changes))
            return AuditAppendNotes(auditEntry, RS.GLOBAL_UNKNOWN);
          else
          {
            string changeString = "";
            // Each set flag adds its label, with ", " placed only between labels; e.g. Deferred
            // plus Submitted gives the two labels joined by one comma, and a value with none of
            // the three flags passes an empty string.
            if ((changes & PaymentSessionChangeType.Deferred) == PaymentSessionChangeType.Deferred)
              changeString += RS.AUDIT_ADVANCE_PAYMENTS_CHANGED;
            if ((changes & PaymentSessionChangeType.Voided) == PaymentSessionChangeType.Voided)
            {
              if (changeString.Length > 0)
                changeString += ", ";
              changeString += RS.AUDIT_VOIDS_CHANGED;
            }
            if ((changes & PaymentSessionChangeType.Submitted) == PaymentSessionChangeType.Submitted)
            {
              if (changeString.Length > 0)
                changeString += ", ";
              changeString += RS.AUDIT_SUBMITTED_CHANGED;
            }
            return RS.AUDIT_SAVE_AND_SEND(changeString);
          }
        case AuditType.SalesTaxChanged:
          return RS.AUDIT_SALES_TAX_CHANGED;
        case AuditType.ExportedToJobView:
          return RS.AUDIT_EXPORTED_TO_JOBVIEW(auditEntry.Note);
        case AuditType.ExportedToPsaRestorationContractor:
          return RS.AUDIT_EXPORTED_TO_PSARC;

        default:
          // Types not listed above show the unknown label followed by any Note.
          return AuditAppendNotes(auditEntry, RS.GLOBAL_UNKNOWN);
      }
    }

    //AdditivePayments
    internal static string GetDisplayableString(PTPaymentType type)
    {
      PTPaymentType pt = (PTPaymentType)type;
      // Only the three listed payment types have labels; any other value, including an undefined
      // numeric one, returns the unknown text.
      switch (pt)
      {
        case PTPaymentType.Advanced:
          return RS.PAYMENT_TYPE_ADVANCED;

        case PTPaymentType.ReleaseDeferred:
          return RS.PAYMENT_TYPE_RCDEFERRED;

        case PTPaymentType.LossOfUse:
          return RS.PAYMENT_TYPE_LOSSOFUSE;

        default:
          return RS.GLOBAL_UNKNOWN;
      };
    }

    /// <summary>
    /// Picks the phrase by which sides are empty. With To empty and useNoteAsTo false, noToRes is
    /// followed by Note; with useNoteAsTo true, Note becomes the set value under noFromRes, or
    /// noToRes alone if Note is empty. With To set, an empty From gives set-to under noFromRes,
    /// otherwise changed-from under toAndFromRes.
    /// </summary>
    private static string CreateAuditFromToNote([NotNull]AuditEntryDoc auditEntry, [NotNull]string noToRes, [NotNull]string noFromRes, [NotNull]string toAndFromRes, bool useNoteAsTo)
    {
      if (auditEntry.To.Length == 0)
      {
        if (!useNoteAsTo)
          return AuditAppendNotes(auditEntry, noToRes);
        else
        {
          string toStr = auditEntry.Note;
          if (string.IsNullOrEmpty(toStr) == true)
            return noToRes;
          else
            return RS.AUDIT_SET_TO(noFromRes, toStr);
        }
      }
      else
      {
        if (auditEntry.From.Length == 0)
          return RS.AUDIT_SET_TO(noFromRes, auditEntry.To);
        else
          return RS.AUDIT_CHANGED_FROM(toAndFromRes, auditEntry.From, auditEntry.To);
      }
    }
    #endregion

    #region Sketch methods
    public bool SketchesExist
    {
      get
      {
        bool retVal = false;
        // A null SketchDocument counts as zero sketches, so the result is false; otherwise the
        // loop stops at the first printable index and returns true.
        var sketchCount = SketchDocument == null ? 0 : SketchDocument.DocCount;
        for (var i = 0; i < sketchCount; i++)
        {
          retVal = IsSketchPrintable(i);
          if (retVal)
            break;
        }
        return retVal;
      }
    }
    #endregion

    #region Item Tags

    /// <summary>
    /// Returns a list of all tags attached to items
    /// </summary>
    public List<TagCollection> GetListAllTags()
    {
      List<TagCollection> ret = new List<TagCollection>();
      // The list is filled depth-first from RootGroup, with each group's own items added before
      // its subgroups are visited.
      ListAllTags(RootGroup, ret);
      return ret;
    }

    private static void ListAllTags([NotNull]GroupingDoc gDoc, [NotNull]List<TagCollection> list)
    {
      ItemsDoc items = gDoc.Items;
      ItemDoc i;

      // GetFirst and GetNext walk the items until a null item ends the loop.
      items.GetFirst(out i);
      while (i != null)
      {
        ItemSummaryRefDoc sum;
        // Items without a summary reference add nothing; each item that has one adds its whole tag
        // collection, even if that collection is empty.
        if (i.GetSummaryRef(out sum) == true)
          list.Add(sum.Tags); // Add the tag
        items.GetNext(ref i);
      }

      GroupingDoc g;
      gDoc.GetFirst(out g);
      while (g != null)
      {
        // Recursion visits every descendant group, so call depth grows with how deeply groups are
        // nested.
        ListAllTags(g, list);
        gDoc.GetNext(ref g);
      }
    }

    /// <summary>
    /// Returns a list of unique tag names from all tags
    /// attached to items.
    /// </summary>
    /// <returns></returns>
    public List<String> GetUniqueTagNames()
    {
      var tagCollections = GetListAllTags();
      var uniqueTagList = new List<string>();

      // Names keep the order of their first appearance; List.Contains compares strings by ordinal
      // equality, so "A" and "a" are both kept.
      foreach (TagCollection tagCol in tagCollections)
        foreach (Tag tag in tagCol)
          if (uniqueTagList.Contains(tag.Name) == false)
            uniqueTagList.Add(tag.Name);

      return uniqueTagList;
    }

    /// <summary>
    /// Returns a TagItemList for the given tag
    /// </summary>
    public TagItemList GetTagItemList([NotNull]string name)
    {
      var ret = new TagItemList(name);
      // The result is created with the tag name and then filled by the ref overload, starting at
      // RootGroup.
      GetTagItemList(name, ref ret, RootGroup);
      return ret;
    }
    #endregion

    private static string AuditAppendNotes([NotNull]AuditEntryDoc auditEntry, string entry)
    {
      // An empty label yields empty output even when Note has text; otherwise Note follows after
      // one space, e.g. label "Copied" and Note "twice" give "Copied twice".
      if (string.IsNullOrEmpty(entry))
        return string.Empty;

      string auditNote = auditEntry.Note;
      if (!string.IsNullOrEmpty(auditNote))
        return entry + " " + auditNote;
      else
        return entry;
    }
    #endregion
  }
}
