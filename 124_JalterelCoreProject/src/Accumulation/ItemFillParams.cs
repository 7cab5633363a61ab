/*
 * Bundles what one fill of a breakdown needs: settings, a transfer container and the item it
 * holds, an activity record, an activity code and a settable factor.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
	// ReSharper disable once InconsistentNaming
	internal class ItemFillParams
	{
		public ITransferContainerWithItem _trContainer;
		public ITransferItemDoc _trItem;
		public ITransferItemActivityDoc _itemAct;
		public string _actCode;

		public ItemFillParams(Settings settings, ITransferContainerWithItem trContainer, ITransferItemActivityDoc itemAct, string actCode)
		{
			Settings = settings;
			_trContainer = trContainer;
			// The item is read from the container once, here. A null trContainer throws.
			_trItem = trContainer.Item;
			_itemAct = itemAct;
			_actCode = actCode;
		}

		public Settings Settings { get; private set; }
		public int Factor { get; set; }
	}
}
