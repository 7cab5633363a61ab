namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Extension methods for a <see cref="IQBAccountDoc" />
    /// </summary>
    public static class QBAccountDocExtensions
    {
        /// <summary>
        /// Copies the given <see cref="IQBAccountDoc" /> into the given <see cref="IQBAccountDoc" />
        /// </summary>
        /// <param name="source">The source <see cref="IQBAccountDoc" />.</param>
        /// <param name="dest">The destination <see cref="IQBAccountDoc" />.</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQBAccountDoc source, Jalterel.Core.Project.ProjDoc.IQBAccountDoc dest)
        {
            // Every field is copied, so the destination also takes the category and type used by
            // GetFromTypeCat.
            dest.Cat = source.Cat;
            dest.QBAccountDesc = source.QBAccountDesc;
            dest.QBItemDesc = source.QBItemDesc;
            dest.Type = source.Type;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
