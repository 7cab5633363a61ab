using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.XactDocs;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// The fields are read-only, so the key cannot change after it is built.
	/// </summary>
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class EstimatePrimaryKey : EstimateProjIDKey
	{
		// The project-ID key's Instance, never null here.
		public new int Instance { get { return base.Instance ?? 0; } }
		public readonly string Profile;
		public readonly string Name;

		//////////////////////////////
		public EstimatePrimaryKey( int instance, string profile, string name )
		{
			base.Instance = instance;
			Profile  = profile;
			Name     = name;
		} // EstimatePrimaryKey()

		// The project-ID key the mobile parts build (EstimateKeyPlus, EstimateKeyExtensions.ToKey, Shared).
		public EstimatePrimaryKey() { }
		public EstimatePrimaryKey( string projectID, int instance ) : base( projectID, instance ) { }
	} // EstimatePrimaryKey
}
