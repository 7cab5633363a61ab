/*
 * Holds the image bytes shown by a sketch image popup; both accessors are marked CanBeNull, so the
 * value may be null.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Sys;

namespace Ixrerio.MP.Low.Model
{
    public class SketchImagePopupModel : IModel
    {
        private byte[] _image;

        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
            "SA1401:FieldsMustBePrivate", Justification="Temp")]
        public byte[] Image { [CanBeNull] get { return _image; } [CanBeNull] set { _image = value; } }
    }
}
