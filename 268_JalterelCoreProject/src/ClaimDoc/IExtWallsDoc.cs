using Jalterel.Core.Pricelist;
namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Read-only view of the exterior wall checkboxes. The flags are independent, so a wall can be
    /// both Stucco and Wood Siding. Description belongs to the Other box.
    /// </summary>
    public interface IExtWallsDoc
    {
        /// <summary>
        /// Retrieve the string representation of the "Other" text field.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Retrieve whether the "Metal Siding" box is marked.
        /// </summary>
        bool MetalSiding { get; }
        /// <summary>
        /// Retrieve whether the "Other" box is marked.
        /// </summary>
        bool Other { get; }
        /// <summary>
        /// Retrieve whether the "Stone/Brick Veneer" box is marked.
        /// </summary>
        bool StoneBrickVeneer { get; }
        /// <summary>
        /// Retrieve whether the "Stucco" box is marked.
        /// </summary>
        bool Stucco { get; }
        /// <summary>
        /// Retrieve whether the "Unfinished" box is marked.
        /// </summary>
        bool Unfinished { get; }
        /// <summary>
        /// Retrieve whether the "Vinyl Siding" box is marked.
        /// </summary>
        bool VinylSiding { get; }
        /// <summary>
        /// Retrieve whether the "Wood Siding" box is marked.
        /// </summary>
        bool WoodSiding { get; }
    }
}
