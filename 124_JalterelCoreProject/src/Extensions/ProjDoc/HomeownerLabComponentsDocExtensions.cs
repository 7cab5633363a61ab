using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// <see cref="IHomeownerLabComponentsDoc"/> document extensions
    /// </summary>
    public static class HomeownerLabComponentsDocExtensions
    {
        /// <summary>
        /// Copies HomeownerLabComponents information from one HomeownerLabComponents to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IHomeownerLabComponentsDoc source, IHomeownerLabComponentsDoc dest)
        {
            // Replaces dest's components with copies created by dest.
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
