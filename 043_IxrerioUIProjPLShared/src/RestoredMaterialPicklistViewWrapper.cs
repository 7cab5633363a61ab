/*
 * Gives ViewBase, closed over the picklist presenter and model types, a non-generic name with no
 * members of its own.
 */
using System.Windows;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Core.UI;

namespace Ixrerio.UI.ProjPLShared
{
    public class RestoredMaterialPicklistViewWrapper : ViewBase<RestoredMaterialPicklistPresenter, RestoredMaterialPicklistModel> { }
}
