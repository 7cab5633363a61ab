/*
 * Collects cost code strings from a symbol tree document by finding "COST_BD" entries among the
 * iterated items of its first item. A single match yields all of its item values, several matches
 * yield each one's first item value, and none yields an empty array.
 */
using System.Linq;
using Core.Sys.AB;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Ixrerio.Busi;
using Ixrerio.Data.XV;
using System.Collections.Generic;

namespace Ixrerio.Rpt.XVAB
{
 	public class CostBreakdownDecryptor
	{
		public static IEnumerable<string> FindCostCodes(ABSymbolTree3Doc xpertVarsElement)
		{
			var containerCostCodes = (from element
				in ((IHasXpertVarChildren)xpertVarsElement.XpertVarItems.First()).IteratedXpertVarItems
				where element.Name == "COST_BD"
				select element).ToArray();


			// An empty array is returned here rather than null, so callers can enumerate safely.
			if (containerCostCodes.Length == 0)
				return new string[0];
			else if (containerCostCodes.Length == 1)
				return FindCostCodes(containerCostCodes[0]);
			
				// The cast selects the sequence overload rather than the single-element one.
				return FindCostCodes((IEnumerable<IIteratedXpertVarDoc>)containerCostCodes);
			
		}
		/// <summary>
		/// Elements with no items are skipped, and each value is cast through object to string.
		/// </summary>
		public static IEnumerable<string> FindCostCodes(
			IEnumerable<IIteratedXpertVarDoc> costBreakdownElements)
		{
			// get all of the values
			return (from element
					in costBreakdownElements
					where
						element.Items.Any()
					select element.Items.First()
					into valueElement
					select (string)(object)valueElement.Value);


		}
		public static IEnumerable<string> FindCostCodes(
			IIteratedXpertVarDoc costBreakdownElement)
		{
			// Unlike the sequence overload, every item's value is returned, not only the first.
			var valueElements = costBreakdownElement.Items;
			return (from element
				in valueElements
				select (string)(object)element.Value);

		}
	}
}
