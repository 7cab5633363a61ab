/*
 * Supplies British spellings for just the metre and centimetre unit names; every other StringId
 * falls through to the base Localizer's text unchanged.
 */
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
    [ToolboxItem(false)]
    public class Localizer_enGB : Localizer {
        public override string Language { get { return "English UK"; } }
        public override string GetLocalizedString(StringId id) {
            switch(id) {
                case StringId.UnitsMeters: return "Metres";
                case StringId.UnitsCentimeters: return "Centimetres";
            }
            // Reached only when neither unit case matched, so that id gets the base Localizer's
            // string.
            return base.GetLocalizedString(id);
        }
    }
}
