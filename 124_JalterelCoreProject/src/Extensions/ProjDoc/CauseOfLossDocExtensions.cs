/*
 * Copies a cause-of-loss description and its other-description text onto dest.
 */
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class CauseOfLossDocExtensions
	{
		public static void CopyTo(this ICauseOfLossDoc source, ICauseOfLossDoc dest)
		{
			dest.Desc = source.Desc;
			dest.OtherDesc = source.OtherDesc;
		}
	}
}
