/*
 * An ordered list of AuxiliaryStructureListQuestion entries that adds no members.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.XV {

	public class AuxiliaryStructureQuestionLists : List<AuxiliaryStructureListQuestion> {
	}

}
