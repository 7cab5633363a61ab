/*
 * Declares a region table keyed by a string code: existence check, add, read, update and delete of
 * a RegionRecord, plus a list of selection items; it has no lock or async members.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables {
    public interface IRegion : IXm8InstanceTable {

		#region Lifecycle methods

		bool Exists( string code );
		bool Add( RegionRecord record );

		#endregion
		
		#region Read methods
		bool Get( string code, out RegionRecord record );

		#endregion

		#region Write methods
		
		bool Update( string code, RegionRecord record );

		#endregion
		
		#region Query methods

		bool Delete( string code );
        List<RegionSelectionItem> GetSelectionItems();

		#endregion
	}

}
