/*
 * Declares an empty view class that fixes the generic arguments of ClaimManagerView for building
 * worksheets to BuildingWorksheetPresenter, BuildingWorksheetModel and FloodFlag.
 */
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Core.Data;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Global.Model;

using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.ClaimManager
{
    public class BuildingWorksheetViewWrapper : ClaimManagerView<BuildingWorksheetPresenter, BuildingWorksheetModel, FloodFlag>
    {
        public BuildingWorksheetViewWrapper()
        {
        }
    }
}
