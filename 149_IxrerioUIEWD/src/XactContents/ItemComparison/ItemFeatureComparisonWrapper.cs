/*
 * Hosts ItemFeatureComparisonViewModel through the WindowBaseVM base; the constructor adds no
 * setup of its own.
 */
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison {
    public class ItemFeatureComparisonWrapper : WindowBaseVM<ViewModelBaseEventArgs, ItemFeatureComparisonViewModel> {
        public ItemFeatureComparisonWrapper() {
        }
    }
}
