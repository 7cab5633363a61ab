/*
 * Extension methods for a single material component document: copying all its fields onto another
 * document, zeroing its unit price, and converting its comma-separated contents flag string to and
 * from an array.
 */
using System;
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class MaterialComponentDocExtensions
	{
		public static void CopyTo(this IMaterialComponentDoc source, IMaterialComponentDoc dest)
		{
			dest.Unit = source.Unit;
			dest.UnitPrice = source.UnitPrice;
			dest.ContractorSupplied = source.ContractorSupplied;
			dest.ContentsFlagString = source.ContentsFlagString;
			dest.ID = source.ID;
			dest.Code = source.Code;
			dest.Desc = source.Desc;
			dest.Taxable = source.Taxable;
			dest.PLFeeTags = source.PLFeeTags;
			// Each source tag is wrapped in a new TagNameAndValue and collected into a new list,
			// so the destination does not share the source's list object.
			dest.Tags = source.Tags.Select(i => new TagNameAndValue(i)).ToList();
		}

		public static void EmptyCosts(this IMaterialComponentDoc doc)
		{
			doc.UnitPrice = 0;
		}

		public static string[] GetContentsFlag(this IMaterialComponentDoc doc)
		{
			// Returns null if the document or its flag string is null; for example, "A,B" gives
			// ["A","B"].
			return doc?.ContentsFlagString?.Split(',');
		}

		public static void SetContentsFlag(this IMaterialComponentDoc doc, string[] flag)
		{
			// The inverse of GetContentsFlag: ["A","B"] is stored as "A,B".
			doc.ContentsFlagString = string.Join(",", flag);
		}
	}
}
