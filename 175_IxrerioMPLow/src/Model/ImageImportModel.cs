/*
 * Holds the state of an image import dialog: the imported image bytes and a Save flag that starts
 * false until an image is stored.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Low.Model
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules",
        "SA1401:FieldsMustBePrivate", Justification="Temp")]
    public class ImageImportModel : IModel
    {
        /// <summary>
        /// Set to true by the presenter's SaveImage right after ImageImported is assigned.
        /// </summary>
        public bool Save;
        public IXm8State Xm8State { get; private set; }
        public byte[] ImageImported { get; set; }

        public ImageImportModel(IXm8State xm8State)
        {
            Xm8State = xm8State;
            Save = false;
        }
    }
}
