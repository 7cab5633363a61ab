/*
 * Screen-state record of selected and focused jurisdiction and tax strings, extending PLScrState.
 */
using System;

namespace Ixrerio.UI.PLControls
{
	class SalesTaxScrState : PLScrState
	{
		public String[] SelJuris;
		public String FocusJuris;
		public String JurCol;
		public String[] SelTaxes;
		public String FocusTax;
	}
}
