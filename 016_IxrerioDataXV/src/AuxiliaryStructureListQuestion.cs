/*
 * Pairs a tag with a description for one list question.
 */
namespace Ixrerio.Data.XV {

	public class AuxiliaryStructureListQuestion {

		#region Properties

		public string Tag { get; set; }

		public string Desc { get; set; }

		#endregion ........................... Properties
	}

}
