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
	public class EstimatePrimaryKey
	{
		public readonly int Instance;
		public readonly string Profile;
		public readonly string Name;

		//////////////////////////////
		public EstimatePrimaryKey( int instance, string profile, string name )
		{
			Instance = instance;
			Profile  = profile;
			Name     = name;
		} // EstimatePrimaryKey()
	} // EstimatePrimaryKey
}
