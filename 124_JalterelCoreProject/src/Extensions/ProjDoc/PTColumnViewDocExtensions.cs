/*
 * Copies a column view's field name, width and view type onto another column view object.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTColumnViewDocExtensions
    {
        #region Extension Methods
        public static void CopyTo(this IPTColumnViewDoc source, IPTColumnViewDoc dest)
        {
            // Each of the three values is overwritten; dest keeps no earlier setting.
            dest.FieldName = source.FieldName;
            dest.Width = source.Width;
            dest.ViewType = source.ViewType;
        }//EndCopyTo

        #endregion
    }//EndStaticClass


}//EndNameSpace
