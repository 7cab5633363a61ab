/*
 * Screen state extending PLScrState with a focused list, selected lists and column.
 */
namespace Ixrerio.UI.PLControls
{
	class TaxListScrState : PLScrState
	{
		public string FocusList;
		public string[] SelLists;
		public string ListCol;

		public TaxListScrState ()
		{
		}
	}
}
