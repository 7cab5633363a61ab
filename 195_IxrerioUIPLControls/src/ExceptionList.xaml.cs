/*
 * Extends PLScrState with two plain string fields and a string array.
 */
using System.Windows;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.PLControls
{
	internal class ExceptionListScrState : PLScrState
	{
		public string FocusList, ListCol;
		public string[] SelLists;
	}
}
