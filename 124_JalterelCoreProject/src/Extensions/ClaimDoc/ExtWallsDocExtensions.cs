using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IExtWallsDoc extensions.
    /// </summary>
    public static class ExtWallsDocExtensions
    {
        /// <summary>
        /// Copies the source to dest.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IExtWallsDoc source, IExtWallsDoc dest)
        {
            // All wall-finish flags plus the description are overwritten, so the destination keeps
            // no earlier wall selections.
            dest.Description = source.Description;
			dest.MetalSiding = source.MetalSiding;
			dest.Other = source.Other;
			dest.StoneBrickVeneer = source.StoneBrickVeneer;
			dest.Stucco = source.Stucco;
			dest.Unfinished = source.Unfinished;
			dest.VinylSiding = source.VinylSiding;
			dest.WoodSiding = source.WoodSiding;
		}
    }
}
