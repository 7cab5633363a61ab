/*
 * Fills rough-draft report documents from one estimate: area measurements, payment tracker
 * entries, sublimit recaps, grouping totals, line-item amounts and recap add-on and tax figures.
 * InitAB must run before most helpers, because they read _projAB, _rt and _ptInfo, which it builds
 * or refreshes. Grouping totals are fetched by building a chain of question/answer pairs
 * (CreateFilter, then AddPairToTail) and asking _projAB for one value through GetDoubleAnswer.
 * Recap amounts come either from the report totals in _rt or from summing the permits-and-fees or
 * BSC breakdowns with ActBDCalcSumValues. Most results are rounded to two decimals, and the tax
 * helpers handle at most the first seven sales taxes.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using ValueType = Ixrerio.Busi.ProjAccum.ValueType;

namespace Ixrerio.Rpt.DataReports
{

    /// <summary>
    /// Abstract base for rough-draft report builders. Only _estData is set in every case; the other
    /// fields are supplied by a constructor or filled by InitAB, and derived classes share them.
    /// </summary>
    public abstract class BaseRoughDraftXML
    {
        /// <summary>
        /// Sentinel room name, internal so other classes in the assembly can compare against the
        /// same value.
        /// </summary>
        internal const string DEFAULT_ROOM_NAME  = "__$$$DEFAULT$$$__";

        /// <summary>
        /// Single-letter item-type codes, one for line items and one for notes.
        /// </summary>
        internal const string ITEM_TYPE_ITEM = "I";
        internal const string ITEM_TYPE_NOTE = "N";

        /// <summary>
        /// Both constants are upper case, so ordinal comparisons against them only match upper-case
        /// text.
        /// </summary>
        internal const string THUMBNAIL = "THUMBNAIL";
        internal const string JPG_EXT = ".JPG";

        [NotNull]
        protected EstData _estData;
        /// <summary>
        /// Either handed in by the second constructor or built by InitAB. When it is handed in,
        /// InitAB does not accumulate it again, so the caller must pass an already accumulated
        /// instance.
        /// </summary>
        protected Ixrerio.Rpt.ProjAB.ProjAB _projAB;
        /// <summary>
        /// Reassigned from _projAB on every InitAB call, so it always matches the current _projAB.
        /// </summary>
        protected ReportTotals _rt;       // shortcut for reading report totals
        /// <summary>
        /// Stays null when the estimate's payment tracker is not generated, and
        /// AddPaymentTrackerData then adds nothing.
        /// </summary>
        protected PTInfo _ptInfo;

        /// <summary>
        /// Leaves _projAB null, so InitAB will build and accumulate its own.
        /// </summary>
        protected BaseRoughDraftXML([NotNull]
        EstData estData)
        {
            _estData = estData;
        }

        /// <summary>
        /// A null projAB gives the same state as the single-argument constructor.
        /// </summary>
        protected BaseRoughDraftXML([NotNull]
        EstData estData, Ixrerio.Rpt.ProjAB.ProjAB projAB)
        {
            _estData = estData;
            _projAB = projAB;
        }

        /// <summary>
        /// Must run before any helper that reads _projAB, _rt or _ptInfo, or those helpers hit
        /// null. Calling it again does not rebuild an existing _projAB, but it does rebuild _ptInfo
        /// when the tracker is generated.
        /// </summary>
        protected void InitAB()
        {
            if (_projAB == null)
            {
                // Claim filters are ignored. SuppressEmptyGrps is set before AccumulateProjAmounts
                // so it is in effect during accumulation, and WasAccumed later reads the same
                // setting.
                _projAB = new Ixrerio.Rpt.ProjAB.ProjAB(_estData, ProjAmountsIgnore.ignore_ClaimFilters);
                _projAB.ProjAmounts.Settings.SuppressEmptyGrps = true;
                _projAB.AccumulateProjAmounts();
            }

            // Runs whether _projAB was built here or supplied, so report totals are always taken
            // from the instance in use.
            _rt = _projAB.ProjAmounts.ReportTots;

            // Payment data is only gathered for a generated tracker, and every payment amount is
            // accumulated before the amounts are read.
            if (_estData.PaymentTracker.Generated)
            {
                _ptInfo = new PTInfo(_estData);
                _ptInfo.Amounts.AccumulateAll(true);
            }
        }

        /// <summary>
        /// Each area measurement is the room total plus the group total for the same variable,
        /// rounded to two places. For example, room W 120.456 plus group W 10 gives SFWalls 130.46.
        /// If grp.ID is not in the accumulated group list, areaDimVars is left untouched, including
        /// the sketch values.
        /// </summary>
        protected void AddAreaDimVars(GroupingDoc grp, LIGroupDoc grpEle)
        {
            var areaDimVars = grpEle.AreaDimVariables;
            GroupInfo groupInfo;
            if (_projAB.ProjAmounts.GroupList.TryGetValue(grp.ID, out groupInfo))
            {
                // Both totals come from the same GroupInfo, so they cover the same grouping.
                DimVars roomDimVars = groupInfo.RoomTotals.DimVars;
                DimVars groupDimVars = groupInfo.GroupTotals.DimVars;

                areaDimVars.SFWalls = SysMath.Round(roomDimVars.W + groupDimVars.W, 2);
                areaDimVars.SFCeiling = SysMath.Round(roomDimVars.C + groupDimVars.C, 2);
                areaDimVars.SFWallsCeiling = SysMath.Round(roomDimVars.WC + groupDimVars.WC, 2);
                areaDimVars.SFFloor = SysMath.Round(roomDimVars.F + groupDimVars.F, 2);
                areaDimVars.SYFloor = SysMath.Round(roomDimVars.SY + groupDimVars.SY, 2);
                areaDimVars.LFFloorPermimeter = SysMath.Round(roomDimVars.PF + groupDimVars.PF, 2);
                areaDimVars.LFLongWall = SysMath.Round(roomDimVars.LW + groupDimVars.LW, 2);
                areaDimVars.LFShortWall = SysMath.Round(roomDimVars.SW + groupDimVars.SW, 2);
                areaDimVars.LFCeilingPerim = SysMath.Round(roomDimVars.PC + groupDimVars.PC, 2);

                // Sketch Package Var : "F" - Largest Floor
                areaDimVars.SFSketchFloor = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "F", false, true), 2);

                // Sketch Package Var : "TSF" - SF Floor
                areaDimVars.SFSketchTotalFloor = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "TSF", false, true), 2);

                // Sketch Package Var : "IW" - Interior Wall
                areaDimVars.SFSketchInteriorWall = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "IW", false, true), 2);

                // Sketch Package Var : "EW" - Exterior Wall
                areaDimVars.SFSketchExteriorWall = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "EW", false, true), 2);

                // Sketch Package Var : "EPW" - Exterior Wall Perimeter
                areaDimVars.LFSketchExtWallPerim = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "EPW", false, true), 2);

                // Sketch Package Var : "SF" - Roofing SF
                areaDimVars.SFSketchRoof = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "SF", false, true), 2);

                // Sketch Package Var : "SQ" - Roofing SQ
                areaDimVars.SketchRoofSquares = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "SQ", false, true), 2);

                // Sketch Package Var : "P" - Roofing Perimeter
                areaDimVars.LFSketchRoofPerimeter = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "P", false, true), 2);

                // Sketch Package Var : "R" - Roofing Ridge
                areaDimVars.LFSketchRoofRidge = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "R", false, true), 2);

                // Sketch Package Var : "HIP" - Roofing Hip
                areaDimVars.LFSketchRoofHip = SysMath.Round(_estData.GetSketchVariableForGroup(groupInfo.ID, "HIP", false, true), 2);
            }
        }

        /// <summary>
        /// Copies each tracker payment, voided ones included, into its own RDPayTrackPaymentDoc.
        /// NumPmts counts only payments that are not voided: three payments with one voided give
        /// three entries and NumPmts 2.
        /// </summary>
        protected void AddPaymentTrackerData( RDPayTrackTotals rdPayTrackTotals)
        {
            if (_ptInfo != null)
            {
                var payments = rdPayTrackTotals.Payments;
                rdPayTrackTotals.ALEPaid = _ptInfo.Amounts.WSAmounts.GetTotLOUPaid(-1);

                int numPmts = 0;
                RDPayTrackPaymentDoc rdPayTrackPaymentDoc;
                foreach (PTPaymentDoc payment in _ptInfo.PaymentTracker.Payments)
                {
                    // Voided payments are still listed below; they are only left out of the count.
                    if (!payment.Voided)
                        numPmts ++;

                    // A new document for each payment keeps the list entries independent of one
                    // another.
                    rdPayTrackPaymentDoc = new RDPayTrackPaymentDoc();
                    rdPayTrackPaymentDoc.Date = payment.Date;
                    rdPayTrackPaymentDoc.CheckNumber = payment.CheckNumber;
                    rdPayTrackPaymentDoc.UserID = payment.UserID;
                    rdPayTrackPaymentDoc.Voided = payment.Voided;
                    rdPayTrackPaymentDoc.Recut = payment.Recut;
                    rdPayTrackPaymentDoc.Note = payment.Note;
                    rdPayTrackPaymentDoc.ACVAmount = payment.ACVAmount;
                    rdPayTrackPaymentDoc.RCDeferredAmount = payment.RCDeferredAmount;
                    rdPayTrackPaymentDoc.PaymentType = payment.PaymentType;
                    payments.Add(rdPayTrackPaymentDoc);
                }

                rdPayTrackTotals.NumPmts = numPmts;
            }

        }

        /// <summary>
        /// Walks the coverage's sublimits with GetFirst/GetNext and adds one recap entry per
        /// sublimit, holding its feature, single-item limit and aggregate limit. ACV, RC and
        /// Overage are only filled when policy limit info exists for the coverage and has an entry
        /// for that sublimit ID. A coverage with no sublimits adds nothing.
        /// </summary>
        protected void PopulateSublimitRecap([NotNull] CoverageDoc cov, [NotNull] RDSummaryTotalsDoc totalsEle)
        {
            var subLimits = cov.SubLimits;
            SubLimitDoc subLimit;
            SingleAndAggLimitInfo aggInfo = default(SingleAndAggLimitInfo);
            if (subLimits.GetFirst(out subLimit))
            {
                LimitInfo limInfo;
                // limInfo may come back null; this is checked for each sublimit inside the loop
                // rather than here.
                _projAB.ProjAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(cov.ID, out limInfo);
                // True when the coverage's apply-to setting equals the enum's default value.
                // GetOverageAmount receives this flag for every sublimit of the coverage.
                bool isDefaultApplyTo = _rt.GetCoverageApplyTo(cov.ID) == default(CovApplyTo);

                RDSublimitRecapDoc subLimitRecap = totalsEle.SublimitRecap;
                do
                {
                    var details = new RDSublimitInfoDoc();
                    details.Description = subLimit.Feature;
                    details.SingleItemLimit = subLimit.SingleAmount;
                    details.AggregateLimit = subLimit.AggregateAmount;

                    if (limInfo != null && limInfo.GetSublimitInfoByID(subLimit.ID, out aggInfo))
                    {
                        details.ACV = aggInfo.ACV;
                        details.RC = aggInfo.RCV;
                        details.Overage = aggInfo.GetOverageAmount(isDefaultApplyTo);
                    }

                    // Entries are added with a null key, so they are told apart only by their
                    // order.
                    subLimitRecap.Add(null, details);
                } while (subLimits.GetNext(ref subLimit));
            }
        }

        /// <summary>
        /// Reports whether a group has accumulated content. It returns false when no group info is
        /// found. When empty groups are suppressed, it also returns false if both the room and the
        /// group item counts compare equal to zero. With suppression on, counts of 0 and 0 give
        /// false, while 0 and 3 give true.
        /// </summary>
        protected bool WasAccumed(int grpID)
        {
            var info = _projAB.ProjAmounts.GroupList[grpID];
            if (info == null)
            {
                return false;
            }
            else
            {
                if (_projAB.ProjAmounts.Settings.SuppressEmptyGrps)
                {
                    if (SysMath.CompareDoubles(info.RoomTotals.ItemCount.GetTotal(), 0)==0 && SysMath.CompareDoubles(info.GroupTotals.ItemCount.GetTotal(),0)==0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Defaults to the settlement path, which builds a fresh breakdown.
        /// </summary>
        protected ActivityBreakdown GetActivityBreakdown(Ixrerio.Busi.Transfer.TransferItemDoc trItem)
        {
            return GetActivityBreakdown(trItem, true);
        }
        
        /// <summary>
        /// When isUsedForSettlement is false, the breakdown already accumulated for the item is
        /// returned. When it is true, a new breakdown is filled from the transfer item using the
        /// accumulation settings, so the shared one is not reused.
        /// </summary>
        protected ActivityBreakdown GetActivityBreakdown(Ixrerio.Busi.Transfer.TransferItemDoc trItem, bool isUsedForSettlement)
        {
            if (!isUsedForSettlement)
            {
                return _projAB.ProjAmounts.GetItemActivityBreakdown(trItem);
            }
            else
            {
                var activityBreakdown = new ActivityBreakdown();
                activityBreakdown.FillFromTransferItem(_projAB.ProjAmounts.Settings, trItem);
                return activityBreakdown;
            }
        }

        /// <summary>
        /// Defaults to the settlement breakdown.
        /// </summary>
        protected double GetItemAmount(Ixrerio.Busi.Transfer.TransferItemDoc trItem, string act, ValueType vType)
        {
            return GetItemAmount(trItem, act, vType, true);
        }
        
        /// <summary>
        /// Always asks for the Total extended price type.
        /// </summary>
        protected double GetItemAmount(Ixrerio.Busi.Transfer.TransferItemDoc trItem, string act, ValueType vType, bool isUsedForSettlement)
        {
            return GetItemAmount(GetActivityBreakdown(trItem, isUsedForSettlement), act, vType, ExtPriceType.Total);
        }

        /// <summary>
        /// Sums the breakdown for one activity and value type. The piece-rounding option follows
        /// the estimate's IsDefect28ResetRepriceFlagSet flag, and the sum is rounded to two places.
        /// </summary>
        protected double GetItemAmount(ActivityBreakdown linActBD, string act, ValueType vType, ExtPriceType extPriceType)
        {
            var vars = new ActBDCalcSumValues
            {
                act = act, 
                vType = vType, 
                epType = extPriceType, 
                roundPiecesInAcvCalculation = this._estData.IsDefect28ResetRepriceFlagSet()         
            };

            return SysMath.Round(linActBD.CalculateSum(vars), 2);
        }

        /// <summary>
        /// Adds up activity breakdown components for Labor to get Labor Hours
        /// </summary>
        protected double GetItemLaborHours(ActivityBreakdown linActBD)
        {

            // Only the RCV value type is set; the other fields keep their defaults.
            var vars = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
            };
            // The labor components are first gathered into this list, and their hours are then
            // summed and rounded to two places.
            var labCompList = new LaborComponentList();
            
            linActBD.AccumLabCompList(vars, labCompList);
            return SysMath.Round(labCompList.CalculateLabCompHrs(), 2);
        }

        /// <summary>
        /// Builds the filter chain in order: grouping answered by group, the group ID, the group
        /// part, any code, optionally PWI 0, optionally the coverage, and line-item type L. It then
        /// asks for SUBTOTAL.
        /// </summary>
        protected double GetGroupingRcvSubtotal(int grpID, object grpPart, int covID, bool includePWI)
        {
            ABPairSet foo = this.CreateFilter(ABID.GROUPING, ABID.GROUP);
            this.AddPairToTail(ref foo, ABID.GROUP, grpID); 
            this.AddPairToTail(ref foo, ABID.GROUP_PART, grpPart); 
            this.AddPairToTail(ref foo, ABID.CODE, "*");
            // Adds a literal PWI value of 0 instead of a wildcard, which narrows the query when
            // PWI is excluded.
            if (!includePWI)
                foo.AddPairToTail(new ABPair((int) ABID.PWI, 0));
            // Any covID of -1 or lower adds no coverage pair, so the total is not narrowed by
            // coverage.
            if (covID > -1)
                this.AddPairToTail(ref foo, ABID.COV, covID);
            this.AddPairToTail(ref foo, ABID.LIN_TYPE, ABID.L_LINEITEMTYPE_L);
            return (SysMath.Round(this.GetDoubleAnswer(foo, ABID.SUBTOTAL), 2));
        }

        /// <summary>
        /// Passes ABID.ACV_TOTAL as the line-item type answer to GetGroupingTotal.
        /// </summary>
        protected double GetGroupingAcvTotal(int grpID, object grpPart, int covID, bool includePWI)
        {
            return GetGroupingTotal(grpID, grpPart, covID, ABID.ACV_TOTAL, includePWI); 
        }

        /// <summary>
        /// Uses line-item type L in the shared grouping query.
        /// </summary>
        protected double GetGroupingRcvTotal(int grpID, object grpPart, int covID, bool includePWI)
        {
            return GetGroupingTotal(grpID, grpPart, covID, ABID.L_LINEITEMTYPE_L, includePWI); 
        }

        /// <summary>
        /// Uses line-item type D in the shared grouping query.
        /// </summary>
        protected double GetGroupingDeprTotal(int grpID, object grpPart, int covID, bool includePWI)
        {
            return GetGroupingTotal(grpID, grpPart, covID, ABID.L_LINEITEMTYPE_D, includePWI); 
        }

        /// <summary>
        /// Same chain as GetGroupingRcvSubtotal, but the line-item type comes from the caller and
        /// the question is EXT_PRICE. GetDoubleAnswer already rounds to two places, so the outer
        /// rounding leaves the value unchanged.
        /// </summary>
        protected double GetGroupingTotal(int grpID, object grpPart, int covID, ABID type, bool includePWI)
        {
            ABPairSet foo = this.CreateFilter(ABID.GROUPING, ABID.GROUP);
            this.AddPairToTail(ref foo, ABID.GROUP, grpID); 
            this.AddPairToTail(ref foo, ABID.GROUP_PART, grpPart); 
            this.AddPairToTail(ref foo, ABID.CODE, "*");
            if (!includePWI)
                foo.AddPairToTail(new ABPair((int) ABID.PWI, 0));
            if (covID > -1)
                this.AddPairToTail(ref foo, ABID.COV, covID);
            this.AddPairToTail(ref foo, ABID.LIN_TYPE, type);
            return (SysMath.Round(this.GetDoubleAnswer(foo, ABID.EXT_PRICE), 2));
        }

        /// <summary>
        /// Same chain as GetGroupingTotal, but it asks for ADDONS instead of the extended price.
        /// </summary>
        protected double GetGroupingAddons(int grpID, object grpPart, int covID, ABID type, bool includePWI)
        {
            ABPairSet foo = this.CreateFilter(ABID.GROUPING, ABID.GROUP);
            this.AddPairToTail(ref foo, ABID.GROUP, grpID); 
            this.AddPairToTail(ref foo, ABID.GROUP_PART, grpPart); 
            this.AddPairToTail(ref foo, ABID.CODE, "*");
            if (!includePWI)
                foo.AddPairToTail(new ABPair((int) ABID.PWI, 0));
            if (covID > -1)
                this.AddPairToTail(ref foo, ABID.COV, covID);
            this.AddPairToTail(ref foo, ABID.LIN_TYPE, type);
            return (SysMath.Round(this.GetDoubleAnswer(foo, ABID.ADDONS), 2));
        }

        /// <summary>
        /// Same chain as GetGroupingTotal, with one more wildcard pair on IS_TAXABLE added after
        /// the line-item type and before asking for EXT_PRICE.
        /// </summary>
        protected double GetGroupingTaxes(int grpID, object grpPart, int covID, ABID type, bool includePWI)
        {
            ABPairSet foo = this.CreateFilter(ABID.GROUPING, ABID.GROUP);
            this.AddPairToTail(ref foo, ABID.GROUP, grpID); 
            this.AddPairToTail(ref foo, ABID.GROUP_PART, grpPart); 
            this.AddPairToTail(ref foo, ABID.CODE, "*");
            if (!includePWI)
                foo.AddPairToTail(new ABPair((int) ABID.PWI, 0));
            if (covID > -1)
                this.AddPairToTail(ref foo, ABID.COV, covID);
            this.AddPairToTail(ref foo, ABID.LIN_TYPE, type);
            // The string "*" goes through the object overload, which marks the pair as matching
            // all answers.
            this.AddPairToTail(ref foo, ABID.IS_TAXABLE, "*");
            return (SysMath.Round(this.GetDoubleAnswer(foo, ABID.EXT_PRICE), 2));
        }
        /// <summary>
        /// Puts a prefix from the estimate's line-item prefix settings in front of desc for the
        /// codes + - &amp; R M I F. Any other code uses its activity description, or no prefix if
        /// the lookup throws. The comparisons are case-sensitive, so "r" does not match "R". With
        /// act "-", PrefixRemove "Remove" and desc "Drywall", the result is "Remove Drywall".
        /// </summary>
        protected string PrefixString(string act, string desc)
        {
            string prefix;
            LINPrefixSetting prefixes = _estData.Setting.LinPrefixOpts;
            if (act == "+")
            {
                prefix = prefixes.PrefixReplace;
            }
            else
            {
                if (act == "-")
                {
                    prefix = prefixes.PrefixRemove;
                }
                else
                {
                    if (act == "&")
                    {
                        prefix = prefixes.PrefixRAndR;
                    }
                    else
                    {
                        if (act == "R")
                        {
                            prefix = prefixes.PrefixDAndR;
                        }
                        else
                        {
                            if (act == "M")
                            {
                                prefix = prefixes.PrefixMaterialOnly;
                            }
                            else
                            {
                                if (act == "I")
                                {
                                    prefix = prefixes.PrefixInstallOnly;
                                }
                                else
                                {
                                    if (act == "F")
                                    {
                                        prefix = prefixes.PrefixRepair;
                                    }
                                    else
                                    {
                                        // Every exception from the activity lookup is caught here
                                        // and gives an empty prefix.
                                        try
                                        {
                                            prefix = Core.Data.Act.GetActivityInfo(act).Desc;
                                        }
                                        catch (Exception)
                                        {
                                            prefix = "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // An empty prefix returns desc unchanged. An empty desc returns the prefix alone, with
            // no trailing space.
            if (prefix.Length > 0)
            {
                if ((desc.Length > 0))
                {
                    return (prefix+" "+desc);
                }
                else
                {
                    return (prefix);
                }
            }
            else
            {
                return (desc);
            }
        }

        /// <summary>
        /// Uses the grouping's own description first. If that is empty, the root grouping falls
        /// back to the project code and every other grouping falls back to its code.
        /// </summary>
        public string GetGroupingDescription(GroupingDoc grp)
        {
            string grpDesc = grp.Desc;
            if (grpDesc.Length>0)
            {
                return grpDesc;
            }
            else
            {
                if (grp.ID == _estData.RootGrpID)
                {
                    return _estData.Info.ProjCode;
                }
                else
                {
                    return grp.Code;
                }
            }
        }

        /// <summary>
        /// Starts a filter whose head pair holds the question and its answer ID. That pair also
        /// becomes the handler pair, and the working handler is reset to match. Pairs added later
        /// go after it and narrow the query.
        /// </summary>
        protected ABPairSet CreateFilter(ABID question, ABID answer)
        {
            var pairSet = new ABPairSet();
            var pair = new ABPair(new ABQuestion((int) question), new ABAnswer(answer));
            pairSet.AddPairToHead(pair);
            pairSet.HandlerPair = pair;
            pairSet.ResetWorkingHandler();
            return pairSet;
        }

        /// <summary>
        /// Used when the answer is an ABID value, such as a line-item type, so these pairs never
        /// get the wildcard flag.
        /// </summary>
        protected void AddPairToTail(ref ABPairSet pairSet, ABID question, ABID answer)
        {
            var pair = new ABPair((int) question, answer);
            pairSet.AddPairToTail(pair);
        }

        /// <summary>
        /// Used for IDs, group parts and strings. Only the exact string "*" turns on AllAnswers.
        /// </summary>
        protected void AddPairToTail(ref ABPairSet pairSet, ABID question, object answer)
        {
            var pair = new ABPair((int) question, answer);
            if (answer is string && (string) answer == "*")
                pair.Answer.AllAnswers = true;
            pairSet.AddPairToTail(pair);
        }

        protected double GetDoubleAnswer(ABPairSet filter, ABID question)
        {
            object answer;
            var status = _projAB.GetValue(filter.Head, new ABQuestion((int) question), out answer);
            if (status == ABStatus.OK)
            {
                try
                {
                    return SysMath.Round(Convert.ToDouble(answer), 2);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// Returns the answer only when the status is OK and the answer is a string. Every other
        /// case gives an empty string, never null.
        /// </summary>
        [NotNull]
        protected string GetStringAnswer([NotNull] ABPairSet filter, ABID question)
        {
            object answer;
            var status = _projAB.GetValue(filter.Head, new ABQuestion((int) question), out answer);
            if (status == ABStatus.OK && answer is string)
                return answer.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Rate comes from the estimate's overhead parameter. includePWI chooses between the report
        /// totals with and without PWI; both versions include permits and fees.
        /// </summary>
        protected void PopulateRecapOverheadTotal([NotNull] RDRecapAddonDoc overhead, bool includePWI)
        {
            overhead.Rate = _estData.Prm.Overhead;
            overhead.Amount = includePWI ? _rt.GetAddons1WithPermitAndFeesAmountByCov(-1) : _rt.GetAddons1WithPermitAndFeesNoPwiAmountByCov(-1);
        }

        /// <summary>
        /// Same as the overhead recap, using the profit rate and the second add-on totals.
        /// </summary>
        protected void PopulateRecapProfitTotal([NotNull] RDRecapAddonDoc profit, bool includePWI)
        {
            profit.Rate = _estData.Prm.Profit;
            profit.Amount = includePWI ? _rt.GetAddons2WithPermitAndFeesAmountByCov(-1) : _rt.GetAddons2WithPermitAndFeesNoPwiAmountByCov(-1);
        }

        /// <summary>
        /// Adds one entry per sales tax, including taxes with a zero amount, unlike the line-item,
        /// additional-charges and BSC tax helpers. TaxNumber is the 1-based position of the tax.
        /// </summary>
        protected void PopulateRecapTaxTotals([NotNull] TaxDetailsContainerDoc taxes, bool includePWI)
        {
            var salesTaxes = _estData.SalesTaxes;
            // Caps the loop at seven taxes: nine configured taxes give seven entries, and three
            // give three.
            var maxTaxes = Math.Min(salesTaxes.Count, 7);
            for (int i = 0; i < maxTaxes; i++)
            {
                double taxAmt = includePWI ? _rt.GetSalesTaxAmountTotalByTax(i) : _rt.GetSalesTaxNoPwiAmountTotalByTax(i);
                var salesTax = salesTaxes[i];
                var taxInfo = new TaxDetailDoc
                {
                    TaxNumber = i + 1,
                    Rate = salesTax.Rate,
                    Description = _estData.Translator.SalesTaxDescToDisplay(salesTax.Type),
                    Amount = taxAmt,
                };
                taxes.Add(taxInfo);
            }
        }

        /// <summary>
        /// These amounts exclude permits and fees and BSC. pwiOnly chooses between the PWI-only
        /// total and the total without PWI.
        /// </summary>
        protected double GetLineItemOverheadAmt(bool pwiOnly)
        {
            if (!pwiOnly)
                return _rt.GetAddons1NoPwiNoPermitAndFeesNoBscAmountByCov(-1);
            else
                return _rt.GetAddons1PwiOnlyNoPermitAndFeesNoBscAmountByCov(-1);
        }

        /// <summary>
        /// Same selection as the overhead amount, using the second add-on totals.
        /// </summary>
        protected double GetLineItemProfitAmt(bool pwiOnly)
        {
            if (!pwiOnly)
                return _rt.GetAddons2NoPwiNoPermitAndFeesNoBscAmountByCov(-1);
            else
                return _rt.GetAddons2PwiOnlyNoPermitAndFeesNoBscAmountByCov(-1);
        }

        /// <summary>
        /// Taxes whose amount is zero by SysMath.IsZero are skipped, so the taxes list can end up
        /// with gaps in TaxNumber or be empty.
        /// </summary>
        protected void PopulateRecapLineItemTaxes([NotNull] TaxesDoc taxes, bool pwiOnly)
        {
            var salesTaxes = _estData.SalesTaxes;
            var maxTaxes = Math.Min(salesTaxes.Count, 7);
            for (int i = 0; i < maxTaxes; i++)
            {
                double taxAmt = pwiOnly ? _rt.GetSalesTaxAmountPwiOnlyNoPfNoBscTotalByTax(i) : _rt.GetSalesTaxAmountNoPwiNoPfNoBscTotalByTax(i);
                if (!SysMath.IsZero(taxAmt))
                {
                    var taxAmount = new TaxAmountDoc
                    {
                        TaxNumber = i + 1,
                        Amount = taxAmt
                    };
                    taxes.Add(taxAmount);
                }
            }
        }

        /// <summary>
        /// Always fills the non-PWI figures, since false is passed to each helper.
        /// </summary>
        protected void AddRecapLineItems([NotNull] RDRecapLineItems lineItems)
        {
            //
            // Line Item Totals

            lineItems.Overhead = GetLineItemOverheadAmt(false);
            lineItems.Profit = GetLineItemProfitAmt(false); 
            PopulateRecapLineItemTaxes(lineItems.Taxes, false);
        }

        /// <summary>
        /// Sums the overhead part of the permits-and-fees breakdown at RCV. When PWI is excluded,
        /// the sum is limited to the paid-if-incurred type No.
        /// </summary>
        protected double GetAddlChargesOverheadAmt(bool includePWI)
        {
            var addlCharges = _projAB.ProjAmounts.PermitsAndFees;
            var vars = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Overhead
            };
            if (!includePWI)
                vars.piiType = PaidIfIncurredBreakdown.Type.No;
            return SysMath.Round(addlCharges.CalculateSum(vars), 2);
        }

        /// <summary>
        /// Same as the additional-charges overhead amount, summing the profit part instead.
        /// </summary>
        protected double GetAddlChargesProfitAmt(bool includePWI)
        {
            var addlCharges = _projAB.ProjAmounts.PermitsAndFees;
            var vars = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Profit
            };
            if (!includePWI)
                vars.piiType = PaidIfIncurredBreakdown.Type.No;
            return SysMath.Round(addlCharges.CalculateSum(vars), 2);
        }

        /// <summary>
        /// Same loop and zero-skip as the line-item taxes, but each amount is summed from the
        /// permits-and-fees breakdown by GetAddlChargesTaxAmt.
        /// </summary>
        protected void PopulateRecapAddlChargesTaxes([NotNull] TaxesDoc taxes, bool includePWI)
        {
            var salesTaxes = _estData.SalesTaxes;
            var maxTaxes = Math.Min(salesTaxes.Count, 7);
            for (int i = 0; i < maxTaxes; i++)
            {
                double taxAmt = GetAddlChargesTaxAmt(i, includePWI);
                if (!SysMath.IsZero(taxAmt))
                {
                    var taxAmount = new TaxAmountDoc
                                        {
                                            TaxNumber = i + 1,
                                            Amount = taxAmt
                                        };
                    taxes.Add(taxAmount);
                }
            }
        }

        /// <summary>
        /// taxIdx is the zero-based tax position, the same index the recap loops use before adding
        /// one for TaxNumber.
        /// </summary>
        protected double GetAddlChargesTaxAmt(int taxIdx, bool includePWI)
        {
            var addlCharges = _projAB.ProjAmounts.PermitsAndFees;
            var vars = new ActBDCalcSumValues
                           {
                vType = ValueType.RCV,
                epType = ExtPriceType.Taxes,
                taxNum = taxIdx,
                eptType = ExtPriceTaxType.Total
                           };
            if (!includePWI)
                vars.piiType = PaidIfIncurredBreakdown.Type.No;
            return SysMath.Round(addlCharges.CalculateSum(vars), 2);
        }

        /// <summary>
        /// Same pattern as the additional-charges overhead, applied to the BSC breakdown.
        /// </summary>
        protected double GetBSCOverheadAmt(bool includePWI)
        {
            var bsc = _projAB.ProjAmounts.BSC;
            var vars = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Overhead
            };
            if (!includePWI)
                vars.piiType = PaidIfIncurredBreakdown.Type.No;
            return SysMath.Round(bsc.CalculateSum(vars), 2);
        }

        /// <summary>
        /// Same pattern as the additional-charges profit, applied to the BSC breakdown.
        /// </summary>
        protected double GetBSCProfitAmt(bool includePWI)
        {
            var bsc = _projAB.ProjAmounts.BSC;
            var vars = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Profit
            };
            if (!includePWI)
                vars.piiType = PaidIfIncurredBreakdown.Type.No;
            return SysMath.Round(bsc.CalculateSum(vars), 2);
        }

        /// <summary>
        /// Same loop, seven-tax cap and zero-skip as the additional-charges taxes, with amounts
        /// taken from the BSC breakdown.
        /// </summary>
        protected void PopulateRecapBSCTaxes([NotNull] TaxesDoc taxes, bool includePWI)
        {
            var salesTaxes = _estData.SalesTaxes;
            var maxTaxes = Math.Min(salesTaxes.Count, 7);
            for (int i = 0; i < maxTaxes; i++)
            {
                double taxAmt = GetBSCTaxAmt(i, includePWI);
                if (!SysMath.IsZero(taxAmt))
                {
                    var taxAmount = new TaxAmountDoc
                    {
                        TaxNumber = i + 1,
                        Amount = taxAmt
                    };
                    taxes.Add(taxAmount);
                }
            }
        }

        /// <summary>
        /// Sums the total tax for one zero-based tax index from the BSC breakdown, limited to
        /// paid-if-incurred type No when PWI is excluded.
        /// </summary>
        protected double GetBSCTaxAmt(int taxIdx, bool includePWI)
        {
            var bsc = _projAB.ProjAmounts.BSC;
            var vars = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Taxes,
                taxNum = taxIdx,
                eptType = ExtPriceTaxType.Total
            };
            if (!includePWI)
                vars.piiType = PaidIfIncurredBreakdown.Type.No;
            return SysMath.Round(bsc.CalculateSum(vars), 2);
        }
    }
}
