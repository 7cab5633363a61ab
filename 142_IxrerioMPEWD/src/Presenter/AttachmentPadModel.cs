/*
 * Empty model type implementing Core.Sys.IModel, with no state or behavior.
 */
namespace Ixrerio.MP.EWD.Presenter
{
    public class AttachmentPadModel : Core.Sys.IModel
    {
    }
}
