/*
 * Gives the exceptions window a non-generic base bound to its presenter and model types, and
 * exposes the localized Remove text for binding.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.MP.ProjPLShared.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjPLShared
{
    public class EstimateExceptionsViewWrapper : WindowBase<EstimateExceptionsPresenter, EstimateExceptionsModel>
    {
    }

    public class EstimateExceptionsViewStringHelper
    {
        public string Remove { get { return RS.REMOVE; } }
    }
}
