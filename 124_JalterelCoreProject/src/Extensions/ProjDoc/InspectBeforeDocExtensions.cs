using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// InspectBeforeDoc document extensions
    /// Used to have same file name as a class everywhere
    /// </summary>
    public static class InspectBeforeDocExtensions
    {
        /// <summary>
        /// Copies InspectBefore information from one InspectBefore to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IInspectBeforeDoc source, IInspectBeforeDoc dest)
        {
            // Scalars are copied first. Then dest's items are cleared and rebuilt from copies made
            // by dest.
            dest.DateTime = source.DateTime;
            dest.Overage = source.Overage;
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemDoc = dest.CreateItem();
                item.CopyTo(itemDoc);
                dest.Items.Add(itemDoc);
            }
        }
    }
}
