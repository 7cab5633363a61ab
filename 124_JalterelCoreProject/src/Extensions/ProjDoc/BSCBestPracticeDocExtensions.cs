/*
 * Copies each field of a BSC best-practice record from source onto dest, overwriting what dest
 * held.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class BSCBestPracticeDocExtensions
	{
		public static void CopyTo(this IBSCBestPracticeDoc source, IBSCBestPracticeDoc dest)
		{
			dest.BSCCode = source.BSCCode;
			dest.Name = source.Name;
			dest.Date = source.Date;
			dest.User = source.User;
			dest.Action = source.Action;
			dest.Justification = source.Justification;
			dest.NewTrade = source.NewTrade;
		}
	}
}
