/*
 * Replaces dest's best-practice items with deep copies of source's, each created by dest and kept
 * in source order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class BSCBestPracticesDocExtensions
	{
		public static void CopyTo(this IBSCBestPracticesDoc source, IBSCBestPracticesDoc dest)
		{
			dest.Items.Clear();
			foreach (var xppDoc in source.Items)
			{
				var destDoc = dest.CreateItem();
				xppDoc.CopyTo(destDoc);
				dest.Items.Add(destDoc);
			}
		}
	}
}
