using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Policy form name and edition, both held as text.
    /// </summary>
    public interface ICovFormDoc
    {
        /// <summary>
        /// Retrieve the string representation of the policy form number.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Retrieve the string representation of the policy form edition.
        /// </summary>
        string EditionDate { get; set; }
    }
}
