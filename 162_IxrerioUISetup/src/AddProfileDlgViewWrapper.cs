/*
 * Closes the generic WindowBase over the add-profile presenter and model so the dialog view can
 * derive from it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
namespace Ixrerio.UI.Setup
{
    public class AddProfileDlgViewWrapper : WindowBase<AddProfileDlgPresenter, AddProfileDlgModel>
    {
    }
}
