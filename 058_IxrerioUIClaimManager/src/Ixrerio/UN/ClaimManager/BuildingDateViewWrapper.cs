using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Core.UI.Converters;

using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UN.ClaimManager
{
    public partial class BuildingDateViewWrapper
    {

    }
}
