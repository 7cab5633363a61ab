using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// Holds an extension method for moving a contractor lab component into a component doc.
	/// </summary>
	public static class ContractorLabComponentsDocExtensions
	{
        /// <summary>
        /// Copies this contractor lab component into the destination doc.
        /// </summary>
        /// <param name="source">This component doc.</param>
        /// <param name="dest">The destination doc.</param>
        public static void CopyTo(this IContractorLabComponentsDoc source, IContractorLabComponentsDoc dest)
        {
            // Clearing first makes dest mirror the source. Each item is a new object owned by
            // dest, so later edits to one side do not reach the other.
            dest.Items.Clear();
            foreach (IContractorLabComponentDoc sCmp in source.Items)
            {
                IContractorLabComponentDoc dCmp = dest.CreateItem();
                sCmp.CopyTo(dCmp);
                dest.Items.Add(dCmp);
            }
        }
	}
}
