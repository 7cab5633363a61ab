/*
 * Int view IDs numbered implicitly 0 to 2: LineItem, QuickEntry, Summary.
 */
using System.Media;

namespace Ixrerio.Data.ProjDoc
{
	public enum LineItemViewID : int
	{
		LineItem = 0,
		QuickEntry,
		Summary
    }
}
