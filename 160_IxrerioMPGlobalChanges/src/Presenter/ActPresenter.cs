/*
 * Wires an ActModel into the shared presenter base; initializing needs no extra work.
 */
using Core.Sys.Windows;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class ActPresenter : Presenter<ActModel>
    {
        public ActPresenter ( ActModel model ) : base ( model )
        {
            _model = model;
        }

        public override void Initialized ( )
        {
        }
    }
}
