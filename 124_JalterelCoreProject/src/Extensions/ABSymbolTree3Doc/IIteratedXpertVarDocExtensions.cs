/*
 * Provides extension helpers for an iterated variable document: a deep copy, a match against a
 * question, an indexed child lookup and a child check.
 */
using System;
using System.Linq;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
	public static class IIteratedXpertVarDocExtensions
	{
		public static void CopyTo(this IIteratedXpertVarDoc source, IIteratedXpertVarDoc dest)
		{
			dest.Name = source.Name;
			dest.IsEnum = source.IsEnum;

			// Clearing first makes the copy replace dest's items rather than append to them. Each
			// child is created by dest and filled by the value-document CopyTo, so nested items
			// are copied too.
			dest.Items.Clear();
			foreach (IIXV_ValueDoc srcChild in source.Items)
			{
				var destChild = dest.CreateItem();
				srcChild.CopyTo(destChild);
				dest.Items.Add(destChild);
			}
		}

		public static bool Compare(this IIteratedXpertVarDoc doc, ABQuestion quest)
		{
			if (String.Compare(doc.Name, quest.Question, StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				// A nonzero QuestionID requires an enum document. A zero ID matches on name alone,
				// ignoring case in the current culture.
				if (quest.QuestionID != 0)
				{
					if (doc.IsEnum)
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}

			return false;
		}

		public static IIXV_ValueDoc Get(this IIteratedXpertVarDoc doc, int index)
		{
			// Returns null for an out-of-range index instead of throwing.
			IIXV_ValueDoc child = doc.Items.ElementAtOrDefault(index);
			return child;
		}

		public static bool HasChildren(this IIteratedXpertVarDoc doc)
		{
			return doc.Items.Count > 0;
		}
	}
}
