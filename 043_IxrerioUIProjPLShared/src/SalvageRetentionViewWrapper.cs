/*
 * Non-generic WindowBase for the salvage retention presenter and model, which SalvageRetentionView
 * derives from.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using System.Windows;

namespace Ixrerio.UI.ProjPLShared
{
    public class SalvageRetentionViewWrapper : WindowBase<SalvageRetentionPresenter, SalvageRetentionModel> { }
}
