/*
 * Runs the market-conditions distribution over every estimate item of the current project and
 * publishes a busy flag and percent progress through live data that the add-ons screen can
 * observe.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.LiveData;
using Ixrerio.Busi.Transfer;

namespace EldeRex.ClaimInfo.Addons
{
    public class AddonsViewModel : Android.Arch.Lifecycle.ViewModel
    {
        #region Fields

        private MutableLiveData<bool> _isDistributingMarketConditions = new MutableLiveData<bool>();
        private MutableLiveData<int> _marketConditionsProgress = new MutableLiveData<int>();

        #endregion Fields

        #region Properties

        public ILiveData<bool> IsDistributingMarketConditions
        {
            get
            {
                return this._isDistributingMarketConditions;
            }
        }

        public ILiveData<int> MarketConditionsProgress
        {
            get
            {
                return this._marketConditionsProgress;
            }
        }

        #endregion Properties

        /// <summary>
        /// Sets the busy flag first, fetches all estimate items on a background task, then
        /// distributes one item at a time, awaiting each before the next, and posts percent done
        /// after each item. With 4 items progress goes 25, 50, 75, 100; itemTotal is a float so the
        /// division is not truncated to 0. With no items no progress is posted and the flag goes
        /// straight back to false.
        /// </summary>
        public async void DistributeMarketConditions()
        {
            _isDistributingMarketConditions.PostValue(true);
            var itemOperations = new Shared.Xm8Operations.Xm8ItemEntryOperations(ModelManager.CurrentProjectModel.EDPL,
                ModelManager.CurrentProjectModel.SketchOperations);

            var estItems = await Task.Run(() => itemOperations.GetAllEstimateItems());

            float itemTotal = estItems.Count;
            int curItem = 0;
            foreach (var item in estItems)
            {
                // Each item is cast to TransferItemDoc before its distribution runs on the thread
                // pool.
                await Task.Run(() => itemOperations.DistributeMarketConditionsForItem((TransferItemDoc)item));
                _marketConditionsProgress.PostValue((int)((++curItem / itemTotal) * 100));
            }

            _isDistributingMarketConditions.PostValue(false);
        }
    }
}
