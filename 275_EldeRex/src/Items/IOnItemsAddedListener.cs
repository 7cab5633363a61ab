/*
 * Receives which items were added, as a list of item code strings.
 */
using System.Collections.Generic;

namespace EldeRex.Items
{
    public interface IOnItemsAddedListener
	{
		void OnItemsAdded(List<string> itemCodes);
	}
}
