/*
 * Gives the image viewer control a non-generic base class that ties WindowBase to
 * ImageViewerControlPresenter and ImageViewerControlModel.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.Global;
using Core.MP;
using Core.MP.Model;
using Ixrerio.MP.Proj.Model.UI;



namespace Ixrerio.UI.Proj
{
    public class ImageViewerControlViewWrapper : WindowBase<ImageViewerControlPresenter, ImageViewerControlModel>
    {
        public ImageViewerControlViewWrapper()
        {
        }
    }
}
