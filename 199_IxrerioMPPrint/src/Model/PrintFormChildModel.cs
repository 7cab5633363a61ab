/*
 * Abstract base for print form child models; it keeps the estimate passed to its constructor in
 * _estData for derived classes.
 */
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.Print.Model
{
    public abstract class PrintFormChildModel : IModel
    {
        #region Constructor

        protected PrintFormChildModel([NotNull] EstData estData)
        {
            _estData = estData;
        }

        [NotNull]
        protected readonly EstData _estData;

        #endregion
    }
}
