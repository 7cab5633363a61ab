/*
 * Component row for equipment, carrying only the five shared column values with nothing extra.
 */
namespace Ixrerio.MP.Proj.Model
{ 
    public class EquipmentSmartListRow : ComponentSmartListRow
    { 
        #region Constructors

        public EquipmentSmartListRow(string code, string description, string unit, string unitPrice, string taxable)
            : base(code, description, unit, unitPrice, taxable)
        {
        }

        #endregion
    }
}
