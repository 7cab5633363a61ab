/*
 * Copies a structure-type description, its construction flags and free-text description, from one
 * IExtStructDoc to another.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IExtStructDoc extensions.
    /// </summary>
    public static class ExtStructDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IExtStructDoc source, IExtStructDoc dest)
        {
            // The construction flags are copied as they stand, with no check that only one is set,
            // so several or none may be true in dest.
            dest.BrickOrStone = source.BrickOrStone;
            dest.ConcreteBlock = source.ConcreteBlock;
            dest.Description = source.Description;
			dest.Other = source.Other;
			dest.ReinforcedConcrete = source.ReinforcedConcrete;
			dest.SteelAndGlass = source.SteelAndGlass;
			dest.WoodStud = source.WoodStud;
        }
    }
}
