/*
 * Holds the estimate data and the reprice project document that a reprice summary reads; both
 * fields are readonly, so the references given to the constructor are never replaced.
 */
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class RepriceSummaryModel : IModel 
    {

        private readonly RepriceProjDoc _repriceProjDoc;
        private readonly EstData _estData;

        #region Constructors

        public RepriceSummaryModel([NotNull]EstData estData, [NotNull]RepriceProjDoc repriceprojdoc)
        {
            _estData = estData;
            _repriceProjDoc = repriceprojdoc;           
        }

        #endregion

        #region Public Properties

        [NotNull]
        public RepriceProjDoc RepriceProjDoc
        {
            get
            {
                return _repriceProjDoc;
            }
        }

        [NotNull]
        public EstData EstData { get { return _estData; } }

        #endregion

    }
}
