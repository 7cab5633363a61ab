using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// Holds various functions to make using the IComponentMaxDoc easier.
	/// </summary>
	public static class ComponentMaxDocExtensions
	{
        /// <summary>
        /// Copies this component max into the destination.
        /// </summary>
        /// <param name="source">This component max.</param>
        /// <param name="dest">The destination.</param>
        public static void CopyTo(this IComponentMaxDoc source, IComponentMaxDoc dest)
        {
            // Copies every shown field straight across; there is no nested data to copy.
            dest.Code = source.Code;
            dest.Type = source.Type;
            dest.Amount = source.Amount;
            dest.Percentage = source.Percentage;
        }
	}
}
