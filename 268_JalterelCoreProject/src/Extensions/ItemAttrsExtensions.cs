namespace Jalterel.Core.Project.Extensions
{
	public static class ItemAttrsExtensions
	{
		/// <summary>
		/// Replaces all attributes in dest with new copies.
		/// </summary>
		public static void CopyTo(this IItemAttrs source, IItemAttrs dest)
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
