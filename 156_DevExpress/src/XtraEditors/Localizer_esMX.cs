/*
 * Supplies Spanish text for dialog buttons, field labels and unit names by subclassing Localizer.
 * GetLocalizedString maps each listed StringId to a fixed string, and any id with no case here is
 * handed to the base class. An unlisted id therefore still gets text, just untranslated.
 */
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
    /// <summary>
    /// ToolboxItem(false) keeps this class out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class Localizer_esMX : Localizer {
        /// <summary>
        /// A human-readable language name rather than a culture code.
        /// </summary>
        public override string Language { get { return "Spanish"; } }
        public override string GetLocalizedString(StringId id) {
            switch(id) {
                case StringId.OK: return "Aceptar";
                case StringId.Cancel: return "Cancelar";
                case StringId.LblUnits: return "Unidades:";
                case StringId.LblDefault: return "Predet.:";
                case StringId.LblMinimum: return "Mínimo:";
                case StringId.LblMaximum: return "Máximo:";
                case StringId.LblIncrement: return "Incremento:";
                case StringId.LblDecrement: return "Decremento:";
                case StringId.OptMultiple: return "<múltiple>";
                case StringId.UnitsCount: return "Recuento";
                case StringId.UnitsInches: return "Pulgadas";
                case StringId.UnitsFeet: return "Pies";
                case StringId.UnitsYards: return "Yardas";
                case StringId.UnitsSquares: return "Cuadrados";
                case StringId.UnitsMeters: return "Metros";
                case StringId.UnitsCentimeters: return "Centímetros";
                case StringId.UnitsCoordinate: return "Coordenada";
            }
            // Reached only when no case above matched; that id gets whatever the base Localizer
            // returns.
            return base.GetLocalizedString(id);
        }
    }
}
