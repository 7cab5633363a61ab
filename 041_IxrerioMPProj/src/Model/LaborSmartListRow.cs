/*
 * Component row for labor that adds a BSCHours value beside the shared columns, filled from the
 * component's BSC quantity formatted with "F".
 */
namespace Ixrerio.MP.Proj.Model
{ 
    public class LaborSmartListRow : ComponentSmartListRow
    {
        #region Fields

        private string _bscHours;

        #endregion

        #region Constructors

        public LaborSmartListRow(string code, string description, string unit, string unitPrice, string taxable, string bscHours)
            : base(code, description, unit, unitPrice, taxable)
        {
            this._bscHours = bscHours;
        }

        #endregion

        #region Properties
        public string BSCHours
        {
            get { return this._bscHours; }
            set
            {
                if (value != this._bscHours)
                {
                    this._bscHours = value;
                    OnChange(BSC_HOURS_COL);
                }
            }
        }

        #endregion

        #region ComponentSmartListRow Members

        /// <summary>
        /// BSCHours is answered here. Every other name, including unknown ones, goes to the base
        /// lookup, which throws for names it doesn't know.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            if (columnName == BSC_HOURS_COL)
                return BSCHours;
            else
                return base.GetColVal(columnName);
        }

        #endregion
    }
}
