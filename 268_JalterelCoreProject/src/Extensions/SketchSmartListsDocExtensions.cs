using System;

namespace Jalterel.Core.Project.Extensions
{
	public static class SketchSmartListsDocExtensions
	{
		/// <summary>
		/// Clears dest, then adds a fresh copy of each source list.
		/// </summary>
		public static void CopyTo(this ISketchSmartListsDoc source, ISketchSmartListsDoc dest)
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
