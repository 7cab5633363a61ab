/*
 * Outcome flags set by the progress presenter when its background run ends.
 */
using Core.MP;
using Core.Sys;


namespace Ixrerio.MP.PLCompareMerge.Model
{
	public class CompareProgressModel : IModel
	{
		public bool IsAborted { get; internal set; }
		public bool HasError { get; internal set; }
	}
}
