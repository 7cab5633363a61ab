/*
 * Holds which kind of components to gather for the purchase order: contractor, non-contractor or
 * both. It starts at contractor.
 */
using Core.Sys;
using Core.Sys.Windows;

namespace Ixrerio.MP.Print.Model {
    public class SFPurchaseOrderGatherItemsTypeModel: IModel {
        public enum ComponentType { Contractor, NonContractor, Both }

        public SFPurchaseOrderGatherItemsTypeModel.ComponentType SelectedComponentType { get; set; }

        public SFPurchaseOrderGatherItemsTypeModel(){
            SelectedComponentType = ComponentType.Contractor;
        }
    }
}
