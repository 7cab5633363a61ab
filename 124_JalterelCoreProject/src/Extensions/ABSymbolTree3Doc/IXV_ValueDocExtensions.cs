/*
 * Provides extensions for a value document: an equality test against an answer, a child check over
 * both nested collections, and a deep copy.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
	public static class IXV_ValueDocExtensions
	{
		public static bool Compare(this IIXV_ValueDoc doc, ABAnswer answer)
		{
			// Uses plain Equals on Value, with none of the numeric coercion that CompareCoerced
			// applies.
			return doc.Value.Equals(answer.Answer);
		}

		public static bool HasChildren(this IIXV_ValueDoc doc)
		{
			return doc.XpertVarItems.Count + doc.IteratedXpertVarItems.Count > 0;
		}

		public static void CopyTo(this IIXV_ValueDoc source, IIXV_ValueDoc dest)
		{
			dest.Value = source.Value;

			// Both collections are cleared before copying, so dest ends as a deep copy of source
			// rather than a merge.
			dest.XpertVarItems.Clear();
			foreach (IXpertVarDoc srcChild in source.XpertVarItems)
			{
				var destChild = dest.CreateXpertVarItem();
				srcChild.CopyTo(destChild);
				dest.XpertVarItems.Add(destChild);
			}

			dest.IteratedXpertVarItems.Clear();
			foreach (IIteratedXpertVarDoc srcChild in source.IteratedXpertVarItems)
			{
				var destChild = dest.CreateIteratedXpertVarItem();
				srcChild.CopyTo(destChild);
				dest.IteratedXpertVarItems.Add(destChild);
			}
		}
	}
}
