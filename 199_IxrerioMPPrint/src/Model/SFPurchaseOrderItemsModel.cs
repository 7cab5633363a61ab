/*
 * Bundles the estimate data with the item smart list built from it, so a view gets both through
 * one model; a null estimate is rejected before the list is created.
 */
using System;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using System.Windows;
using Core.MP.Model;
using Core.Sys.NoRes;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Jalterel.Core.Pricelist;

namespace Ixrerio.MP.Print.Model {
    public class SFPurchaseOrderItemsModel: IModel {
        public EstData EstData {
            get;
            private set;
        }
        public SFPurchaseOrderItemsSmartListModel SmartListModel {
            get;
            private set;
        }

        public SFPurchaseOrderItemsModel([NotNull] EstData estData) {
            if (estData == null) {
                throw new ArgumentNullException(nameof(estData));
            }

            EstData = estData;
            // The list reads the purchase order's components while it is being built.
            SmartListModel = new SFPurchaseOrderItemsSmartListModel(estData);
        }
    }
}
