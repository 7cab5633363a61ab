/*
 * Runs configurable inspection rules over an estimate's line items and collects the resulting
 * violations. InspectNonAsync serializes each run under a lock. It stores the estimate and price
 * list in instance fields and rebuilds the item lists when the estimate has changed. It then
 * applies rules once to the whole-estimate list and again to each group, walking the grouping tree
 * depth-first. Helper methods filter which items count, sum tagged quantities, match activity
 * codes and room variables, and build Violation objects. A static list of instances lets any
 * caller notify every registered screen that violations changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.InspRes;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi
{
    public partial class ProjMasterInspectDataNew
    {
       /// <summary>
       /// Sketch projects get an empty list before the lock is taken, so no shared state is
       /// touched. Otherwise the whole run holds _inspectLock, because the fields written here
       /// (launch mode, estimate, price list, item lists, grand total) are read by the rule helpers
       /// during the same run. The item lists must be ready before either rule pass starts.
       /// </summary>
       [NotNull]
       public List<Violation> InspectNonAsync([NotNull] EDPL.EDPL edpl, [CanBeNull] List<string> rules, InspSettingsEnum inspLaunchMode, bool doLog)
       {
          List<Violation> violations = new List<Violation>();

          if (edpl.ED.Info.ProjType == ProjectType.Sketch)
          {
             return violations;
          }

          lock (_inspectLock)
          {
             _inspLaunchMode = inspLaunchMode;

             _estData = edpl.ED;
             _priceList = edpl.PL;

             // _estData is shared amongst various screens in the main window.
             // Its WhenLastChanged increments as the object changes,
             // so check it to see whether the item lists need rebuilding.
             if (_lastRunTime == DateTime.MinValue || _lastRunTime <= _estData.WhenLastChanged)
             {
                SetItemLists();

                // The grand total is cached together with the item lists, so every violation built
                // in later runs carries the total from the last rebuild, not a fresh one.
                _currentGrandTotal = GetGrandTotal();
                _lastRunTime = DateTime.Now;
             }

             // The whole-estimate pass passes a null group, and then the per-group pass runs. Both
             // append to the same violations list, so its order is estimate-level first, then
             // groups in depth-first order.
             ApplyItemsToRules(null, EstimateItemList, rules, violations);
             SpinThroughGrp(rules, violations);

             if (doLog)
             {
                LogViolations(violations);
                if (inspLaunchMode.HasFlag(InspSettingsEnum.PreEstimate))
                {
                   // This runs only in pre-estimate mode and only after both passes. It relies on
                   // the list being complete, since anything absent from it is treated as
                   // resolved.
                   MarkAllViolationsNotInThisListResolved(violations);
                }
             }

             foreach (Violation v in violations)
             {
                // Explanations are looked up by group id and rule name whether or not logging is
                // on.
                v.IgnoredExplanationForViolation = GetExplanationFromViolation(v.GrpId, v.RuleName);
             }
          }
          return violations;
       }

       /// <summary>
       /// Both lists are cleared first because AccumulateItems only appends. Without the clear,
       /// every rebuild would duplicate items from earlier runs.
       /// </summary>
       private void SetItemLists()
       {
          // These two lists used through the run to create and access the
          // Items for each rule run.
          EstimateItemList.Clear();
          EstimateItemsPerGroup.Clear();

          GroupingDoc rootGroup = _estData.RootGroup;

          AccumulateRecursive(rootGroup);
       }

       /// <summary>
       /// Walks depth-first: a group's own items are accumulated before its children's, and
       /// GetFirst/GetNext step through the direct children in order.
       /// </summary>
       public void AccumulateRecursive([NotNull] GroupingDoc group)
       {
          AccumulateItems(group);
          GroupingDoc childGrp;
          if (group.GetFirst(out childGrp))
          {
             do
             {
                AccumulateRecursive(childGrp);
             } while (group.GetNext(ref childGrp));
          }

       }

       /// <summary>
       /// Starts the per-group rule pass at the estimate's root group, using the item lists built
       /// by SetItemLists.
       /// </summary>
       public void SpinThroughGrp(List<string> rules, [NotNull] List<Violation> violations)
       {
          GroupingDoc rootGroup = _estData.RootGroup;
          SpinThroughGrp(rootGroup, rules, violations);
       }

       /// <summary>
       /// Rules run only for groups that gained at least one item in AccumulateItems, but children
       /// are visited even when the parent had none.
       /// </summary>
       public void SpinThroughGrp([NotNull] GroupingDoc grp, List<string> rules, [NotNull] List<Violation> violations)
       {
          if (EstimateItemsPerGroup.ContainsKey(grp.ID))
          {
             ApplyItemsToRules(grp, EstimateItemsPerGroup[grp.ID], rules, violations);
          }

          GroupingDoc childGrp;
          if (grp.GetFirst(out childGrp))
          {
             do
             {
                SpinThroughGrp(childGrp, rules, violations);
             } while (grp.GetNext(ref childGrp));
          }

       }

       /// <summary>
       /// Returns false for an item whose availability says it replaces another. It also returns
       /// false when the quick lookup reports the item as replaced or upgraded in any of the three
       /// listed ways. An item with no replaced-by entry, or with any other replaced-by type,
       /// returns true.
       /// </summary>
       internal bool UseUpgradeOrUpgradedItemForInspection(ItemAvailabilityType availability, int ID)
       {
          if (availability == ItemAvailabilityType.ItemReplacesAnother)
          {
             return false;
          }

          IDRefList refList = default(IDRefList);
          ItemReplacedByType replacedByType = default(ItemReplacedByType);
          if (_estData.QuickLookup.GetReplacedBy(ID, out refList, out replacedByType))
          {
             // Being replaced is held in ItemReplacedByType, not in the availability.
             if (replacedByType == ItemReplacedByType.ItemReplacedByAnother ||
                 replacedByType == ItemReplacedByType.UpgradedUseForSettlement ||
                 replacedByType == ItemReplacedByType.UpgradedDoNotUseForSettlement)
             {
                return false;
             }
          }

          return true;
       }

       /// <summary>
       /// Turns a group's items into EstItem objects through a chain of filters. An item must have
       /// a summary ref that resolves to a sum item not built from a component. It must accumulate,
       /// have no task project GUID (unless the project is a sketch), and pass the
       /// upgrade/replacement check.
       /// </summary>
       public void AccumulateItems([NotNull] GroupingDoc grp)
       {
          ItemsDoc items = grp.Items;
          ItemDoc itemDoc;
          int grpID = grp.ID;
          // Looked up once per group and reused for each RFG item below. It is -1 when the
          // estimate has no DMOFEE equipment component.
          int dmoFeeComponenntId = GetDmoFeeComponentId();

          ItemSummaryRefDoc summaryRef;
          SumItemDoc sumDoc = default(SumItemDoc);

          if (items.GetFirst(out itemDoc))
          {
             do
             {
                // A DMO Item can have a summary ref or a component.  No item should have both.
                // Inspection should only care about items with summary refs.
                if (itemDoc.GetSummaryRef(out summaryRef))
                {
                   int itemId = itemDoc.ID;
                   if (_estData.Get(summaryRef.SumRef, out sumDoc))
                   {
                      if (sumDoc.FromComponent == false)
                      {
                            if (_estData.LIN_DoesItemAccumulate(itemId))
                            {
                               if (string.IsNullOrEmpty(itemDoc.TaskProjectGUID) || _estData.Info.ProjType == ProjectType.Sketch)
                               {
                                  if (UseUpgradeOrUpgradedItemForInspection(itemDoc.Availability, itemId))
                                  {
                                     EstItem est = new EstItem(_estData, _priceList, summaryRef, sumDoc, itemDoc, _hasContentsPurchased, itemDoc.InspectionExclusionSetting);
                                     // Only roofing items with activity "&" or "-" get the DMO fee
                                     // check. It asks whether the DMOFEE component references this
                                     // sum item's id, and all other items keep the default value.
                                     if (est.Cat == "RFG")
                                     {
                                        if (est.Act == "&" || est.Act == "-")
                                        {
                                           //regarding the sumdoc.ID as the id of the labor item that dmofee would assemble to
                                           est.HasDmoFeeComponent = _estData.QuickLookup.QLCmps.SumIdExistsInComponenet(dmoFeeComponenntId, sumDoc.ID);
                                        }
                                        
                                     }
                                     est.IsSketchFlooringItem = sumDoc.SketchAlgorithmType == (int) Sketch.Interface.AlgorithmType.Flooring;

                                     // The same EstItem instance goes into both the per-group
                                     // dictionary and the flat estimate list, so a change made
                                     // through one is visible through the other.
                                     if (!EstimateItemsPerGroup.ContainsKey(grpID))
                                     {
                                        EstimateItemsPerGroup.Add(grpID, new List<EstItem>());
                                     }
                                     EstimateItemsPerGroup[grpID].Add(est);
                                     EstimateItemList.Add(est);
                                  }
                               }
                            }
                      }
                   }
                }
             } while (items.GetNext(ref itemDoc));
          }

       }

       /// <summary>
       /// Returns the ID of the first equipment component whose code is exactly "DMOFEE", or -1
       /// when none matches.
       /// </summary>
       private int GetDmoFeeComponentId()
       {
          EquComponentsDoc equComponents = _estData.Components.EquComponents;
          foreach (ComponentDoc equComponent in from ComponentDoc equComponent in equComponents where equComponent.Code == "DMOFEE" select equComponent)
          {
             return equComponent.ID;
          }
          return -1;

       }

       /// <summary>
       /// A null or empty rules list makes every rule eligible. A non-empty list that lacks this
       /// rule returns false at once, leaving the out values at their defaults without reading
       /// settings. Otherwise the enabled flag comes from the current launch mode. suppressUi is
       /// set only when the rule is disabled and its SuppressUiIfDisabled setting is on, while the
       /// help, description and bypass overrides are read either way.
       /// </summary>
       private bool ShouldRun(string rule, List<string> rules, out string helpStringOverride, out string descStringOverride, out bool suppressUi, out bool hideBypassField)
       {
          suppressUi = false;
          helpStringOverride = null;
          descStringOverride = null;
          hideBypassField = false;

          if (rules != null && rules.Count > 0)
          {
             if (!rules.Contains(rule))
             {
                return false;
             }
          }

          bool shouldRun = ShouldRun(rule, _inspLaunchMode);

          if (!shouldRun && InspectionSettings.GetBoolValue(rule, InspSettingsEnum.SuppressUiIfDisabled))
          {
             suppressUi = true;
          }

          helpStringOverride = InspectionSettings.GetStringValue(rule, InspSettingsEnum.HelpStringOverride);
          descStringOverride = InspectionSettings.GetStringValue(rule, InspSettingsEnum.DescStringOverride);
          hideBypassField = InspectionSettings.GetBoolValue(rule, InspSettingsEnum.HideBypassField);
          return shouldRun;
       }

       /// <summary>
       /// Reads the rule's boolean setting for whichever flag is passed in, typically the launch
       /// mode.
       /// </summary>
       public bool ShouldRun(string ruleName, InspSettingsEnum setting)
       {
          return InspectionSettings.GetBoolValue(ruleName, setting);
       }

       /// <summary>
       /// True for every product except ENGLAND.
       /// </summary>
       public static bool IsNotUk(BuildProductEnum product)
       {
          return product != BuildProductEnum.ENGLAND;
       }

       /// <summary>
       /// Deletes the item from the estimate, then tells all registered listeners so their
       /// violation views can refresh.
       /// </summary>
       public void DeleteItem(int itemId)
       {
          _estData.LIN_ObjectDel(itemId, false, true, false);
          NotifyInspectionOfViolationChange();
       }

       /// <summary>
       /// When a required-field status is given, the caller's description override is discarded and
       /// replaced with one derived from that status and the estimate's Xm8State, and the status
       /// also gets a display name. The group label falls back to the group code when its
       /// description is empty. Each violation records the cached grand total, then gets the
       /// generic description if its own is empty.
       /// </summary>
       [NotNull]
       private Violation SetViolation([NotNull] GroupingDoc grp, string ruleName, int ruleId, double maxVal, string explanation, ViolationEditor editor, string helpStringOverride, string descStringOverride, bool doNotShow, bool hideBypassField, [CanBeNull] RequiredFieldStatus requiredFieldStatus = null)
       {
          if (requiredFieldStatus != null)
          {
             descStringOverride = RequiredFieldStatus.GetDesc(requiredFieldStatus, _estData.Xm8State);
             SetRequiredFieldStatusName(requiredFieldStatus);
          }
          string desc = grp.Desc;
          string grpDesc = desc.Length > 0 ? desc : grp.Code;
          bool dontCheckForDuplication = InspectionSettings.GetBoolValue(ruleName, InspSettingsEnum.DontCheckForDuplication);
          bool bypassAndResolveOnApplyCrew = InspectionSettings.GetBoolValue(ruleName, InspSettingsEnum.BypassAndResolveOnApplyCrew);

          Violation viol = new Violation(grp.ID, grpDesc, ruleName, ruleId, maxVal, explanation, editor, _currentGrandTotal, 0, helpStringOverride, descStringOverride, doNotShow, hideBypassField, dontCheckForDuplication, bypassAndResolveOnApplyCrew, requiredFieldStatus);
          SetDefaultViolationDesc(viol);
          return viol;
       }

       private void SetRequiredFieldStatusName(RequiredFieldStatus rfs)
       {
          // Only the listed date and contact fields get a name. Any other field leaves rfs.Name as
          // it was.
          switch (rfs.Field)
          {
             case RequiredField.ADM_DATE_CONTENTS_COMPLETED:
             case RequiredField.ADM_DATE_CONTACTED:
             case RequiredField.ADM_DATE_OF_LOSS:
             case RequiredField.ADM_DATE_RECEIVED:
             case RequiredField.ADM_DATE_ASSIGNED:
             case RequiredField.ADM_DATE_INSPECTED:
             case RequiredField.ADM_DATE_ENTERED:
             case RequiredField.ADM_DATE_PROJECTED_COMPLETE:
             case RequiredField.ADM_DATE_PROJECTED_START:
                rfs.Name = GetDateName(rfs.Field);
                break;
             case RequiredField.ADM_CLAIM_REP:
             case RequiredField.ADM_ESTIMATOR:
             case RequiredField.ADM_REFERENCE:
             case RequiredField.ADM_CONTRACTOR:
             case RequiredField.ADM_AGENCY:
                {
                   rfs.Name = GetContactName(rfs.Field);
                   break;
                }
             default:
                break;
          }
       }



       private static void SetDefaultViolationDesc(Violation v)
       {
          // Fallback text from the resource table, used so no violation is shown with an empty
          // description.
          if (string.IsNullOrEmpty(v.RuleDesc))
          {
             v.RuleDesc = Ixrerio.Data.InspRes.RC.GetStr("GENERIC_INSP_VIOLATION_DESC");
          }
       }

       /// <summary>
       /// Sums one tag's value across a list of items. The tag must contain a PCT separator. The
       /// text after it is split on COMMA into activity, units, an optional calc variable and an
       /// optional expression, and at least the first two parts are required. An item counts only
       /// if its INSP_TAG tag string contains the whole tag and it is not excluded from rules.
       /// Sketch flooring items are skipped unless the flag asks for them. Items matched here are
       /// recorded on TempViolation through GetValueForItem.
       /// </summary>
       private double AccumulateItemsForTag([NotNull] string tag, [NotNull] List<EstItem> itemList, bool includbrimeRelFlooringAlgorithmItems = false)
       {
          double accumTagValue = 0;

          // Split the tag into a code/value pair and a units value.
          string[] auditData = tag.Split(PCT)[1].Split(COMMA);

          Core.Data.Tag itemTag = default(Core.Data.Tag);
          foreach (EstItem item in itemList)
          {
             if (item.Tags != null && item.Tags.GetTagByName("INSP_TAG", out itemTag))
             {
                if ((!includbrimeRelFlooringAlgorithmItems &&  item.IsSketchFlooringItem))
                {
                   continue;
                }

                if (item.InspExclusionSetting != InspectionExclusionSetting.ExcludeFromRules)
                {
                   if (itemTag.TagStringValue.Contains(tag))
                   {
                      // Sum together all the items that are marked with the appropriate code.
                      // RFG|&|SQ|#FS
                      string calc = auditData.Length > 2 ? auditData[2] : NotApplicable;
                      string expression = auditData.Length > 3 ? auditData[3] : NotApplicable;
                      accumTagValue += GetValueForItem(item, auditData[0], auditData[1], calc, expression, TempViolation);
                   }
                }
             }
          }

          return accumTagValue;
       }

       
       /// <summary>
       /// Returns 0 when the activity doesn't match, when a required calc variable is absent from
       /// the item's calc, or when the quantity can't be converted to the rule's units. Units "#"
       /// count items: an item not in Each contributes 1, while an Each item contributes its
       /// converted quantity. For example, a 3 Each item gives 3 and a 40 SF item gives 1. Each
       /// item that contributes is added to v's offending items.
       /// </summary>
       private static double GetValueForItem([NotNull] EstItem estItem, string act, string units, string variable, string expression, [NotNull] Violation v)
       {
          if (!ActivityMatches(estItem.Act, act))
          {
             return 0;
          }
          if (variable != NotApplicable &&
              !RoomVarIsMatch(variable, estItem.Calc))
          {
             return 0;
          }
          double qty = estItem.Qty;

          if (ConvertQuantityToUnit(estItem.Unit, EstItem.GetUnitEnumFromString(units), ref qty))
          {
             if (units == "#")
             {
                if (estItem.Unit != Units.Each)
                {
                   v.AddOffendingItem(estItem.Id);
                   return 1;
                }
             }
             v.AddOffendingItem(estItem.Id);
             return qty;
          }
          return 0;
       }
       

       /// <summary>
       /// Maps the item's activity to the rule activities it satisfies, and "@" in the rule matches
       /// any of the four listed item activities. Item "&amp;" satisfies rule "-" or "+". For
       /// example, item "&amp;" with rule "+" gives true, and item "-" with rule "+" gives false.
       /// Any other item activity never matches.
       /// </summary>
       internal static bool ActivityMatches(string estItemAct, string act)
       {
          switch (estItemAct)
          {
             case "-":
                if (act == "-" || act == "@")
                {
                   return true;
                }
                break;
             case "+":
                if (act == "+" || act == "@")
                {
                   return true;
                }
                break;
             case "&":
                if (act == "-" || act == "+" || act == "@")
                {
                   return true;
                }
                break;
             case "R":
                if (act == "R" || act == "@")
                {
                   return true;
                }
                break;
          }
          return false;
       }

       /// <summary>
       /// Adds only the variables the estimate reports for the group. SQ also adds SF as SQ times
       /// 100, so 2.5 SQ gives SF 250. Add is used, so grpVars must not already hold any of these
       /// keys, or the call throws.
       /// </summary>
       private static void LoadGrpVars([NotNull] Busi.EstimateData.EstData estData, int grpId, [NotNull] IDictionary<string, double> grpVars)
       {
          object result;
          if (estData.GetVariableValueForGrp(grpId, 0, "F", out result, false, true))
          {
             grpVars.Add("F", (double)result);
          }
          if (estData.GetVariableValueForGrp(grpId, 0, "W", out result, false, true))
          {
             grpVars.Add("W", (double)result);
          }
          if (estData.GetVariableValueForGrp(grpId, 0, "C", out result, false, true))
          {
             grpVars.Add("C", (double)result);
          }
          if (estData.GetVariableValueForGrp(grpId, 0, "WC", out result, false, true))
          {
             grpVars.Add("WC", (double)result);
          }
          if (estData.GetVariableValueForGrp(grpId, 0, "PF", out result, false, true))
          {
             grpVars.Add("PF", (double)result);
          }
          if (estData.GetVariableValueForGrp(grpId, 0, "PC", out result, false, true))
          {
             grpVars.Add("PC", (double)result);
          }
          if (estData.GetVariableValueForGrp(grpId, 0, "SQ", out result, false, true))
          {
             grpVars.Add("SQ", (double)result);
             grpVars.Add("SF", (double)result * 100);
          }
       }

       private static bool Dimensioned(double dimension)
       {
          // True only when the dimension compares as greater than zero under
          // SysMath.CompareDoubles, so zero and negatives count as not dimensioned.
          return (SysMath.CompareDoubles(dimension, 0) > 0);
       }

       /// <summary>
       /// The loss type code must be a key of the map. An empty profile list for that code matches
       /// any profile, and otherwise the project's profile code must be listed.
       /// </summary>
       private bool TypeOfLossAndProfileAreTheftOrBurglary([NotNull] Dictionary<string, List<string>> tolProfileCodes)
       {
          string tol = _estData.Adm.CoverageLossInfo.TOLCode;
          string profile = _estData.Info.ProfileCode;

          List<string> profileCodes;
          if (tolProfileCodes.TryGetValue(tol, out profileCodes))
          {
             if (profileCodes.Count == 0 || profileCodes.Contains(profile))
             {
                return true;
             }
          }
          return false;

       }


       /// <summary>
       /// An empty map matches every category. A category not in the map gives false, and a listed
       /// category with no selectors matches any selector. In non-exact mode, +, -, &lt; and &gt;
       /// are stripped from the item's selector before lookup, so "ABC+" matches a rule entry
       /// "ABC".
       /// </summary>
       internal static bool CatSelIsInAuditRule([NotNull] string cat, [NotNull] string sel, [NotNull] Dictionary<string, List<string>> catsSels, bool matchSelExact)
       {
          if (catsSels.Keys.Count == 0)
          {
             return true;
          }
          List<string> sels;
          if (catsSels.TryGetValue(cat, out sels))
          {
             if (sels.Count == 0)
             {
                return true; //There is no sel for this cat so it must match
             }
             if (matchSelExact)
             {
                if (sels.Contains(sel))
                {
                   return true;
                }
             }
             else
             {
                string selNoOperator = sel.Replace("+", "").Replace("-", "").Replace("<", "").Replace(">", "");
                if (sels.Contains(selNoOperator))
                {
                   return true;
                }
             }
          }
          return false;
       }

       /// <summary>
       ///  Duplicate labor minimum items always have the same link as items are accumulated.
       /// </summary>
       private bool DuplicateMinimumsExist([NotNull] Violation v)
       {
          // Maps each labor code to item ids. An id is added once per whole unit of quantity, so a
          // single item with quantity 2 already forms a duplicate.
          Dictionary<string, List<int>> linkGroups = new Dictionary<string, List<int>>();

          // This is the violation's own list, not a copy. Clearing it is safe only because the
          // loop over it ends before the clear below.
          List<int> itemIds = v.OffendingItems;
          foreach (int itemId in itemIds)
          {
             ItemDoc item;
             if (_estData.Get(itemId, out item))
             {
                TransferItemDoc transferItem = TransferItemDoc.Create();
                ErrorStatus err = transferItem.GetFromLinObj(_estData, item, null, ItemFlags.Item | ItemFlags.Components | ItemFlags.Assemblies);
                if (err == ErrorStatus.Success && transferItem.FromComponent == false)
                {
                   // Items with no labor assembly under "+" return an empty code and take no part
                   // in the duplicate check. The quantity is truncated by the int cast, so 2.7
                   // adds the id twice and anything below 1 adds it never.
                   string laborCode = GetLaborCode(transferItem);
                   if (laborCode.Length > 0)
                   {
                      // Loop through the quantity in order to determine if there are multiple minimums that should exist.
                      for (int i = (int)transferItem.Qty; i > 0; i--)
                      {
                         List<int> groups;
                         if (linkGroups.TryGetValue(laborCode, out groups))
                         {
                            groups.Add(itemId);
                         }
                         else
                         {
                            groups = new List<int> { itemId };
                            linkGroups.Add(laborCode, groups);
                         }
                      }
                   }
                }
             }
          }
          // Remove all offending items
          v.OffendingItems.Clear();
          // Loop through the dictionary keys and check to see if there are multiple items assigned to the same groups.
          foreach (string key in linkGroups.Keys)
          {
             var groups = linkGroups[key];
             // Only labor codes collected more than once put their items back. The Contains check
             // keeps an item that was added several times from being listed twice, and the method
             // returns true when any item remains.
             if (groups.Count > 1)
             {
                //mark these group members as offending items
                foreach (int id in groups)
                {
                   if (!v.OffendingItems.Contains(id))
                   {
                      v.OffendingItems.Add(id);
                   }
                }
             }

          }
          if (v.OffendingItems.Count > 0)
          {
             return true;
          }
          return false;
       }

       /// <summary>
       /// Gets the "+" activity, creating it if needed, then returns the code of the first assembly
       /// component in division "L". It returns an empty string when there is no such component.
       /// </summary>
       public string GetLaborCode([NotNull] TransferItemDoc trItem)
       {
          TransferItemActivityDoc actDoc = trItem.FindActivityCreateIfNeeded("+");
          if (actDoc != null)
          {
             TransferItemAssemblyDoc assemblyDoc;
             if (actDoc.ItemAssemblies.GetFirst(out assemblyDoc))
             {
                do
                {
                   if (assemblyDoc.Component.Div == "L")
                      return assemblyDoc.Component.Code;
                } while (actDoc.ItemAssemblies.GetNext(ref assemblyDoc));

             }
          }
          return "";
       }

       /// <summary>
       /// A missing variable or a value comparing equal to zero gives 0. Otherwise Rounding is
       /// added before rounding to two decimals.
       /// </summary>
       private static double GetVariableValue([NotNull] string variable, [NotNull] IDictionary<string, double> grpVars)
       {
          double result;

          if (grpVars.TryGetValue(variable, out result))
          {
             if (SysMath.CompareDoubles(result, 0) == 0)
             {
                return 0;
             }

             return SysMath.Round(result + Rounding, 2);
          }

          return 0;
       }

       /// <summary>
       /// Parses the item's calc and checks variable tokens in order, dropping any prefix up to the
       /// first period, so "R1.F" is compared as "F". An exact match returns true. The first "WC"
       /// token ends the scan, returning true only for a room variable of "C" or "W".
       /// </summary>
       internal static bool RoomVarIsMatch(string roomVar, [NotNull] string itemCalc)
       {
          var calcItemTokens = Evaluator.Parse(itemCalc, new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.StrictImpliedMultiply));

          foreach (Evaluator.Token calcItemToken in calcItemTokens)
          {
             if (calcItemToken.Type == Core.Sys.Evaluator.TokenType.Variable)
             {
                string var = calcItemToken.Reference;
                if (var.Contains("."))
                {
                   int period = var.IndexOf('.');
                   var = var.Substring(period + 1);
                }
                if (var == roomVar)
                {
                   return true;
                }
                else if (var == "WC")
                {
                   return roomVar == "C" || roomVar == "W";
                }
             }
          }
          return false;
       }

       /// <summary>
       /// Calls the delegate of every registered instance that has one. InvalidOperationException
       /// from a handler is swallowed so the others still run. Returns true if any instance had a
       /// delegate, even one that threw.
       /// </summary>
       public static bool NotifyInspectionOfViolationChange()
       {
          bool atLeast1InspectIsPresent = false;
          foreach (ProjMasterInspectDataNew insDataNew in pmidnToNotify)
          {
             VoidDelegate refreshCurrentViolation = insDataNew.ViolationChangedNotification;
             if (refreshCurrentViolation != null)
             {
                try
                {
                   refreshCurrentViolation();
                }
                catch (InvalidOperationException)//wpf/winforms interoperability does not always seem to work right
                {
                }
                atLeast1InspectIsPresent = true;
             }
          }
          return atLeast1InspectIsPresent;
       }
       /// <summary>
       /// Both steps are needed: the handler must be attached and the instance must be in the
       /// static list, or NotifyInspectionOfViolationChange never reaches it.
       /// </summary>
       public static void SetupViolationChangedListener([NotNull] ProjMasterInspectDataNew insDataNew, VoidDelegate refreshCurrentViolation)
       {
          insDataNew.ViolationChangedNotification += refreshCurrentViolation;
          pmidnToNotify.Add(insDataNew);
       }

       /// <summary>
       /// Sets the notification to null, which drops every handler on the instance and not just the
       /// one passed in, and removes the instance from the static list.
       /// </summary>
       public static void CleanupViolationChangedListener([NotNull] ProjMasterInspectDataNew insDataNew, VoidDelegate refreshCurrentViolation)
       {
          insDataNew.ViolationChangedNotification = null;
          pmidnToNotify.Remove(insDataNew);
       }
    }
}
