namespace Ixrerio.UI.EWD
{
    using Core.UI;

    using Ixrerio.MP.EWD.Model;
    using Ixrerio.MP.EWD.Presenter;

    /// <summary>
    /// The cash settlement control view settings wrapper.
    /// </summary>
    public class BrivoMexSettleDlgWrapper : WindowBase<MideViaPercentsDlgPresenter, MideViaPercentsDlgModel>
    {
    }
}
