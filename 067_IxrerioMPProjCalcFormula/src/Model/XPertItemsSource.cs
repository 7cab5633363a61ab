/*
 * A key and numeric value for a list entry, plus a helper that copies a preset array into a new
 * list.
 */
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.MP.ProjCalcFormula.Model {
	public class XPertItemsSource {
		public XPertItemsSource(
				[NotNull] string key,
				double value
		) {
			Key = key;
			Value = value;
		}
		
		[NotNull]
		public string Key { get; set; }

		public double Value { get; set; }
		
		/// Returns XPertItemsSource[], converted into NEW List<XPertItemsSource>
		[NotNull]
		public static List<XPertItemsSource> NewXpertItemsSource(
				[NotNull] XPertItemsSource[] inchList
		) {
			List<XPertItemsSource> lList = new List<XPertItemsSource>();
			// Array.Clone is shallow. The list is new, so adding or removing entries leaves the
			// array alone, but the items are the same objects; a null array throws
			// NullReferenceException.
			lList.AddRange((XPertItemsSource[])inchList.Clone());
			return lList;
		}
	}
}
