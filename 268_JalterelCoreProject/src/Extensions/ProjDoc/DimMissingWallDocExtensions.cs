/*
 * Copies six missing-wall fields from source to destination by plain assignment, keeping the
 * destination object and leaving every value unchecked and unconverted.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class DimMissingWallDocExtensions
    {
        public static void CopyTo(this IDimMissingWallDoc source, IDimMissingWallDoc dest)
        {
            dest.Qty = source.Qty;
            dest.OpensInto = source.OpensInto;
            dest.Height = source.Height;
            dest.Length = source.Length;
            dest.OpensToCeil = source.OpensToCeil;
            dest.OpensToFloor = source.OpensToFloor;
        }
    }
}
