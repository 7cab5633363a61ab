/*
 * Copies a project's work order list into dest, and tests whether a work order name is already
 * taken.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;
    using Project.ProjDoc;

    public static class ProjWorkOrdersDocExtensions
    {
        public static void CopyTo(this IProjWorkOrdersDoc source, IProjWorkOrdersDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var workOrder = dest.CreateItem();
                item.CopyTo(workOrder);
                dest.Items.Add(workOrder);
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive match on Name, and returns true for an empty list.
        /// </summary>
        public static bool IsNameAvailable(this IProjWorkOrdersDoc self, string name)
        {
            return self.Items.FirstOrDefault(x => x.Name == name) == null;
        }
    }
}
