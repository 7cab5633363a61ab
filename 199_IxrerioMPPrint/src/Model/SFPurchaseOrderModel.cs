/*
 * Holds the state of the purchase-order window: the estimate data, the tab presenters it shows,
 * the selected tab and a printing flag. Tabs starts empty and is filled from outside.
 * UpdateEstData saves the estimate document through the estimate table, keyed by the document's
 * profile and project codes, and reports back through onComplete.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.MP.Print.Model {
    public class SFPurchaseOrderModel: IModel {
        [NotNull]
        public EstData EstData {
            get;
            private set;
        }
        [NotNull]
        public ObservableCollection<ISFPurchaseOrderTabPresenter> Tabs {
            get;
            private set;
        }
        public int SelectedTabIndex {
            get;
            set;
        }
        public bool Printing {
            get;
            set;
        }

        public SFPurchaseOrderModel([NotNull] EstData estData) {
            if (estData == null) {
                throw new ArgumentNullException(nameof(estData));
            }

            EstData = estData;

            Tabs = new ObservableCollection<ISFPurchaseOrderTabPresenter>();
        }

        /// <summary>
        /// The whole estimate document is saved, so edits the tab models made to it, such as the
        /// copied client address, go out in one call; the bool given to onComplete comes from
        /// UpdateDocAsync.
        /// </summary>
        public void UpdateEstData(Action<bool> onComplete) {
            EstData.Xm8State.Xm8Tables.Estimate.UpdateDocAsync(
                EstData.Xm8State,
                EstData.EstimateDoc.Info.ProfileCode,
                EstData.EstimateDoc.Info.ProjCode,
                EstData.EstimateDoc,
                onComplete
            );
        }
    }
}
