/*
 * Carries imported image bytes and a save flag alongside the state passed in.
 */
namespace Ixrerio.MP.Proj.Model
{
    using Core.Sys.Windows;
    using Ixrerio.Interface.ITables;

    public class ImageImportModel : IModel
    {
        /// <summary>
        /// Raw bytes; null until a caller assigns them.
        /// </summary>
        public byte[] ImageImported { get; set; }

        public bool Save;

        public IXm8State Xm8State { get; private set; }

        public ImageImportModel(IXm8State xm8State)
        {
            Xm8State = xm8State;
            Save = false;
        }
    }
}
