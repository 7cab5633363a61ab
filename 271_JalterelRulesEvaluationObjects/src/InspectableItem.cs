/*
 * Describes one estimate line item to the rules engine as plain properties, some labelled with
 * display names for rule authors, plus one method rules can call. Id is kept out of evaluation,
 * and UnitHasTag checks the item's unit string against a UnitTags value.
 */
using CodeEffects.Rule.Attributes;
using System;
using Jalterel.Rules.EvaluationObjects.Enums;

namespace Jalterel.Rules.EvaluationObjects
{
    public class InspectableItem
    {
        /// <summary>
        /// Excluding Id keeps a record key from being offered to rules alongside the item's
        /// business fields.
        /// </summary>
        [ExcludeFromEvaluation]
        public int Id { get; set; }

        public string CategoryId { get; set; }
        public string SelectorId { get; set; }
        public string Category { get; set; }
        public string Selector { get; set; }
        public string Activity { get; set; }

        public bool IsMinimumItem { get; set; }
        public bool IsEmergencyServiceCallDuringBusinessHoursItem { get; set; }
        public bool HasLaborComponent { get; set; }
        public bool AreOverheadAndProfitApplicable { get; set; }

        public double UnitPrice { get; set; }
        public string Unit { get; set; }
        public bool IsUnitPriceModified { get; set; }
        public double Quantity { get; set; }

        [Field(DisplayName = "Roof Waste Percent")]
        public double RoofWastePercent { get; set; }

        [Field(DisplayName = "Is Roofing Felt")]
        public bool IsRoofingFelt { get; set; }

        [Field(DisplayName = "Has Auto Calculated Waste")]
        public bool HasAutoCalculatedWaste { get; set; }

        [Field(DisplayName = "Should Have Waste")]
        public bool ShouldHaveWaste { get; set; }

        [Field(DisplayName = "Is Higher Than Standard Quality Cabinet")]
        public bool IsHigherThanStandardQualityCabinet { get; set; }

        [Field(DisplayName = "Is Item Category Is HVAC")]
        public bool IsHVACItem { get; set; }

        [Field(DisplayName = "Is Dehumidifier")]
        public bool IsDehumidifier { get; set; }

        [Method("Unit Has Tag", Group = "Items in the Estimate")]
        public bool UnitHasTag(UnitTags unitTag)
        {
            // The match is ordinal and case-sensitive, so Unit must equal the enum member's name
            // exactly. A null Unit returns false, and an undefined enum value converts to its
            // number.
            return Unit == unitTag.ToString();
        }

        [Field(DisplayName = "Is Contents Item")]
        public bool IsContentsItem { get; set; }

        [Field(DisplayName = "Has Contents Item Large Quantity Exception")]
        public bool HasContentsItemLargeQuantityException { get; set; }
        [Field(DisplayName = "Is Item Category Is ELE")]
        public bool IsELEItem { get; set; }

        /// <summary>
        /// Every property starts at its default: null strings, false flags and zero numbers.
        /// </summary>
        public InspectableItem()
        {
        }
    }
}
