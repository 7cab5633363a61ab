/*
 * Implicitly numbered: Item = 0, Note = 1, SketchItem = 2.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public enum MacroObjectType
	{
		Item,
		Note,
		SketchItem
	}
}
