/*
 * Maps string keys to lists of AuxiliaryStructureListQuestion entries.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.XV {

	public class AuxiliaryStructureListQuestions : Dictionary<string, AuxiliaryStructureQuestionLists> {
	}

}
