/*
 * A list of AuxiliaryStructureInput records that adds no members.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.XV {

	public class AuxiliaryStructureInputs : List<AuxiliaryStructureInput> {
	}

}
