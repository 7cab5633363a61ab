/*
 * Fills the shared component properties of SimpleComponentModelBase from a material document and
 * adds a contractor-supplied flag. The values are copied once in the constructor, so later edits
 * to the document are not reflected.
 */
using Ixrerio.Data.PLDoc;

namespace Ixrerio.MP.Proj.Model
{
    public class MaterialComponentModel : SimpleComponentModelBase
    {
        private MaterialComponentDoc _materialDoc;

        public MaterialComponentModel(MaterialComponentDoc doc)
        {
            _materialDoc = doc;
            InitializeProperties();
        }

        protected void InitializeProperties()
        {
            Code = _materialDoc.Code;
            Description = _materialDoc.Desc;
            Unit = _materialDoc.Unit;
            UnitPrice = _materialDoc.UnitPrice;
            Taxable = _materialDoc.Taxable;
            ContractorSupplied = _materialDoc.ContractorSupplied;
        }

        public bool ContractorSupplied { get; private set; }
    }
}
