/*
 * Swipe actions on a TransferItemDoc (add, find related or delete), plus notice of the swiped
 * View.
 */
using Android.Views;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    public interface IItemSwipeListener
	{
		void AddItem(TransferItemDoc item);
		void FindRelatedItem(TransferItemDoc item);
		void DeleteItem(TransferItemDoc item);
        void OnViewSwiped(View view);
	}
}
