/*
 * A structure is a named, grouped document object holding levels, reachable as a list or by 64-bit
 * ID.
 */
using System;
using System.Collections.Generic;

namespace Sketch.Interface {
	public interface IStructure : IDocumentObject, INamed, IGroup {
		Int32 LevelCount { get; }
		StructureTypeEnum StructureType { get; set; }
		List<ILevel> GetLevels();
		ILevel GetLevelByID(Int64 id);
	};
}
