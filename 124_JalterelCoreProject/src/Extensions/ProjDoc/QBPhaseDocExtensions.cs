namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Extension methods for a <see cref="IQBPhaseDoc" />
    /// </summary>
    public static class QBPhaseDocExtensions
    {
        /// <summary>
        /// Copies the given <see cref="IQBPhaseDoc" /> into the given <see cref="IQBPhaseDoc" />
        /// </summary>
        /// <param name="source">The source <see cref="IQBPhaseDoc" />.</param>
        /// <param name="dest">The destination <see cref="IQBPhaseDoc" />.</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQBPhaseDoc source, Jalterel.Core.Project.ProjDoc.IQBPhaseDoc dest)
        {
            // Every field is copied, PhaseID included, so type and phase lookups behave the same
            // on the copy.
            dest.PhaseID = source.PhaseID;
            dest.QBAccountDesc = source.QBAccountDesc;
            dest.QBItemDesc = source.QBItemDesc;
            dest.Type = source.Type;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
