/*
 * Backs a data-transfer modules control with two lists, one of company headers and one of model
 * statements, both built from the model's shared state and profile settings. Refresh passes the
 * same reason to each list's data handler, and Initialized does nothing.
 */
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.Busi.Search;
namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
	public class DocumentModulesControlPresenter : Core.Sys.Presenter<Ixrerio.MP.DataTransfer.Model.DocumentModulesControlModel>
	{
		public DocumentModulesControlPresenter(Ixrerio.MP.DataTransfer.Model.DocumentModulesControlModel model) : base(model)
		{
            CompanyHeaderSLViewModel = new CompanyHeaderSLViewModel(_model.Xm8State, model.ProfilesAllowingCompanyHeaderEdit);
			
			var hasMOSLookup = model.ProfilesAllowingMOSEdit.Count == 0;	// need independent copy of the MOS for the modules control so that part library parser does not modify the global MOS
			// hasMOSLookup is true only when no profile allows statement editing, and goes in as
			// the last argument after two false flags.
			ModelStatementSLViewModel = new ModelStatementPagedSLViewModel(_model.Xm8State, model.ProfileFilterAndLookup, model.ProfilesAllowingMOSEdit, false, false, hasMOSLookup);
		}
 

		public CompanyHeaderSLViewModel CompanyHeaderSLViewModel { get; private set; }
		public ModelStatementPagedSLViewModel ModelStatementSLViewModel { get; private set; }

		public string StatementLabel { get { return Ixrerio.Data.Res.RS.DATA_TRANS_MS_SINGLE_PLURAL; } }
		public string CompanyHeadersLabel { get { return Ixrerio.Data.Res.RS.DATA_TRANS_CO_HEADER_PLURAL; } }


		/// <summary>
		/// The company-header handler is cast to PagedSmartListDataHandler, so a handler of any
		/// other type throws InvalidCastException here before the statement list is refreshed.
		/// </summary>
		internal void Refresh(RefreshPagedDataEventArgs.RefreshReason reason)
		{
			((PagedSmartListDataHandler)this.CompanyHeaderSLViewModel.DataHandler).Refresh(reason);
			this.ModelStatementSLViewModel.SLDataHandler.Refresh(reason);
		}

		public override void Initialized() { }
	}
}
