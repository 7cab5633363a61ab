/*
 * Turns raw search result collections into lists of descriptions for feedback.
 * GQResult.GenerateList reads palette results and VendorResult.GenerateList reads item search
 * results. Each returns an empty list when the data is not the expected collection type, including
 * null.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Core.Data.Search;

namespace Ixrerio.Busi.EstimateData
{
	public class GQResult
	{
		public GQResult( string desc )
		{
			Desc = desc;
		}

		public string Desc { get; set; }

		[NotNull]
		public static List<GQResult> GenerateList( object data )
		{
			var _results = data as ICollection<PaletteSearchResult>;

			if( _results != null )
			{
				var count = _results.Count;
				var list = new List<GQResult>( count );

				foreach( PaletteSearchResult result in _results )
				{
					if( result.PaletteItem != null )
					{
						string desc = result.PaletteItem.Desc;

						if( desc != null )
						{
							// Only descriptions containing the "Score: " marker are kept, cut just
							// before it, so "Oak door Score: 0.87" gives "Oak door " with its
							// trailing space.
							int index = desc.IndexOf("Score: ", StringComparison.Ordinal);
					
							if( index >= 0 )
							{
								list.Add( new GQResult( desc.Substring(0, desc.IndexOf("Score: ", StringComparison.Ordinal)) ) );
							}
						}
					}
				}

				return list;
			}

			return new List<GQResult>();
		}
	}

	public class VendorResult : GQResult
	{
		public VendorResult( string desc, decimal itemID ) : base (desc)
		{
			ItemID = itemID;
		}

		public decimal ItemID { get; set; }

		/// <summary>
		/// Hides the base GenerateList; null entries are skipped, and each kept Description is used
		/// whole together with the item's ID.
		/// </summary>
		[NotNull]
		public static new List<VendorResult> GenerateList( object data )
		{
			var _results = data as ICollection<SearchResultItem>;

			if( _results != null )
			{
				var count = _results.Count;
				var list = new List<VendorResult>( count );

				foreach( var result in _results )
				{
					if( result != null )
					{
						list.Add( new VendorResult( result.Description, result.ItemID ) );
					}
				}

				return list;
			}

			return new List<VendorResult>();
		}
	}
}
