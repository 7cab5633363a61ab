using Res=Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;

using Core.UI;
using Core.MP.Presenter;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.UI.ClaimManager
{
  // wrapper class to create Generic base class for
  // AdvancePaymentRequestView
  public class AdvancePaymentRequestViewWrapper : ClaimManagerView<AdvancePaymentRequestPresenter, AdvancePaymentRequestModel, FloodFlag>
  {
  }
}
