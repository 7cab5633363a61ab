namespace Ixrerio.MP.Proj.Model
{
    using Ixrerio.Data.PLDoc;

    /// <summary>
    /// Ixrerio.Mp.Proj.Model.EquipmentComponentModel
    /// </summary>
    public class EquipmentComponentModel : SimpleComponentModelBase
    {
        /// <summary>
        /// The component
        /// </summary>
        private EquipmentComponentDoc _equipmentDoc;

        /// <summary>
        /// Initializes a new instance of the <see cref="EquipmentComponentModel"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        public EquipmentComponentModel(EquipmentComponentDoc doc)
        {
            this._equipmentDoc = doc;
            // Every value is copied from the doc once, so later changes to the doc are not
            // reflected here.
            this.InitializeProperties();
        }

        /// <summary>
        /// Initializes the properties.
        /// </summary>
        protected void InitializeProperties()
        {
            this.Code = this._equipmentDoc.Code;
            this.Description = this._equipmentDoc.Desc;
            this.Unit = this._equipmentDoc.Unit;
            this.UnitPrice = this._equipmentDoc.UnitPrice;
            this.Taxable = this._equipmentDoc.Taxable;
        }
    }
}
