/*
 * Replaces dest's claimant contacts with deep copies made through the contact CopyTo extension,
 * each created by dest and kept in source order.
 */
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class ClaimantsDocExtensions
	{
		public static void CopyTo(this IClaimantsDoc source, IClaimantsDoc dest)
		{
			dest.Items.Clear();
			foreach (var contactDoc in source.Items)
			{
				var destContactDoc = dest.CreateItem();
				contactDoc.CopyTo(destContactDoc);
				dest.Items.Add(destContactDoc);

			}
		}
	}
}
