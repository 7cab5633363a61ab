/*
 * Carries only whether the sketch object edit dialog was accepted.
 */
namespace Ixrerio.MP.Global.Model
{
    public class EditSketchObjectModel : Core.Sys.IModel
    {
        public bool Accepted { get; set; }
    }
}
