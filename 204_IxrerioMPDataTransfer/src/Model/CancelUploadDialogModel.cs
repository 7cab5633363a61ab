/*
 * Stores the answer chosen in a cancel-upload dialog and whether it was accepted.
 */
using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class CancelUploadDialogModel : IModel
    {
        public Result DialogResult { get; set; }

        public bool DialogAccepted { get; set; }
    }
}
