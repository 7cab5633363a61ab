/*
 * Price list filter row: a name, a system flag and a filter type.
 */
using System;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Interface.ITables
{
	public class PriceListFilterSelectionItem
	{
		#region Public members
		public string Name
		{
			get;
			set;
		}

		public bool IsSystem
		{
			get;
			set;
		}

		public PLFilterTypeEnum Type
		{
			get;
			set;
		}
		#endregion

	};
}
