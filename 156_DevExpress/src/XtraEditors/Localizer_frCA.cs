/*
 * Supplies French text for dialog buttons, field labels and unit names by subclassing Localizer.
 * GetLocalizedString returns a fixed string for each listed StringId. Any other id falls through
 * to the base class, so new ids still resolve without a case here.
 */
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// ToolboxItem(false) hides this component from the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class Localizer_frCA : Localizer {
        public override string Language { get { return "French"; } }
        public override string GetLocalizedString(StringId id) {
            switch(id) {
                // OK is spelled the same in French, but listing it fixes the result here instead
                // of leaving it to the base.
                case StringId.OK: return "OK";
                case StringId.Cancel: return "Annuler";
                case StringId.LblUnits: return "Unités:";
                case StringId.LblDefault: return "Défaut:";
                case StringId.LblMinimum: return "Minimum:";
                case StringId.LblMaximum: return "Maximum:";
                case StringId.LblIncrement: return "Incrément:";
                case StringId.LblDecrement: return "Décrément:";
                case StringId.OptMultiple: return "<multiple>";
                case StringId.UnitsCount: return "Décompte";
                case StringId.UnitsInches: return "Pouces";
                case StringId.UnitsFeet: return "Pieds";
                case StringId.UnitsYards: return "Verges";
                case StringId.UnitsSquares: return "Toises";
                case StringId.UnitsMeters: return "Mètres";
                case StringId.UnitsCentimeters: return "Centimètres";
                case StringId.UnitsCoordinate: return "Coordination";
            }
            // Fallback for every id the switch does not list; the base Localizer decides that
            // text.
            return base.GetLocalizedString(id);
        }
    }
}
