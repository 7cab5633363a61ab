using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Holds the view's (LinAttachPadDialog) properties that will be bound to.
    /// </summary>
    public class LinAttachPadDialogModel : IModel
    {
        /// <summary>
        /// The wrapped pad model is exposed only inside the assembly, while DialogResult stays
        /// public for the view to set.
        /// </summary>
        private LinAttachPadModel _linAttachPadModel;

        internal LinAttachPadModel LinAttachPadModel
        {
            get { return _linAttachPadModel; }
        }

        public Result DialogResult { get; set; }

        public LinAttachPadDialogModel(LinAttachPadModel linAttachPadModel)
        {
            _linAttachPadModel = linAttachPadModel;
        }
    }
}
