/*
 * Defines the price list filter header row, which takes its name, System flag, change
 * notification, column lookup and Name key entirely from NameSystemSmartListRow.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Class actually instantiated with reflective generic row factory")]
	public class PriceListFilterHeaderRow : NameSystemSmartListRow
	{
		public PriceListFilterHeaderRow([CanBeNull] string name, bool system)
            : base(name, system)
		{
		}

        /// <summary>
        /// The empty instance has a null name and System set to false.
        /// </summary>
        public static PriceListFilterHeaderRow CreateEmptyInstance()
        {
            return new PriceListFilterHeaderRow
            (
                null,
                false
            );
        }
    }
}
