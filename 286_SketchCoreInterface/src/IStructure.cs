/*
 * Exposes a structure's type and its levels, either as a list, by SktID, or as the exterior level
 * alone.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	public interface IStructure : IDocumentObject, INamed, IGroup
	{
		StructureType StructureType { get; }

		List<ILevel> GetLevels();

		ILevel GetLevelByID(SktID id);

		ILevel GetExteriorLevel();
	}
}
