using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Pile material checkboxes. OtherDesc carries the text that goes with the Other box.
    /// </summary>
    public interface IFoundationPilesDoc
    {
        /// <summary>
        /// Retrieve whether the "Concrete" box is marked.
        /// </summary>
        bool Concrete { get; }

        /// <summary>
        /// Retrieve whether the "Steel" box is marked.
        /// </summary>
        bool Steel { get; }

        /// <summary>
        /// Retrieve whether the "Wood" box is marked.
        /// </summary>
        bool Wood { get; }

        /// <summary>
        /// Retrieve whether the "Other" box is marked.
        /// </summary>
        bool Other { get; }

        /// <summary>
        /// Retrieve the string representation of the "Other" text field.
        /// </summary>
        string OtherDesc { get; }
    }
}
