/*
 * Component row for materials that adds a ContractorSupplied value: the Yes/No display text built
 * from the component's contractor-supplied flag.
 */
namespace Ixrerio.MP.Proj.Model
{ 
    public class MaterialSmartListRow : ComponentSmartListRow
    {
        #region Fields

        private string _contractorSupplied;

        #endregion

        #region Constructors

        public MaterialSmartListRow(string code, string description, string unit, string unitPrice, string taxable, string contractorSupplied)
            : base(code, description, unit, unitPrice, taxable)
        {
            this._contractorSupplied = contractorSupplied;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Like the base setters, raises OnChange under the ContractorSupplied column name only
        /// when the text actually changes.
        /// </summary>
        public string ContractorSupplied
        {
            get { return this._contractorSupplied; }
            set
            {
                if (value != this._contractorSupplied)
                {
                    this._contractorSupplied = value;
                    OnChange(CONTRACTOR_SUPPLIED_COL);
                }
            }
        }

        #endregion

        #region ComponentSmartListRow Members

        /// <summary>
        /// ContractorSupplied is answered before delegating, while a BSCHours request falls through
        /// to the base and throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            if (columnName == CONTRACTOR_SUPPLIED_COL)
                return ContractorSupplied;
            else
                return base.GetColVal(columnName);
        }

        #endregion
    }
}
