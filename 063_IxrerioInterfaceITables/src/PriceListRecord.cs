/*
 * A full price list row: the selection item's fields plus an assignment stamp, a version, a note
 * and the time its sales taxes were modified.
 */
using System;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Implements a full FendanexPriceList
	/// </summary>
	public class PriceListRecord : PriceListSelectionItem
	{
		#region Additional Public members


        public string AssignmentStamp
        {
            get; set;
        }

        public string Version
        {
            get; set;
        }

        public string Note
        {
            get; set;
        }

        public XWDateTime SalesTaxesModified
        {
            get; set;
        }
		#endregion
	};
}
