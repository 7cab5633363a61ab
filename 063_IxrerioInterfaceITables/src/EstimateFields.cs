using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.XactDocs;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Holds the estimate's indexed fields. Record is kept beside the key fields.
	/// </summary>
	public class EstimateFields
	{
		public EstimatePrimaryKey PrimaryKey;
		public string ProjectID;

		/// <summary>
		/// Replaced by specific indexed fields: PrimaryKey(Instance, Profile, Name).
		/// </summary>
		public EstimateRecord Record;
	} // EstimateFields
}
