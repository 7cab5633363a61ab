/*
 * Specializes WindowBase for FullImagePresenter and FullImageModel without adding any behavior of
 * its own.
 */
using Core.MP.Model;
using Core.MP.Presenter;

namespace Core.UI.Extended
{
    public class FullImageViewWrapper : WindowBase<FullImagePresenter, FullImageModel>
    {
        public FullImageViewWrapper()
        {
        }
    }
}
