/*
 * Declares a sketch-texture table keyed by an int id, holding SketchTextureRecord rows with
 * selection lists per int category. Unlike the other tables here, it extends IXm8Table and ITable
 * instead of IXm8InstanceTable.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables {
	public interface ISketchTextures 
		: IXm8Table, Core.Interface.IDatabase.ITable {

		#region Lifecycle methods

		bool Exists( int id );

		#endregion

		#region Write methods

		bool Add( SketchTextureRecord rec);

		#endregion

		#region Read methods

		/// <summary>
		/// includeImages is passed to both the synchronous and async reads.
		/// </summary>
		bool Get(int id, bool includeImages, out SketchTextureRecord rec);
		void GetAsync(int id, bool includeImages, Action<bool, SketchTextureRecord> callback);

		#endregion

		#region Write methods

		bool Update( int id, SketchTextureRecord rec );
		
		#endregion

		#region Write methods

		bool Delete( int id );

		#endregion

		#region Query methods

		List<SketchTexturesSelectionItem> GetSelectionItems( int category );
		void GetSelectionItemsAsync(int category, Action<List<SketchTexturesSelectionItem>> callback);

		#endregion
	}

}
