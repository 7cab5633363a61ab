/*
 * Passes its model to the shared post-wizard presenter base and adds nothing of its own.
 */
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PVActPresenter : PVBasePresenter
    {
        public PVActPresenter ( PVBaseModel model ) : base ( model )
        {
        }
    }
}
