/*
 * Empty model type that fills the presenter's IModel type parameter.
 */
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
    public class GlobalCategorizationModelStub : IModel
    {
    }
}
