namespace Jalterel.Core.Project.Extensions
{
    using System;

    public static class ViewDocExtensions
    {
        /// <summary>
        /// Copies data from one ViewDoc to another
        /// </summary>
        /// <param name="source">Source from where the data is originating</param>
        /// <param name="dest">Destination where the data is getting set</param>
        public static void CopyTo(this IViewDoc source, IViewDoc dest)
        {
            // The columns are copied through their own CopyTo, and IsContentsView is assigned
            // directly.
            source.Columns.CopyTo(dest.Columns);
            dest.IsContentsView = source.IsContentsView;
        }
    }
}
