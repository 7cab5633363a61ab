/*
 * Supplies Dutch text for dialog buttons, field labels and unit names by subclassing Localizer.
 * Each listed StringId maps to a fixed string in GetLocalizedString. An id without a case is
 * passed to the base class, so it still resolves to the base text.
 */
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// ToolboxItem(false) keeps this class off the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class Localizer_nlNL : Localizer {
        public override string Language { get { return "Dutch"; } }
        public override string GetLocalizedString(StringId id) {
            switch(id) {
                // OK keeps its English form, but is still answered here rather than by the base.
                case StringId.OK: return "OK";
                case StringId.Cancel: return "Annuleren";
                case StringId.LblUnits: return "Eenheden:";
                case StringId.LblDefault: return "Standaard:";
                case StringId.LblMinimum: return "Minimale:";
                case StringId.LblMaximum: return "Maximale:";
                case StringId.LblIncrement: return "Aanwas:";
                case StringId.LblDecrement: return "Afnemen:";
                case StringId.OptMultiple: return "<meervoudig>";
                case StringId.UnitsCount: return "Telling";
                // Imperial units keep their English names, while the metric ones below use the
                // Dutch forms.
                case StringId.UnitsInches: return "Inches";
                case StringId.UnitsFeet: return "Feet";
                case StringId.UnitsYards: return "Yards";
                case StringId.UnitsSquares: return "Vierkanten";
                case StringId.UnitsMeters: return "Meter";
                case StringId.UnitsCentimeters: return "Centimeter";
                case StringId.UnitsCoordinate: return "Coördineren";
            }
            // Only ids unmatched above reach this line and receive the base result.
            return base.GetLocalizedString(id);
        }
    }
}
