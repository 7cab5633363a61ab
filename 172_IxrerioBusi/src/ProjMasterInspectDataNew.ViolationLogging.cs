/*
 * Checks required estimate inputs, records rule violations into the estimate's inspection audit
 * document, and later marks them resolved, with a unit-conversion helper alongside. LogViolations
 * first upgrades audit data older than version 9 and then files each savable violation under a
 * room entry, with "before" snapshots of its offending items. ProcessPostViolation compares the
 * violations found before a change with those found after it. For each earlier violation, it logs
 * a resolution (with "after" items and a new grand total), removes the overlapping entry, or
 * leaves it, and then replaces the earlier list with the later one. While it runs,
 * _doingProcessPostViolation is set so that RemoveOrphanedAndOtherUnwantedViolations does nothing.
 * Unit factors come from an imperial or a metric table chosen by the static _unitSystem.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Busi;
using Core.Data;
using Core.Sys;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.Monetary;

using Core.Interface.ITables;
using Sketch.Interface;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    public partial class ProjMasterInspectDataNew
    {
        /// <summary>
        /// Returns the InspectionName of the first entry in _contacts whose Type matches the
        /// contact type mapped from the field, or an empty string when none matches.
        /// </summary>
        private string GetContactName(RequiredField field)
        {
            AdminContactType type = FieldToContact(field);
            for (int i = 0; i < _contacts.Length; i++)
            {
                if (type == _contacts[i].Type)
                {
                    return _contacts[i].InspectionName;
                }
            }
            return String.Empty;
        }



        /// <summary>
        /// True when at least one entry in _contacts has the contact type mapped from the field;
        /// this is the same search as GetContactName without reading the name.
        /// </summary>
        private bool IsContactShowing(RequiredField field)
        {
            AdminContactType type = FieldToContact(field);

            for (int i = 0; i < _contacts.Length; i++)
            {
                if (type == _contacts[i].Type)
                {
                    return true;
                }
            }
            return false;
        }

        /**
    * checks to see if the estimate has a water class type of selected.
    * @return true if water class type is set otherwise false
    */
        private RequiredInputStatus CheckWaterClass()
        {
            RequiredInputStatus status = RequiredInputStatus.OK;


            // The check applies only when the profile code equals this exact string; any other
            // profile reports OK.
            if (_estData.Xm8State.ProfileCode != "2T")
            {
                return status;
            }

            string typeOfLossCode = _estData.Adm.CoverageLossInfo.TOLCode;

            // Only a water type of loss can need a class; for these, an Unknown class yields EMPTY
            // and any other class stays OK.
            if (TypeOfLoss.CodeIsWaterType(typeOfLossCode))
            {
                CovLossInfoDoc.WaterLossClass waterLossClass = _estData.Adm.CoverageLossInfo.WaterLossClassType;
                if (waterLossClass == CovLossInfoDoc.WaterLossClass.Unknown)
                {
                    status = RequiredInputStatus.EMPTY;
                }
            }

            return status;
        }


        /**
    * validates roof replacement on the estimate coverage tab, used if Roof Rep is enabled for the customer
    * @return true if valid or disabled, false if invalid (no selection)
    * @return true if valid or item count is zero otherwise false
    */
        public bool CheckValidRoofReplacement(out RequiredInputStatus status)
        {
            //NOTE: validate if Roof Rep for this customer and if the estimate has roof items
            if (_estData.Xm8State.IsAvailable(AvailableEnum.RoofReplacement))
            {
                // Both conditions must hold for EMPTY: the estimate has roofing items and no roof
                // damage type was chosen. An estimate without roofing items passes even when the
                // type is Unknown.
                bool hasRoofing = _estData.HasRoofingItems();
                if (hasRoofing && _estData.Adm.CoverageLossInfo.RoofDamageType == CovLossInfoDoc.RoofReplacementType.Unknown)
                {
                    status = RequiredInputStatus.EMPTY;
                    return false;
                }
            }
            status = RequiredInputStatus.OK;
            return true;
        }

        /**
    * checks is toe is populated.
    * @return true if toe is set otherwise it returns false
    */
        public bool CheckValidTOE(out RequiredInputStatus status)
        {
            // When ConstructionProcessDoc is not available, the type of loss is not required and
            // the result is OK.
            if (!_estData.Xm8State.IsAvailable(AvailableEnum.ConstructionProcessDoc))
            {
                status = RequiredInputStatus.OK;
                return true;
            }

            string typeOfLossCode = _estData.Adm.CoverageLossInfo.TOLCode;

            // A code counts as unset when it is empty or its first character is '?'. For example,
            // "" and "?ABC" give EMPTY, while "ABC" gives OK.
            if (typeOfLossCode.Length == 0 || typeOfLossCode[0] == '?')
            {
                status = RequiredInputStatus.EMPTY;
                return false;
            }
            status = RequiredInputStatus.OK;
            return true;
        }

        /**
    * @return true if waterloss is valid or if watreloss coverage is not enabled for customer.
    */
        public bool CheckValidWaterLoss(out RequiredInputStatus status)
        {
            // All three conditions must hold: water loss classes are shown, the type of loss is a
            // water type, and the category is still Unknown. If any one fails, the result is OK.
            if (_estData.Xm8State.IsAvailable(AvailableEnum.ShowWaterLossClasses)
                && TypeOfLoss.CodeIsWaterType(_estData.Adm.CoverageLossInfo.TOLCode)
                && _estData.Adm.CoverageLossInfo.WaterLossCatType == CovLossInfoDoc.WaterLossCategory.Unknown)
            {
                status = RequiredInputStatus.EMPTY;
                return false;
            }
            status = RequiredInputStatus.OK;
            return true;
        }


        /// <summary>
        /// Every appraisal check depends on the XC_APP_REFERENCE_NUMBER availability and reports a
        /// missing field as EMPTY. Fields not listed here are OK.
        /// </summary>
        public static RequiredInputStatus IsAppraisalValid([NotNull] AppraisalFormDoc doc, RequiredField reqField, Func<AvailableEnum, bool> isAvailable)
        {
            RequiredInputStatus status = RequiredInputStatus.OK;
            switch (reqField)
            {
                case RequiredField.APP_REFERENCE:
                    {
                        if (isAvailable(AvailableEnum.XC_APP_REFERENCE_NUMBER) && doc.Reference.Length == 0)
                        {
                            status = RequiredInputStatus.EMPTY;
                        }
                        break;
                    }
                case RequiredField.APP_CLAIM_VALIDITY:
                    {
                        // Since && binds tighter than ||, the field is EMPTY in three cases:
                        // validity is EMPTY; validity is REFER with no refer option; or validity
                        // is VALID with no valid option. For example, REFER with a refer option
                        // chosen gives OK.
                        if (isAvailable(AvailableEnum.XC_APP_REFERENCE_NUMBER) &&
                            (doc.ClaimValidity == AppraisalFormDoc.ClaimValidityEnum.EMPTY ||
                             doc.ClaimValidity == AppraisalFormDoc.ClaimValidityEnum.REFER &&
                             doc.ClaimValidityReferOptions == AppraisalFormDoc.ClaimValidityReferOptionsEnum.EMPTY ||
                             doc.ClaimValidity == AppraisalFormDoc.ClaimValidityEnum.VALID &&
                             doc.ClaimValidityValidOptions == AppraisalFormDoc.ClaimValidityValidOptionsEnum.EMPTY)
                        )
                        {
                            status = RequiredInputStatus.EMPTY;
                        }
                        break;
                    }
                case RequiredField.APP_METHOD_OF_SETTLEMENT:
                    {
                        if (isAvailable(AvailableEnum.XC_APP_REFERENCE_NUMBER) && doc.MethodOfSettlement == AppraisalFormDoc.MethodOfSettlementEnum.EMPTY)
                        {
                            status = RequiredInputStatus.EMPTY;
                        }
                        break;
                    }
                case RequiredField.APP_TEST_FOR_ASBESTOS_REQUIRED:
                    {
                        if (isAvailable(AvailableEnum.XC_APP_REFERENCE_NUMBER) && doc.TestForAsbestosRequired == AppraisalFormDoc.YesNoEnum.EMPTY)
                        {
                            status = RequiredInputStatus.EMPTY;
                        }
                        break;
                    }
                case RequiredField.APP_INSPECTION_TYPE:
                    {
                        if (isAvailable(AvailableEnum.XC_APP_REFERENCE_NUMBER) && doc.InspectionType == AppraisalFormDoc.InspectionTypeEnum.EMPTY)
                        {
                            status = RequiredInputStatus.EMPTY;
                        }
                        break;
                    }
            }
            return status;
        }

        /// <summary>
        /// Writes savable violations into the inspection audit unless SuppressWritingToXml is set.
        /// Violations that are hidden, treated as warnings or flagged DoNotSaveViolationInXml are
        /// skipped.
        /// </summary>
        internal void LogViolations(List<Violation> violations)
        {
            if(SuppressWritingToXml)
            {
                return;
            }

            // A blank audit date marks a fresh audit: it is stamped with the current time and not
            // upgraded. Only an audit that already has a date and a version below 9 goes through
            // DoUpdate.
            if (_estData.InspectionAudit.Date.IsEmpty)
            {
                _estData.InspectionAudit.Date = new XWDateTime(DateTime.Now);
            }
            else if (_estData.InspectionAudit.Version < 9)
            {
                DoUpdate();
            }
            // The version is set to 9 after the optional upgrade, so DoUpdate runs at most once
            // for a given audit.
            _estData.InspectionAudit.Version = 9;

            foreach (Violation violation in violations.Where(v => !v.DoNotShow && !v.TreatAsWarning && !v.DoNotSaveViolationInXml))
            {
                LogViolation(_estData.InspectionAudit.InspectEstimate, violation);
            }
        }

        /// <summary>
        /// Upgrades stored violations. A single estimate-level ignored explanation is moved down
        /// onto each unresolved violation that has none. Each violation's rule id is refreshed from
        /// InspectionSettings, and entries whose rule no longer exists are dropped, apart from the
        /// one renamed rule.
        /// </summary>
        internal void DoUpdate()
        {
            InspectEstimateDoc inspectEst = _estData.InspectionAudit.InspectEstimate;
            string explanation = inspectEst.IgnoredExplanation;
            // The estimate-level explanation is cleared before the loop; the local copy is what
            // gets pushed down to the violations.
            inspectEst.IgnoredExplanation = String.Empty;

            foreach (InspectRoomDoc room in inspectEst)
            {
                int count = room.Count;
                // Iterates from the last index down, so room.Remove does not shift the entries
                // still to be visited.
                for (int i = count - 1; i >= 0; i--)
                {
                    InspectViolationDoc vio = room[i];
                    if (!vio.IsResolved && String.IsNullOrEmpty(vio.IgnoredExplanationViolationLevel) && !String.IsNullOrEmpty(explanation))
                    {
                        vio.IgnoredExplanationViolationLevel = explanation;
                    }

                    var rule = InspectionSettings.GetRule(vio.RuleName);
                    if (rule == null)
                    {
                        // An entry under this old rule name is kept by renaming it to
                        // Inspect_Zero_Quantity with a fixed rule id, instead of being removed
                        // like other unknown rules.
                        if (vio.RuleName == "Contents_Zero_Quantity")
                        {
                            vio.RuleName = Inspect_Zero_Quantity;
                            vio.XactNetRuleId = 144;
                        }
                        else
                        {
                            room.Remove(vio);
                        }
                    }
                    else
                    {
                        vio.XactNetRuleId = rule.RuleId;
                    }
                }
            }
        }

        /// <summary>
        /// Finds or creates the room entry for the violation's group. It then finds the unresolved
        /// entry for the rule name in that room, or creates one. A new entry gets the next free
        /// unique id and a "before" timestamp; an existing one only has its max value and
        /// description refreshed. In both cases the grand total before the change is overwritten,
        /// and the offending items are appended.
        /// </summary>
        private void LogViolation([NotNull] InspectEstimateDoc inspEst, [NotNull] Violation v)
        {
            InspectRoomDoc room;
            if (!inspEst.GetRoomFromId(v.GrpId, out room))
            {
                // The room is added to the estimate before its id and description are set, so the
                // new room object is filled in after it is already in the collection.
                room = new InspectRoomDoc();
                inspEst.Add(room);
                room.RoomId = v.GrpId;
                room.RoomDesc = v.GrpName;
            }

            string ruleName = v.RuleName;
            InspectViolationDoc violation;
            if (!room.GetUnresolvedViolationFromId(ruleName, out violation))
            {
                violation = new InspectViolationDoc
                {
                    RuleName = ruleName,
                    XactNetRuleId = v.XnRuleId,
                    MaxValue = v.MaxVal,
                    XnetDescription = v.GetFormattedHelpDesc(),
                    UniqueViolationId = inspEst.NextAvailViolationId,
                    IsResolved = false,
                    BaseDeletedAmount = 0,
                    IgnoredExplanationViolationLevel = v.IgnoredExplanationForViolation
                };
                violation.InspectBefore.DateTime = new XWDateTime(DateTime.Now);

                room.Add(violation);
            }
            else
            {
                violation.MaxValue = v.MaxVal;
                violation.XnetDescription = v.GetFormattedHelpDesc();
            }

            violation.GrandTotalBefore = v.GrandTotalBefore;

            LogItems(violation, v);
        }

        /// <summary>
        /// Snapshots each offending item into the violation's InspectBefore list. Ids that are not
        /// in the estimate are skipped, and items already listed are left untouched, so repeat
        /// logging does not duplicate them or update their prices.
        /// </summary>
        private void LogItems([NotNull] InspectViolationDoc violation, [NotNull] Violation v)
        {
            int reqPlaces = _estData.QuickLookup.UnitPriceDecPlaces;
            InspectItemDoc inspItemDoc = null;
            foreach (int projItemId in v.OffendingItems)
            {
                ItemDoc item;
                if (!_estData.Get(projItemId, out item))
                {
                    continue;
                }
                TransferItemDoc ti = TransferItemDoc.Create();
                // The item is copied into a TransferItemDoc so that prices can be worked out per
                // activity at the estimate's unit-price decimal places.
                ti.GetFromLinObj(_estData, item, null, ItemFlags.LinFill);

                InspectBeforeDoc beftor = violation.InspectBefore;
                if (!beftor.GetInspectItemDocFromId(projItemId, out inspItemDoc))
                {
                    inspItemDoc = GetNewInspectItemDoc(projItemId, ti);
                    beftor.Add(inspItemDoc);

                    // An item whose activity is "&" gets two activity records, "-" and "+", each
                    // priced at the full quantity. This is the same split that SetActivities
                    // builds for resolution items.
                    if (inspItemDoc.Act == "&")
                    {
                        InspectActivityDoc activity;

                        // neg
                        activity = new InspectActivityDoc();
                        inspItemDoc.Add(activity);
                        activity.Type = "-";
                        activity.Cost = ti.GetExtendedPrice("-", ti.Qty, reqPlaces);

                        // pos
                        activity = new InspectActivityDoc();
                        inspItemDoc.Add(activity);
                        activity.Type = "+";
                        activity.Cost = ti.GetExtendedPrice("+", ti.Qty, reqPlaces);
                    }
                }
            }
        }

        [NotNull]
        private InspectItemDoc GetNewInspectItemDoc(int itemID, [NotNull] TransferItemDoc ti)
        {
            var itemDoc = new InspectItemDoc
            {
                Id = itemID,
                Cat = ti.Cat,
                Sel = ti.Sel,
                Qty = SysMath.Round(ti.Qty, 2),
                Act = ti.Act,
                Unit = ti.Unit,
                UnitCost = ti.GetUnitPrice(ti.Act, _estData.QuickLookup.UnitPriceDecPlaces),
                ItemTotal = ti.GetExtendedPrice(ti.Act, ti.Qty, _estData.QuickLookup.UnitPriceDecPlaces)
            };
            return itemDoc;
        }

        /// <summary>
        /// Scales the quantity by fromFactor / toFactor and returns true on success. It returns
        /// true with the value unchanged when the target is None, the units are equal or the
        /// quantity is zero. It returns false for units of different types. Example: 3 Gallon to
        /// Quart gives 3 * 8 / 2 = 6.
        /// </summary>
        private static bool ConvertQuantityToUnit(Units fromUnit, Units toUnit, ref double quantityToConvert)
        {
            if ((toUnit == Units.None) || (fromUnit == toUnit) || (SysMath.CompareDoubles(quantityToConvert, 0.0) == 0))
            {
                return true;
            }

            double fromFactor;
            double toFactor;
            UnitType fromType;
            UnitType toType;

            bool fromBad;
            bool toBad;

            GetUnitFactorAndType(fromUnit, out fromFactor, out fromType, out fromBad);
            GetUnitFactorAndType(toUnit, out toFactor, out toType, out toBad);

            if (fromType != toType)
            {
                return false; // incompatible types
            }

            // Equal units were already handled above, so any unit that cannot be converted reaches
            // false here. Two such units share NonConvertibleUnits, which is why the type check
            // alone does not stop them.
            if (fromBad || toBad)
            {
                if (toUnit != fromUnit)
                {
                    return false; // incompatible type for conversions
                }
            }

            if (SysMath.CompareDoubles(fromFactor, toFactor) != 0)
            {
                quantityToConvert *= fromFactor / toFactor;
                // Any conversion to or from square yards has 0.05 subtracted after scaling. For
                // example, 2 SquareYard to SquareFeet gives 2 * 9 / 1 - 0.05 = 17.95.
                if (fromUnit == Units.SquareYard || toUnit == Units.SquareYard)
                    quantityToConvert -= .05;
            }

            return true;
        }

        /// <summary>
        /// Chooses the imperial or metric table from the static _unitSystem, so the same Units
        /// value, such as Ton, can get a different factor depending on that setting.
        /// </summary>
        internal static void GetUnitFactorAndType(Units unit, out double unitFactor, out UnitType unitType, out bool cantConvertUnit)
        {
            if (_unitSystem == UnitSystem.Imperial)
            {
                GetImperialUnitFactorAndType(unit, out unitFactor, out unitType, out cantConvertUnit);
            }
            else
            {
                GetMetricUnitFactorAndType(unit, out unitFactor, out unitType, out cantConvertUnit);
            }
        }

        /// <summary>
        /// Factors are multiples of one base unit per type: square feet, pints, cubic feet, pounds,
        /// lineal feet, board feet, and hours for time. Units outside the table, including time
        /// units it cannot resolve, keep NonConvertibleUnits with factor 1 and set cantConvertUnit.
        /// </summary>
        private static void GetImperialUnitFactorAndType(Units unit, out double unitFactor, out UnitType unitType, out bool cantConvertUnit)
        {
            cantConvertUnit = false;
            unitType = UnitType.NonConvertibleUnits;
            unitFactor = 1;

            switch (unit)
            {
                case Units.SquareFeet:
                    {
                        unitType = UnitType.AreaUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.SquareYard:
                    {
                        unitType = UnitType.AreaUnits;
                        unitFactor = 9.0;
                        break;
                    }
                case Units.SquareFeet1000:
                    {
                        unitType = UnitType.AreaUnits;
                        unitFactor = 1000;
                        break;
                    }
                case Units.Squares:
                    {
                        unitType = UnitType.AreaUnits;
                        unitFactor = 100;
                        break;
                    }
                case Units.Pint:
                    {
                        unitType = UnitType.VolumeUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.Quart:
                    {
                        unitType = UnitType.VolumeUnits;
                        unitFactor = 2;
                        break;
                    }
                case Units.Gallon:
                    {
                        unitType = UnitType.VolumeUnits;
                        unitFactor = 8;
                        break;
                    }
                case Units.FiveGallon:
                    {
                        unitType = UnitType.VolumeUnits;
                        unitFactor = 40;
                        break;
                    }
                case Units.CubicFeet:
                    {
                        unitType = UnitType.Volume1Units;
                        unitFactor = 1;
                        break;
                    }
                case Units.CubicYard:
                    {
                        unitType = UnitType.Volume1Units;
                        unitFactor = 27;
                        break;
                    }
                case Units.Pound:
                    {
                        unitType = UnitType.WeightUnits;
                        unitFactor = 1;
                        break;
                    }
                // In this table a ton is 2000 pounds; the metric table gives Ton 1000 against the
                // kilogram.
                case Units.Ton:
                    {
                        unitType = UnitType.WeightUnits;
                        unitFactor = 2000;
                        break;
                    }
                case Units.LinealFeet:
                    {
                        unitType = UnitType.DistanceUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.LinealFeet1000:
                    {
                        unitType = UnitType.DistanceUnits;
                        unitFactor = 1000;
                        break;
                    }
                case Units.LinealYard:
                    {
                        unitType = UnitType.DistanceUnits;
                        unitFactor = 3;
                        break;
                    }
                case Units.BoardFeet:
                    {
                        unitType = UnitType.BoardUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.BoardFeet1000:
                    {
                        unitType = UnitType.BoardUnits;
                        unitFactor = 1000;
                        break;
                    }
                default:
                    {
                        if (!GetUnitTime(unit, ref unitType, ref unitFactor))
                        {
                            cantConvertUnit = true;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Resolves time units against a base of one hour: a day is 24, a week 168, and a month
        /// 720, which is 30 days of 24 hours. It returns false and leaves both ref values unchanged
        /// for any other unit.
        /// </summary>
        private static bool GetUnitTime(Units unit, ref UnitType unitType, ref double unitFactor)
        {
            bool found = true;
            switch (unit)
            {
                case Units.Hour:
                    {
                        unitType = UnitType.TimeUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.Day:
                    {
                        unitType = UnitType.TimeUnits;
                        unitFactor = 24;
                        break;
                    }
                case Units.Week:
                    {
                        unitType = UnitType.TimeUnits;
                        unitFactor = 168;
                        break;
                    }
                case Units.Month:
                    {
                        unitType = UnitType.TimeUnits;
                        unitFactor = 720;
                        break;
                    }
                default:
                    {
                        found = false;
                        break;
                    }
            }
            return found;
        }


        /// <summary>
        /// Metric factors use the square metre, the litre, the cubic metre, the kilogram, the
        /// millimetre (a lineal metre is 1000) and the board foot as bases. Anything else falls
        /// through to the time table and, failing that, is marked as not convertible.
        /// </summary>
        private static void GetMetricUnitFactorAndType(Units unit, out double unitFactor, out UnitType unitType, out bool cantConvertUnit)
        {
            cantConvertUnit = false;
            unitType = UnitType.NonConvertibleUnits;
            unitFactor = 1;

            switch (unit)
            {
                case Units.SquareMeter:
                    {
                        unitType = UnitType.AreaUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.Litre:
                    {
                        unitType = UnitType.VolumeUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.TwentyLitreDrum:
                    {
                        unitType = UnitType.VolumeUnits;
                        unitFactor = 20;
                        break;
                    }
                case Units.CubicMeter:
                    {
                        unitType = UnitType.Volume1Units;
                        unitFactor = 1;
                        break;
                    }
                case Units.Kilogram:
                    {
                        unitType = UnitType.WeightUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.Ton:
                    {
                        unitType = UnitType.WeightUnits;
                        unitFactor = 1000;
                        break;
                    }
                case Units.Millimeter:
                    {
                        unitType = UnitType.DistanceUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.Centimeter:
                    {
                        unitType = UnitType.DistanceUnits;
                        unitFactor = 10;
                        break;
                    }
                case Units.LinealMeter:
                    {
                        unitType = UnitType.DistanceUnits;
                        unitFactor = 1000;
                        break;
                    }
                case Units.BoardFeet:
                    {
                        unitType = UnitType.BoardUnits;
                        unitFactor = 1;
                        break;
                    }
                case Units.BoardFeet1000:
                    {
                        unitType = UnitType.BoardUnits;
                        unitFactor = 1000;
                        break;
                    }
                default:
                    {
                        if (!GetUnitTime(unit, ref unitType, ref unitFactor))
                        {
                            cantConvertUnit = true;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns true when the given violation's own rule shows up as resolved. The violations
        /// list holds those found before a change and postViolations those found after. On return,
        /// violations holds the post list and postViolations is empty.
        /// </summary>
        public bool ProcessPostViolation([NotNull]List<Violation> violations, [NotNull]List<Violation> postViolations, [NotNull]Violation violation)
        {
            // This flag makes RemoveOrphanedAndOtherUnwantedViolations return early while this
            // loop changes the audit.
            _doingProcessPostViolation = true;
            bool resolved = false;
            foreach (Violation v in violations)
            {
                // Group id 0 matches any group; otherwise only earlier violations in the same
                // group as the given violation are processed.
                if (violation.GrpId != v.GrpId && violation.GrpId != 0 && v.GrpId != 0)
                {
                    continue;
                }

                // This tests the given violation, not the loop item, so when it is a warning or
                // not savable every iteration is skipped and nothing is logged.
                if (violation.TreatAsWarning || violation.DoNotSaveViolationInXml)
                {
                    continue;
                }

                {
                    bool strongAlert = false;
                    // An earlier violation counts as resolved when no later violation has both its
                    // group id and its rule name.
                    bool isResolved = GetIsResolved(v, postViolations);

                    if (violation.RuleName == v.RuleName)
                    {
                        if (isResolved)
                        {
                            resolved = true;
                            strongAlert = true;
                        }
                    }

                    // A resolved violation with the same rule as the given one gets a full
                    // resolution record. A resolved violation under another rule only has its
                    // unresolved entry removed. An unresolved one goes to LogContentsSublimit.
                    if (isResolved && !strongAlert)
                    {
                        RemoveOverlappingViolation(v);
                    }
                    else if (isResolved)
                    {
                        LogResolution(v);
                    }
                    else
                    {
                        LogContentsSublimit(v, null);
                    }
                }
            }

            // The earlier list is replaced by a copy of the later one, so the next call compares
            // against the current state.
            violations.Clear();
            violations.AddRange(postViolations.ToArray());
            postViolations.Clear();

            _doingProcessPostViolation = false;
            return resolved;
        }

		public void LogContentsSublimit([NotNull]Violation violation, InspectViolationDoc violationDoc)
		{
			// The lookup of the unresolved entry runs only for rule ids from 1003 to 1007, when no
			// entry was passed in and the group's room exists.
			int violationRuleID = violation.XnRuleId;
			InspectRoomDoc room;
			if (violationRuleID >= 1003 && violationRuleID <= 1007 && violationDoc == null && _estData.InspectionAudit.InspectEstimate.GetRoomFromId(violation.GrpId, out room))
			{
				room.GetUnresolvedViolationFromId(violation.RuleName, out violationDoc);
			}
		}

        /// <summary>
        /// Marks the stored unresolved entry for this rule and group as resolved. It returns
        /// quietly when either the room or the entry is missing.
        /// </summary>
        private void LogResolution([NotNull]Violation violation)
        {
            InspectRoomDoc room;
            InspectViolationDoc violationDoc;
            if (!_estData.InspectionAudit.InspectEstimate.GetRoomFromId(violation.GrpId, out room))
            {
                return;
            }
            if (!room.GetUnresolvedViolationFromId(violation.RuleName, out violationDoc))
            {
                return;
            }

            violationDoc.IsResolved = true;
            InspectResolutionDoc resolutionDoc = violationDoc.InspectResolution;
            // A violation resolved by an addition is removed from the room, and no resolution
            // details or totals are recorded for it.
            if (resolutionDoc.ResolvedByAdd)
            {
                room.Remove(violationDoc);
                return;
            }

            resolutionDoc.DateTime = new XWDateTime(DateTime.Now);
            violationDoc.IgnoredExplanationViolationLevel = "";

            {
                int ruleId = violation.XnRuleId;
                // For rule ids from 1001 to 1007, the item ids captured in InspectBefore are
                // merged into the violation's offending items, so items that have since gone are
                // still considered below.
                if (ruleId >= 1001 && ruleId <= 1007)
                {
                    InspectItemDoc inspectItemDoc;
                    if (violationDoc.InspectBefore.GetFirst(out inspectItemDoc))
                    {
                        do
                        {
                            int id = inspectItemDoc.Id;
                            if (!violation.OffendingItems.Contains(id))
                            {
                                violation.AddOffendingItem(id);
                            }
                        } while (violationDoc.InspectBefore.GetNext(inspectItemDoc, out inspectItemDoc));
                    }
                }

                // These two rules get a fixed resolution text and return at once, so the grand
                // total and base deleted amount are not updated for them.
                if (violationDoc.RuleName == Inspect_TimeInspected_TimeContacted)
                {
                    resolutionDoc.Desc = Ixrerio.Data.InspRes.RS.INSPECT_TIMEINSPECTED_TIMECONTACTED_RESOLUTION;
                    return;
                }

                if (violationDoc.RuleName == Inspect_Factor_And_Type_Of_Loss)
                {
                    resolutionDoc.Desc = Ixrerio.Data.InspRes.RS.INSPECT_FACTOR_AND_TYPE_OF_LOSS_RESOLUTION;
                    return;
                }

                // Only offending items that still exist in the estimate are written into the
                // resolution with their current prices.
                foreach (int projItemId in violation.OffendingItems)
                {
                    ItemDoc item;
                    if (_estData.Get(projItemId, out item))
                    {
                        LogItemInResolution(violationDoc, item);
                    }

                }

                // This check runs after all items, so the "all removed" text is set only when
                // none of the offending items was logged.
                if (violation.OffendingItems.Any() && violationDoc.InspectResolution.Count == 0)
                {
                    resolutionDoc.Desc = Ixrerio.Data.InspRes.RS.PID_ALL_REM;
                }
            }

            {
                // The grand total is recalculated after the change and stored on the violation, on
                // the entry and in _currentGrandTotal. CalculateBaseDeletedAmount runs only after
                // GrandTotalAfter has been set.
                double tmpGrandTotal = GetGrandTotal();

                violation.GrandTotalAfter = tmpGrandTotal;
                violationDoc.GrandTotalAfter = tmpGrandTotal;
                violationDoc.CalculateBaseDeletedAmount();
				LogContentsSublimit(violation, violationDoc);
                _currentGrandTotal = tmpGrandTotal;
            }
        }

        /// <summary>
        /// Recalculates the project amounts for the whole estimate with the NoReplColChg ignore
        /// option and returns the report grand total.
        /// </summary>
        private double GetGrandTotal()
        {
            ProjAmounts projAmounts;
            ProjAccumUtils.CalculateProjAmounts(_estData, ProjAmountsIgnore.NoReplColChg, out projAmounts);

            return projAmounts.ReportTots.GrandTotal;
        }

        /// <summary>
        /// Unlike LogItems, the snapshot is keyed by the transfer item's RefItemID, and every call
        /// appends a new entry to the resolution list.
        /// </summary>
        private void LogItemInResolution([NotNull]InspectViolationDoc violationDoc, [NotNull]ItemDoc itemDoc)
        {
            TransferItemDoc ti = TransferItemDoc.Create();
            ti.GetFromLinObj(_estData, itemDoc, null, ItemFlags.LinFill);
            InspectItemDoc inspItemDoc = GetNewInspectItemDoc(ti.RefItemID, ti);

            SetActivities(inspItemDoc, ti);
            violationDoc.InspectResolution.Add(inspItemDoc);
        }

        /// <summary>
        /// All returns true on an empty sequence, so when postViolations is empty every earlier
        /// violation counts as resolved.
        /// </summary>
        private static bool GetIsResolved([NotNull] Violation v, [NotNull]IEnumerable<Violation> postViolations)
        {
            return postViolations.All(postViolation => v.GrpId != postViolation.GrpId || v.RuleName != postViolation.RuleName);
        }

        private void SetActivities([NotNull]InspectItemDoc inspItemDoc, [NotNull]TransferItemDoc ti)
        {
            // Existing activities are cleared first. Only an item whose activity is "&" then gets
            // the "-" and "+" pair, each priced at the full quantity; any other item ends up with
            // no activities.
            inspItemDoc.RemoveAll();
            int reqPlaces = _estData.QuickLookup.UnitPriceDecPlaces;
            if (inspItemDoc.Act != "&")
            {
                return;
            }

            var activity = new InspectActivityDoc {Type = "-"};
            inspItemDoc.Add(activity);
            activity.Cost = ti.GetExtendedPrice("-", ti.Qty, reqPlaces);

            activity = new InspectActivityDoc();
            inspItemDoc.Add(activity);
            activity.Type = "+";
            activity.Cost = ti.GetExtendedPrice("+", ti.Qty, reqPlaces);
        }

        /// <summary>
        /// Removes one unresolved stored entry with the same rule name from the violation's room:
        /// the one with the highest index, because the scan runs backward and stops at the first
        /// match. Resolved entries are kept.
        /// </summary>
        private void RemoveOverlappingViolation([NotNull]Violation violation)
        {
            InspectRoomDoc room;
            if (!_estData.InspectionAudit.InspectEstimate.GetRoomFromId(violation.GrpId, out room))
            {
                return;
            }

            int count = room.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                InspectViolationDoc v = room[i];
                if (v.IsResolved)
                {
                    continue;
                }
                if (violation.RuleName != v.RuleName)
                {
                    continue;
                }

                room.Remove(v);
                break;
            }
            // The room is dropped whenever it ends up empty, even if nothing was removed in this
            // call.
            if (room.Count == 0)
            {
                _estData.InspectionAudit.InspectEstimate.Remove(room);
            }
        }

        /// <summary>
        /// Does nothing while ProcessPostViolation is running. Otherwise it passes each room, from
        /// last to first, with the current violations list to
        /// RemoveOrphanedOrOtherUnwantedViolation, then calls RemoveEmptyRooms.
        /// </summary>
        public void RemoveOrphanedAndOtherUnwantedViolations(List<Violation> violations)
        {
            if (_doingProcessPostViolation)
            {
                return;
            }

            InspectEstimateDoc inspectEst = _estData.InspectionAudit.InspectEstimate;

            int count = inspectEst.Count;

            for (int i = count - 1; i >= 0; i--)
            {
                RemoveOrphanedOrOtherUnwantedViolation(inspectEst[i], violations);
            }
            RemoveEmptyRooms();
        }

        /// <summary>
        /// Matching uses the rule name only, across all rooms and ignoring group ids. A stored
        /// entry stays unresolved if its rule appears anywhere in the list, and an empty list marks
        /// every unresolved entry resolved.
        /// </summary>
        public void MarkAllViolationsNotInThisListResolved(List<Violation> violations)
        {
            InspectEstimateDoc inspectEst = _estData.InspectionAudit.InspectEstimate;
            foreach (InspectRoomDoc room in inspectEst)
            {
                foreach (InspectViolationDoc violation in room)
                {
                    if (violation.IsResolved)
                    {
                        continue;
                    }

                    // The current entry is copied into a local so the lambda below captures that
                    // single entry.
                    InspectViolationDoc doc = violation;
                    if (violations.All(v => !v.RuleName.Equals(doc.RuleName)))
                    {
                        violation.IsResolved = true;
                    }
                }
            }
        }
    }
}
