/*
 * Maps string keys to AuxiliaryStructureQuestion objects and adds no members.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.XV {

	public class AuxiliaryStructureQuestions : Dictionary<string, AuxiliaryStructureQuestion> {
	}

}
