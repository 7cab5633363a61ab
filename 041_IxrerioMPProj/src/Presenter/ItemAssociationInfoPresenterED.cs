/*
 * Supplies the association lists for a transfer item taken from an EDPL. An UpgradeItemInfo built
 * from the EDPL's estimate data and TrItem gathers upgrade and original items; these become the
 * code-upgrade rows and the less-associated rows, with TotalDifference as the RCV total. The
 * model-specific properties cast _model to ItemAssociationInfoModelED, which the constructor's
 * parameter type guarantees.
 */
using System.Collections.ObjectModel;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ItemAssociationInfoPresenterED : ItemAssociationInfoPresenterBase
    {
        public ItemAssociationInfoPresenterED(ItemAssociationInfoModelED model) : base(model) { }

        public EDPL EdPL
        {
            get { return ((ItemAssociationInfoModelED) _model).EdPL; }
            set { ((ItemAssociationInfoModelED) _model).EdPL = value; }
        }

        public TransferItemDoc TrItem
        {
            get { return ((ItemAssociationInfoModelED) _model).TrItem; }
            set { ((ItemAssociationInfoModelED) _model).TrItem = value; }
        }

        protected override void GetUpgradeAndLessAssocListData(out ObservableCollection<object> codeUpgradeListData, out ObservableCollection<object> lessAssocItemsListData, out double rcvTotal)
        {
            // When EdPL is null or GatherItemData returns false, control falls through to empty
            // lists and a total of 0.
            if (EdPL != null)
            {
                var estimateData = EdPL.ED;
                var upgradeItemInfo = new UpgradeItemInfo(estimateData, TrItem);

                if (upgradeItemInfo.GatherItemData())
                {
                    var translator = estimateData.Translator;

                    // Both lists are translated with the estimate's translator, so the rows show
                    // display codes rather than raw codes.
                    codeUpgradeListData = BuildItemInfoRows(translator, new ObservableCollection<object>(upgradeItemInfo.UpgradeItems.ToArray()));
                    lessAssocItemsListData = BuildItemInfoRows(translator, new ObservableCollection<object>(upgradeItemInfo.OriginalItems.ToArray()));
                    rcvTotal = upgradeItemInfo.TotalDifference;
                    return;
                }
            }

            codeUpgradeListData = new ObservableCollection<object>();
            lessAssocItemsListData = new ObservableCollection<object>();
            rcvTotal = 0;
        }
    }
}
