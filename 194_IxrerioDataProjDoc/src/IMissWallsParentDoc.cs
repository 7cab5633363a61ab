/*
 * Lets a document expose its missing-walls document through one read-only property.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public interface IMissWallsParentDoc
	{
		LIMissWallsDoc MissingWalls { get; }

	}
    
}
