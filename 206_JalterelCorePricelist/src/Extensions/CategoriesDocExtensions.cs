/*
 * Copies category lists and finds categories either by exact code or by tag. The tag searches
 * parse each category's raw tag string through GetTags and ask CategoryTags.HasTag, passing the
 * code and the isNonEnglishBase flag along.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class CategoriesDocExtensions
	{
		public static void CopyTo( this ICategoriesDoc source, ICategoriesDoc dest )
		{
			dest.Items.Clear();
			foreach( var si in source.Items )
			{
				var di = dest.CreateItem();
				si.CopyTo( di );
				dest.Items.Add( di );
			}
		}

		public static bool Get( this ICategoriesDoc doc, string code, out ICategoryDoc result )
		{
			result = doc.Get( code );
			return result != null;
		}

		public static ICategoryDoc Get( this ICategoriesDoc doc, string code )
		{
			return doc.Items.FirstOrDefault( d => d.Code == code );
		}

		/// <summary>
		/// Returns the first category in list order that carries the tag, or null when none does.
		/// </summary>
		public static ICategoryDoc GetDocWithTag( this ICategoriesDoc doc, CategoryTag tag, bool isNonEnglishBase )
		{
			foreach (var cat in doc.Items)
			{
				if( CategoryTags.HasTag( cat.Code, cat.GetTags(), isNonEnglishBase, tag ) )
					return cat;
			}

			return null;
		}

		/// <summary>
		/// Collects the codes, not the documents, of every matching category in list order; the
		/// list is empty when none match.
		/// </summary>
		public static List<string> GetCategoriesByTag( this ICategoriesDoc doc, CategoryTag tag, bool isNonEnglishBase )
		{
			var cats = new List<string>();
			foreach (var cat in doc.Items)
			{
				if( CategoryTags.HasTag( cat.Code, cat.GetTags(), isNonEnglishBase, tag ) )
					cats.Add( cat.Code );
			}

			return cats;
		}
	}
}
