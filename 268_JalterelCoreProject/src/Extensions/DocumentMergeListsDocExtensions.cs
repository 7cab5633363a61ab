using System;

namespace Jalterel.Core.Project.Extensions
{
	public static class DocumentMergeListsDocExtensions
	{
		/// <summary>
		/// The destination list is emptied and then refilled with fresh copies.
		/// </summary>
		public static void CopyTo(this IDocumentMergeListsDoc source, IDocumentMergeListsDoc dest)
		{
			dest.Items.Clear();
			foreach (var obj in source.Items)
			{
				var obj2 = dest.CreateItem();
				obj.CopyTo(obj2);
				dest.Items.Add(obj2);
			}
		}
	}
}
