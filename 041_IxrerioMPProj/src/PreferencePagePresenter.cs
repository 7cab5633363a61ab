/*
 * Base for preference page presenters over an IPreferenceModel; Initialized does nothing, so
 * subclasses need not override it.
 */
#region Using Directives

using Core.Sys;
using Ixrerio.MP.Proj.Model;

#endregion (Using Directives)

namespace Ixrerio.MP.Proj
{
    public abstract class PreferencePagePresenter<M> : Core.Sys.Presenter<M>
        where M : IPreferenceModel
    {
        protected PreferencePagePresenter(M model) : base(model)
        {
        }

        public override void Initialized()
        {

        }
    }
}
