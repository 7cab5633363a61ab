using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Copy helper for an inspection activity.
    /// </summary>
    public static class InspectActivityDocExtensions
    {
        #region instance methods

        /// <summary>
        /// Copies InspectActivity information from one InspectActivity to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IInspectActivityDoc source, IInspectActivityDoc dest)
        {
            // Only the type and cost are copied. Other members of dest keep their values.
            dest.Type = source.Type;
            dest.Cost = source.Cost;
        }

        #endregion instance methods
    }
}
