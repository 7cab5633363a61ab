using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// Contains extension methods for <see cref="IComponentsMaxDoc"/>.
	/// </summary>
	public static class ComponentsMaxDocExtensions
	{
		/// <summary>
		/// Copies this ComponentMaxItems into the destination.
		/// </summary>
		/// <param name="source">This ComponentMaxItems.</param>
		/// <param name="dest">The destination.</param>
		public static void CopyTo(this IComponentsMaxDoc source, IComponentsMaxDoc dest)
		{
			dest.UseTotal = source.UseTotal;
			dest.Total = source.Total;
			// Dest is cleared first, so it ends up with exactly the source items, each as a fresh
			// item created by dest.
			dest.Items.Clear();
			foreach (IComponentMaxDoc sCmp in source.Items)
			{
				IComponentMaxDoc dCmp = dest.CreateItem();
				sCmp.CopyTo(dCmp);
				dest.Items.Add(dCmp);
			}
		}
	}
}
