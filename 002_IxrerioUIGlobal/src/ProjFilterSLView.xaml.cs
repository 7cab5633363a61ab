/*
 * Binds WindowBase to the filter-list presenter and model types in one non-generic class.
 */
using Core.MP.Model;
using Core.UI;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Global
{
    public class ProjFilterSLViewWrapper : WindowBase<ProjFilterSLPresenter, ProjFilterSLModel>
    {
        public ProjFilterSLViewWrapper()
        {

        }
    }
}
