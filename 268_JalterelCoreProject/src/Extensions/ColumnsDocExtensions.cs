using System;

namespace Jalterel.Core.Project.Extensions
{
	public static class ColumnsDocExtensions
	{
		/// <summary>
		/// Sort settings are copied first, then every column is rebuilt in dest.
		/// </summary>
		public static void CopyTo(this IColumnsDoc source, IColumnsDoc dest)
		{
			dest.SortDirection = source.SortDirection;
			dest.SortColumn = source.SortColumn;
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
