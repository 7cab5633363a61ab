namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers
{
    using Core.Interface.ITables;

    using Ixrerio.Busi.DataTransfer;

    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Data handler for references; it uses the company query type, and the grid's sort column is
    /// not passed on.
    /// </summary>
    public class ReferenceTransferDataHandler : DataTransferDataHandlerBase
    {
        #region Constructors and Destructors

        public ReferenceTransferDataHandler(IDataTransferSelectionRetriever dataRetriever, IXm8State xm8State, int instanceToRetrieveFrom)
            : base(XfrDataType.Reference, dataRetriever, xm8State, instanceToRetrieveFrom)
        {
        }

        #endregion

        #region Public Methods

        public override PagedQueryParams GetPagedQueryParams()
        {
            var result = new CompanyPagedQueryParams();

            return result;
        }

        #endregion
    }
}
