/*
 * Wraps a SketchImagePopupModel so that a view can bind to its image bytes. Setting Image stores
 * the value, null included, and raises a change notification under the literal name "Image".
 */
using Core.Sys;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Presenter
{
    public class SketchImagePopupPresenter : PresenterDialog<SketchImagePopupModel>
    {
        public SketchImagePopupPresenter([NotNull] SketchImagePopupModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        public byte[] Image
        {
            [CanBeNull]
            get
            {
                return _model.Image;
            }

            [CanBeNull]
            set
            {
                _model.Image = value;
                // The string must match the property name, because renaming the property does not
                // update it.
                OnChange("Image");
            }
        }
    }
}
